/*
 * Lets a logged-in administrator replace the SQL admin password, whose MD5 digest is kept as one
 * text line in the file sqlLoginInfo.dll next to the page. Page_Load runs the base-class
 * authorization checks on every request, and because ASP.NET raises Load before postback events,
 * they run before btnSave_Click. The click handler hashes a fixed login-name prefix joined with
 * the old password and compares it to the file's content. On a match it rewrites the file with the
 * digest for the new password. A private helper checks the serial status and sends anonymous or
 * unlicensed visitors to the login page.
 */
using System;
using System.Data.SqlClient;
using System.Security;
using System.Security.Cryptography;
using System.IO;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace web.Admin
{
    /// <summary>
    /// 修改数据库管理员密码
    /// </summary>
    public class changePwd : SqlPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm frmChangePwd;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox txtOldPwd;
        protected System.Web.UI.WebControls.TextBox txtNewPwd;
        protected System.Web.UI.WebControls.TextBox txtConfirmPwd;


        protected void Page_Load(object sender, System.EventArgs e)
        {
            AuthorizationSqlAdmin();


            AuthorizationSqlLogin();

        }

        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            // Both values are trimmed, so leading or trailing spaces never form part of the
            // password, either when checking or when storing.
            string oldPwd = txtOldPwd.Text.Trim();
            string newPwd = txtNewPwd.Text.Trim();

            // The digest covers the whole "LoginName=...|LoginPwd=..." text, so the stored line
            // only matches when the prefix is the same one used when it was written.
            string userPwd = "LoginName=calderoSqlAdmin|LoginPwd=" + oldPwd;
            StreamReader sr = new StreamReader(Server.MapPath("sqlLoginInfo.dll"));
            // Every CRLF is removed, including the one the save step appends, so a file written
            // below compares equal to a freshly computed digest.
            String pwdTxt = sr.ReadToEnd().Replace("\r\n", string.Empty);
            sr.Close();
            // The method returns the digest as a hexadecimal string, and the == below compares it
            // ordinally, so letter case in the file must match.
            string pwdOther = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(userPwd, "MD5");

            if (pwdOther == pwdTxt)
            {
                try
                {
                    // Deleting first means AppendText creates a new file holding exactly one
                    // digest line; File.Delete does not throw when the file is already absent.
                    File.Delete(Server.MapPath("sqlLoginInfo.dll"));
                    StreamWriter sw = System.IO.File.AppendText(Server.MapPath("sqlLoginInfo.dll"));                                      
                    userPwd = "LoginName=calderoSqlAdmin|LoginPwd=" + newPwd;
                    sw.Write(System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(userPwd, "MD5") + "\r\n");
                    sw.Close();
                    alert("密码修改成功！");
                    close();
                }
                catch
                {
                    // Any exception in the rewrite, for example a locked or read-only file, lands
                    // here with a generic failure message.
                    alert("修改密码失败，请重启后再尝试！");
                    close();
                }
            }
            else
            {
                // On a wrong old password the file is left untouched.
                alert("原密码有误，修改密码失败！");
                    close();
            }

        }



        /// <summary>
        /// Returns silently when AdminName is non-empty and validateCopyright gives -5 or 1. Any
        /// other code redirects to ../login.aspx, and -2 first shows the expiry date, the cut-off
        /// date and the days elapsed.
        /// </summary>
        private void AuthorizationLogin()
        {
            try
            {
                string admin = AdminName;
                if (admin != "")
                {
                    int intYN = sbwFunctionControle.validateCopyright();
                    if (intYN != -5 && intYN != 1)
                    {
                        //序列号过期时间
                        DateTime datSerialTime = sbwFunctionControle.GetSerialTime();
                        //已过期天数
                        TimeSpan ts = DateTime.Now - datSerialTime;
                        // TimeSpan.Days truncates, so a serial time three and a half days ago
                        // gives 3, and a serial time in the future gives a negative count.
                        int datSpan = ts.Days;

                        //主页无法访问的日期
                        ts = new TimeSpan(10, 0, 0, 0, 0);
                        // The cut-off is the serial time plus ten whole days and is only shown in
                        // the message.
                        DateTime OverDate = datSerialTime + ts;

                        if (intYN == -2)
                        {
                            alert("序列号已过期，在过期10天以后将无法访问主页，请与示例公司联系！\\n\\r过期日期：" + datSerialTime.ToString("yyyy-MM-dd") + "\\n\\r主页无法访问日期：" + OverDate.ToString("yyyy-MM-dd") + "\\n\\r已过期天数：" + datSpan.ToString() + "天");
                            Response.Write("<script>location='../login.aspx'</script>");
                        }
                        else
                            Response.Write("<script>location='../login.aspx'</script>");
                    }
                }
                else
                {
                    alert("对不起，您没有权限管理或还没有登录！");
                    Response.Write("<script>location='../login.aspx'</script>");
                }
            }
            catch
            {
                // Any exception while checking sends the browser to the login page without a
                // message.
                Response.Write("<script>location='login.aspx'</script>");
            }
        }


    }
}
