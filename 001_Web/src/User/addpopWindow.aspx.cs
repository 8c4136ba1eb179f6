/*
 * Renders a form for adding or editing a pop-up window record and saves it through ModifyData. On
 * every request Page_Load first fills canManage from the menu permission, and the save handler
 * relies on that value. On first load it binds the grade list and, when editing, fills the fields
 * from the stored row. Record ids come from the query string by position, not by key name.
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

namespace web.User
{
    public class addpopWindow : UserPageBase
    {
        #region 参数
        public int fileId;
        /// <summary>
        /// Set on every request, postbacks included, by authorizationUser in Page_Load, so ok_Click
        /// sees the current permission.
        /// </summary>
        bool canManage;
        #endregion

        protected HtmlForm addNews;
        protected web.Module.menuout MenuBack1;
        protected TextBox title;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox order;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected RangeValidator RangeValidator1;
        protected TextBox popDay;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RangeValidator RangeValidator2;
        protected TextBox width;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RangeValidator RangeValidator3;
        protected TextBox height;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected RangeValidator RangeValidator4;
        protected DropDownList grade;
        protected DropDownList gate;
        protected CheckBox isTop;
        protected Button ok;
        protected Button cancel;
        protected HtmlInputHidden content1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the IsPostBack check so canManage is also filled on the postback that
            // triggers ok_Click.
            authorizationUser(menuId, ref canManage);
            if (!IsPostBack) 
            {
                init();
                ok.Text = "添 加";
                ok.Enabled = canManage;
                // Loads an existing record only in edit mode with exactly two query string
                // entries, the same condition under which pkId is non-zero.
                if (this.edit && Request.QueryString.Count==2)
                {
                    this.editPopWindow();
                    ok.Text = "更 新";
                }
                if (PurviewSet.GetPurView("弹出窗口").CanSetTop == false) isTop.Enabled = false;
            }  
        }
        private void init()
        {
            GetData getdata = new GetData();
            DataSet ds=new DataSet ();
            GetData pic=new GetData();
            ds=pic.Grade ();
            DataView dv=new DataView ();
            dv.Table=ds.Tables ["table"];
            // Keeps only grades whose pkId is at most the user's GradeId; with GradeId 3, grades 1
            // to 3 remain.
            dv.RowFilter="pkId<="+GradeId;
            grade.DataSource=dv;
            // Page-level DataBind binds every data-bound control on the page, including grade.
            DataBind();
        }

        private void editPopWindow()
        {
            GetData pic = new GetData();
            DataSet ds = new DataSet();
            ds = pic.PopWindowByPkId(pkId, GradeId, backGateId);
            // Fields are filled only when exactly one row matches; otherwise the form keeps its
            // blank first-load values.
            if (ds.Tables["table"].Rows.Count == 1)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                title.Text = dr["title"].ToString();
                order.Text = dr["ordering"].ToString();
                height.Text = dr["height"].ToString();
                width.Text = dr["width"].ToString();
                popDay.Text = dr["popDay"].ToString();
                if (dr["isTop"].ToString().Trim() == "1")
                    isTop.Checked = true;
                else isTop.Checked = false;
                dropDown(grade, dr["grade"].ToString().Trim());
                // The stored gate number is used as a list position, not matched against item
                // values, so it must be a valid index into gate.
                gate.SelectedIndex = -1;
                gate.SelectedIndex = Convert.ToInt32(dr["gate"].ToString());
                content1.Value = RConvertUrl(dr["content"].ToString());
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
            this.ID = "addNews";
        }
        #endregion

        //保存信息

        protected void ok_Click(object sender, EventArgs e)
        {
            // Re-checks permission on the server, because a disabled button alone does not stop a
            // postback.
            if (!canManage)
                return;
            if (this.edit==false)
                saveRow(0);
            else
                saveRow(pkId);
        }

        private void saveRow(int pkId)
        {
            GetData pic = new GetData();
            DataSet ds = new DataSet();
            ModifyData pufm = new ModifyData();
            // For a new record pkId is 0, and this query appears to serve for the table schema
            // that NewRow copies.
            ds = pic.PopWindowByPkId(pkId, GradeId, backGateId);
            DataRow dr;
            if (pkId == 0)//保存新增
            {
                dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
                dr["passed"] = passed;
                // Stores the current URL in next before the redirect at the end of this method.
                next = Request.Url.ToString();

                // The log entry is written before the row is saved, so it is recorded even if the
                // save later throws.
                this.SetOperationLog("弹出窗口管理：新增弹出窗口", "操作成功", "新增弹出窗口：" + title.Text);
            }
            else
            {
                dr = ds.Tables["table"].Rows[0];
                this.SetOperationLog("弹出窗口管理：编辑弹出窗口", "操作成功", "编辑弹出窗口：" + title.Text);
            }
            dr["title"] = title.Text.Trim();
            dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);

            dr["isTop"] = isTop.Checked ? 1 : 0;
            dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
            dr["updateTime"] = System.DateTime.Now;
            dr["updateIp"] = this.Request.UserHostAddress;
            dr["content"] =ConvertUrl(content1.Value);
            dr["userId"] = UserId;
            // These conversions throw FormatException on non-numeric text.
            dr["popDay"] = Convert.ToInt32(popDay.Text);
            dr["ordering"] = Convert.ToInt32(order.Text);
            dr["width"] = Convert.ToInt32(width.Text);
            dr["height"] = Convert.ToInt32(height.Text);
          
            pufm.popWindow(dr);
            // Passes bigClassId and menuId, which are both read from the first query string value.
            Response.Redirect("success.aspx?bigClassId=" + bigClassId.ToString()+"&menuId="+menuId.ToString());
        }
        protected void cancel_Click(object sender, EventArgs e)
        {
            Response.Redirect(ret);
        }
        #region 其它函数

        /// <summary>
        /// Returns the second query string value only when there are exactly two entries; for
        /// ?a=5&amp;b=12 it returns 12, and with one entry it returns 0, meaning a new record.
        /// </summary>
        public int pkId
        {
            get
            {
                if (Request.QueryString.Count == 2)
                {
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                else return 0;
            }
        }

        protected int bigClassId
        {
            get
            {
                // Reads by position, so the first parameter must be numeric or Convert.ToInt32
                // throws.
                return Convert.ToInt32(Request.QueryString[0]);
            }
        }
        protected int menuId
        {
            get
            {
                return Convert.ToInt32(Request.QueryString[0]);
            }
        }
        #endregion
    }
}
