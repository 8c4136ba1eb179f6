/*
 * Builds a notice text saying where a copied record came from, for records copied from news or
 * from a notice board. For news, the record's menu is walked up through its parent menus by the
 * recursive menuNavBuild, which prepends each name and an arrow to the menuNav field. For boards,
 * the record's big class name is read directly. Any other source yields an empty string.
 */
using System;
using System.Data;

//负责对抄送信息的处理
public class DuplicateInfo
{
    public DuplicateInfo()
    {
    }
    #region - 菜单导航翻译方法

    //菜单导航数据绑定方法
    string menuNav;
    /// <summary>
    /// Recursively walks from a menu up to its root. Column 1 of the looked-up row is the parent id
    /// and column 2 is the name. A parent id of 0 or an empty result stops the walk. menuNav
    /// belongs to the instance, starts null, and every call prepends to it.
    /// </summary>
    private void menuNavBuild(int pkId)
    {
        System.Data.DataSet ds = new System.Data.DataSet();
        int extendId;
        DataAccess.GetData getData = new DataAccess.GetData();
        ds = getData.MenuByPkId(pkId, 1000);
        if (ds.Tables["table"].Rows.Count == 0)
            return;
        extendId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
        // Prepending puts the root leftmost: menu 5 "Sub" with parent 3 "Top" (whose parent is 0)
        // gives "Sub->", then "Top->Sub->".
        menuNav = ds.Tables["table"].Rows[0][2].ToString() + "->" + menuNav;
        if (extendId == 0)
        {
            return;
        }
        else
        {
            menuNavBuild(extendId);
        }
    }
    #endregion

    /// <summary>
    /// 获取被抄送的信息的来源信息
    /// </summary>
    /// <param name="duplicatedPkId">被抄送信息的PkId</param>
    /// <param name="duplicateFrom">被抄送信息的来源表名(如：news,board)</param>
    /// <param name="title">抄送信息后保存到指定表中新记录的标题</param>
    /// <param name="gradeId">GradeId</param>
    /// <param name="gateId">GateId</param>
    /// <returns></returns>
    public string GetDuplicateInfo(int duplicatedPkId, string duplicateFrom, string title, int gradeId, int gateId)
    {
        string dInfo = string.Empty;
        //要返回的抄送信息
        DataSet ds = new DataSet();

        switch (duplicateFrom)
        {
            case "news":
                ds = new DataAccess.GetData().NewsByPkId(duplicatedPkId, gradeId, gateId);
                // A missing news row gives -1, which is passed on as the menu id.
                int menuId = ds.Tables[0].Rows.Count == 0 ? -1 : Convert.ToInt32(ds.Tables[0].Rows[0]["menuId"].ToString());

                menuNavBuild(menuId);
                if (menuNav == null)
                {
                    dInfo = "无法获取被抄送数据所在栏目信息，请确认被抄送信息是否存在!";
                }
                else
                {
                    // Cutting at the last arrow drops the trailing one, so "Top->Sub->" shows as
                    // "Top->Sub".
                    dInfo = menuNav.Trim() == string.Empty ? "无法获取被抄送数据所在栏目信息，请确认被抄送信息是否存在？" :
                        "该信息由【" + menuNav.Trim().Substring(0, menuNav.LastIndexOf("->")) + "】栏目下，\\r\\n标题为“" + title + "”的信息抄送而来，\\r\\n请转到栏目【" + menuNav.Trim().Substring(0, menuNav.LastIndexOf("->")) + "】下进行编辑！";
                }
                break;
            case "board":
                ds = new DataAccess.GetData().BoardByPkId(duplicatedPkId, gradeId, gateId);

                int bigClassId = ds.Tables[0].Rows.Count == 0 ? -1 : Convert.ToInt32(ds.Tables[0].Rows[0]["bigClassId"].ToString());
                ds = new DataAccess.GetData().BigClassByPkId(bigClassId);
                // The board's big class must exist too; without its row the fallback message is
                // returned.
                dInfo = ds.Tables[0].Rows.Count == 0 ? "无法获取被抄送数据所在栏目信息，请确认被抄送信息是否存在？" :
                    "该信息由公告栏目【" + ds.Tables[0].Rows[0]["name"].ToString() + "】下，\\r\\n标题为“" + title + "”的信息抄送而来，\\r\\n请转到栏目【" + ds.Tables[0].Rows[0]["name"].ToString() + "】下进行编辑！";
                break;
            default:
                break;
        }
        return dInfo;
    }
}
