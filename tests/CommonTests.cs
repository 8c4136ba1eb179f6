using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI.WebControls;
using Common;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void SqlFiltersKeepSearchTermsAndDropInjection()
        {
            // Module/infoSearchResult.aspx.cs CheckCondition: and/like/or are masked before the
            // filter and restored after, so a search condition keeps them and its quotes.
            string condition = "title l_ike '%abc%' a_nd pkid=1; drop table news--";
            Assert.Equal("title l_ike '%abc%' a_nd pkid=1  table news", DataSecurity.FilterSqlKeyword(condition));
            // User/UnitStat.aspx.cs: dates pass unchanged; an appended condition loses its keywords
            Assert.Equal("2024/3/1", DataSecurity.FilterSqlKeyword("2024/3/1"));
            Assert.Equal("1  1=1   name", DataSecurity.FilterSqlKeyword("1 OR 1=1 union SELECT name"));
            // User/AsseStat.aspx.cs user name, moreInfo.aspx.cs search string
            Assert.Equal("张三 or 1=1 ", DataSecurity.FilterBadChar("张三' or '1'='1 --"));
        }

        [Fact]
        public void TaskPageReadsBitsAndByteLength()
        {
            // User/ManageTasks.aspx.cs InitCheckBoxList: the lowest bit ticks the first item
            CheckBoxList list = new CheckBoxList();
            for (int n = 0; n < 4; n++) list.Items.Add(n.ToString());
            char[] bits = StringHelper.DecimalToBinary(5);
            for (int i = 0; i < bits.Length; i++)
            {
                list.Items[bits.Length - i - 1].Selected = bits[i] == '1' ? true : false;
            }
            Assert.True(list.Items[0].Selected);
            Assert.False(list.Items[1].Selected);
            Assert.True(list.Items[2].Selected);
            // "超过2000字" is checked as > 4000: a Chinese character counts twice
            Assert.Equal(6, StringHelper.SubStringLength("课题ab"));
        }

        [Fact]
        public void MemCachedKeepsTheDayAsInt()
        {
            // index.aspx.cs popwindow() with Config.IsCluster, against the memcached of ./run
            MemCachedCacheProvider cache = MemCachedCacheProvider.Instanse();
            Assert.Null(cache.Get("common-tests-missing"));
            cache.Set("day", 14);
            Assert.Equal(14, cache.Get("day"));
            Assert.Equal(14, cache.Get<int>("day"));
        }

        [Fact]
        public void UserPrivilegesExportToXls()
        {
            // Admin/ImportUserPrivilege.cs: privilegeSet "name=value|..." parsed into ParamModel;
            // a privilege missing from the set reads null (the page then takes the first remark)
            ParamModel privilege = new ParamModel();
            foreach (string kv in "canAdd=1|canEdit=0|".Split('|'))
            {
                if (!string.IsNullOrEmpty(kv))
                {
                    string[] s = kv.Split('=');
                    privilege[s[0]] = s[1];
                }
            }
            Assert.Equal("1", privilege["canAdd"]);
            Assert.Null(privilege["manageAll"]);

            MenuPrivilege mp = new MenuPrivilege();
            mp.MenuId = 7;
            mp.MenuName = "党建-->学习读书";
            mp.CanAdd = "可以添加";
            ImportUserPrivilegeList user = new ImportUserPrivilegeList();
            user.UserName = "zhang";
            user.FullName = "张三";
            user.PriviligeList = new List<MenuPrivilege> { mp };
            ImportUserPrivilegeList none = new ImportUserPrivilegeList();
            none.UserName = "li";
            none.PriviligeList = new List<MenuPrivilege>();

            string file = Path.GetTempFileName();
            new ImportUserPrivilegeExcel(file).Export(new List<ImportUserPrivilegeList> { user, none });
            using (FileStream fs = File.OpenRead(file))
            {
                ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(0);
                Assert.Equal("张三", sheet.GetRow(1).GetCell(1).StringCellValue);
                Assert.Equal("党建-->学习读书", sheet.GetRow(1).GetCell(3).StringCellValue);
                Assert.Equal("可以添加", sheet.GetRow(1).GetCell(8).StringCellValue);
                Assert.Equal("li", sheet.GetRow(2).GetCell(0).StringCellValue);
            }
            File.Delete(file);

            // User/manageUserApply.aspx.cs: a file that can't be written reports false
            DataSet ds = new DataSet();
            ds.Tables.Add("table").Columns.Add("pkId");
            Assert.False(new Excel(Path.Combine(file, "missing", "UserApply.xls")).Export(ds));
        }
    }
}
