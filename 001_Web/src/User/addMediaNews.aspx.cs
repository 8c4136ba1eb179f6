/*
 * Web Forms page that creates or edits a video news item, covering titles, author and source,
 * paging and read points, the media file with width, height and autoplay, and special, grade, gate
 * and department. Page_Load checks the menu right, fills the dropdowns in init and, when editing,
 * loads the stored row in editNews. ok_Click validates inputs in a fixed order and then calls
 * saveRow, which builds a new row for pkId 0 or updates the loaded one and hands it to
 * ModifyData.Medianews. The IsShowSource setting picks a free-text source (div_old) or a numbered
 * one (div_new), and editNews and saveRow must agree on it.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.User
{
    public class addMediaNews : UserPageBase
    {
        protected HtmlInputHidden listTitle;
        public int fileId = 0;
        /// <summary>
        /// Set by authorizationUser on each request and not kept in view state. It stays false when
        /// menuId is -1.
        /// </summary>
        bool canManage = false;
        protected HtmlForm addNews;
        protected web.Module.menuout MenuBack1;
        protected DropDownList special1;
        protected DropDownList grade;
        protected DropDownList gate;
        protected DropDownList department;
        protected DropDownList itemType;
        protected TextBox intactTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox subheading;
        protected HtmlGenericControl pho;
        protected TextBox width;
        protected TextBox height;
        protected HtmlInputCheckBox AutoPlay;
        protected CheckBox isRecommand;
        protected CheckBox isTop;
        protected TextBox author;
        protected HtmlGenericControl div_old;
        protected TextBox copyFrom;
        protected HtmlGenericControl div_new;
        protected Label Label1;
        protected HtmlSelect DLunittype;
        protected Label Label2;
        protected HtmlSelect DLarticlesource;
        protected TextBox txttype;
        protected TextBox txtsource;
        protected TextBox authorMail;
        protected TextBox copyFromLink;
        protected TextBox about;
        protected DropDownList pageType;
        protected TextBox autoPageCharNum;
        protected Panel ReadPointPanel;
        protected TextBox readPoint;
        protected TextBox defaultClick;
        protected RangeValidator RangeValidator1;
        protected Button ok;
        protected Button cancel;
        protected HtmlInputHidden content1;
        protected HtmlInputHidden imageName;

        /// <summary>
        /// Reads by position. With three query values the third is pkId, with two the first is, and
        /// otherwise it is 0, which saveRow takes as a new item.
        /// </summary>
        public int pkId
        {
            get
            {
                if (Request.QueryString.Count == 3)
                    return Convert.ToInt32(Request.QueryString[2]);
                else if (Request.QueryString.Count == 2)
                    return Convert.ToInt32(Request.QueryString[0]);
                return 0;
            }
        }

        /// <summary>
        /// The first and second query values are read as bigClassId and menuId by position.
        /// </summary>
        protected int bigClassId
        {
            get { return Convert.ToInt32(Request.QueryString[0]); }
        }

        protected int menuId
        {
            get { return Convert.ToInt32(Request.QueryString[1]); }
        }


        protected void Page_Load(object sender, EventArgs e)
        {
            // A menuId of -1 skips the right check. canManage then stays false, so the OK button
            // is disabled and ok_Click returns at once.
            if (menuId != -1)
                authorizationUser(menuId, ref canManage);
            if (!IsPostBack)
            {
                init();
                ok.Enabled = canManage;
                ok.Text = "添 加";
                if (edit && Request.QueryString.Count == 3)
                {
                    editNews();
                    ok.Text = "更 新";
                }
                if (Request.QueryString.Count == 1)
                {
                    edit = true;
                    editNews();
                    ok.Text = "更 新";
                }
                // Only users whose TopRight or RecommandRight equals 1 can change isTop or
                // isRecommand. Others see the loaded value greyed out.
                if (TopRight != 1)
                    this.isTop.Enabled = false;
                if (RecommandRight != 1)
                    this.isRecommand.Enabled = false;

            }
        }

        private void init()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.Special();
            special1.DataSource = ds;
            special1.DataBind();


            DataAccess.GetData grd = new DataAccess.GetData();
            ds = grd.Grade();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Only grades with pkId up to the user's GradeId are offered, so GradeId 2 shows
            // grades 1 and 2.
            dv.RowFilter = "pkId<=" + GradeId.ToString();
            this.grade.DataSource = dv;
            this.grade.DataBind();

            DataAccess.GetData gtd = new DataAccess.GetData();
            ds = gtd.Department();
            department.DataSource = ds;
            department.DataBind();

            itemType.DataSource = itemTypeDv();
            itemType.DataBind();

            // New forms start with the configured default click count, which editNews overwrites
            // with the stored count.
            defaultClick.Text = webBase.Config.newsDefaultClick.ToString();
            // When the menu has a default news template, its ID preselects itemType. A result of 0
            // means none and leaves the first item selected.
            int templateId = GetNewsInfoTemplateIdByMenuId();
            if (templateId != 0)
                itemType.SelectedValue = templateId.ToString();


            // With IsShowSource on, the numbered source picker (div_new) is shown; with it off,
            // the free-text box (div_old) is shown. editNews may switch this per item.
            if (webBase.Config.IsShowSource)
            {
                div_old.Visible = false;
                div_new.Visible = true;
            }
            else
            {
                div_old.Visible = true;
                div_new.Visible = false;
            }

        }

        /// <summary>
        /// 得到当前栏目的默认模板
        /// </summary>
        /// <returns></returns>
        private DataView channeldv()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            // Returns the menus for the user's grade and gate, filtered to rows with modeId 1.
            ds = gd.MenuByGate(GradeId, GateId);

            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "modeId=1";

            return dv;
        }

        private DataView itemTypeDv()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.LayoutTemplate();

            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Only layout templates with type 0 are offered as item types.
            dv.RowFilter = "layoutTemplateType=0";

            return dv;
        }


        /// <summary>
        /// 绑定
        /// </summary>
        private void editNews()
        {
            int copyfrom = 0;
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.NewsByPkId(pkId, GradeId,backGateId);
            // Controls are filled only when exactly one row comes back. Otherwise the form keeps
            // init's defaults.
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                this.dropDown(special1, Convert.ToInt32(dr["specialId"].ToString()));
                this.dropDown(grade, Convert.ToInt32(dr["GradeId"].ToString()));
                gate.SelectedIndex = Convert.ToInt32(dr["gate"].ToString());
                this.dropDown(department, Convert.ToInt32(dr["departmentId"].ToString()));

                subheading.Text = dr["subheading"].ToString();
                intactTitle.Text = dr["intactTitle"].ToString();
                // TryParse leaves copyfrom at 0 when CopyFrom is not a whole number, so free text
                // reads as 0.
                int.TryParse(dr["CopyFrom"].ToString().Trim(), out copyfrom);
                if (dr["isRecommand"].ToString().Trim() == "1")
                    isRecommand.Checked = true;
                if (dr["isTop"].ToString() == "1")
                    this.isTop.Checked = true;


                author.Text = dr["author"].ToString();
                authorMail.Text = dr["AuthorMail"].ToString();
                if (webBase.Config.IsShowSource)
                {
                    // A positive number or an empty value selects the numbered picker. "15" shows
                    // div_new with txtsource "15", and "" shows div_new with "0". Any other text,
                    // such as "city paper", shows div_old with that text.
                    if (copyfrom>0 || dr["CopyFrom"].ToString().Trim() == "")
                    {
                        div_old.Visible = false;
                        div_new.Visible = true;
                        txtsource.Text = copyfrom.ToString();
                    }
                    else
                    {
                        div_old.Visible = true;
                        div_new.Visible = false;
                        copyFrom.Text = dr["CopyFrom"].ToString();
                    }
                    // txttype is filled from the source number through Common.HuiMin.ContainNodes.
                    // In the free-text branch, txtsource keeps whatever it held.
                    txttype.Text = Common.HuiMin.ContainNodes(txtsource.Text.Trim());
                }
                else {
                    copyFrom.Text = dr["CopyFrom"].ToString();
                }
                copyFromLink.Text = dr["copyFromLink"].ToString();
                about.Text = dr["about"].ToString();

                this.dropDown(pageType, Convert.ToInt32(dr["pageType"].ToString()));
                autoPageCharNum.Text = dr["autoPageCharNum"].ToString();
                readPoint.Text = dr["readPoint"].ToString();
                this.dropDown(itemType, Convert.ToInt32(dr["itemType"].ToString()));
                // Stored content passes through RConvertUrl before going into the hidden editor
                // field, and saveRow applies ConvertUrl2 on the way back.
                content1.Value = RConvertUrl(dr["content"].ToString());
                imageName.Value = dr["imageName"].ToString();
                defaultClick.Text = dr["click"].ToString();
                bool isError = false;
                try
                {
                    // Any nonzero mediaAutostart ticks AutoPlay. A bad number here, or in height
                    // or width, throws and is turned into the alert below.
                    this.AutoPlay.Checked = Convert.ToBoolean(Convert.ToInt32(dr["mediaAutostart"].ToString()));
                    // width and height are set after the preview, so a parse failure leaves both
                    // text boxes at their previous values.
                    pho.InnerHtml = ConvertString.htmlString(PathPrefix, dr["imageName"].ToString(), Convert.ToInt32(dr["height"].ToString()), Convert.ToInt32(dr["width"].ToString()), webBase.Config.uploadUploadFiles);
                    width.Text = dr["width"].ToString();
                    height.Text = dr["height"].ToString();
                }
                catch
                {
                    isError = true;
                }
                if (isError)
                {
                    alert("高度宽度参数错误！");
                }
                // Reselects special and department from specialId1. A missing column or bad value
                // is ignored and keeps the selection made above.
                try
                {
                    this.dropDown(special1, Convert.ToInt32(dr["specialId1"].ToString()));
                    this.dropDown(department, Convert.ToInt32(dr["departmentId"].ToString()));
                }
                catch
                {
                }
            }

        }

        protected override void OnInit(EventArgs e)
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

        /// <summary>
        /// Empty paragraphs are removed first, because stripping &lt;P&gt; first would leave a
        /// stray &amp;nbsp;. The matching is case-sensitive, so a lowercase &lt;p&gt; stays.
        /// </summary>
        private string checkListTitle(string title)
        {
            title = Regex.Replace(title, "<P>&nbsp;</P>", "");
            title = Regex.Replace(title, "<P>", "");
            title = Regex.Replace(title, "</P>", "");
            title = Regex.Replace(title, "<BR>", "");

            return title;
        }


        private string unMarqeeListTitle(string title)
        {
            string rtitle = "";
            // [leftright]+ is a character class, so any run of those letters matches, covering
            // both "left" and "right". scrollAmount takes any digits, so <marquee
            // behavior='scroll' direction='left' scrollAmount='3'> is removed. Only this exact
            // quoting and attribute order is stripped.
            rtitle = Regex.Replace(title, "<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            rtitle = Regex.Replace(rtitle, "</marquee>", "");

            return rtitle;
        }


        protected void ok_Click(object sender, EventArgs e)
        {
            // Checked on the server as well, since a disabled button does not stop a posted click.
            if (!canManage)
                return;
            // Rejects about text containing any of * ? " ' . ( ) or a comma. For example, "a,b" is
            // refused and "a b" passes.
            if (Regex.IsMatch(about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('" + "相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符" + "')</script>");
                return;
            }
            //取得新闻来源类别
            if (webBase.Config.IsShowSource)
            {
                try
                {
                    // A source of "0" while the numbered picker is shown means no unit was chosen.
                    if (txtsource.Text.Trim() == "0" && div_new.Visible == true)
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
            try {
                // readPoint must be a whole number of 0 or more. Empty or non-numeric text throws
                // and gets the number alert.
                int integral = Convert.ToInt32(readPoint.Text.Trim());
                if (integral < 0)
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
                int autoPageCharNumValues = Convert.ToInt32(autoPageCharNum.Text.Trim());
                // Values under 1000 are refused, so 1000 itself passes while 999 does not.
                if (autoPageCharNumValues < 1000) {
                    alert("必须大于1000!");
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
                // Width and height are parsed here only to prove they are integers; saveRow stores
                // the trimmed text.
                Convert.ToInt32(this.width.Text.Trim());
                Convert.ToInt32(this.height.Text.Trim());
            }
            catch
            {
                alert("高度、宽度输入应为数字，且不能为空！");
                return;
            }
            //save
            if (edit)
                this.saveRow(pkId);
            else
                saveRow(0);
            // RubbishFileNames is cleared only after the save has run.
            RubbishFileNames = "";
            // Response.Redirect with only a URL ends the response. bigClassId and menuId go along
            // to success.aspx.
            Response.Redirect("success.aspx?bigClassId=" + bigClassId.ToString() + "&menuId=" + menuId.ToString());
        }

        private void saveRow(int pkId)
        {
            

            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            ds = gd.NewsByPkId(pkId, GradeId, backGateId);
            DataRow dr;
            // pkId 0 builds a new row with isReview and click zeroed and the user, menu, class and
            // updateTime set. Edits keep these fields from the stored row, so updateTime is not
            // refreshed on an edit.
            if (pkId == 0)
            {
                dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
                dr["isReview"] = 0;
                dr["click"] = 0;
                dr["passed"] = passed;
                dr["MenuId"] = menuId;
                dr["bigClassId"] = bigClassId;
                dr["usersId"] = UserId;
                next = Request.Url.ToString();
                dr["updateTime"] = DateTime.Now;
                SetOperationLog("视频新闻管理：新增视频新闻", "操作成功", "新增视频新闻：" + intactTitle.Text);
            }
            else
            {
                dr = ds.Tables["table"].Rows[0];
                SetOperationLog("视频新闻管理：编辑视频新闻", "操作成功", "编辑视频新闻：" + intactTitle.Text);
            }
            // The list title is always cleared, and useListTitle and showReviewLink are forced to
            // 0 whatever the row held.
            dr["listTitle"] =  "";

            dr["intactTitle"] = intactTitle.Text.Trim();
            dr["subheading"] = subheading.Text.Trim();
            dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
            dr["isTop"] = isTop.Checked ? 1 : 0;
            dr["useListTitle"] = 0;
            dr["showReviewLink"] = 0;
            dr["author"] = author.Text.Trim();
            dr["AuthorMail"] = authorMail.Text.Trim();
            // Mirrors editNews: with IsShowSource on, the visible box decides whether the free
            // text or the picker's number is stored.
            if (webBase.Config.IsShowSource)
            {
                if (div_old.Visible == true)
                    dr["CopyFrom"] = copyFrom.Text.Trim();
                else
                    dr["CopyFrom"] = txtsource.Text.Trim();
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
            // ConvertUrl2 is applied on the way back to the row, the counterpart of the
            // RConvertUrl used when the content was loaded.
            dr["content"] = ConvertUrl2(content1.Value.Trim());
            dr["descript"] = "";
            // The editor list grows on each save. An editor value of "A" saved by user B becomes
            // "A,B", and a new row gets ",B".
            dr["editor"] = dr["editor"].ToString() + "," + UserName;
            dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
            dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
            dr["isTop"] = isTop.Checked ? 1 : 0;
            dr["updateIp"] = Request.UserHostAddress;
            dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
            dr["isImageNews"] = 2;
            dr["imageName"] = this.imageName.Value;
            // Convert.ToInt32 on the bool stores 1 for autoplay and 0 otherwise, which is the form
            // editNews reads back.
            dr["mediaAutostart"] = Convert.ToInt32(AutoPlay.Checked);
            try
            {

                // Assigning text the column cannot take throws and ends the save with an alert.
                // ok_Click has already checked that both values are integers.
                dr["width"] = this.width.Text.Trim();
                dr["height"] = this.height.Text.Trim();
            }
            catch
            {
                alert("高度、宽度输入应为数字，且不能为空！");
                return;
            }
            // The click count comes from the form, so the 0 set for new rows is replaced by the
            // default or edited value.
            dr["click"] = defaultClick.Text.Trim();
            dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
            md.Medianews(dr);
        }
        protected void cancel_Click(object sender, EventArgs e)
        {
            // Clears the edit flag and returns to ret without saving.
            this.edit = false;
            Response.Redirect(this.ret);
        }
    }

}
