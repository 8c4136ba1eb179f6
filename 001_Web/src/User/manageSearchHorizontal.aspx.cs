/*
 * Code-behind for a page that shows a breadcrumb of menu names for a big class. Page_Load reads
 * the big class id and the menu id by position from the query string. It saves the big class id in
 * Session for the next page. On first load it builds the breadcrumb, or redirects to
 * manageInfos.aspx when there is no big class id. The breadcrumb is collected recursively from the
 * given menu up to its root into menuSet, counted by menuNum, then reversed and bound to the
 * menuNav DataList.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using DataAccess;

namespace web.User
{
    public partial class manageSearchHorizontal : UserPageBase
    {
        protected string[] pageURL;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        #region/****************初始化（Page_Load）********************/
        bool canManage = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            ret = Request.Url.ToString();
            authorizationUser(menuId, ref canManage);
            delRubbishFiles();           
            if (!IsPostBack)
            {
                // Session carries the id to managesearchSelectBigClass, which reads it once and
                // then removes it.
                Session["bigClassId"] = bigClassId;
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                }
                else
                {
                    Response.Redirect(base.PathPrefix + "user/manageInfos.aspx");
                }
            }


        }
        #endregion
        #region/****************属性********************/
        /// <summary>
        /// 大类Id
        /// </summary>  
        protected int bigClassId
        {
            // Only a query string with exactly two parameters counts; the first value is taken by
            // position, whatever its key, and any other parameter count yields 0.
            get { if (Request.QueryString.Count == 2) { return Convert.ToInt32(Request.QueryString[0]); } else { return 0; } }
        }
        /// <summary>
        /// 菜单Id
        /// </summary>
        protected int menuId
        {
            get { if (Request.QueryString.Count == 2) { return Convert.ToInt32(Request.QueryString[1]); } else { return 0; } }
        }
        /// <summary>
        /// 权限设置
        /// </summary>
        protected int canEdit
        {
            get { return Convert.ToInt32(MenuPurviewData.CanEdit); }
        }
      
        #endregion
        #region/****************菜单导航路径相关********************/
        
        /// <summary>
        /// 菜单导航
        /// </summary>
        /// <param name="pkId">根目录</param>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.MenuByPkId(pkId, 1000000);//一级菜单
            // Column 1 of the first row is the parent id and column 2 is the menu name; entries
            // are filled leaf first, so index 0 holds the starting menu.
            int parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString(); ;
            if (parentId == 0)
            {
                return;
            }
            else
            {
                menuNum++;
                menuNavBuild(parentId);
            }

        }
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            // Example: menu 7 with parent 3, whose parent is 0, leaves menuSet[0] = name of 7,
            // menuSet[1] = name of 3 and menuNum = 1; the loop then reverses these to Set = {name
            // of 3, name of 7}, root first.
            menuNavBuild(menuId);
            string[] Set = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                Set[i] = menuSet[menuNum - i];
            }

            menuNav.DataSource = Set;
            menuNav.DataBind();
            int j = 0;
            foreach (System.Web.UI.WebControls.DataListItem dli in menuNav.Items)
            {
                Label lab = ((Label)dli.FindControl("menuName"));
                lab.Text = Set[j];
                j++;
            }

        }
        #endregion
    
        
    }
}
