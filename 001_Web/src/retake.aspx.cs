/*
 * Recovers a password in two steps on one page. First the user name is looked up and its stored
 * question and email are shown. Then the typed answer is compared with the stored answer and, if
 * they are equal, the stored password is mailed to that email. back.Enabled records the step, and
 * each step reloads the user by the name kept in userLabel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Mail;
using webBase;

namespace web
{
	/// <summary>
	/// retake 的摘要说明。
	/// </summary>
	public class retake : web.User.UserPageBase
	{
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

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Panel questionPanel;
		protected System.Web.UI.WebControls.Label userLabel;
		protected System.Web.UI.WebControls.Label question;
		protected System.Web.UI.WebControls.TextBox answer;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label error;
		protected System.Web.UI.WebControls.Panel userPanel;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label errorName;
		protected System.Web.UI.WebControls.Panel resultPanel;
		protected System.Web.UI.WebControls.Label result;
		protected System.Web.UI.WebControls.Button back;
		protected System.Web.UI.WebControls.Button next;
		protected System.Web.UI.WebControls.Label key;
		protected System.Web.UI.WebControls.Label email;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于设置页面的用户代码
			authorizationUser();
		}

		protected void next_Click(object sender, System.EventArgs e)
		{
			// back.Enabled is kept in view state across postbacks: false means the name step, true
			// the question step.
			if (!back.Enabled)
			{
				//获取用户名和bollen 
				getName(name.Text.Trim());
			}
			else
			{
				// Both sides are trimmed and compared exactly, so case matters.
				if (answer.Text.Trim()==getAnswer(userLabel.Text.Trim()).Trim())
				{
					//信息正确，显示密码
					questionPanel.Visible=false;
					//发送EMAIL
					sendMail();
					resultPanel.Visible=true;
					

					back.Visible=false;
					next.Visible=false;
					
				}
				else
				{
					//信息错误，重新输入
					error.Visible=true;
				}
			}
			
		}
		private void getName(string userName)
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.UsersByName(userName);
			// An unknown name shows errorName and leaves the page on the name step.
			if (ds.Tables["table"].Rows.Count==0)
			{
				errorName.Visible=true;
			}
			else
			{
				userLabel.Text =userName;
				//获取问题
				DataRow row=ds.Tables["table"].Rows[0];
				question.Text=row["question"].ToString();
				email.Text=row["email"].ToString();
				userPanel.Visible=false;
				questionPanel.Visible=true;
				back.Enabled=true;
				
			
			}
		}
		/// <summary>
		/// Rereads the user by name and takes the first row's answer.
		/// </summary>
		private string getAnswer(string userName)
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=get.UsersByName(userName);
			DataRow row=ds.Tables["table"].Rows[0];
			return row["answer"].ToString();
		}
		private string getPassword(string userName)
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.UsersByName(userName);
			DataRow row=ds.Tables["table"].Rows[0];
			return row["password"].ToString();
		}
		private void sendMail()
		{
			//发送邮件
			// 定义一个MailMessage对象
			System.Web.Mail.MailMessage msg = new MailMessage();

			msg.To =email.Text.Trim();
			msg.From = "support@galvador.example";
			msg.Subject="取回"+webBase.Config.siteName+"的密码！";
			msg.BodyFormat=System.Web.Mail.MailFormat.Html;

			//进行优先级
			msg.Priority = System.Web.Mail.MailPriority.Low;

			msg.Body="亲爱的“"+userLabel.Text.Trim()+"”：<br>　　您在"+webBase.Config.siteName+"的密码为：“"+getPassword(userLabel.Text.Trim())+"”请继续支持本站的发展，谢谢！！<br>"+msg.Body;
			string str;//弹出窗口
			// A send failure also sets the result text. Either way, the alert script is written
			// straight into the response.
			try
			{
				System.Web.Mail.SmtpMail.Send(msg);
				str="<script>alert('邮件发送成功！');</script>";
			}
			catch
			{
				result.Text="邮件发送失败,请与管理员联系！";
				str="<script>alert('邮件发送失败！');</script>";
			}
			Response.Write(str);
		}

		/// <summary>
		/// Returns to the name step and resets the step flag, leaving the earlier inputs in place.
		/// </summary>
		protected void back_Click(object sender, System.EventArgs e)
		{
			//返回
			userPanel.Visible=true;
			questionPanel.Visible=false;
			back.Enabled=false;
		}
	}
}
