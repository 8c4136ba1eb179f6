/*
 * Shows the link-gang records that the signed-in user may audit, one page at a time, and saves the
 * audit choices made in the grid. Page_Load binds the grid through newsGridDataBind. That method
 * gets one page from the data layer using the SQL condition that GetManageAllString builds from
 * PurviewSet.AuditList. It then sets up each row's controls from the permission for that row's
 * menu. Page_Load fills the pager from the record count that the bind returns, and initNav shows
 * the counts of the other audit queues. On postback, save_Click deletes checked rows, updates the
 * rest and reloads the page.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using DataAccess;

namespace web.User
{
    /// <summary>
    /// AuditingLinkGang 的摘要说明。
    /// </summary>
    public class AuditingLinkGang : UserPageBase
    {
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        /// <summary>
        /// Member-grade rows whose pkId is at most the current GradeId. It is rebuilt on each bind
        /// from the Grade data set.
        /// </summary>
        public DataView dv;
        /// <summary>
        /// Total number of matching records, set by reference in newsGridDataBind. turnOverPage
        /// reads it, so the bind must run before the pager is built.
        /// </summary>
        private int recordCount = 0;
        protected Module.menuout MenuBack1;//左侧菜单树控件
        protected HyperLink newsHyper;
        protected HyperLink messageHyper;
        protected HyperLink reviewsHyper;
        protected HyperLink hyLink;
        protected HyperLink hyPeople;
        protected HyperLink hyBoard;
        protected DataGrid linkGrid;
        protected Label showPage;
        protected Button save;
        protected void Page_Load(object sender, EventArgs e)
        {
            // ret gets the full request URL on every request, postbacks included.
            ret = this.Request.Url.ToString();
            delRubbishFiles();
            if (!Page.IsPostBack)
            {
                // A zero UserId is sent to manageMain.aspx with count=0, and nothing is bound for
                // that user.
                if (UserId != 0)
                {
                    newsGridDataBind(this.currentPageIndex);
                    // Runs after the bind so that recordCount holds the real total. The pager
                    // links start from currentUrl, which carries only a.
                    turnOverPage(this.currentPageIndex, recordCount, webBase.Config.pageSize, this.currentUrl, showPage);
                    initNav();//导航条1标题设置函数
                }
                else
                {
                    Response.Redirect(this.PathPrefix + "user/manageMain.aspx?count=0");
                }
            }
        }
        /// <summary>
        /// Builds the SQL condition that limits rows to the menus the user may audit. Each
        /// AuditList entry with ManageAll 0 that is not a contribute class adds a clause for that
        /// menu and the user's own records. Every other entry adds its menu id to an IN list.
        /// Example: menu 3 of the first kind, menus 5 and 7 of the second, UserId 9: the result is
        /// "( (n.menuId=3 and n.usersId=9) or (n.menuId in (5,7)))". PurviewSet must already be
        /// set.
        /// </summary>
        private string GetManageAllString()//PurviewSet必须初始化后才能用！
        {
            string returnString = string.Empty;
            string tempStringWhere = string.Empty;
            string tempStringIn = string.Empty;
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData purview = PurviewSet.AuditList[i];
                if (purview.ManageAll == 0 && !PurviewSet.IsContributeClass(purview.MenuId))
                    //如果用户类型不是管理全部栏目
                {
                    tempStringWhere = tempStringWhere + " or (n.menuId=" + purview.MenuId.ToString() + " and n.usersId=" + this.UserId.ToString() + ") ";
                }
                else
                    tempStringIn = tempStringIn + "," + purview.MenuId.ToString();
            }
            // Trimming puts "or" at the very start so it can be cut off. A single leading space
            // remains after the cut, and the SQL text still parses with it.
            tempStringWhere = tempStringWhere.Trim();
            if (tempStringWhere.StartsWith("or"))
                tempStringWhere = tempStringWhere.Remove(0, 2);
            if (tempStringIn.StartsWith(","))
                tempStringIn = tempStringIn.Remove(0, 1);
            // There are four outcomes. With no entries at all the result is "1<>1", which matches
            // no row. With only IN menus it is a bare IN test. With only own-record clauses it is
            // their OR in brackets. With both, the two parts are joined by OR.
            if (string.IsNullOrEmpty(tempStringWhere))
            {
                if (string.IsNullOrEmpty(tempStringIn))
                {
                    returnString = "1<>1"; //表示一条都不显示
                }
                else
                {
                    returnString = "n.menuId in (" + tempStringIn + ")";
                }
            }
            else
                if (string.IsNullOrEmpty(tempStringIn))
                {
                    returnString = "(" + tempStringWhere + ")";
                }
                else
                {
                    returnString = "(" + tempStringWhere + " or (n.menuId in (" + tempStringIn + ")))";
                }
            return returnString;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so linkGrid.ItemCommand is already wired to
        /// newsGrid_ItemCommand when the control events fire.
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
            this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

        }
        #endregion

        /// <summary>
        /// Loads one page into linkGrid and sets recordCount by reference. pageSize is the
        /// inherited page size, and the filter text comes from GetManageAllString.
        /// </summary>
        private void newsGridDataBind(int currentPage)
        {

            DataSet dataSet = new DataSet();
            DataSet dataSet1 = new DataSet();
            GetData data = new GetData();
            GetData dataA = new GetData();
            dataSet1 = dataA.Grade();//获得会员组数据集
            //构造数据视图dv(里面包含了比当前会员组级别高的会员组数据集)
            this.dv = new DataView();
            this.dv.Table = dataSet1.Tables["table"];

            // Example: with GradeId 3 the filter is "pkId<=3", so grades with pkId 1 to 3 remain.
            this.dv.RowFilter = "pkId<=" + this.GradeId;

            dataSet = data.AuditingLinkGangByUserId((int)this.GradeId, -1, this.GetManageAllString(), currentPage, pageSize, this.UserId, ref recordCount);
            this.linkGrid.DataSource = dataSet;
            this.linkGrid.DataBind();
            // With no pending rows or no audit entries, the user goes to manageMain.aspx. That
            // page forwards to the first queue that still has work, or stays there. The redirect
            // ends the request, so the pager and initNav do not run.
            if (recordCount == 0 || this.PurviewSet.AuditList.Count == 0)
            {
                Response.Redirect("manageMain.aspx");
            }
            else
            {
                foreach (DataGridItem i in linkGrid.Items)
                {
                    DropDownList pass = (DropDownList)i.FindControl("pass");
                    DropDownList isTop = (DropDownList)i.FindControl("isTop");
                    LinkButton edit = (LinkButton)i.FindControl("edit");
                    CheckBox del = (CheckBox)i.FindControl("del");
                    // Cell 11 holds the row's menu id and cell 10 its big class id; the edit
                    // command reads the same cells. With no permission entry for the menu, the
                    // permission of the first menu returned for that big class is used instead.
                    // That lookup expects at least one row.
                    PurviewData purview = this.GetMenuPurviewData(Convert.ToInt32(i.Cells[11].Text.Trim()));
                    if (purview == null)
                    {
                        DataSet ds = new GetData().MenuByBigClassId(Convert.ToInt32(i.Cells[10].Text.Trim()));
                        int bigClassId = Convert.ToInt32(ds.Tables[0].Rows[0]["pkId"]);
                        purview = GetMenuPurviewData(bigClassId);
                    }
                    // Each dropdown's current selected value, taken from the bound data, is passed
                    // in together with the row's permission, so the row keeps its stored state.
                    this.IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, purview);//从表里提取状态信息
                    this.IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, purview);
                    this.IC.InitEditLinkButton(edit, purview);
                    this.IC.InitDelCheckBox(del, purview);
                }
            }
        }
        /// <summary>
        /// 将视图中信息提交到数据库
        /// </summary>
        protected void save_Click(object sender, System.EventArgs e)
        {
            int pkId;
            int isTop;
            int gradeId;
            int passed;
            int gate;
            bool isCheck;
            // Cell 0 holds the record pkId. A row with del checked is deleted, and any other row
            // is rewritten from its four dropdowns.
            foreach (DataGridItem i in this.linkGrid.Items)
            {
                isCheck = ((CheckBox)i.FindControl("del")).Checked;
                pkId = Convert.ToInt32(i.Cells[0].Text);
                if (isCheck == false)
                {
                    isTop = Convert.ToInt32(((DropDownList)i.FindControl("isTop")).SelectedItem.Value);
                    gradeId = Convert.ToInt32(((DropDownList)i.FindControl("gradeDrop")).SelectedItem.Value);
                    passed = Convert.ToInt32(((DropDownList)i.FindControl("pass")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)i.FindControl("gate")).SelectedItem.Value);
                    SaveRow(pkId, isTop, gradeId, passed, gate);
                }
                else
                {
                    DelRow(pkId);
                }
            }
            // The redirect keeps a but not the page index, so the reloaded list starts again at
            // page 1 and shows fresh data.
            string url = "AuditingLinkGang.aspx?a=" + this.a;
            Response.Redirect(url);

        }
        /// <summary>
        /// Fetches the stored row by pkId, together with GradeId and backGateId, and overwrites
        /// only the four audited columns. It then hands the whole row to ModifyData.LinkGang, so
        /// the other columns keep the values that were read. The lookup expects the first table row
        /// to exist.
        /// </summary>
        private void SaveRow(int pkId, int isTop, int gradeId, int passed, int gate)
        {
            GetData getData = new GetData();

            DataSet dataSet = new DataSet();
            dataSet = getData.LinkGangByPkId(pkId, this.GradeId, this.backGateId);
            DataRow dataRow = dataSet.Tables["table"].Rows[0];
            dataRow["isTop"] = isTop;
            dataRow["GradeId"] = gradeId;
            dataRow["passed"] = passed;
            dataRow["gate"] = gate;

            ModifyData modifyData = new ModifyData();
            modifyData.LinkGang(dataRow);
        }
        private void DelRow(int pkId)
        {
            DeleteData deleteData = new DeleteData();
            deleteData.LinkGang(pkId);
        }
        #region 得到当前的页
        /// <summary>
        /// A missing currentPageIndex makes ToString on null throw, and a non-numeric value makes
        /// Convert throw. Both fall into the catch and give page 1. Example: ?currentPageIndex=x
        /// gives 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int pageIndex = Convert.ToInt32(this.Request.QueryString["currentPageIndex"].ToString());
                    return pageIndex;
                }
                catch
                {
                    return 1;
                }
            }
        }
        #endregion

        #region 翻页URL
        /// <summary>
        /// Base URL handed to turnOverPage; it carries only the a value.
        /// </summary>
        private string currentUrl
        {
            get
            {
                return this.PathPrefix + "user/AuditingLinkGang.aspx?a=" + this.a;
            }
        }
        #endregion

        /// <summary>
        /// Takes the first query-string value, whatever its key, as an int. It gives 0 when there
        /// is no value or the value is not numeric. Because currentUrl puts a first,
        /// ?a=2&amp;currentPageIndex=3 gives 2.
        /// </summary>
        private int a
        {
            get
            {
                try
                {
                    int a = Convert.ToInt32(this.Request.QueryString[0]);
                    return a;
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Only the edit command builds a target. The row's big class (cell 10), menu (cell 11),
        /// group (cell 12) and pkId go to addLinkGang.aspx, and Session["edit"] is set to true. Any
        /// other command redirects to an empty URL.
        /// </summary>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string txtBigClassId = e.Item.Cells[8].Text;
            string newsBigClassId = e.Item.Cells[10].Text;
            string newsMenuId = e.Item.Cells[11].Text;
            string newsGroupId = e.Item.Cells[12].Text;
            string url = "#";
            switch (e.CommandName)
            {
                case "edit":
                    url = this.PathPrefix + "user/addLinkGang.aspx?bigClassId=" + newsBigClassId + "&menuId=" + newsMenuId + "&groupId=" + newsGroupId + "&pkId=" + pkId;
                    Session["edit"] = true;
                    break;
                default:
                    url = "";
                    break;
            }
            Response.Redirect(url);
        }
        #region 导航条中的标题
        /// <summary>
        /// Each queue is asked for page 1 with size 1, just to receive its total through the ref
        /// count. A nonzero total makes that queue's link visible with the count in its text.
        /// recordCount7 belongs to this page's own queue and gets no link here.
        /// </summary>
        private void initNav()
        {
            int recordCount1 = 0;
            int recordCount2 = 0;
            int recordCount3 = 0;
            int recordCount4 = 0;
            int recordCount5 = 0;
            int recordCount6 = 0;
            int recordCount7 = 0;
            DataSet dataSet = new DataSet();
            DataSet dataSet1 = new DataSet();
            GetData getData1 = new GetData();
            GetData getData2 = new GetData();
            GetData getData3 = new GetData();
            GetData getData4 = new GetData();
            GetData getData5 = new GetData();
            GetData getData6 = new GetData();
            GetData getData7 = new GetData();
            dataSet1 = getData1.AuditingNewsByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount1);
            dataSet1 = getData2.AuditingReviewsByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount2);
            dataSet1 = getData3.AuditingMessageBoardByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount3);
            dataSet1 = getData4.AuditingLinkByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount4);
            dataSet1 = getData5.AuditingPeopleByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount5);
            dataSet1 = getData6.AuditingBoardByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount6);
            dataSet1 = getData7.AuditingLinkGangByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref recordCount7);
            if (recordCount1 != 0)
            {
                this.newsHyper.Visible = true;
                this.newsHyper.Text = "您还有" + recordCount1.ToString() + "条信息需要审核！";
            }
            if (recordCount2 != 0)
            {
                this.reviewsHyper.Visible = true;
                this.reviewsHyper.Text = "您还有" + recordCount2.ToString() + "条信息的评论需要审核！";
            }
            if (recordCount3 != 0)
            {
                this.messageHyper.Visible = true;
                this.messageHyper.Text = "您还有" + recordCount3.ToString() + "条留言需要审核！";
            }
            if (recordCount5 != 0)
            {
                this.hyPeople.Visible = true;
                this.hyPeople.Text = "您还有" + recordCount5.ToString() + "条人物事物介绍需要审核！";
            }
            if (recordCount4 != 0)
            {
                this.hyLink.Visible = true;
                this.hyLink.Text = "您还有" + recordCount4.ToString() + "条列表链接需要审核！";
            }
            if (recordCount6 != 0)
            {
                this.hyBoard.Visible = true;
                this.hyBoard.Text = "您还有" + recordCount6.ToString() + "条公告需要审核！";
            }
        }
        #endregion
    }
}
