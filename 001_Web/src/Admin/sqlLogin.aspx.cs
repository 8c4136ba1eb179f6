using System;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    public partial class sqlLogin : SqlPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            AuthorizationSqlAdmin();

            //如果登录信息文件不存在，创建一个默认登录信息文件
            if (!Page.IsPostBack)
                CheckExistLoginInfo();
        }

        private void CheckExistLoginInfo()
        {
            String infFileName = Server.MapPath("sqlLoginInfo.dll");
            if (System.IO.File.Exists(infFileName))
                return;
            // AppendText creates the file, and only one line is written: the hash followed by
            // CRLF.
            StreamWriter infoFile = File.AppendText(infFileName);
            //处回车换行外，其余完全一样
            infoFile.Write(FormsAuthentication.HashPasswordForStoringInConfigFile("LoginName=calderoSqlAdmin|LoginPwd=PASSWORD_PLACEHOLDER", "MD5") + "\r\n");
            infoFile.Flush();
            infoFile.Close();
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            if (Page.IsPostBack)
            {
                // Both fields are trimmed and joined in the same name|password layout used for the
                // default file, so the hashes match only when layout and values match exactly.
                String loginInfo = "LoginName=" + txtUserName.Text.Trim() + "|LoginPwd=" + txtPassword.Text.Trim();
                
                StreamReader fileInfo = new StreamReader(Server.MapPath("sqlLoginInfo.dll"));
                //替换回车换行符为空字符串
                String infoStr = fileInfo.ReadToEnd().Replace("\r\n", string.Empty);
                fileInfo.Close();
                if (FormsAuthentication.HashPasswordForStoringInConfigFile(loginInfo, "MD5") == infoStr)
                {
                    Session["sqlLogin"] = "caldero";
                    Page.Response.Redirect("operateSql.aspx");
                }
                else
                {
                    alert("用户名或密码错误，请重新登录！");
                }
            }
        }
    }
}
