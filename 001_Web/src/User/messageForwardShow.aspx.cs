/*
 * Shows a user the message-board entries forwarded to their account for one big class, and lets
 * them reply to, update or delete them. Access depends on the authority query value matching an
 * MD5 hash of "hasEditRightsOn" plus the big-class id. Binding strips JavaScript from the text
 * fields, turns the reply content into 是/否, and shortens long titles. Grid commands either
 * redirect to the reply page or change the page. save_Click walks every grid row and saves or
 * deletes it from its checkbox and dropdowns. It then logs and redirects back with five query
 * parameters. The getters read bigClassId, authority, accountName and userId from the query
 * string.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.User
{
    public class messageForwardShow : UserPageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected HyperLink IsReply;
        protected HyperLink NoReply;
        protected DataGrid newsGrid;

        public DataView dv;
        /// <summary>
        /// Backing field for IsForward. Each bind sets it from the IsForward app setting, and it
        /// stays false if the setting is missing or not a boolean.
        /// </summary>
        private Boolean _IsForward;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The expected authority for bigClassId 5 is
                // HashPasswordForStoringInConfigFile("hasEditRightsOn5","MD5"), an upper-case hex
                // string. It is compared case-sensitively.
                if (bigClassId != 0 ||Authority==FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn"+bigClassId.ToString(),"MD5"))
                {
                    newsGridDataBind();
                    // Stores the userId query value in Session after binding.
                    Session["AccountId"] = AccountID;
                }
            }
        }

        #region OnInit事件 Web 窗体设计器生成的代码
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
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        #endregion

        private void newsGridDataBind()
        {
            // IsReply links back to this exact URL. NoReply carries the same query string to
            // messageForwardShowReply.aspx.
            IsReply.NavigateUrl = Request.Url.ToString();
            NoReply.NavigateUrl = "messageForwardShowReply.aspx?" + Request.QueryString;
            try
            {
                // If the key is missing, ToString on null throws and is caught, leaving IsForward
                // unchanged.
                IsForward = Boolean.Parse(ConfigurationSettings.AppSettings["IsForward"].ToString());
            }
            catch (Exception)
            {
                
            }
            DataSet dt = new DataSet();    ///新建一个DataSet
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            DataAccess.GetData Iline = new DataAccess.GetData();
            // Rows are requested only when the authority matches the hash, and the query is scoped
            // to the AccountName from the query string.
            if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId.ToString(), "MD5"))
            {
                dt = gd.MessageBoardByBigClassIdAndForwardUser(GradeId, backGateId, bigClassId, 1, 10000000, AccountName, 2);
            }
            // Assignments through DataRowView change the in-memory rows that the grid binds.
            // Nothing is written back to the store here.
            DataView dv = dt.Tables["table"].DefaultView;

            ///过滤留言标题等内容中可能存在的JavaScript

            foreach (DataRowView rowView in dv)
            {
                // Each text field is filtered before display. reContent is filtered first and then
                // replaced by "是" when any text remains, or by "否" when it is empty.
                rowView["title"] = FilterJavaScript(rowView["title"].ToString());
                rowView["author"] = FilterJavaScript(rowView["author"].ToString());
                rowView["tel"] = FilterJavaScript(rowView["tel"].ToString());
                rowView["homePage"] = FilterJavaScript(rowView["homePage"].ToString());
                rowView["content"] = FilterJavaScript(rowView["content"].ToString());
                rowView["reContent"] = FilterJavaScript(rowView["reContent"].ToString());
                if (rowView["reContent"].ToString() == "")
                {
                    rowView["reContent"] = "否";
                }
                else
                {
                    rowView["reContent"] = "是";
                }
                rowView["userName"] = FilterJavaScript(rowView["userName"].ToString());
            }
            this.newsGrid.DataSource = dv;
            newsGrid.DataBind();
            // Titles longer than 10 characters are shown as their first 9 characters plus "...",
            // with the full text kept in the tooltip. A 12-character title shows 9; a 10-character
            // title is shown unchanged.
            foreach (DataGridItem item in this.newsGrid.Items)
            {
                ((HyperLink)item.FindControl("intactTitle")).ToolTip = ((HyperLink)item.FindControl("intactTitle")).Text;
                if (((HyperLink)item.FindControl("intactTitle")).Text.Length > 10)
                {
                    ((HyperLink)item.FindControl("intactTitle")).Text = ((HyperLink)item.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }
            }
        }

        private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int pkId = 0;
            // Pager buttons carry the page number as link text, so "3" becomes index 2 before
            // rebinding. All other items take pkId from cell 0.
            if (e.Item.ItemType != ListItemType.Pager)
            {
                pkId = Convert.ToInt32(e.Item.Cells[0].Text);
                string s;
                switch (e.CommandName)
                {
                    case "reply":
                        // Saves the current query string for returning. When the authority
                        // matches, it is appended a second time, so the URL carries the authority
                        // parameter twice.
                        Session["backUrl"] = Request.QueryString.ToString();
                        s = PathPrefix + "Customize/torsanex/replymessage.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId + "&authority=" + Authority;
                        if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId.ToString(), "MD5"))
                        {
                            s = s + "&authority=" + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId.ToString(), "MD5");
                        }
                        Session["edit"] = true;
                        break;
                    default:
                        s = "";
                        break;
                }
                Response.Redirect(s);
            }
            else
            {
                newsGrid.CurrentPageIndex = Convert.ToInt32(((LinkButton)e.CommandSource).Text.ToString()) - 1;
                newsGridDataBind();
            }
        }
        private void newsGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
        }
        /// <summary>
        /// A checked "del" box deletes the row and adds its title to the log. Otherwise the five
        /// dropdown values are saved. The title is read from the displayed link text, so the log
        /// holds the possibly shortened form.
        /// </summary>
        protected void save_Click(object sender, EventArgs e)
        {
            int pkId = 0;
            int isSecrecy = 0;
            int pass = 0;
            int grade = 0;
            int isTop = 0;
            int gate = 0;
            string tempLog = "";
            Boolean del;
            string title;
            foreach (DataGridItem item in newsGrid.Items)
            {
                del = ((CheckBox)item.FindControl("del")).Checked;
                pkId = Convert.ToInt32(item.Cells[0].Text);
                title = ((HyperLink)item.FindControl("intactTitle")).Text;
                if (del == false)
                {
                    pass = Convert.ToInt32(((DropDownList)item.FindControl("pass")).SelectedItem.Value);
                    isSecrecy = Convert.ToInt32(((DropDownList)item.FindControl("isSecrecy")).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)item.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)item.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)item.FindControl("gate")).SelectedItem.Value);
                    saveRow(pkId, isSecrecy, pass, grade,isTop,gate);
                }
                else
                {
                    delRow(pkId);
                    tempLog = tempLog + "<br>" + title;
                }
            }
            // One log entry is written per save, even when nothing was deleted and tempLog is
            // empty.
            SetOperationLog("留言本管理：保存删除", "操作成功", "保存删除：" + tempLog);
            // bigClassId is sent first, as "type". With exactly five parameters, the bigClassId
            // getter reads it back by position.
            string s = "messageForwardShow.aspx?type=" + bigClassId + "&menuId=" + menuId + "&authority=" + Authority + "&accountName=" + Server.UrlEncode(AccountName) + "&userId=" + AccountID;
            Response.Redirect(s);
        }

        /// <summary>
        /// Reads the first query value by position, and only when there are 2, 3 or 5 parameters.
        /// Example: ?type=12&amp;menuId=3 gives 12. Four parameters give 0.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3 ||Request.QueryString.Count==5)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                else
                {
                    return 0;
                }
            }
        }
        private string currentUrl
        {
            get
            {
                return PathPrefix + "user/manageMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
            }
        }
        /// <summary>
        /// Reloads the row by pkId and overwrites five columns: the "pass" dropdown goes into
        /// "checked", "gradeDrop" into gradeId and "gate" into gate.
        /// </summary>
        private void saveRow(int pkId, int isSecrecy, int pass, int grade, int isTop, int gate)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow row = ds.Tables["table"].Rows[0];
            row["isSecrecy"] = isSecrecy;
            row["checked"] = pass;
            row["gradeId"] = grade;
            row["isTop"] = isTop;
            row["gate"] = gate;

            DataAccess.ModifyData md = new DataAccess.ModifyData();
            md.MessageBoard(row);
        }
        /// <summary>
        /// The content is read before deletion so delRubbishFiles can still receive it after the
        /// row is gone.
        /// </summary>
        private void delRow(int pkId)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow row = ds.Tables["table"].Rows[0];
            string content = row["content"].ToString();
            DataAccess.DeleteData dd = new DataAccess.DeleteData();
            dd.MessageBoard(pkId);
            delRubbishFiles(content);
        }

        public Boolean IsForward
        {
            get { return _IsForward; }
            set { _IsForward = value; }
        }
        /// <summary>
        /// A missing parameter makes ToString throw on null, and the catch returns "". AccountName
        /// does the same, and AccountID returns 0 when userId is missing or not numeric.
        /// </summary>
        public string Authority
        {
            get { 
                try
                {
                    return Request.QueryString["authority"].ToString(); 
                }
                catch{
                    return "";
                }
            }
        }
        public string AccountName
        {
            get
            {
                try
                {
                    return Request.QueryString["accountName"].ToString(); 
                }
                catch
                {
                    return "";
                }
            }
        }
        public int AccountID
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
    }
}
