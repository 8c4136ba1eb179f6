/*
 * Lists the ads of one category in a paged grid and lets the user change each ad's review state,
 * grade, top flag and gate in one batch, delete ads, or jump to the add and edit pages. Page_Load
 * stores the request URL in ret and lets authorizationUser set canManage for the menu. On the
 * first load it builds the menu breadcrumb and binds the grid, or redirects when no category id is
 * present. Later postbacks act on the grid rows restored from view state: save_Click saves or
 * deletes each row, logs deleted titles and redirects back, while row commands redirect to editing
 * or open a review window.
 */
namespace web.User
{
	using System; 
	using System.Web.UI;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;

	/// <summary>
	/// manageAd 的摘要说明。
	/// </summary>
	public class manageAd : UserPageBase
	{
		protected HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected DataList menuNav;
		protected DataGrid linkGrid;
		protected Label showPage;
		protected Button save;
		protected Button cancel;
		protected Button ok;

		protected string[] pageUrl;
		protected string[] menuSet = null;
		protected Panel Panel1;
		protected Label welcome;
		protected int menuNum = 0;
		public  DataView dv;
		bool canManage;


		protected int bigClassId
		{
			get
			{
				// At least two query parameters are expected, read by position: category id, then
				// menu id. Fewer gives 0.
				if (Request.QueryString.Count>=2)
					return Convert.ToInt32(Request.QueryString[0]);
				else
					return 0;
			}
		}

		protected int menuId
		{
			get
			{
				if (Request.QueryString.Count>=2)
					return Convert.ToInt32(Request.QueryString[1]);
				else
					return 0;
			}
		}

		///页数编号
		protected int currentPageIndex
		{
			get
			{
				try
				{
					// A missing parameter makes ToString throw on null and a non-numeric one fails
					// to convert; both fall back to page 1.
					int currentPageIndex=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return currentPageIndex;
				}
				catch
				{
					return 1;
				}
			}
		}

		///进入文章管理页面时当前页的Url
		private string currentUrl
		{
			get
			{
				// Category id comes first and menu id second, matching the positional reads of
				// bigClassId and menuId; the key names themselves are never read back.
				return PathPrefix +"user/manageAd.aspx?type="+bigClassId+"&menuId="+menuId;
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();

			////权限验证
			authorizationUser(menuId,ref canManage);
			delRubbishFiles();
			
			if(!IsPostBack)
			{
				// A zero id, from fewer than two query parameters or a literal 0, sends the user
				// to the info management page instead.
				if(bigClassId!=0)
				{
					menuNavDataBind();
					linkGridDataBind(currentPageIndex);
				}
				else
				{
					Response.Redirect(PathPrefix+"user/manageInfos.aspx");
				}
			}
		}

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
			this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);

		}
		#endregion

