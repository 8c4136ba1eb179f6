/*
 * Sends a login request on to one of two pages according to the version query value. An empty or
 * missing version, or one that sorts below 2.0, goes to ShareDataOld.aspx with sync and appID. Any
 * other version goes to ShareDataNew.aspx with the ticket ID.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class SELTARENLogin_ShareData : System.Web.UI.Page
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (Version == string.Empty)//老FPF
        {
            Response.Redirect("ShareDataOld.aspx?sync=" + Sync + "&appID=" + AppID);
            return;
        }

        // The version is compared as text, not as a number: 2.0 and 2.1 go to the new page, and
        // 1.9 to the old one.
        if (Version.CompareTo("2.0") >= 0)
        {
            Response.Redirect("ShareDataNew.aspx?ticketid=" + TicketId);//SELTAREN2.0以上
        }
        else
        {
            Response.Redirect("ShareDataOld.aspx?sync=" + Sync + "&appID=" + AppID);
        }
    }

    #region 属性
    string Sync
    {
        get
        {
            try
            {
                // A missing key gives null, and Trim on null throws into the catch, so each of
                // these properties returns an empty string or 0 instead.
                return Request.QueryString["sync"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    int AppID
    {
        get
        {
            try
            {
                return Convert.ToInt32(Request.QueryString["appID"].Trim());
            }
            catch
            {
                return 0;
            }
        }
    }

    string TicketId
    {
        get
        {
            try
            {
                return Request.QueryString["ticketid"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    string Version
    {
        get
        {
            try
            {
                return Request.QueryString["version"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
    #endregion
}
