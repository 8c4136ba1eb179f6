/*
 * Lists the files of a folder under the site's Images directory, taken from the "directory" query
 * value, as a ten-column grid of 35×35 thumbnails below a clear button and a custom-image button.
 * Page_Load stores a query value in a hidden field, then showDirPic resolves and checks the
 * folder, and tablePic, singleTrPic and singleTdPic build the markup row by row. Every fragment is
 * appended in order to the picShow placeholder as a literal control.
 */
namespace web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;  
	using System.Web.UI;
	using System.IO;
	using webBase;


	/// <summary>
	///		Web 窗体 selectPageBg 的摘要说明。
	/// </summary>
	public class selectPageBg : web.Admin.AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.PlaceHolder picShow;
		protected System.Web.UI.HtmlControls.HtmlInputHidden  typea;   

		protected void Page_Load(object sender, System.EventArgs e)
		{
			try
			{
				// This is the first query value, whatever its key; with no query string the
				// indexer throws and the default is used.
				typea.Value = Request.QueryString[0].ToString(); 
			}
			catch
			{
				typea.Value = "pageBgPic";
			}
			showDirPic(directory );
		}


		private int tdNum
		{
			get
			{
				return 10;
			}
		}           
		private int widthPic
		{
			get
			{
				return 35;
			}
		}       
		private int heightPic
		{
			get
			{
				return 35;
			}
		}   
		private string directory
		{
			get
			{
				return this.Request.QueryString["directory"].ToString();
			}
		}  
		

		private void showDirPic(string dir)
		{				
			string imagesRoot = Path.GetFullPath(Server.MapPath("..\\..\\Images\\"));
			if (!imagesRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				imagesRoot += Path.DirectorySeparatorChar;
			}
			// Both paths end in a separator, so the prefix check rejects ".." escapes and sibling
			// folders such as "ImagesX".
			string dirRoot = Path.GetFullPath(imagesRoot + dir);
			string dirCheck = dirRoot.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dirRoot : dirRoot + Path.DirectorySeparatorChar;
			if (!dirCheck.StartsWith(imagesRoot, StringComparison.OrdinalIgnoreCase))
			{
				throw new DirectoryNotFoundException("Directory not found.");
			}
			FileInfo[] fileInfo;
			DirectoryInfo Dir = new DirectoryInfo(dirRoot);
			fileInfo= Dir.GetFiles();
			tablePic(fileInfo,tdNum );
		}	
		private void tablePic(FileInfo[] listFile,int td)
		{
			int listLength = listFile.Length ;		
			int yushu = listLength%td;
			// For 23 files: yushu 3, max 2, so rows 0 to 2 are drawn. For 20 files max is also 2,
			// giving a third row of placeholders only.
			int max = (listLength-yushu)/td;
			show("<Table><tr><td>清除:<img style=\"CURSOR: hand\" src=../ButtonImage/Delete.gif alt=\"清除现有选项！\" onclick=\"clearSelect()\"></td>");
			show("<td>自定义:<img style=\"CURSOR: hand\" src=../ButtonImage/Img.gif alt=\"自定义美工图片！\" onclick=\"ShowDialog()\"></td>");
			show("</tr></table>");
			show("<table>");
			for(int i=0;i<=max;i++)
			{
				singleTrPic(listFile,i,td);          
			}           
			show("</table><p></p><p></p>");
		}
		private void singleTrPic(FileInfo[] listFile,int tr,int td)
		{
			show("<tr>");
			for(int i=0;i<td;i++)
			{
				try
				{
					// An index past the end of the list throws, and the catch fills that cell with
					// the placeholder image.
					singleTdPic(listFile[tr*td+i].ToString());					 
				}
				catch
				{
					 singleTdPic("noimage.jpg","../editor/ButtonImage/");
				}
			}
			show("</tr>");
		}

		private void singleTdPic(string fileName)
		{			 
			fileName = ConvertString.htmlString(PathPrefix,fileName ,heightPic,widthPic,directory,"",1);			 
			show("<td>");
			show(fileName);
			show("</td>");
		}
		
		private void singleTdPic(string fileName,string pa)
		{			 
			// Uses the given path pa instead of the requested directory.
			fileName = ConvertString.htmlString(PathPrefix,fileName ,heightPic,widthPic,pa);			 
			show("<td>");
			show(fileName);
			show("</td>");
		}
		


		private void show(string code)
		{
			picShow.Controls.Add (new LiteralControl( code));
		}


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
	}
}
