/*
 * Lists the link entries of one link group in a paged grid. Each row's top flag, grade, pass
 * state, gate and priority can be changed, or the row marked for deletion, and all rows are saved
 * in one pass. Page_Load checks rights on every request, and on first load builds the breadcrumb
 * menu and binds the grid, sending the user to the info list when no big class id is given. The
 * ids come from query-string values by position. Each button or grid command leaves by redirect
 * with those ids in the URL, so the page reloads its data each time.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccess;
using webBase;

namespace web.User
{
	public class manageLinkGang : UserPageBase
	{
		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
		public System.Data.DataView dv;
		/// <summary>
		/// Set by authorizationUser in Page_Load and used while binding to turn the save button off
		/// when false.
		/// </summary>
		private bool canManage;
		/// <summary>
		/// Filled by ref from the link query with the total row count, then handed to turnOverPage
		/// to draw the page links.
		/// </summary>
		private int recordCount;

		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGangGrid;
		protected System.Web.UI.WebControls.Label PageLabel;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.linkGangGrid.ItemCommand += new DataGridCommandEventHandler(this.linkGangGrid_ItemCommand);
		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();//获取返回地址
			// Runs on every request, postbacks included, and before any grid binding.
			authorizationUser(menuId, ref canManage); //验证权限
			delRubbishFiles(); //修正垃圾文件数
			
			if(!IsPostBack)
			{
				// bigClassId returns 0 when the query string is empty, and a zero id sends the
				// user to the info list instead of binding anything.
				if(bigClassId != 0)
				{
					menuNavDataBind(); //菜单数据绑定
					LinkGangGridDataBind(currentPageIndex);//指定页初始数据绑定
					// recordCount is only known after the bind above, so the pager has to be drawn
					// after it.
					turnOverPage(currentPageIndex, recordCount, Config.pageSize, currentUrl, PageLabel);
				}
				else
					Response.Redirect(PathPrefix+ "user/manageInfos.aspx");
			}
		}

		/*********************菜单开始******************/
		private void menuNavBuild(int pkId)//绘制导航栏
		{
			// Walks up the menu tree by recursion. Column 1 of the fetched row is the parent id
			// and column 2 the name, stored at index menuNum, and a parent id of 0 ends the walk.
			// For menu 7 whose parent 3 has parent 0, menuSet becomes [name of 7, name of 3] and
			// menuNum ends at 1.
			DataSet ds= new DataSet();
			int upPkId;

			DataAccess.GetData gd=new DataAccess.GetData();
			ds=gd.MenuByPkId(pkId, 1000000);
			upPkId=Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();

			if(upPkId==0)return;
			else
			{
				menuNum ++;
				menuNavBuild( upPkId);
			}

		}

		private void menuNavDataBind()//导航栏数据绑定
		{
			menuSet = new string[20];//导航菜单集合

			menuNavBuild(menuId);

			// There are menuNum+1 names, and copying them backwards puts the top level first,
			// giving [name of 3, name of 7] in that example; menuSet has room for 20 levels.
			string[] buildSet = new string[menuNum+1];
			//翻转菜单集合数组
			for(int j=0; j<=menuNum; j++)
				buildSet[j] = menuSet[menuNum-j];

			//菜单集合绑定
			menuNav.DataSource=buildSet;
			menuNav.DataBind();

			//菜单加载
			int i=0;
			foreach(DataListItem di in menuNav.Items)
			{
				((System.Web.UI.WebControls.Label ) di.FindControl("menuName")).Text= buildSet[i];
				i++;
			}
		}
		/*********************菜单结束******************/

		private void LinkGangGridDataBind(int currentPage)//链接组数据绑定
		{
			IC.InitAddButton(ok, MenuPurviewData); //按钮初始化
            // Once the button is off it stays off; otherwise it follows canManage.
            save.Enabled = save.Enabled ? canManage : false;
			DataSet ds = new DataSet();
			DataSet ds1 = new DataSet();
			GetData gd = new GetData();
			GetData gd1 = new GetData();  //为了获得组别的名称
			//组表数据集
			ds1 = gd1.Grade();
			dv = new DataView();
			dv.Table = ds1.Tables["table"];
            // Only grades whose pkId does not exceed the user's GradeId stay in the public view
            // dv.
            dv.RowFilter = "pkId <= " + GradeId ; //组信息数据过滤
            // When ManageAll is 1, every link in the group is fetched; otherwise only links tied
            // to this user's id are fetched.
            if (ManageAll == 1)                                         //判断是非超管         
            {
                ds = gd.LinkGangsByGroupId(GradeId, backGateId, currentPageIndex, pageSize, groupId, ref recordCount);
            }
            else
            {
                ds = gd.LinkGangsByGroupIdAndUserId(GradeId, backGateId, currentPageIndex, pageSize, groupId, this.UserId, ref recordCount);
            }   

			DataView dv_table=new DataView();
			dv_table.Table=ds.Tables["table"];
			linkGangGrid.DataSource=dv_table;
			linkGangGrid.DataBind();

			// Each row's state lists, edit link and delete box are set up from MenuPurviewData,
			// and its grade list gets the current grade name taken from cell 8.
			foreach(DataGridItem dgi in linkGangGrid.Items)
			{
				DropDownList pass = (DropDownList)dgi.FindControl("pass");
				DropDownList isTop = (DropDownList)dgi.FindControl("isTop");/*******权限设置开始*******/	
				LinkButton edit = (LinkButton)dgi.FindControl("edit");
				CheckBox del = (CheckBox)dgi.FindControl("del");
				IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
				IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
				IC.InitEditLinkButton(edit, MenuPurviewData);
				IC.InitDelCheckBox(del, MenuPurviewData);

				//岗位数据绑定
				dropDown((DropDownList)dgi.FindControl("gradeDrop"), dgi.Cells[8].Text.Trim()); //岗位名称
			}

			
		}

		private void SaveRow(int pkId, int isTop, int gradeId, int passed, int gate, int priority)
		{
			GetData gd = new GetData();

			//获取已编辑的链接记录
			DataSet ds = new DataSet();
			// Loads the stored row so that columns not shown in the grid keep their values; only
			// the five edited columns are overwritten before the row is written back.
			ds = gd.LinkGangByPkId(pkId, GradeId, backGateId);
			DataRow row = ds.Tables["table"].Rows[0];

			row["isTop"] = isTop;
			row["GradeId"] = gradeId;
			row["passed"] = passed;
			row["gate"] = gate;
			row["priority"] = priority;

			ModifyData md = new ModifyData();

			md.LinkGang(row);
		}

		private void DelRow(int  pkId)
		{
			DeleteData dd = new DeleteData();
			dd.LinkGang(pkId); //记录该数据已被删除

		}

		/*****************链接组事件开始*********************/

		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId, isTop, gradeId, passed, gate, priority;
			bool isDel;
			// Rows are handled one by one: a checked delete box deletes the row, otherwise its
			// controls are read and saved. Cell 0 holds the row's pkId.
			foreach(DataGridItem dgi in linkGangGrid.Items)
			{
				isDel = ((CheckBox)dgi.FindControl("del")).Checked;
				pkId = Convert.ToInt32(dgi.Cells[0].Text);
				if (!isDel) //没有删除
				{
					isTop = Convert.ToInt32(((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value);
					gradeId = Convert.ToInt32(((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value);
					passed = Convert.ToInt32(((DropDownList)dgi.FindControl("pass")).SelectedItem.Value);
					gate = Convert.ToInt32(((DropDownList)dgi.FindControl("gate")).SelectedItem.Value);
					// Non-numeric priority text leaves priority at 0 instead of throwing.
					int.TryParse(((TextBox)dgi.FindControl("priority")).Text, out priority);
					SaveRow(pkId, isTop, gradeId, passed, gate, priority);
				}
				else //删除
				{
					DelRow(pkId);
				}
			}
			// The redirect reloads the page with fresh data, and groupId stays third so its getter
			// finds it by position.
			string url = "manageLinkGang.aspx?type=" + bigClassId + "&menuId=" +menuId + "&groupId=" +groupId;

			Response.Redirect(url);}

		protected void cancel_Click(object sender, System.EventArgs e)
		{
			string toUrl;
			toUrl = PathPrefix + "user/manageLinkGroup.aspx?bigClassId=" + bigClassId+"&menuId=" + menuId;
			Response.Redirect(toUrl);
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			string toUrl;
			toUrl = PathPrefix + "user/addlinkGang.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&groupId=" + groupId;
			Response.Redirect(toUrl);

		}

		private void linkGangGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			string toUrl;
			int item = 0;
			// Only the edit command sets item to 1 and redirects; any other command leaves the
			// page as it is.
			switch (e.CommandName)
			{
				case "edit":
					toUrl = PathPrefix + "user/addLinkGang.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&groupId=" + groupId + "&pkId=" + pkId;
					Session["edit"] = true;
					item = 1;
					break;
				default:
					toUrl = "";
					break;
			}
			if (item == 1)
			{
				Response.Redirect(toUrl);  
			}
		}

		//链接组ID
		protected int groupId
		{
			get
			{
				// Values are read by position, not by key: the third value is the group id
				// whatever its name, and a shorter query string gives 0.
				if(Request.QueryString.Count > 2)
					return Convert.ToInt32(Request.QueryString[2]);
				else
					return  0;
			}
		}

		//大类ID
		protected int bigClassId
		{
			get
			{
				if(Request.QueryString.Count > 0)
					return Convert.ToInt32(Request.QueryString[0]);
				else
					return  0;
			}
		}

		//菜单ID
		protected int menuId
		{
			get
			{
				if(Request.QueryString.Count > 1)
					return Convert.ToInt32(Request.QueryString[1]);
				else
					return  0;
			}
		}

		protected int currentPageIndex
		{
			get{
				int pkId;
				// A missing or non-numeric value throws inside the try and falls back to page 1.
				try{pkId = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());}
				catch{pkId = 1;}
				return pkId;
			}
		}

		private string currentUrl
		{
			get{
				// Base URL for the pager links. It carries groupId in third place under the key
				// pkId, and groupId reads it back by position.
				return PathPrefix+"user/manageLinkGang.aspx?type="+bigClassId+"&menuId="+menuId+"&pkId="+groupId;
			}
		}

		/**************链接组事件结束**********************/

	}
}
