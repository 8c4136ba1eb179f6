/*
 * Page for editing an existing sub-site contribution. Each request first asks the base class
 * whether the user may manage menuId, which sets canManage. The first load fills the
 * contribution-class list, then loads the record named by pkId into the controls. Saving validates
 * the related-info text and the auto-paging character count, writes the edited row back through
 * ModifyData.siteContribute, logs the change and redirects to success.aspx.
 */
namespace web.User
{
    using DataAccess;
    using System;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using web.Module;

    public class modifySiteContribute : UserPageBase
    {
        protected TextBox about;
        /// <summary>
        /// Filled through the ref argument of authorizationUser; it only controls whether the save
        /// button is enabled.
        /// </summary>
        private bool canManage;
        protected Button cancel;
        protected DropDownList contributeClass;
        protected HtmlInputHidden content1;
        protected TextBox copyFrom;
        protected TextBox copyFromLink;
        public int fileId;
        protected TextBox intactTitle;
        protected HtmlInputHidden listTitle;
        protected menuout MenuBack1;
        protected TextBox author;
        protected TextBox authorMail;
        protected TextBox readPoint;
        protected Button ok;
        protected DropDownList pageType;
        protected Panel ReadPointPanel;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox autoPageCharNum;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before ok_Click or cancel_Click.
            base.authorizationUser(this.menuId, ref this.canManage);
            if (!base.IsPostBack)
            {
                // The class list is bound before editNews, so the stored class id has items to be
                // selected from.
                this.init();
                this.ok.Text = "保 存";
                this.ok.Enabled = this.canManage;
                // A pkId of 0 means there is no record to edit; the form then stays empty apart
                // from the alert.
                if (this.pkId != 0)
                {
                    this.edit = true;
                    this.editNews();
                    return;
                }
                base.alert("传入参数有误！");
            }
        }

        protected void cancel_Click(object sender, EventArgs e)
        {
            base.Response.Redirect(this.ret);
        }

        private void editNews()
        {
            GetData data = new GetData();
            DataSet dataSet = new DataSet();
            dataSet = data.SiteContributeByPkId(this.pkId);
            // Exactly one row is needed; zero or several rows leave the form blank without a
            // message.
            if (dataSet.Tables["table"].Rows.Count == 1)
            {
                DataRow row = dataSet.Tables["table"].Rows[0];
                this.intactTitle.Text = row["intactTitle"].ToString();
                this.author.Text = row["author"].ToString();
                this.authorMail.Text = row["AuthorMail"].ToString();
                this.copyFrom.Text = row["CopyFrom"].ToString();
                this.copyFromLink.Text = row["copyFromLink"].ToString();
                this.about.Text = row["about"].ToString();
                base.dropDown(this.pageType, Convert.ToInt32(row["pageType"].ToString()));
                this.autoPageCharNum.Text = row["autoPageCharNum"].ToString();
               //正文替换
                this.content1.Value =RConvertUrl(row["content"].ToString());
                // A null or non-numeric bigClassId, or any other error while selecting it, is
                // swallowed, and the list keeps its default selection.
                try
                {
                    base.dropDown(this.contributeClass, Convert.ToInt32(row["bigClassId"].ToString()));
                }
                catch
                {
                }
            }
        }

        private void init()
        {
            GetData data = new GetData();
            DataSet dataSet = new DataSet();
            dataSet = data.GetSiteContributeClass();
            // With no classes, the alert and a script going back in history are written, but
            // Page_Load still goes on to load the record.
            if (dataSet.Tables[0].Rows.Count == 0)
            {
                base.alert("子站投稿没有指定具体投稿的栏目，暂时不能投稿！");
                base.Response.Write("<script>history.back()</script>");
            }
            else
            {
                this.contributeClass.DataSource = dataSet;
                this.contributeClass.DataBind();
            }
        }

        /// <summary>
        /// Gives the page the control ID "addContribute".
        /// </summary>
        private void InitializeComponent()
        {
            base.ID = "addContribute";
        }

        protected override void OnInit(EventArgs e)
        {
            // InitializeComponent runs before base.OnInit, so the ID is already set during the
            // base initialization.
            this.InitializeComponent();
            base.OnInit(e);
        }

        protected void ok_Click(object sender, EventArgs e)
        {
            // Any of * ? " ' . ( ) , in the trimmed text blocks the save, so "see p.5" is
            // rejected. Only a script alert is written and nothing is stored.
            if (Regex.IsMatch(this.about.Text.Trim(), "[\\*\\?\"'\\.\\(\\)\\,]+"))
            {
                base.Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
            }
            else
            {
                try
                {
                   // The count must parse as an int and be at least 1000: "999" is rejected,
                   // "1000" passes, and "abc" or empty text goes to the catch.
                   int a=Convert.ToInt32(autoPageCharNum.Text.Trim());
                   if(a<1000)
                   {
                       alert("必须大于1000!");
                       return;
                   }
                }
                catch
                {
                       base.alert("必须输入数字类型!");

                       return;
                }
                
                // With pkId 0 nothing is saved, yet the user is still redirected to the success
                // page.
                if (this.pkId != 0)
                {
                    this.saveRow();
                }
               
                // Cleared just before leaving, after the save has completed.
                base.RubbishFileNames="";
                base.Response.Redirect("success.aspx?menuId=" + this.menuId);
            }
        }

        /// <summary>
        /// The row is re-read by pkId and overwritten field by field, so columns not set here keep
        /// their stored values; a missing record makes Rows[0] throw. The content goes through
        /// ConvertUrl, whereas loading applied RConvertUrl.
        /// </summary>
        private void saveRow()
        {
            GetData data = new GetData();
            DataSet dataSet = new DataSet();
            ModifyData data2 = new ModifyData();
            dataSet = data.SiteContributeByPkId(this.pkId);
            DataRow row = dataSet.Tables["table"].Rows[0];
            row["intactTitle"] = this.intactTitle.Text.Trim();
            row["author"] = this.author.Text.Trim();
            row["AuthorMail"] = this.authorMail.Text.Trim();
            row["CopyFrom"] = this.copyFrom.Text.Trim();
            row["copyFromLink"] = this.copyFromLink.Text.Trim();
            row["about"] = this.about.Text.Trim();
            row["pageType"] = Convert.ToInt32(this.pageType.SelectedValue);
            row["bigClassId"] = Convert.ToInt32(this.contributeClass.SelectedValue);
            // Already checked in ok_Click, so this parse succeeds for any value that passed
            // validation.
            row["autoPageCharNum"] = Convert.ToInt32(this.autoPageCharNum.Text.Trim());
            //正文替换
            row["content"] = this.ConvertUrl (this.content1.Value);
            // Update time and client IP are stamped on every save.
            row["updateTime"] = DateTime.Now;
            row["updateIp"] = base.Request.UserHostAddress;
            data2.siteContribute(row);
            // The operation log entry is written only after siteContribute returns without
            // throwing.
            base.SetOperationLog("子站投稿管理：编辑子站投稿", "操作成功", "编辑子站投稿：" + this.intactTitle.Text);
        }
    }
}
