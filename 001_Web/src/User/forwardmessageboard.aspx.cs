/*
 * Forwards a message board post to selected users and doubles as the editor for an existing
 * message. On first load, init fills the grade list and the contact fields from the logged-in
 * user. When three or more query parameters are present, edit mode also checks module rights and
 * overwrites the fields with the stored message. Saving reads the chosen users from a hidden
 * field, records one forward per user, builds an alert listing their names, sends a message
 * through MessageService for a fixed set of big class ids, and redirects with a script. BigClassId
 * and MenuId are taken from the first and second query-string positions.
 */
using System ; 
using System.Data ; 
using System.Web ; 
using System.Web.Security ; 
using System.Web.UI ; 
using System.Web.UI.WebControls ; 
using System.Web.UI.WebControls.WebParts ; 
using System.Web.UI.HtmlControls ;
using System.Text;
using DataAccess ;
using webBase ;
using Coalesys.WebMenu ;
using web.Module ;

namespace web.User
{
	public class forwardmessageboard : UserPageBase
	{
		protected HtmlForm myform;
		protected HtmlInputHidden selectedTxt;
		protected ScriptManager ScriptManager1;
		protected menuout MenuBack1;
		protected TextBox AuthorTextBox;
		protected TextBox name;
		protected RadioButtonList Sex;
		protected TextBox TelTextBox;
		protected TextBox EmailTextBox;
		protected TextBox HomePageTextBox;
		protected DropDownList grade;
		protected DropDownList gate;
		protected CheckBox isTop;
		protected Label IpLabel;
		protected TextBox TitleTextBox;
		protected TextBox ContentTextBox;
		protected Button Save;
		protected CheckBox IsSecrecy;
		protected Panel RePanel;
		protected TextBox ReContentTextBox;
		private string updateTime="";
    /// <summary>
    /// Backing fields for md5TimeTick and TimeMillis. SaveForward sets both before sending.
    /// </summary>
    private string m_md5TimeTick = "";
    private long m_TimeMillis;
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">事件参数</param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( !IsPostBack )
			{
        // init runs before EditMessageBoard, so in edit mode the stored message's values replace
        // the user defaults.
        init();
				// Counts parameters of any name, so any three or more query values switch the page
				// into edit mode.
				if(Request.QueryString.Count>=3)
				{//执行编辑留言
					// A user with no module assignment for this big class gets an alert and a
					// history.back script, and Response.End stops the rest of the page.
					if(!IsManage)
					{					
						alert("警告，你没有权限!");
						Response.Write("<script>history.back()</script>");	
						Response.End();
					}
					// The secrecy choice cannot be changed while editing.
					IsSecrecy.Enabled=false;
					EditMessageBoard();
					RePanel.Visible=true;
				}
				if (TopRight!=1)
				{
					// The recommend box is usable only when the inherited TopRight equals 1.
					isTop.Enabled=false;
				}
			}
		}

