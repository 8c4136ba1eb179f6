/*
 * Backs a page for adding or editing an image news item: on first load it fills the drop-downs and
 * defaults, and when a record key is in the query string it loads that record into the form. The
 * submit handler checks the inputs, then writes one news row through the data access classes,
 * either a new row keyed 0 or an update of the loaded row. It then creates, updates or deletes
 * copies of the item in the other columns listed in a hidden field. The record key, column id and
 * menu id are all read by position from the query string, so links must keep parameter order.
 * Column choices move between requests only through hidden fields: hiddenValue holds the current
 * list and hiddenOldValue holds the list as loaded.
 */
namespace web.User
{
	using System;
	using System.Collections;
	using System.Data ;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	/// <summary>
	/// addPicNews 的摘要说明。
	/// </summary>
	public class addPicNews : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		/// <summary>
		/// gate is restored in editNews by SelectedIndex from the stored number but saved by
		/// SelectedItem.Value, so its item order must match the stored values.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList special1, grade, gate;
        protected System.Web.UI.WebControls.DropDownList department;
		protected System.Web.UI.WebControls.DropDownList itemType;		
		protected System.Web.UI.WebControls.TextBox intactTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox subheading;
		protected System.Web.UI.WebControls.CheckBox useSubHeading;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.Label Tips;
		protected System.Web.UI.WebControls.CheckBox isRecommand;
		protected System.Web.UI.WebControls.CheckBox isTop;
		/// <summary>
		/// ValidDaysOption index 0 means permanent, 1 means a day count taken from ValidDays, and 2
		/// means expired, as set in editNews.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ValidDaysOption;
		protected System.Web.UI.WebControls.TextBox ValidDays;
		protected System.Web.UI.WebControls.TextBox author;	
		//采编单位
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_old;
		protected System.Web.UI.WebControls.TextBox copyFrom;
		/// <summary>
		/// div_new and div_old are alternatives: div_new holds the unit selector whose code goes in
		/// txtsource, and div_old holds the free-text copyFrom box; their Visible state decides
		/// which value saveRow stores in CopyFrom.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlGenericControl div_new;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.HtmlControls.HtmlSelect DLunittype;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.HtmlControls.HtmlSelect DLarticlesource;
		/// <summary>
		/// txtsource carries the numeric unit code that is saved in CopyFrom; "0" means no unit
		/// chosen, which ok_Click rejects while div_new is visible.
		/// </summary>
		protected System.Web.UI.WebControls.TextBox txttype,txtsource;


		protected System.Web.UI.WebControls.TextBox authorMail;		
		protected System.Web.UI.WebControls.TextBox copyFromLink;
        /// <summary>
        /// txtDuplicateBigClass shows the names of the columns that receive copies; the matching
        /// ids travel in hiddenValue.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlTableRow tr_Duplicate;
        protected System.Web.UI.WebControls.TextBox txtDuplicateBigClass;
		protected System.Web.UI.WebControls.TextBox about;
		protected System.Web.UI.WebControls.DropDownList pageType;
		protected System.Web.UI.WebControls.TextBox autoPageCharNum;
		protected System.Web.UI.WebControls.Panel ReadPointPanel;
		protected System.Web.UI.WebControls.TextBox readPoint;
		protected System.Web.UI.WebControls.TextBox defaultClick;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
		/// <summary>
		/// content1 carries the editor HTML and imageName the attached picture file name.
		/// hiddenName and hiddenValue hold the '|'-separated names and ids of the copy columns, and
		/// hiddenOldValue keeps the ids as loaded so an update can tell added columns from removed
		/// ones.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1, imageName, listTitle, hiddenName, hiddenValue, hiddenOldValue;
		public int fileId;
		/// <summary>
		/// Set by authorizationUser in Page_Load; it enables the submit button only on the first
		/// load, and stays false when menuId is -1.
		/// </summary>
		bool canManage;

