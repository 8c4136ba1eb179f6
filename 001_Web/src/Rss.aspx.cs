/*
 * Produces an RSS listing by binding news rows to RSSRepeater. The id query value selects a
 * column; 0, or an id that is missing or not a number, means all news. The count value sets how
 * many items are fetched and defaults to 20. name holds the feed's title text for the markup.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;
using SystemFramework;

namespace Web
{
    public class Rss : web.User.UserPageBase
    {
        protected System.Web.UI.WebControls.Repeater RSSRepeater;
        protected string name = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                InitData();
            }
        }
        private void InitData()
        {
            int totalCount = 0;
            int pageCount = 0;
            DataSet ds = new DataSet();
            if (BigClassId == 0)
            {
                name = "所有栏目新闻";
                // "pkId>0" matches every news row; only page 1 is fetched.
                ds = new GetData().NewsByPage("pkId>0", 1, PageSize, ref pageCount, ref totalCount);
            }
            else
            {
                DataSet bigClassDs = new DataSet();
                GetData gd = new GetData();
                bigClassDs = gd.BigClassByPkId(BigClassId);
                // An unknown column leaves name empty and binds an empty DataSet, which gives a
                // feed with no items.
                if (bigClassDs.Tables[0].Rows.Count != 0)
                {
                    name = "栏目" + bigClassDs.Tables[0].Rows[0]["name"].ToString() + "下的新闻";
                    ds = new GetData().NewsByBigClassIdAndpassed(1, -1, BigClassId, 1, PageSize, 1);
                }
            }
            RSSRepeater.DataSource = ds;
            RSSRepeater.DataBind();
        }

        private int BigClassId
        {
            get
            {
                try
                {
                    // A missing id throws on ToString and a value such as "abc" fails conversion;
                    // both end up as 0.
                    return Convert.ToInt32(Request.QueryString["id"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
        private int PageSize
        {
            get
            {
                try
                {
                    // The same fallback applies: a count that is missing or not a number gives 20,
                    // while any number, including 0 or a negative one, passes through.
                    return Convert.ToInt32(Request.QueryString["count"].ToString());
                }
                catch
                {
                    return 20;
                }
            }
        }
    }
}
