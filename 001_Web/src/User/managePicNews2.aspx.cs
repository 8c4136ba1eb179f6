/*
 * Lists the picture news items of one class in a paged grid and lets the user search, change
 * per-row states, delete, move items to another class, or open the editor or the review page. On
 * first load Page_Load builds the breadcrumb and calls newsGridDataBind, which picks rows by the
 * user's rights and the search filter and sets up each row's controls. On postback the grid keeps
 * its rows and control values. save_Click and MoveSaveButton_Click read these back row by row and
 * write each item through a freshly loaded DataRow. bigClassId and menuId are read by position
 * from the query string, so the URLs built for this page put the class id first and the menu id
 * second.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;

namespace web.User
{
	public class managePicNews2 : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.Label showPage;
		protected System.Web.UI.WebControls.TextBox SearchStrTextBox;
		protected System.Web.UI.WebControls.DropDownList SearchTypeSelectBox;
		protected System.Web.UI.WebControls.Button Search;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Literal MoveContainer;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.HiddenField MoveTargetBigClassID;
		protected System.Web.UI.WebControls.HiddenField MoveTargetMenuID;
		protected System.Web.UI.WebControls.Button MoveSaveButton;
		protected string[] pageUrl;

		protected string[] menuSet;
		protected int menuNum;

		public DataView dv;
		bool canManage;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret = Request.Url.ToString();
			if(menuId!=0) 
			{	
				authorizationUser(menuId,ref canManage);
			}
			delRubbishFiles();
			// Binding only on the first request keeps the user's dropdown and checkbox choices in
			// the grid on postback. Rebinding here would replace them before the click handlers
			// read them.
			if (!IsPostBack)
			{
				if(bigClassId!=0)
				{
					menuNavDataBind();					//根据庭之稼的路径从父到子再到父进行显示路径
					newsGridDataBind(currentPageIndex);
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
			newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
		}
		#endregion

		private void newsGridDataBind(int currentPage)
		{
			//控制添加按钮
			IC.InitAddButton(ok,MenuPurviewData);
			// The add button stays enabled only if both the purview settings and canManage allow
			// it.
			ok.Enabled=(ok.Enabled)?canManage:false;
			MoveContainer.Text="<input type=\"button\" value=\"移 动\" visible=\""
			+MenuPurviewData.CanDelete+"\" onclick=\"MoveSave("+TemplateID+", "+menuId+");\" />";

			DataSet ds=new DataSet();DataSet ds1=new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            DataAccess.GetData gd1 = new DataAccess.GetData();
            ds1 = gd1.Grade();
            dv = new DataView();
            dv.Table = ds1.Tables["table"];
            // Grade rows are limited to those whose pkId is not above the user's GradeId; for
            // GradeId 3 that is pkId 1 to 3.
            dv.RowFilter = "pkId<=" + GradeId;

			string searchStr = GenSearchStr(SearchType,SearchStr);

			// With ManageAll equal to 1, every item of the class is listed and counted. Otherwise
			// only the current user's items are, and the page count uses the same filter so paging
			// matches the rows.
			if(ManageAll==1)
			{				
				ds=gd.NewsByBigClassId( GradeId,backGateId,bigClassId,currentPage,pageSize,searchStr);
				turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount( bigClassId,GradeId,GateId,"news",0,searchStr), webBase.Config.pageSize, currentUrl, showPage);
			}
			else
			{				
				ds=gd.NewsByBigClassIdAndUserId( GradeId,backGateId,bigClassId,currentPage,pageSize,UserId,searchStr);
				turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(  bigClassId, GradeId, GateId, UserId, "news", searchStr), 
					webBase.Config.pageSize, currentUrl, showPage);
			}
			newsGrid.DataSource = ds;
			newsGrid.DataBind();
				
			foreach(DataGridItem di in newsGrid.Items)
			{
				System.Web.UI.WebControls.Label passLabel=(System.Web.UI.WebControls.Label)di.FindControl("Valid");
				int validDate=Convert.ToInt32(passLabel.Text);

				// A zero Valid value marks the item with red text, and any other value clears the
				// label and colours it green.
				if(validDate!=0)
				{
					passLabel.Text="";
					passLabel.Style.Value="color:green";
				}
				else
				{
					passLabel.Style.Value="color:red";
					passLabel.Text="[过期]";
				}

				dropDown((DropDownList)di.FindControl("gradeDrop"),di.Cells[10].Text.Trim());

				//标题的全文链接
				if (Convert.ToInt32(di.Cells[12].Text.Trim())==0)
				{
					((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).ToolTip = ((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text;
					// Titles over 10 characters show their first 9 characters plus three dots, so
					// a 12-character title shows 9 characters and "...", while the tooltip keeps
					// the full text.
					if (((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text.Length > 10)
					{
						((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text = ((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text.Substring(0,9)+"...";
					}
				}
				else
				{
					// Here the link text is cell 13 lowercased with every currenturl replaced by
					// this item's newinfo.aspx address, and the link target is cleared.
					string temp = di.Cells[13].Text.Trim().ToLower();
					temp = System.Text.RegularExpressions.Regex.Replace(temp,"currenturl",this.PathPrefix+"newinfo.aspx?pkId="+di.Cells[0].Text.Trim());
					((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).NavigateUrl="";
					((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text=temp;
				}

				//为datagrid各项控件数据绑定					
				DropDownList passDrop=(DropDownList)di.FindControl("pass");
				DropDownList istopDrop  = (DropDownList)di.FindControl("isTop");
				DropDownList isRecommandDrop = (DropDownList)di.FindControl("isRecommand");
				LinkButton editb=(System.Web.UI.WebControls.LinkButton)di.FindControl("edit");
				CheckBox delb=(System.Web.UI.WebControls.CheckBox)di.FindControl("del");
                CheckBox movb = (System.Web.UI.WebControls.CheckBox)di.FindControl("mov");

				// Each state list is rebuilt from its currently selected value and the user's
				// purview. The edit link additionally needs canManage.
				IC.InitStateDropDownList(passDrop,Convert.ToInt32(passDrop.SelectedValue),STATETYPE.Pass,MenuPurviewData);
				IC.InitStateDropDownList(istopDrop,Convert.ToInt32(istopDrop.SelectedValue),STATETYPE.Istop,MenuPurviewData);
				IC.InitStateDropDownList(isRecommandDrop,Convert.ToInt32(isRecommandDrop.SelectedValue),STATETYPE.Recommand,MenuPurviewData);			
				IC.InitEditLinkButton(editb,MenuPurviewData);
				IC.InitDelCheckBox(delb,MenuPurviewData);	
                IC.InitDelCheckBox(movb,MenuPurviewData);			
				editb.Enabled=(editb.Enabled)?canManage:false;
				// The search box is refilled from the query string inside the row loop, so it is
				// set only when the grid has at least one row.
				this.SearchStrTextBox.Text = HttpUtility.UrlDecode(this.SearchStr);
				this.SearchTypeSelectBox.SelectedValue = this.SearchType;

			}
											
		}

		private void menuNavBuild(int pkId)
		{						
			DataSet ds=new DataSet();	
			int parentId;
            DataAccess.GetData gd = new DataAccess.GetData();
			ds=gd.MenuByPkId(pkId,1000000);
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
			menuNavBuild(menuId);						//调用此递归函数，从栏目递归到根，并保存父栏目的信息，为路径显示做准备
			string[] menuSets = new string[menuNum+1];
			for (int i=0;i<menuNum+1;i++)
			{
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

		//增加

		protected void ok_Click(object sender, System.EventArgs e)
		{
			// edit is cleared before opening the add page, and bigClassId comes first in the URL
			// as the positional readers expect.
			edit = false;
			string pageUrl = this.PathPrefix+"user/addPicNews2.aspx?bigClassId="+bigClassId+"&menuId="+menuId;
			Response.Redirect(pageUrl);
		}


		//保存删除

		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId,isTop,passed,grade,isRecommand, gate;
			bool b;
			string delString="";
			int priority;

			foreach(DataGridItem di in newsGrid.Items)
			{
				b=((CheckBox)di.FindControl("del")).Checked;
				pkId=Convert.ToInt32(di.Cells[0].Text);
				string title=((System.Web.UI.WebControls.HyperLink)di.FindControl("intactTitle")).Text;
				// Rows with del checked are deleted and their titles collected for the log. Other
				// rows are saved with the values now in their controls, and a non-numeric priority
				// becomes 0.
				if (!b)
				{
					isRecommand = Convert.ToInt32(((DropDownList)di.FindControl("isRecommand")).SelectedItem.Value);
					passed = Convert.ToInt32(((DropDownList)di.FindControl("pass")).SelectedItem.Value);
					grade = Convert.ToInt32(((DropDownList)di.FindControl("gradeDrop")).SelectedItem.Value);
					isTop = Convert.ToInt32(((DropDownList)di.FindControl("isTop")).SelectedItem.Value);
					gate = Convert.ToInt32(((DropDownList)di.FindControl("gate")).SelectedItem.Value);
					int.TryParse(((TextBox)di.FindControl("priority")).Text,out priority);
					saveRow(pkId,isRecommand,passed,grade,isTop,gate,priority);
				}
				else
				{
					delRow(pkId);
					delString+="<br>"+title;
				}
			}				
			SetOperationLog("图文介绍(左右排列)管理："+"保存删除","操作成功","保存删除："+delString);		
			// type comes first in this URL and bigClassId reads position 0, so the class id still
			// carries over.
			string pageUrl="managepicNews2.aspx?type="+bigClassId+"&menuId="+menuId;				
			Response.Redirect(pageUrl);	
			
		}

		private void saveRow(int pkId,int isRecommand,int pass ,int grade, int isTop,int gate,int priority)
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=gd.NewsByPkId(pkId,GradeId,backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			// With audit rights, the auditor is recorded only when the passed value changes. An
			// unreadable previous value becomes -1000, so any new value counts as a change.
			if(MenuPurviewData.CanAudit)
			{
				int preValue;
                try
                {
                    preValue = Convert.ToInt32(dr["passed"]);
                }
                catch
                {
                    preValue = -1000;
                }
				if(preValue!=pass) dr["AuditUserID"]=this.UserId;
			}
			dr["isRecommand"]=isRecommand;
			dr["passed"]=pass;
			dr["GradeId"]=grade;
			dr["isTop"]=isTop;
			dr["gate"]=gate;
			dr["priority"]=priority;
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			md.news(dr);
		}

		private void delRow(int pkId)
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=gd.NewsByPkId(pkId,GradeId,backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
            DataAccess.DeleteData dd=new DataAccess.DeleteData();
			// The image path is built from the content and imageName columns before the record is
			// deleted, then passed to delRubbishFiles.
			string delImages=dr["content"].ToString()+"images/uploadfiles/"+dr["imageName"].ToString();
			dd.News(pkId);
			delRubbishFiles(delImages);
		}

		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int pkId=Convert.ToInt32(e.Item.Cells[0].Text);
			string pageUrl="";
			int flag=0;
			switch(e.CommandName)
			{
					//进入编辑页面
				case "edit":
					// An empty cell 13, or one holding only &nbsp;, counts as 0, and 0 edits this
					// row's own pkId. Any other value warns the user and sends the browser by
					// script to the pkId in cell 15.
					int isSubscription=e.Item.Cells[13].Text.Replace("&nbsp;",string.Empty).Trim()==string.Empty?0:Convert.ToInt32(e.Item.Cells[13].Text.Trim());
					if(isSubscription==0)
					{
						pageUrl=PathPrefix+"user/addPicNews2.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&pkId="+pkId;
						Session["edit"]=true;							
						flag=1;
					}
					else
					{
						Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
						int subsKeyId=Convert.ToInt32(e.Item.Cells[15].Text);
						string script="<script>location.href='"+PathPrefix+"user/addPicNews2.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&pkId="+subsKeyId+"';</script>";					
						Session["edit"]=true;
						Response.Write(script);
						return;
					}
					break;
					//进入评论管理页面	
				case "review":
					// The review page opens in a new window by script, so the list page stays
					// where it is.
					pageUrl="<script>window.open('manageReview.aspx?newsId="+pkId+"')</script>";
					flag=2;
					break;					
				default:
					pageUrl="";
					break;	
			}
			// flag 1 redirects, flag 2 writes the script, and other commands do nothing.
			if(flag==1)
			{
				Response.Redirect(pageUrl);
			}
			if(flag==2)
			{
				Response.Write(pageUrl);
			}
		}


		/// <summary>
		/// Both ids are read by position, not by name: QueryString[0] is the class id and [1] the
		/// menu id, whatever the keys are called. With no query string both are 0.
		/// </summary>
		protected int bigClassId
		{
			get
			{
				if(Request.QueryString.Count!=0)
					return Convert.ToInt32(Request.QueryString[0]);
				else
					return 0;
			}
		}

		protected int menuId
		{
			get
			{
				if(Request.QueryString.Count!=0)
				{
					return Convert.ToInt32(Request.QueryString[1]);
				}
				else
					return 0;
			}
		}

		protected int TemplateID
		{
			get
			{
				DataAccess.GetData gd=new DataAccess.GetData();
				// The template id comes from the first row returned for menuId.
				DataSet ds = gd.GetTemplateByMenuId(menuId);
				DataRow dr=ds.Tables[0].Rows[0];
				return Convert.ToInt32(dr["templateId"]);
			}
		}

		//当前是第几页--接收参数
		protected int currentPageIndex
		{
			get
			{
				try
				{
					// A missing or non-numeric currentPageIndex falls back to page 1.
					int tmp = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return tmp;
				}
				catch
				{
					return 1;
				}
			}
		}

		//当前页面的url，用来给分页控件传值
		private string currentUrl
		{
			get
			{
                // The paging URL keeps class, menu and the raw search parameters so each page
                // repeats the same filtered query.
                return this.PathPrefix + "user/managePicNews2.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + 
					"&searchStr="+this.SearchStr+"&searchType="+this.SearchType;
			}
		}

		//移动操作
		protected void MoveSaveButton_Click(object sender, System.EventArgs e)
		{
			int pkId;
			bool b;
			int biTmp = 0, miTmp = 0;
			bool bb=int.TryParse(MoveTargetBigClassID.Value.Trim(),out biTmp),
				bb2=int.TryParse(MoveTargetMenuID.Value.Trim(),out miTmp);
			// Both hidden fields must parse as integers; otherwise the user is alerted, sent back
			// one page, and nothing is moved.
			if(!bb || !bb2)
			{
				this.Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
				return;
			}

			foreach(DataGridItem di in newsGrid.Items)
			{
				b=((CheckBox)di.FindControl("mov")).Checked;
				pkId=Convert.ToInt32(di.Cells[0].Text);				
				if (b)
				{
					// Only rows with mov checked move, and the three-argument saveRow overload
					// changes only their bigClassId and menuId.
					saveRow(pkId,biTmp,miTmp);
				}
			}

			string pageUrl="manageNews.aspx?type="+bigClassId+"&menuId="+menuId;				
			Response.Redirect(pageUrl);			
		}

		private void saveRow(int pkId,int bci,int mi)
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=gd.NewsByPkId(pkId,GradeId,backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			dr["bigClassId"]=bci;
			dr["menuId"]=mi;
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			md.news(dr);
		}

		protected void Search_Click(object sender, System.EventArgs e)
		{			
				string searchType = this.SearchTypeSelectBox.SelectedValue;
				string searchStr = this.SearchStrTextBox.Text.Trim();
                // The search term is URL-encoded into the query string and decoded again by
                // GenSearchStr and when the search box is refilled.
                Response.Redirect(this.PathPrefix + "user/managePicNews2.aspx?bigClassId=" + bigClassId +
					"&menuId="+menuId+"&searchType="+searchType+"&searchStr="+HttpUtility.UrlEncodeUnicode(searchStr));			
		}

		private string GenSearchStr(string searchType,string searchStr)
		{
			string searchCriteria;
			// Blank search text adds no filter.
			if(searchStr.Trim().Length==0)
				searchCriteria = "";
			else
			{
				searchStr = HttpUtility.UrlDecode(searchStr);
				// A userName search is turned into a user id, and -1 is used when no user matches.
				// The check uses this.SearchType rather than the parameter; both hold the same
				// value when called from newsGridDataBind.
				if(this.SearchType=="userName")
				{
					DataAccess.GetData gd = new DataAccess.GetData();
					DataSet ds = gd.UsersByName(searchStr);
					if(ds.Tables[0].Rows.Count>0)
						searchStr = ds.Tables[0].Rows[0]["pkId"].ToString();
					else
						searchStr = "-1";
					searchCriteria = " and usersId = " + searchStr;
				}
				else if(System.Text.RegularExpressions.Regex.IsMatch(searchType,"^\\w+$"))
				{
					// Any other type must be a single word and is used as the column name in a
					// LIKE filter with single quotes doubled. For example, type title with text ab
					// gives " and title like '%ab%'".
					searchCriteria = " and "+ searchType +" like '%"+searchStr.Replace("'","''")+"%'";
				}
				else
				{
					// A type containing other characters adds no filter.
					searchCriteria = "";
				}
			}
			return searchCriteria;
		}

		private string SearchType
		{
			get
			{
				try
				{
					// A missing key makes Trim throw, which is caught and returns an empty string;
					// SearchStr below works the same way.
					return Request.QueryString["searchType"].Trim();
				}
				catch
				{
					return "";
				}
			}
		}

		private string SearchStr
		{
			get
			{
				try
				{
					return Request.QueryString["searchStr"].Trim();
				}
				catch
				{
					return "";
				}
			}
		}
	}
}