		///将指定文章信息绑定到网格
		private void linkGridDataBind(int currentPage)
		{
			IC.InitAddButton(ok,MenuPurviewData);
			// The add button stays enabled only when IC.InitAddButton left it enabled and
			// canManage is also true.
			ok.Enabled = ok.Enabled?canManage:false;
			DataSet ds = new DataSet();
			DataSet gradeDs = new DataSet();

			DataAccess.GetData go = new DataAccess.GetData();
			DataAccess.GetData goGrade = new DataAccess.GetData();
			gradeDs = goGrade.Grade();
			dv = new DataView();
			dv.Table = gradeDs.Tables["table"];
			// dv keeps just the grade rows whose pkId is at or below the current user's GradeId.
			dv.RowFilter = "pkId<=" + GradeId;

			//判断当前用户是否有管理所有稿件的权限
			if(ManageAll ==1)
			{
				// With ManageAll equal to 1 every ad in the category is listed and counted; any
				// other value restricts both the list and the count to UserId.
				ds = go.AdByBigClassId(GradeId,backGateId,bigClassId,currentPage,pageSize);
				turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,"ad",0),webBase.Config.pageSize,currentUrl,showPage);
			}			
			else
			{
				ds = go.AdByBigClassIdAndUserId(GradeId,backGateId,bigClassId,currentPage,pageSize,UserId);
				turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,UserId,"ad"),webBase.Config.pageSize,currentUrl,showPage);
			}
			DataView myTable = new DataView();
			myTable.Table = ds.Tables["table"];
			linkGrid.DataSource = myTable;
			linkGrid.DataBind();

			foreach(DataGridItem x in linkGrid.Items)
			{
				dropDown((DropDownList)x.FindControl("gradeDrop"),x.Cells[8].Text.Trim());

				((HyperLink)x.FindControl("title")).ToolTip = ((HyperLink)x.FindControl("title")).Text;
				if(((HyperLink)x.FindControl("title")).Text.Length>10)
					((HyperLink)x.FindControl("title")).Text = ((HyperLink)x.FindControl("title")).Text.Substring(0,9) + "...";

				// Auditing and TopRight must each equal 1 for the pass and isTop lists to stay
				// enabled; the IC calls below then receive each list's current selection.
				if(Auditing!=1)
					((DropDownList)x.FindControl("pass")).Enabled = false;
				if(TopRight!=1)
					((DropDownList)x.FindControl("isTop")).Enabled = false;
				DropDownList passDropDownList = (DropDownList) x.FindControl ("pass");
				DropDownList isTopDropDownList = (DropDownList) x.FindControl ("isTop");
				LinkButton editLinkButton = (LinkButton) x.FindControl ("LinkButton1");
				CheckBox delCheckBox = (CheckBox) x.FindControl ("del");
				IC.InitStateDropDownList (passDropDownList,Convert.ToInt32(passDropDownList.SelectedValue),1,MenuPurviewData);
				IC.InitStateDropDownList (isTopDropDownList,Convert.ToInt32(isTopDropDownList.SelectedValue),3,MenuPurviewData);
				IC.InitEditLinkButton (editLinkButton,MenuPurviewData);
				IC.InitDelCheckBox (delCheckBox,MenuPurviewData);	
				// Stored type codes 1, 2, 4, 7, 8 and 9 are replaced with display names; any other
				// code stays shown as its number.
				switch (((HyperLink)x.FindControl("type")).Text)
				{
					case "1":
						((HyperLink)x.FindControl("type")).Text = "随机浮动";break;
					case "2":
						((HyperLink)x.FindControl("type")).Text = "对联广告";break;
					case "4":
						((HyperLink)x.FindControl("type")).Text = "弹出窗口";break;
					case "7":
						((HyperLink)x.FindControl("type")).Text = "上下浮动显示－右";break;
					case "8":
						((HyperLink)x.FindControl("type")).Text = "上下浮动显示－左";break;
					case "9":
						((HyperLink)x.FindControl("type")).Text = "全屏幕逐渐消失";break;
					
				}
				editLinkButton.Enabled = editLinkButton.Enabled?canManage:false;
			}

		}
	

		///菜单导航：传递一个菜单信息，将该菜单信息子级菜单放在menuSet以待输出
		private void menuNavBuild(int pkId)
		{
			//导航菜单的名字，自上而下
			DataSet ds = new DataSet();
			int fatherMenuId;

			DataAccess.GetData go = new DataAccess.GetData();
			ds = go.MenuByPkId(pkId,1000000);

			// Column 1 of the menu row is its parent id and column 2 its name. The name goes into
			// menuSet at depth menuNum, child first, and recursion climbs until a parent id of 0
			// is reached.
			fatherMenuId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			if(fatherMenuId==0)
				return;
			else
			{
				// Example: menu 30 with parent 12, whose parent is 0, leaves menuSet[0] with 30's
				// name, menuSet[1] with 12's name and menuNum at 1. menuSet holds 20 entries, so
				// the chain may be at most 20 levels deep.
				menuNum ++;
				menuNavBuild(fatherMenuId);
			}
		}

		//将菜单名称绑定到导航菜单
		private void menuNavDataBind()
		{
			menuSet = new string[20];
			menuNavBuild(menuId);

			// Reverses the collected names so the root comes first; in the example above
			// menuSetCopy holds 12's name, then 30's.
			string[] menuSetCopy = new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
				menuSetCopy[i] = menuSet[menuNum-i];

			menuNav.DataSource = menuSetCopy;
			menuNav.DataBind();
			int k = 0;
			// Each data-list item gets the name at its own index written into its menuName label.
			foreach(DataListItem x in menuNav.Items)
			{
				((Label)x.FindControl("menuName")).Text = menuSetCopy[k];
				k++;
			}
		}
		
		///添加：跳转到广告添加页面
		protected void ok_Click(object sender, System.EventArgs e)
		{
			string url= PathPrefix + "user/addAd.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;;

			Response.Redirect(url);
		}

		///批量修改
		protected void save_Click(object sender, System.EventArgs e)
		{
			int  pkId,checkValue,gradeValue,isTop,passValue;
			bool isDel;
			string title="";
			string recordItem="";
			
			// Page_Load does not rebind on postback, so these items and their control values come
			// from view state as the user left them.
			foreach(DataGridItem x in linkGrid.Items)
			{
				isDel = ((CheckBox)x.FindControl("del")).Checked;
				pkId = Convert.ToInt32(x.Cells[0].Text);
				title=((HyperLink)x.FindControl("title")).Text ;
					
				if(!isDel)
				{					
					//必须检查，不能为空						
					checkValue = Convert.ToInt32(((DropDownList)x.FindControl("pass")).SelectedItem.Value) ;
					gradeValue=Convert.ToInt32(((DropDownList)x.FindControl("gradeDrop")).SelectedItem.Value);					
					isTop=Convert.ToInt32(((DropDownList)x.FindControl("isTop")).SelectedItem.Value) ;	
					passValue = Convert.ToInt32(((DropDownList)x.FindControl("gate")).SelectedItem.Value);
	
					saveRow(pkId,checkValue,gradeValue,isTop,passValue);
				}
				else
				{
					// A checked delete box takes precedence over any drop-down changes on the row.
					// The title is added to the log even when delRow fails silently.
					delRow(pkId);
					//recordItem记录所有被删除的目录名
					recordItem = recordItem + "<br>" + title ;
				}
			}
			SetOperationLog("广告管理：保存删除","操作成功","保存删除："+recordItem);
			string url = "manageAd.aspx?type=" +bigClassId+"&menuId="+menuId;
			// The redirect carries no currentPageIndex, so the list reopens at page 1.
			Response.Redirect(url);
		}

		///根据相应参数修改数值
		private void saveRow(int pkId,int check ,int grade,int isTop,int gate)
		{
			DataAccess.GetData go = new DataAccess.GetData();
			DataSet ds = new DataSet();
			// Reloads the ad under GradeId and backGateId, overwrites the four edited columns and
			// passes the whole row to ModifyData.Ad. An empty result makes Rows[0] throw, which is
			// not caught here.
			ds = go.AdByPkId(pkId,GradeId,backGateId);

			DataRow myRow = ds.Tables["table"].Rows[0];

			myRow["passed"] = check;
			myRow["GradeId"] = grade;
			myRow["isTop"] = isTop;
			myRow["gate"] = gate;
			DataAccess.ModifyData m = new DataAccess.ModifyData();

			m.Ad(myRow);
		}

		///根据pkId删除指定行
		private void delRow(int pkId)
		{	
			try
			{
				DataAccess.GetData go = new DataAccess.GetData();
				DataSet infoDs = new DataSet();
				infoDs = go.AdByPkId(pkId,GradeId,backGateId);
				DataRow infoDr = infoDs.Tables["table"].Rows[0];
				string adUrl;
				// showUrl is read before the record is deleted so delRubbishFile can still be
				// given the ad's file path afterwards. Any failure in lookup, delete or file
				// removal is swallowed by the catch.
				adUrl = infoDr["showUrl"].ToString();

				DataAccess.DeleteData d = new DataAccess.DeleteData();
				d.Ad(pkId);
				delRubbishFile(adUrl);
			}
			catch
			{
				return;
			}
			
		}

		//行命令控制函数
		private void linkGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Column 0 of the grid row holds the ad's pkId.
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);

			string url="";
			int urlLink = 0;
			// edit marks Session edit as true and redirects to the add page with the ad's pkId.
			// review writes a script that opens manageReview.aspx in a new window while this page
			// keeps rendering. Any other command name does nothing.
			switch (e.CommandName)
			{
					//修改
				case "edit":
					url = PathPrefix + "user/addAd.aspx?bigClassId=" + bigClassId+ "&menuId="	+menuId + "&pkId="+pkId;
					Session["edit"] = true;
					urlLink = 1;
					break;
					//审核
				case "review":
					url = "<script>window.open('manageReview.aspx?newsId="+pkId+"')</script>";
					urlLink = 2;
					break;
			}
	
			if (urlLink==1)
				Response.Redirect(url);
			else if (urlLink==2)
				Response.Write(url);
		}

		protected void linkGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
