/*
 * Edits the field definitions of a custom sign-up form tied to one big class and can generate the
 * form's table from them. CheckSignUpRelation resolves, creating it when missing, the table name
 * for the class into the tableName field, which the grid, the select dialog and the generator
 * need; the field is not kept between requests, so each path that uses it calls
 * CheckSignUpRelation first. Edit mode lives in the session keys "edit" and "pkId": editRow sets
 * them and revert clears them. add_Click validates the display type against the field type and
 * size, then saves only in edit mode.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
	/// <summary>
	/// manageSignUp 的摘要说明。
	/// </summary>
    public class manageSignUp : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm newsMange;        
        protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataList menuNav;
        protected System.Web.UI.WebControls.HyperLink hltable;
        protected System.Web.UI.WebControls.HyperLink hlSignUpTable;
        protected System.Web.UI.WebControls.DataGrid linkGrid;
        protected System.Web.UI.HtmlControls.HtmlTableRow trEdit;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.DropDownList ddlType;
        protected System.Web.UI.WebControls.TextBox txtSize;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.DropDownList ddlAllowNull;
        protected System.Web.UI.WebControls.DropDownList ddlIsOnly;
        protected System.Web.UI.WebControls.TextBox txtShowName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.DropDownList ddlShowType;
        protected System.Web.UI.WebControls.Label lbIsAddMark;
        protected System.Web.UI.WebControls.DropDownList ddlIsAddMark;
        protected System.Web.UI.WebControls.Label lbMarkField;
        protected System.Web.UI.WebControls.DropDownList ddlMarkField;
        protected System.Web.UI.WebControls.TextBox txtShowValue;
        protected System.Web.UI.WebControls.TextBox txtShowComments;
        protected System.Web.UI.WebControls.Button add;
        protected System.Web.UI.WebControls.Button btnSelect;
        protected System.Web.UI.WebControls.Button btnGenerate;
        #region 参数

        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Set only by CheckSignUpRelation; it is null on a postback until that method runs again.
        /// </summary>
        private string tableName;
        private bool canManage;
        #endregion
        #region event handle

        /// <summary>
        /// 页面load事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            ret = Request.Url.ToString();
            authorizationUser(menuId, ref canManage);
            delRubbishFiles();
            if (!IsPostBack)
            {
                // Set only on the first request; view state keeps the state on postbacks.
                add.Enabled = canManage;
                //根据传参显示类别
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    // Must run before linkGridDataBind, which loads the fields by tableName.
                    CheckSignUpRelation();
                    linkGridDataBind();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }

            }
        }
        protected void linkGrid_ItemCommand1(object source, DataGridCommandEventArgs e)
        {
            // Grid layout used here: cell 0 is the field key, cell 1 its name, cell 10 the system
            // flag (1 for a system field).
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);       //PkId
            int isSystem = Convert.ToInt32(e.Item.Cells[10].Text.Trim());   //IsSystem
            switch (e.CommandName)
            {
                case "edit":
                    trEdit.Visible = true;
                    editRow(pkId, isSystem);
                    break;
                case "del":
                    delRow(pkId, e.Item.Cells[1].Text);
                    // delRow redirects by itself when the user has rights; this line also reloads
                    // the page when it returns early.
                    Response.Redirect(Request.Url.ToString());
                    break;
            }
        }
        /// <summary>
        /// 生成表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnGenerate_Click(object sender, System.EventArgs e)
        {
            // Without rights the button does nothing and shows no message.
            if (!canManage)
            {
                return;
            }
            // Re-resolves tableName, which is not kept from the earlier request.
            CheckSignUpRelation();
            SignUpBuild signUpBuild = new SignUpBuild(tableName);
            bool isSucceed = signUpBuild.BuildSignUpTable();
            if (isSucceed)
            {
                alert("自定义表单生成成功！");
                SetOperationLog("自定义表单管理：生成自定义表单", "操作成功", "");
            }
            else
            {
                alert("自定义表单生成失败！");
                SetOperationLog("自定义表单管理：生成自定义表单", "操作失败", "");
            }
        }
        /// <summary>
        /// 添加行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void add_Click(object sender, System.EventArgs e)
        {
            // A multi-choice field must be varchar with size at least 2; a size of 1 is rejected.
            // A non-numeric size makes Convert.ToInt32 throw.
            if (ddlShowType.SelectedValue == "多选框")
            {
                if (ddlType.SelectedValue.ToLower() != "varchar")
                {
                    alert("当显示类型为“选择框”时，字段类型必须为“文本型”");
                    return;
                }
                else
                {
                    if (2 > Convert.ToInt32(txtSize.Text.Trim()))
                    {
                        alert("当显示类型为“选择框”时，字段大小必须大于2");
                        return;
                    }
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
                    // Options are separated by '|' and the size must hold the longest one in
                    // GB2312 bytes. Example: "男|女|其他" gives lengths 2, 2 and 4, so count is 4 and
                    // a size of 3 is rejected.
                    string tmpValue = txtShowValue.Text;
                    string[] tmpStrings = tmpValue.Split(new char[] { '|' });
                    int count = 0;
                    foreach (string tmpString in tmpStrings)
                    {
                        if (GetStringLength(tmpString) > count)
                        {
                            count = GetStringLength(tmpString);
                        }
                    }
                    if (count > Convert.ToInt32(txtSize.Text.Trim()))
                    {
                        alert("字段大小必须大于等于" + count);
                        return;
                    }
                }
            }
            // Outside edit mode no row is saved; the form is only reset and the page reloaded.
            if (Convert.ToBoolean(Session["edit"]))
            {
                saveRow(Convert.ToInt32(Session["pkId"]));
            }
            // Clears the session edit state before the reload so the next request starts in
            // non-edit mode.
            revert();
            // Reloads by client script; the URL is encoded as a JavaScript string literal.
            Response.Write("<script>location='" + HttpUtility.JavaScriptStringEncode(Request.Url.ToString()) + "'</script>");
        }
        #endregion

        #region function
        /// <summary>
        /// 绑定自定义表单的表格数据
        /// </summary>
        private void  linkGridDataBind()
        {
            // bigClassId is placed first and menuId second because the properties read the query
            // string by position.
            hlSignUpTable.NavigateUrl = PathPrefix + "user/ManageSignUpTable.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
            hltable.NavigateUrl = PathPrefix + "user/ManageSignUp.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
            // Passes the table name and ids to a client function; returning false stops the button
            // from posting back.
            btnSelect.Attributes["onclick"] = "javascript:SelectSignUpField(\"" + this.tableName + "\", " + bigClassId + ", " + menuId + ");return false;";
            confirm(btnGenerate,"警告：对自定义表单字段的新增或修改，都可能导致原有自定义表单数据的破坏！\\r\\n\\r\\n如想继续，请按“确定”\\r\\n如想放弃，请按“取消”");

            DataSet ds = new DataSet();
            DataAccess.GetData myData = new DataAccess.GetData();
            ds = myData.SignUpBuildFieldByTableName(tableName);
            linkGrid.DataSource = ds;
            linkGrid.DataBind();

            LinkButton btnEdit;
            LinkButton btnDel;
            LinkButton btnView;
            //初始化操作链接（编辑，删除）中功能点权限
            foreach (DataGridItem selectItem in linkGrid.Items)
            {
                btnEdit = (LinkButton)selectItem.FindControl("btnEdit");
                btnDel = (LinkButton)selectItem.FindControl("btnDel");
                btnView = (LinkButton)selectItem.FindControl("btnView");
                // The popup gets the field key from cell 0.
                btnView.Attributes["onclick"] = "javascript:window.open('FieldView.aspx?PkId=" + selectItem.Cells[0].Text + "','','width=400,height=350,scrollbars=yes');return false;";
                // Type codes are shown as Chinese labels; an unknown code keeps its raw text.
                switch (selectItem.Cells[2].Text.Trim())
                {
                    case "varchar":
                        selectItem.Cells[2].Text = "文本型";
                        break;
                    case "int":
                        selectItem.Cells[2].Text = "数字型";
                        break;
                    case "datetime":
                        selectItem.Cells[2].Text = "日期型";
                        break;
                }
                // Cells 6 to 8 hold 0/1 flags shown as 否/是; other values are left as they are.
                switch (selectItem.Cells[6].Text.Trim())
                {
                    case "0":
                        selectItem.Cells[6].Text = "否";
                        break;
                    case "1":
                        selectItem.Cells[6].Text = "是";
                        break;
                }
                switch (selectItem.Cells[7].Text.Trim())
                {
                    case "0":
                        selectItem.Cells[7].Text = "否";
                        break;
                    case "1":
                        selectItem.Cells[7].Text = "是";
                        break;
                }
                switch (selectItem.Cells[8].Text.Trim())
                {
                    case "0":
                        selectItem.Cells[8].Text = "否";
                        break;
                    case "1":
                        selectItem.Cells[8].Text = "是";
                        break;
                }
                btnEdit.Enabled = canManage;
                btnDel.Enabled = canManage;
                if (btnDel.Enabled)
                {
                    // The delete confirmation is attached only when the user may delete.
                    confirm(btnDel, "你确定要删除“" + selectItem.Cells[1].Text + "”字段吗？");
                }
            }
        }
        /// <summary>
        /// 检查自定义表单是否存在，若不存在则新建
        /// </summary>
        private void CheckSignUpRelation()
        {
            // With no relation row, one is inserted with PkId 0 marking it new and the table name
            // "SignUp_" plus the id, so big class 12 gets "SignUp_12".
            DataSet ds = new DataAccess.GetData().SignUpRelationByBigClassId(bigClassId);
            if (ds.Tables[0].Rows.Count == 0)
            {
                DataRow insertRow = ds.Tables[0].NewRow();
                insertRow["PkId"] = 0;
                insertRow["BigClassId"] = bigClassId;
                insertRow["TableName"] = "SignUp_" + bigClassId.ToString();
                new DataAccess.ModifyData().SignUpRelation(insertRow);
                // The name is taken from the inserted row itself, not read back from storage.
                tableName = insertRow["TableName"].ToString();
            }
            else
            {
                tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
            }
        }
        /// <summary>
        /// 以递归的方式获取目录栏目
        /// </summary>
        /// <param name="pkId"></param>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            int PkId;
            DataAccess.GetData myData = new DataAccess.GetData();
            // Same as the other management pages: column 1 is the parent id and column 2 the name;
            // recursion stops at parent 0 and menuSet holds at most 20 names.
            ds = myData.MenuByPkId(pkId, 1000000);
            PkId = (Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString()));
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
            if (PkId == 0)
            {
                return;
            }
            else
            {
                menuNum++;
            }
            this.menuNavBuild(PkId);
        }
        /// <summary>
        /// 绑定目录栏目
        /// </summary>
        private void menuNavDataBind()
        {
            int i = 0;
            menuSet = new string[20];
            menuNavBuild(menuId);
            // Reverses the chain so the breadcrumb reads from the root down to the current menu.
            string[] tmpMenuSet = new string[menuNum + 1];
            for (i = 0; i < (menuNum + 1); i++)
            {
                tmpMenuSet[i] = menuSet[menuNum - i];
            }
            this.menuNav.DataSource = tmpMenuSet;
            menuNav.DataBind();
            i = 0;
            foreach (DataListItem tmpDataListItem in menuNav.Items)
            {
                Label menuTmp = (Label)tmpDataListItem.FindControl("menuName");
                menuTmp.Text = tmpMenuSet[i];
                i++;
            }
        }
        /// <summary>
        /// 删除行
        /// </summary>
        /// <param name="pkId">行键</param>
        /// <param name="name">栏目名称</param>
        private void delRow(int pkId, string name)
        {
            if (!canManage)
            {
                return;
            }
            DataAccess.DeleteData myData = new DataAccess.DeleteData();
            myData.SignUpBuildFieldByPkId(pkId);
            SetOperationLog("自定义表单管理：删除字段", "操作成功", "删除字段：" + name);
            // Redirecting ends the request, so code after the call in the caller does not run on
            // this path.
            Response.Redirect(Request.Url.ToString());
        }
        /// <summary>
        /// 编辑行
        /// </summary>
        /// <param name="pkId">行键</param>
        /// <param name="isSystem">是否系统行</param>
        private void editRow(int pkId, int isSystem)
        {
            // revert clears the form first, and then edit mode is switched on for this key;
            // add_Click later reads these session values.
            revert();
            Session["edit"] = true;
            Session["pkId"] = pkId;
            DataSet ds = new DataSet();
            DataAccess.GetData myData = new DataAccess.GetData();
            ds = myData.SignUpBuildFieldByPkId(pkId);
            DataRow editRow = ds.Tables["table"].Rows[0];
            // The image-upload option is appended so the later SelectedValue assignment can find
            // it, and the watermark controls are shown and filled.
            if (editRow["ShowType"].ToString() == "图片上传")
            {
                this.initControl();
                ddlShowType.Items.Add(new ListItem("图片上传", "图片上传"));
                try
                {
                    // Setting SelectedValue to a value not in the list throws; the catch clears
                    // the selection instead.
                    ddlIsAddMark.SelectedValue = editRow["IsAddMark"].ToString();
                }
                catch
                {
                    ddlIsAddMark.SelectedIndex = -1;
                }
                try
                {
                    ddlMarkField.SelectedValue = editRow["AddMarkField"].ToString();
                }
                catch
                {
                    ddlMarkField.SelectedIndex = -1;
                }
            }
            this.txtName.Text = editRow["Name"].ToString();
            // These lists are set without a catch, so a stored value missing from a list throws
            // here.
            this.ddlType.SelectedValue = editRow["Type"].ToString();
            this.txtSize.Text = editRow["Size"].ToString();
            this.ddlAllowNull.SelectedValue = editRow["AllowNull"].ToString();
            this.txtShowName.Text = editRow["ShowName"].ToString();
            // An unknown display type leaves the previous selection in place.
            try
            {
                this.ddlShowType.SelectedValue = editRow["ShowType"].ToString();
            }
            catch
            {
            }
            this.txtShowValue.Text = editRow["ShowValue"].ToString();
            this.txtShowComments.Text = editRow["ShowComments"].ToString();
            this.ddlIsOnly.SelectedValue = editRow["IsOnly"].ToString();
            // System fields lock the name, type and display type; txtSize is not touched in that
            // branch and keeps its earlier state. The name is disabled in both branches.
            if (isSystem == 1)
            {
                this.txtName.Enabled = false;
                this.ddlType.Enabled = false;
                this.ddlShowType.Enabled = false;
            }
            else
            {
                this.txtName.Enabled = false;
                this.ddlType.Enabled = true;
                this.txtSize.Enabled = true;
                this.ddlShowType.Enabled = true;
            }
            // Scrolls the page to the "buttom" anchor, where the edit row is.
            this.Page.Response.Write("<script>location=\"#buttom\"</script>");//跳到编辑行
        }
        /// <summary>
        /// 初始化下拉列表框
        /// </summary>
        private void initControl()
        {
            this.CheckSignUpRelation();
            this.lbIsAddMark.Visible = true;
            this.lbMarkField.Visible = true;
            this.ddlIsAddMark.Visible = true;
            this.ddlMarkField.Visible = true;
            // Only single-line and multi-line text fields are offered as watermark sources, shown
            // by ShowName with Name as the value.
            DataSet ds = new DataAccess.GetData().SignUpBuildFieldByTableName(tableName);
            DataView dv = ds.Tables[0].DefaultView;
            dv.RowFilter = "ShowType = '单行文本框' or ShowType = '多行文本框'";
            this.ddlMarkField.DataSource = dv;
            this.ddlMarkField.DataTextField = "ShowName";
            this.ddlMarkField.DataValueField = "Name";
            this.ddlMarkField.DataBind();
        }
        /// <summary>
        /// 还原
        /// </summary>
        private void revert()
        {
            // Resets session edit mode and empties the text fields; the dropdowns keep their
            // selections.
            Session["edit"] = false;
            Session["pkId"] = 0;
            this.txtName.ReadOnly = true;
            this.txtName.Text = "";
            this.txtSize.Text = "";
            this.txtShowName.Text = "";
            this.txtShowComments.Text = "";
            this.txtShowValue.Text = "";
        }
        /// <summary>
        /// 保存修改
        /// </summary>
        /// <param name="pkId">父键</param>
        private void saveRow(int pkId)
        {
            // A duplicate name aborts the save with an alert, and add_Click still resets the form
            // and reloads.
            if (CheckExistField(pkId))
            {
                alert("名称为“" + txtName.Text.Trim() + "”的字段名已经存在，请重新命名！");
                return;
            }
            DataSet ds = new DataSet();
            DataAccess.GetData myData = new DataAccess.GetData();
            ds = myData.SignUpBuildFieldByPkId(pkId);
            DataRow data = ds.Tables["table"].Rows[0];
            data["PkId"] = pkId;
            data["Name"] = this.txtName.Text.Trim();
            data["Type"] = this.ddlType.SelectedValue;
            data["Size"] = this.txtSize.Text.Trim();
            data["ShowName"] = this.txtShowName.Text.Trim();
            data["ShowType"] = this.ddlShowType.SelectedValue;
            data["ShowValue"] = this.txtShowValue.Text.Trim();
            data["ShowComments"] = this.txtShowComments.Text.Trim();
            data["AllowNull"] = this.ddlAllowNull.SelectedValue;
            data["IsOnly"] = this.ddlIsOnly.SelectedValue;
            // The watermark values are saved from the dropdowns even when those controls are
            // hidden.
            data["IsAddMark"] = this.ddlIsAddMark.SelectedValue;
            data["AddMarkField"] = this.ddlMarkField.SelectedValue;
            DataAccess.ModifyData myData1 = new DataAccess.ModifyData();
            SetOperationLog("自定义表单管理：编辑字段", "操作成功", "编辑字段：" + txtName.Text);
            myData1.SignUpBuildField(data);

        }
        /// <summary>
        /// 检查自定义表单字段是否存尽在
        /// </summary>
        /// <param name="pkId">字段Id</param>
        /// <returns></returns>
        private bool CheckExistField(int pkId)
        {
            // Compares against the grid rows of this request, which come from view state on a
            // postback. With pkId 0 any match counts; otherwise the field's own row is skipped, so
            // renaming field 5 to its own name "phone" is not a duplicate.
            bool isExisted = false;
            if (pkId == 0)
            {
                foreach (DataGridItem eachItem in linkGrid.Items)
                {
                    if (eachItem.Cells[1].Text.Trim() == this.txtName.Text.Trim())
                    {
                        isExisted = true;
                        break;
                    }
                }
            }
            else
            {
                foreach (DataGridItem eachItem in linkGrid.Items)
                {
                    if ((eachItem.Cells[1].Text.Trim() == this.txtName.Text.Trim()) && (eachItem.Cells[0].Text.Trim() != pkId.ToString()))
                    {
                        isExisted = true;
                        break;
                    }
                }
            }
            return isExisted;
        }
        /// <summary>
        /// 获取一个字符串的ASIIC码长度（一个中文算两个ASIIC码）
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int GetStringLength(string str)
        {
            // GB2312 counts each Chinese character as 2 bytes and each ASCII character as 1, so
            // "其他" gives 4 and "ab" gives 2.
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("gb2312");
            int byteCount = enc.GetByteCount(str);
            return byteCount;
        }
        #endregion

		#region Property
		protected int bigClassId
		{
			get
			{
				// Read by position like the page's other id: exactly two query values are needed,
				// otherwise 0.
				if (Request.QueryString.Count == 2)
				{
					return Convert.ToInt32(Request.QueryString[0]);
				}
				return 0;
			}
		}

		protected int menuId
		{
			get
			{
				if (Request.QueryString.Count == 2)
				{
					return Convert.ToInt32(Request.QueryString[1]);
				}
				return 0;
			}
		}
		#endregion
    }
}
