/*
 * Drives the seeded visitor pages through a fresh Site session for each visitor: a Get fills the
 * session's Html, then PostBack resends that page's hidden fields with the module controls found
 * by their name suffix, and the tests assert on the returned markup, the address reached and the
 * status. GetData and ModifyData calls check what the pages stored or what the search and
 * registration code would read, since some pages stop before showing it. Tests that add sensitive
 * words remove them in a finally block, because every test shares one database.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Net;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Visitors take part: comments, discussions, search, the news calendar, info search,
    /// polls, web surveys, the school questionnaire and the survey registration, on the seeded
    /// channel (index.aspx?pkId=3000), articles 3001-3004 and topics 3011-3012.
    /// </summary>
    public class VisitorJoinsInTests
    {
        // the name of a control of the module that holds the field, on the page last read
        static string Field(Site site, string id)
        {
            // Controls inside a module are named prefix$id, so the whole name is taken from the
            // page; an id absent from the page gives an empty string, since a failed match's group
            // value is empty.
            return Regex.Match(site.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;
        }

        /// <summary>
        /// Each call is a new anonymous session: the Get must come first so PostBack has the
        /// article's hidden fields and Field can read the control names, and the button's name and
        /// value make the server run the comment handler.
        /// </summary>
        static string Comment(string newsId, string name, string content)
        {
            Site visitor = new Site();
            visitor.Get("newsInfo.aspx?pkId=" + newsId);
            return visitor.PostBack("newsInfo.aspx?pkId=" + newsId, Field(visitor, "reviewName"), name,
                Field(visitor, "reviewContent"), content, Field(visitor, "okReview"), "发表");
        }

        [Fact]
        public void ACommentIsStoredAndShownUnderTheArticle()
        {
            Assert.Contains("alert('评论发表成功！')", Comment("3002", "小王", "比赛很精彩"));
            // A second, fresh session reads the article, so the comment is shown to any visitor
            // and not only in the poster's reply.
            Assert.Contains("比赛很精彩", new Site().Get("newsInfo.aspx?pkId=3002"));
        }

        [Fact]
        public void CommentsAreRefusedWhenEmptyOrHoldingARefusedWord()
        {
            // Content of spaces only counts as empty, so the comment is refused before any word
            // check.
            Assert.Contains("alert('对不起，评论标题和内容不能为空!')", Comment("3003", "小王", "   "));
            // the platform adds its words through Service/SensitiveWordMonitor: level 3 refuses, 2 masks
            WebServicesTests.Soap(new Site(), "SensitiveWordMonitor.asmx", "Insert", "http://www.galdaza.example/WebService",
                "xml", "<SensitiveWords><W><ID>C0000000000000000000000000000003</ID><Level>3</Level><Word>作弊器</Word></W>"
                + "<W><ID>C0000000000000000000000000000004</ID><Level>2</Level><Word>猪头</Word></W></SensitiveWords>",
                "key", DataAccess.Model.SensitiveWords.GetKey());
            // The finally deletes both words by ID, so a failed assertion does not leave them in
            // the database that later tests read.
            try
            {
                // Level 3 refuses the whole comment and names the word in the reply.
                Assert.Contains("存在敏感词(作弊器)", Comment("3003", "路人", "出售作弊器"));
                Assert.Contains("评论发表成功", Comment("3003", "路人", "裁判是猪头"));
                string page = new Site().Get("newsInfo.aspx?pkId=3003");
                // Level 2 keeps the comment but masks the word one asterisk a character: the
                // two-character word becomes "**".
                Assert.Contains("裁判是**", page);
                // The refused comment was never stored, so its word is nowhere on the page.
                Assert.DoesNotContain("作弊器", page);
            }
            finally
            {
                foreach (string id in new[] { "C0000000000000000000000000000003", "C0000000000000000000000000000004" })
                {
                    WebServicesTests.Soap(new Site(), "SensitiveWordMonitor.asmx", "Delete", "http://www.galdaza.example/WebService",
                        "id", id, "key", DataAccess.Model.SensitiveWords.GetKey());
                }
            }
        }

        [Fact]
        public void ADiscussionTopicTakesCommentsAtOnceOrAfterAudit()
        {
            Assert.Contains("alert('评论发表成功！')", Comment("3011", "高一学生", "缩短晚自习"));
            Assert.Contains("缩短晚自习", new Site().Get("newsInfo.aspx?pkId=3011"));
            // topic 3012 must be checked first (discussProperty.mustCheckPass)
            Assert.Contains("审核通过后将发布到网上", Comment("3012", "小李", "想吃麻辣烫"));
            // The held comment is accepted but not on the article page that a new visitor reads.
            Assert.DoesNotContain("想吃麻辣烫", new Site().Get("newsInfo.aspx?pkId=3012"));
        }

        [Fact]
        public void TheSearchBoxOpensTheResultsAndFindsOnlyPassedArticles()
        {
            Site visitor = new Site();
            visitor.Get("index.aspx?pkId=3000");
            // Names are read once from this page and reused for the second post back, which
            // reloads the same page.
            string type = Field(visitor, "type"), newsType = Field(visitor, "newsType");
            string content = Field(visitor, "content"), button = Field(visitor, "Button1");
            // moreInfo refuses the licence and writes nothing more; the search went there with its terms
            visitor.PostBack("index.aspx?pkId=3000", type, "1", newsType, "0", content, "运动会", button, "搜索");
            // Reached is the address after the server's redirect, so the search is shown to have
            // gone to moreInfo.aspx.
            Assert.Equal("/moreInfo.aspx", visitor.Reached.AbsolutePath);
            // The search terms travel in the query string, the term URL-encoded.
            Assert.Contains("search=@searchType=1@newsType=0@content=" + WebUtility.UrlEncode("运动会"), visitor.Reached.Query);

            // The page is read again so the next post back carries fresh hidden fields rather than
            // those of the moreInfo reply.
            visitor.Get("index.aspx?pkId=3000");
            // A term holding a quote is refused by the search box with a message on the same page.
            visitor.PostBack("index.aspx?pkId=3000", type, "1", newsType, "0", content, "x' or 1=1", button, "搜索");
            Assert.Contains("检测到搜索内容中包含非法字符", visitor.Html);

            // the results module (Module/searchResult) reads: by title, by author, by source
            // (in the column 站内新闻, 3001; its article 3004 waits for audit)
            Assert.Equal(new[] { "运动会田径比赛结果", "校园运动会开幕" }, Titles(new GetData().NewsByTitle(3011, 1, 1, "运动会", 1, 20, 3001).Tables[0]));
            Assert.Equal(new[] { "图书馆延长开放时间", "校园运动会开幕" }, Titles(new GetData().NewsByAuthor(3011, 1, 1, "李明", 1, 20, 3001).Tables[0]));
            Assert.Equal(new[] { "校园运动会开幕" }, Titles(new GetData().NewsByCopyFrom(3011, 1, 1, "教务处", 1, 20, 3001).Tables[0]));
            // Page 2 with one row a page holds the second of the two rows that page 1 with twenty
            // rows a page returned for the same title.
            Assert.Equal(new[] { "校园运动会开幕" }, Titles(new GetData().NewsByTitle(3011, 1, 1, "运动会", 2, 1, 3001).Tables[0]));
            int count = 0;
            new GetData().NewsSearchCount(1, 1, "运动会", 1, 3001, 3011, ref count);
            // The count agrees with the two titles found by the title search above.
            Assert.Equal(2, count);
        }

        /// <summary>
        /// Titles keeps the rows' order, so Assert.Equal checks the order of the results as well as
        /// their titles.
        /// </summary>
        static string[] Titles(DataTable table)
        {
            string[] titles = new string[table.Rows.Count];
            for (int i = 0; i < titles.Length; i++) titles[i] = table.Rows[i]["intactTitle"].ToString();
            return titles;
        }

        [Fact]
        public void TheNewsCalendarMarksTheDaysWithArticlesOfItsColumns()
        {
            string html = new Site().Get("index.aspx?pkId=3000");
            Assert.Contains("Service/CanlendarService.asmx/GetNewsCountByDay", html);
            Assert.Contains("moreInfo.aspx?layoutTemplateId=3002&bigClassPkId=3012&search=@searchType=4@newsType=0", html);
            // The whole JSON reply of the script service, "d" wrapper included, is compared, so
            // any change to its format fails the test.
            Assert.Equal("{\"d\":\"1|2@5|1@\"}", new Site().Send("Service/CanlendarService.asmx/GetNewsCountByDay",
                "application/json; charset=utf-8", "{\"NewCanlendarBigClassId\":3012,\"month\":12,\"year\":2026}", null));
            int count = 0;
            new GetData().NewsCalendarSearchCount(1, 1, new DateTime(2026, 12, 1), new DateTime(2026, 12, 2), 0, 3012, ref count);
            Assert.Equal(2, count);
        }

        [Fact]
        public void TheInfoSearchShowsTheRowsOfTheImportedTable()
        {
            Site visitor = new Site();
            visitor.Get("index.aspx?pkId=3000");
            // Result and ResultFormat are read from the page by value then name, as the page
            // writes them, and later sent as cookies.
            string result = Regex.Match(visitor.Html, "value=\"([0-9A-F]+)\" name=\"[^\"]*\\$Result\"").Groups[1].Value;
            string format = Regex.Match(visitor.Html, "value=\"([0-9A-F]+)\" name=\"[^\"]*\\$ResultFormat\"").Groups[1].Value;
            Assert.Contains("输入姓名或班级查询毕业生去向", visitor.Html);
            // what InfoSearch_Click leaves in the cookies for "姓名" like 张
            Uri site = new Uri(Site.Url(""));
            visitor.Cookies.Add(site, new System.Net.Cookie("condition", WebUtility.UrlEncode("姓名 LIKE '%张%'")));
            visitor.Cookies.Add(site, new System.Net.Cookie("result", result));
            visitor.Cookies.Add(site, new System.Net.Cookie("resultformat", format));
            // Text cookies are URL-encoded as the page's own handler leaves them.
            visitor.Cookies.Add(site, new System.Net.Cookie("menuname", WebUtility.UrlEncode("毕业生去向查询")));
            visitor.Cookies.Add(site, new System.Net.Cookie("layouttemplateid", "3001"));
            // pkId=0 with template=infosearch makes the page build its table from these cookies
            // alone.
            string html = visitor.Get("newsInfo.aspx?pkId=0&template=infosearch");
            Assert.Contains("北京大学", html);
            Assert.Contains("复旦大学", html);
            Assert.DoesNotContain("参军", html);
            // both boxes filled: the terms are joined as InfoSearch_Click joins them
            visitor.Cookies.Add(site, new System.Net.Cookie("condition", WebUtility.UrlEncode("姓名 LIKE '%张%' AND 班级 = '高三(1)班'")));
            html = visitor.Get("newsInfo.aspx?pkId=0&template=infosearch");
            Assert.Contains("北京大学", html);
            Assert.DoesNotContain("复旦大学", html);
            visitor.Cookies.Add(site, new System.Net.Cookie("condition", WebUtility.UrlEncode("姓名 = '王五'")));
            // A condition no row meets gives the page's no-data message instead of an empty table.
            Assert.Contains("对不起，相关数据不存在！", visitor.Get("newsInfo.aspx?pkId=0&template=infosearch"));
        }

        [Fact]
        public void APollCountsOneVoteAnAddress()
        {
            Site visitor = new Site();
            Assert.Contains("你最喜欢的校园活动", visitor.Get("index.aspx?pkId=3000"));
            // The count is read before voting, so the test holds whatever votes earlier runs left.
            int before = Counter(3003);
            Assert.Contains("读书节", visitor.Get("User/resear.aspx?bigClassId=3010&pkId=3003"));
            Assert.Equal(before + 1, Counter(3003));
            // The same address voting again is refused with an alert, and the counter stays one
            // above the starting value.
            Assert.Contains("alert(\"同一IP不能重复进行投票！\")", visitor.Get("User/resear.aspx?bigClassId=3010&pkId=3003"));
            Assert.Equal(before + 1, Counter(3003));
        }

        static int Counter(int option)
        {
            // Reads the counter column of the poll option's row.
            return Convert.ToInt32(new GetData().ResearByPkId(option).Tables[0].Rows[0]["counter"]);
        }

        // WebResearVote opened by a questionnaire (ClientID), then its form sent with the answers
        static string Vote(Site visitor, string page, string info, string data)
        {
            string url = page + (page.Contains("?") ? "&" : "?") + "ClientID=ctl04";
            visitor.Get(url);
            // Info and Data carry the questionnaire's answers and Save1 makes the click; the
            // result is the text of VoteInfo, empty when the reply has none.
            visitor.PostBack(url, "Info", info, "Data", data, "Save1", "投票");
            return Regex.Match(visitor.Html, "id=\"VoteInfo\">([^<]*)").Groups[1].Value;
        }

        [Fact]
        public void ASurveyAnswerIsCountedInTheChartOnceAnAddress()
        {
            Site visitor = new Site();
            Assert.Contains("问题1：你对食堂饭菜的总体评价(必选)", visitor.Get("index.aspx?pkId=3000"));
            // A required question left unanswered is refused with a message and no vote is
            // counted.
            Assert.Equal("还有必选问题没有选择，请填写完整再投票！", Vote(visitor, "WebResearVote.aspx", "3001=",
                "*3001||*3002|<ID%3004%ID>=<Text%%Text>|*3003||"));
            Vote(visitor, "WebResearVote.aspx", "3001=", "*3001|<ID%3003%ID>=<Text%%Text>|*3002||*3003|<ID%3007%ID>&<Text%多些蔬菜%Text>|");
            // A counted vote ends on the results page.
            Assert.Equal("/WebResearResultPole.aspx", visitor.Reached.AbsolutePath);
            // seeded: 满意 1, 一般 1; now 不满意 1 of 3 votes
            Assert.Contains("不满意</span></td><td align=\"right\">1</td>", visitor.Html);
            // One vote of three shows as 33%: 1 / 3 is 33.3, written as 33.
            Assert.Contains("33%", visitor.Html);
            // The same address is refused by this page on a second try.
            Assert.Equal("同一IP不能重复进行投票！", Vote(visitor, "WebResearVote.aspx", "3001=", "*3001|<ID%3001%ID>=<Text%%Text>|*3002||*3003||"));
            Assert.Contains("不满意</span></td><td align=\"right\">1</td>", visitor.Get("WebResearResultPole.aspx?bigClassPkId=3001"));
            // another visitor answers through the questionnaires' vote page: the earlier anonymous answers stay
            Assert.Equal("投票成功！", Vote(new Site(), "WebResear/WebResearVote.aspx?IsShowResult=0", "3001=", "*3001|<ID%3001%ID>=<Text%%Text>|*3002||*3003||"));
            Assert.Contains("不满意</span></td><td align=\"right\">1</td>", visitor.Get("WebResearResultPole.aspx?bigClassPkId=3001"));
        }

        [Fact]
        public void ASurveyThatAsksForTheCodeRefusesAWrongOne()
        {
            Site visitor = new Site();
            // The first submit only asks for the code; the second post adds code and Button1 to
            // this page's hidden fields.
            Assert.Equal("提交此投票需要验证码", Vote(visitor, "WebResearVote.aspx", "3002=", "*3004|<ID%3008%ID>=<Text%%Text>|"));
            visitor.PostBack("WebResearVote.aspx?ClientID=ctl04", "Info", "3002=", "Data", "*3004|<ID%3008%ID>=<Text%%Text>|", "code", "zzzzz", "Button1", "确定");
            Assert.Contains("验证码错误，请重新提交", visitor.Html);
        }

        [Fact]
        public void ASchoolSavesThenSubmitsItsQuestionnaire()
        {
            Site school = new Site();
            school.Get("WebResear/Login.aspx?ResearId=6");
            // Each Login post back carries the hidden fields of the page last read, here the login
            // page for survey 6.
            school.PostBack("WebResear/Login.aspx?ResearId=6", "name", "school1", "password", "school", "logon", "登录");
            Assert.Contains("请登陆指定帐户进行提交！", school.Html);   // school1 does not answer the second survey
            // The second login posts to survey 4 with the refused reply's hidden fields and
            // succeeds for school2.
            school.PostBack("WebResear/Login.aspx?ResearId=4", "name", "school2", "password", "school", "logon", "登录");
            Assert.Contains("window.returnValue = 1", school.Html);
            Assert.Contains("<p>办学条件</p>", school.Get("WebResear/ViewFirst.aspx"));

            // IsSaved=1 keeps the answers without submitting them, so the view page shows them in
            // its Check field.
            Assert.Equal("保存成功！", Vote(school, "WebResear/WebResearVote.aspx?IsSaved=1", "4=", "*3101|<ID%3103%ID>=<Text%%Text>|*3102||"));
            Assert.Contains("id=\"Check\" type=\"hidden\" value=\"3101=3103@\"", school.Get("WebResear/ViewFirst.aspx"));
            // The submit changes the answer to the first question and adds a text answer of 900,
            // which the view then shows.
            Assert.Equal("投票成功！", Vote(school, "WebResear/WebResearVote.aspx?IsShowResult=0", "4=",
                "*3101|<ID%3102%ID>=<Text%%Text>|*3102|<ID%3104%ID>&<Text%900%Text>|"));
            string view = school.Get("WebResear/ViewFirst.aspx");
            Assert.Contains("id=\"Save\" style=\"display:none\"", view);   // submitted: no saving again
            Assert.Contains("value=\"3104=900@\"", view);
            // An account that is not an administrator cannot open another user's questionnaire.
            Assert.Contains("alert('请使用管理员帐户查看！')", school.Get("WebResear/ViewFirst.aspx?userId=3002"));
            // A session that never logged in cannot submit this survey.
            Assert.Equal("提交此投票需要登录！", Vote(new Site(), "WebResear/WebResearVote.aspx", "4=", "*3101|<ID%3101%ID>=<Text%%Text>|*3102||"));
        }

        [Fact]
        public void TheSurveyRegistrationStopsAtTheLicenceAndKeepsOneRowAPhone()
        {
            // IsSupportTasks reads the refused licence's empty function code: the page goes no further
            Site visitor = new Site();
            visitor.Get("BigResearVerify.aspx");
            // Send keeps the error response of a WebException, so Status and Html hold the 500
            // page rather than throwing.
            Assert.Equal(500, visitor.Status);
            Assert.Contains("IsSupportTasks", visitor.Html);
            // what Sure and Submit do behind it
            Assert.Equal(3002, (int)new GetData().BigResearVerify("13800003002").Tables[0].Rows[0]["pkId"]);
            // "139" plus eight digits from the tick count gives an eleven-digit number that is new
            // on each run: Ticks % 100000000 is 0 to 99999999, padded to eight digits.
            string phone = "139" + (DateTime.Now.Ticks % 100000000).ToString("00000000");
            Assert.Empty(new GetData().BigResearVerify(phone).Tables[0].Rows);
            new ModifyData().InsertBigResear("西城区", "长安街2号", "100031", "周敏", "学生会", "主席", phone, "2026", "12", "13", "2,1");
            // The insert leaves exactly the row this phone now finds, whose pkId reads back the
            // name.
            int pkId = (int)new GetData().BigResearVerify(phone).Tables[0].Rows[0]["pkId"];
            Assert.Equal("周敏", new GetData().BigResearAllInfo(pkId).Tables[0].Rows[0]["Name"]);
            Assert.Equal(new DateTime(2027, 6, 30), new GetData().BigResearDate().Tables[0].Rows[0]["Date"]);
        }
    }
}
