using System;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;

namespace SystemFramework
{
	/// <summary>
	/// DES 加密解密。密钥是本安装的设置：Web.config 中 appSettings 的 DesKey 项（8 个字符），
	/// 同时作初始向量，所以同一明文总得到同一密文（AdminPageBase 把重新加密的结果与已存的值比较）。
	/// 密文写成十六进制串，可放进 Cookie、网址和文本文件。
	/// </summary>
	public class des
	{
		/// <summary>
		/// DES takes exactly 8 key bytes, so a DesKey of any other length makes the first Encrypto
		/// or Decrypto call throw.
		/// </summary>
		private byte[] key = Encoding.ASCII.GetBytes(ConfigurationManager.AppSettings["DesKey"]);

		/// <summary>
		/// 加密
		/// </summary>
		public string Encrypto(string source)
		{
			byte[] data = Transform(Encoding.UTF8.GetBytes(source), true);
			StringBuilder sb = new StringBuilder();
			foreach (byte b in data)
			{
				// Each byte becomes two uppercase hex digits. A 5-byte UTF-8 input pads to one
				// 8-byte block and gives 16 characters.
				sb.Append(b.ToString("X2"));
			}
			return sb.ToString();
		}

		/// <summary>
		/// 解密；source 不是这样加密的结果时抛出异常
		/// </summary>
		public string Decrypto(string source)
		{
			byte[] data = new byte[source.Length / 2];
			for (int i = 0; i < data.Length; i++)
			{
				// Integer division drops an odd trailing character. A pair that is not hex throws
				// FormatException.
				data[i] = Convert.ToByte(source.Substring(i * 2, 2), 16);
			}
			return Encoding.UTF8.GetString(Transform(data, false));
		}

		private byte[] Transform(byte[] data, bool encrypt)
		{
			DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
			ICryptoTransform transform = encrypt ? provider.CreateEncryptor(key, key) : provider.CreateDecryptor(key, key);
			return transform.TransformFinalBlock(data, 0, data.Length);
		}
	}

	/// <summary>
	/// 门户授权码的加密解密（Service/CommonService），与 des 相同
	/// </summary>
	public class CryptionData : des
	{
	}
}
