/*
 * Lists site contributions for review, one page at a time, filtered by a review state kept in the
 * session. newsGridDataBind fetches a page through SiteContributeByState. For each row, it then
 * looks up the big-class name, shortens the title and enables the action links that fit the row's
 * state. Choosing another state stores it and reloads the page by redirect. The edit command sends
 * the user to modifySiteContribute.aspx for that record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;





namespace web.User
{
	/// <summary>
	/// manageNews 的摘要说明。
	/// </summary>
	public class manageSiteContribute : UserPageBase
	{
		protected string[] pageUrl;//当前的设置
		protected string[] menuSet;//当前的父菜单集合
		protected int menuNum;//父菜单个数

		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.Label lbNav;
		protected System.Web.UI.WebControls.DropDownList StateDropDownList;
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.Label showPage;

		public System.Data.DataView dv;
		private int recordCount;
		private bool canManage=false;

		#region web窗体设计器生成的代码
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

		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret=Request.Url.ToString();
			// The user's right is checked only for a nonzero menuId, and the result is written
			// into canManage.
			if(menuId!=0)
			authorizationUser(menuId,ref canManage);
			delRubbishFiles();

			if (! Page.IsPostBack)
			{
				lbNav.Text="子站投稿审核";
				newsGridDataBind(currentPageIndex);
				turnOverPage(currentPageIndex,recordCount,Config.pageSize,currentUrl,showPage);
			}
		}

		private void newsGridDataBind(int currentPage)
		{
			DataSet ds=new DataSet();
			DataSet dsBigClass=new DataSet();
			DataAccess.GetData getdata=new DataAccess.GetData();

			StateDropDownList.SelectedValue=CurrentState.ToString();
			// recordCount is filled by reference and then drives the pager.
			ds=getdata.SiteContributeByState(currentPage,pageSize,CurrentState,ref recordCount);
			System.Data.DataView dv=ds.Tables[0].DefaultView;
			
			newsGrid.DataSource=dv;
			newsGrid.DataBind();
			foreach(DataGridItem dgi in newsGrid.Items)
			{
				Label lbBCName=(Label)dgi.FindControl("lbBCName");
				// Cell 7 holds the state, cell 8 the big-class ID and cell 0 the record ID.
				int state=Convert.ToInt32(dgi.Cells[7].Text);
				int bigClassId=Convert.ToInt32(dgi.Cells[8].Text);
				// Runs one query per row; a missing class leaves the name label unchanged.
				dsBigClass=new DataAccess.GetData().BigClassByPkId(bigClassId);
				try
				{
					lbBCName.Text=dsBigClass.Tables[0].Rows[0]["name"].ToString();
				}
				catch{}
				((HyperLink)dgi.FindControl("intactTitle")).ToolTip=((HyperLink)dgi.FindControl("intactTitle")).Text;
				// Titles over 30 characters are cut to 30 plus "...", while the tooltip keeps the
				// full text.
				if(((HyperLink)dgi.FindControl("intactTitle")).Text.Length>30)
				{
					((HyperLink)dgi.FindControl("intactTitle")).Text=((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0,30)+"...";
				}

				LinkButton editOrAudit=(LinkButton)dgi.FindControl("audit");
				LinkButton edit=(LinkButton)dgi.FindControl("edit");
				LinkButton view=(LinkButton)dgi.FindControl("view");
				Label lbState=(Label)dgi.FindControl("LabelState");

				// Only states 0, 1 and 2 are handled; any other value leaves the links and the
				// label as the grid made them.
				switch(state)
				{
					case 0:
						lbState.Text="未审核";
						editOrAudit.Enabled=true;
						edit.Enabled=true;
						view.Enabled=false;
						// The client handler opens a review window for this record and returns
						// false, so the link posts nothing back.
						editOrAudit.Attributes["onclick"]="javascript:openWin("+dgi.Cells[0].Text.Trim()+");return false;";
						break;
					case 1:
						lbState.Text="审核通过";
						editOrAudit.Enabled=false;
						edit.Enabled=false;
						view.Enabled=false;
						break;
					case 2:
						lbState.Text="审核未通过";
						editOrAudit.Enabled=false;
						edit.Enabled=false;
						view.Enabled=true;
						view.Attributes["onclick"]="javascript:openViewWin("+dgi.Cells[0].Text.Trim()+");return false;";
						break;
				}
			}

			turnOverPage(currentPageIndex,recordCount,Config.pageSize,currentUrl,showPage);
		}
		//编辑菜单的时候建立菜单集合
		private void menuNavBuild(int pkId)
		{
			DataSet dsMenu=new DataSet();
			int parentId;
			DataAccess.GetData getdata=new DataAccess.GetData();

			dsMenu=getdata.MenuByPkId(pkId,1000000);

			parentId=Convert.ToInt32(dsMenu.Tables["table"].Rows[0][1].ToString());  //得到父菜单的PkId
			menuSet[menuNum]=dsMenu.Tables["table"].Rows[0][2].ToString();
				//取得所处位置
			if(parentId==0)
				return;
			//如果还有父节点
			menuNum++;              //菜单个数		
			menuNavBuild(parentId); //再次递归
		
		}


		protected void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int infomationId=Convert.ToInt32(e.Item.Cells[0].Text);
			string urlAddress="";
			switch(e.CommandName)
			{
				case "edit":
					// bigClassId is sent empty; the record is found by pkId.
					urlAddress=PathPrefix+"user/modifySiteContribute.aspx?bigClassId="+""+"&menuId="+menuId+"&pkId="+infomationId;
					
					Response.Redirect(urlAddress);
					break;
				default:
					urlAddress="";
					break;
			}
		}


		private string currentUrl
		{
			get
			{
				// Used both by the pager and as the target after a state change.
				return PathPrefix+"user/manageSiteContribute.aspx?bigClassId="+bigClassId+"&menuId="+menuId;
			}
		}

		public manageSiteContribute()
		{
		}

		private int CurrentState
		{
			get
			{
				try
				{
					// A missing session value makes ToString throw, so the catch returns state 0.
					return Convert.ToInt32(Session["currentSiteContributeState"].ToString());
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				Session["currentSiteContributeState"]=value;
			}
		}

		protected void StateDropDownList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			CurrentState=Convert.ToInt32(StateDropDownList.SelectedValue);
			// The redirect makes the next request a first load, so Page_Load rebinds the grid with
			// the newly stored state.
			Response.Redirect(currentUrl);
		}
	}
}
