/*
 * Handles a user login form that either hands off to an external sign-on page or checks the
 * entered name and password itself. When webBase.Config.isControlForSELTAREN is set, every load
 * redirects to the configured login URL. Otherwise the logon button runs allowLogin, which blocks
 * all logins while the site's allowLogin flag is 0. It then runs validate, which stores the user's
 * permissions in PurviewSet and either closes the window with a returnValue of 1 or 2 or shows an
 * error. A non-zero ResearId ties the login to the vote scheme and needs a SchoolVote record for
 * the user.
 */
namespace web.WebResear
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using web.User;

    public class Login : UserPageBase
    {
        protected Label error;
        protected HtmlInputText name;
        protected HtmlInputPassword password;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button logon;
        protected Button Cancel;

        private int UserId;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The service parameter sends the sign-on back to SeltarenLogin/login.aspx under
            // PathPrefix, together with sysID and mustlogin=1. Response.Redirect ends the request,
            // so nothing else on the page runs in this mode.
            if (webBase.Config.isControlForSELTAREN)
            {
                string defaultFile = Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
                SSOUtilityNew su = new SSOUtilityNew(defaultFile);
                string service = PathPrefix + "SeltarenLogin/login.aspx";
                Response.Redirect(su.LoginUrl + "?sysID=" + su.SysId + "&service=" + service + "&mustlogin=1");
            }
            if (IsPostBack) // 修正丢失webBase.config.path配置问题
            {
                webBase.Config.path = Server.MapPath(@"..\Images") + @"\";
            }
                
		}

        /// <summary>
        /// The values match the ResearId cases in validate. 6 (SecondResear) checks CanVoteSecond;
        /// 4, 5, 7, 8, 9, 10 and 11 check CanVoteFirst. The switch uses the raw numbers, so a
        /// change here must be mirrored there.
        /// </summary>
        public enum ResearName
        {
            First = 4,
            Forth = 5,
            Second = 8,
            Third = 7,
            Fifth = 9,
            Sixth = 10,
            FirstSchoolInfo = 11,
            SecondResear = 6
        }

        /// <summary>
        /// A missing or non-numeric ResearId reads as 0, which validate treats as a plain vote
        /// login.
        /// </summary>
        public int ResearId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString["ResearId"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Reads allowLogin from the first row of regUserInfo. A missing row or column, or a
        /// non-numeric value, leaves 0 and so also blocks login. Response.Redirect ends the
        /// request, which keeps validate from running after a block.
        /// </summary>
        private void allowLogin()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet dataSet = new DataSet();
            dataSet = getData.regUserInfo();
            int allowLoginTemp = 0;
            try
            {
                allowLoginTemp = Convert.ToInt32(dataSet.Tables["table"].Rows[0]["allowLogin"].ToString());
            }
            catch
            {
            }
            if (allowLoginTemp == 0)
            {
                Response.Redirect(PathPrefix + "forbidLogin.aspx");
            }
        }
        /// <summary>
        /// Looks up the user by the lowercased, trimmed name and password plus the client address.
        /// A user found with examine 0 is refused. Otherwise PurviewSet is stored before any vote
        /// check, so it stays set even when a vote check then shows an error.
        /// </summary>
        private void validate()
        {
            DataSet dataSet = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            string nameValue = name.Value.ToLower().Trim();
            string passwordValue = password.Value.ToLower().Trim();
            dataSet = getData.UsersByNameAndPassword(nameValue, passwordValue, Request.UserHostAddress);
            if (dataSet.Tables["table"].Rows.Count != 0)
            {
                DataRow dataRow = dataSet.Tables["table"].Rows[0];
                if (Convert.ToInt32(dataRow["examine"]) == 0)
                {
                    error.Visible = true;
                    error.Text = "对不起，此用户禁止登录！";
                    return;
                }
                else
                {
                    PurviewUtility tempPurview = new PurviewUtility(Convert.ToInt32(dataRow["pkId"]), name.Value.ToLower().Trim(), Convert.ToInt32(dataRow["gradeId"]), Convert.ToInt32(dataRow["networkTest"]), Convert.ToInt32(dataRow["manageAll"]), Convert.ToInt32(dataRow["Auditing"]), Convert.ToInt32(dataRow["TopRight"]), Convert.ToInt32(dataRow["RecommandRight"]), Convert.ToInt32(dataRow["ReadInfoType"]), Convert.ToInt32(dataRow["departmentId"]));
                    PurviewSet = tempPurview;
                    if (ResearId != 0)
                    {
                        UserId = Convert.ToInt32(dataRow["pkId"]);																   //投票的二级方案 和选举后台的登录相关联 处理关键点
                        // The user's SchoolVote rows decide which ResearId values they may submit
                        // for. With no row the error is shown and no close script is registered.
                        DataAccess.Model.SchoolVote[] voteModel = DataAccess.Model.SchoolVote.Deserialize(DataAccess.Model.SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
                        if (voteModel.Length > 0)
                        {
                            // Admins register the "close" script with returnValue 2 first. A later
                            // registration under the same key in the switch is ignored, so the
                            // window returns 2.
                            if (voteModel[0].IsAdmin == 1)
                                this.Page.RegisterStartupScript("close", "<script   language='javascript'>window.returnValue = 2;window.close();</script>");
                            // A ResearId outside these cases registers nothing unless the user is
                            // an admin, and shows no error.
                            switch (ResearId)
                            {
                                case 4:
                                case 5:
                                case 7:
                                case 8:
                                case 9:
                                case 10:
                                case 11:
                                    if (voteModel[0].CanVoteFirst == 1)
                                        this.Page.RegisterStartupScript("close", "<script   language='javascript'>window.returnValue = 1;window.close();</script>");
                                    else
                                    {
                                        error.Visible = true;
                                        error.Text = "请登陆指定帐户进行提交！";
                                    }
                                    break;
                                case 6:
                                    if (voteModel[0].CanVoteSecond == 1)
                                        this.Page.RegisterStartupScript("close", "<script   language='javascript'>window.returnValue = 1;window.close();</script>");
                                    else
                                    {
                                        error.Visible = true;
                                        error.Text = "请登陆指定帐户进行提交！";
                                    }
                                    break;

                            }
                        }
                        else
                        {
                            error.Visible = true;
                            error.Text = "请登陆指定帐户进行提交！";
                        }
                    }
                    else//投票的帐号
                    {
                        // Without a ResearId, any user who passed the examine check closes the
                        // window with returnValue 1.
                        this.Page.RegisterStartupScript("close", "<script   language='javascript'>window.returnValue = 1;window.close();</script>");
                    }
                }
            }
            else
            {
                error.Visible = true;
                error.Text = "对不起，登录失败，请重新登录！";
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);

        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

        protected void logon_Click(object sender, System.EventArgs e)
        {
            // An empty name stops here silently. allowLogin runs before validate, so a site-wide
            // block takes effect before credentials are checked.
            if (name.Value.ToLower().Trim() == "") return;
            allowLogin();
            validate();
        }

        protected void Cancel_Click(object sender, System.EventArgs e)
        {
        }
    }
}
