/*
 * Signs a user in to the user back end. When webBase.Config.isControlForSELTAREN is on, Page_Load
 * uses the ppService login type and the from query value to choose between the external login URL,
 * a check through ppService and the home page. On postback with a non-blank user name, allowLogin
 * first checks the site-wide login switch. validate then checks the captcha, looks up the user,
 * stores a PurviewUtility as PurviewSet, writes the forms cookie and moves on to manageInfos.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using DataAccess;
using DataAccess.Model;

namespace web.User
{
    /// <summary>
    /// Login 的摘要说明。
    /// </summary>
    public class Login : UserPageBase
    {
        protected System.Web.UI.WebControls.Label error;
        protected System.Web.UI.WebControls.TextBox username;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox password;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox VerifyCode;
        //设定FPF登录对象
        private PPService ppService = new PPService();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (webBase.Config.isControlForSELTAREN)
            {
                if (ppService.Type == PPService.LoginType.Complex)
                {
                    // Complex type: the browser goes to the login URL read from SSOConfig.xml,
                    // with sysID, this site's SeltarenLogin/login.aspx as the service and
                    // mustlogin=1. The redirect ends the request.
                    string configPath = Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
                    SSOUtilityNew utility = new SSOUtilityNew(configPath);
                    string url = this.PathPrefix + "SeltarenLogin/login.aspx";
                    Response.Redirect(utility.LoginUrl + "?sysID=" + utility.SysId + "&service=" + url + "&mustlogin=1");
                }
                else if (ppService.Type == PPService.LoginType.Individuation)
                {
                    // With from=2 the check runs directly, and with from=1 only after
                    // ValidateRequest matches the key. Any other from value, or a key that does
                    // not match, goes to ../index.aspx.
                    if (this.From == 2)
                    {
                        ppService.CheckSeltarenLogin();
                    }
                    else if (this.From == 1)
                    {
                        if (ValidateRequest())
                        {
                            ppService.CheckSeltarenLogin();
                        }
                        else
                        {
                            Response.Redirect("../index.aspx");
                        }
                    }
                    else
                    {
                        Response.Redirect("../index.aspx");
                    }
                }
                else
                {
                    Response.Redirect("../index.aspx");
                }
            }
            // Login fields are handled only on postback. The Images path goes into
            // webBase.Config.path first. A blank user name returns with no message.
            if (IsPostBack)
            {
                webBase.Config.path = Server.MapPath("..\\Images") + "\\";
                if (username.Text.ToLower().Trim() == "")
                    return;
                // allowLogin comes first, so a closed site redirects before the captcha in session
                // is used up.
                this.allowLogin();
                this.validate();
            }
        }

        /// <summary>
        /// 是否允许登录
        /// </summary>
        private void allowLogin()
        {
            // Reads allowLogin from the first row of regUserInfo. A missing table, a missing row
            // or a non-numeric value is swallowed and leaves 0, and 0 redirects to
            // forbidLogin.aspx just as a stored 0 does.
            GetData getData = new GetData();
            DataSet dataSet = new DataSet();
            dataSet = getData.regUserInfo();
            int allowLogin = 0;
            try
            {
                allowLogin = Convert.ToInt32(dataSet.Tables["table"].Rows[0]["allowLogin"].ToString());
            }
            catch
            { }
            if (allowLogin == 0)
                Response.Redirect(this.PathPrefix + "forbidLogin.aspx");
        }
        private void validate()
        {
            // The code is removed from session before the comparison, so each code serves one
            // attempt. The comparison ignores case. A missing session code is reported as expired.
            if (Session["verifycode"] != null)
            {
                string sessionCode = Session["verifycode"].ToString();
                Session.Remove("verifycode");
                if (string.Compare(sessionCode, VerifyCode.Text.Trim().ToString(), true) != 0)
                {
                    error.Visible = true;
                    error.Text = "验证码错误。";
                    VerifyCode.Text = "";
                }
                else
                {
                    DataSet dataSet = new DataSet();
                    GetData getData = new GetData();
                    string name = username.Text.ToLower().Trim();
                    // Name and password are both lower-cased and trimmed before the lookup, and
                    // the client address is passed along with them.
                    string pwd = password.Text.ToLower().Trim();
                    dataSet = getData.UsersByNameAndPassword(name, pwd, Request.UserHostAddress);
                    if (dataSet.Tables["table"].Rows.Count != 0)
                    {
                        DataRow dataRow = dataSet.Tables["table"].Rows[0];
                        // A matching user whose examine column is 0 is refused with a message and
                        // is not signed in.
                        if (Convert.ToInt32(dataRow["examine"]) == 0)
                        {
                            error.Visible = true;
                            error.Text = "对不起，此用户禁止登录！";
                            VerifyCode.Text = "";
                        }
                        else
                        {
                            // Every permission value comes from the user row. The object is stored
                            // as PurviewSet, which the audit pages read through AuditList.
                            PurviewUtility pu = new PurviewUtility(Convert.ToInt32(dataRow["pkId"]), username.Text.ToLower().Trim(), Convert.ToInt32(dataRow["gradeId"]), Convert.ToInt32(dataRow["networkTest"]), Convert.ToInt32(dataRow["manageAll"]), Convert.ToInt32(dataRow["Auditing"]), Convert.ToInt32(dataRow["TopRight"]), Convert.ToInt32(dataRow["RecommandRight"]), Convert.ToInt32(dataRow["ReadInfoType"]), Convert.ToInt32(dataRow["departmentId"]));

                            this.PurviewSet = pu;
                            // Writes a non-persistent forms authentication cookie with the fixed
                            // name "*". The actual user identity is carried by PurviewSet.
                            FormsAuthentication.RedirectFromLoginPage("*", false);//写入cookie
                            Response.Redirect("manageInfos.aspx");
                        }
                    }
                    else
                    {
                        error.Visible = true;
                        error.Text = "帐号或密码错误！";
                        VerifyCode.Text = "";
                    }
                }
            }
            else
            {
                error.Visible = true;
                error.Text = "验证码已过期，请重新登录";
                VerifyCode.Text = "";
            }
        }
        #region FPF使用变量

        /// <summary>
        /// Gives 0 when from is missing or not an integer, because TryParse leaves num at 0.
        /// </summary>
        private int From
        {
            get
            {
                int num = 0;
                int.TryParse(Request.QueryString["from"], out num);
                return num;
            }
        }
        /// <summary>
        /// These query values feed ValidateRequest. A missing key gives null, so the Key comparison
        /// fails.
        /// </summary>
        private string RequestUserName
        {
            get
            {
                return Convert.ToString(Request.QueryString["username"]);
            }
        }
        private string URL
        {
            get
            {
                return Convert.ToString(Request.QueryString["url"]);
            }
        }
        private string Key
        {
            get
            {
                return Convert.ToString(Request.QueryString["key"]);
            }
        }
        #endregion
        #region SSO使用方法
        /// <summary>
        /// Joins username, SensitiveWords.convention and url, hashes them with MD5 and lower-cases
        /// the hex digest. It then compares the result, case-sensitively, with the key value. The
        /// hash helper returns upper-case hex, so a key is accepted only in lower case.
        /// </summary>
        private bool ValidateRequest()
        {
            Security security = new Security();
            string returnKey = security.EncryptPassword(RequestUserName + SensitiveWords.convention + URL, "MD5").ToString().ToLower();
            return returnKey.Equals(Key);
        }
        /// <summary>
        /// Any EncryptType other than exactly "MD5" falls through to SHA1.
        /// </summary>
        public class Security
        {
            public string EncryptPassword(string PasswordString, string EncryptType)
            {
                if (EncryptType == "MD5")
                    return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(PasswordString, "MD5");
                else
                    return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(PasswordString, "SHA1");
            }
        }
        #endregion
    }
}
