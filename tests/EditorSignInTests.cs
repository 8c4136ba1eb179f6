using System;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editors sign in at User/Login.aspx and open their back office (User/manageInfos.aspx with the
    /// menu of the columns assigned to them).
    /// </summary>
    public class EditorSignInTests
    {
        [Fact]
        public void EditorSignsInAndSeesTheMenuOfHisColumns()
        {
            Site site = EditorSession.SignIn();

            // the licence stand-in refuses: the script is written and the page is still built
            Assert.Contains("<script>location='ErrorInfo.aspx?type=5'</script>", site.Html);
            Assert.Contains(">会员</a>", site.Html);                                              // the channel
            Assert.Contains("user/managenews.aspx?type=1000&amp;menuId=1001\">本站新闻</a>", site.Html); // its column
            Assert.Contains("href=\"manageMain.aspx\">待审信息</a>", site.Html);                   // he may audit
        }

        [Theory]
        [InlineData("admin", "wrong", "帐号或密码错误！")]
        [InlineData("nobody", "admin", "帐号或密码错误！")]
        [InlineData("locked", "locked", "对不起，此用户禁止登录！")]
        public void LoginRefusesAWrongPasswordAnUnknownNameAndALockedUser(string name, string password, string message)
        {
            Site site = new Site();
            EditorSession.Post(site, name, password);

            Assert.Equal("/User/Login.aspx", site.Reached.AbsolutePath);
            Assert.Equal(message, EditorSession.Message(site.Html));
            site.Get("User/manageInfos.aspx");
            Assert.StartsWith("<script>location='login.aspx'</script>", site.Html);
        }

        [Fact]
        public void LoginChecksThePictureCode()
        {
            Site site = new Site();
            site.Get("User/Login.aspx");
            site.PostBack("User/Login.aspx", "username", "admin", "password", "admin", "VerifyCode", "xxxxx");
            Assert.Equal("验证码已过期，请重新登录", EditorSession.Message(site.Html));   // no picture drawn yet

            site.GetBytes("Admin/verifyImg.aspx");
            site.PostBack("User/Login.aspx", "username", "admin", "password", "admin", "VerifyCode", "xxxxx");
            Assert.Equal("验证码错误。", EditorSession.Message(site.Html));
        }

        [Fact]
        public void AnotherEditorIsSentToLoginByTheLicencesModuleCheck()
        {
            Site site = EditorSession.SignIn("editor", "editor");
            Assert.Contains("menuId=1001\">本站新闻</a>", site.Html);
            Assert.DoesNotContain("待审信息", site.Html);          // he may not audit

            // the licence gives no module list: his column's page sends him to login.aspx
            site.Get("User/managenews.aspx?type=1000&menuId=1001");
            Assert.Equal("/User/login.aspx", site.Reached.AbsolutePath);

            // the editor named admin manages every column
            Site admin = EditorSession.SignIn();
            admin.Get("User/managenews.aspx?type=1000&menuId=1001");
            Assert.Equal("/User/managenews.aspx", admin.Reached.AbsolutePath);
        }
    }
}
