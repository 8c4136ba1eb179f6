using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DataAccess.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The customer pages under Customize/ and Service/GetXmlFileWithUrl.aspx, over the rows of
    /// the 阅读频道 columns.
    /// </summary>
    public class CustomizePageTests
    {
        [Fact]
        public void FileDeliveryAsksAVisitorToSignInFirst()
        {
            // A new Site carries no session cookie, so the page answers with the sign-in alert
            // instead of the delivery form.
            string html = new Site().Get("Customize/GarneTia/CymeVo.aspx?pkId=2001");

            Assert.Contains("alert('请先登录')", html);
            Assert.DoesNotContain("读者分发文件", html);
        }

        /// <summary>A member signed in on User/Login.aspx, the code read from its picture.</summary>
        static Site Member(string name)
        {
            // The name is given as both the user name and the password.
            return EditorSession.SignIn(name, name);
        }

        /// <summary>Posts the file delivery page back with a file in AddFile and the upload button.</summary>
        static string Upload(Site member, string fileName, string content)
        {
            StringBuilder body = new StringBuilder();
            // The hidden fields come from member.Html, so it must hold the delivery page when this
            // is called. That is why the tests put the saved page back before each upload.
            Dictionary<string, string> fields = Site.HiddenFields(member.Html);
            fields["AddSave"] = "上传";
            foreach (KeyValuePair<string, string> field in fields)
            {
                // The boundary "B" must not occur in any field value, or the part would end early.
                body.Append("--B\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
            }
            // The file part goes last, and "--B--" closes the body.
            body.Append("--B\r\nContent-Disposition: form-data; name=\"AddFile\"; filename=\"" + fileName + "\"\r\n"
                + "Content-Type: application/octet-stream\r\n\r\n" + content + "\r\n--B--\r\n");
            return member.Send("Customize/GarneTia/CymeVo.aspx?pkId=2001", "multipart/form-data; boundary=B", body.ToString(), null);
        }

        [Fact]
        public void RecipientDownloadsTheFileAndUploadsHisOfTheSameType()
        {
            Site member = Member("reader3");
            Assert.Contains("读者分发文件", member.Get("Customize/GarneTia/CymeVo.aspx?pkId=2001"));
            // Each postback replaces member.Html, so the delivery page is kept here and restored
            // before every later post.
            string page = member.Html;

            // The download answers with the delivered file's content as the whole body, not with
            // an HTML page.
            Assert.Equal("读者分发文件：请填写后上传。\n", member.PostBack("Customize/GarneTia/CymeVo.aspx?pkId=2001", "DownloadFile", "下载"));
            member.Html = page;
            // A .txt file is refused because the upload must have the same type as the delivered
            // file.
            Assert.Contains("alert('文件格式不正确!')", Upload(member, "filled.txt", "填好的文件"));
            member.Html = page;
            Assert.Contains("alert('上传成功!')", Upload(member, "filled.doc", "填好的文件"));

            // The upload is saved four directories above the test binaries, under
            // images/CymeVo/<pkId>/. It is deleted afterwards so the next run starts without it.
            string saved = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../001_Web/src/images/CymeVo/2001/读者三学校.doc");
            Assert.Equal("填好的文件", File.ReadAllText(saved));
            File.Delete(saved);
            // A successful upload marks only this recipient's row as submitted.
            Assert.True(CymeVo.Get(2001).Users.Find(u => u.UserName == "reader3").IsSubmit);
        }

        [Fact]
        public void FileDeliveryRefusesOthersAndEndedFiles()
        {
            // reader2 is not a recipient of file 2001, so both the download and the upload are
            // refused.
            Site other = Member("reader2");
            other.Get("Customize/GarneTia/CymeVo.aspx?pkId=2001");
            string page = other.Html;

            Assert.Contains("alert('您无权下载此文件!')", other.PostBack("Customize/GarneTia/CymeVo.aspx?pkId=2001", "DownloadFile", "下载"));
            other.Html = page;
            Assert.Contains("alert('您无权上传文件!')", Upload(other, "filled.doc", "填好的文件"));
            // File 2002 has ended, so even opening its page gives the alert.
            Assert.Contains("alert('已经结束!')", other.Get("Customize/GarneTia/CymeVo.aspx?pkId=2002"));
        }

        [Fact]
        public void ArticleStatisticsCountsEachUsersRowsInTheChosenColumns()
        {
            Site visitor = new Site();
            // Replacing every tag with a space turns the table cells into whitespace-separated
            // tokens the patterns can match.
            string html = Regex.Replace(visitor.Get("Customize/raltania/Stat.aspx?bigClassId=2001,2002"), "<[^>]*>", " ");

            Assert.Matches("读者一\\s+3\\s+2", html);      // three rows, two passed
            Assert.Matches("读者三\\s+1\\s+1", html);
            // The totals add up the user rows: 2 users, 3 + 1 = 4 articles, 2 + 1 = 3 passed.
            Assert.Matches("用户数\\s+2\\s+文章数\\s+4\\s+通过数\\s+3", html);

            // The statistics button redirects to a plain GET. The redirect carries only the chosen
            // column 2001 and the start date as st.
            visitor.PostBack("Customize/raltania/Stat.aspx?bigClassId=2001,2002", "txtStartDate", "2000-01-01", "txtEndDate", "",
                "Username", "读者一", "ResultValueList", "2001", "Button2", "统计");
            Assert.Contains("Customize/raltania/Stat.aspx?bigClassId=2001&st=", visitor.Reached.PathAndQuery);
            Assert.Matches("读者一\\s+3\\s+2", Regex.Replace(visitor.Html, "<[^>]*>", " "));
            // Filtering by Username leaves out the other user's row.
            Assert.DoesNotContain("读者三", visitor.Html);

            // An unknown user name gives the no-record message, not an empty table.
            Assert.Contains("未找到相应的记录！", new Site().Get("Customize/raltania/Stat.aspx?bigClassId=2001&un=nobody"));
        }

        [Fact]
        public void MobilePlayerEmbedsTheMediaFileAtTheGivenSize()
        {
            // AutoStart=true comes back as "True", the Boolean's own spelling.
            string html = new Site().Get("Customize/mobile/media.aspx?pkId=2118&Width=200&Height=150&AutoStart=true&GradeId=1&GateId=1");

            // The media address is made absolute on the site's own host and port.
            Assert.Contains("<embed src=\"http://127.0.0.1:", html);
            Assert.Contains("images/uploadfiles/read.mp3\" autostart=\"True\" height=150 width=200>", html);
            // An unknown pkId renders the page without any player.
            Assert.DoesNotContain("<embed", new Site().Get("Customize/mobile/media.aspx?pkId=99999&GradeId=1&GateId=1"));
        }

        [Fact]
        public void PictureFeedListsThePassedPicturesOfTheColumn()
        {
            string html = new Site().Get("Customize/torsanex/PicNews2.aspx?BigClassID=2002&PageSize=5");

            Assert.Contains("读者图片新闻一", html);
            Assert.Contains("images/uploadfiles/read2.jpg", html);
            // Pictures that are not yet passed are left out of the feed.
            Assert.DoesNotContain("未审核的图片新闻", html);
            // PageSize=0 lists no items at all.
            Assert.DoesNotContain("读者图片新闻", new Site().Get("Customize/torsanex/PicNews2.aspx?BigClassID=2002&PageSize=0"));
        }

        [Fact]
        public void OnlineAccountsListThePassportAccountsSignedIn()
        {
            // the passport's login (the sign-in stand-in), reached as PPService sends a visitor there (auth: MD5 of
            // the application's password, id, page and root), sends him back to PPLogin/Login.aspx with a ticket
            string page = Site.Url("index.aspx");
            // BitConverter gives upper-case hex pairs joined by dashes. Removing the dashes and
            // lowering the case yields 32 lower-case hex characters.
            string auth = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(
                Encoding.UTF8.GetBytes("sbw-pass1" + page + "1"))).Replace("-", "").ToLower();
            // The arguments are name/value pairs. Post returns the address the passport sends the
            // visitor back to.
            string back = SignInServer.Post("login", "server", "1", "url", page, "root", "1", "auth", auth, "loginName", "passer", "password", "passer");
            Site member = new Site();
            // Following that address with a fresh Site signs this session in through the ticket.
            SignInServer.Follow(member, back);

            // A separate, signed-out Site still sees the account, so the list is not tied to the
            // caller's session.
            Assert.Contains("pp-passer", new Site().Get("Customize/torsanex/GetOnlineAccountIds.aspx"));
            member.Get("PPLogin/Loginout.aspx?ticket=" + SignInServer.Ticket(back, "ticket"));     // this session's entry goes
        }

        [Fact]
        public void RemoteXmlIsFetchedOnlyOverHttp()
        {
            // The target URL has its own query string, so it must be escaped to stay a single
            // parameter.
            string rss = new Site().Get("Service/GetXmlFileWithUrl.aspx?url=" + Uri.EscapeDataString(Site.Url("Rss.aspx?id=2001&count=2")));

            Assert.StartsWith("<?xml", rss);
            Assert.Contains("<title>读者新闻一</title>", rss);
            // A non-HTTP scheme yields an empty body instead of the file.
            Assert.Equal("", new Site().Get("Service/GetXmlFileWithUrl.aspx?url=file:///etc/hostname"));
            // Port 1 refuses the connection. The failure yields an empty body, not an error page.
            Assert.Equal("", new Site().Get("Service/GetXmlFileWithUrl.aspx?url=http://127.0.0.1:1/none.xml"));
        }
    }
}
