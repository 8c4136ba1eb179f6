/*
 * Manages the survey topics of one big class. A paged grid lists them, and a form row adds a topic
 * or, once an edit command has filled it, changes one. The add button's text is the mode switch,
 * "添 加" for add and "修 改" for change, and the edited pkId is held in ViewState between postbacks.
 * Saves and deletes log their outcome through SetOperationLog, then the grid is rebound and moved
 * to the page where the change shows. A manage command leaves for the question page of the chosen
 * topic.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DataAccess;
using webBase;  

namespace web.User
{
	public class manageWebResear : UserPageBase
	{
		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum,questionnaireSpecialId;
		public System.Data.DataView dv;
		private bool canManage;

		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGrid;

		protected System.Web.UI.HtmlControls.HtmlTableRow trEdit;
		protected System.Web.UI.WebControls.TextBox ResearName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.HtmlControls.HtmlGenericControl ItemTemplate;
		protected System.Web.UI.WebControls.DropDownList ItemType;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button Cancel;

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
			this.linkGrid.ItemCommand += new DataGridCommandEventHandler(this.linkGrid_ItemCommand);
			this.linkGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.linkGrid_PageIndexChanged);
		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();//获取返回地址
			authorizationUser(menuId, ref canManage); //验证权限
			delRubbishFiles();//修正垃圾文件数

			if(!IsPostBack)
				if(bigClassId!=0)
				{
					menuNavDataBind();
					linkGridDataBind();
				}
				else
					Response.Redirect(PathPrefix+ "user/manageInfos.aspx");
		}

		private void linkGridDataBind()
		{
			// The template list is rebound together with the grid, so its items are rebuilt after
			// every change.
			ItemType.DataSource = itemTypeDv();
			ItemType.DataBind();

			System.Data.DataSet resear=new System.Data.DataSet();
			DataAccess.GetData da=new GetData();
			resear = da.WebResearListUser(bigClassId);
				
			linkGrid.DataSource=resear;
			linkGrid.PageSize=Config.pageSize;
			linkGrid.DataBind();
			// Set after the bind to the number of topics returned; delRow and add_Click read it on
			// a later postback to pick a page.
			linkGrid.VirtualItemCount=resear.Tables[0].Rows.Count;

			foreach(DataGridItem dgi in linkGrid.Items)
			{
				// Cell 2 shows 1 as 是 and 0 as 否, and any other value is left as it is.
				switch(dgi.Cells[2].Text.Trim())
				{
					case "1":
						dgi.Cells[2].Text="是";
						break;
					case "0":
						dgi.Cells[2].Text="否";
						break;
				}

				LinkButton edit = (LinkButton)dgi.FindControl("edit");/*******权限设置开始*******/
				LinkButton del = (LinkButton)dgi.FindControl("del");
				LinkButton QuestionManage = (LinkButton)dgi.FindControl("QuestionManage");
				// Edit and question management follow CanEdit, and delete follows CanDelete.
				edit.Enabled    = MenuPurviewData.CanEdit;
				QuestionManage.Enabled = MenuPurviewData.CanEdit;
				del.Enabled     = MenuPurviewData.CanDelete; /*******权限设置结束*******/
			}
		}

		private DataView itemTypeDv()
		{
			DataSet dsTemp = new DataSet();
			GetData g =new GetData();
			dsTemp= g.LayoutTemplate();
			DataView dvTemp = new DataView();
			dvTemp.Table = dsTemp.Tables["table"];
			// Keeps only layout templates of type 0.
			dvTemp.RowFilter ="layoutTemplateType="+0;
			return dvTemp;
		}

		private void menuNavBuild(int pkId)//绘制导航栏
		{
			// Climbs from the given menu to the top by recursion: column 1 is the parent id,
			// column 2 the name stored at menuNum, and a parent id of 0 stops it.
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

			// Reverses the collected names so the top level comes first; menuNum+1 names were
			// stored.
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

		private void saveRow(int pkId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ModifyData md;
 
			md = new ModifyData();
			try
			{
				// pkId 0 means add and any other value means change, both for the call and for the
				// log text.
				md.WebResearList(pkId, bigClassId, ResearName.Text.ToString().Trim(),Convert.ToInt32(ItemType.SelectedValue));
				SetOperationLog("问卷调查管理："+(pkId==0?"添加":"修改")+"主题","操作成功", (pkId==0?"添加":"修改")+"主题："+ResearName.Text.ToLower().Trim());
			}
			catch(Exception ex)
			{
				SetOperationLog("问卷调查管理："+(pkId==0?"添加":"修改")+"主题","操作失败",ex.Message);
				// On failure the success alert is skipped and the error is logged, then passed on
				// to the caller, which logs its own failure and stops.
				throw;
			}
			// The alert is written only after the save and its log entry succeed.
			string success="<script>alert(\"调查主题"+(pkId==0? "添加": "修改")+"成功！\")</script>";
			Response.Write(success);
		}

		private void delRow(int pkId, string name)
		{
			try
			{
				DeleteData dd = new DeleteData();
				dd.WebResearList(pkId);
				SetOperationLog("问卷调查管理：删除问题","操作成功", "删除问题："+name);
			}
			catch(Exception ex)
			{
				SetOperationLog("问卷调查管理：删除问题","操作失败",ex.Message);
				// On failure the page index is left unchanged.
				return ;
			}
			// VirtualItemCount still holds the count from before the delete. With PageSize 10 and
			// 21 topics, 21 % 10 is 1, so the deleted topic was alone on the last page and the
			// grid moves to the page before it. A count of 1 takes the else branch.
			if(linkGrid.VirtualItemCount % linkGrid.PageSize == 1 && linkGrid.VirtualItemCount != 1)
				linkGrid.CurrentPageIndex = linkGrid.PageCount - 2;
			else
				linkGrid.CurrentPageIndex = linkGrid.PageCount - 1;
		}

		private void linkGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId=0;
			switch (e.CommandName)
			{
				case "edit":
					pkId=Convert.ToInt32(e.Item.Cells[0].Text);
					// Kept in ViewState so add_Click can pass it to saveRow on the next postback.
					ViewState["pkId"] = pkId;
					ResearName.Text = e.Item.Cells[1].Text.Trim();
					ItemType.ClearSelection();
					ItemType.Items.FindByText(e.Item.Cells[2].Text.Trim()).Selected = true;
					// This text switches add_Click into change mode.
					add.Text = "修 改";
					break;

				case "del":
					pkId=Convert.ToInt32(e.Item.Cells[0].Text);
					delRow(pkId,e.Item.Cells[1].Text.Trim());
					linkGridDataBind();
					break;
				case "Manage" :
                    pkId = Convert.ToInt32(e.Item.Cells[0].Text);
                    Response.Redirect(PathPrefix + "user/manageWebResearQuestion.aspx?pkId=" + pkId+"&menuId="+menuId+"&bigClassId="+bigClassId);
                    break;
			}
		}
		
		protected int bigClassId
		{
			get
			{
				// Both ids are read by position, and only when the query string has exactly two
				// values; anything else gives 0, which sends Page_Load to the info list.
				if(Request.QueryString.Count==2)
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
				if(Request.QueryString.Count==2)
					return Convert.ToInt32(Request.QueryString[1]);
				else
					return  0;
			}
		}

		private void linkGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			linkGrid.CurrentPageIndex = e.NewPageIndex;
			linkGridDataBind();
		}

		protected void add_Click(object sender, System.EventArgs e)
		{
			if(add.Text == "添 加")
			{
				try
				{
					saveRow(0);
					// Uses the count from the last bind. With PageSize 10 and 20 topics, 20 % 10
					// is 0, so the new topic opens an extra page and the index is set to
					// PageCount; otherwise it goes to the last existing page, and an empty grid
					// also takes that branch.
					if(linkGrid.VirtualItemCount % linkGrid.PageSize == 0 && linkGrid.VirtualItemCount != 0)
						linkGrid.CurrentPageIndex = linkGrid.PageCount;
					else
						linkGrid.CurrentPageIndex = linkGrid.PageCount - 1;
					SetOperationLog("问卷调查管理：添加问卷","操作成功","添加问卷："+ResearName.Text.Trim());
				}
				catch(Exception ex)
				{
					SetOperationLog("问卷调查管理：添加问卷","操作失败",ex.Message);
					return;
				}
			}
			else
			{
				try
				{
					saveRow(Convert.ToInt32(ViewState["pkId"].ToString()));
					SetOperationLog("问卷调查管理：修改问卷","操作成功","修改问卷："+ResearName.Text.Trim());
				}
				catch(Exception ex)
				{
					SetOperationLog("问卷调查管理：修改问卷","操作失败",ex.Message);
					return;
				}
				// The button goes back to add mode only after a successful change.
				add.Text = "添 加";
			}
			ResearName.Text = "";//清理
			linkGridDataBind();
		}

		protected void linkGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
	
		}

		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			// Clears the form and returns to add mode. The pkId in ViewState is left, but it is
			// only read in change mode.
			ResearName.Text = "";
			add.Text = "添 加";
		}


	}
}
