/*
 * Lets a logged-in user choose which menu entry a class is tied to and stores that choice as a
 * ColumnList record. Page_Load checks login and rights, copies the permission flags into public
 * fields and builds the breadcrumb from the current menu up to its root. Initialize then loads the
 * candidate menus and the stored choice for the markup. Save_Click reads the posted menu id,
 * updates or inserts the record for BigClassId, and reloads the page.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess.Model;

namespace web.User
{
	public class ManageColumnList : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.Button Save;
		protected string[] menuSet;
		protected int menuNum;

		public DataView dv;
		bool canManage;
		public bool canEdit;
		public bool canAdd;
		public bool canDelete;
		public bool manageAll;

		public DataRow[] menuList;
		public int selectedIndex;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (UserId==0)
			{	
				// The one-argument Redirect ends the request, so a visitor with no user id never
				// reaches the code below.
				Response.Redirect("~/User/login.aspx");	
			}
			ret = Request.Url.ToString();
			if(menuId!=0) 
			{	
				authorizationUser(menuId,ref canManage);
			}
			delRubbishFiles();

			canEdit = MenuPurviewData.CanEdit;   //编辑标志
			canAdd = MenuPurviewData.CanAdd;   //添加标志
			canDelete = MenuPurviewData.CanDelete;//删除标志
			manageAll = (MenuPurviewData.ManageAll == 0)?false:true;//是否是管理员
			if(bigClassId!=0)
			{
				menuNavDataBind();					//根据庭之稼的路径从父到子再到父进行显示路径
			}
			else
			{
				Response.Redirect(PathPrefix+"user/manageInfos.aspx");
			}

            Initialize();
		}
		
        /// <summary>
        /// Candidate menus are top-level rows (parent 0) whose modeId is 2. selectedIndex holds the
        /// MenuID stored for this class, or 0 when none is stored yet.
        /// </summary>
        private void Initialize()
        {
            menuList = GetMenuListFromMenu();
            ColumnList model = ColumnList.Search(this.BigClassId);
            if (model != null)
            {
                this.selectedIndex = model.MenuID;
            }
            else
            {
                this.selectedIndex = 0;
            }
        }

        private DataRow[] GetMenuListFromMenu()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = gd.MenuByParentId(0, int.MaxValue);
            return ds.Tables[0].Select("modeId=2");
        }

		private void menuNavBuild(int pkId)
		{						
			DataSet ds=new DataSet();	
			int parentId;
            DataAccess.GetData gd = new DataAccess.GetData();
			ds=gd.MenuByPkId(pkId,1000000);
			// Column 1 of the returned row is read as the parent id and column 2 as the display
			// name. The recursion stops at parent 0.
			parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();

			if (parentId == 0)
			{
				return;
			}
			else
			{
				menuNum = menuNum + 1;
				menuNavBuild(parentId);
			}
		}

		private void menuNavDataBind()
		{
			menuSet = new string[20];
			// menuNavBuild fills menuSet from the current menu upward and leaves menuNum at the
			// last filled index.
			menuNavBuild(menuId);						//调用此递归函数，从栏目递归到根，并保存父栏目的信息，为路径显示做准备
			string[] menuSets = new string[menuNum+1];
			for (int i=0;i<menuNum+1;i++)
			{
				// Reverses the path so the root comes first. For menu 5 under 3 under the root,
				// menuSet is [name5, name3] with menuNum 1, so menuSets becomes [name3, name5].
				menuSets[i] = menuSet[menuNum-i];
			}

			menuNav.DataSource = menuSets;
			menuNav.DataBind();
			int j = 0;
			foreach(DataListItem di in menuNav.Items)
			{
				((System.Web.UI.WebControls.Label)di.FindControl("menuName")).Text = menuSets[j];
				j = j + 1;
			}
		}

		/// <summary>
		/// Reads bigClassID from the query string and falls back to type when bigClassID is missing
		/// or not a number. It yields 0 when neither parses.
		/// </summary>
		protected int BigClassId
		{
			get
			{
				try
				{
					int tmp;
					if(!int.TryParse(Request.QueryString["bigClassID"],out tmp))
						int.TryParse(Request.QueryString["type"],out tmp);
					return tmp;
				}
				catch
				{
					return 0;
				}
			}
		}

        public string AC
        {
            get
            {
                try
                {
                    return Request.QueryString["ac"].ToString();
                }
                catch
                {
                    // QueryString gives null for a missing key, so ToString throws and the default
                    // ls is returned.
                    return "ls";
                }
            }
        }
        public int PID
        {
            get
            {
                int pid = 0;
                try
                {
                    // Convert.ToInt32 gives 0 for a missing pid, and a non-numeric value throws
                    // and is caught as 0.
                    pid = Convert.ToInt32(Request.QueryString.Get("pid"));
                }
                catch
                {
                    pid = 0;
                }
                return pid;
            }
        }

        /// <summary>
        /// Returns the userName of the matching user, or an empty string when no row comes back.
        /// </summary>
        public string GetUser(int userID)
        {
            DataAccess.GetData get = new DataAccess.GetData();
            DataSet ds = get.UsersByPkId(userID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["userName"].ToString();
            }
            return "";
        }

        public string GetUser(int userID, string fieldName)
        {
            DataAccess.GetData get = new DataAccess.GetData();
            DataSet ds = get.UsersByPkId(userID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][fieldName].ToString();
            }
            return "";           
        }

        protected void Save_Click(object sender, EventArgs e)
        {
            int mid;
            // TryParse leaves mid at 0 for a missing or bad menu field, and 0 skips saving
            // entirely.
            int.TryParse(this.Request.Form["menu"],out mid);
            if (mid != 0)
            {
                ColumnList m = ColumnList.Search(this.BigClassId);
                if (m != null)
                {
                    m.MenuID = mid;
                    ColumnList.Update(m);
                }
                else
                {
                    m = new ColumnList(this.BigClassId, mid);
                    ColumnList.Insert(m);
                }
            }
            // Reloading the same URL with a GET reruns Page_Load and Initialize, so the saved
            // choice is shown.
            this.Response.Redirect(this.Request.Url.AbsoluteUri);
        }
	}
}
