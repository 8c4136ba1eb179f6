using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Net;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Web services: SOAP 1.1 and JSON calls to Service/*.asmx on the seed (the
    /// portal PortalA allowed for ArticleInput into the column 3001, the visitor zhangsan, the Flash game
    /// 1, the messages forwarded to zhangsan, the school accounts).
    /// </summary>
    public class WebServicesTests
    {
        const string Common = "http://www.galdaza.com/WebService";
        const string Tempuri = "http://tempuri.org/";

        /// <summary>A SOAP 1.1 call of a method of Service/<paramref name="service"/> with its parameters
        /// (name, value...); gives the inner XML of the response element.</summary>
        public static string Soap(Site site, string service, string method, string ns, params string[] parameters)
        {
            StringBuilder body = new StringBuilder();
            // Parameters are name and value pairs; a trailing name without a value is ignored.
            // Only values are encoded, so names must be valid element names.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                body.Append("<" + parameters[i] + ">" + WebUtility.HtmlEncode(parameters[i + 1]) + "</" + parameters[i] + ">");
            }
            // A SOAP 1.1 envelope, with the method element in the service's namespace.
            string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + "<soap:Body><" + method + " xmlns=\"" + ns + "\">" + body + "</" + method + "></soap:Body></soap:Envelope>";
            string response = site.Send("Service/" + service, "text/xml; charset=utf-8", envelope, ns.TrimEnd('/') + "/" + method);
            // A self-closing response element leaves the group empty. Decoding turns encoded text
            // such as "&lt;" back into markup; with Singleline the match runs across lines up to
            // the last closing tag.
            return WebUtility.HtmlDecode(Regex.Match(response, "<" + method + "Response[^>]*?(?:/>|>(.*)</" + method + "Response>)", RegexOptions.Singleline).Groups[1].Value);
        }

        static string Result(Site site, string method, params string[] parameters)
        {
            // Removes the opening, closing or self-closing Result element and leaves the bare
            // value, so an empty result "<XResult />" becomes "".
            return Regex.Replace(Soap(site, "CommonService.asmx", method, Common, parameters), "</?" + method + "Result */?>", "");
        }

        // a portal's answer to GetTicket: the ticket decrypted with the shared key, its own code added
        static string Ticket(Site portal, string code)
        {
            // The portal proves it holds the shared key by decrypting the ticket, adding its own
            // code and encrypting the whole string again.
            SystemFramework.CryptionData des = new SystemFramework.CryptionData();
            return des.Encrypto(des.Decrypto(Result(portal, "GetTicket", "regServiceCode", code)) + "," + code + "@1");
        }

        [Fact]
        public void APortalRegistersAndPostsAnArticleThatWaitsForAudit()
        {
            Site portal = new Site();
            Assert.Equal("ServiceCode=ArticleInput,ServiceName=文章录入@ServiceCode=BBSInput,ServiceName=论坛内容", Result(portal, "GetServiceList"));
            string code = "Portal" + DateTime.Now.Ticks;
            string ticket = Ticket(portal, code);
            // -1 on the first registration, -6 when the same service is registered again, -7 for
            // an unknown service.
            Assert.Equal("-1", Result(portal, "RegisterService", "serviceCode", "ArticleInput", "ticket", ticket));
            Assert.Equal("-6", Result(portal, "RegisterService", "serviceCode", "ArticleInput", "ticket", ticket));
            Assert.Equal("-7", Result(portal, "RegisterService", "serviceCode", "NoSuchService", "ticket", ticket));
            // A ticket of the same shape built by hand is refused with -4 because its time part is
            // old.
            string stale = new SystemFramework.CryptionData().Encrypto("SBW@1/1/2020 0:00:00," + code + "@1");
            Assert.Equal("-4", Result(portal, "RegisterService", "serviceCode", "BBSInput", "ticket", stale));
            Assert.Equal("", Result(portal, "GetServiceClassList", "serviceCode", "ArticleInput", "ticket", ticket)); // not yet allowed

            // PortalA is the seeded portal allowed to post into column 3001; a newly registered
            // code has no column yet.
            ticket = Ticket(portal, "PortalA");
            Assert.Equal("站内新闻,3001", Result(portal, "GetServiceClassList", "serviceCode", "ArticleInput", "ticket", ticket));
            Assert.Equal("-8", Result(portal, "GetServiceClassList", "serviceCode", "NoSuchService", "ticket", ticket));
            // The body travels as Base64 of its UTF-8 bytes.
            string body = Convert.ToBase64String(Encoding.UTF8.GetBytes("<p>门户的文章</p>"));
            // An annex is given as "address,name"; the site fetches the file into its upload
            // folder and links it below the body.
            string id = Result(portal, "PostArticle", "serviceCode", "ArticleInput", "ticket", ticket, "title", "门户文章",
                "body", body, "annex", Site.Url("Service/ServiceList.xml") + ",清单.doc", "username", "zhangsan", "id", "0",
                "datetime", "2026-12-10 10:00", "classId", "3001");
            DataRow news = new GetData().NewsByPkId(Convert.ToInt32(id), 1, 1).Tables[0].Rows[0];
            Assert.Equal("门户文章", news["intactTitle"]);
            // A posted article is stored unpassed and waits for audit.
            Assert.Equal(0, Convert.ToInt32(news["passed"]));
            Assert.StartsWith("<p>门户的文章</p><br><div align='right'>", news["content"].ToString());
            Assert.Contains("/images/uploadfiles/", news["content"].ToString());
            // -3 for an unknown user name.
            Assert.Equal("-3", Result(portal, "PostArticle", "serviceCode", "ArticleInput", "ticket", ticket, "title", "x", "body", body,
                "annex", "", "username", "nobody", "id", "0", "datetime", "", "classId", "3001"));
            Assert.Equal("-2", Result(portal, "PostArticle", "serviceCode", "ArticleInput", "ticket", ticket, "title", "x", "body", body,
                "annex", "", "username", "zhangsan", "id", "0", "datetime", "", "classId", "3002"));   // a column not given to it
            Assert.Equal("-4", Result(portal, "PostArticle", "serviceCode", "ArticleInput", "ticket", stale, "title", "x", "body", body,
                "annex", "", "username", "zhangsan", "id", "0", "datetime", "", "classId", "3001"));

            // The office variant also creates the user from the given details and records unit and
            // department as the source.
            string office = Result(portal, "PostArticleForOffice", "serviceCode", "ArticleInput", "ticket", ticket, "title", "办公通知",
                "body", body, "annex", Site.Url("Service/ServiceList.xml") + ",通知.xls", "username", "zhaoliu", "id", "0", "datetime", "2026-12-12 09:00", "classId", "3001",
                "userpwd", "zl123", "realname", "赵六", "sex", "1", "unitName", "第一中学", "departmentName", "教务处", "isListTitle", "1");
            news = new GetData().NewsByPkId(Convert.ToInt32(office), 1, 1).Tables[0].Rows[0];
            Assert.Equal("第一中学,教务处", news["CopyFrom"]);
            Match annex = Regex.Match(news["content"].ToString(), "^<p>门户的文章</p><br><div align='right'><IMG src=\"/editor/sysimage/file/xls.gif\" border=0><A href=\"http://[^/]+/(images/uploadfiles/[^\"]+)\" target=_blank>通知.xls</A></div>$");
            // The stored copy has the same content as the file it was fetched from.
            Assert.Equal(portal.Get("Service/ServiceList.xml"), portal.Get(annex.Groups[1].Value));   // fetched
            Assert.Equal("赵六", new GetData().UsersByName("zhaoliu").Tables[0].Rows[0]["fullName"]);

            Result(portal, "RemoveTicket", "ticket", ticket);
            // A removed ticket is refused like a stale one.
            Assert.Equal("-4", Result(portal, "GetServiceClassList", "serviceCode", "ArticleInput", "ticket", ticket));
            Assert.DoesNotContain("zhaoliu", Result(portal, "GetOnlineAccountIds"));   // posting signs nobody in
        }

        [Fact]
        public void MessagesForwardedToAUserAreCountedByColumn()
        {
            Site site = new Site();
            // CommonService separates fields with "&" and URL-encodes the link.
            Assert.StartsWith("校长信箱&3002&2&http%3a%2f%2flocalhost%2fuser%2fmanagemessageBoard.aspx%3ftype%3d3002%26menuId%3d3002",
                Result(site, "GetForwardMessagesByAccountId", "AccountName", "zhangsan", "Status", "0"));
            // ForwardMessageService separates fields with "^" and ends each row with "@".
            Assert.Contains("校长信箱^3002^2^@", Soap(site, "ForwardMessageService.asmx", "GetForwardMessagesByAccountId", Tempuri, "AccountName", "zhangsan", "Status", "0"));
            // The JSON endpoint wraps its result in "d"; status 1 counts one message where status
            // 0 counted two.
            Assert.Equal("{\"d\":\"校长信箱^3002^1^@\"}", site.Send("Service/ForwardMessageService.asmx/GetForwardMessagesTotalCountByAccountId",
                "application/json; charset=utf-8", "{\"AccountName\":\"zhangsan\",\"Status\":1}", null));
            // An unknown account gives an empty, self-closing result.
            Assert.Equal("<GetForwardMessagesByAccountIdResult />", Soap(site, "ForwardMessageService.asmx", "GetForwardMessagesByAccountId", Tempuri, "AccountName", "nobody", "Status", "0"));
        }

        // only the rows of templates 32 and 63 (school1's 局长信箱) carry a link; it opens the forwarded
        // messages at Customize/torsanex/, which lead on to the unanswered ones and to the reply
        [Fact]
        public void OnlyACustomersColumnLinksToItsForwardedMessagesAndTheirReply()
        {
            Site site = new Site();
            string rows = Soap(site, "ForwardMessageService.asmx", "GetForwardMessagesByAccountId", Tempuri, "AccountName", "school1", "Status", "0");
            Assert.EndsWith("@校长信箱^3002^1^@</GetForwardMessagesByAccountIdResult>", rows);
            Assert.EndsWith("@校长信箱^3002^2^@\"}", site.Send("Service/ForwardMessageService.asmx/GetForwardMessagesTotalCountByAccountId",
                "application/json; charset=utf-8", "{\"AccountName\":\"school1\",\"Status\":1}", null));
            string link = Regex.Match(rows, "局长信箱\\^2998\\^1\\^http://[^/]+/(Customize/torsanex/messageForwardShow\\.aspx\\?type=2998&[^@]+)@").Groups[1].Value;
            int pkId;
            string row = EditorPublishTests.Row(site.Get(link), "招聘何时公布", out pkId);
            // Posting the row's reply control as the event target acts as a click on its reply
            // link.
            site.PostBack(link, "__EVENTTARGET", row + "reply");
            // Reached is the address after redirects, i.e. the reply page the click led to.
            Assert.Equal("/Customize/torsanex/replymessage.aspx", site.Reached.AbsolutePath);
            string reply = EditorPublishTests.Unique("一月公布");
            Assert.Contains("window.location.href=\"messageForwardShow.aspx?type=2998&", site.PostBack(site.Reached.PathAndQuery.TrimStart('/'), "ReContentTextBox", reply, "Save", "回 复"));
            Assert.Equal(reply, new GetData().MessageBoardByPkId(pkId, 1, -1).Tables[0].Rows[0]["reContent"]);
            // The href is decoded because "&" is written as "&amp;" in the markup.
            string unanswered = WebUtility.HtmlDecode(Regex.Match(site.Get(link), "id=\"NoReply\" href=\"(messageForwardShowReply.aspx[^\"]+)\"").Groups[1].Value);
            string noReply = site.Get("Customize/torsanex/" + unanswered);     // relative to the list
            Assert.Contains("职称评审", noReply);
            Assert.DoesNotContain("招聘何时公布", noReply);
        }

        [Fact]
        public void AUserSignsInAndOutThroughTheLoginService()
        {
            Site visitor = new Site();
            // Answer 3 means a wrong password.
            Assert.Contains(">3<", Soap(visitor, "LoginService.asmx", "CheckUserLogin", Tempuri, "userName", "zhangsan", "userPwd", "wrong"));
            Assert.Equal("{\"d\":[\"0\",\"\"]}", visitor.Send("Service/LoginService.asmx/CheckUserIsLogin", "application/json; charset=utf-8", "{}", null));
            // The name matches whatever its case.
            Assert.Contains(">1<", Soap(visitor, "LoginService.asmx", "CheckUserLogin", Tempuri, "userName", "ZhangSan", "userPwd", "zs3001"));
            Assert.Equal("{\"d\":[\"1\",\"zhangsan\"]}", visitor.Send("Service/LoginService.asmx/CheckUserIsLogin", "application/json; charset=utf-8", "{}", null));
            Soap(visitor, "LoginService.asmx", "LogOut", Tempuri);
            Assert.Equal("{\"d\":[\"0\",\"\"]}", visitor.Send("Service/LoginService.asmx/CheckUserIsLogin", "application/json; charset=utf-8", "{}", null));
            // an administrator's login needs the picture code of this session first
            Assert.Contains(">0<", Soap(visitor, "LoginService.asmx", "CheckAdminLogin", Tempuri, "userName", "admin", "userPwd", "admin", "verifyCode", "abcde"));
            Assert.Contains("<string>0</string>", Soap(visitor, "LoginService.asmx", "CheckAdminIsLogin", Tempuri));
            // Fetching the picture puts a new code into this session.
            string code = PictureCode.Read(visitor.GetBytes("Admin/verifyImg.aspx"));
            // Answer 2 means a wrong picture code.
            Assert.Contains(">2<", Soap(visitor, "LoginService.asmx", "CheckAdminLogin", Tempuri, "userName", "admin", "userPwd", "admin", "verifyCode", "zzzzz"));
            Assert.Contains(">0<", Soap(visitor, "LoginService.asmx", "CheckAdminLogin", Tempuri, "userName", "admin", "userPwd", "admin", "verifyCode", code));   // a code is read once
            Assert.Contains(">3<", AdminLogin(visitor, "wrong"));
            Assert.Contains(">1<", AdminLogin(visitor, "admin"));
            Assert.Contains("<string>1</string><string>admin</string>", Soap(visitor, "LoginService.asmx", "CheckAdminIsLogin", Tempuri));
            // The search matches by the start of the name.
            Assert.Equal("{\"d\":[{\"PkId\":3001,\"Name\":\"zhangsan\"}]}",
                visitor.Send("Service/LoginService.asmx/GetUserByFilter", "application/json; charset=utf-8", "{\"searchName\":\"zhangs\"}", null));
            Assert.Contains("<UserName>school2</UserName><FullName>第二中学</FullName>", Soap(visitor, "LoginService.asmx", "GetUserTrueNameByFilter", Tempuri, "searchName", "第二中"));
        }

        // CheckAdminLogin with the code of a new picture, read again while it is misread (answer 2)
        static string AdminLogin(Site visitor, string password)
        {
            string answer = null;
            // Up to three new pictures are read while the answer is 2; if all three are misread,
            // the last answer is returned.
            for (int i = 0; i < 3 && (answer == null || answer.Contains(">2<")); i++)
            {
                answer = Soap(visitor, "LoginService.asmx", "CheckAdminLogin", Tempuri, "userName", "admin", "userPwd", password,
                    "verifyCode", PictureCode.Read(visitor.GetBytes("Admin/verifyImg.aspx")));
            }
            return answer;
        }

        [Fact]
        public void AFlashGameRanksItsPlayersByTheirPoints()
        {
            Site game = new Site();
            // Each row is "id@name@points" followed by a space; topNumber caps the number of rows.
            Assert.Equal("<GetRankResult>3001@zhangsan@65 3002@lisi@60 </GetRankResult>", Soap(game, "FlashGameGetRankService.asmx", "GetRank", Tempuri, "GameId", "1", "topNumber", "10"));
            Assert.Equal("<GetRankResult>3001@zhangsan@65 </GetRankResult>", Soap(game, "FlashGameGetRankService.asmx", "GetRank", Tempuri, "GameId", "1", "topNumber", "1"));
            Assert.Contains(">65<", Soap(game, "FlashGameGetRankService.asmx", "GetScore", Tempuri, "GameId", "1", "userName", "zhangsan"));
            Assert.Contains(">0<", Soap(game, "FlashGameGetRankService.asmx", "GetScore", Tempuri, "GameId", "1", "userName", "nobody"));
            Assert.Contains(">0<", Soap(game, "FlashGameGetRankService.asmx", "SetFlashUserLogin", Tempuri, "userName", "zhangsan", "userId", "3001"));
        }

        [Fact]
        public void ThePlatformKeepsTheSensitiveWordsWithItsKey()
        {
            Site platform = new Site();
            string key = DataAccess.Model.SensitiveWords.GetKey();
            // A fixed id, so Get can find the word; it is deleted again at the end.
            string id = "D0000000000000000000000000000001";
            Soap(platform, "SensitiveWordMonitor.asmx", "Insert", "http://www.galdaza.example/WebService",
                "xml", "<SensitiveWords><W><ID>" + id + "</ID><Level>1</Level><Word>考试答案</Word></W></SensitiveWords>", "key", key);
            Assert.Equal("考试答案", DataAccess.Model.SensitiveWords.Get(id).Word);
            Soap(platform, "SensitiveWordMonitor.asmx", "Update", "http://www.galdaza.example/WebService",
                "xml", "<SensitiveWords><W><ID>" + id + "</ID><Level>3</Level><Word>考试真题答案</Word></W></SensitiveWords>", "key", key);
            Assert.Equal(3, DataAccess.Model.SensitiveWords.Get(id).Level);
            // Dropping the first character of the key makes it wrong.
            Soap(platform, "SensitiveWordMonitor.asmx", "Delete", "http://www.galdaza.example/WebService", "id", id, "key", key.Substring(1));
            Assert.NotNull(DataAccess.Model.SensitiveWords.Get(id));   // a wrong key changes nothing
            Soap(platform, "SensitiveWordMonitor.asmx", "Delete", "http://www.galdaza.example/WebService", "id", id, "key", key);
            Assert.Null(DataAccess.Model.SensitiveWords.Get(id));
        }

        [Fact]
        public void TheSchoolListPagesTheSchoolAccountsOfASurvey()
        {
            Site site = new Site();
            // With one school a page, page 2 of the two category-1 accounts holds the second one.
            string first = site.Send("Service/WebResear/SchoolVote.asmx/List", "application/json; charset=utf-8", "{\"pageSize\":1,\"pageIndex\":2,\"category\":1}", null);
            Assert.Contains("\"PageCount\":2,\"RecordCount\":2,\"List\":[{\"UserId\":3003", first);
            Assert.Contains("\"SchoolName\":\"第二中学\"", first);
            Assert.Contains("<RecordCount>1</RecordCount>", Soap(site, "WebResear/SchoolVote.asmx", "List", Tempuri, "pageSize", "10", "pageIndex", "1", "category", "2"));
        }
    }
}
