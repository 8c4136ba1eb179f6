/*
 * Shows a monthly table of contributions per unit, one page at a time. Page_Load copies the page
 * index from the request into Hidden1 on every request. Only on the first load does it fill the
 * month list, parse the positional settings in itemParameters, look up the CSS class, and call
 * init for the month named by statTime. init turns that month into a date range, queries one page
 * of totals, and binds the grid, the pager and per-row links. The query button does not bind
 * anything itself: it validates the year and redirects to the base url with a statTime parameter,
 * and that new first-load request draws the chosen month. getAparams must run before GetCssName
 * and init, because both read fields that it sets.
 */
namespace web.Module
{
    using Coalesys.WebMenu;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using webBase;

    public class contributeStat : ModuleBase
    {
        /// <summary>
        /// CSS class name taken from column 7 of the big-class row; blank values fall back to
        /// "contributeStat".
        /// </summary>
        protected string contributeStatCss;
        public int Width;
        public int num;
        public int CurrentPage;
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;
        /// <summary>
        /// Value at position 20 of itemParameters, passed unchanged to the statistics query.
        /// </summary>
        private int contributeSortType;
        protected TextBox txtYear;
        protected DropDownList ddlMonth;
        protected Button btnQuery;
        protected ValidationSummary ValidationSummary1;
        protected Label lblInfo;
        protected GridView gvStatResult;
        protected Label lblPage;
        protected TextBox itemParameters;
        protected HtmlInputHidden Hidden1;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RequiredFieldValidator RequiredFieldValidator1;

        /// <summary>
        /// Text and value are both the plain month number, for example "3" rather than "03", so
        /// init can select an entry with statTime.Month.ToString().
        /// </summary>
        private void BindMonth()
        {
            for (int i = 1; i <= 12; i++)
            {
                ListItem item = new ListItem();
                item.Text = i.ToString();
                item.Value = i.ToString();
                this.ddlMonth.Items.Add(item);
            }
        }

        /// <summary>
        /// itemParameters holds name=value pairs separated by '@'. Only the values are used, and by
        /// position, so the order of the pairs is the contract. At least 21 pairs are needed,
        /// because position 20 is read. A pair without '=' throws when its value is read. A value
        /// containing '=' keeps only the text before its second '='. CurrentPage comes from
        /// Hidden1, so Page_Load must set Hidden1 first.
        /// </summary>
        private void getAparams()
        {
            string text = this.itemParameters.Text.Trim();
            string[] strArray = text.Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.Width = Convert.ToInt32(strArray3[0]);
            this.bigClassPkId = Convert.ToInt32(strArray3[1]);
            this.num = Convert.ToInt32(strArray3[2]);
            this.layoutTemplateId = Convert.ToInt32(strArray3[3]);
            this.CurrentPage = Convert.ToInt32(this.Hidden1.Value.Trim());
            // A page size of 0 means the site default. For example, "size=0" at position 7 gives
            // Config.pageSize, and "size=15" gives 15.
            this.PageSize = (Convert.ToInt32(strArray3[7]) == 0) ? Config.pageSize : Convert.ToInt32(strArray3[7]);
            this.contributeSortType = Convert.ToInt32(strArray3[20]);
        }

        /// <summary>
        /// Requires bigClassPkId from getAparams and at least one row for that id; otherwise the
        /// Rows[0] access throws.
        /// </summary>
        private void GetCssName()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = data.BigClassByPkId(this.bigClassPkId);
            this.contributeStatCss = set.Tables[0].Rows[0][7].ToString();
            if ((this.contributeStatCss.Trim() == string.Empty) || (this.contributeStatCss.Trim() == null))
            {
                this.contributeStatCss = "contributeStat";
            }
        }

        /// <summary>
        /// Finds the first top-level menu row for GradeId whose mode is '频道' and returns its pkId.
        /// If the table is empty it returns 0. If the filter matches no row, the loop body never
        /// runs and num stays 0.
        /// </summary>
        protected int GetPkId()
        {
            int num = 0;
            DataSet dsIn = new DataSet();
            DataAccess.GetData data = new DataAccess.GetData();
            dsIn = data.MenuByParentId(0, this.GradeId);
            if (dsIn.Tables["table"].Rows.Count == 0)
            {
                return 0;
            }
            DataView view = new DataView();
            view.Table = dsIn.Tables["table"];
            view.RowFilter = "mode='频道'";
            if (view.Table.Rows.Count == 0)
            {
                return 0;
            }
            foreach (DataRowView view2 in view)
            {
                num = Convert.ToInt32(view2["pkId"]);
                break;
            }
            return num;
        }

