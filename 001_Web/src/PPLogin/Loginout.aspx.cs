/*
 * Logs out one ticket by removing it from the application-wide "Ticket" list and the
 * "OnlineAccountIds" dictionary, then writes "success". The ticket comes from the request's
 * "ticket" value. Both collections are changed under Application.Lock, so concurrent logouts
 * cannot interleave their updates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using web.User;

namespace Web.PPLogin
{
    public class Loginout : UserPageBase
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lock spans both collections so they change together, until UnLock below.
            Application.Lock();

            IList<string> ticketList = Application["Ticket"] as IList<string>;
            if (ticketList.Contains(Ticket))
            {
                ticketList.Remove(Ticket);
            }
            Application["Ticket"] = ticketList;

            Dictionary<string, string> onLindAccountIDs = Application["OnlineAccountIds"] as Dictionary<string, string>;

            // A missing dictionary is replaced with an empty one, which is then stored in
            // Application.
            if (onLindAccountIDs == null)
            {
                onLindAccountIDs = new Dictionary<string, string>();
            }
            if (onLindAccountIDs.ContainsKey(Ticket))
            {
                onLindAccountIDs.Remove(Ticket);
            }
            Application["OnlineAccountIds"] = onLindAccountIDs;

            Application.UnLock();

            Response.Write("success");
        }
        private string Ticket
        {
            get
            {
                // Request["ticket"] is null when the value is absent, so ToString throws and the
                // catch returns an empty string.
                try
                {
                    return Request["ticket"].ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
    }
}
