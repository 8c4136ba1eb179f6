/*
 * Fetches the address given in the url query parameter with an HTTP GET and writes the body back
 * as text/xml. A missing url, a scheme other than http, or any failure during the request gives an
 * empty response.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using System.Text;
using System.Net;


namespace Web.Service
{
    public class GetXmlFileWithUrl : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set before any early return, so even empty replies carry the XML content type.
            Response.ContentType = "text/xml";
            string url = Url;
            string strFileInfo = "";
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            try
            {
                Uri RemotingUrl = new Uri(url);
                HttpWebRequest request = null;
                HttpWebResponse myResponse = null;
                System.IO.StreamReader sr = null;//read http content

                strFileInfo = "";
                // Only the http scheme is fetched; https and other schemes leave strFileInfo
                // empty.
                if (RemotingUrl.Scheme == Uri.UriSchemeHttp)
                {
                    request = (HttpWebRequest)WebRequest.Create(RemotingUrl);
                    request.Method = "GET";
                    myResponse = (HttpWebResponse)request.GetResponse();
                    // The body is decoded as UTF-8, whatever charset the remote server declares.
                    sr = new System.IO.StreamReader(myResponse.GetResponseStream(), Encoding.UTF8); //返回输出内容
                    strFileInfo = sr.ReadToEnd();
                    myResponse.Close();
                }
            }
            catch
            {
                // Malformed URLs, network errors and non-success statuses, which GetResponse
                // reports as WebException, all end with an empty body.
                return;
            }
            Response.Write(strFileInfo);
        }
        private string Url
        {
            get
            {
                return Request.QueryString["url"];
            }
        }
    }
}