	  #region 所需函数
	  /// <summary>
    /// 初始化绑定数据
    /// </summary>
    private void init()
    {
      DataSet userds=new DataSet();
      userds=new DataAccess.GetData().UsersByPkId(UserId);
      GetData gd=new DataAccess.GetData();
      DataSet gradeds =new DataSet();
      gradeds = gd.Grade();
      DataView dv1=new DataView();
      dv1.Table=gradeds.Tables["table"];
      // Lists only grades up to the user's own: a GradeId of 3 offers pkIds 1 to 3.
      dv1.RowFilter="pkId<="+GradeId;
      grade.DataSource=dv1;
      grade.DataBind();

      // Evaluates every data-binding expression on the page, grade included.
      this.DataBind();
      GetData gd1=new DataAccess.GetData();
      DataSet messageboardproperty=gd1.MessageBoardProperty();
      // Anonymous visitors follow row 0 of the board properties. A value of "0" for
      // allowAnonymityAppear turns them back, and the secrecy box is enabled only when
      // isAllowAnonymityAppearSecrecy is "1".
      if(UserId==0)
      {
        if(messageboardproperty.Tables["table"].Rows[0]["allowAnonymityAppear"].ToString()=="0")
        {
          alert("抱歉，匿名用户不能发布留言，请先登录!");
          Response.Write("<script>history.back();</script>");
          Response.End();
        }
        if(messageboardproperty.Tables["table"].Rows[0]["isAllowAnonymityAppearSecrecy"].ToString()=="1")
        {
          IsSecrecy.Enabled=true;
        }
        else
        {
          IsSecrecy.Enabled=false;
        }
      }
      // The user's name, sex, phone and email are copied only when exactly one user row comes
      // back.
      if(userds.Tables["table"].Rows.Count==1)
        {
          DataRow dr_user=userds.Tables["table"].Rows[0];
        
          AuthorTextBox.Text=dr_user["fullName"].ToString();
          name.Text = dr_user["username"].ToString();
          Sex.SelectedValue=dr_user["sex"].ToString();
          TelTextBox.Text=dr_user["tel"].ToString();
          EmailTextBox.Text=dr_user["email"].ToString();
        }
      DataSet users= new DataSet();
      users = new GetData().Users();
      foreach (DataRow dr in users.Tables[0].Rows)
      {
        if(dr["userName"].ToString() == "galvador")
        {
          dr.Delete();
        }
      }        
    }
			#endregion
			#region  Web 窗体设计器生成的代码
			/// <summary>
			/// 设计器支持所需的方法 - 不要使用代码编辑器修改
			/// 此方法的内容。
			/// </summary>
			protected override void OnInit(EventArgs e)
			{
				//
				// CODEGEN:该调用是 ASP.NET Web 窗体设计器所必需的。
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

		/// <summary>
		/// 事件处理
		/// </summary>
		/// <param name="sender">事件源</param>
		/// <param name="e">事件参数</param>
		protected void Save_Click(object sender, System.EventArgs e)
		{
			SaveForward() ; 
			// Clears the inherited RubbishFileNames after the forward is saved.
			RubbishFileNames = "";
		}



		/// <summary>
		/// 保存转发
		/// </summary>
		private void SaveForward()
		{
            string author = AuthorTextBox.Text ; 
            string authorname = UserName ; 
            string title = TitleTextBox.Text ; 
            string content=ContentTextBox.Text;
            DataSet dsmenu =new GetData().BigClassByPkId(BigClassId) ; 
            string BigClassName="";
            try
            {
                if (dsmenu.Tables[0].Rows.Count > 0)
                    BigClassName = dsmenu.Tables[0].Rows[0]["name"].ToString();

            }
            catch(Exception)
            {
                
            }
            string usersname="";
            // "\\r" puts a backslash and an r into the text, which the alert script turns into a
            // line break.
            string alertMessage = "留言成功转发给:\\r";
			      StringBuilder strTitle = new StringBuilder();
            string selectedub=this.selectedTxt.Value;
            // The hidden field holds entries of the form "id@name|", each ending in a separator,
            // which is why the loop stops one short. "12@li|15@wang|" splits into three parts, and
            // the loop handles two of them, inserting forwards for ids 12 and 15.
            string[] selectedusers=selectedub.Split('|');

            for(int i=0;i<selectedusers.Length-1;i++)
            {
                    string[] names = selectedusers[i].Split('@');
                    alertMessage = alertMessage + names[1]+"\\r";
                    usersname=usersname+names[1]+"@";
                    ModifyData md1 = new ModifyData() ;
                    md1.InsertMessageForward(pkId,names[0],0) ;
            }
            // Gets the bare names back out of alertMessage. "…:\rli\rwang\r" splits on the
            // backslash into four pieces, temp is 2, and stripping the leading "r" from the middle
            // two gives ["li","wang"]. With no users, temp is 0 and names2 is empty.
            string[] names1 = alertMessage.Split('\\') ;
            int temp = names1.Length - 2 ; 
            string[] names2 = new string[temp];
            for (int n = 1; n <= temp; n++)
            {
                names1[n] = names1[n].Substring(1);
                names2[n-1] = names1[n];
            }

		DateTime nowTime = DateTime.Now;  
        // Milliseconds from the parsed 1970-01-01 date to local now.
        TimeSpan span = nowTime - Convert.ToDateTime("1970 - 1 - 1");  
        TimeMillis = Convert.ToInt64(span.TotalMilliseconds);
        // md5TimeTick is the uppercase MD5 hex of a fixed prefix joined to that count, followed by
        // the count itself.
        md5TimeTick = FormsAuthentication.HashPasswordForStoringInConfigFile("SEND_CODE_PLACEHOLDER" + TimeMillis,"MD5") + TimeMillis  ;  

	        // Only posts in these big classes are also sent through MessageService to the names in
	        // names2.
	        if (BigClassId == 266525 ||BigClassId == 266494||BigClassId == 266495||BigClassId == 266496||BigClassId == 266497||BigClassId == 266498||BigClassId == 266499||BigClassId == 266500 || BigClassId == 266596)
	        {
	            MessageService ms = new MessageService();
	            ms.sendMessage(UserName, names2, TitleTextBox.Text, ContentTextBox.Text, 8, 3,md5TimeTick);
	        } 
	            
            // With the trailing separator, a length above 1 means at least one user was chosen. An
            // empty field splits into a single empty string and reaches the "select a user" alert.
            if (selectedusers.Length > 1)
            {
                alert(alertMessage);
                // When either BigClassId or menuId is 0, the page goes to the audit list;
                // otherwise it returns to board management for this class and MenuId.
                if(BigClassId==0||menuId==0)
                {
                    Response.Write("<script>window.location.href=\"AuditingMessageBoard.aspx\"</script>"); 
                    return;
                }
                else
                {
                    Response.Write("<script>window.location.href=\"managemessageBoard.aspx?type="+BigClassId.ToString()+"&menuId="+MenuId.ToString()+"\"</script>"); 
                    return;
                }
            }
            else
            {
                alert("请选择一个用户") ; 
            }
        }
		
		/// <summary>
		/// 修改信息
		/// </summary>
		private void EditMessageBoard()
		{
			GetData gd=new GetData() ;
			DataSet messageBoard = new DataSet();
			messageBoard= gd.MessageBoardByPkId(PkId,GradeId,backGateId) ;
			// The form is filled only when exactly one message row is found.
			if(messageBoard.Tables["table"].Rows.Count==1) 
			{
				DataRow dr_messageBoard= messageBoard.Tables["table"].Rows[0] ; 
				dropDown ( grade , dr_messageBoard["gradeId"].ToString() ) ;
				// The stored gate value is used as a list position, so it must match the order of
				// the gate items.
				gate.SelectedIndex = Convert.ToInt32(dr_messageBoard["gate"]);
				AuthorTextBox.Text=dr_messageBoard["author"].ToString() ; 
				Sex.SelectedValue=dr_messageBoard["sex"].ToString();
				TelTextBox.Text=dr_messageBoard["tel"].ToString() ;
				EmailTextBox.Text=dr_messageBoard["email"].ToString() ; 
				HomePageTextBox.Text=dr_messageBoard["homePage"].ToString() ;
				TitleTextBox.Text=dr_messageBoard["title"].ToString() ;
				ContentTextBox.Text=dr_messageBoard["Content"].ToString() ;
				ReContentTextBox.Text=dr_messageBoard["reContent"].ToString() ;
				updateTime=dr_messageBoard["updateTime"].ToString(); //获取修改时间
                if(dr_messageBoard["isTop"].ToString()=="1")
                {
                    isTop.Checked = true;
                }
                if(dr_messageBoard["isSecrecy"].ToString()=="1")
                {
                    IsSecrecy.Checked = true;
                }
				IpLabel.Text = "留言者IP：" + dr_messageBoard["updateIp"].ToString();
			}
		}
		#region 属性
		/// <summary>
		/// 大类ID
		/// </summary>
		private int BigClassId
		{
			// Unlike MenuId, there is no fallback here, so a missing or non-numeric first value
			// makes Convert throw.
			get{return Convert.ToInt32(Request.QueryString[0]);}
		}

        private int MenuId
        {
            get
            {
                try 
                {
                    // The second query-string value, or 0 when it is missing or non-numeric.
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                catch 
                {
                    return 0 ; 
                }
            }
        }

		private int PkId
		{
			get
			{
				if(Request.QueryString["pkId"]!=null)
					return Convert.ToInt32(Request.QueryString["pkId"]);
				else
					return 0;
			}
		}

		public int IsAskAnswer
		{
			get
			{
				if(Request.QueryString["IsAskAnswer"]!=null)
					return Convert.ToInt32(Request.QueryString["IsAskAnswer"]);
				else
					return 0;
			}
		}


		private int GradePkId
		{ 
			get{return 1;}
		}

		/// <summary>
		/// 首页显示
		/// </summary>
		private int Gate
		{
			get
			{
			    GetData gd=new GetData();
			    DataSet ds=gd.MenuById(MenuId);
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

		private int Checked
		{
		    get
		    {
		            GetData gd=new GetData();
		            DataSet ds=gd.MessageBoardProperty();
		            DataRow row=ds.Tables["table"].Rows[0];
		            if(UserId==0)
		            {
		                if(row["isAnonymityAuditing"].ToString()=="1")
		                    return 0;
		                else
		                    return 1;
		            }
		            else
		            {
		                if(row["isRegisterAuditing"].ToString()=="1")
		                    return 0;
		                else
		                    return 1;
		            }
		    }
		}

		/// <summary>
		/// 判断是否是用户，如果是返回该用户的数据行，否则返回null
		/// </summary>
		/// <param name="name">用户名</param>
		/// <param name="email">电邮</param>
		/// <returns></returns>
		private DataRow IsUser(string name,string email)
		{
			GetData gd=new GetData();
			DataSet users=gd.UsersByName(name);
			if(users.Tables["table"].Rows.Count==1)
			{
				if(users.Tables["table"].Rows[0]["email"].ToString()==email)
					return users.Tables["table"].Rows[0] ; 
				else
					return null;
			}
			else
				return null;
		}

#region 权限控制

		private bool IsManage
		{
			get
			{
				GetData gd=new GetData();
				DataSet ds=gd.ModuleAssignByUsersIdAndBigClassId(UserId,BigClassId);
				// Any module assignment row for this user and big class grants management. The
				// database is queried on every read.
				if(ds.Tables["table"].Rows.Count!=0)
					return true;
				else
					return false;

			}
		}
    public string md5TimeTick
    {
      get
      {
        return m_md5TimeTick;
      }
      set
      {
        m_md5TimeTick = value;
      }
    }

		public long TimeMillis
		{
		  set
		  {
		    m_TimeMillis = value;
		  }
		  get
		  {
		   return m_TimeMillis;
		  }
		}
  #endregion

    #endregion
	}
}
