/*
 * Reports the news items of one unit, or of a unit type, within a date range, with paging and an
 * Excel export. The filters live in the query string (st, et, utype, un, currentPageIndex).
 * Search_btn_Click turns the form into those parameters and redirects back to this page, where
 * Init rebuilds the view from them. Init makes two queries: one page of rows plus totals for the
 * grid, and the full result into dss. btn_out_Click relabels the columns of dss and exports them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using Common;
using webBase;

namespace web.User
{
    public class UnitStat : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtStartDate;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox txtEndDate;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.HtmlControls.HtmlSelect DLunittype;
        protected System.Web.UI.HtmlControls.HtmlSelect DLarticlesource;
        protected System.Web.UI.WebControls.TextBox txttype;
        protected System.Web.UI.WebControls.TextBox txtsource;
        protected System.Web.UI.WebControls.Button Search_btn;
        protected System.Web.UI.WebControls.Button btn_out;
        protected System.Web.UI.HtmlControls.HtmlTable table_one;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.DataGrid dg;
        protected System.Web.UI.WebControls.Label showPage;
        protected System.Web.UI.WebControls.Label Showmessage;
        protected System.Web.UI.WebControls.Label pass_count;
        protected System.Web.UI.WebControls.Label news_count;

        /// <summary>
        /// These four fields are set only inside Search_btn_Click to build the redirect URL.
        /// </summary>
        private string _starttime = string.Empty;
        private string _endtime = string.Empty;
        private string _unitId = string.Empty;
        private string _utype = string.Empty;
        DataAccess.GetData Gets = new DataAccess.GetData();
        /// <summary>
        /// Filled only by Init, so the export must run Init in the same request before reading it.
        /// </summary>
        DataSet dss;

        //开始时间
        private string StartTime
        {
            get
            {
                // A missing parameter makes Trim throw on null; the catch returns empty, which
                // Init treats as no start limit.
                try
                {
                    return Request.QueryString["st"].Trim();
                }
                catch
                {
                    return "";
                }
            }
        }

        //结束时间
        private string EndTime
        {
            get
            {
                try
                {
                    return Request.QueryString["et"].Trim();
                }
                catch
                {
                    return "";
                }
            }
        }

        private string Utype
        {
            get
            {
                // A missing utype falls back to "全部" (all types).
                try
                {
                    return HttpUtility.UrlDecode(Request.QueryString["utype"].Trim());
                }
                catch
                {
                    return "全部";
                }
            }
        }

        private string UnitId
        {
            get
            {
                // A missing or empty "un" becomes "0", meaning no single unit; together with utype
                // "全部" the label reads "all units".
                try
                {
                    string UnitId = Request.QueryString["un"].Trim();
                    if (UnitId == "")
                    {
                        return "0";
                    }
                    return UnitId;
                }
                catch
                {
                    return "0";
                }
            }
        }

        //分页
		protected int PageSize {
			get {
				return Config.pageSize;
			}
		}
		protected int PageIndex {
			get {
				// A missing or non-numeric value falls back to page 1; any other integer is
				// returned as given.
				try {
					int index = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return index;
				} catch {
					return 1;
				}
			}
		}

        protected void Page_Load(object sender, EventArgs e)
        {
            // Init runs only on the first request; the export postback calls it itself.
            if(!IsPostBack)
            {
                Init();
            }
        }

        private void Init()
        {
            dg.Visible = true;
            showPage.Visible = true;
            Showmessage.Visible = false;

            if (UnitId == "0" && Utype == "全部")
            {
                Label1.Text = "所有单位";
            }
            else
            {
                Label1.Text = GetUnitName(UnitId);
            }

            dss = new DataSet();
            GetData GD = new GetData();
            
            DataSet ds=new DataSet();

            // Without parameters the range runs from 1900-01-01 to now; a parameter that does not
            // parse as a date makes Convert.ToDateTime throw.
            DateTime st = Convert.ToDateTime("1900-01-01");
            DateTime et = System.DateTime.Now;

            int pkIdCount=0; //记数
            int newsCount=0;//记数

            int outPkIdCount = 0; //记数
            int outNewsCount = 0; //记数

            if (StartTime != string.Empty)
            {
                st = Convert.ToDateTime(StartTime);
                txtStartDate.Text = st.ToString("yyyy-MM-dd");
            }
            if (EndTime != string.Empty)
            {
                et = Convert.ToDateTime(EndTime);
                txtEndDate.Text = et.ToString("yyyy-MM-dd");
            }

            txtsource.Text = UnitId;
            txttype.Text = Utype;

            // Returns the requested page; pkIdCount feeds pass_count, and newsCount feeds
            // news_count and the pager.
            ds = GD.GetUnitsNewsList(PageIndex, Config.pageSize, st, et, UnitId, out pkIdCount, out newsCount);

            // Page 1 with page size int.MaxValue fetches every matching row for the export; its
            // counts are discarded.
            dss = Gets.GetUnitsNewsList(1, int.MaxValue, st, et, UnitId, out outPkIdCount, out outNewsCount);
            // A single empty table means no matches, so the grid and pager are hidden and a
            // message is shown instead.
            if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 0)
            {
                dg.Visible = false;
                showPage.Visible = false;
                Showmessage.Visible = true;
                Showmessage.Text = "未找到相应的记录！";
            }
            else
            {
                turnOverPage(PageIndex, newsCount, Config.pageSize, currentUrl, showPage);
            }
            dg.DataSource = ds;
            dg.DataBind();
            pass_count.Text = pkIdCount.ToString();
            news_count.Text = newsCount.ToString();
        }

        protected void Search_btn_Click(object sender, EventArgs e)
        {
            // Only the dates the user filled in are copied. An empty box leaves its field empty,
            // so the redirect carries st= or et= with no value, and Init then uses the default
            // bound.
            if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() == string.Empty)
            {
                DateTime dt = Convert.ToDateTime(txtStartDate.Text.Trim());
                _starttime = dt.ToShortDateString();
            }
            else if (txtStartDate.Text.Trim() == string.Empty && txtEndDate.Text.Trim() != string.Empty)
            {
                DateTime dt = Convert.ToDateTime(txtEndDate.Text.Trim());
                _endtime = dt.ToShortDateString();
            }
            else if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() != string.Empty)
            {
                DateTime dt1 = Convert.ToDateTime(txtStartDate.Text.Trim());
                DateTime dt2 = Convert.ToDateTime(txtEndDate.Text.Trim());
                _starttime = dt1.ToShortDateString();
                _endtime = dt2.ToShortDateString();
            }

            // Un "0" with a specific type means a type was chosen without a unit, so GetUnitIds
            // supplies the unit ids for that type; otherwise un is the unit already in txtsource.
            if (txtsource.Text == "0" && txttype.Text!="全部")
            {
                _unitId = Common.BrineRia.GetUnitIds(txttype.Text.Trim());
            }
            else
            {
                _unitId = txtsource.Text.Trim();
            }

            _utype = txttype.Text.Trim();
            // The dates pass through FilterSqlKeyword before they are put into the URL.
            _starttime = Common.DataSecurity.FilterSqlKeyword(_starttime);
            _endtime = Common.DataSecurity.FilterSqlKeyword(_endtime);

            // The type text is URL-encoded as GB2312 so that it survives the query string; Utype
            // reads it back with UrlDecode.
            Response.Redirect(PathPrefix + "Customize/BrineRia/UnitStat.aspx?st=" + _starttime + "&et=" + _endtime + "&utype=" + HttpUtility.UrlEncode(_utype, System.Text.Encoding.GetEncoding("GB2312")) + "&un=" + _unitId);
        }

		/// <summary>
		/// Rebuilds this page's URL from the current parameters, which turnOverPage uses for the
		/// pager links.
		/// </summary>
		private string currentUrl {
			get {
                return PathPrefix + "Customize/BrineRia/UnitStat.aspx?st=" + StartTime + "&et=" + EndTime + "&utype=" + HttpUtility.UrlEncode(Utype, System.Text.Encoding.GetEncoding("GB2312")) + "&un=" + UnitId;
			}
		}

        /// <summary>
        /// A pass value of 0 maps to "否" (no); any other value maps to "是" (yes).
        /// </summary>
        protected string Getpass(int Id)
        {
            if (Id == 0)
            {
                return "否";
            }
            return "是";
        }

        /// <summary>
        /// Titles over 16 characters are cut to their first 16 plus "..."; a 20-character title
        /// becomes 16 characters and the dots, while a 16-character title is unchanged.
        /// </summary>
        protected string GetintactTitle(string Title)
        {
            if (Title.Length > 16)
            {
                return Title.Substring(0, 16) + "...";
            }
            return Title;
        }

        private string GetUnitName(string Ids)
        {
            return Common.BrineRia.GetUnitName(Ids, Utype);
        }

        /// <summary>
        /// Init reruns both queries so that dss holds every matching row. Each source column is
        /// then copied into a new column with a Chinese header, and the source columns are removed.
        /// The export file is named from the unit label plus "新闻明细表" (news detail table).
        /// </summary>
        protected void btn_out_Click(object sender, EventArgs e)
        {
            Init();
            if (dss != null && dss.Tables.Count > 0)
            {
                dss.Tables[0].Columns.Add("所属栏目");
                dss.Tables[0].Columns.Add("文章标题");
                dss.Tables[0].Columns.Add("发布时间");
                dss.Tables[0].Columns.Add("作者");
                dss.Tables[0].Columns.Add("审核人");
                dss.Tables[0].Columns.Add("审核通过(是否)");

                for (int i = 0; i < dss.Tables[0].Rows.Count; i++)
                {
                    dss.Tables[0].Rows[i]["所属栏目"] = dss.Tables[0].Rows[i]["bigClassName"];
                    dss.Tables[0].Rows[i]["文章标题"] = GetintactTitle(dss.Tables[0].Rows[i]["intactTitle"].ToString());
                    dss.Tables[0].Rows[i]["发布时间"] = dss.Tables[0].Rows[i]["times"];
                    dss.Tables[0].Rows[i]["作者"] = dss.Tables[0].Rows[i]["Author"];
                    dss.Tables[0].Rows[i]["审核人"] = dss.Tables[0].Rows[i]["UserName"];
                    // The pass flag is exported as the yes/no text from Getpass, not as the raw
                    // number.
                    dss.Tables[0].Rows[i]["审核通过(是否)"] = Getpass(Convert.ToInt32(dss.Tables[0].Rows[i]["pass"]));
                }
                dss.Tables[0].Columns.Remove("bigClassName");
                dss.Tables[0].Columns.Remove("intactTitle");
                dss.Tables[0].Columns.Remove("times");
                dss.Tables[0].Columns.Remove("Author");
                dss.Tables[0].Columns.Remove("UserName");
                dss.Tables[0].Columns.Remove("pass");
            }

            DataTable table = dss.Tables[0];

            Common.BrineRia.ToExcel(table, Label1.Text + "新闻明细表");
            
        }
    }
}
