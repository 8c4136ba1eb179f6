/*
 * Script-callable web service that reports an account's forwarded messages as one delimited
 * string. Both methods load forward rows by account name and status, look up the account's pkId,
 * and emit one record per row as "name^bigClassId^count^url@". Rows with template 32 or 63 get a
 * link to the forward display page carrying the ids, the URL-encoded account name and an MD5
 * authority value; other rows get an empty link. The total-count variant differs only in putting
 * the sum of all row counts in every record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.ComponentModel;
using DataAccess;
using System.Text;

namespace Web.Service
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class ForwardMessageService : System.Web.Services.WebService
    {
        [WebMethod]
        public string GetForwardMessagesByAccountId(string AccountName, int Status)
        {
            int totalCount = 0, menuId = 0, bigClassId = 0;
            string menuName = "", url = "";
            int count = 0, userId = 0;
            StringBuilder sb = new StringBuilder();

            DataSet MessageForwardDataSet = new DataSet();
            MessageForwardDataSet = new GetData().MessageForwardByUserName(AccountName, Status, ref totalCount);
            DataSet usersSet = new DataSet();
            usersSet = new GetData().UsersByName(AccountName);
            // With no matching user, userId stays 0 in the link.
            if (usersSet.Tables[0].Rows.Count > 0)
            {
                userId = Convert.ToInt32(usersSet.Tables[0].Rows[0]["pkId"]);
            }

            foreach (DataRow dataRow in MessageForwardDataSet.Tables[0].Rows)
            {
                menuId = Convert.ToInt32(dataRow["menuId"].ToString());
                bigClassId = Convert.ToInt32(dataRow["bigClassId"].ToString());
                menuName = dataRow["name"].ToString();
                count = Convert.ToInt32(dataRow["count"].ToString());
                switch (dataRow["templateId"].ToString())
                {
                    case "32":
                    case "63":
                        url = GetUrl() + "/Customize/torsanex/messageForwardShow.aspx?type="
                            + bigClassId + "&menuId=" + menuId + "&userId="
                            + userId + "&accountName=" + HttpUtility.UrlEncode(AccountName) + "&authority="
                            + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5");
                        break;
                    default:
                        url = "";
                        break;
                }
                // Example: row "News", class 3, count 4, another template gives "News^3^4^@".
                // Every record ends in '@', and no rows give "".
                sb.Append(menuName + "^" + bigClassId + "^" + count + "^" + url + "@");
            }
            return sb.ToString();
        }

        [WebMethod]
        public string GetForwardMessagesTotalCountByAccountId(string AccountName, int Status)
        {
            int totalCount = 0, menuId = 0, bigClassId = 0;
            string menuName = "", url = "";
            int count = 0, userId = 0;
            int totalMessageCount = 0;
            StringBuilder sb = new StringBuilder();

            DataSet MessageForwardDataSet = new DataSet();
            MessageForwardDataSet = new GetData().MessageForwardByUserName(AccountName, Status, ref totalCount);
            DataSet usersSet = new DataSet();
            usersSet = new GetData().UsersByName(AccountName);
            if (usersSet.Tables[0].Rows.Count > 0)
            {
                userId = Convert.ToInt32(usersSet.Tables[0].Rows[0]["pkId"]);
            }

            // Summed in a first pass so every record can carry the total: counts 2 and 5 put 7 in
            // both records.
            foreach (DataRow dataRow in MessageForwardDataSet.Tables[0].Rows)
            {
                count = Convert.ToInt32(dataRow["count"].ToString());
                totalMessageCount = totalMessageCount + count;
            }

            foreach (DataRow dataRow in MessageForwardDataSet.Tables[0].Rows)
            {
                menuId = Convert.ToInt32(dataRow["menuId"].ToString());
                bigClassId = Convert.ToInt32(dataRow["bigClassId"].ToString());
                menuName = dataRow["name"].ToString();
                count = Convert.ToInt32(dataRow["count"].ToString());
                switch (dataRow["templateId"].ToString())
                {
                    case "32":
                    case "63":
                        url = GetUrl() + "/Customize/torsanex/messageForwardShow.aspx?type="
                            + bigClassId + "&menuId=" + menuId + "&userId="
                            + userId + "&accountName=" + HttpUtility.UrlEncode(AccountName) + "&authority="
                            + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5");
                        break;
                    default:
                        url = "";
                        break;
                }
                sb.Append(menuName + "^" + bigClassId + "^" + totalMessageCount + "^" + url + "@");
            }
            return sb.ToString();
        }

        protected string GetUrl()
        {
            string Url = "";

            Url = "http://";

            Url += Context.Request.ServerVariables["SERVER_NAME"];

            if (Context.Request.ServerVariables["SERVER_PORT"] != "80")
                Url = Url + ":" + Context.Request.ServerVariables["SERVER_PORT"];

            return Url;
        }
    }
}
