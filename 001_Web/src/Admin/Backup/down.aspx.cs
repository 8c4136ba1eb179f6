/*
 * Streams a stored backup archive to an administrator as a zip download. Page_Load checks the
 * admin login and the backup right. It reads a numeric id through pkId, looks up that backup's
 * display name and stored file name, and passes both to downBackup. downBackup sets the download
 * headers and transmits the file from the backup folder two levels above this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.Admin.Backup
{
	/// <summary>
	///		down 的摘要说明。
	/// </summary>
	public class down : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	
		/// <summary>
		/// An id is accepted only when the query string holds exactly one entry, whatever its key,
		/// so "?7" and "?id=7" both give 7. Two entries, a non-numeric value or any other failure
		/// give 0.
		/// </summary>
		private int pkId
		{
			get
			{
				try
				{ 
					if (Request.QueryString.Count==1)
					{
						return Convert.ToInt32 (Request.QueryString[0].ToString().Trim());
					}
					return 0;
				}
				catch
				{    
					return 0;
				}
			}
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin ();
			// A zero BackupAssign means the admin has no backup right; the one-argument Redirect
			// ends the response, so the lookup below is not reached.
			if (BackupAssign==0)
			{
                Response.Redirect("../exceedPowers .htm");
			}
			// 0 means no usable id, so the page returns without querying.
			if(pkId==0)
			{
				return;
			}

			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.BackupInfoByPkId(pkId);
			DataRow dr=ds.Tables["table"].Rows[0];
			string fileName=dr["name"].ToString();//资源简称
			// Colons and spaces are stripped so the display name can serve as the download name,
			// e.g. "Backup 2:30" becomes "Backup230".
			fileName=fileName.Replace(":","");
			fileName=fileName.Replace(" ","");

			string zipName=dr["zipName"].ToString();//资源实际存储名称
			
			downBackup(fileName,zipName);
		}
		/// <summary>
		/// 下载
		/// </summary>
		/// <param name="fileName">资源名称</param>
		/// <param name="zipName">资源实际存储名称</param>
		private void downBackup(string fileName,string zipName)
		{
			string oldName=Server.MapPath("..\\..\\backup\\"+zipName);

			System.IO.FileInfo fi=new System.IO.FileInfo(oldName);
			//添加下载头，并指定该下载的文件名
			Response.Clear();
			//并指定以后文件名的时候字符已经是GB2312编码、
			Response.AppendHeader("Content-Disposition","attachment;filename="+ HttpUtility.UrlEncode(fileName)+".zip");
			// The length is read from the file on disk, so the file must exist; FileInfo.Length
			// throws FileNotFoundException otherwise.
			Response.AppendHeader("Content-Length",fi.Length.ToString());
			Response.Charset="gb2312";
			// FileInfo.Extension includes the leading dot, e.g. ".zip"; any extension without a
			// matching case is sent as application/octet-stream.
			string filetype=fi.Extension;
			switch(filetype)
			{
				case ".mp3":
					this.Response.ContentType = "audio/mpeg3";
					break;
				case "mpeg":
					this.Response.ContentType = "video/mpeg";
					break;
				case "jpg":
					this.Response.ContentType = "image/jpeg";
					break;
				case "........等等":
					this.Response.ContentType = "....";
					break;
				default:
					this.Response.ContentType = "application/octet-stream";
					break;
			}
			//开始下载过程
			this.Response.TransmitFile(fi.FullName);
			//'停止页面的执行
			this.Response.End();
			Response.Write("<script>window.close();</script>");
		}
	}
}
