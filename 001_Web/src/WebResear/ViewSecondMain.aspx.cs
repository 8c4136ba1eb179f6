/*
 * Prepares the page for question group BigClassId 6 and packs results into hidden inputs for the
 * client page. Check and Info receive one user's saved answers, and Percent receives per-option
 * vote shares, each as "key=value@" entries. On the first request it finds the current user's pkId
 * by name, loads that user's SchoolVote record, and picks a mode. An admin sees the summary, or a
 * single user's answers when ?userId is given. A non-admin with CanVoteSecond sees their own
 * answers and the submit row. A user with no record gets an alert. IsAdmin is set only on the
 * first request, so it stays 0 on postbacks and the two list containers are hidden then.
 */
using System;
using System.Data;
using System.Web;
using DataAccess.Model;
using System.Web.UI.HtmlControls;

namespace web.WebResear
{
    public partial class ViewSecondMain : System.Web.UI.Page
    {
        /// <summary>
        /// UserId stays 0 when no user row matches the name, and SchoolUserDetails is then queried
        /// with 0.
        /// </summary>
        public int UserId;
        public int BigClassId = 6;
        /// <summary>
        /// IsAdmin and CanVote are public and are set only inside the first-request branch of
        /// Page_Load.
        /// </summary>
        public int IsAdmin = 0;
        public int CanVote = 1;
        protected HtmlForm form1;
        protected HtmlGenericControl ListService;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected HtmlGenericControl ListContainer;
        protected HtmlTable Submit;
        protected HtmlTableCell Save;
        protected HtmlTableCell Vote;
        protected HtmlTableCell ViewDetail;
        protected HtmlInputHidden Check;
        protected HtmlInputHidden Info;
        protected HtmlInputHidden Aver;
        protected HtmlInputHidden Percent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                web.User.UserPageBase user = new web.User.UserPageBase();
                // An empty UserName hides ViewDetail and loads no data.
                if (user.UserName == "")
                {
                    ViewDetail.Attributes["style"] = "display:none";
                }
                else
                {
                    DataAccess.GetData dataGet = new DataAccess.GetData();
                    System.Data.DataSet ds = dataGet.UsersByName(user.UserName);
                    if (ds.Tables["table"].Rows.Count > 0)
                    {
                        UserId = Convert.ToInt32(ds.Tables["table"].Rows[0]["pkId"].ToString());
                    }
                    SchoolVote[] schoolVote = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                    if (schoolVote.Length > 0)
                    {
                        // Admins never see Save or Vote, and ViewUserId decides between the
                        // summary and one user's answers.
                        if ((schoolVote[0].IsAdmin == 1))
                        {
                            IsAdmin = 1;
                            Save.Attributes["style"] = "display:none";
                            Vote.Attributes["style"] = "display:none";
                            // ViewUserId is 0 when the query value is missing or not numeric,
                            // which selects the summary.
                            if (ViewUserId == 0)
                            {
                                ViewDetail.Attributes["style"] = "";
                                DataBindSummary();
                            }
                            else
                            {
                                ViewDetail.Attributes["style"] = "display:none";
                                DataBind(ViewUserId);
                            }
                        }
                        else
                        {
                            // A non-admin whose UserId is 0 gets neither data nor an alert.
                            if ((UserId != 0))
                            {
                                if ((schoolVote[0].CanVoteSecond == 1))
                                {
                                    ViewDetail.Attributes["style"] = "display:none";
                                    Submit.Attributes["style"] = "";
                                    DataBind(schoolVote[0].UserId);
                                    // When SecondResear is 1, the answers are still shown but Save
                                    // is hidden.
                                    if ((schoolVote[0].SecondResear == 1))
                                    {
                                        Save.Attributes["style"] = "display:none";
                                    }
                                }
                                else
                                {
                                    CanVote = 0;
                                    Response.Write("<script>alert('请使用指定帐户填写此问卷！')</script>");
                                }
                            }
                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('请使用指定帐户填写此问卷！')</script>");
                    }
                }
            }
            // This check runs on every request, postbacks included.
            if (IsAdmin == 0)
            {
                ListContainer.Visible = false;
                ListService.Visible = false;
            }
        }

