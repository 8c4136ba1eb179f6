/*
 * Entry page that decides where to send a visitor. It redirects to the configured navigation page
 * under images/ only when no user name is set, a navigation page is configured, and navGate is 0
 * or equals internalNetwork of the client address. If the page exists only in this page's folder,
 * it is first copied into images/. Every other case, and any exception, goes to index.aspx.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Coalesys.WebMenu;
using DataAccess;

namespace web.User
{
	/// <summary>
	/// _default 的摘要说明。
	/// </summary>
	public class _default : UserPageBase
	{

		
	
		protected void Page_Load(object sender, EventArgs e)
		{
			try
			{
				if(UserName==""&&webBase.Config.navPage.Trim()!="")
				{
					// A navGate of 0 admits every client address.
					if((webBase.Config.navGate==0)||(webBase.Config.navGate==Common.Utility.internalNetwork(Request.UserHostAddress)))
					{
				
						try
						{
							string navPath=Server.MapPath(".\\images\\")+webBase.Config.navPage;//服务器路径
							string navPath1=Server.MapPath(".\\")+webBase.Config.navPage;
							if(System.IO.File.Exists(navPath))//如果存在
							{
								//导航页签
								string navUrl=PathPrefix+"images/"+webBase.Config.navPage;
								// Passing false skips ending the response, so no thread-abort
								// exception reaches the surrounding catch blocks.
								Response.Redirect(navUrl,false);//跳转到导航页
							}
							else if(System.IO.File.Exists(navPath1))//如果在原来的路径里
							{
								
								// Reached only when the images copy is missing, so the copy never
								// targets an existing file.
								System.IO.File.Copy(navPath1,navPath);//复制到images目录
								//导航页签
								string navUrl=PathPrefix+"images/"+webBase.Config.navPage;
								Response.Redirect(navUrl,false);//跳转到导航页
							}
							else
								Response.Redirect(PathPrefix+"index.aspx");//首页导航
						}
						catch
						{
							// A failed file check or copy also falls back to index.aspx.
							Response.Redirect(PathPrefix+"index.aspx");//首页导航
						}
					}
					else
						Response.Redirect(PathPrefix+"index.aspx");//首页导航
				}
				else
				{
					Response.Redirect(PathPrefix+"index.aspx");//首页导航
				}
			}
			catch
			{
				Response.Redirect(PathPrefix+"index.aspx");//首页导航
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
