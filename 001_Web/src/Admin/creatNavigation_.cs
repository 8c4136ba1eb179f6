/*
 * Lets an admin edit a static HTML page in the images folder, named by the only query-string
 * value. On first load, the text between <body> and </body> of an existing file goes into the
 * hidden content1 field. On save, the file is deleted and written again as a new page. Its title
 * comes from title, and its meta refresh sends the browser to index.aspx after time seconds.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using webBase;



namespace web.Admin
{
	/// <summary>
	/// creatNavigation 的摘要说明。
	/// </summary>
	public class creatNavigation_ : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm creatNavigation;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.TextBox time;
		protected System.Web.UI.WebControls.Button save;
		/// <summary>
		/// Carries the body HTML both ways: it is filled from the file on load, then posted back
		/// and written out on save.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;

		#region web窗体设计器生成的代码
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

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				// Requires exactly one query-string parameter; with none or several, the form
				// stays empty.
				if(!para(1))
				{
					return;
				}
                fileExsit();			
			}
		}
		private void fileExsit()
		{
			string name=Request.QueryString[0].ToString();
			// Rejects an empty name and any name with a directory part, so only files directly in
			// the images folder are read.
			if(name=="" || name!=Path.GetFileName(name))
				return;
			string pathname=Server.MapPath("..\\images\\")+name;

			if(File.Exists(pathname))
			{

				StreamReader objReader = File.OpenText(pathname);

				string strReadNextLine = "";
				// Lines are joined with no line breaks, so the whole file becomes one string.
				while((strReadNextLine = objReader.ReadLine()) != null)
				{
					content1.Value=content1.Value+strReadNextLine;
				}
				objReader.Close();
				strReadNextLine=content1.Value;
				content1.Value="";
				// The body is cut out by position: for "<html><body>abc</body></html>", i is
				// 6+6=12, j is 15 and len is 3, giving "abc".
				int i=strReadNextLine.IndexOf("<body>",0)+6;
				int j=strReadNextLine.IndexOf("</body>",0);
				int len=j-i;
				strReadNextLine=strReadNextLine.Substring(i,len);
				content1.Value=strReadNextLine;

			}



		}



		//判断参数个数
		private bool para(int num)
		{
			if(Request.QueryString.Count!=num)
			{
				return false;
			}
			return true;
		}

		protected void save_Click(object sender, System.EventArgs e)
		{
			string name=Request.QueryString[0].ToString();
			try
			{
				//判断是否存在扩展名
				string ext=Path.GetExtension(name.Trim()).ToLower();
				if(ext!=".htm" && ext!=".html")
				{
					alert("只能输入扩展名为htm或者html的文件名！");
					return;
				}
				if(name.Trim()!=Path.GetFileName(name.Trim()))
				{
					alert("存盘错误！");
					return;
				}

				string filename=Server.MapPath("..\\images\\")+name.Trim();

				// The writer below opens in append mode, so deleting first keeps the old content
				// from staying ahead of the new page.
				if(name.Trim()!="" && File.Exists(filename))
				{
					File.Delete(filename);
				}
				int i;


				// A refresh delay that is not a whole number, or is below 1, is replaced by 6
				// seconds.
				try
				{
					i=Convert.ToInt32(time.Text);
					if (i<1)
					{
						time.Text="6";
					}

				}
				catch
				{
					time.Text="6";
				}

				// Encoding.Unicode writes UTF-16 with a byte order mark.
				StreamWriter objWriter = new StreamWriter(filename,true,System.Text.Encoding.Unicode);

				objWriter.WriteLine("<html>");
				objWriter.WriteLine("<head>");
				objWriter.WriteLine("<title>"+title.Text.Trim()+"</title>");
				objWriter.WriteLine("<meta http-equiv=\"Refresh\" content=\""+time.Text+";URL="+this.PathPrefix+"index.aspx\">");
				objWriter.WriteLine("</head>");
				objWriter.WriteLine("<body>");
				objWriter.WriteLine("");
				objWriter.WriteLine(content1.Value);
				objWriter.WriteLine("</body>");
				objWriter.WriteLine("</html>");
				objWriter.Close();

				close();
				
			}
			catch
			{
				alert("存盘错误！");
			}

		}

	}
}
