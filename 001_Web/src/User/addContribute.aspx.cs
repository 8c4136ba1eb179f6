/*
 * Lets a user create or edit a contribution record. Page_Load checks access through
 * authorizationUser. On the first request it fills the target-column drop-down through init and,
 * depending on the query-string count, loads an existing record through editNews. On postback
 * ok_Click checks the related-info text and the auto-page character count. saveRow then either
 * builds a new row or updates the fetched one, sets its state from the user's role and the clicked
 * button's CommandName, and passes it to ModifyData.contribute before the redirect to
 * success.aspx. The edit flag decides which of the two paths saveRow takes.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Text.RegularExpressions;
using DataAccess;
namespace web.User
{
	/// <summary>
	/// contribute 的摘要说明。
	/// </summary>
	public partial class addContribute : UserPageBase
	{


        protected web.Module.menuout MenuBack1;
        protected DropDownList contributeClass;
        protected TextBox intactTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox author;
        protected TextBox copyFrom;
        protected TextBox authorMail;
        protected TextBox copyFromLink;
        protected TextBox about;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DropDownList pageType;
        protected TextBox autoPageCharNum;
        protected Panel ReadPointPanel;
        protected TextBox readPoint;
        protected Button ok;
        protected Button ok1;
        protected Button cancel;
        /// <summary>
        /// Carries the editor's HTML: editNews fills it through RConvertUrl, and saveRow reads it
        /// back through ConvertUrl.
        /// </summary>
        protected HtmlInputHidden content1;
        protected HtmlInputHidden listTitle;
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // Fills canManage by reference; in this page it only decides whether the save button
            // is enabled.
            authorizationUser(menuId, ref canManage);
            if (!IsPostBack)
            {
                // Runs only on the first request; on postback the bound drop-down keeps its items
                // and selection from view state.
                init();
                ok.Text = "保 存";
                ok.Enabled = canManage;
                if (edit && Request.QueryString.Count == 3)      //传过来的是bigClassId，不是pkId
                {
                    editNews();
                }
                // Exactly two query-string entries mean an existing record is edited: edit is set,
                // so ok_Click later passes pkId to saveRow. Any other count clears edit after this
                // point, and the save inserts a new row.
                if (Request.QueryString.Count == 2)
                {
                    edit = true;
                    editNews();
                    return;
                }
                else edit = false;
            }
        }
        private void init()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.MenuByContributeId(menuId, 1000000);
            // With no rows the user is alerted and the browser is sent back, and contributeClass
            // stays unbound.
            if (ds.Tables[0].Rows.Count == 0)
            {
                alert("该投稿栏目没有指定具体投稿的栏目，暂时不能投稿！");
                Response.Write("<script>history.back()</script>");
                return;
            }

            contributeClass.DataSource = ds;
            contributeClass.DataBind();

            // Role 1 hides the ok1 button; saveRow reads the same purview data again to choose the
            // stored state.
            PurviewData pd = PurviewSet.GetPurView(menuId);
            if (pd.Role == 1)
            {
                ok1.Visible = false;
            }
        }
        private void editNews()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.ContributeByPkId(pkId);
            // The form is filled only when exactly one record matches; zero rows leave it blank.
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow row = ds.Tables["table"].Rows[0];
                intactTitle.Text = row["intactTitle"].ToString();

                author.Text = row["author"].ToString();
                authorMail.Text = row["AuthorMail"].ToString();
                copyFrom.Text = row["CopyFrom"].ToString();
                copyFromLink.Text = row["copyFromLink"].ToString();
                about.Text = row["about"].ToString();
                dropDown(pageType, Convert.ToInt32(row["pageType"].ToString()));
                autoPageCharNum.Text = row["autoPageCharNum"].ToString();
                content1.Value = RConvertUrl(row["content"].ToString());              //编辑器显示

                // Any exception from converting or selecting the stored contributeId is swallowed,
                // so the form still loads with the drop-down's default selection.
                try
                {
                    dropDown(contributeClass, Convert.ToInt32(row["contributeId"].ToString()));
                }
                catch 
                { }
            }
        }
        #region OnInit
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.ID = "addContribute";
        }
        #endregion
        public int fileId;
        bool canManage;
        

        protected void ok_Click(object sender, System.EventArgs e)
        {
            //========额外内容判断
            if (Regex.IsMatch(about.Text.Trim(), @"[\*\?""'\.\(\)\,]+"))
            {
                Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
                return;
            }

            int pageNum;

            try
            {

                // The value must parse as an integer of at least 1000: "800" gets an alert, "abc"
                // throws and is caught, "1500" passes.
                pageNum= Convert.ToInt32(autoPageCharNum.Text.Trim());
                if (pageNum < 1000)
                {
                    alert("必须大于1000!");
                    return;
                }
            }
            catch
            {
                alert("必须输入数字类型!");
                return;
            }
            //==================
            if (edit)
            {
                // The clicked button's CommandName is passed on, so any button wired to this
                // handler can pick a different state in saveRow.
                saveRow(pkId, ((Button)sender).CommandName);
            }
            else
            {
                saveRow(0, ((Button)sender).CommandName);
            }
            RubbishFileNames = "";
            Response.Redirect("success.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
        }
        /// <summary>
        /// saved 后的页面。
        /// </summary>
        /// <param name="pkId"></param>
        /// <param name="command"></param>
        private void saveRow(int pkId, string command)
        {
            PurviewData pd = PurviewSet.GetPurView(menuId);
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ModifyData md = new ModifyData();
            // With pkId 0 the query still runs, so the returned table gives the schema for NewRow;
            // otherwise the first fetched row is updated in place. Both paths write the operation
            // log before md.contribute persists the row.
            ds = gd.ContributeByPkId(pkId);
            DataRow row;
            if (pkId == 0)
            {
                row = ds.Tables["table"].NewRow();
                row["pkId"] = 0;
                row["MenuId"] = menuId;
                row["bigClassId"] = bigClassId;
                row["userId"] = UserId;
                next = Request.Url.ToString();	//新增的时候，用来返回新增页面。
                SetOperationLog("投稿管理：新增投稿", "操作成功", "新增投稿：" + intactTitle.Text);
            }
            else
            {
                int count = ds.Tables["table"].Rows.Count;
                row = ds.Tables["table"].Rows[0];	//编辑的时候，用来返回编辑页面。
                SetOperationLog("投稿管理：编辑投稿", "操作成功", "编辑投稿：" + intactTitle.Text);
            }

            // Role 2 stores state 5 when the command is "add" and 2 for any other command; every
            // other role stores 0. Example: a role-2 user clicking a button whose CommandName is
            // "add" stores 5.
            if (pd.Role == 2)
            {
                if (command.Equals("add"))
                {
                    row["state"] = 5;
                }
                else
                {
                    row["state"] = 2;
                }
            }
            else
            {
                row["state"] = 0;
            }

            row["intactTitle"] = intactTitle.Text.Trim();

            row["author"] = author.Text.Trim();
            row["AuthorMail"] = authorMail.Text.Trim();
            row["CopyFrom"] = copyFrom.Text.Trim();
            row["copyFromLink"] = copyFromLink.Text.Trim();
            row["about"] = about.Text.Trim();
            row["pageType"] = Convert.ToInt32(pageType.SelectedValue);
            // Safe to parse here because ok_Click has already required an integer of at least
            // 1000.
            row["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
            row["content"] = ConvertUrl(content1.Value);
            row["updateTime"] = System.DateTime.Now;
            row["updateIp"] = Request.UserHostAddress;
            row["contributeId"] = contributeClass.SelectedValue; //这一项是点击文稿审核前面的文稿管理选项，转到栏目管理，就会出问题。
            md.contribute(row);
        }

        protected void cancel_Click(object sender, System.EventArgs e)
        {
            // Leaves without saving anything.
            Response.Redirect(ret);
        }
	}
}
