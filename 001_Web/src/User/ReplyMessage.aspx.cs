/*
 * Adds a message-board entry or, in reply mode, lets a manager answer an existing one. Page_Load
 * runs init to load the user's details and grade list, then picks a mode. With the edit flag and
 * at least three query values, it checks the edit right, loads the record through EditMessageBoard
 * and shows the reply panel; otherwise it applies the board's suspend and anonymity settings.
 * Save_Click repeats the same mode test and calls SaveRow with the record id or 0; SaveRow fills a
 * row, stores it through ModifyData.MessageBoard, sends mail on reply and redirects. Several
 * properties query the database or the query string on every read.
 */
namespace web.User
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	using Common;

	public class replymessage : UserPageBase
	{
        #region 成员
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.TextBox AuthorTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox name;
        protected System.Web.UI.WebControls.RadioButtonList Sex;
        protected System.Web.UI.WebControls.TextBox TelTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox EmailTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox HomePageTextBox;
        protected System.Web.UI.WebControls.DropDownList grade;
        protected System.Web.UI.WebControls.DropDownList gate;
        protected System.Web.UI.WebControls.CheckBox isTop;
        protected System.Web.UI.WebControls.Label IpLabel;
        protected System.Web.UI.WebControls.TextBox TitleTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.TextBox ContentTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.CheckBox IsSecrecy;
        protected System.Web.UI.WebControls.Panel RePanel;
        protected System.Web.UI.WebControls.TextBox ReContentTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator6;
        protected System.Web.UI.WebControls.Button Save;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

		#endregion
		
		#region  页面载入

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			// Only the first request sets up the form, and the mode test here must stay identical
			// to the one in Save_Click.
			if (!Page.IsPostBack)
			{
				init();
				Save.Text = "添 加";
				// In reply mode, a non-manager's comma-separated authority parameter must contain
				// the MD5 hash (uppercase hex from HashPasswordForStoringInConfigFile) of
				// "hasEditRightsOn" plus the class id; otherwise the browser is sent back and the
				// response ends.
				if (edit && Request.QueryString.Count >= 3)
				{
					//如果没有编辑权限
					if(!IsManage && Array.IndexOf(this.Authority.Split(','), System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + this.BigClassId.ToString(), "MD5")) < 0)
					{
						this.alert("警告，你没有权限!");
						Response.Write("<script>history.back()</script>");
						Response.End();
					}
                               
					// The secrecy choice cannot be changed while replying.
					IsSecrecy.Enabled = false;					
					EditMessageBoard();
					RePanel.Visible = true;
					Save.Text = "回 复";

				}
				else
				{
                    // Non-managers cannot see the poster's IP or choose the grade and gate.
                    if (!IsManage)
                    {
                        //如果不是编辑责任人
                        IpLabel.Visible = false;
                        gate.Enabled = false;
                        grade.Enabled = false;
                    }

                    //获取留言本参数
                    DataSet ds1 = new DataAccess.GetData().MessageBoardProperty();

                    // A suspended board sends the visitor back before the form can be used.
                    if (ds1.Tables["table"].Rows[0]["suspendUseMessageBoard"].ToString() == "1")
                    {
                        alert("留言功能已经暂停!");
                        Response.Write("<script>history.back();</script>");
                        Response.End();
                    }

				}
				
                
                // Unless TopRight is 1, the pin box stays disabled in both modes.
                if (TopRight != 1)
				{
					isTop.Enabled = false;
				}

			}
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		private void init()
		{
            DataSet ds  = new DataSet();
            ds = new DataAccess.GetData().UsersByPkId(UserId);
           
            new DataAccess.GetData();
            DataSet dsGrade = new DataSet();
			DataAccess.GetData gd = new DataAccess.GetData();

            dsGrade = gd.Grade();
            DataView dv = new DataView();
            dv.Table = dsGrade.Tables["table"];
            // Only grades whose pkId is at most the user's own GradeId are offered.
            dv.RowFilter = "pkId<=" + GradeId;
            this.grade.DataSource = dv;
            this.grade.DataBind();
            // Binds the whole page, including any data-binding expressions in the markup.
            this.DataBind();

            //匿名登录属性
            DataSet ds1 = new DataAccess.GetData().MessageBoardProperty();
            // A UserId of 0 is an anonymous visitor, who is turned away when allowAnonymityAppear
            // is "0"; the secrecy box then follows isAllowAnonymityAppearSecrecy.
            if (UserId == 0)
            {
                if (ds1.Tables["table"].Rows[0]["allowAnonymityAppear"].ToString() == "0")
                {
                    alert("抱歉，匿名用户不能发布留言，请先登录!");
                    Response.Write("<script>history.back();</script>");
                    Response.End();
                }
                if (ds1.Tables["table"].Rows[0]["isAllowAnonymityAppearSecrecy"].ToString() == "1")
                {
                    IsSecrecy.Enabled = true;
                }
                else
                {
		            IsSecrecy.Enabled = false;
                }
            }

            // The contact fields are prefilled only when exactly one user row matches UserId.
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                this.AuthorTextBox.Text = dr["fullName"].ToString();
                this.name.Text = dr["username"].ToString();
                this.Sex.SelectedValue = dr["sex"].ToString();
                this.TelTextBox.Text = dr["tel"].ToString();
                this.EmailTextBox.Text = dr["email"].ToString();
            }

		}
		
		#endregion


		#region Web Form 设计器生成的代码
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

		}
		#endregion

        #region 按钮响应
		protected void Save_Click(object sender, System.EventArgs e)
		{
            // Reply mode updates the record named by PkId, and the other mode passes 0 to create a
            // new message.
            if (edit && Request.QueryString.Count >= 3)
            {
                SaveRow(PkId);
            }
            else
            {
                SaveRow(0);
			}
			
			RubbishFileNames = "";
		}
		#endregion


       #region 方法

		/// <summary>
		/// 保存数据
		/// </summary>
		/// <param name="pkId">记录编号</param>
		private void SaveRow(int pkId)
		{
			DataAccess.GetData gd = new DataAccess.GetData();
			DataSet ds = new DataSet();
			DataAccess.ModifyData md = new DataAccess.ModifyData();
			
			// For pkId 0, the returned table supplies the columns that NewRow uses for the new
			// record.
			ds = gd.MessageBoardByPkId(pkId,this.GradeId,backGateId);

			DataRow dr;
			string name="";
			
			if (pkId == 0)
			{
				//生成新数据
				dr = ds.Tables["table"].NewRow();
				dr["pkId"] = 0;
				// checked comes from the Checked property: 0 when the board audits this kind of
				// poster, otherwise 1.
				dr["checked"] = Checked;
				dr["click"] = 0;
				dr["MenuId"] = MenuId;
				dr["bigClassId"] = this.BigClassId;
				dr["updateTime"] = System.DateTime.Now;
				dr["updateIp"] = Request.UserHostAddress.ToString();
				next = Request.Url.ToString(); 
				// The account name falls back to the author box when the user-name box is empty,
				// and it is used to look up a registered user for secret messages.
				if (this.name.Text.Trim().Equals(string.Empty))
				{
					name = AuthorTextBox.Text.Trim();
				}
				else
				{
					name = this.name.Text.Trim();
				}
				// A secret message from someone with no matching registered user (name and email
				// must both match) gets a random 8-character viewing name and a 6-character
				// password; a matching user's own credentials are reused instead. Each call to
				// IsUser runs a new query.
				if (IsSecrecy.Checked && IsUser(name,EmailTextBox.Text.Trim())==null)
				{
					dr["username"] = webBase.ConvertString.RndString(8);
					dr["password"] = webBase.ConvertString.RndString(6);

				}
                else if (IsSecrecy.Checked && IsUser(name, EmailTextBox.Text.Trim()) != null)
				{
					dr["username"] = IsUser(name,EmailTextBox.Text.Trim())["userName"].ToString();
					dr["password"] = IsUser(name,EmailTextBox.Text.Trim())["password"].ToString();
				}

				//操作日志管理
				SetOperationLog("留言本管理：新增留言","操作成功","新增留言：" + TitleTextBox.Text);

			}
			else
			{
				int rowsCount =  ds.Tables["table"].Rows.Count;
				// Reply mode edits the first row found, and an empty result makes Rows[0] throw.
				dr = ds.Tables["table"].Rows[0];
				dr["reContent"] = ReContentTextBox.Text;
				// retime is set only while empty, so later edits keep the time of the first reply.
				if (dr["retime"].ToString().Equals(string.Empty))
				{
					dr["retime"] = System.DateTime.Now;
				}

				// An anonymous page user whose session holds AccountId is credited to that
				// account.
				if (this.UserId == 0 && Session["AccountId"] != null)
				{
					dr["userId"] = Convert.ToInt32(Session["AccountId"].ToString());
				}
				else
				{
					dr["userId"] = this.UserId;
				}
					

					
				// Replied messages are stored with checked set to 0.
				dr["checked"] = 0;
				string email = EmailTextBox.Text.Trim();
				string titleForEmail = webBase.Config.siteName + "管理员已经回复您的留言！";
				// The mail body uses the author already stored on the row, because the text-box
				// value is written only further down; the mail goes to the address in the email
				// box.
				string bodyForEmail = "亲爱的“" + dr["author"].ToString() + "”：<br>　　您在" + webBase.Config.siteName + "上的留言信息已经回复，请登录查看。请继续支持本站的发展，谢谢！！<br>";

				sendMail(email, titleForEmail, bodyForEmail);

				//操作日志管理
				SetOperationLog("留言本管理：编辑留言","操作成功","编辑留言：" + TitleTextBox.Text);

			}

			// These form values are written in both modes and overwrite what the record held.
			dr["author"] = this.AuthorTextBox.Text.Trim();
			dr["sex"] = this.Sex.SelectedValue;
			dr["tel"] = this.TelTextBox.Text.Trim();
			dr["email"] = this.EmailTextBox.Text.Trim();
			dr["homepage"] = this.HomePageTextBox.Text.Trim();
			dr["title"] = this.TitleTextBox.Text.Trim();
			dr["content"] = this.ContentTextBox.Text.Trim();
			dr["isSecrecy"] = IsSecrecy.Checked?1:0;
			dr["isTop"] = isTop.Checked?1:0;
			dr["gradeId"] = grade.SelectedValue;
			dr["gate"] = gate.SelectedValue;

			md.MessageBoard(dr);
			
			// Only a new secret message shows viewing details: random credentials for guests, or a
			// note to use the registered account.
			if (IsSecrecy.Checked && pkId == 0)
			{
                if (IsUser(name, EmailTextBox.Text.Trim()) == null)
                {
                    alert("您的信息已保密，请记录以下信息!!!!\\r\\n准备好后请按[确定]继续....!");
                    alert("谢谢您的关注，留言已添加，管理员会尽快处理!\\r\\n我们已按您的要求将信息保密，请记录以下信息：\\r\\n\\r\\n查看编号：" + dr["username"].ToString() + "\\r\\n查看密码：" + dr["password"].ToString() + "\\r\\n\\r\\n管理员答复后，请用以上信息登录查看");
                }
                else
                {
                    alert("您的信息已保密，请记录以下信息!!!!\\r\\n准备好后请按[确定]继续....!");
                    alert("谢谢您的关注，留言已添加，管理员会尽快处理!\\r\\n我们已按您的要求将信息保密，由于您是注册用户，管理员答复后，请您在保密留言查看中输入您的用户帐号进行查看");
                }
			}
			
			alert("留言回复成功");
			// Navigates by script to messageForwardShow.aspx, appending the query kept in
			// Session["backUrl"].
			Response.Write("<script>window.location.href=\"messageForwardShow.aspx?" + Session["backUrl"] + "\"</script>");
		}
		

		/// <summary>
		/// 读取数据
		/// </summary>
		private void EditMessageBoard()
		{
			DataAccess.GetData gd = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = gd.MessageBoardByPkId(this.PkId,GradeId,backGateId);
			
			// The form is filled only when exactly one record matches.
			if (ds.Tables["table"].Rows.Count == 1)
			{

				DataRow dr = ds.Tables["table"].Rows[0];

				this.dropDown(grade, dr["gradeId"].ToString());
				// The stored gate value is used as a list position, so gate values must match the
				// order of the gate items.
				gate.SelectedIndex = Convert.ToInt32(dr["gate"]);
				
				this.AuthorTextBox.Text = dr["author"].ToString();
				this.Sex.SelectedValue = dr["sex"].ToString();
				this.TelTextBox.Text = dr["tel"].ToString();
				this.EmailTextBox.Text = dr["email"].ToString();
				this.HomePageTextBox.Text = dr["homePage"].ToString();
				this.TitleTextBox.Text = dr["title"].ToString();
				this.ContentTextBox.Text = dr["Content"].ToString();
				this.ReContentTextBox.Text = dr["reContent"].ToString();
				
				
				// The check boxes are only ever set to true here, and they start unchecked on the
				// first load.
				if (dr["isTop"].ToString().Equals("1"))
				{
					isTop.Checked = true;
				}
				if (dr["isSecrecy"].ToString().Equals("1"))
				{
					IsSecrecy.Checked = true;
				}

				this.IpLabel.Text = "留言者IP：" + dr["updateIp"].ToString();
				
			}
		}
        
		//获取传入栏目编号
		private int BigClassId
		{
			get
			{
				// Taken from the first query value by position, whatever its key; a missing or
				// non-numeric value throws.
				return Convert.ToInt32(Request.QueryString[0]);
			}
		}

		//获取传入栏目标记序号
		private int MenuId
		{
			get
			{
				try
				{
					// Taken from the second query value by position, with 0 when it is missing or
					// not a number.
					return Convert.ToInt32(Request.QueryString[1]);
				}
				catch
				{
					return 0;
				}
			}
		}

		//获取传入的记录数
		private int PkId
		{
			get
			{
				//如果传入记录数
				if (Request.QueryString["pkId"] != null)
				{
					// A pkId that is present but not numeric throws.
					return Convert.ToInt32(Request.QueryString["pkId"]);
				}
				else
				{
					return 0;
				}
			}
		}
		public int IsAskAnswer
		{
			get
			{
				//如果传入记录数
				if (Request.QueryString["IsAskAnswer"] != null)
				{
					return Convert.ToInt32(Request.QueryString["IsAskAnswer"]);
				}
				else
				{
					return 0;
				}
			}
		}

		//获取稿件读者权限编号
		private int GradePkId
		{
			get
			{
				return 1;
			}
		}

		//栏目对应的工作流序号
		private int Gate
		{
			get
			{
				DataSet ds = new DataAccess.GetData().MenuById(MenuId);

				try
				{
					// Returns 0 when the menu has no row or no numeric gate.
					return Convert.ToInt32(ds.Tables["table"].Rows[0]["gate"].ToString());
				}
				catch
				{
					return 0;
				}
			}
		}

		//判断是否需要审核
		private int Checked
		{
			get
			{

				DataSet ds = new DataAccess.GetData().MessageBoardProperty();
				DataRow dr = ds.Tables["table"].Rows[0];
				// The audit flag is chosen by UserId (anonymous or registered); a flag of "1"
				// yields 0 so the message waits for review, and anything else yields 1.
				if (this.UserId == 0)
				{
					if (dr["isAnonymityAuditing"].ToString().Equals("1"))
					{
						return 0;
					}
					else
					{
						return 1;
					}
				}
				else
				{
					if (dr["isRegisterAuditing"].ToString().Equals("1"))
					{
						return 0;
					}
					else
					{
						return 1;
					}
				}
				
			}
		}

		private DataRow IsUser(string name,string email)
		{
			DataSet ds = new DataAccess.GetData().UsersByName(name);
			// A registered user counts only when exactly one account has the name and its email
			// equals the given one exactly, including case.
			if (ds.Tables["table"].Rows.Count == 1)
			{
				if (ds.Tables["table"].Rows[0]["email"].ToString() == email)
				{
					return ds.Tables["table"].Rows[0];
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 当前用户是否是本栏目的信息维护者，或者是否维护选定的栏目
		/// </summary>
		private bool IsManage
		{
			get
			{
				// Each read runs a query and returns true when any assignment links the user to
				// the class.
				DataSet ds = new DataAccess.GetData().ModuleAssignByUsersIdAndBigClassId(UserId,BigClassId);

				if (ds.Tables["table"].Rows.Count != 0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		//获取当前用户的权限类型
		public string Authority
		{
			get
			{
				try
				{
					// A missing authority parameter yields an empty string, which contains no
					// hash.
					return Request.QueryString["authority"].ToString();
				}
				catch(Exception)
				{
					return "";
				}
			}
		}
		#endregion
	}
}
