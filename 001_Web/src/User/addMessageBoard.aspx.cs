/*
 * Code-behind for the message board page, used both to post a new message and to reply to an
 * existing one. On first load it issues a five-character verification code into session. It fills
 * the form from the user's record and applies the board settings from MessageBoardProperty, which
 * can block anonymous posts or a suspended board. Reply mode needs both the inherited edit flag
 * and at least three query parameters, and it also needs a module assignment or a matching hashed
 * right. Save_Click checks the code for new posts and calls SaveRow, which fills one row, can
 * filter sensitive words, saves it and sends the browser on to success.aspx.
 */
using System;
using System.Data;
using web;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataAccess;
using webBase;
namespace web.User
{
	/// <summary>
	/// addMessageBoard 的摘要说明。
	/// </summary>
	public class addMessageBoard : UserPageBase
	{
		protected HtmlForm Form1;
		protected web.Module.menuout MenuBack1;
		protected TextBox AuthorTextBox;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected TextBox name;
		protected RadioButtonList Sex;
		protected TextBox TelTextBox;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected TextBox EmailTextBox;
		protected RequiredFieldValidator RequiredFieldValidator3;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected TextBox HomePageTextBox;
		protected DropDownList grade;
		protected DropDownList gate;
		protected CheckBox isTop;
		protected Label IpLabel;
		protected TextBox TitleTextBox;
		protected RequiredFieldValidator RequiredFieldValidator4;
		protected TextBox ContentTextBox;
		protected RequiredFieldValidator RequiredFieldValidator5;
		protected CheckBox IsSecrecy;
		protected Panel RePanlVerifycode;
		protected TextBox UserVerifyCode;
		protected RequiredFieldValidator RequiredFieldValidator7;
		protected Label Label1;
		protected Panel RePanel;
		protected TextBox ReContentTextBox;
		protected RequiredFieldValidator Requiredfieldvalidator6;
		protected Button Save;
		protected ValidationSummary ValidationSummary1;

