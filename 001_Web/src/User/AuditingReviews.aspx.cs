/*
 * Shows one page of records from AuditingReviewsByUserId that the signed-in user may audit, and
 * lets the user change each row's pass, top, recommend, grade and gate values or delete the row.
 * GetManageAllString turns the user's audit permissions into a SQL WHERE fragment. Both the grid
 * query and the pending-count queries in initNav use that fragment. On first load,
 * newsGridDataBind fills recordCount by ref, and turnOverPage reads it afterwards, so the bind
 * must run first. save_Click writes or deletes every row, logs once, and redirects back to the
 * same page so it binds again with fresh data.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using web.Module;
using webBase;
using DataAccess;

namespace web.User
{
	public class AuditingReviews : UserPageBase
	{
        protected menuout MenuBack1;
        protected HyperLink newsHyper;
        protected HyperLink messageHyper;
        protected HyperLink hyLink;
        protected HyperLink hyPeople;
        protected HyperLink hyBoard;
        protected HyperLink hyLinkGang;
        /// <summary>
        /// Written by the ref argument of AuditingReviewsByUserId inside newsGridDataBind. It holds
        /// the total row count across all pages, which the pager and the redirect check use.
        /// </summary>
        private int recordCount;
        protected DataGrid newsGrid;
        protected Label showPage;
        protected Button save;
        protected String[] pageUrl;
        protected String[] menuSet;
        protected int menuNum;
        /// <summary>
        /// Grade rows whose pkId is at most GradeId. The view is rebuilt on every bind and is
        /// public.
        /// </summary>
        public DataView dv;
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Stores the full request URL in the inherited ret before any redirect can happen.
            ret = Request.Url.ToString();
            delRubbishFiles();
            if (!this.IsPostBack)
            {
                // A UserId of 0 sends the request to manageInfos.aspx instead of binding anything.
                if (UserId != 0)
                {
                    // Must come before turnOverPage, because recordCount is only filled in during
                    // the bind.
                    newsGridDataBind(currentPageIndex);
                    turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);
                    
                    initNav();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }
            }
        }

        /// <summary>
        /// Builds the WHERE fragment from PurviewSet.AuditList. A menu with ManageAll 0 that is not
        /// a contribute class only matches rows posted by this user. Every other menu matches all
        /// of its rows through one IN list. Example with UserId 42, menu 5 restricted and menus 7
        /// and 9 open: "( (n.menuId=5 and n.usersId=42) or (n.menuId in (7,9)))".
        /// </summary>
        private string GetManageAllString() 
        {
            string wherestr = string.Empty;

            string andstr1 = string.Empty;
            string orstr = string.Empty;
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData purview = PurviewSet.AuditList[i];
                if (purview.ManageAll == 0 && !PurviewSet.IsContributeClass(purview.MenuId))
                {
                    orstr += " or (n.menuId=" + purview.MenuId + " and n.usersId=" + UserId + ") ";
                }
                else
                {
                    andstr1 += "," + purview.MenuId.ToString();
                }
            }
            // Every clause was added with a leading " or ", so the string is trimmed and the first
            // "or" is cut off. This leaves a valid OR chain.
            orstr = orstr.Trim();
            if (orstr.StartsWith("or"))
            {
                orstr = orstr.Remove(0, 2);
            }
            if (andstr1.StartsWith(","))
            {
                andstr1 = andstr1.Remove(0, 1);
            }

            if (string.IsNullOrEmpty(orstr))
            {
                if (string.IsNullOrEmpty(andstr1))
                {
                    // With no audit permissions, a condition that is never true makes every query
                    // return no rows.
                    wherestr = "1<>1";
                }
                else
                {
                    wherestr = "n.menuId in (" + andstr1 + ")";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(andstr1))
                {
                    wherestr = "(" + orstr + ")";
                }
                else
                {
                    wherestr = "(" + orstr + " or (n.menuId in (" + andstr1 + ")))";
                }
            }
            return wherestr;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent wires the grid's ItemCommand handler before base.OnInit runs.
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
		}
		#endregion
		
		/// <summary>
		/// Loads one page of rows into the grid. It then sets up each row's title display, review
		/// button, and state controls from the permission of that row's menu.
		/// </summary>
		private void newsGridDataBind(int currentPage)
        {
            DataAccess.GetData get = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataSet dsf = new DataSet();
            DataAccess.GetData al = new GetData();
            dsf = al.Grade();
            dv = new DataView();
            dv.Table = dsf.Tables["table"];
            dv.RowFilter = "pkId<=" + GradeId;
            int menuId = -1;

            // menuId -1 and the permission fragment go to the query. It returns only the requested
            // page and writes the overall total into recordCount.
            ds = get.AuditingReviewsByUserId(GradeId, menuId, GetManageAllString(), currentPage, pageSize, UserId, ref recordCount);
            DataSet dsb = ds.Clone();
            DataSet dstable = ds;
            int match = -1;
            int i = 0;
            for (; i < dstable.Tables[0].Rows.Count; i = match, i++)
            {
                int j = 0;
                for (int t = i; t < ds.Tables[0].Rows.Count; t++)
                {
                    if (dstable.Tables[0].Rows[i][0].Equals(ds.Tables[0].Rows[t][0]))
                    {
                        j++;
                        match++;
                        if (j <= 1)
                        {
                            dsb.Tables[0].ImportRow(ds.Tables[0].Rows[t]);
                        }
                    }
                }
            }

            DataView view = ds.Tables[0].DefaultView;

            this.newsGrid.DataSource = view;
            this.newsGrid.DataBind();

            // Response.Redirect ends the request here. So the per-row setup below only runs when
            // there are rows and at least one audit permission.
            if (recordCount == 0 || PurviewSet.AuditList.Count == 0)
            {
                Response.Redirect("manageMain.aspx");
            }

            // Cell positions used below are: 0 pkId, 10 grade, 11 display flag, 12 content, 13
            // menuId.
            foreach (DataGridItem thisItem in this.newsGrid.Items)
            {
                dropDown((System.Web.UI.WebControls.DropDownList)thisItem.FindControl("gradeDrop"), thisItem.Cells[10].Text.Trim());
                // When cell 11 is 0, the title is shown with its full text as the tooltip. A title
                // longer than 10 characters is cut to its first 9 plus "...", so a 12-character
                // title is shown as 9 characters and "...".
                if (Convert.ToInt32(thisItem.Cells[11].Text.Trim()) == 0)
                {
                    ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).ToolTip = ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).Text;
                    if (((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).Text.Length > 10)
                    {
                        ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).Text = ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                    }
                }
                else
                {
                    string Contents = thisItem.Cells[12].Text.Trim().ToLower();
                    Contents = System.Text.RegularExpressions.Regex.Replace(Contents, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + thisItem.Cells[0].Text.Trim());
                    Contents = System.Text.RegularExpressions.Regex.Replace(Contents, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + thisItem.Cells[0].Text.Trim());
                    Contents = System.Text.RegularExpressions.Regex.Replace(Contents, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + thisItem.Cells[0].Text.Trim());
                    ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).NavigateUrl = "";
                    ((System.Web.UI.WebControls.HyperLink)thisItem.FindControl("intactTitle")).Text = Contents;
                }
                ((LinkButton)thisItem.FindControl("review")).Attributes["onclick"] = "javascript:openWin(" + thisItem.Cells[0].Text.Trim() + ");return false;";
                DropDownList pass = (DropDownList)thisItem.FindControl("pass");
                DropDownList isTop = (DropDownList)thisItem.FindControl("isTop");
                DropDownList isRecommand = (DropDownList)thisItem.FindControl("isRecommand");
                LinkButton edit = (LinkButton)thisItem.FindControl("edit");
                CheckBox del = (CheckBox)thisItem.FindControl("del");
                // The pass, isTop and isRecommand lists, the edit button and the delete box are
                // all set by IC from the permission data of the menu in cell 13. The third
                // argument is 1, 3 and 2 respectively.
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, GetMenuPurviewData(Convert.ToInt32(thisItem.Cells[13].Text.Trim())));
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, GetMenuPurviewData(Convert.ToInt32(thisItem.Cells[13].Text.Trim())));
                IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, GetMenuPurviewData(Convert.ToInt32(thisItem.Cells[13].Text.Trim())));
                IC.InitEditLinkButton(edit, GetMenuPurviewData(Convert.ToInt32(thisItem.Cells[13].Text.Trim())));
                IC.InitDelCheckBox(del, GetMenuPurviewData(Convert.ToInt32(thisItem.Cells[13].Text.Trim())));
                
            }
        }
        
        /// <summary>
        /// Each grid row is either deleted, if its del box is checked, or saved with the five
        /// values chosen in its dropdowns. Deleted titles are collected for the operation log.
        /// </summary>
        protected void save_Click(object sender, System.EventArgs e)
        {
            int pkId = 0; int isRecommand; int pass; int grade; int isTop; int gate;
            bool checked1;
            string str = "";string fullTitle;
            foreach (DataGridItem thisItem in newsGrid.Items)
            {
                checked1 = ((CheckBox)(thisItem.FindControl("del"))).Checked;
                pkId = Convert.ToInt32(thisItem.Cells[0].Text);
                // This is the hyperlink's displayed text. Because of the bind, it may be shortened
                // with "..." or replaced by rewritten content.
                fullTitle = ((HyperLink)(thisItem.FindControl("intactTitle"))).Text;
                if (checked1 == false)
                {
                    isRecommand = Convert.ToInt32(((DropDownList)(thisItem.FindControl("isRecommand"))).SelectedItem.Value);
                    pass = Convert.ToInt32(((DropDownList)(thisItem.FindControl("pass"))).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)(thisItem.FindControl("gradeDrop"))).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)(thisItem.FindControl("isTop"))).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)(thisItem.FindControl("gate"))).SelectedItem.Value);
                    saveRow(pkId, isRecommand, pass, grade, isTop, gate);
                }
                else
                {
                    delRow(pkId);
                    str += "<br>" + fullTitle;
                }
            }
            // The log entry is written once per save even when nothing was deleted, in which case
            // the list of titles is empty.
            SetOperationLog("审核评论管理：保存删除", "操作成功", "保存删除：" + str);

            // Redirecting back keeps the a value and causes a fresh bind, so deleted rows
            // disappear and changed states show.
            string rurl = "AuditingReviews.aspx?a=" + a;
            Response.Redirect(rurl);
        }
        
        /// <summary>
        /// Reloads the full record by pkId, changes only the submitted fields on it, and writes it
        /// back through ModifyData. Rows[0] assumes the record still exists.
        /// </summary>
        private void saveRow(int pkId, int isRecommand, int pass, int grade, int isTop, int gate)
        {
            
            GetData al = new GetData();
            DataSet ds = new DataSet();
            
            ds = al.NewsByPkId(pkId, GradeId, backGateId);
            DataRow row = ds.Tables["table"].Rows[0];

            PurviewData purview = null;
            // Any failure reading menuId or looking up its permission leaves purview null, and
            // then the pass value is ignored.
            try
            {
                int menuId = Convert.ToInt32(row["menuId"]);
                purview = PurviewSet.GetPurView(menuId);
            }
            catch
            {
            }
            // Only a user with CanAudit on the row's menu may change passed.
            if (purview != null && purview.CanAudit)
            {
                int oldpass;
                try
                {
                    oldpass = Convert.ToInt32(row["passed"]);
                }
                catch
                {
                    // A null or non-numeric passed value counts as -1000, so any submitted pass is
                    // treated as a change.
                    oldpass = -1000;
                }
                // AuditUserID is only set to this user when the pass value actually changes.
                if (oldpass != pass)
                {
                    row["AuditUserID"] = this.UserId;
                }
                row["passed"] = pass;
            }
            // These four fields are written whether or not the audit permission allowed a pass
            // change.
            row["isRecommand"] = isRecommand;
            row["GradeId"] = grade;
            row["isTop"] = isTop;
            row["gate"] = gate;

            ModifyData md = new ModifyData();
            md.news(row);
        }
        
        /// <summary>
        /// Deletes a record and then hands its former content to the inherited delRubbishFiles
        /// overload.
        /// </summary>
        private void delRow(int pkId)
        {
            string content;
            GetData al = new GetData();
            DataSet ds = new DataSet();
            ds = al.NewsByPkId(pkId, GradeId, backGateId);
            DataRow row = ds.Tables["table"].Rows[0];
            // The content has to be read before DeleteData runs, because the row can no longer be
            // loaded afterwards.
            content = row["content"].ToString();

            DeleteData d = new DeleteData();
            d.News(pkId);

            base.delRubbishFiles(content);

        }
        
        /// <summary>
        /// Handles grid button commands using the row's pkId (cell 0) and menuId (cell 13). Any
        /// other command name does nothing.
        /// </summary>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId; string strJs; int Type = 0;
            pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string menuId = e.Item.Cells[13].Text;
            switch (e.CommandName)
            {
                case "edit":
                    // Editing sets Session["edit"] and redirects to addNews.aspx with this row's
                    // menu and key.
                    strJs = PathPrefix + "user/addNews.aspx?bigClassId=0&menuId=" + menuId + "&pkId=" + pkId;
                    Session["edit"] = true;
                    Type = 1;
                    break;
                case "review":
                    // The review command writes a script into the response that opens
                    // manageReview.aspx in a new window.
                    strJs = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    Type = 2;
                    break;
                default:
                    strJs = "";
                    break;
            }

            if (Type == 1)
            {
                Response.Redirect(strJs);
            }
            else if (Type == 2)
            {
                Response.Write(strJs);
            }
        }
		
		/// <summary>
		/// Asks for page 1 with page size 1 from each pending-item query. Only the total written
		/// back through ref is used.
		/// </summary>
		private void initNav()
        {
            DataAccess.GetData getNews = new DataAccess.GetData();
            DataSet dsNews = new DataSet();
            int countTotalNews = 0;
            dsNews = getNews.AuditingNewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref countTotalNews);
            
            DataAccess.GetData getReviews = new DataAccess.GetData();
            DataSet dsReviews = new DataSet();
            int countTotalReviews = 0;
            dsReviews = getReviews.AuditingReviewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalReviews);

            DataAccess.GetData getMessageBoard = new DataAccess.GetData();
            DataSet dsmessageBoard = new DataSet();
            int countTotalMessageBoard = 0;
            dsmessageBoard = getMessageBoard.AuditingMessageBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalMessageBoard);

            DataAccess.GetData getLink = new DataAccess.GetData();
            DataSet dsLink = new DataSet();
            int countTotalLink = 0;
            dsLink = getLink.AuditingLinkByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalLink);

            DataAccess.GetData getPeople = new DataAccess.GetData();
            DataSet dsPeople = new DataSet();
            int countTotalPeople = 0;
            dsPeople = getPeople.AuditingPeopleByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalPeople);

            DataAccess.GetData getBoard = new DataAccess.GetData();
            DataSet dsBoard = new DataSet();
            int countTotalBoard = 0;
            dsBoard = getBoard.AuditingBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalBoard);


            DataAccess.GetData getLinkGang = new DataAccess.GetData();
            DataSet dsLinkGang = new DataSet();
            int countTotalLinkGang = 0;
            dsLinkGang = getLinkGang.AuditingLinkGangByUserId(GradeId, -1, GetManageAllString(), 1, 1, this.UserId, ref countTotalLinkGang);

            
            // A link is only made visible here when its count is nonzero. Each link's text carries
            // that count.
            if (countTotalNews != 0)
            {
                newsHyper.Visible = true;
                newsHyper.Text = "您还有" + countTotalNews.ToString() + "条信息需要审核！";
            }

            if (countTotalMessageBoard != 0)
            {
                messageHyper.Visible = true;
                messageHyper.Text = "您还有" + countTotalMessageBoard.ToString() + "条留言需要审核！";
            }
            if (countTotalLink != 0)
            {
                hyLink.Visible = true;
                hyLink.Text = "您还有" + countTotalLink.ToString() + "条链接需要审核！";
            }
            if (countTotalPeople != 0)
            {
                hyPeople.Visible = true;
                hyPeople.Text = "您还有" + countTotalPeople.ToString() + "条人物事物介绍需要审核！";
            }

            if (countTotalBoard != 0)
            {
                hyBoard.Visible = true;
                hyBoard.Text = "您还有" + countTotalBoard.ToString() + "条公告需要审核！";
            }

            if (countTotalLinkGang != 0)
            {
                hyLinkGang.Visible = true;
                hyLinkGang.Text = "您还有" + countTotalLinkGang.ToString() + "条列表链接需要审核！";
            }
        }
        /// <summary>
        /// 当前页码
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    // A missing value makes ToString throw, and a non-numeric value makes Convert
                    // throw. Both fall back to page 1.
                    int parentId = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return parentId;
                }
                catch
                {
                    return 1;
                }
            }
        }
        //获得当前网页地址
        private String currentUrl
        {
            get
            {
                // The base URL given to the pager. It keeps the a value so paging stays within the
                // same view.
                return PathPrefix + "user/AuditingReviews.aspx?a=" + a;
            }
        }
        private int a
        {
            get
            {
                try
                {
                    // Reads the first query-string value whatever its key. For
                    // "?a=3&currentPageIndex=2" this is 3, but for "?currentPageIndex=2" alone it
                    // is 2. An empty or non-numeric query string gives 0.
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }

    }
}
