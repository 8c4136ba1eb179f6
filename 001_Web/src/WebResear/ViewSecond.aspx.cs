/*
 * Survey view page. It resolves the logged-in user's pkId and loads their SchoolVote details.
 * Admins get either summary statistics or the answers of the user given by ?userId. Ordinary
 * voters who may vote get their own answers. Results go to the browser as "@"-separated key=value
 * strings in hidden fields, which client-side code reads.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data.SqlClient;
using web.User;
using DataAccess;
using DataAccess.Model;

namespace web.WebResear
{
    public class ViewSecond : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlTable Submit;
        protected HtmlTableCell Save;
        protected HtmlInputHidden Check, Info, Aver, Percent;

        /// <summary>
        /// Passed to every vote query on this page.
        /// </summary>
        public int BigClassId = 8;
        public int UserId = 0;
        public int IsAdmin = 0;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                UserPageBase upb = new UserPageBase();
                // With no logged-in name the page stops here and every hidden field stays empty.
                if (upb.UserName == "")
                {
                    return;
                }
                else
                {
                    DataSet dsUser = new GetData().UsersByName(upb.UserName);
                    if (dsUser.Tables["table"].Rows.Count > 0)
                    {
                        UserId = Convert.ToInt32(dsUser.Tables["table"].Rows[0]["pkId"].ToString());
                    }
                }
                // UserId stays 0 when the name has no user row.
                SchoolVote[] SV = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                // Any exception in this block, for example an empty SV array, is swallowed and the
                // hidden fields are left as filled so far.
                try
                {
                    if (SV[0].IsAdmin == 1)//如果为管理员
                    {
                        // Admins never see the submit table. Without ?userId they get the summary,
                        // otherwise that user's answers.
                        IsAdmin = 1; Submit.Attributes["style"] = "display:none";
                        if (ViewUserId == 0)//并且是查看
                        {
                            DataBindSummary();
                        }
                        else//不是查看
                        {
                            DataBind(ViewUserId);
                        }
                    }
                    else if (SV[0].IsAdmin == 0 && ViewUserId != 0)
                    { Response.Write("<script>alert('请使用管理员帐户查看！')</script>"); }
                    else if (SV[0].CanVoteFirst == 1)
                    {
                        // Voters with CanVoteFirst 1 see their own answers. Second 1 also hides
                        // the save cell.
                        DataBind(SV[0].UserId);
                        if(SV[0].Second==1)
                        { Save.Attributes["style"] = "display:none"; }
                    }
                }
                catch { }
            }
        }
        private void DataBind(int userid)
        {
            // A userid of 0 leaves Check and Info empty.
            if (userid != 0)
            {
                GetData g = new GetData();
                DataSet ds = new DataSet();
                ds = g.WebResearVoteByUserId(userid, BigClassId);
                foreach (DataRow d in ds.Tables["table"].Rows)
                {
                    // Option types below 3 add "questionId=optionsId@" to Check, for example
                    // "4=12@".
                    if (Convert.ToInt32(d["optionsType"].ToString()) < 3)
                    {
                        Check.Value += d["questionId"].ToString() + "=" + d["optionsId"].ToString() + "@";
                    }
                    // Non-empty messages add "optionsId=message@" to Info.
                    if (d["Message"].ToString() != "" && d["Message"].ToString() != string.Empty)
                    {
                        Info.Value += d["optionsId"].ToString() + "=" + d["Message"].ToString() + "@";
                    }
                }
            }
        }
        private void DataBindSummary()
        {
            GetData g = new GetData();
            DataSet ds = new DataSet();
            ds = g.WebResearVoteSummaryNum(BigClassId);
            foreach (DataRow d in ds.Tables["table"].Rows)
            {
                // Averages are rounded to two places, for example 3.456 becomes "12=3.46@".
                double average = Math.Round(Convert.ToDouble(d["average"].ToString()), 2);
                Aver.Value += d["optionsId"].ToString() + "=" + average + "@";
            }
            {
                GetData g2 = new GetData();
                ds = g2.WebResearVoteSummaryCheck(BigClassId);
                foreach (DataRow d in ds.Tables["table"].Rows)
                {
                    // Percentages are written as "questionId=optionsId=percent@", also rounded to
                    // two places.
                    double percent = Math.Round(Convert.ToDouble(d["per"].ToString()), 2);
                    Percent.Value += d["questionId"].ToString() + "=" + d["optionsId"].ToString() + "=" + percent + "@";
                }
            }
        }

        public int ViewUserId
        {
            get
            {
                // A missing or non-numeric userId gives 0, which the page treats as the summary
                // view.
                try
                {
                    int value = Convert.ToInt32(Request.QueryString["userId"].ToString());
                    return value;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public int NameNotNull
        {
            get
            {
                // Returns 1 when a user name is present, otherwise 0.
                UserPageBase upb = new UserPageBase();
                if (upb.UserName != "")
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }
    }
}
