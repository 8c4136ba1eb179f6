/*
 * Checks that a feature is enabled when the page loads, then looks up a record by the phone number
 * entered. On a match it stores the record's pkId in session and redirects to the detail page;
 * otherwise it shows a browser alert.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using web.Admin;

namespace web
{
    public class BigResearVerify : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText Phone;
        protected Button Sure;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!sbwFunctionControle.IsSupportTasks())
            {
                Response.Redirect("ErrorInfo.aspx");
            }
        }

        protected void Sure_Click(object sender, System.EventArgs e)
        {
            DataSet dataSet = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            dataSet = getData.BigResearVerify(Phone.Value);
            // Only the first row is used, so duplicate matches resolve to whichever row comes
            // first.
            if (dataSet.Tables[0].Rows.Count > 0)
            {
                Session["BigResearPkId"] = dataSet.Tables[0].Rows[0]["pkId"].ToString();
                Response.Redirect("BigResear.aspx?pkId=" + dataSet.Tables[0].Rows[0]["pkId"].ToString());
            }
            else
            {
                // With no match, the page stays and shows an alert asking the user to retry.
                Response.Write("<script>alert('输入错误请重新输入！')</script>");
            }
        }
    }
}