        /// <summary>
        /// This is an overload separate from Control.DataBind() and binds no controls. For a
        /// non-zero userid it appends "questionId=optionsId@" for each row whose optionsType is
        /// below 3, and "optionsId=Message@" for each row with a non-empty Message. A userid of 0
        /// leaves both inputs unchanged.
        /// </summary>
        private void DataBind(int userid)
        {
            if (userid != 0)
            {
                DataAccess.GetData dataGet = new DataAccess.GetData();
                DataSet ds = new DataSet();
                ds = dataGet.WebResearVoteByUserId(userid, BigClassId);
                foreach (DataRow dr in ds.Tables["table"].Rows)
                {
                    if (Convert.ToInt32(dr["optionsType"].ToString()) < 3)
                    {
                        Check.Value += dr["questionId"].ToString() + "=" + dr["optionsId"].ToString() + "@";
                    }
                    if ((dr["Message"].ToString() != "") && (dr["Message"].ToString() != string.Empty))
                    {
                        Info.Value += dr["optionsId"].ToString() + "=" + dr["Message"].ToString() + "@";
                    }
                }
            }
        }

        /// <summary>
        /// Walks every question of BigClassId and skips those whose optionsType is "3". ShowResult
        /// then appends each remaining question's option shares to Percent.
        /// </summary>
        private void DataBindSummary()
        {
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet dsq = dataGet.WebResearQuestionByBigClassId(BigClassId);
            foreach (DataRow dr in dsq.Tables[0].Rows)
            {
                if (dr["optionsType"].ToString() == "3")
                {
                    continue;
                }
                else
                {
                    ShowResult(Percent, Convert.ToInt32(dr["pkId"].ToString()));
                }
            }
        }

        /// <summary>
        /// Reads the options of question pkId, sums their counter values, and computes each
        /// option's share as a percentage rounded to 2 decimals. It appends
        /// "questionId=optionId=fraction@" only when that share converts to at least 1. For
        /// example, counters 3, 1 and 0 give a total of 4 and shares 75, 25 and 0, so entries 0.75
        /// and 0.25 are written and the zero option is omitted.
        /// </summary>
        protected void ShowResult(HtmlInputHidden percentHidden, int pkId)
        {
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds_options = dataGet.WebResearOptionsByBigClassId(pkId);
            double[] newCounter = new double[ds_options.Tables["table"].Rows.Count];
            double[] counter = new double[ds_options.Tables["table"].Rows.Count];
            int j = 0;
            int counterTotal = 0;
            foreach (DataRow dr in ds_options.Tables["table"].Rows)
            {
                counter[j] = Convert.ToDouble(dr["counter"].ToString());
                // The (int) cast truncates any fractional counter before it is added to the total.
                counterTotal += (int)counter[j];
                j++;
            }
            // A zero total becomes 1 to avoid dividing by zero, so every share is 0 and nothing is
            // appended.
            if (counterTotal == 0) counterTotal++;
            j = 0;
            foreach (DataRow dr in ds_options.Tables["table"].Rows)
            {
                newCounter[j] = counter[j] / counterTotal * 100;
                newCounter[j] = Math.Round(newCounter[j], 2);
                // Convert.ToInt32 rounds half to even, so a share of 0.5 becomes 0 and is omitted,
                // while 0.6 becomes 1 and is written.
                if (Convert.ToInt32(newCounter[j]) >= 1)
                {
                    percentHidden.Value += pkId.ToString() + "=" + dr["pkId"].ToString() + "=" + newCounter[j] / 100 + "@";
                }
                j++;
            }
        }

        /// <summary>
        /// Any exception returns 0. A missing userId makes ToString throw, and a non-numeric value
        /// makes the conversion throw.
        /// </summary>
        public int ViewUserId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString["userId"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// NameNotNull returns 1 when UserName is non-empty and 0 otherwise, using a new
        /// UserPageBase on each read.
        /// </summary>
        public int NameNotNull
        {
            get
            {
                web.User.UserPageBase user = new web.User.UserPageBase();
                if (user.UserName != "")
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
