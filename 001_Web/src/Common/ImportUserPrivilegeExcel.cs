using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Common
{
    /// <summary>
    /// 导出用户权限到 Excel 文件：每个用户的每个栏目一行，没有栏目权限的用户只有用户名一行
    /// </summary>
    public class ImportUserPrivilegeExcel
    {
        private string _fileName;

        public ImportUserPrivilegeExcel(string fileName)
        {
            this._fileName = fileName;
        }

        public void Export(List<ImportUserPrivilegeList> userPrivilegeList)
        {
            DataSet ds = new DataSet();
            DataTable table = ds.Tables.Add("用户权限");
            // The column order must match the Rows.Add arguments below.
            foreach (string name in new string[] { "用户名", "姓名", "栏目编号", "栏目", "审核新闻", "审核投稿", "设置推荐", "设置置顶", "添加", "编辑", "删除", "默认通过", "管理全部" })
            {
                table.Columns.Add(name);
            }
            foreach (ImportUserPrivilegeList user in userPrivilegeList)
            {
                // PriviligeList must not be null.
                if (user.PriviligeList.Count == 0)
                {
                    // The other columns are left empty.
                    table.Rows.Add(user.UserName, user.FullName);
                }
                foreach (MenuPrivilege mp in user.PriviligeList)
                {
                    table.Rows.Add(user.UserName, user.FullName, mp.MenuId, mp.MenuName, mp.CanAuditNews, mp.CanAuditContribute,
                        mp.CanSetRecommand, mp.CanSetTop, mp.CanAdd, mp.CanEdit, mp.CanDelete, mp.DefaultPassed, mp.ManageAll);
                }
            }
            // Export reports failure only as false, so it is raised here.
            if (!new Excel(_fileName).Export(ds))
            {
                throw new IOException("用户权限Excel表生成失败：" + _fileName);
            }
        }
    }
}
