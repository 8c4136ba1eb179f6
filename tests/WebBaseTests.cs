using System.Data;
using System.Runtime.Serialization;
using System.Web.UI.WebControls;
using DataAccess;
using webBase;
using Xunit;

namespace Tests
{
    public class WebBaseTests
    {
        // a list page of the back office, as manageNews and the other list pages use the base class
        class ListPage : PageBase
        {
            public string Pager(int currentPageIndex, int recordCount)
            {
                Label showPage = new Label();
                turnOverPage(currentPageIndex, recordCount, 20, "manageNews.aspx?menuId=3", showPage);
                return showPage.Text;
            }

            public string Select(DropDownList list, string textOrValue)
            {
                dropDown(list, textOrValue);
                return list.SelectedValue;
            }
        }

        [Fact]
        public void ListPagesLinkTheOtherPagesAndSelectByTextOrValue()
        {
            // Mono's Page constructor swaps this process's configuration for a web one (the tests'
            // connection string is lost), so the page is made without running it
            ListPage page = (ListPage)FormatterServices.GetUninitializedObject(typeof(ListPage));
            string pager = page.Pager(2, 45);
            Assert.Contains("<a href=manageNews.aspx?menuId=3&currentPageIndex=1>首页</a>", pager);
            Assert.Contains("<a href=manageNews.aspx?menuId=3&currentPageIndex=3>尾页</a>", pager);
            Assert.DoesNotContain("currentPageIndex=2>", pager);
            Assert.DoesNotContain("currentPageIndex=4", pager);

            DropDownList grade = new DropDownList();
            grade.Items.Add(new ListItem("一级", "1"));
            grade.Items.Add(new ListItem("二级", "2"));
            Assert.Equal("2", page.Select(grade, "二级"));
            Assert.Equal("1", page.Select(grade, "1"));
        }

        [Fact]
        public void HtmlStringShowsEachKindOfFileFromTheImagesFolder()
        {
            string prefix = "http://localhost/";
            Assert.Equal("<img src=\"http://localhost/images/uploadfiles/a.JPG\" border=0 height=60 width=80>",
                ConvertString.htmlString(prefix, "a.JPG", 60, 80, Config.uploadUploadFiles));
            Assert.StartsWith("<embed src=\"http://localhost/images/subject/bottomMoreInfoImage/more.swf\" quality=\"high\" type=\"application/x-shockwave-flash\"",
                ConvertString.htmlString(prefix, "more.swf", "subject/bottomMoreInfoImage"));
            // mediaNews swaps this attribute for the row's autostart
            Assert.Contains("autostart=\"false\"", ConvertString.htmlString(prefix, "v.wmv", 240, 320, Config.uploadUploadFiles));
            // ArtDesign leaves out the cell of an image that is not set
            Assert.Equal("", ConvertString.htmlString(prefix, "", "subject/leftTopFrontImage"));
            Assert.Contains("src=\"http://localhost/images/subject/leftTopFrontImage/c.gif\"",
                ConvertString.htmlString(prefix, "c.gif", 35, 35, "leftTopFrontImage", "//subject//"));
            // managerBanner asks for the address only and puts the prefix before a site address
            Assert.Equal("images/banner/b.gif", ConvertString.htmlString(prefix, "b.gif", 0, 150, "banner", 0));
            Assert.Equal("http://other.test/b.gif", ConvertString.htmlString(prefix, "http://other.test/b.gif", 0, 150, "banner", 0));
        }

        [Fact]
        public void StoredFormsOfTemplatesAndAddressesConvertBack()
        {
            string prefix = "http://localhost:8080/sbw/";
            string shown = "<img src=\"http://localhost:8080/sbw/images/a.gif\"><a href=\"../up.htm\">up</a>";
            string stored = ConvertString.contentToRelativeUrl(shown, prefix);
            Assert.Equal("<img src=\"./images/a.gif\"><a href=\"../up.htm\">up</a>", stored);
            Assert.Equal(shown, ConvertString.contentToFullUrl(stored, prefix));

            // LockIp keeps three digits a part; VoteReview.longtoIP reads them back
            Assert.Equal(192168001010L, ConvertString.stringToIp("192.168.1.10"));
        }

        [Fact]
        public void ConfigLoadsThePropertyRowsAndReloadsASavedSetting()
        {
            Assert.True(Config.init(0));
            Assert.Equal("本机测试网站", Config.siteName);
            Assert.Equal(20, Config.pageSize);
            Assert.Equal("gif|jpg|jpeg|png|bmp", Config.picType);

            // Admin/manageSiteOtherProperty: the row is saved, then the setting is read again
            DataRow row = new GetData().SiteOtherProperty().Tables["table"].Rows[0];
            row["showHotClick"] = 7;
            new ModifyData().siteOtherProperty(row);
            Config.configSiteOtherProperty();
            Assert.Equal(7, Config.showHotClick);
            row["showHotClick"] = 100;
            new ModifyData().siteOtherProperty(row);
        }
    }
}
