/*
 * Shows search results in a paged, sortable grid, building the query from request cookies.
 * GetInfoSearchParams reads the condition, the encrypted select text and the encrypted column
 * formats from cookies. It turns quoted values in the condition into numbered SqlParameters and
 * checks the rest against a fixed grammar. ResultDataBind runs the query through Result, which
 * turns failures or empty results into a one-row message table, then applies any sort kept in
 * ViewState and binds the grid. The paging and sorting handlers update grid or ViewState state and
 * rebind, and RowDataBound styles each cell from the parsed format table.
 */
using System;
using System.Data;
using webBase;
using DataAccess;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
namespace web.Module
{

    /// <summary>
    /// infoSearchResult 的摘要说明。
    /// </summary>
    public class infoSearchResult : ModuleBase
    {
        //用自定义定义控件
        protected System.Web.UI.WebControls.GridView SearchResult;
        //数据源，过滤条件
        private string condition;
        private SqlParameter[] conditionParameters;
        private string result;
        /// <summary>
        /// One row per grid column with seven fields per row; RowDataBound reads fields 1 to 6 by
        /// column position. Null when the cookie could not be read or parsed.
        /// </summary>
        private string[,] resultformat;
        private string menuname;
        private int layoutTemplateId;

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request binds here; postbacks rebind from the paging and sorting
            // handlers, which reread the cookies each time.
            if (!IsPostBack)
            {
                ResultDataBind();
            }
        }
        #endregion
        private void ResultDataBind()
        {
            // Must run first, because it fills condition and conditionParameters, which Result
            // then uses.
            GetInfoSearchParams();
            SearchResult.PageSize = Config.pageSize;
            DataTable result = new DataTable();
            result = Result(condition);
            string sortExpression;
            string sortDirection;
            // Before any sort click the ViewState entries are null, so ToString throws and the
            // catch leaves the view unsorted.
            try
            {
                sortExpression = ViewState["sortExpression"].ToString();
                sortDirection = ViewState["sortDirection"].ToString();
            }
            catch
            {
                sortDirection = "Ascending";
                sortExpression = "";
            }
            // The sort string becomes, for example, "name desc", using the values written by
            // SearchResult_Sorting.
            if (sortExpression != "")
                result.DefaultView.Sort = sortExpression + " " + sortDirection;
            SearchResult.DataSource = result; ;
            SearchResult.DataBind();
        }
        #region myFunction

        /// <param name="sqlStr">要运行的sql语句</param>
        /// <returns>运行返回的DataTable</returns>
        private DataTable Result(string sqlStr)
        {
            DataSet ds = new DataSet();
            try
            {
                // Any exception from the query is swallowed and handled as missing data below.
                ds = operateSql.ExecuteDataSet(operateSql.SQLCON, CommandType.Text, sqlStr, conditionParameters, "table0");
            }
            catch
            {
                ds = null;
            }
            // With no table at all, builds a new table with a single ERROR column holding the
            // not-found message, so the grid still has a row to show.
            if (ds == null || ds.Tables.Count == 0)
            {
                ds = new DataSet();
                ds.Tables.Add();
                ds.Tables[0].Columns.Add("ERROR");
                DataRow errRow = ds.Tables[0].NewRow();
                errRow[0] = "对不起，相关数据不存在！";
                ds.Tables[0].Rows.Add(errRow);
                return ds.Tables[0];
            }
            // An empty result, such as one from the select top 0 query, keeps its columns and gets
            // one row with the message in the first column; an ERROR column is added only when the
            // table has none.
            if (ds.Tables[0].Rows.Count == 0)
            {
                if (ds.Tables[0].Columns.Count == 0)
                {
                    ds.Tables[0].Columns.Add("ERROR");
                }
                DataRow errRow = ds.Tables[0].NewRow();
                errRow[0] = "对不起，相关数据不存在！";
                ds.Tables[0].Rows.Add(errRow);
                return ds.Tables[0];
            }
            else
            {
                return ds.Tables[0];
            }
        }

