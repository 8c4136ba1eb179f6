/*
 * Shows a scrolling marquee maintenance notice in the page's single label on every load. OnInit
 * runs the empty designer hook, InitializeComponent, before the base initialisation.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web
{
	/// <summary>
	/// ErrorInfo 的摘要说明。
	/// </summary>
	public class ErrorInfo : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label lblInfo;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Label.Text is written out without HTML encoding, so the marquee tag renders as
			// markup instead of showing as text.
			this.lblInfo.Text = "<marquee behavior=\"alternate\">系统正在维护中...</marquee>";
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
