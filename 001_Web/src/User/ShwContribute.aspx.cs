/*
 * Shows one contribution's title and content. When the record's page type is "2", the content is
 * split at marker BUTTON elements and only the page named by pageIndex is shown, followed by
 * numbered page links. For page type "0" the markers are removed and the whole text is shown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using webBase;
using SystemFramework;
using DataAccess;
using DataAccess.Model;
namespace web.User
{
    /// <summary>
    /// ShwContribute 的摘要说明。
    /// </summary>
    public class ShwContribute : UserPageBase
    {
        protected HtmlForm form1;
        protected Label TitleLabel;
        protected Label ContentLabel;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                init();
            }
        }

        private void init()
        {
            DataSet ds = new GetData().ContributeByPkId(PkId);
            // Only the first returned row is used.
            DataRow dr = ds.Tables[0].Rows[0];

            TitleLabel.Text = dr["intactTitle"].ToString();
            ContentLabel.Text = manualPaging(dr["pageType"].ToString(), this.RConvertUrl(dr["content"].ToString()));

        }

        private string manualPaging(string pageType, string content)
        {
            string showPaging = string.Empty;
            // Lazily matches each BUTTON element whose id is ZDSOFTPAGINGTAG, from its opening tag
            // up to the nearest closing tag.
            Regex re = new Regex("<BUTTON.*?id=ZDSOFTPAGINGTAG.*?</BUTTON>");

            if (pageType == "2")//人工分页
            {
                // Example: two markers give 3 pieces. With pageIndex 2, the output is piece 2
                // followed by links for 1 and 3, with 2 in bold red.
                string[] strArray = re.Split(content);
                int Count = strArray.Length;
                if (Count > 1)
                {
                    for (int i = 1; i < this.pageIndex; i++)
                        showPaging += " [<a href='ShwContribute.aspx?pkId=" + this.PkId.ToString() + "&pageIndex=" + i.ToString() + "'>" + i.ToString() + "</a>] ";

                    showPaging += " [<font color='red'><b>" + this.pageIndex.ToString() + "</b></font>] ";

                    for (int i = this.pageIndex + 1; i <= Count; i++)
                        showPaging += " [<a href='ShwContribute.aspx?pkId=" + this.PkId.ToString() + "&pageIndex=" + i.ToString() + "'>" + i.ToString() + "</a>] ";

                    showPaging += "</p>";
                }
                // When there is only one piece, no links are built and the page is just the
                // content plus an opening right-aligned paragraph.
                showPaging = strArray[this.pageIndex - 1] + "<p align='right'>" + showPaging;

            }
            else if (pageType == "0")//无分页
            {
                // Any other page type returns an empty string.
                showPaging = re.Replace(content, string.Empty);
            }
            return showPaging;
        }

        private int PkId
        {
            get
            {
                // Reads the first query-string value, whatever its name.
                return Convert.ToInt32(this.Request.QueryString[0]);
            }
        }

        protected int pageIndex
        {
            get
            {
                try
                {
                    // A missing or non-numeric pageIndex falls back to 1.
                    return Convert.ToInt32(this.Request.Params["pageIndex"].ToString());
                }
                catch
                {
                    return 1;
                }
            }
        }

    }
}
