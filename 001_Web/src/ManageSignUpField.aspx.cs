/*
 * Lets an administrator maintain custom sign-up form fields: the grid lists every stored field
 * definition, and one shared form both adds new fields and edits existing ones. revert puts the
 * form in add mode by clearing the Session keys "edit" and "pkId", editRow loads a row into the
 * form and sets those keys, and add_Click reads them to choose between inserting (key 0) and
 * updating. Input rules are checked in add_Click, duplicate names are checked against the rows
 * currently in the grid, and every save and delete is written to the operation log.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using System.Text;

public class Admin_ManageSignUpField : web.Admin.AdminPageBase
{
    protected HtmlForm signUpFieldForm;
    protected DataGrid dvSignUpField;
    protected TextBox txtName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected DropDownList ddlType;
    protected TextBox txtSize;
    protected RequiredFieldValidator RequiredFieldValidator3;
    protected RangeValidator RangeValidator1;
    protected DropDownList ddlAllowNull;
    protected DropDownList ddlIsOnly;
    protected TextBox txtShowName;
    protected RequiredFieldValidator RequiredFieldValidator2;
    protected DropDownList ddlShowType;
    protected TextBox txtShowValue;
    protected TextBox txtShowComments;
    protected Button add;
    protected Button rewrite;

    #region 页面加载函数
    protected void Page_Load(object sender, EventArgs e)
    {
        // Called on every request, postbacks included, before any form or grid work.
        authorizationAdmin();

        // Only a first load clears the form and binds the grid; on postback the grid is rebound
        // only after a save or delete.
        if (!IsPostBack)
        {
            revert();
            init();
        }


    }

    #endregion

    #region 数据初始化 添加一些数据对象

    /// <summary>
    /// Rebinds the grid and post-processes each row by cell position: cell 0 is the key, cell 1 the
    /// name, cell 2 the type code, and cells 6 to 8 hold 0/1 flags. These indexes must match the
    /// grid's column layout.
    /// </summary>
    private void init()
    {
        //数据绑定
        DataSet ds = new DataAccess.GetData().SignUpField();
        dvSignUpField.DataSource = ds;
        dvSignUpField.DataBind();

        foreach (DataGridItem Item in dvSignUpField.Items)
        {
            LinkButton btnEdit = (LinkButton)Item.FindControl("btnEdit");
            LinkButton btnDel = (LinkButton)Item.FindControl("btnDel");
            LinkButton btnView = (LinkButton)Item.FindControl("btnView");

            // The popup gets the row key from cell 0, and "return false" keeps the click from
            // posting back.
            btnView.Attributes["onclick"] = "javascript:window.open('FieldView.aspx?PkId=" + Item.Cells[0].Text + "','','width=400,height=350,scrollbars=yes');return false;";

            // Only the three known type codes get a display label; any other value is shown as
            // stored.
            switch (Item.Cells[2].Text.Trim())
            {
                case "varchar":
                    Item.Cells[2].Text = "文本型";
                    break;
                case "int":
                    Item.Cells[2].Text = "数字型";
                    break;
                case "datetime":
                    Item.Cells[2].Text = "日期型";
                    break;
            }

            switch (Item.Cells[6].Text.Trim())
            {
                case "0":
                    Item.Cells[6].Text = "否";
                    break;
                case "1":
                    Item.Cells[6].Text = "是";
                    break;
            }

            // When cell 7 is "1", the row's edit and delete buttons are disabled, so such fields
            // cannot be changed from this page.
            switch (Item.Cells[7].Text.Trim())
            {
                case "0":
                    Item.Cells[7].Text = "否";
                    break;
                case "1":
                    Item.Cells[7].Text = "是";
                    btnEdit.Enabled = false;
                    btnDel.Enabled = false;
                    break;
            }

            switch (Item.Cells[8].Text.Trim())
            {
                case "0":
                    Item.Cells[8].Text ="否";
                    break;
                case "1":
                    Item.Cells[8].Text = "是";
                    break;
            }

            // Only rows that can still be deleted get a confirmation prompt, which quotes the
            // field name from cell 1.
            if (btnDel.Enabled)
            {
                confirm(btnDel,"你确定要删除“"+Item.Cells[1].Text+"”字段吗？");
            }
        }
    }

    #endregion

    #region  添加自定义表单

    protected void add_Click(object sender, EventArgs e)
    {
        // \W matches any non-word character, so the name may hold only letters (CJK included),
        // digits and underscores; for example "my-field" is rejected because of the hyphen.
        if (Regex.IsMatch(txtName.Text, @"[\W]+", RegexOptions.IgnoreCase))
        {
            Response.Write("<script>alert('字段名称仅允许包含字母(包括中文)和数字，且必须以字母开头！')</script>");
            return;
        }
        // A leading digit is rejected, so "1abc" fails while "abc1" passes.
        if (Regex.IsMatch(txtName.Text.Substring(0, 1), @"[\d]+", RegexOptions.IgnoreCase))
        {
            Response.Write("<script>alert('字段名称仅允许包含字母(包括中文)和数字，且必须以字母开头！')</script>");
            return;
        }

        if (ddlShowType.SelectedValue == "多选框")
        {
            if (ddlType.SelectedValue.ToLower() != "varchar")
            {
                alert("当显示类型为“选择框”时，字段类型必须为“文本型”");
                return;
            }
            // A checkbox display needs a size of at least 2: size 1 is rejected and size 2 passes.
            if (2 > Convert.ToInt32(txtSize.Text.Trim()))
            {
                alert("当显示类型为“选择框”时，字段大小必须大于2");
                return;
            }
        }
        else if (ddlShowType.SelectedValue == "下拉框")
        {
            if (ddlType.SelectedValue.ToLower() != "varchar")
            {
                alert("当显示类型为“下拉框”时，字段类型必须为“文本型”");
                return;
            }
            else
            {
                // Dropdown options are the '|'-separated parts of txtShowValue, and the size must
                // hold the longest one in gb2312 bytes. For example, "Yes|No|" followed by two
                // Chinese characters gives lengths 3, 2 and 4, so the size must be 4 or more.
                string[] str = txtShowValue.Text.Split('|');
                int tempLength = 0;
                foreach (string s in str)
                {
                    if (GetStringLength(s) > tempLength)
                    {
                        tempLength = GetStringLength(s);
                    }
                }
                if (tempLength > Convert.ToInt32(txtSize.Text.Trim()))
                {
                    alert("字段大小必须大于等于" + tempLength);
                    return;
                }
            }
        }

        // editRow sets these Session keys, and revert clears them. Afterwards revert and init
        // return the form to add mode and show the saved change in the grid.
        if (Convert.ToBoolean(Session["edit"]))
        {
            saveRow(Convert.ToInt32(Session["pkId"]));
        }
        else
        {
            saveRow(0);
        }
        revert();
        init();

    }

    #endregion

    #region 重 写
    protected void rewrite_Click(object sender, EventArgs e)
    {
        revert();
    }

    #region 恢复
    /// <summary>
    /// Puts the form back in add mode by restoring the button caption, clearing both Session keys
    /// and emptying the text boxes. Dropdown selections keep their current values.
    /// </summary>
    private void revert()
    {
        add.Text = "添 加";
        Session["edit"] = false;
        Session["pkId"] = 0;
        txtName.Text = "";
        txtSize.Text = "";
        txtShowName.Text = "";
        txtShowComments.Text = "";
        txtShowValue.Text = "";
    }

    #endregion

    #endregion

    #region 保存添加的自定义表单

    //添加一条自定义表单
    private void saveRow(int pkId)
    {

        // A key of 0 inserts and any other key updates. A duplicate name stops the save with an
        // alert before any data access.
        if (CheckExistField(pkId))
        {
            alert("名称为“" + txtName.Text.Trim() + "”的字段名已经存在，请重新命名！");
            return;
        }
        //取出自定义表单
        DataSet ds = new DataSet();
        DataAccess.GetData accessGetData = new DataAccess.GetData();
        // For key 0 the returned "table" only supplies the columns that NewRow needs.
        ds = accessGetData.SignUpFieldByPkId(pkId);
        DataRow dr;

        if (pkId == 0) //添加
        {
            dr = ds.Tables["table"].NewRow();
            // A field added here is always stored with IsSystem 0.
            dr["IsSystem"] = 0;

            //记录日志
            SetOperationLog("自定义表单字段设置：新增自定义表单字段", "操作成功", "新增自定义表单字段：" + txtName.Text.Trim());
        }
        else //编辑
        {
            // The log entry reads the stored name before the form values overwrite it, so it
            // records the change as old name --> new name.
            dr = ds.Tables["table"].Rows[0];

            //记录日志
            SetOperationLog("自定义表单字段设置：编辑自定义表单字段", "操作成功", "编辑自定义表单字段：" + dr["Name"].ToString() + "-->" + txtName.Text.Trim());
        }

        // The key is written as given, which is 0 for a new row. ModifyData.SignUpField then
        // stores the whole row.
        dr["PkId"] = pkId;
        dr["Name"] = txtName.Text.Trim();
        dr["Type"] = ddlType.SelectedValue;
        dr["Size"] = txtSize.Text.Trim();
        dr["ShowName"] = txtShowName.Text.Trim();
        dr["ShowType"] = ddlShowType.SelectedValue;
        dr["ShowValue"] = txtShowValue.Text.Trim();
        dr["ShowComments"] = txtShowComments.Text.Trim();
        dr["AllowNull"] = ddlAllowNull.SelectedValue;
        dr["IsOnly"] = ddlIsOnly.SelectedValue;

        //保存
        DataAccess.ModifyData accessModifyData = new DataAccess.ModifyData();
        accessModifyData.SignUpField(dr);


    }

    #endregion

    #region 判断字段名是否已存在
    /// <summary>
    /// Compares the trimmed name with cell 1 of every grid row, exactly and case-sensitively. When
    /// editing, the row whose cell 0 equals pkId is skipped, so editing key 5 named "age" does not
    /// clash with itself but does clash with any other row named "age".
    /// </summary>
    private bool CheckExistField(int pkId)
    {
        bool boo = false;
        if (pkId == 0)
        {
            foreach (DataGridItem Item in dvSignUpField.Items)
            {
                if (Item.Cells[1].Text.Trim() == txtName.Text.Trim())
                {
                    boo = true;
                    break;
                }
            }
        }
        else
        {
            foreach (DataGridItem Item in dvSignUpField.Items)
            {
                if (Item.Cells[1].Text.Trim() == txtName.Text.Trim() && Item.Cells[0].Text.Trim() != pkId.ToString())
                {
                    boo = true;
                    break;
                }
            }
        }
        return boo;

    }
    #endregion


    #region 事件

    #region 编辑与删除

    protected void dvSignUpField_ItemCommand(object source, DataGridCommandEventArgs e)
    {
        // The row key is read from cell 0, the same cell used by init.
        int pkId = Convert.ToInt32(e.Item.Cells[0].Text);

        switch (e.CommandName)
        {
            case "edit":
                editRow(pkId);
                break;
            case "del":
                delRow(pkId, e.Item.Cells[1].Text);
                // Redirecting to the same URL reloads the page as a first request, so Page_Load
                // resets the form and rebinds the grid.
                Response.Redirect(Request.Url.ToString());
                break;
        }

    }

    #endregion

    #region 删除自定义表单
    //删除自定义表单
    private void delRow(int pkId, string name)
    {
        DataAccess.DeleteData accessDeleteData = new DataAccess.DeleteData();
        accessDeleteData.SignUpField(pkId);
        init();

        //记录日志
        SetOperationLog("自定义表单字段设置：删除自定义表单字段", "操作成功", "删除自定义表单字段：" + name);
    }

    #endregion

    #region 编辑自定义表单

    /// <summary>
    /// revert runs first so leftover form values are cleared, and then the Session keys switch
    /// add_Click into update mode for this key.
    /// </summary>
    private void editRow(int pkId)
    {
        revert();
        Session["edit"] = true;
        Session["pkId"] = pkId;

        DataSet ds = new DataSet();
        DataAccess.GetData accessGetData = new DataAccess.GetData();
        ds = accessGetData.SignUpFieldByPkId(pkId);
        DataRow dr = ds.Tables["table"].Rows[0];

        txtName.Text = dr["Name"].ToString();
        ddlType.SelectedValue = dr["Type"].ToString();
        txtSize.Text = dr["Size"].ToString();
        ddlAllowNull.SelectedValue = dr["AllowNull"].ToString();
        txtShowName.Text = dr["ShowName"].ToString();
        try
        {
            // SelectedValue throws when the stored value is not among the list items. The catch
            // leaves the previous selection in place, so the row can still be edited.
            ddlShowType.SelectedValue = dr["ShowType"].ToString();
        }
        catch
        {

        }
        txtShowValue.Text = dr["ShowValue"].ToString();
        txtShowComments.Text = dr["ShowComments"].ToString();
        ddlIsOnly.SelectedValue = dr["IsOnly"].ToString();

        add.Text = "更 改";
        // The script scrolls the browser to the "buttom" anchor where the form sits.
        Page.Response.Write("<script>location=\"#buttom\"</script>");
    }

    #endregion

    //按 gb2312 编码计算字符串的字节长度
    private int GetStringLength(string str)
    {
        // gb2312 counts ASCII characters as 1 byte and Chinese characters as 2, so "ab" followed
        // by one Chinese character gives 4.
        Encoding code = Encoding.GetEncoding("gb2312");
        int strLenth = code.GetByteCount(str);
        return strLenth;
    }

    #endregion
}
