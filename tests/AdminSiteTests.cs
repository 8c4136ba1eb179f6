using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Administrators build the site visitors read: columns, the menu and channel tree, page
    /// layouts, banners, library templates, menu styles, art frames and the column CSS.
    /// </summary>
    public class AdminSiteTests
    {
        // a region of a layout as the HTML editor inserts it: the public pages split the layout at the
        // DRATAVEL2005 buttons, the layout manager reads the regions from the QXNSY2005 names
        internal static string Region(string item, string label)
        {
            // The item string goes unquoted into name=, so it must hold no space or '>'. The tests
            // pass a region type, then '?', then key=value pairs joined by '@'.
            return "<BUTTON id=DRATAVEL2005><INPUT type=hidden id=QXNSY2005 name=" + item + ">" + label + "</BUTTON>";
        }

        // the administrator's session; the picture code is read again when it was misread
        internal static Site SignIn()
        {
            // Attempts are i = 0, 1 and 2, so sign-in is tried at most three times. Any other
            // failure is rethrown at once.
            for (int i = 0; ; i++)
            {
                try
                {
                    return AdminSession.SignIn();
                }
                catch (InvalidOperationException e)
                {
                    // Only a misread picture code is retried. On the third failure the exception
                    // goes to the test.
                    if (i == 2 || !e.Message.Contains("验证码错误")) throw;
                }
            }
        }

        internal static string Alert(string html)
        {
            // The captured text may not contain 序列号, so an alert holding it fails to match and a
            // later alert on the page is returned instead. Quotes end the text, so a message with
            // a quote in it is cut off.
            Match m = Regex.Match(html, "alert\\([\"']((?:(?!序列号)[^\"'])*)[\"']\\)");
            // With no alert the result is "", so an expected message shows up in Assert.Equal as
            // an empty actual value.
            return m.Success ? m.Groups[1].Value : "";
        }

        // the postback target of a grid's link button in the row that holds text
        internal static string Target(string html, string text, string button)
        {
            // Singleline lets a row span lines. The lazy match ends each row at its first </tr>.
            foreach (Match row in Regex.Matches(html, "<tr>.*?</tr>", RegexOptions.Singleline))
            {
                if (!row.Value.Contains(text)) continue;
                // Inside an attribute the __doPostBack quotes appear as &#39;. The control id must
                // end in "$" + button, and button goes into the pattern unescaped. The first row
                // that holds text and has that button wins.
                Match m = Regex.Match(row.Value, "__doPostBack\\(&#39;([^&]*\\$" + button + ")&#39;");
                if (m.Success) return m.Groups[1].Value;
            }
            throw new InvalidOperationException("no " + button + " for " + text);
        }

        /// <summary>
        /// Saves an art-design layout of type 2 and returns its id from the list the save shows
        /// next.
        /// </summary>
        static int SaveLayout(Site site, string name, string content)
        {
            site.Get("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2");
            site.PostBack("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2", "name", name, "isArtDesign", "1", "content1", content, "add", "保存并返回");
            // The name goes into the pattern unescaped. If the list lacks the name, the group is
            // "" and Convert.ToInt32 throws FormatException.
            return Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td>" + name + "</td>").Groups[1].Value);
        }

        [Fact]
        public void ColumnManagerAndColumnPickersStopAtTheLicencesModuleFilter()
        {
            Site site = SignIn();
            // itemControle reads the refused licence's empty function string: the pages offer nothing
            foreach (string page in new string[] { "Admin/BigClass.aspx", "Admin/selectItem.aspx?parentId=1", "Admin/SelectBigClassItem.aspx?menuId=1" })
            {
                site.Get(page);
                Assert.Equal(500, site.Status);
                // This is the message .NET gives when Substring gets an index or length outside
                // the string.
                Assert.Contains("Index and length must refer to a location within the string", site.Html);
            }
        }

        [Fact]
        public void NewChannelOfTheMenuTreeShowsTheColumnPlacedOnIt()
        {
            Site site = SignIn();
            // The column regions' itemIds, left and main, are the values the position list offers
            // later. Their regionName is the text shown for each.
            int layout = SaveLayout(site, "两栏频道8001", Region("002?width=760@height=30@dire=0@pkId=1@direction=below", "菜单")
                + Region("300?isArtDesign=1@width=200@itemId=left@regionName=左栏", "左栏")
                + Region("300?isArtDesign=1@width=560@itemId=main@regionName=主栏", "主栏"));

            site.Get("Admin/privilioLay3.aspx");
            site.PostBack("Admin/privilioLay3.aspx", "name", "新频道8001", "remark", "", "mode", "1", "grade", "1", "gate", "0",
                "layoutTemplate", layout.ToString(), "add", "添加");
            Match link = Regex.Match(site.Html, "index\\.aspx\\?pkId=(\\d+)\" target=\"_blank\">新频道8001<");
            Assert.True(link.Success);
            int channel = Convert.ToInt32(link.Groups[1].Value);
            // The channel and the layout are removed even when an assertion fails.
            try
            {
                // the column picker (selectItem.aspx) stops at the licence: the column is placed as it places one
                DataRow row = new GetData().MenuByPkId(channel, 10000).Tables["table"].Rows[0];
                row["pkId"] = 0; row["parentId"] = channel; row["name"] = "本频道新闻"; row["modeId"] = 4;
                row["bigClassId"] = 2001; row["itemId"] = "noSelected"; row["recorderNum"] = 7; row["layoutTemplateId"] = 0;
                new ModifyData().Menu(row);

                // the channel's management puts it in the left region
                site.PostBack("Admin/privilioLay3.aspx", "__EVENTTARGET", Target(site.Html, "新频道8001</a", "manage"), "__EVENTARGUMENT", "");
                // The new channel holds only this column, so the first position list on the
                // management page is its own.
                string position = Regex.Match(site.Html, "name=\"(menu\\$ctl\\d+\\$position)\"").Groups[1].Value;
                site.PostBack("Admin/privilioLay3.aspx", position, "left", "saveGrid", "保存");
                Assert.Contains("<option selected=\"selected\" value=\"left\">左栏</option>", site.Html);

                // new Site() is a visitor who has not signed in.
                Assert.Contains("index.aspx?pkId=" + channel + "\"", new Site().Get("index.aspx"));
                string page = new Site().Get("index.aspx?pkId=" + channel);
                Assert.Contains("本频道新闻", page);     // the frame's title
                Assert.Contains("读者新闻一", page);      // the seeded rows of column 2001
            }
            finally
            {
                // The page is fetched again so the delete target is read from the list, whatever
                // step failed before.
                site.Get("Admin/privilioLay3.aspx");
                site.PostBack("Admin/privilioLay3.aspx", "__EVENTTARGET", Target(site.Html, "新频道8001</a", "del"), "__EVENTARGUMENT", "");
                new DeleteData().LayoutTemplate(layout);
            }
            // Deleting the channel also removes the column placed under it.
            Assert.Equal(0, new GetData().MenuByParentId(channel, 10000).Tables["table"].Rows.Count);
        }

        [Fact]
        public void LayoutTemplateNeedsOneMenuAtMostAndAColumnRegionAndAFreeName()
        {
            Site site = SignIn();
            string column = Region("300?isArtDesign=0@width=760@itemId=a@regionName=a", "a");
            string menu = Region("002?width=760@height=30@dire=0@pkId=1@direction=below", "菜单");
            site.Get("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2");
            // The three refused saves add nothing, so one Get is enough for all of them. 互动频道布局 is
            // a seeded name.
            Assert.Equal("至少插入一个栏目区！", Alert(site.PostBack("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2",
                "name", "无栏目8001", "isArtDesign", "0", "content1", menu, "add", "保存并返回")));
            Assert.Equal("一个模板中只能有一个菜单栏目!", Alert(site.PostBack("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2",
                "name", "两菜单8001", "isArtDesign", "0", "content1", menu + menu + column, "add", "保存并返回")));
            Assert.Equal("模板名称已经存在，请输入其他名称!", Alert(site.PostBack("Admin/pageLayoutTemplate.aspx?layoutTemplateType=2",
                "name", "互动频道布局", "isArtDesign", "0", "content1", column, "add", "保存并返回")));

            // a layout a channel uses is kept; the search finds by name
            site.Get("Admin/managerPageLayoutTemplate.aspx?layoutTemplateType=2");
            // 互动 matches the seeded channel layout but not 首页布局.
            site.PostBack("Admin/managerPageLayoutTemplate.aspx?layoutTemplateType=2", "txtKey", "互动", "btnSearch", "搜索");
            Assert.DoesNotContain("首页布局", site.Html);
            site.PostBack("Admin/managerPageLayoutTemplate.aspx?layoutTemplateType=2", "__EVENTTARGET", Target(site.Html, "互动频道布局", "dell"), "__EVENTARGUMENT", "");
            Assert.Equal("对不起，该模板已经被系统调用，不能删除！", Alert(site.Html));
        }

        [Fact]
        public void BannerLibraryAndMenuStyleUsedByALayoutAreKept()
        {
            Site site = SignIn();
            site.Get("Admin/managerBanner.aspx");
            site.PostBack("Admin/managerBanner.aspx", "bannerName", "横幅8001", "bannerExplain", "", "bannerUrl", "", "bannerGrouping", "3",
                "bannerMaterial", "b8001.jpg", "bannerBackGround", "", "add", "添 加");
            // Only the name repeats here; the other fields differ, and the save is still refused.
            Assert.Equal("名称为“横幅8001”的模板已经存在，请重新命名！", Alert(site.PostBack("Admin/managerBanner.aspx",
                "bannerName", "横幅8001", "bannerGrouping", "0", "bannerMaterial", "x.jpg", "add", "添 加")));
            int banner = Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td>横幅8001</td>").Groups[1].Value);

            site.Get("Admin/addlibrariesTemplate.aspx");
            site.PostBack("Admin/addlibrariesTemplate.aspx", "name", "库8001", "content1", "<p>联系电话8001</p>", "add", "添  加");
            int library = Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td>库8001</td>").Groups[1].Value);

            site.Get("Admin/menuSet.aspx");
            string[] style = { "name", "菜单8001", "menuBackGroundPic", "a.gif", "menuBgPic", "b.gif", "menuFontSize", "14px", "menuEffect", "fade",
                "menuShow", "1", "itemIconHeight", "0", "itemIconWidth", "0", "PaddingLeft", "5", "itemIconRightWidth", "0", "DividerHeight", "1",
                "RowNumTextBox", "0", "fontColor", "#000088", "ok", "添加" };
            site.PostBack("Admin/menuSet.aspx", style);
            // This page's message is read straight from its first alert('...').
            Assert.Equal("名称已存在，请重新输入！", Regex.Match(site.PostBack("Admin/menuSet.aspx", style), "alert\\('([^']*)'").Groups[1].Value);
            int menuStyle = Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td>菜单8001</td>").Groups[1].Value);
            // The preview parameter holds '=' and '@', so it is escaped as one query value. It is
            // opened without signing in.
            string preview = new Site().Get("Admin/previewMenu.aspx?type=0&param=" + Uri.EscapeDataString("width=700@height=25@direction=0@menuId=" + menuStyle + "@subMenu=below"));
            Assert.Contains("font-size:14px!important;;color:#000088", preview);

            // The layout refers to the banner, the menu style and the library by id. Each of them
            // is then refused deletion while the layout exists.
            int layout = SaveLayout(site, "用横幅的布局8001", Region("300?isArtDesign=0@width=760@itemId=a@regionName=a", "a")
                + Region("001?width=760@height=80@random=0@bannerId=" + banner + "@groupingId=0", "横幅")
                + Region("002?width=760@height=30@dire=0@menuId=" + menuStyle + "@direction=below", "菜单")
                + Region("003?librariesTemplateId=" + library + "@", "库"));
            try
            {
                site.Get("Admin/managerBanner.aspx");
                site.PostBack("Admin/managerBanner.aspx", "__EVENTTARGET", Target(site.Html, "横幅8001", "dell"), "__EVENTARGUMENT", "");
                Assert.Equal("此项数据已被网页模板调用不能删除！", Alert(site.Html));
                site.Get("Admin/managerLibrariesTemplate.aspx");
                site.PostBack("Admin/managerLibrariesTemplate.aspx", "__EVENTTARGET", Target(site.Html, "库8001", "dell"), "__EVENTARGUMENT", "");
                Assert.Equal("此项数据已被网页模板调用不能删除！", Alert(site.Html));
                site.Get("Admin/menuSet.aspx");
                site.PostBack("Admin/menuSet.aspx", "__EVENTTARGET", Target(site.Html, "菜单8001", "del"), "__EVENTARGUMENT", "");
                Assert.Equal("此项数据已被网页模板调用不能删除！", Alert(site.Html));
            }
            finally
            {
                new DeleteData().LayoutTemplate(layout);
            }
            // With the layout gone, the same delete of the banner goes through.
            site.Get("Admin/managerBanner.aspx");
            site.PostBack("Admin/managerBanner.aspx", "__EVENTTARGET", Target(site.Html, "横幅8001", "dell"), "__EVENTARGUMENT", "");
            Assert.DoesNotContain("横幅8001", site.Html);
            new DeleteData().LibrariesTemplate(library);
            new DeleteData().MenuSet(menuStyle);
        }

        [Fact]
        public void ArtFrameIsSavedForTheColumnOrForEveryColumnOfThePage()
        {
            // Menu 1's row is copied. The page keeps its parentId, and it is looked up under
            // parent 0, so menu 1 must be at the top level.
            DataRow row = new GetData().MenuByPkId(1, 10000).Tables["table"].Rows[0];
            row["pkId"] = 0; row["name"] = "美工页8001"; row["modeId"] = 2;
            new ModifyData().Menu(row);
            DataRow page = new GetData().MenuByParentId(0, 10000).Tables["table"].Select("name='美工页8001'")[0];
            int parent = Convert.ToInt32(page["pkId"]);
            foreach (string name in new string[] { "栏一8001", "栏二8001" })
            {
                // pkId is still 0, so each save adds another column under the page.
                row["parentId"] = parent; row["name"] = name; row["modeId"] = 4; row["bigClassId"] = 2001;
                new ModifyData().Menu(row);
            }
            DataRowCollection columns = new GetData().MenuByParentId(parent, 10000).Tables["table"].Rows;
            // The assertions on second expect 栏二8001, so the columns come back in the order they
            // were added.
            int first = Convert.ToInt32(columns[0]["pkId"]), second = Convert.ToInt32(columns[1]["pkId"]);
            // Stays null until the upload succeeds, so the finally block deletes a file only if
            // one was saved.
            string mine = null;
            try
            {
                Site site = SignIn();
                site.Get("Admin/visualArtDesign.aspx?menuId=" + first + "&width=200&name=x&parentId=" + parent + "&itemNum=");
                Assert.Contains("当前栏", site.Html);
                Assert.Contains("/images/subject/centerTopFrontImage/a.gif", site.Html);   // a panel's picture, from its folder
                Assert.Empty(Site.UndefinedFunctions(site.Html));                         // every function the panels call
                Assert.Contains("window.open('itemSave.aspx?menuId=' + val('menuId') + '&saveMode=' + val('saveMode') + '&parentId='", site.Html);
                // a picture of one's own for the item panel, uploaded as its 自定义 (openwin) uploads it
                string upload = "Admin/Upload.aspx?type=image&directory=subject/itemImage&position=&uploadType=&fileId=0";
                site.Get(upload);
                // The upload page reports the stored file name through parent.UploadSaved('...').
                mine = Regex.Match(AdminMaintenanceTests.Upload(site, upload, "uploadfile", "mine.gif",
                    Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==")), "parent.UploadSaved\\('([^']*)'\\)").Groups[1].Value;
                // These are comma-separated picture slots: top.gif is at index 0, the uploaded
                // picture at index 6, new.gif at 14 and hot.gif at 15.
                string data = "top.gif,,,,,," + mine + ",,,,,,,,new.gif,hot.gif,,,";
                // %23 is '#' escaped; unescaped, it would end the query string and cut off data1
                // and the title.
                string data1 = "16,16,,middle,50,50,,middle,50,50,,left,%23003399,12px,0,font,1,0,%23ddeeff,%23ffffff,%23ddeeff,1,2,2,%23336699,24,%23cccccc,1,1,0,1,1,0,";
                // data1 ends with a comma, so the title is glued on as its last field,
                // "title8001".
                string url = "Admin/itemSave.aspx?menuId=" + first + "&saveMode=0&parentId=" + parent + "&data=" + data + "&data1=" + data1 + "title8001";
                // saveMode 0 saves to the current column only. The page asks for confirmation
                // first, and only the ok postback saves.
                Assert.Contains("你真的要保存到当前栏吗", site.Get(url));
                Assert.Equal("保存成功！", Alert(site.PostBack(url, "ok", "确定")));
                Assert.Equal("title8001", new GetData().ArtDesignByMenuId(first).Tables["table"].Rows[0]["name"]);
                // The other column keeps an empty picture slot after a save to the current column.
                Assert.Equal("", new GetData().ArtDesignByMenuId(second).Tables["table"].Rows[0]["itemImageVar"]);
                site.Get("Admin/visualArtDesign.aspx?menuId=" + first + "&width=200&name=x&parentId=" + parent + "&itemNum=");
                Assert.Contains("itemImage/" + mine + ",", site.Html);                  // saved, so no longer an unsaved upload
                Assert.True(File.Exists(Path.Combine(SiteFolder(), "images", "subject", "itemImage", mine)));

                // saveMode -1 saves to every column of the page. The own picture is swapped for
                // all.gif so the spread can be seen on second.
                url = "Admin/itemSave.aspx?menuId=" + first + "&saveMode=-1&parentId=" + parent + "&data=" + data.Replace(mine, "all.gif") + "&data1=" + data1 + "title8001";
                site.Get(url);
                site.PostBack(url, "ok", "确定");
                DataRow other = new GetData().ArtDesignByMenuId(second).Tables["table"].Rows[0];
                Assert.Equal("all.gif", other["itemImageVar"]);
                Assert.Equal("栏二8001", other["name"]);     // each column keeps its title

                // Data this short, with one data1 field, is refused with 保存失败.
                url = "Admin/itemSave.aspx?menuId=" + first + "&saveMode=0&parentId=" + parent + "&data=a.gif&data1=1";
                site.Get(url);
                Assert.Equal("保存失败！", Alert(site.PostBack(url, "ok", "确定")));
            }
            finally
            {
                // Deleting the page also takes its columns and their art rows, as checked below.
                new DeleteData().Menu(parent);
                if (!string.IsNullOrEmpty(mine)) File.Delete(Path.Combine(SiteFolder(), "images", "subject", "itemImage", mine));
            }
            Assert.Equal(0, new GetData().ArtDesignByMenuId(first).Tables["table"].Rows.Count);
        }

        [Fact]
        public void ColumnCssIsWrittenAndAnEmptyOneRefused()
        {
            string file = Path.Combine(SiteFolder(), "images", "CSS", "bigClass.css");
            Site site = SignIn();
            site.Get("Admin/ftppublishconfig.aspx");
            // The file is read before anything is saved, so the finally block can put it back.
            string before = File.ReadAllText(file);
            Assert.Contains(".login_font", site.Html);
            try
            {
                Assert.Equal("保存成功！", Alert(site.PostBack("Admin/ftppublishconfig.aspx", "cssTextBox", ".news8001 { color: red; }", "SaveButton", "保存")));
                // The saved file starts with a UTF-8 byte order mark, which is trimmed before
                // comparing.
                Assert.Equal(".news8001 { color: red; }", File.ReadAllText(file).TrimStart('\uFEFF'));
                site.Get("Admin/ftppublishconfig.aspx");
                // A CSS of only white space is refused.
                Assert.Equal("请先编辑栏目CSS样式！", Alert(site.PostBack("Admin/ftppublishconfig.aspx", "cssTextBox", " ", "SaveButton", "保存")));
            }
            finally
            {
                File.WriteAllText(file, before);
            }
        }

        internal static string SiteFolder()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "001_Web"))) folder = folder.Parent;
            return Path.Combine(folder.FullName, "001_Web", "src");
        }
    }
}
