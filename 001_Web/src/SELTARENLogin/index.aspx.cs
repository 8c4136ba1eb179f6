/*
 * Logs out a ticket by removing the ticketid request value from the application-wide ticket list.
 * The removal runs under Application.Lock so concurrent requests do not edit the list together. It
 * always replies "success", whether or not the ticket was listed.
 */
namespace Web.SELTARENLogin
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI.HtmlControls;

	public class SeltarenLogout : web.User.UserPageBase
	{
		protected HtmlForm form1;

		private string Ticket
		{
			get
			{
				try
				{
					return Request["ticketid"].ToString();
				}
				catch
				{
					return string.Empty;
				}
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Application.Lock();
			System.Collections.Generic.IList<string> list = Application["Ticket"] as System.Collections.Generic.IList<string>;
			if (list.Contains(Ticket))
			{
				list.Remove(Ticket);
			}
			Application["Ticket"] = list;
			Application.UnLock();
			Response.Write("success");
		}
	}
}
