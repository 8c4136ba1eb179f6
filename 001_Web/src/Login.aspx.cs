/*
 * Forwards a login request to LoginNew.aspx or LoginOld.aspx according to its version parameter,
 * passing on the ticket, mustlogin and fromSmallLogin values; each property returns an empty
 * string, or 0, when its parameter is missing or unreadable.
 */
using System;

public class SELTARENLogin_Login : System.Web.UI.Page 
{
	protected System.Web.UI.HtmlControls.HtmlForm form1;

	private string TicketId
	{
		get 
		{ 
			try
			{
				return Request["seltaren.ticket"].ToString(); 
			}
			catch
			{
				return string.Empty;
			}
		}
	}

	private string MustLogin
	{
		get
		{
			try
			{
				return Request["mustlogin"].ToString();
			}
			catch
			{
				return string.Empty;
			}
		}
	}
	
	private string Version
	{
		get 
		{ 
			try
			{
				return Request["version"].ToString(); 
			}
			catch
			{
				return string.Empty;
			}
		}
	}

	private int FromSmallLogin
	{
		get
		{
			try
			{
				return Convert.ToInt32(Request["fromSmallLogin"].ToString());
			}
			catch
			{
				return 0;
			}
		}
	}

	protected void Page_Load(object sender, EventArgs e)
	{	
		if(Version==string.Empty)
		{
			Response.Redirect("LoginOld.aspx?seltaren.ticket="+TicketId+"&mustlogin="+MustLogin);
			return;
		}

		// CompareTo compares text, not numbers: 2.0, 2.5 and 3 go to LoginNew, while 1.9 and 10 go
		// to LoginOld because 1 sorts before 2.
		if(Version.CompareTo("2.0")>=0)
		{
			Response.Redirect("LoginNew.aspx?seltaren.ticket="+TicketId+"&mustlogin="+MustLogin+"&fromSmallLogin="+FromSmallLogin);
		}
		else
		{
			Response.Redirect("LoginOld.aspx?seltaren.ticket="+TicketId+"&mustlogin="+MustLogin+"&fromSmallLogin="+FromSmallLogin);
		}
	}
}
