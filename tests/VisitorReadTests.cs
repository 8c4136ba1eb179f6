using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A visitor reads the site: the seeded channel 阅读频道 (menu 2000) with a column of each
    /// display module, its more pages, articles, RSS, pop-ups, people, page tools and error pages.
    /// </summary>
    public class VisitorReadTests
    {
        /// <summary>
        /// Each tag becomes one space, so text in neighbouring elements does not run together when
        /// a test looks for words from two cells.
        /// </summary>
        static string Text(string html)
        {
            return Regex.Replace(html, "<[^>]*>", " ");
        }

        [Fact]
        public void ChannelPageShowsThePassedRowsOfEveryModule()
        {
            Site visitor = new Site();
            // One page carries a column of every display module, so a single request checks them
            // all.
            string html = visitor.Get("index.aspx?pkId=2000");

            Assert.Contains("<title>本机测试单位－阅读频道</title>", html);
            // Besides row titles, the list holds fixed markup some modules write: the frame source
            // of the embedded page and the link to a person's introduction.
            foreach (string title in new string[] {
                "读者新闻一", "读者图片新闻一", "滚动新闻栏目条目一", "头条新闻栏目条目二", "讨论栏目条目一", "视频新闻栏目条目一",
                "游戏列表栏目条目一", "游戏标题栏目条目一", "图片新闻一栏目条目一", "图片新闻二栏目条目一", "滚动图片栏目条目一",
                "幻灯新闻栏目条目一", "游戏图片栏目条目一", "十年前的今天", "二十年前的今天", "读者公告的内容", "读者链接一",
                "组内链接一", "列表链接一", "张老师", "读者下载资料", "读者专题", "读者课题", "src='Module/baidu.htm",
                "./module/baidu.htm", "User/introduce.aspx?pkId=2001", "栏目列表的新闻", "江北教育动态二" })
            {
                Assert.Contains(title, html);
            }
            // the ads from the editor/script templates: in the page, and floating with a close link
            Assert.Matches("<div id=\"divx[0-9]\"><a href=\"index.aspx\\?pkId=2000\" target=\"_blank\"><img src=\"http://[^\"]*/images/ad/read.gif\"", html);
            Assert.Contains("alt=\"漂浮广告\" /></a><br /><a href=\"javascript:void(0)\" onclick=\"document.getElementById('divx", html);
            // the picture-news rotator's pictures, at the address it builds
            Assert.Contains("/Images/UpLoadFiles/read0.jpg", html);
            // Fetching the picture checks that the address the rotator builds is actually served,
            // not just written into the page.
            visitor.Get("Images/UpLoadFiles/read0.jpg");
            Assert.Equal(200, visitor.Status);
            // the module of the layout's domain page is the same
            Assert.Contains("读者图片新闻一", new Site().Get("DomainIndex.aspx?pkId=2000"));
        }

        [Fact]
        public void UnpassedExpiredAndOtherDaysRowsAreHidden()
        {
            // The channel shows today's rows by default, so rows of another day are hidden just as
            // unpassed and expired ones are.
            string html = new Site().Get("index.aspx?pkId=2000");

            foreach (string title in new string[] {
                "未审核的新闻", "过期的新闻", "未审核的图片新闻", "滚动新闻栏目未审条目", "未审核的今天", "别的日子", "未审核的公告",
                "未审核的链接", "组内未审核链接", "未审核的人物", "未审核的课题", "未审核的广告", "江北教育未审动态" })
            {
                Assert.DoesNotContain(title, html);
            }
        }

        [Fact]
        public void TodayInHistorySearchPostsTheDayToShow()
        {
            Site visitor = new Site();
            visitor.Get("index.aspx?pkId=2000");
            // The button's name carries its container prefix, so it is read from the page just
            // fetched, and the postback has to go to that same session.
            string button = Regex.Match(visitor.Html, "name=\"([^\"]*\\$search)\"").Groups[1].Value;
            // The day is posted as month and day only, e.g. the fifth of March gives "0305", so
            // any row seeded 40 days back matches whatever its year.
            string html = visitor.PostBack("index.aspx?pkId=2000", "happenDate", DateTime.Now.AddDays(-40).ToString("MMdd"), button, "查询");

            Assert.Contains("别的日子", html);     // the today-in-history column lists the posted day
        }

        [Fact]
        public void MorePageStopsAtTheRefusedLicence()
        {
            string html = new Site().Get("moreInfo.aspx?layoutTemplateId=135&bigClassId=2001&currentPageIndex=2");

            // Both redirect scripts come before any markup, so no column row follows them.
            Assert.StartsWith("<script>location='ErrorInfo.aspx?type=5'</script><script>location='ErrorInfo.aspx'</script>", html);
            Assert.DoesNotContain("读者新闻", html);
        }

        [Fact]
        public void ColumnPagesHoldPageSizeRowsAndTheCountsHoldTheVisibleRows()
        {
            // a GetData reads once (it disposes its command after the fill)
            DataTable second = new GetData().NewsByBigClassIdAndpassed(1, -1, 2001, 2, 3, 1).Tables[0];

            // Five visible rows at three a page leave rows four and five for page 2.
            Assert.Equal(2, second.Rows.Count);                       // five rows a visitor sees, three a page
            Assert.Equal("读者新闻四", second.Rows[0]["intactTitle"]);
            // Gate -1 counts every passed row; gate 1 leaves out the one inner-network row, so 5
            // becomes 4.
            Assert.Equal(5, ModifyData.newsBigClassIdCount(2001, 1, -1, "news", 1));
            Assert.Equal(4, ModifyData.newsBigClassIdCount(2001, 1, 1, "news", 1));     // an outer visitor: not 内网新闻
            Assert.Equal(2, ModifyData.newsBigClassIdCount(2002, 1, -1, "picnews", 1)); // picture rows only, passed
            Assert.Equal(2, new GetData().NewsByBigClassIdAndisImageNewsAndPassed(1, -1, 2002, 1, 10, 1).Tables[0].Rows.Count);
        }

        [Fact]
        public void SharedListsGiveTheBackOfficeEveryRowAndAVisitorThePassedOnes()
        {
            int visitorCount = 0, backCount = 0;
            // gate id -1 is the back office's (UserPageBase.backGateId); a visitor's is 1 or 2
            Assert.Equal(3, new GetData().PeopleByBigClassId(1, -1, 2031, 1, 10).Tables[0].Rows.Count);
            Assert.Equal(2, new GetData().PeopleByBigClassId(1, 1, 2031, 1, 10).Tables[0].Rows.Count);
            // The row counts come back through the ref arguments, not through the returned data
            // set.
            new GetData().LinkGangsByGroupId(1, 1, 1, 10, 2001, ref visitorCount);
            new GetData().LinkGangsByGroupId(1, -1, 1, 10, 2001, ref backCount);
            Assert.Equal(new[] { 1, 2 }, new[] { visitorCount, backCount });
        }

        [Fact]
        public void LatestHotAndStatisticsModulesReadTheColumnsAssociatedWithTheirMenu()
        {
            // Menu 2010 is associated with columns 2001 and 2002, so no other column may appear in
            // its rows.
            DataTable latest = new GetData().LatestNewsByPassed(1, -1, 1, 50, 1, 2010).Tables[0];

            Assert.Equal(7, latest.Rows.Count);                     // columns 2001 and 2002, passed and valid
            Assert.Empty(latest.Select("bigClassId NOT IN (2001, 2002)"));
            // The statistics module for menu 2041 counts the same seven passed and valid rows that
            // the latest-news list returns.
            Assert.Equal("7", new GetData().ArticleStatistics(2041, 1, 1, 0).Tables[0].Rows[0][0].ToString());
            Assert.Equal("读者新闻二", new GetData().NewsByClick(1, 1, 5, 2012).Tables[0].Rows[0]["intactTitle"]);   // most read
        }

        [Fact]
        public void TopicAndTodayInHistoryListsKeepTheirRows()
        {
            DataTable topic = new GetData().NewsBySpecialAndPassed(1, -1, 2001, 1, 10, 1).Tables[0];
            DataTable today = new GetData().TodayInHistoryByBigClassIdAndpassed(1, -1, 2021, 1, 10, 1, DateTime.Now.ToString("MMdd")).Tables[0];

            Assert.Equal(new object[] { "读者新闻一", "读者新闻三" }, new object[] { topic.Rows[0]["intactTitle"], topic.Rows[1]["intactTitle"] });
            Assert.Equal(2, today.Rows.Count);
            // The same day, 40 days back, that the search test posts, so both tests depend on one
            // seeded row.
            Assert.Equal(1, ModifyData.todayInHistoryBigClassIdCount(2021, 1, -1, DateTime.Now.AddDays(-40).ToString("MMdd"), 1));
        }

        [Fact]
        public void ArticleIsCountedOnceAReadAndPagedByItsTag()
        {
            Site visitor = new Site();
            // The second read, in the same session, must show exactly one more visit than the
            // first.
            int first = Clicks(visitor.Get("newsInfo.aspx?pkId=2002"));
            string second = visitor.Get("newsInfo.aspx?pkId=2002&pageIndex=2");

            Assert.Equal(first + 1, Clicks(second));
            Assert.Contains("<title>读者新闻二</title>", second);
            Assert.Contains("第二条新闻第二页", second);
            // The content is split by its page tag, and page 2 shows only the second part.
            Assert.DoesNotContain("第二条新闻第一页", second);
            Assert.Contains("newsInfo.aspx?pkId=2002&pageIndex=1", second);
            Assert.Contains("作者：李记者", second);
            Assert.Contains("newsInfo.aspx?pkId=2001", second);             // 下一条 and 相关文章
            Assert.Contains("javascript:window.print()", second);           // set_print
        }

        static int Clicks(string html)
        {
            // The count is taken from the label "访问次数："; if the label is missing, the empty match
            // makes Convert.ToInt32 throw.
            return Convert.ToInt32(Regex.Match(html, "访问次数：([0-9]+)").Groups[1].Value);
        }

        [Fact]
        public void ArticleRulesRefuseUnpassedAndShowTheGate()
        {
            // Article 2005 is unpassed and is refused with an alert instead of its content.
            Assert.Contains("alert(\"对不起,你无权访问相关信息!\")", new Site().Get("newsInfo.aspx?pkId=2005"));
            Assert.Contains("当前信息只能内网用户访问！", new Site().Get("newsInfo.aspx?pkId=2007"));
            // a research task shown as an article: its results as checked boxes (9 = 专著 + 研究报告)
            string task = new Site().Get("newsInfo.aspx?pkId=2001&template=tasks");
            Assert.Contains("读者课题", task);
            Assert.Equal(2, Regex.Matches(task, "checked=\"checked\"").Count);
            // Article 2002 is not a research task, so the tasks template sends the visitor back.
            Assert.EndsWith("<script>history.go(-1);</script>", new Site().Get("newsInfo.aspx?pkId=2002&template=tasks"));
        }

        [Fact]
        public void RssListsTheNewestPassedItems()
        {
            XmlDocument one = new XmlDocument();
            one.LoadXml(new Site().Get("Rss.aspx?id=2001&count=3"));
            XmlDocument several = new XmlDocument();
            // The column ids are separated by pipes, with a pipe at each end.
            several.LoadXml(new Site().Get("RssMulti.aspx?id=|2001|2002|&count=10"));

            Assert.Equal("栏目新闻栏目下的新闻", one.SelectSingleNode("/rss/channel/title").InnerText);
            Assert.Equal(3, one.SelectNodes("/rss/channel/item").Count);
            Assert.Equal("读者新闻一", one.SelectSingleNode("/rss/channel/item/title").InnerText);
            // Count 10 is only an upper bound: the two columns hold seven passed and valid rows
            // between them.
            Assert.Equal(7, several.SelectNodes("/rss/channel/item").Count);
            Assert.DoesNotContain("未审核", several.OuterXml);
        }

        [Fact]
        public void HomePageOpensThePassedPopUpsAndThePersonPageShowsTheIntroduction()
        {
            string home = new Site().Get("index.aspx");

            Assert.Contains("window.open (\"popwindow.aspx?pkId=2001\"", home);
            Assert.DoesNotContain("popwindow.aspx?pkId=2002", home);
            Assert.Contains("读者通知的内容", new Site().Get("popwindow.aspx?pkId=2001"));
            string person = Text(new Site().Get("User/introduce.aspx?pkId=2001"));
            Assert.Contains("张老师 女", person);
            Assert.Contains("张老师的介绍", person);
            // An unknown person id gives a page with none of the seeded people in it.
            Assert.DoesNotContain("老师", new Site().Get("User/introduce.aspx?pkId=99999"));
        }

        [Fact]
        public void ErrorPagesShowTheLicenceMessages()
        {
            Site visitor = new Site();

            Assert.Contains("系统检测到您现在所使用的序列号为非法序列号", visitor.Get("User/ErrorInfo.aspx?type=5"));
            // Type 1 needs a serial date from the licence library; the test expects that request
            // to fail.
            visitor.Get("User/ErrorInfo.aspx?type=1");
            Assert.Equal(500, visitor.Status);      // the refusing licence library gives no serial date to show
        }
    }
}
