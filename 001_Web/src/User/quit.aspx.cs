/*
 * Logs the user out on load: abandons the session, calls the SeltarenUtil logout when the config
 * flag is set and ignores any exception from it, then registers a script that sends the top-level
 * window to the site index, so a page inside a frame replaces the whole frameset.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using webBase;

namespace web.User
{
	/// <summary>
	/// quit 的摘要说明。
	/// </summary>
	public class quit : web.User.UserPageBase
	{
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

		protected System.Web.UI.WebControls.LinkButton LinkButton1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于设置页面的用户代码
			Session.Abandon();
			try
			{
				if (webBase.Config.isControlForSELTAREN)
				{
					SeltarenUtil seltarenUtil = new SeltarenUtil();
					seltarenUtil.Logout();
				}
			}
			catch
			{}
			ClientScript.RegisterStartupScript(GetType(), "load", "top.location='" + PathPrefix + "index.aspx'", true);
		}
	}
}
