/*
 * Web Forms page that adds or edits a framed-page entry: its URL, height, border and scroll flags,
 * grade, gate and top flag. The query string drives it: with three values they are bigClassId,
 * menuId and pkId, and with one value that value is taken as pkId. Page_Load checks the user's
 * right for the menu, binds the grade list and, when editing, fills the controls from the stored
 * row. add_Click writes the controls back through ModifyData.IncludePage and redirects to
 * success.aspx. canManage is set on every request by authorizationUser and gates both the button
 * and the save.
 */
using System;
using System.Data;
using System.IO;
using System.Drawing.Imaging;
using webBase;

namespace web.User
{
    public class addIncludePage1 : UserPageBase
    {
        /// <summary>
        /// Reads by position, not by name. Three query values give the third as pkId, a single
        /// value gives that value, and any other count gives 0, which saveRow treats as a new
        /// entry. Convert.ToInt32 throws on non-numeric text.
        /// </summary>
        public int pkId
        {
            get
            {
                int pkId;
                if (Request.QueryString.Count == 3)
                    pkId = Convert.ToInt32(Request.QueryString[2]);
                else if (Request.QueryString.Count == 1)//说明是左边编辑左右两边
                    pkId = Convert.ToInt32(Request.QueryString[0]);
                else
                    pkId = 0;
                return pkId;
            }
        }


        /// <summary>
        /// bigClassId and menuId are the first and second query values by position, so callers must
        /// keep that order.
        /// </summary>
        protected int bigClassId
        {
            get { return Convert.ToInt32(Request.QueryString[0]); }
        }


        protected int menuId
        {
            get { return Convert.ToInt32(Request.QueryString[1]); }
        }


        protected System.Web.UI.WebControls.TextBox explain;
        protected System.Web.UI.WebControls.CheckBox CheckBox1;
        public int fileId = 0;
        /// <summary>
        /// Filled by authorizationUser on each request, including postbacks, since it is not kept
        /// in view state.
        /// </summary>
        bool canManage = false;
        protected System.Web.UI.HtmlControls.HtmlForm addFileDown;
        protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.TextBox pageUrl;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox height;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.CheckBox iframeborder;
        protected System.Web.UI.WebControls.CheckBox iframescroll;
        protected System.Web.UI.WebControls.DropDownList grade;
        protected System.Web.UI.WebControls.DropDownList gate;
        protected System.Web.UI.WebControls.CheckBox isTop;
        protected System.Web.UI.WebControls.Button add;
        protected System.Web.UI.WebControls.Button cancel;
        protected System.Web.UI.WebControls.Label state;

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Runs before the IsPostBack check, so the add_Click handler sees the current right on
            // postbacks too.
            authorizationUser(menuId, ref canManage);

            if (!IsPostBack)
            {
                init();
                add.Enabled = canManage;
                add.Text = "添 加";
                // edit is a base-page flag. Editing through three query values needs it already
                // set, while the single-value form sets it below.
                if (edit && Request.QueryString.Count == 3)
                {
                    editIncludePage();
                    add.Text = "更 新";
                }
                if (Request.QueryString.Count == 1)//说明是左边编辑左右两边
                {
                    edit = true;
                    editIncludePage();
                    add.Text = "更 新";
                }


                // Only users whose TopRight equals 1 can change the top flag. Others see it
                // disabled but keep the loaded value.
                if (this.TopRight != 1)
                    this.isTop.Enabled = false;


            }
        }
        private void init()
        {
            ViewState["fileId"] = fileId;
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.Grade();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Only grades whose pkId is at most the user's GradeId are listed. A user with grade 3
            // sees grades 1 to 3 and cannot assign a higher one.
            dv.RowFilter = "pkId<=" + GradeId.ToString();
            grade.DataSource = dv;
            grade.DataBind();

        }

