/*
 * Lists the "today in history" news items of one big class in a paged grid. Each row's pass, top,
 * recommend, grade and gate settings can be changed, or the row marked for deletion, and all of it
 * is saved in one postback. Page_Load authorizes the user from menuId, builds a breadcrumb by
 * walking the menu's parent chain and binds the grid on first load. save_Click and
 * newsGrid_ItemCommand later read that grid back by fixed cell indexes and named controls, so the
 * column order in the markup must match those indexes.
 */
namespace web.User {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	using DataAccess;
	using System.Text.RegularExpressions;

	/// <summary>
	/// 管理文章信息
	/// </summary>
	public class ManageTodayInHistory : UserPageBase {
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.Label showPage;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;
		
		protected string[] pageUrl; //页面url
		/// <summary>
		/// Menu names collected from the current menu up to the root, so index 0 is the current
		/// menu.
		/// </summary>
		protected string[] menuSet;//菜单项
		/// <summary>
		/// Index of the last filled slot in menuSet, not a count: a chain of three menus leaves it
		/// at 2.
		/// </summary>
		protected int menuNum;//菜单个数
		public System.Data.DataView dv;
		/// <summary>
		/// Stays false unless authorizationUser sets it, which only happens when menuId is nonzero.
		/// </summary>
		bool canManage;
		#region 属性
		protected int bigClassId {
			get {
				// Reads the first query value by position, not by name, so any key works there;
				// ?bigClassId=5&menuId=7 gives 5. A non-numeric value throws, and any other query
				// size gives 0, which sends Page_Load to the redirect.
				if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)//?bigClassId=n 或 ?bigClassId = n & subPage=list.aspx
				{
					return Convert.ToInt32(Request.QueryString[0]);
				} else {
					return 0;
				}
			}
		}
		protected int menuId {
			get {
				if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)//?bigClassId=n 或 ?bigClassId = n & subPage=list.aspx
				{
					// Reads the value at position 1 of the query, so ?bigClassId=5&menuId=7 gives
					// 7.
					string aa = Request.QueryString[1].ToString();
					return Convert.ToInt32(Request.QueryString[1]);
				} else {
					return 0;
				}
			}
		}
		protected int currentPageIndex {
			get {
				try {
					// A missing key makes ToString throw on null, and that is caught like a
					// non-numeric value, so both fall back to page 1.
					int id = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return id;
				} catch {
					return 1;
				}
			}
		}
		string currentUrl {
			get {
				// Base URL for the paging links, which keeps bigClassId first and menuId second so
				// the positional reads still work on the next page.
				return PathPrefix + "user/manageTodayInHistory.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
			}
		}
		#endregion 属性

		#region 页面启动
		protected void Page_Load(object sender, System.EventArgs e) {
			ret = Request.Url.ToString();
			if (menuId != 0) {
				authorizationUser(menuId, ref canManage);
			}
			// Runs on every request, postbacks included, before any binding.
			delRubbishFiles();
			// On postback the grid is rebuilt from view state, and save_Click depends on that
			// rather than on a fresh bind.
			if (!IsPostBack) {
				if (bigClassId != 0) {
					menuNavDataBind();
					newsGridDataBind(currentPageIndex);
				} else {
					Response.Redirect(PathPrefix+"user/manageInfos.aspx");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
		}
		#endregion
		#endregion 页面启动

		#region gridview数据绑定 绑定菜单项
		/// <summary>
		/// Loads one page of items. Users with ManageAll equal to 1 see the whole big class, and
		/// other users see only their own items. The matching total count drives turnOverPage.
		/// </summary>
		private void newsGridDataBind(int currentPage) {
			IC.InitAddButton(ok, MenuPurviewData);
			// The add button stays enabled only if both the permission data and canManage allow
			// it.
			ok.Enabled = ok.Enabled ? canManage : false;
			DataSet newsDs = new DataSet();
			DataSet gradeDs = new DataSet();//用来准备年级、栏目、文章加载过程中所需要替换的数据
			DataAccess.GetData getData = new DataAccess.GetData();
			DataAccess.GetData getData2 = new DataAccess.GetData();
			gradeDs = getData2.Grade();
			dv = new DataView();
			dv.Table = gradeDs.Tables["table"];
			// Keeps grade rows whose pkId is at most the user's GradeId, so GradeId 3 keeps rows 1
			// to 3.
			dv.RowFilter = "pkId<=" + GradeId;

			if(ManageAll==1)//具有管理全部的权限
			{
				newsDs = getData.NewsByBigClassId(GradeId, backGateId, bigClassId,currentPage,pageSize);//新闻ds
				turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "news", 0), webBase.Config.pageSize, currentUrl, showPage);//分页
			}
			else
			{
				newsDs = getData.NewsByBigClassIdAndUserId(GradeId, backGateId, bigClassId,currentPage,pageSize,UserId);//新闻ds
				turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,UserId,"news"), webBase.Config.pageSize, currentUrl, showPage);//分页
			}
			#region datagrid样式定义
			newsGrid.DataSource = newsDs;
			newsGrid.DataBind();
			
			#region 循环datagrid的行
			// Cell 0 holds the item key, cell 10 the grade, cell 11 a title-mode flag and cell 12
			// the stored title markup.
			foreach (DataGridItem dgi in newsGrid.Items) {//是datagrid去datagriditem，加入Columns标签的顺序包括被隐藏的列也是从0到length-1
				//grade和gradeid的选择匹配
				dropDown((System.Web.UI.WebControls.DropDownList)dgi.FindControl("gradeDrop"), dgi.Cells[10].Text.Trim());
				//title.aspx的超链接
				if (Convert.ToInt32(dgi.Cells[11].Text.Trim()) == 0) {//title
					((HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((HyperLink)dgi.FindControl("intactTitle")).Text;
					// Titles longer than 10 characters become their first 9 characters plus "...",
					// so a 12-character title shows as 9 characters and "...". The full text stays
					// in the tooltip.
					if (((HyperLink)dgi.FindControl("intactTitle")).Text.Length > 10) {
						((HyperLink)dgi.FindControl("intactTitle")).Text = ((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
					}
				} else {
					string temp = dgi.Cells[12].Text.Trim().ToLower();//intacttitle
					temp = Regex.Replace(temp, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[0].Text.Trim());
					temp = Regex.Replace(temp, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[0].Text.Trim());
					temp = Regex.Replace(temp, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[0].Text.Trim());
					((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl = "";
					((HyperLink)dgi.FindControl("intactTitle")).Text = temp;
				}
				//打开一个窗口来预览，点一次开一次，相当于一个窗口
				((LinkButton)dgi.FindControl("review")).Attributes["onclick"] = "javascript:openWin(" + dgi.Cells[0].Text.Trim() + ");return false;";
				
				//pass,isTop,isRecommand的选择定义
				DropDownList pass = (DropDownList)dgi.FindControl("pass");
				DropDownList isTop = (DropDownList)dgi.FindControl("isTop");
				DropDownList isRecommand = (DropDownList)dgi.FindControl("isRecommand");
				LinkButton edit = (LinkButton)dgi.FindControl("edit");
				CheckBox delete = (CheckBox)dgi.FindControl("del");
				//根据权限表设置控件属性
				IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
				IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
				IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, MenuPurviewData);
				IC.InitEditLinkButton(edit, MenuPurviewData);
				IC.InitDelCheckBox(delete, MenuPurviewData);
				// As with the add button, edit needs both the permission data and canManage.
				edit.Enabled = edit.Enabled ? canManage : false;
			}
			#endregion 循环datagrid的行
			#endregion datagrid样式定义
		}

		/// <summary>
		/// Recurses from a menu to its parent until parentId is 0, writing each name at menuNum.
		/// Column 1 is the parent id and column 2 the name. A missing row throws, and so does a
		/// chain longer than the 20 slots.
		/// </summary>
		private void menuNavBuild(int pkId) {
			DataSet ds = new DataSet();
			int parentId;
			DataAccess.GetData getData = new DataAccess.GetData();
			ds = getData.MenuByPkId(pkId, 1000000);
			parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());//父结点
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();//menuName
			if (parentId == 0) {
				return;
			}
			menuNum++;
			menuNavBuild(parentId);
		}
		//菜单导航的内部绑定
		private void menuNavDataBind() {
			menuSet = new string[20];
			menuNavBuild(menuId);

			// Reverses the chain so the root comes first: with menuSet [C, B, A] and menuNum 2,
			// menuSet2 is [A, B, C].
			string[] menuSet2 = new string[menuNum + 1];
			for (int i = 0; i < menuNum + 1; i++) {
				menuSet2[i] = menuSet[menuNum - i];
			}

			menuNav.DataSource = menuSet2;
			menuNav.DataBind();

			int j = 0;
			// Items follow the data source order, so j indexes menuSet2 in step.
			foreach (DataListItem dgi in menuNav.Items) {
				((Label)dgi.FindControl("menuName")).Text = menuSet2[j];
				j++;
			}
		}
		#endregion

		#region 事件	
		protected void ok_Click(object sender, System.EventArgs e) {
			string path = PathPrefix + "user/addTodayInHistory.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&aa=1&bb=2";
			// False tells the add page to create an item rather than edit one.
			Session["edit"] = false;
			Response.Redirect(path);
		}
		protected void save_Click(object sender, System.EventArgs e) {
			int pkId;//主键
			int grade;
			int page;
			int top;
			int isRecommand;
			int gate;
			bool delete;
			String advertName="";//advertName为删除的那条广告的信息
			string menuNav;
			string type;//id=news
			// Rows left unchecked are saved with their dropdown values. Checked rows are deleted,
			// and their title text is added to the log message.
			foreach (DataGridItem dgi in newsGrid.Items) {
				delete = ((CheckBox)dgi.FindControl("del")).Checked;
				pkId = Convert.ToInt32(dgi.Cells[0].Text);
				type = ((HyperLink)dgi.FindControl("intactTitle")).Text;
				if (!delete) {//不删除的进入这条语句，保存
					isRecommand = Convert.ToInt32(((DropDownList)dgi.FindControl("isRecommand")).SelectedItem.Value);
					page = Convert.ToInt32(((DropDownList)dgi.FindControl("pass")).SelectedItem.Value);
					grade = Convert.ToInt32(((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value);
					top = Convert.ToInt32(((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value);
					gate = Convert.ToInt32(((DropDownList)dgi.FindControl("gate")).SelectedItem.Value);
					saveRow(pkId, isRecommand, page, grade, top, gate);
				} else//删除新闻
				  {
					delRow(pkId);
					advertName = advertName + "<br>" + type;
				}
			}
			SetOperationLog("历史上的今天管理：保存删除", "操作成功", "保存删除：" + advertName);
			// Uses type= instead of bigClassId=, which still works because bigClassId reads the
			// first query value by position.
			menuNav = "manageTodayInHistory.aspx?type=" + bigClassId + "&menuId=" + menuId;
			Response.Redirect(menuNav);
		}

		private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate) {
			DataAccess.GetData getData = new DataAccess.GetData();
			DataSet newsDs = new DataSet();
			// Loads the row again and changes only these five columns before ModifyData writes it
			// back, assuming the lookup returns at least one row.
			newsDs = getData.NewsByPkId(pkId, GradeId, backGateId);
			DataRow dr = newsDs.Tables["table"].Rows[0];

			dr["isRecommand"] = isRecommand;

			dr["passed"] = pass;
			dr["GradeId"] = grade;
			dr["isTop"] = isTop;
			dr["gate"] = gate;
			DataAccess.ModifyData modifyData = new DataAccess.ModifyData();
			modifyData.news(dr);//更改文章信息
		}

		private void delRow(int pkId) {
			DataAccess.GetData getData = new DataAccess.GetData();
			DataSet newsDs = new DataSet();
			newsDs = getData.NewsByPkId(pkId, GradeId, backGateId);
			DataRow dr = newsDs.Tables["table"].Rows[0];
			// The content is read before the delete so the files it references can still be
			// cleaned up afterwards.
			string allContentString = dr["content"].ToString();
			DataAccess.DeleteData deleteData = new DataAccess.DeleteData();
			deleteData.News(pkId);
			delRubbishFiles(allContentString);
		}

		//事件
		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);//主键
			string path = "";
			int pathOrScript = 0;
			
			switch (e.CommandName) {
				case "edit":
					int isDuplicated;
					// DataGrid renders an empty cell as &nbsp;, so that is stripped out and an
					// empty cell counts as not duplicated.
					if (e.Item.Cells[13].Text.Replace("&nbsp;", string.Empty).Trim() == string.Empty) {
						isDuplicated = 0;
					} else {
						isDuplicated = Convert.ToInt32(e.Item.Cells[13].Text.Trim());
					}
					if (isDuplicated == 0) {
						path = PathPrefix + "user/addTodayInHistory.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
						Session["edit"] = true;
						pathOrScript = 1;
					} else {
						// For a duplicated item, cells 15 and 14 give the duplicate's id and
						// source, and an alert replaces the redirect to the edit page.
						int dupId = Convert.ToInt32(e.Item.Cells[15].Text);
						string dupIn = e.Item.Cells[14].Text.Trim().ToLower();
						DuplicateInfo dupInfo = new DuplicateInfo();
						string msg = dupInfo.GetDuplicateInfo(dupId, dupIn, ((HyperLink)e.Item.FindControl("intactTitle")).Text.Trim(), GradeId, GateId);
						alert(msg);
					}
					break;
				case "review"://新开一个窗口来预览 
					path = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
					// The script is written into the response instead of redirecting, so the grid
					// page stays in place.
					pathOrScript = 2;// script
					break;
			}
			if (pathOrScript == 1) {
				Response.Redirect(path);	
			} else if (pathOrScript == 2) {
				Response.Write(path);
			}
		}

		#endregion 事件
	}
}
