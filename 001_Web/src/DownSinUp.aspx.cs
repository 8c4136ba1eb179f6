/*
 * Builds a download link on first load from three query-string values read by position: the first
 * is a path, the second a file name and the third a type code that picks the link text. The link
 * always points to Down.aspx with the path and file name passed through, and a missing value reads
 * as empty.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using webBase;

public class User_DownSinUp : System.Web.UI.Page
{
    protected HtmlForm form1;
    protected HyperLink hyDown;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Types "1" and "2" choose two different ready-to-download messages. Anything else,
            // including an empty Type, shows the failure text but still sets the link.
            if (Type == "1")
            {
                hyDown.Text = "已导出Excel数据，点击下载，下载完毕请关闭！";
            }
            else if (Type == "2")
            {
                hyDown.Text = "已压缩图片文件，点击下载，下载完毕请关闭！";
            }
            else
            {
                hyDown.Text = "下载失败！";
            }

            hyDown.NavigateUrl = "Down.aspx?path=" + Path + "&fileName=" + Name;
        }
    }

    /// <summary>
    /// Reads the third query-string value by position, not by key, so parameter order in the URL
    /// matters. An out-of-range index is caught and yields an empty string.
    /// </summary>
    public string Type
    {
        get
        {
            try
            {
                return Request.QueryString[2];
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    public string Path
    {
        get
        {
            try
            {
                return Request.QueryString[0];
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    public string Name
    {
        get
        {
            try
            {
                return Request.QueryString[1];
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
