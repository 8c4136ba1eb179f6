/*
 * Lists the news items the signed-in user may audit and lets them run an optional single-column
 * text search over them. From the grid, the user can change each item's pass, top, recommend,
 * grade and gate settings, or delete it. On a first GET, Page_Load builds a SQL filter from the
 * user's audit rights (GetManageAllString) and adds a search clause (GenSearchStr). It then binds
 * one page of results and adjusts each row's controls to the permissions of that item's menu.
 * Search terms and page number live only in the query string: Search_Click and save_Click
 * redirect, and the read-only properties read the values back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using web.Module;
using DataAccess;

namespace web.User
{
    public class infoSearch : UserPageBase
    {
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        /// <summary>
        /// Grade rows whose pkId is not above the user's GradeId, rebuilt on every bind.
        /// </summary>
        public System.Data.DataView dv;

        /// <summary>
        /// Total number of matching records, filled through the ref argument of
        /// SearchAllNewsByUserId and then used for paging links.
        /// </summary>
        int recordCount;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.Label showPage;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox SearchStrTextBox;
        protected System.Web.UI.WebControls.DropDownList SearchTypeSelectBox;
        protected System.Web.UI.WebControls.CheckBox FuzzySearchCheckBox;
        protected System.Web.UI.WebControls.Button Search;
        protected System.Web.UI.WebControls.Button save;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            ret = Request.Url.ToString();
            delRubbishFiles();
            // Postbacks do not rebind, so save_Click sees the values the user changed in the grid
            // rather than freshly loaded ones.
            if (!IsPostBack)
            {
                // A UserId of 0 means no signed-in user, who is sent to manageMain.aspx instead of
                // seeing the list.
                if (UserId != 0)
                {
                    // Must run before turnOverPage, because it is what sets recordCount.
                    newsGridDataBind(currentPageIndex);
                    turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);


                }
                else
                    Response.Redirect(PathPrefix + "user/manageMain.aspx?count=0");

            }
        }
        /// <summary>
        /// Builds a SQL condition on alias n from the audit list. For example, menu 5 with
        /// ManageAll 0 and menu 7 with ManageAll 1, for user 3, gives "( (n.menuId=5 and
        /// n.usersId=3) or (n.menuId in (7)))".
        /// </summary>
        private string GetManageAllString()
        {
            string str = string.Empty;
            string purviewStr = string.Empty;
            string menuStr = string.Empty;

            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData data = PurviewSet.AuditList[i];
                // Restricted, non-contribute menus only show the user's own items; every other
                // menu is allowed as a whole.
                if (data.ManageAll == 0 && !PurviewSet.IsContributeClass(data.MenuId))
                    purviewStr += " or (n.menuId=" + data.MenuId + " and n.usersId=" + UserId + ") ";
                else
                    menuStr += "," + data.MenuId;
            }
            purviewStr = purviewStr.Trim();
            // After Trim the fragment starts with "or", which is cut off, leaving a leading space
            // that SQL ignores.
            if (purviewStr.StartsWith("or"))
                purviewStr = purviewStr.Remove(0, 2);
            if (menuStr.StartsWith(","))
                menuStr = menuStr.Remove(0, 1);
            if (string.IsNullOrEmpty(purviewStr))
            {
                // With no audit entries at all, "1<>1" makes the query return nothing.
                if (string.IsNullOrEmpty(menuStr))
                    str = "1<>1";
                else
                    str = "n.menuId in (" + menuStr + ")";
            }
            else
            {
                if (string.IsNullOrEmpty(menuStr))
                    str = "(" + purviewStr + ")";
                else
                    str = "(" + purviewStr + " or (n.menuId in (" + menuStr + ")))";
            }
            return str;
        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: è¯¥è°ƒç”¨æ˜¯ASP.NET Webçª—ä½“è®¾è®¡å™¨æ‰€å¿…éœ€çš„ã€‚
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// è¯¥æ–¹æ³•æ˜¯Designer æ”¯æŒæ‰€å¿…éœ€çš„æ–¹æ³• - ä¸è¦ä½¿ç”¨ä»£ç ç¼–è¾‘å™¨ä¿®æ”¹
        /// æ­¤æ–¹æ³•çš„å†…å®¹ã€‚
        /// </summary>
        private void InitializeComponent()
        {
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

        }


        private void newsGridDataBind(int currentPage)
        {

            DataSet sDataSet = new DataSet(), mDataSet = new DataSet();
            GetData data = new GetData();
            GetData classdata = new GetData();
            mDataSet = classdata.Grade();
            dv = new DataView();
            dv.Table = mDataSet.Tables["table"];
            dv.RowFilter = "pkId<=" + GradeId;
            // The permission filter, paging values and search clause are all passed to the data
            // layer, which returns one page and the total count.
            sDataSet = data.SearchAllNewsByUserId(GradeId, GateId, GetManageAllString(), currentPage,
                pageSize, UserId, ref recordCount, GenSearchStr(FuzzySearch, SearchType, SearchStr));
            newsGrid.DataSource = sDataSet;
            newsGrid.DataBind();
            foreach (DataGridItem i in newsGrid.Items)
            {
                // Cells are read by fixed index: 0 pkId, 10 grade, 11 link flag, 12 external URL,
                // 13 menu type, 14 big class id, 15 menu id, so the grid's column order must
                // match.
                dropDown((DropDownList)i.FindControl("gradeDrop"), i.Cells[10].Text.Trim());
                // A flag of 0 marks a normal article, whose title is shortened. For example, a
                // 12-character title shows its first 9 characters plus "..." and keeps the full
                // text as tooltip.
                if (Convert.ToInt32(i.Cells[11].Text.Trim()) == 0)
                {

                    ((HyperLink)i.FindControl("intactTitle")).ToolTip = ((HyperLink)i.FindControl("intactTitle")).Text;
                    if (((HyperLink)i.FindControl("intactTitle")).Text.Length > 10)
                    {
                        ((HyperLink)i.FindControl("intactTitle")).Text = ((HyperLink)i.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                    }
                }
                else
                {
                    string ExtUrl = i.Cells[12].Text.Trim().ToLower();
                    ExtUrl = System.Text.RegularExpressions.Regex.Replace(ExtUrl, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + i.Cells[0].Text.Trim());
                    ExtUrl = System.Text.RegularExpressions.Regex.Replace(ExtUrl, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + i.Cells[0].Text.Trim());
                    ExtUrl = System.Text.RegularExpressions.Regex.Replace(ExtUrl, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + i.Cells[0].Text.Trim());
                    ((HyperLink)i.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)i.FindControl("intactTitle")).Text = ExtUrl;
                }
                ((LinkButton)i.FindControl("review")).Attributes["onclick"] =
                   "javascript:openWin(" + i.Cells[0].Text.Trim() + ");return false;";
                DropDownList pass = (DropDownList)i.FindControl("pass"), isTop = (DropDownList)i.FindControl("isTop"),
                 isRecommand = (DropDownList)i.FindControl("isRecommand");
                LinkButton edit = (LinkButton)i.FindControl("edit");
                CheckBox del = (CheckBox)i.FindControl("del");

                // Permissions come from the item's menu; if none are found, the first menu of its
                // big class is used instead. Rows[0] throws if that class has no menus.
                PurviewData data1 = GetMenuPurviewData(Convert.ToInt32(i.Cells[15].Text.Trim()));
                if (data1 == null)
                {
                    DataSet dataSet = new GetData().MenuByBigClassId(Convert.ToInt32(i.Cells[14].Text.Trim()));
                    int temp = Convert.ToInt32(dataSet.Tables[0].Rows[0]["pkId"]);
                    data1 = GetMenuPurviewData(temp);
                }
                // Each list is initialised with its current bound value; the third argument
                // differs per list (1 for pass, 3 for isTop, 2 for isRecommand).
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, data1);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, data1);
                IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, data1);
                IC.InitEditLinkButton(edit, data1);
                IC.InitDelCheckBox(del, data1);
            }
            // Puts the search terms back into the form so they stay visible after the redirect.
            SearchStrTextBox.Text = HttpUtility.UrlDecode(SearchStr);
            SearchTypeSelectBox.SelectedValue = SearchType;
            FuzzySearchCheckBox.Checked = (FuzzySearch == "true" ? true : false);
        }




        /// <summary>
        /// Applies the grid edits row by row, logs the operation, then reloads the page.
        /// </summary>
        protected void save_Click(object sender, System.EventArgs e)
        {
            string str = "";
            foreach (DataGridItem i in newsGrid.Items)
            {
                bool del = ((CheckBox)i.FindControl("del")).Checked;
                int id = Convert.ToInt32(i.Cells[0].Text);
                string title = ((HyperLink)i.FindControl("intactTitle")).Text;
                int pass = Convert.ToInt32(((DropDownList)i.FindControl("pass")).SelectedItem.Value);
                // Only undeleted rows whose pass list is set to 1 are written; other undeleted
                // rows keep their stored values.
                if (!del && pass == 1)
                {
                    int isRecommand = Convert.ToInt32(((DropDownList)i.FindControl("isRecommand")).SelectedItem.Value);
                    int grade = Convert.ToInt32(((DropDownList)i.FindControl("gradeDrop")).SelectedItem.Value);
                    int isTop = Convert.ToInt32(((DropDownList)i.FindControl("isTop")).SelectedItem.Value);
                    int gate = Convert.ToInt32(((DropDownList)i.FindControl("gate")).SelectedItem.Value);

                    saveRow(id, isRecommand, pass, grade, isTop, gate);
                }
                if (del)
                {
                    delRow(id);
                    // Titles of deleted rows are collected for the log entry; an empty string
                    // means nothing was deleted.
                    str += "<br>" + title;
                }
            }
            if (str == "")
                SetOperationLog("审核新闻管理：保存操作", "操作成功", "");
            else
                SetOperationLog("审核新闻管理：保存删除", "操作成功", "保存删除：" + str);
            {
                // The redirect carries no query string, so the page reopens at page 1 with no
                // search.
                string url = "infoSearch.aspx";
				Response.Redirect(url);
			}

        }
        /// <summary>
        /// Reloads the stored row, overwrites the five editable fields and writes it back through
        /// ModifyData. The lookup uses backGateId, whereas delRow uses GateId.
        /// </summary>
        private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate)
        {
            GetData getData = new GetData();
            DataSet dataSet = new DataSet();
            dataSet = getData.NewsByPkId(pkId, GradeId, backGateId);
            DataRow dataRow = dataSet.Tables["table"].Rows[0];
            dataRow["isRecommand"] = isRecommand;
            dataRow["passed"] = pass;
            dataRow["GradeId"] = grade;
            dataRow["isTop"] = isTop;
            dataRow["gate"] = gate;
            ModifyData data = new ModifyData();
            data.news(dataRow);
        }
        private void delRow(int pkId)
        {
            GetData getData = new GetData();
            DataSet dataSet = new DataSet();
            dataSet = getData.NewsByPkId(pkId, GradeId, GateId);
            // If the lookup returns no row, Rows[0] throws and the empty catch ends the method
            // without deleting. Any failure in the delete or file cleanup is likewise silent.
            try
            {
                DataRow dataRow = dataSet.Tables["table"].Rows[0];
                string content = dataRow["content"].ToString();
                DeleteData data = new DeleteData();
                data.News(pkId);
                delRubbishFiles(content);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Handles the grid's edit and review commands using the row's pkId, menu type, big class
        /// and menu id.
        /// </summary>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string menuType = e.Item.Cells[13].Text;
            string bigClassId = e.Item.Cells[14].Text;
            string menuId = e.Item.Cells[15].Text;
            string url = "#";
            int response = 0;
            switch (e.CommandName)
            {
                case "edit":
                    // Each menu type maps to its own editor page. An unlisted type leaves url as
                    // "#", and the code still redirects to it.
                    switch (menuType.ToLower().Trim())
                    {
                        case "news":
                        case "bignews":
                        case "scrollupnews":
                            url = PathPrefix + "user/" + "addNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "medianews":
                            url = PathPrefix + "user/" + "addMediaNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews":
                        case "scrollpicnews":
                        case "scrollflashnews":
                            url = PathPrefix + "user/" + "addpicnews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews1":
                            url = PathPrefix + "user/" + "addpicnews1.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews2":
                            url = PathPrefix + "user/" + "addpicnews2.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "board":
                            url = PathPrefix + "user/" + "addboard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                    }
                    // Set for every edit command, whatever the menu type.
                    Session["edit"] = true;
                    response = 1;
                    break;
                case "review":
                    // Review does not redirect; it writes a script into the response that opens
                    // manageReview.aspx in a new window.
                    url = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    response = 2;
                    break;
                default:
                    url = "";
                    break;
            }
            if (response == 1)//ÒÐ resonpse.redirect ·½Ê½Íê³É
                Response.Redirect(url);
            else if (response == 2)//ÒÔresponse.write·½Ê½Íê³É
                Response.Write(url);
        }
        /// <summary>
        /// A missing parameter makes ToString throw on null, and a non-numeric one makes Convert
        /// fail; both are caught and give page 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int i = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return i;
                }
                catch
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// Base URL for paging links, so page changes keep the current search type, fuzzy flag and
        /// search text.
        /// </summary>
        private string currentUrl
        {
            get
            {
                return PathPrefix + "user/" +
                    "infoSearch.aspx?searchType=" + this.SearchType + "&fuzzySearch=" + this.FuzzySearch + "&searchStr=" + this.SearchStr;
            }
        }
        /// <summary>
        /// Column name to search; a missing parameter gives "" instead of throwing.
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
        /// <summary>
        /// "true" or "false" as written by Search_Click; a missing parameter gives "".
        /// </summary>
        private string FuzzySearch
        {
            get
            {
                try
                {
                    return Request.QueryString["fuzzySearch"].Trim();
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// Search text from the query string; a missing parameter gives "".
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
        /// <summary>
        /// Sends the search through the query string so the next GET binds it. The text is encoded
        /// with UrlEncodeUnicode.
        /// </summary>
        protected void Search_Click(object sender, System.EventArgs e)
        {
            string searchType = SearchTypeSelectBox.SelectedValue;
            string fuzzySearch = FuzzySearchCheckBox.Checked ? "true" : "false";
            string searchStr = SearchStrTextBox.Text.Trim();
            Response.Redirect(PathPrefix + "user/" + "infoSearch.aspx?searchType=" + searchType + "&fuzzySearch=" + fuzzySearch + "&searchStr=" + HttpUtility.UrlEncodeUnicode(searchStr));
        }
        /// <summary>
        /// Returns either "" or an extra AND clause. For example, type "n.title" and text "O'Neil"
        /// give " and n.title like '%O''Neil%'".
        /// </summary>
        private string GenSearchStr(string fuzzySearch, string searchType, string searchStr)
        {
            string str;
            // Blank text, or a type that is not a plain identifier (letters, digits, underscore,
            // dots, not starting with a digit), adds no condition.
            if (searchStr.Trim().Length == 0)
                str = "";
            else if (searchType == null || !System.Text.RegularExpressions.Regex.IsMatch(searchType, "^[A-Za-z_][A-Za-z0-9_.]*$"))
                str = "";
            else
            {
                searchStr = HttpUtility.UrlDecode(searchStr);
                // Single quotes are doubled so the text stays inside the SQL string literal.
                str = " and " + searchType + " like '%" + searchStr.Replace("'", "''") + "%'";
            }
            return str;
        }
    }
}
