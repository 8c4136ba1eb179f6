/*
 * Renders vote results for one question group, chosen by the request value bigClassPkId. For each
 * question whose optionsType is not 3, it writes HTML table markup into that item's "show" label:
 * a header, then one row per option with its count, a bar, and an integer percent. Changing
 * Department selects which counter column is read and renders everything again. ViewCake_Click
 * redirects to the cake view for the same group.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.WebResear
{
    public partial class WebResearResultPole : System.Web.UI.Page
    {
        protected int bigClassId;
        protected HtmlForm form1;
        protected DropDownList Department;
        protected DataList QuestionList;
        /// <summary>
        /// As a field, this is "counter" on every new request; only Department_SelectedIndexChanged
        /// changes it before calling Init.
        /// </summary>
        protected string CounterType = "counter";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Init();
            }
        }

        protected void Init()
        {
            int i = 0;
            // A missing bigClassPkId makes ToString throw, and a non-numeric value makes the
            // conversion throw.
            bigClassId = Convert.ToInt32(Request["bigClassPkId"].ToString());
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds = dataGet.WebResearQuestionByBigClassId(bigClassId);
            this.QuestionList.DataSource = ds;
            this.QuestionList.DataBind();
            // i walks the table rows in step with the DataList items, which relies on one item per
            // row in the same order. Rows of type 3 advance i and leave their label untouched.
            foreach (DataListItem myItem in this.QuestionList.Items)
            {
                if (ds.Tables["table"].Rows[i]["optionsType"].ToString() == "3")
                {
                    i++;
                    continue;
                }
                Label show = (Label)myItem.FindControl("show");
                show.Text = "<tr><td height=\"12\" bgcolor=\"#9a0000\">&nbsp;</td></tr>";
                show.Text += "<tr><td height=\"35\"><span class=\"marginleft size14\">问题：" + ds.Tables["table"].Rows[i]["questionName"].ToString() + "</span> </td></tr>";
                show.Text += "<tr><td height=\"30\"><table width=\"380\" height=\"100%\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\"><tr><td ><span class=\"size14\">投票结果：</span></td></tr></table></td></tr>";
                show.Text += "<tr><td height=\"141\"><table width=\"361\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\" class=\"data\">";
                show.Text += "<tr height=\"30\" class=\"title\"><td width=\"15\">&nbsp;</td><td width=\"190\">选项</td><td width=\"55\" valign=\"middle\">票数</td><td width=\"101\">比例</td></tr>";
                // The option rows are appended inside the table that was opened above and closed
                // just after.
                ShowResult(show, Convert.ToInt32(ds.Tables["table"].Rows[i]["pkId"].ToString()));
                i++;
                show.Text += "</table>";
                show.Text += "<tr><td height=\"10\"></td></tr>";
            }
        }

        /// <summary>
        /// Sums the CounterType column over the options of question pkId, replacing a zero total
        /// with 1. It then appends one row per option, numbered from 1.
        /// </summary>
        protected void ShowResult(Label show, int pkId)
        {
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds_options = dataGet.WebResearOptionsByBigClassId(pkId);
            double[] newCounter = new double[ds_options.Tables["table"].Rows.Count];
            double[] counter = new double[ds_options.Tables["table"].Rows.Count];
            int j = 0;
            int counterTotal = 0;
            foreach (DataRow dr in ds_options.Tables["table"].Rows)
            {
                counter[j] = Convert.ToDouble(dr[CounterType].ToString());
                counterTotal += (int)counter[j];
                j++;
            }
            if (counterTotal == 0) counterTotal++;
            j = 0;
            foreach (DataRow dr in ds_options.Tables["table"].Rows)
            {
                // The percentage is not rounded. For example, counts 1 and 2 give 33.33… and
                // 66.66…; the bar width uses the full value in pixels, while the text uses (int)
                // truncation and shows 33% and 66%.
                newCounter[j] = counter[j] / counterTotal * 100;
                show.Text += "<tr height=\"30\"><td width=\"15\" align=\"center\">" + (j + 1) + "</td><td><span class=\"marginleft\">" + dr["optionsName"].ToString() + "</span></td><td align=\"right\">" + Convert.ToInt32(counter[j]) + "</td><td><table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"noborder\"><tr><td ><p style=\"width:" + newCounter[j] + "px;height:9px;border:1px solid #9a0000;overflow:hidden;background:url(../admin/images/toupiao_ratio.jpg) repeat-x;margin-left:5px;\"></p></td><td>" + (int)newCounter[j] + "%</td></tr></table></td></tr>";
                j++;
            }
        }

        protected void ViewCake_Click(object sender, EventArgs e)
        {
            bigClassId = Convert.ToInt32(Request["bigClassPkId"].ToString());
            // The group id is passed to the next page both in Session and in the query string.
            Session["bigClassPkId"] = bigClassId;
            Response.Redirect("WebResearResultCakeView.aspx?bigClassPkId=" + bigClassId);
        }

        protected void Department_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any value other than "0", "1" or "2" leaves CounterType at its request default,
            // "counter".
            switch (Department.SelectedValue)
            {
                case "0":
                    CounterType = "counter";
                    break;
                case "1":
                    CounterType = "FirstResearCounter";
                    break;
                case "2":
                    CounterType = "SecondResearCounter";
                    break;
            }
            // Init rebinds QuestionList and rebuilds every label with the chosen column.
            Init();
        }
    }
}
