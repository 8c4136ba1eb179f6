/*
 * Drives the running site over HTTP as an editor and as anonymous visitors, then checks pages,
 * alert messages, rows read back through GetData, and downloaded .xls sheets opened with NPOI.
 * Most tests share one signed-in session held in a static field, so each postback uses whatever
 * page that session last loaded. Form fields travel as flat arrays of alternating names and
 * values, built with Contribution, Publishing and Join. Field, Link and RowOf find the generated
 * names and indexes of controls inside grid rows. Upload and PostBackBytes cover the two posts the
 * session's own methods are not used for here: a multipart form with a file, and a postback whose
 * response is kept as raw bytes.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DataAccess;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editors publish: contributions, sign-up forms, imported tables, module settings, applications,
    /// research tasks, file delivery, link menus, own search, statistics, moving and duplicating.
    /// The seed gives the channel 编辑测试二 (menu 6000) with one column of each module.
    /// </summary>
    public class EditorPublish3Tests
    {
        /// <summary>
        /// Stays null until the first read of Editor, which stores the signed-in session here for
        /// all later tests.
        /// </summary>
        static Site editor;

        /// <summary>One session signed in as the editor "admin" for the tests of this class (they run one
        /// after another).</summary>
        static Site Editor
        {
            // The ?? assignment signs in only on the first read, and later reads reuse the same
            // cookies. If SignIn throws, nothing is stored, so the next read tries again.
            get { return editor ?? (editor = EditorSession.SignIn()); }
        }

        // the articles of November the seed has audited by admin, counted by auditor and by unit
        [Fact]
        public void StatisticsCountTheSeededArticles()
        {
            // A fresh session with no sign-in, because the statistics pages are read as a visitor.
            Site site = new Site();
            // st and et bound the span. Here un is the auditor's name, while on eduStat and
            // UnitStat it is a comma list of unit ids.
            string html = site.Get("Customize/BrineRia/AsseStat.aspx?st=2026-11-01&et=2026-11-30&un=admin");
            Assert.Contains("一中举行科技节", html);
            Assert.Contains("第二中学", html);     // the unit of CopyFrom 6102, named by config/edu_unitinfo.xml
            Assert.Contains("共<span id=\"unit_count\">4</span>条", html);

            // With the two unit ids 6101 and 6102, the page reports 2 units and 3 articles among
            // them.
            html = site.Get("Customize/BrineRia/eduStat.aspx?st=2026-11-01&et=2026-11-30&utype=&un=6101,6102");
            Assert.Contains("<span id=\"unit_count\">2</span>", html);
            Assert.Contains("<span id=\"news_count\">3</span>", html);
        }

        // a search goes to the customer's page with the unit ids of the unit type; a span with no
        // article says so; the export is an .xls of the detail rows
        [Fact]
        public void StatisticsSearchEmptySpanAndExport()
        {
            Site site = new Site();
            site.Get("User/INewsUnitStat.aspx");
            // Fields go as name, value pairs. The unit type "中学" is expected to expand to the ids
            // 6101 and 6102, which the redirect checked next carries in its un parameter.
            site.PostBack("User/INewsUnitStat.aspx", "txtStartDate", "2026-11-01", "txtEndDate", "2026-11-30",
                "txttype", "中学", "txtsource", "0", "btn_Search", "查询");
            Assert.Equal("/Customize/BrineRia/eduStat.aspx", site.Reached.AbsolutePath);
            Assert.EndsWith("&un=6101,6102", site.Reached.Query);

            // un=0, over a span with no seeded article, gives the page's "no record found" text.
            Assert.Contains("未找到相应的记录！", site.Get("Customize/BrineRia/UnitStat.aspx?st=2025-01-01&et=2025-01-31&utype=&un=0"));

            string page = "Customize/BrineRia/UnitStat.aspx?st=2026-11-01&et=2026-11-30&utype=&un=6101";
            // Loads the page first so that PostBackBytes posts this page's hidden fields. The
            // value "x" only needs to be present for btn_out to count as clicked.
            site.Get(page);
            ISheet sheet;
            using (MemoryStream xls = new MemoryStream(PostBackBytes(site, page, "btn_out", "x")))
            {
                sheet = new HSSFWorkbook(xls).GetSheetAt(0);
            }
            // Row 0 is the header and rows 1 and 2 are the unit's two articles. GetRow returns
            // null for a row never written, so row 3 being null proves there are exactly two
            // detail rows.
            Assert.Equal("所属栏目", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("一中秋季家长会", sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("一中举行科技节", sheet.GetRow(2).GetCell(1).StringCellValue);
            Assert.Null(sheet.GetRow(3));
        }

        /// <summary>The name of the page's field whose name ends in "$" + id (a control in a grid row),
        /// the first of them or the one in the row showing text.</summary>
        static string Field(string html, string id, string text = null)
        {
            // With no text given, the search starts at the page's top. A text missing from the
            // page gives IndexOf -1, so Substring throws and the test fails there.
            int from = text == null ? 0 : html.IndexOf(text);
            // Example: for id "btnEdit", a field named "Grid$ctl03$btnEdit" yields that whole
            // name. With no match, Groups[1].Value is an empty string.
            return Regex.Match(html.Substring(from), "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;
        }

        /// <summary>The postback target of a grid's link button (its __doPostBack name), in the row showing text.</summary>
        static string Link(string html, string id, string text)
        {
            // The link's href holds javascript:__doPostBack('...') with its quotes HTML-encoded as
            // &#39;, so [^&]* stops at the encoded quote. The name found is posted as
            // __EVENTTARGET. A text missing from the page makes Substring throw.
            return Regex.Match(html.Substring(html.IndexOf(text)), "__doPostBack\\(&#39;([^&]*\\$" + Regex.Escape(id) + ")&#39;").Groups[1].Value;
        }

        static string Alert(string html)
        {
            // Returns the message of the first alert('...') or alert("..."), or an empty string
            // when the page has none. The message stops at its first quote character.
            return Regex.Match(html, "alert\\([\"']([^\"']*)[\"']\\)").Groups[1].Value;
        }

        // contribution fields of addContribute/auditContribute (names, then values)
        static string[] Contribution(string title, string about, string pageChars, params string[] more)
        {
            // Field values stay fixed, so a test varies only the title, the related-info text
            // ("about") and the automatic page length. The body is derived from the title, which
            // lets the published article be found by its text.
            List<string> f = new List<string> { "contributeClass", "6015", "intactTitle", title, "author", "孙同学", "copyFrom", "初二班",
                "authorMail", "sun@localhost", "copyFromLink", "", "about", about, "pageType", "0", "autoPageCharNum", pageChars,
                "readPoint", "0", "content1", "<p>" + title + "的正文。</p>" };
            // The trailing pairs, usually the clicked button and its caption, are appended after
            // the fields.
            f.AddRange(more);
            return f.ToArray();
        }

        /// <summary>
        /// The extra publishing fields the audit pages post along with a contribution. It is shared
        /// and read-only, so callers extend it only through Join.
        /// </summary>
        static readonly string[] Publishing = { "special1", "1", "grade", "1", "gate", "0", "department", "1000", "itemType", "136",
            "channel", "0", "marqueeType", "0", "speed", "2", "subheading", "", "Setrecommand", "0", "SetTop", "0", "txtDuplicateBigClass", "" };

        static string[] Join(string[] a, params string[] b)
        {
            // Copies a into a new list before appending, so neither input array changes. This
            // matters because the shared Publishing array is passed as a here.
            List<string> l = new List<string>(a);
            l.AddRange(b);
            return l.ToArray();
        }

        // admin contributes in 投稿箱 (6001); as auditor of 投稿审核 (6002) he passes a contribution,
        // which becomes an article of its target column that a visitor reads
        [Fact]
        public void ContributionIsSubmittedAuditedAndShown()
        {
            Site site = Editor;
            site.Get("User/manageContribute.aspx?type=6001&menuId=6001");
            // Clicking "新增" on the list is expected to redirect to the add page, whose path the
            // server returns in lower case.
            site.PostBack("User/manageContribute.aspx?type=6001&menuId=6001", "ok", "新增");
            Assert.Equal("/user/addContribute.aspx", site.Reached.AbsolutePath);
            // Keeps the reached path with its query, so the form posts back to the same address it
            // was served from.
            string add = site.Reached.PathAndQuery;
            site.PostBack(add, Contribution("春季植树活动", "植树", "2000", "ok1", "投稿"));
            Assert.Contains("等待审核通过后将发布到网上", site.Html);
            string list = site.Get("User/manageContribute.aspx?type=6001&menuId=6001");
            // (?s) lets .*? cross line breaks, matching the title followed by the first
            // "submitted" state after it in the list.
            Assert.Matches("(?s)春季植树活动.*?已投稿", list);

            site.Get("User/auditContribute.aspx?pkId=6001");
            site.PostBack("User/auditContribute.aspx?pkId=6001", Join(Join(Contribution("校园开放日见闻", "开放日", "2000"), Publishing),
                "StateRadioButtonList", "1", "RemarkTextBox", "", "ok", "保存"));
            Assert.Contains("恭喜您，投稿审核成功！", site.Html);
            // The audited row now carries the id of the article it became. A visitor's session
            // then opens that article and finds the body built by Contribution.
            int newsId = (int)new GetData().ContributeByPkId(6001).Tables[0].Rows[0]["newsId"];
            Assert.Contains("校园开放日见闻的正文。", new Site().Get("newsInfo.aspx?pkId=" + newsId));
        }

        // what the contribution pages refuse
        [Fact]
        public void ContributionRefusals()
        {
            Site site = Editor;
            string add = "User/addContribute.aspx?bigClassId=6001&menuId=6001&aa=1&bb=2";
            site.Get(add);
            // "两千" is not digits, so the automatic page length is refused with the "must be a
            // number" alert.
            Assert.Equal("必须输入数字类型!", Alert(site.PostBack(add, Contribution("错稿", "植树", "两千", "ok", "保存"))));
            site.Get(add);
            // A dot inside the related-info text triggers the refusal whose message begins
            // "相关信息不能包括".
            Assert.Contains("相关信息不能包括", site.PostBack(add, Contribution("错稿", "植.树", "2000", "ok", "保存")));

            site.Get("User/auditContribute.aspx?pkId=6002");
            site.PostBack("User/auditContribute.aspx?pkId=6002", Join(Join(Contribution("秋季运动会纪实", "运动会", "2000"), Publishing),
                "StateRadioButtonList", "3", "RemarkTextBox", "", "ok", "保存"));
            Assert.Equal("退稿或锁定退稿时，请添加原因批注！", Alert(site.Html));
            Assert.Equal(2, (int)new GetData().ContributeByPkId(6002).Tables[0].Rows[0]["state"]);

            string more = "User/auditMore.aspx?bigClassId=6002&menuId=6002";
            site.Get(more);
            // The batch audit posted with no contribution checked answers "no contribution
            // selected".
            Assert.Equal("您没有选择任何稿件！", Alert(site.PostBack(more, Join(Publishing, "StateRadioButtonList", "1", "save", "审核"))));
            // The remark page of contribution 6003 shows the remark stored with it.
            Assert.Contains("内容过短，请补充后再投。", site.Get("User/viewAuditRemark.aspx?pkId=6003"));
        }

        // a sub-site's contribution passed into this site's column; refusing one needs a remark
        [Fact]
        public void SiteContributionIsAuditedIntoTheColumn()
        {
            Site site = Editor;
            Assert.Contains("分校科技周", site.Get("User/manageSiteContribute.aspx?type=0&menuId=6003"));
            string audit = "User/auditSiteContribute.aspx?pkId=6002";
            // Built once without a state, so each of the two posts below appends its own
            // StateRadioButtonList value.
            string[] fields = Join(Join(Contribution("分校科技周", "科技周", "2000"), Publishing), "RemarkTextBox", "", "ok", "保存");
            site.Get(audit);
            // State 2 (not passed) needs a remark, so the empty one is refused. The page is
            // reloaded before the next post.
            Assert.Equal("审核未通过，请添加原因批注！", Alert(site.PostBack(audit, Join(fields, "StateRadioButtonList", "2"))));
            site.Get(audit);
            site.PostBack(audit, Join(fields, "StateRadioButtonList", "1"));
            Assert.Contains("恭喜您，投稿审核成功！", site.Html);
            DataRow row = new GetData().SiteContributeByPkId(6002).Tables[0].Rows[0];
            // After the pass, the row has state 1 and a news id whose article has the
            // contribution's title.
            Assert.Equal(1, (int)row["state"]);
            Assert.Equal("分校科技周", new GetData().NewsByPkId((int)row["newsId"], 1, -1).Tables[0].Rows[0]["intactTitle"]);
        }

        // the editor designs a form from the field library (the table itself is made after a
        // check through SQLOLEDB, which Mono lacks); a visitor signs up on the seeded form, and the editor
        // exports its records to an .xls that is downloaded once
        [Fact]
        public void SignUpFormIsDesignedAndItsRecordsExported()
        {
            Site site = Editor;
            string design = "User/manageSignUp.aspx?bigClassId=6004&menuId=6004";
            site.Get(design);
            string select = "User/SelectSignUpField.aspx?tableName=SignUp_6004&bigClassId=6004&menuId=6004";
            site.Get(select);
            // d_name and d_value are parallel comma lists, pairing each display name with its
            // field name.
            site.PostBack(select, "d_name", "姓名,性别", "d_value", "xingming,xingbie");
            string html = site.Get(design);
            // The new field is expected to show its name, its display name and the dropdown
            // display type in one row.
            Assert.Matches("(?s)xingbie.*?性别.*?下拉框", html);
            site.PostBack(design, "__EVENTTARGET", Link(html, "btnEdit", "xingbie"));
            // Keeps the field's edit page. The refused post below replaces site.Html, and the next
            // post must carry this page's hidden fields again.
            string edit = site.Html;
            string[] field = { "ddlType", "int", "txtSize", "4", "ddlAllowNull", "0", "ddlIsOnly", "0", "txtShowName", "学生性别",
                "ddlShowType", "下拉框", "txtShowValue", "男|女", "txtShowComments", "", "add", "保存" };
            // A dropdown display needs a text field type, so "int" is refused with that message.
            Assert.Equal("当显示类型为“下拉框”时，字段类型必须为“文本型”", Alert(site.PostBack(design, field)));
            site.Html = edit;
            // Switching the type to "varchar" makes the same post acceptable, and the new display
            // name then shows on the design page.
            field[1] = "varchar";
            site.PostBack(design, field);
            Assert.Contains("学生性别", site.Get(design));

            Site visitor = new Site();
            visitor.Get("index.aspx?pkId=4000");
            // The form's controls sit inside the page's module, so their full names are looked up
            // by the endings xm, sfzh, nl and btnSignUp.
            visitor.PostBack("index.aspx?pkId=4000", Field(visitor.Html, "xm"), "赵小红", Field(visitor.Html, "sfzh"), "110101201102020022",
                Field(visitor.Html, "nl"), "11", Field(visitor.Html, "btnSignUp"), "提交");
            string records = "User/manageSignUpTable.aspx?bigClassId=4050&menuId=4050";
            Assert.Contains("赵小红", site.Get(records));
            // The export answers with a link to DownSinUp. That page, fetched next, links to
            // Down.aspx with the & written as &amp; in HTML.
            Assert.Contains("DownSinUp.aspx?path=Backup&fileName=自定义表数据.xls&type=1", site.PostBack(records, "btnExport", "导出Excel"));
            Assert.Contains("Down.aspx?path=Backup&amp;fileName=自定义表数据.xls", site.Get("User/DownSinUp.aspx?path=Backup&fileName=自定义表数据.xls&type=1"));
            ISheet sheet;
            using (MemoryStream xls = new MemoryStream(site.GetBytes("User/Down.aspx?path=Backup&fileName=自定义表数据.xls")))
            {
                sheet = new HSSFWorkbook(xls).GetSheetAt(0);
            }
            Assert.Equal("姓名", sheet.GetRow(0).GetCell(1).StringCellValue);
            bool found = false;
            // LastRowNum is the zero-based index of the last row, so rows 1 through LastRowNum are
            // all the data rows. |= keeps found true once a match is seen.
            for (int i = 1; i <= sheet.LastRowNum; i++) found |= sheet.GetRow(i).GetCell(1).StringCellValue == "赵小红";
            Assert.True(found);
            // A second download of the same file is refused, so the export is fetched only once.
            Assert.Equal("文件不存在，请重新导出！", Alert(site.Get("User/Down.aspx?path=Backup&fileName=自定义表数据.xls")));
            // A file placed outside the Backup folder, used to check that Down.aspx refuses any
            // other path and leaves the file where it is.
            string other = Path.Combine(AdminSiteTests.SiteFolder(), "images", "t8001.txt");
            File.WriteAllText(other, "8001");
            try
            {
                Assert.Equal("文件不存在，请重新导出！", Alert(site.Get("User/Down.aspx?path=images&fileName=t8001.txt")));
                Assert.True(File.Exists(other));
            }
            finally
            {
                // Runs even when an assertion fails, so the test file never stays in the site's
                // images folder.
                File.Delete(other);
            }
        }

        // the query settings of the imported table are saved; a file that is not .xls is refused
        // (an .xls is read through OLE DB Jet, which Mono lacks: the steps after it are tested below)
        [Fact]
        public void ImportedTableQueryIsConfigured()
        {
            Site site = Editor;
            string page = "User/manageinfoSearch.aspx?type=6005&menuId=6005";
            Assert.Contains("李四", site.Get(page));
            // Posting a panel name as __EVENTTARGET switches the page to that panel before its
            // fields are saved.
            site.PostBack(page, "__EVENTTARGET", "Condition");
            site.PostBack(page, "ConditionValueList", "学号,=,AND;", "WhereConditionValueList", "学号,=,AND;", "ConditionSave", "保存条件");
            // Each result column is a name followed by ;-separated display settings, with columns
            // joined by commas. The string is expected back unchanged in the Result column.
            site.PostBack(page, "ResultValueList", "姓名;;wrap;#000;#fff;12;0,成绩;;wrap;#000;#fff;12;0", "__EVENTTARGET", "Result");
            site.PostBack(page, "__EVENTTARGET", "Memo");
            site.PostBack(page, "DDLIsUserDefineHelp", "1", "TxtUserDefineHelp", "请输入学号", "MemoSave", "保存");
            DataRow row = new GetData().GetInfoSearch(6005).Tables[0].Rows[0];
            Assert.Equal("学号,=,AND;", row["condition"]);
            Assert.Equal("姓名;;wrap;#000;#fff;12;0,成绩;;wrap;#000;#fff;12;0", row["Result"]);
            // The memo is stored as the help flag, then "{$$}", then the help text: flag 1 and the
            // text post as "1{$$}请输入学号".
            Assert.Equal("1{$$}请输入学号", row["Memo"]);

            site.PostBack(page, "__EVENTTARGET", "Import");
            // A .txt upload is refused by its extension before any read is tried.
            Assert.Equal("导入的数据必须是Excel表格!", Alert(Upload(site, page, "ExcelFile", "scores.txt", Encoding.UTF8.GetBytes("a,b"), "ImportSaveButton", "导入")));
        }

        // after the Excel read, the import makes its table with the page's statement, copies the rows in
        // (SqlBulkCopy) and keeps the table among the dynamic tables
        [Fact]
        public void ImportedRowsAreCopiedIntoTheNewTable()
        {
            // A fixed table name, dropped in the finally block, so a repeated run can create it
            // again.
            string table = "Import990001";
            DataSet ds = new DataSet();
            // Two text columns named like the CREATE statement's columns, with two rows to copy.
            DataTable sheet = ds.Tables.Add("table0");
            sheet.Columns.Add("姓名");
            sheet.Columns.Add("成绩");
            sheet.Rows.Add("张三", "90");
            sheet.Rows.Add("李四", "85");
            string create = "CREATE TABLE [dbo].[" + table + "]([pkId] [int] IDENTITY(1,1) NOT NULL,[姓名] [nvarchar] (255) NULL,[成绩] [nvarchar] (255) NULL) ON [PRIMARY]";
            try
            {
                new ModifyDataBase().RunProcForText(create, null);
                // ImportTable copies the DataSet's rows into the table just created and reports
                // success as true.
                Assert.True(webBase.operateSql.ImportTable(ds, table));
                int pages = 0, count = 0;
                // Page 1 with 10 rows per page. pages and count come back through ref, and count
                // must be the 2 rows copied.
                DataTable rows = new GetData().GetInfoList(table, 10, 1, ref pages, ref count).Tables[0];
                Assert.Equal(2, count);
                Assert.Equal("李四", rows.Rows[1]["姓名"]);
                DataAccess.Model.DynamicTable dynamic = new DataAccess.Model.DynamicTable();
                dynamic.TableName = table;
                dynamic.CreateTable = create;
                // Registering the table among the dynamic tables is expected to return a non-zero
                // result.
                Assert.NotEqual(0, dynamic.DynamicTableInsert(dynamic));
            }
            finally
            {
                // Runs even when an assertion fails, so the table never stays behind.
                new ModifyDataBase().RunProcForText("DROP TABLE [" + table + "]", null);
            }
        }

        // the columns a search module offers are chosen in the picker the settings page opens
        [Fact]
        public void SearchModuleColumnsAreChosen()
        {
            Site site = Editor;
            Assert.Contains("managesearchSelectBigClass.aspx?bigClassId=6006&menuId=6006&canEdit=1", site.Get("User/managesearch.aspx?type=6006&menuId=6006"));
            string picker = "User/managesearchSelectBigClass.aspx?bigClassId=6006&menuId=6006&canEdit=1";
            Assert.Contains(">外地新闻<", site.Get(picker));
            // hiddenName and hiddenValue are parallel |-separated lists. Only the ids are expected
            // in OptionsValue.
            site.PostBack(picker, "hiddenName", "本地新闻|外地新闻", "hiddenValue", "5001|5002", "Submit", "保存");
            DataRow row = new GetData().searchOptions(6006).Tables[0].Rows[0];
            Assert.Equal("5001|5002", row["OptionsValue"]);
            // The same page without menuId redirects to the editor's start page.
            site.Get("User/managesearch.aspx?type=6006");       // without its menu: back to the editor's start page
            Assert.Equal("/user/manageInfos.aspx", site.Reached.AbsolutePath);
        }

        // an application is corrected, another deleted, and the list exported
        [Fact]
        public void ApplicationsAreEditedDeletedAndExported()
        {
            Site site = Editor;
            string page = "User/manageUserApply.aspx?type=6010&menuId=6010";
            string html = site.Get(page);
            Assert.Contains("育才小学", html);
            // GridView commands take the form "Edit$rowIndex", and RowOf supplies the index of the
            // row showing that unit.
            site.PostBack(page, "__EVENTTARGET", "UserApplyGrid", "__EVENTARGUMENT", "Edit$" + RowOf(html, "实验中学"));
            // The details view's fields share this name prefix.
            string d = "UserApplyDetails$";
            Assert.Equal("数据修改成功!", Alert(site.PostBack(page, d + "UnitNameEdit", "实验中学（初中部）", d + "IBEEdit", "6101", d + "UserNameEdit", "syzx",
                d + "ProvinceEdit", "某省", d + "CityEdit", "某市", d + "CountyEdit", "某县", d + "UnitTypeEdit", "1", d + "PhoneEdit", "0100000009",
                d + "EmailEdit", "syzx@localhost", d + "MemoEdit", "", "__EVENTTARGET", "Save")));
            Assert.Equal("实验中学（初中部）", new GetData().UserApplyDetails(6001).Tables[0].Rows[0]["UnitName"]);
            // The page is reloaded so the delete posts fresh hidden fields and takes its row index
            // from the current grid.
            html = site.Get(page);
            Assert.Equal("删除成功!", Alert(site.PostBack(page, "__EVENTTARGET", "UserApplyGrid", "__EVENTARGUMENT", "Delete$" + RowOf(html, "育才小学"))));
            Assert.Equal(0, new GetData().UserApplyDetails(6002).Tables[0].Rows.Count);

            site.Get(page);
            ISheet sheet;
            using (MemoryStream xls = new MemoryStream(PostBackBytes(site, page, "__EVENTTARGET", "Export")))
            {
                sheet = new HSSFWorkbook(xls).GetSheetAt(0);
            }
            // Column 1 of the header row holds the UnitName field name.
            Assert.Equal("UnitName", sheet.GetRow(0).GetCell(1).StringCellValue);
            Site visitor = new Site();
            visitor.Get("images/Uploadfiles/UserApply.xls");
            // The export must not leave its file in the public uploads folder, so a visitor gets a
            // 404 there.
            Assert.Equal(404, visitor.Status);
        }

        /// <summary>The index of the grid row showing text.</summary>
        static int RowOf(string html, string text)
        {
            // Counts the Edit$n links before the text. Example: a row preceded by Edit$0 and
            // Edit$1 gets 2, its zero-based index. This holds while each row has exactly one such
            // link ahead of its text.
            return Regex.Matches(html.Substring(0, html.IndexOf(text)), "Edit\\$\\d+").Count;
        }

        // a project is added (a title is required), listed, and its first step keeps at most three
        // expected results
        [Fact]
        public void TaskIsCreatedAndListed()
        {
            Site site = Editor;
            string add = "User/ManageTasks.aspx?type=6011&menuId=6011&ac=add";
            site.Get(add);
            // An empty title makes the page answer "information incomplete".
            Assert.Equal("信息填写不完整,请更正后再提交!", Alert(site.PostBack(add, "TxtNo", "KT2026-90", "TxtTitle", "", "TxtDepartment", "实验中学",
                "TxtJoinTime", "2026-12-01", "AddSave", "添加")));
            site.Get(add);
            site.PostBack(add, "TxtNo", "KT2026-91", "TxtTitle", "阅读能力培养研究", "TxtDepartment", "实验中学", "TxtJoinTime", "2026-12-01", "AddSave", "添加");
            Assert.Equal("课题添加成功,请完成各项信息!", Alert(site.Html));
            // The success alert is followed by a location.href redirect to the first step, and its
            // URL is taken from that script.
            string step1 = Regex.Match(site.Html, "location.href='([^']*)'").Groups[1].Value;
            Assert.Matches("KT2026-91 *</td><td>阅读能力培养研究", site.Get("User/ManageTasks.aspx?type=6011&menuId=6011"));

            site.Get("User/" + step1);
            List<string> first = new List<string> { "TxtResponsiblePersons", "周老师", "TxtRPSex", "2", "TxtRPNational", "1", "TxtRPBirthday", "1980-05-01",
                "TxtRPPositions", "1", "TxtRPTitle", "1", "TxtRPEmail", "zhou@localhost", "TxtRPEducation", "1", "TxtRPPostCode", "100000",
                "TxtRPPhone", "", "TxtRPExpertise", "", "TxtRPAddress", "某路1号", "TxtRPWorkDepartment", "实验中学", "FirstSave", "保存" };
            // Adds four checkboxes, TxtFinalResultsExpected$0 to $3, with values 1, 2, 4 and 8 (1
            // << i). Four ticks exceed the limit of three.
            for (int i = 0; i < 4; i++) first.AddRange(new[] { "TxtFinalResultsExpected$" + i, (1 << i).ToString() });
            Assert.Contains("对不起,预期最终成果限选三项!", site.PostBack("User/" + step1, first.ToArray()));
        }

        // the view step shows the task through Module/TaskDetail, its expected result (8) ticked
        [Fact]
        public void TaskIsViewed()
        {
            // ac=edd with step=0 is the view step of seeded task 4002.
            string html = Editor.Get("User/ManageTasks.aspx?bigClassID=4010&menuID=4010&ac=edd&step=0&tid=4002");
            Assert.Contains("课题名称</td><td>作业量调查</td>", html);
            Assert.Contains("申报单位</td><td>实验中学</td>", html);
            Assert.Contains("checked=\"checked\" value=\"8\"", html);
        }

        // a file goes to the user list of images/CymeVo/users.xml; only .doc and .xls are sent; only
        // the sender may delete it (which removes its files)
        [Fact]
        public void FileIsDeliveredToTheUserList()
        {
            Site site = Editor;
            string add = "User/manageCymeVo.aspx?ac=add&type=6012&menuid=6012";
            Assert.Contains("第二小学", site.Get(add));
            // Keeps the add page. The refused upload replaces site.Html, and the second upload
            // must post this page's hidden fields.
            string addPage = site.Html;
            // A .txt file is refused, since only .doc and .xls are accepted.
            Assert.Contains("您提交的信息有误", Upload(site, add, "AddFile", "通知.txt", Encoding.UTF8.GetBytes("通知"), "AddTitle", "期末统计", "AddSave", "下发"));
            site.Html = addPage;
            Upload(site, add, "AddFile", "期末统计表.doc", Encoding.UTF8.GetBytes("统计表"), "AddTitle", "期末统计", "AddMemo", "请各校填写", "AddSave", "下发");
            Assert.Contains("期末统计表.doc", site.Html);
            DataAccess.Model.CymeVo sent = null;
            int records, pages;
            // Reads up to 100 records of this column. If several have the title, the last one read
            // is kept.
            foreach (DataAccess.Model.CymeVo c in DataAccess.Model.CymeVo.Gets(1, 100, "BigClassID = 6012", "", "", out records, out pages))
                if (c.Title == "期末统计") sent = c;
            // The recipients are expected in the order school1, school2.
            Assert.Equal(new[] { "school1", "school2" }, sent.Users.ConvertAll(u => u.UserName).ToArray());
            Assert.Contains("第一中学", site.Get("User/manageCymeVo.aspx?ac=stat&id=" + sent.ID + "&bigClassID=6012&menuID=6012"));
            // Record 2001 was not sent by this editor, so its delete is refused.
            Assert.Contains("你没有权限删除!", site.Get("User/manageCymeVo.aspx?ac=delete&id=2001&bigClassID=6012&menuID=6012"));
            Assert.Contains("删除成功!", site.Get("User/manageCymeVo.aspx?ac=delete&id=" + sent.ID + "&bigClassID=6012&menuID=6012"));
        }

        // a link menu renamed; own search by title; the move dialog lists the
        // columns of the same module the editor may add to; the duplicate picker's service lists the columns
        [Fact]
        public void LinkMenuOwnSearchMoveAndDuplicateTargets()
        {
            Site site = Editor;
            string link = "User/editLinkMenu.aspx?pkId=6013&menuId=6013";
            site.Get(link);
            site.PostBack(link, "title", "友情链接（本机）", "link", "http://127.0.0.1/", "Button1", "保存");
            // The stored address must now be the new link.
            Assert.Equal("http://127.0.0.1/", new GetData().MenuByPkId(6013, 1000000).Tables[0].Rows[0]["address"]);

            // A fuzzy title search must find the article with the searched text and leave out the
            // other seeded article.
            string found = site.Get("User/infoSearch.aspx?searchType=n.intactTitle&fuzzySearch=true&searchStr=%E4%B8%80%E4%B8%AD");
            Assert.Contains("一中举行科技节", found);
            Assert.DoesNotContain("二中篮球联赛", found);

            string move = site.Get("User/MoveSave.aspx?templateID=1&menuID=5001");
            // The move dialog lists column 5002 as a target but never the source column 5001. An
            // anonymous session gets no options at all.
            Assert.Contains("value=\"5002\" MenuID=\"5002\"", move);
            Assert.DoesNotContain("MenuID=\"5001\"", move);
            Assert.DoesNotContain("<option", new Site().Get("User/MoveSave.aspx?templateID=1&menuID=5001"));

            // ASP.NET script services wrap the result in a "d" member. Templates "1,23,36,5"
            // include 5002, while template "99" gives an empty list.
            Assert.Contains("{\"PkId\":5002,\"Name\":\"外地新闻\"}", site.Send("Service/LoginService.asmx/GetBigClassBySX", "application/json; charset=utf-8",
                "{\"templateId\":0,\"searchName\":\"\",\"templates\":\"1,23,36,5\",\"userId\":\"1000\",\"bigclassId\":\"5001\"}", null));
            Assert.Equal("{\"d\":[]}", site.Send("Service/LoginService.asmx/GetBigClassBySX", "application/json; charset=utf-8",
                "{\"templateId\":0,\"searchName\":\"\",\"templates\":\"99\",\"userId\":\"1000\",\"bigclassId\":\"5001\"}", null));
        }

        /// <summary>Posts the last page's form as multipart/form-data with one file.</summary>
        static string Upload(Site site, string path, string fileField, string fileName, byte[] file, params string[] fields)
        {
            // Starts from the last page's hidden fields. Each name, value pair then overrides or
            // adds a field, and an odd trailing name is ignored by the i + 1 test.
            Dictionary<string, string> form = Site.HiddenFields(site.Html);
            for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            // A GUID makes a boundary that will not occur inside the field values or the file.
            string boundary = "----edit2" + System.Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            byte[] text;
            foreach (KeyValuePair<string, string> f in form)
            {
                // One part per form field, each opened by "--" plus the boundary.
                text = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
                body.Write(text, 0, text.Length);
            }
            // The file part comes last, followed by the closing boundary with its trailing "--".
            text = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName
                + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(text, 0, text.Length);
            body.Write(file, 0, file.Length);
            text = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            body.Write(text, 0, text.Length);
            // Send takes a string, so the body is decoded back from UTF-8. The files posted here
            // are UTF-8 text, which makes the round trip exact.
            return site.Send(path, "multipart/form-data; boundary=" + boundary, Encoding.UTF8.GetString(body.ToArray()), null);
        }

        /// <summary>
        /// Posts a form the same way as Upload but URL-encoded, and returns the raw response bytes
        /// so a binary .xls arrives intact. site.Html is left unchanged.
        /// </summary>
        static byte[] PostBackBytes(Site site, string path, params string[] fields)
        {
            System.Collections.Generic.Dictionary<string, string> form = Site.HiddenFields(site.Html);
            for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            System.Text.StringBuilder body = new System.Text.StringBuilder();
            foreach (var f in form) body.Append(System.Net.WebUtility.UrlEncode(f.Key)).Append('=').Append(System.Net.WebUtility.UrlEncode(f.Value)).Append('&');
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Site.Url(path));
            // Sharing the session's cookies runs the request as the signed-in editor.
            request.CookieContainer = site.Cookies;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = System.Text.Encoding.UTF8.GetBytes(body.ToString());
            using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            // GetResponse throws a WebException on an error status, failing the test there.
            using (System.Net.WebResponse response = request.GetResponse())
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
