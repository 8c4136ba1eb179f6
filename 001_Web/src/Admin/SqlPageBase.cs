using System;
using System.Web;
using System.Web.Security;

namespace web.Admin
{
    /// <summary>
    /// SqlPageBase的摘要说明
    /// </summary>
    public class SqlPageBase:AdminPageBase
    {
        public SqlPageBase()
        {
        }

        /// <summary>
        ///  授权查看数据库日志系统管理
        /// </summary>
        protected void AuthorizationSqlLogin()
        {
            bool loggedIn = false;
            try
            {
                // Only the exact marker string stored by sqlLogin.aspx's login button counts as
                // logged in; a missing key short-circuits before ToString is called.
                loggedIn = Session["sqlLogin"] != null && Session["sqlLogin"].ToString() == "caldero";
                if (!loggedIn)
                {
                    alert("对不起，您没有权限管理或还没有登录！");
                    Response.Write("<script>location='sqlLogin.aspx'</script>");
                }
            }
            catch
            {
                loggedIn = false;
                Response.Write("<script>location='sqlLogin.aspx'</script>");
            }
            // Ending the response here stops the derived page from rendering for a visitor who
            // failed either check above.
            if (!loggedIn)
                Response.End();
        }

        /// <summary>
        /// 授权数据库管理
        /// </summary>
        protected void AuthorizationSqlAdmin()
        {
            // The Inconsistent case only alerts, and the Illegal case writes a script redirect
            // without ending the response, so in both cases execution continues into the checks
            // below.
            switch (this.CheckStandAlone())
            {
                case webBase.PageBase.StatusOfCheckingStandAlone.Validate://序列号合法
                    break;
                case webBase.PageBase.StatusOfCheckingStandAlone.Illegal://序列号非法
                    alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
                    Response.Write("<script>location='../login.aspx'</script>");
                    break;
                case webBase.PageBase.StatusOfCheckingStandAlone.Inconsistent://序列号不一致
                    alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\n请到使用单位基本信息进行修改！");
                    break;
                default:
                    break;
            }

            try
            {
                String loginName;
                loginName = AdminName;   //获取登录名
                if (loginName != "")
                {
                    int validate =sbwFunctionControle.validateCopyright();
                    // Results -5 and 1 pass; any other value redirects, and -2 first shows the
                    // expiry details in an alert.
                    if (validate != -5 && validate != 1)
                    {
                        //超过日期
                        DateTime serialDate = sbwFunctionControle.GetSerialTime();
                        TimeSpan Days = DateTime.Now - serialDate;
                        // dayCount is whole days since the serial date and the message shows it
                        // plus one, so an expiry 3.5 days ago is reported as 4 days; NoUseDate is
                        // the serial date plus ten days.
                        int dayCount = Days.Days;
                        TimeSpan tenDays = new TimeSpan(10, 0, 0, 0, 0);
                        DateTime NoUseDate = serialDate + tenDays;

                        if (validate == -2)
                        {
                            alert("序列号已过期，在过期10天以后将无法访问主页，请与蓝海科技联系！\\n\\r过期日期：" + serialDate.ToString("yyyy-MM-dd") + "\\n\\r主页无法访问日期："
                                + NoUseDate.ToString("yyyy-MM-dd") + "\\n\\r已过期天数：" + Convert.ToString(dayCount + 1) + "天");
                            Response.Redirect(PathPrefix + "exceedPowers .htm");
                        }
                        else
                        {
                            Response.Redirect(PathPrefix + "exceedPowers .htm");
                        }
                    }
                }
                else
                {
                    Response.Redirect(PathPrefix + "exceedPowers .htm");
                }
            }
            catch
            {
                // Any exception raised while reading the admin name or the serial data also lands
                // on the exceedPowers page.
                Response.Redirect(PathPrefix + "exceedPowers .htm");
            }
        }
    }
}
