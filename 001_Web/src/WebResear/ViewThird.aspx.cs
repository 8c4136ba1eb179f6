/*
 * Shows the vote results for BigClassId to the logged-in user. On the first request Page_Load
 * finds the user's pkId by name and loads their SchoolVote details. Depending on the IsAdmin,
 * CanVoteFirst and Third flags, it fills the summary fields, fills one user's answers or shows an
 * alert, and it hides the submit table or the save cell. The results go into hidden inputs as
 * "key=value@" lists for the page's client script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Model;

namespace web.WebResear
{
	/// <summary>
	/// ViewThird 的摘要说明。
	/// </summary>
	public class ViewThird : System.Web.UI.Page
	{

        public int UserId;
        public int BigClassId = 7;
        public int IsAdmin;
        protected HtmlForm form1;
        protected HtmlTable Submit;
        protected HtmlTableCell Save;
        protected HtmlInputHidden Check;
        protected HtmlInputHidden Info;
        protected HtmlInputHidden Aver;
        protected HtmlInputHidden Percent;

		protected void Page_Load(object sender, System.EventArgs e)
		{			
         
			if (!IsPostBack)
			{
                // Without a logged-in name, nothing is loaded.
                web.User.UserPageBase userpage = new web.User.UserPageBase();
                if (userpage.UserName == "")
                {
                    return;
                }
                DataAccess.GetData getAdmin = new DataAccess.GetData();
                DataSet dsAdmin = getAdmin.UsersByName(userpage.UserName);
                if (dsAdmin.Tables["table"].Rows.Count > 0)
                {
                    // With no matching user, UserId stays 0.
                    UserId = Convert.ToInt32(dsAdmin.Tables["table"].Rows[0]["pkId"].ToString());
                }

                SchoolVote[] ss = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                // If no vote details come back, ss[0] throws and the catch leaves the page without
                // data.
                try
                {
                    // An administrator sees the summary unless a userId parameter names one user.
                    if (ss[0].IsAdmin == 1 )
                    {//管理员可以查看投票详细结果
                        IsAdmin = 1;
                        Submit.Attributes["style"] = "display:none";//隐藏提交按钮
                        if (ViewUserId == 0)
                        {
                            DataBindSummary();
                        }
                        else
                        {
                            DataBind(ViewUserId);//有指定ID 查看指定用户
                        }
                    }
                    else if (ss[0].IsAdmin == 0 && ViewUserId != 0)
                    {//非管理员用户且有指定用户 
                        Response.Write("<script>alert('请使用管理员帐户查看！')</script>");
                    }
                    else if (ss[0].CanVoteFirst == 1)
                    {//非管理员 只能查看自己的投票录入情况
                        DataBind(ss[0].UserId);
                        // Third == 1 hides only the save cell; the answers are still shown.
                        if (ss[0].Third == 1)
                        {//限制录入提交操作
                            Save.Attributes["style"] = "display:none";
                        }

                    }
                }
                catch { }
			}
		}
	#region "客户端信息"
        /// <summary>
        /// A userid of 0 loads nothing. Values are appended, so calling this twice duplicates
        /// entries.
        /// </summary>
        private void DataBind(int userid)
        {
            if (userid != 0)
            {
                DataAccess.GetData data = new DataAccess.GetData();
                DataSet ds = new DataSet();
                ds = data.WebResearVoteByUserId(userid, BigClassId);
                foreach (DataRow dr in ds.Tables["table"].Rows)
                {
                    if (Convert.ToInt32(dr["optionsType"].ToString()) < 3)
                    {//单选多选
                        // Single- and multiple-choice answers (optionsType below 3) add
                        // "questionId=optionsId@", for example "4=17@"; any non-empty Message adds
                        // "optionsId=Message@" to Info.
                        Check.Value += dr["questionId"].ToString() + "=" + dr["optionsId"].ToString() + "@";
                    }
                    if (dr["Message"].ToString() != "" && dr["Message"].ToString() != string.Empty)
                    {
                        Info.Value += dr["optionsId"].ToString() + "=" + dr["Message"].ToString() + "@";
                    }
                }
            }
        }
        private void DataBindSummary()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = data.WebResearVoteSummaryNum(BigClassId);
            foreach (DataRow dr in ds.Tables["table"].Rows)
            {
                // Averages are rounded to two places, so option 12 with an average of 3.456 adds
                // "12=3.46@".
                double av = Math.Round(Convert.ToDouble(dr["average"].ToString()), 2);
                Aver.Value += dr["optionsId"].ToString() + "=" + av + "@";
            }
            {
                data = new DataAccess.GetData();
                ds = data.WebResearVoteSummaryCheck(BigClassId);
                foreach (DataRow dr in ds.Tables["table"].Rows)
                {
                    double per = Math.Round(Convert.ToDouble(dr["per"].ToString()), 2);
                    // Each entry is questionId=optionsId=percentage, with the percentage rounded
                    // to two places.
                    Percent.Value += dr["questionId"].ToString() + "=" + dr["optionsId"].ToString() + "=" + per + "@";                    
                }
            }

        }
	#endregion
        #region 获取 参数
        /// <summary>
        /// 管理要查看的用户ID
        /// </summary>
        public int ViewUserId
        {
            // A missing or non-numeric userId parameter gives 0, which callers treat as no user
            // chosen.
            get {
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
        /// Returns 1 when a user name is present, otherwise 0.
        /// </summary>
        public int NameNotNull
        {
            get
            {
                web.User.UserPageBase userpage = new web.User.UserPageBase();
                if (userpage.UserName != "")
                {
                    return 1;
                }
                return 0;
            }
        }
        #endregion
	}
}
