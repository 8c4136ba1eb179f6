/*
 * User control holding an itemParameters text box; its load handler does nothing.
 */
namespace web.Module
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class Set_Close : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
