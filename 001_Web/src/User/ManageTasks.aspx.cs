/*
 * Drives a page for managing topic application records (Tasks): a filtered, paged list, creation
 * of a record, editing of its basic fields, a ten-step detail form and two review stages.
 * Page_Load copies the user's menu permissions and the clamped paging values into fields on every
 * request. On a first visit, Initialize then picks the action from the "ac" query value and the
 * form step from "step". Most postback click handlers re-read the record through the Task
 * property, check the copied permission flags and often Tasks.OnStatusCanModify, then save through
 * Tasks.Update. Outcomes are reported by writing a small script that alerts and goes back, or
 * redirects to ManageTasks.aspx with the page, record and search parameters rebuilt from the query
 * string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Common;
using DataAccess;
using webBase;

using DataAccess.Model.Task;
using Enum = DataAccess.Model.Task.Enum;

namespace web.User
{
    // 关于课题申报部分值约定，参见枚举类型：DataAccess.Model.Task.Enum

    public partial class ManageTasks : UserPageBase
    {


        /// <summary>
        /// 各主页面通用的导航系统，按照网站规划，从左到右按级显示本栏目的上级记录，一直到根栏目
        /// </summary>
        protected string[] menuSet;

        /// <summary>
        /// 从栏目总数的统计，与数据库中menu里的累计数，不具有一致性
        /// </summary>
        protected int menuNum;

        public DataView dv;

        /// <summary>
        /// 栏目管理权限
        /// </summary>
        private bool canManage;

        /// <summary>
        /// Rows of the current list page, filled only by List() from the deserialized result of
        /// Tasks.List; it stays null for every other action.
        /// </summary>
        public Tasks[] _tasks;
        /// <summary>
        /// Record being edited, set only in the "edd" branch of Initialize; EigthEdit and NinthEdit
        /// read it from here rather than fetching it again.
        /// </summary>
        public Tasks _task;
        /// <summary>
        /// Page number from PageIndex, already clamped to 1..1000; it is copied into the redirect
        /// URLs the handlers write, so the user returns to the same list page.
        /// </summary>
        public int _pn;
        /// <summary>
        /// Page size from PageSize (1..100, otherwise Config.pageSize); passed to Tasks.List and
        /// carried in the "ps" parameter by Delete and Audit.
        /// </summary>
        public int _ps;
        /// <summary>
        /// Total rows and total pages, both returned through out parameters of Tasks.List in
        /// List(); they stay 0 for other actions.
        /// </summary>
        public int _recordCount;
        public int _pageCount;

        /// <summary>
        /// Permission flags, all false until Page_Load copies them from MenuPurviewData. Because
        /// Page_Load runs before postback click events in the page lifecycle, the click handlers
        /// can test them directly.
        /// </summary>
        public bool canEdit = false;
        public bool canAdd = false;
        public bool canDelete = false;
        public bool manageAll = false;
        public bool totalGroupTasksAudit = false;
        public bool leadingGroupTasksAudit = false;
        public bool tasksOver = false;

        /// <summary>
        /// 主流程网页代码，初始化加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A UserId of 0 means no signed-in user; Response.Redirect with only a URL ends the
            // request, so nothing below runs for anonymous visitors.
            if (this.UserId == 0)
                Response.Redirect("~/User/login.aspx");

            ret = Request.Url.ToString();
            // canManage is filled only through this call, so with a menuId of 0 it keeps its
            // default of false.
            if (this.menuId != 0)
            {
                authorizationUser(this.menuId, ref canManage);
            }

            //删除UserHandler目录下的实时缩略图,和EditorUploadHandler目录下的编辑器的实时文件
            base.delRubbishFiles();

            // Paging values are read once here so the list query and the redirect URLs built later
            // use the same clamped numbers.
            _pn = PageIndex;
            _ps = PageSize;
            canEdit = MenuPurviewData.CanEdit;
            canAdd = MenuPurviewData.CanAdd;
            canDelete = MenuPurviewData.CanDelete;
            // ManageAll is numeric: any nonzero value grants access to all users' records, both in
            // the Task property and in the list Condition; 0 limits the user to their own records.
            manageAll = MenuPurviewData.ManageAll == 0 ? false : true;
            totalGroupTasksAudit = MenuPurviewData.TotalGroupTasksAudit;
            leadingGroupTasksAudit = MenuPurviewData.LeadingGroupTasksAudit;
            tasksOver = MenuPurviewData.TasksOver;

            // Initialize runs only on the first request; on postbacks the clicked button's handler
            // does the work and the action dispatch is skipped.
            if (!Page.IsPostBack)
            {
                // bigClassId here is the inherited value, not the BigClassId property of this
                // class. When it is 0 the user is sent to manageInfos.aspx, and because that
                // redirect ends the request, Initialize is not reached.
                if (this.bigClassId != 0)
                    menuNavDataBind();
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }
                Initialize();
            }
        }

        /// <summary>
        /// Publishes the paging and search state to the browser as a script object, then runs the
        /// action named by the "ac" query value; after the switch it shows the add button according
        /// to canAdd.
        /// </summary>
        private void Initialize()
        {
            //将分页参数、用户参数、查询参数添加到客户端
            string strQueryScript = "<script lanague=\"javascript\" type=\"text/javascript\">" +
                "query = {bigClassID: " + this.BigClassId.ToString() +
                ", menuID: " + this.menuId.ToString() +
                ", currentPageIndex: " + this._pn.ToString() +
                ", query:\"" + this.Query + "\"};" +
                "</script>";

            // The script is registered under the key "query" for this page type, and ASP.NET emits
            // a startup script only once per type and key. Query is placed inside double quotes
            // here, with its apostrophes already turned into %27 by the Query property.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "query", strQueryScript);
            // "ls" calls List, "del" Delete, "ed" Edit, "edd" the stepwise detail form, "ds" and
            // "over" Audit, and "add" shows the blank add form. A missing "ac" yields "ls"; any
            // other value shows nothing but the add button.
            switch (this.AC)
            {
                case "ls":
                    List();
                    break;
                case "del":
                    Delete();
                    break;
                case "ed":
                    // Task is read here and again by EditSave_Click on the postback; each read
                    // queries the database.
                    Edit(this.Task);
                    break;

                case "edd":
                    #region 修改动作，分步填写表单和加载数据
                    // The record is fetched once into _task so the step code, the nav flags below
                    // and EigthEdit/NinthEdit all use the same object. A null result covers both a
                    // missing tid and a record owned by someone else when manageAll is off.
                    _task = this.Task;
                    if (_task == null)
                    {
                        // Response.End stops the request here, so the browser just steps back in
                        // history and nothing below runs.
                        Response.Write("<html><head><script>history.go(-1);</script></head></html>");
                        Response.End();
                        return;
                    }
                    EditContainer.Visible = true;
                    // Step comes from the "step" query value, defaulting to "0". Steps 2, 3 and 6
                    // only reveal their container, and none of their fields are filled in this
                    // switch. An unknown step shows only EditContainer.
                    switch (this.Step)
                    {
                        case "0":
                            ViewContainer.Visible = true;
                            // Step 0 loads the TaskDetail user control and hands it its parameters
                            // through its "itemParameters" text box in the form "tid=<task
                            // id>@id=<control client id>". For task 15 and client id ctl05 the
                            // text is "tid=15@id=ctl05".
                            Control ctlTaskDetail = Page.LoadControl("../Module/TaskDetail.ascx");
                            ViewDetailContainer.Controls.Add(ctlTaskDetail);
                            ((TextBox)ctlTaskDetail.FindControl("itemParameters")).Text = "tid=" + _task.ID.ToString() +
                                "@id=" + ctlTaskDetail.ClientID.ToString();
                            break;
                        case "1":
                            TasksContainer.Visible = true;
                            FirstEdit(_task);
                            break;
                        case "2":
                            RelatedResearchResultsContainer.Visible = true;
                            break;
                        case "3":
                            ResearchUndertakensContainer.Visible = true;
                            break;
                        case "4":
                            DesignVerificationIssuesContainer.Visible = true;
                            TxtDesignVerificationIssues.Text = _task.DesignVerificationIssues;
                            break;
                        case "5":
                            CompletedTheFeasibilityAnalysisContainer.Visible = true;
                            TxtCompletedTheFeasibilityAnalysis.Text = _task.CompletedTheFeasibilityAnalysis;
                            break;
                        case "6":
                            SixthContainer.Visible = true;
                            break;
                        case "7":
                            ApplyDepartmentContainer.Visible = true;
                            TxtTaskApplyDepartmentViews.Text = _task.TaskApplyDepartmentViews;
                            TxtTaskApplyDepartmentViewsUserName.Text = _task.ADUserName2;
                            // Dates are shown as yyyy-MM-dd, a text format the save handlers later
                            // read back with DateTime.TryParse.
                            TxtTaskApplyDepartmentViewsUserNameTime.Text = _task.ADUserName2Time.ToString("yyyy-MM-dd");
                            break;
                        case "8":
                            // Steps 8 and 9 fill the review forms; EigthEdit and NinthEdit end the
                            // request with an alert when the user lacks the matching audit
                            // permission.
                            TotalGroupViewsContainer.Visible = true;
                            //审核菜单是否可以显示
                            EigthEdit();
                            break;
                        case "9":
                            LeadingGroupViewsContainer.Visible = true;
                            //审核菜单是否可以显示
                            NinthEdit();
                            break;
                    }

                    // 传入编辑中的课题编号
                    string strTaskScript = "<script lanague=\"javascript\" type=\"text/javascript\">" +
                        "_task = {ID: " + _task.ID.ToString() +
                        "};</script>";
                    // Exposes the record ID to client script under the key "task", separate from
                    // the "query" script registered earlier.
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "task", strTaskScript);

                    // 标记课题各信息是否填写完整
                    if (totalGroupTasksAudit)
                    {
                        // 提交后显示审批菜单
                        if ((_task.Status == Enum.TaskStatus.退回 ||
                            _task.Status == Enum.TaskStatus.提交 ||
                            _task.Status == Enum.TaskStatus.教务处审批 ||
                            _task.Status == Enum.TaskStatus.校领导审批 ||
                            _task.Status == Enum.TaskStatus.予会审批))
                        {
                            // The total-group review entry appears only for users with
                            // TotalGroupTasksAudit, and only when the status is one of the five
                            // listed above.
                            TotalGroupNav.Visible = true;
                        }
                    }
                    if (leadingGroupTasksAudit)
                    {
                        // 提交后显示审批菜单
                        if (_task.Status == Enum.TaskStatus.予会审批 ||
                            _task.Status == Enum.TaskStatus.教务处审批)
                        {
                            // The leading-group entry needs LeadingGroupTasksAudit and a status of
                            // 予会审批 or 教务处审批; the latter is what TGVSave_Click sets when the total
                            // group agrees.
                            LeadingGroupNav.Visible = true;
                        }
                    }
                    // Each nav link gets the completeIcon class when its section has content. Step
                    // 1 counts as complete when bit 2 of Integrity is set, which FirstSave_Click
                    // does after a successful save, and Participants is non-empty. For example,
                    // Integrity 3 gives 3 & 2 = 2, so it passes.
                    if ((_task.Integrity & 2) > 0 && _task.Participants.Length > 0)
                    {
                        FirstNav.Attributes.Add("class", "completeIcon");
                    }
                    if (_task.RelatedResearchResults.Length > 0)
                    {
                        SecondNav.Attributes.Add("class", "completeIcon");
                    }
                    if (_task.ResearchUndertakens.Length > 0)
                    {
                        ThirdNav.Attributes.Add("class", "completeIcon");
                    }
                    if (!string.IsNullOrEmpty(_task.DesignVerificationIssues))
                    {
                        FourthNav.Attributes.Add("class", "completeIcon");
                    }
                    if (!string.IsNullOrEmpty(_task.CompletedTheFeasibilityAnalysis))
                    {
                        FifthNav.Attributes.Add("class", "completeIcon");
                    }
                    // Step 6 needs both MainResults and FinalResearchResults to be non-empty.
                    if (_task.MainResults.Length > 0 && _task.FinalResearchResults.Length > 0)
                    {
                        SixthNav.Attributes.Add("class", "completeIcon");
                    }
                    if (!string.IsNullOrEmpty(_task.TaskApplyDepartmentViews))
                    {
                        SeventhNav.Attributes.Add("class", "completeIcon");
                    }
                    // Steps 8 and 9 are marked from the status alone: step 8 for any of these four
                    // statuses, and step 9 only for 校领导审批, the status LGVSave_Click sets when the
                    // leading group agrees.
                    if ((_task.Status == Enum.TaskStatus.教务处审批 ||
                            _task.Status == Enum.TaskStatus.校领导审批 ||
                            _task.Status == Enum.TaskStatus.予会审批 ||
                            _task.Status == Enum.TaskStatus.结题))
                    {
                        EighthNav.Attributes.Add("class", "completeIcon");
                    }
                    if (_task.Status == Enum.TaskStatus.校领导审批)
                    {
                        NinthNav.Attributes.Add("class", "completeIcon");
                    }
                    break;
                #endregion
                case "ds":
                    // Both actions go through Audit with the target status, and Audit applies
                    // different permission and completeness rules to each.
                    Audit(Enum.TaskStatus.提交);
                    break;
                case "over":
                    Audit(Enum.TaskStatus.结题);
                    break;
                case "add":
                    #region 添加动作
                    AddContainer.Visible = true;
                    AddSave.Visible = true;
                    #endregion
                    break;
                default:
                    break;
            }
            // Runs after any action that did not end the response early, so the add button follows
            // canAdd whatever the action was.
            AddButtonBox.Visible = this.canAdd;
        }

        /// <summary>
        /// Prepares the leading-group review form from _task: reviewer name, date, decision and
        /// comments. The decision list is set to "同意" for 校领导审批 or 结题 and to "不同意" otherwise. Both
        /// values must therefore exist among the list's items, because setting SelectedValue to an
        /// absent value throws.
        /// </summary>
        private void NinthEdit()
        {
            if (!this.leadingGroupTasksAudit)
            {
                Response.Write("<html><head><script>alert('对不起,您无权审核课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (_task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            TxtLeadingGroupViewsUserName.Text = _task.LeadingGroupViewsUserName;
            TxtLeadingGroupViewsUserNameTime.Text = _task.LeadingGroupViewsUserNameTime.ToString("yyyy-MM-dd");
            if (_task.Status == Enum.TaskStatus.校领导审批
                || _task.Status == Enum.TaskStatus.结题)
            {
                TxtLGVStatus.SelectedValue = "同意";
            }
            else
            {
                TxtLGVStatus.SelectedValue = "不同意";
            }
            TxtLeadingGroupViews.Text = _task.LeadingGroupViews;
        }

        /// <summary>
        /// Prepares the total-group review form the same way as NinthEdit. Here "同意" is chosen for
        /// 教务处审批, 校领导审批, 予会审批 or 结题, and "不同意" for any other status.
        /// </summary>
        private void EigthEdit()
        {
            if (!this.totalGroupTasksAudit)
            {
                Response.Write("<html><head><script>alert('对不起,您无权审核课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (_task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            TxtTotalGroupUserName.Text = _task.TotalGroupViewsUserName;
            TxtTotalGroupUserNameTime.Text = _task.TotalGroupViewsUserNameTime.ToString("yyyy-MM-dd");
            if (_task.Status == Enum.TaskStatus.教务处审批
                || _task.Status == Enum.TaskStatus.校领导审批
                || _task.Status == Enum.TaskStatus.予会审批
                || _task.Status == Enum.TaskStatus.结题)
            {
                TxtTGVStatus.SelectedValue = "同意";
            }
            else
            {
                TxtTGVStatus.SelectedValue = "不同意";
            }
            TxtTotalGroupViews.Text = _task.TotalGroupViews;
        }

        /// <summary>
        /// 第一步申报书表格修改
        /// </summary>
        /// <param name="task">课题</param>
        private void FirstEdit(Tasks task)
        {
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            // Drop-down lists are bound to their enum tables before any SelectedValue is assigned
            // below, because a selected value can only match an item that already exists. EnumList
            // supplies each member's integer value, which matches the ((int)value).ToString() text
            // used further down.
            TxtRPNational.DataSource = this.EnumList<Enum.National>();
            TxtRPNational.DataBind();
            TxtRPTitle.DataSource = this.EnumList<Enum.Title>();
            TxtRPTitle.DataBind();
            TxtRPPositions.DataSource = this.EnumList<Enum.Positions>();
            TxtRPPositions.DataBind();
            TxtRPEducation.DataSource = this.EnumList<Enum.Education>();
            TxtRPEducation.DataBind();
            TxtPATitle.DataSource = this.EnumList<Enum.Title>();
            TxtPATitle.DataBind();
            TxtPAPosition.DataSource = this.EnumList<Enum.Positions>();
            TxtPAPosition.DataBind();
            TxtPAEducation.DataSource = this.EnumList<Enum.Education>();
            TxtPAEducation.DataBind();
            TxtResponsiblePersons.Text = task.ResponsiblePersons;
            // Enum fields are selected by their integer value as text; a stored value of 2 selects
            // the item whose value is "2".
            TxtRPSex.SelectedValue = ((int)task.RPSex).ToString();
            TxtRPNational.SelectedValue = ((int)task.RPNational).ToString();
            TxtRPBirthday.Text = task.RPBirthday.ToString("yyyy-MM-dd");
            TxtRPPositions.SelectedValue = ((int)task.RPPositions).ToString();
            TxtRPTitle.SelectedValue = ((int)task.RPTitle).ToString();
            TxtRPExpertise.Text = task.RPExpertise;
            TxtRPEducation.SelectedValue = ((int)task.RPEducation).ToString();
            TxtRPWorkDepartment.Text = task.RPWorkDepartment;
            TxtRPAddress.Text = task.RPAddress;
            TxtRPPostCode.Text = task.RPPostCode;
            TxtRPPhone.Text = task.RPPhone;
            TxtRPEmail.Text = task.RPEmail;
            // FinalResultsExpected is stored as one integer whose bits map to the check boxes;
            // InitCheckBoxList turns it back into checked items.
            InitCheckBoxList(TxtFinalResultsExpected, (int)task.FinalResultsExpected);
        }

        /// <summary>
        /// Creates a draft record from the add form. Only canAdd is checked; there is no ownership
        /// or status check because the record is new. On any failure a script alerts and steps
        /// back.
        /// </summary>
        protected void AddSave_Click(object sender, EventArgs e)
        {
            if (!this.canAdd)
            {
                Response.Write("<html><head><script>alert('对不起,您无权添加课题!');history.go(-1);</script></head></html>");
                return;
            }
            string no = TxtNo.Text.Trim();
            string title = TxtTitle.Text.Trim();
            string department = TxtDepartment.Text.Trim();
            DateTime dt;
            // An empty or unparsable join time falls back to the current time rather than
            // rejecting the form.
            if (!DateTime.TryParse(TxtJoinTime.Text.Trim(), out dt))
            {
                dt = DateTime.Now;
            }
            // Title and department are required; NO may be empty.
            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(department))
            {
                Response.Write("<html><head><script>alert('信息填写不完整,请更正后再提交!');history.go(-1);</script></head></html>");
                return;
            }

            Tasks task = new Tasks();
            task.NO = no;
            task.Title = title;
            task.Department = department;
            task.JoinTime = dt;
            task.UserID = this.UserId;
            task.BigClassID = this.BigClassId;
            // New records start with no completeness bits in Integrity and with status 草稿.
            task.Integrity = 0;
            task.Status = Enum.TaskStatus.草稿;

            // Tasks.Insert returns the new key, which the redirect needs to go straight into step
            // 1 of the detail form.
            task.ID = Tasks.Insert(task);

            Response.Write("<html><head><script>" +
                "alert('课题添加成功,请完成各项信息!');" +
                "location.href='ManageTasks.aspx?" +
                "bigClassID=" + BigClassId.ToString() + "&" +
                "menuID=" + menuId.ToString() + "&" +
                "currentPageIndex=" + this._pn.ToString() +
                "&ac=edd&step=1&tid=" + task.ID.ToString() + "&" + Query + "';" +
                "</script></head></html>");
        }

        /// <summary>
        /// Fills the add form with the record's basic fields and shows EditSave instead of AddSave,
        /// so the same form serves both create and edit.
        /// </summary>
        private void Edit(Tasks task)
        {
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,您无权修改课题!');history.go(-1);</script></head></html>");
                return;
            }

            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                return;
            }

            AddContainer.Visible = true;
            EditSave.Visible = true;

            TxtNo.Text = task.NO;
            TxtTitle.Text = task.Title;
            TxtDepartment.Text = task.Department;
            TxtJoinTime.Text = task.JoinTime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Saves the basic fields of an existing record. The checks run in order: permission first,
        /// then the record (also null when it belongs to another user without manageAll), then
        /// Tasks.OnStatusCanModify. A record in a status that method rejects cannot be changed,
        /// even by its owner.
        /// </summary>
        protected void EditSave_Click(object sender, EventArgs e)
        {
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,您无权修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (!Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string no = TxtNo.Text.Trim();
            string title = TxtTitle.Text.Trim();
            string department = TxtDepartment.Text.Trim();
            DateTime dt;
            // As in AddSave_Click, an unparsable join time becomes the current time.
            if (!DateTime.TryParse(TxtJoinTime.Text.Trim(), out dt))
            {
                dt = DateTime.Now;
            }

            if (string.IsNullOrEmpty(title) || string.IsNullOrEmpty(department))
            {
                Response.Write("<html><head><script>alert('信息填写不完整,请更正后再提交!');history.go(-1);</script></head></html>");
                return;
            }

            task.NO = no;
            task.Title = title;
            task.Department = department;
            task.JoinTime = dt;

            Tasks.Update(task);

            // After saving, the user goes to step 0, the detail view, of the same record; TID
            // equals the saved record's ID because Task was loaded from it.
            Response.Write("<html><head><script>" +
                "alert('课题修改成功!');" +
                "location.href='ManageTasks.aspx?" +
                "bigClassID=" + BigClassId.ToString() + "&" +
                "menuID=" + menuId.ToString() + "&" +
                "currentPageIndex=" + this._pn.ToString() +
                "&ac=edd&step=0&tid=" + this.TID.ToString()
                + "&" + Query + "';" +
                "</script></head></html>");
        }

        /// <summary>
        /// Deletes the record named by tid. It checks canDelete and, through Task, ownership, but
        /// not the record's status.
        /// </summary>
        private void Delete()
        {
            if (!this.canDelete)
            {
                Response.Write("<html><head><script>alert('对不起,您无权修改课题!');history.go(-1);</script></head></html>");
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                return;
            }
            Tasks.Delete(task);

            // Returns to the list keeping page index and size; the search parameters are not
            // appended.
            Response.Write("<html><head><script>location.href='ManageTasks.aspx?" +
                "bigClassID=" + this.bigClassId.ToString() +
                "&menuID=" + this.menuId.ToString() +
                "&currentPageIndex=" + this._pn.ToString() +
                "&ps=" + this._ps.ToString() +
                "'</script></head></html>");
        }

        /// <summary>
        /// Moves a record to a new status for the "ds" and "over" actions. For 结题 it skips the
        /// OnStatusCanModify check, requires tasksOver and records who closed the record and when.
        /// For any other status it requires canEdit and a complete record, and records PassUserID
        /// and PassTime. Status is assigned before these checks, but each failing path ends the
        /// response before Tasks.Update, so nothing is stored.
        /// </summary>
        private void Audit(Enum.TaskStatus status)
        {
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                return;
            }
            if (status != Enum.TaskStatus.结题 && !Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            task.Status = status;
            if (status == Enum.TaskStatus.结题)
            {
                if (this.tasksOver)
                {
                    task.OverUserID = this.UserId;
                    task.OverTime = DateTime.Now;
                }
                else
                {
                    Response.Write("<html><head><script>alert('对不起,您无权结题!');history.go(-1);</script></head></html>");
                    Response.End();
                    return;
                }
            }
            else
            {
                // 提交课题检查完整性
                if (this.canEdit)
                {
                    // Submission requires a nonzero Integrity, Participants.Length above 1 and
                    // every other section non-empty. For example, Integrity 2 with
                    // Participants.Length 2 and every text filled passes, while a Length of 1
                    // fails.
                    if (task.Integrity > 0
                        && task.Participants.Length > 1
                        && task.RelatedResearchResults.Length > 0
                        && task.ResearchUndertakens.Length > 0
                        && !string.IsNullOrEmpty(task.DesignVerificationIssues)
                        && !string.IsNullOrEmpty(task.CompletedTheFeasibilityAnalysis)
                        && task.MainResults.Length > 0
                        && task.FinalResearchResults.Length > 0
                        )
                    {
                        task.PassUserID = this.UserId;
                        task.PassTime = DateTime.Now;
                    }
                    else
                    {
                        Response.Write("<html><head><script>alert('对不起,你的课题还未填写完整!');history.go(-1);</script></head></html>");
                        Response.End();
                        return;
                    }
                }
                else
                {
                    Response.Write("<html><head><script>alert('对不起,您无权修改课题!');history.go(-1);</script></head></html>");
                    Response.End();
                    return;
                }
            }
            // A single update stores the status together with the audit fields set above.
            Tasks.Update(task);

            Response.Write("<html><head><script>" +
                "location.href='ManageTasks.aspx?" +
                "bigClassID=" + bigClassId.ToString() + "&" +
                "menuID=" + menuId.ToString() + "&" +
                "currentPageIndex=" + this._pn.ToString() +
                "&ps=" + this._ps.ToString() +
                "'" +
                "</script></head></html>");
        }

        /// <summary>
        /// Tasks.List returns one page filtered by Condition, newest PKID first, together with
        /// total row and page counts, and Deserialize turns it into Tasks objects. The pager is
        /// built from Config.pageSize and currentUrl, which carries the search parameters.
        /// </summary>
        private void List()
        {
            ListContainer.Visible = true;

            _tasks = Tasks.Deserialize(
                Tasks.List(_pn, _ps, Condition, "[PKID] DESC", out _recordCount, out _pageCount));
            turnOverPage(_pn, _recordCount, Config.pageSize, currentUrl, showPage);
        }

        /// <summary>
        /// Walks from a menu up to the root, storing each menu's name at menuSet[menuNum]. Column 1
        /// of the first row is the parent id and column 2 the name; a parent id of 0 ends the walk,
        /// otherwise menuNum grows and the parent is visited. The menu row must exist, since
        /// Rows[0] is read directly, and a chain longer than the 20 slots of menuSet would run past
        /// the array.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet ds1 = new DataSet();

            GetData gd = new GetData();
            ds1 = gd.MenuByPkId(pkId, 1000000);

            int parentPID = Convert.ToInt32(ds1.Tables["table"].Rows[0][1].ToString());
            this.menuSet[menuNum] = ds1.Tables["table"].Rows[0][2].ToString();

            if (parentPID == 0)
                return;
            else
            {
                menuNum++;
                this.menuNavBuild(parentPID);
            }
        }

        /// <summary>
        /// Builds the breadcrumb in root-first order by reversing menuSet. For menu 7 under menu 3
        /// under the root, the walk stores [name7, name3] with menuNum 1, and currentSet becomes
        /// [name3, name7].
        /// </summary>
        private void menuNavDataBind()
        {
            this.menuSet = new string[20];
            this.menuNavBuild(this.menuId);

            string[] currentSet = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                currentSet[i] = menuSet[menuNum - i];
            }
            menuNav.DataSource = currentSet;
            menuNav.DataBind();

            int count = 0;
            // Each item's menuName label is set by position from currentSet, matching the order
            // the items were bound in.
            foreach (DataListItem dlItem in menuNav.Items)
            {
                ((Label)dlItem.FindControl("menuName")).Text = currentSet[count];
                count++;
            }
        }

        #region 属性区
        /// <summary>
        /// Reads "bigClassID" from the query string, falling back to "type"; when neither parses,
        /// int.TryParse leaves 0.
        /// </summary>
        protected int BigClassId
        {
            get
            {
                try
                {
                    int bigClassId;
                    if (!int.TryParse(Request.QueryString["bigClassID"], out bigClassId))
                        int.TryParse(Request.QueryString["type"], out bigClassId);
                    return bigClassId;
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// A missing "ac" makes the indexer return null, and ToString on it throws, so the catch
        /// returns "ls" and the page lists records.
        /// </summary>
        public string AC
        {
            get
            {
                try
                {
                    return Request.QueryString["ac"].ToString();
                }
                catch
                {
                    return "ls";
                }
            }
        }

        /// <summary>
        /// Same pattern as AC: a missing "step" yields "0", the detail view.
        /// </summary>
        public string Step
        {
            get
            {
                try
                {
                    return Request.QueryString["step"].ToString();
                }
                catch
                {
                    return "0";
                }
            }
        }
        /// <summary>
        /// 当前第几页
        /// </summary>
        public int PageIndex
        {
            // Missing, non-numeric and out-of-range values all end as page 1. "abc" throws a
            // FormatException that is caught, while "0" or "1001" fail the 1..1000 range check.
            get
            {
                int pi;
                try
                {
                    pi = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                }
                catch
                {
                    pi = 1;
                }
                if (pi <= 0 || pi > 1000)
                    pi = 1;
                return pi;
            }
        }
        public int PageSize
        {
            // Falls back to Config.pageSize when the value is missing, non-numeric, below 1 or
            // above 100; for example ps=500 gives Config.pageSize.
            get
            {
                int ps;
                try
                {
                    ps = Convert.ToInt32(Request.QueryString["ps"].ToString());
                }
                catch
                {
                    ps = Config.pageSize;
                }
                if (ps <= 0 || ps > 100)
                    ps = Config.pageSize;
                return ps;
            }
        }
        public int TID
        {
            // QueryString.Get returns null for a missing key, and Convert.ToInt32 turns null into
            // 0; a non-numeric value throws and is caught as 0. Either way, 0 means no record.
            get
            {
                int id = 0;
                try
                {
                    id = Convert.ToInt32(Request.QueryString.Get("tid"));
                }
                catch
                {
                    id = 0;
                }
                return id;
            }
        }

        public int PID
        {
            get
            {
                int id = 0;
                try
                {
                    id = Convert.ToInt32(Request.QueryString.Get("pid"));
                }
                catch
                {
                    id = 0;
                }
                return id;
            }
        }

        /// <summary>
        /// Looks the record up again on every access, so each handler gets fresh data. It returns
        /// null for tid 0 and, unless manageAll is set, for a record whose UserID is not the
        /// current user's. The handlers' null checks therefore also keep users out of other users'
        /// records.
        /// </summary>
        private Tasks Task
        {
            get
            {
                int task = this.TID;
                if (task == 0)
                {
                    return null;
                }
                Tasks tasks = Tasks.Search(task);
                if ((!this.manageAll) && tasks.UserID != this.UserId)
                    tasks = null;
                return tasks;
            }
        }

        /// <summary>
        /// Base URL for the pager. ASP.NET query string lookups ignore case, so "bigClassId" here
        /// still matches the "bigClassID" read by BigClassId.
        /// </summary>
        private string currentUrl
        {
            get
            {

                return PathPrefix + "user/ManageTasks.aspx?" +
                    "bigClassId=" + bigClassId.ToString() + "&" +
                    "menuId=" + menuId.ToString() + "&" +
                    this.Query;
            }
        }

        #endregion

        /// <summary>
        /// 根据审核用户编号返回用户名称
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetUser(int userID)
        {
            // Returns the userName column of the first row from GetData.UsersByPkId, or an empty
            // string when no table or row comes back.
            GetData gd = new GetData();
            DataSet ds = gd.UsersByPkId(userID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0]["userName"].ToString();
            }
            return "";
        }
        /// <summary>
        /// 根据审核用户编号返回用户名称
        /// </summary>
        /// <param name="userID"></param>
        /// <returns></returns>
        public string GetUser(int userID,string fieldName)
        {
            // Same lookup, returning any named column; a name that is not a column of the table
            // makes the DataRow indexer throw.
            GetData gd = new GetData();
            DataSet ds = gd.UsersByPkId(userID);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0][fieldName].ToString();
            }
            return "";
        }

        /// <summary>
        /// Checks boxes from a bit pattern: character i of the binary digits sets item bits.Length
        /// - 1 - i, so the last digit drives the first item. For digits "101", items 0 and 2 are
        /// checked and item 1 is cleared. Items beyond the digit count keep their state, and more
        /// digits than items would index past the list.
        /// </summary>
        public void InitCheckBoxList(CheckBoxList checkBoxList, int p)
        {
            char[] bits = Common.StringHelper.DecimalToBinary(p);
            for (int i = 0; i < bits.Length; i++)
            {
                checkBoxList.Items[bits.Length - i - 1].Selected = bits[i] == '1' ? true : false;
            }
        }

        /// <summary>
        /// Sends the record's uploaded document. The file is stored as DocFile plus ".ascx" under
        /// images/uploadfiles, and the download name is the part of DocFile after its first
        /// underscore plus ".doc", so DocFile "123_plan" is sent as "plan.doc". Without an
        /// underscore IndexOf gives -1 and the whole name is used.
        /// </summary>
        protected void DownLoadFile_Click(object sender, EventArgs e)
        {
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                return;
            }
            string uploadfilepath = Server.MapPath("~/images/uploadfiles/");
            if (System.IO.File.Exists(uploadfilepath + task.DocFile + ".ascx"))
            {
                System.IO.FileInfo file = new System.IO.FileInfo(uploadfilepath + task.DocFile + ".ascx");
                string fileName = task.DocFile.Substring(task.DocFile.IndexOf("_") + 1);
                // Clearing first drops any page output already buffered so only the file is sent;
                // End then stops the page from rendering after it.
                Response.Clear();
                Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName) + ".doc");
                Response.AppendHeader("Content-Length", file.Length.ToString());
                Response.Charset = "gb2312";
                Response.ContentType = "application/MSWORD";
                Response.TransmitFile(file.FullName);
                Response.End();
            }
            else
            {
                Response.Write("<html><head><script>alert('对不起,文件不存在!');history.go(-1);</script></head></html>");
                return;
            }
        }

        /// <summary>
        /// Saves step 1: the responsible person's details and the expected final results, after the
        /// record, permission and status checks.
        /// </summary>
        protected void FirstSave_Click(object sender, EventArgs e)
        {
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (!Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string rp = TxtResponsiblePersons.Text.Trim();
            // Unparsable selections leave 0 from TryParse, which is then cast to the enum as is.
            int sex = 0;
            Int32.TryParse(TxtRPSex.SelectedValue, out sex);
            int nat = 0;
            Int32.TryParse(TxtRPNational.SelectedValue, out nat);
            DateTime birthDay = DateTime.Now;
            // An unparsable birthday becomes the current time.
            if (!DateTime.TryParse(TxtRPBirthday.Text, out birthDay))
            {
                birthDay = DateTime.Now;
            }
            int pos = 0;
            Int32.TryParse(TxtRPPositions.SelectedValue, out pos);

            int tit = 0;
            Int32.TryParse(TxtRPTitle.SelectedValue, out tit);

            string expert = TxtRPExpertise.Text.Trim();
            int education = 0;
            Int32.TryParse(TxtRPEducation.SelectedValue, out education);
            string workDepartment = TxtRPWorkDepartment.Text.Trim();
            string address = TxtRPAddress.Text.Trim();
            string post = TxtRPPostCode.Text.Trim();
            string phone = TxtRPPhone.Text.Trim();
            string email = TxtRPEmail.Text.Trim();
            task.ResponsiblePersons = rp;
            task.RPSex = (Enum.Sex)sex;
            task.RPNational = (Enum.National)nat;
            task.RPBirthday = birthDay;
            task.RPPositions = (Enum.Positions)pos;
            task.RPTitle = (Enum.Title)tit;
            task.RPExpertise = expert;
            task.RPEducation = (Enum.Education)education;
            task.RPWorkDepartment = workDepartment;
            task.RPAddress = address;
            task.RPPostCode = post;
            task.RPPhone = phone;
            task.RPEmail = email;

            // 预期成果
            int num2, count, i;
            // Expected results are stored as the sum of the checked items' values; with values 1,
            // 2 and 4, checking the first and third gives 5. More than three checks are rejected
            // before anything is saved. If a value is not numeric, the catch leaves the stored
            // result unchanged and saving continues.
            try
            {
                num2 = 0;
                count = 0;
                for (i = 0; i < TxtFinalResultsExpected.Items.Count; i++)
                {
                    if (TxtFinalResultsExpected.Items[i].Selected)
                    {
                        count++;
                        num2 += Convert.ToInt32(TxtFinalResultsExpected.Items[i].Value);
                    }
                }
                if (count > 3)
                {

                    Response.Write("<html><head><script>alert('对不起,预期最终成果限选三项!');history.go(-1);</script></head></html>");
                    Response.End();
                    return;
                }
                task.FinalResultsExpected = (Enum.FinalResultsExpected)num2;
            }
            catch
            {
                ;
            }

            // The fields are saved first, and only if that succeeds is bit 2 of Integrity set and
            // saved in a second update. Step 1 therefore counts as complete only after a
            // successful save; Integrity 0 becomes 2. The result of the second update is not
            // checked.
            if (Tasks.Update(task))
            {
                task.Integrity = task.Integrity | 2;
                Tasks.Update(task);
                Response.Write("<html><head><script>" +
                    "alert('修改课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&tid=" + this.TID.ToString() + "&ac=edd&step=1&" + Query + "';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,修改课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// Saves step 4 after the usual permission, record and status checks. The trimmed text must
        /// be non-empty and at most 4000 as measured by Common.StringHelper.SubStringLength.
        /// </summary>
        protected void FourthSave_Click(object sender, EventArgs e)
        {
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (!Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string designVerificationIssues = TxtDesignVerificationIssues.Text.Trim();
            if (string.IsNullOrEmpty(designVerificationIssues) ||
                    Common.StringHelper.SubStringLength(designVerificationIssues) > 4000)
            {
                Response.Write("<html><head><script>alert('对不起,课题设计论证不能为空或超过2000字!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            task.DesignVerificationIssues = designVerificationIssues;

            if (Tasks.Update(task))
            {
                // The search parameters are not appended to this redirect.
                Response.Write("<html><head><script>" +
                    "alert('修改课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&tid=" + this.TID.ToString() + "&ac=edd&step=4';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,修改课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// Saves step 5 the same way as step 4, with a limit of 2000 by SubStringLength; the text
        /// is stored untrimmed.
        /// </summary>
        protected void FifthSave_Click(object sender, EventArgs e)
        {
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (!Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string completedTheFeasibilityAnalysis = TxtCompletedTheFeasibilityAnalysis.Text;
            if (string.IsNullOrEmpty(completedTheFeasibilityAnalysis) ||
                   Common.StringHelper.SubStringLength(completedTheFeasibilityAnalysis) > 2000)
            {
                Response.Write("<html><head><script>alert('对不起,完成课题的可行性分析不能为空或超过1000字!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            task.CompletedTheFeasibilityAnalysis = completedTheFeasibilityAnalysis;

            if (Tasks.Update(task))
            {
                Response.Write("<html><head><script>" +
                    "alert('修改课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&tid=" + this.TID.ToString() + "&ac=edd&step=5&" + Query + "';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,修改课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// Saves step 7: the applying department's opinion, signer name and date. No field is
        /// required, and an unparsable date becomes the current time.
        /// </summary>
        protected void TADVSave_Click(object sender, EventArgs e)
        {
            if (!this.canEdit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            if (!Tasks.OnStatusCanModify(task))
            {
                Response.Write("<html><head><script>alert('对不起,课题为" + task.Status.ToString() + "状态,不允许修改课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string taskApplyDepartmentViews = TxtTaskApplyDepartmentViews.Text.Trim();
            string userName2 = TxtTaskApplyDepartmentViewsUserName.Text.Trim();
            string userName2Time = TxtTaskApplyDepartmentViewsUserNameTime.Text.Trim();

            task.TaskApplyDepartmentViews = taskApplyDepartmentViews;

            task.ADUserName2 = userName2;
            DateTime dt;
            if (!DateTime.TryParse(userName2Time, out dt))
            {
                dt = DateTime.Now;
            }
            task.ADUserName2Time = dt;

            if (Tasks.Update(task))
            {
                Response.Write("<html><head><script>" +
                    "alert('修改课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&tid=" + this.TID.ToString() + "&ac=edd&step=7&" + Query + "';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,修改课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// Records the total group's review. "同意" moves the record to 教务处审批 and any other choice to
        /// 退回, and PassUserID and PassTime are overwritten with the reviewer. Only
        /// totalGroupTasksAudit and the record lookup are checked, not OnStatusCanModify.
        /// </summary>
        protected void TGVSave_Click(object sender, EventArgs e)
        {
            if (!this.totalGroupTasksAudit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权审核课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string totalGroupViews = TxtTotalGroupViews.Text.Trim();
            string status = TxtTGVStatus.SelectedValue;
            string userName = TxtTotalGroupUserName.Text.Trim();
            string userNameTime = TxtTotalGroupUserNameTime.Text.Trim();

            task.TotalGroupViews = totalGroupViews;
            if (status == "同意")
            {
                task.Status = Enum.TaskStatus.教务处审批;
            }
            else
            {
                task.Status = Enum.TaskStatus.退回;
            }

            task.TotalGroupViewsUserName = userName;
            DateTime dt;
            if (!DateTime.TryParse(userNameTime, out dt))
            {
                dt = DateTime.Now;
            }
            task.TotalGroupViewsUserNameTime = dt;
            task.PassUserID = this.UserId;
            task.PassTime = DateTime.Now;
            if (Tasks.Update(task))
            {
                Response.Write("<html><head><script>" +
                    "alert('审核课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&ac=ls&" + Query + "';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,审核课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// Records the leading group's review: "同意" gives 校领导审批, anything else 予会审批. The reviewer
        /// and time go to LeadingPassUserID and LeadingPassTime, leaving the total group's pass
        /// fields untouched.
        /// </summary>
        protected void LGVSave_Click(object sender, EventArgs e)
        {
            if (!this.leadingGroupTasksAudit)
            {
                Response.Write("<html><head><script>alert('对不起,你无权审核课题!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            Tasks task = this.Task;
            if (task == null)
            {
                Response.Write("<html><head><script>alert('对不起,找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }

            string totalGroupViews = TxtLeadingGroupViews.Text.Trim();
            string status = TxtLGVStatus.SelectedValue;
            string userName = TxtLeadingGroupViewsUserName.Text.Trim();
            string userNameTime = TxtLeadingGroupViewsUserNameTime.Text.Trim();

            task.LeadingGroupViews = totalGroupViews;
            if (status == "同意")
            {
                task.Status = Enum.TaskStatus.校领导审批;
            }
            else
            {
                task.Status = Enum.TaskStatus.予会审批;
            }
            task.LeadingGroupViewsUserName = userName;
            DateTime dt;
            if (!DateTime.TryParse(userNameTime, out dt))
            {
                dt = DateTime.Now;
            }
            task.LeadingGroupViewsUserNameTime = dt;
            task.LeadingPassUserID = this.UserId;
            task.LeadingPassTime = DateTime.Now;

            if (Tasks.Update(task))
            {
                Response.Write("<html><head><script>" +
                    "alert('审核课题成功!');" +
                    "location.href='ManageTasks.aspx?" +
                    "bigClassID=" + BigClassId.ToString() + "&" +
                    "menuID=" + menuId.ToString() + "&" +
                    "currentPageIndex=" + this._pn.ToString() +
                    "&ac=ls&" + Query + "';" +
                    "</script></head></html>");
                Response.End();
                return;
            }
            Response.Write("<html><head><script>alert('对不起,审核课题失败!');history.go(-1);</script></head></html>");
            Response.End();
        }

        #region 高级搜索
        /// <summary>
        /// The search filters are read from srh* query values; a missing or non-numeric value gives
        /// 0, which Condition treats as no filter.
        /// </summary>
        public int Sex
        {
            get
            {
                int sex;
                Int32.TryParse(Request.QueryString["srhsex"], out sex);
                return sex;
            }
        }

        public int National
        {
            get
            {
                int nat;
                Int32.TryParse(Request.QueryString["srhnat"], out nat);
                return nat;
            }
        }

        public int Position
        {
            get
            {
                int pos;
                Int32.TryParse(Request.QueryString["srhpos"], out pos);
                return pos;
            }
        }

        public int Title
        {
            get
            {
                int tit;
                Int32.TryParse(Request.QueryString["srhtit"], out tit);
                return tit;
            }
        }

        public int Education
        {
            get
            {
                int edu;
                Int32.TryParse(Request.QueryString["srhedu"], out edu);
                return edu;
            }
        }

        /// <summary>
        /// Index into searchFieldNameList for the keyword. A missing or non-numeric value gives 1,
        /// and so does any index outside the list, so by default the keyword searches Title.
        /// </summary>
        public int IDX
        {
            get
            {
                int idx = 0;
                try
                {
                    idx = Convert.ToInt32(Request.QueryString["srhidx"].ToString());
                }
                catch
                {
                    idx = 1;
                }
                // This range check keeps string.Format in Condition from indexing past
                // searchFieldNameList.
                if (idx < 0 || idx >= searchFieldNameList.Length)
                    return 1;
                else
                    return idx;
            }
        }
        /// <summary>
        /// 搜索字段
        /// </summary>
        public static string[] searchFieldNameList = new string[] { 
            "[NO] LIKE '%{0}%'", // 对应“自编号”
            "[Title] Like '%{0}%'", // 对应“课程名称”
            "[ResponsiblePersons] Like '%{0}%'", // 对应“课题负责人”
            "DateDiff(day, RPBirthday , '{0}') = 0", // 对应“课题负责人出生日期“
            "[RPExpertise] = '{0}'", // 对应“课题负责人专业特长”
            "[RPWorkDepartment] = '{0}'", // 对应“课题负责人学校内机构名称”
            "[RPAddress] = '{0}'", // 对应“课题负责人通讯地址”
            "[RPPostCode] = '{0}'", // 对应“课题负责人邮编”
            "[RPPhone] = '{0}'", // 对应“课题负责人电话号码”
            "[RPEmail] = '{0}'" }; // 对应“课题负责人电子邮件”

        /// <summary>
        /// Raw keyword, null when absent. Condition doubles its apostrophes before formatting it
        /// into the chosen pattern.
        /// </summary>
        public string Key
        {
            get
            {
                string key = Request.QueryString["srhkey"];
                return key;
            }
        }

        /// <summary>
        /// Rebuilds the search part of a URL from the parsed values, so invalid inputs come out
        /// normalised; for example, srhidx=99 becomes srhidx=1. UrlEncode of a null keyword returns
        /// null, hence the ?? "". Apostrophes become %27 because the string is placed inside
        /// single-quoted location.href scripts.
        /// </summary>
        public string Query
        {
            get
            {
                string query = "srhsex=" + Sex.ToString() +
                    "&srhnat=" + National.ToString() +
                    "&srhpos=" + Position.ToString() +
                    "&srhtit=" + Title.ToString() +
                    "&srhedu=" + Education.ToString() +
                    "&srhidx=" + IDX.ToString() +
                    "&srhkey=" + (HttpUtility.UrlEncode(Key) ?? "").Replace("'", "%27");
                return query;
            }
        }

        /// <summary>
        /// Builds the WHERE text for Tasks.List. Without manageAll it starts with the user filter,
        /// and each active filter adds " AND ..."; with manageAll the leading " AND" is cut off.
        /// For UserId 9 and sex 1 the result is "[UserID] = 9 AND [RPSex] = 1". With manageAll, no
        /// filters and no keyword, the result is empty.
        /// </summary>
        private string Condition
        {
            get
            {
                string query = "";
                if (!this.manageAll)
                {
                    query = "[UserID] = " + this.UserId.ToString();
                }
                if (Sex != 0)
                {
                    query += " AND [RPSex] = " + Sex.ToString();
                }
                if (National != 0)
                {
                    query += " AND [RPNational] = " + National.ToString();
                }
                if (Position != 0)
                {
                    query += " AND [RPPositions] = " + Position.ToString();
                }
                if (Title != 0)
                {
                    query += " AND [RPTitle] = " + Title.ToString();
                }
                if (Education != 0)
                {
                    query += " AND [RPEducation] = " + Education.ToString();
                }
                if (!string.IsNullOrEmpty(Key))
                {
                    // Apostrophes in the keyword are doubled before it is placed in the quoted
                    // pattern; keyword a'b with IDX 1 gives "[Title] Like '%a''b%'".
                    query += " AND " + string.Format(searchFieldNameList[IDX], Key.Replace("'", "''"));
                }
                if (query.StartsWith(" AND"))
                {
                    query = query.Substring(" AND".Length);
                }

                return query;
            }
        }
        #endregion

        /// <summary>
        /// Turns an enum type into a two-column table, member name in Title and integer value in
        /// Value, for binding drop-down lists. T must be an enum, since System.Enum.GetValues
        /// throws otherwise; a member with value 3 gives the row (its name, 3).
        /// </summary>
        public DataTable EnumList<T>()
        {
            DataTable dt = new DataTable("List");
            dt.Columns.Add("Title", typeof(string));
            dt.Columns.Add("Value", typeof(int));

            DataRow dr;
            Array array = System.Enum.GetValues(typeof(T));
            foreach (var sta in array)
            {
                T tmp = (T)sta;
                dr = dt.NewRow();
                dr["Title"] = tmp.ToString();
                dr["Value"] = Convert.ToInt32(tmp);
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
