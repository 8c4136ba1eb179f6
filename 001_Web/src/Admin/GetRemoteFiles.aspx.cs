/*
 * Scans posted HTML for remote file URLs with allowed extensions, probes each for its size, and on
 * the ok postback downloads the accepted files into the local upload folder and rewrites the HTML
 * to point at them. wWebEditor_ReplaceRemoteUrl collects the distinct matching URLs and hands them
 * to StatCount. StatCount renders a per-extension summary into aa and keeps the reachable,
 * size-accepted URLs in the ViewState-backed remotefiles list. ok_Click then calls getFiles, which
 * reads that list back and returns the rewritten HTML.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using webBase;

using DataAccess;

namespace web.Admin
{
	public class GetRemoteFiles :  AdminPageBase
	{

		protected System.Web.UI.HtmlControls.HtmlForm myForm;
		protected System.Web.UI.HtmlControls.HtmlInputHidden editFlag;
		protected System.Web.UI.WebControls.Label aa;
		protected System.Web.UI.WebControls.Button ok;

		/// <summary>
		/// Carries the HTML between requests; getFiles rewrites from this value and ok_Click stores
		/// the result back into it.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
		protected System.Web.UI.HtmlControls.HtmlTableCell TD1;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			Response.Redirect("~");
			if(!IsPostBack)
			{
	          String content=Request.Form["eWebEditor_UploadText"].ToString();
			  content1.Value=content;
              wWebEditor_ReplaceRemoteUrl(content,"",Config.remoteType);
	          ok.Attributes["onclick"] += "javascript:" + "showInfo();return true;";
			}

		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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

		protected void ok_Click(object sender, System.EventArgs e)
		{
			try
			{
				content1.Value=getFiles();
				editFlag.Value="1";
				alert("远程抓取文件成功！");

			}
			catch
			{
				alert("远程抓取文件失败！");
			}
		}

		/// <summary>
		/// The default extension list applies only when sSavePath is empty as well; sExt is
		/// pipe-separated, e.g. jpg|gif.
		/// </summary>
		private void wWebEditor_ReplaceRemoteUrl(String sHtml, String sSavePath, String sExt)
		{
	         //获取HTML内容
			String Content = sHtml;

			//如果保存路径与允许文件为空
			if(sSavePath == "")
			{
				sSavePath = "../images/uploadfiles/";
				if(sExt == "")
				{
					sExt ="jpg|gif|bmp|png|swf|rar";
				}
			}

			//定义正则表达式
			String sReg = @"((http|https|ftp|rtsp|mms):(\/\/|\\\\){1}((\w)+[.]){1,}(net|com|cn|org|cc|tv|[0-9]{1,3})(\S*\/)((\S)+[.]{1}(" + sExt + ")))";

			Regex r = new Regex(sReg, RegexOptions.IgnoreCase);
			MatchCollection m = r.Matches(Content);

			String s;
			int count = m.Count;
			String[] RemoteFiles = new String[count];
			int RemoteCount = 0;
			int x,i;

			foreach(Match mm in m)
			{
				s = mm.ToString();
				x=0;
				// Linear search over the URLs kept so far; three matches of one URL leave
				// RemoteCount at 1.
				for(i=0;i<RemoteCount;i++)
				{
					if(RemoteFiles[i]==s)
					{
						x=1;
						break;
					}
				}
				if(x==0)
				{
					RemoteFiles[RemoteCount]=s;
					RemoteCount++;
				}
				else
				{
					x=1;
				}
			}
			//取得服务器上指定类型文件大小（KB）
			StatCount(RemoteFiles, sExt, RemoteCount); 
		}

		private void eWebEditor_SaveRemoteFile(String SaveFileName, String RemoteFileUrl)
		{
			//以WebClient形式下载
			WebClient Down = new WebClient();

			Down.DownloadFile(RemoteFileUrl, SaveFileName);
		}


		private void StatCount(String[] RemoteFiles, String sExt, int count)
		{
			sExt = sExt.Replace("|", ",");
			Regex r = new Regex(",");
			String[] a = r.Split(sExt);
			int sExtArrayLen = a.Length;
			int RemoteFilesLen = RemoteFiles.Length;
			int[] CountCount =new int[sExtArrayLen];
			long[] SizeCount =new long[sExtArrayLen];
			String StatusText="";
			int FileError=0;
			int i,j;

			for (i = 0; i < count; i++) 
			{
                WebRequest req =WebRequest.Create(RemoteFiles[i]);
				long HttpContentSize;
				try
				{
					WebResponse wr = req.GetResponse();
					HttpContentSize = wr.ContentLength;
					wr.Close();

					// remoteSize is in KB and 0 turns the limit off. With remoteSize 100, a
					// 150000-byte file exceeds 102400, so it is listed in StatusText but not kept.
					// A response without a length reports -1 and passes.
					if ((HttpContentSize > (Config.remoteSize * 1024)) && (Config.remoteSize != 0)) {
						FileError++;
						StatusText = StatusText+RemoteFiles[i] + "<br>";
						continue;
					}
				}
				catch
				{
					req.Abort();
					StatusText = StatusText+RemoteFiles[i] + "<br>";
					RemoteFiles[i] = "";
					FileError++;
					continue;
				}

				// The extension after the last dot is compared case-sensitively, so a URL ending
				// in .GIF is kept in remotefiles but counted under no type.
				String j_FileExt=RemoteFiles[i].Substring(RemoteFiles[i].LastIndexOf(".") + 1);
				if(remotefiles!="")
					remotefiles = remotefiles+","+RemoteFiles[i];
				else
					remotefiles = RemoteFiles[i];

				for (j = 0; j < sExtArrayLen; j++) 
				{
					if (a[j]==j_FileExt) 
					{
						CountCount[j]=CountCount[j]+1;
						SizeCount[j]=SizeCount[j]+HttpContentSize;
						break;
					}
				}
			}
			long TotalSize=0;
			for(j = 0; j < sExtArrayLen; j++) 
				TotalSize = SizeCount[j]+TotalSize;
			
			String str = "符合远程可获取的文件类型的文件总数为"+count.ToString()+"个<br>实际可获取的文件数为："+(count-FileError)+"个<br>"
				+"占用空间为："+(TotalSize/1024)+"K,即"+(TotalSize/1024/1024)+"M(兆)"
				+"<table border=\"1\" align=\"center\" cellPadding=\"0\" cellSpacing=\"0\"  style=\" BORDER-COLLAPSE: collapse; \" width=\"100%\"><tr> <td >文件类型</td><td >文件数量</td><td >文件大小</td></tr>";
			for (j = 0; j <sExtArrayLen; j++) 
				str = str+ tr(a[j],CountCount[j],(int)(SizeCount[j]/1024));
			str=str+"</table>";
			
			str+=("不能上传的文件为："+StatusText);
			str = str??"";
			aa.Text = str;
		}	

		private string tr(string type,int count,int size)
		{
			string tr;
			tr="<tr><td>"+type+"</td><td>"+count+"</td><td>"+size+"</td></tr>";
			return tr;
		}

		/// <summary>
		/// Comma-separated URL list held in ViewState so it survives to the ok postback; when no
		/// entry exists, ToString throws and the getter returns an empty string.
		/// </summary>
		private string remotefiles
		{
			get
			{
				try
				{
					return ViewState["remotefiles"].ToString();
				}
				catch
				{
					return "";
				}	
			}
			set
			{
				ViewState["remotefiles"]=value;
			}
		}


		private String getFiles()
		{
			
			String SaveFilePath, SaveFileName;
			string remoteFile="";
			String Content = content1.Value;
			Regex r = new Regex(",");
			string[] a = r.Split(remotefiles);

			int remoteFilesLen = a.Length;
			string FileName="";
			string oldStatic;
			string SaveFileNames="fileNamefileNamefileNamefileNamefileName";		  
			for(int i=0;i<remoteFilesLen;i++)
			{
				try
				{
					remoteFile = a[i];
					if(remoteFile=="")
						continue;
					oldStatic = remoteFile.Substring(remoteFile.LastIndexOf(".") + 1);
					// Generates names until one not yet in SaveFileNames comes up, so two files in
					// one call never share a name.
					do { SaveFileName = ConvertString.FileName("aa."+oldStatic); }
					while(!(SaveFileNames.IndexOf(SaveFileName,0)==-1));
					SaveFileNames+=SaveFileName;
					
					
					SaveFilePath = Server.MapPath("..\\Images\\uploadfiles\\")+SaveFileName;
					FileName=this.PathPrefix+"images/uploadfiles/"+SaveFileName;
					eWebEditor_SaveRemoteFile(SaveFilePath, remoteFile);
					// Replace swaps every occurrence of the URL; if the download throws, the catch
					// skips this step and the remote URL stays in the HTML.
					Content=Content.Replace(remoteFile,FileName);
				}
				catch{}
			}
			return Content;
		}
	}
}
