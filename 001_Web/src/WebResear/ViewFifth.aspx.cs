/*
 * Shows answers to research 9 for the logged-in user. Page_Load finds the user's pkId by name and
 * reads their school voting record. An administrator sees either summary figures for everyone or,
 * when the query has a userId, that user's answers. A user allowed to vote sees their own answers.
 * All figures reach the page only as '@'-separated strings in hidden fields.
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
using DataAccess.Model;


namespace web.WebResear
{
    public partial class ViewFifth : System.Web.UI.Page
    {
        public int BigClassId = 9;
        public int UserId;
        public int IsAdmin;
        /// <summary>
        /// Gives 0 when userId is absent or not a number, because the resulting exception is
        /// caught; 0 means no particular user was requested.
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
        public int NameNotNull
        {
            get
            {
                web.User.UserPageBase objuserBase = new web.User.UserPageBase();
                string name1 = objuserBase.UserName;
                if (name1 != "")
                    return 1;
                return 0;
            }
        }
        protected void Page_Load( object sender , EventArgs e )
        {
            if (!IsPostBack)
            {
                web.User.UserPageBase objuserBase = new web.User.UserPageBase();
                string name1 = objuserBase.UserName;
                // Anonymous visitors get the page with nothing bound.
                if (name1 == "")
                    return;

                GetData objUser = new GetData();
                DataSet dataSet = objUser.UsersByName(name1);
                if (dataSet.Tables["table"].Rows.Count > 0)
                    UserId = Convert.ToInt32(dataSet.Tables["table"].Rows[0]["pkId"].ToString());
                //得到是否有投票权限

                SchoolVote[] schools = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                // Any exception in the branch below, including an empty school record list, is
                // swallowed, and the page keeps whatever was already bound.
                try
                {
                    if (schools[0].IsAdmin == 1)
                    {
                        IsAdmin = 1;
                        Submit.Attributes["style"] = "display:none";
                        if (ViewUserId == 0)
                            DataBindSummary();
                        else
                            DataBind(ViewUserId);
                    }
                    else if (schools[0].IsAdmin == 0 && ViewUserId != 0)
                        //如果不是管理员帐户，而且QueryString不为空, 
                        Response.Write("<script>alert('请使用管理员帐户查看！')</script>");
                    else if (schools[0].CanVoteFirst == 1)
                    {
                        DataBind(schools[0].UserId);

                        // When Fifth is 1 the save cell is hidden, so the voter sees their answers
                        // without a save button.
                        if (schools[0].Fifth == 1)
                            Save.Attributes["style"] = "display:none";
                    }
                }
                catch
                {

                }
            }
        }


        private void DataBind(int userid)
        {
            if (userid != 0)
            {
                GetData objUser = new GetData();
                DataSet dataSet = new DataSet();
                dataSet = objUser.WebResearVoteByUserId(userid, BigClassId);
                foreach (DataRow dataRow in dataSet.Tables["table"].Rows)
                {
                    // Options whose type is below 3 are recorded as chosen pairs; for example,
                    // question 3 with option 17 adds "3=17@" to Check. Separately, any row with a
                    // non-empty message adds "optionsId=message@" to Info.
                    if (Convert.ToInt32(dataRow["optionsType"].ToString()) < 3)
                    {
                        Check.Value = Check.Value + dataRow["questionId"].ToString() + "=" + dataRow["optionsId"].ToString() + "@";
                    }
                    if (dataRow["Message"].ToString() != "" && dataRow["Message"].ToString() != string.Empty)
                        Info.Value = Info.Value + dataRow["optionsId"].ToString() + "=" + dataRow["Message"].ToString() + "@";
                }
            }
        }


        private void DataBindSummary()
        {
            GetData objUser = new GetData();
            DataSet dataSet1 = new DataSet();
            dataSet1 = objUser.WebResearVoteSummaryNum(BigClassId);
            foreach (DataRow dataRow in dataSet1.Tables["table"].Rows)
            {
                // Averages are rounded to two places and formatted with the current culture; for
                // example, 3.14159 for option 21 adds "21=3.14@" to Aver.
                double Average = Math.Round(Convert.ToDouble(dataRow["average"].ToString()), 2);

                Aver.Value = Aver.Value + dataRow["optionsId"].ToString() + "=" + Average + "@";
            }
            GetData objUser2 = new GetData();
            dataSet1 = objUser2.WebResearVoteSummaryCheck(BigClassId);
            foreach (DataRow dataRow in dataSet1.Tables["table"].Rows)
            {
                // Adds one "questionId=optionsId=per@" entry per row to Percent, with the share
                // rounded to two places.
                double Per = Math.Round(Convert.ToDouble(dataRow["per"].ToString()), 2);

                Percent.Value = Percent.Value + dataRow["questionId"].ToString() + "=" + dataRow["optionsId"].ToString() + "=" + Per + "@";
            }
        }
    }
}
