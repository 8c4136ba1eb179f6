/*
 * Shows one message board entry to a logged-in user and lets a module manager reply to it. init
 * chooses the visible panels from the board settings and the viewer's role. It then loads the
 * entry, either by search name and password when the query string has exactly two values or by the
 * pkId in the first query value, increments its click count and fills the labels. Reply mode swaps
 * the display panel for an edit panel. Saving writes the reply text, stamps the first reply time,
 * records the replier, emails the author and reloads the opener. The role and settings properties
 * query the database again on every read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.User
{
	public class MessageBoardDetailNew : UserPageBase
	{
        protected HtmlForm Form1;
        protected Panel ShowPanel;
        protected Label NameLabel;
        protected Label SexLabel;
        protected Label TelLabel;
        protected Label EmailLabel;
        protected Label HomepageLabel;
        protected Label TitleLabel;
        protected Label ContentLabel;
        protected Label TimeLabel;
        protected Panel ReplyPanel;
        protected Label ReContentLabel;
        protected Label ReTimeLabel;
        protected Label ReUserLabel;
        protected Panel IpPanel;
        protected Label IpLabel;
        protected Panel AddPanel;
        protected TextBox ReContentTextBox;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected Button AddButton;
        protected Button ReplyButton;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			authorizationUser();
			if (!IsPostBack)init();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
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

        #region 页面呈递
        private void init()
        {
            //页面呈递
            ShowPanel.Visible = true;
            // The edit panel and its save button start hidden; ReplyButton_Click reveals them.
            AddPanel.Visible = false;
            AddButton.Visible = false;

            //是否显示IP
            if (IsShowIp || IsManage)
            {
                // The IP panel shows when the board setting allows it or the user manages this
                // entry's class.
                IpPanel.Visible = true;
            }
            else
            {
                IpPanel.Visible = false;
            }

            //是否显示回复
            if (IsShowReply ||　IsManage || IsViewer)
            {
                // The reply panel shows when the setting allows it, or for a manager or a session
                // marked as viewer.
                ReplyPanel.Visible = true;
            }
            else
            {
                ReplyPanel.Visible = false;
            }

            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // Exactly two query values select the name-and-password lookup; any other count reads
            // QueryString[0] as the numeric pkId, and PkId becomes 0 when it is not numeric.
            if (Request.QueryString.Count == 2)
            {
                ds = dataGet.MessageBoardByNameAndPwd(SearchName, SearchPwd);
                // This visibility is replaced by the IsManage check at the end of init.
                ReplyButton.Visible = false;
            }
            else
            {
                ds = dataGet.MessageBoardByPkId(PkId, GradeId, GateId);
            }
            
            // An empty result shows an alert, closes the window and stops before any label is
            // filled.
            if (ds.Tables["table"].Rows.Count == 0)
            {
                alert("查询出错，您没有权限，或查询帐号有误!");
                Response.Write("<script>window.close()</script>");
                return;
            }
            DataRow row = ds.Tables["table"].Rows[0];

            // The click count rises on every first load, before the labels are filled.
            AddClick(row);

            //开始呈递
            NameLabel.Text = FilterJavaScript(row["author"].ToString());
            // sex and email are HTML-encoded, the other free-text fields pass through
            // FilterJavaScript, and the content goes through FormatString.
            SexLabel.Text = HttpUtility.HtmlEncode(row["sex"].ToString());
            TelLabel.Text = FilterJavaScript(row["tel"].ToString());
            EmailLabel.Text = HttpUtility.HtmlEncode(row["email"].ToString());
            HomepageLabel.Text = FilterJavaScript(row["homePage"].ToString());
            TitleLabel.Text = FilterJavaScript(row["title"].ToString());
            ContentLabel.Text = FormatString(row["content"].ToString());

            // An empty retime marks the entry as unanswered, which sets the placeholder texts and
            // the button label.
            if (row["retime"].ToString().Trim() == "")
            {
                ReContentLabel.Text = "未回复";
                ReTimeLabel.Text = "未回复";
                ReplyButton.Text = "回复";
            }
            else
            {
                ReContentLabel.Text = FormatString(row["reContent"].ToString());
                ReTimeLabel.Text = row["retime"].ToString();
                ReplyButton.Text = "修改回复";
            }
            TimeLabel.Text = row["updateTime"].ToString();
            ReUserLabel.Text = ReplyUserName(row["userId"].ToString());

            // Prefills the editor with any existing reply so that saving edits it.
            ReContentTextBox.Text = row["reContent"].ToString();
            IpLabel.Text = row["updateIp"].ToString();

            if (IsManage)
            {
                new DataAccess.GetData().MessageBoardByBeforePkId(PkId, GradeId, GateId);
                new DataAccess.GetData().MessageBoardByAfterPkId(PkId, GradeId, GateId);
            }
            else
            {
                new DataAccess.GetData().MessageBoardByBeforePkIdAndPassed(PkId, GradeId, GateId);
                new DataAccess.GetData().MessageBoardByAfterPkIdAndPassed(PkId, GradeId, GateId);
            }

            if (IsManage)
            {
                // Only a manager of this entry's class sees the reply button.
                ReplyButton.Visible = true;
            }
            else
            {
                ReplyButton.Visible = false;
            }
        }

        /// <summary>
        /// 重新格式化字符串，替换丢弃的空格
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string FormatString(string str)
        {
            // "a <b>\r\n" becomes "a&nbsp;&lt;b&gt;<br>\n": spaces, angle brackets and carriage
            // returns are replaced in that order.
            str = str.Replace(" ", "&nbsp;");
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            str = str.Replace("\r", "<br>");
            return str;
        }

        /// <summary>
        /// Returns the fullName of the user with that pkId; a non-numeric id, no match or more than
        /// one row gives an empty string.
        /// </summary>
        protected string ReplyUserName(string userId)
        {
            try
            {
                DataAccess.GetData data = new DataAccess.GetData();
                DataSet ds = data.UsersByPkId(Convert.ToInt32(userId));
                if (ds.Tables["table"].Rows.Count == 1)
                {
                    return ds.Tables["table"].Rows[0]["fullName"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        #region 回复设置
        //回复留言
        protected void ReplyButton_Click(object sender, EventArgs e)
        {
            // Switches to edit mode, hiding the display panel and showing the editor and its save
            // button.
            ShowPanel.Visible = false;
            AddPanel.Visible = true;
            ReplyButton.Visible = false;
            AddButton.Visible = true;
        }
        //增加回复
        protected void AddButton_Click(object sender, EventArgs e)
        {
            DataAccess.GetData data = new DataAccess.GetData();
            // The row is reloaded from the database rather than taken from the display; Rows[0]
            // throws if the entry no longer exists.
            DataSet ds = data.MessageBoardByPkId(PkId, GradeId, GateId);
            DataRow row = ds.Tables["table"].Rows[0];

            row["reContent"] = ReContentTextBox.Text;
            // The reply time is set only on the first reply, so later edits keep the original
            // time.
            if (row["retime"].ToString().Trim() == "")
            {
                row["retime"] = DateTime.Now;
            }
            // Records the current user as the replier; ReplyUserName later turns this id into a
            // name.
            row["userId"] = UserId;

            DataAccess.ModifyData modify = new DataAccess.ModifyData();
            modify.MessageBoard(row);

            #region 邮件通知用户
            //发送邮件通知用户
            string emailAdress = row["email"].ToString();
            string emailTitle = webBase.Config.siteName + "管理员已经回复您的留言！";
            string emailContent = "亲爱的“" + row["author"].ToString() + "”：<br>　　您在" + webBase.Config.siteName + "上的留言信息已经回复，请登录查看。请继续支持本站的发展，谢谢！！<br>";
            // The notice goes to the email stored on the entry, after the reply has been saved.
            sendMail(emailAdress, emailTitle, emailContent);
            #endregion 邮件通知用户

            //关闭窗口并刷新页面
            Response.Write("<script>window.opener.location.reload();</script>");

            // Re-running init returns the page to display mode and increments the click count once
            // more.
            init();
        }

        private void AddClick(DataRow row)
        {
            try
            {
                // A click value that cannot be parsed, or a failed save, is swallowed and the
                // count stays unchanged.
                row["click"] = Convert.ToInt32(row["click"].ToString()) + 1;

                DataAccess.ModifyData modify = new DataAccess.ModifyData();
                modify.MessageBoard(row);
            }
            catch
            {
            }
        }
        #endregion

        #endregion

        #region 属性
        //是否管理员（此条留言的管理员权限）
        private bool IsManage
        {
            // True when the user has any module assignment for the entry's big class; each read
            // runs one query here and another in BigClassId.
            get
            {
                DataAccess.GetData data = new DataAccess.GetData();
                
                DataSet ds = data.ModuleAssignByUsersIdAndBigClassId(UserId, BigClassId);
                if (ds.Tables["table"].Rows.Count > 0)
                    return true;
                else
                    return false;
            }
        }

        //此留言的大类ID
        private int BigClassId
        {
            get
            {
                DataAccess.GetData data = new DataAccess.GetData();
                DataSet ds = data.MessageBoardByPkId(PkId, GradeId, GateId);
                try
                {
                    // Gives 0 when the entry is not found or its bigClassId cannot be parsed.
                    return Convert.ToInt32(ds.Tables["table"].Rows[0]["bigClassId"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        //此留言的ID
        private int PkId
        {
            get
            {
                try
                {
                    // Reads the first query value whatever its key is named.
                    return Convert.ToInt32(Request.QueryString[0].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        private string SearchName
        {
            get
            {
                try
                {
                    // Positional like PkId: the first query value is treated as the search name.
                    return Request.QueryString[0].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        private string SearchPwd
        {
            get
            {
                try
                {
                    // The second query value is treated as the search password.
                    return Request.QueryString[1].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        //是否显示回复
        private bool IsShowReply
        {
            get
            {
                try
                {
                    DataAccess.GetData data = new DataAccess.GetData();
                    DataSet ds = data.MessageBoardProperty();
                    // Replies show only when isShowRespondFlag is 1; missing or unreadable
                    // settings default to showing them.
                    return (Convert.ToInt32(ds.Tables["table"].Rows[0]["isShowRespondFlag"].ToString()) == 1) ? true : false;
                }
                catch
                {
                    return true;
                }
            }
        }
        //是否浏览者登陆
        private bool IsViewer
        {
            get
            {
                try
                {
                    // A missing session value converts to false; a value that cannot convert also
                    // gives false.
                    return Convert.ToBoolean(Session["IsViewer"]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                Session["IsViewer"] = value;
            }
        }

        //是否显示IP
        private bool IsShowIp
        {
            get
            {
                try
                {
                    DataAccess.GetData data = new DataAccess.GetData();
                    DataSet ds = data.MessageBoardProperty();
                    // The IP shows only when isShowIp is exactly "1"; missing or unreadable
                    // settings hide it.
                    return (ds.Tables["table"].Rows[0]["isShowIp"].ToString() == "1") ? true : false;
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion

    }
}
