/*
 * Receives account fields as request parameters, builds an Account from them and passes it to the
 * shared PPService's ModifyUser, then answers "success".
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using PassPort;

namespace Web.PassPortLogin
{
    public class syncAccount : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        /// <summary>
        /// One static instance serves every request to this page.
        /// </summary>
        private static readonly PPService ppService = new PPService();

        protected void Page_Load(object sender, EventArgs e)
        {
            ppService.ModifyUser(GetSyncAccount());
            // Written only after ModifyUser returns; an exception there ends the request before
            // this line.
            Response.Write("success");
        }

        private Account GetSyncAccount()
        {
            Account acc = new Account();

            // The Request indexer looks the name up across query string, form, cookies and server
            // variables; a missing name gives null.
            acc.username = Request["username"];
            try
            {
                // Dates and numbers that fail to parse are ignored and leave the Account's
                // default; a missing value converts to DateTime.MinValue or 0 rather than
                // throwing.
                acc.birthday = Convert.ToDateTime(Request["birthday"]);
            }
            catch
            {
            }
            acc.email = Request["email"];
            acc.homepage = Request["homepage"];
            acc.id = Request["id"];
            acc.msn = Request["msn"];
            acc.nickname = Request["nickname"];
            acc.numberId = Request["numberId"];
            acc.password = Request["password"];
            acc.phone = Request["phone"];
            acc.qq = Request["qq"];
            acc.realName = Request["realName"];
            acc.regionId = Request["regionId"];
            try
            {
                acc.registerTime = Convert.ToDateTime(Request["registerTime"]);
            }
            catch
            {
            }
            acc.schoolId = Request["schoolId"];
            try
            {
                acc.sex = Convert.ToInt32(Request["sex"]);
            }
            catch
            {
            }
            try
            {
                acc.state = Convert.ToInt32(Request["state"]);
            }
            catch
            {
            }
            try
            {
                acc.type = Convert.ToInt32(Request["type"]);
            }
            catch
            {
            }
            return acc;

        }

    }
}
