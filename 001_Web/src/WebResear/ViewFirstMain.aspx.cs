using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DataAccess;
using DataAccess.Model;

namespace Web.WebResear
{
    /// <summary>
    /// ViewFirstMain 的摘要说明。
    /// </summary>
    public class ViewFirstMain : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ListService;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ListContainer;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Submit;
        protected System.Web.UI.HtmlControls.HtmlGenericControl Vote;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Info;

        public int BigClassId = 11;
        public int UserId = 0;
        public int IsAdmin = 0;             //是否管理员
        public int CanVote = 1;             //是否投票人

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!IsPostBack)
            {
                web.User.UserPageBase pageBase = new web.User.UserPageBase();
                DataAccess.GetData d = new GetData();
                DataSet ds = d.UsersByName(pageBase.UserName);
                if (ds.Tables["table"].Rows.Count > 0)
                {
                    UserId = Convert.ToInt32(ds.Tables["table"].Rows[0]["pkId"].ToString());
                }
                // Unlike ViewFirst, there is no early return for an empty name, so UserId can stay
                // 0 here.
                SchoolVote[] sv = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                // With no survey row, IsAdmin stays 0 and CanVote keeps its default of 1, so no
                // alert is shown.
                if (sv.Length > 0)
                {
                    IsAdmin = sv[0].IsAdmin;
                    if (IsAdmin == 0)
                    {
                        CanVote = sv[0].CanVoteFirst;
                    }
                }

                if(IsAdmin == 0)
                {
                    ListContainer.Visible = false;
                    ListService.Visible = false;
                    if (CanVote == 0)
                    {
                        Response.Write("<script>alert('请使用指定帐户填写此问卷！')</script>");
                    }
                }
                try
                {
                        // Any IsAdmin value other than 0 takes the administrator path.
                        if (IsAdmin != 0)
                        {
                            // An administrator without a userId in the query gets no answers
                            // bound.
                            if (ViewUserId != 0)
                            {
                                DataBind(ViewUserId);
                            }
                            Submit.Attributes["style"] = "display:none";
                        }
                        else
                        {
                            // UserId is tested first, so sv[0] is not read for anonymous visitors.
                            // A known user without a survey row throws here, and the catch leaves
                            // Vote's style unchanged.
                            if (UserId != 0 && sv[0].CanVoteFirst == 1)
                            {
                                Submit.Attributes["style"] = "";
                                DataBind(UserId);
                                // The FirstSchoolInfo flag alone decides whether the detailed vote
                                // block is shown.
                                if (sv[0].FirstSchoolInfo == 1)
                                {
                                    Vote.Attributes["style"] = "";//详细数据投票
                                }
                                else
                                {
                                    Vote.Attributes["style"] = "display:none";
                                }
                            }
                        }
                        // This runs last, so an anonymous visitor never sees the detailed vote
                        // block.
                        if (UserId == 0)
                        {
                            Vote.Attributes["style"] = "display:none";//详细数据投票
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
                GetData d = new GetData();
                DataSet ds = new DataSet();
                ds = d.WebResearVoteSchoolInfoByUserId(userid, BigClassId);
                foreach (DataRow dr in ds.Tables["table"].Rows)
                {
                    // DBNull messages read as "" and are skipped. Entries are written as
                    // "optionsId=Message@" without escaping.
                    if (dr["Message"].ToString() != "" && dr["Message"].ToString() != string.Empty)
                    {
                        Info.Value += dr["optionsId"].ToString() + "=" + dr["Message"].ToString() + "@";
                    }
                }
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
