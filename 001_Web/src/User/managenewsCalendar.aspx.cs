/*
 * Serves a page for one content class. Every request records the current URL, runs
 * authorizationUser for the menu id and calls delRubbishFiles. On the first load it stores the
 * class id in session, redirects to the info list when that id is 0, and binds a breadcrumb of
 * menu names, built by walking menu parents from leaf to root and then reversing the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.User
{
    public partial class managenewsCalendar : UserPageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            ret = this.Request.Url.ToString();
            this.authorizationUser(menuId, ref canManage);
            delRubbishFiles();
            if (!IsPostBack)
            {
                Session["bigClassId"] = bigClassId;
                if (bigClassId == 0)
                    Response.Redirect(this.PathPrefix + "user/manageInfos.aspx");
                menuNavDataBind();
            }
        }

        protected int bigClassId
        {
            get
            {
                // Values are read by position, not by key: with exactly two query values the first
                // is the class id. Any other count gives 0, and Page_Load then redirects.
                if (Request.QueryString.Count == 2)
                    return Convert.ToInt32(Request.QueryString[0]);
                return 0;
            }
        }
        protected int menuId
        {
            get
            {
                if (Request.QueryString.Count == 2)
                    return Convert.ToInt32(Request.QueryString[1]);
                return 0;
            }
        }
        
        protected int canEdit
        {
            get
            {
                return Convert.ToInt32(MenuPurviewData.CanEdit);
            }
        }
               
        protected string[] pageURL;

        protected string[] menuSet;
        protected int menuNum;
        /// <summary>
        /// Makes one lookup per level. Column 1 of the first row is the parent id and column 2 is
        /// the name, stored at menuSet[menuNum]. Example: menu 12 has parent 5, and 5 has parent 0;
        /// this leaves menuSet = {name of 12, name of 5} and menuNum = 1. The chain fits at most 20
        /// levels.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet dataSet = new DataSet();
            int parentId;
            GetData dataBase = new GetData();
            dataSet = dataBase.MenuByPkId(pkId, 1000000);
            parentId = Convert.ToInt32(dataSet.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = dataSet.Tables["table"].Rows[0][2].ToString();
            if (parentId == 0)
                return;
            menuNum++;
            menuNavBuild(parentId);
        }
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);
            string[] showSet = new string[menuNum + 1];
            int i;
            // Reverses the leaf-first list so the root comes first; for the example above, showSet
            // is {name of 5, name of 12}.
            for (i = 0; i < menuNum + 1; i++)
                showSet[i] = menuSet[menuNum - i];
            this.menuNav.DataSource = showSet;
            this.menuNav.DataBind();
            int j = 0;
            foreach (DataListItem dataListItem in this.menuNav.Items)
            {
                Label bClassName = (Label)dataListItem.FindControl("menuName");
                bClassName.Text = showSet[j];
                j++;
            }
        }

        public DataView dv;
        private bool canManage;
    }
}
