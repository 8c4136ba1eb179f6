/*
 * Shows the menu breadcrumb for a category's search management page after the shared authorisation
 * and cleanup calls. It redirects to the info management page when no category id is present. On
 * the first load the category id is also stored in Session under bigClassId.
 */
namespace web.User
{
	using System; 
	using System.Web.UI;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class managesearch : UserPageBase
	{
		protected HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected DataList menuNav;
		protected HtmlTableRow trEdit;

		protected string[] pageURL;
		protected string[] menuSet = null;
		protected int menuNum = 0;
		public DataView dv;
		bool canManage;

		protected int bigClassId
		{
			get
			{
				// Exactly two query parameters are required. A third, such as a page index, makes
				// both ids 0 and triggers the redirect.
				if (Request.QueryString.Count==2)
					return Convert.ToInt32(Request.QueryString[0]);
				else
					return 0;
			}
		}

		protected int menuId
		{
			get
			{
				if (Request.QueryString.Count==2)
					return Convert.ToInt32(Request.QueryString[1]);
				else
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

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();
			//权限验证
			authorizationUser(menuId,ref canManage);
			delRubbishFiles();
			
			if(!IsPostBack)
			{
                // Stored before the zero check, so a request without a category id leaves 0 in
                // Session just before redirecting.
                Session["bigClassId"] = bigClassId;
				if(bigClassId!=0)
				{
					menuNavDataBind();
				}
				else
				{
					Response.Redirect(PathPrefix+"user/manageInfos.aspx");
				}
			}
		}
		
		//菜单导航：传递一个菜单信息，将该菜单信息子级菜单放在menuSet以待输出
		private void menuNavBuild(int pkId)
		{
			//导航菜单的名字，自上而下
			DataSet ds = new DataSet();
			int fatherMenuId;

			DataAccess.GetData go = new DataAccess.GetData();
			ds = go.MenuByPkId(pkId,1000000);

			// Parent id comes from column 1 and the name from column 2. Names are stored child
			// first until the parent id is 0, with room for at most 20 levels.
			fatherMenuId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			if(fatherMenuId==0)
				return;
			else
			{
				menuNum ++;
				menuNavBuild(fatherMenuId);
			}
		}

		//将菜单名称绑定到导航菜单
		private void menuNavDataBind()
		{
			menuSet = new string[20];
			menuNavBuild(menuId);

			string[] menuSetCopy = new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
				menuSetCopy[i] = menuSet[menuNum-i];

			menuNav.DataSource = menuSetCopy;
			menuNav.DataBind();
			int k = 0;
			foreach(DataListItem x in menuNav.Items)
			{
				((Label)x.FindControl("menuName")).Text = menuSetCopy[k];
				k++;
			}
		}
	}
}
