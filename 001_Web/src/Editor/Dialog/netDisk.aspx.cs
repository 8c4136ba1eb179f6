/*
 * Editor dialog page that copies a remote file into the site's images/uploadfiles folder when the
 * query string carries upload=true. Every load computes the milliseconds since 1970-01-01 and an
 * MD5 hash of a fixed prefix joined to that count, exposed as properties for the page markup. For
 * an upload, the file name and source URI come from the query string, and the name is passed
 * through ConvertString.FileName. The target path must resolve strictly inside the upload folder,
 * the source must be an absolute http or https URI, and server-executable extensions are refused.
 * Only then is the file downloaded and the name handed to client-side callbacks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.Web.Security;
using System.Security.Cryptography;

namespace Web.Editor.Dialog
{
  public class netDisk : System.Web.UI.Page
    {
        long m_TimeMillis;
        protected HtmlForm form1;
        private string m_fileName=string.Empty;
        private string m_md5TimeTick = String.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // DateTime.Now is local time, so the count is local milliseconds since the parsed 1970
            // date.
            TimeSpan ts = DateTime.Now - Convert.ToDateTime("1970 - 1 - 1");
            TimeMillis = Convert.ToInt64(ts.TotalMilliseconds);
            // HashPasswordForStoringInConfigFile returns the MD5 digest as a hex string.
            md5TimeTick = FormsAuthentication.HashPasswordForStoringInConfigFile("YOUR_APP_ID" + TimeMillis , "MD5");
            if(Upload)
            {
                WebClient client = new WebClient();
                // The name is normalized first so that the path and extension checks judge the
                // name that will be stored.
                fileName=webBase.ConvertString.FileName(fileName);
                string uploadDir = System.IO.Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory + "images/uploadfiles/");
                string targetPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(uploadDir, fileName));
                // Rejects targets outside the folder and the folder itself; an empty name resolves
                // to uploadDir, fails the length test and returns.
                if (!targetPath.StartsWith(uploadDir, StringComparison.OrdinalIgnoreCase) || targetPath.Length <= uploadDir.Length)
                {
                    return;
                }
                Uri sourceUri;
                // Every failed check returns silently, with no message or callback.
                if (!Uri.TryCreate(fileUri, UriKind.Absolute, out sourceUri) || (sourceUri.Scheme != Uri.UriSchemeHttp && sourceUri.Scheme != Uri.UriSchemeHttps) || IsServerScript(targetPath))
                {
                    return;
                }
                client.DownloadFile(sourceUri, targetPath);
                // The first callback is wrapped in try so that a missing dialogArguments does not
                // stop the second.
                Response.Write("<script>try {dialogArguments.addFileNames('" + HttpUtility.JavaScriptStringEncode(fileName) + "'); } catch(e){}</script>");
                Response.Write("<script>parent.UploadSaved('"+HttpUtility.JavaScriptStringEncode(fileName)+"');</script>"); 
            }
           
            
        }
        private static bool IsServerScript(string path)
        {
            string[] blocked = { ".aspx", ".asp", ".ashx", ".asmx", ".ascx", ".axd", ".asa", ".cer", ".cdx", ".config", ".cs", ".vb", ".cshtml", ".vbhtml", ".master", ".svc", ".soap", ".rem", ".xamlx", ".shtml", ".shtm", ".stm", ".php", ".jsp", ".exe", ".dll", ".bat", ".cmd" };
            // Trailing dots and spaces are trimmed before the extension is taken, so "a.aspx. " is
            // checked as ".aspx"; the comparison is lowercase.
            string ext = System.IO.Path.GetExtension(path.TrimEnd('.', ' ')).ToLowerInvariant();
            return Array.IndexOf(blocked, ext) >= 0;
        }
        public string md5TimeTick
        {
            set { m_md5TimeTick = value; }
            get { return m_md5TimeTick; }
        }
        public long TimeMillis
        {
            get { return m_TimeMillis; }
            set { m_TimeMillis = value; }
        }
        public bool Upload
        {
            get
            {
                try
                {
                    // A missing key or any value that is not "true" or "false" gives false.
                    return Convert.ToBoolean(Request.QueryString["upload"].ToString());
                }
                catch
                {
                    return false;
                }
            }
        }
        public string fileName
        {
            get
            {
                try
                {
                    // The decoded query value is cached after the first read; the setter in
                    // Page_Load replaces it with the normalized name.
                    if (m_fileName == "" || m_fileName == null)
                    {
                        m_fileName = Server.UrlDecode(Request.QueryString["fileName"].ToString());
                    }
                    
                    
                }
                catch
                {
                    m_fileName = "";

                }
                return m_fileName;
            }
            set
            {
                m_fileName = value;
            }
        }

        public string fileUri
        {
            get
            {
                try
                {
                    // A missing fileUri key gives an empty string, which then fails Uri.TryCreate.
                    return Server.UrlDecode(Request.QueryString["fileUri"].ToString());

                }
                catch
                {
                    return "";
                }
            }
        }
    }
}
