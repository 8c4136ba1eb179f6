/*
 * Builds a sign-up form for one column from field definitions in the database and saves each
 * submitted form as a new row in that column's table. Page_Load reads the packed column
 * parameters, picks the CSS name and rebuilds the GridView rows and their input controls on every
 * request, so the click handler can find each control by its field name. btnSignUp_Click reads the
 * same field list in the same order and copies each control's value into a new DataRow. It may put
 * a text watermark on an uploaded image before passing the row to ModifyData. Watermark settings
 * and upload details pass between these steps through session entries, not fields, so they are
 * shared by every request in the same session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using web.User;
using DataAccess;

namespace web.Module
{
    public class SignUp : ModuleBase
    {
        /// <summary>
        /// Set by init before any control is generated, because the image-upload icon's onclick
        /// script embeds this value; the click handler uses its own local copy instead.
        /// </summary>
        private string tableName = "";
        public string titlePic;
        public int Width;
        public int bigClassPkId;
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public int PageSize;
        public int layoutTemplateId;
        protected string topMoreInfoImageVar;
        protected string peopleCss;
        protected GridView gvSignUp;
        protected Button btnSignUp;
        protected TextBox itemParameters;

        /// <summary>
        /// This and the next four properties wrap session entries and return an empty string when
        /// the entry is missing, so callers can compare them without null checks. Unlike fields,
        /// their values outlive the request.
        /// </summary>
        private string IsAddMark
        {
            get
            {
                if (Session["IsAddMark"] != null)
                {
                    return Session["IsAddMark"].ToString();
                }
                return string.Empty;
            }
            set
            {
                Session["IsAddMark"] = value;
            }
        }

        private string AddMarkField
        {
            get
            {
                if (Session["AddMarkField"] != null)
                {
                    return Session["AddMarkField"].ToString();
                }
                return string.Empty;
            }
            set
            {
                Session["AddMarkField"] = value;
            }
        }

        private string ImageFileName
        {
            get
            {
                if (Session["ImageFileName"] != null)
                {
                    return Session["ImageFileName"].ToString();
                }
                return string.Empty;
            }
            set
            {
                Session["ImageFileName"] = value;
            }
        }

        private string FontMarkText
        {
            get
            {
                if (Session["FontMarkText"] != null)
                {
                    return Session["FontMarkText"].ToString();
                }
                return string.Empty;
            }
            set
            {
                Session["FontMarkText"] = value;
            }
        }

        private string UploadFieldName
        {
            get
            {
                if (Session["UploadFieldName"] != null)
                {
                    return Session["UploadFieldName"].ToString();
                }
                return string.Empty;
            }
            set
            {
                Session["UploadFieldName"] = value;
            }
        }
        /// <summary>
        /// Order matters: getAparams must run first, because GetCssName and init use bigClassPkId
        /// and Width. init runs on postbacks too, so the dynamic controls exist again before the
        /// click handler looks them up and view state refills them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();
            GetCssName();
            init();
        }

        //获得样式的名称
        private void GetCssName()
        {
            GetData gd = new GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);

            // The CSS name is read from column index 7 of the column's first row; a blank value
            // falls back to "news".
            peopleCss = ds.Tables[0].Rows[0][7].ToString();
            if (peopleCss.Trim() == string.Empty || peopleCss.Trim() == null)
            {
                peopleCss = "news";
            }

        }

        private void init()
        {
            gvSignUp.Width = Width;

            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.SignUpBuildFieldByBigClassId(bigClassPkId);
            // With no field definitions there is nothing to render, so the submit button is hidden
            // and no controls or validation summary are added.
            if (ds.Tables[0].Rows.Count == 0)
            {
                alert("警告：请先建立自定义表单！");
                btnSignUp.Visible = false;
                return;
            }
            // Each field row carries the same table name, so the first row's value stands for the
            // whole form.
            tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
            gvSignUp.DataSource = ds;
            gvSignUp.DataKeyNames = new string[] { "PkId" };
            gvSignUp.DataBind();
            #region 动态生成控件
            //水印设置只取本表单的图片上传项，不沿用本会话中别的表单留下的
            IsAddMark = "";
            AddMarkField = "";
            foreach (GridViewRow row in gvSignUp.Rows)
            {
                int allownull = 0;
                string fieldName = "";
                string fieldType = "";
                // The DataKey of each grid row is the field's PkId, which is used to re-read that
                // one field definition to get its full settings.
                int pkid = Convert.ToInt32(gvSignUp.DataKeys[row.RowIndex].Value.ToString());
                DataSet ds1 = new DataAccess.GetData().SignUpBuildFieldByPkId(pkid);
                DataRow dr = ds1.Tables[0].Rows[0];
                // When a form has several image-upload fields, the last one in grid order sets the
                // watermark settings.
                if (dr["ShowType"].ToString() == "图片上传")
                {
                    IsAddMark = dr["IsAddMark"].ToString();
                    AddMarkField = dr["AddMarkField"].ToString();
                }
                allownull = Convert.ToInt32(dr["AllowNull"].ToString());
                fieldName = dr["ShowName"].ToString();
                fieldType = dr["Type"].ToString();
                // Controls go into cell 1 of the grid row for this field, so the click handler can
                // read field i from grid row i.
                GenerateControl(dr["ShowType"].ToString(), dr["ShowValue"].ToString(), dr["Name"].ToString(), Convert.ToInt32(dr["Size"].ToString()), allownull, fieldName, fieldType, row);
            }
            {
                // One summary per form shows every validator in the "SignUp" group in a message
                // box rather than inline.
                ValidationSummary validSummary = new ValidationSummary();
                validSummary.ID = "valid";
                validSummary.ShowMessageBox = true;
                validSummary.ShowSummary = false;
                validSummary.ValidationGroup = "SignUp";
                gvSignUp.Controls.Add(validSummary);
            }
            #endregion
        }
        /// <summary>
        /// 根据内容类别生成控件
        /// </summary>
        private void GenerateControl(string type, string showValue, string name, int size, int allowNull, string showName, string type1, GridViewRow row)
        {
            string xx = showValue;
            // The pipe-separated pieces are used only as drop-down items; the other control types
            // use showValue whole.
            string[] zz = xx.Split('|');
            bool isAddReqControl = false;
            switch (type)
            {
                case "单行文本框":
                    TextBox txt = new TextBox();
                    txt.ID = name;
                    txt.EnableViewState = true;
                    // Width in columns is size divided by 8, raised to at least 20 and capped at
                    // 60% of Width. For example, size 400 gives 50 columns; size 100 gives 12,
                    // which is raised to 20; with Width 50 the cap is 30.
                    int columnsNo = (int)(size / 8.0);
                    if (columnsNo < 20)
                    {
                        columnsNo = 20;
                    }
                    else if (columnsNo > Convert.ToInt32(Width * 0.6))
                    {
                        columnsNo = Convert.ToInt32(Width * 0.6);
                    }
                    txt.Columns = columnsNo;
                    txt.Text = showValue;
                    row.Cells[1].Controls.Add(txt);
                    // A field that does not allow null gets a required validator; the red asterisk
                    // is added at the end of the method.
                    if (allowNull == 0)
                    {
                        isAddReqControl = true;
                        RequiredFieldValidator rqf = new RequiredFieldValidator();
                        rqf.ID = "require" + name;
                        rqf.ErrorMessage = "“" + showName + "”不能为空！";
                        rqf.Display = ValidatorDisplay.None;
                        rqf.ControlToValidate = name;
                        rqf.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(rqf);
                    }
                    // An "int" field type limits input to whole numbers between -999999999 and
                    // 999999999.
                    if (type1.ToLower() == "int")
                    {
                        RangeValidator range = new RangeValidator();
                        range.ID = "range" + name;
                        range.ErrorMessage = "“" + showName + "”只能为数字！";
                        range.Display = ValidatorDisplay.None;
                        range.ControlToValidate = name;
                        range.Type = ValidationDataType.Integer;
                        range.MinimumValue = "-999999999";
                        range.MaximumValue = "999999999";
                        range.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(range);
                    }
                    break;
                case "多行文本框":
                    TextBox txt1 = new TextBox();
                    txt1.ID = name;
                    // Multi-line boxes divide size by a further 3, so size 960 gives 40 columns,
                    // with the same floor of 20 and cap of 60% of Width.
                    int columnsNo1 = (int)(size / 8.0 / 3.0);
                    if (columnsNo1 < 20)
                    {
                        columnsNo1 = 20;
                    }
                    else if (columnsNo1 > Convert.ToInt32(Width * 0.6))
                    {
                        columnsNo1 = Convert.ToInt32(Width * 0.6);
                    }
                    txt1.Columns = columnsNo1;
                    txt1.Text = showValue;
                    txt1.TextMode = TextBoxMode.MultiLine;
                    // Rows is 0, so the fixed 80-pixel Height sets the visible size of the box.
                    txt1.Rows = 0;
                    txt1.Height = 80;
                    row.Cells[1].Controls.Add(txt1);
                    if (allowNull == 0)
                    {
                        isAddReqControl = true;
                        RequiredFieldValidator rqf = new RequiredFieldValidator();
                        rqf.ID = "require" + name;
                        rqf.ErrorMessage = "“" + showName + "”不能为空！";
                        rqf.Display = ValidatorDisplay.None;
                        rqf.ControlToValidate = name;
                        rqf.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(rqf);
                    }
                    if (type1.ToLower() == "int")
                    {
                        RangeValidator range = new RangeValidator();
                        range.ID = "range" + name;
                        range.ErrorMessage = "“" + showName + "”只能为数字！";
                        range.Display = ValidatorDisplay.None;
                        range.ControlToValidate = name;
                        range.Type = ValidationDataType.Integer;
                        range.MinimumValue = "-999999999";
                        range.MaximumValue = "999999999";
                        range.ValidationGroup = "SignUp";
                        row.Cells[1].Controls.Add(range);
                    }
                    break;
                case "下拉框":
                    DropDownList dw = new DropDownList();
                    dw.ID = name;
                    // Each item uses the same string for its text and its value, so the saved
                    // value is the displayed text.
                    for (int i = 0; i < zz.Length; i++)
                    {
                        dw.Items.Add(new ListItem(zz[i], zz[i]));
                    }
                    dw.SelectedIndex = -1;
                    row.Cells[1].Controls.Add(dw);
                    break;
                case "多选框":
                    CheckBox ckb = new CheckBox();
                    ckb.ID = name;
                    ckb.Text = showValue;
                    row.Cells[1].Controls.Add(ckb);
                    break;
                case "图片上传":
                    TextBox txt2 = new TextBox();
                    txt2.ID = name;
                    txt2.Columns = (int)(size / 8.0);
                    Label labFlex = new Label();
                    labFlex.ID = "lb" + name;
                    // The icon calls the client-side openWin with the table name and the grid
                    // row's client ID; the picked file name goes into the text box next to it.
                    labFlex.Text = " <IMG onclick=\"openWin('" + tableName + "', '" + row.ClientID + "')\" alt='点击上传图片' src=\"" + PathPrefix + "/editor/buttonimage/img.gif\" align=\"absmiddle\">";
                    row.Cells[1].Controls.Add(txt2);
                    row.Cells[1].Controls.Add(labFlex);
                    if (allowNull == 0)
                    {
                        isAddReqControl = true;
                        RequiredFieldValidator rqf = new RequiredFieldValidator();
                        rqf.ID = "require" + name;
                        rqf.ErrorMessage = "“" + showName + "”不能为空！";
                        rqf.Display = ValidatorDisplay.None;
                        rqf.ControlToValidate = name;
                        // This validator's group is "SignUp_" followed by the column id.
                        rqf.ValidationGroup = "SignUp_" + bigClassPkId;
                        row.Cells[1].Controls.Add(rqf);
                    }
                    break;
            }
            // The red asterisk is shown only for fields that received a required validator.
            if (isAddReqControl)
            {
                Label labLex = new Label();
                labLex.Text = "*";
                labLex.ForeColor = System.Drawing.Color.Red;
                row.Cells[1].Controls.Add(labLex);
            }
        }
        /// <summary>
        /// 获取传入栏目的参数
        /// </summary>
        private void getAparams()
        {
            // itemParameters holds "key=value" pairs joined by '@'. Only the part after the first
            // '=' is kept, and keys are ignored, so meaning depends on position alone. Every
            // segment must contain '=', and at least 15 segments are needed because index 14 is
            // read; otherwise an IndexOutOfRangeException is thrown.
            string wg = itemParameters.Text.Trim();
            string[] ah = wg.Split('@');
            int ai = ah.Length;
            string[] aj = new string[ai];
            string[] ak = new string[ai];
            for (int i = 0; i < ah.Length; i++)
            {
                #region
                string item = ah[i];
                string[] itea = item.Split('=');
                aj[i] = itea[0];
                ak[i] = itea[1];
                #endregion
            }
            // Positions 0, 1, 2, 3, 6 and 7 must be integers, or Convert.ToInt32 throws a
            // FormatException.
            Width = Convert.ToInt32(ak[0]);
            bigClassPkId = Convert.ToInt32(ak[1]);//大栏目ID
            num = Convert.ToInt32(ak[2]);//显示多少条记录
            layoutTemplateId = Convert.ToInt32(ak[3]);
            flagPic = ak[4];
            BgPic = ak[5];//背景图片
            CurrentPage = Convert.ToInt32(ak[6]);//当前页
            PageSize = Convert.ToInt32(ak[7]);//每页多少条
            topMoreInfoImageVar = ak[14];
        }

        /// <summary>
        /// Runs after Page_Load has rebuilt the controls. It re-reads the field list with the same
        /// query init used, so row i of that list matches grid row i.
        /// </summary>
        protected void btnSignUp_Click(object sender, EventArgs e)
        {
            string tableName = "";
            //获取传入的参数
            getAparams();
            //获取注册表的名称
            GetData gd = new GetData();
            DataSet ds = gd.SignUpBuildFieldByBigClassId(bigClassPkId);
            tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
            // This query is used only for its table schema: NewRow gives a row with the sign-up
            // table's columns. The row is passed to ModifyData and never added to this table.
            DataSet dsnew = new GetData().SignUpTableByPkId(0, tableName);
            DataRow dr = dsnew.Tables[0].NewRow();
            //1.获取控件的值
            int i = 0;//得到对应的行数
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                string name = row["Name"].ToString();
                string type = row["Type"].ToString();//a1=varchar,a2=int
                string showType = row["ShowType"].ToString();
                string showName = row["ShowName"].ToString();
                int allowNull = Convert.ToInt32(row["AllowNull"].ToString());
                int isOnly = Convert.ToInt32(row["IsOnly"].ToString());
                switch (showType)
                {
                    case "多行文本框":
                    case "单行文本框":
                        // FindControl works because GenerateControl set the control's ID to the
                        // field's Name.
                        TextBox text = (TextBox)gvSignUp.Rows[i].FindControl(name);
                        if (allowNull != 1 && text.Text.Trim() == string.Empty)
                        {
                            alert(showName + "不能为空！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                            break;
                        }
                        //判断是否有唯一约束
                        if (type.ToLower() == "varchar"&&isOnly==1)
                        {
                            // A varchar field marked as unique is rejected when any existing row
                            // already holds the trimmed value.
                            if (IsExistFiledValue(tableName, name, text.Text.Trim()))
                            {
                                alert(showName + "输入已经存在！");
                                Response.Write("<script>history.back()</script>");
                                Response.End();
                                break;
                            }
                            try
                            {
                                dr[name] = text.Text.Trim();
                                // The field whose name matches the form's watermark field,
                                // compared without regard to case, supplies the watermark text.
                                if (name.ToLower() == AddMarkField.ToLower())
                                {
                                    FontMarkText = text.Text.Trim();
                                }
                            }
                            catch
                            {
                                alert(showName + "所填数据类型不正确！");
                                Response.Write("<script>history.back()</script>");
                                Response.End();
                                break;
                            }
                            break;
                        }
                        try
                        {
                            dr[name] = text.Text.Trim();
                            if (name.ToLower() == AddMarkField.ToLower())
                            {
                                FontMarkText = text.Text.Trim();
                            }
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                        }
                        break;
                    case "下拉框":
                        DropDownList drop = (DropDownList)gvSignUp.Rows[i].FindControl(name);
                        if (allowNull != 1 && drop.SelectedValue.Trim() == string.Empty)
                        {
                            alert(showName + "不能为空！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                            break;
                        }
                        try
                        {
                            dr[name] = drop.SelectedValue.Trim();
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                        }
                        break;
                    case "多选框":
                        CheckBox ckb = (CheckBox)gvSignUp.Rows[i].FindControl(name);
                        try
                        {
                            // A check box is stored as one of two fixed text values, depending on
                            // whether it is checked.
                            dr[name] = ckb.Checked ? "是" : "否";
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                        }
                        break;
                    case "图片上传":
                        TextBox image = (TextBox)gvSignUp.Rows[i].FindControl(name);
                        if (allowNull != 1 && image.Text.Trim() == string.Empty)
                        {
                            alert(showName + "不能为空！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                            break;
                        }
                        try
                        {
                            dr[name] = image.Text.Trim();
                            // The file name and field name are kept in the session so the
                            // watermark step below can find the image and write back its result.
                            ImageFileName = image.Text.Trim();
                            UploadFieldName = name;
                        }
                        catch
                        {
                            alert(showName + "所填数据类型不正确！");
                            Response.Write("<script>history.back()</script>");
                            Response.End();
                        }
                        break;
                }
                i++;
            }
            // PkId is set to 0 before saving and is not read from any control.
            dr["PkId"] = 0;

            Session["fileNames"] = "";
            //2.添加数据
            try
            {
                string imageDir = "";
                // IsAddMark comes from the form's image-upload field as set during init; "1" turns
                // on the watermark.
                if (IsAddMark == "1")//是否打水印
                {
                    AddFontMark addFontMark = new AddFontMark(tableName, FontMarkText, ImageFileName);
                    imageDir = addFontMark.AddMark();
                }
                // A non-empty path from AddMark replaces the stored image value, so the row points
                // to the watermarked file.
                if (imageDir != "")
                {
                    dr[UploadFieldName] = imageDir;
                }
                ModifyData md = new ModifyData();
                md.SignUpTable(dr, tableName);
                alert("提交成功！");
                Response.Write("<script>location.href='" + EncodeJsString(Request.Url.ToString()) + "'</script>");
            }
            catch
            {
                alert("提交失败，请联系管理员！");
                Response.Write("<script>history.back()</script>");
            }
            // Response.End sits outside the try block, so the ThreadAbortException it raises is
            // not caught by the failure branch above and cannot report a failed submit.
            Response.End();
        }
        /// <summary>
        /// 转义用于脚本字符串中的文本
        /// </summary>
        private static string EncodeJsString(string value)
        {
            // Backslashes are doubled first so the backslashes added later are not escaped again.
            // For example, a'b becomes a\'b. Angle brackets become \x3c and \x3e so the text
            // cannot close the script tag, and U+2028 and U+2029 are escaped because they end a
            // JavaScript string literal.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        }
        /// <summary>
        /// 判断某一字段上传的值是否存在
        /// </summary>
        private bool IsExistFiledValue(string tableName, string fieldName, string fieldValue)
        {
            bool isExist = false;
            // The result is true as soon as the lookup returns any row for the given table, field
            // and value.
            DataSet ds = new GetData().SignUpTableByStringField(tableName, fieldName, fieldValue);
            if (ds.Tables[0].Rows.Count == 0)
            {
                isExist = false;
            }
            else
            {
                isExist = true;
            }
            return isExist;
        }
    }
}
