using System;
using System.Data;
using System.Net;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
	/// <summary>
	/// ShareBackup 的摘要说明。
	/// </summary>
	public class ShareBackup : AdminPageBase
	{

		#region WebControl Objects
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lbShareBackup;
		#endregion
		
		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			authorizationAdmin();
			authorization();
			if(BackupAssign==0)//无权限
			{
				Response.Redirect("../exceedPowers .htm");
			}
			if(!IsPostBack)
			{				
				init();

			}
			
		}
		private void authorization()
		{
			// IllegalSerialNo alerts and adds a script redirect, while UnequalSerialNo only
			// alerts. In both cases the rest of the method still runs.
			switch(CheckStandAlone())
			{
				case StatusOfCheckingStandAlone.None:
					break;
				case StatusOfCheckingStandAlone.IllegalSerialNo:
					alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
					// 暂时强行跳转
					Response.Write("<script>location='../login.aspx'</script>");
					break;
				case StatusOfCheckingStandAlone.UnequalSerialNo:
					alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\n请到使用单位基本信息进行修改！");
					break;
			}
			
			//判断是否有权限管理
			try
			{
				string username=AdminName;
				// An empty AdminName is treated as not logged in and leads to the alert and login
				// redirect in the else branch.
				if(username != "")
				{

					int ret;

					//判断序列号是否超过期限
					ret = sbwFunctionControle.validateCopyright();

					// Results -5 and 1 are accepted and the page loads normally. Any other result
					// ends in a script redirect to login.
					if(ret != -5 && ret != 1)
					{
						// Worked example: with a serial time on the 1st, the 10-day span gives an
						// effective date on the 11th. The days value counts the whole days elapsed
						// since the serial time.
						DateTime tempDate = sbwFunctionControle.GetSerialTime();
						TimeSpan tempTimeSpan = System.DateTime.Now - tempDate;
						int days = tempTimeSpan.Days;
						tempTimeSpan = new TimeSpan(10,0,0,0,0);
						DateTime effectiveTime = tempDate + tempTimeSpan;

						// Only -2 gets the expiry alert with the dates. Every other rejected code
						// just redirects and flushes.
						if(ret == -2)					
						{
							alert("序列号已过期，在过期10天以后将无法访问主页，请与云帆科技联系！" + @"\n\r" +
								"过期日期：" + tempDate.ToString("yyyy-MM-dd") + @"\n\r" +
								"主页无法访问日期：" + effectiveTime.ToString("yyyy-MM-dd") + @"\n\r" +
								"已过期天数：" + days + "天");

							Response.Write("<script>location='../login.aspx'</script>");
						}
						else
						{
							Response.Write("<script>location='../login.aspx'</script>");
							Response.Flush();
						}
					}
				}
				else
				{
					alert("对不起，您没有权限管理或还没有登录！");
					Response.Write("<script>location='../login.aspx'</script>");
					Response.Flush();
				}
			}
			catch
			{
				// Any exception thrown during the checks above also ends in a script redirect to a
				// login page.
				Response.Write("<script>location='login.aspx'</script>");
				Response.Flush();
			}
		}
		private void init()
		{

			string strReturnResult="";
			string url=string.Empty;
			try
			{
				// The remote base address comes from webBase.Config.shareNewsUrl, and action=view
				// requests that page's view output.
				url=webBase.Config.shareNewsUrl+"/admin/ShareBackup/operate.aspx?action=view";

				//声明
				//WebRequest:页请求的对象,作为向 web server 请求的的基类可以进行网页 http://,ftp://,...进行请求
				//AsPNET 则可以通过 WebRequest 处理 http://,和 ftp://的请求
				WebRequest wRequest = WebRequest.Create(url);

				//实例化 WebResponse , 因为请应该有一个回应,可以从这里抓到回应的数据
				WebResponse wResponse = wRequest.GetResponse();

				//取得回应的数据流
				Stream answerData = wResponse.GetResponseStream ();

				Byte [] b = new Byte[512];
				// The response is read in chunks of up to 512 bytes until Read returns 0. Each
				// chunk is decoded with the system default encoding and appended.
				int length = answerData.Read(b , 0, 512);
				while (length > 0 )
				{
					//读取服务器端返回的内容 
					Encoding encode = System.Text.Encoding.Default; 
					
					strReturnResult += encode.GetString(b,0,length);
					length = answerData.Read(b , 0, 512);
				}; 			
				//关闭回应，把到主站的连接还回去
				wResponse.Close();

			}
			catch
			{ 				
				// Any failure in the request, the read or the decode replaces the text with a
				// fixed error message instead of the partial result.
				strReturnResult = "ASP网站地址错误!";
			}

			lbShareBackup.Text=strReturnResult;
		}
		
		#endregion

		#region Web Form Designer generated code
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
