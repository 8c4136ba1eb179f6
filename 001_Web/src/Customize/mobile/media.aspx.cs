/*
 * Renders the player markup for one news item's uploaded media file into the label image. The item
 * is chosen by the pkId, GradeId and GateId query values. A .flv file gets an embed of a Flash
 * player whose URL carries the file path and a 1/0 autoplay flag. Other files get markup from
 * ConvertString.htmlString, with its autostart attribute replaced. Width and Height from the query
 * override the stored size when nonzero. Any exception is swallowed and leaves the label empty.
 * PathPrefix supplies the absolute base URL for every link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

namespace web.Customize.mobile
{
    public class media : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label image;

        protected void Page_Load(object sender, EventArgs e)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // Starts from the query Width and subtracts the stored width, with a floor of 30.
            // Example: Width=200 and a stored width of 120 give 80. With Width absent, 0-120 is
            // raised to 30.
            int width = Width ;
            // A missing pkId, GradeId or GateId is passed as 0.
            ds = gd.NewsByPkId(pkId, GradeId, GateId);
            try
            {
                // Rows[0] throws when nothing matched. The empty catch below then leaves the label
                // blank.
                DataRow dr = ds.Tables[0].Rows[0];
                width = width - Convert.ToInt32(dr["width"].ToString());
                if (width < 30)
                {
                    width = 30;
                }
                // The extension is taken from the mapped upload path and compared in lower case.
                // Only ".flv" selects the Flash branch.
                string extension = new FileInfo(HttpContext.Current.Server.MapPath("~/\\" + webBase.Config.uploadUploadFiles + dr["imageName"].ToString())).Extension;
                string AutoStart="";
                string htmlString;
                if (extension.ToLower()==".flv")
                {
                    // A query AutoStart value takes precedence over the stored mediaAutostart. The
                    // Flash player URL receives "1" or "0".
                    if (Request.QueryString["AutoStart"] != null)
                    {
                        // Example: ?AutoStart=TRUE parses to true and gives "1". Text that is not
                        // a boolean throws and is swallowed, so nothing renders.
                        AutoStart = (this.AutoStart).ToString().ToLower() == "true" ? "1" : "0";
                    }
                    else
                    {
                        AutoStart = dr["mediaAutostart"].ToString() == "1" ? "1" : "0";
                    }
                    // A Width or Height of 0, meaning the parameter was absent, falls back to the
                    // stored dimension.
                    image.Text = "<embed id=\"flvObject\" src=\"" + PathPrefix + "user/images/FLVPlayer.swf?vcastr_file=" + PathPrefix + "images/" + webBase.Config.uploadUploadFiles + dr["imageName"].ToString() + "&IsAutoPlay=" + AutoStart + "\" allowfullscreen=\"true\" quality=\"high\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" type=\"application/x-shockwave-flash\" width=\"" + (Width == 0 ? dr["width"].ToString(): Width.ToString()) + "\" height=\"" + (Height == 0 ? dr["height"].ToString() : Height.ToString()) + "\"> </embed>";
                }
                else
                {
                    if (Request.QueryString["AutoStart"] != null)
                    {
                        // bool.ToString gives "True" or "False", so the attribute becomes, for
                        // example, autostart="True".
                        AutoStart = "autostart=\"" + this.AutoStart.ToString()+ "\"";
                    }
                    else
                    {
                        AutoStart = Convert.ToInt32(dr["mediaAutostart"].ToString()) == 1 ? "autostart=\"true\"" : "autostart=\"false\"";
                    }
                    htmlString = webBase.ConvertString.htmlString(PathPrefix, dr["imageName"].ToString(), Convert.ToInt32(Height == 0 ? dr["height"].ToString() : Height.ToString()), Convert.ToInt32(Width == 0 ? dr["width"].ToString() : Width.ToString()), webBase.Config.uploadUploadFiles);
                    // The swap only takes effect if the generated markup contains exactly
                    // autostart="false"; otherwise the markup is used unchanged.
                    image.Text = htmlString.Replace("autostart=\"false\"", AutoStart);
                }
            }
            catch
            {
 
            }
        }
        /// <summary>
        /// Is true when the parameter is absent; otherwise the value is parsed with
        /// Convert.ToBoolean.
        /// </summary>
        protected Boolean AutoStart
        {
            get {
                return (Request.QueryString["AutoStart"] == null) || Convert.ToBoolean(Request.QueryString["AutoStart"].ToString());
            }
        }
        /// <summary>
        /// Returns 0 when absent, which callers treat as "use the stored size". A non-numeric value
        /// throws FormatException. Height, pkId, GradeId and GateId below follow the same pattern.
        /// </summary>
        protected int Width
        {
            get {
                if (Request.QueryString["Width"] != null)
                {
                    return Convert.ToInt32(Request.QueryString["Width"]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int Height
        {
            get
            {
                if (Request.QueryString["Height"] != null)
                {
                    return Convert.ToInt32(Request.QueryString["Height"]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int pkId
        {
            get
            {
                if (Request.QueryString["pkId"] != null)
                {
                    return Convert.ToInt32(Request.QueryString["pkId"]);
                }
                else
                {
                    return 0;
                }
            }
        }

        protected int GradeId
        {
            get
            {
                if (Request.QueryString["GradeId"] != null)
                {
                    return Convert.ToInt32(Request.QueryString["GradeId"]);
                }
                else
                {
                    return 0;
                }
            }
        }

        protected int GateId
        {
            get
            {
                if (Request.QueryString["GateId"] != null)
                {
                    return Convert.ToInt32(Request.QueryString["GateId"]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected string PathPrefix
        {
            get
            {
                string appPath = this.Context.Request.ApplicationPath;
                int count = this.Context.Request.Url.Port;
                if (appPath == "/")
                {
                    appPath = "";
                }
                string webServerName;
                if (this.Context.Request.Url.IsDefaultPort)
                {
                    webServerName = this.Context.Request.Url.Host + appPath;
                }
                else
                {
                    webServerName = this.Context.Request.Url.Host + ":" + count.ToString() + appPath;
                }
                string result = this.Context.Request.Url.Scheme + "://" + webServerName + "/";
                return result;
            }
        }
    }
}
