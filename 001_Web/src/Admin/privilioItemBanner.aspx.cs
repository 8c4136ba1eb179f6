/*
 * Fills two admin drop-down lists, one of banners and one of banner groups, on the first load of
 * the page only, so a postback keeps the user's choice. For each list, readOthersAssign() chooses
 * the data source: every row, or only rows tied to the current AdminId. The item to preselect
 * comes from the query string by position, the first value for the banner list and the second for
 * the group list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    public class privilioItemBanner : AdminPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm myform;

        protected System.Web.UI.WebControls.DropDownList d_banner;
        protected System.Web.UI.WebControls.DropDownList d_grouping;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                init();
                init1();
            }
        }

        private void init()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            if (readOthersAssign())
            {
                ds = getData.Banner();
            }
            else
            {
                ds = getData.BannerByAdminId(AdminId);
            }
            d_banner.DataSource = ds;
            d_banner.DataBind();
            // dropDown runs after DataBind because the items must exist before bannerId can
            // preselect one of them.
            dropDown(d_banner, bannerId);
        }
        private void init1()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            if (readOthersAssign())
            {
                ds = getData.BannerGroup();
            }
            else
            {
                ds = getData.BannerGroupByAdminId(AdminId);
            }
            d_grouping.DataSource = ds;
            d_grouping.DataBind();
            // Preselection happens before the suffix loop below, so it works on the items as
            // bound.
            dropDown(d_grouping, groupingId);
            foreach (ListItem item in d_grouping.Items)
            {
                // Only the display text of each item changes.
                item.Text += "组";
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion
        private int bannerId
        {
            get
            {
                try
                {
                    // Reads the first query parameter by position, whatever its name. A missing
                    // parameter or a non-numeric value throws, and the catch turns either case
                    // into 0.
                    string id = Request.QueryString[0].ToString();
                    return Convert.ToInt32(id);
                }
                catch
                {
                    return 0;
                }
            }
        }
        private int groupingId
        {
            get
            {
                try
                {
                    // Reads the second query parameter by position. For example, "?a=5&b=2" gives
                    // bannerId 5 and groupingId 2, and "?a=5" alone gives groupingId 0.
                    return Convert.ToInt32(Request.QueryString[1].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
