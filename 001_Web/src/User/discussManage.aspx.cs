/*
 * Manages the discussion items of one big class and menu: a paged, searchable grid with per-row
 * state dropdowns, delete and move checkboxes, and comment-property checkboxes. On the first
 * request Page_Load builds the breadcrumb navigation and binds the grid; a zero bigClassId sends
 * the user back to manageInfos.aspx. save_Click and MoveSaveButton_Click read the posted grid
 * items back, write each row and then redirect to managediscuss.aspx. Search_Click puts the search
 * state into the query string, where SearchType and SearchStr read it on the next request.
 * bigClassId and menuId are read by position from the query string, and only when it has 2, 4 or 5
 * parameters.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DataAccess;
using webBase;
using web.Module;
using System.Text.RegularExpressions;

namespace web.User
{
	/// <summary>
	/// discussManage 的摘要说明。
	/// </summary>
	public class discussManage : UserPageBase
	{
		/// <summary>
		/// 用于记录url字符串
		/// </summary>
		protected string[] pageUrl;
		/// <summary>
		/// 用来记录菜单导航属性的数组
		/// </summary>
		protected string[] menuSet;
		/// <summary>
		///菜单的级别数 
		/// </summary>
		protected int menuNum;
		/// <summary>
		/// 新闻表的记录
		/// </summary>
		public DataView dv;

        /// <summary>
        /// Stays false unless authorizationUser sets it through ref when menuId is non-zero; it
        /// limits both the add button and each row's edit link.
        /// </summary>
        private bool canManage = false;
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

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//获取当前页面的url

			ret=Request.Url.ToString();
            if (menuId != 0)
            {
                authorizationUser(menuId, ref canManage);
            }
			delRubbishFiles();
			if(!this.IsPostBack)
			{
				// bigClassId is 0 whenever the query string has a parameter count other than 2, 4
				// or 5.
				if(this.bigClassId!=0)
				{
					this.menuNavDataBind();
					this.newsGridDataBind(currentPageIndex);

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
		///          
		//窗体初始化
		private void InitializeComponent()
		{


			this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

		}
		#endregion

		/// <summary>
		/// 绑定新闻列表
		/// </summary>
		/// <param name="currentPage"></param>
		private void newsGridDataBind(int currentPage)
		{
            IC.InitAddButton(this.ok, this.MenuPurviewData);
            // The raw button markup passes the template id and the menu id into the client-side
            // MoveSave call. TemplateID runs a database query each time it is read.
            this.MoveContainer.Text = "<input type=\"button\" value=\"移 动\" visible=\"" + this.MenuPurviewData.CanDelete.ToString() + "\" onclick=\"MoveSave(" + this.TemplateID.ToString() + ", " + this.menuId + ");\" />"; 
            // The add button stays enabled only if IC left it enabled and the user also passed the
            // menu authorization.
            this.ok.Enabled = this.ok.Enabled ? this.canManage : false;            
			DataSet ds=new DataSet();
			DataSet gds =new DataSet();
			GetData gd=new GetData();
			GetData gettable =new GetData();

            gds = gettable.Grade();
			dv=new DataView();
			dv.Table=gds.Tables["table"];
			// Keeps only the grade rows with pkId up to the current user's GradeId, exposed
			// through the public dv field.
			dv.RowFilter="pkId<="+GradeId.ToString();
	
			string append = GenSearchStr(SearchType, SearchStr);

            // With ManageAll equal to 1 the grid lists every item in the big class; otherwise it
            // lists only items of the current UserId. The matching count call drives turnOverPage
            // so the pager agrees with the filter.
            if (ManageAll == 1)
            {
                ds = gd.NewsByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize, append);
                this.turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "news", 0, append), webBase.Config.pageSize, currentUrl, showPage);
            }
            else
            {
                ds = gd.NewsByBigClassIdAndUserId(GradeId, backGateId, bigClassId, currentPage, pageSize, UserId, append);
                this.turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, UserId, "news", append), webBase.Config.pageSize, currentUrl, showPage);
            }

			newsGrid.DataSource=ds;
			newsGrid.DataBind();

			foreach(DataGridItem dgi in newsGrid.Items)
			{	
				//处理过期信息的显示
				Label valid=(Label)dgi.FindControl("Valid");
			
				// The Valid label holds a number: non-zero clears the text and colours it green,
				// zero shows the red expired marker.
				int flag=Convert.ToInt32(valid.Text);
				if(flag!=0)
				{
					valid.Text="";
					valid.Style.Value="color:green";

				}
				else
				{
					valid.Style.Value="color:red";

					valid.Text="[过期]";

				}
				//处理查看级别
				this.dropDown((DropDownList)dgi.FindControl("gradeDrop"),dgi.Cells[10].Text.Trim());

				//处理新闻标题的显示
				if(Convert.ToInt32(dgi.Cells[11].Text.Trim())==0)
				{
					((HyperLink)dgi.FindControl("intactTitle")).ToolTip=((HyperLink)dgi.FindControl("intactTitle")).Text;
					// Titles longer than 10 characters are cut to their first 9 plus "...", so a
					// 12-character title shows 9 characters followed by "..."; the full text stays
					// in the tooltip.
					if(((HyperLink)dgi.FindControl("intactTitle")).Text.Length>10)
						((HyperLink)dgi.FindControl("intactTitle")).Text=((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0,9)+"...";
				}
				else
				{
					string externUrl = dgi.Cells[12].Text.Trim().ToLower() ;
					externUrl = Regex.Replace(externUrl, "http://currenturl/", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[0].Text.Trim() );
					externUrl = Regex.Replace(externUrl, "http://currenturl", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[0].Text.Trim() );
					externUrl = Regex.Replace(externUrl, "currenturl", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[0].Text.Trim() );
					((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl="";
					((HyperLink)dgi.FindControl("intactTitle")).Text=externUrl;
				}
			
				((LinkButton)dgi.FindControl("review")).Attributes["onclick"]="javascript:openWin("+dgi.Cells[0].Text.Trim()+");return false;";
				
				DropDownList pass=(DropDownList)dgi.FindControl("pass");
				DropDownList isTop=(DropDownList)dgi.FindControl("isTop");
				DropDownList isRecommand=(DropDownList)dgi.FindControl("isRecommand");
				LinkButton edit=(LinkButton)dgi.FindControl("edit");
				CheckBox del=(CheckBox)dgi.FindControl("del");
                CheckBox mov = (CheckBox)dgi.FindControl("mov");

                CheckBox mustlogin = (CheckBox)dgi.FindControl("mustlogin");
                CheckBox mustcheck = (CheckBox)dgi.FindControl("mustcheck");
                DataSet dsproperty = new DataSet();
                GetData gproperty = new GetData();
                // Loads the comment-property row for this item; when none exists the two
                // checkboxes keep their template state.
                dsproperty = gproperty.discussPropertyByPkId(Convert.ToInt32(dgi.Cells[0].Text.Trim()));
                if (dsproperty.Tables[0].Rows.Count > 0)
                {
                    mustlogin.Checked = Convert.ToBoolean(dsproperty.Tables[0].Rows[0]["mustlogin"]);
                    mustcheck.Checked = Convert.ToBoolean(dsproperty.Tables[0].Rows[0]["mustCheckPass"]);
                }		


				// Each state dropdown is re-initialised from its bound value, the numeric code
				// passed here and the menu permissions.
				IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
				IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
				IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, MenuPurviewData);

				IC.InitEditLinkButton(edit, MenuPurviewData); 
				IC.InitDelCheckBox(del, MenuPurviewData);
                // The move checkbox follows the same permission rule as the delete checkbox.
                IC.InitDelCheckBox(mov, MenuPurviewData);

                edit.Enabled = edit.Enabled ? this.canManage : false;
				SearchStrTextBox.Text = HttpUtility.UrlDecode(SearchStr);
				SearchTypeSelectBox.SelectedValue = SearchType;
			}
		}
		/// <summary>
		/// 根据传进参数把菜单导航属性作为一个数组，放到全局变量数组里
		/// </summary>
		/// <param name="pkId"></param>
		private void menuNavBuild(int pkId)
		{
			DataSet ds=new DataSet();
			int pId;
			GetData gd=new GetData();
			ds=gd.MenuByPkId(pkId,1000000);
			// Column 1 of the menu row is the parent id and column 2 the name. The recursion stops
			// at parent 0, leaving menuNum as the index of the top-level name.
			pId=Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();
			if (pId==0)
			{
				return; 
			}
			menuNum++;
			menuNavBuild(pId);
		}
		/// <summary>
		/// 绑定菜单页面控件
		/// </summary>
		private void menuNavDataBind()
		{
			menuSet=new string[20];
			menuNavBuild(this.menuId);
			// menuSet runs from the current menu up to the root, so it is reversed here. For menu
			// 7 under menu 3 under 0, menuSet is [name7, name3], menuNum is 1 and menuTemp becomes
			// [name3, name7].
			string[] menuTemp=new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
				menuTemp[i]=menuSet[menuNum-i];
			menuNav.DataSource=menuTemp;
			menuNav.DataBind();
			int j=0;
			foreach(DataListItem dli in menuNav.Items)
			{
				((Label)dli.FindControl("menuName")).Text=menuTemp[j];
				j++;
			}

		}


		protected void ok_Click(object sender, System.EventArgs e)
		{
			// 添加新闻，跳转到addNews.aspx
			string url=PathPrefix+"user/addNews.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&aa=1&bb=2";

			Response.Redirect(url);
		}

		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId,isRecommand,pass,grade,isTop,gate;
			bool check;
			string ops = "";
			string tmpTitleName = ""; //操作的记录标题
			foreach(DataGridItem dgi in newsGrid.Items)
			{
				 
				check=((CheckBox)dgi.FindControl("del")).Checked;
				pkId=Convert.ToInt32(dgi.Cells[0].Text);
                // Convert.ToInt32 on a bool gives 1 or 0, the form saveProperty stores.
                int mustlogin1 = Convert.ToInt32(((CheckBox)dgi.FindControl("mustlogin")).Checked);
                int mustcheck1 = Convert.ToInt32(((CheckBox)dgi.FindControl("mustcheck")).Checked);
				tmpTitleName=((HyperLink)dgi.FindControl("intactTitle")).Text;
				// An unchecked row saves its dropdown values and comment properties. A checked row
				// is deleted with its properties, and its title is added to the log text.
				if(check==false)
				{
					isRecommand=Convert.ToInt32(((DropDownList)dgi.FindControl("isRecommand")).SelectedItem.Value);
					pass=Convert.ToInt32(((DropDownList)dgi.FindControl("pass")).SelectedItem.Value);
					grade=Convert.ToInt32(((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value);
					isTop=Convert.ToInt32(((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)dgi.FindControl("gate")).SelectedItem.Value);
					this.saveRow(pkId, isRecommand, pass, grade, isTop, gate);

                    this.saveProperty(pkId, mustlogin1, mustcheck1);
                }
				else
				{
					this.delRow(pkId);
                    this.delProperty(pkId);
					ops =ops+"<br>"+ tmpTitleName;
				}
			}
			// The log entry is written even when no row was deleted, in which case ops is empty.
			this.SetOperationLog("新闻管理：保存删除","操作成功","保存删除："+ops);
			// Sent with the key "type", but bigClassId reads by position, so the first value still
			// becomes the big class.
			string url="managediscuss.aspx?type="+bigClassId+"&menuId="+menuId;
			Response.Redirect(url);
		}
		private void saveRow(int pkId,int isRecommand,int pass,int grade,int isTop, int gate)
		{	
			DataAccess.GetData gte=new DataAccess.GetData();
						DataSet ds=new DataSet();
			ds=gte.NewsByPkId(pkId, GradeId, backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			if (MenuPurviewData.CanAudit)
			{
				int passOld;
				try
				{
					// When passed cannot be converted, -1000 is used, so the auditor is recorded
					// unless the posted value is also -1000.
					passOld = Convert.ToInt32(dr["passed"]);
				} 
				catch
				{
					passOld = -1000;
				}
				if (passOld != pass)
				{
					// AuditUserID changes only when a user with audit rights actually changes the
					// pass state.
					dr["AuditUserID"] = UserId;
				}
			}
			dr["isRecommand"]=isRecommand;
			dr["passed"]=pass;
			dr["GradeId"]=grade;
			dr["isTop"]=isTop;
			dr["gate"]=gate;
	
			DataAccess.ModifyData efan=new DataAccess.ModifyData();
			efan.news(dr);

		}
		private void delRow(int pkId)
		{
			DataAccess.GetData gte=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// Reads the content before deleting the row so it can still be handed to
			// delRubbishFiles once the row is gone.
			ds=gte.NewsByPkId(pkId, GradeId, int.MaxValue);
			DataRow dr=ds.Tables["table"].Rows[0];
			string content=dr["content"].ToString() ;
			DataAccess.DeleteData del=new DataAccess.DeleteData();  
			del.News(pkId);
			delRubbishFiles(content) ;
		}

        //保存评论属性
        private void saveProperty(int pkId, int mustlogin, int mustcheck)
        {
            GetData gte = new GetData();
            DataSet ds = new DataSet();
            ModifyData md = new ModifyData();
            // Stores the two checkbox states as 0 or 1 for this item's pkId.
            md.discussProperty(pkId, mustlogin, mustcheck);

        }

        // 删除
        private void delProperty(int pkId)
        {
            DeleteData ddta = new DeleteData();
            ddta.discussProperty(pkId);
        }

		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);

            string redirectUrl;
            int operationType = 0;  // 无操作为0, Redirect为1, Response为2
            switch (e.CommandName)
            {
                case "edit":
                    int colpkId;
                    // Empty DataGrid cells render as "&nbsp;", so the placeholder is stripped
                    // before testing whether cell 13 holds an id.
                    if (e.Item.Cells[13].Text.Replace("&nbsp;", string.Empty).Trim() != string.Empty)
                    {
                        colpkId = Convert.ToInt32(e.Item.Cells[13].Text.Trim());
                    }
                    else 
                    {
                        colpkId = 0;
                    }

                    // A zero cell-13 id means the item is the user's own and opens directly in
                    // addNews.aspx. Otherwise the user is warned that editing affects the source
                    // item, and the page is sent to the source pkId from cell 15 by script before
                    // returning early.
                    if (colpkId == 0)
                    {
                        redirectUrl = PathPrefix + "user/addNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                        this.Session["edit"] = true;
                        operationType = 1;
                    }
                    else 
                    {
                        Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
                        int sourcePkId = Convert.ToInt32(e.Item.Cells[15].Text);
                        redirectUrl = "<script>location.href='" + PathPrefix + "user/addNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + sourcePkId + "';</script>";
                        this.Session["edit"] = true;
                        Response.Write(redirectUrl);
                        return;
                    }
                    break;
                case "review":
                    // Opens the review page for this item in a new window through written script
                    // rather than a redirect.
                    redirectUrl = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    operationType = 2;
                    break;
                default:
                    redirectUrl = "";      
                    break;
            }

            if(operationType == 1) 
            {
                Response.Redirect(redirectUrl);
            }
            else if (operationType == 2)
            {
                Response.Write( redirectUrl);
            }
		}
		//菜单Id
		protected int bigClassId
		{
			get
			{
				// For "?bigClassId=12&menuId=7" this returns 12, whatever the keys are named; a
				// 3-parameter query string gives 0.
				if (Request.QueryString.Count==2 || Request.QueryString.Count==4 || Request.QueryString.Count==5)
					return Convert.ToInt32(Request.QueryString[0]) ;
				return 0 ;
			}
		}

		protected int TemplateID
		{
			get
			{
                GetData gd = new GetData();
				DataSet ds = gd.GetTemplateByMenuId(this.menuId);
				// Uses the first template row for the current menu; the menu must have at least
				// one.
				DataRow dr = ds.Tables[0].Rows[0]; 
				return Convert.ToInt32(dr["templateId"]);
			}
		}
       

		//栏目id
		protected int menuId
		{
			get
			{
                
				if (Request.QueryString.Count==2 || Request.QueryString.Count==4 || Request.QueryString.Count==5)
				{
                    
					string su=Request.QueryString[1].ToString();
					return Convert.ToInt32(Request.QueryString[1]);
				}
				return 0 ;
			}
		}
		protected int currentPageIndex
		{
			get
			{
				// A missing or non-numeric currentPageIndex parameter falls back to page 1.
				try
				{
					int k=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return k;
				}
				catch
				{
					return 1;
				}
			}
		}
		/// <summary>
		///当前页面的地址
		/// </summary>
		private string currentUrl
		{
			get
			{
				// Base address for the pager. It keeps the search state so moving between pages
				// does not drop the filter.
				return PathPrefix+"user/managediscuss.aspx?bigClassId="+bigClassId+"&menuId="+this.menuId+"&searchStr="+SearchStr+"&searchType="+SearchType;
			}
		}

		protected void MoveSaveButton_Click(object sender, System.EventArgs e)
		{
			int pkId;

			int iTarBigClassID = 0;
			int iTarMenuID = 0;

			bool bTar1 = int.TryParse(this.MoveTargetBigClassID.Value.Trim() , out iTarBigClassID);
			bool bTar2 = int.TryParse(this.MoveTargetMenuID.Value.Trim() , out iTarMenuID);

			// Both hidden target fields must parse as integers before anything is moved.
			if (!bTar1 || !bTar2)
			{
				Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
				return;
			}
			PurviewData target = GetMenuPurviewData(iTarMenuID);
			// The user needs add permission on the target menu; a null permission record counts as
			// none.
			if (target == null || !target.CanAdd)
			{
				Response.Write("<script>alert('对不起,您没有权限执行此操作!');history.go(-1);</script>");
				return;
			}

			string ops = "";
			bool check;
			foreach(DataGridItem dgi in newsGrid.Items)
			{
				check=((CheckBox)dgi.FindControl("mov")).Checked;
				pkId=Convert.ToInt32(dgi.Cells[0].Text);
				if(check==true)
				{
					saveRow(pkId, iTarBigClassID , iTarMenuID ,ref ops);
				}
			}
			// The log is written only when at least one row was moved.
			if (ops != "")
			{
				SetOperationLog("新闻管理：移动操作", "操作成功", "移动操作：" + ops);
			}
			string url="managediscuss.aspx?type="+bigClassId+"&menuId="+menuId;
			Response.Redirect(url);
		}

		private void saveRow(int pkId , int bci , int mi , ref string str)
		{	
			DataAccess.GetData gte=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// Overload used for moving: it rewrites only bigClassId and menuId of the loaded row
			// and appends its title to the log text passed by ref.
			ds=gte.NewsByPkId(pkId , GradeId , backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			dr["bigClassId"]=bci;
			dr["menuId"]=mi;

			DataAccess.ModifyData efan=new DataAccess.ModifyData();
			efan.news(dr);
			str += "<br>" + dr["intactTitle"].ToString();
		}



		protected void Search_Click(object sender, System.EventArgs e)
		{
			string searchType = this.SearchTypeSelectBox.SelectedValue;
            string searchStr = this.SearchStrTextBox.Text.Trim();

			// The search text is URL-encoded here and decoded again in newsGridDataBind and
			// GenSearchStr.
			Response.Redirect(PathPrefix + "user/managediscuss.aspx?bigClassId=" + this.bigClassId + "&menuId=" + this.menuId + "&searchType=" + searchType + "&searchStr=" + HttpUtility.UrlEncodeUnicode(searchStr));
		}

		private string GenSearchStr(string searchType, string searchStr)
		{
			string append;

			// Returns a SQL condition fragment that starts with " and ", or an empty string when
			// there is no search text.
			if (searchStr.Trim().Length == 0)
			{
				append = "";
			}
			else
			{
                searchStr = HttpUtility.UrlDecode(searchStr);
				// For userName the name is looked up and its pkId used. An unknown name becomes
				// -1, so the filter matches no real usersId instead of being dropped.
				if (this.SearchType == "userName")
				{
					GetData gd = new GetData();
					DataSet ds = gd.UsersByName(searchStr);
					if (ds.Tables[0].Rows.Count>0)
					{
						searchStr = ds.Tables[0].Rows[0]["pkId"].ToString();
					}
					else
					{
						searchStr = "-1";
					}
					append = " and usersId = " + searchStr;
				}
				else 
				{
					// searchType is placed in the SQL as a column name, so only letters, digits
					// and underscores are accepted; anything else drops the filter.
					if (!Regex.IsMatch(searchType, "^\\w+$"))
					{
						return "";
					}
					// Single quotes are doubled so the search text stays inside the literal. For
					// example, type intactTitle with text a'b gives " and intactTitle like
					// '%a''b%'".
					append = " and " + searchType + " like '%" + searchStr.Replace("'", "''") + "%'";
				}
			}

			return append;
		}
        /// <summary>
        /// 查询类型:newsId 按信息ID查询，newsTitle 按信息标题查询，userName 按发布人查询。空字符串，不查询
        /// </summary>
		private string SearchType
		{
			get
			{
				try 
				{
					// A missing parameter makes Trim throw on null, which the catch turns into an
					// empty string.
					return Request.QueryString["searchType"].Trim();
				}
				catch 
				{
					return "";
				}
			}
		}
        /// <summary>
        /// 查询内容
        /// </summary>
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
