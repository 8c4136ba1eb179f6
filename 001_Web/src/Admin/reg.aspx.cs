/*
 * Lets an administrator create an ordinary user account. On the first request it runs the admin
 * check and delRubbishFiles, enables the submit button only for users with edit rights, and fills
 * the department and birth-date drop-down lists. On submit, ok_Click stops early if Check finds
 * the name already stored. Otherwise it builds a new row on the "table" schema, fills it from the
 * form and fixed flag values, and saves it through ModifyData.users. It then swaps the form panel
 * for the confirmation panel and writes an operation log entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    public partial class reg : AdminPageBase
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            // authorizationAdmin runs on every request, postbacks included, and always before the
            // first-load setup.
            authorizationAdmin();
            // The lists are filled only on the first request, so a rebind on postback cannot
            // overwrite the selections that ok_Click reads.
            if (!IsPostBack)
            {
                delRubbishFiles();
                initSELTAREN();
                init();
            }
        }

        private void initSELTAREN()
        {
            // The button is enabled only when IsEditUser returns true.
            ok.Enabled = sbwFunctionControle.IsEditUser();
        }
        //初始化部门，日期
        private void init()
        {
            DataAccess.GetData dataGet = new DataAccess.GetData();
            ds = dataGet.Department();
            department.DataSource = ds;
            department.DataBind();
            //年份
            string[] strBornYear = new string[150];
            // Index i holds the year 1900 + i, so the list runs from 1900 through 2049.
            for (int i = 0; i < 150; i++)
            {
                int j = 1900 + i;
                strBornYear[i] = j.ToString();
            }
            this.born1.DataSource = strBornYear;
            this.born1.DataBind();
            //月份
            string[] strBornMonth = new string[12];
            for (int i = 1; i < 13; i++)
            {
                strBornMonth[i - 1] = i.ToString();
            }
            this.born2.DataSource = strBornMonth;
            this.born2.DataBind();
            //日期
            string[] strBornDate = new string[31];
            // The list offers days 1–31 for every month; ok_Click clamps any day that is too
            // large.
            for (int i = 1; i < 32; i++)
            {
                strBornDate[i - 1] = i.ToString();
            }
            this.born3.DataSource = strBornDate;
            this.born3.DataBind();
            // Index 71 holds 1900 + 71, so 1971 is the default year.
            born1.SelectedIndex = 71;
        }

        protected override void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {

        }

        protected void ok_Click(object sender, EventArgs e)
        {
            //用户名检验
            if (!Check(name.Text.ToLower().Trim()))
            {
                nameExit.Visible = true;
                return;//结果返回
            }
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // The result is used only for its "table" schema, so NewRow gets the users columns.
            ds = dataGet.UsersByPkId(0);
            DataAccess.ModifyData dataModify = new DataAccess.ModifyData();
            DataRow dataRow = ds.Tables["table"].NewRow();
            dataRow["pkId"] = 0;//自动
            dataRow["userName"] = name.Text.ToLower().Trim();
            dataRow["fullName"] = fullName.Text.Trim();
            dataRow["password"] = password.Text.Trim();
            dataRow["question"] = question.Text.Trim();
            dataRow["answer"] = answer.Text.Trim();
            dataRow["sex"] = sex.SelectedItem.Text.Trim();
            dataRow["QQ"] = qq.Text.Trim();
            dataRow["email"] = email.Text.Trim();
            dataRow["intro"] = intro.Text.Trim();
            dataRow["loginIp"] = null;
            dataRow["loginNum"] = 0;
            dataRow["loginTime"] = System.DBNull.Value;
            // The registration IP and time come from the administrator's request at creation,
            // while the login fields start out empty with a count of 0.
            dataRow["logIp"] = Request.UserHostAddress;
            dataRow["logTime"] = DateTime.Now;
            dataRow["tel"] = tel.Text.Trim();
            dataRow["photo"] = photo.Text.Trim();
            //部门
            dataRow["departmentId"] = System.Convert.ToInt32(department.SelectedItem.Value);
            //单位
            dataRow["company"] = company.Text.Trim();
            //生日
            int bornYear = System.Convert.ToInt32(born1.SelectedItem.Value);
            int bornMonth = System.Convert.ToInt32(born2.SelectedItem.Value);
            // Clamping keeps the DateTime constructor from throwing. For example, 1971, month 2
            // and day 31 give DaysInMonth = 28, so the stored date is 1971-02-28.
            int bornDay = Math.Min(System.Convert.ToInt32(born3.SelectedItem.Value), DateTime.DaysInMonth(bornYear, bornMonth));
            dataRow["born"] = new DateTime(bornYear, bornMonth, bornDay);
            dataRow["isDel"] = 0;

            // These flags are always saved with fixed values, because the form has no control for
            // them.
            dataRow["appear"] = 0;
            dataRow["networkTest"] = 0;
            dataRow["Auditing"] = 1;
            dataRow["manageAll"] = 0;
            dataRow["isCalderoUser"] = 1;
            dataModify.users(dataRow);
            RubbishFileNames = "";
            this.regPanel.Visible = false;
            this.okPanel.Visible = true;
            // The log records name.Text as typed, not the lowercased name that was stored.
            SetOperationLog("普通用户添加", "操作成功", "添加普通用户："+name.Text);
        }

        //检查是否已经创建了此用户名，即重名检验
        private bool Check(string user)
        {
            // Check returns true only when UsersByName returns no rows, so true means the name is
            // free.
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = dataGet.UsersByName(user);
            if (ds.Tables["table"].Rows.Count == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
