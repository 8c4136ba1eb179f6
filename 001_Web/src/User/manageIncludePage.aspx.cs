/*
 * Lists the IncludePage records of one class with paging and lets the user change each row's pass,
 * grade, isTop and gate values or delete rows, all saved together. Page_Load reads the class and
 * menu ids by position from the query string. When the class id is 0 it redirects to the info
 * management page; otherwise it binds the menu path and the current page of records. With
 * ManageAll equal to 1 the whole class is shown, otherwise only the user's own records. Row
 * controls are enabled through IC according to MenuPurviewData and canManage. Save writes every
 * row of the shown page and then reloads the list, while add and edit redirect to
 * addIncludePage.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using webBase;

using DataAccess;

namespace web.User
{
	public class manageIncludePage : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;		
		protected web.Module.menuout MenuBack1;		
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGrid;
		protected System.Web.UI.WebControls.Label showPage;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Panel Panel1;

		public DataView dv;
		protected int menuNum;		
		protected string[] pageUrl;
		protected string[] menuSet;
		private bool canManage;

		#region 页面加载
		protected void Page_Load(object sender, EventArgs e)
		{	
			ret=Request.Url.ToString();
			this.authorizationUser(this.menuId,ref this.canManage);
             
			delRubbishFiles();

			// Binding happens only on the first request; on postback, Save reads the row controls
			// that were posted back.
			if(!IsPostBack)
			{
				if(bigClassId!=0)
				{
					menuNavDataBind();
					linkGridDataBind(currentPageIndex);					
				}
				else
				{
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
				}
				  
			}
		}
		#endregion	
		#region 数据绑定
		private void linkGridDataBind(int currentPage)
		{
            // The add button keeps IC's enabled state only when canManage is also true; a button
            // IC disabled stays disabled.
            IC.InitAddButton(ok, MenuPurviewData);
            ok.Enabled = ok.Enabled ? canManage : false;
			DataSet ds = new DataSet();
			DataSet dsGrade = new DataSet();

			GetData dataGet = new GetData();
			GetData gradeGet = new GetData();
          
			dsGrade=gradeGet.Grade();

			// dv holds the grade table filtered to grades whose pkId does not exceed the current
			// user's GradeId.
			dv=new DataView();
			dv.Table=dsGrade.Tables["table"];
			dv.RowFilter="pkId<="+GradeId;
		   
			// The rows and the record count passed to turnOverPage use the same scope, so the
			// pager matches what is shown. With ManageAll equal to 1 that scope is the whole
			// class; otherwise both are limited to UserId.
			if(ManageAll==1)
			{				
				ds = dataGet.IncludePageByBigClassId(GradeId,backGateId,bigClassId,currentPage, pageSize);
				turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,"includePage",0),Config.pageSize,currentUrl,showPage);
			}
			else
			{
				ds = dataGet.IncludePageByBigClassIdAndUserId(GradeId,backGateId,bigClassId,currentPage,pageSize,UserId);
				turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,UserId,"includePage"),Config.pageSize,currentUrl,showPage);
			}

			DataView dv1=new DataView();
			dv1.Table=ds.Tables["table"];
			linkGrid.DataSource=dv1;
			linkGrid.DataBind();

            foreach (DataGridItem r in linkGrid.Items)
			{				
				dropDown((DropDownList)r.FindControl("gradeDrop"),r.Cells[7].Text.Trim());

				((HyperLink)r.FindControl("IncludePage")).ToolTip=((HyperLink)r.FindControl("IncludePage")).Text;
								
				// The full title stays in the tooltip, while titles over 20 characters are cut to
				// their first 19 plus "...". A 25-character title therefore shows as 22
				// characters.
				if(((HyperLink)r.FindControl("IncludePage")).Text.Length>20)
				{
					((HyperLink)r.FindControl("IncludePage")).Text=((HyperLink)r.FindControl("IncludePage")).Text.Substring(0,19)+"...";
				}

                //信息审批
                DropDownList check = (DropDownList)r.FindControl("pass");
                DropDownList top = (DropDownList)r.FindControl("isTop");
                LinkButton updata = (LinkButton)r.FindControl("LinkButton1");
                CheckBox del = (CheckBox)r.FindControl("del");
                // Each state list is initialised from its own bound value, with code 1 for pass
                // and 3 for isTop, plus MenuPurviewData. The edit link, like the add button, stays
                // enabled only when canManage is also true.
                IC.InitStateDropDownList(check,Convert.ToInt32(check.SelectedValue),1,MenuPurviewData);
                IC.InitStateDropDownList(top,Convert.ToInt32(top.SelectedValue),3,MenuPurviewData);
                IC.InitEditLinkButton(updata, MenuPurviewData);
                IC.InitDelCheckBox(del, MenuPurviewData);
                updata.Enabled = updata.Enabled ? canManage : false;
			 }
		}
		#region  构建类别数组
		private void menuNavBuild(int pkId)
		{
			DataSet ds = new DataSet();
			GetData NewsClass = new GetData();
			int superId;

			// Walks up from pkId toward the root. It stores each menu name at menuSet[menuNum] and
			// increments menuNum for each parent until a parent id of 0 is reached. Every lookup
			// must return a row.
			ds = NewsClass.MenuByPkId(pkId,1000000);//返回该PKID的栏目
			superId=Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());//上一级栏目
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();

			if(superId == 0)
			{
				return;
			}
			menuNum++;

			this.menuNavBuild(superId);
		}
		#endregion
		#region  构建类别组
		private void menuNavDataBind()
		{
			
			menuSet = new string[20];
			this.menuNavBuild(menuId);

			// menuNum + 1 names were collected; reversing them puts the top menu first.
			string [] reverseMenu=new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
			{
				reverseMenu[i] = menuSet[menuNum - i];
			}
            
			menuNav.DataSource=reverseMenu;
			menuNav.DataBind();

			int p  = 0;
			foreach(DataListItem r in menuNav.Items)
			{
				((Label)r.FindControl("menuName")).Text = reverseMenu[p]; 
			   
				p++;
			}
		   
		}
		#endregion
		#endregion

		#region 添加框架模板
		///<summary>
		///增加框架模板按钮事件
		///</summary>
		protected void ok_Click(object sender, EventArgs e)
		{
			string Url;
			// The add page is opened with the current class and menu ids.
			Url = PathPrefix + "/user/addIncludePage.aspx?bigClassId="+bigClassId+"&menuId="+menuId;
			Response.Redirect(Url);  
		}
		#endregion

		#region 保存，取消
		//保存
		protected void save_Click(object sender, EventArgs e)
		{
            string gt = "";
            int pkId1, gradeId1, pagep1, isTopp1;
            bool delp;
            string includePagep1;

            // Every row on the current grid page is processed, and rows on other pages are not
            // touched. Checked rows are deleted and their titles gathered in gt for the log. The
            // others are saved with the values chosen in their pass, gradeDrop, isTop and gate
            // lists.
            foreach (DataGridItem r in linkGrid.Items)
            {
                delp = ((CheckBox)r.FindControl("del")).Checked;
                pkId1 = Convert.ToInt32(r.Cells[0].Text);
                includePagep1 = ((HyperLink)r.FindControl("IncludePage")).Text;
                if (!delp)
                {
                    pagep1 = Convert.ToInt32(((DropDownList)r.FindControl("pass")).SelectedItem.Value);
                    gradeId1 = Convert.ToInt32(((DropDownList)r.FindControl("gradeDrop")).SelectedItem.Value);
                    isTopp1 = Convert.ToInt32(((DropDownList)r.FindControl("isTop")).SelectedItem.Value);
                    int gate1 = Convert.ToInt32(((DropDownList)r.FindControl("gate")).SelectedItem.Value);
                    saveRow(pkId1, pagep1, gradeId1, isTopp1, gate1);
                }
                else
                {
                    delRow(pkId1);
                    gt = gt + "<br>" + includePagep1;
                }
            }
            // One success entry is logged, whatever the individual saves and deletes did.
            SetOperationLog("框架模板管理：保存删除", "操作成功", "保存删除：" + gt);
            // Because bigClassId and menuId are read by position, the first key's name, type, does
            // not matter for the reload.
            string url = "manageIncludePage.aspx?type=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(url);            
               
		}		
		//保存
		private void saveRow(int pkId1,int pagep1,int gradeId1,int isTopp1,int gate1)
		{
			GetData dataGet=new GetData();
			DataSet ds=new DataSet();
            // The row is reloaded under the current user's grade. The query must return
            // at least one row, or Rows[0] throws.
            ds = dataGet.IncludePageByPkId(pkId1, GradeId, backGateId);//用当前登陆用户的身份级别来限制
			DataRow dr=ds.Tables["table"].Rows[0];
			// The loaded row is changed in place and handed to ModifyData.IncludePage to be
			// written.
			dr["passed"]=pagep1;
			dr["gradeId"]=gradeId1;
			dr["isTop"]=isTopp1;
			dr["gate"]=gate1;
			ModifyData dataLoad= new ModifyData();	
			dataLoad.IncludePage(dr);
		}
		//删除
		private void delRow(int pkId1)
		{	
			// Any exception from the delete is swallowed, so save_Click goes on to the next row
			// and still lists the title.
			try
			{
				DeleteData dataDel=new DeleteData();
				dataDel.IncludePage(pkId1);
			}
			catch
			{
			}
		}
		#endregion

		#region Button事件
		protected override void OnInit(EventArgs e)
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

		protected int bigClassId
		{
			get
			{
				int returnValue;
				// The two query values are read by position, bigClassId first and menuId second.
				// Fewer values give 0 and lead to the redirect in Page_Load.
				if(Request.QueryString.Count>=2)
				{
					returnValue = Convert.ToInt32(Request.QueryString[0]);					
				}
				else
				{
					returnValue = 0;
				}
				return returnValue;
			}
		}
		protected int menuId
		{
			get
			{
				int returnValue;
				if(Request.QueryString.Count>=2)
				{
					returnValue = Convert.ToInt32(Request.QueryString[1]);
					
				}
				else
				{					
					returnValue = 0;
				}
				return returnValue;
			}
		}

		#region Button事件
		private void linkGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 holds the row's pkId. Only the edit command acts: it sets Session["edit"] to
			// true and redirects to addIncludePage.aspx for that row. Any other command leaves
			// _success at 0, and nothing happens.
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			string _goUrl;
			int _success=0;
			switch(e.CommandName)
			{
				case "edit":
					_goUrl = PathPrefix + "user/addIncludePage.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&pkId="+pkId;
					Session["edit"]=true;
					_success=1;   
					break;
				default:
					_goUrl="";
					break;
			}	
			
			switch(_success)
			{
				case 1:					         
					Response.Redirect(_goUrl);					
					break;
				case 2:
					Response.Write(_goUrl);					
					break;
			}			
		}
		#endregion

		#region 属性
		/// <summary>
		/// 用于判断是直接进入的还是上一个页面接过来的
		/// </summary>
		protected int currentPageIndex
		{
			get
			{
				// A missing currentPageIndex key makes ToString throw on null, and a non-numeric
				// value makes Convert.ToInt32 throw; both fall back to page 1.
				try
				{
					int currentPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return currentPageIndex;
				}
				catch
				{
					return 1;
				}
			}
		}


		private string currentUrl
		{
			get
			{
				// Base URL handed to turnOverPage for the pager links. It carries the class and
				// menu ids in the order the properties read them.
				return PathPrefix + "user/manageIncludePage.aspx?bigClassId=" + bigClassId+"&menuId="+menuId;
			}
		}
		#endregion
	}
}
