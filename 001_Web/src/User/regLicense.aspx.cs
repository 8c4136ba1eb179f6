/*
 * After authorizationUser, shows the registration agreement text in regProtocol on the first
 * request. The ok button then sends the user to reg2.aspx when
 * sbwFunctionControle.IsSupportTasks() returns true, or to reg.aspx otherwise.
 */
namespace web.User
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	using DataAccess;

	/// <summary>
	/// regLicense 的摘要说明。
	/// </summary>
	public class regLicense : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox regProtocol;
		protected System.Web.UI.WebControls.Button ok;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationUser();
			if (!IsPostBack) 
			{
				init();
			}
		}

		private void init() 
		{
			DataSet ds = new DataSet();
			GetData getData = new GetData();
			ds = getData.regUserInfo();
			// Only the first row is used; if regUserInfo returns no rows, this throws.
			DataRow className = ds.Tables["table"].Rows[0];

			regProtocol.Text = className["regProtocol"].ToString();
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
			// The choice of registration page depends only on IsSupportTasks; PathPrefix keeps
			// both redirects relative to the site root.
			if(web.Admin.sbwFunctionControle.IsSupportTasks())
			{
				Response.Redirect(this.PathPrefix+"reg2.aspx");
			}
			else
			{
				Response.Redirect(this.PathPrefix+"reg.aspx");
			}
		}
	}
}
