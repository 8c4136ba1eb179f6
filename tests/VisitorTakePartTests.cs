/*
 * Exercises the channel page of menu 4000 and the user pages behind its modules, each visitor a
 * new Site session whose Get fills the page that PostBack resends. Stored results are checked in
 * the database, by GetData calls or by parameterised SQL on UserApply and messageBoard. Titles,
 * units and player names carry the tick count so repeated runs find their own rows; the Flash game
 * test clears its game's scores first, and the sensitive-word test deletes its words in a finally
 * block.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using DataAccess;
using DataAccess.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A visitor takes part: the message board and Q&A, sign-up forms, user applications, downloads,
    /// shared news, Flash game scores and contributions (the channel 参与频道, menu 4000, of the seed).
    /// </summary>
    public class VisitorTakePartTests
    {
        const string Channel = "index.aspx?pkId=4000";

        /// <summary>The name of the channel page's field whose name ends in "$" + id.</summary>
        static string Field(Site site, string id)
        {
            return Regex.Match(site.Html, "name=\"([^\"]*\\$" + Regex.Escape(id) + ")\"").Groups[1].Value;
        }

        /// <summary>
        /// Each call reads the channel in a new session and posts the sign-up module's xm, sfzh and
        /// nl fields with its button, returning the reply for its alert text.
        /// </summary>
        static string SignUp(string name, string idNumber)
        {
            Site site = new Site();
            site.Get(Channel);
            return site.PostBack(Channel, Field(site, "xm"), name, Field(site, "sfzh"), idNumber, Field(site, "nl"), "9",
                Field(site, "btnSignUp"), "提交");
        }

        [Fact]
        public void ChannelDrawsTheVisitorModules()
        {
            // Links are compared in their markup form, with &amp; in the query string.
            string html = new Site().Get(Channel);

            Assert.Contains("user/AddMessageBoard.aspx?bigClassId=4020&amp;menuId=4020", html);   // messageBoard
            Assert.DoesNotContain("待审核的留言", html);              // held for audit
            Assert.DoesNotContain("成绩查询", html);                  // secret
            Assert.Contains("一月二十日开始。", html);                // askAnswer
            Assert.Contains("downloadFile.aspx?pkId=4001", html);     // download
            Assert.Contains("$UserApplySave", html);                  // userApply
            Assert.Contains("请各校做好寒假安全教育", html);          // shareNews: the stand-in's article, by its subheading
            Assert.Contains("newsInfo.aspx?pkId=2&amp;template=sharenews", html);
        }

        [Fact]
        public void SharedArticleComesFromTheSharingHost()
        {
            string html = new Site().Get("newsInfo.aspx?pkId=2&template=sharenews");
            Assert.Contains("请各校在放假前开展安全教育。", html);
        }

        [Fact]
        public void SignUpIsStoredInTheFormsOwnTable()
        {
            // Eighteen digits of the tick count give a value in the unique field that differs from
            // run to run.
            string idNumber = DateTime.Now.Ticks.ToString().Substring(0, 18);
            string html = SignUp("测试学生", idNumber);
            Assert.Contains("提交成功！", html);
            Assert.DoesNotContain("提交失败", html);

            // The form's rows live in its own table, SignUp_4050, searched here by sfzh.
            DataTable rows = new GetData().SignUpTableByStringField("SignUp_4050", "sfzh", idNumber).Tables[0];
            Assert.Equal(1, rows.Rows.Count);
            Assert.Equal("测试学生", rows.Rows[0]["xm"]);
            // nl is stored as a number: the posted "9" reads back as the integer 9.
            Assert.Equal(9, rows.Rows[0]["nl"]);
        }

        [Fact]
        public void SignUpRefusesAnEmptyRequiredFieldAndATakenUniqueOne()
        {
            Assert.Contains("姓名不能为空！", SignUp("", "110101209912310099"));
            Assert.Contains("身份证号输入已经存在！", SignUp("李四", "110101201001010011"));   // the seeded sign-up's
            // The refused sign-up with the empty name stored nothing under its number.
            Assert.Equal(0, new GetData().SignUpTableByStringField("SignUp_4050", "sfzh", "110101209912310099").Tables[0].Rows.Count);
        }

        [Fact]
        public void UserApplicationIsSaved()
        {
            // The unit name is made unique so the query finds only this run's row.
            string unit = "申请单位" + DateTime.Now.Ticks;
            Site site = new Site();
            site.Get(Channel);
            string html = site.PostBack(Channel, Field(site, "UnitName"), unit, Field(site, "UserName"), "applicant",
                Field(site, "Password"), "secret123", Field(site, "UnitType"), "2", Field(site, "AllowSendSms"), "1",
                Field(site, "AllowSmsRemind"), "0", Field(site, "UserApplySave"), "提交申请");

            Assert.Contains("保存成功!", html);
            // The row is read straight from UserApply with a parameter, since no page shows
            // applications.
            DataTable rows = DataAccess.Database.ExecuteDataset(CommandType.Text, "SELECT * FROM UserApply WHERE UnitName = @u",
                new[] { DataAccess.Database.MakeInParam("@u", SqlDbType.VarChar, 150, unit) }).Tables[0];
            Assert.Equal("applicant", rows.Rows[0]["UserName"]);
            Assert.Equal(2, rows.Rows[0]["UnitType"]);
        }

        const string Board = "User/addMessageBoard.aspx?bigClassId=4020&menuId=4020";

        /// <summary>A visitor's post to the board, the picture code read as a person reads it.</summary>
        static string Post(string title, string content)
        {
            return Post(new Site(), title, content);
        }

        static string Post(Site site, string title, string content)
        {
            // Passes the board page, the name of the code field and the refusal text, then the
            // form's fields as name, value pairs, with Save as the click.
            return PictureCode.PostBack(site, Board, "UserVerifyCode", ">验证码错误<", "AuthorTextBox", "访客", "TelTextBox", "010-1",
                "EmailTextBox", "guest@example.org", "TitleTextBox", title, "ContentTextBox", content, "Save", "添 加");
        }

        static DataTable Messages(string title)
        {
            // Messages are found by their exact title, which each test makes unique with the tick
            // count.
            return DataAccess.Database.ExecuteDataset(CommandType.Text, "SELECT * FROM messageBoard WHERE title = @t",
                new[] { DataAccess.Database.MakeInParam("@t", SqlDbType.VarChar, 100, title) }).Tables[0];
        }

        [Fact]
        public void AnonymousPostIsStoredAndHeldForAudit()
        {
            string title = "匿名留言" + DateTime.Now.Ticks;
            string html = Post(title, "留言内容");

            // the seeded rules audit anonymous posts (isAnonymityAuditing 1): stored unchecked, not shown
            Assert.Contains("<script>location='success.aspx?message=0'</script>", html);
            Assert.Contains("等待审核通过后将发布到网上", new Site().Get("User/success.aspx?message=0"));
            DataRow row = Messages(title).Rows[0];
            // checked 0 marks the post as waiting for audit, and the channel does not list it.
            Assert.Equal(0, row["checked"]);
            Assert.Equal(4020, row["bigClassId"]);
            Assert.DoesNotContain(title, new Site().Get(Channel));
        }

        [Fact]
        public void SignedInUsersPostIsShownAtOnce()
        {
            // the seeded rules do not audit registered users (isRegisterAuditing 0)
            string title = "会员留言" + DateTime.Now.Ticks;
            Site member = EditorSession.SignIn("editor", "editor");
            // A registered member's post goes to the success page with message=1.
            Assert.Contains("<script>location='success.aspx?message=1'</script>", Post(member, title, "会员的留言"));
            // Only the text inside the info span is compared, not the surrounding page.
            Assert.Equal("恭喜您，信息发布成功！", Regex.Match(member.Get("User/success.aspx?message=1"), "<span id=\"info\">(.*?)</span>").Groups[1].Value);
            DataRow row = Messages(title).Rows[0];
            Assert.Equal(1, row["checked"]);
            Assert.Contains(title, new Site().Get(Channel));
        }

        static void Words(string method, string words)
        {
            // The SOAP envelope is built by hand with the service's key, and the SOAPAction header
            // is sent in quotes; words must already be XML for the method's body.
            new Site().Send("Service/SensitiveWordMonitor.asmx", "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<" + method + " xmlns=\"http://www.galdaza.example/WebService\">" + words + "<key>" + SensitiveWords.GetKey() + "</key>"
                + "</" + method + "></soap:Body></soap:Envelope>", "\"http://www.galdaza.example/WebService/" + method + "\"");
        }

        [Fact]
        public void SensitiveWordsRefuseAPostOrMaskIt()
        {
            // the monitor is on in the seed; the platform adds three words through Service/SensitiveWordMonitor
            Words("Insert", "<xml>" + System.Net.WebUtility.HtmlEncode("<SensitiveWords><w><ID>part2w3</ID><Level>3</Level><Word>禁词甲四</Word></w>"
                + "<w><ID>part2w2</ID><Level>2</Level><Word>屏词乙四</Word></w><w><ID>part2w1</ID><Level>2</Level><Word>屏词丙四</Word></w>"
                + "</SensitiveWords>") + "</xml>");
            try
            {
                string refused = "含禁词甲四的留言" + DateTime.Now.Ticks;
                // A level-3 word refuses the post and names the word; nothing is stored.
                Assert.Contains("对不起，您发的信息中存在敏感词(禁词甲四)!", Post(refused, "内容"));
                Assert.Equal(0, Messages(refused).Rows.Count);

                string masked = "含屏词乙四的留言" + DateTime.Now.Ticks;
                Assert.Contains("success.aspx", Post(masked, "屏词乙四和屏词丙四出现在内容里"));
                // The title was masked too, so the row is found under the title with its
                // four-character word as "****".
                DataRow row = Messages(masked.Replace("屏词乙四", "****")).Rows[0];
                Assert.Equal("****和****出现在内容里", row["Content"]);    // every level-2 word, not only the first
            }
            finally
            {
                // Each word is deleted by its own ID, so none of them stays for later tests.
                Words("Delete", "<id>part2w3</id>");
                Words("Delete", "<id>part2w2</id>");
                Words("Delete", "<id>part2w1</id>");
            }
        }

        [Fact]
        public void PostWithAWrongPictureCodeIsRefused()
        {
            Site site = new Site();
            site.Get("User/addMessageBoard.aspx?bigClassId=4020&menuId=4020");
            string html = site.PostBack("User/addMessageBoard.aspx?bigClassId=4020&menuId=4020", "AuthorTextBox", "测试",
                "TelTextBox", "1", "EmailTextBox", "t@example.org", "TitleTextBox", "错误验证码的留言", "ContentTextBox", "内容",
                "UserVerifyCode", "00000", "Save", "添 加");

            // A wrong code keeps the visitor on the form with the error and no redirect to
            // success.aspx.
            Assert.Contains("验证码错误", html);
            Assert.DoesNotContain("success.aspx", html);
        }

        [Fact]
        public void SecretMessageOpensOnlyWithItsNumberAndPassword()
        {
            string shown = new Site().Get("User/MessageBoardDetail.aspx?name=mb4004&pwd=pw4004");
            Assert.Contains("孩子的期中成绩如何查询？", shown);
            Assert.Contains("请携带学生证到教务处查询。", shown);

            // A wrong password gets the error message and none of the message's answer.
            string refused = new Site().Get("User/MessageBoardDetailNew.aspx?name=mb4004&pwd=wrong");
            Assert.Contains("查询出错，您没有权限，或查询帐号有误!", refused);
            Assert.DoesNotContain("请携带学生证到教务处查询。", refused);
        }

        [Fact]
        public void DownloadIsCountedAndTheSearchPageOnlyServesTheInnerNetwork()
        {
            // The count is read before the download, so earlier runs' clicks do not matter.
            int before = Clicks(4003);

            Assert.Contains("window.location.href='/images/uploadfiles/shuxue8-3.ppt'", new Site().Get("downloadFile.aspx?pkId=4003"));
            Assert.Equal(before + 1, Clicks(4003));
            // An unknown pkId gives a page with no redirect to a file.
            Assert.DoesNotContain("window.location", new Site().Get("downloadFile.aspx?pkId=4999"));
            // jak.aspx answers only 172.16.0.0-172.31.0.0; this machine is 127.0.0.1
            Assert.StartsWith("访问受限", new Site().Get("jak.aspx?bigClassPkId=4030"));
        }

        static int Clicks(int pkId)
        {
            int records = 0, pages = 0;
            // The where clause joins ResourceList to ResourceClick for download special 4030 and
            // one pkId; page 1 with ten rows holds the single match.
            return Convert.ToInt32(new GetData().DownloadFileListBypkId("ResourceList.pkId = ResourceClick.ResourceId and DownloadSpecialId=4030"
                + " and ResourceList.pkId=" + pkId, 1, 10, ref records, ref pages).Tables[0].Rows[0]["Click"]);
        }

        static string Score(Site player, int score)
        {
            // Score posts bh and Score straight to the page without reading it first, so no hidden
            // fields go with them; the reply is plain text.
            return player.Post("flashGameAddScores.aspx?OptionType=1",
                new System.Collections.Generic.Dictionary<string, string> { { "bh", "4999" }, { "Score", score.ToString() } });
        }

        static Site Player(string name)
        {
            Site player = new Site();
            // The login is tied to this session's cookies: a new Site that never called it gets
            // denglu=buok for its score.
            player.Send("Service/FlashGameGetRankService.asmx", "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + "<SetFlashUserLogin xmlns=\"http://tempuri.org/\"><userName>" + name + "</userName><userId>" + name + "</userId>"
                + "</SetFlashUserLogin></soap:Body></soap:Envelope>", "\"http://tempuri.org/SetFlashUserLogin\"");
            return player;
        }

        [Fact]
        public void ScoreIsRankedAmongTheBestScoresOfTheGame()
        {
            string suffix = DateTime.Now.Ticks.ToString();
            // The game's earlier records are deleted, so ranks start from these two players.
            DataAccess.Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM FlashGameScoreRecord WHERE gameId = 4999");
            Site first = Player("a" + suffix), second = Player("b" + suffix);

            Assert.Equal("paiming=1&denglu=ok", Score(first, 900));
            Assert.Equal("paiming=1&denglu=ok", Score(second, 950));
            Assert.Equal("paiming=2&denglu=ok", Score(first, 920));     // second's 950 is higher
            Assert.Equal("paiming=2&denglu=ok", Score(first, 100));     // a lower score keeps the best one
            // Only the best score is kept: 920, not the later 100.
            Assert.Equal(920, new GetData().FlashGameGetScoreRecord(4999, "a" + suffix).Tables[0].Rows[0]["score"]);
            // ranking points: 60 for the first 900 (rank 1), 55 for 920 (rank 2), none for 100
            Assert.Equal(115, Convert.ToInt32(new GetData().FlashGameGetScore(4999, "a" + suffix).Tables[0].Rows[0]["TotalScore"]));
            Assert.Equal("denglu=buok", Score(new Site(), 500));
        }

        [Fact]
        public void ContributionAndItsRemarksAreShown()
        {
            // Page 2 shows the second week's entry only, with a link back to page 1.
            string paged = new Site().Get("User/ShwContribute.aspx?pkId=4002&pageIndex=2");
            Assert.Contains("第二周：交流。", paged);
            Assert.DoesNotContain("第一周：选书。", paged);
            Assert.Contains("ShwContribute.aspx?pkId=4002&pageIndex=1", paged);
            Assert.Contains("运动会于周五举行。", new Site().Get("ShowContribute.aspx?pkId=4001"));
            foreach (string remark in new string[] { "User/viewAuditRemark.aspx?pkId=4002", "User/viewSiteAuditRemark.aspx?pkId=4001" })
            {
                Site visitor = new Site();
                visitor.Get(remark);
                // Remark pages send an anonymous visitor to the login page.
                Assert.Equal("/User/login.aspx", visitor.Reached.AbsolutePath);
            }
            // A signed-in session sees the site's audit remark.
            Assert.Contains("请附上照片。", EditorSession.SignIn().Get("User/viewSiteAuditRemark.aspx?pkId=4001"));
        }
    }
}
