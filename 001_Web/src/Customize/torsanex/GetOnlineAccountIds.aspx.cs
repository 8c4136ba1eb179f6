/*
 * Writes the values of the application-wide OnlineAccountIds dictionary as one comma-separated
 * string, or an empty response when that entry is missing or is not a Dictionary<string,string>.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

namespace web.Customize.torsanex
{
    public class GetOnlineAccountIds : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string onlineAccountIds = string.Empty;

            Dictionary<string,string> accounts = Application["OnlineAccountIds"] as Dictionary<string,string>;
            if (accounts != null)
            {
                string[] ids = new string[accounts.Count];
                accounts.Values.CopyTo(ids, 0);
                
                // Values are joined in the dictionary's enumeration order; values "7" and "9" give
                // "7,9".
                onlineAccountIds = string.Join(",", ids);
            }
            Response.Write(onlineAccountIds);
        }
    }
}
