/*
 * Code-behind for a management page that shows one category's question-and-answer message board
 * entries in a paged grid, where staff can review, mark, delete, edit, forward or move them.
 * Page_Load stores menu rights in canManage, then on first load binds a breadcrumb built by
 * walking parent menus, and a grid page whose text columns are passed through FilterJavaScript.
 * The save button writes each row's dropdown settings back or deletes checked rows. The move
 * button reassigns checked rows to a category and menu read from hidden fields, and both buttons
 * log the action and redirect back. Category and menu IDs come from query string positions, and an
 * authority query value equal to an MD5 hash of "hasEditRightsOn" plus the category ID switches
 * the grid into a restricted mode.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;

using System.Web.UI.WebControls;

namespace web.User
{
    public class manageaskAnswer : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataList menuNav;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.Label showPage;
        protected System.Web.UI.WebControls.Button save;
        protected System.Web.UI.WebControls.Button cancel;
        protected System.Web.UI.WebControls.Button ok;
        protected System.Web.UI.WebControls.Button btnMove;
        protected HiddenField MoveTargetBigClassID;
        protected HiddenField MoveTargetMenuID;
        protected Button MoveSaveButton;

        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Set through authorizationUser only when a menu ID is present and no accountName is
        /// given; otherwise it stays false, which disables the add button and each edit link in
        /// newsGridDataBind, unless restricted mode turns edit back on.
        /// </summary>
        private bool canManage;
        private bool _IsForward = false;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            ret = Request.Url.ToString();
            if (menuId != 0 && AccountName == "")
            {
                //栏目是否有编辑权限
                authorizationUser(menuId, ref canManage);
            }
           

            // The argument-less delRubbishFiles runs on every request, postbacks included, before
            // the first-load binding.
            delRubbishFiles();
            if (!IsPostBack)
            {

                // Redirects away only when no category ID is found and the authority value differs
                // from the hash built with 0; whenever a category ID is present, the page binds.
                if ((bigClassId == 0 && Authority != FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5")))
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");

                }
                else
                {
                    //菜单栏数据绑定
                    menuNavDataBind();
                    //留言本数据绑定
                    newsGridDataBind(currentPageIndex);
                    // AccountID is 0 when the userId query value is missing or not a number.
                    Session["AccountId"] = AccountID;
                }

            }
        }

        protected int bigClassId
        {
            get
            {
                // Values are read by position, not by key, and only when the query string has 2, 3
                // or 5 entries; for ?type=7&menuId=12, as the redirects below build it, this
                // returns 7, while a query with 4 entries gives 0.
                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3 || Request.QueryString.Count == 5)
                {
                    return (Convert.ToInt32(Request.QueryString[0]));
                }
                else
                {
                    return 0;
                }
            }
        }

        protected int TemplateID
        {
            get
            {
                DataAccess.GetData gd = new DataAccess.GetData();
                DataSet ds = gd.GetTemplateByMenuId(menuId);
                // Rows[0] throws when the menu has no template row; the only caller wraps it in a
                // try, so the move button then stays enabled without its click script.
                DataRow dr = ds.Tables[0].Rows[0];
                return Convert.ToInt32(dr["templateId"]);
            }
        }

        protected int menuId
        {
            get
            {
                // Second value by position, under the same entry-count rule as bigClassId.
                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3 || Request.QueryString.Count == 5)
                {
                    Request.QueryString[1].ToString();
                    return (Convert.ToInt32(Request.QueryString[1]));
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    // A missing key throws on ToString and a non-numeric value throws in
                    // Convert.ToInt32; both fall back to page 1.
                    int a = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return a;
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
                // Base URL handed to turnOverPage for the paging links.
                return (PathPrefix + "user/manageaskAnswer.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
            }
        }

        public bool IsForward
        {
            get
            {
                return (_IsForward);
            }
            set
            {
                _IsForward = value;
            }
        }

        //得到转办信息的权限
        public string Authority
        {
            get
            {
                try
                {
                    // A missing key gives an empty string; the page compares this value with the
                    // MD5 hash of "hasEditRightsOn" plus the category ID to decide on restricted
                    // mode.
                    return Request.QueryString["authority"].ToString();
                }
                catch (Exception ed)
                {
                    return "";
                }
            }
        }
        //接收email地址传递过来的参数
        public string AccountName
        {
            get
            {
                try
                {
                    // Empty when absent; a non-empty value skips the authorizationUser call in
                    // Page_Load and is passed to MessageForwardUserCount for the paging total.
                    return (Request.QueryString["accountName"].ToString());
                }
                catch (Exception ed)
                {
                    return "";
                }
            }
        }
        public int AccountID
        {
            get
            {
                try
                {
                    return (Convert.ToInt32(Request.QueryString["userId"].ToString()));
                }
                catch (Exception ed)
                {
                    return 0;
                }
            }
        }

        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base initialization, so the grid's ItemCommand
            // handler is attached before the control tree initializes.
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
        /// 留言本数据绑定方法
        /// </summary>
        /// <param name="currentPage">当前页信息，由翻页控件实现</param>		
        private void newsGridDataBind(int currentPage)
        {
            try
            {
                // The add button starts from what IC.InitAddButton sets from MenuPurviewData, and
                // it stays enabled only if canManage is also true.
                IC.InitAddButton(ok, MenuPurviewData);
                ok.Enabled = ok.Enabled ? canManage : false;
                if (MenuPurviewData.CanDelete == true)
                {
                    btnMove.Enabled = true;
                    // The client handler calls MoveSave with the template ID and menu ID and
                    // returns false, so the button does not post back by itself; any exception
                    // here, for example from TemplateID, is swallowed.
                    btnMove.Attributes["onclick"] = "javascript:MoveSave(" + TemplateID.ToString() + ", " + menuId + ");return false;";
                }
                else
                {
                    btnMove.Enabled = false;
                }
            }
            catch (Exception)
            { }
            //读取web.config中得到是否可以显示 转办 按钮
            try
            {
                // IsForward stays false when the IsForward app setting is missing or is not a
                // boolean.
                IsForward = bool.Parse(ConfigurationSettings.AppSettings["IsForward"].ToString());

            }
            catch (Exception exp)
            {

            }
            DataSet ds = new DataSet();
            DataSet gradeDs = new DataSet();
            //获得信息
            DataAccess.GetData read = new DataAccess.GetData();
            //获得级别
            DataAccess.GetData gradeRead = new DataAccess.GetData();
            gradeDs = gradeRead.Grade();
            dv = new DataView();
            dv.Table = gradeDs.Tables["table"];
            // The public dv keeps only grade rows whose pkId is at most the current GradeId.
            dv.RowFilter = "pkId<=" + this.GradeId;
            // The same page of rows is loaded whatever ManageAll is; only the total given to
            // turnOverPage differs, coming from MessageForwardUserCount filtered by AccountName
            // when Authority matches the hash, and from newsBigClassIdCount otherwise.
            if (ManageAll == 1)
            {
                ds = read.MessageBoardByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize);
                if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    turnOverPage(currentPageIndex, DataAccess.ModifyData.MessageForwardUserCount(bigClassId, GradeId, GateId, "messageBoard", 0, AccountName), webBase.Config.pageSize, currentUrl, showPage);

                }
                else
                {
                    turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "messageBoard", 0), webBase.Config.pageSize, currentUrl, showPage);
                }
            }
            else
            {
                ds = read.MessageBoardByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize);
                if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    turnOverPage(currentPageIndex, DataAccess.ModifyData.MessageForwardUserCount(bigClassId, GradeId, GateId, "messageBoard", 0, AccountName), webBase.Config.pageSize, currentUrl, showPage);

                }
                else
                {
                    turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "messageBoard", 0), webBase.Config.pageSize, currentUrl, showPage);
                }
            }
            // Columns are rewritten in place on the default view before binding, so the grid
            // receives the filtered text.
            DataView dv1 = ds.Tables[0].DefaultView;
            foreach (DataRowView dr in dv1)
            {
                dr["title"] = FilterJavaScript(dr["title"].ToString());
                dr["author"] = FilterJavaScript(dr["author"].ToString());
                dr["tel"] = FilterJavaScript(dr["tel"].ToString());
                dr["homePage"] = FilterJavaScript(dr["homePage"].ToString());
                dr["content"] = FilterJavaScript(dr["content"].ToString());
                dr["reContent"] = FilterJavaScript(dr["reContent"].ToString());
                //回复人
                dr["userName"] = FilterJavaScript(dr["userName"].ToString());
            }
            newsGrid.DataSource = dv1;

            newsGrid.DataBind();
            //对datalist.iten中的控件进行相应的初始化			
            foreach (DataGridItem dgi in newsGrid.Items)
            {
                // The text of cell 11 is handed to dropDown along with the row's gradeDrop list.
                this.dropDown((DropDownList)dgi.FindControl("gradeDrop"), dgi.Cells[11].Text.Trim());
                ((HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((HyperLink)dgi.FindControl("intactTitle")).Text;
                // The full title goes into the tooltip, and titles longer than 10 characters are
                // cut to their first 9 plus "..."; a 12-character title shows 9 characters and the
                // ellipsis, while a 10-character title stays whole.
                if (((HyperLink)dgi.FindControl("intactTitle")).Text.Length > 10)
                {
                    ((HyperLink)dgi.FindControl("intactTitle")).Text = ((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }
                DropDownList pass = (DropDownList)dgi.FindControl("pass");
                DropDownList isTop = (DropDownList)dgi.FindControl("isTop");
                LinkButton edit = (LinkButton)dgi.FindControl("edit");
                CheckBox del = (CheckBox)dgi.FindControl("del");
                LinkButton forward = (LinkButton)dgi.FindControl("forward");
                // Each try block swallows its own exceptions, so a failure skips only the rest of
                // that block, and the loop goes on with the next row.
                try
                {
                    // Both state lists start from their bound selected value, with type code 1 for
                    // pass and 3 for isTop.
                    IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
                    IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
                    IC.InitEditLinkButton(edit, MenuPurviewData);
                }
                catch (Exception exx)
                {
                }

                try
                {
                    IC.InitDelCheckBox(del, MenuPurviewData);
                    // Cell 5 shows 未回复 (unanswered) when the row's ContentLabel is blank, and 已回复
                    // (answered) otherwise.
                    if (((Label)dgi.FindControl("ContentLabel")).Text.Trim() == "")
                    {
                        dgi.Cells[5].Text = "未回复";
                    }
                    else
                    {
                        dgi.Cells[5].Text = "已回复";
                    }
                    edit.Enabled = edit.Enabled ? canManage : false;
                }
                catch (Exception xx)
                {
                }

                // In restricted mode, edit and delete are forced on for each row, while forward
                // and the page-level save, cancel, add and move buttons are turned off, overriding
                // the permission-based settings above; because this runs per row, an empty grid
                // leaves the page buttons as set earlier.
                if ((Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5")))
                {
                    edit.Enabled = true;
                    del.Enabled = true;
                    forward.Enabled = false;
                    save.Enabled = false;
                    cancel.Enabled = false;
                    ok.Enabled = false;
                    btnMove.Enabled = false;

                }
            }
        }


        /// <summary>
        /// 菜单栏信息级联生成方法
        /// </summary>
        /// <param name="pkId">栏目在数据库中的编码</param>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            int bigClassId;
            DataAccess.GetData read = new DataAccess.GetData();
            ds = read.MenuByPkId(pkId, 1000000);
            // Column 1 of the first row is the parent menu ID and column 2 is the name, and the
            // walk recurses upward until it reaches a parent of 0; for menu 12 under 5 under the
            // root, menuSet ends as [name of 12, name of 5] with menuNum at 1. A chain longer than
            // 20 would run past the array size set in menuNavDataBind, and a missing row throws.
            bigClassId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
            if (bigClassId == 0)
            {
                return;
            }
            else
            {
                menuNum++;
                menuNavBuild(bigClassId);
            }
        }
        /// <summary>
        /// 菜单栏信息分配方法
        /// </summary>	
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);
            // Reverses the collected names so the top-most menu comes first; with menuNum 1,
            // newMenu is [menuSet[1], menuSet[0]].
            string[] newMenu = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                newMenu[i] = menuSet[menuNum - i];
            }
            menuNav.DataSource = newMenu;
            menuNav.DataBind();
            int j = 0;
            // Each item's label is set by index because the data source is a plain string array.
            foreach (DataListItem dli in menuNav.Items)
            {
                ((Label)dli.FindControl("menuName")).Text = newMenu[j];
                j++;
            }
        }
        /// <summary>
        /// 添加按钮事件处理方法
        /// </summary>
        ///<param name="sender">事件参数</param>
        ///<param name="e">事件参数</param>
        protected void ok_Click(object sender, System.EventArgs e)
        {
            string localPath = PathPrefix + "user/addMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&IsAskAnswer=" + 1;
            Response.Redirect(localPath);
        }
        /// <summary>
        /// 保存按钮事件处理方法
        /// </summary>
        ///	<param name="sender">事件参数</param>
        ///	<param name="e">事件参数</param>
        protected void save_Click(object sender, System.EventArgs e)
        {
            int pkId, pass, isSecrecy, grade, isTop, gate;
            string strDeleted = "";
            bool del;
            string strTitle;
            // Each row is either updated from its five dropdowns or, when its del box is checked,
            // deleted with its title added to the log text; saveRow and delRow both reload the row
            // by the pkId taken from cell 0.
            foreach (DataGridItem dgi in newsGrid.Items)
            {
                del = ((CheckBox)dgi.FindControl("del")).Checked;
                pkId = Convert.ToInt32(dgi.Cells[0].Text);
                strTitle = ((HyperLink)dgi.FindControl("intactTitle")).Text;
                if (del == false)
                {
                    //下面是保存按钮下的其余动作
                    pass = Convert.ToInt32(((DropDownList)dgi.FindControl("pass")).SelectedItem.Value);
                    isSecrecy = Convert.ToInt32(((DropDownList)dgi.FindControl("isSecrecy")).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)dgi.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)dgi.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)dgi.FindControl("gate")).SelectedItem.Value);
                    //修改记录内容
                    saveRow(pkId, isSecrecy, pass, grade, isTop, gate);
                }
                else
                {
                    //删除指定记录
                    delRow(pkId);
                    strDeleted += "<br>" + strTitle;
                }
            }
            // The log entry is written even when no row was deleted, in which case strDeleted is
            // empty.
            SetOperationLog("留言本管理：保存删除", "操作成功", "保存删除：" + strDeleted);
            // The redirect uses the key type, but bigClassId reads by position, so the category ID
            // still carries over to the reloaded page.
            string localPath = "manageaskAnswer.aspx" + "?type=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(localPath);
        }
        /// <summary>
        /// 保存指定记录方法
        /// </summary>
        ///	<param name="pkId">栏目在数据库中的编码</param>
        ///<param name="isSecrecy">是否匿名</param>
        ///<param name="pass">审核情况</param>
        ///	<param name="grade">发件人级别</param>
        ///	<param name="isTop">置顶情况</param>
        ///	<param name="gate">发布渠道</param>
        private void saveRow(int pkId, int isSecrecy, int pass, int grade, int isTop, int gate)
        {
            //得到原来的文本指定记录然后赋新值最后加以保存
            DataAccess.GetData read = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // Reloads the stored row, so only these five columns are changed on the loaded row
            // before it is passed to the write.
            ds = read.MessageBoardByPkId(pkId, this.GradeId, backGateId);
            // Rows[0] throws when the lookup returns no row for this pkId.
            DataRow dr = ds.Tables["table"].Rows[0];
            dr["isSecrecy"] = isSecrecy;
            dr["checked"] = pass;
            dr["gradeId"] = grade;
            dr["isTop"] = isTop;
            dr["gate"] = gate;
            DataAccess.ModifyData write = new DataAccess.ModifyData();
            write.MessageBoard(dr);
        }
        /// <summary>
        /// 删除指定记录方法
        /// </summary>
        ///	<param name="pkId">栏目在数据库中的编码</param>       
        private void delRow(int pkId)
        {
            DataAccess.GetData read = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = read.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow dr = ds.Tables["table"].Rows[0];

            // Content is read before the delete, while the row still exists, and is then passed to
            // delRubbishFiles.
            string fcontent = dr["content"].ToString();
            DataAccess.DeleteData del = new DataAccess.DeleteData();
            del.MessageBoard(pkId);

            delRubbishFiles(fcontent);

        }
        /// <summary>
        /// 编辑、转办按钮事件处理方法
        /// </summary>
        ///	<param name="source">事件参数</param>
        ///	<param name="e">事件参数</param>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            string localPath;
            // Cell 0 holds the row key for both commands.
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            switch (e.CommandName)
            {
                case "edit":
                    localPath = (PathPrefix + "user/addMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId + "&IsAskAnswer=" + 1 + "&authority=" + Authority);
                    // When Authority matches, the hash is appended a second time, so the URL
                    // carries the authority key twice.
                    if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                    {
                        localPath = localPath + "&authority=" + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5");
                    }
                    Session["edit"] = true;
                    break;
                case "forward":
                    localPath = (PathPrefix + "user/forwardMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId);
                    Session["forward"] = true;
                    break;
                default:
                    // Any other command name leaves the path empty and still reaches the redirect.
                    localPath = "";
                    break;
            }
            Response.Redirect(localPath);
        }

        protected void MoveSaveButton_Click(object sender, EventArgs e)
        {
            // Rights are checked again on postback; without CanDelete, a script alert is written
            // and no row moves.
            if (MenuPurviewData == null || MenuPurviewData.CanDelete != true)
            {
                Response.Write("<script>alert('对不起,您没有权限进行此操作!');history.go(-1);</script>");
                return;
            }
            int pkId;
            bool del;
            int targetBigClassID = 0;
            int targetMenuID = 0;

            bool isNum1 = int.TryParse(MoveTargetBigClassID.Value.Trim(), out targetBigClassID);
            bool isNum2 = int.TryParse(MoveTargetMenuID.Value.Trim(), out targetMenuID);

            // Both hidden fields must parse as integers; otherwise an alert is written and no row
            // is touched.
            if (!(isNum1 && isNum2))
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }

            string strDeleted = "";

            foreach (DataGridItem dgi in newsGrid.Items)
            {
                // Rows are picked by their mov checkbox, which is separate from the del box that
                // save_Click uses.
                del = ((CheckBox)dgi.FindControl("mov")).Checked;
                pkId = Convert.ToInt32(dgi.Cells[0].Text);
                if (del)
                {
                    //修改记录内容
                    saveRow(pkId, targetBigClassID, targetMenuID, ref strDeleted);
                }
            }

            // A log entry is written only when at least one row was moved.
            if (strDeleted != "")
            {
                SetOperationLog("问答留言管理：移动操作", "操作成功", "移动操作：" + strDeleted);
            }

            string localPath = "manageaskAnswer.aspx" + "?type=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(localPath);
        }

        private void saveRow(int pkId, int bci, int mi, ref string str)
        {
            //得到原来的文本指定记录然后赋新值最后加以保存
            DataAccess.GetData read = new DataAccess.GetData();
            DataSet ds = new DataSet();

            // Loads the stored row, replaces only bigClassId and MenuId, writes the row back, then
            // appends its title to the caller's log text through the ref parameter.
            ds = read.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow dr = ds.Tables["table"].Rows[0];

            dr["bigClassId"] = bci;
            dr["MenuId"] = mi;
            DataAccess.ModifyData write = new DataAccess.ModifyData();
            write.MessageBoard(dr);

            str += "<br>" + dr["title"].ToString();
        }
    }
}
