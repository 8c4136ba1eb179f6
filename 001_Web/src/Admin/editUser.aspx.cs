/*
 * Lets an administrator edit one stored user record. On the first request checkUser fetches the
 * user through GetRow, and init fills every list before it copies the row's columns into the
 * controls, because a selection needs its items to exist. On postback ok_Click fetches the same
 * row again, overwrites it from the controls, saves it with ModifyData.users and logs the change.
 * The allow box decides whether the password is validated and overwritten.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ICSharpCode.SharpZipLib.Zip;


namespace web.Admin
{
    /// <summary>
    /// editUser 的摘要说明。
    /// </summary>
    public class editUser : AdminPageBase
    {
        /// <summary>
        /// Holds each data set bound in init in turn; every query overwrites the previous one, so
        /// after loading it holds only the last list bound.
        /// </summary>
        protected DataSet ds;
        protected System.Web.UI.HtmlControls.HtmlForm user;
        protected Label Label1;
        protected Label name;
        protected CheckBox allow;
        protected TextBox password;
        protected RequiredFieldValidator vpass1;
        protected TextBox password1;
        protected CompareValidator vpass2;
        protected TextBox fullName;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox question;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox answer;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected DropDownList sex;
        protected DropDownList born1;
        protected DropDownList born2;
        protected DropDownList born3;
        protected TextBox company;
        protected Label LblDepartment;
        protected DropDownList department;
        protected System.Web.UI.HtmlControls.HtmlTableRow RoleBox;
        protected DropDownList TxtRoles;
        protected TextBox tel;
        protected TextBox qq;
        protected TextBox email;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox photo;
        protected System.Web.UI.WebControls.Image pic;
        protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
        protected TextBox intro;
        protected DropDownList gradeId;
        protected DropDownList networkTest;
        protected DropDownList Auditing;
        protected DropDownList manageAll;
        protected Panel Panel1;
        protected DropDownList usersGroup;
        protected RadioButtonList readInfoType;
        protected Label points;
        protected Label days;
        protected Button addRiches;
        protected DropDownList topRight;
        protected DropDownList recommandRight;
        protected Button ok;
        protected ValidationSummary ValidationSummary1;

        protected void Page_Load(object sender, EventArgs e)
        {
            authorizationAdmin();
            // Loading happens only on the first request; on postback view state keeps the edited
            // values that ok_Click reads, and reloading here would overwrite them.
            if (!IsPostBack)
            {
                delRubbishFiles();
                checkUser();
            }
        }

        private void init(DataRow row)
        {
            // In task mode the department list holds three fixed groups and is locked, so the
            // stored departmentId must be one of their values when it is selected further down.
            if (sbwFunctionControle.IsSupportTasks())
            {
                ListItem item;
                item = new ListItem("专家组", "1", true);
                department.Items.Add(item);
                item = new ListItem("总课题组", "3", true);
                department.Items.Add(item);
                item = new ListItem("子课题组", "4", true);
                department.Items.Add(item);
                department.Enabled = false;
                LblDepartment.Text = "所在组";
                // The role row is shown only when this user has at least one role, and the first
                // one is selected.
                var temp = DataAccess.Model.UsersInRoles.Deserialize(DataAccess.Model.UsersInRoles.SearchWithUserID(Convert.ToInt32(row["pkId"])));
                if (temp != null && temp.Length > 0)
                {
                    RoleBox.Visible = true;
                    TxtRoles.SelectedValue = temp[0].RoleID.ToString();
                }
            }
            else
            {
                DataAccess.GetData getData1 = new DataAccess.GetData();
                ds = getData1.Department();
                department.DataSource = ds;
                department.DataBind();
            }


            DataAccess.GetData getData = new DataAccess.GetData();
            ds = getData.Grade();
            gradeId.DataSource = ds;
            gradeId.DataBind();


            DataAccess.GetData getData4 = new DataAccess.GetData();
            ds = getData4.usersGroup();
            usersGroup.DataSource = ds;
            usersGroup.DataBind();
            // Inserted after DataBind so that binding does not drop it; it stays selected until
            // the user's group is applied below.
            ListItem temp1 = new ListItem();
            temp1.Text = "无";
            temp1.Value = "1";
            temp1.Selected = true;
            usersGroup.Items.Insert(0, temp1);


            String[] strYear;
            strYear = new String[150];

            // Years run from 1900 (i = 0) to 2049 (i = 149); index 70 picks 1970 until the stored
            // birth date replaces it.
            for (int i = 0; i < 150; i++)
            {
                int a = 1900 + i;
                strYear[i] = a.ToString();
            }
            born1.DataSource = strYear;
            born1.DataBind();
            born1.SelectedIndex = 70;

            String[] strMonth;
            strMonth = new String[12];
            for (int i = 1; i < 13; i++)
            {
                strMonth[i - 1] = i.ToString();
            }
            born2.DataSource = strMonth;
            born2.DataBind();


            // The list always has 31 days whatever the month; ok_Click caps the day when saving.
            String[] strDay;
            strDay = new String[31];
            for (int i = 1; i < 32; i++)
            {
                strDay[i - 1] = i.ToString();
            }
            born3.DataSource = strDay;
            born3.DataBind();
            //load the data

            name.Text = HttpUtility.HtmlEncode(row["userName"].ToString());
            fullName.Text = row["fullName"].ToString();
            question.Text = row["question"].ToString();
            answer.Text = row["answer"].ToString();
            dropDown(sex, row["sex"].ToString());
            // Each part of the stored birth date is passed as text to dropDown together with its
            // list, which the loops above have filled.
            dropDown(born1, Convert.ToDateTime(row["born"]).Year.ToString());
            dropDown(born2, Convert.ToDateTime(row["born"]).Month.ToString());
            dropDown(born3, Convert.ToDateTime(row["born"]).Day.ToString());
            company.Text = row["company"].ToString();
            department.SelectedValue = row["departmentId"].ToString();
            tel.Text = row["tel"].ToString();
            qq.Text = row["qq"].ToString();
            email.Text = row["email"].ToString();
            photo.Text = row["photo"].ToString();
            intro.Text = row["intro"].ToString();
            // A blank photo column shows a placeholder image; otherwise the attribute-encoded file
            // name is put into the uploaded images path.
            if (row["photo"].ToString().Trim() == "") { pho.InnerHtml = "<img src=..\\editor\\buttonimage\\noUserPhoto.jpg  /   >"; }
            else { pho.InnerHtml = "<img src=\"..\\images\\uploadfiles\\" + HttpUtility.HtmlAttributeEncode(row["photo"].ToString()) + "\" /   height=80>"; }
            // Kept in view state so the record key survives postbacks.
            ViewState["pkId"] = row["pkId"].ToString();
            // These columns hold list positions: a stored 0 selects the first item, and ok_Click
            // writes SelectedIndex back the same way.
            networkTest.SelectedIndex = Convert.ToInt32(row["networkTest"].ToString());
            Auditing.SelectedIndex = Convert.ToInt32(row["Auditing"].ToString());
            manageAll.SelectedIndex = Convert.ToInt32(row["manageAll"].ToString());
            topRight.SelectedIndex = Convert.ToInt32(row["topRight"].ToString());
            recommandRight.SelectedIndex = Convert.ToInt32(row["recommandRight"].ToString());
            readInfoType.SelectedIndex = Convert.ToInt32(row["readInfoType"].ToString());
            points.Text = row["points"].ToString();
            days.Text = row["days"].ToString();
            dropDown(usersGroup, Convert.ToInt32(row["usersGroupId"]));
            dropDown(gradeId, Convert.ToInt32(row["gradeId"]));
            // The trailing return false keeps the button from posting back, so it only opens the
            // client dialog with the pkId and the JavaScript-encoded name.
            this.addRiches.Attributes["onclick"] = "javascript:ShowDialogRiches(" + Convert.ToInt32(row["pkId"]) + ",'" + HttpUtility.JavaScriptStringEncode(row["userName"].ToString()) + "');return false;";
        }
        /// <summary>
        /// The form is loaded only when exactly one query-string value is present, whatever its
        /// key, because GetRow reads the first value by position; with none or several, the
        /// controls stay empty.
        /// </summary>
        private void checkUser()
        {
            //如果传来的参数个数等于1,则下面的情况
            if (Request.QueryString.Count == 1)
            {

                init(GetRow());
            }


            this.allow.Enabled = sbwFunctionControle.IsEditUser();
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
        /// <summary>
        /// A non-numeric first query-string value throws FormatException, and an unknown pkId
        /// throws on Rows[0] because the table is empty.
        /// </summary>
        DataRow GetRow()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            ds = getData.UsersByPkId(Convert.ToInt32(Request.QueryString[0].ToString()));
            System.Data.DataRow row = ds.Tables["table"].Rows[0];

            return row;
        }

        protected void ok_Click(object sender, EventArgs e)
        {


            DataAccess.ModifyData mData = new DataAccess.ModifyData();
            // The row is fetched fresh, so columns not set below, such as userName, points and
            // days, keep their stored values.
            DataRow row = GetRow();
            row["fullName"] = this.fullName.Text.Trim();
            // When the box is unchecked, the stored password is kept and the disabled password
            // boxes are not validated.
            if (allow.Checked)
            {
                row["password"] = password.Text.Trim();
            }
            row["question"] = question.Text.Trim();
            row["answer"] = answer.Text.Trim();
            // Stores the item's text, not its value; init selects it back by that text.
            row["sex"] = sex.SelectedItem.Text.Trim();
            row["QQ"] = qq.Text.Trim();
            row["email"] = email.Text.Trim();
            row["intro"] = intro.Text.Trim();
            row["loginTime"] = DBNull.Value;
            row["tel"] = tel.Text.Trim();
            row["photo"] = photo.Text.Trim();
            row["departmentId"] = department.SelectedItem.Value;
            row["company"] = company.Text.Trim();
            int bornYear = Convert.ToInt32(born1.SelectedItem.Value);
            int bornMonth = Convert.ToInt32(born2.SelectedItem.Value);
            // The day list always has 31 entries, so the day is capped at the month's length. For
            // example, 2001, month 2, day 31 gives DaysInMonth 28 and stores 28 February; without
            // the cap, new DateTime would throw ArgumentOutOfRangeException.
            int bornDay = Math.Min(Convert.ToInt32(born3.SelectedItem.Value), DateTime.DaysInMonth(bornYear, bornMonth));
            row["born"] = new DateTime(bornYear, bornMonth, bornDay);
            // Positions are saved, matching how init selects them by SelectedIndex.
            row["networkTest"] = networkTest.SelectedIndex;
            row["Auditing"] = Auditing.SelectedIndex;
            row["manageAll"] = manageAll.SelectedIndex;
            row["topRight"] = topRight.SelectedIndex;
            row["recommandRight"] = recommandRight.SelectedIndex;
            row["readInfoType"] = readInfoType.SelectedIndex;
            row["usersGroupId"] = Convert.ToInt32(usersGroup.SelectedValue);
            row["gradeId"] = gradeId.SelectedValue;
            mData.users(row);
            SetOperationLog("普通用户管理：修改普通用户", "操作成功", "修改普通用户：" + row["userName"].ToString());
            // Reached only if the save above did not throw.
            RubbishFileNames = "";
            string script = "<script>alert(\"恭喜您，用户资料修改成功！\")</script>";
            Response.Write(script);
            close();

        }

        /// <summary>
        /// The boxes and their required and compare validators switch together, so disabled boxes
        /// cannot block the save.
        /// </summary>
        protected void allow_CheckedChanged(object sender, EventArgs e)
        {
            if (allow.Checked)
            {
                password.Enabled = true;
                password1.Enabled = true;
                vpass1.Enabled = true;
                vpass2.Enabled = true;
            }
            else
            {
                password.Enabled = false;
                password1.Enabled = false;
                vpass1.Enabled = false;
                vpass2.Enabled = false;
            }
        }
    }
}