        protected void GetInfoSearchParams()
        {
            Common.Des Des = new Common.Des();
            System.Web.HttpCookie conditionCookie = Request.Cookies.Get("condition");
            // A missing cookie gives an empty condition, which later becomes a query returning no
            // rows.
            condition = conditionCookie == null ? "" : CheckCondition(System.Web.HttpUtility.UrlDecode(conditionCookie.Value.Trim()));
            //条件中的值作为参数传入，其余只能是“字段 关系 @参数”以 and、or 相连
            System.Text.RegularExpressions.MatchCollection values = System.Text.RegularExpressions.Regex.Matches(condition, "'([^']*)'");
            conditionParameters = new SqlParameter[values.Count];
            // Walks the matches from last to first so that replacing one literal does not shift
            // the stored Index of earlier ones. Example: name = 'abc' and age > '3' becomes name =
            // @p0 and age > @p1, with @p0 = abc and @p1 = 3.
            for (int i = values.Count - 1; i >= 0; i--)
            {
                conditionParameters[i] = new SqlParameter("@p" + i, values[i].Groups[1].Value);
                condition = condition.Remove(values[i].Index, values[i].Length).Insert(values[i].Index, "@p" + i);
            }
            string term = @"\w+\s*(=|like|>=?|<=?)\s*@p\d+";
            // Accepts only terms made of a word, one of =, like, >, >=, <, <=, and a parameter,
            // joined by and or or; anything else drops the whole condition and its parameters.
            if (!System.Text.RegularExpressions.Regex.IsMatch(condition, @"^\s*" + term + @"(\s+(and|or)\s+" + term + @")*\s*$"))
            {
                condition = "";
                conditionParameters = new SqlParameter[0];
            }
            result = Des.Decrypto(System.Web.HttpUtility.UrlDecode(Request.Cookies.Get("result").Value.Trim()));
            if (string.IsNullOrEmpty(condition))
            {
                // With no usable condition, top 0 returns the columns but no rows, which Result
                // turns into the not-found message.
                condition = "select top 0 " + result;
            }
            else
            {
                condition = "select " + result + " where " + condition;
            }
            menuname = System.Web.HttpUtility.UrlDecode(Request.Cookies.Get("menuname").Value.Trim());
            int.TryParse(System.Web.HttpUtility.UrlDecode(Request.Cookies.Get("layouttemplateid").Value.Trim()), out layoutTemplateId);
            try
            {
                string resultformatTemp = Des.Decrypto(System.Web.HttpUtility.UrlDecode(Request.Cookies.Get("resultformat").Value.Trim()));
                string[] temp1 = resultformatTemp.Split(',');
                // Entries are split on commas and fields on semicolons. An entry with more than
                // seven fields overflows the second dimension, and the catch then sets
                // resultformat to null; missing fields stay null.
                resultformat = new string[temp1.Length, 7];
                for (int i = 0; i < temp1.Length; i++)
                {
                    string[] temp2 = temp1[i].Split(';');
                    for (int j = 0; j < temp2.Length; j++)
                    {
                        resultformat[i, j] = temp2[j];
                    }
                }
            }
            catch
            {
                resultformat = null;
            }
        }

        private string CheckCondition(string condition)
        {
            // Lowercases everything, including the literal values that later become parameters.
            condition = condition.ToLower();
            // The words and, like and or are disguised before FilterSqlKeyword and restored
            // afterwards, so that call does not act on them; plain substring replacement also
            // touches these letters inside other words, which come back unchanged.
            condition = condition.Replace("and", "a_nd");
            condition = condition.Replace("like", "l_ike");
            condition = condition.Replace("or", "o_r");
            condition = Common.DataSecurity.FilterSqlKeyword(condition);
            condition = condition.Replace("a_nd", "and");
            condition = condition.Replace("l_ike", "like");
            condition = condition.Replace("o_r", "or");
            return condition;
        }

        #endregion
        protected void SearchResult_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // Sets the new page and then rebinds, which rebuilds the query from the cookies.
            this.SearchResult.PageIndex = e.NewPageIndex;
            ResultDataBind();
        }
        #region 事件处理
        protected void SearchResult_Sorting(object sender, GridViewSortEventArgs e)
        {
            // The direction toggles on every sort click, whichever column is clicked; the first
            // click gives asc.
            if (this.ViewState["sortDirection"] == null)
                this.ViewState["sortDirection"] = "asc";
            else
                if (this.ViewState["sortDirection"].ToString() == "asc")
                    this.ViewState["sortDirection"] = "desc";
                else this.ViewState["sortDirection"] = "asc";
            this.ViewState["sortExpression"] = e.SortExpression;
            ResultDataBind();
        }
        protected void SearchResult_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                for (int n = 0; n < e.Row.Cells.Count; n++)
                {
                    // Field 1 is a pixel width that also forces nowrap; when it is empty, field 2
                    // sets white-space instead.
                    if (resultformat[n, 1] != "")
                    {
                        e.Row.Cells[n].Style.Add("width", resultformat[n, 1] + "px");
                        e.Row.Cells[n].Style.Add("white-space", "nowrap");
                    }
                    else
                    {
                        e.Row.Cells[n].Style.Add("white-space", resultformat[n, 2]);
                    }
                    e.Row.Cells[n].Style.Add("color", resultformat[n, 3]);
                    e.Row.Cells[n].Style.Add("background-color", resultformat[n, 4]);
                    e.Row.Cells[n].Style.Add("font-size", resultformat[n, 5]);
                    // A field 6 value of 1 wraps the cell text in a link to itself, and 2 wraps it
                    // in a mailto link.
                    if (resultformat[n, 6] == "1")
                        e.Row.Cells[n].Text = "<a href=\"" + e.Row.Cells[n].Text + "\">" + e.Row.Cells[n].Text + "</a>";
                    else if (resultformat[n, 6] == "2")
                        e.Row.Cells[n].Text = "<a href=\"mailto:" + e.Row.Cells[n].Text + "\">" + e.Row.Cells[n].Text + "</a>";
                }
            }
        }
        #endregion
    }
}
