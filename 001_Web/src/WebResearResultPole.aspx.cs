/*
 * Renders vote counts and shares for every question of a survey. Page_Load runs Init on every
 * request. Init binds the question list and fills each item's label with an HTML block: a heading
 * with the encoded question text, then option rows appended by ShowResult, then closing tags.
 * Questions of type 3 are left blank, and ViewCake_Click passes the survey id on through both
 * session and query string.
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

namespace Web
{
    public partial class WebResearResultPole : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on postbacks as well, so bigClassId is already set when ViewCake_Click reads
            // it.
            Init();
        }

        protected int bigClassId;
        protected void Init()
        {
            int question = 0;
            // Request searches the query string, form, cookies and server variables; a missing
            // bigClassPkId throws here.
            bigClassId = Convert.ToInt32(Request["bigClassPkId"].ToString());
            GetData questionData = new GetData();
            DataSet dataSet = questionData.WebResearQuestionByBigClassId(bigClassId);
            QuestionList.DataSource = dataSet;
            QuestionList.DataBind();
            // Items come in dataset row order, so question indexes the row for the current item
            // and must advance on every path, including the skip.
            foreach ( DataListItem dataListItem in QuestionList.Items )
            {
                if ( dataSet.Tables[ "table" ].Rows[ question ][ "optionsType" ].ToString() == "3" )
                { question++; continue; } //输入问题不显示在此处
                Label show = ( Label ) dataListItem.FindControl( "show" );
                show.Text =
                    "<tr>"
                        + "<td height=\"12\" bgcolor=\"#9a0000\">&nbsp;</td>"
                    + "</tr>"
                    + "<tr>"
                        + "<td height=\"35\">"
                            + "<span class=\"marginleft size14\">问题："+HttpUtility.HtmlEncode(dataSet.Tables[ "table" ].Rows[ question ][ "questionName" ].ToString())+"</span>"
                        + " </td>"
                    + "</tr>"
                    + "<tr>"
                        + "<td height=\"30\">"
                            + "<table width=\"380\" height=\"100%\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\">"
                                + "<tr>"
                                    + "<td ><span class=\"size14\">投票结果：</span></td>"
                                + "</tr>"
                            + "</table>"
                        + "</td>"
                    + "</tr>"
                    + "<tr>"
                        + "<td height=\"141\">"
                            + "<table width=\"361\" border=\"0\" align=\"center\" cellpadding=\"0\" cellspacing=\"0\" class=\"data\">"
                                + "<tr height=\"30\" class=\"title\">"
                                    + "<td width=\"15\">&nbsp;</td>"
                                    + "<td width=\"190\">选项</td>"
                                    + "<td width=\"55\" valign=\"middle\">票数</td>"
                                    + "<td width=\"101\">比例</td>"
                                + "</tr>";
                // The option rows go inside the open inner table, which is closed just below.
                ShowResult(show, Convert.ToInt32(dataSet.Tables[ "table" ].Rows[ question ][ "pkId" ].ToString()));
                question++;
                show.Text += "</table>";
                show.Text += "<tr><td height=\"10\"></td></tr>";
            }
        }

        /// <summary>
        /// Makes two passes over the same rows: the first sums the counters, and the second turns
        /// each counter into a percentage of that total.
        /// </summary>
        protected void ShowResult( Label show, int pkId )
        {
            GetData optionsData = new GetData();
            // Options are fetched with the question's pkId, not the survey id.
            DataSet dataSet2 = optionsData.WebResearOptionsByBigClassId( pkId );
            double[ ] optionsAVR = new double[ dataSet2.Tables[ "table" ].Rows.Count ];
            double[ ] optionsCount = new double[ dataSet2.Tables[ "table" ].Rows.Count ];
            int i = 0;
            int votesPerQuestion = 0;
            foreach ( DataRow rowOptions in dataSet2.Tables[ "table" ].Rows )
            {
                optionsCount[ i ] = Convert.ToDouble( rowOptions[ "counter" ].ToString() );
                votesPerQuestion += ( int ) ( optionsCount[ i ] );
                i++;
            }
            // With no votes the total becomes 1, so every share is 0 instead of a division by
            // zero.
            if ( votesPerQuestion == 0 )
                votesPerQuestion++;
            i = 0;
            foreach ( DataRow row in dataSet2.Tables[ "table" ].Rows )
            {
                // Example: counters 2 and 1 give a total of 3 and shares of 66.67 and 33.33. The
                // share is used directly as the bar width in pixels, so bars run from 0 to 100px,
                // and the text cuts it down to a whole number, showing 66%.
                optionsAVR[ i ] = optionsCount[ i ] / votesPerQuestion * 100;
                show.Text += 
                        "<tr height=\"30\">"
                             + "<td width=\"15\" align=\"center\">" + ( i + 1 ) + "</td>"
                             + "<td>"
                                 + "<span class=\"marginleft\">" + HttpUtility.HtmlEncode( row[ "optionsName" ].ToString() ) + "</span>"
                             + "</td>"
                             + "<td align=\"right\">" + Convert.ToInt32( optionsCount[ i ] ) + "</td>"
                             + "<td>"
                                 +"<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\" class=\"noborder\">"
                                    +"<tr>"
                                        +"<td ><p style=\"width:"+optionsAVR[i]+"px;height:9px;border:1px solid #9a0000;overflow:hidden;background:url(../admin/images/toupiao_ratio.jpg) repeat-x;margin-left:5px;\"></p></td>"
                                        +"<td>"+(int)optionsAVR[i]+"%</td>"
                                    +"</tr>"
                                +"</table>"
                             + "</td>"
                         + "</tr>";
                i++;
            }
        }
        protected void ViewCake_Click( object sender, EventArgs e )
        {
            // Saved in session as the fallback that the cake view's return button reads when the
            // query string has no id.
            Session[ "bigClassPkId" ] = bigClassId;
            Response.Redirect("WebResearResultCakeView.aspx?bigClassPkId="+bigClassId);   
        }
}
}
