using System;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace webBase
{
	/// <summary>
	/// 字符串处理：图片、Flash、媒体文件的HTML，内容中地址的绝对/相对转换，随机串和文件名。
	/// </summary>
	public class ConvertString
	{
		#region 图片、Flash、媒体的HTML
		/// <summary>
		/// The "|" at both ends makes IndexOf match whole extensions only. "|jp|" is not found in
		/// "|jpg|", and no extension gives "||", which matches nothing.
		/// </summary>
		private const string imageExt = "|gif|jpg|jpeg|png|bmp|";
		private const string mediaExt = "|mp3|wma|wav|mid|wmv|asf|avi|mpg|mpeg|rm|rmvb|";

		public static string htmlString(string pathPrefix, string fileName, string folder)
		{
			return htmlString(pathPrefix, fileName, 0, 0, folder, "", 1);
		}

		public static string htmlString(string pathPrefix, string fileName, int height, int width, string folder)
		{
			return htmlString(pathPrefix, fileName, height, width, folder, "", 1);
		}

		public static string htmlString(string pathPrefix, string fileName, int height, int width, string folder, int html)
		{
			return htmlString(pathPrefix, fileName, height, width, folder, "", html);
		}

		public static string htmlString(string pathPrefix, string fileName, int height, int width, string folder, string root)
		{
			return htmlString(pathPrefix, fileName, height, width, folder, root, 1);
		}

		/// <summary>
		/// 显示 images/[root/]folder/fileName 的HTML：图片为img，swf为Flash，音视频为embed（autostart="false"），
		/// 其它文件为链接；fileName 本身是完整网址时直接使用。fileName 为空时返回空串。
		/// </summary>
		/// <param name="height">高，0为不设</param>
		/// <param name="width">宽，0为不设</param>
		/// <param name="folder">images下的文件夹，末尾的“/”可有可无</param>
		/// <param name="root">images与folder之间的文件夹，可为空</param>
		/// <param name="html">0：只返回文件地址（站内文件为相对网站根的地址），其它：返回HTML</param>
		public static string htmlString(string pathPrefix, string fileName, int height, int width, string folder, string root, int html)
		{
			fileName = fileName.Trim();
			if (fileName == "")
			{
				return "";
			}
			string src = fileName;
			// Any fileName containing ":/" is used unchanged and gets no pathPrefix, even when
			// html is 0.
			if (fileName.IndexOf(":/") == -1)
			{
				// Collapses doubled slashes from an empty root or a folder ending in "/". Root ""
				// and folder "news/" give "images//news//a.jpg", which becomes
				// "images/news/a.jpg".
				src = Regex.Replace(("images/" + root + "/" + folder + "/" + fileName).Replace("\\", "/"), "/{2,}", "/");
				if (html != 0)
				{
					src = pathPrefix + src;
				}
			}
			if (html == 0)
			{
				return src;
			}

			string size = (height > 0 ? " height=" + height : "") + (width > 0 ? " width=" + width : "");
			// The type comes from fileName's extension, not from src.
			string ext = "|" + Path.GetExtension(fileName).TrimStart('.').ToLower() + "|";
			if (imageExt.IndexOf(ext) >= 0)
			{
				return "<img src=\"" + src + "\" border=0" + size + ">";
			}
			if (ext == "|swf|")
			{
				return "<embed src=\"" + src + "\" quality=\"high\" type=\"application/x-shockwave-flash\"" + size + "></embed>";
			}
			if (mediaExt.IndexOf(ext) >= 0)
			{
				return "<embed src=\"" + src + "\" autostart=\"false\"" + size + "></embed>";
			}
			// Other types become a link to src in a new window, with fileName as the text.
			return url(fileName, src, "_blank");
		}

		/// <summary>
		/// 把 text 做成指向 href 的链接，target 为 null 时不设目标窗口。
		/// </summary>
		public static string url(string text, string href, string target)
		{
			return "<a href=\"" + href + "\"" + (target == null ? "" : " target=\"" + target + "\"") + ">" + text + "</a>";
		}

		/// <summary>
		/// 完整网址原样返回，站内地址前加 pathPrefix。
		/// </summary>
		public static string IsUrl(string pathPrefix, string address)
		{
			if (address.IndexOf("://") >= 0)
			{
				return address;
			}
			return pathPrefix + address;
		}
		#endregion

		#region 内容中的地址
		/// <summary>
		/// 内容中的相对地址“./”换成 pathPrefix（“../”不动），与 contentToRelativeUrl 相反。
		/// </summary>
		public static string contentToFullUrl(string content, string pathPrefix)
		{
			return Regex.Replace(content, @"(?<!\.)\./", pathPrefix.Replace("$", "$$"));
		}

		/// <summary>
		/// 内容中以 pathPrefix 开头的地址换成“./”，模板和库以此形式保存。
		/// </summary>
		public static string contentToRelativeUrl(string content, string pathPrefix)
		{
			// Plain replacement of every occurrence, including ones outside attribute values.
			return content.Replace(pathPrefix, "./");
		}
		#endregion

		#region 随机串、文件名、IP
		/// <summary>
		/// length 位随机小写字母和数字（验证码、随机用户名密码等）。
		/// </summary>
		public static string RndString(int length)
		{
			return random("abcdefghijklmnopqrstuvwxyz0123456789", length);
		}

		/// <summary>
		/// length 位随机数字，用于文件名。
		/// </summary>
		public static string RndFilename(int length)
		{
			return random("0123456789", length);
		}

		private static string random(string chars, int length)
		{
			byte[] buffer = new byte[length];
			RandomNumberGenerator.Create().GetBytes(buffer);
			char[] result = new char[length];
			for (int i = 0; i < length; i++)
			{
				// Each random byte picks chars[byte % chars.Length]. With 10 digits, byte 237
				// gives "7".
				result[i] = chars[buffer[i] % chars.Length];
			}
			return new string(result);
		}

		/// <summary>
		/// 以当前时间（到毫秒）加三位随机数字为名、保留原扩展名的新文件名，如 a.jpg -> 20240101120000123456.jpg。
		/// </summary>
		public static string FileName(string fileName)
		{
			// Two calls in the same millisecond differ only in the three random digits.
			return DateTime.Now.ToString("yyyyMMddHHmmssfff") + RndFilename(3) + Path.GetExtension(fileName);
		}

		/// <summary>
		/// 以 name 为名、保留原扩展名的文件名。
		/// </summary>
		public static string FileName(string fileName, string name)
		{
			return name + Path.GetExtension(fileName);
		}

		/// <summary>
		/// IP地址转为数字，每段占三位：192.168.1.10 -> 192168001010（与页面上 longtoIP 的写法相反）。
		/// </summary>
		public static object stringToIp(string ip)
		{
			string[] parts = ip.Split('.');
			// Each part must be 0 to 999, or it overflows into the next part. Fewer than four
			// parts throw IndexOutOfRangeException.
			return Convert.ToInt64(parts[0]) * 1000000000 + Convert.ToInt64(parts[1]) * 1000000
				+ Convert.ToInt64(parts[2]) * 1000 + Convert.ToInt64(parts[3]);
		}
		#endregion
	}
}