		#region 页面初始化处理
		/// <summary>
		/// Runs the permission check on every request, but fills the form only on the first GET; on
		/// postback the control values come from view state and the form.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{	
			if(menuId!=-1)
			{
				// Passes canManage by reference so the base class can set it from the user's
				// rights on this menu.
				authorizationUser(menuId,ref canManage);
			}

			if(!IsPostBack)
			{
				init();
				ok.Text = "添 加";
				ok.Enabled = canManage;
				// Three query parameters with edit set means the third one is the record key (see
				// pkId), so the record is loaded for update.
				if(edit&&Request.QueryString.Count==3)
				{	
					editNews();
					ok.Text = "更 新";
				}
				// A single query parameter also switches to edit mode; edit is forced to true here
				// so ok_Click later calls saveRow with the real key instead of 0.
				if(Request.QueryString.Count==1)
				{
					edit = true;
					editNews();
					ok.Text = "更 新";
				}

				//当用户不属于此用户组或没有此权限时则不允许设置
				if(TopRight!=1)
				{
					isTop.Enabled = false;
				}
                if (RecommandRight != 1)
                {
                    isRecommand.Enabled = false;
                }
			}
		}
		//初始化页面
		private void init()
		{
			//得到特殊栏目
            int id = Convert.ToInt32(Request.QueryString["bigClassId"]);
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = getData.IsFlippy(id);
            // Tips is shown only when IsFlippy returns exactly one row for this column.
            if (ds.Tables[0].Rows.Count == 1)
            {
                Tips.Visible = true;
            }
            else
            {
                Tips.Visible = false;
            }
            getData = new DataAccess.GetData();
			ds = getData.Special();
			special1.DataSource = ds;
			special1.DataBind();

			//根据登录用户级别给出等级选项
			getData = new DataAccess.GetData();
			ds = getData.Grade();
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];			
			// Only grades up to the user's own GradeId are offered; for example with GradeId 3,
			// grades 1, 2 and 3 are listed and grade 4 is not.
			dv.RowFilter="pkId<="+GradeId;
			grade.DataSource = dv;
			grade.DataBind();
            //得到部门信息
            getData = new DataAccess.GetData();
            ds = getData.Department();
            department.DataSource = ds;
            department.DataBind();
            //得到图文信息模板信息
            itemType.DataSource = itemTypeDv();
			itemType.DataBind();
            //初始化默认点击数
            defaultClick.Text = Config.newsDefaultClick.ToString();

            //从布局管理表里加载图文信息
            int itemTypeId = GetNewsInfoTemplateIdByMenuId();
            if (itemTypeId != 0)
            {
                itemType.SelectedValue = itemTypeId.ToString();
            }

            // Both sizes start at 0 and are written to the text boxes only when non-zero, so an
            // empty column or an unreadable size leaves the boxes as they are.
            int h = 0, w = 0;
            GetDefaultWidthAndHeight(ref w, ref h);
            if (w != 0)
            {
                width.Text = w.ToString();
            }
            if (h != 0)
            {
                height.Text = h.ToString();
            }

			//采编单位
			if(Config.IsShowSource)
			{
				div_old.Visible=false;
				div_new.Visible=true;
			}
			else
			{
				div_old.Visible=true;
				div_new.Visible=false;
			}
		}

		//得到根据栏目和采集类型过滤的Dataset
		private DataView channeldv()
		{
			DataSet ds = new DataSet();
			DataAccess.GetData getData = new DataAccess.GetData();
			ds = getData.MenuByGate(GradeId,GateId);
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			dv.RowFilter="modeId="+1;
			return dv;
		}

		/// <summary>
		/// Returns only layout templates whose layoutTemplateType is 0; this view feeds the
		/// itemType list.
		/// </summary>
		private DataView itemTypeDv()
		{
			DataSet ds = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            ds = getData.LayoutTemplate();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.RowFilter = "layoutTemplateType=" + 0;
            return dv;
		}
		#endregion

		#region 更新新闻记录状态
		/// <summary>
		/// Copies the stored record into the controls. It does nothing unless the lookup by pkId,
		/// grade and gate returns exactly one row, so a key the user may not see leaves the form at
		/// its defaults.
		/// </summary>
		private void editNews()
		{
            int source = 0;

			DataAccess.GetData getData = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = getData.NewsByPkId(pkId,GradeId,backGateId);
			if(ds.Tables["table"].Rows.Count==1)
			{
				DataRow dr = ds.Tables["table"].Rows[0];						
				//修改记录时候默认显示原来的值
				dropDown(special1,Convert.ToInt32(dr["specialId"].ToString()));
				dropDown(grade,Convert.ToInt32(dr["GradeId"].ToString()));
				gate.SelectedIndex = Convert.ToInt32(dr["gate"].ToString());
                dropDown(department, Convert.ToInt32(dr["departmentId"].ToString()));
				subheading.Text = dr["subheading"].ToString();
				intactTitle.Text = dr["intactTitle"].ToString();
                // TryParse leaves source at 0 when CopyFrom is not a number, which is how a
                // free-text source is told apart from a unit code.
                Int32.TryParse(dr["CopyFrom"].ToString().Trim(), out source);
                

				if(dr["useSubHeading"].ToString()=="1")
				{
					useSubHeading.Checked = true;
				}
				if(dr["isRecommand"].ToString().Trim()=="1")
				{
					isRecommand.Checked = true;
				}
				if(dr["isTop"].ToString()=="1")
				{
					isTop.Checked = true;
				}
				author.Text = dr["author"].ToString();
				authorMail.Text = dr["AuthorMail"].ToString();
				copyFrom.Text = dr["CopyFrom"].ToString();
				copyFromLink.Text = dr["copyFromLink"].ToString();
				about.Text = dr["about"].ToString();

				dropDown(pageType,Convert.ToInt32(dr["pageType"].ToString()));
				autoPageCharNum.Text = dr["autoPageCharNum"].ToString();
				readPoint.Text = dr["readPoint"].ToString();
				dropDown(itemType,Convert.ToInt32(dr["itemType"].ToString()));
				content1.Value = RConvertUrl(dr["content"].ToString());
				imageName.Value = dr["imageName"].ToString();

				//采编单位
				if(Config.IsShowSource)
				{
                    // Example: CopyFrom "12" gives source 12, so the selector shows unit 12; an
                    // empty CopyFrom also uses the selector (with "0"); CopyFrom "Daily" parses to
                    // 0 and is not blank, so the free-text box keeps it.
                    if (source > 0 || dr["CopyFrom"].ToString().Trim() == "")
					{
						div_old.Visible=false;
						div_new.Visible=true;
						txtsource.Text= source.ToString();

					}
					else
					{
						div_old.Visible=true;
						div_new.Visible=false;
						copyFrom.Text = dr["CopyFrom"].ToString();
					}

					// txttype is derived from the unit code in txtsource, so it must run after
					// txtsource is set above.
					txttype.Text = Common.BrineRia.ContainNodes(txtsource.Text.Trim());
				}
				else
				{
					copyFrom.Text = dr["CopyFrom"].ToString();
				}

				//发布期限设置
				//有效天数的设置，大于0的，默认选择有效天数，小于0的是永久，等于0的是过期
				int validdays=-1;
				Int32.TryParse(dr["validDays"].ToString(), out validdays);
				if (validdays < 0)
				{
					ValidDaysOption.SelectedIndex = 0;//永久
				}
				else if (validdays == 0)
				{
					ValidDaysOption.SelectedIndex = 2;//过期
				}
				else
				{
					ValidDaysOption.SelectedIndex = 1;
					// For a positive day count the hidden ValidDays box is made visible by script
					// one second after the page loads.
					Response.Write("<script>setTimeout(function(){document.getElementById('ValidDays').style.display='';}, 1000);</script>");
				}
				
				ValidDays.Text = validdays.ToString();
				// The loaded day count is also written as a validDays attribute on the text box,
				// where client script can read it.
				ValidDays.Attributes.Add("validDays", validdays.ToString());
				//点击数设置
				defaultClick.Text = dr["click"].ToString();
				//得到文章的附图

				try
				{
					// The picture preview needs numeric height and width; if either is empty or
					// not a number, Convert throws, the alert is shown and the size boxes keep the
					// values from init.
					pho.InnerHtml = ConvertString.htmlString(PathPrefix,dr["imageName"].ToString(),Convert.ToInt32(dr["height"].ToString()),Convert.ToInt32(dr["width"].ToString()),webBase.Config.uploadUploadFiles);
					width.Text = dr["width"].ToString();
					height.Text = dr["height"].ToString();
				}
				catch
				{
					alert("高度宽度参数错误！");
				}				
				//得到claass条目
				try
				{
					// A parseable specialId1 replaces the special1 choice made from specialId
					// above; any conversion or lookup error here is ignored and the earlier
					// choices stay.
					dropDown(special1,Convert.ToInt32(dr["specialId1"].ToString()));	
					dropDown(department,Convert.ToInt32(dr["departmentId"].ToString()));
				}
				catch
				{
				}

                //网站群体系显示相关网站
                GetDuplicatedInfo(pkId);
			}	
		}
        //网站群体系显示相关网站
        private void GetDuplicatedInfo(int pkId)
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            string[] ret = getData.GetDuplicatedBigClassInfoForNews(pkId);
            hiddenName.Value = ret[0];
            hiddenValue.Value = ret[1];
            hiddenOldValue.Value = ret[1];
            txtDuplicateBigClass.Text = ret[0];
        }
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit so the page ID "addNews" is set before the
		/// base class initializes.
		/// </summary>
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
		/// 此方法的内容
		/// </summary>
		private void InitializeComponent()
		{    
			this.ID = "addNews";
		}
		#endregion

        #region 私有方法

        /// <summary>
        /// The empty paragraph pattern is removed before the bare tags; reversed,
        /// "&lt;P&gt;&amp;nbsp;&lt;/P&gt;" would leave "&amp;nbsp;" behind. Matching is
        /// case-sensitive, so "&lt;p&gt;" is kept. Example: "&lt;P&gt;Hi&lt;/P&gt;&lt;BR&gt;"
        /// becomes "Hi".
        /// </summary>
        private string checkListTitle(string title)
        {
            title = System.Text.RegularExpressions.Regex.Replace(title, "<P>&nbsp;</P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "<P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "</P>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "<BR>", "");
            return title;
        }

        /// <summary>
        /// 得到一条的截取的标题
        /// </summary>
        /// <param name="title"></param>
        private string unMarqeeListTitle(string title)
        {
            // The character class [leftright]+ matches any run of those letters, so both
            // direction='left' and direction='right' are removed; the tag must use single quotes
            // and this exact attribute order to match.
            title = System.Text.RegularExpressions.Regex.Replace(title, "<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
            title = System.Text.RegularExpressions.Regex.Replace(title, "</marquee>", "");
            return title;
        }

        //得到此栏目下，最新的一条图文信息的宽度和高度
        private void GetDefaultWidthAndHeight(ref int width, ref int height)
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = getData.TopOneNewsByBigClassId(this.bigClassId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                try
                {
                    width = Convert.ToInt32(dr["width"]);
                    height = Convert.ToInt32(dr["height"]);
                }
                catch
                {
                    width = 0;
                    height = 0;
                }
            }
        }

        #endregion


        #region 提交数据处理
        //判断数据并保存数据
        protected void ok_Click(object sender, System.EventArgs e)
        {
            // The related-info text is rejected if it contains any of * ? " ' . ( ) , even once;
            // for example "a,b" fails and "a b" passes.
            if (System.Text.RegularExpressions.Regex.IsMatch(about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
                return;
            }
            //检查采编单位是否为空

            if (Config.IsShowSource)
            {
                // An unselected unit ("0") blocks saving only while the selector is visible; any
                // exception here also ends the submit without saving.
                try
                {
                    if (txtsource.Text.Trim() == "0" && div_new.Visible)
                    {
                        alert("请选择单位！");
                        return;
                    }
                }
                catch { return; }
            }

            int readpoint;
            try
            {
                
                // readPoint must be a whole number of 0 or more; a blank or non-numeric entry
                // makes Convert throw and shows the number alert.
                readpoint = Convert.ToInt32(readPoint.Text.Trim());
                if (readpoint < 0)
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

            int ap;
            try
            {
                ap = Convert.ToInt32(autoPageCharNum.Text.Trim());
                // The auto-page character count must be at least 1000, so 1000 itself is accepted
                // and 999 is rejected.
                if (ap < 1000)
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

            if (useSubHeading.Checked == true && subheading.Text.Trim() == "")
            {
                alert("使用副标题选中时，副标题不能为空！");
                return;
            }

			
			int validdays=-1;
			// On success validdays holds the typed number, so -1 (permanent), 0 (expired) and any
			// positive day count all pass.
			if(!Int32.TryParse(ValidDays.Text.Trim(), out validdays))
			{
				base.alert("必须输入数字类型!");
				return;
			}
            int w, h;
            // Both sizes must parse as integers here because saveRow writes the trimmed text into
            // the width and height columns.
            if (!Int32.TryParse(width.Text.Trim(), out w) || !Int32.TryParse(height.Text.Trim(), out h))
            {
                alert("高度、宽度输入应为数字，且不能为空！");
                return;
            }
            // edit decides between updating the record named by pkId and inserting a new one;
            // saveRow treats key 0 as an insert.
            if (edit)
            {
				saveRow(pkId,validdays);
            }
            else
            {
				saveRow(0,validdays);
            }

            // Clearing the base class RubbishFileNames after the save keeps the uploaded files
            // named there.
            RubbishFileNames = "";

            //提交后转到成功页面
            Response.Redirect("success.aspx?bigClassId=" + bigClassId.ToString() + "&menuId=" + menuId.ToString());
        }

        //数据更新
        private void saveRow(int pkId,int validDays)
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataAccess.ModifyData mdata = new DataAccess.ModifyData();
            //在数据库新闻表中增加一条记录
            ds = getData.NewsByPkId(pkId, GradeId, backGateId);
            // The insert path must run mdata.news with a ref key first, because the copies below
            // need the new record's key as their duplicatedPkId.
            if (pkId == 0)
            {
                DataRow dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
                dr["isReview"] = 0;
                dr["click"] = 0;
                // passed, menuId, bigClassId and UserId come from the base class and the query
                // string, not from the form.
                dr["passed"] = passed;
                dr["MenuId"] = menuId;
                dr["bigClassId"] = bigClassId;
                dr["usersId"] = UserId;
                dr["listTitle"] = "";
                dr["intactTitle"] = intactTitle.Text.Trim();
                dr["subheading"] = subheading.Text.Trim();
                dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
                dr["isTop"] = isTop.Checked ? 1 : 0;
                dr["useListTitle"] = 0;
                dr["showReviewLink"] = 0;
                dr["author"] = author.Text.Trim();
                dr["AuthorMail"] = authorMail.Text.Trim();
                //采编单位
                if (Config.IsShowSource)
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
                // The current user name is appended after a comma to whatever the row already
                // holds, so each save adds one more name to the editor trail.
                dr["editor"] = dr["editor"].ToString() + "," + UserName;
                dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                dr["isTop"] = isTop.Checked ? 1 : 0;
                dr["updateTime"] = DateTime.Now;
                dr["updateIp"] = Request.UserHostAddress;
                dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                dr["isImageNews"] = 1;
                dr["imageName"] = imageName.Value;
                dr["validDays"] = validDays;
                dr["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
                try
                {
                    dr["width"] = width.Text.Trim();
                    dr["height"] = height.Text.Trim();
                }
                catch
                {
                    alert("高度、宽度输入应为数字，且不能为空！");
                    return;
                }
                dr["click"] = defaultClick.Text.Trim();
                dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                // The original item is marked as not a copy; copies get isDuplicated 1 and point
                // back through duplicatedPkId.
                dr["isDuplicated"] = 0;
                dr["duplicateFrom"] = string.Empty;
                dr["duplicatedPkId"] = 0;

                dr["AuditUserID"] = 0;
                // The ref overload gives back the key of the inserted row in pkId.
                mdata.news(dr, ref pkId);

                //网站群体系添加相关网站
                string[] newBigClassId = hiddenValue.Value.ToString().Trim().Split('|');
                for (int i = 0; i < newBigClassId.Length; i++)
                {
                    InsertDuplicatedInfo(newBigClassId[i], pkId, dr["editor"].ToString(), validDays);
                }

                // next is set to the current URL after an insert; the edit path leaves it
                // unchanged.
                next = Request.Url.ToString();
                //添加操作日志
                SetOperationLog("图文信息管理：新增图文信息", "操作成功", "新增图文信息：" + intactTitle.Text);
            }
            else
            {
                int count = ds.Tables["table"].Rows.Count;
                // The edit path assumes the lookup returned at least one row; the first row is the
                // one updated.
                DataRow dr = ds.Tables["table"].Rows[0];
                dr["listTitle"] = "";
                dr["intactTitle"] = intactTitle.Text.Trim();
                dr["subheading"] = subheading.Text.Trim();
                dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
                dr["isTop"] = isTop.Checked ? 1 : 0;
                dr["useListTitle"] = 0;
                dr["showReviewLink"] = 0;
                dr["author"] = author.Text.Trim();
                dr["AuthorMail"] = authorMail.Text.Trim();
                //采编单位
                if (Config.IsShowSource)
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
                dr["isTop"] = isTop.Checked ? 1 : 0;
                // isImageNews is written twice; the later assignment below decides the stored
                // value, which is 1.
                dr["isImageNews"] = 0;
                dr["updateIp"] = Request.UserHostAddress;
                dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                dr["isImageNews"] = 1;
                dr["imageName"] = imageName.Value;
                dr["validDays"] = validDays;
                dr["useSubHeading"] = useSubHeading.Checked ? 1 : 0;
                try
                {
                    dr["width"] = width.Text.Trim();
                    dr["height"] = height.Text.Trim();
                }
                catch
                {
                    alert("高度、宽度输入应为数字，且不能为空！");
                    return;
                }
                dr["click"] = defaultClick.Text.Trim();
                dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                // Without a ref key this call saves the changed row of the existing record.
                mdata.news(dr);

                //网站群体系添加相关网站
                UpdateDuplicatedInfo(pkId, dr["editor"].ToString(), validDays);
                //添加操作日志
                SetOperationLog("图文信息管理：编辑图文信息", "操作成功", "编辑图文信息：" + intactTitle.Text);
            }
        }

        //网站群体系针对编辑处理相关联的栏目
        private void UpdateDuplicatedInfo(int duplicatedPkId, string editor, int validDays)
        {
            DataAccess.GetData getData;
            string[] newBigClassId = hiddenValue.Value.ToString().Trim().Split('|');
            string[] oldBigClassId = hiddenOldValue.Value.ToString().Trim().Split('|');
            ArrayList newId = new ArrayList();
            // Blank entries from empty or trailing '|' separators are dropped before the
            // comparison.
            foreach (string id in newBigClassId)
            {
                if (id.Trim() != string.Empty)
                {
                    newId.Add(id);
                }
            }
            ArrayList oldId = new ArrayList();
            foreach (string id in oldBigClassId)
            {
                if (id.Trim() != string.Empty)
                {
                    oldId.Add(id);
                }
            }
            for (int i = 0; i < newId.Count; i++)
            {
                // IndexOf compares the id strings as text, so "05" and "5" count as different
                // columns.
                if (oldId.IndexOf(newId[i]) != -1)   // 包含，编辑
                {
                    getData = new DataAccess.GetData();
                    // A column may hold the copy as a guestbook board row; only grade, gate, IP
                    // and time are carried over to it.
                    DataSet ds = getData.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(newId[i]), duplicatedPkId, "news");
                    if (ds.Tables[0].Rows.Count != 0)
                    {
                        DataRow dr = ds.Tables[0].Rows[0];
                        dr["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        dr["updateIp"] = Request.UserHostAddress;
                        dr["updateTime"] = DateTime.Now;
                        DataAccess.ModifyData mdata = new DataAccess.ModifyData();
                        mdata.board(dr);
                    }
                    getData = new DataAccess.GetData();
                    DataAccess.GetData getData1 = new DataAccess.GetData();
                    DataSet dsBig = getData1.BigClassByPkId(Convert.ToInt32(newId[i]));
                    // Copies keep the empty title, content and picture they were created with;
                    // only the fields set below follow the original.
                    DataSet ds1 = getData.NewsByBigClassIdAndDuplicatedPkId(Convert.ToInt32(newId[i]), duplicatedPkId, "news");
                    if (ds1.Tables[0].Rows.Count != 0)
                    {
                        DataRow dr = ds1.Tables[0].Rows[0];
                        dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
                        dr["isTop"] = isTop.Checked ? 1 : 0;
                        dr["author"] = author.Text.Trim();
                        dr["AuthorMail"] = authorMail.Text.Trim();
                        //采编单位
                        if (Config.IsShowSource)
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
                        dr["editor"] = editor + "," + UserName;
                        dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                        dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        dr["isTop"] = isTop.Checked ? 1 : 0;
                        dr["updateTime"] = DateTime.Now;
                        dr["updateIp"] = Request.UserHostAddress;
                        dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                        dr["validDays"] = validDays;
                        // The target column's template decides the image flag: templates 1, 23 and
                        // 36 store 0, templates 12 and 24 to 27 store 1, and any other template
                        // leaves the flag as it was.
                        int templateId = Convert.ToInt32(dsBig.Tables[0].Rows[0]["templateId"].ToString());
                        switch (templateId)
                        {
                            case 1:
                            case 23:
                            case 36:
                                dr["isImageNews"] = 0;
                                break;
                            case 12:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                                dr["isImageNews"] = 1;
                                break;
                        }
                        DataAccess.ModifyData mdata = new DataAccess.ModifyData();
                        mdata.news(dr);
                    }
                    // Removing the matched id leaves only the columns that were dropped from the
                    // list, which the loop below deletes.
                    oldId.Remove(newId[i]);
                }
                else
                {
                    InsertDuplicatedInfo(newId[i].ToString(), duplicatedPkId, editor, validDays);
                }
            }
            for (int i = 0; i < oldId.Count; i++)
            {
                if (oldId[i].ToString() != string.Empty)
                {
                    // 删除的
                    DataAccess.DeleteData ddata = new DataAccess.DeleteData();
                    // Deletes the news or board copy that belongs to this original in the dropped
                    // column.
                    ddata.DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(oldId[i].ToString()));
                }
            }
        }

        //网站群体系针对编辑添加相关联的栏目
        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays)
        {
            if (bigClassId.Trim() != string.Empty)
            {
                DataAccess.GetData getData = new DataAccess.GetData();
                DataSet ds = new DataSet();
                DataAccess.ModifyData mdata = new DataAccess.ModifyData();
                //在数据库中增加一条新记录图文信息
                DataAccess.GetData getData1 = new DataAccess.GetData();
                DataSet dsBig = getData1.BigClassByPkId(Convert.ToInt32(bigClassId));
                // The template id is compared as text, so only the exact value "5" selects the
                // board path.
                if (dsBig.Tables[0].Rows[0]["templateId"].ToString() == "5")    //留言板
                {
                    // Key 0 returns the board table schema used to build the new row.
                    ds = getData.BoardByPkId(0, GradeId, backGateId);
                    DataRow dr1 = ds.Tables[0].NewRow();
                    dr1["pkId"] = 0;
                    dr1["passed"] = passed;
                    dr1["ordering"] = 0;
                    dr1["bigClassId"] = bigClassId;
                    dr1["name"] = "";
                    dr1["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    dr1["IsTop"] = isTop.Checked ? 1 : 0;
                    dr1["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    dr1["updateTime"] = DateTime.Now;
                    dr1["updateIp"] = Request.UserHostAddress;
                    dr1["boardContent"] = "";
                    dr1["userId"] = UserId;
                    // Board copies are created with an empty name and content and a showDay of 7.
                    dr1["showDay"] = 7;
                    dr1["isDuplicated"] = 1;
                    dr1["duplicateFrom"] = "news";
                    dr1["duplicatedPkId"] = duplicatedPkId;
                    mdata.board(dr1);
                }
                else   // 其他的
                {
                    ds = getData.NewsByPkId(0, GradeId, backGateId);
                    DataRow dr = ds.Tables[0].NewRow();
                    dr["pkId"] = 0;
                    dr["isReview"] = 0;
                    dr["click"] = 0;
                    dr["passed"] = passed;
                    dr["MenuId"] = menuId;
                    dr["bigClassId"] = bigClassId;
                    dr["usersId"] = UserId;
                    dr["listTitle"] = "";
                    // News copies carry an empty title, subheading, content and picture name, and
                    // take the remaining fields from the current form.
                    dr["intactTitle"] = "";
                    dr["subheading"] = "";
                    dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
                    dr["isTop"] = isTop.Checked ? 1 : 0;
                    dr["useListTitle"] = 0;
                    dr["showReviewLink"] = 0;
                    dr["author"] = author.Text.Trim();
                    dr["AuthorMail"] = authorMail.Text.Trim();
                   //采编单位
                    if (Config.IsShowSource)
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
                    // editor is the trail from the original's row, so the copy starts with the
                    // same trail plus the current user.
                    dr["editor"] = editor + "," + UserName;
                    dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    dr["isTop"] = isTop.Checked ? 1 : 0;
                    dr["updateTime"] = DateTime.Now;
                    dr["updateIp"] = Request.UserHostAddress;
                    dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    dr["imageName"] = "";
                    dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                    dr["click"] = defaultClick.Text.Trim();
                    dr["validDays"] = validDays;
                    int templateId = Convert.ToInt32(dsBig.Tables[0].Rows[0]["templateId"].ToString());
                    // Uses the same template-to-image-flag rule as UpdateDuplicatedInfo; templates
                    // outside both lists leave isImageNews unset on the new row.
                    switch (templateId)
                    {
                        case 1:
                        case 23:
                        case 36:
                            dr["isImageNews"] = 0;
                            break;
                        case 12:
                        case 24:
                        case 25:
                        case 26:
                        case 27:
                            dr["isImageNews"] = 1;
                            break;
                    }
                    dr["isDuplicated"] = 1;
                    dr["duplicateFrom"] = "news";
                    dr["duplicatedPkId"] = duplicatedPkId;
                    mdata.news(dr);
                }
            }
        }
        #endregion

        #region 页面跳转
        //取消
        protected void cancel_Click(object sender, System.EventArgs e)
        {
            // Returns to the address held in the base class ret value without saving.
            Response.Redirect(ret);
        }
        #endregion

        #region 属性
        /// <summary>
        /// The record key is read by position, whatever the parameter names: with three parameters
        /// it is the third (for ?bigClassId=4&amp;menuId=9&amp;pkId=120 it is 120), with two it is
        /// the first, and with any other count it is 0, which saveRow treats as a new record.
        /// </summary>
        public int pkId 
        {
            get
            {
                if (Request.QueryString.Count == 3)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else
                {
                    if (Request.QueryString.Count == 2)
                    {
                        return Convert.ToInt32(Request.QueryString[0]);
                    }
                    else
                    {
                        return 0;
                    }
                }
            }	 
        }
        /// <summary>
        /// Always the first query parameter, converted to int; the page expects the column id
        /// there.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                return Convert.ToInt32(Request.QueryString[0]);
            }
        }
        /// <summary>
        /// Always the second query parameter; Page_Load checks it against -1 before calling
        /// authorizationUser.
        /// </summary>
        protected int menuId
        {
            get
            {
                return Convert.ToInt32(Request.QueryString[1]);
            }
        }


        #endregion
    }
}
