/*
 * Shows the picture-news items of one category and menu in a paged grid, where the user can change
 * each row's status fields, delete or move rows, search, and open the edit or review pages.
 * Page_Load checks menu permission on every request. On the first load it builds the breadcrumb
 * from the menu's ancestors and binds the grid. Later button and grid handlers read the posted
 * grid rows back. Search terms and the page number travel in the query string: Search_Click
 * redirects with searchType and searchStr, and newsGridDataBind turns them into a filter through
 * GenSearchStr. Each save, delete or move re-reads the record by key, changes it, and writes it
 * back through ModifyData.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;
using System.Text.RegularExpressions;

namespace web.User
{
	/// <summary>
	/// Summary description for pictureNews.
	/// </summary>
	public class managePicNews : UserPageBase
	{
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the grid's ItemCommand handler is
        /// attached early in the page lifecycle.
        /// </summary>
        protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

        private void InitializeComponent()
        {

            newsGrid.ItemCommand += new DataGridCommandEventHandler(this.newsGrid_ItemCommand);

        }

		#endregion

        protected global::System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected global::web.Module.menuout MenuBack1;
        protected global::System.Web.UI.WebControls.DataList menuNav;
        protected global::System.Web.UI.WebControls.DataGrid newsGrid;
        protected global::System.Web.UI.WebControls.Label showPage;
        protected global::System.Web.UI.WebControls.TextBox SearchStrTextBox;
        protected global::System.Web.UI.WebControls.DropDownList SearchTypeSelectBox;
        protected global::System.Web.UI.WebControls.Button Search;
        protected global::System.Web.UI.WebControls.Button save;
        protected global::System.Web.UI.WebControls.Literal MoveContainer;
        protected global::System.Web.UI.WebControls.Button cancel;
        protected global::System.Web.UI.WebControls.Button ok;
        protected global::System.Web.UI.WebControls.Button MoveSaveButton;
        protected global::System.Web.UI.WebControls.HiddenField MoveTargetBigClassID;
        protected global::System.Web.UI.WebControls.HiddenField MoveTargetMenuID;

        protected new string[] pageUrl;
        /// <summary>
        /// menuSet and menuNum are shared by menuNavBuild and menuNavDataBind. menuSet holds menu
        /// names from the current menu up toward the root, and menuNum is the index of the last
        /// filled slot.
        /// </summary>
        protected string[] menuSet;
        protected int menuNum;

        /// <summary>
        /// Filled in newsGridDataBind with the grade rows whose pkId is at most the user's GradeId.
        /// </summary>
        public DataView dv;
        /// <summary>
        /// Set by authorizationUser only when menuId is nonzero; otherwise it stays false, which
        /// disables the add button and every edit link.
        /// </summary>
        private bool canManage;


        #region parameter

        /// <summary>
        /// Reads the first query-string value by position, not by name, so URLs must put the
        /// category first. With no query string it returns 0, which makes Page_Load redirect away.
        /// A non-numeric value throws.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                if (Request.QueryString.Count != 0)
                    return Convert.ToInt32(Request.QueryString[0]);
                else
                    return 0;
            }
        }
        /// <summary>
        /// Reads the second query-string value by position, so any URL with a query string needs at
        /// least two values.
        /// </summary>
        protected int menuId
        {
            get
            {
                if (Request.QueryString.Count != 0)
                    return Convert.ToInt32(Request.QueryString[1]);
                else
                    return 0;
            }
        }
        /// <summary>
        /// Looks up the template of menuId and reads templateId from the first row. The database is
        /// queried on every access, and the lookup throws when no row comes back.
        /// </summary>
        protected int TemplateID
        {
            get
            {
                GetData g = new GetData();
                DataSet ds= g.GetTemplateByMenuId(menuId);
                DataRow dr=ds.Tables[0].Rows[0];
                return Convert.ToInt32(dr["templateId"]);
            }
        }
        /// <summary>
        /// A missing parameter makes ToString throw on null, and a non-numeric one makes Convert
        /// throw; both fall back to page 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int temp = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return temp;
                }
                catch
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// Base URL for the paging links, carrying category, menu and search terms so paging keeps
        /// the filter. For example, bigClassId 5 and menuId 12 with no search give
        /// "...managePicNews.aspx?bigClassId=5&amp;menuId=12&amp;searchStr=&amp;searchType=".
        /// </summary>
        private string currentUrl
        {
            get
            {
                return PathPrefix + "user/managePicNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&searchStr=" + SearchStr + "&searchType=" + SearchType;
            }
        }
        #endregion

        #region 页面载入时的操作
        /// <summary>
        /// The permission check and delRubbishFiles run on postbacks too. Binding runs only on the
        /// first load, so button handlers read the grid as restored from the posted page state.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
		{
			ret=Request.Url.ToString();
			//如果栏目号不为0，则判断用户有没有这个栏目的管理权限
			if(menuId!=0)
			{
				authorizationUser(menuId,ref canManage);
			}
			delRubbishFiles();
            if (!this.IsPostBack)
            {
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    newsGridDataBind(currentPageIndex);
                }
                else
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
            }
		}
		#endregion
		
		#region bind grid
		/// <summary>
		/// Configures the add and move buttons, builds the grade view, and fetches one page of rows
		/// with the matching total for the pager. It then adjusts each grid row.
		/// </summary>
		private void newsGridDataBind(int currentPage)
		{
			PurviewData newOnePurview = MenuPurviewData;//权限

			IC.InitAddButton(ok, newOnePurview);
			// The add button stays enabled only when both the purview and canManage allow it.
			ok.Enabled = ok.Enabled? canManage:false;

            // Emits the move button as literal HTML whose click calls the client-side MoveSave
            // with this menu's template and menuId. Reading TemplateID here costs one database
            // query.
            MoveContainer.Text = $"<input type=\"button\" value=\"移 动\" visible=\"{ MenuPurviewData.CanDelete }\" onclick=\"MoveSave({TemplateID}, {menuId});\" />";

			DataSet ds = new DataSet();
			DataSet grade = new DataSet();
			DataAccess.GetData g = new DataAccess.GetData();
			DataAccess.GetData p = new DataAccess.GetData();
			grade = p.Grade();
			dv = new DataView();
			dv.Table = grade.Tables["table"];
			// For example, GradeId 3 gives the filter "pkId<=3".
			dv.RowFilter = "pkId<=" + GradeId;
			// 在这里控制各个级别所拥有的不同的权限

			string wLike = GenSearchStr(SearchType, SearchStr);

			// ManageAll 1 lists every item in the category; otherwise only UserId's items are
			// listed. Each branch passes matching arguments to the count call, so the pager total
			// agrees with the rows shown.
			if(ManageAll==1)
			{
				ds = g.NewsByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize, wLike);
				turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId,"news",0, wLike),webBase.Config.pageSize,currentUrl,showPage);
			}
			else
			{
				ds = g.NewsByBigClassIdAndUserId(GradeId, backGateId, bigClassId, currentPage, pageSize, UserId, wLike);
				turnOverPage(currentPageIndex, 
                           ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, UserId, "news", wLike), 
                           webBase.Config.pageSize, currentUrl, showPage);
			}

			newsGrid.DataSource = ds;
			newsGrid.DataBind();

			// The loop depends on fixed column positions: Cells[0] is the key, Cells[10] feeds the
			// grade dropdown, Cells[12] selects how the title is shown, and Cells[13] holds the
			// alternative title text.
			foreach(DataGridItem Item in newsGrid.Items)
			{
				///判断是否过期，如果过期显示红色过期两字
				Label IsValid = (Label)Item.FindControl("Valid");
				int valid = Convert.ToInt32(IsValid.Text);
				// A nonzero value blanks the label and turns it green; zero shows the red expired
				// marker.
				if(valid!=0)
				{
					IsValid.Text = "";
					IsValid.Style.Value = "color:green";
				}
				else
				{
					IsValid.Style.Value = "color:red";
					IsValid.Text = "[过期]";
				}

				///调用基类的初始化下拉框的方法，见UserPageBase文件
				dropDown((DropDownList)Item.FindControl("gradeDrop"), Item.Cells[10].Text.Trim());
				//对含有原创的新闻进行处理
				if(Convert.ToInt32(Item.Cells[12].Text.Trim())==0)
				{
					((HyperLink)Item.FindControl("intactTitle")).ToolTip = ((HyperLink)Item.FindControl("intactTitle")).Text;
					// Titles longer than 10 characters are cut to their first 9 plus "...", with
					// the full title kept as the tooltip. A 12-character title becomes 9
					// characters and "...", while a 10-character title is left whole.
					if(((HyperLink)Item.FindControl("intactTitle")).Text.Length>10)
					{
						((HyperLink)Item.FindControl("intactTitle")).Text = ((HyperLink)Item.FindControl("intactTitle")).Text.Substring(0,9) + "...";
					}
					
				}
				else
				{
					// When Cells[12] is nonzero, the title becomes the lower-cased Cells[13] text
					// with every "currenturl" replaced by this row's newinfo.aspx link. The
					// hyperlink's own NavigateUrl is cleared.
					string tmpstr=Item.Cells[13].Text.Trim().ToLower();
					tmpstr=Regex.Replace(tmpstr,"currenturl",PathPrefix+"newinfo.aspx?pkId="+Item.Cells[0].Text.Trim());
					((HyperLink)Item.FindControl("intactTitle")).NavigateUrl="";
					((HyperLink)Item.FindControl("intactTitle")).Text=tmpstr;
				}

				DropDownList pass = (DropDownList)Item.FindControl("pass");
				DropDownList isTop = (DropDownList)Item.FindControl("isTop");
				DropDownList isRecommand = (DropDownList)Item.FindControl("isRecommand");
				LinkButton edit = (LinkButton)Item.FindControl("edit");

				CheckBox del = (CheckBox)Item.FindControl("del");
				CheckBox Mov = (CheckBox)Item.FindControl("mov");
				
				// Each state dropdown is initialised from its current value with its own type code
				// and the menu purview.
				IC.InitStateDropDownList(pass,Convert.ToInt32(pass.SelectedValue),1,MenuPurviewData);
				IC.InitStateDropDownList(isTop,Convert.ToInt32(isTop.SelectedValue),3,MenuPurviewData);
				IC.InitStateDropDownList(isRecommand,Convert.ToInt32(isRecommand.SelectedValue),2,MenuPurviewData);
				IC.InitEditLinkButton(edit,MenuPurviewData);
				IC.InitDelCheckBox(del,MenuPurviewData);
				// The move checkbox follows the same purview rule as the delete checkbox.
				IC.InitDelCheckBox(Mov,MenuPurviewData);
				edit.Enabled = edit.Enabled? canManage:false;

				// These lines sit inside the loop, so the search box and type are refilled only
				// when at least one row is shown.
				SearchStrTextBox.Text = HttpUtility.UrlDecode(SearchStr);
				SearchTypeSelectBox.SelectedValue = SearchType;
			}
		}
		#endregion

		#region
		/// <summary>
		/// Walks up the menu tree recursively. Column 1 of the row is the parent id and column 2
		/// the name. For example, menu 12 whose parent is 4, and 4 whose parent is 0, leave
		/// menuSet[0] holding 12's name, menuSet[1] holding 4's name, and menuNum at 1. menuSet
		/// holds at most 20 levels.
		/// </summary>
		private void menuNavBuild(int pkId)
		{
			DataSet ds = new DataSet();
			int parId;

			DataAccess.GetData m = new DataAccess.GetData();
	
			ds = m.MenuByPkId(pkId,1000000);

			parId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
	
			if(parId==0)
			{
				return;
			}
			else
			{
				menuNum++;
				menuNavBuild(parId);
			}
		}
		#endregion

		#region
		private void menuNavDataBind()
		{
			menuSet = new string[20];
			menuNavBuild(menuId);
			
			// Reverses the names into root-first order: s[i] = menuSet[menuNum - i], so the
			// example gives [name of 4, name of 12].
			string[] s = new string[menuNum+1];
			for(int inti=0;inti<menuNum+1;inti++)
			{
				s[inti] = menuSet[menuNum-inti];
			}
			menuNav.DataSource = s;
			menuNav.DataBind();

			int i=0;
			foreach(DataListItem Item in menuNav.Items)
			{
				((Label)Item.FindControl("menuName")).Text = s[i];
				i++;
			}
		}
		#endregion

		#region 页面响应的按钮事件
		#region 添加图片新闻触发
		protected void ok_Click(object sender, System.EventArgs e)
		{
			// Clears the base edit flag before opening the add page.
			edit=false;
			string url = PathPrefix+"user/addpicNews.aspx?bigClassId="+bigClassId+"&menuId="+menuId;
			Response.Redirect(url);
		}
		#endregion

		#region 保存所有触发
		/// <summary>
		/// Rows ticked for deletion are removed and their titles gathered for the operation log.
		/// Every other row is saved with its current dropdown and priority values. Convert.ToInt32
		/// throws on a non-numeric dropdown value, while a bad priority becomes 0 through TryParse.
		/// </summary>
		protected void save_Click(object sender, System.EventArgs e)
		{
			int cur, isTop, grade, pass, isRecommand, gate;
			bool isDel;
			int priority;

			string delNews = "";
			string title;

			//取出Grid中的所有行并进行判断
			foreach(DataGridItem Item in newsGrid.Items)
			{		
				isDel = ((CheckBox)Item.FindControl("del")).Checked;
				cur= Convert.ToInt32(Item.Cells[0].Text);
				title = ((HyperLink)Item.FindControl("intactTitle")).Text;

				if(!isDel)
				{
					isRecommand = Convert.ToInt32(((DropDownList)Item.FindControl("isRecommand")).SelectedItem.Value);
					pass = Convert.ToInt32(((DropDownList)Item.FindControl("pass")).SelectedItem.Value);
					grade = Convert.ToInt32(((DropDownList)Item.FindControl("gradeDrop")).SelectedItem.Value);
					isTop = Convert.ToInt32(((DropDownList)Item.FindControl("isTop")).SelectedItem.Value);
					gate = Convert.ToInt32(((DropDownList)Item.FindControl("gate")).SelectedItem.Value);
                    int.TryParse(((TextBox)Item.FindControl("priority")).Text, out priority);

					saveRow(cur, isRecommand, pass, grade, isTop, gate, priority);
				}
				else
				{
					delRow(cur);
					delNews = delNews + "<br>" + title;
				}
			}
			SetOperationLog("图文信息管理：保存删除", "操作成功","保存删除：" + delNews);
			// The category goes first in this URL, because bigClassId is read by position.
			Response.Redirect("managepicNews.aspx?type=" + bigClassId + "&menuId=" + menuId);
		}
		#endregion

		#region 图片新闻每行的保存操作
		/// <summary>
		/// Re-reads the record scoped to the user's GradeId and backGateId, and throws if none
		/// comes back. When the user can audit and the pass value differs from the stored one, the
		/// user is recorded as auditor. An unreadable stored value becomes -1000, so it always
		/// counts as changed.
		/// </summary>
		private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate, int priority)
		{
			GetData g = new GetData();
			DataSet ds = new DataSet();
			ds = g.NewsByPkId(pkId,GradeId,backGateId);
			DataRow r = ds.Tables["table"].Rows[0];
				int tmppassed;
				if(MenuPurviewData.CanAudit)
				{
					try
					{
						tmppassed=Convert.ToInt32(r["passed"]);
					}
					catch
					{
						tmppassed=-1000;
					}
					if(tmppassed!=pass)
					{
						r["AuditUserID"] = UserId;
					}
				}
            r["isRecommand"] = isRecommand;

            r["passed"] = pass;
			r["GradeId"] = grade;
			r["isTop"] = isTop;
			r["gate"] = gate;
            r["priority"] = priority;

			ModifyData m = new ModifyData();
			m.news(r);
		}
		#endregion

		#region 批量删除图片新闻触发
		private void delRow(int pkId)
		{
			DataAccess.GetData g = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = g.NewsByPkId(pkId,GradeId,backGateId);
			DataRow r = ds.Tables["table"].Rows[0];
			// The image path is built from the row before the record is deleted, because the row
			// cannot be fetched afterwards.
			string image = r["content"].ToString() + "images/uploadfiles/" + r["imageName"].ToString();
			
			DataAccess.DeleteData d = new DeleteData();

			d.News(pkId);

			delRubbishFiles(image);
		}
		#endregion

		#region 编辑或者审核图片新闻触发
		/// <summary>
		/// The first switch builds the target and chooses an action; the second carries it out.
		/// Action 1 redirects, action 2 writes a script that opens the review window, and any other
		/// command does nothing.
		/// </summary>
		private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);//获取主键值

			string strReturn;

			int returnFunctionNumber = 0;

			switch(e.CommandName)
			{
				case "edit":
					//编辑的时候，如果传输过来的新闻内容为抄送的话，就会产生错误
					//所以这里取出该新闻抄送的于来源新闻的于来源，通过编辑原新闻来编辑抄送于来源新闻
					int sourceId = 0;
					// After stripping &nbsp;, an empty Cells[13] means sourceId 0, so the row
					// itself is edited. Otherwise an alert is written and a script navigates to
					// the add page using Cells[15] as pkId. The early return skips the Redirect,
					// which would discard the written script.
					if(e.Item.Cells[13].Text.Replace("&nbsp;",string.Empty).Trim()!=string.Empty)
					{
						sourceId = Convert.ToInt32(e.Item.Cells[13].Text.Trim());
					}
					if(sourceId==0)
					{
						strReturn = PathPrefix+"user/addpicNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
					}
					else
					{
						Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
						int fbigClassId=Convert.ToInt32(e.Item.Cells[15].Text);
						strReturn = "<script>location.href='" + PathPrefix + "user/addpicNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + fbigClassId + "';</script>";
						Session["edit"]=true;
						Response.Write(strReturn);
						return;
					}
					Session["edit"]=true;
					returnFunctionNumber = 1;
					break;
				case "review":
					strReturn = "<script>window.open('manageReview.aspx?newsId="+ pkId +"')</script>";
					returnFunctionNumber = 2;
					break;
                default:
                    strReturn = "";
                    break;
			}

			switch(returnFunctionNumber)
			{
				case 1:
					Response.Redirect(strReturn);
					break;
				case 2:
					Response.Write(strReturn);
					break;
                default:
					break;
			}

		}
		#endregion

		#endregion

		/// <summary>
		/// Both hidden target fields must parse as integers, and the user needs add permission on
		/// the target menu. Then each row with "mov" ticked gets its category and menu rewritten.
		/// </summary>
		protected void MoveSaveButton_Click(object sender, EventArgs e)
        {
            int cur;
            bool isMove;

            int targetBigClassID = 0;
            int targetMenuID = 0;
            bool isTargetBigClassID = int.TryParse(this.MoveTargetBigClassID.Value.Trim(), out targetBigClassID);
            bool isTargetMenuID = int.TryParse(this.MoveTargetMenuID.Value.Trim(), out targetMenuID);
            if (isTargetBigClassID == false || isTargetMenuID == false)
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }
            PurviewData target = GetMenuPurviewData(targetMenuID);
            if (target == null || !target.CanAdd)
            {
                Response.Write("<script>alert('对不起,您没有权限执行此操作!');history.go(-1);</script>");
                return;
            }

            foreach (DataGridItem Item in newsGrid.Items)
            {
                isMove = ((CheckBox)Item.FindControl("mov")).Checked;
                cur = Convert.ToInt32(Item.Cells[0].Text);
                if (isMove)
                {
                    saveRow(cur, targetBigClassID, targetMenuID);
                }
            }
            Response.Redirect("manageNews.aspx?type=" + bigClassId + "&menuId=" + menuId);
        }
        /// <summary>
        /// This overload changes only the category and menu of the record and leaves its other
        /// fields as stored.
        /// </summary>
        private void saveRow(int pkId, int bci, int mi)
        {
            GetData g = new GetData();
            DataSet ds = new DataSet();
            ds = g.NewsByPkId(pkId, GradeId, backGateId);
            DataRow r = ds.Tables["table"].Rows[0];
            
            r["bigClassId"] = bci;
            r["menuId"] = mi;
           
            ModifyData m = new ModifyData();
            m.news(r);
        }

        /// <summary>
        /// Redirects with the terms in the query string, so the listing restarts at page 1. The
        /// search text is encoded with UrlEncodeUnicode, and GenSearchStr decodes it again.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            string searchType = SearchTypeSelectBox.SelectedValue;
            string searchStr = SearchStrTextBox.Text.Trim();
            Response.Redirect(PathPrefix + "user/managepicnews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&searchType=" + searchType + "&searchStr=" + HttpUtility.UrlEncodeUnicode(searchStr));
        }
        /// <summary>
        /// Returns a condition appended to the listing query. It is empty when there is no search
        /// text or the type is not one of the dropdown's values. A user-name search becomes a
        /// usersId match, with -1 when no user has that name. Any other type becomes a LIKE with
        /// single quotes doubled. For example, type "title" with "a'b" gives " and title like
        /// '%a''b%'".
        /// </summary>
        private string GenSearchStr(string searchType, string searchStr)
        {
            string retStr;
            if (searchStr.Trim().Length == 0)
            {
                retStr = "";
            }
            else
            {
                searchStr = HttpUtility.UrlDecode(searchStr);
                if (SearchType == "userName")
                {
                    GetData g=new GetData();
                    DataSet ds=g.UsersByName(searchStr);
                    if(ds.Tables[0].Rows.Count>0)
                    {
                        searchStr=ds.Tables[0].Rows[0]["pkId"].ToString();
                    }
                    else
                    {
                        searchStr="-1";
                    }
                    retStr = " and usersId = " + searchStr;
                }
                else if (SearchTypeSelectBox.Items.FindByValue(searchType) == null)
                {
                    retStr = "";
                }
                else
                {
                    retStr = " and " + searchType + " like '%" + searchStr.Replace("'", "''") + "%'";
                }
            }
            return retStr;
        }
        /// <summary>
        /// A missing parameter makes Trim throw on null, and the catch returns "" instead;
        /// SearchStr below does the same.
        /// </summary>
        private string SearchType
        {
            get
            {
                try
                {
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
