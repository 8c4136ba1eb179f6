/*
 * User control holding only an itemParameters text box; loading it does nothing.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace web.Module
{
    public class Set_Print : UserControl
    {
        protected TextBox itemParameters;

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