        /// <summary>
        /// The range covers the whole month with an exclusive end. The last day is found with
        /// DaysInMonth, then one day is added. For a February in a leap year, DaysInMonth gives 29,
        /// so the end becomes the 1st of March. Both ends are passed as "yyyy-MM-dd".
        /// </summary>
        private void init(DateTime statTime, int pageIndex)
        {
            this.ddlMonth.SelectedValue = statTime.Month.ToString();
            this.txtYear.Text = statTime.Year.ToString();
            DateTime time = Convert.ToDateTime(statTime.Year.ToString() + "-" + statTime.Month.ToString() + "-1");
            DateTime time2 = Convert.ToDateTime(statTime.Year.ToString() + "-" + statTime.Month.ToString() + "-" + DateTime.DaysInMonth(statTime.Year, statTime.Month).ToString());
            TimeSpan span = new TimeSpan(1, 0, 0, 0, 0);
            time2 += span;
            this.gvStatResult.Width = this.Width;
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            int num = 0;
            // num comes back by ref as the total number of matching records, not just the rows on
            // this page. It drives both the empty message and the pager.
            set = data.GetContributeStat(time.ToString("yyyy-MM-dd"), time2.ToString("yyyy-MM-dd"), pageIndex, this.PageSize, ref num, this.contributeSortType);
            // With no records, the grid and the pager are hidden and only the message is shown.
            if (num == 0)
            {
                this.lblInfo.Text = statTime.ToString("yyyy年MM月") + "无投稿记录";
                this.lblPage.Visible = false;
                this.gvStatResult.Visible = false;
            }
            else
            {
                this.lblInfo.Text = statTime.ToString("yyyy年MM月") + "各单位投稿情况统计";
                this.lblPage.Visible = true;
                this.gvStatResult.Visible = true;
                this.gvStatResult.DataSource = set;
                this.gvStatResult.DataBind();
                // Pager links carry statTime as "yyyy-MM", so paging stays on the same month.
                base.turnOverPage(pageIndex, num, this.PageSize, this.url + "&statTime=" + statTime.ToString("yyyy-MM"), this.lblPage);
                foreach (GridViewRow row in this.gvStatResult.Rows)
                {
                    HyperLink link = (HyperLink) row.FindControl("linkUnit");
                    // Whatever NavigateUrl the row template bound is treated as the unit id and
                    // wrapped into a moreInfo.aspx link. The layout and big-class ids are added to
                    // that link.
                    link.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + this.layoutTemplateId.ToString() + "&bigClassPkId=" + this.bigClassPkId.ToString() + "&unitId=" + link.NavigateUrl.ToString();
                    link.ToolTip = link.Text;
                    // Text width is estimated at 12 pixels per character. Text longer than Width
                    // minus 36 is cut to (Width-45)/15 characters. Example: with Width 200 the
                    // limit is 164, so 14 characters (168) are too long and are cut to 155/15 = 10
                    // characters plus "...". The full name stays in the tooltip.
                    if ((link.Text.Trim().Length * 0xc) > (this.Width - 0x24))
                    {
                        link.Text = link.Text.Trim().Substring(0, (this.Width - 0x2d) / 15) + "...";
                    }
                    // A newsOpenMode of 1 opens links in a new window; any other value targets the
                    // parent frame.
                    link.Target = (Config.newsOpenMode == 1) ? "_blank" : "_parent";
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing currentPageIndex makes ToString throw on null. The catch turns that
                // into page 1. This runs on postbacks too.
                this.Hidden1.Value = base.Request.Params["currentPageIndex"].ToString();
            }
            catch
            {
                this.Hidden1.Value = "1";
            }
            if (!this.Page.IsPostBack)
            {
                this.BindMonth();
                this.getAparams();
                this.GetCssName();
                this.init(this.statTime, this.CurrentPage);
            }
        }

        private string url
        {
            // Without a query string, this returns the current address plus "?pkId=" and the first
            // channel id from GetPkId. Otherwise it cuts at the first '&' and keeps only the first
            // parameter. For example, "...?pkId=5&currentPageIndex=2" becomes "...?pkId=5".
            // Callers always append "&statTime=...", which relies on a '?' being present.
            get
            {
                int index = base.Request.Url.ToString().IndexOf("?");
                if (index == -1)
                {
                    return (base.Request.Url.ToString() + "?pkId=" + this.GetPkId().ToString());
                }
                index = base.Request.Url.ToString().IndexOf("&");
                if (index == -1)
                {
                    return base.Request.Url.ToString();
                }
                return base.Request.Url.ToString().Substring(0, index);
            }
        }
        //查询统计时间（没有则为当前时间）
        private DateTime statTime
        {
            get
            {
                try
                {
                    // Accepts the "yyyy-MM" form written by the pager and the query button. Any
                    // value that fails to parse also falls back to the current time.
                    return Convert.ToDateTime(base.Request.Params["statTime"].ToString());
                }
                catch
                {
                    return DateTime.Now;
                }
            }
        }

        //点击查询按钮
        protected void btnQuery_Click(object sender, EventArgs e)
        {
            if (this.Page.IsPostBack)
            {
                // The year text is checked against "1900" by string ordering. Values ordering
                // lower get an alert script that reloads the current address, encoded so it can
                // sit inside the quoted script literal.
                if (this.txtYear.Text.CompareTo("1900") < 0)
                {
                    base.Response.Write("<script>alert('年份输入错误，有效值从1900-2900！');location.href='" + HttpUtility.JavaScriptStringEncode(base.Request.Url.ToString()) + "'</script>");
                }
                else
                {
                    DateTime classDate = new DateTime();
                    try
                    {
                        // Builds the first day of the chosen month. A year that does not parse
                        // shows an alert and returns without redirecting.
                        classDate = Convert.ToDateTime(this.txtYear.Text.Trim() + "-" + this.ddlMonth.SelectedValue.ToString() + "-1");
                    }
                    catch
                    {
                        this.alert("输入的年份有误，请检查！");
                        return;
                    }
                    this.getAparams();
                    this.GetCssName();
                    // The redirect drops currentPageIndex, so the new month always opens on page
                    // 1. The target page reads the month through statTime on its first load.
                    this.Page.Response.Redirect(this.url + "&statTime=" + classDate.ToString("yyyy-MM"));
                }
            }
        }
    }
}
