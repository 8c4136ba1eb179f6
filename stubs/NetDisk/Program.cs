// Stand-in for the network disk host, which can't be had here. Admin/Upload.aspx (network-disk
// mode) posts an uploaded file to AppSettings NetDiskUploadUrl as multipart/form-data (fields
// serverId, accountId and the file fileItems); Editor/Dialog/netDisk.aspx downloads a file from the
// fileUri it is given. This program stores every posted file in a folder and serves it back:
//   POST /upload          stores each file part under <folder>/<serverId>/<accountId>/<file name>
//                         and answers with the URL of each stored file, one a line
//   GET  /files/<path>    the stored file
//   usage: NetDisk <port> <folder>
using System.Net;
using System.Text;

namespace NetDisk;

static class Program
{
    static void Main(string[] args)
    {
        string root = Path.GetFullPath(args[1]);
        Directory.CreateDirectory(root);
        var listener = new HttpListener();
        string prefix = "http://127.0.0.1:" + args[0] + "/";
        listener.Prefixes.Add(prefix);
        listener.Start();
        while (true)
        {
            var context = listener.GetContext();
            try
            {
                Handle(context, root, prefix);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                Write(context.Response, e.Message);
            }
        }
    }

    static void Handle(HttpListenerContext context, string root, string prefix)
    {
        var request = context.Request;
        string path = request.Url.AbsolutePath;
        if (request.HttpMethod == "POST" && path == "/upload")
        {
            var parts = Multipart.Read(request.InputStream, request.ContentType);
            string dir = Path.Combine(root, Safe(Field(parts, "serverId")), Safe(Field(parts, "accountId")));
            var answer = new StringBuilder();
            foreach (var part in parts.Where(p => p.FileName != null))
            {
                Directory.CreateDirectory(dir);
                string name = Safe(Path.GetFileName(part.FileName));
                File.WriteAllBytes(Path.Combine(dir, name), part.Data);
                answer.Append(prefix + "files/" + Path.GetRelativePath(root, Path.Combine(dir, name)).Replace('\\', '/') + "\n");
            }
            Write(context.Response, answer.ToString());
            return;
        }
        if (request.HttpMethod == "GET" && path.StartsWith("/files/"))
        {
            string file = Path.GetFullPath(Path.Combine(root, Uri.UnescapeDataString(path.Substring(7))));
            if (file.StartsWith(root + Path.DirectorySeparatorChar) && File.Exists(file))
            {
                byte[] data = File.ReadAllBytes(file);
                context.Response.ContentType = "application/octet-stream";
                context.Response.ContentLength64 = data.Length;
                context.Response.OutputStream.Write(data, 0, data.Length);
                context.Response.Close();
                return;
            }
        }
        context.Response.StatusCode = 404;
        Write(context.Response, "not found");
    }

    static string Field(List<Part> parts, string name)
    {
        var part = parts.FirstOrDefault(p => p.Name == name && p.FileName == null);
        string value = part == null ? "" : Encoding.UTF8.GetString(part.Data);
        return value == "" ? "0" : value;
    }

    // one path segment: no folders, no leading dots
    static string Safe(string name)
    {
        name = name.Replace('/', '_').Replace('\\', '_').TrimStart('.');
        return name == "" ? "_" : name;
    }

    static void Write(HttpListenerResponse response, string text)
    {
        byte[] data = Encoding.UTF8.GetBytes(text);
        response.ContentType = "text/plain; charset=utf-8";
        response.ContentLength64 = data.Length;
        response.OutputStream.Write(data, 0, data.Length);
        response.Close();
    }
}

class Part
{
    public string Name;
    public string FileName;
    public byte[] Data;
}

static class Multipart
{
    public static List<Part> Read(Stream input, string contentType)
    {
        var body = new MemoryStream();
        input.CopyTo(body);
        byte[] data = body.ToArray();
        string boundary = contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
        byte[] marker = Encoding.ASCII.GetBytes("--" + boundary);
        var parts = new List<Part>();
        int start = IndexOf(data, marker, 0);
        while (start >= 0)
        {
            int headStart = start + marker.Length + 2;
            int next = IndexOf(data, marker, headStart);
            if (next < 0 || headStart >= data.Length) break;
            int headEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), headStart);
            string head = Encoding.UTF8.GetString(data, headStart, headEnd - headStart);
            var part = new Part { Name = Attribute(head, "name"), FileName = Attribute(head, "filename") };
            int contentStart = headEnd + 4;
            part.Data = data[contentStart..(next - 2)];
            parts.Add(part);
            start = next;
        }
        return parts;
    }

    static string Attribute(string head, string name)
    {
        string key = "; " + name + "=\"";
        int i = head.IndexOf(key);
        if (i < 0) return null;
        i += key.Length;
        return head.Substring(i, head.IndexOf('"', i) - i);
    }

    static int IndexOf(byte[] data, byte[] pattern, int from)
    {
        for (int i = from; i <= data.Length - pattern.Length; i++)
        {
            int j = 0;
            while (j < pattern.Length && data[i + j] == pattern[j]) j++;
            if (j == pattern.Length) return i;
        }
        return -1;
    }
}
