/*
 * Drives a login box module. On the first request it stores a new verification value in the
 * session, reads its layout settings from the '@'-separated itemParameters text, picks a skin
 * class from the big-class record, and attaches client script to the login button and to page
 * startup. The button runs CheckLogin in the browser and cancels its own postback. Both quit
 * buttons end the session and reload the same address.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web.Module
{
	public class AdminLogin : ModuleBase
	{
		protected string BgPic;
		protected int width;
		public string keyId;
		protected int bigClassPkId;
		protected string adminLoginCss;
		protected TextBox itemParameters;
		protected Panel notLoginTable;
		protected Label Label1;
		protected HtmlInputText name;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected HtmlInputPassword password;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected HtmlInputText VerifyCode;
		protected RequiredFieldValidator RequiredFieldValidator3;
		protected HtmlSelect ManageType;
		protected Button log;
		protected Panel loginTable;
		protected Label sucess;
		protected HyperLink mangeLink;
		protected LinkButton quit;
		protected Panel adminLoginTable;
		protected Label AdminSucc;
		protected HyperLink adminLink;
		protected LinkButton AdminQuit;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				// Generated only on the initial GET, so postbacks keep the same session value.
				Session["verifycode"] = webBase.ConvertString.RndString(5);

				// getAparams must run before GetCssName, because GetCssName reads bigClassPkId,
				// which getAparams fills.
				getAparams();
				GetCssName();

				// The trailing "return false" stops the server-side Button from posting the form,
				// so every login step happens in CheckLogin with these client IDs.
				log.Attributes["onClick"] = "javascript: CheckLogin('" +
					name.ClientID + "', '" + password.ClientID + "', '" +
					notLoginTable.ClientID + "','" + loginTable.ClientID + "','" + adminLoginTable.ClientID + "','" + AdminSucc.ClientID + "', '" + sucess.ClientID + "', '" + ManageType.ClientID + "', '" + VerifyCode.ClientID + "'); return false;";
				// At startup the admin check runs before the user check; the loginTable client ID
				// serves as the script key, keeping one registration per control instance.
				Page.ClientScript.RegisterStartupScript(GetType(), loginTable.ClientID, "CheckAdminIsLogin('" + notLoginTable.ClientID + "','" + adminLoginTable.ClientID + "', '" + AdminSucc.ClientID + "');" + "CheckUserIsLogin('" + notLoginTable.ClientID + "','" + loginTable.ClientID + "', '" + sucess.ClientID + "',1);", true);
				DataBind();
			}
		}

		/// <summary>
		/// 获得样式列表中的样式（皮肤）名
		/// </summary>
		private void GetCssName()
		{
			DataAccess.GetData dataAccess = new DataAccess.GetData();
			DataSet ds = dataAccess.BigClassByPkId(this.bigClassPkId);
			// Column 7 of the first big-class row holds the skin name; an empty result makes
			// Rows[0] throw.
			adminLoginCss = ds.Tables[0].Rows[0][7].ToString();
			if (adminLoginCss.Trim() == string.Empty || adminLoginCss.Trim() == null)
			{
				adminLoginCss = "adminLogin";
			}
		}

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		
		protected void quit_Click(object sender, EventArgs e)
		{
			Session.Abandon();
			Response.Redirect(Request.Url.ToString());
		}

		/// <summary>
		/// Stores the pkId of the first GradeByAdmin row as the session grade; any failure, such as
		/// no rows or a non-numeric id, stores 1000000 instead.
		/// </summary>
		void setGradeId()
		{
			try
			{
				DataSet ds = new DataSet();
				DataAccess.GetData GetData = new DataAccess.GetData();
				ds = GetData.GradeByAdmin();
				DataRow dr = ds.Tables["table"].Rows[0];
				Session["gradeId"] = Convert.ToInt32(dr["pkId"].ToString());
			}
			catch
			{
				Session["gradeId"] = 1000000;
			}
		}

		private void getAparams()
		{
			string parameters = itemParameters.Text.Trim();

			string[] parameters_arr;
			int len;
			string[] k, v;
			// Keys are ignored and only positions count: "width=200@id=5@..." gives v[0]="200" and
			// v[1]="5". Every segment needs an '=', and at least six segments are required because
			// v[5] is read.
			parameters_arr = parameters.Split('@');
			len = parameters_arr.Length;
			k = new string[len];
			v = new string[len];

			for (int i = 0; i < len; i++)
			{
				string[] para = parameters_arr[i].Split('=');
				k[i] = para[0];
				v[i] = para[1];
			}
			width = Convert.ToInt32(v[0]);
			this.bigClassPkId = Convert.ToInt32(v[1]);
			BgPic = v[5];
			BgPic = PathPrefix + "images/menu/" + BgPic;
			// The client ID is wrapped in single quotes so it can be placed directly inside a
			// script string.
			keyId ="'"+ log.ClientID+"'";
		}

		protected void AdminQuit_Click(object sender, EventArgs e)
		{
			Session.Abandon();
			Response.Redirect(Request.Url.ToString());
		}
}
}
