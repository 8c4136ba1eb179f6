/*
 * Signs an administrator in. A first, non-postback load stores the stand-alone check in
 * Config.buildByAsp. The image button then checks, in order, the serial status, the session
 * verification code, the name and MD5 hash against the admin table, and the enabled flag, stopping
 * at the first failure with a message in Label1. On success it stores the grade in session, writes
 * two one-hour cookies scoped to this folder, copies the admin's id and flags into the inherited
 * properties, runs Config.init and moves on to manageSystem.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.Admin
{
	/// <summary>
	/// login 的摘要说明。
	/// </summary>
	public class login : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox VerifyCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.ImageButton ok;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				Config.buildByAsp = Convert.ToBoolean(sbwFunctionControle.IsStandAlone());
			}
		}

		protected void ok_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			// The serial status is checked before page validation, so unValid blocks every
			// attempt; the value is kept because formatDiffer is handled only after a successful
			// login.
			StatusOfCheckingStandAlone StandstatusOfCheckingStandAlone = CheckStandAlone();
            if (StandstatusOfCheckingStandAlone == StatusOfCheckingStandAlone.unValid)
            {
                alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
                return ;
            }			

			if ( Page.IsPostBack && Page.IsValid )
			{
				string vcode = (string) Session["verifycode"];
				// The stored code is replaced before it is compared, so each code answers one
				// attempt only and a resubmitted form ends with the expired message.
				Session["verifycode"] = ConvertString.RndString(5);
				if ( vcode == null || vcode == "" )
				{
					Label1.Text = "<a href=?>" + "验证码已过期，请重新登录" + "</a>";
					VerifyCode.Text = "";
					return ;
				}
				if ( vcode != VerifyCode.Text )
				{
					Label1.Text = "验证码错误，请重新登录";
					VerifyCode.Text = "";
					Session["verifycode"] = ConvertString.RndString(5);
					return ;
				}

				DataSet ds = new DataSet();
				GetData adminData = new GetData();
				string md5Password = FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text,"MD5");
				// The lookup uses the lowercased, trimmed name, but the check below compares the
				// raw input with column 1; with a stored name "admin", typing "Admin" finds the
				// row and still ends with 密码错误.
				string adminName = name.Text.ToLower().Trim();
				ds = adminData.adminByAdminNameAndPassword(adminName, md5Password);
				if (ds.Tables[0].Rows.Count == 0)
				{
					Label1.Text = "用户名不存在或密码错误";
					VerifyCode.Text = "";
					return;
				}
				if (name.Text != ds.Tables[0].Rows[0][1].ToString() || md5Password != ds.Tables[0].Rows[0][3].ToString())
				{
					Label1.Text = "密码错误";
					VerifyCode.Text = "";
					return ;
				}
				// Column 7 must parse to exactly 1; any other number refuses login, and a
				// non-numeric value throws.
				if (Convert.ToInt32(ds.Tables[0].Rows[0][7].ToString()) != 1)
				{
					Label1.Text = "该管理员禁止登录";
					VerifyCode.Text = "";
					return;
				}

				setGradeId();

				//保存登录后的Response设置
				DateTime now = DateTime.Now;
				string thePath = Request.Url.AbsolutePath;
				// Keeps the folder with its trailing slash, e.g. /site/Admin/login.aspx becomes
				// /site/Admin/, so both cookies are sent only to pages under that folder.
				thePath = thePath.Substring(0, thePath.LastIndexOf("/") + 1);
				HttpCookie newsMember = new HttpCookie("newsMember");
				newsMember.Expires = now.AddHours(1);
				newsMember.Path = thePath;
				newsMember["adminName"] = name.Text;
				newsMember["password"] = md5Password;
				Response.Cookies.Add(newsMember);
				HttpCookie newsAdmin = new HttpCookie("newsAdmin");
				newsAdmin.Expires = now.AddHours(1);
				newsAdmin.Path = thePath;
				newsAdmin.Value = "y";
				Response.Cookies.Add(newsAdmin);

				AdminName = name.Text;
				AdminPassword = password.Text.Trim();
				// Column 0 is read by position and the flags by column name; each must convert to
				// an integer, or the login throws after the cookies were already added.
				AdminId = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
				BackupAssign = Convert.ToInt32(ds.Tables[0].Rows[0]["allowAllAssign"].ToString());
				AllowEditOthersAdmin = Convert.ToInt32(ds.Tables[0].Rows[0]["allowEditOthersAdmin"].ToString());
				IsEqualAdmin = Convert.ToInt32(ds.Tables[0].Rows[0]["isEqualAdmin"].ToString());
				Config.init();
				if(StandstatusOfCheckingStandAlone == StatusOfCheckingStandAlone.formatDiffer)
				{
					alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\n登录后，请到使用单位基本信息进行修改！");
					// Navigates by script instead of Response.Redirect, so the response carrying
					// the alert is rendered before the browser moves on.
					Response.Write("<script>location='manageSystem.aspx'</script>");
					return;
				}
				Response.Redirect("manageSystem.aspx");
			}
		}

		/// <summary>
		/// 读取当前登录管理员的等级，并存入session["gradeId"]
		/// </summary>
		void setGradeId()
		{
			// Any failure, such as an empty result or a non-numeric pkId, is caught and the
			// session gets 1000000 instead.
			try
			{
				DataSet gradeDataSet = new DataSet();
				GetData gradeData = new GetData();
				gradeDataSet = gradeData.GradeByAdmin();
				DataRow gradeDataRow = gradeDataSet.Tables["table"].Rows[0];
				Session["gradeId"] = Convert.ToInt32(gradeDataRow["pkId"].ToString());
			}
			catch
			{
				Session["gradeId"] = 1000000;
			}
		}
		}
}
