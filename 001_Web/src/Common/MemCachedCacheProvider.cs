using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Common
{
    /// <summary>
    /// 集群时各节点共用的缓存：memcached 文本协议的客户端（get/set）。
    /// 服务器地址取自 appSettings 的 MemCachedServer（主机:端口）。
    /// 值以字符串存放，flags 记下值的类型（TypeCode），取出时还原为原来的类型。
    /// </summary>
    public class MemCachedCacheProvider
    {
        /// <summary>
        /// Created when the type is first used. A missing MemCachedServer setting or missing port
        /// makes the type initializer fail.
        /// </summary>
        private static MemCachedCacheProvider instance = new MemCachedCacheProvider();
        private string host;
        private int port;

        private MemCachedCacheProvider()
        {
            string[] server = ConfigurationManager.AppSettings["MemCachedServer"].Split(':');
            host = server[0];
            port = Convert.ToInt32(server[1]);
        }

        public static MemCachedCacheProvider Instanse()
        {
            return instance;
        }

        /// <summary>
        /// 取值，没有该键时返回 null
        /// </summary>
        public object Get(string key)
        {
            // Each call opens a new TCP connection.
            using (TcpClient client = new TcpClient(host, port))
            {
                Stream stream = client.GetStream();
                Send(stream, "get " + key + "\r\n");
                // VALUE <key> <flags> <bytes>，随后是数据块和 END；没有该键时只有 END
                string[] head = ReadLine(stream).Split(' ');
                if (head[0] != "VALUE")
                {
                    return null;
                }
                // The two extra bytes are the \r\n that ends the data block.
                byte[] data = new byte[Convert.ToInt32(head[3]) + 2];
                int read = 0;
                while (read < data.Length)
                {
                    // Read may return fewer bytes than asked, so the loop runs until the whole
                    // block is in.
                    int n = stream.Read(data, read, data.Length - read);
                    if (n <= 0) throw new IOException("memcached closed the connection");
                    read += n;
                }
                // Consumes the END line.
                ReadLine(stream);
                string value = Encoding.UTF8.GetString(data, 0, data.Length - 2);
                // flags hold the TypeCode written by Set. For example, Set(k, 12) stores "12" with
                // flags 9 (Int32), and this returns an int again.
                return Convert.ChangeType(value, (TypeCode)Convert.ToInt32(head[2]), CultureInfo.InvariantCulture);
            }
        }

        public T Get<T>(string key)
        {
            object value = Get(key);
            // The cast unboxes, so T must be exactly the stored type.
            return value == null ? default(T) : (T)value;
        }

        /// <summary>
        /// 存值（不过期）
        /// </summary>
        public void Set(string key, object value)
        {
            // The length sent is the UTF-8 byte count, not the character count.
            byte[] data = Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            using (TcpClient client = new TcpClient(host, port))
            {
                Stream stream = client.GetStream();
                // The format is set <key> <flags> <exptime> <bytes>. exptime 0 means the value
                // does not expire.
                Send(stream, "set " + key + " " + (int)Convert.GetTypeCode(value) + " 0 " + data.Length + "\r\n");
                stream.Write(data, 0, data.Length);
                Send(stream, "\r\n");
                string reply = ReadLine(stream);
                if (reply != "STORED")
                {
                    throw new IOException("memcached: " + reply);
                }
            }
        }

        private static void Send(Stream stream, string line)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(line);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            // Reads one byte at a time so nothing past the line end is consumed. Protocol lines
            // are ASCII.
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0) throw new IOException("memcached closed the connection");
                if (b != '\r') line.Append((char)b);
            }
            return line.ToString();
        }
    }
}
