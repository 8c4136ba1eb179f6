/*
 * Lists the contributions in one big class that are waiting for audit, lets the auditor set their
 * state, and can publish them as news. On first load, Page_Load checks authorization for the menu,
 * fills the lookup dropdowns through init, binds one grid page through newsGridDataBind and builds
 * the pager. A request without a bigClassId is redirected away. On postback, save_Click goes
 * through the grid rows and calls EditState on each checked row it may audit; when the chosen
 * state is "1" it also calls PublishContribute. The recordCount field is set by reference inside
 * newsGridDataBind and then read by the pager, so the bind has to run first.
 */
namespace web.User
{
    using DataAccess;
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class auditMore : UserPageBase
    {
        /// <summary>
        /// Total number of matching contributions. The query in newsGridDataBind sets it by
        /// reference, and turnOverPage reads it afterwards.
        /// </summary>
        private int recordCount;
        protected DataGrid newsGrid;
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;

        protected DropDownList special1;
        protected DropDownList grade;
        protected DropDownList gate;
        protected DropDownList department;
        protected DropDownList itemType;
        protected DropDownList Setrecommand;
        protected DropDownList SetTop;
        protected DropDownList ddlContributePostil;
        protected RadioButtonList StateRadioButtonList;
        protected TextBox RemarkTextBox;
        protected Button save;
        protected Label showPage;
        /// <summary>
        /// Set by authorizationUser in Page_Load only when menuId is nonzero; otherwise it keeps
        /// its default of false.
        /// </summary>
        private bool canManage;
        public DataView dv;

        /// <summary>
        /// Reloads the contribution by its key, writes the selected state into it and saves it
        /// through ModifyData.contribute. It reads Rows[0] directly, so pkId must match an existing
        /// contribution.
        /// </summary>
        private void EditState(int pkId)
        {
            GetData data = new GetData();
            DataSet set = data.ContributeByPkId(pkId);
            DataRow row = set.Tables[0].Rows[0];
            row["state"] = this.StateRadioButtonList.SelectedValue;
            // States "3" and "4" require a remark. If the trimmed remark is empty, the page shows
            // an alert, sends history.back and ends the response before the save below runs, so
            // neither this row nor any later row is saved.
            if ((this.StateRadioButtonList.SelectedValue == "3") || (this.StateRadioButtonList.SelectedValue == "4"))
            {
                if (this.RemarkTextBox.Text.Trim().Equals(string.Empty))
                {
                    this.alert("退稿或锁定退稿时，请添加原因批注！");
                    base.Response.Write("<script>history.back()</script>");
                    base.Response.End();
                }
                else
                {
                    row["auditRemark"] = this.RemarkTextBox.Text.Trim();
                }
            }
            ModifyData data2 = new ModifyData();
            data2.contribute(row);
        }

        /// <summary>
        /// Binds the special, grade, department, item type and postil dropdowns that the publish
        /// step reads.
        /// </summary>
        private void init()
        {
            GetData data = new GetData();
            DataSet set = new DataSet();
            set = data.Special();
            this.special1.DataSource = set;
            this.special1.DataBind();
            GetData data2 = new GetData();
            set = data2.Grade();
            DataView view = new DataView();
            view.Table = set.Tables["table"];
            // The grade list is limited to pkId values up to the user's own grade. For example,
            // with GradeId 3 the filter becomes "pkId<=3".
            view.RowFilter = "pkId<=" + base.GradeId;
            this.grade.DataSource = view;
            this.grade.DataBind();
            GetData data3 = new GetData();
            set = data3.Department();
            this.department.DataSource = set;
            this.department.DataBind();
            this.itemType.DataSource = this.itemTypeDv();
            this.itemType.DataBind();
            this.ddlContributePostil.DataSource = new GetData().GetAllContributePostil();
            this.ddlContributePostil.DataBind();
            // Inserted after DataBind because binding replaces the list items. The empty value
            // stands for no postil being chosen.
            this.ddlContributePostil.Items.Insert(0, new ListItem("未选择", ""));
        }

        /// <summary>
        /// Gives the LayoutTemplate table with only the rows whose layoutTemplateType is 0, which
        /// serve as the item type choices.
        /// </summary>
        private DataView itemTypeDv()
        {
            DataSet set = new DataSet();
            GetData data = new GetData();
            set = data.LayoutTemplate();
            DataView view = new DataView();
            view.Table = set.Tables["table"];
            view.RowFilter = "layoutTemplateType=0";
            return view;
        }

        /// <summary>
        /// Creates a news row from the contribution fields and the page's dropdown choices, saves
        /// it, then stores the returned news id in the contribution's newsId and saves the
        /// contribution again. The contribution is reloaded here, so calling it after EditState
        /// keeps the state that EditState just saved. The table from NewsByPkId supplies the schema
        /// for the new row.
        /// </summary>
        private void PublishContribute(int pkId)
        {
            int id = 0;
            GetData data = new GetData();
            DataSet set = data.ContributeByPkId(pkId);
            DataSet set2 = new GetData().NewsByPkId(pkId, base.GradeId, base.GateId);
            DataRow row = set.Tables[0].Rows[0];
            DataRow row2 = set2.Tables[0].NewRow();
            // Key 0 marks a new row. ModifyData.news sets id by reference, and that id is written
            // back to the contribution on the line after the call.
            row2["pkId"] = 0;
            row2["isReview"] = 0;
            row2["click"] = 0;
            row2["passed"] = 1;
            row2["MenuId"] = this.menuId;
            row2["bigClassId"] = row["contributeId"];
            row2["usersId"] = row["userId"];
            row2["listTitle"] = "";
            row2["intactTitle"] = row["intactTitle"];
            row2["subheading"] = "";
            row2["isRecommand"] = this.Setrecommand.SelectedValue;
            row2["isTop"] = this.SetTop.SelectedValue;
            row2["useListTitle"] = 0;
            row2["showReviewLink"] = 0;
            row2["author"] = row["author"];
            row2["AuthorMail"] = row["AuthorMail"];
            row2["CopyFrom"] = row["CopyFrom"];
            row2["copyFromLink"] = row["copyFromLink"];
            row2["about"] = row["about"];
            row2["pageType"] = row["pageType"];
            row2["autoPageCharNum"] = row["autoPageCharNum"];
            row2["readPoint"] = 0;
            row2["itemType"] = Convert.ToInt32(this.itemType.SelectedValue);
            row2["content"] = row["content"];
            row2["descript"] = "";
            // The editor value starts with a comma followed by the current user name.
            row2["editor"] = "," + base.UserName;
            row2["specialId"] = Convert.ToInt32(this.special1.SelectedItem.Value);
            row2["GradeId"] = Convert.ToInt32(this.grade.SelectedItem.Value);
            row2["isImageNews"] = 0;
            row2["updateTime"] = DateTime.Now;
            row2["updateIp"] = base.Request.UserHostAddress;
            row2["gate"] = Convert.ToInt32(this.gate.SelectedItem.Value);
            row2["isImageNews"] = 0;
            row2["imageName"] = "";
            row2["departmentId"] = Convert.ToInt32(this.department.SelectedItem.Value);
            row2["useSubHeading"] = 0;
            row2["AuditUserID"] = base.UserId;
            ModifyData data2 = new ModifyData();
            data2.news(row2, ref id);
            row["newsId"] = id;
            data2.contribute(row);
        }

        /// <summary>
        /// Cells[0] holds the contribution key and Cells[8] the id passed to GetPurView, so a row
        /// is handled only when its checkbox is ticked and that purview allows auditing. The flag i
        /// records that at least one row was handled, and str collects the titles of handled rows
        /// joined by "&lt;br&gt;" for the log.
        /// </summary>
        protected void save_Click(object sender, EventArgs e)
        {
            int i = 0;
            CheckBox box;
            string str = "";
            string text;
            foreach (DataGridItem item in this.newsGrid.Items)
            {
                int pkId = Convert.ToInt32(item.Cells[0].Text);
                box = (CheckBox) item.FindControl("chk");
                text = ((HyperLink) item.FindControl("intactTitle")).Text;
                if (box.Checked && PurviewSet.GetPurView(this.menuId, Convert.ToInt32(item.Cells[8].Text)).CanAudit)
                {
                    i = 1;
                    // State "1" saves the state and then publishes; every other state only saves
                    // the state.
                    if (this.StateRadioButtonList.SelectedValue == "1")
                    {
                        this.EditState(pkId);
                        this.PublishContribute(pkId);
                    }
                    else
                    {
                        this.EditState(pkId);
                    }
                    str = str + "<br>" + text;
                }
            }
            // The log entry is written before the branch, so it is recorded even when no row
            // qualified.
            base.SetOperationLog("投稿管理：批量审核投稿", "操作成功", "批量审核投稿：" + str);
            if (i == 1)
            {
                base.Response.Redirect("successContribute.aspx");
            }
            else
            {
                this.alert("您没有选择任何稿件！");
                base.Response.Write("<script>history.back()</script>");
                base.Response.End();
            }
        }

        /// <summary>
        /// Role from the menu-level purview (roleMenuId 0) selects the query: role 1 loads every
        /// contribution in the big class awaiting audit, role 2 only those of the current user. The
        /// same purview sets up the state radio list and the recommend and top dropdowns.
        /// </summary>
        private void newsGridDataBind(int currentPage)
        {
            DataSet set = new DataSet();
            DataSet set2 = new DataSet();
            GetData data = new GetData();
            int roleMenuId = 0;
            PurviewData data2 = PurviewSet.GetPurView(this.menuId, roleMenuId);
            InitControl control = new InitControl(this.menuId);
            control.InitAuditRadioButtonListInContributeClass(this.StateRadioButtonList, roleMenuId, data2);
            control.InitStateDropDownList(this.Setrecommand, roleMenuId, 2, data2);
            control.InitStateDropDownList(this.SetTop, roleMenuId, 3, data2);
            if (data2.Role == 1)
            {
                set = data.ContributeByMenuIdAndBigClassIdForAudit(this.menuId, currentPage, this.pageSize, this.bigClassId, ref this.recordCount);
            }
            else if (data2.Role == 2)
            {
                set = data.ContributeByMenuIdAndBigClassIdAndUserIdForAudit(this.menuId, currentPage, this.pageSize, this.bigClassId, this.UserId, ref this.recordCount);
            }
            DataView view = set.Tables[0].DefaultView;
            // With no rows left, the page shows an alert, reloads the opener window, closes itself
            // and ends the response, so the grid is never bound.
            if (view.Count == 0)
            {
                this.alert("暂时没有要审核的投稿文章！");
                base.Response.Write("<script>window.opener.location.reload();</script>");
                base.Response.Write("<script>window.close()</script>");
                base.Response.End();
            }
            this.newsGrid.DataSource = view;
            this.newsGrid.DataBind();
            // Each row reads its big class id from Cells[9] to show the class name. A failed
            // lookup is swallowed and leaves the label as it was. The id in Cells[8] gives the
            // row's own purview, which sets up the state dropdown and controls the audit link.
            foreach (DataGridItem item in this.newsGrid.Items)
            {
                Label labelBC = (Label) item.FindControl("lbBCName");
                int contributeID = Convert.ToInt32(item.Cells[8].Text);
                int bigID = Convert.ToInt32(item.Cells[9].Text);
                DataSet set3 = new GetData().BigClassByPkId(bigID);
                try
                {
                    labelBC.Text = set3.Tables[0].Rows[0]["name"].ToString();
                }
                catch
                {
                }
                PurviewData data3 = null;
                data3 = PurviewSet.GetPurView(this.menuId, contributeID);
                InitControl control2 = new InitControl(this.menuId);
                HyperLink link = (HyperLink) item.FindControl("intactTitle");
                link.ToolTip = link.Text;
                // For example, a 45-character title shows its first 30 characters followed by
                // "...", and the full title stays in the tooltip set just above.
                if (link.Text.Length > 30)
                {
                    link.Text = link.Text.Substring(0, 30) + "...";
                }
                DropDownList list2 = (DropDownList) item.FindControl("state");
                control2.InitStateDropDownList(list2, contributeID, 1, data3);
                LinkButton lb = (LinkButton) item.FindControl("audit");
                Label label2 = (Label) item.FindControl("LabelState");
                // The state label shows the text of the item that InitStateDropDownList selected.
                label2.Text = list2.SelectedItem.Text;
                lb.Enabled = data3.CanAudit;
                if (data3.Role == 2)
                {
                    // For role 2 a row the user cannot audit hides its link; for other roles the
                    // link only shows as disabled.
                    lb.Visible = data3.CanAudit;
                }
                if (lb.Enabled)
                {
                    // The click opens a window for the row key and returns false, so the link does
                    // not post back.
                    lb.Attributes["onclick"] = "javascript:openWin(" + item.Cells[0].Text.Trim() + ");return false;";
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// ret stores the full request URL. On first load, init must fill the dropdowns and
        /// newsGridDataBind must set recordCount before turnOverPage uses it to build the page
        /// links.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.ret = base.Request.Url.ToString();
            if (this.menuId != 0)
            {
                this.authorizationUser(this.menuId, ref this.canManage);
            }
            base.delRubbishFiles();
            if (!base.IsPostBack)
            {
                if (this.bigClassId != 0)
                {
                    this.init();
                    this.newsGridDataBind(this.currentPageIndex);
                    base.turnOverPage(this.currentPageIndex, this.recordCount, webBase.Config.pageSize, this.currentUrl, this.showPage);
                }
                else
                {
                    base.Response.Redirect(base.PathPrefix + "user/manageInfos.aspx");
                }
            }
        }

        /// <summary>
        /// Base address for the pager links. It carries bigClassId and menuId, so every page
        /// reloads the same class and menu.
        /// </summary>
        private string currentUrl
        {
            get
            {
                return (base.PathPrefix + "user/auditMore.aspx?bigClassId=" + this.bigClassId + "&menuId=" + this.menuId);
            }
        }
    }
}
