/*
 * Lists the news items of one category in a paged DataGrid and lets the user edit row states in
 * bulk, delete rows, move checked rows to another category, search, and open the add or edit page.
 * Page_Load checks permissions for the menu. On the first request it builds the breadcrumb and
 * binds the grid. Later postbacks leave binding alone, so the button handlers can read the posted
 * rows and then redirect. Category and menu ids are read by position from the query string, so
 * URLs that return here put them first. Search type and text also travel in the query string and
 * are turned into a filter fragment by GenSearchStr.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using System.Data;
using web.Module;
using System.Text.RegularExpressions;

namespace web.User
{
    /// <summary>
    /// Management page for one category's news items, with per-row controls whose permissions come
    /// from MenuPurviewData.
    /// </summary>
    public class managePicNews1 : UserPageBase
    {
        protected string[] pageUrl;
        /// <summary>
        /// Menu names from the current menu up to the root, filled by menuNavBuild; it has 20
        /// slots.
        /// </summary>
        protected string[] menuSet;
        /// <summary>
        /// Index of the last slot filled in menuSet, which is one less than the depth of the menu
        /// chain.
        /// </summary>
        protected int menuNum;
        /// <summary>
        /// Grade rows that the current user may assign; newsGridDataBind fills it.
        /// </summary>
        public DataView dv;

        /// <summary>
        /// Set through authorizationUser by ref; stays false when menuId is 0, which disables the
        /// add and edit controls.
        /// </summary>
        private bool canManage;
        protected HtmlForm newsMange;
        protected menuout MenuBack1;
        protected DataList menuNav;
        protected DataGrid newsGrid;
        protected Label showPage;

        //搜索
        protected TextBox SearchStrTextBox;
        protected DropDownList SearchTypeSelectBox;
        protected Button Search;

        protected Button save;

        protected Literal MoveContainer;
        protected Button cancel;
        protected Button ok;

        protected Button MoveSaveButton;
        /// <summary>
        /// Read as integers by MoveSaveButton_Click; a non-numeric value in either field cancels
        /// the move.
        /// </summary>
        protected HiddenField MoveTargetBigClassID;
        protected HiddenField MoveTargetMenuID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Stores the current URL in ret before any redirect or binding happens.
            this.ret = Request.Url.ToString();
            if (menuId != 0)
            {
                authorizationUser(menuId, ref canManage);
            }
            delRubbishFiles();
            // Only the first request binds; on postbacks the grid is rebuilt from view state so
            // save, move and search can read the submitted values.
            if (!Page.IsPostBack)
            {
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    newsGridDataBind(currentPageIndex);
                }
                else
                {
                    // Without a category id (also when there is no query string) the user is sent
                    // back to the info overview.
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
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
            // InitializeComponent runs before base.OnInit, so the ItemCommand handler is attached
            // before postback events are raised.
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.newsGrid.ItemCommand += new DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        #endregion

        private void newsGridDataBind(int currentPage)
        {
            //添加按钮
            IC.InitAddButton(this.ok, MenuPurviewData);

            // The add button stays enabled only when the purview check allows it and canManage is
            // true.
            this.ok.Enabled = (this.ok.Enabled == true) ? this.canManage : false;

            // The move button is written as raw markup; its visible attribute comes from the
            // delete permission, and its click passes the template id and menu id to the
            // client-side MoveSave.
            this.MoveContainer.Text = "<input type=\"button\" value=\"移 动\" visible=\"" + MenuPurviewData.CanDelete.ToString() +
                "\" onclick=\"MoveSave(" + TemplateID.ToString() + ", " + this.menuId + ");\" />";

            DataSet newsDs = new DataSet();
            DataSet usersDs = new DataSet();
            DataAccess.GetData news = new DataAccess.GetData();
            DataAccess.GetData users = new DataAccess.GetData();
            usersDs = users.Grade();
            dv = new DataView();
            dv.Table = usersDs.Tables["table"];
            // Keeps grade rows whose pkId is at most the user's GradeId, e.g. GradeId 3 keeps pkId
            // 3 and below.
            dv.RowFilter = "pkId<=" + this.GradeId;
            string searchStr = this.GenSearchStr(this.SearchType, this.SearchStr);

            // With ManageAll equal to 1, all items in the category are listed; otherwise only the
            // current user's. Each branch runs a matching count query with the same searchStr so
            // the pager agrees with the rows shown.
            if (this.ManageAll == 1)
            {
                newsDs = news.NewsByBigClassId(this.GradeId, backGateId, bigClassId, currentPage, pageSize, searchStr);
                turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, this.GradeId, this.GateId, "news", 0, searchStr),
                    webBase.Config.pageSize, currentUrl, showPage);
            }
            else
            {
                newsDs = news.NewsByBigClassIdAndUserId(this.GradeId, backGateId, bigClassId, currentPage, pageSize, this.UserId, searchStr);
                turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, this.GradeId, this.GateId, this.UserId, "news", searchStr),
                    webBase.Config.pageSize, currentUrl, showPage);
            }

            newsGrid.DataSource = newsDs;
            newsGrid.DataBind();

            foreach (System.Web.UI.WebControls.DataGridItem dgi in newsGrid.Items)
            {
                //审核过的显示
                Label stateLabel = (Label)dgi.FindControl("Valid");
                // A nonzero Valid value clears the label; zero shows a red marker.
                int state = Convert.ToInt32(stateLabel.Text);
                if (state != 0)
                {
                    stateLabel.Text = "";
                    stateLabel.Style.Value = "color:green";
                }
                else
                {
                    stateLabel.Style.Value = "color:red";
                    stateLabel.Text = "[过期]";
                }
                // Cell 10 holds the row's grade, which preselects gradeDrop.
                base.dropDown((DropDownList)dgi.FindControl("gradeDrop"), dgi.Cells[10].Text.Trim());

                // When cell 12 is 0, the full title goes into the tooltip and the text is
                // shortened. A 15-character title shows its first 9 characters plus "...", while a
                // title of exactly 10 characters is left as is.
                if (Convert.ToInt32(dgi.Cells[12].Text.Trim()) == 0)// 不是抄送的新闻
                {
                    ((HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((HyperLink)dgi.FindControl("intactTitle")).Text;
                    if (((HyperLink)dgi.FindControl("intactTitle")).Text.Length > 10)
                        ((HyperLink)dgi.FindControl("intactTitle")).Text = ((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }
                else//抄送过来的新闻
                {
                    // For copied items, cell 13 is lowercased and its "currenturl" placeholder is
                    // replaced with the newinfo.aspx address for this row's pkId. The hyperlink's
                    // own NavigateUrl is then cleared and this text is shown instead.
                    string intactTitle = dgi.Cells[13].Text.Trim().ToLower();
                    intactTitle = Regex.Replace(intactTitle, "currenturl", PathPrefix + "newinfo.aspx?pkId=" + dgi.Cells[0].Text.Trim());
                    ((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)dgi.FindControl("intactTitle")).Text = intactTitle;

                }

                DropDownList pass = (DropDownList)dgi.FindControl("pass");
                DropDownList isTop = (DropDownList)dgi.FindControl("isTop");
                DropDownList isRecommand = (DropDownList)dgi.FindControl("isRecommand");
                LinkButton edit = (LinkButton)dgi.FindControl("edit");
                CheckBox deleterow = (CheckBox)dgi.FindControl("del");
                CheckBox mov = (CheckBox)dgi.FindControl("mov");

                //进行权限初始化
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
                IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, MenuPurviewData);
                IC.InitEditLinkButton(edit, MenuPurviewData);
                IC.InitDelCheckBox(deleterow, MenuPurviewData);
                IC.InitAddButton(this.ok, MenuPurviewData);
                IC.InitDelCheckBox(mov, MenuPurviewData);

                // Edit needs both the purview permission and canManage, as with the add button.
                edit.Enabled = (edit.Enabled == true) ? this.canManage : false;

                // Refilled inside the loop, so when the grid has no rows the search boxes keep
                // their default values.
                SearchStrTextBox.Text = System.Web.HttpUtility.UrlDecode(this.SearchStr);
                SearchTypeSelectBox.SelectedValue = this.SearchType;

            }

        }

        /// <summary>
        /// Walks up the menu tree recursively: column 1 of the looked-up row is the parent id and
        /// column 2 is the name. It stops at parent 0. For example, menu 7 with parent 3, whose
        /// parent is 0, gives menuSet[0]=name of 7, menuSet[1]=name of 3, and menuNum=1.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            int parentUp;
            DataAccess.GetData nr = new DataAccess.GetData();
            ds = nr.MenuByPkId(pkId, 1000000);
            parentUp = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();//store menu name
            if (parentUp == 0)
                return;
            menuNum++;
            menuNavBuild(parentUp);
        }

        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);

            // Reverses the chain so the root comes first. With menuNum 1,
            // tempMenuSet[0]=menuSet[1] and tempMenuSet[1]=menuSet[0].
            string[] tempMenuSet = new string[menuNum + 1];
            int iii;
            for (iii = 0; iii < menuNum + 1; iii++)
            {
                tempMenuSet[iii] = menuSet[menuNum - iii];
            }
            menuNav.DataSource = tempMenuSet;

            menuNav.DataBind();
            int ddd = 0;
            // Items are bound in array order, so a counter pairs each item's label with its name.
            foreach (DataListItem di in menuNav.Items)
            {
                ((Label)di.FindControl("menuName")).Text = tempMenuSet[ddd];
                ddd++;
            }

        }


        //提交文章添加操作
        protected void ok_Click(object sender, System.EventArgs e)
        {
            edit = false;
            // Opens the add page without a pkId, unlike the edit path in newsGrid_ItemCommand.
            string url = this.PathPrefix + "user/addpicNews1.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(url);
        }

        //保存按钮操作
        protected void save_Click(object sender, EventArgs e)
        {
            int pkId, grade, passed, isTop, gate, Priority;
            int isRecommand;
            bool isdelete = false;

            string SaveDelNewsTitles = "";

            // A row with its delete box checked is deleted, and any other changes to it are
            // ignored. All other rows are saved with their current dropdown values.
            foreach (System.Web.UI.WebControls.DataGridItem dgi in newsGrid.Items)
            {
                isdelete = ((CheckBox)dgi.FindControl("del")).Checked;
                pkId = Convert.ToInt32(dgi.Cells[0].Text);

                // This is the text shown in the grid, so own items have titles that were shortened
                // to 9 characters plus "...".
                string Title = ((HyperLink)dgi.FindControl("intactTitle")).Text;

                if (!isdelete)
                {

                    isRecommand = Convert.ToInt32(((DropDownList)dgi.FindControl("isRecommand")).SelectedItem.Value);
                    passed = Convert.ToInt32(((DropDownList)dgi.FindControl("pass")).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)dgi.FindControl("gate")).SelectedItem.Value);
                    // A priority that is not numeric is saved as 0.
                    int.TryParse(((TextBox)dgi.FindControl("Priority")).Text, out Priority);
                    saveRow(pkId, isRecommand, passed, grade, isTop, gate, Priority);
                }
                else
                {
                    delRow(pkId);
                    SaveDelNewsTitles += "<br>" + Title;
                }
            }
            // Written once after the loop, even when nothing was deleted.
            this.SetOperationLog("图文介绍(上下排列)管理：保存删除", "操作成功", "保存删除：" + SaveDelNewsTitles);
            string url;
            // type is the first parameter, so bigClassId still reads it by position.
            url = "managepicNews1.aspx?type=" + this.bigClassId + "&menuId=" + this.menuId;
            Response.Redirect(url);
        }

        //保存某行的记录到数据库
        private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate, int priority)
        {
            // Reloads the row from the database by pkId, changes only the submitted columns and
            // writes the whole row back.
            DataAccess.GetData news = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = news.NewsByPkId(pkId, GradeId, backGateId);
            DataRow row;
            row = ds.Tables["table"].Rows[0];

            // AuditUserID is set only for auditors and only when the pass state changes. An
            // unreadable stored value becomes -1000, so any submitted value other than -1000
            // counts as a change.
            if (this.MenuPurviewData.CanAudit)
            {
                int passed;
                try
                {
                    passed = Convert.ToInt32(row["passed"]);
                }
                catch
                {
                    passed = -1000;
                }

                if (passed != pass)
                {
                    row["AuditUserID"] = this.UserId;
                }
            }
            row["isRecommand"] = isRecommand;
            row["passed"] = pass;
            row["GradeId"] = grade;
            row["isTop"] = isTop;
            row["gate"] = gate;
            row["priority"] = priority;
            DataAccess.ModifyData news1 = new DataAccess.ModifyData();
            news1.news(row);
        }

        //删除某行记录
        private void delRow(int pkId)
        {
            DataAccess.GetData news = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = news.NewsByPkId(pkId, GradeId, backGateId);
            DataRow row;
            row = ds.Tables["table"].Rows[0];
            // The file path is built from the row's content column plus the upload folder and
            // imageName, before the record is deleted.
            string imagePath = row["content"].ToString() + "images/uploadfiles/" + row["imageName"].ToString();

            DataAccess.DeleteData del = new DataAccess.DeleteData();
            del.News(pkId);
            // The file is removed after the database delete.
            base.delRubbishFiles(imagePath);
        }

        //编辑某行
        private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cell 0 holds the row's pkId.
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string js;
            int st = 0;
            int relaId;
            switch (e.CommandName)
            {
                case "edit":
                    // Cell 13 blank or containing only &nbsp; means the item is not a copy, so
                    // relaId is 0.
                    if (e.Item.Cells[13].Text.Replace("&nbsp;", string.Empty).Trim() == string.Empty)
                    {
                        relaId = 0;
                    }
                    else
                    {
                        relaId = Convert.ToInt32(e.Item.Cells[13].Text.Trim());
                    }
                    if (relaId == 0)
                    {
                        // Own items redirect to the add page with this row's pkId and
                        // Session["edit"] set.
                        js = PathPrefix + "user/addpicNews1.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                        Session["edit"] = true;
                        st = 1;
                    }
                    else
                    {
                        // For copies, a warning alert is written and navigation happens by script
                        // to the id in cell 15, so the alert shows before the page changes.
                        Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
                        int newsId = Convert.ToInt32(e.Item.Cells[15].Text);
                        js = "<script>location.href='" + PathPrefix + "user/addpicNews1.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + newsId + "';</script>";
                        Session["edit"] = true;
                        Response.Write(js);
                    }
                    break;
                case "review":
                    // Review opens manageReview.aspx in a new window through a script written to
                    // the response.
                    js = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    st = 2;
                    break;
                default:
                    js = "";
                    break;
            }
            // st selects the output: 1 redirects, 2 writes the script, and 0 does nothing further
            // here.
            if (st == 1)
                Response.Redirect(js);
            else if (st == 2)
                Response.Write(js);
        }


        //####### bigClassId :小类id   menuId   :大类id
        protected int bigClassId
        {
            // Reads by position, not by name: "?type=5&menuId=9" gives 5, which is why save_Click
            // can use the key type. A non-numeric value makes Convert.ToInt32 throw.
            get
            {
                if (this.Request.QueryString.Count != 0)
                    return System.Convert.ToInt32(this.Request.QueryString[0]);
                else
                    return 0;
            }
        }
        protected int menuId
        {
            get
            {
                // The second query parameter, whatever its key.
                if (this.Request.QueryString.Count != 0)
                    return System.Convert.ToInt32(this.Request.QueryString[1]);
                else
                    return 0;
            }
        }
        protected int TemplateID
        {
            get
            {
                // Queried again on each access; uses templateId from the first row found for the
                // menu.
                DataAccess.GetData gd = new DataAccess.GetData();
                DataSet ds = gd.GetTemplateByMenuId(this.menuId);
                DataRow row = ds.Tables[0].Rows[0];
                return Convert.ToInt32(row["templateId"]);
            }
        }
        //当前页
        protected int currentPageIndex
        {
            get
            {
                // A missing or non-numeric currentPageIndex falls back to page 1.
                try
                {
                    int i = System.Convert.ToInt32(this.Request.QueryString["currentPageIndex"].ToString());
                    return i;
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
                // Base URL for the pager; keeps the current search so page links stay filtered.
                return this.PathPrefix + "user/managePicNews1.aspx?bigClassId=" + this.bigClassId + "&menuId=" + this.menuId + "&searchStr=" + this.SearchStr + "&searchType=" + this.SearchType;
            }
        }

        protected void MoveSaveButton_Click(object sender, EventArgs e)
        {
            int pkId;
            bool Moved = false;

            int oBigClassID = 0;
            int oMenuID = 0;
            bool b1 = Int32.TryParse(this.MoveTargetBigClassID.Value.Trim(), out oBigClassID);
            bool b2 = Int32.TryParse(this.MoveTargetMenuID.Value.Trim(), out oMenuID);
            // Either hidden value not parsing as an integer shows an alert and goes back one page
            // without moving anything.
            if (!b1 || !b2)
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }


            // Only rows with their move box checked are changed; each keeps its other columns.
            foreach (System.Web.UI.WebControls.DataGridItem dgi in newsGrid.Items)
            {
                Moved = ((CheckBox)dgi.FindControl("mov")).Checked;
                pkId = Convert.ToInt32(dgi.Cells[0].Text);
                if (Moved)
                {
                    saveRow(pkId, oBigClassID, oMenuID);
                }
            }

            string url;
            // After moving, the user goes to manageNews.aspx rather than this page.
            url = "manageNews.aspx?type=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(url);
        }

        //保存某行的记录到数据库
        private void saveRow(int pkId, int bci, int mi)
        {
            // Updates only bigClassId and menuId on the reloaded row before writing it back.
            DataAccess.GetData news = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = news.NewsByPkId(pkId, GradeId, backGateId);
            DataRow row;
            row = ds.Tables["table"].Rows[0];

            row["bigClassId"] = bci;
            row["menuId"] = mi;

            DataAccess.ModifyData news1 = new DataAccess.ModifyData();
            news1.news(row);
        }





        protected void Search_Click(object sender, EventArgs e)
        {
            string stype = this.SearchTypeSelectBox.SelectedValue;
            string sstr = this.SearchStrTextBox.Text.Trim();
            // The text is Unicode URL-encoded and no currentPageIndex is sent, so a new search
            // starts at page 1.
            Response.Redirect(PathPrefix + "user/managePicNews1.aspx?" + "bigClassId=" + this.bigClassId + "&menuId=" + this.menuId + "&searchType=" + stype + "&searchStr=" + System.Web.HttpUtility.UrlEncodeUnicode(sstr));
        }

        //搜索信息 添加 和 当前页值
        private string GenSearchStr(string searchType, string searchStr)
        {
            string rtn;
            // Empty or whitespace-only text gives an empty fragment, so no filter is applied.
            if(searchStr.Trim().Length==0)
            {
                rtn = "";
            }
            else
            {
                // Decoded here to undo the encoding applied in Search_Click.
                searchStr = System.Web.HttpUtility.UrlDecode(searchStr);
                // A userName search becomes a user-id filter: the first matching user's pkId, or
                // -1 when no user matches.
                if (this.SearchType == "userName")
                {
                    DataAccess.GetData gd = new DataAccess.GetData();
                    DataSet usersDs = gd.UsersByName(searchStr);
                    if (usersDs.Tables[0].Rows.Count > 0)
                    {
                        searchStr = usersDs.Tables[0].Rows[0]["pkId"].ToString();
                    }
                    else
                    {
                        searchStr = "-1";
                    }
                    rtn = " and usersId = " + searchStr + "";
                }
                else if (Regex.IsMatch(searchType, "^\\w+$") && this.SearchTypeSelectBox.Items.FindByValue(searchType) != null)
                {
                    rtn = " and " + searchType + " like '%" + searchStr.Replace("'", "''") + "%'";
                }
                else
                {
                    // Any other search type is ignored and no filter is applied.
                    rtn = "";
                }
            }
            return rtn;
        }

        private string SearchType
        {
            get
            {
                try
                {
                    // A missing key gives null, whose Trim throws; the catch turns that into "".
                    return this.Request.QueryString["searchType"].Trim();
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
                    // Same fallback as SearchType: an absent searchStr becomes "".
                    return this.Request.QueryString["searchStr"].Trim();
                }
                catch
                {
                    return "";
                }
            }
        }





    }
}
