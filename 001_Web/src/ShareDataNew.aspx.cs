/*
 * Handles a user-data sync request from a single sign-on share-data service. Page_Load reads
 * ticketid from the query string and runs SyncUser on a thread-pool thread via BeginInvoke,
 * without waiting for it. SyncUser starts the sync with the remote service and runs the user sync
 * only when it is requested and enabled. It then always reports a result code back through
 * endSyncByResult.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using COM;
using webreferenceNew;
using webBase;
using web.User;

public class ShareDataNew : webBase.PageBase
{
    ShareDataResultDto endResult;
    ShareDataParamDto param;
    SSOUtilityNew su;
    AsyncCallback callback;
    protected System.Web.UI.HtmlControls.HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        RunTaskDelegate del = new RunTaskDelegate(SyncUser);
        // TicketId is read here, on the request thread, before the background work starts; the
        // response does not wait for the sync to finish.
        IAsyncResult ar = del.BeginInvoke(this.TicketId, callback, null);
    }

    private void SyncUser(string ticketId)
    {
        param = new ShareDataParamDto();
        endResult = new ShareDataResultDto();
        endResult.codeSpecified = true;//否则结果代码不随结果发送

        // The single sign-on settings, including the service URL, come from SSOConfig.xml next to
        // the page.
        string path = Server.MapPath("SSOConfig.xml");
        su = new SSOUtilityNew(path);

        param.ticketid = ticketId;

        try
        {
            // beginSync returns a new param that replaces the one holding the ticket. If it
            // throws, the catch still reports using the original ticket id.
            param = new ShareData20Service(su.ServiceUrl).beginSync(param);
            // User sync runs only if the returned dataKinds include "user" and
            // Config.isControlForSELTAREN is on. A null dataKinds makes IsSync throw, which ends
            // in the catch with code -2.
            if (IsSync(param.dataKinds) && Config.isControlForSELTAREN)
            {
                string userSync = su.SynUser(param);
                // Result codes are 0 for "Success", -1 for "No User Data" and -2 for any other
                // reply, and the reply text goes back as the content.
                if (userSync == "Success")
                {
                    endResult.code = 0;
                }
                else if (userSync == "No User Data")
                {
                    endResult.code = -1;
                }
                else
                {
                    endResult.code = -2;
                }

                endResult.content = userSync;
                endResult.ticketid = param.ticketid;
                endResult.version = param.version;
                endResult.dataKind = "user";
            }
            else
            {
                endResult.code = -2;
                endResult.content = "dataKinds数组为空或者不包括user项";
                endResult.ticketid = param.ticketid;
                endResult.version = param.version;
                endResult.dataKind = "user";
            }
        }
        catch (Exception ex)
        {
            endResult.code = -2;
            endResult.content = ex.Message;
            endResult.ticketid = param.ticketid;
            endResult.version = param.version;
            endResult.dataKind = "user";
        }

        // A fresh service client sends the end result on every path, whether the sync succeeded or
        // failed.
        ShareData20Service service = new ShareData20Service(su.ServiceUrl);
        service.endSyncByResult(endResult);
    }

    private bool IsSync(string[] dataKinds)
    {
        // True when any entry, trimmed and lower-cased, equals "user".
        bool isSync = false;
        foreach (string str in dataKinds)
        {
            if (str.ToLower().Trim() == "user")
            {
                isSync = true;
                break;
            }
        }
        return isSync;
    }

    private string Sync
    {
        get
        {
            // A missing query value makes Trim throw on null, and the catch turns that into an
            // empty string.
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

    private int AppID
    {
        get
        {
            // A missing or non-numeric appID gives 0.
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

    private string TicketId
    {
        get
        {
            try
            {
                return Request.QueryString["ticketid"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    private string Version
    {
        get
        {
            try
            {
                return Request.QueryString["version"].Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Matches SyncUser's signature so it can run through BeginInvoke.
    /// </summary>
    private delegate void RunTaskDelegate(string ticketId);
}
