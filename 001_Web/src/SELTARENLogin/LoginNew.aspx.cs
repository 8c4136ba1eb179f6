/*
 * Handles the return from a single sign-on service that sends a "seltaren.ticket" value. Page_Load
 * always calls checkData first. checkData loads SSOConfig.xml into the address and system-id
 * fields and asks Sso20Service to resolve the ticket; a resolved user goes on through allowLogin
 * and validate. With no ticket, the page either leaves (mustlogin "0") or sends the browser to the
 * sign-on login page, passing this site's login address as the service. A ticket the service
 * rejects leads to the index page with an error message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using web.User;
using DataAccess;
using webBase;

namespace web.SELTARENLogin
{
    public class LoginNew : web.User.UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        private webssoreferenceNew.UserDto user;

        /// <summary>
        /// checkData fills these from SSOConfig.xml; they stay empty until it runs, so the script
        /// redirects below depend on checkData running first.
        /// </summary>
        private string loginUrl = "";
        private string sysId = "";
        private string baseUrl = "";
        private string indexUrl = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // checkData runs even when the ticket is empty, so the config fields are loaded for
            // every branch below.
            if (checkData())
            {
                allowLogin();
                validate();
                return;
            }

            if (TicketId == string.Empty)
            {
                // With mustlogin "0" no login is requested: a visitor with no local user name goes
                // to the index page, and one who has a name goes to quit.aspx.
                if (MustLogin == "0")
                {
                    if (UserName.Trim() == string.Empty)
                    {
                        Response.Redirect("~/index.aspx");
                        return;
                    }
                    Response.Redirect("~/quit.aspx");
                    return;
                }

                // The service value is the address the sign-on site returns to; it is URL-encoded
                // because it travels inside a query string.
                string service = this.PathPrefix + "SeltarenLogin/login.aspx";
                service = Server.UrlEncode(service);
                if (!baseUrl.EndsWith("/") && !baseUrl.EndsWith("\\"))
                {
                    baseUrl += "\\";
                }
                // The browser is sent by script to the login URL, carrying the system id, the
                // encoded return address and mustlogin=0.
                Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&service=" + service + "&mustlogin=0'</script>");
                Response.End();
                return;
            }

            // Reached only when a ticket was sent but checkTicket returned null.
            Response.Write("<script>location='" + indexUrl + "?sysID=" + sysId + "&errorMsg=基础平台验证错误！'</script>");
            Response.End();
        }

        private bool checkData()
        {
            bool isValid = false;

            string configPath = Server.MapPath("SSOConfig.xml");
            SSOUtilityNew ssoUtility = new SSOUtilityNew(configPath);
            loginUrl = ssoUtility.LoginUrl;
            indexUrl = ssoUtility.IndexUrl;
            baseUrl = ssoUtility.BaseUrl;
            sysId = ssoUtility.SysId;

            // The ticket is checked together with Config.versionId; a null result leaves isValid
            // false.
            user = new webssoreferenceNew.Sso20Service(ssoUtility.SSOUrl).checkTicket(TicketId, Config.versionId);

            if (user != null)
            {
                isValid = true;
            }
            else
            {
                isValid = false;
            }
            return isValid;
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

        private void allowLogin()
        {
            // Only type 2 users are checked against the site-wide allowLogin setting; a failed
            // read counts as 0 and blocks them.
            if (user.type == 2)
            {
                GetData gd = new GetData();
                DataSet dsGRUserInfo = new DataSet();
                dsGRUserInfo = gd.regUserInfo();
                int allowLogin = 0;
                try
                {
                    allowLogin = Convert.ToInt32(dsGRUserInfo.Tables["table"].Rows[0]["allowLogin"].ToString());
                }
                catch { }
                if (allowLogin == 0)
                {
                    // Response.End stops the request, so validate does not run for a blocked user.
                    Response.Write("<script>location='" + indexUrl + "?sysID=" + sysId + "&errorMsg=该应用系统禁止任何用户登录！'</script>");
                    Response.End();
                }
            }
        }

        private void validate()
        {
            DataSet ds = new DataSet();
            GetData GD = new GetData();

            // Users of any other type are not matched to a local account; they go straight to
            // Index.aspx and no session value is set.
            if (user.type == 2)
            {
                ds = GD.UsersByNameForLogin(user.name, Request.UserHostAddress);

                if (ds.Tables["table"].Rows.Count != 0)
                {
                    System.Data.DataRow dataRow = ds.Tables["table"].Rows[0];

                    // examine 0 refuses this local user, and Response.End stops the request before
                    // the session is set.
                    if (Convert.ToInt32(dataRow["examine"]) == 0)
                    {
                        Response.Write("<script>location='" + indexUrl + "?sysID=" + sysId + "&errorMsg=该应用系统禁止该用户登录！'</script>");
                        Response.End();
                    }

                    PurviewUtility pu = new PurviewUtility(Convert.ToInt32(dataRow["pkId"]), user.name, Convert.ToInt32(dataRow["gradeId"]), Convert.ToInt32(dataRow["networkTest"]), Convert.ToInt32(dataRow["manageAll"]), Convert.ToInt32(dataRow["Auditing"]), Convert.ToInt32(dataRow["TopRight"]), Convert.ToInt32(dataRow["RecommandRight"]), Convert.ToInt32(dataRow["ReadInfoType"]), Convert.ToInt32(dataRow["departmentId"]));

                    PurviewSet = pu;

                    Session["UserId"] = user.name;
                    Session["Ticket"] = TicketId;

                    // The shared ticket list is changed only under the application lock and must
                    // already exist.
                    Application.Lock();

                    IList<string> Tlist = Application["Ticket"] as IList<string>;

                    if (!Tlist.Contains(TicketId))
                    {
                        Tlist.Add(TicketId);
                    }

                    Application.UnLock();

                    // Sets a non-persistent forms-authentication cookie for the name "*".
                    FormsAuthentication.RedirectFromLoginPage("*", false);

                    // fromSmallLogin 1 returns the user to the home page; any other value goes to
                    // the user area.
                    if (FromSmallLogin == 1)
                    {
                        Response.Redirect("~/Index.aspx");
                        return;
                    }
                    Response.Redirect("../user/manageInfos.aspx");
                    return;
                }

                // A type 2 user with no local row is not created here, unlike in the passport
                // login; the sign-on index page shows the error.
                Response.Write("<script>location='" + indexUrl + "?sysID=" + sysId + "&errorMsg=该用户还未同步！'</script>");
                Response.End();
                return;
            }

            Response.Redirect("~/Index.aspx");
        }

        /// <summary>
        /// Stores the admin grade's pkId in Session["gradeId"], and uses 1000000 when the lookup or
        /// the conversion fails.
        /// </summary>
        private void setGradeId()
        {
            try
            {
                DataSet ds = new DataSet();
                GetData getData = new GetData();
                ds = getData.GradeByAdmin();
                DataRow dr = ds.Tables["table"].Rows[0];
                Session["gradeId"] = Convert.ToInt32(dr["pkId"].ToString());
            }
            catch
            {
                Session["gradeId"] = 1000000;
            }
        }

        /// <summary>
        /// A missing "seltaren.ticket" value reads as empty, because the null reference is caught.
        /// </summary>
        private string TicketId
        {
            get
            {
                try
                {
                    return Request["seltaren.ticket"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Empty when the "mustlogin" value is absent.
        /// </summary>
        private string MustLogin
        {
            get
            {
                try
                {
                    return Request["mustlogin"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// 0 when "fromSmallLogin" is absent or is not a number.
        /// </summary>
        private int FromSmallLogin
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request["fromSmallLogin"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
