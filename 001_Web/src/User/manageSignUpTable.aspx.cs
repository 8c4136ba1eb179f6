/*
 * Back-office page that lists, deletes, exports and zips the records of the custom sign-up form
 * bound to one big class. The big class and menu ids come from the first two query-string values,
 * by position. On first load the menu breadcrumb is bound, and CheckSignUpRelation finds or
 * creates the form's table name in the tableName field. The grid is then bound and paged.
 * Postbacks do not rerun that setup, so every button handler calls CheckSignUpRelation first to
 * get tableName back.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess;
using System.IO;
using System.Text.RegularExpressions;

namespace web.User
{
    public class manageSignUpTable : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected web.Module.menuout MenuBack1;
        protected System.Web.UI.WebControls.DataList menuNav;
        protected System.Web.UI.WebControls.HyperLink hlSignUpTable;
        protected System.Web.UI.WebControls.HyperLink hltable;
        protected System.Web.UI.WebControls.DataGrid dgSignUp;
        protected System.Web.UI.WebControls.Label showpage;
        
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnExport;
        protected System.Web.UI.WebControls.Button btnZipFile;
        protected System.Web.UI.WebControls.Button btnCancel;

        /// <summary>
        /// Only slot 0 is filled here, with the current request URL.
        /// </summary>
        protected string[] pageUrl = new string[8];
        /// <summary>
        /// Menu names from the current menu up to the root, filled by menuNavBuild; menuNum is the
        /// index of the last one.
        /// </summary>
        protected string[] menuSet;
        protected int menuNum = 0;
        public DataView dv;
        /// <summary>
        /// Empty until CheckSignUpRelation runs on the request that needs it.
        /// </summary>
        private string tableName = ""; //自定义表单表名
        private int recordCount = 0;

        /// <summary>
        /// Set by authorizationUser through ref and used to enable the three action buttons.
        /// </summary>
        private bool canManage;//是否可以管理自已添加的内容


        #region - 页面加载 Page_Load -
        protected void Page_Load(object sender, System.EventArgs e)
        {
            pageUrl[0] = Request.Url.ToString();
            // The permission check and the rubbish-file cleanup run on every request, postbacks
            // included.
            authorizationUser(menuId, ref canManage);//用户菜单权限验证
            this.delRubbishFiles();
            if (!IsPostBack)
            {
                btnSave.Enabled = canManage;
                btnExport.Enabled = canManage;
                btnZipFile.Enabled = canManage;
                // bigClassId is 0 when the query string lacks it or it does not parse, and the
                // page then redirects to the info list.
                if (this.bigClassId != 0)
                {
                    menuNavDataBind();
                    // Must run before linkGridDataBind, which reads tableName; linkGridDataBind in
                    // turn fills recordCount for the pager.
                    CheckSignUpRelation();//自定义表名称是否已存在
                    initControl();
                    this.linkGridDataBind();
                    this.turnOverPage(currentPageIndex, recordCount, pageSize, currentUrl, showpage);
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }
            }
        }
        #endregion


        #region - 实现DataGrid数据绑定方法 -
        private void linkGridDataBind()
        {
            hlSignUpTable.NavigateUrl = PathPrefix + "user/ManageSignUp.aspx?bigClassId=" + bigClassId + "&menuId=" + this.menuId;

            hltable.NavigateUrl = PathPrefix + "user/ManageSignUpTable.aspx?bigClassId=" + bigClassId + "&menuId=" + this.menuId;

            System.Data.DataSet ds = new System.Data.DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            try
            {
                // Any failure here shows the warning and leaves the grid unbound.
                ds = getData.SignUpTableByAll(currentPageIndex, pageSize, tableName, ref recordCount);
            }
            catch
            {
                alert("警告：请先建立自定义表单！");
                return;
            }
            DataTable dt = ds.Tables[0];
            // Every column except pkid is renamed to its display name. A name with no field
            // definition throws in ReturnFiledName, and the page then alerts, steps back in
            // history and ends the response.
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.ColumnName.ToLower().Equals("pkid") == false)
                {
                    try
                    {
                        dc.ColumnName = ReturnFiledName(dc.ColumnName);
                    }
                    catch
                    {
                        alert("数据表字段不对应，如果该自定义表单有增删字段，则请重新点击“生成自定义表单”按钮！");
                        Response.Write("<script>history.back()</script>");
                        Response.End();
                    }
                }
            }
            int ColumnCount = dt.Columns.Count;
            int n = 7;//下面for循环，如果从5算起这里要改成5

            // Keeps only the first seven columns. Removing at the fixed index 7 shifts the next
            // column into that slot, so 10 columns need 3 removals and leave columns 0 to 6.
            for (int k = 7; k < ColumnCount; k++)
            {
                dt.Columns.RemoveAt(n);
            }
            dgSignUp.DataSource = dt;
            dgSignUp.DataBind();

            foreach (DataGridItem dgi in dgSignUp.Items)
            {
                LinkButton viewLink = (LinkButton)dgi.FindControl("btnView");
                int pkId = System.Convert.ToInt32(dgSignUp.DataKeys[dgi.ItemIndex].ToString());
                // The button opens the record detail in a popup, and returning false stops the
                // postback.
                viewLink.Attributes["onclick"] = "javascript:window.open('SignUpTableRecordDetail.aspx?pkId=" + pkId +
                    "&tableName=" + tableName + "&bigClassId=" + bigClassId + "','','width=400,height=330,scrollbars=yes');return false;";

                int i = 0;

                foreach (TableCell tc in dgi.Cells)
                {
                    // The first cell is passed over; i changes only here, so every later cell is
                    // processed.
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }
                    string Value = tc.Text;
                    // ASP.NET writes "&nbsp;" into empty cells. It is left unencoded so it still
                    // renders as a blank, not as literal text.
                    if (Value != "&nbsp;")
                    {
                        Value = Server.HtmlEncode(Value);
                    }
                    //遍历每一个单元格中的字符串中找Email格式的字符串
                    EmailShowClick(ref Value);
                    tc.Text = Value;
                }
            }
        }
        #endregion

        #region - 为所有的带E-mail格式的字符串添加超链接 -
        private void EmailShowClick(ref string Value)
        {
            string pattern = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
            Regex objRegex = new Regex(pattern);
            for (Match matchEmail = objRegex.Match(Value); matchEmail.Success; matchEmail = matchEmail.NextMatch())
            {
                Value = Value.Replace(matchEmail.Value, "<a class=\"RecordDetailEmail\" href='mailto:" + matchEmail.Value + "'>" + matchEmail.Value + "</a>");
            }
        }
        #endregion


        #region - 根据指定的BigClassId来初始化控件 -
        private void initControl()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = getData.SignUpBuildFieldByBigClassId(bigClassId);
            DataView dv = ds.Tables[0].DefaultView;
            // Find searches the sort key, so sorting by ShowType lets it look for the image-upload
            // type; the zip button shows only when such a field exists.
            dv.Sort = "ShowType";
            if (dv.Find("图片上传") != -1)
            {
                this.btnZipFile.Visible = true;
            }
            else
            {
                this.btnZipFile.Visible = false;
            }
        }


        #endregion


        #region - 通过数据服务层返回指定的企业表单字段名 -
        /// <summary>
        /// 通过数据服务层返回指定的企业表单字段名
        /// </summary>
        /// <param name="name">字段Name</param>
        /// <returns>企业表单字段名ShowName</returns>
        private string ReturnFiledName(string name)
        {
            // Reads all field definitions of the form on each call, so renaming n columns makes n
            // queries. Find returns -1 for an unknown name, and indexing the view with -1 throws,
            // which the caller catches.
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = getData.SignUpBuildFieldByTableName(tableName);
            DataView dv = ds.Tables[0].DefaultView;
            dv.Sort = "Name";
            return dv[dv.Find(name)]["ShowName"].ToString();
        }
        #endregion

        #region - 检查信息表名称是否已存在，如果不存在，则新建，并为变量赋值 -
        private void CheckSignUpRelation()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = getData.SignUpRelationByBigClassId(bigClassId);
            if (ds.Tables[0].Rows.Count == 0)
            {
                // When no relation row exists yet, one is built with PkId 0 and saved, with the
                // table named after the big class: big class 42 gets SignUp_42.
                DataRow r = ds.Tables[0].NewRow();
                r["PkId"] = 0;
                r["BigClassId"] = bigClassId;
                r["TableName"] = "SignUp_" + bigClassId.ToString();
                ModifyData md = new ModifyData();
                md.SignUpRelation(r);
                tableName = r["TableName"].ToString();
            }
            else
            {
                tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
            }

        }
        #endregion

        #region - 菜单导航翻译方法 -
        //菜单导航数据绑定方法
        private void menuNavBuild(int pkId)
        {
            System.Data.DataSet ds = new System.Data.DataSet();
            int extendId;
            DataAccess.GetData getData = new DataAccess.GetData();
            // Column 1 holds the parent id and column 2 the name; a missing row makes Rows[0]
            // throw. A parent id of 0 ends the walk. menuSet has room for 20 names.
            ds = getData.MenuByPkId(pkId, 1000000);
            extendId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
            if (extendId == 0)
            {
                return;
            }
            else
            {
                menuNum++;
                menuNavBuild(extendId);
            }
        }
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);
            // Reverses menuSet into root-first order: menu 9 "Leaf" under 4 "Mid" under 1 "Root"
            // gives menuSet [Leaf, Mid, Root] with menuNum 2, and httpUrl [Root, Mid, Leaf].
            string[] httpUrl = new string[menuNum + 1];
            int i;
            for (i = 0; i < menuNum + 1; i++)
            {
                httpUrl[i] = menuSet[menuNum - i];
            }
            this.menuNav.DataSource = httpUrl;
            this.menuNav.DataBind();
            int k = 0;
            // Labels are filled by item position, which matches the httpUrl order.
            foreach (DataListItem di in menuNav.Items)
            {
                Label menuName = (Label)di.FindControl("menuName");
                menuName.Text = httpUrl[k];
                k++;
            }
        }
        #endregion

        #region - 数组上的菜单导航数据绑定方法 -
        /// <summary>
        ///指定的固定菜单
        /// </summary>
        protected int bigClassId
        {
            get
            {
                try
                {
                    // Read by position, so the query string must list bigClassId first and menuId
                    // second, as the URLs built on this page do; a missing or non-numeric value
                    // gives 0.
                    return System.Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }

        protected int menuId
        {
            get
            {
                try
                {
                    // Second query-string value; 0 when it is missing or not numeric.
                    return System.Convert.ToInt32(Request.QueryString[1]);
                }
                catch
                {
                    return 0;
                }
            }
        }

        #endregion

        #region - 实现DataGrid控件会话事件选择 -
        //实现DataGrid控件会话事件选择
        protected void linkGrid_ItemCommand1(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // The grid's DataKeys give the record id of the clicked row; only the "edit" command
            // acts.
            int pkId = System.Convert.ToInt32(this.dgSignUp.DataKeys[e.Item.ItemIndex].ToString());
            switch (e.CommandName)
            {
                case "edit":
                    Response.Redirect("ModifySignUpTable.aspx?bigClassId=" + bigClassId +
                        "&menuId=" + this.menuId + "&pkId=" + pkId);
                    break;
            }
        }
        #endregion

        #region - 页属性 -
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    // A missing parameter makes ToString throw, so the page falls back to 1.
                    int t = System.Convert.ToInt32(this.Request.QueryString["currentPageIndex"].ToString());
                    return t;
                }
                catch
                {
                    return 1;
                }
            }
        }

        private string currentUrl
        {
            get
            {
                return PathPrefix + "user/ManageSignUpTable.aspx" + "?bigClassId=" + bigClassId + "&menuId=" + menuId;
            }
        }
        #endregion

        #region - 保存按钮执行过程 -
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            // Restores tableName, which is not kept across the postback.
            CheckSignUpRelation();

            foreach (DataGridItem dgi in dgSignUp.Items)
            {
                CheckBox del = (CheckBox)dgi.FindControl("del");
                int pkId = System.Convert.ToInt32(dgSignUp.DataKeys[dgi.ItemIndex].ToString());
                // Checked rows are deleted one by one, and the redirect then reloads the list.
                if (del.Checked)
                {
                    delRow(pkId);
                }
            }
            string url = PathPrefix + "user/ManageSignUpTable.aspx" + "?bigClassId=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(url);
        }
        #endregion

        #region - 删除企业表单记录集 -
        /// <summary>
        /// Deletes the record's uploaded files before the row itself. For every field of the
        /// image-upload type, the stored file name is read from the record's column of that name.
        /// The record must exist, since Rows[0] is read.
        /// </summary>
        private void delRow(int pkId)
        {
            GetData get = new GetData();
            DataSet ds = new DataSet();
            ds = get.SignUpTableByPkId(pkId, tableName);

            DataSet dsBuildField = new GetData().SignUpBuildFieldByTableName(tableName);
            DataRow dr = ds.Tables["table"].Rows[0];

            foreach (DataRow drBuildField in dsBuildField.Tables[0].Rows)
            {
                if (drBuildField["ShowType"].ToString().Trim() == "图片上传")
                {
                    string fileName = dr[drBuildField["Name"].ToString()].ToString();
                    this.delRubbishFile("..\\SignUpUploadFiles\\" + tableName + "\\" + fileName);
                }    
            }
            DeleteData delete = new DeleteData();
            delete.SignUpTableFieldByPkId(pkId, tableName);
        }
        #endregion

        #region - 导出当前企业表单记录集为Excel -
        protected void btnExport_Click(object sender, System.EventArgs e)
        {
            CheckSignUpRelation();

            string xlsName = "自定义表数据";

            // The export always uses the same file name, so any earlier export is removed first.
            string backup = Server.MapPath("~/Backup/" + xlsName + ".xls");
            if (File.Exists(backup))
            {
                File.Delete(backup);
            }

            Excel excel = new Excel(backup, tableName);
            // On success the download page opens in a popup with type 1; type 2 is used for the
            // zip package.
            if (excel.Export())
            {
                alert("导出Excel数据成功，点击“确定”按钮转向下载页面！\\r\\n\\r\\n注意：请关闭IE拦截工具，否则将不能正常下载！");
                string url = "DownSinUp.aspx?path=Backup&fileName=" + xlsName + ".xls&type=1";
                Response.Write("<script>window.open('" + url + "','','height=70,width=300, top=300, left=300')</script>");
            }
            else
            {
                alert("导出Excel数据失败！");
            }
        }
        #endregion

        #region - 压缩文件-
        protected void btnZipFile_Click(object sender, System.EventArgs e)
        {
            CheckSignUpRelation();

            string packageFileName = "";//压缩打包后的文件名
            string uploadFiles = Server.MapPath("~/images/SignUpUploadFiles/"+tableName);//要压缩的文件夹名
            string packageFile = "自定义表上传文件压缩包"; //打包的文件名
            string toDirectory = Server.MapPath("~/Backup/");//压缩打包文件存放的目录名
            ZipUtility zipUtility = new ZipUtility(uploadFiles, packageFile, toDirectory);

            try
            {
                // The returned package name goes into the download URL; any exception from zipping
                // or from the messages shows the failure alert.
                packageFileName = zipUtility.ZipFile();//把中文名的打包文件名转为英文目录名
                alert("压缩上传文件成功，点击“确定”按钮转向下载页面！\\r\\n\\r\\n注意：请关闭IE拦截工具，否则将不能正常下载！");
                Response.Write("<script>window.open('DownSinUp.aspx?path=Backup&fileName=" + packageFileName + "&type=2','','height=70,width=300, top=300, left=300')</script>");

            }
            catch
            {
                alert("压缩上传文件失败！");
            }
        }
        #endregion
    }
}
