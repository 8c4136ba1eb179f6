/*
 * Lets a user add a new "today in history" record or edit an existing one, and mirror it as linked
 * copies into other big classes. On the first request, Page_Load checks the menu permission and
 * fills the dropdowns through init. When the query string selects edit mode, editNews then fills
 * the form from the stored row. ok_Click validates the inputs and calls saveRow, which inserts or
 * updates the row through DataAccess.ModifyData. saveRow then syncs the copies, with
 * InsertDuplicatedInfo for a new record and UpdateDuplicatedInfo for an edit. Query string
 * positions, not names, carry bigClassId, menuId and pkId, and saveFailed carries a save error
 * from saveRow back to ok_Click.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.User
{
	/// <summary>
	/// Reads members it does not declare, such as edit, GradeId, backGateId, passed, TopRight,
	/// RecommandRight and PathPrefix, from UserPageBase.
	/// </summary>
	public class AddTodayInHistory : UserPageBase
	{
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
	protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
	protected System.Web.UI.WebControls.TextBox width;
	protected System.Web.UI.WebControls.TextBox height;
	protected System.Web.UI.WebControls.CheckBox isRecommand;
	protected System.Web.UI.WebControls.CheckBox isTop;
	protected System.Web.UI.WebControls.TextBox author;
	protected System.Web.UI.WebControls.TextBox copyFrom;
	protected System.Web.UI.WebControls.DropDownList happenType;
	protected System.Web.UI.WebControls.TextBox happenDate;
	protected System.Web.UI.WebControls.TextBox authorMail;
	protected System.Web.UI.WebControls.TextBox copyFromLink;
    protected System.Web.UI.HtmlControls.HtmlTableRow tr_Duplicate;
    /// <summary>
    /// Shows the names of the big classes the record is copied into; GetDuplicatedInfo fills it
    /// from the first element of the lookup result.
    /// </summary>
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
	protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
	protected System.Web.UI.HtmlControls.HtmlInputHidden imageName;
    /// <summary>
    /// hiddenValue holds the current pipe-separated big class ids for copies, such as "4|9", and
    /// saveRow and UpdateDuplicatedInfo split it on '|'.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
    /// <summary>
    /// Keeps the ids as they were when the record was loaded, so UpdateDuplicatedInfo can tell
    /// kept, added and removed big classes apart.
    /// </summary>
    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenOldValue;
    protected System.Web.UI.HtmlControls.HtmlInputHidden listTitle;
    public int fileId;

	/// <summary>
	/// Filled by authorizationUser through ref; on the first request it decides whether the
	/// add/update button is enabled.
	/// </summary>
	private bool canManage = false;
	/// <summary>
	/// Set by saveRow when width or height cannot be stored, so ok_Click stops before redirecting
	/// and the user sees the alert.
	/// </summary>
	private bool saveFailed = false;


protected void Page_Load(object sender, System.EventArgs e)
{
	// 在此处放置用户代码以初始化页面
	if(menuId != -1)
	{
		// The permission check runs on every request, postbacks included, but canManage only
		// reaches the button inside the first-request branch.
		authorizationUser(menuId,ref canManage);
	}
	if(!IsPostBack)
	{
		// init must run before editNews, because editNews selects items in the lists that init
		// binds and overwrites the default click count init sets.
		init();
		ok.Text = "添 加";
		ok.Enabled = canManage;
		
		// Edit mode is entered either when edit is already set and three parameters are present,
		// or whenever exactly one parameter is present, in which case edit is forced to true.
		if(edit&&(Request.QueryString.Count == 3))
		{
			editNews();
			ok.Text = "更 新";
		}
		if(Request.QueryString.Count == 1)
		{
			edit = true;
			editNews();
			ok.Text = "更 新";
		}

		// Both checkboxes stay usable only when the matching right equals exactly 1; any other
		// value disables them.
		if(TopRight!=1)
		{
			isTop.Enabled = false;
		}
		if(RecommandRight!=1)
		{
			isRecommand.Enabled = false;
		}
	}
}

/// <summary>
/// Binds special, grade, department and itemType lists; each list gets its own GetData instance and
/// the shared DataSet variable is reassigned each time.
/// </summary>
private void init()
{
	DataAccess.GetData gd = new DataAccess.GetData();
	DataSet ds = new DataSet();
	ds = gd.Special();
	special1.DataSource = ds;
	special1.DataBind();

	DataAccess.GetData gd1 = new DataAccess.GetData();
	ds = gd1.Grade();
	DataView dv = new DataView();
	dv.Table = ds.Tables["table"];
	// Only grades up to the user's own are offered; with GradeId 3 the filter text becomes
	// "pkId<=3".
	dv.RowFilter = "pkId<="+GradeId;
	grade.DataSource = dv;
	grade.DataBind();

	DataAccess.GetData sdgate = new DataAccess.GetData();
	ds = sdgate.Department();
	department.DataSource = ds;
	department.DataBind();
	
	itemType.DataSource = itemTypeDv();
	itemType.DataBind();

	
	// Sets the configured default click count; editNews replaces it with the stored value when
	// editing.
	defaultClick.Text = webBase.Config.newsDefaultClick.ToString();
}
/// <summary>
/// Returns the menu rows for the current grade and gate, narrowed to rows whose modeId is 1.
/// </summary>
private DataView channeldv()
{
	DataSet ds = new DataSet();
	DataAccess.GetData gd = new DataAccess.GetData();
	ds = gd.MenuByGate(GradeId,GateId);
	DataView dv = new DataView();
	dv.Table = ds.Tables["table"];
	dv.RowFilter = "modeId="+1;
	return dv;
}
/// <summary>
/// Returns the layout templates whose layoutTemplateType is 0; init binds them to the itemType
/// list.
/// </summary>
private DataView itemTypeDv()
{
	DataSet ds = new DataSet();
	DataAccess.GetData gd = new DataAccess.GetData();
	ds = gd.LayoutTemplate();
	DataView dv = new DataView();
	dv.Table = ds.Tables["table"];
	dv.RowFilter = "layoutTemplateType="+0;
	return dv;
}

/// <summary>
/// Fills every form field from the stored record, and does so only when the lookup returns exactly
/// one row; with zero or several rows the form keeps its init defaults.
/// </summary>
private void editNews()
{
	DataAccess.GetData sdNews = new DataAccess.GetData();
	DataSet dsNews = new DataSet();
	dsNews = sdNews.TodayInHistoryByPkId(pkId,GradeId,backGateId);
	if(dsNews.Tables["table"].Rows.Count == 1)
	{
		DataRow drNews = dsNews.Tables["table"].Rows[0];

		dropDown(special1,Convert.ToInt32(drNews["specialId"].ToString()));
		dropDown(grade,Convert.ToInt32(drNews["GradeId"].ToString()));
		// gate and happenType are set by SelectedIndex, so the stored number must equal the item's
		// position in the list, not its value.
		gate.SelectedIndex = Convert.ToInt32(drNews["gate"].ToString());
		dropDown(department,Convert.ToInt32(drNews["departmentId"].ToString()));
		subheading.Text = drNews["subheading"].ToString();
		intactTitle.Text = drNews["intactTitle"].ToString();
		if(drNews["isRecommand"].ToString().Trim()=="1")
		{
			isRecommand.Checked = true;
		}
		if(drNews["isTop"].ToString() == "1")
		{
			isTop.Checked = true;
		}
		author.Text = drNews["author"].ToString();
		authorMail.Text = drNews["AuthorMail"].ToString();
		copyFrom.Text = drNews["CopyFrom"].ToString();
		copyFromLink.Text = drNews["copyFromLink"].ToString();
		about.Text = drNews["about"].ToString();
		dropDown(pageType,Convert.ToInt32(drNews["pageType"].ToString()));
		autoPageCharNum.Text = drNews["autoPageCharNum"].ToString();
		readPoint.Text = drNews["readPoint"].ToString();
		dropDown(itemType,Convert.ToInt32(drNews["itemType"].ToString()));
		// Stored content is passed through RConvertUrl on load, while saveRow passes it through
		// ConvertUrl before writing.
		content1.Value = RConvertUrl(drNews["content"].ToString());
		imageName.Value = drNews["imageName"].ToString();
		DescriptTextBox.Text = drNews["descript"].ToString();
		defaultClick.Text = drNews["click"].ToString();
		happenType.SelectedIndex = Convert.ToInt32 (drNews["happenType"].ToString());
		// Formatted as yyyy-MM-dd so the text passes the exact date pattern ok_Click checks on
		// save.
		happenDate.Text = Convert.ToDateTime(drNews["happenDate"].ToString()).ToString("yyyy-MM-dd");
		bool blnHeightErr = false;
		try
		{
			// If height or width is not an integer, Convert throws before any assignment, so the
			// preview and both size boxes stay unchanged and only the alert below is shown.
			pho.InnerHtml =webBase.ConvertString.htmlString(PathPrefix,drNews["imageName"].ToString(),Convert.ToInt32(drNews["height"].ToString()),Convert.ToInt32(drNews["width"].ToString()),webBase.Config.uploadUploadFiles);
			width.Text = drNews["width"].ToString();
			height.Text = drNews["height"].ToString();
		}
		catch(Exception)
		{
			blnHeightErr = true;
		}
		if(blnHeightErr)
		{
			alert("高度宽度参数错误！");
		}
		try
		{
			// Overrides the special selection made above with the specialId1 column; any failure
			// here is swallowed and the earlier selections remain.
			dropDown(special1,Convert.ToInt32(drNews["specialId1"].ToString()));
			dropDown(department,Convert.ToInt32(drNews["departmentId"].ToString()));
		}
		catch(Exception)
		{
		}
        // Loads the copy targets last, after the main fields, so the hidden ids describe the
        // record just shown.
        GetDuplicatedInfo(pkId);
	}

}
/// <summary>
/// Expects at least two elements from the lookup: display names at index 0 and pipe-separated big
/// class ids at index 1.
/// </summary>
private void GetDuplicatedInfo(int pkId)
{
    DataAccess.GetData gd = new DataAccess.GetData();
    string[] strForDuplicated = gd.GetDuplicatedBigClassInfoForNews(pkId);
    hiddenName.Value = strForDuplicated[0];
    hiddenValue.Value = strForDuplicated[1];
    // The same ids are copied into hiddenOldValue as the baseline that UpdateDuplicatedInfo
    // compares against after the user edits hiddenValue.
    hiddenOldValue.Value = strForDuplicated[1];
    txtDuplicateBigClass.Text = strForDuplicated[0];
}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the page ID is set before the base
			// initialization.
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
		/// Strips paragraph and line-break tags; the empty "&lt;P&gt;&amp;nbsp;&lt;/P&gt;" pattern
		/// is removed first so it disappears whole instead of leaving a bare &amp;nbsp;, for
		/// example "&lt;P&gt;&amp;nbsp;&lt;/P&gt;&lt;P&gt;Hi&lt;/P&gt;" becomes "Hi". The patterns
		/// are case-sensitive, so "&lt;p&gt;" is kept.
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
		/// Removes a marquee wrapper; the class [leftright]+ matches any run of those letters, so
		/// direction='left' or 'right' both match, for example "&lt;marquee behavior='scroll'
		/// direction='left' scrollAmount='3'&gt;Hi&lt;/marquee&gt;" becomes "Hi".
		/// </summary>
		private string unMarqeeListTitle(string title)
		{
			title = System.Text.RegularExpressions.Regex.Replace(title, "<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>", "");
			title = System.Text.RegularExpressions.Regex.Replace(title, "</marquee>", "");
			return title;
		}
		
		/// <summary>
		/// Runs the checks in order and stops at the first failure with a script alert. Only when
		/// all pass does it save, and only a save that did not fail leads to the success redirect.
		/// </summary>
		protected void ok_Click(object sender, System.EventArgs e)
		{
			// Rejects the related-info text if it contains any of * ? " ' . ( ) , anywhere, so
			// "a.b" is refused.
			if(System.Text.RegularExpressions.Regex.IsMatch(about.Text.Trim(),"[\\*\\?\"'\\.\\(\\)\\,]+"))
			{
				Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
				return;
			}
			DateTime tmpHappenDate;
			// The date must match four-two-two digits and also parse; a month of 13 passes the
			// pattern but fails TryParse, so both tests are needed.
			if(!(System.Text.RegularExpressions.Regex.IsMatch(happenDate.Text.Trim()!=null?happenDate.Text.Trim():"","^[0-9]{4}-[0-9]{2}-[0-9]{2}$")) || !DateTime.TryParse(happenDate.Text.Trim(), out tmpHappenDate))
			{
				Response.Write("<script>alert('输入日期格式不符！')</script>");
				return;
			}
			try
			{
				// readPoint must be a whole number of zero or more; empty or non-numeric text, or
				// a number outside the Int32 range, makes Convert throw and lands in the catch.
				int tempNum1 = Convert.ToInt32(readPoint.Text.Trim());
				if(tempNum1<0)
				{
					alert("必须大于等于零!");
					return;
				}
			}
			catch(Exception)
			{
				alert("必须输入数字类型!");
				return;
			}
			try
			{
				int tempNum2 = Convert.ToInt32(autoPageCharNum.Text.Trim());
				// The check accepts 1000 itself; anything below it is refused even though the
				// message asks for more than 1000.
				if(tempNum2<1000)
				{
					alert("必须大于1000!");
					return;
				}
			}
			catch(Exception)
			{
				alert("必须输入数字类型!");
				return;
			}
			// An edit saves over the record selected by pkId, while 0 tells saveRow to build a new
			// row.
			if(edit)
			{
				saveRow(pkId);
			}
			else
			{
				saveRow(0);
			}
			if(saveFailed)
			{
				return;
			}
			// RubbishFileNames is cleared only after a successful save, just before leaving the
			// page.
			RubbishFileNames = "";
			Response.Redirect("success.aspx?bigClassId="+bigClassId.ToString()+"&menuId="+menuId.ToString());
		}
		/// <summary>
		/// Reads the record set for pkId to get a row or a table to create one from, fills the row
		/// from the form, writes it, then syncs copies and writes an operation log entry.
		/// </summary>
		private void saveRow(int pkId)
		{
			DataAccess.GetData gd = new DataAccess.GetData();
			DataSet ds = new DataSet();
			DataAccess.ModifyData md = new DataAccess.ModifyData();
			ds = gd.TodayInHistoryByPkId(pkId,GradeId,backGateId);
				if(pkId == 0)
				{					
					// NewRow takes its columns from the table returned for pkId 0, so the lookup
					// is needed even when inserting.
					DataRow dr = ds.Tables["table"].NewRow();
					dr["pkId"] = 0;
					dr["isReview"] = 0;
					dr["click"] = 0;
					dr["passed"] = passed;
					dr["MenuId"] = menuId;
					dr["bigClassId"] = bigClassId;
					dr["usersId"] = UserId;
					dr["listTitle"] = "";
					dr["intactTitle"] = intactTitle.Text.Trim();
					dr["subheading"] = subheading.Text.Trim();
					dr["isRecommand"] = isRecommand.Checked?1:0;
					dr["isTop"] = isTop.Checked?1:0;
					dr["useListTitle"] = 0;
					dr["showReviewLink"] = 0;
					dr["author"] = author.Text.Trim();
					dr["AuthorMail"] = authorMail.Text.Trim();
					dr["CopyFrom"] = copyFrom.Text.Trim();
					dr["copyFromLink"] = copyFromLink.Text.Trim();
					dr["about"] = about.Text.Trim();
					dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
					dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
					dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
					dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
					dr["content"] = ConvertUrl(content1.Value);
					dr["descript"] = DescriptTextBox.Text.Trim();
					// On a new row editor is empty, so the stored value starts with a comma
					// followed by the user name.
					dr["editor"] = dr["editor"].ToString()+","+UserName;
					dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
					dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
					dr["isTop"] = isTop.Checked?1:0;
					dr["updateTime"] = System.DateTime.Now;
					dr["updateIp"] = Request.UserHostAddress;
					dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
					dr["isImageNews"] = imageName.Value.Trim()==""?0:1;
					dr["imageName"] = imageName.Value;
					dr["happentype"] = Convert.ToInt32(happenType.SelectedItem.Value);
					dr["happenDate"] = Convert.ToDateTime(happenDate.Text.Trim());
					
					try
					{
						// A numeric column rejects an empty or non-numeric string on assignment;
						// the catch marks the save failed before anything is written, since
						// md.todayInHistory has not yet run.
						dr["width"] = width.Text.Trim();
						dr["height"] = height.Text.Trim();
					}
					catch(Exception)
					{
						alert("高度、宽度输入应为数字，且不能为空！");
						saveFailed = true;
						return;
					}
					// Replaces the click value of 0 set at the top of the row with the default
					// count from the form.
					dr["click"] = defaultClick.Text.Trim();
					dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
					// Passing pkId by ref yields the key of the inserted record, and the copies
					// below link to that key through duplicatedPkId.
					md.todayInHistory(dr,ref pkId);
                    string duplicatedValue = hiddenValue.Value.ToString().Trim();
                    // Splitting "4|9|" gives "4", "9" and an empty entry; InsertDuplicatedInfo
                    // ignores the empty one.
                    string[] StrForDuplicateBigClass = duplicatedValue.Split('|');
                    for (int i = 0; i < StrForDuplicateBigClass.Length; i++)
                    {
                        InsertDuplicatedInfo(StrForDuplicateBigClass[i], pkId, dr["editor"].ToString());
                    }

						next = Request.Url.ToString();
						SetOperationLog("历史上的今天管理：新增历史上的今天","操作成功","新增历史上的今天："+intactTitle.Text);
				}
				else
				{
					int newsrows = ds.Tables["table"].Rows.Count;
					// Edit mode assumes the record exists; with no rows Rows[0] throws instead of
					// saving.
					DataRow dr = ds.Tables["table"].Rows[0];
					dr["listTitle"] = "";
					dr["intactTitle"] = intactTitle.Text.Trim();
					dr["subheading"] = subheading.Text.Trim();
					dr["isRecommand"] = isRecommand.Checked?1:0;
					dr["isTop"] = isTop.Checked?1:0;
					dr["useListTitle"] = 0;
					dr["showReviewLink"] = 0;
					dr["author"] = author.Text.Trim();
					dr["AuthorMail"] = authorMail.Text.Trim();
					dr["CopyFrom"] = copyFrom.Text.Trim();
					dr["copyFromLink"] = copyFromLink.Text.Trim();
					dr["about"] = about.Text.Trim();
					dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
					dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
					dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
					dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
					dr["content"] = ConvertUrl(content1.Value);
					dr["descript"] = DescriptTextBox.Text.Trim();
					dr["editor"] = dr["editor"].ToString()+","+UserName;
					dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
					dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
					dr["isTop"] = isTop.Checked?1:0;
					dr["isImageNews"] = 0;
					dr["updateTime"] = System.DateTime.Now;
					dr["updateIp"] = Request.UserHostAddress;
					dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
					dr["isImageNews"] = imageName.Value.Trim()==""?0:1;
					dr["imageName"] = imageName.Value;
					dr["happentype"] = Convert.ToInt32(happenType.SelectedItem.Value);
					dr["happenDate"] = Convert.ToDateTime(happenDate.Text.Trim());
					try
					{
						dr["width"] = width.Text.Trim();
						dr["height"] = height.Text.Trim();
					}
					catch(Exception)
					{
						alert("高度、宽度输入应为数字，且不能为空！");
						saveFailed = true;
						return;
					}
					dr["click"] = defaultClick.Text.Trim();
					dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
					// The overload without ref updates the existing record; its key is already
					// pkId.
					md.todayInHistory(dr);
                    // Runs after the main record is saved and passes the editor string that now
                    // includes this user.
                    UpdateDuplicatedInfo(pkId, dr["editor"].ToString());
					SetOperationLog("历史上的今天管理：编辑历史上的今天","操作成功","编辑历史上的今天："+intactTitle.Text);
				}
			
		}
		
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			// Leaves without saving and returns to the address held in ret.
			Response.Redirect(ret);
		}
		
		public int pkId
		{
			get
			{
				// With three parameters the third value is the record key, so "?a=5&b=7&c=42"
				// gives 42. With two parameters the first value is returned, and with any other
				// count the key is 0.
				if(Request.QueryString.Count == 3)
				{
					return Convert.ToInt32(Request.QueryString[2]);
				}
				else if(Request.QueryString.Count == 2)
				{
					return Convert.ToInt32(Request.QueryString[0]);
				}
				return 0;
			}
		}
        /// <summary>
        /// 更新由本条新闻被复制所产生的新闻
        /// </summary>
        /// <param name="duplicatedPkId">复制由来的ID</param>
        private void UpdateDuplicatedInfo(int duplicatedPkId, string editor)
        {
            // Compares current ids against loaded ids after dropping blank entries. Ids in both
            // lists update the existing copies, ids only in the new list get a fresh copy, and ids
            // left only in the old list have their copies deleted. With old "3|5" and new "5|8", 5
            // is updated, 8 inserted and 3 deleted.
            string duplicatedValue = hiddenValue.Value.ToString().Trim();
            string[] strForDuplicateBigClass = duplicatedValue.Split('|');
            string oldDuplicatedValue = hiddenOldValue.Value.ToString().Trim();
            string[] strForOldDuplicateBigClass = oldDuplicatedValue.Split('|');
            ArrayList arylstNewValue = new ArrayList();
            foreach (string newValue in strForDuplicateBigClass)
            {
                if (newValue.Trim() != string.Empty)
                {
                    arylstNewValue.Add(newValue);
                }
            }
            ArrayList arylstOldValue = new ArrayList();
            foreach (string oldValue in strForOldDuplicateBigClass)
            {
                if (oldValue.Trim() != string.Empty)
                {
                    arylstOldValue.Add(oldValue);
                }
            }
            for (int i = 0; i < arylstNewValue.Count; i++)
            {
                // ArrayList.IndexOf compares the strings by value, so "05" and "5" count as
                // different ids.
                if (arylstOldValue.IndexOf(arylstNewValue[i]) != -1)
                {
                    DataAccess.GetData gd1 = new DataAccess.GetData();
                    // Only the first matching board row is touched, and only its grade, gate and
                    // update stamp are refreshed.
                    DataSet boardDs = gd1.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(arylstNewValue[i]), duplicatedPkId, "news");
                    if (boardDs.Tables[0].Rows.Count != 0)
                    {
                        DataRow drBoard = boardDs.Tables[0].Rows[0];
                        drBoard["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        drBoard["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        drBoard["updateIp"] = Request.UserHostAddress;
                        drBoard["updateTime"] = System.DateTime.Now;
                        DataAccess.ModifyData md1 = new DataAccess.ModifyData();
                        md1.board(drBoard);
                    }
                    DataAccess.GetData gd = new DataAccess.GetData();
                    DataAccess.GetData gdBigClass = new DataAccess.GetData();
                    DataSet bigClassDs = gdBigClass.BigClassByPkId(Convert.ToInt32(arylstNewValue[i]));
                    // The news copy is found by big class and source key, so both the board and
                    // the news lookup are tried for every kept id.
                    DataSet newsDs = gd.NewsByBigClassIdAndDuplicatedPkId(Convert.ToInt32(arylstNewValue[i]), duplicatedPkId, "news");
                    if (newsDs.Tables[0].Rows.Count != 0)
                    {
                        DataRow drNews = newsDs.Tables[0].Rows[0];
                        drNews["isRecommand"] = isRecommand.Checked ? 1 : 0;
                        drNews["isTop"] = isTop.Checked ? 1 : 0;
                        drNews["author"] = author.Text.Trim();
                        drNews["AuthorMail"] = authorMail.Text.Trim();
                        drNews["CopyFrom"] = copyFrom.Text.Trim();
                        drNews["copyFromLink"] = copyFromLink.Text.Trim();
                        drNews["about"] = about.Text.Trim();
                        drNews["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                        drNews["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                        drNews["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                        drNews["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                        drNews["editor"] = editor + "," + UserName;
                        drNews["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                        drNews["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                        drNews["isTop"] = isTop.Checked ? 1 : 0;
                        drNews["updateTime"] = System.DateTime.Now;
                        drNews["updateIp"] = Request.UserHostAddress;
                        drNews["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                        drNews["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                        // The big class lookup must return a row here. Template ids outside both
                        // case groups leave isImageNews as it was loaded.
                        int templateId = Convert.ToInt32(bigClassDs.Tables[0].Rows[0]["templateId"].ToString());
                        switch (templateId)
                        {
                            case 1:
                            case 23:
                            case 36:
                                drNews["isImageNews"] = 0;
                                break;
                            case 12:
                            case 24:
                            case 25:
                            case 26:
                            case 27:
                                drNews["isImageNews"] = 1;
                                break;
                        }
                        DataAccess.ModifyData md = new DataAccess.ModifyData();
                        md.news(drNews);
                    }
                    // Removing the kept id leaves arylstOldValue holding only the ids dropped by
                    // the user, and the loop below deletes copies for exactly those.
                    arylstOldValue.Remove(arylstNewValue[i]);
                }
                else
                {
                    InsertDuplicatedInfo(arylstNewValue[i].ToString(), duplicatedPkId, editor);
                }
            }
            for (int i = 0; i < arylstOldValue.Count; i++)
            {
                if (arylstOldValue[i].ToString() != string.Empty)
                {
                    DataAccess.DeleteData ds = new DataAccess.DeleteData();
                    // Deletes the news or board copy that belongs to this source key in the
                    // dropped big class.
                    ds.DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(arylstOldValue[i].ToString()));
                }
            }
        }
        /// <summary>
        /// 把新新闻填充到被复制的栏目中去
        /// </summary>
        private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor)
        {
            // Blank ids from a trailing or doubled '|' are skipped, so nothing is inserted for
            // them.
            if (bigClassId.Trim() != string.Empty)
            {
                DataAccess.GetData gd = new DataAccess.GetData();
                DataSet ds = new DataSet();
                DataAccess.ModifyData md = new DataAccess.ModifyData();
                DataAccess.GetData gdBigClass = new DataAccess.GetData();
                DataSet dsBigClass = gdBigClass.BigClassByPkId(Convert.ToInt32(bigClassId));
                // A big class whose templateId is "5" gets a board copy; every other template gets
                // a news copy.
                if (dsBigClass.Tables[0].Rows[0]["templateId"].ToString() != "5")
                {
                    // The lookup with key 0 only supplies the news table columns for NewRow.
                    ds = gd.NewsByPkId(0, GradeId, backGateId);
                    DataRow dr = ds.Tables[0].NewRow();
                    dr["pkId"] = 0;
                    dr["isReview"] = 0;
                    dr["click"] = 0;
                    dr["passed"] = passed;
                    dr["MenuId"] = menuId;
                    dr["bigClassId"] = bigClassId;
                    dr["usersId"] = UserId;
                    dr["listTitle"] = "";
                    // The copy keeps metadata but has empty title, content and description; it
                    // refers back to the source through the duplicate fields set below.
                    dr["intactTitle"] = "";
                    dr["subheading"] = "";
                    dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
                    dr["isTop"] = isTop.Checked ? 1 : 0;
                    dr["useListTitle"] = 0;
                    dr["showReviewLink"] = 0;
                    dr["author"] = author.Text.Trim();
                    dr["AuthorMail"] = authorMail.Text.Trim();
                    dr["CopyFrom"] = copyFrom.Text.Trim();
                    dr["copyFromLink"] = copyFromLink.Text.Trim();
                    dr["about"] = about.Text.Trim();
                    dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
                    dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
                    dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
                    dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
                    dr["content"] = "";
                    dr["descript"] = "";
                    dr["editor"] = editor + "," + UserName; ;
                    dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
                    dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    dr["isTop"] = isTop.Checked ? 1 : 0;
                    dr["updateTime"] = System.DateTime.Now;
                    dr["updateIp"] = Request.UserHostAddress;
                    dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    dr["imageName"] = "";
                    dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
                    dr["click"] = defaultClick.Text.Trim();
                    // Same template grouping as in UpdateDuplicatedInfo, so a copy gets the image
                    // flag its target big class implies; other template ids leave it unset.
                    int templateId = Convert.ToInt32(dsBigClass.Tables[0].Rows[0]["templateId"].ToString());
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
                    // duplicatedPkId plus the big class id is how UpdateDuplicatedInfo and the
                    // delete call later find this copy again.
                    dr["duplicatedPkId"] = duplicatedPkId;
                    md.news(dr);
                }
                else
                {
                    ds = gd.BoardByPkId(0, GradeId, backGateId);
                    DataRow dr = ds.Tables[0].NewRow();
                    dr["pkId"] = 0;
                    dr["passed"] = passed;
                    dr["ordering"] = 0;
                    dr["bigClassId"] = bigClassId;
                    dr["name"] = "";
                    dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                    dr["IsTop"] = isTop.Checked ? 1 : 0;
                    dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                    dr["updateTime"] = System.DateTime.Now;
                    dr["updateIp"] = Request.UserHostAddress;
                    dr["boardContent"] = "";
                    dr["userId"] = UserId;
                    // Board copies start with an empty name and content and are linked back to the
                    // source through the same three duplicate fields.
                    dr["showDay"] = 7;
                    dr["isDuplicated"] = 1;
                    dr["duplicateFrom"] = "news";
                    dr["duplicatedPkId"] = duplicatedPkId;

                    md.board(dr);
                }
            }
        }
        /// <summary>
        /// Read from the first query string position, so the URL must list this value first.
        /// </summary>
        protected int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]);
			}
		}

		/// <summary>
		/// Read from the second query string position; a URL with fewer than two parameters has no
		/// value here.
		/// </summary>
		protected int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}
		}
	}
}
