/*
 * Exports users' menu privileges to an Excel file on the server while streaming a scripted
 * progress display to the browser. On the first load, Import deletes any old file, writes the
 * progress markup, builds one entry per user through InitImportUserPrivilegeList and hands the
 * finished list to the Excel exporter. Each user's entries come from their module assignments: the
 * menu id becomes a navigation path, and the encoded privilegeSet string is split into key/value
 * pairs, each mapped to display text through the privilege table. That table is loaded once into
 * privilegeList and reused for every lookup in the request. The progress helpers write script
 * calls that use the splash object, so Import writes that object before any of them run.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Data;
using System.Threading;

namespace Web.Admin
{
    public partial class ImportUserPrivilege : System.Web.UI.Page
    {
        /// <summary>
        /// Cache of the privilege definition table; InitPrivilegeList fills it on the first lookup,
        /// and every later GetAccreditRemarkByValue call in this request reuses it.
        /// </summary>
        private DataSet privilegeList;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The export runs only on the initial GET; a postback does not rebuild the file.
            if (!IsPostBack)
            {
                Import();
            }
        }

        private void Import()
        {
            string fileName = Server.MapPath("~/ImportUser.xls");
            // Any earlier export is removed first, so the exporter always writes a new file at
            // this fixed path.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
            // The stylesheet and splash object must reach the browser before any splash script
            // call; Flush sends them at once, so progress shows while the export is still running.
            Response.Write("<LINK href=\"Backup/css/web-snEdit.css\" type=\"text/css\" rel=\"stylesheet\">");
            Response.Write("<div id=progress><OBJECT id=\"splash\" type=\"text/x-scriptlet\" height=\"14\" width=\"14\" data=\"Backup/css/splash1.html\" VIEWASTEXT></OBJECT></div>");
            Response.Flush();
            // Returning true from window.onerror keeps the browser from reporting script errors
            // raised by the progress calls.
            Response.Write("<script>window.onerror = function(){ return true;};splash.prompt('正在导出用户权限,请稍等...\t');</script>");
            Response.Flush();
            Thread.Sleep(2000);
            List<Common.ImportUserPrivilegeList> userPrivilegeList = InitImportUserPrivilegeList();
            progress("正在生成用户权限Excel表");
            Thread.Sleep(1000);

            // The exporter gets the target path and the complete list; nothing is written to the
            // file until every user has been collected.
            Common.ImportUserPrivilegeExcel exportExcel = new Common.ImportUserPrivilegeExcel(fileName);
            exportExcel.Export(userPrivilegeList);
            Response.Write("<script>splash.prompt('用户权限导出成功!');</script>");
            Response.Flush();
            // Clears the status text, then sets the bar to 100 before the progress area is hidden.
            progress("");
            progress(100);
            Thread.Sleep(1000);
            closeProgress();
        }

        /// <summary>
        /// Builds one export entry per user row, except the row whose pkId is -1, and reports
        /// progress as it goes.
        /// </summary>
        private List<Common.ImportUserPrivilegeList> InitImportUserPrivilegeList()
        {
            #region 构造参数

            List<Common.ImportUserPrivilegeList> exportUserPrivilegeList = new List<Common.ImportUserPrivilegeList>();

            #endregion

            DataAccess.GetData GD = new DataAccess.GetData();

            DataSet users = GD.Users();
            int sum = users.Tables[0].Rows.Count;

            #region 进度条相关参数

            
            sum--;
            // The bar advances once every step exported users. With 501 user rows, sum becomes 500
            // and step becomes 5. With 100 rows or fewer, the division gives 0, which is raised to
            // 1, so every user triggers an update.
            int step = sum/100;
            if (step == 0)
            {
                step = 1;
            }
            int setStep = 1;
            int progressSetp = 0;
            #endregion

            foreach (DataRow dr in users.Tables[0].Rows)
            {
                // The row with pkId -1 is left out of both the export and the setStep count.
                if (dr["pkId"].ToString() != "-1")
                {
                    #region 进度条
                    // Status text is sent for every user, apart from the percentage updates below.
                    progress("正在导出用户：" + dr["fullName"].ToString());

                    // setStep counts users since the last bar update and is reset to 1 after each
                    // update.
                    if (setStep >= step)
                    {

                        progressSetp = (setStep*100) / sum;
                        progress(progressSetp);
                        setStep = 1;
                    } 
                    #endregion

                    Common.ImportUserPrivilegeList ImportUserPrivilegeList = new Common.ImportUserPrivilegeList();

                    #region 构建导出实体
                    ImportUserPrivilegeList.UserName = dr["userName"].ToString();
                    ImportUserPrivilegeList.FullName = dr["fullName"].ToString();

                    // pkId must convert to an int here; each user's menu privileges are loaded
                    // with a separate query.
                    ImportUserPrivilegeList.PriviligeList = InitMenuPrivilegeList(Convert.ToInt32(dr["pkId"]));
                    #endregion


                    exportUserPrivilegeList.Add(ImportUserPrivilegeList);

                    setStep++;

                    
                }
            }

            return exportUserPrivilegeList;
        }

        /// <summary>
        /// Each module-assignment row of the user becomes one MenuPrivilege holding the menu id,
        /// its navigation path and the decoded privilege texts.
        /// </summary>
        private List<Common.MenuPrivilege> InitMenuPrivilegeList(int userId)
        {
            List<Common.MenuPrivilege> menuPrivilegeList = new List<Common.MenuPrivilege>();
            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet userModuleAsign = GD.ModuleAssignByusersId(userId);
            foreach (DataRow dr in userModuleAsign.Tables[0].Rows)
            {
                Common.MenuPrivilege mp = new Common.MenuPrivilege();
                mp.MenuName = GetMenuNameStrByMenuId(Convert.ToInt32(dr["menuId"]));
                mp.MenuId = Convert.ToInt32(dr["menuId"]);
                InitMenuPrivilege(mp, dr["privilegeSet"].ToString());
                menuPrivilegeList.Add(mp);
            }

            return menuPrivilegeList;
        }

        private void InitPrivilegeList()
        {
            if (this.privilegeList == null)
            {
                DataAccess.GetData GD = new DataAccess.GetData();
                this.privilegeList = GD.Privilege();
            }
        }

        /// <summary>
        /// 根据菜单编号，获取导航菜单名称
        /// </summary>
        /// <param name="menuId">菜单编号</param>
        /// <returns>如：党建-->学习读书-->理论学习</returns>
        private string GetMenuNameStrByMenuId(int menuId)
        {
            string menuNameNavStr = "";
            if (menuId != 0)
            {
                web.PurviewUtility purview = new web.PurviewUtility();
                purview.menuNavBuild(menuId, ref menuNameNavStr, "-->");

                // Removes the last three characters, which is the length of the "-->" separator
                // passed above; for example, "A-->B-->" becomes "A-->B". A result of three
                // characters or fewer is kept as it is.
                if (menuNameNavStr.Length > 3)
                {
                    menuNameNavStr = menuNameNavStr.Substring(0, menuNameNavStr.Length - 3);
                }
            }
            else
            {
                // Menu id 0 gets a fixed label instead of a navigation path.
                menuNameNavStr = "弹出窗口";
            }

            return menuNameNavStr;
        }

        /// <summary>
        /// 获取菜单权限
        /// </summary>
        /// <param name="privilegeStr">xml:privilegeSet</param>
        private void InitMenuPrivilege(Common.MenuPrivilege mp,string privilegeStr)
        {
            Common.ParamModel privilege = new Common.ParamModel();
            //取数据
            string[] keyValues = privilegeStr.Split('|');

            //转换数据
            foreach (string kv in keyValues)
            {
                // privilegeStr is a list such as "canAdd=1|canEdit=0". Empty segments, such as the
                // one after a trailing '|', are skipped, but a non-empty segment without '=' makes
                // s[1] throw IndexOutOfRangeException.
                if (!string.IsNullOrEmpty(kv))
                {
                    string[] s = kv.Split('=');
                    privilege[s[0]] = s[1];
                }
            }

            // Each of the nine flags is turned into display text through the privilege table,
            // looked up by the same key name used in privilegeStr.
            mp.CanAuditNews = GetAccreditRemarkByValue("canAuditNews", privilege["canAuditNews"]);
            mp.CanAuditContribute = GetAccreditRemarkByValue("canAuditContribute", privilege["canAuditContribute"]);
            mp.CanSetRecommand = GetAccreditRemarkByValue("canSetRecommand", privilege["canSetRecommand"]);
            mp.CanSetTop = GetAccreditRemarkByValue("canSetTop", privilege["canSetTop"]);
            mp.CanAdd = GetAccreditRemarkByValue("canAdd", privilege["canAdd"]);
            mp.CanEdit = GetAccreditRemarkByValue("canEdit", privilege["canEdit"]);
            mp.CanDelete = GetAccreditRemarkByValue("canDelete", privilege["canDelete"]);
            mp.DefaultPassed = GetAccreditRemarkByValue("defaultPassed", privilege["defaultPassed"]);
            mp.ManageAll = GetAccreditRemarkByValue("manageAll", privilege["manageAll"]);
        }

        /// <summary>
        /// 根据菜单权限配置值获取配置文字
        /// </summary>
        /// <param name="name">菜单权限项名称</param>
        /// <param name="accreditValue">菜单权限配置值</param>
        /// <returns></returns>
        private string GetAccreditRemarkByValue(string name,string accreditValue)
        {
            this.InitPrivilegeList();

            string accreditRemark = "";

            // Names are compared trimmed and case-insensitively, and the first matching row wins;
            // if no row matches, the result stays "".
            foreach (DataRow dr in this.privilegeList.Tables[0].Rows)
            {
                if (dr["name"].ToString().Trim().ToLower() == name.Trim().ToLower())
                {
                    // accreditValue and accreditRemark are parallel '|' lists. With values "0|1",
                    // remarks "No|Yes" and accreditValue "1", the index is 1 and the text is
                    // "Yes". remarks[index] throws if remarks has fewer entries than that index.
                    string[] values = dr["accreditValue"].ToString().Split('|');
                    string[] remarks = dr["accreditRemark"].ToString().Split('|');

                    int index = GetArrayIndex(accreditValue, values);//获得数组的行

                    accreditRemark = remarks[index];
                    break;
                }
            }

            return accreditRemark;
        }

            private int GetArrayIndex(string value, string[] array)
            {
                // Falls back to index 0 when no element matches, so an unknown or null value maps
                // to the first remark. Elements are trimmed, but the comparison is exact and
                // case-sensitive.
                int index = 0;
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].Trim() == value)
                    {
                        index = i;
                        break;
                    }
                }

                return index;
            }

        private void progress(string filesname)
        {
            // The text is escaped with JavaScriptStringEncode before it goes inside the
            // single-quoted script argument; each call flushes so the browser updates immediately.
            Response.Write("<script>splash.show('" + HttpUtility.JavaScriptStringEncode(filesname) + "');</script>");
            Response.Flush();
        }

        private void progress(int time)
        {
            // The integer is written as the argument to the splash bar call; Import's final call
            // passes 100.
            Response.Write("<script>splash.pbar(" + time.ToString() + ");</script>");
            Response.Flush();
        }

        private void closeProgress()
        {
            // Hides the element with id progress that Import wrote at the start, removing the
            // splash display.
            Response.Write("<script> progress.style.display = \"none\";</script>");
            Response.Flush();
        }
    }
}
