/*
 * Lists the news items waiting for the current user's audit in a paged DataGrid, and lets the user
 * change their state, delete them, open them for editing or move one to another column. Page_Load
 * binds the grid and the navigation counts only on first load and only for a nonzero UserId, and
 * every query shares the filter built by GetManageAllString. save_Click walks the grid rows, saves
 * or deletes each one, logs the result and redirects back with the same a value.
 * MoveSaveButton_Click reads three hidden fields and moves one item when purview allows auditing
 * at the source and adding at the target.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using DataAccess;
using webBase;
using System.Web.UI.WebControls;
using System.Net.Mail;

namespace web.User
{
    public class AuditingNews : UserPageBase
    {
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Total matching rows, filled by reference in newsGridDataBind and read afterwards by
        /// turnOverPage; it stays 0 until that query runs.
        /// </summary>
        private int recordCount = 0;
        protected web.Module.menuout MenuBack1;
        protected HyperLink messageHyper;
        protected HyperLink reviewHyper;
        protected HyperLink hyLink;
        protected HyperLink hyPeople;
        protected HyperLink hyBoard;
        protected HyperLink hyLinkGang;
        protected DataGrid newsGrid;
        protected Label showPage;
        protected Button save;
        /// <summary>
        /// These three hold the target big class id, the target menu id and the item id as text;
        /// MoveSaveButton_Click parses all three as integers.
        /// </summary>
        protected HiddenField MoveTargetBigClassID;
        protected HiddenField MoveTargetMenuID;
        protected HiddenField MoveObjectId;
        protected Button MoveSaveButton;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            ret = Request.Url.ToString();
            // Runs on every request, before the postback check.
            delRubbishFiles();
            if (!this.IsPostBack)
            {
                // A UserId of 0 is sent to manageMain.aspx with count=0 instead of loading the
                // grid.
                if (this.UserId != 0)
                {
                    newsGridDataBind(currentPageIndex);
                    // Must follow newsGridDataBind, because recordCount is only filled by that
                    // call.
                    turnOverPage(currentPageIndex, recordCount, Config.pageSize, currentUrl, showPage);
                    initNav();
                }
                else
                    Response.Redirect(PathPrefix + "user/manageMain.aspx?count=0");
            }

        }
        /// <summary>
        /// Builds a WHERE fragment over alias n from the user's audit list. An entry with ManageAll
        /// 0 whose menu is not a contribute class matches only the user's own items in that menu,
        /// and every other entry adds its menu to an IN list. Example: (menu 5, ManageAll 0, not
        /// contribute) plus (menu 7, ManageAll 1) for user U gives "( (n.menuId=5 and n.usersId=U)
        /// or (n.menuId in (7)))". An empty list gives "1&lt;&gt;1", which matches no row.
        /// </summary>
        private string GetManageAllString()
        {
            string strWhere = string.Empty;
            string strWhereFac = string.Empty;
            string strWhereClass = string.Empty;
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData dataTmp = PurviewSet.AuditList[i];
                if (dataTmp.ManageAll == 0 && !PurviewSet.IsContributeClass(dataTmp.MenuId))
                {
                    strWhereFac += " or (n.menuId=" + dataTmp.MenuId + " and n.usersId=" + this.UserId + ") ";
                }
                else
                {
                    strWhereClass += "," + dataTmp.MenuId;
                }
            }
            // Trimming first makes the text begin with "or", so the next test can strip the
            // leading " or " the loop adds; the space left after removal does no harm in SQL.
            strWhereFac = strWhereFac.Trim();
            if (strWhereFac.StartsWith("or"))
                strWhereFac = strWhereFac.Remove(0, 2);
            if (strWhereClass.StartsWith(","))
                strWhereClass = strWhereClass.Remove(0, 1);
            if (string.IsNullOrEmpty(strWhereFac))
            {
                if (string.IsNullOrEmpty(strWhereClass))
                    strWhere = "1<>1";
                else
                    strWhere = "n.menuId in (" + strWhereClass + ")";
            }
            else
            {
                if (string.IsNullOrEmpty(strWhereClass))
                    strWhere = "(" + strWhereFac + ")";
                else
                    strWhere = "(" + strWhereFac + " or (n.menuId in (" + strWhereClass + ")))";
            }
            return strWhere;
        }
        protected override void OnInit(EventArgs e)
        {
            // The ItemCommand handler is attached before base.OnInit runs.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        /// <summary>
        /// Binds one page of auditable news and then adjusts each row's controls. Cell indexes are
        /// fixed grid positions: 0 is pkId, 10 is the grade value for gradeDrop, 11 chooses between
        /// the plain title and the markup in 12, 13 is the prefix, 14 is the big class id, 15 is
        /// the menu id, 16 is the copy flag and 17 is the original pkId.
        /// </summary>
        private void newsGridDataBind(int currentPage)
        {
            DataSet newsSet = new DataSet();
            DataSet gradeSet = new DataSet();

            GetData gd = new GetData();
            GetData gdGrade = new GetData();

            gradeSet = gdGrade.Grade();
            dv = new DataView();
            dv.Table = gradeSet.Tables["table"];
            // dv keeps only grade rows with pkId up to the user's GradeId; for example, GradeId 3
            // keeps pkIds 1 to 3.
            dv.RowFilter = "pkId<=" + this.GradeId;

            newsSet = gd.AuditingNewsByUserId(GradeId, -1, GetManageAllString(), currentPage, pageSize, UserId, ref recordCount);

            newsGrid.DataSource = newsSet;
            newsGrid.DataBind();
            // The check comes after binding, so it uses the count from this query, and it also
            // leaves when the user audits no menus.
            if (recordCount == 0 || PurviewSet.AuditList.Count == 0)
                Response.Redirect("manageMain.aspx");
            foreach (DataGridItem row in newsGrid.Items)
            {
                dropDown((DropDownList)row.FindControl("gradeDrop"), row.Cells[10].Text.Trim());
                // A 0 in cell 11 keeps the plain title link: the full text goes to the tooltip,
                // and titles longer than 10 characters are cut to 9 plus "...", so a 12-character
                // title shows 9 characters and the ellipsis.
                if (Convert.ToInt32(row.Cells[11].Text.Trim()) == 0)
                {
                    ((HyperLink)row.FindControl("intactTitle")).ToolTip = ((HyperLink)row.FindControl("intactTitle")).Text;
                    if (((HyperLink)row.FindControl("intactTitle")).Text.Length > 10)
                        ((HyperLink)row.FindControl("intactTitle")).Text = ((HyperLink)row.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }
                else
                {
                    Label menuLb = (Label)row.FindControl("menuLabel");
                    string a = menuLb.Text;
                    // Cell 12 is lowercased before the placeholder replacements, so they are
                    // applied to the lowercased text.
                    string s = row.Cells[12].Text.Trim().ToLower();
                    s = Regex.Replace(s, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + row.Cells[0].Text.Trim());
                    s = Regex.Replace(s, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + row.Cells[0].Text.Trim());
                    s = Regex.Replace(s, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + row.Cells[0].Text.Trim());
                    // When markup remains, the menu label is hidden and its text is placed before
                    // the markup in a single-line box 156px wide; the title link then loses its
                    // URL and shows this HTML.
                    if (s != "" && s != null)
                    {
                        menuLb.Visible = false;
                        s = "<div style=\"width:" + 156 + "px; text-align:left; overflow:hidden; text-overflow:ellipsis; white-space:nowrap;\">" + a + s + "</div>";
                    }
                    ((HyperLink)row.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)row.FindControl("intactTitle")).Text = s;
                }
                ((LinkButton)row.FindControl("review")).Attributes["onclick"] = "javascript:openWin(" + row.Cells[0].Text.Trim() + ");return false;";

                DropDownList pass = (DropDownList)row.FindControl("pass");
                DropDownList isTop = (DropDownList)row.FindControl("isTop");
                DropDownList isRecommand = (DropDownList)row.FindControl("isRecommand");
                LinkButton edit = (LinkButton)row.FindControl("edit");
                CheckBox del = (CheckBox)row.FindControl("del");
                // Purview is looked up by the row's menu id; when none is found, the first menu
                // row of the row's big class is used instead.
                PurviewData data = GetMenuPurviewData(Convert.ToInt32(row.Cells[15].Text.Trim()));
                if (data == null)
                {
                    DataSet set1 = new GetData().MenuByBigClassId(Convert.ToInt32(row.Cells[14].Text.Trim()));
                    int num2 = Convert.ToInt32(set1.Tables[0].Rows[0]["pkId"]);
                    data = GetMenuPurviewData(num2);
                }
                // The third argument differs for each list: 1 for pass, 3 for isTop and 2 for
                // isRecommand, each starting from the list's current selected value.
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, data);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, data);
                IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, data);
                IC.InitEditLinkButton(edit, data);
                IC.InitDelCheckBox(del, data);
            }
        }
        /// <summary>
        /// Each row is either deleted, when its del box is checked, or saved from its five
        /// dropdowns, never both. The titles of deleted rows are collected for the log, and the
        /// redirect reloads the page with the same a value so the grid shows the stored state.
        /// </summary>
        protected void save_Click(object sender, System.EventArgs e)
        {
            int pkId, grade, isTop, isRecommand, pass, gate;
            string delStr = "", delTitleStr="";
            bool check;

            foreach (DataGridItem row in newsGrid.Items)
            {
                check = ((CheckBox)row.FindControl("del")).Checked;
                pkId = Convert.ToInt32(row.Cells[0].Text);
                delTitleStr = ((HyperLink)row.FindControl("intactTitle")).Text;
                // pass is read before the check, so every row's pass list must hold an integer
                // value, even on rows being deleted.
                pass = Convert.ToInt32(((DropDownList)row.FindControl("pass")).SelectedItem.Value);
                if (!check)
                {
                    isRecommand = Convert.ToInt32(((DropDownList)row.FindControl("isRecommand")).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)row.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)row.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)row.FindControl("gate")).SelectedItem.Value);
                    saveRow(pkId, isRecommand, pass, grade, isTop, gate);
                }
                if (check)
                {
                    delRow(pkId);
                    delStr += "<br>" + delTitleStr;
                }
            }
            // An empty delStr selects the save-only log entry; otherwise the details list each
            // deleted title, each one preceded by "<br>".
            if (delStr == "")
            {
                SetOperationLog("审核新闻管理：保存操作", "操作成功", "");
            }
            else
            {
                SetOperationLog("审核新闻管理：保存删除", "操作成功", "保存删除：" + delStr);
            }
            string url = "AuditingNews.aspx?a=" + (int)a;
            Response.Redirect(url);
        }
        /// <summary>
        /// Reloads the row by pkId and writes the grid values back through ModifyData.news. passed
        /// changes only when the menu's purview allows auditing, and AuditUserID becomes the
        /// current user only when the new pass differs from the stored one. The other four fields
        /// are always written.
        /// </summary>
        private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate)
        {
            GetData gd = new GetData();
            DataSet set1 = new DataSet();
            set1 = gd.NewsByPkId(pkId, GradeId, backGateId);
            DataRow dr = set1.Tables["table"].Rows[0];

            PurviewData data = null;
            // Any failure while reading menuId or its purview leaves data null, which skips the
            // audit fields.
            try
            {
                int num1 = Convert.ToInt32(dr["menuId"]);
                data = PurviewSet.GetPurView(num1);
            }
            catch
            {
            }
            if ((data != null) && data.CanAudit)
            {
                int num;
                try
                {
                    num = Convert.ToInt32(dr["passed"]);
                }
                catch
                {
                    // With -1000 in place of an unreadable stored value, any real pass differs
                    // from it and AuditUserID gets set.
                    num = -1000;
                }
                if (num != pass)
                {
                    dr["AuditUserID"] = UserId;
                }
                dr["passed"] = pass;
            }

            dr["isRecommand"] = isRecommand;
            dr["GradeId"] = grade;
            dr["isTop"] = isTop;
            dr["gate"] = gate;
            ModifyData md = new ModifyData();
            md.news(dr);
        }
        /// <summary>
        /// The content is read before the delete so that delRubbishFiles can be given it
        /// afterwards; any exception, including a missing row, is swallowed without notice.
        /// </summary>
        private void delRow(int pkId)
        {
            GetData gd = new GetData();
            DataSet set1 = new DataSet();
            set1 = gd.NewsByPkId(pkId, GradeId, backGateId);
            try
            {
                DataRow dr = set1.Tables["table"].Rows[0];
                string content = dr["content"].ToString();
                DeleteData dd = new DeleteData();
                dd.News(pkId);
                delRubbishFiles(content);
            }
            catch { }
        }
        /// <summary>
        /// Handles the grid's edit and review commands by writing script to the response. Edit
        /// picks the editor page from the row's lowercased and trimmed prefix, and an unlisted
        /// prefix leaves returnUrl as "#". A copied item, with "1" in cell 16, writes a warning
        /// alert and edits the original pkId from cell 17.
        /// </summary>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string prefix = e.Item.Cells[13].Text;
            string bigId = e.Item.Cells[14].Text;
            string menuId = e.Item.Cells[15].Text;
            string isCopyStr = e.Item.Cells[16].Text;
            int originalPkId = Convert.ToInt32(e.Item.Cells[17].Text);

            string returnUrl = "#";
            int type = 0;//0不跳转 1跳转 2不开页面跳转
            switch (e.CommandName)
            {
                case "edit":
                    if (isCopyStr == "1")
                    {
                        Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
                        pkId = originalPkId;
                    }
                    switch (prefix.ToLower().Trim())
                    {
                        case "news":
                        case "bignews":
                        case "scrollupnews":
                        case "discuss":
                            returnUrl = PathPrefix + "user/addNews.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "medianews":
                            returnUrl = PathPrefix + "user/addMediaNews.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews":
                        case "scrollpicnews":
                        case "scrollflashnews":
                            returnUrl = PathPrefix + "user/addpicnews.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews1":
                            returnUrl = PathPrefix + "user/addpicnews1.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "picnews2":
                            returnUrl = PathPrefix + "user/addpicnews2.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                        case "board":
                            returnUrl = PathPrefix + "user/addboard.aspx?" + "bigClassId=" + bigId + "&menuId=" + menuId + "&pkId=" + pkId;
                            break;
                    }
                    // The edit flag is set in Session on every edit command, before the script
                    // moves the browser to the editor page.
                    Session["edit"] = true;

                    type = 1;
                    break;
                case "review":
                    // Opens manageReview.aspx for this item in a new window without leaving the
                    // current page.
                    returnUrl = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    type = 2;
                    break;
                default:
                    returnUrl = "";
                    break;
            }
            if (type == 1)
                Response.Write("<script>location.href='" + returnUrl + "';</script>");
            else if (type == 2)
            {
                Response.Write(returnUrl);
            }
        }
        /// <summary>
        /// A missing or non-numeric currentPageIndex gives page 1; there is no range check, so 0 or
        /// negative values pass through.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int pageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return pageIndex;
                }
                catch
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// Base URL that turnOverPage uses to build page links, carrying the current a value.
        /// </summary>
        private string currentUrl
        {
            get
            {   
                return PathPrefix + "user/AuditingNews.aspx?a=" + (int)a;
            }
        }
        /// <summary>
        /// Reads the first query-string value by position, not by name, as an int, and gives 0 when
        /// it is absent or not numeric. For ?a=2 it returns 2, but for ?currentPageIndex=3&amp;a=2
        /// it returns 3.
        /// </summary>
        private int a
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        protected void MoveSaveButton_Click(object sender, EventArgs e)
        {
            int intTargetBigClassID = 0;
            int intTargetMenuID = 0;
            int intObjectId = 0;
            bool inputBigclassid = int.TryParse(MoveTargetBigClassID.Value.Trim(), out intTargetBigClassID);
            bool inputMenuId = int.TryParse(MoveTargetMenuID.Value.Trim(), out intTargetMenuID);
            bool  inputObjectid= int.TryParse(MoveObjectId.Value.Trim(), out intObjectId);
            // If any of the three values fails to parse, an alert and history.go(-1) are written
            // and nothing moves.
            if (  !inputBigclassid || !inputMenuId || !inputObjectid)
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }
            else
            {
                string delStr = "";
                saveRow(intObjectId, intTargetBigClassID, intTargetMenuID, ref delStr);
                // delStr is filled only when the move actually happened, so a refused move writes
                // no log entry.
                if (delStr != "")
                {
                    SetOperationLog("待审信息移动：移动操作", "操作成功", "移动操作：" + delStr);
                }
                string url = "AuditingNews.aspx?a=" + (int)a;
                Response.Redirect(url);
            }

        }
        /// <summary>
        /// Moves one item to big class bci and menu mi. It needs audit purview on the item's
        /// current menu and add purview on the target; otherwise it returns with no change and str
        /// untouched. On success it appends "&lt;br&gt;" and the item's title to str.
        /// </summary>
        private void saveRow(int pkId, int bci, int mi, ref string str)
        {
            GetData gd = new GetData();
            DataSet set1 = new DataSet();
            set1 = gd.NewsByPkId(pkId, GradeId, backGateId);
            DataRow dr = set1.Tables["table"].Rows[0];

            PurviewData srcData = PurviewSet.GetPurView(Convert.ToInt32(dr["menuId"]));
            PurviewData dstData = PurviewSet.GetPurView(mi);
            if (srcData == null || !srcData.CanAudit || dstData == null || !dstData.CanAdd)
                return;

            dr["bigClassId"] = bci;
            dr["menuId"] = mi;
            ModifyData md = new ModifyData();
            md.news(dr);

            str += "<br>" + dr["intactTitle"].ToString();
        }
        /// <summary>
        /// Each of the six other counts that is nonzero makes its link visible, with the count
        /// placed in the link text.
        /// </summary>
        private void initNav()
        {
            int count = 0;
            int rCount = 0;
            int msgCount = 0;
            int lCount = 0;
            int peCount = 0;
            int boardCount = 0;
            int linkGangCount = 0;
            DataSet articleSet = new DataSet();
            GetData gdata = new GetData();
            // Page 1 and size 1 are passed because the returned sets are discarded and only the
            // counts filled by reference are read.
            gdata.AuditingNewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref count);
            new GetData().AuditingReviewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref rCount);
            new GetData().AuditingMessageBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref msgCount);
            new GetData().AuditingLinkByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref lCount);
            new GetData().AuditingPeopleByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref peCount);
            new GetData().AuditingBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref boardCount);
            new GetData().AuditingLinkGangByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref linkGangCount);

            if (rCount != 0)
            {
                reviewHyper.Visible = true;
                reviewHyper.Text = "您还有" + rCount.ToString() + "条信息的评论需要审核！";
            }
            if (msgCount != 0)
            {
                messageHyper.Visible = true;
                messageHyper.Text = "您还有" + msgCount.ToString() + "条留言需要审核！";
            }
            if (lCount != 0)
            {
                hyLink.Visible = true;
                hyLink.Text = "您还有" + lCount.ToString() + "条链接需要审核！";
            }
            if (peCount != 0)
            {
                hyPeople.Visible = true;
                hyPeople.Text = "您还有" + peCount.ToString() + "条人物事物介绍需要审核！";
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
    }
}
