/*
 * Edits one questionnaire's settings and lists its questions, using the survey id, menu id and
 * class id read by position from a three-key query string. On first load the page builds a
 * breadcrumb by walking the menu tree from the current menu up to the root. It also fills the
 * settings form and the question grid from the data layer. The settings form stores in Session
 * whether the questionnaire record already exists, and ok_Click reads that flag to choose between
 * updating and adding it. Grid commands edit, delete, redirect to option or result pages, and the
 * inline edit row saves through saveRow before the grid is rebound.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;
using System.Data.SqlClient;
using Coalesys.WebMenu;
using System.Data.OleDb;

namespace web.User
{
	/// <summary>
	/// manageWebResearQuestion 的摘要说明。
	/// </summary>
	public class manageWebResearQuestion : UserPageBase
	{
		/// <summary>
		/// Part of the breadcrumb: menuSet holds menu names from the current menu up to the root,
		/// and menuNum is the index of the last name filled. menuNum starts at 0 because a new page
		/// instance is created for each request.
		/// </summary>
		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
		/// <summary>
		/// Read by position, not by key, so the query keys must come in this order; with any key
		/// count other than three it yields 0, and Page_Load then redirects away.
		/// </summary>
		protected int ResearId
		{
			get{
				if(Request.QueryString.Count == 3)
					return Convert.ToInt32(Request.QueryString[0]);
				else
					return 0;
			}
		}
		/// <summary>
		/// Index 1 of the three-key query string; used for authorization, the breadcrumb root walk
		/// and the links built to other pages.
		/// </summary>
		protected int menuId
		{
			get{
				if(Request.QueryString.Count == 3)
					return Convert.ToInt32(Request.QueryString[1]);
				else
					return 0;
			}
		}
		/// <summary>
		/// Index 2 of the query string; only passed on in redirects, to the options, results and
		/// survey-list pages.
		/// </summary>
		protected int bigClassPkId
		{
			get{
				if(Request.QueryString.Count == 3)
					return Convert.ToInt32(Request.QueryString[2]);
				else
					return 0;
			}

		}
		public DataView dv;
		private bool canManage;
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGrid;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.CheckBox IsShow;
        protected System.Web.UI.WebControls.CheckBox IsShowNumber;

		protected System.Web.UI.WebControls.DropDownList IsAnonymity;
		protected System.Web.UI.WebControls.DropDownList IsVerify;
		protected System.Web.UI.WebControls.DropDownList validDays;
		protected System.Web.UI.WebControls.TextBox Days;
		protected System.Web.UI.WebControls.Label day;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator Daysva;
		protected System.Web.UI.WebControls.Label style;
		protected System.Web.UI.WebControls.DropDownList restrictMode;
		protected System.Web.UI.WebControls.Label objectlabel;
		protected System.Web.UI.WebControls.DropDownList restrictObject;
		protected System.Web.UI.WebControls.Label Time;
		protected System.Web.UI.WebControls.TextBox restrictDays;
		protected System.Web.UI.WebControls.DropDownList day2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RangeValidator restrictDaysva;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button BackToResear;
		protected System.Web.UI.HtmlControls.HtmlTableRow trEdit;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.DropDownList ddlAllowNull;
		protected System.Web.UI.WebControls.Button update;
		protected System.Web.UI.WebControls.Button Cancel;

		/// <summary>
		/// Authorization runs on every request, including postbacks, before any binding or event
		/// handler.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			ret = Request.Url.ToString();
			authorizationUser( menuId, ref canManage);

			this.delRubbishFiles();

			if(!this.IsPostBack)
			{
                // With a missing or non-three-key query string ResearId is 0, so the user is sent
                // back to the info list instead of seeing an empty form.
                if (ResearId != 0)
                {
                    menuNavDataBind();
                    linkGridDataBind();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so that the grid's command and paging
		/// handlers are attached before postback events fire.
		/// </summary>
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
			this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);
			this.linkGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.linkGrid_PageIndexChanged);
		
		}
		#endregion
		
		/// <summary>
		/// 绑定列表控件
		/// </summary>
		private void linkGridDataBind()
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();

            ds = gd.WebResearSpecialNameByBigClassId(ResearId);
			// An empty result means no questionnaire record exists yet. The Session flag set in
			// each branch is what ok_Click later reads to decide between update and add.
			if(ds.Tables["table"].Rows.Count != 0)
			{
				Session["IsSpecialExist"] = "1";
				ok.Text = "修 改";
                ok.Enabled = MenuPurviewData.CanEdit;

                IsAnonymity.SelectedValue = ds.Tables["table"].Rows[0]["IsAnonymity"].ToString();
                restrictMode.SelectedValue = ds.Tables["table"].Rows[0]["restrictMode"].ToString();
                if (restrictMode.SelectedValue == "0")
                {
                    objectlabel.Visible = false;
                    restrictObject.Visible = false;
                    Time.Visible = false;
                    restrictDays.Visible = false;
                    day2.Visible = false;
                    RequiredFieldValidator3.Enabled = false;
                    restrictDaysva.Enabled = false;

                }
                else
                {
                    // restrictTime is stored in hours. A whole number of days is shown in days,
                    // with day2 set to "1": 48 gives "2". Any other value is shown as raw hours,
                    // with day2 set to "2": 30 gives "30". Negative values are shown as 0.
                    int restrictTime = Convert.ToInt32(ds.Tables["table"].Rows[0]["restrictTime"].ToString());
                    if (restrictTime < 0) restrictTime = 0;
                    if (restrictTime % 24 == 0)
                    {
                        day2.SelectedValue = "1";
                        restrictDays.Text = Convert.ToString(restrictTime / 24);
                    }
                    else
                    {
                        day2.SelectedValue = "2";
                        restrictDays.Text = Convert.ToString(restrictTime);
                    }
                    objectlabel.Visible = true;
                    restrictObject.Visible = true;
                    if (restrictMode.SelectedValue == "2")
                    {
                        Time.Visible = true;
                        restrictDays.Visible = true;
                        day2.Visible = true;
                        RequiredFieldValidator3.Enabled = true;
                        restrictDaysva.Enabled = true;
                    }
                    else
                    {
                        Time.Visible = false;
                        restrictDays.Visible = false;
                        day2.Visible = false;
                        RequiredFieldValidator3.Enabled = false;
                        restrictDaysva.Enabled = false;
                    }

                    // A stored restrictObject of "0" is shown as the "2" choice.
                    if (ds.Tables["table"].Rows[0]["restrictObject"].ToString() != "0")
                    {
                        restrictObject.SelectedValue = ds.Tables["table"].Rows[0]["restrictObject"].ToString();
                    }
                    else
                    {
                        restrictObject.SelectedValue = "2";
                    }
                }

                IsVerify.SelectedValue = ds.Tables["table"].Rows[0]["IsVerify"].ToString();
                IsShow.Checked = Convert.ToInt32(ds.Tables["table"].Rows[0]["IsShow"].ToString()) == 1 ? true : false;
                IsShowNumber.Checked = Convert.ToInt32(ds.Tables["table"].Rows[0]["IsShowNumber"].ToString()) == 1 ? true : false;

                // validDays uses -1 and 0 as special values, which map to dropdown choices 1 and 2
                // with the day count hidden. Any other value is a day count shown in Days under
                // choice 3. ok_Click applies the reverse mapping.
                switch (ds.Tables["table"].Rows[0]["validDays"].ToString())
                {
                    case "-1":
                        Days.Visible = false;
                        RequiredFieldValidator2.Visible = false;
                        day.Visible = false;
                        validDays.SelectedValue = "1";
                        break;
                    case "0":
                        Days.Visible = false;
                        RequiredFieldValidator2.Visible = false;
                        day.Visible = false;
                        validDays.SelectedValue = "2";
                        break;
                    default:
                        Days.Visible = true;
                        RequiredFieldValidator2.Visible = true;
                        day.Visible = true;

                        Days.Text = ds.Tables["table"].Rows[0]["validDays"].ToString();
                        validDays.SelectedValue = "3";
                        break;
                }
				
				title.Text = ds.Tables["table"].Rows[0]["questionnaireSpecialName"].ToString();
				add.Visible = true;

                add.Enabled = MenuPurviewData.CanAdd;
			}
			else
			{
				Session["IsSpecialExist"] = "0";
				ok.Text = "添 加";
                ok.Enabled = MenuPurviewData.CanAdd;

				title.Text = "";
				// Ensures the restriction field holds a number before any day/hour conversion or
				// save reads it.
				if(restrictDays.Text == "")
					restrictDays.Text = "0";
				add.Visible = false;

				Days.Visible = false;
				day.Visible = false;				 
				
			}
			GetData gd1 = new GetData();
			DataSet ds2 = new DataSet();
			ds2 = gd1.WebResearQuestionByBigClassId(ResearId);
			linkGrid.DataSource = ds2;
			// VirtualItemCount is set after binding to the total row count. delRow and
			// update_Click use it on later postbacks to choose which page to show.
			linkGrid.PageSize =  Config.pageSize;
			linkGrid.DataBind();
			linkGrid.VirtualItemCount = ds2.Tables[0].Rows.Count;
			// Cell 3 holds the question type code and cell 4 the required flag. Both are replaced
			// with display text: 1/2/3 become single choice, multiple choice and fill-in, and 0/1
			// become no/yes. The edit command maps these labels back, so the two mappings must
			// stay in step.
			foreach(DataGridItem dgi in linkGrid.Items)
			{
				switch(dgi.Cells[3].Text.Trim())
				{
					case "1":
						dgi.Cells[3].Text = "单选";
						break;
					case "2":
						dgi.Cells[3].Text = "多选";
						break;
					case "3":
						dgi.Cells[3].Text = "填空";
						break;
				}

				switch(dgi.Cells[4].Text.Trim())
				{
					case "0":
						dgi.Cells[4].Text = "否";
						break;
					case "1":
						dgi.Cells[4].Text = "是";
						break;
				}

                LinkButton l = (LinkButton)dgi.FindControl("edit");
                LinkButton l2 = (LinkButton)dgi.FindControl("del");

                l.Enabled = MenuPurviewData.CanEdit;
                l2.Enabled = MenuPurviewData.CanDelete;
			}
		}

		/// <summary>
		/// Builds the breadcrumb recursively from the given menu up to the root. Column 1 of the
		/// menu row is used as the parent id and column 2 as the name. Example: menu 7 has parent
		/// 3, and menu 3 has parent 0. This gives menuSet[0]=name of 7, menuSet[1]=name of 3 and
		/// menuNum=1.
		/// </summary>
		private void menuNavBuild(int pkId)
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.MenuByPkId(pkId,1000000);
			int parentId =  Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			if(parentId==0)
				return;
			else
			{
				menuNum ++;
				menuNavBuild(parentId);
			}		
		}

		/// <summary>
		/// Reverses the leaf-to-root names so the list reads root first. With the example above,
		/// menuSetDis becomes [name of 3, name of 7]. Each item's menuName label is then set from
		/// the same array.
		/// </summary>
		private void menuNavDataBind()
		{
			menuSet = new string[20];
			menuNavBuild(menuId);
			string[] menuSetDis = new string[menuNum + 1];
			int i;
			for(i=0; i<menuNum + 1; i++)
				menuSetDis[i] = menuSet[menuNum - i];
			menuNav.DataSource = menuSetDis;
			menuNav.DataBind();
			int j = 0;
			foreach(DataListItem dli in menuNav.Items)
			{
				Label tmpLabel = (Label)dli.FindControl("menuName");
				tmpLabel.Text = menuSetDis[j];
				j ++;
			}
		}
		
		protected void add_Click(object sender, System.EventArgs e)
		{
			// Opens the inline edit row in add mode. update_Click uses the button text to tell add
			// from modify.
			trEdit.Visible = true;
			update.Text = "添 加";
		}

		/// <summary>
		/// 保存行
		/// </summary>
		/// <param name="RowId"></param>
		private void saveRow(int RowId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ModifyData md = new ModifyData();
			ds = gd.WebResearByPkId(RowId);
			DataRow dr;
			if(RowId == 0)
			{
				dr = ds.Tables["table"].NewRow();
				dr["pkId"] = 0;
				dr["questionnaireSpecialId"] = this.ResearId;
				dr["optionsCount"] = 0;
			}
			else
			{
				dr = ds.Tables["table"].Rows[0];
			}
			dr["questionName"] = txtName.Text.Trim();
			// Dropdown values that are not listed leave the column unchanged on an existing row
			// and unset on a new one.
			switch(ddlAllowNull.SelectedValue)
			{
				case "1":
					dr["NotNull"] = 1;
					break;
				case "0":
					dr["NotNull"] = 0;
					break;
			}
			switch(ddlType.SelectedValue)
			{
				case "radio":
					dr["optionsType"] = 1;
					break;
				case "check":
					dr["optionsType"] = 2;
					break;
				case "text":
					dr["optionsType"] = 3;
					break;
			}
			md.WebResear(dr);

		}

		/// <summary>
		/// Deletes a question and logs the result. After a failure it returns without changing the
		/// page, and the caller still rebinds. After success it moves to the last page, or to the
		/// one before it when the deleted row was alone on the last page. Example: page size 10 and
		/// 21 rows (3 pages) gives page index 1.
		/// </summary>
		private void delRow(int pkId, string name)
		{
			try
			{
				DeleteData dd = new DeleteData();
				dd.WebResear(pkId);
				this.SetOperationLog("问卷调查管理：删除问题", "操作成功", "删除问题：" + name);
			}
			catch(Exception ex)
			{
				this.SetOperationLog("问卷调查管理：删除问题", "操作失败", ex.Message);
				return;
			}
			if(linkGrid.VirtualItemCount % linkGrid.PageSize == 1 && linkGrid.VirtualItemCount != 1)
			{
				linkGrid.CurrentPageIndex = linkGrid.PageCount - 2;

			}
			else
			{
				linkGrid.CurrentPageIndex = linkGrid.PageCount - 1;
			}
		}
		
		private void linkGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int tmp = 0;
			switch(e.CommandName)
			{
                case "edit":
					// Edit fills the inline row from the grid cells, not from the database. The
					// key is kept in ViewState so update_Click can save the same row on the next
					// postback.
					tmp = Convert.ToInt32(e.Item.Cells[0].Text);
					this.ViewState["pkId"] = tmp;
					trEdit.Visible = true;
					txtName.Text = e.Item.Cells[1].Text.Trim();
					switch(e.Item.Cells[3].Text.Trim())
					{
						case "单选":
							ddlType.SelectedValue = "radio";
							break;
						case "多选":
							ddlType.SelectedValue = "check";
							break;
						case "填空":
							ddlType.SelectedValue = "text";
							break;
					}
					switch(e.Item.Cells[4].Text.Trim())
					{
						case "是":
							ddlAllowNull.SelectedValue = "1";
							break;
						case "否":
							ddlAllowNull.SelectedValue = "0";
							break;
					}
					update.Text = "修 改";
					break;
				case "del":
					tmp = Convert.ToInt32(e.Item.Cells[0].Text);
					delRow(tmp, e.Item.Cells[1].Text.Trim());
					this.linkGridDataBind();
					break;
				case "AddOptions":
					tmp = Convert.ToInt32(e.Item.Cells[0].Text);
					// The options page gets type=1 for fill-in questions and 0 for choice
					// questions. menuId is passed from the raw query string.
					Response.Redirect(PathPrefix + "user/manageWebResearOptions.aspx?pkId=" + tmp 
						+ "&menuId=" + Request.QueryString[1] + "&ResearId=" + this.ResearId
						+ "&bigClassPkId=" + this.bigClassPkId + "&type=" + (e.Item.Cells[3].Text.Trim() == "填空" ? 1 : 0));
					break;
				case "VoteReview":
					tmp = Convert.ToInt32(e.Item.Cells[0].Text);
					Response.Redirect(PathPrefix + "user/VoteReview.aspx?questionId=" + tmp 
						+ "&menuId=" + Request.QueryString[1] + "&researId=" + this.ResearId
						+ "&bigClassId=" + this.bigClassPkId);
					break;
			}	
		}

		/// <summary>
		/// The grid uses built-in paging, so the full data set is rebound each time the page index
		/// changes.
		/// </summary>
		private void linkGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			linkGrid.CurrentPageIndex = e.NewPageIndex;
			linkGridDataBind();

		}		
		/// <summary>
		/// Adds or updates the questionnaire settings, chosen by the Session flag set during the
		/// last bind. The title is saved lowercased and trimmed. A failure is logged and returns
		/// without the success alert or a rebind.
		/// </summary>
		protected void ok_Click(object sender, System.EventArgs e)
		{
			if(title.Text == "")
			{
				string errScript = "<script>alert(\""+"调查主题不能为空！"+"\")</script>";
				Response.Write(errScript);
				return;
			}
			DateTime nowDate = new DateTime();
			nowDate = DateTime.Now;

            // Reverses the validDays mapping made when binding: choice 1 saves -1, choice 2 saves
            // 0, and choice 3 saves the number typed in Days.
            if (Session["IsSpecialExist"].ToString() == "1")	//主题存在
			{
				ModifyData md = new ModifyData();
				int tmpValidDays = 0;
				switch(validDays.SelectedValue)
				{
					case "1":
						tmpValidDays = -1;
						break;
					case "2":
						tmpValidDays = 0;
						break;
					case "3":
						tmpValidDays = Convert.ToInt32(Days.Text.Trim());
						break;
				}
				try
				{
                    // The restriction time is -1 when its field is hidden. Otherwise it is saved
                    // in hours: the hours choice saves the number as typed, and the days choice
                    // multiplies it by 24, so 3 days saves 72. A hidden restrictMode is saved as
                    // mode 2.
                    md.WebResear(nowDate, tmpValidDays, Convert.ToInt32(this.IsAnonymity.SelectedValue), Convert.ToInt32(restrictObject.SelectedValue),
                        Convert.ToInt32(!restrictMode.Visible ? "2" : restrictMode.SelectedValue), !restrictDays.Visible ? Convert.ToInt32("-1") : (day2.SelectedValue=="2" ? Convert.ToInt32(restrictDays.Text.Trim()) : Convert.ToInt32(restrictDays.Text.Trim()) * 24), Convert.ToInt32(this.IsVerify.SelectedValue), title.Text.ToLower().Trim(), this.ResearId, (IsShow.Checked == true) ? 1 : 0, (IsShowNumber.Checked == true) ? 1 : 0);
					this.SetOperationLog("问卷调查管理：修改主题", "操作成功", "修改主题：" + title.Text.ToLower().Trim());
				}
				catch(Exception ex)
				{
					this.SetOperationLog("问卷调查管理：修改主题", "操作失败", ex.Message);
					return;
				}
				string errScript = "<script>alert(\""+"调查主题修改成功！"+"\")</script>";
				Response.Write(errScript);
				this.linkGridDataBind();
			}
            else if (Session["IsSpecialExist"].ToString() == "0")
			{
				ModifyData md = new ModifyData();
				int tmpValidDays = 0;
				switch(validDays.SelectedValue)
				{
					case "1":
						tmpValidDays = -1;
						break;
					case "2":
						tmpValidDays = 0;
						break;
					case "3":
						tmpValidDays = Convert.ToInt32(Days.Text.Trim());
						break;
				}
				try
				{
                    // Same argument rules as the update branch above, but this call creates the
                    // record. The rebind that follows then finds the record and sets the Session
                    // flag to "1".
                    md.WebResearAdd(nowDate, tmpValidDays, Convert.ToInt32(this.IsAnonymity.SelectedValue), Convert.ToInt32(restrictObject.SelectedValue),
                        Convert.ToInt32(!restrictMode.Visible ? "2" : restrictMode.SelectedValue), !restrictDays.Visible ? Convert.ToInt32("-1") : (day2.SelectedValue == "2" ? Convert.ToInt32(restrictDays.Text.Trim()) : Convert.ToInt32(restrictDays.Text.Trim()) * 24), Convert.ToInt32(this.IsVerify.SelectedValue), title.Text.ToLower().Trim(), this.ResearId, (IsShow.Checked == true) ? 1 : 0, (IsShowNumber.Checked == true) ? 1 : 0);
					this.SetOperationLog("问卷调查管理：添加主题", "操作成功", "添加主题：" + title.Text.ToLower().Trim());
				}
				catch(Exception ex)
				{
					this.SetOperationLog("问卷调查管理：添加主题", "操作失败", ex.Message);
					return;
				}
				string errScript = "<script>alert(\""+"调查主题添加成功！"+"\")</script>";
				Response.Write(errScript);
				this.linkGridDataBind();
			}
		}

		/// <summary>
		/// Saves the inline edit row, in add or modify mode depending on the button text. Before
		/// rebinding it picks the page that will show the new row. Example: page size 10 with 20
		/// rows gives PageCount 2, so the new 21st row goes to index 2, a page that only exists
		/// once the grid is rebound.
		/// </summary>
		protected void update_Click(object sender, System.EventArgs e)
		{
			if(update.Text == "添 加")
			{
				try
				{
					saveRow(0);
					if(linkGrid.VirtualItemCount % linkGrid.PageSize == 0 && linkGrid.VirtualItemCount != 0)
					{
						linkGrid.CurrentPageIndex = linkGrid.PageCount;
					}
					else
					{
						linkGrid.CurrentPageIndex = linkGrid.PageCount - 1;
					}
					this.SetOperationLog("问卷调查管理：添加问题", "操作成功", "添加问题：" + txtName.Text.Trim());
				}
				catch(Exception ex)
				{
					this.SetOperationLog("问卷调查管理：添加问题", "操作失败", ex.Message);
					return;
				}
			}
			else
			{
				try
				{
					// The key was stored in ViewState by the edit command. After saving, the
					// button goes back to add mode.
					saveRow(Convert.ToInt32(this.ViewState["pkId"].ToString()));
					this.SetOperationLog("问卷调查管理：修改问题", "操作成功", "修改问题：" + txtName.Text.Trim());
				}
				catch(Exception ex)
				{
					this.SetOperationLog("问卷调查管理：修改问题", "操作失败", ex.Message);
					return;
				}
				update.Text = "添 加";
			}
			// Clears and hides the edit row only after a successful save; failures return earlier
			// so the user's input stays.
			txtName.Text = "";
			linkGridDataBind();
			trEdit.Visible = false;
		}

		protected void linkGrid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Shows the day-count input and its validator only for choice 3, the numeric-days option.
		/// </summary>
		protected void validDays_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (validDays.SelectedValue == "1")
			{
				Days.Visible = false;
				RequiredFieldValidator2.Visible = false;
				day.Visible = false;
			}
			else if (validDays.SelectedValue == "2")
			{
				Days.Visible = false;
				RequiredFieldValidator2.Visible = false;
				day.Visible = false;
			}
			else if (validDays.SelectedValue == "3")
			{
				Days.Visible = true;
				RequiredFieldValidator2.Visible = true;
				day.Visible = true;
			}
		}

		protected void Cancel_Click(object sender, System.EventArgs e)
		{
			trEdit.Visible = false;
		}

		/// <summary>
		/// Switches the restriction value between hours ("2") and days ("1"). Text that does not
		/// parse is treated as 0. Hours become days only when they divide evenly: 48 becomes 2, but
		/// 36 keeps hours and puts the selection back to "2". Days become hours by multiplying by
		/// 24.
		/// </summary>
		protected void day2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (restrictDays.Text == "")
			{
				return;
			}
			int days = 0;
			if (day2.SelectedValue == "1")
			{//由小时转换到天
				try
				{
					days = Convert.ToInt32(restrictDays.Text.Trim());
				}
				catch (Exception )
				{
					days = 0;
				}
				if (days % 24 == 0)
				{
					restrictDays.Text = Convert.ToString(days / 24);
				}
				else
				{
					day2.SelectedValue = "2";
				}
			}
			else if (day2.SelectedValue == "2")
			{//由天转换到小时
				try
				{
					days = Convert.ToInt32(restrictDays.Text.Trim());
				}
				catch (Exception )
				{
					days = 0;
				}
				restrictDays.Text = Convert.ToString(days * 24);
			}

		}

		/// <summary>
		/// Mode 0 hides every restriction control. Mode 1 shows only the restricted object. Mode 2
		/// also shows the time field and turns on its validators, so the time is only required in
		/// mode 2.
		/// </summary>
		protected void restrictMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (restrictMode.SelectedValue == "0")
			{
				objectlabel.Visible = false;
				restrictObject.Visible = false;
				Time.Visible = false;
				restrictDays.Visible = false;
				day2.Visible = false;
				RequiredFieldValidator3.Enabled = false;
				restrictDaysva.Enabled = false;
			}
			else if (restrictMode.SelectedValue == "1")
			{
				objectlabel.Visible = true;
				restrictObject.Visible = true;
				Time.Visible = false;
				restrictDays.Visible = false;
				day2.Visible = false;
				RequiredFieldValidator3.Enabled = false;
				restrictDaysva.Enabled = false;
			}
			else if (restrictMode.SelectedValue == "2")
			{
				objectlabel.Visible = true;
				restrictObject.Visible = true;
				Time.Visible = true;
				restrictDays.Visible = true;
				day2.Visible = true;
				RequiredFieldValidator3.Enabled = true;
				restrictDaysva.Enabled = true;
			}
		}

		protected void BackToResear_Click(object sender, System.EventArgs e)
		{
			// Returns to the survey list by a relative URL, passing bigClassPkId as the type key.
			Response.Redirect("manageWebResear.aspx?type=" + this.bigClassPkId + "&menuId=" + this.menuId);
		}
    }
}
