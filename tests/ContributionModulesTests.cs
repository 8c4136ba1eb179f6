using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The contribution display modules: 最新投稿, 投稿统计 and 投稿排行 on the seeded channel
    /// 投稿频道 (menu 9000); the more page's lists (contributeMore, contributorArticles), which the refused
    /// licence closes, through their GetData calls.
    /// </summary>
    public class ContributionModulesTests
    {
        static string Text(string html)
        {
            return Regex.Replace(Regex.Replace(html, "<[^>]*>", " "), "\\s+", " ");
        }

        [Fact]
        public void ChannelShowsTheLatestContributionsAndTheUnitsCounts()
        {
            string html = new Site().Get("index.aspx?pkId=9000");
            string text = Text(html);

            // 最新投稿: the published contributions, newest first; the unpassed one is hidden
            Assert.Matches("一中投稿：校园艺术节.*一中投稿：冬季长跑.*育才投稿：书法比赛", text);
            Assert.DoesNotContain("育才投稿：未审核的新闻", text);
            // 投稿统计 of this month: sent (not the draft, not last year's) and passed, ranked by passed
            Assert.Contains(DateTime.Now.ToString("yyyy年MM月") + "各单位投稿情况统计 实验一中 3 2 育才小学通讯员 2 2", text);
            // 投稿排行 of all time, each unit linking to its articles on the more page
            Assert.Contains("实验一中 3 2 育才小学通讯员 3 2", text);
            Assert.Contains("moreInfo.aspx?layoutTemplateId=135&amp;bigClassPkId=9003&amp;unitId=9001", html);
        }

        [Fact]
        public void StatQueryShowsTheChosenMonthAndRefusesAnEarlyYear()
        {
            Site visitor = new Site();
            visitor.Get("index.aspx?pkId=9000");
            string query = Regex.Match(visitor.Html, "name=\"([^\"]*)\\$btnQuery\"").Groups[1].Value;
            string lastYear = DateTime.Now.AddYears(-1).Year.ToString(), month = DateTime.Now.Month.ToString();

            string text = Text(visitor.PostBack("index.aspx?pkId=9000", query + "$txtYear", lastYear, query + "$ddlMonth", month, query + "$btnQuery", "查询"));
            Assert.EndsWith("&statTime=" + lastYear + "-" + DateTime.Now.ToString("MM"), visitor.Reached.Query);
            Assert.Contains("各单位投稿情况统计 育才小学通讯员 1 0", text);

            visitor.Get("index.aspx?pkId=9000");
            Assert.Contains("alert('年份输入错误，有效值从1900-2900！')",
                visitor.PostBack("index.aspx?pkId=9000", query + "$txtYear", "1800", query + "$ddlMonth", month, query + "$btnQuery", "查询"));
            Assert.Contains("2001年03月无投稿记录", Text(new Site().Get("index.aspx?pkId=9000&statTime=2001-03")));
        }

        [Fact]
        public void MorePageListsTheUnitsAndOneUnitsArticles()
        {
            int count = 0;
            DataTable units = new GetData().GetContributeByPage(1, 20, ref count, 0).Tables["table"];
            DataRow unit = units.Select("unitId = 9001")[0];
            Assert.Equal(count, units.Rows.Count);
            Assert.Equal("实验一中", unit["unitName"]);
            Assert.Equal(3, Convert.ToInt32(unit["contributeCount"]));

            DataTable articles = new GetData().GetContributesByUserId(1, 20, 1, 1, 9002, ref count).Tables["table"];
            Assert.Equal(new[] { "育才投稿：书法比赛" }, articles.Rows.Cast<DataRow>().Select(r => (string)r["intactTitle"]));
            Assert.Equal(1, count);
        }
    }
}
