/*
 * Shows per-user news statistics for selected news categories over a date range, with paging. All
 * filters travel in the query string as bigClassId, st, et and un. Search_Click reads the form,
 * cleans the values and redirects to a GET request. On the first load of that request, Init reads
 * the filters back, calls GetUserNewsStatistics, and binds the grid, the three count labels and
 * the pager built from currentUrl. InitSelect fills the category source list and turns the
 * comma-separated ids in ResultValueList into destination items.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using System.Data.OleDb;
using Common;
using System.Text;


using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Web.Customize.raltania
{
    public class Stat : webBase.PageBase
    {
        protected HtmlForm form1;
        protected TextBox txtStartDate;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox txtEndDate;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected Button ResultClientButton;
        protected TextBox Username;
        protected Button Button2;
        protected DataGrid dg;
        protected Label showPage;
        protected Label Showmessage;
        protected Label user_count;
        protected Label news_count;
        protected Label passed_count;
        protected ListBox SelectSourceList;
        protected ListBox SelectDestinationList;
        protected TextBox ResultValueList;

        /// <summary>
        /// Filter values built by Search_Click for the redirect. When left empty, the redirect
        /// sends st= or et= with no value, and Init then falls back to its default dates.
        /// </summary>
        private string _starttime = string.Empty;
        private string _endtime = string.Empty;
        private string _username = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so both list boxes are rebuilt from
            // whatever ResultValueList holds at this point. Init calls InitSelect again after
            // setting ResultValueList, so on first load the destination list shows the ids from
            // the query string.
            InitSelect();

            if (!IsPostBack)
            {
                Init();
            }
        }

        private void Init()
        {
            dg.Visible = true;
            showPage.Visible = true;
            Showmessage.Visible = false;

            GetData getData = new GetData();
            DataSet ds = new DataSet();

            // Default range is January 1 of the current year up to now, used when st or et is
            // absent or empty.
            DateTime starttime = Convert.ToDateTime(DateTime.Now.Year.ToString() + "-01-01");
            DateTime endtime = DateTime.Now;

            int UserCount = 0;
            int NewsCount = 0;
            int PassedCount = 0;
            // Dates from the query string are also written back into the text boxes as yyyy-MM-dd.
            // An unparsable value makes Convert.ToDateTime throw FormatException.
            if (StartTime != String.Empty)
            {
                starttime = Convert.ToDateTime(StartTime);
                txtStartDate.Text = starttime.ToString("yyyy-MM-dd");
            }
            if (EndTime != String.Empty)
            {
                endtime = Convert.ToDateTime(EndTime);
                txtEndDate.Text = endtime.ToString("yyyy-MM-dd");
            }

            // Copies the query-string category ids into ResultValueList. bigclassId later reads
            // them back from this box, so paging and searching keep the selection.
            ResultValueList.Text = BigClassId;
            Username.Text = UserName;

            // UserCount is the total passed to turnOverPage, so pages are counted by users, not by
            // news rows.
            ds = getData.GetUserNewsStatistics(currentPageIndex, webBase.Config.pageSize, BigClassId, starttime, endtime, UserName, out UserCount, out NewsCount, out PassedCount);

            // A single empty table hides the grid and pager and shows the not-found message. The
            // pager call, binding and count labels below still run.
            if (ds.Tables.Count == 1 && ds.Tables[0].Rows.Count == 0)
            {
                dg.Visible = false;
                showPage.Visible = false;
                Showmessage.Visible = true;
                Showmessage.Text = "未找到相应的记录！";

            }
            turnOverPage(currentPageIndex, UserCount, webBase.Config.pageSize, currentUrl, showPage);
            dg.DataSource = ds;
            dg.DataBind();

            news_count.Text = NewsCount.ToString();
            user_count.Text = UserCount.ToString();
            passed_count.Text = PassedCount.ToString();

            //绑定select选择页面
            InitSelect();
        }

        private void InitSelect()
        {
            // Both lists are cleared first, so the second call from Init does not duplicate items.
            SelectSourceList.Items.Clear();
            SelectDestinationList.Items.Clear();

            DataSet ds = new DataSet();
            GetData getData = new GetData();

            ds = getData.BigClass();

            DataView dataView = new DataView();
            dataView.Table = ds.Tables["table"];
            // Sorting by name puts the source list in alphabetical order before the code filter is
            // applied.
            dataView.Sort = "name";//为DATAVIEW排序
            //强制源列表中只填入new、图片新闻、滚动图片、滚动flash、一行2图、一行3图
            dataView.RowFilter = " code = 'news'or code = 'picNews' or code = 'scrollPicNews' or code = 'scrollFlashNews' or code = 'PicNews1' or code = 'PicNews2'";
            // Each item shows the category name and carries its pkId as the value.
            SelectSourceList.DataSource = dataView;
            SelectSourceList.DataTextField = "name";
            SelectSourceList.DataValueField = "pkId";
            SelectSourceList.DataBind();

            // ResultValueList holds ids separated by commas; for example, "3, 7" gives items for
            // ids 3 and 7. Each piece is trimmed and parsed, and a non-numeric id or an id with no
            // matching row throws.
            if (this.ResultValueList.Text.Trim() != "")
            {
                String strTemp = this.ResultValueList.Text.Trim();
                String[] sArray = strTemp.Split(',');

                for (int i = 0; i < sArray.Length; i++)
                {
                    DataSet ds1 = new DataSet();
                    GetData getData1 = new GetData();
                    int id1 = Convert.ToInt32(sArray[i].Trim());
                    ds1 = getData1.BigClassByPkId(id1);
                    // The item value keeps the untrimmed piece, so " 7" stays " 7", while the text
                    // is the name from the first row returned.
                    this.SelectDestinationList.Items.Add(new ListItem
                        (ds1.Tables[0].Rows[0]["name"].ToString(), sArray[i]));

                }
            }
        }

        /// <summary>
        /// Category ids from the bigClassId query parameter. A missing parameter makes Trim throw
        /// on null, and the catch turns that into an empty string.
        /// </summary>
        protected string BigClassId
        {
            get
            {
                try
                {
                    string temp = Request.QueryString["bigClassId"].Trim();
                    return temp;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Same ids, but read from the ResultValueList box, so on a postback they reflect what the
        /// form posted rather than the current URL.
        /// </summary>
        protected string bigclassId
        {
            get
            {
                try
                {
                    string temp = this.ResultValueList.Text.Trim();
                    return temp;
                }
                catch
                {
                    return "";
                }
            }
        }

        protected int PageSize
        {
            get
            {
                return webBase.Config.pageSize;
            }
        }

        /// <summary>
        /// One-based page index from the query string. Missing or non-numeric values fall back to
        /// 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int temp = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return temp;
                }
                catch
                {
                    return 1;
                }
            }
        }

        //每页面的地址
        private string currentUrl
        {
            get
            {
                // Rebuilds the current filters into the URL given to turnOverPage, with the
                // decoded user name inserted as it is.
                return PathPrefix + "Customize/raltania/Stat.aspx?bigClassId=" + bigclassId + "&st=" + StartTime + "&et=" + EndTime + "&un=" + UserName + "";
            }
        }

        /// <summary>
        /// Raw et value, trimmed, or empty when absent. StartTime below does the same for st.
        /// </summary>
        private string EndTime
        {
            get
            {
                try
                {
                    string result = Request.QueryString["et"].Trim();
                    return result;
                }
                catch { return ""; }
            }
        }

        private string StartTime
        {
            get
            {
                try
                {
                    string result = Request.QueryString["st"].Trim();
                    return result;
                }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Reverses the GB2312 encoding applied in Search_Click, after ASP.NET has already undone
        /// the outer encoding when it parsed the query string.
        /// </summary>
        private string UserName
        {
            get
            {
                try
                {
                    string result = Request.QueryString["un"].Trim();
                    result = HttpUtility.UrlDecode(result, System.Text.Encoding.GetEncoding("GB2312"));
                    return result;
                }
                catch { return ""; }
            }
        }

        /// <summary>
        /// Only non-empty date boxes set the fields. ToShortDateString follows the server's current
        /// culture, and Init later parses that text back with Convert.ToDateTime.
        /// </summary>
        protected void Search_Click(object sender, EventArgs e)
        {
            DateTime starttime;
            DateTime endtime;
            if (this.txtStartDate.Text.Trim() != string.Empty && this.txtEndDate.Text.Trim() == string.Empty)
            {
                starttime = Convert.ToDateTime(this.txtStartDate.Text.Trim());
                _starttime = starttime.ToShortDateString();
            }
            else if (this.txtStartDate.Text.Trim() == string.Empty && this.txtEndDate.Text.Trim() != string.Empty)
            {
                endtime = Convert.ToDateTime(this.txtEndDate.Text.Trim());
                _endtime = endtime.ToShortDateString();
            }
            else if (this.txtStartDate.Text.Trim() != string.Empty && this.txtEndDate.Text.Trim() != string.Empty)
            {
                starttime = Convert.ToDateTime(this.txtStartDate.Text.Trim());
                endtime = Convert.ToDateTime(this.txtEndDate.Text.Trim());
                _starttime = starttime.ToShortDateString();
                _endtime = endtime.ToShortDateString();
            }
            _username = this.Username.Text.Trim();

            #region 危险字符过滤
            _username = DataSecurity.FilterBadChar(_username);
            #endregion

            // The name is encoded twice: first as GB2312 here, then with the default UTF-8 in the
            // redirect. A name byte written as %XX becomes %25XX in the URL. Request decoding
            // turns it back into %XX, and UserName then decodes the GB2312 bytes.
            string _UserName = HttpUtility.UrlEncode(_username, System.Text.Encoding.GetEncoding("GB2312"));
            _starttime = DataSecurity.FilterSqlKeyword(_starttime);//防止Sql_Inject
            _endtime = DataSecurity.FilterSqlKeyword(_endtime);

            // Redirecting to a GET request puts every filter into the query string, so Init runs
            // again with IsPostBack false.
            Response.Redirect(PathPrefix + "Customize/raltania/Stat.aspx?bigClassId=" + bigclassId + "" +
                "&st=" + _starttime + "" +
                "&et=" + _endtime + "" +
                "&un=" + HttpUtility.UrlEncode(_UserName) + "");
        }
    }
}
