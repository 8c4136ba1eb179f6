using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editors publish (3): contributions, sign-up forms, imported tables, module settings, applications,
    /// research tasks, file delivery, link menus, own search, statistics, moving and duplicating.
    /// The seed gives the channel 编辑测试二 (menu 6000) with one column of each module.
    /// </summary>
    public class EditorPublish3Tests
    {
        // J072: the articles of November the seed has audited by admin, counted by auditor and by unit
        [Fact]
        public void StatisticsCountTheSeededArticles()
        {
            Site site = new Site();
            string html = site.Get("Customize/BrineRia/AsseStat.aspx?st=2026-11-01&et=2026-11-30&un=admin");
            Assert.Contains("一中举行科技节", html);
            Assert.Contains("第二中学", html);     // the unit of CopyFrom 6102, named by config/edu_unitinfo.xml
            Assert.Contains("共<span id=\"unit_count\">4</span>条", html);

            html = site.Get("Customize/BrineRia/eduStat.aspx?st=2026-11-01&et=2026-11-30&utype=&un=6101,6102");
            Assert.Contains("<span id=\"unit_count\">2</span>", html);
            Assert.Contains("<span id=\"news_count\">3</span>", html);
        }

        // J072: a search goes to the customer's page with the unit ids of the unit type; a span with no
        // article says so; the export is an .xls of the detail rows
        [Fact]
        public void StatisticsSearchEmptySpanAndExport()
        {
            Site site = new Site();
            site.Get("User/INewsUnitStat.aspx");
            site.PostBack("User/INewsUnitStat.aspx", "txtStartDate", "2026-11-01", "txtEndDate", "2026-11-30",
                "txttype", "中学", "txtsource", "0", "btn_Search", "查询");
            Assert.Equal("/Customize/BrineRia/eduStat.aspx", site.Reached.AbsolutePath);
            Assert.EndsWith("&un=6101,6102", site.Reached.Query);

            Assert.Contains("未找到相应的记录！", site.Get("Customize/BrineRia/UnitStat.aspx?st=2025-01-01&et=2025-01-31&utype=&un=0"));

            string page = "Customize/BrineRia/UnitStat.aspx?st=2026-11-01&et=2026-11-30&utype=&un=6101";
            site.Get(page);
            ISheet sheet;
            using (MemoryStream xls = new MemoryStream(PostBackBytes(site, page, "btn_out", "x")))
            {
                sheet = new HSSFWorkbook(xls).GetSheetAt(0);
            }
            Assert.Equal("所属栏目", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("一中秋季家长会", sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal("一中举行科技节", sheet.GetRow(2).GetCell(1).StringCellValue);
            Assert.Null(sheet.GetRow(3));
        }

        static byte[] PostBackBytes(Site site, string path, params string[] fields)
        {
            System.Collections.Generic.Dictionary<string, string> form = Site.HiddenFields(site.Html);
            for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            System.Text.StringBuilder body = new System.Text.StringBuilder();
            foreach (var f in form) body.Append(System.Net.WebUtility.UrlEncode(f.Key)).Append('=').Append(System.Net.WebUtility.UrlEncode(f.Value)).Append('&');
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(Site.Url(path));
            request.CookieContainer = site.Cookies;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = System.Text.Encoding.UTF8.GetBytes(body.ToString());
            using (Stream s = request.GetRequestStream()) s.Write(data, 0, data.Length);
            using (System.Net.WebResponse response = request.GetResponse())
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
