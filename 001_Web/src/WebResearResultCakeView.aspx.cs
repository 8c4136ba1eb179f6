/*
 * Sends a button click on to the bar result page for the same survey.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Web
{
    public partial class WebResearResultCakeView : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ViewPole_Click( object sender , EventArgs e )
        {
            // Uses the query string first, then the id the bar page saved in session; with
            // neither, Convert.ToInt32(null) gives 0.
            object bigClassPkId = Request.QueryString["bigClassPkId"] ?? Session["bigClassPkId"];
            int bigClassId = Convert.ToInt32(bigClassPkId);
            Response.Redirect("WebResearResultPole.aspx?bigClassPkId="+bigClassId);
        }
    }
}
