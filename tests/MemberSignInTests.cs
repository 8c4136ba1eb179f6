using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Members register (reg2.aspx), sign in and out on the front page (the login box and the site
    /// statistics' links, Service/LoginService.asmx as their script calls it), recover a password by
    /// mail (retake.aspx) and change their profile (User/editUser.aspx).
    /// </summary>
    public class MemberSignInTests
    {
        public static string Call(Site site, string method, string json)
        {
            return site.Send("Service/LoginService.asmx/" + method, "application/json; charset=utf-8", json, null);
        }

        public static string SignIn(Site site, string name, string password)
        {
            // The JSON is built by concatenation, so names and passwords must not contain quotes
            // or backslashes; NewName's names never do.
            return Call(site, "CheckUserLogin", "{\"userName\":\"" + name + "\",\"userPwd\":\"" + password + "\"}");
        }

        public static string WhoIsSignedIn(Site site)
        {
            return Call(site, "CheckUserIsLogin", "{}");
        }

        public static string NewName()
        {
            // "m" plus the first 10 hex digits of a GUID, e.g. "m3f2a9c0b1d", 11 characters, so
            // each run registers an unused name.
            return "m" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>Fills in reg2.aspx as a visitor does, the code read from the picture.</summary>
        public static string Register(Site site, string name, string password, string password2)
        {
            return PictureCode.PostBack(site, "reg2.aspx", "TxtVerifyCode", "对不起,验证码不正确!", "TxtUserName", name,
                "TxtPassword", password, "TxtPasswrod2", password2, "TxtFullName", "李四", "TxtDepartment", "1000", "TxtRoles", "1001",
                "TxtEmail", name + "@localhost", "Save", "注册");
        }

        [Fact]
        public void VisitorRegistersThenSignsInAndOutOnTheFrontPage()
        {
            Site site = new Site();
            Assert.Contains("请遵守本站的使用规定。", site.Get("regLicense.aspx"));
            string name = NewName();
            Assert.Contains("alert('帐号注册成功！')", Register(site, name, "pw123", "pw123"));
            DataRow member = new GetData().UsersByName(name).Tables["table"].Rows[0];
            Assert.Equal(1000, Convert.ToInt32(member["departmentId"]));
            // The role given in TxtRoles (1001) must reach UsersInRoles, and the department (1000)
            // the member row.
            Assert.Equal(1001, Convert.ToInt32(DataAccess.Model.UsersInRoles.SearchWithUserID(Convert.ToInt32(member["pkId"])).Rows[0]["RoleID"]));

            Assert.Contains("CheckUserLogin(", site.Get("index.aspx?pkId=1000"));   // the channel's login box
            Assert.Matches("ManageType\">\\s*<option value=\"0\">用户</option>", site.Html);   // the user/administrator box: "0" is CheckUserLogin
            // Registered as "pw123" but signed in as "PW123": the expected success means the
            // password match ignores case.
            Assert.Equal("{\"d\":1}", SignIn(site, name, "PW123"));
            // The reply pairs a flag with the name: ["1", name] when signed in, ["0", ""] when
            // nobody is.
            Assert.Equal("{\"d\":[\"1\",\"" + name + "\"]}", WhoIsSignedIn(site));
            Assert.Contains("User/editUser.aspx", site.Get("index.aspx?pkId=1000"));  // the statistics' edit link

            Assert.Contains("top.location='http://127.0.0.1", site.Get("quit.aspx"));
            Assert.Equal("{\"d\":[\"0\",\"\"]}", WhoIsSignedIn(site));
        }

        [Fact]
        public void RegistrationRefusesAWrongCodeUnequalPasswordsAndATakenName()
        {
            Site site = new Site();
            site.Get("reg2.aspx");
            site.PostBack("reg2.aspx", "TxtUserName", NewName(), "TxtPassword", "a", "TxtPasswrod2", "a", "TxtVerifyCode", "xxxxx", "Save", "注册");
            Assert.Contains("alert('对不起,验证码不正确!')", site.Html);

            Assert.Contains("alert('对不起,密码输入不正确!')", Register(site, NewName(), "pw1", "pw2"));
            Assert.Contains("alert('对不起,此用户已经存在!')", Register(site, "editor", "pw1", "pw1"));
        }

        [Fact]
        public void TheLicenceStopsTheAgreementsButtonAndReg()
        {
            // the licence gives no function code: IsSupportTasks and IsEditUser read past its end
            Site site = new Site();
            site.Get("regLicense.aspx");
            site.PostBack("regLicense.aspx", "ok", "同意");
            Assert.Equal(500, site.Status);
            site.Get("reg.aspx");
            Assert.Equal(500, site.Status);
        }

        [Fact]
        public void FrontLoginRefusesAWrongPasswordAndALockedMemberWithoutSigningIn()
        {
            Site site = new Site();
            // CheckUserLogin's codes as these tests expect them: 1 signed in, 3 wrong password, 2
            // locked or awaiting examination, 0 logins forbidden.
            Assert.Equal("{\"d\":3}", SignIn(site, "editor", "wrong"));
            Assert.Equal("{\"d\":2}", SignIn(site, "locked", "locked"));
            Assert.Equal("{\"d\":[\"0\",\"\"]}", WhoIsSignedIn(site));
        }

        [Fact]
        public void ForgottenPasswordIsMailed()
        {
            Site site = new Site();
            site.Get("retake.aspx");
            site.PostBack("retake.aspx", "name", "nobody", "next", "下一步");
            Assert.Contains(">此用户不存在！</span>", site.Html);
            site.PostBack("retake.aspx", "name", "locked", "next", "下一步");
            Assert.Contains(">我的名字</span>", site.Html);                   // his question
            site.PostBack("retake.aspx", "answer", "wrong", "next", "下一步");
            Assert.Contains(">答案错误！</span>", site.Html);

            // One second back allows for the clock and file timestamp resolution; Single then
            // needs exactly one such mail, so two runs at once would fail.
            DateTime asked = DateTime.Now.AddSeconds(-1);
            site.PostBack("retake.aspx", "answer", "locked", "next", "下一步");
            Assert.Contains("alert('邮件发送成功！')", site.Html);
            string mail = Directory.GetFiles(Path.Combine(SignInServer.Folder(), ".run", "mail", "new"))
                .Where(f => File.GetLastWriteTime(f) >= asked).Select(f => File.ReadAllText(f, Encoding.UTF8))
                .Single(m => m.Contains("X-RcptTo: locked@localhost"));
            Assert.Contains("亲爱的“locked”：<br>　　您在本机测试网站的密码为：“locked”", mail);
        }

        [Fact]
        public void MemberChangesHisProfile()
        {
            Site site = new Site();
            string name = NewName();
            Register(site, name, "old1", "old1");
            SignIn(site, name, "old1");

            site.Get("User/editUser.aspx");
            // Posting back with "allow" as the event target ticks the password box first, so the
            // next post can carry the new password.
            site.PostBack("User/editUser.aspx", "__EVENTTARGET", "allow", "allow", "on");   // 修改密码
            site.PostBack("User/editUser.aspx", "allow", "on", "password", "new2", "password1", "new2",
                "question", "最喜欢的颜色", "answer", "蓝色", "sex", "女", "born1", "1985", "born2", "6", "born3", "15",
                "department", "1000", "email", name + "@example.localhost", "tel", "12345", "ok", "修改");
            Assert.Contains("alert(\"恭喜您，用户资料修改成功！\")", site.Html);

            DataRow row = new GetData().UsersByName(name).Tables["table"].Rows[0];
            Assert.Equal("最喜欢的颜色", row["question"]);
            Assert.Equal(name + "@example.localhost", row["email"]);
            Assert.Equal(1985, Convert.ToDateTime(row["born"]).Year);
            // A new Site has no session, so this proves the stored password changed, not the
            // signed-in state.
            Assert.Equal("{\"d\":1}", SignIn(new Site(), name, "new2"));
        }

        [Fact]
        public void ProfileOfNoMemberIsRefused()
        {
            Site site = new Site();
            site.Get("User/editUser.aspx");
            // The alert is the very start of the response, written before any page markup.
            Assert.StartsWith("<script>alert(\"修改用户资料错误！\")</script>", site.PostBack("User/editUser.aspx", "sex", "男", "ok", "修改"));
        }
    }

    /// <summary>
    /// These settings are site-wide; running their tests alongside others would make unrelated
    /// registrations and sign-ins fail.
    /// </summary>
    [CollectionDefinition("site settings", DisableParallelization = true)]
    public class SiteSettingsCollection
    {
    }

    /// <summary>
    /// The registration settings (regUserInfo): allowReg, examine and allowLogin, set as the settings
    /// page saves them, and put back.
    /// </summary>
    [Collection("site settings")]
    public class RegistrationSettingsTests
    {
        static void Set(string column, int value)
        {
            // The whole row is read and written back, so the other settings keep their current
            // values.
            DataRow row = new GetData().regUserInfo().Tables["table"].Rows[0];
            row[column] = value;
            new ModifyData().regUserInfo(row);
        }

        [Fact]
        public void RegistrationsClosedOrExaminedAndLoginsForbidden()
        {
            try
            {
                Set("allowReg", 0);
                Assert.Contains("alert('系统不允许新用户注册!')", new Site().Get("reg2.aspx"));
                // Each setting is put back before the next is changed, so every step tests one
                // setting alone.
                Set("allowReg", 1);

                Set("examine", 1);      // new users wait until an administrator passes them
                Site site = new Site();
                string name = MemberSignInTests.NewName();
                MemberSignInTests.Register(site, name, "pw", "pw");
                Assert.Equal("{\"d\":2}", MemberSignInTests.SignIn(site, name, "pw"));
                Set("examine", 0);

                Set("allowLogin", 0);
                Assert.Equal("{\"d\":0}", MemberSignInTests.SignIn(site, "editor", "editor"));
                Assert.Equal("{\"d\":[\"0\",\"\"]}", MemberSignInTests.WhoIsSignedIn(site));
                // An administrator is also turned away, to forbidLogin.aspx, while allowLogin is
                // 0.
                EditorSession.Post(site, "admin", "admin");
                Assert.Equal("/forbidLogin.aspx", site.Reached.AbsolutePath);
                Assert.Contains("本站暂停用户登录。", site.Html);
            }
            finally
            {
                // The values are restored even when an assertion fails midway, so later tests find
                // registration open, unexamined and logins allowed.
                Set("allowReg", 1);
                Set("examine", 0);
                Set("allowLogin", 1);
            }
        }
    }
}
