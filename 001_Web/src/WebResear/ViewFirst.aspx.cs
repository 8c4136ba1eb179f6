using System;
using web.User;
using DataAccess;
using DataAccess.Model;
using System.Data;

namespace web.WebResear
{
    /// <summary>
    /// ViewFirst 的摘要说明。
    /// </summary>
    public class ViewFirst : System.Web.UI.Page
    {
        public int BigClassId = 4;
        public int UserId = 0;
        public int IsAdmin = 0;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTable Submit;
        protected System.Web.UI.HtmlControls.HtmlTableCell Save;

        protected System.Web.UI.HtmlControls.HtmlInputHidden Check;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Info;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Aver;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Percent;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                web.User.UserPageBase pageBase = new web.User.UserPageBase();
                // Without a logged-in name, nothing is bound and the page renders empty.
                if (pageBase.UserName == "")
                {
                    return;
                }
                else
                {
                    GetData d = new GetData();
                    DataSet ds = d.UsersByName(pageBase.UserName);
                    if (ds.Tables["table"].Rows.Count > 0)
                    {
                        UserId = Convert.ToInt32(ds.Tables["table"].Rows[0]["pkId"].ToString());
                    }

                    // If the user has no survey row, sv is empty and sv[0] below throws. The empty
                    // catch then leaves the page with nothing bound.
                    SchoolVote[] sv = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                    try
                    {

                        if (sv[0].IsAdmin == 1)
                        {
                            IsAdmin = 1;
                            Submit.Attributes["style"] = "display:none";
                            // Without a userId in the query, an administrator sees the totals;
                            // with one, that user's answers.
                            if (ViewUserId == 0)
                            {
                                DataBindSummary();
                            }
                            else
                            {
                                DataBind(ViewUserId);
                            }
                        }
                        else
                        {
                            // IsAdmin is always 0 here, because only the admin branch sets it.
                            if (IsAdmin == 0)
                            {
                                if (ViewUserId != 0)
                                {
                                    Response.Write("<script>alert('请使用管理员帐户查看！')</script>");
                                    return;
                                }

                                if (sv[0].CanVoteFirst == 1)
                                {
                                    DataBind(sv[0].UserId);
                                    // When the First flag is 1, the Save cell is hidden while the
                                    // saved answers still show.
                                    if (sv[0].First == 1)
                                    {
                                        Save.Attributes["style"] = "display:none";
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {}
                }
            }
        }

        /// <summary>
        /// 未超级管理员身份填写问卷
        /// </summary>
        /// <param name="userid"></param>
        private void DataBind(int userid)
        {
            if (userid != 0)
            {
                GetData d = new GetData();
                DataSet ds = new DataSet();
                ds = d.WebResearVoteByUserId(userid, BigClassId);
                foreach (DataRow dr in ds.Tables["table"].Rows)
                {
                    // Only options with optionsType below 3 go into Check, in the form
                    // "questionId=optionsId@", for example "3=12@4=15@".
                    if (Convert.ToInt32(dr["optionsType"].ToString()) < 3)
                    {
                        Check.Value += dr["questionId"].ToString() + "=" + dr["optionsId"].ToString() + "@";
                    }
                    // DBNull messages read as "" and are skipped. Message text is written as is,
                    // so any '=' or '@' in it is not escaped.
                    if (dr["Message"].ToString() != "" && dr["Message"].ToString() != string.Empty)
                    {
                        Info.Value += dr["optionsId"].ToString() + "=" + dr["Message"].ToString() + "@";
                    }
                }
            }
        }

        private void DataBindSummary()
        {
            GetData d = new GetData();
            DataSet ds = new DataSet();

            ds = d.WebResearVoteSummaryNum(BigClassId);
            foreach (DataRow dr in ds.Tables["table"].Rows)
            {
                double aver = Math.Round(Convert.ToDouble(dr["average"].ToString()), 2);
                // The average is rounded to 2 places and formatted with the current culture,
                // giving for example "7=3.5@".
                Aver.Value += dr["optionsId"].ToString() + "=" + aver + "@";
            }

            GetData d2 = new GetData();
            ds = d2.WebResearVoteSummaryCheck(BigClassId);
            foreach (DataRow dr in ds.Tables["table"].Rows)
            {
                double per = Math.Round(Convert.ToDouble(dr["per"].ToString()), 2);
                // Written in the form "questionId=optionsId=percent@", for example "2=9=33.33@".
                Percent.Value += dr["questionId"].ToString() + "=" + dr["optionsId"].ToString() + "=" + per + "@";
            }
        }
        public int ViewUserId//点击【查看】的用户ID
        {
            get
            {
                try
                {
                    // A missing or non-numeric userId gives 0, meaning no user was picked.
                    return Convert.ToInt32(Request.QueryString["userId"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        public int NameNotNull//是否登录（是否启用登录用户功能）
        {
            get
            {
                web.User.UserPageBase b = new web.User.UserPageBase();
                if (b.UserName != "")
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}
