/*
 * Page code-behind whose load handler does no work; it only declares the form field.
 */
using System;
using System.Web.UI.HtmlControls;

namespace web.Customize.torsanex
{
    public class iframe : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
