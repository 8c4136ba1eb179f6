/*
 * Code-behind for a back-office page that adds a news item or edits an existing one, then copies
 * its settings into other categories as duplicate news or board rows. Page_Load binds the lookup
 * dropdowns through init and, when the query string marks an edit, fills the form from the stored
 * row through editNews. On submit, ok_Click validates the inputs, wraps the list title in a
 * marquee if one is chosen, and calls saveRow. saveRow inserts or updates the main row, then syncs
 * duplicates through InsertDuplicatedInfo or UpdateDuplicatedInfo. The pkId, bigClassId and menuId
 * properties read the query string by position, so the number and order of parameters decide add
 * versus edit.
 */
namespace web.User
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using DataAccess;
    using web.Module;

    /// <summary>
    /// Web form page derived from UserPageBase; the protected fields correspond to controls
    /// declared in the page markup, and the public and private fields hold values shared between
    /// the load and save paths.
    /// </summary>
    public class addNews : UserPageBase
    {
        public int fileId;
        protected Button ok;
        protected HtmlInputHidden content1;
        protected HtmlInputHidden content2;
        protected HtmlInputHidden listTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList special1;
        protected DropDownList grade;
        protected DropDownList gate;
        protected DropDownList department;
        protected DropDownList itemType;
        protected DropDownList channel;
        protected DropDownList marqueeType;
        protected CheckBox useListTitle;
        protected CheckBox useSubHeading;
        protected CheckBox isRecommand;
        protected CheckBox isTop;
        protected Button cancel;
        protected TextBox speed;
        protected TextBox intactTitle;
        protected TextBox subheading;
        protected TextBox author;
        protected TextBox copyFrom;
        protected TextBox authorMail;
        protected TextBox copyFromLink;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox about;
        protected DropDownList pageType;
        protected TextBox autoPageCharNum;
        protected Panel ReadPointPanel;
        protected TextBox readPoint;
        protected DropDownList ValidDaysOption;
        protected TextBox ValidDays;
        protected menuout MenuBack1;
        /// <summary>
        /// hiddenValue holds the '|'-separated bigClassIds of duplicate targets as posted back,
        /// hiddenOldValue keeps the list loaded at edit time, and UpdateDuplicatedInfo compares the
        /// two to decide what to insert, update or delete.
        /// </summary>
        protected HtmlInputHidden hiddenName;
        protected HtmlInputHidden hiddenValue;
        protected HtmlInputHidden hiddenOldValue;
        protected HtmlTableRow tr_Duplicate;
        protected TextBox txtDuplicateBigClass;
        protected CheckBox showReviewLink;
        protected HtmlGenericControl div_old;
        protected HtmlSelect DLunittype;
        protected Label Label1;
        protected HtmlSelect DLarticlesource;
        protected Label Label2;
        protected HtmlGenericControl div_new;
        /// <summary>
        /// Holds the unit id when the unit picker in div_new is used; ok_Click treats "0" as no
        /// unit chosen.
        /// </summary>
        protected TextBox txtsource;
        protected TextBox txttype;
        /// <summary>
        /// Initial click count, written into the click column on insert and on update; init fills
        /// it from config and editNews from the stored row.
        /// </summary>
        protected TextBox defaultClick;
        protected RangeValidator RangeValidator1;
        /// <summary>
        /// Set by editNews from CopyFrom; it stays 0 when CopyFrom is not an integer, and a
        /// positive value means the source is stored as a unit id.
        /// </summary>
        public int copynum;
        protected HtmlTableRow trContribute;
        protected CheckBox chkIsContribute;
        protected DropDownList ddlContributeClass;

        /// <summary>
        /// Starts false and changes only through authorizationUser, so without a valid menu id the
        /// submit button is rendered disabled.
        /// </summary>
        private bool canManage = false;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Authorization runs only for a real menu id; -1 skips it and leaves canManage false.
            if (menuId != -1)
                authorizationUser(menuId, ref canManage);
            // Binding and loading happen only on the first request; on postback the controls keep
            // their posted values, and rebinding here would overwrite the user's edits before
            // ok_Click reads them.
            if (!IsPostBack)
            {
                // init must come before editNews, because dropDown selects among items that init
                // binds.
                init();
                ok.Text = "添 加";
                this.ok.Enabled = canManage;
                // Three query parameters plus the inherited edit flag open an existing item, with
                // pkId taken from position 2.
                if (edit && Request.QueryString.Count == 3)
                {
                    editNews();
                    ok.Text = "更 新";
                }
                // Two parameters always mean edit: pkId reads position 0 and edit is forced on, so
                // ok_Click later updates instead of inserting.
                if (Request.QueryString.Count == 2)
                {
                    edit = true;
                    editNews();
                    ok.Text = "更 新";
                }
               

                //如果在此分类中没有内容顶积权限 把顶积 推荐积 去掉
                if (TopRight != 1)
                {
                    isTop.Enabled = false;
                }
                if (RecommandRight != 1)
                {
                    isRecommand.Enabled = false;
                }

                // The button caption serves as the add/update marker: only a new item gets the
                // content-model tab script, so an edited item keeps the content editNews put into
                // content1.
                if (ok.Text.IndexOf("添 加") > -1)
                {
                    // 加载内容模型脚本
                    this.content1.Value = this.Init_NewsContnetTabs(this.bigClassId);
                }
            }
        }
        /// <summary>
        /// Binds the lookup dropdowns and sets the add-time defaults; it also decides whether the
        /// contribute row and which source block are shown, and editNews may later change the
        /// source block per stored row.
        /// </summary>
        void init()
        {

            GetData getData = new GetData();
            DataSet ds = new DataSet();


            ds = getData.Special();
            special1.DataSource = ds;
            special1.DataBind();


            getData = new GetData();
            ds = getData.Grade();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Only grades up to the user's own GradeId are offered; with GradeId 3 the filter
            // "pkId<=3" keeps rows with pkId 1, 2 and 3.
            dv.RowFilter = "pkId<=" + GradeId;
            grade.DataSource = dv;
            grade.DataBind();


            getData = new GetData();
            ds = getData.Department();
            department.DataSource = ds;
            department.SelectedValue = PurviewSet.Department.ToString();
            department.DataBind();


            channel.DataSource = this.channeldv();
            channel.DataBind();
            // A "none" entry with value 0 is inserted at the top after binding and preselected, so
            // picking a channel is optional.
            ListItem li = new ListItem();
            li.Text = "无";
            li.Value = "0";
            li.Selected = true;
            channel.Items.Insert(0, li);


            itemType.DataSource = this.itemTypeDv();
            itemType.DataBind();
            // A nonzero template id from the base page preselects that layout; 0 leaves the first
            // bound item selected.
            int itemTypeTemplateId = this.GetNewsInfoTemplateIdByMenuId();
            if (itemTypeTemplateId != 0)
            {
                itemType.SelectedValue = itemTypeTemplateId.ToString();
            }

            // Config default for the click count; editNews overwrites it with the stored click
            // value when editing.
            this.defaultClick.Text = webBase.Config.newsDefaultClick.ToString();
            //绑定分站下的栏目列表
            if (webBase.Config.buildByAsp && WebServiceUtil.IsAllowSiteContribute() && !edit)
            {
                // The contribute row appears only when pages are built by ASP, site contribution
                // is allowed and the item is new; clearing the display style lets it render, while
                // the else branch sets display:none explicitly.
                this.trContribute.Style.Remove("display");

                //如果开启投稿功能，并且是ASP生成HTML则通过WebService读取内容分类
                DataSet contributeClass = WebServiceUtil.GetSiteContributeClass();
                this.ddlContributeClass.DataSource = contributeClass;
                this.ddlContributeClass.DataTextField = "name";
                this.ddlContributeClass.DataValueField = "bigClassId";
                this.ddlContributeClass.DataBind();
                // Ticking the box calls the client-side CheckContribute function.
                this.chkIsContribute.Attributes["onclick"] = "javascript:CheckContribute();";
            }
            else
            {
                this.trContribute.Style.Remove("display");
                this.trContribute.Style.Add("display", "none");
            }
            // 来源单位类型修改
            if (webBase.Config.IsShowSource)
            {
                // IsShowSource picks the unit picker (div_new) over the free-text source box
                // (div_old); ok_Click and saveRow decide which value to use by which block is
                // visible.
                this.div_old.Visible = false;
                this.div_new.Visible = true;
            }
            else
            {
                this.div_old.Visible = true;
                this.div_new.Visible = false;
            }
            
        }

        /// <summary>
        /// Menus for the user's grade and gate, narrowed to rows with modeId 1; these feed the
        /// channel dropdown.
        /// </summary>
        DataView channeldv()
        {
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            ds = getData.MenuByGate(GradeId, GateId);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "modeId=" + 1;
            return dv;
        }
        /// <summary>
        /// Layout templates of type 0 only; their ids are the values itemType offers and that init
        /// may preselect.
        /// </summary>
        DataView itemTypeDv()
        {
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            ds = getData.LayoutTemplate();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "layoutTemplateType=0";
            return dv;
        }
        /// <summary>
        /// Loads the stored row and pushes its columns into the controls; nothing changes unless
        /// exactly one row matches pkId for this grade and gate.
        /// </summary>
        private void editNews()
        {
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            ds = getData.NewsByPkId(pkId, GradeId, this.backGateId);
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                base.dropDown(special1, Convert.ToInt32(dr["specialId"].ToString()));
                base.dropDown(grade, Convert.ToInt32(dr["GradeId"].ToString()));
                // gate is set by position, so the stored number is used as an index into the gate
                // items, not matched against item values.
                gate.SelectedIndex = Convert.ToInt32(dr["gate"].ToString());
                base.dropDown(department, Convert.ToInt32(dr["departmentId"].ToString()));
                // Strips any marquee wrapper so the editor shows plain text; as a side effect it
                // selects the matching marqueeType, which marqeeListTitle applies again on save.
                this.listTitle.Value = this.unMarqeeListTitle(dr["listTitle"].ToString());
             
                subheading.Text = dr["subheading"].ToString();
                intactTitle.Text = dr["intactTitle"].ToString();
                // A failed parse leaves copynum at 0, e.g. for free-text sources, and that 0
                // steers the source branch below.
                int.TryParse(dr["CopyFrom"].ToString().Trim(), out copynum);

                if (dr["isRecommand"].ToString().Trim() == "1")
                {
                    isRecommand.Checked = true;
                }
                if (dr["isTop"].ToString() == "1")
                {
                    isTop.Checked = true;
                }
                if (dr["useListTitle"].ToString() == "1")
                {
                    useListTitle.Checked = true;
                }
                if (dr["showReviewLink"].ToString() == "1")
                {
                    showReviewLink.Checked = true;
                }


                author.Text = dr["author"].ToString();

                authorMail.Text = dr["AuthorMail"].ToString();

                if (webBase.Config.IsShowSource)
                {
                    // A numeric or empty CopyFrom goes to the unit picker, any other text to the
                    // free-text box. "12" gives copynum 12 and shows div_new; "abc" gives 0 with
                    // non-empty text, so div_old is shown. An empty CopyFrom puts "0" into
                    // txtsource, which ok_Click rejects until a unit is picked.
                    if (copynum > 0 || dr["CopyFrom"].ToString().Trim()=="")
                    {
                        this.div_old.Visible = false;
                        this.div_new.Visible = true;
                        txtsource.Text = copynum.ToString();
                    }
                    else
                    {
                        this.div_old.Visible = true;
                        this.div_new.Visible = false;
                        copyFrom.Text = dr["CopyFrom"].ToString();
                    }
                    
                    // txttype is refreshed from the unit id now in txtsource.
                    txttype.Text = Common.BrineRia.ContainNodes(txtsource.Text.Trim());
                }
                else
                {
                    copyFrom.Text = dr["CopyFrom"].ToString();
                }

                copyFromLink.Text = dr["copyFromLink"].ToString();

                about.Text = dr["about"].ToString();

                base.dropDown(pageType, Convert.ToInt32(dr["pageType"].ToString()));
              
                autoPageCharNum.Text = dr["autoPageCharNum"].ToString();
                readPoint.Text = dr["readPoint"].ToString();

                base.dropDown(itemType, Convert.ToInt32(dr["itemType"].ToString()));

                // Content is loaded through RConvertUrl and saved through ConvertUrl; changing how
                // content is stored means changing both together.
                this.content1.Value = RConvertUrl(dr["content"].ToString());
              
                
                // A failed parse sets validDays to 0, not the -1 initializer, so an unreadable
                // value selects index 2. Negative picks index 0, zero index 2, and positive index
                // 1, which also writes a script that reveals the ValidDays box after one second.
                int validDays = -1;
                int.TryParse(dr["validDays"].ToString(), out validDays);
                if (validDays < 0)
                {
                    this.ValidDaysOption.SelectedIndex = 0;
                }
                else if (validDays == 0)
                {
                    this.ValidDaysOption.SelectedIndex = 2;
                }
                else
                {
                    this.ValidDaysOption.SelectedIndex = 1;
                    Response.Write("<script>setTimeout(function(){document.getElementById('ValidDays').style.display='';}, 1000);</script>");
                }
               
                this.ValidDays.Text = validDays.ToString();
                // The loaded value is also rendered as a validDays attribute on the text box.
                this.ValidDays.Attributes.Add("validDays", validDays.ToString());
                if (dr["useSubHeading"].ToString() == "1")
                {
                    useSubHeading.Checked = true;
                }

                // Replaces the config default set by init with the stored click count.
                this.defaultClick.Text = dr["click"].ToString();
                // Selects special1 again from specialId1, overriding the specialId choice above
                // when that column exists and parses; any failure is swallowed and the earlier
                // selections stand.
                try
                {
                    base.dropDown(special1, Convert.ToInt32(dr["specialId1"].ToString()));
                    base.dropDown(department, Convert.ToInt32(dr["departmentId"].ToString()));
                }
                catch
                {
                }
                // Runs last so the duplicate lists reflect the stored state before any edit.
                GetDuplicatedInfo(pkId);

            }

        }
        /// <summary>
        /// Element 0 is shown in txtDuplicateBigClass and hiddenName; element 1 is the
        /// '|'-separated id list, copied into hiddenValue for the form to change and into
        /// hiddenOldValue as the baseline UpdateDuplicatedInfo compares against.
        /// </summary>
        private void GetDuplicatedInfo(int pkId)
        {
            GetData getData = new GetData();
            string[] info = getData.GetDuplicatedBigClassInfoForNews(pkId);
            hiddenName.Value = info[0];
            hiddenValue.Value = info[1];
            hiddenOldValue.Value = info[1];
            txtDuplicateBigClass.Text = info[0];

        }

        #region Web 窗体设计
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
            this.ID = "addNews";
        }
        #endregion
        /// <summary>
        /// Removes uppercase paragraph and break tags, so a title that is only
        /// "&lt;P&gt;&amp;nbsp;&lt;/P&gt;" becomes empty and ok_Click rejects it. The
        /// empty-paragraph pattern must run before the bare &lt;P&gt; and &lt;/P&gt; removals, or
        /// "&amp;nbsp;" would be left behind.
        /// </summary>
        string checkListTitle(string title)
        {
            title = Regex.Replace(title, @"<P>&nbsp;</P>", "");
            title = Regex.Replace(title, @"<P>", "");
            title = Regex.Replace(title, @"</P>", "");
            title = Regex.Replace(title, @"<BR>", "");
            return title;
        }

        /// <summary>
        /// Sets marqueeType from the opening tag's direction (right gives 2, left gives 1, anything
        /// else leaves the selection as it is), then removes the tags. "&lt;marquee
        /// behavior='scroll' direction='left' scrollAmount='3'&gt;News&lt;/marquee&gt;" returns
        /// "News" with index 1.
        /// </summary>
        string unMarqeeListTitle(string title)
        {
            if (title.IndexOf("<marquee behavior='scroll' direction='right'", 0) != -1)
            {
                marqueeType.SelectedIndex = 2;
            }
            else if (title.IndexOf("<marquee behavior='scroll' direction='left'", 0) != -1)
            {
                marqueeType.SelectedIndex = 1;
            }

            // The pattern must match exactly what marqeeListTitle writes, including the single
            // quotes and attribute order, or the wrapper survives a load and gets wrapped twice on
            // the next save.
            title = Regex.Replace(title, @"<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            title = Regex.Replace(title, @"</marquee>", "");

            return title;
        }
        /// <summary>
        /// Wraps the title in the marquee markup that unMarqeeListTitle strips. A speed below 1 is
        /// raised to 1, and non-numeric or empty speed text throws before assignment and keeps the
        /// default 2. Speed "0" with index 1 yields direction='left' scrollAmount='1'.
        /// </summary>
        string marqeeListTitle(string title)
        {
            int scrollAmount = 2;
            try
            {
                scrollAmount = Convert.ToInt32(speed.Text.Trim());
                if (scrollAmount < 1)
                {
                    scrollAmount = 1;
                }
            }
            catch { }

            // Index 0 returns the title unchanged.
            switch (marqueeType.SelectedIndex)
            {
                case 0:  //无滚动设置
                    break;

                case 1:  //左滚动
                    title = "<marquee behavior='scroll' direction='left' scrollAmount='" + scrollAmount + "'>" + title + "</marquee>";
                    break;

                case 2:   //右滚动
                    title = "<marquee behavior='scroll' direction='right' scrollAmount='" + scrollAmount + "'>" + title + "</marquee>";
                    break;



            }

            return title;
        }


        /// <summary>
        /// Runs the checks in order and returns at the first failure after an alert, so nothing is
        /// saved unless every check passes; on success it saves and redirects.
        /// </summary>
        protected void ok_Click(object sender, System.EventArgs e)
        {

            // Rejects the related-info text if it contains any of * ? " ' . ( ) or a comma; "a.b"
            // fails while "a b" passes.
            if (Regex.IsMatch(this.about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
                return;
            }
            if (webBase.Config.IsShowSource)
            {
                try
                {
                    // With the unit picker shown, a source of "0" means no unit was picked.
                    if (this.txtsource.Text.Trim() == "0" && this.div_new.Visible == true)
                    {
                        alert("请选择单位！");
                        return;
                    }
                }
                catch
                {
                    return;
                }
            }

            try
            {
                // readPoint must be an integer of zero or more; text such as "abc" or an empty box
                // reaches the catch.
                int pointValue = Convert.ToInt32(readPoint.Text.Trim());
                if (pointValue < 0)
                {
                    alert("必须大于等于零!");
                    return;
                }
            }
            catch
            {
                alert("必须输入数字类型!");
                return;
            }
            try
            {
                // autoPageCharNum must be an integer of at least 1000: 999 is refused and 1000
                // passes.
                int charValue = Convert.ToInt32(this.autoPageCharNum.Text.Trim());
                if (charValue < 1000)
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


            string title = this.listTitle.Value.Trim();


            // The title is cleaned, required and wrapped only when useListTitle is checked;
            // otherwise the hidden listTitle value is saved as posted, trimmed.
            if (useListTitle.Checked == true)
            {
                title = checkListTitle(title);
                if (title == "")
                {
                    alert("使用列表标题时不能为空!");
                    return;
                }
                title = marqeeListTitle(title);
            }
            if (useSubHeading.Checked == true)
            {
                if (subheading.Text.Trim() == "")
                {
                    alert("使用副标题选中时，副标题不能为空！");
                    return;
                }

            }

            // Any integer passes, negatives included; editNews later reads its sign to choose the
            // ValidDaysOption entry.
            int validDays = -1;
            if (!int.TryParse(this.ValidDays.Text.Trim(), out validDays))
            {
                alert("必须输入数字类型!");
                return;
            }
            // edit decides insert versus update, and saveRow treats pkId 0 as an insert.
            if (edit)
            {
                this.saveRow(pkId, title, validDays);
            }
            else
            {
                this.saveRow(0, title, validDays);
            }
            RubbishFileNames = "";
            // The redirect carries the category and menu ids in positions 0 and 1, the order
            // bigClassId and menuId read.
            Response.Redirect("success.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
        }

        /// <summary>
        /// With pkId 0 it inserts, and NewsByPkId(0, …) supplies the table whose schema NewRow
        /// uses; any other pkId updates the single row fetched. Both paths copy the form into the
        /// row and then sync duplicates, which needs the original's id.
        /// </summary>
        void saveRow(int pkId, string title, int validDays)
        {
            GetData getData = new GetData();
            DataSet ds = new DataSet();
            ModifyData modifyData = new ModifyData();


            ds = getData.NewsByPkId(pkId, GradeId, this.backGateId);
            if (pkId == 0)
            {
                DataRow dr = ds.Tables["table"].NewRow();

                // pkId 0 marks a new row; modifyData.news receives pkId by ref, and the value left
                // there is used below as the original's id for duplicates and the contribution.
                dr["pkId"] = 0;
                dr["isReview"] = 0;
                dr["click"] = 0;
                dr["passed"] = this.passed;
                dr["MenuId"] = this.menuId;
                dr["bigClassId"] = this.bigClassId;
                dr["usersId"] = this.UserId;
                dr["listTitle"] = title;
                dr["intactTitle"] = intactTitle.Text.Trim();
                dr["subheading"] = subheading.Text.Trim();
                dr["isRecommand"] = isRecommand.Checked == true ? 1 : 0;
                dr["isTop"] = isTop.Checked == true ? 1 : 0;
                dr["useListTitle"] = useListTitle.Checked == true ? 1 : 0;
                dr["showReviewLink"] = showReviewLink.Checked == true ? 1 : 0;
                dr["author"] = author.Text.Trim();
                dr["AuthorMail"] = authorMail.Text.Trim();
                // CopyFrom follows whichever source block is visible: div_old's free text,
                // otherwise the unit id in txtsource. The same rule repeats in the update and
                // duplicate paths.
                if (webBase.Config.IsShowSource)
                {
                    if (div_old.Visible)
                    {
                        dr["CopyFrom"] = copyFrom.Text.Trim();
                    }
                    else
                    {
                        dr["CopyFrom"] = txtsource.Text.Trim();
                    }
                }
                else
                {
                    dr["CopyFrom"] = copyFrom.Text.Trim();
                }

                dr["copyFromLink"] = copyFromLink.Text.Trim();
                dr["about"] = about.Text.Trim();
                dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                dr["content"] = ConvertUrl(content1.Value);
                dr["descript"] = "";
                // Appends the current user to the editor list; on a new row without a value this
                // gives a leading comma, e.g. ",admin".
                dr["editor"] = dr["editor"].ToString() + "," + UserName;
                dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                dr["isTop"] = isTop.Checked == true ? 1 : 0;
                dr["isImageNews"] = 0;
                dr["updateTime"] = DateTime.Now;
                dr["updateIp"] = Request.UserHostAddress;
                dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                dr["isImageNews"] = 0;
                dr["imageName"] = "";
                dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                dr["useSubHeading"] = useSubHeading.Checked == true ? 1 : 0;
                // Overrides the 0 set above with the default click text from the form.
                dr["click"] = this.defaultClick.Text.Trim();

                dr["isDuplicated"] = 0;
                dr["duplicateFrom"] = "";
                dr["duplicatedPkId"] = 0;
                dr["validDays"] = validDays;
                dr["AuditUserID"] = 0;
                modifyData.news(dr, ref pkId);
                // Each '|'-separated id in hiddenValue gets a duplicate; InsertDuplicatedInfo
                // skips blank pieces, so "|5|8|" splits into "", "5", "8", "" and creates two
                // duplicates.
                string[] duplicatedBigClassIdArray = hiddenValue.Value.ToString().Trim().Split('|');
                for (int i = 0; i < duplicatedBigClassIdArray.Length; i++)
                {
                    // Duplicates receive this row's editor string, and InsertDuplicatedInfo
                    // appends the user name to it again.
                    InsertDuplicatedInfo(duplicatedBigClassIdArray[i], pkId, dr["editor"].ToString(), validDays);
                }

                // Contribution runs only on insert with the box ticked. The content is sent
                // without ConvertUrl and the local id goes in as OriginalNewsId; a failed save
                // only raises an alert and leaves the local row saved.
                if (this.chkIsContribute.Checked)
                {
                    SiteContribute siteContribute = new SiteContribute();
                    siteContribute.PkId = 0;
                    siteContribute.IntactTitle = dr["intactTitle"].ToString();
                    siteContribute.Author = dr["author"].ToString();
                    siteContribute.AuthorMail = dr["AuthorMail"].ToString();
                    // The contribution credits this site's configured name and path prefix, not
                    // the item's own source fields.
                    siteContribute.CopyFrom = SystemFramework.ApplicationConfiguration.CompanyName;
                    siteContribute.CopyFromLink = this.PathPrefix;
                    siteContribute.About = dr["about"].ToString();
                    siteContribute.PageType = Convert.ToInt32(dr["pageType"]);
                    siteContribute.AutoPageCharNum = Convert.ToInt32(dr["autoPageCharNum"]);
                    siteContribute.Content = this.content1.Value;
                    siteContribute.UpdateTime = DateTime.Now;
                    siteContribute.State = 0;
                    siteContribute.BigClassId = Convert.ToInt32(this.ddlContributeClass.SelectedValue);
                    siteContribute.UpdateIp = Request.UserHostAddress;
                    siteContribute.AuditRemark = string.Empty;
                    siteContribute.UserName = this.UserName;
                    siteContribute.NewsId = 0;
                    siteContribute.OriginalNewsId = pkId;
                    if (!WebServiceUtil.SaveContribute(siteContribute))
                        alert("投稿到主站失败！");
                }

                next = Request.Url.ToString();
                this.SetOperationLog("新闻管理：新增新闻", "操作成功", "新增新闻：" + intactTitle.Text);
            }
            else
            {

                // The update path edits the fetched row in place and never touches its key,
                // usersId, MenuId, bigClassId, passed or duplicate-link columns.
                DataRow dr = ds.Tables["table"].Rows[0];
                dr["listTitle"] = title;
                dr["intactTitle"] = intactTitle.Text.Trim();
                dr["subheading"] = subheading.Text.Trim();
                dr["isRecommand"] = isRecommand.Checked == true ? 1 : 0;
                dr["isTop"] = isTop.Checked == true ? 1 : 0;
                dr["useListTitle"] = useListTitle.Checked == true ? 1 : 0;
                dr["showReviewLink"] = showReviewLink.Checked == true ? 1 : 0;
                dr["author"] = author.Text.Trim();
                dr["AuthorMail"] = authorMail.Text.Trim();

                if (webBase.Config.IsShowSource)
                {
                    if (div_old.Visible)
                    {
                        dr["CopyFrom"] = copyFrom.Text.Trim();
                    }
                    else
                    {
                        dr["CopyFrom"] = txtsource.Text.Trim();
                    }
                }
                else
                {
                    dr["CopyFrom"] = copyFrom.Text.Trim();
                }

                dr["copyFromLink"] = copyFromLink.Text.Trim();
                dr["about"] = about.Text.Trim();
                dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                dr["content"] = ConvertUrl(content1.Value);
                dr["descript"] = "";
                dr["editor"] = dr["editor"].ToString() + "," + UserName;
                dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                dr["isTop"] = isTop.Checked == true ? 1 : 0;
                dr["isImageNews"] = 0;
                dr["updateIp"] = Request.UserHostAddress;
                dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                dr["isImageNews"] = 0;
                dr["imageName"] = "";
                dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                dr["useSubHeading"] = useSubHeading.Checked == true ? 1 : 0;
                dr["click"] = this.defaultClick.Text.Trim();
                dr["validDays"] = validDays;
                // UpdateDuplicatedInfo runs after the main row is saved and receives the editor
                // string that already includes this user.
                modifyData.news(dr);
                UpdateDuplicatedInfo(pkId, dr["editor"].ToString(), validDays);
                this.SetOperationLog("新闻管理：编辑新闻", "操作成功", "编辑新闻：" + intactTitle.Text);
            }


        }
        /// <summary>
        /// Compares the posted duplicate ids with those loaded at edit time: ids in both are
        /// updated in place, new ids are inserted, and old ids no longer posted are deleted. With
        /// old "3|5" and new "5|7", 5 is updated, 7 inserted and 3 deleted.
        /// </summary>
        private void UpdateDuplicatedInfo(int duplicatedPkId, string editor, int validDays)
        {
            string[] duplicatedBigClassIdArray = hiddenValue.Value.ToString().Trim().Split('|');
            string[] oldDuplicatedBigClassIdArray = hiddenOldValue.Value.ToString().Trim().Split('|');

            // Blank pieces from the split are dropped so they never count as ids.
            ArrayList needToIsert = new ArrayList();
            foreach (string str in duplicatedBigClassIdArray)
            {
                if (str.Trim() != string.Empty)
                {
                    needToIsert.Add(str);
                }
            }
            ArrayList oldData = new ArrayList();
            foreach (string str in oldDuplicatedBigClassIdArray)
            {
                if (str.Trim() != string.Empty)
                {
                    oldData.Add(str);
                }
            }

            for (int i = 0; i < needToIsert.Count; i++)
            {
                // Matching is by exact string, and the kept pieces are not trimmed, so " 5" and
                // "5" count as different ids.
                if (oldData.IndexOf(needToIsert[i]) != -1)
                {
                    GetData getData = new GetData();
                    // A duplicate may exist as a board row, a news row or neither; both lookups
                    // run, and each one that finds a row updates it.
                    DataSet boardSet = getData.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(needToIsert[i]), duplicatedPkId, "news");
                    if (boardSet.Tables[0].Rows.Count != 0)
                    {
                        DataRow boardDr = boardSet.Tables[0].Rows[0];
                        boardDr["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        boardDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        boardDr["updateIp"] = Request.UserHostAddress;
                        boardDr["updateTime"] = DateTime.Now;
                        ModifyData modifyData = new ModifyData();
                        modifyData.board(boardDr);
                    }

                    GetData getNewsData = new GetData();
                    GetData getBigClassData = new GetData();
                    DataSet bigClassDs = getBigClassData.BigClassByPkId(Convert.ToInt32(needToIsert[i]));
                    DataSet newsSet = getNewsData.NewsByBigClassIdAndDuplicatedPkId(Convert.ToInt32(needToIsert[i]), duplicatedPkId, "news");
                    if (newsSet.Tables[0].Rows.Count != 0)
                    {
                        DataRow newsDr = newsSet.Tables[0].Rows[0];
                        newsDr["isRecommand"] = isRecommand.Checked == true ? 1 : 0;
                        newsDr["isTop"] = isTop.Checked == true ? 1 : 0;
                        newsDr["author"] = author.Text.Trim();
                        newsDr["AuthorMail"] = authorMail.Text.Trim();
                        if (webBase.Config.IsShowSource)
                        {
                            if (div_old.Visible)
                            {
                                newsDr["CopyFrom"] = copyFrom.Text.Trim();
                            }
                            else
                            {
                                newsDr["CopyFrom"] = txtsource.Text.Trim();
                            }
                        }
                        else
                        {
                            newsDr["CopyFrom"] = copyFrom.Text.Trim();
                        }
                        newsDr["copyFromLink"] = copyFromLink.Text.Trim();
                        newsDr["about"] = about.Text.Trim();
                        newsDr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                        newsDr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                        newsDr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                        newsDr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                        newsDr["editor"] = editor + "," + UserName;
                        newsDr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                        newsDr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        newsDr["isTop"] = isTop.Checked == true ? 1 : 0;
                        newsDr["updateTime"] = System.DateTime.Now;
                        newsDr["updateIp"] = Request.UserHostAddress;
                        newsDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        newsDr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                        newsDr["validDays"] = validDays;
                        // The target category's templateId sets isImageNews: 1, 23 and 36 give 0,
                        // while 12 and 24 through 27 give 1; any other template leaves the stored
                        // value.
                        int templateId = Convert.ToInt32(bigClassDs.Tables[0].Rows[0]["templateId"].ToString());
                        switch (templateId)
                        {
                            case 1:
                            case 23:
                            case 36:
                                newsDr["isImageNews"] = 0;
                                break;
                            case 12:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                                newsDr["isImageNews"] = 1;
                                break;
                        }
                        ModifyData md = new ModifyData();
                        md.news(newsDr);

                    }
                    // Removing each matched id leaves oldData holding only ids dropped from the
                    // form, which the loop below deletes.
                    oldData.Remove(needToIsert[i]);
                }
                else
                {
                    InsertDuplicatedInfo(needToIsert[i].ToString(), duplicatedPkId, editor, validDays);
                }
            }
            for (int i = 0; i < oldData.Count; i++)
            {
                if (oldData[i].ToString() != string.Empty)
                {
                    DeleteData deleteData = new DeleteData();
                    deleteData.DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(oldData[i].ToString()));
                }
            }


        }
        /// <summary>
        /// Creates one duplicate in the given category and ignores blank ids. A category whose
        /// templateId is "5" gets a board row; any other gets a news row with empty titles and
        /// content, linked back through duplicatedPkId with duplicateFrom "news".
        /// </summary>
        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays)
        {
            if (bigClassId.Trim() != string.Empty)
            {
                GetData getData = new GetData();
                DataSet ds = new DataSet();
                ModifyData modifyData = new ModifyData();

                GetData getBigClassData = new GetData();
                DataSet bigClassDs = getBigClassData.BigClassByPkId(Convert.ToInt32(bigClassId));
                if (bigClassDs.Tables[0].Rows[0]["templateId"].ToString() != "5")
                {
                    // NewsByPkId(0, …) again supplies the schema for NewRow.
                    ds = getData.NewsByPkId(0, GradeId, this.backGateId);
                    DataRow dr = ds.Tables[0].NewRow();

                    dr["pkId"] = 0;
                    dr["isReview"] = 0;
                    dr["click"] = 0;
                    dr["passed"] = this.passed;
                    dr["MenuId"] = this.menuId;
                    dr["bigClassId"] = bigClassId;
                    dr["usersId"] = this.UserId;
                    dr["listTitle"] = "";
                    dr["intactTitle"] = "";
                    dr["subheading"] = "";
                    dr["isRecommand"] = isRecommand.Checked == true ? 1 : 0;
                    dr["isTop"] = isTop.Checked == true ? 1 : 0;
                    dr["useListTitle"] = useListTitle.Checked == true ? 1 : 0;
                    dr["showReviewLink"] = showReviewLink.Checked == true ? 1 : 0;
                    dr["author"] = author.Text.Trim();
                    dr["AuthorMail"] = authorMail.Text.Trim();
                    if (webBase.Config.IsShowSource)
                    {
                        if (div_old.Visible)
                        {
                            dr["CopyFrom"] = copyFrom.Text.Trim();
                        }
                        else
                        {
                            dr["CopyFrom"] = txtsource.Text.Trim();
                        }
                    }
                    else
                    {
                        dr["CopyFrom"] = copyFrom.Text.Trim();
                    }


                    dr["copyFromLink"] = copyFromLink.Text.Trim();
                    dr["about"] = about.Text.Trim();
                    dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                    dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                    dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                    dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                    dr["content"] = "";
                    dr["descript"] = "";
                    dr["editor"] = editor + "," + UserName;
                    dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    dr["isTop"] = isTop.Checked == true ? 1 : 0;
                    dr["isImageNews"] = 0;
                    dr["updateTime"] = System.DateTime.Now;
                    dr["updateIp"] = Request.UserHostAddress;
                    dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    dr["isImageNews"] = 0;
                    dr["imageName"] = "";
                    dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                    dr["useSubHeading"] = useSubHeading.Checked == true ? 1 : 0;
                    dr["click"] = this.defaultClick.Text.Trim();
                    dr["isDuplicated"] = 1;
                    dr["duplicateFrom"] = "news";
                    dr["duplicatedPkId"] = duplicatedPkId;
                    dr["validDays"] = validDays;
                    modifyData.news(dr);
                    return;

                }
                ds = getData.BoardByPkId(0, GradeId, this.backGateId);
                DataRow boardDr = ds.Tables[0].NewRow();

                boardDr["pkId"] = 0;
                boardDr["passed"] = passed;
                boardDr["ordering"] = 0;
                boardDr["bigClassId"] = bigClassId;
                boardDr["name"] = "";
                boardDr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                boardDr["IsTop"] = isTop.Checked == true ? 1 : 0;
                boardDr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                boardDr["updateTime"] = System.DateTime.Now;
                boardDr["updateIp"] = Request.UserHostAddress;
                boardDr["boardContent"] = "";
                boardDr["userId"] = UserId;
                // showDay is fixed at 7, and validDays is not applied to board duplicates.
                boardDr["showDay"] = 7;
                boardDr["isDuplicated"] = 1;
                boardDr["duplicateFrom"] = "news";
                boardDr["duplicatedPkId"] = duplicatedPkId;
                modifyData.board(boardDr);
                return;
            }
        }
        protected void cancel_Click(object sender, System.EventArgs e)
        {

            // Leaves for the inherited ret address without saving.
            Response.Redirect(ret);
        }
        /// <summary>
        /// Reads the item id by query position: with three parameters it is at index 2, after
        /// bigClassId and menuId; with two it is at index 0, the same slot bigClassId reads;
        /// otherwise it is 0, meaning a new item. "?a=4&amp;b=9&amp;c=120" gives 120.
        /// </summary>
        public int pkId
        {
            get
            {
                if (Request.QueryString.Count == 3)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else if (Request.QueryString.Count == 2)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int bigClassId
        {
            get
            {
                // Always position 0, whatever its key, so callers must put the category id first.
                return Convert.ToInt32(Request.QueryString[0]);
            }
        }
        protected int menuId
        {
            get
            {
                // Always position 1; Page_Load skips authorization when it is -1.
                return Convert.ToInt32(Request.QueryString[1]);
            }
        }

        /// <summary>
        /// 初始化新闻内容模板
        /// </summary>
        /// <param name="bigClassID"></param>
        /// <returns></returns>
        private string Init_NewsContnetTabs(int bigClassID)
        {
            // Builds the content-model tab markup when the category has a NewsContentTabs
            // definition and returns an empty string otherwise; Page_Load stores the result in
            // content1 for new items only.
            DataAccess.Model.NewsContentTabs nct = DataAccess.Model.NewsContentTabs.Search(bigClassID);
            if (nct != null)
            {
                string str_script = "<script type='text/javascript' language='javascrpt'>setTimeout(function(){submenu3.style.display = ''; document.all.d_showMoreInfo.checked = true;}, 1000);</script>";
                // Registers a delayed script that unhides submenu3 and ticks d_showMoreInfo after
                // one second; the fixed key means it is registered once per page.
                Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "sdfsdfsdfsd", str_script);


                // nct.ToString() is placed inside an array literal for window._nctab_tab, and
                // assigning _nctab_render to window.onload replaces any earlier onload handler.
                string _strJson = "<script>window._nctab_tab = [" + nct.ToString() + "]</script>" +
                  "<script>window.onload = _nctab_render;</script>";
                string _strItem = "";
                // Adds one empty item per tab inside a single tab element, so three tabs give
                // <tab> with three <item><p></p></item> entries.
                for (int i = 0; i < nct.Tabs.Count; i++)
                {
                    _strItem += "<item><p></p></item>";
                }
                _strJson += "<tab>" + _strItem + "</tab>";

                return _strJson;
            }
            else
            {
                return "";
            }
        }
    }
}
