/*
 * Signs in a user who arrives from the passport service with a ticket in the request. Page_Load
 * stops with a script alert when the ticket is empty or the passport service returns no account
 * for it. Otherwise allowLogin may block registered users, and validate finds or creates the local
 * account, builds the permission set, stores session and cookie values, records the ticket in
 * application state and redirects to the user area. checkData sets the shared user field that the
 * later steps read, so it must run first.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using web.User;
using DataAccess;
using webBase;
using System.Collections.Generic;


namespace web.PPLogin
{
    public class Login : web.User.UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        PassPort.Account user;
        /// <summary>
        /// Created per request; its GetUserByTicket, AddUser and WebServerUrl members drive the
        /// passport side of the sign-in.
        /// </summary>
        PPService ppService = new PPService();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Ticket.Trim() != string.Empty)
            {
                if (checkData())
                {
                    allowLogin();
                    validate();
                }
                else
                {
                    Response.Write("<script language = 'javascript'>alert('passport用户不存在!');</script>");

                    // Response.End stops the page, so nothing renders after the alert.
                    Response.End();
                }
            }
            else
            {
                Response.Write("<script language = 'javascript'>alert('Ticket不能为空!');</script>");
                Response.End();
            }
        }

        private bool checkData()
        {
            bool isValid = false;

            user = ppService.GetUserByTicket(Ticket);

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
            // Only accounts of type 2 are subject to the site-wide allowLogin switch.
            if (user.type == 2)
            {
                GetData gd = new GetData();
                DataSet dsGRUserInfo = new DataSet();
                dsGRUserInfo = gd.regUserInfo();
                int allowLogin = 0;
                // Any failure reading the setting leaves allowLogin at 0, so a setting that can't
                // be read blocks login just like an explicit 0.
                try
                {
                    allowLogin = Convert.ToInt32(dsGRUserInfo.Tables["table"].Rows[0]["allowLogin"].ToString());
                }
                catch { }
                if (allowLogin == 0)
                {
                    // Response.Redirect ends the response, so validate is never reached for a
                    // blocked user.
                    Response.Redirect(this.PathPrefix + "forbidLogin.aspx");
                }

            }
        }

        private void validate()
        {
            DataSet ds = new DataSet();

            System.Data.DataRow dataRow;
            GetData GD = new GetData();
            ds = GD.UsersByNameForLogin(user.username, Request.UserHostAddress);

            // Unlike the SELTAREN login, a passport user with no local account is created through
            // AddUser and then logged in.
            if (ds.Tables["table"].Rows.Count != 0)
            {
                dataRow = ds.Tables["table"].Rows[0];

                // A local account whose examine value is 0 gets the alert and is sent back to the
                // passport login; Response.End stops the request before any session value is set.
                if (Convert.ToInt32(dataRow["examine"]) == 0)
                {
                    base.alert("对不起，此应用系统禁止该用户登录！");
                    Response.Write("<script>window.close()</script>");
                    Response.Write("<script>location='" + ppService.WebServerUrl + "/Login'</script>");
                    Response.End();
                }
            }
            else
            {
                dataRow = ppService.AddUser(user);
            }

            // Every permission flag is read from the row, whether it was found locally or returned
            // by AddUser, so both paths must supply the same columns.
            PurviewUtility pu = new PurviewUtility(Convert.ToInt32(dataRow["pkId"]), user.username, Convert.ToInt32(dataRow["gradeId"]), Convert.ToInt32(dataRow["networkTest"]), Convert.ToInt32(dataRow["manageAll"]), Convert.ToInt32(dataRow["Auditing"]), Convert.ToInt32(dataRow["TopRight"]), Convert.ToInt32(dataRow["RecommandRight"]), Convert.ToInt32(dataRow["ReadInfoType"]), Convert.ToInt32(dataRow["departmentId"]));

            PurviewSet = pu;

            // The session keeps the passport user name, the ticket and the account id; the
            // AccountId cookie also gives the id to the browser.
            Session["UserId"] = user.username;
            Session["Ticket"] = Ticket;
            Session["AccountId"] = user.id;
            Response.Cookies.Add(new HttpCookie("AccountId", user.id));



            // Application state is shared by all requests, so the ticket list and the map are
            // changed only between Lock and UnLock.
            Application.Lock();

            // Application["Ticket"] must already hold a list; it is not created here.
            IList<string> Tlist = Application["Ticket"] as IList<string>;

            // The Contains check keeps a ticket from being listed twice when the same ticket logs
            // in again.
            if (!Tlist.Contains(Ticket))
            {
                Tlist.Add(Ticket);
            }

            // The ticket-to-account map is created on first use and stored back while the lock is
            // held. The passport's logout notice (Loginout.aspx) and the session's end remove the
            // entry by its ticket.
            Dictionary<string, string> AccountIds = Application["OnlineAccountIds"] as Dictionary<string, string>;

            if (AccountIds == null)
            {
                AccountIds = new Dictionary<string, string>();
            }

            AccountIds[Ticket] = user.id;

            Application["OnlineAccountIds"] = AccountIds;

            Application.UnLock();

            // Sets a non-persistent forms-authentication cookie for the name "*".
            FormsAuthentication.RedirectFromLoginPage("*", false);

            Response.Redirect("../user/manageInfos.aspx");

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
        /// Empty when the "ticket" value is absent, because the null reference is caught.
        /// </summary>
        private string Ticket
        {
            get
            {
                try
                {
                    return Request["ticket"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
    }
}
