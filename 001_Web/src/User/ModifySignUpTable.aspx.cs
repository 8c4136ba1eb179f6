/*
 * Edits one stored record of a sign-up table whose columns are described by field-definition rows
 * for a big class. Page_Load checks authorization for menuId, then init reads the definitions,
 * loads the record and binds one grid row per definition, and GenerateControl puts a matching
 * editor and validators into each row's second cell. ok_Click calls saveRow, which reads the
 * definitions and the record again, copies each control's value into the record in definition
 * order and writes it back. The saved flag lets ok_Click redirect to success.aspx only after a
 * successful write. Query-string values are read by position, not by key.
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
using webBase;
using web.Module;
using Common;
using Coalesys.WebMenu;
namespace web.User
{
    public class ModifySignUpTable:UserPageBase 
    {
        protected HtmlForm addNews;
        protected web.Module.menuout MenuBack1;
        protected GridView gvSignUp;
        protected Button ok;
        protected Button cancel;
        public int fileId;
        /// <summary>
        /// Set by reference through authorizationUser for menuId.
        /// </summary>
        private bool canManage;
        /// <summary>
        /// Set by init from the field definitions; GenerateControl uses it to build the picture
        /// folder path.
        /// </summary>
        private string tableName = "";
        /// <summary>
        /// Becomes true only after ModifyData.SignUpTable returns without an exception; ok_Click
        /// uses it to decide whether to leave the page.
        /// </summary>
        private bool saved = false;

        #region 页面处理
        protected void Page_Load(object sender, EventArgs e)
        {
            authorizationUser(menuId, ref canManage);
            // init runs on every request, postbacks included, so the dynamic controls exist again
            // and ok_Click can find them and read the posted values.
            if (this.pkId != 0)
            {
                this.init();
            }
            else
                alert("传入的参数有误！");
        }
        private void init()
        {
            DataAccess.GetData pGetData = new GetData();
            DataSet dsBuildFields = new DataSet();
            dsBuildFields = pGetData.SignUpBuildFieldByBigClassId(this.bigClassId);
            // The table name comes from the first definition row, so the big class must have at
            // least one field definition.
            tableName = dsBuildFields.Tables[0].Rows[0]["TableName"].ToString();//tableName 为页面全局变量
            DataSet dsContent = new DataAccess.GetData().SignUpTableByPkId(this.pkId, tableName);
            DataRow drContent = dsContent.Tables[0].Rows[0];
            this.gvSignUp.DataSource = dsBuildFields;
            // PkId is the key, so each grid row can fetch its own field definition below.
            this.gvSignUp.DataKeyNames = new string[] { "PkId" };
            this.gvSignUp.DataBind();
            foreach (GridViewRow row in this.gvSignUp.Rows)
            {
                int allowNull = 0;
                string showName = "";
                string type = "";
                int pkId = Convert.ToInt32(this.gvSignUp.DataKeys[row.RowIndex].Value.ToString());
                DataSet dsSingUpBuildField = new DataAccess.GetData().SignUpBuildFieldByPkId(pkId);
                DataRow drSingUpBuildField = dsSingUpBuildField.Tables[0].Rows[0];
                allowNull = Convert.ToInt32(drSingUpBuildField["AllowNull"].ToString());
                showName = drSingUpBuildField["ShowName"].ToString();
                type = drSingUpBuildField["Type"].ToString();
                // The starting value is the record's column named by the definition's Name, passed
                // along with ShowType, ShowValue, Size, IsOnly, AllowNull, ShowName and Type.
                this.GenerateControl(drSingUpBuildField["ShowType"].ToString(), drSingUpBuildField["ShowValue"].ToString(),
                          drSingUpBuildField["Name"].ToString(), Convert.ToInt32(drSingUpBuildField["Size"].ToString()), drContent[drSingUpBuildField["Name"].ToString()].ToString(),
                          Convert.ToInt32(drSingUpBuildField["IsOnly"].ToString()), allowNull, showName, type, row);
            }
            // All validators use the group "SignUp"; this summary shows their messages in a
            // message box rather than on the page.
            ValidationSummary vs = new ValidationSummary();
            vs.ID = "valid";
            vs.ShowMessageBox = true;
            vs.ShowSummary = false;
            vs.ValidationGroup = "SignUp";
            this.gvSignUp.Controls.Add(vs);

        }
        private void GenerateControl(string type, string showValue, string name, int size, string value, int isOnly, int allowNull, string showName, string type1, GridViewRow row)
        {
            string ShowValue = showValue;
            // The '|'-separated ShowValue list is used only for drop-down items.
            string[] values = ShowValue.Split('|');
            switch (type)
            {
                case "单行文本框":
                    TextBox tb = new TextBox();
                    tb.ID = name;
                    tb.EnableViewState = true;
                    // Width is size/8, clamped to 20 through 420 columns. For example, size 400
                    // gives 50, and size 80 gives 10, which is raised to 20.
                    int TextWidth = (int)(size / 8);
                    if (TextWidth < 20)
                        TextWidth = 20;
                    else if (TextWidth > Convert.ToInt32(840 / 2))
                        TextWidth = Convert.ToInt32(840 / 2);
                    tb.Columns = TextWidth;
                    tb.Text = value;
                    // IsOnly 1 makes the box read-only, but its value is still copied back by
                    // saveRow.
                    if (isOnly == 1)
                    {
                        tb.ReadOnly = true;
                    }
                    row.Cells[1].Controls.Add(tb);
                    // AllowNull 0 adds a required validator that is bound to the text box through
                    // the shared ID name.
                    if (allowNull == 0)
                    {
                        RequiredFieldValidator require = new RequiredFieldValidator();
                        require.ID = "require" + name;
                        require.ErrorMessage = "“" + showName + "”不能为空！";
                        require.Text = "*";
                        require.ControlToValidate = name;
                        require.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(require);
                    }
                    // A field whose Type is "int" also gets an integer range check from -999999999
                    // to 999999999.
                    if (type1.ToLower() == "int")
                    {
                        RangeValidator range = new RangeValidator();
                        range.ID = "range" + name;
                        range.ErrorMessage = "“" + showName + "”只能为数字！";
                        range.Text = "*";
                        range.ControlToValidate = name;
                        range.Type = ValidationDataType.Integer;
                        range.MinimumValue = "-999999999";
                        range.MaximumValue = "999999999";
                        range.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(range);
                    }
                    break;
                case "多行文本框":
                    TextBox tb1 = new TextBox();
                    tb1.ID = name;
                    // Width is size/24 using integer division, with the same clamp. For example,
                    // size 960 gives 960/8=120, then 40.
                    int TextWidth1 = (int)((size / 8) / 3);
                    if (TextWidth1 < 20)
                        TextWidth1 = 20;
                    else if (TextWidth1 > Convert.ToInt32(840 / 2))
                        TextWidth1 = Convert.ToInt32(840 / 2);
                    tb1.Columns = TextWidth1;
                    tb1.Text = value;
                    tb1.TextMode = TextBoxMode.MultiLine;
                    tb1.Rows = 5;
                    row.Cells[1].Controls.Add(tb1);
                    if (allowNull == 0)
                    {
                        RequiredFieldValidator require = new RequiredFieldValidator();
                        require.ID = "require" + name;
                        require.ErrorMessage = "“" + showName + "”不能为空！";
                        require.ControlToValidate = name;
                        require.Text = "*";
                        require.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(require);
                    }
                    if (type1.ToLower() == "int")
                    {
                        RangeValidator range = new RangeValidator();
                        range.ID = "range" + name;
                        range.ErrorMessage = "“" + showName + "”只能为数字！";
                        range.Text = "*";
                        range.ControlToValidate = name;
                        range.Type = ValidationDataType.Integer;
                        range.MinimumValue = "-999999999";
                        range.MaximumValue = "999999999";
                        range.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(range);
                    }
                    break;
                case "下拉框":
                    DropDownList dl = new DropDownList();
                    dl.ID = name;
                    for (int j = 0; j < values.Length; j++)
                    {
                        dl.Items.Add(new ListItem(values[j], values[j]));
                    }
                    try
                    {
                        // Setting a value that is not among the items throws; the catch shows an
                        // alert and returns without adding the list.
                        dl.SelectedValue = value;
                    }
                    catch
                    {
                        alert("字段“" + name + "”下拉框中的数据项与对应的数据库数据不符，请检验！");
                        return;
                    }
                    row.Cells[1].Controls.Add(dl);
                    break;
                case "多选框":
                    CheckBox cb = new CheckBox();
                    cb.ID = name;
                    cb.Text = showValue;
                    // The box is ticked only when the stored value is "是"; saveRow writes back "是"
                    // or "否".
                    cb.Checked = (value == "是" ? true : false);
                    row.Cells[1].Controls.Add(cb);
                    break;
                case "图片上传":
                    Label lb = new Label();
                    lb.ID = "lb" + name;
                    // Picture fields only show the stored file through a label and have no case in
                    // saveRow, so their value is never changed here.
                    lb.Text = webBase.ConvertString.htmlString(PathPrefix, value, 108, 130, "SignUpUploadFiles\\" + tableName);
                    row.Cells[1].Controls.Add(lb);
                    break;
            }
        }
        #endregion

        #region  确定与返回
        protected void ok_Click(object sender, EventArgs e)
        {
            // With a pkId of 0, saving is skipped and the redirect still happens. A failed save
            // returns here and keeps the user on the page with the alert.
            if (this.pkId != 0)
            {
                this.saveRow(this.pkId);
                if (!this.saved)
                    return;
            }
            edit = true;
            // Clears RubbishFileNames and sets the edit flag before leaving.
            this.RubbishFileNames = "";
            Response.Redirect("success.aspx");
        }
        private void saveRow(int pkId)
        {
            string tableName = "";
            DataSet dsBuildFields = new DataAccess.GetData().SignUpBuildFieldByBigClassId(this.bigClassId);
            tableName = dsBuildFields.Tables[0].Rows[0]["TableName"].ToString();
            DataSet dsContent = new DataAccess.GetData().SignUpTableByPkId(pkId, tableName);
            DataRow drContent = dsContent.Tables[0].Rows[0];
            // i pairs each definition row with the grid row at the same position, relying on init
            // having bound the grid from the same query.
            int i = 0;
            foreach (DataRow dr in dsBuildFields.Tables[0].Rows)
            {
                string name = dr["Name"].ToString();
                string type = dr["ShowType"].ToString();
                string showName = dr["ShowName"].ToString();
                int AllowNull = Convert.ToInt32(dr["AllowNull"].ToString());
                switch (type)
                {
                    case "单行文本框":
                    case "多行文本框":
                        TextBox tb = (TextBox)this.gvSignUp.Rows[i].FindControl(name);
                        // An AllowNull other than 1 makes the field required; a blank value shows
                        // an alert and stops before anything is written.
                        if (AllowNull != 1)
                        {
                            if (tb.Text.Trim() == string.Empty)
                            {
                                alert(showName + "不能为空！");
                                return;
                            }
                        }
                        try
                        {
                            // Assigning text to a typed column throws when it cannot be converted,
                            // and that becomes the data-type alert.
                            drContent[name] = tb.Text.Trim();
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            return;
                        }
                        break;
                    case "下拉框":
                        DropDownList dl = (DropDownList)this.gvSignUp.Rows[i].FindControl(name);
                        if (AllowNull != 1)
                        {
                            if (dl.SelectedValue.Trim() == string.Empty)
                            {
                                alert(showName + "不能为空！");
                                return;
                            }
                        }
                        try
                        {
                            drContent[name] = dl.SelectedValue.Trim();
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            return;
                        }
                        break;
                    case "多选框":
                        CheckBox cb = (CheckBox)this.gvSignUp.Rows[i].FindControl(name);
                        try
                        {
                            drContent[name] = cb.Checked ? "是" : "否";
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            return;
                        }
                        break;
                }
                i++;
            }
            try
            {
                DataAccess.ModifyData pModifyData = new ModifyData();
                // The whole record is written in one call; any exception shows a failure alert and
                // leaves saved false.
                pModifyData.SignUpTable(drContent, tableName);
                this.saved = true;
            }
            catch
            {
                alert("修改失败，请联系管理员！");
            }
        }
        protected void cancel_Click(object sender, EventArgs e)
        {
            // ret is the inherited return address.
            Response.Redirect(ret);
        }
        #endregion

        #region 属性
        public int pkId
        {
            get 
            {
                // With three query values, the id is the third; with exactly one, it is the first,
                // the same value bigClassId reads; any other count gives 0. A non-numeric value
                // throws, because nothing here catches it.
                if (Request.QueryString.Count == 3)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else if(Request.QueryString.Count == 1)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                return 0;
            }
        }
        protected int bigClassId
        {
            get { return Convert.ToInt32(Request.QueryString[0]); }
        }
        protected int menuId
        {
            get { return Convert.ToInt32(Request.QueryString[1]); }
        }
        #endregion
    }
}