        private void editIncludePage()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.IncludePageByPkId(pkId, GradeId,GateId);
            // Controls are filled only when exactly one row comes back. Zero or several rows leave
            // the form at its defaults.
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                pageUrl.Text = dr["pageUrl"].ToString();
                height.Text = dr["height"].ToString();
                // Any stored value other than "0" counts as checked, so "1" and "2" both tick the
                // box.
                if (dr["iframeborder"].ToString() == "0")
                    iframeborder.Checked = false;
                else
                    iframeborder.Checked = true;
                if (dr["iframescroll"].ToString() == "0")
                    iframescroll.Checked = false;
                else iframescroll.Checked = true;
                dropDown(grade, dr["grade"].ToString());
                gate.SelectedIndex = -1;
                // The stored gate number is used directly as the item index, so the dropdown items
                // must stay in the order of the stored values. For example, gate 1 selects the
                // second item, and a number beyond the list throws.
                gate.SelectedIndex = Convert.ToInt32(dr["gate"].ToString().Trim());
                if (dr["isTop"].ToString() == "0")
                    isTop.Checked = false;
                else
                    isTop.Checked = true;
                if (dr["gate"].ToString() == "0")   //左边|内外够选
                    gate.Items.FindByText("无限制");
                else if (dr["gate"].ToString() == "1")
                    gate.Items.FindByText("内网");
                else
                    gate.Items.FindByText("外网");

            }
        }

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

        protected void add_Click(object sender, System.EventArgs e)
        {
            // Checked again on the server because a disabled button alone does not stop a posted
            // click.
            if (!canManage)
                return;

            saveRow(pkId, pageUrl.Text.Trim());
            this.saveRow(pkId);

        }


        private void saveRow(int pkId, string fileName)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            ds = gd.IncludePageByPkId(pkId, GradeId, GateId);
            DataRow dr;
            // pkId 0 means a new entry. A fresh row from the same table's schema gets passed,
            // MenuId and bigClassId, which an edit keeps from the stored row.
            if (pkId == 0)
            {
                dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
                dr["passed"] = passed;
                dr["MenuId"] = menuId;
                dr["bigClassId"] = bigClassId;
                // next is set to this page's URL only for new entries.
                next = Request.Url.ToString();
                SetOperationLog("框架模板管理：新增框架", "操作成功", "新增框架：" + pageUrl.Text);
            }
            else
            {
                // For an edit, the first row returned for pkId is reused, so the lookup must find
                // it or Rows[0] throws.
                dr = ds.Tables["table"].Rows[0];
                string path = Server.MapPath("..\\images\\uploadfiles");
                try
                {
                    File.Delete(path + @"\" + dr["url1"].ToString().Trim());
                    string script = "<script>alert(\"删除文件成功！\")</script>";
                    Response.Write(script);
                }
                catch
                {
                    string script = "<script>alert(\"删除文件失败！\")</script>";
                    Response.Write(script);
                }
                SetOperationLog("框架模板管理：编辑框架", "操作成功", "编辑框架：" + pageUrl.Text);
            }
            // Shared by both branches: these fields are always overwritten from the form.
            // Checkboxes are stored as 1 or 0, and gate and grade come from the selected items'
            // values.
            dr["pageUrl"] = pageUrl.Text.Trim();
            dr["height"] = height.Text.Trim();
            dr["iframeborder"] = iframeborder.Checked ? 1 : 0;
            dr["iframescroll"] = iframescroll.Checked ? 1 : 0;
            dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
            dr["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
            dr["menuId"] = menuId;
            dr["updateTime"] = DateTime.Now;
            dr["updateIp"] = Request.UserHostAddress;
            dr["isTop"] = this.isTop.Checked ? 1 : 0;
            dr["userId"] = UserId;
            md.IncludePage(dr);

            // Response.Redirect with only a URL ends the response, so the request stops here once
            // the row is handed to IncludePage.
            Response.Redirect("success.aspx");



        }

        protected void cancel_Click(object sender, System.EventArgs e)
        {

            // Returns to the base page's ret address without saving anything.
            Response.Redirect(this.ret);

        }

        private void saveRow(int pkId)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            ds = gd.IncludePageByPkId(pkId, GradeId, GateId);
            // With pkId 0 this overload only alerts and returns, so it handles edits only.
            if (pkId == 0)
            {
                string script = "<script>alert(\"出现异常错误，请重试！\")</script>";
                Response.Write(script);
                return;
            }
            else
            {
                DataRow dr = ds.Tables["table"].Rows[0];


                dr["pageUrl"] = pageUrl.Text.Trim();
                dr["height"] = height.Text.Trim();
                dr["iframeborder"] = iframeborder.Checked ? 1 : 0;
                dr["iframescroll"] = iframescroll.Checked ? 1 : 0;
                dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
                dr["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
                dr["menuId"] = menuId;
                dr["updateTime"] = DateTime.Now;
                dr["updateIp"] = Request.UserHostAddress;
                dr["isTop"] = this.isTop.Checked ? 1 : 0;
                dr["userId"] = UserId;
                md.IncludePage(dr);

                // Passes bigClassId and menuId on to success.aspx in the query string.
                Response.Redirect("success.aspx?bigClassId=" + bigClassId.ToString() + "&menuId=" + menuId.ToString());
            }

        }


    }

}
