/*
 * Lists the message-board entries this user may audit, lets the auditor change their state in
 * bulk, delete them, open edit or forward pages, or move one entry to another class and menu.
 * Page_Load binds the grid through newsGridDataBind, which filters rows with the SQL condition
 * from GetManageAllString and then sets each row's controls from the permission data of that row's
 * menu. save_Click walks the posted grid rows and either saves or deletes each one, logs the
 * titles, and redirects back with the same "a" query value. initNav reuses the same condition to
 * count pending items of other kinds and shows a link for each kind that has any.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using webBase;
using DataAccess;
using web.Module;

namespace web.User
{
    /// <summary>
    /// AuditingMessageBoard 的摘要说明。
    /// </summary>
    public class AuditingMessageBoard : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected web.Module.menuout MenuBack1;
        protected HyperLink newsHyper;
        protected HyperLink reviewHyper;
        protected HyperLink hyLink;
        protected HyperLink hyPeople;
        protected HyperLink hyBoard;
        protected HyperLink hyLinkGang;
        protected DataGrid newsGrid;
        protected Label showPage;
        protected Button save;
        protected HiddenField MoveTargetBigClassID;
        protected HiddenField MoveTargetMenuID;
        protected HiddenField MoveObjectId;
        protected Button MoveSaveButton;
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;

        /// <summary>
        /// Filled by reference from AuditingMessageBoardByUserId with the total number of matching
        /// entries; paging and the empty-list redirect both read it.
        /// </summary>
        private int recordCount;
        /// <summary>
        /// Set to the menu ID of each grid row in turn during binding, so after binding it holds
        /// the last row's menu; TemplateID reads it.
        /// </summary>
        private int smid;//所属栏目ID

        protected void Page_Load(object sender, EventArgs e)
        {
            ret = Request.Url.ToString();
            //删除垃圾文件
            base.delRubbishFiles();
            if (!IsPostBack)
            {
                // A UserId of 0 sends the visitor to manageInfos.aspx instead of binding the grid.
                if (UserId != 0)
                {
                    newsGridDataBind(currentPageIndex);
                    // Paging runs after binding because recordCount is only filled by
                    // newsGridDataBind.
                    turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);
                    initNav();
                }
                else
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
            } 
        }

        /// <summary>
        /// 获得对审核栏目集里面无权管理全部的栏目的新闻
        /// </summary>
        /// <returns></returns>
        private string GetManageAllString()
        {
            //先定义在无权审核整个栏目集中要抽出的新闻的条件语句
            string _TiaoJian = string.Empty;
            //用于保存结果
            //定义栏里面包含无管理全部的SQL筛选式
            string strNoManAllMenuList="";
            //定义栏目里面包含有管理全部的栏目ID列表
            string strManAllMenuList="";
            // A menu without ManageAll that is not a contribution menu limits the user to their
            // own entries, so it becomes a "(n.menuId=X and n.usersId=U)" clause; any other
            // audited menu goes whole into a comma list for an IN test.
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData tmpData = PurviewSet.AuditList[i];
                //当此栏目无管理全部而且不在投稿栏目里面
                if (tmpData.ManageAll == 0 && !PurviewSet.IsContributeClass(tmpData.MenuId))
                {
                    strNoManAllMenuList = strNoManAllMenuList + " or (n.menuId=" + tmpData.MenuId.ToString() + " and n.usersId=" + UserId.ToString() + ") ";
                }
                else
                {
                    strManAllMenuList = strManAllMenuList + "," + tmpData.MenuId.ToString();
                }
            }
            strNoManAllMenuList = strNoManAllMenuList.Trim();
            // Each clause was appended with a leading " or ", so the first one is stripped here;
            // e.g. restricted menu 5, full menus 7 and 9, user 3 give "(n.menuId=5 and
            // n.usersId=3)" and "7,9".
            if (strNoManAllMenuList.StartsWith("or")) strNoManAllMenuList = strNoManAllMenuList.Remove(0, 2);
            if (strManAllMenuList.StartsWith(",")) strManAllMenuList = strManAllMenuList.Remove(0, 1);

            // The nested if/else is the whole body of this if, so the later else pairs with this
            // test; with both lists empty "1<>1" matches nothing, and the example above yields "(
            // (n.menuId=5 and n.usersId=3) or (n.menuId in (7,9)))".
            if (string.IsNullOrEmpty(strNoManAllMenuList))
                //只有在管理全部的栏目
                if (string.IsNullOrEmpty(strManAllMenuList))
                {
                    //一个有管理全部的栏目都没有
                    _TiaoJian = "1<>1";
                }
                else
                {
                    _TiaoJian = "n.menuId in (" + strManAllMenuList + ")";
                }
            else
                //只有自己管理的投稿
                if (string.IsNullOrEmpty(strManAllMenuList))
                {
                    _TiaoJian = "(" + strNoManAllMenuList + ")";
                }
                else
                {
                    _TiaoJian = "(" + strNoManAllMenuList + " or (n.menuId in (" + strManAllMenuList + ")))";
                }
            return _TiaoJian;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent hooks the grid's ItemCommand handler before the base class
        /// initializes, so commands posted back from row buttons reach newsGrid_ItemCommand.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        #endregion

        private void newsGridDataBind(int currentPage)
        {
            try
            {
                // A missing AppSettings key or a value that is not a boolean throws and is
                // swallowed, leaving IsForward at its current value, false on a new page.
                this.IsForward = bool.Parse(System.Configuration.ConfigurationSettings.AppSettings["IsForward"].ToString());
            }
            catch (Exception)
            {
                
            }
            DataSet newsSet=new DataSet();
            DataSet gradeSet = new DataSet();
            GetData newsGetData=new GetData();
            GetData gradeGetData=new GetData();
            //得到用户权限组
            gradeSet=gradeGetData.Grade();
            dv=new DataView();
            dv.Table=gradeSet.Tables["table"];
            // dv is public so the page markup can reach it; it holds the grade rows whose pkId is
            // at most the user's own GradeId.
            dv.RowFilter="pkId<="+GradeId;
            //得到审核列表视图
            newsSet = newsGetData.AuditingMessageBoardByUserId(GradeId, -1, GetManageAllString(), currentPage, pageSize, this.UserId, ref recordCount);
            DataView newsView = newsSet.Tables[0].DefaultView;
            // Every listed column is passed through FilterJavaScript before binding, so the grid
            // and the later title logic see filtered text; each column name must exist in the
            // returned table or the indexer throws.
            foreach (DataRowView newsRowView in newsView) 
            {
                newsRowView["title"] = FilterJavaScript(newsRowView["title"].ToString());
                newsRowView["author"] = FilterJavaScript(newsRowView["author"].ToString());
                newsRowView["tel"] = FilterJavaScript(newsRowView["tel"].ToString());
                newsRowView["homePage"] = FilterJavaScript(newsRowView["homePage"].ToString());
                newsRowView["content"] = FilterJavaScript(newsRowView["content"].ToString());
                newsRowView["reContent"] = FilterJavaScript(newsRowView["reContent"].ToString());
                newsRowView["userName"] = FilterJavaScript(newsRowView["userName"].ToString());
            }
            newsGrid.DataSource = newsView;
            newsGrid.DataBind();

            // Response.Redirect ends the response by default, so when there are no entries or no
            // audit menus the row loop below does not run.
            if ((this.recordCount == 0)||(PurviewSet.AuditList.Count==0))
            {
                Response.Redirect("manageMain.aspx");
            }

            foreach (DataGridItem item in newsGrid.Items)
            {
                ((System.Web.UI.WebControls.HyperLink)item.FindControl("intactTitle")).ToolTip = ((System.Web.UI.WebControls.HyperLink)item.FindControl("intactTitle")).Text;
                ((System.Web.UI.WebControls.HyperLink)item.FindControl("intactTitle")).Text = GetSubString(((System.Web.UI.WebControls.HyperLink)item.FindControl("intactTitle")).Text, 120);
               
                // A row with no title is treated as a question-and-answer entry: IsAskAnswer is
                // set to "1", which newsGrid_ItemCommand reads, and the content is shown in place
                // of the title.
                if (((HyperLink)item.FindControl("intactTitle")).Text == "")
                {
                    ((Label)item.FindControl("IsAskAnswer")).Text = "1";
                    ((HyperLink)item.FindControl("intactTitle")).Text = ((Label)item.FindControl("content")).Text;
                    ((HyperLink)item.FindControl("intactTitle")).ToolTip = ((Label)item.FindControl("content")).Text;
                }

                // Titles longer than 10 characters are shown as their first 9 characters plus
                // "..."; the tooltip set above keeps the text before this cut, which was already
                // limited to 120 by GetSubString.
                if (((HyperLink)item.FindControl("intactTitle")).Text.Length > 10)
                {
                    ((HyperLink)item.FindControl("intactTitle")).Text = ((HyperLink)item.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }
                DropDownList pass = (DropDownList)item.FindControl("pass");
                DropDownList isTop = (DropDownList)item.FindControl("isTop");
                LinkButton edit = (LinkButton)item.FindControl("edit");
                CheckBox del = (CheckBox)item.FindControl("del");
                // Cells 14 and 13 must hold the big class ID and menu ID in the grid's column
                // layout; a menu ID of 0 is replaced by the first menu of the big class, which
                // throws if that class has no menus.
                int bigClassId = Convert.ToInt32(item.Cells[14].Text.Trim());
                int  menuId=Convert.ToInt32(item.Cells[13].Text.Trim());
                if(menuId==0)
                {
                    DataSet MenuInf=new GetData().MenuByBigClassId(bigClassId);
                    menuId=Convert.ToInt32(MenuInf.Tables[0].Rows[0]["pkId"]);
                }
                
                //只在1.获得该新闻的栏目在管理范围内 2.栏目有局部管理权限下
                PurviewData _MenuPurviewDataByNews= GetMenuPurviewData(menuId);
                // With no permission data for the row's menu, the first menu of the big class is
                // tried instead; the result may still be null and is passed on to IC as it stands.
                if (_MenuPurviewDataByNews == null)
                {
                    DataSet BigClassInf=new GetData().MenuByBigClassId(bigClassId);
                    menuId=Convert.ToInt32(BigClassInf.Tables[0].Rows[0]["pkId"]);
                   //如果系统没有，取出该栏目下面的第一个栏目给该新闻
                   _MenuPurviewDataByNews = GetMenuPurviewData(menuId);
                }
                
                // Each control is rebuilt from its currently bound value and the permission data
                // found for this row's menu rather than one page-wide value.
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, _MenuPurviewDataByNews);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, _MenuPurviewDataByNews);
                IC.InitEditLinkButton(edit, _MenuPurviewDataByNews);
                IC.InitDelCheckBox(del, _MenuPurviewDataByNews);
                // Cell 5 shows the reply status: an empty ContentLabel means no reply yet.
                if (((Label)item.FindControl("ContentLabel")).Text.Trim() == "")
                {
                    item.Cells[5].Text = "未回复";
                }
                else
                {
                    item.Cells[5].Text = "已回复";
                }

                smid=menuId;

            }
        }

        protected int TemplateID
        {
            get
            {
                // Looks up the template of smid, so the result depends on which row was bound
                // last; it throws if no template row comes back.
                GetData SMInf=new GetData();   
                DataSet SMInfData = SMInf.GetTemplateByMenuId(smid);
                DataRow _dr = SMInfData.Tables[0].Rows[0];
                return (Convert.ToInt32(_dr["templateId"]));
            }
        }

        protected void save_Click(object sender, EventArgs e)
        {
            int pkId;
            int pass;
            int isTop;
            int grade;
            bool delCheck;
            int isSecrecy;//是否私密
            int gate;
            string delStr = "";
            // Rows come back from view state; a ticked delete box deletes the entry and records
            // its title, else the five dropdowns are saved. The recorded title is the shortened
            // display text, not the full title.
            foreach (DataGridItem item in newsGrid.Items)
            {
                delCheck=((CheckBox)item.FindControl("del")).Checked;
                pkId=Convert.ToInt32(item.Cells[0].Text);
                string title = ((HyperLink)item.FindControl("intactTitle")).Text;
                if(!delCheck)
                {
                    pass=Convert.ToInt32(((DropDownList)item.FindControl("pass")).SelectedItem.Value);   
                    isSecrecy=Convert.ToInt32(((DropDownList)item.FindControl("isSecrecy")).SelectedItem.Value);   
                    grade=Convert.ToInt32(((DropDownList)item.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop=Convert.ToInt32(((DropDownList)item.FindControl("isTop")).SelectedItem.Value);
                    gate=Convert.ToInt32(((DropDownList)item.FindControl("gate")).SelectedItem.Value);
                    saveRow(pkId,isSecrecy,pass,grade,isTop,gate);
                }
                else
                {
                    delRow(pkId);
                    delStr = delStr + "<br>" + title;
                }
            }
            // The log is written even when nothing was deleted, with an empty list; the redirect
            // keeps "a" so the page reopens in the same state.
            SetOperationLog("审核留言本管理：保存删除", "操作成功", "保存删除：" + delStr);
            string jump = "AuditingMessageBoard.aspx?a=" + a;
            Response.Redirect(jump);

        }

        /// <summary>
        /// Reloads the entry by pkId, overwrites its secrecy, checked, grade, top and gate columns
        /// and writes the row back; an unknown pkId makes Rows[0] throw.
        /// </summary>
        private void saveRow(int pkId,int isSecrecy, int pass,int grade,int isTop,int gate)
        {
            GetData saveGetData=new GetData();
            DataSet saveSet=new DataSet();
            saveSet=saveGetData.MessageBoardByPkId(pkId,GradeId,backGateId);
            DataRow saveRow=saveSet.Tables["table"].Rows[0];
            saveRow["isSecrecy"]=isSecrecy;
            saveRow["checked"]=pass;
            saveRow["gradeId"]=grade;
            saveRow["isTop"]=isTop;
            saveRow["gate"]=gate;
            ModifyData saveModifyData=new ModifyData();
            saveModifyData.MessageBoard(saveRow);

        }

        private void delRow(int pkId)
        {
            GetData GetUploadPath=new GetData();
            DataSet ds=new DataSet();
            // The content is read before the delete so that delRubbishFiles can afterwards remove
            // files it refers to.
            ds=GetUploadPath.MessageBoardByPkId(pkId,GradeId,backGateId);
            DataRow dr=ds.Tables["table"].Rows[0];
            string body=dr["content"].ToString();
            DeleteData del=new DeleteData();
            del.MessageBoard(pkId);
            //删除内容中的垃圾图片文件
            base.delRubbishFiles(body);
        }

        /// <summary>
        /// 列表页面执行其它命令的操作
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string link;
            switch (e.CommandName)
            {
                case "edit":
                    // Question-and-answer rows, flagged during binding, add IsAskAnswer=1 so the
                    // edit page opens in that mode; menuId comes from cell 13 and bigClassId is
                    // always sent as 0.
                    if (((Label)e.Item.FindControl("IsAskAnswer")).Text == "1")
                    {
                        link = PathPrefix + "user/addMessageBoard.aspx?bigClassId=0&menuId=" + e.Item.Cells[13].Text + "&pkId=" + pkId + "&IsAskAnswer=1";
                    }
                    else
                        link = PathPrefix + "user/addMessageBoard.aspx?bigClassId=0&menuId=" + e.Item.Cells[13].Text + "&pkId=" + pkId;
                    // The session flags mark that the target page was opened from this list.
                    Session["edit"] = true;
                    break;
                case "forward":
                    link = PathPrefix + "user/forwardMessageBoard.aspx?bigClassId=0&menuId=" + e.Item.Cells[13].Text + "&pkId=" + pkId;
                    Session["forward"] = true;
                    break;
                // Any other command leaves the link empty, and the redirect below still runs with
                // it.
                default: link = ""; break;
            }
            Response.Redirect(link);
        }

        protected void MoveSaveButton_Click(object sender, System.EventArgs e)
        {
            int TargetBigClassID = 0;
            int TargetMenuID = 0;
            int MoveObjectId = 0;
            bool opt1 = Int32.TryParse(MoveTargetBigClassID.Value.Trim(), out TargetBigClassID);
            bool opt2 = Int32.TryParse(MoveTargetMenuID.Value.Trim(), out TargetMenuID);
            // The local MoveObjectId hides the hidden field of the same name, hence
            // this.MoveObjectId for the field.
            bool opt3 = Int32.TryParse(this.MoveObjectId.Value.Trim(), out MoveObjectId);
            
            if (!opt1 || !opt2 || !opt3)
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }
            DataRow objectRow = new GetData().MessageBoardByPkId(MoveObjectId, GradeId, backGateId).Tables["table"].Rows[0];
            // The entry's current place is checked with the first-menu fallback; the target gets
            // that fallback only when no target menu was chosen (TargetMenuID 0).
            if (!CanManageClassMenu(Convert.ToInt32(objectRow["bigClassId"]), Convert.ToInt32(objectRow["MenuId"]), true)
                || !CanManageClassMenu(TargetBigClassID, TargetMenuID, TargetMenuID == 0))
            {
                Response.Write("<script>alert('对不起,您没有权限移动该信息!');history.go(-1);</script>");
                return;
            }
            string logStr = "";
            // This overload only moves the entry to the new class and menu and appends its title
            // to logStr, which is logged when not empty.
            saveRow(MoveObjectId, TargetBigClassID, TargetMenuID, ref logStr);
            if(logStr != "")
                SetOperationLog("留言信息管理：移动操作", "操作成功", "移动操作：" + logStr);
            string jump="AuditingMessageBoard.aspx?a="+a;
                Response.Redirect(jump);
        }

        /// <summary>
        /// True when menuId is one of the big class's menus and the user has permission data for
        /// it; otherwise, if useFirstMenu is set, the first menu of the class decides. E.g. class 4
        /// with menus 10 and 11 and menuId 0: 0 is not in the class, so menu 10 is checked.
        /// </summary>
        private bool CanManageClassMenu(int bigClassId, int menuId, bool useFirstMenu)
        {
            DataTable classMenus = new GetData().MenuByBigClassId(bigClassId).Tables[0];
            bool inClass = false;
            foreach (DataRow row in classMenus.Rows)
            {
                if (Convert.ToInt32(row["pkId"]) == menuId) inClass = true;
            }
            if (inClass && GetMenuPurviewData(menuId) != null) return true;
            return useFirstMenu && classMenus.Rows.Count > 0 && GetMenuPurviewData(Convert.ToInt32(classMenus.Rows[0]["pkId"])) != null;
        }

        /// <summary>
        /// Reloads the entry, sets its bigClassId and MenuId, saves it and appends the title to str
        /// for the log.
        /// </summary>
        private void saveRow(int pkId, int bci, int mi,ref string str)
        {
            GetData saveGetData = new GetData();
            DataSet saveSet = new DataSet();
            saveSet = saveGetData.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow saveRow = saveSet.Tables["table"].Rows[0];

            saveRow["bigClassId"] = bci;
            saveRow["MenuId"] = mi;
            ModifyData saveModifyData = new ModifyData();
            saveModifyData.MessageBoard(saveRow);
            str = str + "<br>" + saveRow["title"].ToString();
        }
        
        /// <summary>
        /// 设置导航栏样式
        /// </summary>
        private void initNav()
        {
            int newsCount = 0;
            int reviewCount = 0;
            int messageCount = 0;
            int linkCount = 0;
            int peopleCount = 0;
            int boardCount = 0;
            int linkGangCount = 0;
            GetData myGetData = new GetData();
            DataSet myDataSet = new DataSet();
            // Each query asks for page 1 with a page size of 1 only to get the total count by
            // reference; each reruns GetManageAllString.
            myDataSet = myGetData.AuditingNewsByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref newsCount);
            myDataSet = new GetData().AuditingReviewsByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref reviewCount);
            myDataSet = new GetData().AuditingMessageBoardByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref messageCount);
            myDataSet = new GetData().AuditingLinkByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref linkCount);
            myDataSet = new GetData().AuditingPeopleByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref peopleCount);
            myDataSet = new GetData().AuditingBoardByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref boardCount);
            myDataSet = new GetData().AuditingLinkGangByUserId(GradeId, -1, this.GetManageAllString(), 1, 1, UserId, ref linkGangCount);

            // A link is shown only for kinds with pending items; messageCount is fetched but shown
            // on no link.
            if (newsCount != 0)
            {
                newsHyper.Visible = true;
                newsHyper.Text = "您还有" + newsCount.ToString() + "条信息需要审核！";
            }
            if (reviewCount != 0)
            {
                reviewHyper.Visible = true;
                reviewHyper.Text = "您还有" + reviewCount.ToString() + "条信息的评论需要审核！";
            }
            if (linkCount != 0)
            {
                hyLink.Visible = true;
                hyLink.Text = "您还有" + linkCount.ToString() + "条链接需要审核！";
            }
            if (peopleCount != 0)
            {
                hyPeople.Visible = true;
                hyPeople.Text = "您还有" + peopleCount.ToString() + "条人物事物介绍需要审核！";
            }
            if (boardCount != 0)
            {
                hyBoard.Visible = true;
                hyBoard.Text = "您还有" + boardCount.ToString() + "条公告需要审核！";
            }
            if (linkGangCount != 0)
            {
                hyLinkGang.Visible = true;
                hyLinkGang.Text = "您还有" + linkGangCount.ToString() + "条列表链接需要审核！";
            }
        }

		protected int currentPageIndex
		{
			get
			{
				// A missing or non-numeric currentPageIndex falls back to page 1.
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
				// Paging links keep the "a" value so each page stays in the same listing.
				return this.PathPrefix + "user/AuditingMessageBoard.aspx?a=" + a;
			}
		}

		private int a
		{
			get
			{
				try
				{
					// Reads the first query-string value whatever its key, falling back to 0 when
					// there is none or it is not a number.
					return Convert.ToInt32(Request.QueryString[0]);
				}
				catch
				{
					return 0;
				}
			}
        }

        private bool _IsForward = false; //判断是否可以移动

        /// <summary>
        /// 投稿栏目属性是否可以转移
        /// </summary>
        public bool IsForward
        {
            get { return _IsForward; }
            set { _IsForward = value; }
        }

    }
}
