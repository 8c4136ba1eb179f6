using System;
using System.Net;
using Xunit;

namespace Tests
{
    /// <summary>Administrators sign in at Admin/login.aspx with the picture code.</summary>
    public class AdminLoginTests
    {
        /// <summary>
        /// The sign-in below ends on a licence notice and a redirect script instead of the frame
        /// itself, so both the page text and the cookies are checked.
        /// </summary>
        [Fact]
        public void AdminSignsInWithThePictureCode()
        {
            Site site = AdminSession.SignIn();

            // no registration matches while the licence refuses: told so, then sent to the frame
            Assert.Contains("系统检测到您现在所使用的序列号和已注册序列号不一致", site.Html);
            Assert.Contains("<script>location='manageSystem.aspx'</script>", site.Html);
            // CookieContainer hands back only the cookies whose domain and path match the URI
            // asked for, so they are read for the Admin/ URL.
            CookieCollection cookies = site.Cookies.GetCookies(new Uri(Site.Url("Admin/")));
            Assert.Equal("y", cookies["newsAdmin"].Value);
            Assert.Contains("adminName=admin", cookies["newsMember"].Value);
        }

        [Fact]
        public void OrdinaryAdministratorSignsIn()
        {
            Site site = AdminSession.SignIn("manager", "manager1");
            Assert.Contains("adminName=manager", site.Cookies.GetCookies(new Uri(Site.Url("Admin/")))["newsMember"].Value);
        }

        [Fact]
        public void LoginRefusesWrongOrExpiredCodesNamesAndPasswords()
        {
            Site site = new Site();
            // An unknown name and a wrong password give the same message, so the refusal never
            // tells which of the two failed.
            Assert.Equal("用户名不存在或密码错误", AdminSession.Message(AdminSession.Post(site, "nobody", "admin")));
            Assert.Equal("用户名不存在或密码错误", AdminSession.Message(AdminSession.Post(site, "admin", "wrong")));
            // the name is looked up in lower case but must be given as stored
            Assert.Equal("密码错误", AdminSession.Message(AdminSession.Post(site, "ADMIN", "admin")));
            Assert.Equal("该管理员禁止登录", AdminSession.Message(AdminSession.Post(site, "forbidden", "forbidden1")));

            site.Get("Admin/login.aspx");
            // Fetching the picture puts a code into this session, so the "0" posted next is
            // refused as wrong rather than as expired.
            site.GetBytes("Admin/verifyImg.aspx");
            // ok.x and ok.y are what a browser sends for a click on the image button named ok,
            // which is how the page sees a sign-in.
            string html = site.PostBack("Admin/login.aspx", "name", "admin", "password", "admin", "VerifyCode", "0", "ok.x", "5", "ok.y", "5");
            Assert.Equal("验证码错误，请重新登录", AdminSession.Message(html));

            Site fresh = new Site();   // no picture drawn in this session
            fresh.Get("Admin/login.aspx");
            html = fresh.PostBack("Admin/login.aspx", "name", "admin", "password", "admin", "VerifyCode", "abcde", "ok.x", "5", "ok.y", "5");
            Assert.Contains("验证码已过期，请重新登录", AdminSession.Message(html));
            // After the expired-code refusal the browser ends back on the login page.
            Assert.Equal("/Admin/login.aspx", fresh.Reached.AbsolutePath);
        }
    }
}
