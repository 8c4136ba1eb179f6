/*
 * Redirects to the HTML preview of a backed-up template whose record is chosen by the first
 * query-string value. If the preview file is not on disk yet, operate.getTemplatePreview is asked
 * to build it from the backup's zip name, and the file is checked again. When it is still missing,
 * or any step throws, a cannot-preview message is shown instead.
 */
using System;
using System.Data;
using System.IO;
using DataAccess;
using webBase;


namespace web.Admin
{
	public class showTemplatePreview : PageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label info;
		public string templateName;
		protected void Page_Load( object sender, System.EventArgs e )
		{
			// 在此处放置用户代码以初始化页面
			try
			{
				GetData get=new GetData();
				DataSet set=new DataSet();
				set=get.BackupInfoByPkId(pkId);
				DataRow row=set.Tables["table"].Rows[0];
				string zipName=row["zipName"].ToString();
				templateName=row["name"].ToString();
				// The disk path and the browser URL are both built from the template name, so both
				// point at the same index.htm.
				string previewFile = Server.MapPath("..\\..\\Backup\\PreviewTemplate\\" + row["name"].ToString() + "\\index.htm");
				string url="";
				if( File.Exists( previewFile ) )
				{
					url=PathPrefix+"/Backup/PreviewTemplate/"+templateName+"/index.htm";
					// The redirect is done by writing a script that sets location, not by
					// Response.Redirect.
					Response.Write( "<script>location='" + url + "'</script>" );
					return;
				}
				operate operate=new operate();
				operate.getTemplatePreview(zipName	, row["name"].ToString());
				if( File.Exists( previewFile ) )
				{
					url=PathPrefix+"/Backup/PreviewTemplate/"+templateName+"/index.htm";
					Response.Write( "<script>location='" + url + "'</script>" );
					return;
				}
				this.info.Text = "此模板不能预览！";
			}
			catch
			{
				this.info.Text = "此模板不能预览！";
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


		private int pkId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0].ToString());
			}
		}		
	}
}
