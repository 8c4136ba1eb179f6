/*
 * Page for reviewing one site contribution, whose id is the first query-string value. On the first
 * request it fills the drop-down lists, then loads the stored contribution into the form. The save
 * button checks the input, then writes the state, fields and audit remark back to the
 * contribution. When the state is "1" it also publishes a new news row plus one duplicate row per
 * extra column listed in hiddenValue, then stores the new news id on the contribution. State "2"
 * requires a remark. Helpers strip paragraph tags from list titles and add or remove marquee
 * markup chosen by marqueeType.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
namespace web.User
{
	public class auditSiteContribute : UserPageBase
	{
        public int fileId;
        public PurviewData pd;
		protected System.Web.UI.WebControls.DropDownList contributeClass;
		protected System.Web.UI.WebControls.TextBox intactTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox author;
		protected System.Web.UI.WebControls.TextBox copyFrom;
		protected System.Web.UI.WebControls.TextBox authorMail;
		protected System.Web.UI.WebControls.TextBox copyFromLink;
		protected System.Web.UI.WebControls.TextBox about;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.DropDownList pageType;
		protected System.Web.UI.WebControls.TextBox autoPageCharNum;
		protected System.Web.UI.WebControls.Panel ReadPointPanel;
		protected System.Web.UI.WebControls.TextBox readPoint;
		protected System.Web.UI.HtmlControls.HtmlGenericControl eWebEditor1;
		protected System.Web.UI.WebControls.Label ContentLabel;
        protected System.Web.UI.WebControls.RadioButtonList StateRadioButtonList;
		protected System.Web.UI.WebControls.DropDownList special1;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.DropDownList department;
		protected System.Web.UI.WebControls.DropDownList itemType;
		protected System.Web.UI.WebControls.DropDownList channel;
		protected System.Web.UI.WebControls.DropDownList marqueeType;
		protected System.Web.UI.WebControls.TextBox speed;
		protected System.Web.UI.WebControls.TextBox subheading;
		protected System.Web.UI.WebControls.CheckBox useListTitle;
		protected System.Web.UI.WebControls.CheckBox useSubHeading;
		protected System.Web.UI.WebControls.TextBox txtDuplicateBigClass;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
		/// <summary>
		/// Carries the editor HTML: filled from the stored content on load and read back on save
		/// and publish.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden listTitle;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
		/// <summary>
		/// Read as a '|'-separated list of column ids for duplicate rows.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
		
		/// <summary>
		/// Uses the first query-string value whatever its key; a missing or non-numeric value
		/// throws on every access.
		/// </summary>
		public int pkId
		{
			get
			{
                return Convert.ToInt32(Request.QueryString[0]);
			}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "addContribute";
		}
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            bool b = true;
            // The access check runs on every request, postbacks included, before anything is
            // loaded.
            authorizationUser(-1, ref b);


			// The form is filled only on the first request, so postbacks keep the reviewer's edits
			// for ok_Click.
			if (!IsPostBack)
			{
				init();
				this.ok.Text = "保 存";
				
				editNews();
			}
		}
		private void init()
		{
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.GetSiteContributeClass();

            // With no contribution columns, it alerts, sends the browser back and skips binding
            // the other lists; Page_Load still calls editNews afterwards.
            if (ds.Tables[0].Rows.Count == 0) {
                alert("子站投稿没有指定具体投稿的栏目，暂时不能投稿！");
                Response.Write("<script>history.back()</script>");
                return;
            }

			this.contributeClass.DataSource = ds;
			this.contributeClass.DataBind();

			GetData gd1 = new GetData();
			DataSet specialds = new DataSet();
			specialds = gd1.Special();
			this.special1.DataSource = specialds;
			this.special1.DataBind();

			//添加授权阅读登管理
			GetData gd2 = new GetData();
			DataSet Gradeds = new DataSet();
			Gradeds = gd2.Grade();
			
			DataView gradedv = new DataView();
			gradedv.Table = Gradeds.Tables["table"];
			// Only grade rows with pkId at or below the user's GradeId are offered; GradeId 3
			// keeps rows with pkId 3 or less.
			gradedv.RowFilter = "pkId<=" + GradeId;

			this.grade.DataSource = gradedv;
			this.grade.DataBind();

			GetData gd3 = new GetData();
			DataSet Departmentds = new DataSet();
			Departmentds = gd3.Department();
			this.department.DataSource = Departmentds;
			this.department.DataBind();


			this.channel.DataSource = channeldv();
			this.channel.DataBind();
			// An extra entry with value 0 is placed at the top and selected by default.
			ListItem l1 = new ListItem();
			l1.Text = "无";
			l1.Value = "0";
			l1.Selected = true;
			this.channel.Items.Insert(0,l1);

			this.itemType.DataSource = itemTypeDv();
			this.itemType.DataBind();
		}
		/// <summary>
		/// Menus of the current grade and gate, narrowed to news-mode entries.
		/// </summary>
		private DataView channeldv()
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuByGate(GradeId,GateId);

			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			dv.RowFilter = "modeId=" + (int)ModeType.News;
			return dv;
		}
		/// <summary>
		/// Layout templates narrowed to the news type.
		/// </summary>
		private DataView itemTypeDv()
		{
			DataSet ds	= new DataSet();
			GetData gd	= new GetData();

			ds = gd.LayoutTemplate();
		
			DataView dv = new DataView();
			dv.Table	= ds.Tables["table"];
			dv.RowFilter= "layoutTemplateType=" + (int)LayoutTemplateType.News;
			return dv;
		}

		private void editNews()
		{
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.SiteContributeByPkId(this.pkId);

            // The form is filled only when exactly one row matches; otherwise it stays empty.
            if (ds.Tables["table"].Rows.Count == 1)
			{
				DataRow r = ds.Tables["table"].Rows[0];
                intactTitle.Text = r["intactTitle"].ToString();
				author.Text=r["author"].ToString();
				authorMail.Text=r["AuthorMail"].ToString(); 
				copyFrom.Text=r["CopyFrom"].ToString(); 
				copyFromLink.Text=r["copyFromLink"].ToString(); 
				about.Text=r["about"].ToString(); 

				dropDown(this.pageType,Convert.ToInt32(r["pageType"].ToString()));

				autoPageCharNum.Text=r["autoPageCharNum"].ToString();

                // content1 gets the full content through RConvertUrl, while ContentLabel shows it
                // after manualPaging splits it by page type.
                content1.Value = RConvertUrl(r["content"].ToString());
                ContentLabel.Text = RConvertUrl(manualPaging(r["pageType"].ToString(), r["content"].ToString()));

                RemarkTextBox.Text = r["auditRemark"].ToString(); 


				//state
				int state = Convert.ToInt32(r["state"]);
                // Selection is by value, so the stored state must match one of the list's item
                // values.
                StateRadioButtonList.SelectedValue = state.ToString();

				//bigClassId
				try
				{
                    // A column id that cannot be selected is ignored, and the list keeps its
                    // default.
                    dropDown(contributeClass, Convert.ToInt32(r["bigClassId"].ToString()));
				}
				catch { }
			}
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			// Refuses the related-info text if it holds any of * ? " ' . ( ) or a comma.
			Regex reg = new Regex(@"[\*\?""'\.\(\)\,]+");
			if(reg.IsMatch(this.about.Text.Trim())) 
			{ 
				Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");	
				return;
			}
			try
			{
				// The auto-paging count must be a whole number of at least 1000: 800 gets the size
				// message and "abc" gets the number message.
				int userMaxChar=Convert.ToInt32(this.autoPageCharNum.Text.Trim());
				if(userMaxChar<1000)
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

			// saveRow may end the response on a failed check, and then the redirect below is never
			// reached.
			saveRow(pkId);
			RubbishFileNames = "";
			Response.Redirect("successContribute.aspx");
		}

		#region 相关的方法验证
		
		private void saveRow(int pkId) 
		{
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ModifyData md = new ModifyData();
			
            // Reloads the contribution by id and expects a row; an unknown id throws at Rows[0].
            ds = gd.SiteContributeByPkId(pkId);

            DataRow r = ds.Tables["table"].Rows[0];
            
            r["state"] = StateRadioButtonList.SelectedValue;
            r["intactTitle"] = intactTitle.Text.Trim();
            r["author"] = author.Text.Trim();		
			r["AuthorMail"] = authorMail.Text.Trim();
			r["CopyFrom"] = copyFrom.Text.Trim();	
			r["copyFromLink"] = copyFromLink.Text.Trim();
			r["about"] = about.Text.Trim();		
			r["pageType"] = Convert.ToInt32(pageType.SelectedValue);	
			r["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());

            // Content is stored through ConvertUrl, while loading passes it through RConvertUrl.
            r["content"] = ConvertUrl(content1.Value);
			r["updateTime"] = DateTime.Now;
			r["updateIp"] = Request.UserHostAddress;
            r["bigClassId"] = contributeClass.SelectedValue;
            // State "2" needs a non-empty remark; without one the browser is sent back and
            // Response.End stops the request before any write. Any other state clears the remark.
            if (StateRadioButtonList.SelectedValue == "2") {
                if (RemarkTextBox.Text.Trim().Equals(string.Empty)) {
                    alert("审核未通过，请添加原因批注！");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
                r["auditRemark"] = RemarkTextBox.Text.Trim();
            } else {
                r["auditRemark"] = "";
            }
            // For state "1" the list-title and subheading checks run here before the write, so a
            // failed check leaves the stored row unchanged; PublishContribute checks again.
            if (StateRadioButtonList.SelectedValue == "1") {
                if (useListTitle.Checked && checkListTitle(listTitle.Value.Trim()) == "") {
                    alert("使用列表标题时不能为空!");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
                if (useSubHeading.Checked && subheading.Text.Trim() == "") {
                    alert("使用副标题选中时，副标题不能为空！");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
            }
            // The contribution is written before publishing, so an exception during publishing
            // leaves it saved with its new state.
            md.siteContribute(r);

            if (StateRadioButtonList.SelectedValue == "1") { PublishContribute(pkId); }

			string OperationType="站点投稿管理：审核站点投稿";
			string OperationResult="操作成功";
            // The log entry records the title and the display text of the chosen state.
            SetOperationLog(OperationType, OperationResult, "审核站点投稿：" + intactTitle.Text + "[状态：" + StateRadioButtonList.SelectedItem.Text + "]");
		}
        #endregion

        #region 站点投稿通过审核
        /// <summary>
        /// Returns the pkId of the first menu of the column with modeId 4, or -1 when there is
        /// none.
        /// </summary>
        private int GetDefaultMenuId(int bigClassId) {
            GetData gd = new GetData();
            DataSet ds = gd.MenuByBigClassId(bigClassId);
            DataView dv = ds.Tables[0].DefaultView;
            dv.RowFilter = "modeId=4";
            if (dv.Count > 0) {
                return (int)dv[0]["pkId"];
            } else {
                return -1;
            }
        }

        private void PublishContribute(int pkId) {
            string mListTitle;
			int newsId=0;
            // The hidden list title is used as is unless useListTitle is checked. Then paragraph
            // tags are stripped, an empty result is refused and marquee markup is added according
            // to marqueeType.
            mListTitle = listTitle.Value.Trim();
            if (useListTitle.Checked) {
                mListTitle = checkListTitle(mListTitle);
                if (mListTitle == "") {
                    alert("使用列表标题时不能为空!");
                    Response.Write("<script>history.back()</script>");
                    Response.End();
                }
                mListTitle = marqeeListTitle(mListTitle);
            }
			//subheading
			if (useSubHeading.Checked) {
				if (subheading.Text.Trim() == "") {
					alert("使用副标题选中时，副标题不能为空！");
					Response.Write("<script>history.back()</script>");
					Response.End();
				}
			}
            GetData gd = new GetData();
            ModifyData md = new ModifyData();
            //database
            DataSet dsContribute = gd.SiteContributeByPkId(pkId);
            // Only the table shape of this result is used, to build the new row.
            DataSet dsNews = new GetData().NewsByPkId(pkId, this.GradeId, this.GateId);
            

            DataRow rContribute = dsContribute.Tables[0].Rows[0];
            DataRow rNews = dsNews.Tables[0].NewRow();//必须重新新建一条记录，如果采用上述顺序，可能有部分信息会找不到，导致加入出错。
            // With pkId 0, md.news reports the id through newsId, and that value is what gets
            // linked and copied into the duplicate rows.
            rNews["pkId"] = 0;
            rNews["isReview"] = 0;
            rNews["click"] = 0;
            rNews["passed"] = 1;
            // MenuId becomes -1 when the column has no menu with modeId 4.
            rNews["MenuId"] = GetDefaultMenuId((int)rContribute["bigClassId"]);
            rNews["bigClassId"] = rContribute["bigClassId"];
            rNews["usersId"] = this.UserId;
            rNews["listTitle"] = mListTitle;
            rNews["intactTitle"] = rContribute["intactTitle"];
            rNews["subheading"] = subheading.Text.Trim();
            rNews["isRecommand"] = 0;
            rNews["isTop"] = 0;
            rNews["useListTitle"] = useListTitle.Checked ? 1 : 0;
            rNews["showReviewLink"] = 0;
            rNews["author"] = author.Text.Trim();
            rNews["AuthorMail"] = authorMail.Text.Trim();
            rNews["CopyFrom"] = copyFrom.Text.Trim();
            rNews["copyFromLink"] = copyFromLink.Text.Trim();
            rNews["about"] = about.Text.Trim();
            rNews["pageType"] = Convert.ToInt32(pageType.SelectedValue);
            rNews["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
            // readPoint must hold a whole number; an empty box throws here.
            rNews["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
            rNews["itemType"] = Convert.ToInt32(itemType.SelectedValue);
            rNews["content"] = this.ConvertUrl(content1.Value);
            rNews["descript"] = "";
            // The editor list starts with a comma; duplicate rows add another comma and name after
            // it.
            rNews["editor"] = "," + UserName;
            rNews["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
            rNews["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
            rNews["isImageNews"] = 0;
            rNews["updateTime"] = DateTime.Now;
            rNews["updateIp"] = Request.UserHostAddress;
            rNews["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
            rNews["isImageNews"] = 0;
            rNews["imageName"] = "";
            rNews["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
            rNews["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
            rNews["validDays"] = -1;
            rNews["AuditUserID"] = this.UserId;
            md.news(rNews,ref newsId);

            // Splitting "12|15|" gives "12", "15" and an empty entry, and InsertDuplicatedInfo
            // skips the empty one.
            string[] cells = this.hiddenValue.Value.ToString().Trim().Split('|');
            for (int i = 0; i < cells.Length; i++) {
                this.InsertDuplicatedInfo(cells[i], newsId, rNews["editor"].ToString(), -1);
            }
            // Linking the contribution to the news id is the last write, after the news and
            // duplicate rows.
            rContribute["newsId"] = newsId;
            md.siteContribute(rContribute);
        }

        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays) {
            // Blank ids are skipped.
            if (bigClassId.Trim() != string.Empty) {
                GetData gd = new GetData();
                DataSet ds = new DataSet();
                ModifyData md = new ModifyData();
                GetData data = new GetData();
                DataSet set = data.BigClassByPkId(Convert.ToInt32(bigClassId));
                // The target column's templateId chooses the row type: "5" makes a board row and
                // any other value a news row. The column must exist, or Rows[0] throws.
                if (set.Tables[0].Rows[0]["templateId"].ToString() != "5") {
                    ds = gd.NewsByPkId(0, GradeId, backGateId);
                    DataRow insertRow = ds.Tables[0].NewRow();
                    insertRow["pkId"] = 0;
                    insertRow["isReview"] = 0;
                    insertRow["click"] = 0;
                    insertRow["passed"] = passed;
                    insertRow["MenuId"] = menuId;
                    insertRow["bigClassId"] = bigClassId;
                    insertRow["usersId"] = this.UserId;
                    insertRow["listTitle"] = "";
                    // Duplicate news rows carry empty titles and content and point at the original
                    // through isDuplicated, duplicateFrom "news" and duplicatedPkId.
                    insertRow["intactTitle"] = "";
                    insertRow["subheading"] = "";
                    insertRow["isRecommand"] = 0;
                    insertRow["isTop"] = 0;
                    insertRow["useListTitle"] = this.useListTitle.Checked ? 1 : 0;
                    insertRow["showReviewLink"] = 0;
                    insertRow["author"] = this.author.Text.Trim();
                    insertRow["AuthorMail"] = this.authorMail.Text.Trim();
                    insertRow["CopyFrom"] = this.copyFrom.Text.Trim();
                    insertRow["copyFromLink"] = this.copyFromLink.Text.Trim();
                    insertRow["about"] = this.about.Text.Trim();
                    insertRow["pageType"] = Convert.ToInt32(this.pageType.SelectedValue);
                    insertRow["autoPageCharNum"] = Convert.ToInt32(this.autoPageCharNum.Text.Trim());
                    insertRow["readPoint"] = Convert.ToInt32(this.readPoint.Text.Trim());
                    insertRow["itemType"] = Convert.ToInt32(this.itemType.SelectedValue);
                    insertRow["content"] = "";
                    insertRow["descript"] = "";
                    insertRow["editor"] = editor + "," + this.UserName;
                    insertRow["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    insertRow["GradeId"] = Convert.ToInt32(this.grade.SelectedItem.Value);
                    insertRow["isImageNews"] = 0;
                    insertRow["updateTime"] = DateTime.Now;
                    insertRow["updateIp"] = Request.UserHostAddress;
                    insertRow["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    insertRow["isImageNews"] = 0;
                    insertRow["imageName"] = "";
                    insertRow["departmentId"] = Convert.ToInt32(this.department.SelectedItem.Value);
                    insertRow["useSubHeading"] = this.useSubHeading.Checked ? 1 : 0;
                    insertRow["click"] = 0;
                    insertRow["isDuplicated"] = 1;
                    insertRow["duplicateFrom"] = "news";
                    insertRow["duplicatedPkId"] = duplicatedPkId;
                    // PublishContribute passes -1 here.
                    insertRow["validDays"] = validDays;
                    insertRow["AuditUserID"] = 0;

                    md.news(insertRow);
                } else {
                    ds = gd.BoardByPkId(0, GradeId, backGateId);
                    DataRow insertRow = ds.Tables[0].NewRow();
                    insertRow["pkId"] = 0;
                    insertRow["passed"] = passed;
                    insertRow["ordering"] = 0;
                    insertRow["bigClassId"] = bigClassId;
                    insertRow["name"] = "";
                    insertRow["GradeId"] = Convert.ToInt32(this.grade.SelectedItem.Value);
                    insertRow["IsTop"] = 0;
                    insertRow["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    insertRow["updateTime"] = DateTime.Now;
                    insertRow["updateIp"] = Request.UserHostAddress;
                    insertRow["boardContent"] = "";
                    insertRow["userId"] = this.UserId;
                    // Board duplicates get showDay 7 and an empty name and content, and are linked
                    // back the same way.
                    insertRow["showDay"] = 7;
                    insertRow["isDuplicated"] = 1;
                    insertRow["duplicateFrom"] = "news";
                    insertRow["duplicatedPkId"] = duplicatedPkId;

                    md.board(insertRow);
                }
            }
        }

        /// <summary>
        /// Removes upper-case &lt;P&gt;&amp;nbsp;&lt;/P&gt;, &lt;P&gt;, &lt;/P&gt; and &lt;BR&gt;
        /// only, because matching is case-sensitive; "&lt;P&gt;News&lt;/P&gt;" becomes "News".
        /// </summary>
        private string checkListTitle(string title) {
            title = Regex.Replace(title, @"<P>&nbsp;</P>", "");
            title = Regex.Replace(title, @"<P>", "");
            title = Regex.Replace(title, @"</P>", "");
            title = Regex.Replace(title, @"<BR>", "");
            return title;
        }
        #endregion

        #region 去除列表标题的滚动字幕

        /// <summary>
        /// Sets marqueeType from the direction found (right gives 2, left gives 1) and strips the
        /// marquee wrapper. [leftright]+ is a character class, so it matches any run of those
        /// letters.
        /// </summary>
        private string unMarqeeListTitle(string title) {
            if (title.IndexOf("<marquee behavior='scroll' direction='right'", 0) != -1) {
                this.marqueeType.SelectedIndex = 2;
            } else if (title.IndexOf("<marquee behavior='scroll' direction='left'", 0) != -1) {
                this.marqueeType.SelectedIndex = 1;
            }
            title = Regex.Replace(title, "<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            title = Regex.Replace(title, "</marquee>", "");
            return title;
        }
        #endregion

        #region 添加列表标题的滚动字幕
        private string marqeeListTitle(string title) {
            // Speed is 2 when the box does not parse, and values below 1 become 1: "0" gives 1 and
            // "abc" gives 2.
            int scrollAmount = 2;
            try {
                scrollAmount = Convert.ToInt32(speed.Text.Trim());
                if (scrollAmount < 1) {
                    scrollAmount = 1;
                }
            } catch {
            }

            // Index 0 leaves the title as it is, 1 wraps it scrolling left and 2 scrolling right,
            // the same indexes unMarqeeListTitle sets.
            int returnIndex = this.marqueeType.SelectedIndex;
            switch (returnIndex) {
                case 0:
                    break;
                case 1:
                    title = "<marquee behavior='scroll' direction='left' scrollAmount='" + scrollAmount.ToString() + "'>" + title + "</marquee>";
                    break;
                case 2:
                    title = "<marquee behavior='scroll' direction='right' scrollAmount='" + scrollAmount.ToString() + "'>" + title + "</marquee>";

                    break;
            }
            return title;
        }
        #endregion

        protected void cancel_Click(object sender, System.EventArgs e)
		{
            // Closes the browser window through script and ends the response.
            Response.Write("<script>window.close()</script>");
			Response.End();
		}
	}
}
