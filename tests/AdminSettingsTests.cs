/*
 * Drives the administrators' frame and settings pages end to end. Most tests use a signed-in Site
 * that loads a page with Get, submits its form with PostBack, and exposes the returned Html, the
 * status and the path finally reached. Steps on pages that redirect everyone are run in process
 * through PageSteps, which builds the page, sets its controls, calls a handler by name and returns
 * Result. Tests that change shared state seed or snapshot it first and restore it in finally, so
 * later tests see the seeded site. These are the unit information, the registration switch, the
 * domain map file, the single sign-on file and a sensitive word.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using DataAccess;
using DataAccess.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The administrators' frame and settings pages. The licence stand-in refuses, so the gates
    /// write their scripts (or, on the super administrator's pages, send everyone to exceedPowers).
    /// </summary>
    public class AdminSettingsTests
    {
        /// <summary>
        /// The frame must embed left.aspx and welcome.aspx. left.aspx still renders its menu links
        /// after the licence's redirect script, so the test checks both the script and the links.
        /// </summary>
        [Fact]
        public void FrameShowsTheMenuAndWelcomeSendsToUnitInformation()
        {
            Site site = AdminSession.SignIn();

            site.Get("Admin/manageSystem.aspx");
            Assert.Contains("src=\"left.aspx\"", site.Html);
            Assert.Contains("src=\"welcome.aspx\"", site.Html);
            site.Get("Admin/left.aspx");
            Assert.Contains("<script>location='login.aspx'</script>", site.Html);     // the licence's script
            Assert.Contains("href=\"manageUnitInfo.aspx\"", site.Html);
            Assert.Contains("href=\"reg.aspx\"", site.Html);
            site.Get("Admin/welcome.aspx");
            Assert.Equal("/Admin/manageUnitInfo.aspx", site.Reached.AbsolutePath);   // no valid serial
        }

        /// <summary>
        /// The address and contact fields are stored even though the serial is answered with an
        /// alert. The page is loaded again so the assertions read the stored values rather than the
        /// echoed postback.
        /// </summary>
        [Fact]
        public void UnitInformationIsSavedWhileTheSerialIsRefused()
        {
            Site site = AdminSession.SignIn();
            site.Get("Admin/manageUnitInfo.aspx");
            string html = site.PostBack("Admin/manageUnitInfo.aspx", "seiral", "SBW-7001", "unitAddress", "西湖路7号",
                "Phone", "0571-7001", "mailName", "王老师", "mail", "wang@example.org", "copyRight", "版权所有", "ok", "保存");

            Assert.Contains("alert(\"序列号不匹配！\")", html);
            site.Get("Admin/manageUnitInfo.aspx");
            Assert.Contains("value=\"西湖路7号\"", site.Html);
            Assert.Contains("value=\"wang@example.org\"", site.Html);
        }

        /// <summary>
        /// With allowReg set to 0, reg2.aspx shows its closed message. The finally turns
        /// registration back on even when an assertion fails, because the users tests register
        /// through reg2.aspx.
        /// </summary>
        [Fact]
        public void RegistrationSwitchClosesTheAddUserForm()
        {
            Site site = AdminSession.SignIn();
            try
            {
                SaveRegistration(site, "0");
                Assert.Contains("alert(\"设置成功!\")", site.Html);
                Assert.Contains("系统不允许新用户注册!", site.Get("Admin/reg2.aspx"));
            }
            finally
            {
                SaveRegistration(site, "1");
            }
            // This runs after the finally, so it also checks that the restore took effect.
            Assert.DoesNotContain("系统不允许新用户注册!", site.Get("Admin/reg2.aspx"));
        }

        [Fact]
        public void RegistrationSettingsOpenTheRightsOfNewUsers()
        {
            Site site = AdminSession.SignIn();
            site.Get("Admin/regUserInfo.aspx");
            // &#39; is the HTML-encoded apostrophe, so the attribute holds ShowDialog(-1,'...')
            // with the dialog's title as the name.
            Assert.Contains("ShowDialog(-1,&#39;新注册用户获得的权限&#39;)", site.Html);
            Assert.Empty(Site.UndefinedFunctions(site.Html));
            Assert.Contains("window.open('accredit.aspx?pkId='+pkId+'&name='+encodeURIComponent(name))", site.Html);
            // Uri.EscapeDataString encodes the name as the page's encodeURIComponent call does, so
            // accredit.aspx receives the same name and pkId -1.
            site.Get("Admin/accredit.aspx?pkId=-1&name=" + Uri.EscapeDataString("新注册用户获得的权限"));
            Assert.Contains("用户帐号：新注册用户获得的权限", site.Html);
        }

        /// <summary>
        /// Loads the page before posting so the postback is built from it. Only the switch and the
        /// save button are posted, and site.Html keeps the response for the caller to check.
        /// </summary>
        static void SaveRegistration(Site site, string allowReg)
        {
            site.Get("Admin/regUserInfo.aspx");
            site.PostBack("Admin/regUserInfo.aspx", "allowReg", allowReg, "save", "保存");
        }

        /// <summary>
        /// The domain row is added, edited and deleted through the page. The XML file is copied as
        /// raw bytes first and written back in finally, so the row never outlives the test, even
        /// when an assertion fails.
        /// </summary>
        [Fact]
        public void DomainIsMappedEditedAndRemoved()
        {
            // The path climbs four folders from the test output into the web project's config
            // folder.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_Web/src/config/domainToLayout.xml");
            byte[] before = File.ReadAllBytes(file);
            try
            {
                Site site = AdminSession.SignIn();
                site.Get("Admin/manageDomainToLayout.aspx");
                // Pressing Add opens the insert form. The following posts fill its fields, whose
                // names carry the domainToLayoutDV$ prefix.
                site.PostBack("Admin/manageDomainToLayout.aspx", "Add", "添加");
                string html = site.PostBack("Admin/manageDomainToLayout.aspx", "domainToLayoutDV$domain", "",
                    "domainToLayoutDV$layoutTemplateID", "2002", "domainToLayoutDV$insert", "添加");
                Assert.Contains("请输入域名", html);                                         // refused empty
                html = site.PostBack("Admin/manageDomainToLayout.aspx", "domainToLayoutDV$domain", "news.example.test",
                    "domainToLayoutDV$layoutTemplateID", "2002", "domainToLayoutDV$memo", "新闻", "domainToLayoutDV$insert", "添加");
                // The new row is matched as three adjacent cells: the domain, the layout template
                // id and the memo.
                Assert.Contains("<td>news.example.test</td><td>2002</td><td>新闻</td>", html);

                site.Get("Admin/manageDomainToLayout.aspx");
                // Edit$n is the grid's command with n the row index. Row finds n by the domain
                // cell, so the test doesn't depend on where the new row lands.
                site.PostBack("Admin/manageDomainToLayout.aspx", "__EVENTTARGET", "DomainToLayoutGD", "__EVENTARGUMENT", "Edit$" + Row(site.Html, "news.example.test"));
                Assert.Contains("value=\"news.example.test\"", site.Html);
                html = site.PostBack("Admin/manageDomainToLayout.aspx", "domainToLayoutDV$domain", "www.example.test",
                    "domainToLayoutDV$layoutTemplateID", "2002", "domainToLayoutDV$memo", "主站", "domainToLayoutDV$update", "保存");
                Assert.Contains("<td>www.example.test</td><td>2002</td><td>主站</td>", html);

                // The index is taken from the html returned by the update, which is the grid as it
                // stands after the edit.
                html = site.PostBack("Admin/manageDomainToLayout.aspx", "__EVENTTARGET", "DomainToLayoutGD", "__EVENTARGUMENT", "Delete$" + Row(html, "www.example.test"));
                Assert.DoesNotContain("www.example.test", html);
            }
            finally
            {
                File.WriteAllBytes(file, before);
            }
        }

        /// <summary>The grid row (from 0) that shows the domain.</summary>
        static int Row(string html, string domain)
        {
            // Only rows whose first cell is a number are counted, and the second cell is captured.
            // A header made of th cells is not counted. For example, data rows showing a.test and
            // then news.example.test give 1 for news.example.test.
            MatchCollection rows = Regex.Matches(html, "<tr>\\s*<td>[0-9]+</td><td>([^<]*)</td>");
            for (int i = 0; i < rows.Count; i++) if (rows[i].Groups[1].Value == domain) return i;
            // A missing domain stops the test here instead of posting a wrong row index.
            throw new InvalidOperationException("no row shows " + domain);
        }

        /// <summary>
        /// Both the admin and the manager account are sent away from all six pages, including the
        /// sign-on settings under User/.
        /// </summary>
        [Fact]
        public void SuperAdministratorPagesSendEveryoneToExceedPowersWhileTheLicenceRefuses()
        {
            // authorizationAdmin("admin") reads the serial's date after the refused check; the refusing
            // licence gives none, so it fails for "admin" too, and the pages redirect
            foreach (Site site in new Site[] { AdminSession.SignIn(), AdminSession.SignIn("manager", "manager1") })
            {
                foreach (string page in new string[] { "Admin/manageSiteBasicProperty.aspx", "Admin/manageSiteOtherProperty.aspx",
                    "Admin/uploadFilesProperty.aspx", "Admin/ManageMessageBoardProperty.aspx", "User/ManageSSOProperty.aspx",
                    "Admin/ManageSensitiveWord.aspx?ac=ls" })
                {
                    site.Get(page);
                    // AbsolutePath keeps the space in the page name encoded, so the expected path
                    // carries %20.
                    Assert.Equal("/Admin/exceedPowers%20.htm", site.Reached.AbsolutePath);
                }
            }
        }

        /// <summary>
        /// The page's own load and save are run in process through PageSteps, because the page
        /// redirects when it is requested. The settings file is copied first and restored in
        /// finally. Deleting it in the middle checks that the form's save creates it anew.
        /// </summary>
        [Fact]
        public void SingleSignOnSettingsAreSavedWhereTheSignOnReadsThem()
        {
            byte[] before = File.ReadAllBytes(SignInServer.ConfigFile);
            try
            {
                // Neither step reads PageSteps.Argument, so the empty string only fills the
                // argument.
                PageSteps.Run(SaveSingleSignOn, "");
                Assert.Contains("<createtime>7001</createtime>", File.ReadAllText(SignInServer.ConfigFile));
                // with no settings file yet, the form's save writes one
                File.Delete(SignInServer.ConfigFile);
                PageSteps.Run(SaveSingleSignOnForm, "");
                Assert.Contains("<sysid>sys7001</sysid>", File.ReadAllText(SignInServer.ConfigFile));
            }
            finally
            {
                File.WriteAllBytes(SignInServer.ConfigFile, before);
            }
        }

        // User/ManageSSOProperty's own load and save, as a request of the page makes them
        static void SaveSingleSignOn()
        {
            web.User.ManageSSOProperty page = PageSteps.Page<web.User.ManageSSOProperty>("User/ManageSSOProperty.aspx", "", true);
            // The settings come back as a DataSet whose first table's first row holds the fields.
            // That row must exist, which is why this step runs before the file is deleted.
            DataSet settings = page.LoadSSOConfig();
            settings.Tables[0].Rows[0]["createtime"] = "7001";
            page.SaveSSOConfig(settings);
        }

        // the form of User/ManageSSOProperty filled in and saved (editSystem)
        static void SaveSingleSignOnForm()
        {
            web.User.ManageSSOProperty page = PageSteps.Page<web.User.ManageSSOProperty>("User/ManageSSOProperty.aspx", "", true);
            foreach (string box in new string[] { "txtServiceUrl", "ServerTextBox", "syntime", "txtSysId", "txtAppId", "txtAppPwd" })
            {
                // txtSysId gets sys7001 and every other box 7001, so the written file can be
                // searched for the system id alone.
                PageSteps.Set(page, box, new TextBox { Text = box == "txtSysId" ? "sys7001" : "7001" });
            }
            foreach (string list in new string[] { "control", "ddlType" })
            {
                // control is set as a RadioButtonList and ddlType as a DropDownList, each with one
                // item 0. The cast gives both branches of the conditional the common type
                // ListControl.
                ListControl choice = list == "control" ? (ListControl)new RadioButtonList() : new DropDownList();
                choice.Items.Add("0");
                PageSteps.Set(page, list, choice);
            }
            PageSteps.Click(page, "editSystem_Click");
        }

        /// <summary>
        /// The word is inserted directly and its generated pkId is read back by the word text. The
        /// page's edit save is then run with that id, and the finally deletes the row whether or
        /// not the assertions pass.
        /// </summary>
        [Fact]
        public void SensitiveWordIsEditedByItsPage()
        {
            SensitiveWords.Insert(new SensitiveWord { ID = Guid.NewGuid().ToString("N"), Level = 1, Word = "旧词7001" });
            int pkId = SensitiveWords.GetSensitiveWords().Find(w => w.Word == "旧词7001").pkId;
            try
            {
                // The step returns the redirect location, which must be the list view ac=ls.
                Assert.Equal("/Admin/ManageSensitiveWord.aspx?ac=ls", PageSteps.Run(EditSensitiveWord, pkId.ToString()));
                Assert.Equal("新词7001", SensitiveWords.Get(pkId).Word);
                Assert.Equal(3, SensitiveWords.Get(pkId).Level);
            }
            finally
            {
                SensitiveWords.Delete(pkId);
            }
        }

        // ManageSensitiveWord.aspx?ac=edit&id=: the word and level typed in, then EditSave
        static void EditSensitiveWord()
        {
            // PageSteps.Argument carries the pkId string passed to Run, so it lands in the query's
            // id value.
            web.Admin.ManageSensitiveWord page = PageSteps.Page<web.Admin.ManageSensitiveWord>("Admin/ManageSensitiveWord.aspx", "ac=edit&id=" + PageSteps.Argument, true);
            PageSteps.Set(page, "AddWord", new TextBox { Text = "新词7001" });
            DropDownList level = new DropDownList();
            level.Items.Add("1"); level.Items.Add("3");
            // Setting SelectedValue to a value that is not among the items throws, so item 3 is
            // added first.
            level.SelectedValue = "3";
            PageSteps.Set(page, "AddLevel", level);
            PageSteps.Click(page, "EditSave_Click");
            // The handler's redirect is read from the response's RedirectLocation and handed back
            // as the step's result.
            PageSteps.Result = HttpContext.Current.Response.RedirectLocation;
        }

        [Fact]
        public void SettingsRowsAreWrittenBackAsTheClosedPagesWriteThem()
        {
            // the steps behind the closed pages, through their own calls (a GetData serves one call)
            ModifyData modify = new ModifyData();

            // The same DataRow is edited and written back twice, so the original navPage is kept
            // aside and restored with the second write.
            DataRow basic = new GetData().SiteBasicProperty().Tables["table"].Rows[0];
            string navPage = basic["navPage"].ToString();
            basic["navPage"] = "nav7001.aspx";
            modify.siteBasicProperty(basic);
            Assert.Equal("nav7001.aspx", new GetData().SiteBasicProperty().Tables["table"].Rows[0]["navPage"]);
            basic["navPage"] = navPage;
            modify.siteBasicProperty(basic);

            DataRow upload = new GetData().UploadFilesProperty().Tables["table"].Rows[0];
            upload["watermarkText"] = "水印7001";
            modify.uploadFilesProperty(upload);
            Assert.Equal("水印7001", new GetData().UploadFilesProperty().Tables["table"].Rows[0]["watermarkText"]);

            DataRow board = new GetData().MessageBoardProperty().Tables["table"].Rows[0];
            // Both sides go through Convert.ToInt32, so the comparison holds whatever numeric type
            // the column stores.
            int width = Convert.ToInt32(board["showParticularListWidth"]);
            board["showParticularListWidth"] = 701;
            modify.MessageBoardProperty(board);
            Assert.Equal(701, Convert.ToInt32(new GetData().MessageBoardProperty().Tables["table"].Rows[0]["showParticularListWidth"]));
            board["showParticularListWidth"] = width;
            modify.MessageBoardProperty(board);
        }
    }
}
