/*
 * Runs an incremental user sync and reports the result back to the remote service. When the sync
 * query value passes IsSync and the Config switch is on, SSOUtility reads SSOConfig.xml beside the
 * page and pulls changed users. Its result string is turned into a code in a one-row
 * ShareDataResult table. That table is serialized to XML and passed to endSync at the service URL
 * taken from the same configuration. Otherwise the page does nothing.
 */
using webBase;
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using web.User;

public class ShareDataOld : PageBase
{
    DataTable dt;
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        dt = GetTable();
        DataRow newRow = dt.NewRow();

        #region 增量同步
        if (IsSync() && Config.isControlForSELTAREN)
        {
            newRow["appID"] = AppID;
            newRow["dataKind"] = "user";

            string configFile = Server.MapPath("SSOConfig.xml");
            SSOUtility synUtility = new SSOUtility(configFile);

            string result = synUtility.SynUser();
            // Success gives code 0 and No User Data gives -1. Any other text, which is an
            // exception message from SynUser, gives -2, and content keeps the text itself.
            if (result == "Success")
            {
                newRow["code"] = 0;
            }
            else if (result == "No User Data")
            {
                newRow["code"] = -1;
            }
            else
            {
                newRow["code"] = -2;
            }
            newRow["content"] = result;
            dt.Rows.Add(newRow);

            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            string xml = ds.GetXml();
            // GetXml writes no XML declaration, so one is prepended here.
            xml = "<?xml version=\"1.0\" encoding=\"GBK\" ?>" + xml;

            //调用应用系统服务
            InvokeWebservice(synUtility.ServiceUrl, "net.galvador.seltaren.service", "ShareDataService", "endSync", new object[] { xml });
        }
        #endregion
    }

    bool IsSync()
    {
        bool result = false;
        // Accepts only three-character values whose middle character is the digit 0: 100 is a sync
        // and 110 is not, while 1a0 throws in ToInt32 and also counts as not.
        if (Sync.Length == 3)
        {
            try
            {
                int intSync = Convert.ToInt32(Sync.Substring(1, 1));
                if (intSync == 0)
                    result = true;
            }
            catch
            {
                result = false;
            }
        }
        else
        {
            result = false;
        }
        return result;
    }

    #region 属性
    string Sync
    {
        get
        {
            try
            {
                return Request.QueryString["sync"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    int AppID
    {
        get
        {
            try
            {
                return Convert.ToInt32(Request.QueryString["appID"].Trim());
            }
            catch
            {
                return 0;
            }
        }
    }
    #endregion

    #region DataTable：ShareDataResult
    DataTable GetTable()
    {
        DataTable dt = new DataTable("ShareDataResult");
        dt.Columns.Add("appID", typeof(int));
        dt.Columns.Add("dataKind", typeof(string));
        dt.Columns.Add("code", typeof(int));
        dt.Columns.Add("content", typeof(string));
        return dt;
    }
    #endregion
}
