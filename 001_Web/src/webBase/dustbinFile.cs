using System;
using System.IO;
using System.Web;

namespace webBase
{
	/// <summary>
	/// 垃圾文件：本会话上传后没有随信息保存的文件，记在 Session["fileNames"] 中（物理路径，以“|”分隔，
	/// 见 PageBase.RubbishFileNames）。
	/// </summary>
	public class dustbinFile
	{
		/// <summary>
		/// 删除当前会话记下的文件并清空记录；取不到当前会话时不做任何事。
		/// </summary>
		public void delRubbishFiles()
		{
			HttpContext context = HttpContext.Current;
			// Without a current request or session there is no record to read, so nothing is
			// deleted.
			if (context == null || context.Session == null)
			{
				return;
			}
			// A missing record converts to an empty string, and splitting that gives one empty
			// entry, which is skipped below.
			foreach (string file in Convert.ToString(context.Session["fileNames"]).Split('|'))
			{
				// A file that cannot be deleted is skipped and the record is still cleared, so it
				// is never retried.
				try
				{
					if (file != "" && File.Exists(file))
					{
						File.Delete(file);
					}
				}
				catch
				{
				}
			}
			context.Session["fileNames"] = "";
		}
	}
}
