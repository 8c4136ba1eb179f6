/*
 * Manages the announcement records of one class in a paged grid. Each row has drop-downs for
 * approval, grade, top flag and gate, plus a delete checkbox. On the first request the page builds
 * a breadcrumb by walking menu parents up to the root, then loads the records: all of them for
 * ManageAll users, only the user's own for everyone else. save_Click walks the grid rows on the
 * current page, writing the drop-down values back for kept rows and deleting checked rows along
 * with their leftover files. It then logs one entry and reloads the page. Edit commands go to
 * addBoard.aspx, with copied entries redirected to the record they were copied from.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.User
{
	public class manageBoard : UserPageBase
	{
		protected string[] pageUrl;
		/// <summary>
		/// Menu names from the current menu up to the root: index 0 is the current menu and index
		/// menuNum is the topmost.
		/// </summary>
		protected string[] menuSet;
		/// <summary>
		/// Index of the last filled menuSet entry, which is the number of parent steps taken.
		/// </summary>
		protected int menuNum;
		/// <summary>
		/// Grade rows limited to pkId at or below the user's GradeId, rebuilt each time init runs.
		/// </summary>
		public System.Data.DataView dv;
		public System.Data.DataView board;
		private bool canManage;
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid boardGrid;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;

		#region 初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.ret=Request.Url.ToString();
			this.authorizationUser( this.menuId, ref this.canManage );
			
			//下面一句添加回收站处理代码
			delRubbishFiles();
			
			// The breadcrumb and grid are built only on the first request; paging rebuilds the
			// grid through its own event handler.
			if(!IsPostBack)
			{
				this.menuNavDataBind();
				this.init();
			}
		}
		#endregion

		#region 属性
		#region bigClassId
		/// <summary>
		/// Returns 0 when there is no query string.
		/// </summary>
		protected int bigClassId
		{
			get
			{
				if( Request.QueryString.Count != 0 )
				{
					return Convert.ToInt32( Request.QueryString[0] );
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion

		#region menuId
		/// <summary>
		/// The menu id is read only when there are exactly two query values; any other count gives
		/// 0.
		/// </summary>
		protected int menuId
		{
			get
			{
				if( Request.QueryString.Count == 2 )
				{
					return Convert.ToInt32( Request.QueryString[1] );
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion
		#endregion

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
			this.boardGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler( this.newsGrid_ItemCommand );
			this.boardGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler( this.boardGrid_PageIndexChanged );

		}
		#endregion

		#region 初始化
		private void init()
		{
			IC.InitAddButton( ok, this.MenuPurviewData );
			// The ok button stays enabled only if the preceding call left it enabled and canManage
			// is true; this line can switch it off but never on.
			this.ok.Enabled = this.ok.Enabled ? this.canManage : false;
			DataSet ds = new DataSet();
			DataSet gradeDS = new DataSet();
			GetData getData = new GetData();
			GetData gradeData = new GetData();
			gradeDS = gradeData.Grade();
			this.dv = new DataView();
			this.dv.Table = gradeDS.Tables["table"];
			this.dv.RowFilter = "pkId<="+this.GradeId;
			// ManageAll 1 loads every record of the class; any other value loads only records
			// owned by UserId.
			if(ManageAll == 1)	//是超级用户
				ds = getData.BoardByBigClassId( this.GradeId, this.backGateId, this.bigClassId);
			else
				ds = getData.BoardByBigClassIdAndUserId( this.GradeId, this.backGateId, this.bigClassId,this.UserId);
			this.board = new DataView();
			this.board.Table = ds.Tables["table"];
			this.boardGrid.DataSource = this.board;
			this.boardGrid.PageSize = Config.pageSize;
			this.boardGrid.DataBind();
			// Only the rows of the current grid page are present in Items.
			foreach( DataGridItem dgi in this.boardGrid.Items )
			{
				// Cell 9 holds the row's grade id, which preselects its grade drop-down.
				this.dropDown( (DropDownList)dgi.FindControl("gradeDrop"), Convert.ToInt32( dgi.Cells[9].Text.Trim() ));
				((HyperLink)dgi.FindControl("title")).ToolTip = ((HyperLink)dgi.FindControl("title")).Text ;
				// Titles longer than 15 characters are cut to their first 9 characters plus "...",
				// while the ToolTip keeps the full text. A 20-character title becomes 12
				// characters.
				if (((HyperLink)dgi.FindControl("title")).Text.Length>15)
                    ((HyperLink)dgi.FindControl("title")).Text =((HyperLink)dgi.FindControl("title")).Text.Substring(0,9)+"...";
				
				DropDownList pass = (DropDownList)dgi.FindControl("pass");
				DropDownList isTop = (DropDownList)dgi.FindControl("isTop");
				LinkButton edit = (LinkButton)dgi.FindControl("edit");
				CheckBox del = (CheckBox)dgi.FindControl("del");
				IC.InitStateDropDownList( pass, Convert.ToInt32( pass.SelectedValue ), 1, this.MenuPurviewData);
				IC.InitStateDropDownList( isTop, Convert.ToInt32( isTop.SelectedValue ), 3, this.MenuPurviewData );
				IC.InitEditLinkButton( edit, this.MenuPurviewData );
				IC.InitDelCheckBox( del, this.MenuPurviewData );
				// As with the ok button, edit can only be disabled here, never enabled.
				edit.Enabled = edit.Enabled ? this.canManage : false;
			}
		}
		#endregion

		#region 按钮事件
		protected void ok_Click(object sender, System.EventArgs e)
		{
			string redirectUrl = this.PathPrefix+"user/addBoard.aspx?bigClassId=" + this.bigClassId + "&menuId="+this.menuId;
			Response.Redirect( redirectUrl );
		}

		/// <summary>
		/// Each row on the current page is either updated from its four drop-downs or, when its
		/// delete box is checked, deleted.
		/// </summary>
		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId,grade,gate,pass,isTop;
			bool del;
			string name="";
			string boardName;
			foreach( DataGridItem dgi in this.boardGrid.Items )
			{
				del = ((CheckBox)dgi.FindControl( "del" )).Checked;
				// Cell 0 holds the record's pkId.
				pkId = Convert.ToInt32( dgi.Cells[0].Text );
				// The name comes from the title link, so a title shortened in init appears
				// shortened in the log.
				boardName=((HyperLink)dgi.FindControl("title")).Text;
				if( ! del )
				{
					pass = Convert.ToInt32( ((DropDownList)dgi.FindControl("pass")).SelectedItem.Value );
					grade= Convert.ToInt32( ((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value );
					isTop = Convert.ToInt32( ((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value );
					gate= Convert.ToInt32( ((DropDownList)dgi.FindControl("gate")).SelectedItem.Value );
					this.saveRow( pkId, pass,grade,isTop,gate );
				}
				else
				{
					this.delRow( pkId );
					// Deleted names are joined with <br> into one log entry; the log is written
					// even when nothing was deleted.
					name=name+"<br>"+boardName;
				}
			}
			SetOperationLog("站点公告管理：保存删除","操作成功","保存删除："+name);
			string redirectUrl = "manageBoard.aspx?bigClassId=" + this.bigClassId + "&menuId="+this.menuId;
			Response.Redirect( redirectUrl );
		}
		#endregion

		#region 保存和删除数据行
		/// <summary>
		/// The stored row is reloaded and only approval, grade, top and gate are replaced, so all
		/// other columns keep their stored values.
		/// </summary>
		private void saveRow( int pkId, int pass,int grade,int isTop,int gate )
		{
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.BoardByPkId( pkId ,this.GradeId,this.backGateId);
			DataRow dr = ds.Tables["table"].Rows[0];
			dr["passed"] = pass;
			dr["GradeId"] = grade;
			dr["isTop"] = isTop;
			dr["gate"] = gate;
			ModifyData modifyData = new ModifyData();
			modifyData.board( dr );
		}

		/// <summary>
		/// The content is read before the delete so the files it refers to can still be passed to
		/// delRubbishFiles once the record is gone.
		/// </summary>
		private void delRow( int pkId )
		{
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.BoardByPkId( pkId ,this.GradeId,this.backGateId);
			DataRow dr = ds.Tables["table"].Rows[0];
			string boardCon=dr["boardContent"].ToString();
			
			DeleteData deleteData = new DeleteData();
			deleteData.Board( pkId );
			delRubbishFiles(boardCon);
				
		}

		#endregion

		#region 列表事件
		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			string redirectUrl = "";
			switch( e.CommandName )
			{
				case "edit":
					int pkId = Convert.ToInt32( e.Item.Cells[0].Text );
					// Cell 10 marks a copied entry; an empty cell, rendered as "&nbsp;", counts as
					// 0.
					int isCc=e.Item.Cells[10].Text.Replace("&nbsp;",string.Empty).Trim()==string.Empty?0:Convert.ToInt32(e.Item.Cells[10].Text.Trim());
					if(isCc==0)
					{
						redirectUrl = this.PathPrefix+"user/addBoard.aspx?bigClassId=" + this.bigClassId + "&menuId="+this.menuId + "&pkId=" + pkId;
						// The edit flag is stored in the session before the redirect to the edit
						// page.
						Session["edit"]=true;
					}
					else
					{
						// For a copied entry the alert and a script navigation are written instead
						// of a server redirect, so the browser shows the warning first. Navigation
						// then goes to the source record whose id is in cell 12.
						Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
						int reelId=Convert.ToInt32(e.Item.Cells[12].Text);
						redirectUrl="<script>location.href='"+this.PathPrefix+"user/addBoard.aspx?bigClassId=" + this.bigClassId + "&menuId="+this.menuId + "&pkId=" + reelId+"';</script>";
						Session["edit"]=true;
						Response.Write(redirectUrl);
						return;
					}
					break;
			}
			if( redirectUrl != "" )
			{
				Response.Redirect( redirectUrl );
			}			
		}
		/// <summary>
		/// The grid is rebound through init because Page_Load does not rebind on postback.
		/// </summary>
		private void boardGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			this.boardGrid.CurrentPageIndex = e.NewPageIndex;
			this.init();
		}
		#endregion

		#region 导航栏构建
		/// <summary>
		/// Recursively follows parent links: column 1 of the menu row is the parent id and column 2
		/// is the name, and the walk stops at parent 0. For menu 7 with parent 3 whose parent is 0,
		/// it sets menuSet[0] to menu 7's name, menuNum to 1 and menuSet[1] to menu 3's name.
		/// </summary>
		private void menuNavBuild( int pkId )
		{
			DataSet ds = new DataSet();
			int preId;
			GetData getData = new GetData();
			ds = getData.MenuByPkId( pkId, 1000000 );
			preId = Convert.ToInt32( ds.Tables["table"].Rows[0][1].ToString() );
			menuSet[this.menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			if( preId == 0 )
			{
				return;
			}
			else
			{
				this.menuNum ++;
				this.menuNavBuild( preId );
			}
		}

		private void menuNavDataBind()
		{
			// There is room for 20 menu levels.
			menuSet = new string[20];
			this.menuNavBuild( menuId );
			// The names are reversed so the root comes first; in the example tmp becomes menu 3's
			// name followed by menu 7's name.
			string[] tmp = new string[menuNum + 1];
			for( int i=0; i<menuNum+1; i++ )
			{
				tmp[i] = menuSet[menuNum - i];
			}
			this.menuNav.DataSource = tmp;
			this.menuNav.DataBind();
			// Each list item's label gets the name at the same position in tmp.
			int j = 0;
			foreach( DataListItem dli in this.menuNav.Items )
			{
				((Label)dli.FindControl("menuName")).Text = tmp[j];
				j++;
			}
		}
		#endregion
	}
}
