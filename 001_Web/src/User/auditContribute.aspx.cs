/*
 * Audits a submitted contribution and, when it is approved, publishes it as a news item. pkId is
 * the first query-string value. menuId and bigClassId are re-read from that record on every
 * access. On first load, init binds the lookup lists and editNews fills the form. editNews also
 * resolves the purview for the record's current state, which locks or unlocks inputs and sets up
 * the state radio list and the recommend and top lists. On save, ok_Click validates the input and
 * saveRow writes the chosen state and remark back. State "1" then calls PublishContribute, which
 * adds a news row, adds one duplicate per column id in hiddenValue, and stores the new news id on
 * the contribution.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Text.RegularExpressions;
using DataAccess;


namespace web.User
{
	/// <summary>
	/// 文稿审核
	/// </summary>
	public partial class auditContribute : UserPageBase
	{

        protected DropDownList contributeClass;
        protected TextBox intactTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox author;
        protected TextBox copyFrom;
        protected TextBox authorMail;
        protected TextBox copyFromLink;
        protected TextBox about;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DropDownList pageType;
        protected TextBox autoPageCharNum;
        protected Panel ReadPointPanel;
        protected TextBox readPoint;
        protected HtmlGenericControl eWebEditor1;
        protected Label ContentLabel;
        protected RadioButtonList StateRadioButtonList;
        protected DropDownList special1;
        protected DropDownList grade;
        protected DropDownList gate;
        protected DropDownList department;
        protected DropDownList itemType;
        protected DropDownList channel;
        protected DropDownList marqueeType;
        protected TextBox speed;
        protected TextBox subheading;
        protected CheckBox useListTitle;
        protected CheckBox useSubHeading;
        protected DropDownList Setrecommand;
        protected DropDownList SetTop;
        protected TextBox txtDuplicateBigClass;
        protected DropDownList ddlContributePostil;
        protected TextBox RemarkTextBox;
        protected Button ok;
        protected Button cancel;
        protected HtmlInputHidden content1;
        protected HtmlInputHidden listTitle;
        protected HtmlInputHidden hiddenName;
        protected HtmlInputHidden hiddenValue;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // menuId is read from the contribution named by the query string, so that record must
            // exist before authorization can run.
            authorizationUser(menuId, ref canManage);
            if (!IsPostBack)
            {
                init();
                ok.Text = "保 存";
                ok.Enabled = canManage;
                // Runs after init so the drop-downs it selects in are already bound.
                editNews();
            }
        }

        private void init()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.MenuByContributeId(menuId, 1000000);
            // With no rows the user is alerted and sent back; the remaining lists are then left
            // unbound.
            if (ds.Tables[0].Rows.Count == 0)
            {
                alert("该投稿栏目没有指定具体投稿的栏目，暂时不能投稿！");
                Response.Write("<script>history.back()</script>");
                return;
            }

            contributeClass.DataSource = ds;
            contributeClass.DataBind();


            GetData gd1 = new GetData();
            DataSet ds1 = new DataSet();
            ds1 = gd1.Special();
            special1.DataSource = ds1;
            special1.DataBind();

            GetData gd2 = new GetData();
            ds = gd2.Grade();
            DataView dv2 = new DataView();
            dv2.Table = ds.Tables["table"];
            // Only grades whose pkId is at most the current GradeId are offered; with GradeId 3,
            // grades 1 to 3 are listed.
            dv2.RowFilter = "pkId<=" + GradeId;
            grade.DataSource = dv2;
            grade.DataBind();


            GetData gd3 = new GetData();
            ds = gd3.Department();
            department.DataSource = ds;
            department.DataBind();

            channel.DataSource = channeldv();
            channel.DataBind();
            // Inserted after DataBind because binding replaces the item list; this becomes the
            // first, preselected entry, with value 0.
            ListItem li = new ListItem();
            li.Text = "无";
            li.Value = "0";
            li.Selected = true;
            channel.Items.Insert(0, li);

            //清稿模板
            itemType.DataSource = itemTypeDv();
            itemType.DataBind();

            //可用批注
            ddlContributePostil.DataSource = new GetData().GetAllContributePostil();
            ddlContributePostil.DataBind();
            // An empty-value first entry, so no postil is selected by default.
            ddlContributePostil.Items.Insert(0, new ListItem("未选择", ""));
        }
        private DataView channeldv()
        {
            DataSet ds = new DataSet();
            GetData gd = new GetData();
            // Menus for the current grade and gate, narrowed to rows whose modeId is 1.
            ds = gd.MenuByGate(GradeId, GateId);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "modeId=1";
            return dv;
        }
        private DataView itemTypeDv()
        {
            DataSet ds = new DataSet();
            GetData gd = new GetData();
            ds = gd.LayoutTemplate();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // The 0 is concatenated into the filter text "layoutTemplateType=0", so only layout
            // templates of that type are offered.
            dv.RowFilter = "layoutTemplateType=" + 0;
            return dv;
        }
        private void editNews()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.ContributeByPkId(pkId);
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow row = ds.Tables["table"].Rows[0];
                intactTitle.Text = row["intactTitle"].ToString();

                author.Text = row["author"].ToString();
                authorMail.Text = row["AuthorMail"].ToString();
                copyFrom.Text = row["CopyFrom"].ToString();
                copyFromLink.Text = row["copyFromLink"].ToString();
                about.Text = row["about"].ToString();
                dropDown(pageType, Convert.ToInt32(row["pageType"].ToString()));
                autoPageCharNum.Text = row["autoPageCharNum"].ToString();
                content1.Value = RConvertUrl(row["content"].ToString());              //编辑器显示

                // ContentLabel gets a read-only rendering: manualPaging is given the stored page
                // type and raw content, and RConvertUrl is applied to its result.
                ContentLabel.Text = RConvertUrl(manualPaging(row["pageType"].ToString(), row["content"].ToString()));         //换行类型显示
                RemarkTextBox.Text = row["auditRemark"].ToString();
                int state = Convert.ToInt32(row["state"]);
                // The purview depends on the record's current state, not only on the menu. It is
                // kept in the pd field and decides which inputs are editable and which state,
                // recommend and top options are offered.
                pd = PurviewSet.GetPurView(menuId, state);

                InitInputBox(pd);

                InitControl i = new InitControl(menuId);
                i.InitAuditRadioButtonListInContributeClass(StateRadioButtonList, state, pd);
                i.InitStateDropDownList(Setrecommand, state, 2, pd);
                i.InitStateDropDownList(SetTop, state, 3, pd);

                // Any exception from converting or selecting the stored contributeId is swallowed,
                // so the rest of the form is kept.
                try
                {
                    dropDown(contributeClass, Convert.ToInt32(row["contributeId"].ToString()));
                }
                catch
                { }

            }
        }

        #region OnInit
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.ID = "addContribute";
        }
        #endregion

        /// <summary>
        /// Reads the first query-string value whatever its key; a missing value converts to 0 and a
        /// non-numeric one throws.
        /// </summary>
        public int pkId
        {
            get { return Convert.ToInt32(Request.QueryString[0]); }
        }
        /// <summary>
        /// Runs a new query on every access; Rows[0] throws when no contribution has this pkId.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                DataSet ds = new GetData().ContributeByPkId(pkId);
                int conributeId = Convert.ToInt32(ds.Tables[0].Rows[0]["bigClassId"]);
                return conributeId;
            }

        }
        /// <summary>
        /// Also re-queried on every read, including once per row built in PublishContribute and
        /// InsertDuplicatedInfo.
        /// </summary>
        protected int menuId
        {
            get
            {
                DataSet ds = new GetData().ContributeByPkId(pkId);
                int menuid = Convert.ToInt32(ds.Tables[0].Rows[0]["menuId"]);
                return menuid;
            }
        }
        public int fileId;
        /// <summary>
        /// Filled by editNews from the record's state; in this page it is used only during the
        /// first load.
        /// </summary>
        public PurviewData pd;
        bool canManage;

        protected void ok_Click(object sender, System.EventArgs e)
        {
            // Same two checks as on the submission page: the related-info text must not contain *
            // ? " ' . ( ) or , and the page character count must be an integer of at least 1000.
            if (Regex.IsMatch(about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
                return;
            }

            int pageNum;

            try
            {

                pageNum = Convert.ToInt32(autoPageCharNum.Text.Trim());
                if (pageNum < 1000)
                {
                    alert("必须大于1000!");
                    return;
                }
            }
            catch
            {
                alert("必须输入数字类型!");
                return;
            }

            // saveRow can end the response itself when the remark or title checks fail; the
            // redirect below is then never reached.
            saveRow(pkId);
            RubbishFileNames = "";

            Response.Redirect("successContribute.aspx");
        }

        /// <summary>
        /// saved 后的页面。
        /// </summary>
        /// <param name="pkId"></param>
        private void saveRow(int pkId)
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ModifyData md = new ModifyData();
            ds = gd.ContributeByPkId(pkId);
            // Updates the existing row in place; Rows[0] requires the record to exist.
            DataRow row = ds.Tables["table"].Rows[0];
            // The selected radio value is stored as the new state; the later checks compare this
            // same string with "1", "3" and "4".
            row["state"] = StateRadioButtonList.SelectedValue;

            row["intactTitle"] = intactTitle.Text.Trim();

            row["author"] = author.Text.Trim();
            row["AuthorMail"] = authorMail.Text.Trim();
            row["CopyFrom"] = copyFrom.Text.Trim();
            row["copyFromLink"] = copyFromLink.Text.Trim();
            row["about"] = about.Text.Trim();
            row["pageType"] = Convert.ToInt32(pageType.SelectedValue);
            row["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
            row["content"] = ConvertUrl(content1.Value);
            row["updateTime"] = System.DateTime.Now;
            row["updateIp"] = Request.UserHostAddress;
            row["contributeId"] = contributeClass.SelectedValue; //这一项是点击文稿审核前面的文稿管理选项，转到栏目管理，就会出问题。

            //退稿或锁定退稿时，auditRemark为必填项
            if (StateRadioButtonList.SelectedValue == "4" || StateRadioButtonList.SelectedValue == "3")
            {
                if (RemarkTextBox.Text.Trim().Equals(string.Empty))
                {
                    alert("退稿或锁定退稿时，请添加原因批注！");
                   
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }

                row["auditRemark"] = RemarkTextBox.Text.Trim();
            }
            else
            {
                // Any other state clears a remark left from an earlier audit.
                row["auditRemark"] = "";
            }


            // For state "1" the list-title and subheading checks run before the row is saved, so a
            // failed check ends the request with nothing written; PublishContribute repeats them.
            if (StateRadioButtonList.SelectedValue == "1")
            {
                if (useListTitle.Checked && checkListTitle(listTitle.Value.Trim()) == "")
                {
                    alert("使用列表标题时不能为空!");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
                if (useSubHeading.Checked && subheading.Text.Trim() == "")
                {
                    alert("使用副标题选中时，副标题不能为空！");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
            }
            md.contribute(row);

            // Publishing comes after md.contribute, so the contribution's new state is already
            // stored when the news row is added.
            if (StateRadioButtonList.SelectedValue == "1")//通过
            {
                PublishContribute(pkId);
            }

            string se = "投稿管理：审核投稿";
            string ss = "操作成功";
            // The log records the display text of the chosen state, not its value.
            string ssss = "审核投稿：" + intactTitle.Text + " [状态：" + StateRadioButtonList.SelectedItem.Text + "]";
            SetOperationLog(se, ss, ssss);
        }
        //发布文稿
        private void PublishContribute(int pkId)
        {

            string title;
            // title starts as the raw hidden list title and is stored as listTitle whether or not
            // useListTitle is checked.
            title = listTitle.Value.Trim();		//列表标题

            if (useListTitle.Checked)
            {
                title = checkListTitle(title);
                if (title == "")
                {
                    alert("使用列表标题时不能为空!");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
                // Only with useListTitle checked is the cleaned title wrapped in the scrolling
                // markup chosen in marqueeType.
                title = marqeeListTitle(title);
            }

            if (useSubHeading.Checked && (subheading.Text.Trim() == ""))
            {
                alert("使用副标题选中时，副标题不能为空！");
                Response.Write("<script>history.back()</script>");
                Response.End();
            }

            GetData gd = new GetData();
            DataSet ds = gd.ContributeByPkId(pkId);
            // The contribution is re-read for contributeId, userId and intactTitle. The news
            // query's table supplies the schema for NewRow, and the added row is new, with pkId 0.
            DataSet newsDs = new GetData().NewsByPkId(pkId, GradeId, GateId);	//从原始的增加了网站的范围限制条件.

            DataRow dr = ds.Tables[0].Rows[0];
            DataRow newsDr = newsDs.Tables[0].NewRow();
            newsDr["pkId"] = 0;

            newsDr["isReview"] = 0;
            newsDr["click"] = 0;
            newsDr["passed"] = 1;
            newsDr["MenuId"] = menuId;
            // saveRow has just stored contributeClass's selection in contributeId, so the news
            // item goes to that column.
            newsDr["bigClassId"] = dr["contributeId"];
            newsDr["usersId"] = dr["userId"];
            newsDr["listTitle"] = title;
            newsDr["intactTitle"] = dr["intactTitle"];
            newsDr["subheading"] = subheading.Text.Trim();

            newsDr["isRecommand"] = Setrecommand.SelectedValue;
            newsDr["isTop"] = SetTop.SelectedValue;
            newsDr["useListTitle"] = useListTitle.Checked ? 1 : 0;
            newsDr["showReviewLink"] = 0;
            newsDr["author"] = author.Text.Trim();
            newsDr["AuthorMail"] = authorMail.Text.Trim();
            newsDr["CopyFrom"] = copyFrom.Text.Trim();
            newsDr["copyFromLink"] = copyFromLink.Text.Trim();
            newsDr["about"] = about.Text.Trim();
            newsDr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
            newsDr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
            newsDr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
            newsDr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
            newsDr["content"] = ConvertUrl(content1.Value);

            newsDr["descript"] = "";
            // Starts with a comma followed by the current user's name; InsertDuplicatedInfo
            // appends "," + UserName again, so ",U" becomes ",U,U" on each duplicate.
            newsDr["editor"] = "," + UserName;
            newsDr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
            newsDr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
            newsDr["isImageNews"] = 0;
            newsDr["updateTime"] = DateTime.Now;
            newsDr["updateIp"] = Request.UserHostAddress;
            newsDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
            newsDr["isImageNews"] = 0;
            newsDr["imageName"] = "";
            newsDr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
            newsDr["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
            newsDr["validDays"] = -1;

            //添加审核人
            newsDr["AuditUserID"]= UserId;

            //文稿也可以选向多重复栏目发布了，这里获取重复栏目
            ModifyData modifyData = new ModifyData();
            int recordId_news = 0;
            // news fills recordId_news by reference with the new row's id; that id links each
            // duplicate and is written back to the contribution.
            modifyData.news(newsDr, ref recordId_news);

            //保存文稿的重复信息
            string bigclassId = hiddenValue.Value.ToString().Trim();
            // hiddenValue holds column ids separated by '|'. "12|15|" splits into "12", "15" and
            // "", and InsertDuplicatedInfo skips the empty entry; an empty hiddenValue yields one
            // empty entry and no duplicates.
            string[] bigclassIds = bigclassId.Split('|');
            for (int i = 0; i < bigclassIds.Length; i++)
            {
                InsertDuplicatedInfo(bigclassIds[i], recordId_news, newsDr["editor"].ToString(), -1);
            }

            //投稿箱文稿
            dr["newsId"] = recordId_news;
            new ModifyData().contribute(dr);
        }
        //去除标题中的段落和换行标记
        private string checkListTitle(string title)
        {
            // Removes these exact uppercase tags, the empty paragraph first. The patterns are
            // case-sensitive, so lowercase <p> or <br> stay; "<P>News</P><BR>" becomes "News".
            title = Regex.Replace(title, "<P>&nbsp;</P>", "");
            title = Regex.Replace(title, "<P>", "");
            title = Regex.Replace(title, "</P>", "");
            title = Regex.Replace(title, "<BR>", "");
            return title;
        }
        //投稿审核的时候，权限降了，文本框要可编辑
        private void InitInputBox(PurviewData purviewData)
        {
            // One CanEdit flag drives every field; when it is false the inputs are disabled and
            // the editor is hidden in favour of ContentLabel.
            contributeClass.Enabled = purviewData.CanEdit;
            eWebEditor1.Visible = purviewData.CanEdit;
            ContentLabel.Visible = !purviewData.CanEdit;
            intactTitle.Enabled = purviewData.CanEdit;
            author.Enabled = purviewData.CanEdit;
            copyFrom.Enabled = purviewData.CanEdit;
            authorMail.Enabled = purviewData.CanEdit;
            copyFromLink.Enabled = purviewData.CanEdit;
            about.Enabled = purviewData.CanEdit;
            pageType.Enabled = purviewData.CanEdit;
            autoPageCharNum.Enabled = purviewData.CanEdit;
            readPoint.Enabled = purviewData.CanEdit;

        }

        //将滚动标题格式转化为数据库记录格式

        private string unMarqeeListTitle(string title)
        {

            // Index 2 for right and 1 for left are the same indices marqeeListTitle maps back to
            // those directions.
            if (title.IndexOf("<marquee behavior='scroll' direction='right'", 0) != -1)
            {
                marqueeType.SelectedIndex = 2;
            }
            else if (title.IndexOf("<marquee behavior='scroll' direction='left'", 0) != -1)
            {
                marqueeType.SelectedIndex = 1;
            }

            // The character class matches any run of the letters in "left" and "right", so one
            // pattern strips both opening tags.
            title = Regex.Replace(title, @"<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            title = Regex.Replace(title, "</marquee>", "");
            return title;
        }
        //将数据库记录格式转化为滚动标题格式
        private string marqeeListTitle(string title)
        {
            // Defaults to 2 when the text does not parse and is raised to 1 when below 1: "0"
            // gives 1, "abc" gives 2, "5" gives 5.
            int speedTemp = 2; //滚动速度

            try
            {
                speedTemp = Convert.ToInt32(speed.Text.Trim());
                if (speedTemp < 1)
                { speedTemp = 1; }
            }
            catch
            { }
            int marqueeTypeValue = marqueeType.SelectedIndex;
            // Index 0 returns the title unchanged. Index 1 with speed 3 gives <marquee
            // behavior='scroll' direction='left' scrollAmount='3'>Title</marquee>, and index 2
            // gives the same markup with direction 'right'.
            switch (marqueeTypeValue)
            {
                case 0: return title;
                case 1:
                    title = "<marquee behavior='scroll' direction='left' scrollAmount='" + speedTemp.ToString() + "'>" + title + "</marquee>";
                    break;
                case 2:
                    title = "<marquee behavior='scroll' direction='right' scrollAmount='" + speedTemp.ToString() + "'>" + title + "</marquee>";
                    break;
            }
            return title;
        }
        protected void cancel_Click(object sender, System.EventArgs e)
        {
            // Closes the browser window instead of redirecting, then ends the response.
            Response.Write("<script>window.close()</script>");
            Response.End();
        }


        /// <summary>
        /// 新增重复栏目的文稿的信息
        /// </summary>
        /// <param name="bigClassId"></param>
        /// <param name="duplicatedPkId"></param>
        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays)
        {
            // Empty entries from the '|' split are ignored.
            if (bigClassId.Trim() != string.Empty)
            {
                DataSet newDs = new DataSet();
                ModifyData addMd = new ModifyData();

                // The target column's templateId picks the row type: "5" gives a board row, any
                // other value a news row. Convert.ToInt32 throws on a non-numeric id.
                string templateId = new GetData().BigClassByPkId(Convert.ToInt32(bigClassId)).Tables[0].Rows[0]["templateId"].ToString();

                if (templateId != "5")  //文章
                {
                    // Duplicate news rows carry no titles or content of their own; isDuplicated 1,
                    // duplicateFrom "news" and duplicatedPkId point them back to the published
                    // news item.
                    newDs = new GetData().NewsByPkId(0, GradeId, backGateId);
                    DataRow newsDr = newDs.Tables[0].NewRow();
                    newsDr["pkId"] = 0;

                    newsDr["isReview"] = 0;
                    newsDr["click"] = 0;
                    newsDr["passed"] = passed;
                    newsDr["MenuId"] = menuId;
                    newsDr["bigClassId"] = bigClassId;
                    newsDr["usersId"] = UserId;
                    newsDr["listTitle"] = "";
                    newsDr["intactTitle"] = "";
                    newsDr["subheading"] = "";
                    newsDr["isRecommand"] = 0;
                    newsDr["isTop"] = 0;
                    newsDr["useListTitle"] = useListTitle.Checked ? 1 : 0;
                    newsDr["showReviewLink"] = 0;
                    newsDr["author"] = author.Text.Trim();
                    newsDr["AuthorMail"] = authorMail.Text.Trim();
                    newsDr["CopyFrom"] = copyFrom.Text.Trim();
                    newsDr["copyFromLink"] = copyFromLink.Text.Trim();
                    newsDr["about"] = about.Text.Trim();
                    newsDr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                    newsDr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                    newsDr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                    newsDr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                    newsDr["content"] = "";
                    newsDr["descript"] = "";
                    // The caller's editor value gets ",UserName" appended, so duplicates list the
                    // auditor twice.
                    newsDr["editor"] = editor + "," + UserName;
                    newsDr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    newsDr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    newsDr["isImageNews"] = 0;
                    newsDr["updateTime"] = DateTime.Now;
                    newsDr["updateIp"] = Request.UserHostAddress;
                    newsDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    newsDr["isImageNews"] = 0;
                    newsDr["imageName"] = "";
                    newsDr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                    newsDr["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
                    newsDr["click"] = 0;
                    newsDr["isDuplicated"] = 1;
                    newsDr["duplicateFrom"] = "news";
                    newsDr["duplicatedPkId"] = duplicatedPkId;
                    // PublishContribute always passes -1 here, the same value it gives the main
                    // news row.
                    newsDr["validDays"] = validDays;

                    //添加审核人
                    newsDr["AuditUserID"] = 0;
                    
                    addMd.news(newsDr);

                }
                else  //通知公告
                {
                    // Board duplicates also point to the news item through duplicateFrom "news"
                    // and duplicatedPkId, with empty content and showDay fixed at 7.
                    newDs = new GetData().BoardByPkId(0, GradeId, backGateId);
                    DataRow boardNewDr = newDs.Tables[0].NewRow();
                    boardNewDr["pkId"] = 0;
                    boardNewDr["passed"] = passed;
                    boardNewDr["ordering"] = 0;
                    boardNewDr["bigClassId"] = bigClassId;
                    boardNewDr["name"] = "";
                    boardNewDr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    boardNewDr["IsTop"] = 0;
                    boardNewDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    boardNewDr["updateTime"] = DateTime.Now;
                    boardNewDr["updateIp"] = Request.UserHostAddress;
                    boardNewDr["boardContent"] = "";
                    boardNewDr["userId"] = UserId;
                    boardNewDr["showDay"] = 7;
                    boardNewDr["isDuplicated"] = 1;
                    boardNewDr["duplicateFrom"] = "news";
                    boardNewDr["duplicatedPkId"] = duplicatedPkId;
                    addMd.board(boardNewDr);


                }
            }
        }

	}

}
