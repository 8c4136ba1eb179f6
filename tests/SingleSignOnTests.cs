using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The sign-in stand-in (stubs/SignIn) at the address SELTARENLogin/SSOConfig.xml names, reached as a
    /// person's browser reaches it (its login forms) or as its platform pushes (sharedata/push, logout.action).
    /// </summary>
    public static class SignInServer
    {
        public static string Folder()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "run"))) folder = folder.Parent;
            return folder.FullName;
        }

        public static string ConfigFile
        {
            get { return Path.Combine(Folder(), "001_Web", "src", "SELTARENLogin", "SSOConfig.xml"); }
        }

        public static string Url(string path)
        {
            return Regex.Match(File.ReadAllText(ConfigFile), "<server>(.*?)</server>").Groups[1].Value + path;
        }

        public static string Get(string path)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(Url(path));
            }
        }

        /// <summary>Sends a login form (name, value, ...); gives where the server sends the browser.</summary>
        public static string Post(string path, params string[] fields)
        {
            StringBuilder body = new StringBuilder();
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                body.Append(i == 0 ? "" : "&").Append(Uri.EscapeDataString(fields[i])).Append('=').Append(Uri.EscapeDataString(fields[i + 1]));
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url(path));
            request.Method = "POST";
            request.AllowAutoRedirect = false;
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.UTF8.GetBytes(body.ToString());
            using (Stream stream = request.GetRequestStream()) stream.Write(data, 0, data.Length);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                return response.Headers["Location"];
            }
        }

        /// <summary>Signs in at the single sign-on's login page (flow/login.do or seltaren/login/login.action)
        /// for the site's service address; gives the address with the ticket it sends the browser back to.</summary>
        public static string SignOn(string loginPage, string name, string password)
        {
            return Post(loginPage, "sysID", "sbw", "service", Site.Url("SeltarenLogin/login.aspx"), "mustlogin", "1",
                "loginName", name, "password", password);
        }

        /// <summary>Opens in the session the site's address the server sent the browser back to.</summary>
        public static string Follow(Site site, string location)
        {
            return site.Get(new Uri(location).PathAndQuery);
        }

        public static string Ticket(string location, string name)
        {
            return Regex.Match(location, "[?&]" + Regex.Escape(name) + "=([^&]*)").Groups[1].Value;
        }
    }

    /// <summary>
    /// Users and administrators arrive from the single sign-on, passport and mobile platforms with a ticket
    /// the stand-in issued; the platforms tell the site of a logout.
    /// </summary>
    public class SingleSignOnTests
    {
        [Fact]
        public void UserArrivesFromTheSignOnWithATicket()
        {
            Site site = new Site();
            SignInServer.Follow(site, SignInServer.SignOn("seltaren/login/login.action", "editor", "editor"));

            Assert.Equal("/user/manageInfos.aspx", site.Reached.AbsolutePath);
            Assert.Contains("menuId=1001\">本站新闻</a>", site.Html);
        }

        [Fact]
        public void SignOnRefusesAWrongPasswordAndAnUnknownTicket()
        {
            Assert.Null(SignInServer.SignOn("seltaren/login/login.action", "editor", "wrong"));   // its form again

            Site site = new Site();
            site.Get("SeltarenLogin/login.aspx?seltaren.ticket=unknown&mustlogin=1&version=2.0");
            Assert.Contains("errorMsg=基础平台验证错误！", site.Html);
        }

        [Fact]
        public void AdministratorArrivesFromTheOldSignOn()
        {
            Site site = new Site();
            SignInServer.Follow(site, SignInServer.SignOn("flow/login.do", "admin", "admin"));

            Assert.Equal("/admin/manageSystem.aspx", site.Reached.AbsolutePath);
            Assert.Equal("{\"d\":[\"1\",\"admin\"]}", MemberSignInTests.Call(site, "CheckAdminIsLogin", "{}"));   // the administrator's session
            Assert.Equal("adminName=admin&password=21232F297A57A5A743894A0E4A801FC3",   // MD5 of "admin", as Admin/login.aspx keeps it
                site.Cookies.GetCookies(new Uri(Site.Url("SELTARENLogin/")))["newsMember"].Value);
        }

        [Fact]
        public void SignOnLogoutIsToldToTheSiteAndEndsTheTicket()
        {
            Site site = new Site();
            string back = SignInServer.SignOn("seltaren/login/login.action", "editor", "editor");
            SignInServer.Follow(site, back);

            // the platform's logout: it forgets the ticket and the site answers its notice
            Assert.Equal("success", SignInServer.Get("seltaren/login/logout.action?ticketid=" + SignInServer.Ticket(back, "seltaren.ticket")));
            Assert.Contains("errorMsg=基础平台验证错误！", new Site().Get(new Uri(back).PathAndQuery));
        }

        [Fact]
        public void PassportTicketSignsInAndCreatesTheLocalUser()
        {
            Site site = new Site();
            string back = SignInServer.Post("login", "server", "1", "url", Site.Url("User/Login.aspx?from=2"), "root", "1",
                "auth", PassportAuth("1" + Site.Url("User/Login.aspx?from=2") + "1"), "loginName", "passer", "password", "passer");
            SignInServer.Follow(site, back);

            Assert.Equal("/user/manageInfos.aspx", site.Reached.AbsolutePath);
            Assert.Equal("{\"d\":[\"1\",\"passer\"]}", MemberSignInTests.WhoIsSignedIn(site));
            Assert.Equal("过客", new GetData().UsersByName("passer").Tables["table"].Rows[0]["fullName"]);
            Assert.Contains("pp-passer", new Site().Get("Customize/torsanex/GetOnlineAccountIds.aspx"));
            Assert.Equal("success", new Site().Get("PPLogin/Loginout.aspx?ticket=" + SignInServer.Ticket(back, "ticket")));
            Assert.DoesNotContain("pp-passer", new Site().Get("Customize/torsanex/GetOnlineAccountIds.aspx"));   // the user's entry goes
        }

        /// <summary>The site's passport check: MD5 of the application's password and the given text.</summary>
        static string PassportAuth(string text)
        {
            byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("sbw-pass" + text));
            return BitConverter.ToString(hash).Replace("-", "").ToLower();
        }

        [Fact]
        public void PassportRefusesNoTicketAnUnknownTicketAndALockedUser()
        {
            Assert.Contains("alert('Ticket不能为空!')", new Site().Get("PPLogin/Login.aspx"));
            Assert.Contains("alert('passport用户不存在!')", new Site().Get("PPLogin/Login.aspx?ticket=unknown"));

            Site site = new Site();
            SignInServer.Follow(site, SignInServer.Post("login", "server", "1", "url", Site.Url("User/Login.aspx?from=2"), "root", "1",
                "auth", PassportAuth("1" + Site.Url("User/Login.aspx?from=2") + "1"), "loginName", "locked", "password", "locked"));
            Assert.Contains("alert(\"对不起，此应用系统禁止该用户登录！\")", site.Html);
            Assert.Equal("{\"d\":[\"0\",\"\"]}", MemberSignInTests.WhoIsSignedIn(site));
        }

        [Fact]
        public void MobileUserSignsInAndOut()
        {
            Site site = new Site();
            string back = SignInServer.Post("sso", "action", "login", "service", Site.Url("MobileLogin/Login.aspx"),
                "loginName", "mobi", "password", "mobi");
            SignInServer.Follow(site, back);
            Assert.Equal("/index.aspx", site.Reached.AbsolutePath.ToLower());
            Assert.Equal("{\"d\":[\"1\",\"mobi\"]}", MemberSignInTests.WhoIsSignedIn(site));

            Assert.Contains("<username>mobi</username>", SignInServer.Get("sso?action=authc&ssoid=" + SignInServer.Ticket(back, "ssoid")));
            SignInServer.Get("sso?action=logout&ssoid=" + SignInServer.Ticket(back, "ssoid"));
            Assert.Equal("<result></result>", SignInServer.Get("sso?action=authc&ssoid=" + SignInServer.Ticket(back, "ssoid")));
            Assert.Contains("alert('移动平台没有登录，请重新登录!')", new Site().Get(new Uri(back).PathAndQuery));
            Assert.Contains("alert('ssoid不能为空!')", new Site().Get("MobileLogin/Login.aspx?action=authc&ssoid="));
        }

        [Fact]
        public void PassportAccountSyncStoresTheAccount()
        {
            string name = MemberSignInTests.NewName();
            Assert.Equal("success", new Site().Get("PassPortLogin/SyncAccount.aspx?username=" + name + "&realName=Synced&email=a@localhost"));
            Assert.Equal("Synced", new GetData().UsersByName(name).Tables["table"].Rows[0]["fullName"]);
        }
    }

    /// <summary>
    /// With single sign-on switched on (SSOConfig.xml's control 1, read again when an administrator signs
    /// in): the platform pushes its users, User/Login.aspx sends editors to the sign-on or the passport, and the
    /// front page's login box sends visitors to the sign-on and signs out those whose ticket a platform's logout ended.
    /// </summary>
    [Collection("site settings")]
    public class SingleSignOnSwitchedOnTests
    {
        static void Switch(string settings)
        {
            File.WriteAllText(SignInServer.ConfigFile, settings);
            AdminSession.SignIn();      // Admin/login.aspx reads the settings again (Config.init)
        }

        static string PushedResult(string answer)
        {
            for (int i = 0; i < 60; i++)
            {
                string result = SignInServer.Get("sharedata/result?" + answer);
                if (result != "") return result;
                Thread.Sleep(500);
            }
            return "";
        }

        [Fact]
        public void PlatformPushesItsUsersAndEditorsAreSentToTheSignOnAndThePassport()
        {
            string shipped = File.ReadAllText(SignInServer.ConfigFile);
            try
            {
                Switch(shipped.Replace("<control>0</control>", "<control>1</control>"));
                string app = Site.Url("SeltarenLogin/ShareData.aspx");

                // qianba is on the platform only (a new database from ./run start) until it pushes its users
                Site site = new Site();
                SignInServer.Follow(site, SignInServer.SignOn("seltaren/login/login.action", "qianba", "qianba"));
                Assert.Contains("errorMsg=该用户还未同步！", site.Html);

                Assert.Equal("0|Success", PushedResult(SignInServer.Get("sharedata/push?version=2.0&app=" + Uri.EscapeDataString(app))));
                SignInServer.Follow(site, SignInServer.SignOn("seltaren/login/login.action", "qianba", "qianba"));
                Assert.Equal("/user/manageInfos.aspx", site.Reached.AbsolutePath);
                SignInServer.Follow(site, SignInServer.SignOn("seltaren/login/login.action", "sunqi", "sunqi"));
                Assert.Contains("errorMsg=该应用系统禁止该用户登录！", site.Html);     // locked on the platform

                for (int i = 1; i <= 3; i++)    // old-version pushes in a row: each reads the WSDL of endSync
                {
                    Assert.Equal("0|Success", PushedResult(SignInServer.Get("sharedata/push?sync=000&appID=" + i + "&app=" + Uri.EscapeDataString(app))));
                }

                site = new Site();
                site.Get("User/Login.aspx");
                Assert.Contains("/seltaren/login/login.action?sysID=sbw&service=", site.Reached.ToString());

                Switch(shipped.Replace("<control>0</control>", "<control>1</control>").Replace("<type>0</type>", "<type>1</type>"));
                site.Get("User/Login.aspx?from=2");
                Assert.Equal("/login", site.Reached.AbsolutePath);          // the passport's login form
                Assert.Contains("name=\"auth\"", site.Html);
            }
            finally
            {
                Switch(shipped);
            }
        }

        [Fact]
        public void LoginBoxSignsInThroughTheSignOnAndOutAfterThePlatformsLogout()
        {
            string shipped = File.ReadAllText(SignInServer.ConfigFile);
            try
            {
                Switch(shipped.Replace("<control>0</control>", "<control>1</control>"));
                Site site = new Site();
                site.Get("index.aspx?pkId=1000");
                Assert.Contains("/seltaren/login/login.action?sysID=sbw&service=" + Site.Url("SeltarenLogin/login.aspx") + "&mustlogin=0&fromSmallLogin=1", site.Reached.ToString());

                string back = SignInServer.Post("seltaren/login/login.action", "sysID", "sbw", "service", Site.Url("SeltarenLogin/login.aspx"),
                    "mustlogin", "0", "fromSmallLogin", "1", "loginName", "editor", "password", "editor");
                SignInServer.Follow(site, back);
                Assert.Equal("/index.aspx", site.Reached.AbsolutePath.ToLower());
                Assert.Contains("CheckUserLogin(", site.Get("index.aspx?pkId=1000"));
                Assert.Equal("{\"d\":[\"1\",\"editor\"]}", MemberSignInTests.WhoIsSignedIn(site));

                // the platform's logout ends the ticket; the next page with the login box signs the user out
                Assert.Equal("success", SignInServer.Get("seltaren/login/logout.action?ticketid=" + SignInServer.Ticket(back, "seltaren.ticket")));
                site.Get("index.aspx?pkId=1000");
                Assert.EndsWith("/quit.aspx", site.Reached.AbsolutePath);
                Assert.Equal("{\"d\":[\"0\",\"\"]}", MemberSignInTests.WhoIsSignedIn(site));

                // so does the mobile platform's logout
                back = SignInServer.Post("sso", "action", "login", "service", Site.Url("MobileLogin/Login.aspx"), "loginName", "mobi", "password", "mobi");
                SignInServer.Follow(site, back);
                Assert.Equal("{\"d\":[\"1\",\"mobi\"]}", MemberSignInTests.WhoIsSignedIn(site));
                SignInServer.Get("sso?action=logout&ssoid=" + SignInServer.Ticket(back, "ssoid"));
                site.Get("index.aspx?pkId=1000");
                Assert.Equal("{\"d\":[\"0\",\"\"]}", MemberSignInTests.WhoIsSignedIn(site));
            }
            finally
            {
                Switch(shipped);
            }
        }
    }
}