		private int BigClassId
		{
			// Read from position 0, whatever that parameter is called.
			get{return Convert.ToInt32(Request.QueryString[0]);}
		}
		private int MenuId
		{
			get
			{
                // A missing or non-numeric second parameter gives 0.
                try
                {
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                catch
                {
                    return 0;
                }
			}
		}
		private int PkId
		{
			get{
               // Read by name; if it is absent the result is 0, but a non-numeric value throws.
               if(Request.QueryString["pkId"]!=null)
               {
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
		private int GradePkId
		{
			get
			{
				return 1;
			}
		}
        /// <summary>
        /// Any failure, including a menu with no row, gives gate 0.
        /// </summary>
        private int Gate
        {
            get
            {
                GetData gd = new GetData();
                DataSet ds = gd.MenuById(MenuId);
                try
                {
                    return Convert.ToInt32(ds.Tables["table"].Rows[0]["gate"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
		/// <summary>
		/// The audit state for a new message. It is 0 (waiting for audit) when the matching switch
		/// is "1" and 1 otherwise. The switch is isAnonymityAuditing when UserId is 0 and
		/// isRegisterAuditing for logged-in users. The settings are queried again on every read.
		/// </summary>
		private int Checked
		{
			get
			{
				GetData gd=new GetData();
				DataSet ProDs=gd.MessageBoardProperty();
				DataRow dr=ProDs.Tables["Table"].Rows[0];
				if(UserId==0)
				{
					if(dr["isAnonymityAuditing"].ToString()=="1")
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
					if(dr["isRegisterAuditing"].ToString()=="1")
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
		/// <summary>
		/// Returns a user row only when exactly one user has this name and the stored email equals
		/// the given one exactly; otherwise null.
		/// </summary>
		private DataRow IsUser(string name, string email)
		{
			GetData gd=new GetData();
			DataSet Ds=gd.UsersByName(name);

			if(Ds.Tables["table"].Rows.Count==1)
			{
				if(Ds.Tables["table"].Rows[0]["email"].ToString()==email)
				{
					return Ds.Tables["table"].Rows[0];
				}
				
			}
			return null;
			
		}
		/// <summary>
		/// True when at least one module assignment row exists for this user and board; it queries
		/// the database on every read.
		/// </summary>
		private bool IsManage
		{
			get
			{
                GetData gd = new GetData();
				DataSet Ds=gd.ModuleAssignByUsersIdAndBigClassId(UserId,BigClassId);
				if(Ds.Tables["table"].Rows.Count!=0)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}
        /// <summary>
        /// 取得访问权限，由于登录后权限不停止的修改，所以，需要在每个页面动态取得，而绝对不可能存在于 session 里面
        /// </summary>
        public string Authority
        {
            get
            {
                // A missing parameter makes ToString throw, and that is turned into an empty
                // string.
                try
                {
                    return Request.QueryString["authority"].ToString();
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        private string AccountId
        {
            get
            {
                try
                {
                    // The session value is used first and the cookie only as a fallback; a missing
                    // cookie throws and gives an empty string.
                    object uobj = Session["AccountId"];
                    if (uobj == null)
                    {
                        uobj = Request.Cookies["AccountId"].Value;
                        if (uobj == null)
                        {
                            uobj = string.Empty;
                        }
                    }
                    return uobj.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        /// <summary>
        /// 应用系统ID
        /// </summary>
        public int ApplicationId
        {
            get
            {
                // If PPService cannot be built or read, the id is 0.
                try
                {
                    PPService serv = new PPService();
                    return serv.AppId;
                }
                catch
                {
                    return 0;
                }
            }
        }
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!Page.IsPostBack)
			{
                // A fresh code is stored on every first load; Save_Click compares the typed code
                // with this value.
                Session["verifycode"] = ConvertString.RndString(5);
				init();
				Save.Text="添 加";
                if (edit && Request.QueryString.Count >= 3)
				{
                    // Authority is a comma-separated list. The right matches when it holds the MD5
                    // hex of "hasEditRightsOn" plus BigClassId, for example the hash of
                    // "hasEditRightsOn4" for board 4.
                    if (IsManage || Array.IndexOf(Authority.Split(','), System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + BigClassId, "MD5")) >= 0)
                    {
                        //权限合格
                    }
                    else
                    {
                        base.alert("警告，你没有权限!");
                        Response.Write("<script>history.back()</script>");
                        // Response.End stops the page here, so the reply form below is never bound
                        // for a refused user.
                        Response.End();
                    }
                        // In reply mode the secrecy choice is locked and the verification panel is
                        // hidden, since Save_Click skips the code check for replies.
                        IsSecrecy.Enabled=false;
					EditMessageBoard();
					RePanel.Visible=true;
                    RePanlVerifycode.Visible=false;
					Save.Text="回 复";
				}
				else
				{
					// Non-managers posting a new message cannot see the IP label or change gate
					// and grade.
					if(!IsManage)
					{
						IpLabel.Visible=false;
						gate.Enabled=false;
						grade.Enabled=false;
					}
					GetData gd=new GetData();
					DataSet ProDs=gd.MessageBoardProperty();
					if(ProDs.Tables["table"].Rows[0]["suspendUseMessageBoard"].ToString()=="1")
					{
						base.alert(@"留言功能已经暂停!");
						Response.Write("<script>history.back();</script>");
						Response.End();
					}
				}
				// TopRight is inherited; only the value 1 lets the user set the top flag.
				if(TopRight!=1)
				{
                    isTop.Enabled = false;
			    }
            }
		}
		private void init()
		{
			DataSet Ds=new DataSet();
			Ds=new GetData().UsersByPkId(UserId);
			GetData gd=new GetData();
			DataSet ds=new DataSet();
			gd=new GetData();
			ds=gd.Grade();
			
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			// Grades are limited to the current user's GradeId, as on the other admin pages.
			dv.RowFilter ="pkId<="+GradeId;
			grade.DataSource=dv;
			grade.DataBind();
			this.DataBind();

			GetData _gd=new GetData();
			DataSet ProDs=_gd.MessageBoardProperty();
			// For anonymous users, allowAnonymityAppear "0" stops the page, and the secrecy box is
			// enabled only when isAllowAnonymityAppearSecrecy is "1".
			if(UserId==0)
			{
				if(ProDs.Tables["table"].Rows[0]["allowAnonymityAppear"].ToString()=="0")
				{
					base.alert(@"抱歉，匿名用户不能发布留言，请先登录!");
					Response.Write("<script>history.back();</script>");
					Response.End();
				}
				if(ProDs.Tables["table"].Rows[0]["isAllowAnonymityAppearSecrecy"].ToString()=="1")
				{
					IsSecrecy.Enabled=true;
				}
				else
				{
					IsSecrecy.Enabled=false;
				}
			}
			// Prefills contact fields only when exactly one user matches UserId; anonymous users
			// get empty fields.
			if(Ds.Tables["table"].Rows.Count==1)
			{
				DataRow dr=Ds.Tables["table"].Rows[0];
				AuthorTextBox.Text=dr["fullName"].ToString();
				name.Text=dr["username"].ToString();
	
				Sex.SelectedValue=dr["sex"].ToString();
				TelTextBox.Text=dr["tel"].ToString();
				EmailTextBox.Text=dr["email"].ToString();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			
		}
		#endregion

		protected void Save_Click(object sender, System.EventArgs e)
		{
            // Replies skip both the validators and the code check and go straight to SaveRow with
            // the message id.
            if (edit && Request.QueryString.Count>=3)//编辑可以不过验证码验证
			{
				SaveRow(PkId);
			}
            else if (Page.IsValid)
			{
                string UVerifyCode = (string)Session["verifycode"];
                // A missing or empty session code is reported as expired. A wrong code is cleared
                // and a new code is issued, so the next try must match the new value.
                if (UVerifyCode == null || UVerifyCode == "")
                {
                    Label1.Text = "<a href=?>" + "验证码已过期" + "</a>";
                    UserVerifyCode.Text = "";
                }
                else if (UVerifyCode != UserVerifyCode.Text)
                {
                    Label1.Text = "验证码错误";
                    UserVerifyCode.Text = "";
                    Session["verifycode"] = ConvertString.RndString(5);
                }
                else
                {
                    SaveRow(0);
                }
                
			}
			// Cleared after every click, whether or not anything was saved.
			RubbishFileNames="";
		}
		private void SaveRow(int pkId)
		{
			GetData gd=new GetData();
			DataSet Ds=new DataSet();
			ModifyData md=new ModifyData();

			// For pkId 0 this is used only for its schema, to make the new row.
			Ds=gd.MessageBoardByPkId(pkId,GradeId,backGateId);//
			
			DataRow dr;
			
			string Name="";
            if (pkId == 0)
            {
                dr = Ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
                dr["checked"] = Checked;
                dr["click"] = 0;
                dr["MenuId"] = MenuId;
                dr["bigClassId"] = BigClassId;
                dr["updateTime"] = DateTime.Now;
                dr["updateIp"] = Request.UserHostAddress.ToString();
                next = Request.Url.ToString();
                // When the username box is empty, the author name is used to match an existing
                // user.
                if (name.Text.Trim().Equals(string.Empty))
                {
                    Name = AuthorTextBox.Text.Trim();
                }
                else
                {
                    Name = name.Text.Trim();
                }
                // For a secret post with no matching user, a random 8-character username and
                // 6-character password are stored on the row and shown to the poster after saving.
                // A matching user's own credentials are copied instead.
                if (IsSecrecy.Checked && IsUser(Name, EmailTextBox.Text.Trim()) == null)
                {
                    dr["username"] = ConvertString.RndString(8);
                    dr["password"] = ConvertString.RndString(6);
                }
                else if (IsSecrecy.Checked && IsUser(Name, EmailTextBox.Text.Trim()) != null)
                {
                    dr["username"] = IsUser(Name, EmailTextBox.Text.Trim())["userName"].ToString();
                    dr["password"] = IsUser(Name, EmailTextBox.Text.Trim())["password"].ToString();
                }
                SetOperationLog("留言本管理：新增留言", "操作成功", "新增留言：" + TitleTextBox.Text);
            }
            else
            {
                int T = Ds.Tables["table"].Rows.Count;
                // A reply needs the message row to exist, or Rows[0] throws.
                dr = Ds.Tables["table"].Rows[0];
                dr["reContent"] = ReContentTextBox.Text;
                // retime records only the first reply; later replies leave it unchanged.
                if (dr["retime"].ToString() == string.Empty)
                {
                    dr["retime"] = DateTime.Now;
                }
                #region 对留言回复做修改
                // An anonymous session that still holds an AccountId records that account as the
                // replier.
                if (UserId == 0 && Session["AccountId"] != null)
                {
                    dr["userId"] = Convert.ToInt32(Session["AccountId"].ToString());//保证由当前用户回复
                }
                else
                {
                    dr["userId"] = UserId;
                }
                #endregion
                ///保密留言回复后变为已审核
                dr["checked"] = 1;
                string email = EmailTextBox.Text.Trim();
                string ReAffiche = webBase.Config.siteName + "管理员已经回复您的留言！";
                string ReContent = "亲爱的“" + dr["author"].ToString() + "”：<br>　　您在" + webBase.Config.siteName + "上的留言信息已经回复，请登录查看。请继续支持本站的发展，谢谢！！<br>";
                // The notice goes to the address currently in the email box, before the row is
                // saved.
                sendMail(email, ReAffiche, ReContent);
                SetOperationLog("留言本管理：编辑留言", "操作成功", "编辑留言：" + TitleTextBox.Text);
            }
			// These form values overwrite the row for both new messages and replies.
			dr["author"]=AuthorTextBox.Text.Trim();
			dr["sex"]=Sex.SelectedValue;
			dr["tel"]=TelTextBox.Text.Trim();
			dr["email"]=EmailTextBox.Text.Trim();
			dr["homepage"]=HomePageTextBox.Text.Trim();
			dr["title"]=TitleTextBox.Text.Trim();
			dr["content"]=ContentTextBox.Text.Trim();
			dr["isSecrecy"]=IsSecrecy.Checked==true?1:0;
			dr["isTop"]=isTop.Checked==true?1:0;
			dr["gradeId"]=grade.SelectedValue;
			dr["gate"]=gate.SelectedValue;
			#region 敏感词监测方法
			if(webBase.Config.SensitiveWordMonitorEnable)
			{
				// Title and content are filtered in turn. A match at WordLevel 3 ends the response
				// with an alert, so nothing is saved. The code needs Filter to set sensitiveWord
				// to a non-null record.
				DataAccess.Model.SensitiveWordMonitorData sensitiveWordMonitorData=DataAccess.Model.SensitiveWords.Filter(dr["title"].ToString(),dr["content"].ToString(),AccountId, Request.UserHostAddress.ToString(),"");
				if (webBase.Config.SensitiveWordMonitorPostPlatform)
				{
				   DataAccess.Model.SensitiveWords.Monitor(webBase.Config.SensitiveWordMonitorPostPlatformServiceUrl, sensitiveWordMonitorData,ApplicationId);
				}
				DataAccess.Model.SensitiveWordMonitorDataRecord sensitiveWord=null ;
				dr["title"] = DataAccess.Model.SensitiveWords.Filter(dr["title"].ToString(),sensitiveWordMonitorData,out sensitiveWord);
				if(sensitiveWord.WordLevel==3)
				{
					Response.Write("<html><head><script>alert('对不起，您发的信息中存在敏感词("+sensitiveWord.Word+")!');history.go(-1);</script></head></html>");
					Response.End();
					return ;
				}
				dr["content"] = DataAccess.Model.SensitiveWords.Filter(dr["content"].ToString(),sensitiveWordMonitorData,out sensitiveWord);
				if (sensitiveWord.WordLevel==3)
				{
					Response.Write("<html><head><script>alert('对不起，您发的信息中存在敏感词("+sensitiveWord.Word+")!');history.go(-1);</script></head></html>");
					Response.End();
					return ;
				}
			}
			#endregion

			// The row is saved before any confirmation alert is written.
			md.MessageBoard(dr);

			if (IsSecrecy.Checked && pkId == 0)
			{
				//添加了留言
                if (IsUser(Name, EmailTextBox.Text.Trim()) == null)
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
			// Checked is read again here, so message=0 tells the poster the message waits for
			// audit and 1 that it is shown.
			Response.Write("<script>location='success.aspx?message="+Checked+"'</script>");
		}
		/// <summary>
		/// Loads the message for reply. The gate index equals its stored value, and isTop and
		/// IsSecrecy are only ever set to true here.
		/// </summary>
		private void EditMessageBoard()
		{
			GetData gd=new GetData();
			DataSet Ds=new DataSet();
			
			Ds=gd.MessageBoardByPkId(PkId,GradeId,backGateId);
			if(Ds.Tables["table"].Rows.Count==1)
			{
				DataRow dr=Ds.Tables["table"].Rows[0];
                dropDown(grade, dr["gradeId"].ToString());
				gate.SelectedIndex=Convert.ToInt32(dr["gate"]);
				AuthorTextBox.Text=dr["author"].ToString();
	
				Sex.SelectedValue=dr["sex"].ToString();
				TelTextBox.Text=dr["tel"].ToString();
				EmailTextBox.Text=dr["email"].ToString();
				HomePageTextBox.Text=dr["homePage"].ToString();
				TitleTextBox.Text=dr["title"].ToString();
				ContentTextBox.Text=dr["Content"].ToString();
				ReContentTextBox.Text=dr["reContent"].ToString();
                if (dr["isTop"].ToString() == "1")
                {
                    isTop.Checked = true;
                }
				if(dr["isSecrecy"].ToString()=="1")
				{
					IsSecrecy.Checked=true;
				}
				IpLabel.Text="留言者IP："+dr["updateIp"].ToString();
			}
		}
	}
}
