using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The customer pages under Customize/ and Service/GetXmlFileWithUrl.aspx (issue 21), over the rows of
    /// the 阅读频道 columns.
    /// </summary>
    public class CustomizePageTests
    {
        [Fact]
        public void FileDeliveryAsksAVisitorToSignInFirst()
        {
            string html = new Site().Get("Customize/GarneTia/CymeVo.aspx?pkId=2001");

            Assert.Contains("alert('请先登录')", html);
            Assert.DoesNotContain("读者分发文件", html);
        }

        [Fact]
        public void ArticleStatisticsCountsEachUsersRowsInTheChosenColumns()
        {
            Site visitor = new Site();
            string html = Regex.Replace(visitor.Get("Customize/raltania/Stat.aspx?bigClassId=2001,2002"), "<[^>]*>", " ");

            Assert.Matches("读者一\\s+3\\s+2", html);      // three rows, two passed
            Assert.Matches("读者三\\s+1\\s+1", html);
            Assert.Matches("用户数\\s+2\\s+文章数\\s+4\\s+通过数\\s+3", html);

            visitor.PostBack("Customize/raltania/Stat.aspx?bigClassId=2001,2002", "txtStartDate", "2000-01-01", "txtEndDate", "",
                "Username", "读者一", "ResultValueList", "2001", "Button2", "统计");
            Assert.Contains("Customize/raltania/Stat.aspx?bigClassId=2001&st=", visitor.Reached.PathAndQuery);
            Assert.Matches("读者一\\s+3\\s+2", Regex.Replace(visitor.Html, "<[^>]*>", " "));
            Assert.DoesNotContain("读者三", visitor.Html);

            Assert.Contains("未找到相应的记录！", new Site().Get("Customize/raltania/Stat.aspx?bigClassId=2001&un=nobody"));
        }

        [Fact]
        public void MobilePlayerEmbedsTheMediaFileAtTheGivenSize()
        {
            string html = new Site().Get("Customize/mobile/media.aspx?pkId=2118&Width=200&Height=150&AutoStart=true&GradeId=1&GateId=1");

            Assert.Contains("<embed src=\"http://127.0.0.1:", html);
            Assert.Contains("images/uploadfiles/read.mp3\" autostart=\"True\" height=150 width=200>", html);
            Assert.DoesNotContain("<embed", new Site().Get("Customize/mobile/media.aspx?pkId=99999&GradeId=1&GateId=1"));
        }

        [Fact]
        public void PictureFeedListsThePassedPicturesOfTheColumn()
        {
            string html = new Site().Get("Customize/torsanex/PicNews2.aspx?BigClassID=2002&PageSize=5");

            Assert.Contains("读者图片新闻一", html);
            Assert.Contains("images/uploadfiles/read2.jpg", html);
            Assert.DoesNotContain("未审核的图片新闻", html);
            Assert.DoesNotContain("读者图片新闻", new Site().Get("Customize/torsanex/PicNews2.aspx?BigClassID=2002&PageSize=0"));
            Assert.Equal("", new Site().Get("Customize/torsanex/GetOnlineAccountIds.aspx"));   // no passport account signed in
        }

        [Fact]
        public void RemoteXmlIsFetchedOnlyOverHttp()
        {
            string rss = new Site().Get("Service/GetXmlFileWithUrl.aspx?url=" + Uri.EscapeDataString(Site.Url("Rss.aspx?id=2001&count=2")));

            Assert.StartsWith("<?xml", rss);
            Assert.Contains("<title>读者新闻一</title>", rss);
            Assert.Equal("", new Site().Get("Service/GetXmlFileWithUrl.aspx?url=file:///etc/hostname"));
            Assert.Equal("", new Site().Get("Service/GetXmlFileWithUrl.aspx?url=http://127.0.0.1:1/none.xml"));
        }
    }
}
