/*
 * Empty user control: it declares only the itemParameters text box, and its load handler does
 * nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.Module
{
    public class Set_Font : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox itemParameters;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
