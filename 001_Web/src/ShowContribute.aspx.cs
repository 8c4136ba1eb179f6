/*
 * Shows one contribution on first load by reading the row for pkId, putting its title into
 * TitleLabel and passing its page type and content through manualPaging into ContentLabel;
 * postbacks leave both labels as they were.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using web.User;
namespace web
{
    public class ShwContribute : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Label TitleLabel;
        protected Label ContentLabel;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                init();
            }
        }
        private void init()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            System.Data.DataSet set1 = gd.ContributeByPkId(pkId);
            // Only the first row is used, so an empty result for pkId throws here.
            System.Data.DataRow dr = set1.Tables[0].Rows[0];
            TitleLabel.Text = dr["intactTitle"].ToString ();
            ContentLabel.Text = manualPaging(dr["pageType"].ToString(), dr["content"].ToString());
        }


    }
}
