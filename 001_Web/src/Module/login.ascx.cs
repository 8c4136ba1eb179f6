/*
 * Login box module. Every load first runs SeltarenUtil's login setup when isControlForSELTAREN is
 * set, then reads the settings from itemParameters. On the first request it wires the log button
 * to the client-side CheckUserLogin with the client ids of the inputs and tables. It then picks
 * the CSS class, registers a startup call to CheckUserIsLogin that toggles between the signed-out
 * and signed-in tables, and data-binds. quit_Click ends the session.
 */
namespace web.Module
{
	using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
	using webBase;

	/// <summary>
	///		login 的摘要说明。
	/// </summary>
	public class login : ModuleBase
	{
		protected System.Web.UI.WebControls.TextBox itemParameters;

		#region Web 窗体设计器生成的代码
        
        protected System.Web.UI.HtmlControls.HtmlTable notLoginTable;
		protected System.Web.UI.HtmlControls.HtmlInputText name; 
		protected System.Web.UI.HtmlControls.HtmlInputPassword password; 
		protected System.Web.UI.WebControls.Button log;
		protected System.Web.UI.HtmlControls.HtmlTable loginTable;
		protected System.Web.UI.WebControls.Label sucess;
		protected System.Web.UI.WebControls.HyperLink mangeLink;
		protected System.Web.UI.WebControls.LinkButton quit;
		protected System.Web.UI.WebControls.Label SignLabel;
		protected string	BgPic;
		protected int		width;               

		public string keyId;
		protected	string	id;
		protected string loginCss;
        protected int bigClassPkId;

		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(webBase.Config.isControlForSELTAREN)
			{
				SeltarenUtil u = new SeltarenUtil();
				u.InitSELTARENLogin();
			}
			getAparams();
			if (!Page.IsPostBack)
			{
				// Login is handled by client script that uses the controls' client ids; the
				// trailing "return false;" stops the button's own postback.
				log.Attributes["onClick"] ="javascript: CheckUserLogin('" + name.ClientID + "', '" + password.ClientID + "', '" + notLoginTable.ClientID + "','" + loginTable.ClientID + "', '" + sucess.ClientID + "'); return false;";
			}
			GetCssName();
			// The script key is loginTable.ClientID, so each instance with its own id registers
			// its own check; the final true makes ASP.NET add the script tags.
			Page.ClientScript.RegisterStartupScript(this.GetType(),loginTable.ClientID,"CheckUserIsLogin('"+notLoginTable.ClientID+"','"+loginTable.ClientID+"', '"+sucess.ClientID+"',0);",true);
			// Runs after getAparams and GetCssName so that binding expressions see the fields they
			// set.
			this.DataBind();
		}

        private  void GetCssName()
        {
            DataAccess.GetData getData = new DataAccess.GetData();

            DataSet bigClassName = getData.BigClassByPkId(bigClassPkId);

            // Takes column 7 of the first big class row by position; with no row, Rows[0] throws.
            loginCss = bigClassName.Tables[0].Rows[0][7].ToString();

            if (loginCss.Trim() == string.Empty || loginCss.Trim() == null)
            {
                // An empty or all-blank value falls back to "login".
                loginCss = "login";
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

		/// <summary>
		/// Ends the session, also logs out through SeltarenUtil when isControlForSELTAREN is set, then
		/// reloads the same URL so the box redraws signed out.
		/// </summary>
		protected void quit_Click(object sender, System.EventArgs e)
		{
			Session.Abandon(); 
			if(webBase.Config.isControlForSELTAREN)
			{
				SeltarenUtil u = new SeltarenUtil();
				u.Logout();
			}
			Response.Redirect(Request.Url.ToString());
		}

		/// <summary>
		/// Positional "name=value@..." format; position 13 is read, so fewer than 14 pairs throws.
		/// </summary>
		private void getAparams()
		{
			string	iph=itemParameters.Text.Trim();
			string[]	iphArray=iph.Split(new char[]{'@'});
			int	fd=iphArray.Length;
			string[]	substr=new string [fd];
			string[]	substr1=new string [fd];
			for(int i=0;i<iphArray.Length;i++) 
			{
				string	sss=iphArray[i];
				string[]	sssArray=sss.Split(new char[]{'='});
				substr[i]=sssArray[0];
				substr1[i]=sssArray[1];
			}
			width=Convert.ToInt32(substr1[0]);
			bigClassPkId=Convert.ToInt32(substr1[1]);
			BgPic=substr1[5];
			// The raw value from position 5 is turned into a path under images/menu, with
			// PathPrefix in front.
			BgPic=PathPrefix+"images/menu/"+BgPic;
			// The button's client id is wrapped in single quotes so it can go straight into a
			// JavaScript string.
			keyId="'"+log.ClientID+"'";
			id=substr1[13];
		}
	}
}
