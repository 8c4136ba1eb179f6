/*
 * Signs a visitor in through a single sign-on service. Page_Load first calls checkData, which
 * reads SSOConfig.xml and checks the request's ticket with the service; checkData fills the
 * loginUrl, baseUrl, sysId and user fields that every later step reads. With a valid ticket,
 * allowLogin can stop type 1 users, then validate either sets up a member session or sets admin
 * cookies and session values, and redirects. Without a ticket the browser is sent to the service's
 * login page; with a rejected ticket it goes back to loginUrl with an error message.
 */
namespace web.SELTARENLogin
{
    using System;
    using System.Web;
    using webBase;
    using DataAccess;
    using System.Data;
    using System.IO;
    using web.User;
    using webssoreference;
    

    public class loginOld : web.User.UserPageBase
    {
        /// <summary>
        /// Set by checkData from the SSO configuration; each error redirect sends the browser here
        /// with sysID and errorMsg.
        /// </summary>
        private string loginUrl = "";
        private string sysId = "";
        private string baseUrl = "";
        /// <summary>
        /// The request indexer returns null when the parameter is absent, so ToString throws and
        /// the catch turns a missing ticket into an empty string. MustLogin reads its parameter the
        /// same way.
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

        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        /// <summary>
        /// Null until checkData runs, and null afterwards when the ticket is rejected; allowLogin
        /// and validate read it without a null check, so Page_Load calls them only after checkData
        /// returns true.
        /// </summary>
        private webssoreference.User user;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // checkData must run first because it loads the URLs and system id that both branches
            // below build redirects from.
            if (checkData())	//登录成功
            {
                allowLogin();
                validate();
            }
            else
            {

                if (TicketId == string.Empty)
                {
                    // A request carrying mustlogin=0 goes to the index page instead of being sent
                    // to the service's login page again.
                    if (MustLogin == "0")
                    {
                        Response.Redirect("~/index.aspx");
                        return;
                    }
                    string service = PathPrefix + "SeltarenLogin/login.aspx";
                    service = Server.UrlEncode(service);
                    // Makes sure baseUrl ends with a slash or a backslash before the login path is
                    // appended.
                    if ((!baseUrl.EndsWith("/")) && (!baseUrl.EndsWith(@"\")))
                    {
                        baseUrl = baseUrl + "\\";
                    }
                    Response.Write("<script>location='" + baseUrl + "/flow/login.do" + "?sysID=" + sysId + "&service=" + service + "&mustlogin=0" + "'</script>");
                    // Response.End stops the page here, so nothing else is written after the
                    // redirect script.
                    Response.End();
                }
                else
                {
                    // A ticket was present but checkTicket returned no user.
                    Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=基础平台验证错误！" + "'</script>");
                    Response.End();
                }
               
            }

        }

        private bool checkData()
        {
            bool bresult = false;
            string xmlPath = Server.MapPath("SSOConfig.xml");
            // The configuration file is resolved relative to this page's folder, so SSOConfig.xml
            // must sit beside it.
            SSOUtility ssoUtil = new SSOUtility(xmlPath);
            loginUrl = ssoUtil.LoginUrl;   //验证失败返回的登录URL
            baseUrl = ssoUtil.BaseUrl;
            sysId = ssoUtil.SysId;

            webssoreference.SsoService service = new webssoreference.SsoService(ssoUtil.SSOUrl);
            // An absent ticket is passed as an empty string.
            this.user = service.checkTicket(TicketId);

            if (user != null)	//登录成功
            {
                bresult = true;
            }
            else
            {
                bresult = false;
            }
            return bresult;
        }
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

        private void allowLogin()
        {
            // Only type 1 users are checked against the application-wide allowLogin flag; other
            // types go straight to validate.
            if (user.type == 1)
            {
                DataAccess.GetData getData = new DataAccess.GetData();
                System.Data.DataSet ds = new DataSet();
                ds = getData.regUserInfo();
                int allowLogin = 0;
                try
                {
                    // A missing table, no rows or a non-numeric value leaves allowLogin at 0,
                    // which blocks login below.
                    allowLogin = Convert.ToInt32(ds.Tables["table"].Rows[0]["allowLogin"].ToString());
                }
                catch
                {
                }
                if (allowLogin == 0)
                {
                    Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=该应用系统禁止任何用户登录！" + "'</script>");
                    // Ending the response here keeps validate from running for a blocked user.
                    Response.End();
                }
            }
        }

        private void validate()
        {
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            if (user.type == 1)
            {
                // The member is looked up by login name together with the client address.
                ds = getData.UsersByNameForLogin(user.loginName, Request.UserHostAddress);
                if (ds.Tables["table"].Rows.Count != 0)
                {
                    DataRow dr = ds.Tables["table"].Rows[0];
                    if (Convert.ToInt32(dr["examine"]) == 0)
                    {
                        Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=该应用系统禁止该用户登录！" + "'</script>");
                        Response.End();
                    }
                    // Builds the member's permissions from the first matching row; every listed
                    // column must hold an integer-convertible value or Convert throws.
                    PurviewUtility purView = new PurviewUtility(Convert.ToInt32(dr["pkId"]), user.loginName, Convert.ToInt32(dr["gradeId"]), Convert.ToInt32(dr["networkTest"]), Convert.ToInt32(dr["manageAll"]), Convert.ToInt32(dr["Auditing"]), Convert.ToInt32(dr["TopRight"]), Convert.ToInt32(dr["RecommandRight"]), Convert.ToInt32(dr["ReadInfoType"]), Convert.ToInt32(dr["departmentId"]));
                    PurviewSet = purView;
                    Session["user_id"] = user.loginName;
                    // Issues a non-persistent forms-authentication cookie under the name "*"
                    // before the browser is sent on to the member page.
                    System.Web.Security.FormsAuthentication.RedirectFromLoginPage("*", false);
                    Response.Redirect("../user/manageInfos.aspx");
                }
                else
                {
                    Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=该用户还未同步！" + "'</script>");
                    Response.End();
                }
            }
            else
            {
                ds = getData.adminByAdminName(user.loginName);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=该用户还未同步！" + "'</script>");
                    // These admin failures write the redirect script and return without ending the
                    // response.
                    return;
                }

                // Column 7 of the admin row must equal 1 for the admin to be let in.
                if (Convert.ToInt32(ds.Tables[0].Rows[0][7].ToString()) != 1)
                {
                    Response.Write("<script>location='" + loginUrl + "?sysID=" + sysId + "&errorMsg=该管理员禁止登录！" + "'</script>");
                    return;
                }
                else
                {
                    setGradeId();
                    System.DateTime currentTime = new System.DateTime();
                    currentTime = System.DateTime.Now;
                    string path;
                    path = Request.Url.AbsolutePath;
                    // Cuts the request path back to its folder, so "/app/SeltarenLogin/login.aspx"
                    // gives "/app/SeltarenLogin/" and the cookies below are scoped to that folder.
                    path = path.Substring(0, path.LastIndexOf("/") + 1);

                    HttpCookie newsMemberCookie1 = new HttpCookie("newsMember");
                    newsMemberCookie1.Expires = currentTime.AddHours(1);   //过期的时间（1小时）
                 
                    newsMemberCookie1.Path = path;
                    newsMemberCookie1.HttpOnly = true;
                    // The cookie is marked secure only when the current request came over HTTPS.
                    newsMemberCookie1.Secure = Request.IsSecureConnection;
                    newsMemberCookie1["adminName"] = user.loginName;   //用户名
                    newsMemberCookie1["password"] = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Convert.ToString(user.password), "MD5");     //密码（MD5，同 Admin/login.aspx）
                    Response.Cookies.Add(newsMemberCookie1);

                    HttpCookie newsAdminCookie = new HttpCookie("newsAdmin");
                    newsAdminCookie.Expires = currentTime.AddHours(1);   //过期的时间（1小时）
                  
                    newsAdminCookie.Path = path;
                    newsAdminCookie.Value = "y";
                    Response.Cookies.Add(newsAdminCookie);

                    Session["AdminName"] = user.loginName;
                    Session["AdminPassword"] = user.password;
                    // Column 0 of the admin row is stored as the admin id.
                    Session["AdminId"] = Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
                    Session["BackupAssign"] = Convert.ToInt32(ds.Tables[0].Rows[0]["allowAllAssign"].ToString());
                    Session["AllowEditOthersAdmin"] = Convert.ToInt32(ds.Tables[0].Rows[0]["allowEditOthersAdmin"].ToString());
                    Session["IsEqualAdmin"] = Convert.ToInt32(ds.Tables[0].Rows[0]["isEqualAdmin"].ToString());
                    Response.Redirect("../admin/manageSystem.aspx");
                }
            }
        }

        /// <summary>
        /// Stores the pkId of the first GradeByAdmin row as Session["gradeId"]; if the lookup fails
        /// or returns no rows, 1000000 is stored instead.
        /// </summary>
        private void setGradeId()
        {
            //和会员等级相关的session在这里定义:Session["gradeId"]; 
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
    }
}
