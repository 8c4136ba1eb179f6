using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editors publish: the audit queue, news and its list, comments, discussions, picture, media and
    /// today-in-history news, announcements. The seed gives the channel 编辑测试 (menu 5000) with one
    /// column of each module (bigClass and menu 5001-5021; 5002 a second news column), all assigned to
    /// the editor admin, whose new items wait for audit; article 5001 has comments 5001 (waiting) and 5002.
    /// </summary>
    public class EditorPublishTests
    {
        /// <summary>The name prefix ("newsGrid$ctl03$") of the grid row that shows text (from its fields or
        /// its link buttons' post backs), and the row's first cell (the item's pkId).</summary>
        internal static string Row(string html, string text, out int pkId)
        {
            foreach (Match tr in Regex.Matches(html, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline))
            {
                if (!tr.Value.Contains(text)) continue;
                pkId = Convert.ToInt32(Regex.Match(tr.Value, "<td[^>]*>(\\d+)</td>").Groups[1].Value);
                return Regex.Match(tr.Value, "(?:name=\"|__doPostBack\\(&#39;|__doPostBack\\(')(\\w+\\$ctl\\d+\\$)").Groups[1].Value;
            }
            throw new InvalidOperationException("no row shows " + text);
        }

        internal static string Unique(string text)
        {
            return text + Guid.NewGuid().ToString("N").Substring(0, 6);
        }

        /// <summary>Adds an article the way the list's 添加 button leads; returns the page that answered.</summary>
        static string AddNews(Site editor, int column, params string[] fields)
        {
            string list = "User/manageNews.aspx?type=" + column + "&menuId=" + column;
            editor.Get(list);
            editor.PostBack(list, "ok", "添 加");
            Assert.Equal("/user/addNews.aspx", editor.Reached.AbsolutePath);
            string[] all = new string[fields.Length + 2];
            fields.CopyTo(all, 0);
            all[fields.Length] = "ok";
            all[fields.Length + 1] = "添 加";
            return editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), all);
        }

        // an article waits for audit, a visitor may not read it; passed in the list, it is read
        // (here in 江北教育动态, 112, the column the news summary box of 阅读频道 reads)
        [Fact]
        public void ArticleAddedThenPassedIsReadByVisitors()
        {
            Site editor = EditorSession.SignIn();
            string title = Unique("编辑的新闻");
            string html = AddNews(editor, 112, "intactTitle", title, "content1", "<p>" + title + "的正文。</p>", "author", "张编辑");
            Assert.Contains("恭喜您，信息发布成功，等待审核通过后将发布到网上！", html);

            int pkId;
            string row = Row(editor.Get("User/manageNews.aspx?type=112&menuId=112"), title, out pkId);
            Assert.Contains("对不起,你无权访问相关信息!", new Site().Get("newsInfo.aspx?pkId=" + pkId));

            editor.PostBack("User/manageNews.aspx?type=112&menuId=112", row + "pass", "1", "save", "保 存");
            Assert.Contains(title + "的正文。", new Site().Get("newsInfo.aspx?pkId=" + pkId));
            Assert.Contains(title, new Site().Get("index.aspx?pkId=2000"));
        }

        // related words may not hold punctuation (checked before anything is saved)
        [Fact]
        public void AddPageRefusesPunctuationInRelatedWords()
        {
            Site editor = EditorSession.SignIn();
            string title = Unique("标点");
            string html = AddNews(editor, 5001, "intactTitle", title, "about", "a.b");
            Assert.Contains("相关信息不能包括", html);
            Assert.DoesNotContain(title, editor.Get("User/manageNews.aspx?type=5001&menuId=5001"));
        }

        // a waiting article is in the audit queue until it is passed there
        [Fact]
        public void AuditQueueShrinksAsItemsPass()
        {
            Site editor = EditorSession.SignIn();
            string title = Unique("待审新闻");
            AddNews(editor, 5002, "intactTitle", title, "content1", "<p>待审</p>");

            editor.Get("User/manageMain.aspx");
            Assert.Equal("/User/AuditingNews.aspx", editor.Reached.AbsolutePath);
            int pkId;
            string row = Row(editor.Html, title, out pkId);
            editor.PostBack("User/AuditingNews.aspx", row + "pass", "1", "save", "保 存");
            Assert.DoesNotContain(title, editor.Get("User/AuditingNews.aspx"));
        }

        // a comment passed, another removed; an article the editor has no rights on is refused
        [Fact]
        public void CommentsArePassedAndRemoved()
        {
            Site editor = EditorSession.SignIn();
            int pkId;
            string waiting = Row(editor.Get("User/manageReview.aspx?newsId=5001"), "等待审核的评论", out pkId);
            string passed = Row(editor.Html, "已通过的评论", out pkId);
            editor.PostBack("User/manageReview.aspx?newsId=5001", "__EVENTTARGET", waiting + "saveCheck", waiting + "pass", "1");
            editor.Get("User/manageReview.aspx?newsId=5001");
            editor.PostBack("User/manageReview.aspx?newsId=5001", "__EVENTTARGET", passed + "del");

            string html = editor.Get("User/manageReview.aspx?newsId=5001");
            Assert.DoesNotContain("已通过的评论", html);
            Assert.Matches("<option selected=\"selected\" value=\"1\">", html);
            Assert.Contains("对不起,您无权查看此信息的评论!", editor.Get("User/manageReview.aspx?newsId=999999"));
        }

        // moving needs a target column; then the article is listed in the target
        [Fact]
        public void ArticlesMoveToTheChosenColumn()
        {
            Site editor = EditorSession.SignIn();
            string title = Unique("移动的新闻");
            AddNews(editor, 5001, "intactTitle", title, "content1", "<p>移动</p>");
            int pkId;
            string row = Row(editor.Get("User/manageNews.aspx?type=5001&menuId=5001"), title, out pkId);

            string html = editor.PostBack("User/manageNews.aspx?type=5001&menuId=5001", row + "mov", "on", "MoveSaveButton", "移动保存");
            Assert.Contains("对不起,您没有选择正确的目标栏目!", html);

            editor.Get("User/manageNews.aspx?type=5001&menuId=5001");
            editor.PostBack("User/manageNews.aspx?type=5001&menuId=5001", row + "mov", "on",
                "MoveTargetBigClassID", "5002", "MoveTargetMenuID", "5002", "MoveSaveButton", "移动保存");
            Assert.Contains(title, editor.Get("User/manageNews.aspx?type=5002&menuId=5002"));
            Assert.DoesNotContain(title, editor.Get("User/manageNews.aspx?type=5001&menuId=5001"));
        }

        // the licence's module check stops any editor but admin
        [Fact]
        public void OtherEditorIsStoppedByTheModuleCheck()
        {
            Site editor = EditorSession.SignIn("editor", "editor");
            editor.Get("User/manageNews.aspx?type=5001&menuId=5001");
            Assert.Equal("/User/login.aspx", editor.Reached.AbsolutePath);
        }

        /// <summary>Adds an item with the fields through the list's 添加 button, passes it in the list and
        /// returns the channel 编辑测试 as a visitor reads it.</summary>
        static string AddPassAndRead(string list, string title, params string[] fields)
        {
            Site editor = EditorSession.SignIn();
            editor.Get(list);
            editor.PostBack(list, "ok", "添 加");
            string[] all = new string[fields.Length + 4];
            fields.CopyTo(all, 2);
            all[0] = "intactTitle";
            all[1] = title;
            all[fields.Length + 2] = "ok";
            all[fields.Length + 3] = "添 加";
            editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), all);
            int pkId;
            string row = Row(editor.Get(list), title, out pkId);
            editor.PostBack(list, row + "pass", "1", "save", "保 存");
            return new Site().Get("index.aspx?pkId=5000");
        }

        // a media item and a today-in-history item (of this day) passed in their lists show
        // in the channel's boxes
        [Fact]
        public void PassedMediaNewsShowsInTheChannel()
        {
            string title = Unique("视频新闻");
            Assert.Contains(title, AddPassAndRead("User/manageMediaNews.aspx?type=5007&menuId=5007", title,
                "imageName", "read.mp3", "width", "120", "height", "90"));
        }

        [Fact]
        public void PassedTodayInHistoryShowsInTheChannel()
        {
            string title = Unique("历史上的今天");
            Assert.Contains(title, AddPassAndRead("User/manageTodayInHistory.aspx?type=5008&menuId=5008", title,
                "happenDate", DateTime.Now.AddYears(-40).ToString("yyyy-MM-dd"), "DescriptTextBox", "x"));
        }

        // discussions, picture news, media news, today in history and announcements are
        // stored by their add pages and listed by their lists; an announcement copied to another column
        [Fact]
        public void OtherKindsOfArticlesAreStoredAndListed()
        {
            Site editor = EditorSession.SignIn();
            foreach (string list in new string[] { "managePicNews.aspx?type=5004&menuId=5004", "managePicNews1.aspx?type=5005&menuId=5005",
                "managePicNews2.aspx?type=5006&menuId=5006", "manageMediaNews.aspx?type=5007&menuId=5007" })
            {
                string picture = Unique("图片新闻");
                editor.Get("User/" + list);
                editor.PostBack("User/" + list, "ok", "添 加");
                editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), "intactTitle", picture, "imageName", "edit1.jpg",
                    "width", "120", "height", "90", "DescriptTextBox", "说明", "ok", "添 加");
                Assert.Contains(picture, editor.Get("User/" + list));
            }

            string history = Unique("历史事件");
            editor.Get("User/manageTodayInHistory.aspx?type=5008&menuId=5008");
            editor.PostBack("User/manageTodayInHistory.aspx?type=5008&menuId=5008", "ok", "添 加");
            string add = editor.Reached.PathAndQuery.TrimStart('/');
            Assert.Contains("输入日期格式不符！", editor.PostBack(add, "intactTitle", history, "happenDate", "10-01", "DescriptTextBox", "x", "ok", "添 加"));
            editor.Get(add);
            Assert.Contains("输入日期格式不符！", editor.PostBack(add, "intactTitle", history, "happenDate", "2021-02-30", "DescriptTextBox", "x", "ok", "添 加"));
            editor.Get(add);
            editor.PostBack(add, "intactTitle", history, "happenDate", "1949-10-01", "DescriptTextBox", "开国大典", "ok", "添 加");
            Assert.Contains(history, editor.Get("User/manageTodayInHistory.aspx?type=5008&menuId=5008"));

            int pkId;
            string notice = Unique("放假通知");
            editor.Get("User/manageBoard.aspx?type=5009&menuId=5009");
            editor.PostBack("User/manageBoard.aspx?type=5009&menuId=5009", "ok", "添 加");
            editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), "name", notice, "content1", "<p>放假三天</p>", "showDay", "7",
                "gate", "1", "hiddenValue", "5021", "hiddenName", "公告二", "ok", "添 加");
            Assert.Contains(notice, editor.Get("User/manageBoard.aspx?type=5021&menuId=5021"));
            string row = Row(editor.Get("User/manageBoard.aspx?type=5009&menuId=5009"), notice, out pkId);
            editor.PostBack("User/manageBoard.aspx?type=5009&menuId=5009", row + "del", "on", "save", "保 存");   // an intranet notice
            Assert.DoesNotContain(notice, editor.Get("User/manageBoard.aspx?type=5009&menuId=5009"));

            string topic = Unique("讨论");
            editor.Get("User/managediscuss.aspx?type=5003&menuId=5003");
            editor.PostBack("User/managediscuss.aspx?type=5003&menuId=5003", "ok", "添 加");
            editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), "intactTitle", topic, "content1", "<p>讨论</p>", "ok", "添 加");
            row = Row(editor.Get("User/managediscuss.aspx?type=5003&menuId=5003"), topic, out pkId);
            editor.PostBack("User/managediscuss.aspx?type=5003&menuId=5003", row + "mustlogin", "on", "save", "保 存");
            Row(editor.Get("User/managediscuss.aspx?type=5003&menuId=5003"), topic, out pkId);
            Assert.Matches("name=\"" + Regex.Escape(row) + "mustlogin\" checked=\"checked\"", editor.Html);
        }
    }
}
