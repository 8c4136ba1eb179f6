/*
 * Lists the survey items of one big class in a grid and lets the user add, rename and delete them,
 * and change the survey title shared by that class. The big class and menu ids are read by
 * position from the query string. The first request checks rights, builds the breadcrumb and binds
 * the grid. The grid's edit command stores the item key in ViewState and switches the ok button's
 * caption, so the caption itself is the add/edit mode flag that ok_Click reads. After every save
 * the grid is rebound, which also reapplies the button permissions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
	/// <summary>
	/// manageResear 的摘要说明。
	/// </summary>
	public class manageResear : UserPageBase
	{
		#region 参数
        /// <summary>
        /// Filled by menuNavBuild from the current menu up to the root; menuNum is the index of the
        /// last filled entry, so menuNum + 1 entries are valid.
        /// </summary>
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
		/// <summary>
		/// Set by authorizationUser in Page_Load and used to further limit the grid's edit links.
		/// </summary>
		private bool canManage;
		#endregion


		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGrid;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Button ok;
		
		#region event handle

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();
			authorizationUser(menuId, ref canManage);
			delRubbishFiles();
			// Binding happens only on the first request; postbacks rely on view state for the grid
			// and breadcrumb.
			if (!IsPostBack)
			{
				//根据传参显示类别
				if (bigClassId != 0)
				{
					menuNavDataBind();
					linkGridDataBind();
				}
				else
				{
					// A zero big class id also results when the query string does not hold exactly
					// two values.
					Response.Redirect(PathPrefix + "user/manageInfos.aspx");
				}
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);
		}

		#endregion


		#region function
		private void linkGridDataBind()
		{
			DataSet ds = new DataSet();
			DataAccess.GetData myData = new DataAccess.GetData();
			ds = myData.ResearByBigClassId(bigClassId);
			linkGrid.DataSource = ds;
			linkGrid.DataBind();
			// The title textbox is filled from the first row only; with no rows it keeps its
			// current text.
			if (ds.Tables["table"].Rows.Count != 0)
			{
				title.Text = ds.Tables["table"].Rows[0]["title"].ToString();
			}
			LinkButton btnEdit;
			LinkButton btnDel;
			//初始化操作链接（编辑，删除）中功能点权限
			foreach (DataGridItem selectItem in linkGrid.Items)
			{
				btnEdit = (LinkButton)selectItem.FindControl("edit");
				btnDel = (LinkButton)selectItem.FindControl("del");
				// These button states are set inside the loop, so with an empty grid the add and
				// ok buttons keep their markup defaults.
				add.Enabled = MenuPurviewData.CanEdit;
				IC.InitEditLinkButton(btnEdit,MenuPurviewData);
				btnDel.Enabled = MenuPurviewData.CanDelete;
				// The caption "添 加" means add mode; "修 改" (set by the edit command) means edit
				// mode.
				if (ok.Text == "添 加")
				{
					IC.InitAddButton(ok,MenuPurviewData);
				}
				else
				{
					ok.Enabled = MenuPurviewData.CanEdit;
				}
				// An edit link stays enabled only if InitEditLinkButton left it enabled and
				// canManage is also true.
				btnEdit.Enabled = btnEdit.Enabled ? canManage : false;
			}

		}
		/// <summary>
		/// 以递归的方式获取目录栏目
		/// </summary>
		/// <param name="pkId"></param>
		private void menuNavBuild(int pkId)
		{
			DataSet ds = new DataSet();
			int PkId;
			DataAccess.GetData myData = new DataAccess.GetData();
			// Column 1 of the returned row is the parent id and column 2 the name. Example: menu 7
			// with parent 3, whose parent is 0, gives menuSet[0]=name of 7, menuNum=1,
			// menuSet[1]=name of 3, then stops.
			ds = myData.MenuByPkId(pkId, 1000000);
			PkId = (Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString()));
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			// Recursion ends at a root menu; menuSet has 20 slots, which bounds the depth this can
			// store.
			if (PkId == 0)
			{
				return;
			}
			else
			{
				menuNum++;
			}
			this.menuNavBuild(PkId);
		}
		/// <summary>
		/// 绑定目录导航
		/// </summary>
		private void menuNavDataBind()
		{
			int i = 0;
			// menuNum is not reset here; it starts at 0 on each new page instance.
			menuSet = new string[20];
			menuNavBuild(menuId);
			string[] tmpMenuSet = new string[menuNum + 1];
			for (i = 0; i < (menuNum + 1); i++)
			{
				// Reverses the chain so the root comes first; with menuNum 1,
				// tmpMenuSet[0]=menuSet[1] and tmpMenuSet[1]=menuSet[0].
				tmpMenuSet[i] = menuSet[menuNum - i];
			}
			this.menuNav.DataSource = tmpMenuSet;
			menuNav.DataBind();
			i = 0;
			foreach (DataListItem tmpDataListItem in menuNav.Items)
			{
				Label menuTmp = (Label)tmpDataListItem.FindControl("menuName");
				menuTmp.Text = tmpMenuSet[i];
				i++;
			}
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			if (ok.Text == "添 加")
			{
				saveRow(0);
			}
			else
			{
				// The key comes from ViewState, which the edit command set on an earlier postback;
				// the caption is then returned to add mode.
				saveRow(Convert.ToInt32(this.ViewState["pkId"].ToString()));
				this.ok.Text = "添 加";
			}
			this.name.Text = "";
			linkGridDataBind();
		}
		/// <summary>
		/// 保存修改
		/// </summary>
		/// <param name="pkId"></param>
		private void saveRow(int pkId)
		{
			DataSet ds = new DataSet();
			DataAccess.GetData myRead = new DataAccess.GetData();
			DataAccess.ModifyData myData = new DataAccess.ModifyData();
			// With pkId 0 the query is still made, so its table supplies the schema for the new
			// row.
			ds = myRead.ResearByPkId(pkId);
			DataRow data;
			if (pkId == 0)
			{
				// The new row is not added to the table; it is passed straight to
				// ModifyData.Resear, with pkId 0 marking it as new.
				data = ds.Tables["table"].NewRow();
				data["pkId"] = 0;
				data["MenuId"] = menuId;
				data["bigClassId"] = bigClassId;
				data["counter"] = 0;
				// The title is lowercased and trimmed here, the same way add_Click stores it.
				data["title"] = title.Text.ToLower().Trim();
				SetOperationLog("问卷调查管理：新增问卷调查管理", "操作成功", "新增问卷调查管理：" + name.Text);
			}
			else
			{
				data = ds.Tables["table"].Rows[0];
				SetOperationLog("问卷调查管理管理：编辑问卷调查管理", "操作成功", "编辑问卷调查管理：" + name.Text);
			}
			data["name"] = name.Text.Trim();
			myData.Resear(data);
		}

		/// <summary>
		/// 删除问卷调查
		/// </summary>
		/// <param name="pkId"></param>
		private void delRow(int pkId, string name)
		{
			// Failures are logged, not rethrown, so the caller's redirect still runs.
			try
			{
                DataAccess.DeleteData myData = new DataAccess.DeleteData();
				myData.Resear(pkId);
				SetOperationLog("问卷调查管理：删除问卷调查", "操作成功", "删除问卷调查：" + name);
			}
			catch (Exception ee)
			{
				SetOperationLog("问卷调查管理：删除问卷调查", "操作失败", ee.Message);
			}
		}

		private void linkGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Cell 0 holds the item key and cell 1 its name.
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			switch (e.CommandName)
			{
				case "edit":
					this.ViewState["pkId"] = pkId;
					this.name.Text = e.Item.Cells[1].Text.Trim();
					this.ok.Text = "修 改";
					break;
				case "del":
					delRow(pkId, e.Item.Cells[1].Text.Trim());
					// Reloading the same URL rebinds the grid as a fresh non-postback request.
					Response.Redirect(Request.Url.ToString());
					break;
			}
		}

		#endregion

		#region Property
        protected int bigClassId
        {
            get
            {
                // Parameters are read by position, not by name: ?a=5&b=9 gives 5, and any count
                // other than two gives 0. A non-numeric value makes Convert.ToInt32 throw.
                if (Request.QueryString.Count == 2)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                return 0;
            }
        }

        protected int menuId
        {
            get
            {
                if (Request.QueryString.Count == 2)
                {
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                return 0;
            }
        }
		#endregion

        /// <summary>
        /// Updates the title stored for the whole big class rather than adding a grid row; an empty
        /// title is rejected with an alert script.
        /// </summary>
        protected void add_Click(object sender, EventArgs e)
        {
            string mes;
            if (title.Text == "")
            {
                mes = @"<script>alert(""调查主题不能为空！"")</script>";
                Response.Write(mes);
                return;
            }
            DataAccess.ModifyData myData = new DataAccess.ModifyData();
            myData.Resear(title.Text.ToLower().Trim(), bigClassId);
            mes = @"<script>alert(""调查主题修改成功！"")</script>";
            Response.Write(mes);

        }
	}
}
