/*
 * Shows an administrator the info text of one backup archive, looked up by the id in the query
 * string, as HTML in the info label; any failure shows a fixed error message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace web.Admin.Backup
{
	/// <summary>
	/// showInfo 的摘要说明。
	/// </summary>
	public class showInfo : AdminPageBase
	{
		#region WebControl Objects
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label info;
		#endregion

		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin ();
			// Redirect(string) ends the response, so users without backup rights never reach the
			// lookup below.
			if (BackupAssign==0)
			{
				Response.Redirect("../exceedPowers .htm");
			}
			try
			{
				DataAccess.GetData backupInfo=new DataAccess.GetData();
				DataSet ds=new DataSet();

				ds=backupInfo.BackupInfoByPkId(this.GetPkId());
				DataRow dr;
				dr=ds.Tables["table"].Rows[0];
				string strInfo=dr["zipName"].ToString();
				operate myOperate=new operate();
				strInfo=myOperate.getPrivilioInfo(strInfo);
				strInfo=strInfo.Replace("\n","<br>");
				// Newlines are already turned into <br> here, and .+ stops only at a newline, so
				// this removes everything from the first privilio= to the end of the text.
				strInfo=Regex.Replace(strInfo,"privilio=.+","",RegexOptions.IgnoreCase);
				info.Text=strInfo;
			}
			catch
			{
				info.Text="压缩包不存在或压缩包错误！";
			}
		}
		
		private int GetPkId()
		{
			// Reads the first query-string value whatever its key; a missing or non-numeric value
			// throws, and Page_Load's catch shows the error message.
			int ret=Convert.ToInt32(Request.QueryString[0].ToString());
			return ret;
		}
		#endregion

		#region Web Form Designer generated code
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
