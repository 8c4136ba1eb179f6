/*
 * Lists per-auditor article statistics for a date range, with paging, and exports them to Excel.
 * The filters travel in the query string. The search button turns the date boxes and the chosen
 * auditor into st, et and un and redirects. Init runs on the first load and again from the export
 * button. It reads those parameters back, fills the auditor list, binds one page to the grid and
 * keeps the full unpaged result in dss. The export rewrites the columns of dss into display
 * columns before passing the table to BrineRia.ToExcel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using DataAccess;
using System.Data.SqlClient;
using webBase;
using Upgrade;

namespace web.User
{
    public class AsseStat : UserPageBase
    {
        #region 页面控件

        //开始时间
        string _starttime = string.Empty;
        //结束时间
        string _endtime = string.Empty;
        //用户名
        string _username = string.Empty;

        /// <summary>
        /// 返回结束时间
        /// </summary>
        private string EndTime
        {
            get
            {
                // A missing et parameter makes Trim throw on null, and the catch turns that into
                // an empty string.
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
        /// <summary>
        /// 返回开始时间
        /// </summary>
        private string StartTime
        {
            get
            {
                // A missing st parameter yields an empty string the same way.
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
        /// <summary>
        /// 页容量
        /// </summary>
        protected int PageSize
        {
            get
            {
                return webBase.Config.pageSize;
            }
        }

        /// <summary>
        /// 返回当前页码
        /// </summary>
        protected int PageIndex
        {
            get
            {
                // A missing or non-numeric currentPageIndex falls back to page 1, while zero or
                // negative numbers pass through unchanged.
                try
                {
                    int n = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return n;
                }
                catch
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        private string Username
        {
            get
            {
                // A missing un parameter yields an empty name, which means all auditors.
                try
                {
                    return Request.QueryString["un"].Trim();
                }
                catch
                {
                    return "";
                }
            }
        }

        #endregion

        #region 页面控件
        protected HtmlForm form1;
        protected TextBox txtStartDate;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtEndDate;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected DropDownList dp_ass;
        protected Button btn_Search;
        protected Button btn_out;
        protected HtmlTable tab_one;
        protected DataGrid dg;
        protected Label showPage;
        protected Label Showmessage;
        protected Label unit_count;

        /// <summary>
        /// dss holds the unpaged result from the last Init, so btn_out_Click can export every row
        /// and not only the current page.
        /// </summary>
        DataSet dss;
        DataAccess.GetData Gets;
        #endregion

        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                Init();
            }
        }
        #endregion
        #region 初始化方法
        /// <summary>
        /// 方法集
        /// </summary>
        private void Init()
        {
            dg.Visible = true;
            showPage.Visible = true;
            Showmessage.Visible = false;
            dss=new DataSet();
            Gets = new DataAccess.GetData();
            DataAccess.GetData gd = new DataAccess.GetData();
            DataAccess.GetData gds = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataSet dsUserName = new DataSet();
            // Without st the range starts at 1900-01-01, and without et it ends at the current
            // time.
            DateTime sTime = Convert.ToDateTime( "1900-01-01");
            DateTime eTime = DateTime.Now;
            int dataNum = 0;
            int dataNums = 0;
            dsUserName = gds.GetAuditUserName();
            dp_ass.DataSource = dsUserName;
            dp_ass.DataBind();
            // The all entry with an empty value is inserted at index 0 after DataBind, so binding
            // does not remove it.
            dp_ass.Items.Insert(0,new ListItem("全部",""));
            //初始化时间前半部分
            if (StartTime != String.Empty)
            {
                // Convert.ToDateTime throws on an unparsable st value, and nothing in Init catches
                // it.
                sTime = Convert.ToDateTime(StartTime);
                txtStartDate.Text = sTime.ToString("yyyy-MM-dd");
            }
            //初始化时间后半部分开始时间
            if (EndTime != String.Empty)
            {
                eTime = Convert.ToDateTime(EndTime );
                txtEndDate.Text = eTime.ToString("yyyy-MM-dd");
            }
            //初始化用户名
            if (Username == "")
            {
                dp_ass.SelectedIndex = 0;
            }
            else
            {
                // The auditor whose value equals un exactly is selected; if none matches, the list
                // keeps its default selection.
                for (int i = 0; i < dp_ass.Items.Count; i++)
                {
                    if (dp_ass.Items[i].Value == Username)
                    {
                        dp_ass.SelectedIndex = i;
                        break;
                    }
                }
            }
            // The same filters are queried twice: one page of PageSize rows for the grid, and page
            // 1 with Int32.MaxValue rows for the export; dataNum feeds the pager and unit_count.
            ds = gd.GetAssessorNewsStat(PageIndex, this.PageSize, sTime,eTime, Username, out dataNum);
            dss = Gets.GetAssessorNewsStat(1, Int32.MaxValue, sTime, eTime, Username, out dataNums);
            // The no-records message appears only when exactly one table comes back with zero
            // rows; the grid is still bound below in every case.
            if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 0)
            {
                dg.Visible = false;
                showPage.Visible = false;
                Showmessage.Visible = true;
                Showmessage.Text = "未找到相应的记录！";
            }
            else
            {
                this.turnOverPage(PageIndex, dataNum, this.PageSize, currentUrl, showPage);
            }
            dg.DataSource = ds;
            dg.DataBind();
            unit_count.Text = dataNum.ToString();
        }
        #endregion

        #region 点击搜索事件
        protected void btn_Search_Click(object sender, EventArgs e)
        {
            // Only non-empty boxes are converted, so an empty box leaves its field as an empty
            // string and its query parameter empty.
            if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() == string.Empty)
            {
                _starttime = Convert.ToDateTime(txtStartDate.Text.Trim()).ToShortDateString();
            }
            else if (txtStartDate.Text.Trim() == string.Empty && txtEndDate.Text.Trim() != string.Empty)
            {
                _endtime = Convert.ToDateTime(txtEndDate.Text.Trim()).ToShortDateString();
            }
            else if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() != string.Empty)
            {
                _starttime = Convert.ToDateTime(txtStartDate.Text.Trim()).ToShortDateString();
                _endtime = Convert.ToDateTime(txtEndDate.Text.Trim()).ToShortDateString();
            }
            // The all entry has an empty value, so it reaches the else branch and still yields an
            // empty name.
            if (dp_ass.SelectedItem.Value.Trim() == "全部")
            {
                _username = "";
            }
            else
            {
                _username = dp_ass.SelectedItem.Value.Trim();
            }
            // The name and both dates pass through DataSecurity filters before going into the URL,
            // and the name is URL-encoded as GB2312 to match currentUrl.
            _username = Common.DataSecurity.FilterBadChar(_username);
            _starttime = Common.DataSecurity.FilterSqlKeyword(_starttime);
            _endtime = Common.DataSecurity.FilterSqlKeyword(_endtime);
            // The search itself happens in Init on the redirected request, which reads st, et and
            // un back from the query string.
            Response.Redirect(this.PathPrefix + "Customize/BrineRia/AsseStat.aspx?st=" + _starttime + "&et=" + _endtime + "&un=" + HttpUtility.UrlEncode(_username, Encoding.GetEncoding("GB2312")));
            return;
        }
        #endregion

        #region 导出到Excel

        /// <summary>
        /// 点击导出事件
        /// </summary>
        protected void btn_out_Click(object sender, EventArgs e)
        {
            // Init reruns both queries so dss holds the full result; it also rebinds the drop-down
            // and grid.
            this.Init();

            if (dss != null && dss.Tables.Count > 0)
            {
                // Display columns are added, filled row by row from the source columns, and then
                // the sources are removed, so query columns other than these six sources stay in
                // the sheet.
                dss.Tables[0].Columns.Add("所属栏目");
                dss.Tables[0].Columns.Add("文章标题");
                dss.Tables[0].Columns.Add("发布时间");
                dss.Tables[0].Columns.Add("作者");
                dss.Tables[0].Columns.Add("作者单位");
                dss.Tables[0].Columns.Add("审核通过(是/否)");
                 int Nums=dss.Tables[0].Rows.Count;
                for(int j=0;j<Nums;j++)
               {
                   dss.Tables[0].Rows[j]["所属栏目"] = dss.Tables[0].Rows[j]["bigClassName"];
                   dss.Tables[0].Rows[j]["文章标题"] = GetintactTitle(dss.Tables[0].Rows[j]["intactTitle"].ToString());
                   dss.Tables[0].Rows[j]["发布时间"] = dss.Tables[0].Rows[j]["times"];
                   dss.Tables[0].Rows[j]["作者"] = dss.Tables[0].Rows[j]["Author"];
                   dss.Tables[0].Rows[j]["作者单位"] = GetUnitName(dss.Tables[0].Rows[j]["UnitId"].ToString());
                   // Convert.ToInt32 throws if a row's pass value is DBNull.
                   dss.Tables[0].Rows[j]["审核通过(是/否)"] = Getpass(Convert.ToInt32(dss.Tables[0].Rows[j]["pass"]));
                }
                dss.Tables[0].Columns.Remove("bigClassName");
                dss.Tables[0].Columns.Remove("intactTitle");
                dss.Tables[0].Columns.Remove("times");
                dss.Tables[0].Columns.Remove("Author");
                dss.Tables[0].Columns.Remove("UnitId");
                dss.Tables[0].Columns.Remove("pass");
              }
            DataTable dt = dss.Tables[0];
            Common.BrineRia.ToExcel(dt, "教育局科室审核人发文统计");
        }
        #endregion

        #region 判断是否通过

        /// <summary>
        /// 判断是否通过 0表示不通过 1表示通过
        /// </summary>

        protected string Getpass(int Id)
        {
            // Only 0 maps to 否 (no); any other number, negatives included, maps to 是 (yes).
            if (Id == 0)
            {
                return "否";
            }
            else
            {
                return "是";
            }
           
        }
        #endregion

        #region 截取标题字符串

        /// <summary>
        /// 截取标题字符串
        /// </summary>
        protected string GetintactTitle(string Title)
        {
            // A title longer than 16 characters is cut to 16 and gets "...", so a 20-character
            // title becomes 19 characters, while a title of exactly 16 stays whole.
            if (Title.Length > 16)
            {

                return Title.Substring(0, 16) + "...";
            }
            else
            {
                return Title;
            }
        }
        #endregion

        #region 获取部门
        /// <summary>
        /// 获取部门名称
        /// </summary>
        protected string GetUnitName(string Ids)
        {
            return Common.BrineRia.GetUnitName(Ids, "");
        }
        #endregion

        #region 返回当前页URL
        private string currentUrl
        {
            get
            {
                // Rebuilds the page URL for the pager from the current query values, re-encoding
                // un as GB2312 so that it matches the search redirect.
                return this.PathPrefix + "Customize/BrineRia/AsseStat.aspx?st=" + StartTime + "&et=" + EndTime + "&un=" + HttpUtility.UrlEncode(Username, Encoding.GetEncoding("GB2312"));
            }
        }
        #endregion
    }
}
