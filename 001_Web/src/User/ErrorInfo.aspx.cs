/*
 * Shows a status message about the serial number, chosen by the numeric type query parameter. The
 * message is written as HTML table markup into the info label, on the first load only. Type 5
 * returns early with the invalid-serial text. Every other value first reads the serial time from
 * sbwFunctionControle.GetSerialTime and derives the elapsed days and a cutoff ten days later,
 * which only the two expiry cases display.
 */
namespace web.User
{
	using System; 
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using web.Admin;

	/// <summary>
	/// ErrorInfo 的摘要说明。
	/// </summary>
	public class ErrorInfo : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label info;

		/// <summary>
		/// A missing type parameter makes ToString throw on null, and a non-numeric one fails to
		/// convert. Both are caught and become -1, which falls to the default unknown-error
		/// message.
		/// </summary>
		int type
		{
			get
			{	
				try
				{
					return Convert.ToInt32(Request.Params["type"].ToString());
				}
				catch
				{
					return -1;
				}
			}
		}
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.Page.IsPostBack)
			{
				// This check returns before GetSerialTime is called, so the invalid-serial message
				// never depends on the stored serial time.
				if(this.type == 5)
				{
					this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
						+ "系统检测到您现在所使用的序列号为非法序列号，无法登录系统！<BR>请联系管理员处理！"
						+ "</font></td></tr></table>";
					return ;
				}
				else
				{
					DateTime GetTime = sbwFunctionControle.GetSerialTime();
					TimeSpan TT = DateTime.Now - GetTime;

					// TT.Days counts whole elapsed days only. For a serial time 3 days and 5 hours
					// ago it is 3, and the expiry cases print DayTotal+1, here 4.
					int DayTotal = TT.Days;

					// The span is ten days with zero hours, minutes, seconds and milliseconds.
					// endTime adds it to the serial time and is shown as the date the home page
					// stops being reachable.
					TimeSpan t1 = new TimeSpan(10,00,00,00,00); 

					DateTime endTime  = GetTime + t1 ;
					switch(this.type)
					{
						case 1:
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "序列号已过期，在过期10天后将不能访问主页，请及时与星河科技联系！"
								+ "</font></td></tr><tr><td><font color=\"#FFFFFF\">" 
								+ "过期日期：" + GetTime.ToString("yyyy-MM-dd") + "</font></td></tr><tr><td><font color=\"#FFFFFF\">" 
								+ "主页无法访问日期：" + endTime.ToString("yyyy-MM-dd") + "</font></td></tr><tr><td><font color=\"#FFFFFF\">"
								+ "已过期天数：" + Convert.ToString(DayTotal+1) + "天"
								+ "</font></td></tr></table>";
							break;
						case 2:
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "序列号已过期，在过期10天后将不能访问主页，请及时与星河科技联系！"
								+ "</font></td></tr><tr><td><font color=\"#FFFFFF\">" 
								+ "过期日期：" + GetTime.ToString("yyyy-MM-dd") + "</font></td></tr><tr><td><font color=\"#FFFFFF\">" 
								+ "主页无法访问日期：" + endTime.ToString("yyyy-MM-dd") + "</font></td></tr><tr><td><font color=\"#FFFFFF\">"
								+ "已过期天数：" + Convert.ToString(DayTotal+1)
								+ "</font></td></tr></table>";
							break;
						case 3:
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "系统检测到您现在所使用的序列号为非法序列号，无法登录系统！<BR>请联系管理员处理！"
								+ "</font></td></tr></table>";
							break;
						case 4:
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "系统检测到您现在所使用的序列号与已注册序列号不一致，无法登录！<BR>请联系管理员处理！"
								+ "</font></td></tr></table>";
							break;
						case 5:
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "系统检测到您现在所使用的序列号为非法序列号，无法登录系统！<BR>请联系管理员处理！"
								+ "</font></td></tr></table>";
							break;
						// Reached for -1 from the type property and for any code other than 1
						// through 5.
						default :
							this.info.Text = "<table border=\"0\" cellPadding=\"4\" cellSpacing=\"0\"><tr><td><font color=\"#FFFFFF\">" 
								+ "系统出现未知错误！"
								+ "</font></td></tr></table>";
							break;
					}
				}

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
	}
}
