/*
 * Lets the logged-in administrator change their own full name and password. On first load, init
 * fills the name boxes from the record for AdminId. add_Click checks that the two new password
 * entries match and verifies the old password by comparing its MD5 hash with the stored one. It
 * then writes the new full name and hashed password back through ModifyData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.Admin
{
	public class editManager : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox adminName;
		protected System.Web.UI.WebControls.TextBox fullName;
		protected System.Web.UI.WebControls.TextBox oldPassword;
		protected System.Web.UI.WebControls.TextBox newPassword;
		protected System.Web.UI.WebControls.TextBox affirmPassword;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button cancel;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//鉴权
			authorizationAdmin();
			if(!IsPostBack)
			{
				init();
			}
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

		private void init()
		{
			// An empty AdminName is treated as not logged in; Redirect ends the response before
			// the lookup.
			if (AdminName=="")
			{
				Response.Redirect ("login.aspx");
			}
			DataSet ds =new DataSet();
			DataAccess.GetData get=new DataAccess.GetData();
			ds=get.adminByPkId(AdminId);
			// Expects the lookup to return a table named "table" with at least one row for
			// AdminId.
			DataRow dr=ds.Tables["table"].Rows[0];
			adminName.Text=dr["adminName"].ToString();
			fullName.Text=dr["fullName"].ToString();
		}

		protected void add_Click(object sender, System.EventArgs e)
		{
			if (AdminName=="")
			{
				Response.Redirect ("login.aspx");
			}
			if (newPassword.Text!=affirmPassword.Text)
			{
				alert ("两次密码不一样，请重新输入！");
				return;
			}
			DataSet ds =new DataSet();
			DataAccess.GetData get=new DataAccess.GetData();
			ds=get.adminByPkId(AdminId);
			DataRow dr=ds.Tables["table"].Rows[0];
			// Compared ignoring case, so a stored hash in lowercase hex still matches the
			// uppercase hex that HashPasswordForStoringInConfigFile returns.
			if (!string.Equals(dr["password"].ToString().Trim(), System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(oldPassword.Text.Trim(),"MD5"), StringComparison.OrdinalIgnoreCase))
			{
				alert ("旧密码错误！");
				return;
			}
			dr["fullName"]=fullName.Text.Trim();
			// Both passwords are trimmed before hashing, so leading or trailing spaces are not
			// part of the password.
			dr["password"]=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(newPassword.Text.Trim(),"MD5");
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			modify.admin(dr);
			alert("更改成功！");
			// Only the password boxes are cleared after saving; the name fields keep the values
			// just saved.
			oldPassword.Text="";
			newPassword.Text="";
			affirmPassword.Text="";
		}
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			oldPassword.Text="";
				newPassword.Text="";
				affirmPassword.Text="";
		}
	}
}
