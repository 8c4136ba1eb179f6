/*
 * Shows one site contribution's audit remark to a signed-in user, reading the record key from the
 * query string and filling the label once on first load; visitors without a user id are redirected
 * to login.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class User_viewSiteAuditRemark : web.User.UserPageBase
{
    protected HtmlForm form1;
    protected Label RemarkLabel;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (this.UserId == 0)
        {
            // Redirect ends the response here, so init is not reached.
            this.Response.Redirect("~/User/login.aspx");
        }
        if (!this.Page.IsPostBack)
        {
            init();
        }
    }
    
    private void init()
    {
        DataSet ds = new DataAccess.GetData().SiteContributeByPkId(this.PkId);
        // Expects the lookup to return at least one row.
        DataRow dr = ds.Tables[0].Rows[0];
        this.RemarkLabel.Text = dr["auditRemark"].ToString();
    }
    private int PkId
    {
        // Takes the first query-string value whatever its name, so "?id=42" yields 42.
        get { return Convert.ToInt32(this.Request.QueryString[0]); }
    }
}
