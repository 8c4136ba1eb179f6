/*
 * Shows one message-board entry with its reply and lets category managers write or edit that
 * reply. On the first request, init finds the entry by a name and password pair or by its numeric
 * id, raises its click count, fills the labels and sets the previous and next links. The reply
 * button switches to an editing panel. The add button saves the reply, emails the author, reloads
 * the opener window and reruns init. The permission and setting properties query the database
 * again on every read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web.User
{
	public class MessageBoardDetail : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Panel ShowPanel;
		protected System.Web.UI.WebControls.Label NameLabel;
		protected System.Web.UI.WebControls.Label SexLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow contact;
		protected System.Web.UI.WebControls.Label TelLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow email;
		protected System.Web.UI.WebControls.Label EmailLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow homepage;
		protected System.Web.UI.WebControls.Label HomepageLabel;
		protected System.Web.UI.WebControls.Label TitleLabel;
		protected System.Web.UI.WebControls.Label ContentLabel;
		protected System.Web.UI.WebControls.Label TimeLabel;
		protected System.Web.UI.WebControls.Panel ReplyPanel;
		protected System.Web.UI.WebControls.Label ReContentLabel;
		protected System.Web.UI.WebControls.Label ReTimeLabel;
		protected System.Web.UI.HtmlControls.HtmlTableRow replyuser;
		protected System.Web.UI.WebControls.Label ReUserLabel;
		protected System.Web.UI.WebControls.Panel IpPanel;
		protected System.Web.UI.WebControls.Label IpLabel;
		protected System.Web.UI.WebControls.HyperLink BeforeHyperLink;
		protected System.Web.UI.WebControls.HyperLink AfterHyperLink;
		protected System.Web.UI.WebControls.Panel AddPanel;
		protected System.Web.UI.WebControls.TextBox ReContentTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button AddButton;
		protected System.Web.UI.WebControls.Button ReplyButton;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationUser();
			if(!IsPostBack)
			{
				init();
			}
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
		private void init()
		{
			ShowPanel.Visible=true;
			AddPanel.Visible=false;
			AddButton.Visible=false;			
			// The IP panel shows when the board setting allows it or the user manages the
			// category; the reply panel shows under its own setting, for managers, and for session
			// viewers.
			if(IsShowIp||IsManage)
			{
				IpPanel.Visible=true;
			}
			else
			{
				IpPanel.Visible=false;
			}
			if(IsShowReply||IsManage||IsViewer)
			{
				ReplyPanel.Visible=true;
			}
			else
			{
				ReplyPanel.Visible=false;
			}
			if(IsViewer==true)
			{
				BeforeHyperLink.Visible=false;
				AfterHyperLink.Visible=false;
			}

			DataAccess.GetData		getdata			=new DataAccess.GetData();
			System.Data.DataSet		dataset=new System.Data.DataSet();

//标示是管理者还是用户查看－我们这里是用户,SearchName
			if(Request.QueryString.Count==2)
			{
				dataset=getdata.MessageBoardByNameAndPwd(SearchName,SearchPwd);

				//没回复的时候
				ReplyButton.Visible=false;
				//用下条跟下页都不可见
				BeforeHyperLink.Visible=false;
				AfterHyperLink.Visible=false;


			}
//标示是管理者还是用户查看
			else
			{
				dataset=getdata.MessageBoardByPkId(PkId,GradeId,GateId);
			}




			//没有记录的情况
			if(dataset.Tables["table"].Rows.Count==0)
			{
				alert("查询出错，您没有权限，或查询帐号有误!");
				Response.Write("<script>window.close()</script>");
				return;

			}
			//加1点击数
			DataRow		row=dataset.Tables["table"].Rows[0];
			// The click count is raised and saved on every first load, before the labels are
			// filled.
			AddClick(row);

//查询的是当前这条
			NameLabel.Text=FilterJavaScript(row["author"].ToString());
			SexLabel.Text=HttpUtility.HtmlEncode(row["sex"].ToString());
			TelLabel.Text=FilterJavaScript(row["tel"].ToString());
			EmailLabel.Text=HttpUtility.HtmlEncode(row["email"].ToString());
			HomepageLabel.Text=FilterJavaScript(row["homePage"].ToString());
			TitleLabel.Text=FilterJavaScript(row["title"].ToString());
			ContentLabel.Text=FormatString(row["content"].ToString());

			// An empty reply time marks an unanswered entry, and the button label then offers a
			// new reply instead of an edit.
			if(row["retime"].ToString().Trim()==string.Empty)
			{
				ReContentLabel.Text="未回复";
				ReTimeLabel.Text="未回复";
                ReplyButton.Text="回复";
			}
			else
			{
				ReContentLabel.Text=FormatString(row["reContent"].ToString());
				ReTimeLabel.Text=HttpUtility.HtmlEncode(row["retime"].ToString());
				ReplyButton.Text="修改回复";
			}
			TimeLabel.Text=HttpUtility.HtmlEncode(row["updateTime"].ToString());
			ReUserLabel.Text=ReplyUserName(row["userId"].ToString());

			ReContentTextBox.Text=row["reContent"].ToString();
			IpLabel.Text=HttpUtility.HtmlEncode(row["updateIp"].ToString());
			
//查询上一条查询条件
			DataSet dataset_before,dataset_after;

	//管理查询条件
			if(IsManage)
			{
				dataset_before=new DataAccess.GetData().MessageBoardByBeforePkId(PkId,GradeId,GateId);
				dataset_after=new DataAccess.GetData().MessageBoardByAfterPkId(PkId,GradeId,GateId);
			}
	//用户查询条件
			else
			{		
				//查询上一条
				dataset_before=new DataAccess.GetData().MessageBoardByBeforePkIdAndPassed(PkId,GradeId,GateId);
				//查询下一条
				dataset_after=new DataAccess.GetData().MessageBoardByAfterPkIdAndPassed(PkId,GradeId,GateId);
			}		

			// A neighbour link is enabled only when its query returns exactly one row; otherwise
			// it is disabled.
			if(dataset_before.Tables["table"].Rows.Count==1)
			{	
				BeforeHyperLink.Enabled=true;
				BeforeHyperLink.NavigateUrl="MessageBoardDetail.aspx?pkId="+dataset_before.Tables["table"].Rows[0]["pkId"].ToString();
			}
			else 
			{
				BeforeHyperLink.Enabled=false;
			}

			if(dataset_after.Tables["table"].Rows.Count==1)
			{
				AfterHyperLink.Enabled=true;
				AfterHyperLink.NavigateUrl="MessageBoardDetail.aspx?pkId="+dataset_after.Tables["table"].Rows[0]["pkId"].ToString();
			}
			else 
			{
				AfterHyperLink.Enabled=false;
			}

//回复
			if(IsManage)
			{
				ReplyButton.Visible=true;
			}
			else
			{
				ReplyButton.Visible=false;
			}
		}
		
		private string FormatString(string str)
		{
			str=str.Replace(" ","&nbsp;");
			// Angle brackets are escaped before "<br>" is added, so the inserted break tags
			// survive. Only carriage returns become breaks; e.g. "a <b>\r\n" becomes
			// "a&nbsp;&lt;b&gt;<br>\n".
			str=str.Replace("<","&lt;");
			str=str.Replace(">","&gt;");
			str=str.Replace("\r","<br>");
			return str;
		}
		
		protected string ReplyUserName(string userId)
		{
			// Returns the replying user's full name, or an empty string when the id is blank, is
			// not numeric, or does not match exactly one user.
			try
			{
				DataSet dataset=new DataAccess.GetData().UsersByPkId(Convert.ToInt32(userId));
				if(dataset.Tables["table"].Rows.Count==1)
				{
					return dataset.Tables["table"].Rows[0]["fullName"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			catch
			{
				return string.Empty;
			}
			
		}
		
		protected void ReplyButton_Click(object sender, System.EventArgs e)
		{
			ShowPanel.Visible=false;
			AddPanel.Visible=true;
			ReplyButton.Visible=false;
			AddButton.Visible=true;
		}
		
		protected void AddButton_Click(object sender, System.EventArgs e)
		{
			DataAccess.GetData		getdata			=new DataAccess.GetData();
			DataSet dataset=getdata.MessageBoardByPkId(PkId,GradeId,GateId);
			DataRow row=dataset.Tables["table"].Rows[0];
			row["reContent"]=ReContentTextBox.Text;
			// The reply time is set only on the first reply, so later edits keep it, while the
			// replying user is always set to the current one; Rows[0] throws if the entry no
			// longer exists.
			if(row["retime"].ToString().Trim()==string.Empty)
			{
				row["retime"]=System.DateTime.Now;
			}
			row["userId"]=UserId;			
			DataAccess.ModifyData  modifydata					=new DataAccess.ModifyData();
			modifydata.MessageBoard(row);


			//email给用户
			string to=row["email"].ToString();
			string subject=webBase.Config.siteName+"管理员已经回复您的留言！";
			string body="亲爱的“"+row["author"].ToString()+"”：<br>　　您在"+webBase.Config.siteName+"上的留言信息已经回复，请登录查看。请继续支持本站的发展，谢谢！！<br>";
			sendMail(to,subject,body);
			
			
			// Reloading the opener refreshes the list that opened this window, and init redraws
			// this page with the saved reply.
			Response.Write("<script>window.opener.location.reload();</script>");
			init();
		}
		
		private void AddClick(DataRow row)
		{
			// Any failure while counting is caught, leaving the count unsaved while the page still
			// renders.
			try
			{
				row["click"]=Convert.ToInt32(row["click"].ToString())+1;
				DataAccess.ModifyData  modifydata	=new DataAccess.ModifyData();
				modifydata.MessageBoard(row);
			}
			catch
			{
			}
		}

		//判断是不是有此栏目的管理权限
		private bool IsManage
		{
			// Each read runs two queries: BigClassId loads the entry, then the user's module
			// assignments for that category are fetched, and any row grants management.
			get
			{
				DataAccess.GetData 
					getdata				=new DataAccess.GetData();
				DataSet
					dataset=getdata.ModuleAssignByUsersIdAndBigClassId(UserId,BigClassId);

				if(dataset.Tables["table"].Rows.Count!=0)
				{
					return true;
				}


				return false;
			}
		}

		//id为GradeId的班级,GateId考核点，部门或班级中BigClassId类别栏目的留言信息
		private int BigClassId
		{
			get
			{
				DataAccess.GetData 
					getdata				=new DataAccess.GetData();
				DataSet
					dataset=getdata.MessageBoardByPkId(PkId,GradeId,GateId);
				try
				{
					// Returns 0 when the entry is missing or its category is not numeric.
					return Convert.ToInt32(dataset.Tables["table"].Rows[0]["bigClassId"].ToString());
				}
				catch
				{
					return 0;
				}
			}
		}

		//得到PkId
		private int PkId
		{
			get
			{
				try
				{
					// In the name and password lookup the first parameter is the name, so this
					// then falls back to 0 unless the name is numeric.
					return Convert.ToInt32(Request.QueryString[0].ToString());
				}
				catch
				{
					return 0;
				}
			}

		}

		//用户查询姓名
		private string SearchName
		{
			get
			{
				try
				{
					return Request.QueryString[0].ToString();
				}
				catch
				{
					return "";
				}
			}
		}

		//用户查询密码
		private string SearchPwd
		{
			get
			{
				try
				{
					return Request.QueryString[1].ToString();
				}
				catch
				{
					return "";
				}
			}
		}

		//是否允许用户查看回复.
		private bool IsShowReply
		{
			get
			{
				try
				{      
					
					DataSet dataset=new DataAccess.GetData().MessageBoardProperty();
					// The flag must equal 1 as a number; if the setting cannot be read, replies
					// are shown by default.
					return Convert.ToInt32(dataset.Tables["table"].Rows[0]["isShowRespondFlag"].ToString())==1?true:false;
				}
				catch
				{
					return true;
				}
			}
		}

		//来源是否查看
		private bool IsViewer
		{
			get
			{
				try
				{      
					// A missing session value converts to false, and a value that cannot be
					// converted is caught and also gives false.
					return Convert.ToBoolean(Session["IsViewer"]);
				}
				catch
				{
					return false;
				}
			}
			set
			{
				Session["IsViewer"]=value;
			}
		}


		//是否查看用户地址
		private bool IsShowIp
		{
			get
			{
				try
				{
					DataSet dataset=new DataAccess.GetData().MessageBoardProperty();
					// Compared as the string "1"; any failure to read the setting hides IP
					// addresses.
					return dataset.Tables["table"].Rows[0]["isShowIp"].ToString()=="1"?true:false;
				}
				catch
				{
					return false;
				}
			}
		}

	}//public class end
}
