/*
 * User control code-behind whose page load does nothing; it only declares the itemParameters text
 * box.
 */
using System;
using webBase;
using DataAccess;

namespace web.Module
{
	/// <summary>
	///		Set_Scroll 的摘要说明。
	/// </summary>
	public class Set_Scroll : System.Web.UI.UserControl

	{
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
		}
	}
}
