using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
using web.Admin;
using DataAccess;

namespace web.User
{
    public class manageInfos : UserPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            delRubbishFiles();
            // The script is only written, not ended, so the authorization check below still runs
            // for an anonymous visitor.
            if (string.IsNullOrEmpty(UserName))//非空
            {
                Response.Write("<script>location='login.aspx'</script>");
            }
            int status = AuthorizationUser();
            // -1 means every check passed; it has no case, so no redirect is written.
            switch (status)
            {
                case 0:
                    Response.Write("<script>location='ErrorInfo.aspx?type=1'</script>");
                    break;
                case 1:
                    Response.Write("<script>location='ErrorInfo.aspx?type=2'</script>");
                    break;
                case 2:
                    Response.Write("<script>location='login.aspx'</script>");
                    break;
                case 3:
                    Response.Write("<script>location='ErrorInfo.aspx?type=3'</script>");
                    break;
                case 4:
                    Response.Write("<script>location='ErrorInfo.aspx?type=4'</script>");
                    break;
                case 5:
                    Response.Write("<script>location='ErrorInfo.aspx?type=5'</script>");
                    break;
            }
        }
        private int AuthorizationUser()
        {
            int userStatus;
            // Called with the configured serial number, company and user name; any result other
            // than -5 gives status 5.
            int status = sbwFunctionControle.validateCopyright(SystemFramework.ApplicationConfiguration.SerialNo, SystemFramework.ApplicationConfiguration.CompanyName, SystemFramework.ApplicationConfiguration.UserName);

            if (status != -5)
            {
                userStatus = 5;
            }
            else
            {
                // Reached only when the result is -5: Illegal gives 3 and NoStandAlone gives 4.
                PageBase.StatusOfCheckingStandAlone statusOfCheckingStandAlone = CheckStandAlone();

                if (statusOfCheckingStandAlone == PageBase.StatusOfCheckingStandAlone.Illegal)
                {
                    userStatus = 3;
                }
                else if (statusOfCheckingStandAlone == PageBase.StatusOfCheckingStandAlone.NoStandAlone)
                {
                    userStatus = 4;
                }
                else
                {
                    userStatus = -1;
                    try
                    {
                        DateTime dtSerialNo = sbwFunctionControle.GetSerialTime();
                        // Whole days since the serial time; e.g. a serial time 12 days ago gives
                        // 12.
                        TimeSpan ts = DateTime.Now - dtSerialNo;
                        int days = ts.Days;
                        int statusAll = sbwFunctionControle.validateCopyright();
                        // For statusAll -5 or 1, fewer than 10 days keeps status -1. At 10 days or
                        // more the session is abandoned and status 0 sends the user to ErrorInfo
                        // type 1.
                        if (statusAll == -5 || statusAll == 1)
                        {
                            if (days >= 10)
                            {
                                Session.Abandon();
                                userStatus = 0;
                            }
                        }
                        else if (statusAll == -2)
                        {
                            // statusAll -2 ends the session at once with status 0; any other value
                            // gives 1.
                            Session.Abandon();
                            userStatus = 0;
                        }
                        else
                        {
                            Session.Abandon();
                            userStatus = 1;
                        }
                    }
                    catch
                    {
                        // Any exception from the serial checks gives 2, which sends the user back
                        // to login.aspx without abandoning the session.
                        userStatus = 2;
                    }
                }
            }

            return userStatus;
        }

        #region Web 窗体设计器生成的代码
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
        #endregion
    }
}
