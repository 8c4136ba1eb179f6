/*
 * Handles single sign-on from a mobile platform using the ssoid in the query string. With action
 * authc, the default when action is absent, it looks up the user through LoginUtil and checks the
 * site-wide allowLogin flag. It then finds or creates the local user, builds the PurviewUtility
 * permissions, and records the ssoid in the session and in an application-wide Ticket list.
 * Finally it issues the forms-authentication cookie and goes to the home page. Any other action
 * removes the ssoid from that Ticket list, which must already exist in application state and is
 * read and changed under Application.Lock.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using web;
using DataAccess;
using DataAccess.Model;
using web;

namespace Web.MobileLogin
{
    /// <summary>
    /// 移动平台用户单点登录
    /// </summary>
    public partial class Login : web.User.UserPageBase
    {
        /// <summary>
        /// ssoid
        /// </summary>
        private string ssoid
        {
            // A missing ssoid makes ToString throw, which becomes an empty string so Page_Load can
            // reject the request.
            get
            {
                try
                {
                    return Request.QueryString["ssoid"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// action
        /// </summary>
        private string action
        {
            get
            {
                try
                {
                    return Request.QueryString["action"].ToString();
                }
                catch
                {
                    // A missing action parameter means authc, so a request carrying only ssoid
                    // performs a login.
                    return "authc";
                }
            }
        }
        private LoginUtil loginUtil = new LoginUtil();
        /// <summary>
        /// Set by checkData and read by validate, so checkData must run first.
        /// </summary>
        private MobileUser user;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (action == "authc")
            {
                if (ssoid.Trim() != string.Empty)
                {
                    if (checkData())
                    {
                        //允许登录
                        allowLogin();
                        // allowLogin redirects when logins are closed, and Response.Redirect ends
                        // the response by default, so validate runs only when login is allowed.
                        validate();
                    }
                    else
                    {
                        Response.Write("<script language = 'javascript'>alert('移动平台没有登录，请重新登录!');</script>");
                        Response.End();
                    }
                }
                else
                {
                    Response.Write("<script language = 'javascript'>alert('ssoid不能为空!');</script>");
                    Response.End();
                }
            }
            else
            {
                // Logout path: the shared list is changed in place under the lock, and the
                // reassignment stores the same reference back.
                Application.Lock();
                System.Collections.Generic.IList<string> ticket = Application["Ticket"] as System.Collections.Generic.IList<string>;
                if (ticket.Contains(ssoid))
                {
                    //将其移除
                    ticket.Remove(ssoid);
                }
                Application["Ticket"] = ticket;
                Application.UnLock();
            }
        }
        /// <summary>
        /// 验证数据是否成功验证
        /// </summary>
        /// <returns></returns>
        private bool checkData()
        {
            bool result = false;
            // 通过接口获取人员信息
            user = loginUtil.GetUser(ssoid);
            // Succeeds only when LoginUtil returned a user with a non-blank UserName.
            if (user != null && user.UserName != null && user.UserName.Trim() != string.Empty)
                //校验成功
                result = true;
            else
                result = false;
            return result;
        }
        /// <summary>
        /// 允许登陆
        /// </summary>
        private void allowLogin()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            //检查是否允许登陆
            ds = gd.regUserInfo();
            int allowLogin = 0;
            try
            {
                // A missing row or a non-numeric value leaves allowLogin at 0, which is treated as
                // disallowed.
                allowLogin = Convert.ToInt32(ds.Tables["table"].Rows[0]["allowLogin"].ToString());
            }
            catch { }
            if (allowLogin == 0)
            {
                //不允许登陆
                Response.Redirect(PathPrefix + "forbidLogin.aspx");
            }
        }
        /// <summary>
        /// 验证
        /// </summary>
        private void validate()
        {
            DataSet ds = new DataSet();
            GetData gd = new GetData();
            //取出该用户名的信息
            ds = gd.UsersByNameForLogin(user.UserName, Request.UserHostAddress);
            DataRow objDataRow = null;
            if (ds.Tables["table"].Rows.Count != 0) // 在web门户平台有此用户
            {
                objDataRow = ds.Tables["table"].Rows[0];
                // examine 0 blocks an existing local user; users just created by AddUser skip this
                // check.
                if (Convert.ToInt32(objDataRow["examine"]) == 0)// 不允许登录本系统
                {
                    alert("对不起，此应用系统禁止该用户登录！");
                    Response.Write("<script>window.close()</script>");
                    Response.Write("<script>location='../Index.aspx'</script>");
                    return;
                }
            }
            else// 没有此用户
            {
                // The row AddUser returns must carry the same columns read below: pkId, gradeId
                // and the permission flags.
                objDataRow = loginUtil.AddUser(user);
            }

            // 保存用户权限信息
            PurviewUtility objPW = new PurviewUtility(Convert.ToInt32(objDataRow["pkId"]), user.UserName,
                Convert.ToInt32(objDataRow["gradeId"]), Convert.ToInt32(objDataRow["networkTest"]),
                Convert.ToInt32(objDataRow["manageAll"]), Convert.ToInt32(objDataRow["Auditing"]),
                Convert.ToInt32(objDataRow["TopRight"]), Convert.ToInt32(objDataRow["RecommandRight"]),
                Convert.ToInt32(objDataRow["ReadInfoType"]), Convert.ToInt32(objDataRow["departmentId"]));

            PurviewSet = objPW;
            // Session UserId takes the mobile user's UserId, not the local pkId passed to
            // PurviewUtility.
            Session["UserId"] = user.UserId;
            Session["Ticket"] = ssoid;
            Application.Lock();
            System.Collections.Generic.IList<string> ticket = Application["Ticket"] as System.Collections.Generic.IList<string>;
            // Adding only when absent keeps one entry per ssoid, which the logout branch later
            // removes.
            if (!ticket.Contains(ssoid))
            {
                //将其添加
                ticket.Add(ssoid);
            }
            Application.UnLock();

            // The forms-authentication cookie is issued for the name "*" and is not persistent.
            FormsAuthentication.RedirectFromLoginPage("*", false);
            //跳转到主页
            Response.Redirect("../Index.aspx");
        }
        /// <summary>
        /// 设置session["gradeId"]
        /// </summary>
        private void setGradeId()
        {
            // Stores the pkId of the first row from GradeByAdmin in Session gradeId, falling back
            // to 1000000 when the query throws or returns no rows.
            try
            {
                DataSet ds = new DataSet();
                GetData gd = new GetData();
                ds = gd.GradeByAdmin();
                DataRow dr = ds.Tables["table"].Rows[0];
                Session["gradeId"] = Convert.ToInt32(dr["pkId"].ToString());
            }
            catch
            {
                Session["gradeId"] = 1000000; // 理论上不会发生的问题
            }
        }
    }
}
