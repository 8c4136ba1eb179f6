/*
 * Exercises users, rights, units, groups, administrators and the operation log from the back
 * office. Working pages are driven through a signed-in Site. Pages the licence closes are checked
 * for their 500 status or their exceedPowers redirect. The steps behind closed pages run through
 * PageSteps or call GetData, ModifyData and DeleteData directly. The unit XML file and group 1 are
 * put back in finally blocks, and a test-created administrator is deleted by name.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Users, rights, units, administrators and the log, from the back office. Pages that read the
    /// refused licence's function string fail, and the super administrator's pages redirect; their steps
    /// are tested through their own calls.
    /// </summary>
    public class AdminUsersTests
    {
        /// <summary>
        /// Resolves a path inside the web project's src folder, four folders above the test output.
        /// It is used for the exported spreadsheet and the unit XML file.
        /// </summary>
        static string SiteFile(string path)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_Web/src", path);
        }

        /// <summary>
        /// Registers wang7001 through reg2.aspx and checks that the same name is refused the second
        /// time. It then grants the user one column through accredit.aspx and finds that right in
        /// the exported spreadsheet.
        /// </summary>
        [Fact]
        public void UserIsAddedGivenRightsOnAColumnAndExported()
        {
            Site site = AdminSession.SignIn();
            site.Get("Admin/reg2.aspx");
            // The password is posted twice, once in TxtPassword and once in TxtPasswrod2.
            // Department 1000 is the department the deletion test expects to keep users.
            string html = site.PostBack("Admin/reg2.aspx", "TxtUserName", "wang7001", "TxtPassword", "w7001", "TxtPasswrod2", "w7001",
                "TxtFullName", "王七", "TxtDepartment", "1000", "TxtEmail", "wang7001@example.org", "Save", "注册");
            Assert.Contains("帐号注册成功！", html);
            site.Get("Admin/reg2.aspx");
            html = site.PostBack("Admin/reg2.aspx", "TxtUserName", "wang7001", "TxtPassword", "x", "TxtPasswrod2", "x",
                "TxtFullName", "王七", "TxtDepartment", "1000", "Save", "注册");
            Assert.Contains("对不起,此用户已经存在!", html);                                  // a name is taken once
            // The new user's pkId is looked up by name. It keys the accredit page and both rights
            // queries below.
            int userId = Convert.ToInt32(new GetData().UsersByName("wang7001").Tables[0].Rows[0]["pkId"]);

            // the rights tree: 首页 and its second column 站内新闻 (3001, after 局长信箱 2998); the page's script
            // hands back the drawn rights (Hidden1) in Hidden2
            string page = "Admin/accredit.aspx?pkId=" + userId + "&name=wang7001";
            site.Get(page);
            string rights = Site.HiddenFields(site.Html)["Hidden1"];
            // Boxes are named by their position in the tree: treeMenu_cs_0 is the first channel
            // and treeMenu_cs_0_1 its second child, the 3001 column.
            html = site.PostBack(page, "treeMenu_cs_0_1", "on", "Hidden2", rights + "|", "checkButton", "确定");
            Assert.Contains("处权限设置错误", html);                                          // a column without its channel
            // The page is loaded again so the second post starts from a fresh form rather than
            // from the error response.
            site.Get(page);
            html = site.PostBack(page, "treeMenu_cs_0", "on", "treeMenu_cs_0_1", "on", "Hidden2", rights + "|", "checkButton", "确定");
            Assert.Contains("恭喜您，权限分配成功！", html);
            // RowFilter keeps the 3001 row. Its privilegeSet is a string of name=value pairs such
            // as canAdd=1, so a substring check is enough.
            DataView given = new GetData().ModuleAssignByusersId(userId).Tables[0].DefaultView;
            given.RowFilter = "menuId=3001";
            Assert.Contains("canAdd=1", given[0]["privilegeSet"].ToString());
            DataView menu = new GetData().MenuAssign(1000000, userId).Tables[0].DefaultView;   // the editor's menu
            menu.RowFilter = "pkId=3001";
            Assert.Equal(1, menu.Count);
            site.Get("Admin/accredit.aspx?pkId=1001&name=editor");                  // a seeded editor's rights, every column
            // Only the status is checked here: the page must render for a user who holds rights on
            // every column.
            Assert.Equal(200, site.Status);

            // The export writes ImportUser.xls where SiteFile finds it. The sheet is then scanned
            // for the user name in column 0 next to menu id 3001 in column 2.
            site.Get("Admin/ImportUserPrivilege.aspx");
            Assert.Contains("用户权限导出成功!", site.Html);
            bool found = false;
            using (FileStream file = File.OpenRead(SiteFile("ImportUser.xls")))
            {
                ISheet sheet = new HSSFWorkbook(file).GetSheetAt(0);
                for (int i = 0; i <= sheet.LastRowNum; i++)
                {
                    IRow row = sheet.GetRow(i);
                    // NPOI returns null for rows and cells that were never written, so each one is
                    // tested before ToString is called.
                    if (row != null && row.GetCell(0) != null && row.GetCell(0).ToString() == "wang7001" && row.GetCell(2) != null
                        && row.GetCell(2).ToString() == "3001") found = true;
                }
            }
            Assert.True(found);
        }

        /// <summary>
        /// A one-day range shows that day's seeded entry but not one two days later. The results
        /// show dates in month/day/year order although they are posted as year-month-day. A later
        /// start with an empty end finds nothing.
        /// </summary>
        [Fact]
        public void PublishingHistoryIsSearchedByPeriod()
        {
            Site site = AdminSession.SignIn();
            string page = "Admin/UserInfoSearch.aspx?userId=0&t=0";
            site.Get(page);
            string html = site.PostBack(page, "txtStartDate", "2026-12-01", "txtEndDate", "2026-12-01", "btnSearch", "查询");
            Assert.Contains("12/01/2026", html);
            Assert.DoesNotContain("12/03/2026", html);
            html = site.PostBack(page, "txtStartDate", "2030-01-01", "txtEndDate", "", "btnSearch", "查询");
            Assert.Contains("没有符合条件的信息！", html);
        }

        /// <summary>
        /// Unit types and units are kept in the unit XML file, which is copied first and restored
        /// in finally. A type can't be deleted while it holds a unit, and can be once the unit is
        /// removed.
        /// </summary>
        [Fact]
        public void UnitsAreKeptInTheUnitFile()
        {
            string file = SiteFile("config/edu_unitinfo.xml");
            byte[] before = File.ReadAllBytes(file);
            try
            {
                Site site = AdminSession.SignIn();
                site.Get("Admin/UnitManage.aspx");
                site.PostBack("Admin/UnitManage.aspx", "name", "特教学校", "ok", "添加");                   // type 3
                site.PostBack("Admin/UnitManage.aspx", "name", "职业学校", "ok", "添加");                   // type 4
                Assert.Contains("名称已存在", site.PostBack("Admin/UnitManage.aspx", "name", "职业学校", "ok", "添加"));
                // After type 3's row is deleted, the same control id grid1$ctl03$del names type
                // 4's row. That is why the later posts of this id reach type 4.
                site.PostBack("Admin/UnitManage.aspx", "__EVENTTARGET", "grid1$ctl03$del", "__EVENTARGUMENT", "");   // type 3, empty
                site.Get("Admin/UnitDetail.aspx?Id=4");
                // UnitDetail.aspx?Id=4 lists and adds the units of type 4, and its reply shows the
                // added name.
                Assert.Contains("第一职校", site.PostBack("Admin/UnitDetail.aspx?Id=4", "name", "第一职校", "ok", "添加"));

                site.Get("Admin/UnitManage.aspx");
                string html = site.PostBack("Admin/UnitManage.aspx", "__EVENTTARGET", "grid1$ctl03$del", "__EVENTARGUMENT", "");
                Assert.Contains("此单位类别下包含相关信息", html);                             // a type with units
                site.Get("Admin/UnitDetail.aspx?Id=4");
                // This removes the only unit of type 4, so the last delete of the type is allowed.
                Assert.DoesNotContain("第一职校", site.PostBack("Admin/UnitDetail.aspx?Id=4", "__EVENTTARGET", "grid1$ctl01$del", "__EVENTARGUMENT", ""));
                site.Get("Admin/UnitManage.aspx");
                Assert.DoesNotContain("职业学校", site.PostBack("Admin/UnitManage.aspx", "__EVENTTARGET", "grid1$ctl03$del", "__EVENTARGUMENT", ""));
            }
            finally
            {
                File.WriteAllBytes(file, before);
            }
        }

        /// <summary>
        /// Runs the group update with a new note, then reads group 1 back. The finally resets the
        /// note to empty and allowLogin to 1 through ModifyData, even if the step fails before
        /// saving.
        /// </summary>
        [Fact]
        public void AGroupsNoteIsChangedAndItsRightsKept()
        {
            try
            {
                PageSteps.Run(UpdateGroup, "注册的用户");
                DataRow group = new GetData().usersGroupByPkId(1).Tables[0].Rows[0];
                Assert.Equal("注册的用户", group["explain"]);
                Assert.Equal(1, Convert.ToInt32(group["allowLogin"]));                  // seeded: its users may sign in
            }
            finally
            {
                DataRow group = new GetData().usersGroupByPkId(1).Tables[0].Rows[0];
                group["explain"] = "";
                group["allowLogin"] = 1;
                new ModifyData().UsersGroup(group);
            }
        }

        // Admin/manageUsersGroup.aspx's 更新 after 修改 on 默认用户组 (group 1); the list bound after it finds
        // no delete buttons in a grid without the page's columns
        static void UpdateGroup()
        {
            web.Admin.manageUsersGroup page = PageSteps.Page<web.Admin.manageUsersGroup>("Admin/manageUsersGroup.aspx", "", true);
            // Session pkId is set to 1, the group whose row the assertions then read.
            System.Web.HttpContext.Current.Session["pkId"] = 1;
            PageSteps.Set(page, "groupDataGrid", new System.Web.UI.WebControls.DataGrid());
            PageSteps.Set(page, "groupName", new System.Web.UI.WebControls.TextBox() { Text = "默认用户组" });
            PageSteps.Set(page, "explain", new System.Web.UI.WebControls.TextBox() { Text = PageSteps.Argument });
            PageSteps.Set(page, "add", new System.Web.UI.WebControls.Button() { Text = "更新" });
            PageSteps.Set(page, "cancel", new System.Web.UI.WebControls.Button());
            // Click surfaces the handler's failure wrapped in TargetInvocationException. It is
            // caught so the step ends normally, and the saved row is checked afterwards.
            try
            {
                PageSteps.Click(page, "add_Click");
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
        }

        /// <summary>
        /// Grants auditor, id 7003, two scopes and checks that a visitor and manager are both sent
        /// away from the grant page. Then auditor tries a wrong old password, a mismatched pair and
        /// a correct change. After that the old password no longer signs in and the new one does.
        /// </summary>
        [Fact]
        public void AdministratorGetsAScopeAndChangesHisPassword()
        {
            Site site = AdminSession.SignIn();
            string page = "Admin/managerAccredit.aspx?id=7003&name=auditor";
            site.Get(page);
            // The checkbox name assign$n for the reading channel is found in the rendered form by
            // its value 2000, so the post doesn't depend on its position.
            string reading = System.Text.RegularExpressions.Regex.Match(site.Html, "name=\"(assign\\$[0-9]+)\" value=\"2000\"").Groups[1].Value;
            Assert.Contains("授权成功！", site.PostBack(page, "assign$1", "1", reading, "2000", "ok", "授权"));   // 首页, 阅读频道
            // One Accredit row is expected for each posted scope: assign$1 with value 1, and the
            // reading channel with value 2000.
            Assert.Equal(2, new GetData().Accredit(7003).Tables[0].Rows.Count);
            foreach (Site refused in new Site[] { new Site(), AdminSession.SignIn("manager", "manager1") })   // a visitor, an administrator without admin's rights
            {
                refused.Get(page);
                Assert.Contains("exceedPowers", refused.Reached.AbsolutePath);
            }

            Site auditor = AdminSession.SignIn("auditor", "auditor1");
            auditor.Get("Admin/editManager.aspx");
            Assert.Contains("旧密码错误！", auditor.PostBack("Admin/editManager.aspx", "oldPassword", "wrong", "newPassword", "a7001",
                "affirmPassword", "a7001", "add", "修改"));
            Assert.Contains("两次密码不一样", auditor.PostBack("Admin/editManager.aspx", "oldPassword", "auditor1", "newPassword", "a7001",
                "affirmPassword", "a7002", "add", "修改"));
            Assert.Contains("更改成功！", auditor.PostBack("Admin/editManager.aspx", "oldPassword", "auditor1", "newPassword", "a7001",
                "affirmPassword", "a7001", "add", "修改"));
            // A new Site has no session, so the old password is tried on a fresh sign-in and the
            // page's message is compared.
            Assert.Equal("用户名不存在或密码错误", AdminSession.Message(AdminSession.Post(new Site(), "auditor", "auditor1")));
            AdminSession.SignIn("auditor", "a7001");
        }

        [Fact]
        public void LicenceClosesTheUserListsAndTheSuperAdministratorsPages()
        {
            Site site = AdminSession.SignIn();
            // IsEditUser and IsSupportTasks read the function string, which the refusing licence leaves empty
            foreach (string page in new string[] { "Admin/manageUsers.aspx", "Admin/reg.aspx", "Admin/editUser.aspx?pkId=1001",
                "Admin/userInfo.aspx?pkId=1001" })
            {
                site.Get(page);
                // 500 is the status of the failed request, not of a denied one.
                Assert.Equal(500, site.Status);
            }
            foreach (string page in new string[] { "Admin/grade.aspx", "Admin/department.aspx", "Admin/special.aspx",
                "Admin/lockIp.aspx", "Admin/manageManger.aspx", "Admin/adminPassword.aspx", "Admin/addRiches.aspx?pkId=1001&name=editor",
                "Admin/ManageOperationLog.aspx?type=0", "Admin/ViewOperationDetail.aspx?pkId=1" })
            {
                site.Get(page);
                Assert.Equal("/Admin/exceedPowers%20.htm", site.Reached.AbsolutePath);
            }
        }

        [Fact]
        public void SavedAdministratorsGoBackToTheirList()
        {
            Site site = new Site();
            // A new Site with no session follows the redirect location the save produced.
            site.Get(PageSteps.Run(SaveAdministrators, ""));
            Assert.EndsWith("/exceedPowers%20.htm", site.Reached.AbsolutePath);      // the list, closed while the licence refuses
        }

        // Admin/manageManger.aspx's save (ok), its grid with no rows
        static void SaveAdministrators()
        {
            web.Admin.manageManger page = PageSteps.Page<web.Admin.manageManger>("Admin/manageManger.aspx", "", true);
            // An empty DataGrid is placed in the page's grid field before ok_Click is called.
            PageSteps.Set(page, "adminDataGrid", new System.Web.UI.WebControls.DataGrid());
            PageSteps.Click(page, "ok_Click");
            PageSteps.Result = System.Web.HttpContext.Current.Response.RedirectLocation;
        }

        [Fact]
        public void NewAdministratorIsListedAmongPlatformAdministrators()
        {
            try
            {
                // Result joins the bound rows' adminName values with no separator, so it equals
                // manager7004 when that new administrator is the only name bound.
                Assert.Equal("manager7004", PageSteps.Run(AddAdministrator, "manager7004"));
            }
            finally
            {
                // Every admin row with the name is deleted, so a rerun can add it again.
                foreach (DataRow added in new GetData().adminByAdminName("manager7004").Tables[0].Rows) new DeleteData().admin(Convert.ToInt32(added["pkId"]));
            }
        }

        // Admin/manageManger.aspx's 添加 with 平台管理员 chosen: the names the list then binds (its rows'
        // IsEditUser, read after the binding, fails on the refused licence's function string)
        static void AddAdministrator()
        {
            web.Admin.manageManger page = PageSteps.Page<web.Admin.manageManger>("Admin/manageManger.aspx", "", true);
            System.Web.UI.WebControls.DataGrid grid = new System.Web.UI.WebControls.DataGrid();
            System.Web.UI.WebControls.DropDownList type = new System.Web.UI.WebControls.DropDownList();
            type.Items.Add("0");
            type.Items.Add("1");
            // 1 must be among the items before SelectedValue can be set to it.
            type.SelectedValue = "1";
            PageSteps.Set(page, "adminDataGrid", grid);
            PageSteps.Set(page, "ddlUserType", type);
            foreach (string field in new string[] { "adminName", "fullName", "password" })
                PageSteps.Set(page, field, new System.Web.UI.WebControls.TextBox() { Text = PageSteps.Argument });
            PageSteps.Set(page, "add", new System.Web.UI.WebControls.Button() { Text = "添加" });
            PageSteps.Set(page, "cancel", new System.Web.UI.WebControls.Button());
            try
            {
                PageSteps.Click(page, "add_Click");
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
            string listed = "";
            // The grid's DataSource is read after the caught failure, because the binding came
            // before it. The cast expects the grid to have been bound to a DataView.
            foreach (DataRowView row in (DataView)grid.DataSource) listed += row["adminName"];
            PageSteps.Result = listed;
        }

        [Fact]
        public void LinkedRowsAreNotDeleted()
        {
            // the steps behind the closed pages: grade 1 and a department with users stay, as does a user
            // with articles (the page says the data is linked), and the special 读者专题 has articles
            Assert.Throws<SqlException>(() => new DeleteData().grade(1));
            // Only the exception type is checked, not its message.
            Assert.Throws<SqlException>(() => new DeleteData().Department(1000));
            Assert.Throws<SqlException>(() => new DeleteData().users(0));
            // Grade 1 is read back to show that the refused delete removed nothing.
            Assert.Equal(1, new GetData().GradeByPkId(1).Tables[0].Rows.Count);
            int articles = 0, pages = 0;
            // Only the article count filled through ref is used; above zero means the special has
            // articles.
            new GetData().NewsByPage("[specialId]=2001", 1, 1, ref articles, ref pages);   // special.aspx's IsHaveArticle
            Assert.True(articles > 0);
        }

        [Fact]
        public void OperationLogListsAnEarlierOperationAndIsCleared()
        {
            Site site = AdminSession.SignIn();
            site.Get("Admin/regUserInfo.aspx");
            // Saving the page with no fields changed is enough to log the 用户管理设置 operation.
            site.PostBack("Admin/regUserInfo.aspx", "save", "保存");                           // writes 用户管理设置

            int recordCount = 0, pageCount = 0;
            // The record and page counts are filled by ref, and the same variables are reused for
            // the second query.
            DataTable log = new GetData().OperationLogByPage("[type]=0", 1, 100, ref recordCount, ref pageCount).Tables[0];
            bool listed = false;
            foreach (DataRow row in log.Rows) listed |= row["operation"].ToString() == "用户管理设置";
            Assert.True(listed);
            new DeleteData().OperationLog(1);
            // After OperationLog(1), no rows of type 1 may remain in the first page of 100.
            Assert.Equal(0, new GetData().OperationLogByPage("[type]=1", 1, 100, ref recordCount, ref pageCount).Tables[0].Rows.Count);
        }
    }
}
