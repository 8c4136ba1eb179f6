/*
 * Lists the link records the logged-in user may audit, one page at a time, and lets the user set
 * each row's pass state, grade, top flag and gate, or mark it for deletion and save. Page_Load
 * calls newsGridDataBind, which builds a permission filter with GetManageAllString and asks the
 * data layer for one page plus the total count. That count then feeds the pager, and initNav shows
 * how many items still wait in the other audit categories. Grid edit commands redirect to an
 * editor chosen by the link type, while save_Click updates or deletes every grid row, writes an
 * operation log and redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.User
{
    public class AuditingLink : UserPageBase
    {
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Filled by reference inside newsGridDataBind and read afterwards by turnOverPage, so the
        /// bind must run before the pager is built.
        /// </summary>
        private int recordCount;
        protected web.Module.menuout MenuBack1;
        protected HyperLink newsHyper;
        protected HyperLink messageHyper;
        protected HyperLink reviewsHyper;
        protected HyperLink hyPeople;
        protected HyperLink hyBoard;
        protected HyperLink hyLinkGang;
        protected DataGrid linkGrid;
        protected Label showPage;
        protected Button save;

        #region 页面载入处理
        /// <summary>
        /// 装载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            ret = Request.Url.ToString();
            delRubbishFiles();
            if (!IsPostBack)
            {
                if (UserId != 0)
                {
                    // Must come before turnOverPage, because this call is what sets recordCount.
                    newsGridDataBind(currentPageIndex);
                    turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);
                    initNav();
                }
                else
                {
                    // A UserId of 0 gets no list and is sent to the user main page with count=0.
                    Response.Redirect(PathPrefix + "user/manageMain.aspx?count=0");
                }
            }
        }
        #endregion

        #region 获得权限操作
        private string GetManageAllString()
        {
            // Returns a SQL condition on alias n. For example, entries menu 5 (ManageAll 0, not a
            // contribute class) and menu 7 (otherwise), with UserId 12, give "( (n.menuId=5 and
            // n.usersId=12) or (n.menuId in (7)))".
            string limitedSql = string.Empty;
            string limitedSql2 = string.Empty;
            string fullMenuId = string.Empty;
            //用户设定了权限的项目
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData pData = PurviewSet.AuditList[i];
                // A menu without ManageAll that is not a contribute class is limited to rows this
                // user entered; every other menu is allowed in full.
                if (pData.ManageAll == 0 && !PurviewSet.IsContributeClass(pData.MenuId))
                {
                    limitedSql2 = limitedSql2 + " or (n.menuId=" + pData.MenuId.ToString() + " and n.usersId=" + UserId.ToString() + ") ";
                }
                else
                {
                    fullMenuId = fullMenuId + "," + pData.MenuId.ToString();
                }
            }
            // Trimming turns the leading " or " into a plain "or" prefix, so the check below can
            // strip it.
            limitedSql2 = limitedSql2.Trim();
            if (limitedSql2.StartsWith("or"))
            {
                limitedSql2 = limitedSql2.Remove(0, 2);
            }
            if (fullMenuId.StartsWith(","))
            {
                fullMenuId = fullMenuId.Remove(0, 1);
            }

            if (string.IsNullOrEmpty(limitedSql2))
            {
                if (string.IsNullOrEmpty(fullMenuId))
                {
                    // With no audit entries at all, the condition is always false and the query
                    // matches no rows.
                    limitedSql = "1<>1";
                }
                else
                {
                    limitedSql = "n.menuId in (" + fullMenuId + ")";
                }
            }
            else
            {
                if (string.IsNullOrEmpty(fullMenuId))
                {
                    limitedSql = "(" + limitedSql2 + ")";
                }
                else
                {
                    limitedSql = "(" + limitedSql2 + " or (n.menuId in (" + fullMenuId + ")))";
                }
            }
            return limitedSql;
        }
        #endregion

        #region 处理页面
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent attaches the grid's ItemCommand handler during init, so the
            // handler is in place when postback events are raised.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        #endregion

        #region 列表循环
        /// <summary>
        /// 新闻列表页面载入方法
        /// <param name="currentPge">页数</param>
        /// </summary>
        private void newsGridDataBind(int currentPage)
        {
            DataSet ds = new DataSet();
            DataSet dsGrade = new DataSet();
            DataAccess.GetData users = new DataAccess.GetData();
            DataAccess.GetData grade = new DataAccess.GetData();
            dsGrade = grade.Grade();
            dv = new DataView();
            dv.Table = dsGrade.Tables["table"];
            // Keeps only grades whose pkId is at or below the user's own GradeId.
            dv.RowFilter = "pkId<=" + GradeId;
            // Passes -1 and the permission filter; recordCount comes back by reference as the
            // total across all pages, not just this page.
            ds = users.AuditingLinkByUserId(GradeId, -1, GetManageAllString(), currentPage, pageSize, UserId, ref recordCount);
            linkGrid.DataSource = ds;
            linkGrid.DataBind();
            // An empty result, or a user with no audit entries, leaves this page for
            // manageMain.aspx.
            if (recordCount == 0||PurviewSet.AuditList.Count==0)
            {
                Response.Redirect("manageMain.aspx");
            }
            foreach (DataGridItem dr in linkGrid.Items)
            {
                ((HyperLink)(dr.FindControl("name"))).ToolTip = ((HyperLink)(dr.FindControl("name"))).Text;
                // The full name stays in the tooltip; names over 10 characters show their first 9
                // plus "...". save_Click later reads this shortened text for its deletion log.
                if (((HyperLink)(dr.FindControl("name"))).Text.Length > 10)
                {
                    ((HyperLink)(dr.FindControl("name"))).Text = ((HyperLink)(dr.FindControl("name"))).Text.Substring(0, 9) + "...";
                }
                DropDownList passed = ((DropDownList)(dr.FindControl("pass")));
                DropDownList isTop = ((DropDownList)(dr.FindControl("isTop")));
                LinkButton edit = ((LinkButton)(dr.FindControl("edit")));
                CheckBox del = ((CheckBox)(dr.FindControl("del")));
                // Cell 11 holds the menu id. When the user has no purview for it, the menu is
                // found through the big class id in cell 10, taking the first returned row.
                PurviewData pData = GetMenuPurviewData(Convert.ToInt32(dr.Cells[11].Text.Trim()));
                if (pData == null)
                {
                    DataSet dsBigClass = new DataAccess.GetData().MenuByBigClassId(Convert.ToInt32(dr.Cells[10].Text.Trim()));
                    int menuId = Convert.ToInt32(dsBigClass.Tables[0].Rows[0]["pkId"]);
                    pData = GetMenuPurviewData(menuId);
                }
                // The IC helpers set up each row's state lists, edit button and delete box from
                // the resolved purview data.
                IC.InitStateDropDownList(passed, Convert.ToInt32(passed.SelectedValue), 1,pData);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3,pData);
                IC.InitEditLinkButton(edit, pData);                
                IC.InitDelCheckBox(del, pData);                
            }
        }
        #endregion

        #region 保存 删除
        /// <summary>
        /// 保存 删除 处理方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void save_Click(object sender, System.EventArgs e)
        {
            int pkId;
            int check;
            int grade;
            int isTop;
            int gate;
            bool del;
            string delLinkName = "";
            string linkName;
            // Each row is either deleted, if its box is ticked, or saved with the values of its
            // four drop-down lists; deleted names are joined with "<br>" for the log.
            foreach (DataGridItem dr in linkGrid.Items)
            {
                del = ((CheckBox)(dr.FindControl("del"))).Checked;
                pkId = Convert.ToInt32(dr.Cells[0].Text);
                linkName = ((HyperLink)(dr.FindControl("name"))).Text;
                if (!del)
                {
                    check = Convert.ToInt32(((DropDownList)(dr.FindControl("pass"))).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)(dr.FindControl("gradeDrop"))).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)(dr.FindControl("isTop"))).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)(dr.FindControl("gate"))).SelectedItem.Value);
                    this.saveRow(pkId, check, grade, isTop, gate);
                }
                else
                {
                    delRow(pkId);
                    delLinkName = delLinkName + "<br>" + linkName;
                }
            }
            SetOperationLog("文字链接管理：保存删除", "操作成功", "保存删除：" + delLinkName);
            // After saving, the user goes to AuditingNews.aspx and keeps the same a value; the
            // page does not reload itself.
            string url = "AuditingNews.aspx?a=" + a;
            Response.Redirect(url);
        }
        private void saveRow(int pkId, int check, int grade, int isTop,int gate)
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // Loads the stored row by id with GradeId and backGateId and takes its first row. It
            // then overwrites only the four audit columns and hands the row to ModifyData.link.
            ds = data.LinkByPkId(pkId,GradeId,this.backGateId);
            DataRow dr = ds.Tables["table"].Rows[0];
            dr["passed"] = check;
            dr["GradeId"] = grade;
            dr["isTop"] = isTop;
            dr["gate"] = gate;
            DataAccess.ModifyData modify = new DataAccess.ModifyData();
            modify.link(dr);
        }
        private void delRow(int pkId)
        {
            DataAccess.DeleteData delete = new DataAccess.DeleteData();
            delete.Link(pkId);
        }
        #endregion

        #region 编辑处理
        /// <summary>
        /// 处理编辑、删除
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Relies on fixed cell positions: 0 is the record id, 8 the link type, 10 the big
            // class id and 11 the menu id.
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string type = e.Item.Cells[8].Text;
            string bigClassId = e.Item.Cells[10].Text;
            string menuId = e.Item.Cells[11].Text;
            string url = "#";
            switch (e.CommandName)
            {
                case "edit":
                    // A type of "1" opens the picture-link editor; any other value opens the
                    // text-link editor.
                    if (type == "1")
                    {
                        url = PathPrefix + "user/addPicLink.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                    }
                    else
                    {
                        url = PathPrefix + "user/addletterLink.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                    }
                    Session["edit"] = true;
                    break;
                default:
                    // Any command other than edit redirects to an empty URL.
                    url = "";
                    break;
            }
            Response.Redirect(url);
        }
        #endregion

        #region 各种导航栏处理
        private void initNav()
        {
           
            int recCountNews = 0;
            int recCountReviews = 0;
            int recCountMessageBoard = 0;
            int recCountLink = 0;
            int recCountPeople = 0;
            int recCountBoard = 0;
            int recCountLinkGang = 0;
            DataSet ds = new DataSet();
            // Each query asks for page 1 with size 1, so only the count returned by reference is
            // used, and ds is overwritten each time. The permission filter is rebuilt for every
            // call.
            ds = new DataAccess.GetData().AuditingNewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountNews);
            ds = new DataAccess.GetData().AuditingReviewsByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountReviews);
            ds = new DataAccess.GetData().AuditingMessageBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountMessageBoard);
            ds = new DataAccess.GetData().AuditingLinkByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountLink);
            ds = new DataAccess.GetData().AuditingPeopleByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountPeople);
            ds = new DataAccess.GetData().AuditingBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountBoard);
            ds = new DataAccess.GetData().AuditingLinkGangByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref recCountLinkGang);
            // A category's notice is shown only when it has pending items; recCountLink is fetched
            // but no notice is set from it.
            if (recCountNews != 0)
            {
                newsHyper.Visible = true;
                newsHyper.Text = "您还有" + recCountNews.ToString() + "条信息需要审核！";
            }
            if (recCountReviews != 0)
            {
                reviewsHyper.Visible = true;
                reviewsHyper.Text = "您还有" + recCountReviews.ToString() + "条信息的评论需要审核！";
            }
            if (recCountMessageBoard != 0)
            {
                messageHyper.Visible = true;
                messageHyper.Text = "您还有" + recCountMessageBoard.ToString() + "条留言需要审核！";
            }
            if (recCountPeople != 0)
            {
                hyPeople.Visible = true;
                hyPeople.Text = "您还有" + recCountPeople.ToString() + "条人物事物介绍需要审核！";
            }
            if (recCountBoard != 0)
            {
                hyBoard.Visible = true;
                hyBoard.Text = "您还有" + recCountBoard.ToString() + "条公告需要审核！";
            }
            if (recCountLinkGang != 0)
            {
                hyLinkGang.Visible = true;
                hyLinkGang.Text = "您还有" + recCountLinkGang.ToString() + "条列表链接需要审核！";
            }            
        }
        #endregion

        #region 属性
        /// <summary>
        /// 获得当前页数
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    // A missing or non-numeric currentPageIndex makes the conversion throw, and
                    // the catch turns that into page 1.
                    int currentPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return currentPageIndex;
                }
                catch
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// 转页时要传的路径
        /// </summary>
        private string currentUrl
        {
            get
            {
                // Puts a first in the query string, because the a property reads the value at
                // index 0.
                return PathPrefix + "user/AuditingLink.aspx?a=" + a;
            }
        }
        private int a
        {
            get
            {
                try
                {
                    // Reads the first query-string value whatever its key, falling back to 0 when
                    // it is missing or not numeric.
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion
    }
}
