/*
 * Management page that lists one category's image links for a user, with paging, a menu breadcrumb
 * and per-row controls for pass state, grade, top flag, gate, priority and deletion. Page_Load
 * records the request URL, runs authorizationUser and delRubbishFiles, then on first load binds
 * the breadcrumb and grid. If no category id is given, it redirects instead. save_Click saves or
 * deletes each grid row, logs the action and reloads, while grid commands open the edit page or
 * the review window.
 */
namespace web.User
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using web.Module;
    using webBase;

    public class managePicLink : UserPageBase
    {
        protected Button cancel;
        public DataView dv;
        /// <summary>
        /// authorizationUser sets this in Page_Load. When false, it disables the add button and
        /// each row's edit button even where the menu rights would allow them.
        /// </summary>
        private bool canManage;
        protected int menuNum;
        /// <summary>
        /// Holds menu names from the current menu up toward the root, filled by menuNavBuild;
        /// menuNum indexes the last name stored.
        /// </summary>
        protected string[] menuSet;
        protected web.Module.menuout MenuBack1;
        protected Button ok;
        protected string[] pageUrl;
        protected DataList menuNav;
        protected HtmlForm newsMange;
        protected DataGrid linkGrid;
        protected Button save;
        protected Label showPage;
        protected Label welcome;

        protected void Page_Load(object sender, EventArgs e)
        {
            ret = base.Request.Url.ToString();
            // canManage is filled here by reference before any binding reads it.
            authorizationUser(menuId, ref canManage);
            delRubbishFiles();
            if (!base.IsPostBack)
            {
                // A zero category id, which is also what an empty query string gives, sends the
                // user to manageInfos.aspx.
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    linkGridDataBind(currentPageIndex);
                }
                else
                {
                    base.Response.Redirect(base.PathPrefix + "user/manageInfos.aspx");
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Reads the link's pic value before deleting the row, then passes it to delRubbishFile.
        /// Any failure, such as the row not being found, is swallowed so the save loop carries on
        /// with the next row.
        /// </summary>
        private void delRow(int pkId)
        {
            try
            {
                DataAccess.GetData data = new DataAccess.GetData();
                DataSet set = new DataSet();
                set = data.LinkByPkId(pkId, GradeId, backGateId);
                DataRow dr = set.Tables["table"].Rows[0];
                string sPic = dr["pic"].ToString();
                new DataAccess.DeleteData().Link(pkId);
                base.delRubbishFile(sPic);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wires the grid's command event. It runs from OnInit so the handler exists before
        /// postback events are raised.
        /// </summary>
        private void InitializeComponent()
        {
            linkGrid.ItemCommand += new DataGridCommandEventHandler(linkGrid_ItemCommand);
        }

        private void linkGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Cell 0 holds the link's id, which both commands use.
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string str2 = "";
            int num2 = 0;
            switch (e.CommandName)
            {
                case "edit":
                    str2 = base.PathPrefix + "user/addPicLink.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                    base.Session["edit"] = true;
                    num2 = 1;
                    break;

                case "review":
                    // The review command writes a script into the response that opens
                    // manageReview.aspx in a new window, instead of redirecting away from this
                    // list.
                    str2 = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    num2 = 2;
                    break;
            }
            if (num2 == 1)
            {
                base.Response.Redirect(str2);
            }
            else if (num2 == 2)
            {
                base.Response.Write(str2);
            }
        }

        /// <summary>
        /// Binds one page of links. The add button follows the menu rights and canManage. ManageAll
        /// 1 lists every link in the category, while other values list only the user's own links,
        /// and the page bar is built from the matching count.
        /// </summary>
        private void linkGridDataBind(int currentPage)
        {
            IC.InitAddButton(this.ok, this.MenuPurviewData);
            this.ok.Enabled = this.ok.Enabled ? this.canManage : false;
            DataSet set = new DataSet();
            DataSet set2 = new DataSet();
            DataAccess.GetData data = new DataAccess.GetData();
            DataAccess.GetData data2 = new DataAccess.GetData();
            set2 = data2.Grade();
            this.dv = new DataView();
            this.dv.Table = set2.Tables["table"];
            // Keeps only grade rows with pkId up to GradeId; for example, GradeId 3 keeps pkIds 1,
            // 2 and 3.
            this.dv.RowFilter = "pkId<=" + GradeId;
            if (ManageAll == 1)
            {
                set = data.LinkByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize);
                base.turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "link", 0), Config.pageSize, currentUrl, showPage);
            }
            else
            {
                set = data.LinkByBigClassIdAndUserId(GradeId, backGateId, bigClassId, currentPage, pageSize, UserId);
                base.turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, UserId, "link"), Config.pageSize, currentUrl, showPage);
            }
            DataView view = new DataView();
            view.Table = set.Tables["table"];
            // Only rows with IsPicLink=1 are rewritten and shown; other links in the category are
            // filtered out.
            view.RowFilter = "IsPicLink=1";
            foreach (DataRowView view2 in view)
            {
                if (IsOuterLink(view2[2].ToString()))
                {
                    // Single quotes become &#39; after HTML encoding because the src attribute is
                    // single-quoted. The height and width come from columns 15 and 16.
                    view2[2] = "<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='" + HttpUtility.HtmlEncode(view2[2].ToString()).Replace("'", "&#39;") + "' height=" + Convert.ToInt32(view2[15].ToString()) + " width=" + Convert.ToInt32(view2[0x10].ToString()) + " border=0>";
                }
                else
                {
                    view2[2] = ConvertString.htmlString(base.PathPrefix, view2[2].ToString(), Convert.ToInt32(view2[15].ToString()), Convert.ToInt32(view2[0x10].ToString()), Config.uploadUploadFiles);
                }

                // Targets without ":/" are treated as relative and prefixed with PathPrefix.
                if (view2[3].ToString().IndexOf(":/", 0) == -1)
                {
                    view2[3] = base.PathPrefix + view2[3];
                }
            }

            this.linkGrid.DataSource = view;
            this.linkGrid.DataBind();

            // After binding, each row is adjusted. The grade list gets cell 9's value, and the
            // name keeps its full text as a tooltip. The pass, top, edit and delete controls are
            // set up from MenuPurviewData.
            foreach (DataGridItem item2 in linkGrid.Items)
            {
                this.dropDown((DropDownList)item2.FindControl("gradeDrop"), item2.Cells[9].Text.Trim());
                ((HyperLink)item2.FindControl("name")).ToolTip = ((HyperLink)item2.FindControl("name")).Text;
                // Names over 10 characters show their first 9 plus "..."; for example, "Annual
                // Report 2" shows as "Annual Re...".
                if (((HyperLink)item2.FindControl("name")).Text.Length > 10)
                {
                    ((HyperLink)item2.FindControl("name")).Text = ((HyperLink)item2.FindControl("name")).Text.Substring(0, 9) + "...";
                }
                DropDownList list2 = (DropDownList)item2.FindControl("pass");
                DropDownList list3 = (DropDownList)item2.FindControl("isTop");
                LinkButton button = (LinkButton)item2.FindControl("edit");
                CheckBox box = (CheckBox)item2.FindControl("del");

                // The values bound from the data are read back as the current state passed to each
                // list's setup.
                IC.InitStateDropDownList(list2, Convert.ToInt32(list2.SelectedValue), 1, MenuPurviewData);
                IC.InitStateDropDownList(list3, Convert.ToInt32(list3.SelectedValue), 3, MenuPurviewData);
                IC.InitEditLinkButton(button, MenuPurviewData);
                IC.InitDelCheckBox(box, MenuPurviewData);

                button.Enabled = button.Enabled ? this.canManage : false;
            }
        }

        /// <summary>
        /// Walks up the menu tree recursively: column 1 of the menu row is the parent id and column
        /// 2 the name. It stores the name at menuNum, and while the parent is nonzero it raises
        /// menuNum and recurses. Since menuSet has 20 slots, the chain to the root must fit in 20
        /// entries.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet set = new DataSet();
            DataAccess.GetData data = new DataAccess.GetData();
            set = data.MenuByPkId(pkId, 0xf4240);
            int num = Convert.ToInt32(set.Tables["table"].Rows[0][1].ToString());
            this.menuSet[this.menuNum] = set.Tables["table"].Rows[0][2].ToString();
            if (num != 0)
            {
                this.menuNum++;
                this.menuNavBuild(num);
            }
        }

        private void menuNavDataBind()
        {
            this.menuSet = new string[20];
            this.menuNavBuild(this.menuId);
            // Reverses the collected names so the breadcrumb runs from the root down. With menuNum
            // 2 and menuSet {child, parent, root}, the result is {root, parent, child}.
            string[] strArray = new string[this.menuNum + 1];
            for (int i = 0; i < (this.menuNum + 1); i++)
            {
                strArray[i] = this.menuSet[this.menuNum - i];
            }
            this.menuNav.DataSource = strArray;
            this.menuNav.DataBind();
            int num2 = 0;
            // Each item's menuName label takes the name at the same index, matching items to names
            // by order.
            foreach (DataListItem item in this.menuNav.Items)
            {
                ((Label)item.FindControl("menuName")).Text = strArray[num2];
                num2++;
            }
        }

        protected void ok_Click(object sender, EventArgs e)
        {
            base.Response.Redirect(base.PathPrefix + "user/addPiclink.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
        }

        protected void save_Click(object sender, EventArgs e)
        {
            int pkId;
            bool flag;
            string str = "";
            // A row with its del box checked is deleted and its name gathered for the log. Any
            // other row is saved with the values from its lists and priority box.
            foreach (DataGridItem item2 in linkGrid.Items)
            {
                flag = ((CheckBox)item2.FindControl("del")).Checked;
                pkId = Convert.ToInt32(item2.Cells[0].Text);
                string str2 = ((HyperLink)item2.FindControl("name")).Text;
                if (!flag)
                {
                    int check = Convert.ToInt32(((DropDownList)item2.FindControl("pass")).SelectedItem.Value);
                    int grade = Convert.ToInt32(((DropDownList)item2.FindControl("gradeDrop")).SelectedItem.Value);
                    int isTop = Convert.ToInt32(((DropDownList)item2.FindControl("isTop")).SelectedItem.Value);
                    int gate = Convert.ToInt32(((DropDownList)item2.FindControl("gate")).SelectedItem.Value);
                    int result;
                    // A blank or non-numeric priority becomes 0 through TryParse instead of
                    // failing the save.
                    int.TryParse(((TextBox)item2.FindControl("priority")).Text, out result);
                    this.saveRow(pkId, check, grade, isTop, gate, result);
                }
                else
                {
                    this.delRow(pkId);
                    str = str + "<br>" + str2;
                }
            }
            this.SetOperationLog("图片链接管理：保存删除", "操作成功", "保存删除：" + str);
            // The reload URL puts the category id first because bigClassId and menuId read the
            // query string by position, not by key.
            string url = "managePicLink.aspx?type=" + bigClassId + "&menuId=" + menuId;
            base.Response.Redirect(url);
        }

        /// <summary>
        /// Loads the current row for the link and overwrites passed, GradeId, isTop, gate and
        /// priority. The whole row is then written back through ModifyData.link.
        /// </summary>
        private void saveRow(int pkId, int check, int grade, int isTop, int gate, int priority)
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            set = data.LinkByPkId(pkId, GradeId, backGateId);
            DataRow dr = set.Tables["table"].Rows[0];
            dr["passed"] = check;
            dr["GradeId"] = grade;
            dr["isTop"] = isTop;
            dr["gate"] = gate;
            dr["priority"] = priority;
            new DataAccess.ModifyData().link(dr);
        }

        /// <summary>
        /// Reads the first query-string value by position, and menuId reads the second. Any URL
        /// leading here must put the category id first and the menu id second.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                if (base.Request.QueryString.Count != 0)
                {
                    return Convert.ToInt32(base.Request.QueryString[0]);
                }
                return 0;
            }
        }

        /// <summary>
        /// Base URL handed to turnOverPage for the paging links.
        /// </summary>
        private string currentUrl
        {
            get
            {
                return (base.PathPrefix + "user/managePicLink.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
            }
        }

        /// <summary>
        /// A missing or invalid currentPageIndex falls back to page 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int num = Convert.ToInt32(base.Request.QueryString["currentPageIndex"].ToString());
                    return num;
                }
                catch
                {
                    return 1;
                }
            }
        }

        protected int menuId
        {
            get
            {
                if (base.Request.QueryString.Count != 0)
                {
                    return Convert.ToInt32(base.Request.QueryString[1]);
                }
                return 0;
            }
        }
    }
}
