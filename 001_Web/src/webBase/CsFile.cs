using System;
using System.IO;
using System.Text;

namespace webBase
{
	/// <summary>
	/// 读写文本文件（UTF-8），用于生成静态页面。
	/// </summary>
	public class CsFile
	{
		private string fileName;
		private StreamReader reader;
		private StreamWriter writer;

		public CsFile()
		{
		}

		public CsFile(string fileName)
		{
			this.fileName = fileName;
		}

		public void OpenForRead()
		{
			// true lets a byte order mark override UTF-8 when the file has one.
			reader = new StreamReader(fileName, Encoding.UTF8, true);
		}

		/// <summary>
		/// 新建或覆盖 fileName 以便写入。
		/// </summary>
		public void OpenForWrite(string fileName)
		{
			this.fileName = fileName;
			// false overwrites any existing file. Encoding.UTF8 writes a byte order mark first.
			writer = new StreamWriter(fileName, false, Encoding.UTF8);
		}

		public string readAll()
		{
			return reader.ReadToEnd();
		}

		public void write(string text)
		{
			writer.Write(text);
		}

		/// <summary>
		/// Closes whichever stream is open. Calling it again does nothing.
		/// </summary>
		public void close()
		{
			if (reader != null)
			{
				reader.Close();
				reader = null;
			}
			if (writer != null)
			{
				writer.Close();
				writer = null;
			}
		}
	}
}
