/*
 * Runs a form for adding and editing a picture news item, along with the copies of that item
 * placed under other big classes. On the first request, Page_Load checks rights and fills the
 * drop-downs through init. When an item is being edited, editNews loads its row, and
 * GetDuplicatedInfo stores the current copy targets in hidden fields. On postback, ok_Click
 * validates the inputs and calls saveRow, which either inserts a new news row plus one copy per
 * target, or updates the row and reconciles its copies through UpdateDuplicatedInfo and
 * InsertDuplicatedInfo. saveRow reports a rejected width or height through the saveFailed field,
 * and ok_Click checks that field before redirecting. bigClassId, menuId and pkId read query string
 * values by position, not by name.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
namespace web.User
{
	public class addPicNews2 : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden listTitle;
		public int fileId = 0;
		/// <summary>
		/// Starts false and changes only when authorizationUser receives it by ref, which happens
		/// only when menuId is not -1. Its value decides whether the save button is enabled on the
		/// first load.
		/// </summary>
		bool canManage = false;
		/// <summary>
		/// saveRow sets this when width or height cannot be stored in the row. ok_Click reads it
		/// right after saveRow and returns without redirecting, so the alert stays on the page and
		/// the user can correct the values.
		/// </summary>
		private bool saveFailed = false;

		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DropDownList special1;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.DropDownList department;
		protected System.Web.UI.WebControls.DropDownList itemType;
		protected System.Web.UI.WebControls.TextBox intactTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox subheading;
		protected System.Web.UI.WebControls.CheckBox useSubHeading;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.CheckBox isRecommand;
		protected System.Web.UI.WebControls.CheckBox isTop;
		/// <summary>
		/// editNews maps a stored validDays to an index here: a negative value selects index 0, a
		/// positive value selects index 1 and zero selects index 2.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ValidDaysOption;
		/// <summary>
		/// ok_Click parses this text into the validDays value that saveRow writes to the main row
		/// and to every copy.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox ValidDays;
		protected System.Web.UI.WebControls.TextBox author;
		/// <summary>
		/// When IsShowSource is on, exactly one of div_old and div_new is shown. div_old holds free
		/// source text in copyFrom, and div_new holds a unit choice whose value ends up in
		/// txtsource. saveRow, UpdateDuplicatedInfo and InsertDuplicatedInfo all test
		/// div_old.Visible to decide which one fills CopyFrom.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_old;
		protected System.Web.UI.WebControls.TextBox copyFrom;
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_new;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlSelect DLunittype;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlSelect DLarticlesource;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtsource;
		protected System.Web.UI.WebControls.TextBox authorMail;
		protected System.Web.UI.WebControls.TextBox copyFromLink;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_Duplicate;
		protected System.Web.UI.WebControls.TextBox txtDuplicateBigClass;
		protected System.Web.UI.WebControls.TextBox about;
		protected System.Web.UI.WebControls.DropDownList pageType;
		protected System.Web.UI.WebControls.TextBox autoPageCharNum;
		protected System.Web.UI.WebControls.Panel ReadPointPanel;
		protected System.Web.UI.WebControls.TextBox readPoint;
		protected System.Web.UI.WebControls.TextBox defaultClick;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox DescriptTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
		/// <summary>
		/// Holds the article body: editNews fills it after passing the stored content through
		/// RConvertUrl, and saveRow stores it after passing it through ConvertUrl.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden imageName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
		/// <summary>
		/// Pipe-separated big class ids the item should be copied to, for example "3|7". Both
		/// saveRow branches split it on '|' to create or reconcile the copies.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
		/// <summary>
		/// Snapshot of hiddenValue taken when the edit form is loaded. UpdateDuplicatedInfo
		/// compares the posted hiddenValue against this to find which copies to keep, add or
		/// delete.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenOldValue;



		/// <summary>
		/// Only the authorization check runs on every request. Filling and loading the controls
		/// happens only on the first GET, and later postbacks rely on the values the controls carry
		/// back, so ok_Click sees what the user edited rather than freshly loaded data.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // A menuId of -1 skips authorizationUser, which leaves canManage false and the save
            // button disabled.
            if (this.menuId != -1)
            {
                authorizationUser(this.menuId, ref canManage);
            }


			if(!IsPostBack)
			{
                // init must run before editNews, because editNews selects items inside the lists
                // that init binds. If the order were reversed, those selections would find empty
                // lists.
                init();

                ok.Enabled = canManage;
                ok.Text = "添 加";

				// Edit mode is chosen by query string shape: with three values, pkId is the third
				// value and editing depends on the inherited edit flag. With exactly one value,
				// edit is forced on before loading.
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

                // Anyone without these rights can still see the checkboxes, but cannot change
                // them, so saveRow stores whatever state editNews loaded, or unchecked for a new
                // item.
                if (TopRight != 1)
                {
                    isTop.Enabled = false;
                }
                if (RecommandRight != 1)
                {
                    isRecommand.Enabled = false;
                }
			}
		}

        /// <summary>
        /// Binds the special, grade, department and item template lists, and sets the default click
        /// count and template. It also chooses which source block is shown; editNews may override
        /// that choice for an existing row.
        /// </summary>
        private void init()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();

            ds = gd.Special();
            special1.DataSource = ds;
            special1.DataBind();

            gd = new DataAccess.GetData();
            ds = gd.Grade();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Limits the grade list to rows whose pkId is at or below the user's GradeId. For
            // example, a GradeId of 3 leaves grades 1, 2 and 3 available.
            dv.RowFilter = "pkId<=" + this.GradeId;
            grade.DataSource = dv;
            grade.DataBind();


            gd = new DataAccess.GetData();
            ds = gd.Department();
            department.DataSource = ds;
            department.DataBind();

            this.itemType.DataSource = this.itemTypeDv();
            itemType.DataBind();



            // The configured default click count pre-fills new items. editNews replaces it with
            // the stored click value, and saveRow writes this text into the click column.
            defaultClick.Text = webBase.Config.newsDefaultClick.ToString();

            // A zero result means the menu has no template, so the first bound item stays
            // selected. Any other id must be one of the values bound from itemTypeDv for the
            // selection to take.
            int templateId = this.GetNewsInfoTemplateIdByMenuId();
            if (templateId != 0)
            {
                itemType.SelectedValue = templateId.ToString();
            }

            // This only sets the default visibility. For an existing row, editNews decides again
            // based on what is stored in CopyFrom.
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
        /// Returns the menus for the current grade and gate, keeping only rows whose modeId equals
        /// modeEnum.Zws.
        /// </summary>
        private DataView channeldv()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.MenuByGate(GradeId, GateId);

            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "modeId=" + (int)modeEnum.Zws;
            return dv;
        }

        /// <summary>
        /// Returns the layout templates whose layoutTemplateType is the news item template type.
        /// init binds the result to itemType.
        /// </summary>
        private DataView itemTypeDv()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.LayoutTemplate();

            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "layoutTemplateType=" + (int)LayoutTemplateTypeEnum.NewsItemTemplate;
            return dv;
        }


		/// <summary>
		/// Loads the row for pkId into the form. It does nothing unless exactly one row comes back,
		/// so a missing or ambiguous key leaves the defaults from init in place.
		/// </summary>
		private void editNews()
		{


            int src = 0;//是否是选择单位名称 2008-04-29



            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.NewsByPkId(pkId, GradeId, backGateId);

			if (ds.Tables["table"].Rows.Count == 1)
			{
				DataRow r = ds.Tables["table"].Rows[0];

                dropDown(special1, Convert.ToInt32(r["specialId"].ToString()));
                dropDown(grade, Convert.ToInt32(r["GradeId"].ToString()));
                // The stored gate value is used directly as a list position rather than matched
                // against the item values, so a gate of 2 selects the third entry.
                gate.SelectedIndex = Convert.ToInt32(r["gate"].ToString());

                dropDown(department, Convert.ToInt32(r["departmentId"].ToString()));

                subheading.Text = r["subheading"].ToString();

                intactTitle.Text = r["intactTitle"].ToString();



                //网页来源处理

                int.TryParse(r["CopyFrom"].ToString().Trim(), out src);

                if (r["isRecommand"].ToString().Trim() == "1")
                {
                    isRecommand.Checked = true;
                }
                if (r["isTop"].ToString() == "1")
                {
                    isTop.Checked = true;
                }

                author.Text = r["author"].ToString();
                authorMail.Text = r["AuthorMail"].ToString();

                //网页来源处理
                if (webBase.Config.IsShowSource)
                {
                    // A numeric CopyFrom above zero, or an empty one, is treated as a unit id. For
                    // example, "12" shows div_new with txtsource set to "12", and an empty value
                    // shows div_new with "0". Non-numeric text parses to 0 and is shown as free
                    // text in div_old.
                    if (src > 0 || r["CopyFrom"].ToString().Trim() == "")
                    {
                        this.div_old.Visible = false;
                        this.div_new.Visible = true;

                        this.txtsource.Text = src.ToString();
                    }
                    else
                    {
                        this.div_old.Visible = true;
                        this.div_new.Visible = false;

                        this.copyFrom.Text = r["CopyFrom"].ToString();
                    }

                    // txttype is derived from the unit id in txtsource; it is filled here in both
                    // cases, after txtsource may have been set above.
                    this.txttype.Text = Common.HuiMin.ContainNodes(this.txtsource.Text.Trim());

                }
                else
                {
                    copyFrom.Text = r["CopyFrom"].ToString();
                }




                copyFromLink.Text = r["copyFromLink"].ToString();
                about.Text = r["about"].ToString();

                dropDown(pageType, Convert.ToInt32(r["pageType"].ToString()));
                autoPageCharNum.Text = r["autoPageCharNum"].ToString();

                readPoint.Text = r["readPoint"].ToString();

                dropDown(itemType, Convert.ToInt32(r["itemType"].ToString()));

                // The round trip with ConvertUrl in saveRow keeps stored content and edited
                // content in their respective URL forms.
                content1.Value = RConvertUrl(r["content"].ToString());

                imageName.Value = r["imageName"].ToString();

                DescriptTextBox.Text = r["descript"].ToString();

                defaultClick.Text = r["click"].ToString();

                if (r["useSubHeading"].ToString() == "1")
                {
                    useSubHeading.Checked = true;
                }
                // int.TryParse leaves 0 in validDays when parsing fails, so an empty or
                // non-numeric column selects index 2, the same as an explicit 0. For example, 30
                // selects index 1, and -1 selects index 0.
                int validDays = -1;
                int.TryParse(r["validDays"].ToString(), out validDays);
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
                    // The delayed script shows the ValidDays box only for a positive value. The
                    // delay appears intended to let the page's own scripts finish first.
                    Response.Write("<script>setTimeout(function(){document.getElementById('ValidDays').style.display='';}, 1000);</script>");
                }
                this.ValidDays.Text = validDays.ToString();
                // The loaded value is also kept as an HTML attribute on the box, so client script
                // can read the original setting.
                this.ValidDays.Attributes.Add("validDays", validDays.ToString());



				// If height or width is empty or not a number, Convert.ToInt32 throws before the
				// preview is built. The width and height boxes then stay empty and a single alert
				// is shown instead.
				bool isError = false;
				try
				{
					pho.InnerHtml 
						= webBase.ConvertString.htmlString(
						PathPrefix, 
						r["imageName"].ToString(), 
						Convert.ToInt32(r["height"].ToString()),
						Convert.ToInt32(r["width"].ToString()),
						webBase.Config.uploadUploadFiles
						);

					width.Text = r["width"].ToString();
					height.Text = r["height"].ToString();
				}
				catch
				{
					isError = true;
				}
				if (isError)
				{
					alert("高度宽度参数错误！");
				}

				// Reselects the special list from the specialId1 column. Any failure, such as a
				// value that cannot be converted, is ignored, so the selection made earlier from
				// specialId is kept.
				try
				{
					dropDown(special1, Convert.ToInt32(r["specialId1"].ToString()));
					dropDown(department, Convert.ToInt32(r["departmentId"].ToString()));
				}
				catch
				{
				}

                // Must run on edit so that hiddenOldValue holds the original copy targets that
                // UpdateDuplicatedInfo later compares against.
                GetDuplicatedInfo(pkId);
			}
		}

        private void GetDuplicatedInfo(int pkId)
        {
            DataAccess.GetData gd = new DataAccess.GetData();

            string[] dupBigClassIdAndName = gd.GetDuplicatedBigClassInfoForNews(pkId);

            // The returned array holds the display names at index 0 and the pipe-separated ids at
            // index 1. The ids go both into hiddenValue, which the client may edit, and into
            // hiddenOldValue, which keeps the baseline.
            this.hiddenName.Value = dupBigClassIdAndName[0];
            this.hiddenValue.Value = dupBigClassIdAndName[1];
            
            //保存修改前的值
            this.hiddenOldValue.Value = dupBigClassIdAndName[1];
            this.txtDuplicateBigClass.Text = dupBigClassIdAndName[0];
        }




		#region Web 窗体设计器生成的代码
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
        /// Reads the first query string value by position, whatever its key. The success redirect
        /// passes it on together with menuId.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                return Convert.ToInt32(Request.QueryString[0]);
            }
        }

        /// <summary>
        /// Reads the second query string value by position. Page_Load uses it for authorization,
        /// and saveRow and InsertDuplicatedInfo store it as MenuId.
        /// </summary>
        protected int menuId
        {
            get
            {
                return Convert.ToInt32(Request.QueryString[1]);
            }
        }

        /// <summary>
        /// Strips empty paragraphs, then any remaining paragraph tags and upper-case BR tags. The
        /// matches are case-sensitive, so "&lt;p&gt;" or "&lt;br&gt;" are left untouched.
        /// </summary>
        private string checkListTitle(string title)
        {
            title = System.Text.RegularExpressions.Regex.Replace(title, "<P>&nbsp;</P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "<P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "</P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "<BR>", "");

            return title;
        }

        private string unMarqeeListTitle(string title)
        {
            // The character class matches any run of the letters in "leftright", so both
            // direction='left' and direction='right' opening tags are removed along with the
            // closing tag.
            title = System.Text.RegularExpressions.Regex.Replace(title, "<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "</marquee>", "");

            return title;
        }

		/// <summary>
		/// Checks run in a fixed order, and each failure returns before saving: related info
		/// characters, subheading, unit choice, read points, page character count, then valid days.
		/// Only a save that does not set saveFailed reaches the redirect.
		/// </summary>
		protected void ok_Click(object sender, System.EventArgs e)
		{
            // Rejects any "related info" text containing * ? " ' . ( ) or a comma. For example,
            // "a.b" fails, while "a b" passes.
            if (System.Text.RegularExpressions.Regex.IsMatch(this.about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
                return;
            }
            if (this.useSubHeading.Checked && this.subheading.Text.Trim() == "")
            {
                this.alert("使用副标题选中时，副标题不能为空！");
                return;
            }

            if (webBase.Config.IsShowSource)
            {
                try
                {
                    // An empty unit choice is represented by "0" in txtsource. The check applies
                    // only while div_new is the visible source block, which was decided when the
                    // form was first loaded.
                    if (this.txtsource.Text.Trim() == "0" && this.div_new.Visible == true)
                    {
                        this.alert("请选择单位！");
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
                // Convert.ToInt32 throws for empty or non-numeric text, so "" and "abc" both reach
                // the catch. A parsed value below zero is refused separately.
                int readp = Convert.ToInt32(this.readPoint.Text.Trim());
                if (readp < 0)
                {
                    this.alert("必须大于等于零!");
                    return;
                }
            }
            catch
            {
                this.alert("必须输入数字类型!");
                return;
            }

            try
            {
                // The automatic page split size must be at least 1000 characters, so 999 is
                // refused and 1000 is accepted.
                int charNnum = Convert.ToInt32(this.autoPageCharNum.Text.Trim());
                if (charNnum < 1000)
                {
                    this.alert("必须大于1000!");
                    return;
                }
            }
            catch
            {
                this.alert("必须输入数字类型!");
                return;
            }

            // Unlike the two checks above, this one only requires an integer, so negative values
            // pass and later select "no limit" in editNews.
            int validDays = -1;
            if (!int.TryParse(this.ValidDays.Text.Trim(), out validDays))
            {
                this.alert("必须输入数字类型!");
                return;
            }

			// A pkId of 0 makes saveRow insert a new row. When edit is true, the id taken from the
			// query string makes it update the existing row instead.
			if (edit)
			{
                saveRow(pkId, validDays);
            }
            else
            {
                this.saveRow(0, validDays);
			}

            if (saveFailed)
            {
                return;
            }

            // Clearing RubbishFileNames happens only after a successful save, so a failed save
            // leaves that value as it was.
            this.RubbishFileNames = "";

            Response.Redirect("success.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
        }

        /// <summary>
        /// Copies every form value into a news row. For pkId 0 it creates a row and one copy per id
        /// in hiddenValue; for any other pkId it updates the first loaded row and reconciles its
        /// copies.
        /// </summary>
        private void saveRow(int pkId, int validDays)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();

            DataAccess.ModifyData md = new DataAccess.ModifyData();

            // With pkId 0, this fetch is used for the table layout that NewRow needs, not for
            // existing data.
            ds = gd.NewsByPkId(pkId, GradeId, backGateId);
            if (pkId == 0)
            {
                DataRow r;

                r = ds.Tables["table"].NewRow();
                r["pkId"] = 0;
                r["isReview"] = (int)isReviewEnum.no;
                r["click"] = 0;
                r["passed"] = passed;
                r["MenuId"] = menuId;
                r["bigClassId"] = bigClassId;
                r["usersId"] = UserId;
                r["listTitle"] = "";
                r["intactTitle"] = intactTitle.Text.Trim();
                r["subheading"] = subheading.Text.Trim();
                if (isRecommand.Checked)
                {
                    r["isRecommand"] = 1;
                }
                else
                {
                    r["isRecommand"] = 0;
                }
                if (isTop.Checked)
                {
                    r["isTop"] = 1;
                }
                else
                {
                    r["isTop"] = 0;
                }
                r["useListTitle"] = 0;
                r["showReviewLink"] = 0;
                r["author"] = author.Text.Trim();
                r["AuthorMail"] = authorMail.Text.Trim();

                if (webBase.Config.IsShowSource)
                {
                    if (this.div_old.Visible == true)
                    {
                        r["CopyFrom"] = this.copyFrom.Text.Trim();
                    }
                    else
                    {
                        r["CopyFrom"] = this.txtsource.Text.Trim();
                    }
                }
                else
                {
                    r["CopyFrom"] = this.copyFrom.Text.Trim();
                }



                r["copyFromLink"] = copyFromLink.Text.Trim();
                r["about"] = about.Text.Trim();
                r["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                r["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                r["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                r["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                r["content"] = ConvertUrl(content1.Value);
                r["descript"] = DescriptTextBox.Text.Trim();
                
                // Appends the current user to the editor list. For example, an existing "a,b" with
                // UserName "c" becomes "a,b,c".
                r["editor"] = r["editor"].ToString() + "," + UserName;

                r["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                r["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);

                if (isTop.Checked)
                {
                    r["isTop"] = 1;
                }
                else
                {
                    r["isTop"] = 0;
                }

                // Only the insert branch stamps updateTime here; the update branch writes updateIp
                // but leaves updateTime unchanged.
                r["updateTime"] = System.DateTime.Now;
                r["updateIp"] = Request.UserHostAddress;
                r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);

                r["isImageNews"] = 1;
                r["imageName"] = imageName.Value;

                r["validDays"] = validDays;

                r["useSubHeading"] = useSubHeading.Checked ? 1 : 0;

                // If the width or height column rejects the text, the catch alerts and sets
                // saveFailed, and returns before md.news is called, so nothing is stored.
                try
                {
                    r["width"] = width.Text.Trim();
                    r["height"] = height.Text.Trim();
                }
                catch
                {
                    alert("高度、宽度输入应为数字，且不能为空！");
                    saveFailed = true;
                    return;
                }

                r["click"] = defaultClick.Text.Trim();
                r["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                r["AuditUserID"] = 0;
                // pkId is passed by ref. Whatever value it holds after the call is what each copy
                // records as duplicatedPkId in the loop below.
                md.news(r, ref pkId);

                string pkids = hiddenValue.Value.ToString().Trim();

                // Splitting an empty hiddenValue yields one empty string, which
                // InsertDuplicatedInfo skips. Splitting "3|7" yields two inserts.
                string[] strArr = pkids.Split(new Char[] { '|' });

                for (int j = 0; j < strArr.Length; j++)
                {
                    this.InsertDuplicatedInfo(strArr[j], pkId, r["editor"].ToString(), validDays);
                }

                // next is set to the current URL after an insert, alongside the operation log
                // entry.
                next = Request.Url.ToString();
                SetOperationLog("图文介绍(左右排列)管理：新增图文介绍", "操作成功", "新增图文介绍：" + intactTitle.Text);
            }
			else
			{
                DataRow r;
                int n = ds.Tables["table"].Rows.Count;

                // The update assumes the fetch returned at least one row; the first row is the one
                // changed and saved.
                r = ds.Tables["table"].Rows[0];
                r["listTitle"] = "";
                r["intactTitle"] = intactTitle.Text.Trim();
                r["subheading"] = subheading.Text.Trim();
                if (isRecommand.Checked)
                {
                    r["isRecommand"] = 1;
                }
                else
                {
                    r["isRecommand"] = 0;
                }
                if (isTop.Checked)
                {
                    r["isTop"] = 1;
                }
                else
                {
                    r["isTop"] = 0;
                }
                r["useListTitle"] = 0;
                r["showReviewLink"] = 0;
                r["author"] = author.Text.Trim();
                r["AuthorMail"] = authorMail.Text.Trim();

                if (webBase.Config.IsShowSource)
                {
                    if (this.div_old.Visible == true)
                    {
                        r["CopyFrom"] = this.copyFrom.Text.Trim();
                    }
                    else
                    {
                        r["CopyFrom"] = this.txtsource.Text.Trim();
                    }
                }
                else
                {
                    r["CopyFrom"] = this.copyFrom.Text.Trim();
                }


                r["copyFromLink"] = copyFromLink.Text.Trim();
                r["about"] = about.Text.Trim();
                r["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                r["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                r["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                r["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                r["content"] = ConvertUrl(content1.Value);
                r["descript"] = DescriptTextBox.Text.Trim();
                // The editor list grows by one name on every save, so repeated edits by the same
                // user add that name again.
                r["editor"] = r["editor"].ToString() + "," + UserName;

                r["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                r["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);

                if (isTop.Checked)
                {
                    r["isTop"] = 1;
                }
                else
                {
                    r["isTop"] = 0;
                }



                r["isImageNews"] = 0;
                r["updateIp"] = Request.UserHostAddress;
                r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);

                r["isImageNews"] = 1;
                r["imageName"] = imageName.Value;

                r["validDays"] = validDays;
                r["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
                try
                {
                    r["width"] = width.Text.Trim();
                    r["height"] = height.Text.Trim();
                }
                catch
                {
                    alert("高度、宽度输入应为数字，且不能为空！");
                    saveFailed = true;

                    return;
                }

                r["click"] = defaultClick.Text.Trim();
                r["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);

                // The update call takes no ref key, since the row keeps its existing pkId.
                md.news(r);

                // Copies are reconciled against the edited row's pkId, using the editor list that
                // has just been extended.
                this.UpdateDuplicatedInfo(pkId, r["editor"].ToString(), validDays);
                
                SetOperationLog("图文介绍(左右排列)管理：编辑图文介绍", "操作成功", "编辑图文介绍：" + intactTitle.Text);
            }
        }

        /// <summary>
        /// Picks the key by query string count: with three values it is the third value, with two
        /// it is the first, and with any other count it is 0, which saveRow treats as a new item.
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

                return 0;
            }
        }

        /// <summary>
        /// Leaves without saving, going to the inherited ret address.
        /// </summary>
        protected void cancel_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(ret);
        }

        /// <summary>
        /// Reconciles copies using the two pipe lists. For example, new "3|7" against old "7|9":
        /// class 7 is in both, so its copies are updated; 3 is new and gets inserted; 9 is left
        /// over and gets deleted.
        /// </summary>
        private void UpdateDuplicatedInfo(int duplicatedPkId, string editor, int validDays)
        {
            string pkids = this.hiddenValue.Value.ToString().Trim();
            string[] strArr = pkids.Split(new Char[] { '|' });

            string cbPkids = this.hiddenOldValue.Value.ToString().Trim();
            string[] cbStrArr = cbPkids.Split(new Char[] { '|' });

            ArrayList bigClassIdAl = new ArrayList();
            // Blank entries are dropped, but the kept ids are not trimmed. Since IndexOf compares
            // strings exactly, " 7" and "7" count as different ids.
            foreach (string pkid in strArr)
            {
                if (pkid.Trim() != String.Empty)
                    bigClassIdAl.Add(pkid);
            }

            ArrayList cbBigClassIdAl = new ArrayList();
            foreach (string pkid in cbStrArr)
            {
                if (pkid.Trim() != String.Empty)
                    cbBigClassIdAl.Add(pkid);
            }

            for (int j = 0; j < bigClassIdAl.Count; j++)
            {
                
                // An id present in both lists already has a copy, so the board copy and the news
                // copy under that class are refreshed instead of new ones being created.
                if (cbBigClassIdAl.IndexOf(bigClassIdAl[j]) != -1)
                {
                    DataAccess.GetData gd = new DataAccess.GetData();

                    DataSet ds = new DataSet();

                    ds = gd.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(bigClassIdAl[j]), duplicatedPkId, "news");
                    // The board copy only takes grade, gate and update stamps; the remaining
                    // fields belong to the news copy below.
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        DataRow r = ds.Tables[0].Rows[0];

                        r["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);

                        r["updateIp"] = Request.UserHostAddress;
                        r["updateTime"] = System.DateTime.Now;

                        DataAccess.ModifyData md = new DataAccess.ModifyData();
                        md.board(r);
                    }

                    gd = new DataAccess.GetData();
                    DataAccess.GetData gdm = new DataAccess.GetData();
                    // The target class's template decides isImageNews below. Rows[0] assumes the
                    // class exists.
                    DataSet fromMenudspBigClass = gdm.BigClassByPkId(Convert.ToInt32(bigClassIdAl[j]));

                    ds = gd.NewsByBigClassIdAndDuplicatedPkId(Convert.ToInt32(bigClassIdAl[j]), duplicatedPkId, "news");
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        DataRow r = ds.Tables[0].Rows[0];


                        r["isRecommand"] = (this.isRecommand.Checked ? 1 : 0);
                        r["isTop"] = (this.isTop.Checked ? 1 : 0);
                        r["author"] = author.Text.Trim();
                        r["AuthorMail"] = authorMail.Text.Trim();

                        if (webBase.Config.IsShowSource)
                        {
                            if (this.div_old.Visible == true)
                            {
                                r["CopyFrom"] = this.copyFrom.Text.Trim();
                            }
                            else
                            {
                                r["CopyFrom"] = this.txtsource.Text.Trim();
                            }
                        }
                        else
                        {
                            r["CopyFrom"] = this.copyFrom.Text.Trim();
                        }



                        r["copyFromLink"] = copyFromLink.Text.Trim();
                        r["about"] = about.Text.Trim();
                        r["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                        r["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                        r["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                        r["itemType"] = Convert.ToInt32(itemType.SelectedValue);

                        r["editor"] = editor + "," + UserName;

                        r["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                        r["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);

                        r["isTop"] = (this.isTop.Checked ? 1 : 0);

                        r["updateTime"] = System.DateTime.Now;
                        r["updateIp"] = Request.UserHostAddress;
                        r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);


                        r["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);

                        r["validDays"] = validDays;


                        // Templates 1, 23 and 36 take LinkTypeEnum.zcys, and 12 and 24 through 27
                        // take LinkTypeEnum.tp. Any other template leaves isImageNews as it was
                        // stored.
                        int loadTemplateId = Convert.ToInt32(fromMenudspBigClass.Tables[0].Rows[0]["templateId"].ToString());
                        switch (loadTemplateId)
                        {
                            case 1:
                            case 23:
                            case 36:
                                r["isImageNews"] = (int)LinkTypeEnum.zcys;
                                break;
                            case 12:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                                r["isImageNews"] = (int)LinkTypeEnum.tp;
                                break;
                            default:
                                break;
                        }

                        DataAccess.ModifyData md = new DataAccess.ModifyData();
                        md.news(r);

                    }

                    // Removing the matched id leaves only ids that are no longer wanted, which the
                    // next loop deletes.
                    cbBigClassIdAl.Remove(bigClassIdAl[j]);//从原来的ID表中删除已经有重复关系的ID
                }
                else
                {
                    InsertDuplicatedInfo(bigClassIdAl[j].ToString(), duplicatedPkId, editor, validDays);
                }
            }

            // Whatever remains in the old list was removed by the user, so the news or board copy
            // for that class is deleted.
            for (int i = 0; i < cbBigClassIdAl.Count; i++)
            {
                if (cbBigClassIdAl[i].ToString() != String.Empty)
                {
                    DataAccess.DeleteData dltData = new DataAccess.DeleteData();
                    dltData.DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(cbBigClassIdAl[i].ToString()));
                }
            }
            
        }

        /// <summary>
        /// Creates one copy of the item under a target big class. A blank id does nothing, which
        /// absorbs the empty entry produced by splitting an empty list.
        /// </summary>
        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays)
        {
            if (bigClassId.Trim() != string.Empty)
            {
                DataAccess.GetData gd = new DataAccess.GetData();
                DataSet ds = new DataSet();

                DataAccess.ModifyData md = new DataAccess.ModifyData();

                DataAccess.GetData gdm = new DataAccess.GetData();
                DataSet dsm = gdm.BigClassByPkId(Convert.ToInt32(bigClassId));
                // A class whose templateId reads "5" receives a board row; every other class
                // receives a news row.
                if (dsm.Tables[0].Rows[0]["templateId"].ToString() != "5")
                {
                    DataRow r;
                    // Key 0 is used only to obtain the table layout for NewRow.
                    ds = gd.NewsByPkId(0, GradeId, backGateId);
                    r = ds.Tables[0].NewRow();
                    r["pkId"] = 0;
                    r["isReview"] = (int)isReviewEnum.no;
                    r["click"] = 0;
                    r["passed"] = passed;
                    r["MenuId"] = menuId;
                    r["bigClassId"] = bigClassId;
                    r["usersId"] = UserId;
                    r["listTitle"] = "";
                    r["intactTitle"] = "";
                    r["subheading"] = "";


                    r["isRecommand"] = (this.isRecommand.Checked ? 1 : 0);
                    r["isTop"] = (this.isTop.Checked ? 1 : 0);

                    r["useListTitle"] = 0;
                    r["showReviewLink"] = 0;
                    r["author"] = author.Text.Trim();
                    r["AuthorMail"] = authorMail.Text.Trim();

                    if (webBase.Config.IsShowSource)
                    {
                        if (this.div_old.Visible == true)
                        {
                            r["CopyFrom"] = this.copyFrom.Text.Trim();
                        }
                        else
                        {
                            r["CopyFrom"] = this.txtsource.Text.Trim();
                        }
                    }
                    else
                    {
                        r["CopyFrom"] = this.copyFrom.Text.Trim();
                    }

                    r["copyFromLink"] = copyFromLink.Text.Trim();
                    r["about"] = about.Text.Trim();
                    r["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                    r["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                    r["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                    r["itemType"] = Convert.ToInt32(itemType.SelectedValue);

                    // The copy carries the metadata but an empty title, subheading, body,
                    // description and image. It points back to the original through
                    // duplicatedPkId.
                    r["content"] = "";
                    r["descript"] = "";

                    r["editor"] = editor + "," + UserName;

                    r["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    r["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);

                    r["isTop"] = (this.isTop.Checked ? 1 : 0);


                    r["updateTime"] = System.DateTime.Now;
                    r["updateIp"] = Request.UserHostAddress;
                    r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    r["imageName"] = "";

                    r["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);

                    r["click"] = defaultClick.Text.Trim();

                    r["validDays"] = validDays;

                    int loadTemplateId = Convert.ToInt32(dsm.Tables[0].Rows[0]["templateId"].ToString());
                    switch (loadTemplateId)
                    {
                        case 1:
                        case 23:
                        case 36:
                            r["isImageNews"] = (int)LinkTypeEnum.zcys;
                            break;
                        case 12:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                            r["isImageNews"] = (int)LinkTypeEnum.tp;
                            break;
                        default:
                            break;
                    }

                    // These three fields mark the row as a copy and link it to the source item,
                    // which is how UpdateDuplicatedInfo and the delete call find it again.
                    r["isDuplicated"] = 1;
                    r["duplicateFrom"] = "news";
                    r["duplicatedPkId"] = duplicatedPkId;

                    md.news(r);

                }
                else
                {
                    DataRow r;
                    // The board copy is built from the same table-layout fetch with key 0. It uses
                    // a fixed showDay of 7 and empty name and content.
                    ds = gd.BoardByPkId(0, GradeId, backGateId);
                    r = ds.Tables[0].NewRow();
                    r["pkId"] = 0;
                    r["passed"] = passed;
                    r["ordering"] = 0;
                    r["bigClassId"] = bigClassId;
                    r["name"] = "";
                    r["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);


                    r["IsTop"] = (this.isTop.Checked ? 1 : 0);


                    r["gate"] = Convert.ToInt32(gate.SelectedItem.Value);

                    r["updateTime"] = System.DateTime.Now;
                    r["updateIp"] = Request.UserHostAddress;

                    r["boardContent"] = "";
                    r["userId"] = UserId;
                    r["showDay"] = 7;

                    r["isDuplicated"] = 1;
                    r["duplicateFrom"] = "news";
                    r["duplicatedPkId"] = duplicatedPkId;
                    md.board(r);
                }
            }
        }
    }
}
