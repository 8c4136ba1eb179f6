/*
 * Runs an admin page for one searchable data set, identified by a class id and a menu id taken
 * from the query string. An uploaded Excel sheet is loaded into its own SQL table, and a settings
 * row records that table's name, its column list, the search conditions, the result columns with
 * their display formats, and a help memo. Page_Load checks login and permissions, shows the
 * breadcrumb on first load, and rebinds the paged grid and the result-column lists on every
 * request. Each button handler opens one editing panel or saves one setting. It re-reads the
 * settings row through GetInfoSearch each time and writes it back with UpdateInfoSearch.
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
using DataAccess.Model;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.IO;

namespace web.User
{
    public partial class manageinfoSearch : UserPageBase
    {
        /// <summary>
        /// Reads the query string by position, not by key, so links to this page must put the class
        /// id first. For "?type=5&amp;menuId=12" (two keys) this returns 5; any key count other
        /// than two or three gives 0. A value that is not numeric makes Convert.ToInt32 throw.
        /// </summary>
        protected int BigClassId
        {
            get
            {
                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)
                    return Convert.ToInt32(Request.QueryString[0]);
                else return 0;
            }
        }
        /// <summary>
        /// Looks up the template row for the base-class menuId field and reads its templateId. A
        /// query with no rows throws here.
        /// </summary>
        protected int TemplateID
        {
            get
            {
                GetData h = new GetData();
                DataSet ds = h.GetTemplateByMenuId(menuId);
                DataRow dr = ds.Tables[0].Rows[0];
                return Convert.ToInt32(dr["templateId"]);
            }
        }
        /// <summary>
        /// Reads the second query-string value by position, under the same two-or-three-key rule as
        /// BigClassId. So "?type=5&amp;menuId=12&amp;pageIndex=3" gives 12.
        /// </summary>
        protected int MenuId
        {
            get
            {

                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)
                {
                    string menuId = Request.QueryString[1].ToString();
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                else return 0;
            }
        }
        public DataView dv;

        /// <summary>
        /// A missing "currentPageIndex" key makes ToString throw on null. The catch turns that, or
        /// any parse error, into page 1.
        /// </summary>
        protected int CurrentPageIndex
        {
            get
            {
                try
                {
                    int currentPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return currentPageIndex;
                }
                catch { return 1; }
            }
        }
        private string currentUrl
        {
            get { return PathPrefix + "user/manageNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId; }
        }

        /// <summary>
        /// Filled by reference in authorizationUser during Page_Load.
        /// </summary>
        private bool canManage = false;

        /// <summary>
        /// pageCount and recordCount are filled by reference in GetInfoList, so they hold the
        /// figures from its most recent call.
        /// </summary>
        private int pageCount;
        private int recordCount;
        private int pageIndex;
        /// <summary>
        /// Sends visitors who are not logged in to the login page. Response.Redirect ends the
        /// request by default, so nothing below runs for them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (UserId == 0)
                Response.Redirect("~/User/login.aspx");

            ret = Request.Url.ToString();
            if (menuId != 0)
            {
                authorizationUser(menuId, ref canManage);
            }

            delRubbishFiles();
            // Each toolbar button is shown only when the menu permission data allows the matching
            // action.
            Import.Visible = this.MenuPurviewData.CanAdd;
            Condition.Visible = this.MenuPurviewData.CanEdit;
            ResultClientButton.Visible = Result.Visible = this.MenuPurviewData.CanEdit;
            // Uses the "pageIndex" key, not CurrentPageIndex. A missing or non-numeric value falls
            // back to page 1.
            if (!int.TryParse(Request.QueryString.Get("pageIndex"), out this.pageIndex))
            {
                this.pageIndex = 1;
            }
            if (!IsPostBack)
            {
                // The breadcrumb is built only on first load, because the DataList keeps its items
                // in view state across postbacks. A zero class id means the query string did not
                // have a usable shape.
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                }

            }
            // Runs on postbacks too, before the click handler, so the grid and both result lists
            // are rebuilt from the stored settings on every request.
            InfoListDataBind(pageSize, pageIndex);
            ResultDataBind();
        }

        protected string[] menuSet;
        protected int menuNum;       

        /// <summary>
        /// Fills the left list with every imported column and the right list with the saved result
        /// entries. Both are cleared first, because this runs in Page_Load and again after saves.
        /// Nothing is added when no settings row exists yet.
        /// </summary>
        protected void ResultDataBind()
        {
            this.SelectSourceList.Items.Clear();
            this.SelectDestinationList.Items.Clear();
            DataRow dr = this.GetInfoSearch(this.BigClassId);
            if (dr == null)
            {
                return;
            }
            string fieldList = dr["fieldList"].ToString();
            string[] fields = fieldList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string result = dr["result"].ToString();
            string[] results = result.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < fields.Length; i++)
            {
                // The item value carries the same default format string that
                // ImportSaveButton_Click writes: name, empty width, wrap, font colour, background
                // colour, font size 12 and format 0, separated by ';'.
                this.SelectSourceList.Items.Add(new ListItem(fields[i], fields[i] + ";;wrap;#000;#fff;12;0"));
            }
            for(int i = 0; i < results.Length; i++)
            {
                // A stored entry such as "Name;;wrap;#000;#fff;12;0" shows "Name" as its text and
                // keeps the whole entry as its value.
                this.SelectDestinationList.Items.Add(new ListItem(results[i].Split(';')[0], results[i]));
            }
        }

        /// <summary>
        /// Builds the condition editor. Blank template drop-downs go into the add-row cells. Each
        /// saved condition becomes a table row placed just above the table's last row. Saved
        /// conditions are separated by ';', and each one holds field, relation and logical operator
        /// separated by ','.
        /// </summary>
        protected void ConditionDataBind()
        {
            string[] condition = null;
            DropDownList fieldsddl = this.ConditionFieldsCreate(ref condition);
            DropDownList relationsddl = this.ConditionRelationsCreate();
            DropDownList logicsddl = this.ConditionLogicalsCreate();
            this.AddFields.Controls.Add(DropDownListClone(fieldsddl));
            this.AddRelations.Controls.Add(DropDownListClone(relationsddl));
            this.AddLogicals.Controls.Add(DropDownListClone(logicsddl));
            // The out value stays null when no settings row exists, so only the empty templates
            // are shown.
            if (condition == null)
            {
                return;
            }
            for (int i = 0; i < condition.Length; i++)
            {
                string temp = condition[i];
                string[] conditions = temp.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                TableRow tr = new TableRow();
                TableCell td = null;
                td = new TableCell();
                td.HorizontalAlign = HorizontalAlign.Center;
                td.Style.Value = "background-color:#edf1fa";
                DropDownList fieldsddl_n = this.DropDownListClone(fieldsddl);
                // DropDownListSelectedIndex gives 0 for a value that is not found, so a stale
                // field name shows the first column instead.
                fieldsddl_n.Items[DropDownListSelectedIndex(fieldsddl_n, conditions[0])].Selected = true;
                td.Controls.Add(fieldsddl_n);
                tr.Cells.Add(td);
                td = new TableCell();
                td.HorizontalAlign = HorizontalAlign.Center;
                td.Style.Value = "background-color:#edf1fa";
                DropDownList relationsddl_n = this.DropDownListClone(relationsddl);
                relationsddl_n.Items[DropDownListSelectedIndex(relationsddl_n, conditions[1])].Selected = true;
                td.Controls.Add(relationsddl_n);
                tr.Cells.Add(td);
                td = new TableCell();
                td.HorizontalAlign = HorizontalAlign.Center;
                td.Style.Value = "background-color:#edf1fa";
                // The value column is fixed text, because the value itself is entered by the
                // front-end user at search time.
                td.Text = "前台用户输入值";
                tr.Cells.Add(td);
                td = new TableCell();
                td.HorizontalAlign = HorizontalAlign.Center;
                td.Style.Value = "background-color:#edf1fa";
                DropDownList logicsddl_n = this.DropDownListClone(logicsddl);
                logicsddl_n.Items[DropDownListSelectedIndex(logicsddl_n, conditions[2])].Selected = true;
                td.Controls.Add(logicsddl_n);
                tr.Cells.Add(td);
                td = new TableCell();
                td.HorizontalAlign = HorizontalAlign.Center;
                td.Style.Value = "background-color:#edf1fa";
                HtmlGenericControl inputButton = new HtmlGenericControl("input");
                inputButton.Attributes.Add("type", "button");
                inputButton.Attributes.Add("value", "删 除");
                // Deletion is handled in client script. Saving reads the ConditionValueList and
                // WhereConditionValueList hidden fields, not these server-built drop-downs.
                inputButton.Attributes.Add("onclick", "ConditionRowDelete(event);");
                td.Controls.Add(inputButton);
                tr.Cells.Add(td);
                this.ConditionTable.Rows.AddAt(this.ConditionTable.Rows.Count - 1, tr);
            }
        }

        /// <summary>
        /// Copies items into a new list, because one control instance can sit in only one place in
        /// the control tree.
        /// </summary>
        protected DropDownList DropDownListClone(DropDownList ddls)
        {
            DropDownList ddl = new DropDownList();
            for (int i = 0; i < ddls.Items.Count; i++)
            {
                ddl.Items.Add(new ListItem(ddls.Items[i].Text, ddls.Items[i].Value));
            }
            return ddl;
        }

        /// <summary>
        /// Returns the index of the first item whose value equals v, or 0 when there is none.
        /// </summary>
        protected int DropDownListSelectedIndex(DropDownList ddl, string v)
        {
            int ret = 0;
            for (int i = 0; i < ddl.Items.Count; i++)
            {
                if (ddl.Items[i].Value == v)
                {
                    ret = i;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the column names by fetching page 1 with page size 1 and reading the table's
        /// schema. As a side effect this overwrites pageCount and recordCount.
        /// </summary>
        protected DropDownList ConditionFieldsCreate(ref string[] condition)
        {
            DropDownList ddl = new DropDownList();
            DataRow dr = this.GetInfoSearch(this.BigClassId);
            if (dr != null)
            {
                condition = dr["condition"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                DataTable dt = this.GetInfoList(1, 1);
                // Starts at 1, leaving out the first column. Tables made by CreateTableString have
                // the pkId identity column first.
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    ListItem item = new ListItem();
                    item.Value = item.Text = dt.Columns[i].ColumnName;
                    ddl.Items.Add(item);
                }
            }
            return ddl;
        }

        /// <summary>
        /// Item values are SQL comparison operators, and the texts are the labels shown to the
        /// user.
        /// </summary>
        protected DropDownList ConditionRelationsCreate()
        {
            DropDownList ddl = new DropDownList();
            ListItem item = new ListItem();
            item.Value = "=";
            item.Text = "等于";
            ddl.Items.Add(item);
            item = new ListItem();
            item.Value = "LIKE";
            item.Text = "模糊等于";
            ddl.Items.Add(item);
            item = new ListItem();
            item.Value = ">";
            item.Text = "大于";
            ddl.Items.Add(item);
            item = new ListItem();
            item.Value = ">=";
            item.Text = "大于或等于";
            ddl.Items.Add(item);
            item = new ListItem();
            item.Value = "<";
            item.Text = "小于";
            ddl.Items.Add(item);
            item = new ListItem();
            item.Value = "<=";
            item.Text = "小于或等于";
            ddl.Items.Add(item);
            return ddl;
        }

        protected DropDownList ConditionLogicalsCreate()
        {
            DropDownList ddl = new DropDownList();
            ListItem item = new ListItem("并且", "AND");
            ddl.Items.Add(item);
            item = new ListItem("或者", " OR");
            ddl.Items.Add(item);
            return ddl;
        }

        /// <summary>
        /// Binds one page of the imported table and writes the summary line. It then sets the pager
        /// links, which put "type" first and "menuId" second so that the positional BigClassId and
        /// MenuId still read them correctly.
        /// </summary>
        protected void InfoListDataBind(int pageSize, int pageIndex)
        {
            DataTable dataSource = this.GetInfoList(pageSize, pageIndex);
            this.InfoList.DataSource = dataSource;
            this.InfoList.DataBind();
            this.Description.Text = "主题数：" + this.recordCount + " 页数：" + this.pageCount + " 每页：" + this.pageSize
                + " 当前页：" + pageIndex + "\u3000\u3000\u3000";
            First.NavigateUrl = "?type=" + BigClassId + "&menuId=" + MenuId;
            Last.NavigateUrl = "?type=" + BigClassId + "&menuId=" + MenuId + "&pageIndex=" + this.pageCount;
            // With one page or none, all four links are hidden. The early return skips the
            // per-page rules below.
            if (pageCount <= 1)
            {
                this.First.Visible = false;
                this.Previous.Visible = false;
                this.Next.Visible = false;
                this.Last.Visible = false;
                return;
            }
            // For page 2 of 4, for example, Previous points to 1 and Next to 3. On page 1 only
            // Next and Last show.
            if (pageIndex == 1)
            {
                this.Previous.Visible = false;
                this.First.Visible = false;
            }
            else
            {
                this.Previous.NavigateUrl = "?type=" + BigClassId + "&menuId=" + MenuId + "&pageIndex=" + (pageIndex - 1);
            }
            if (pageIndex == pageCount)
            {
                this.Next.Visible = false;
                this.Last.Visible = false;
            }
            else
            {
                this.Next.NavigateUrl = "?type=" + BigClassId + "&menuId=" + MenuId + "&pageIndex=" + (pageIndex + 1);
            }
        }

        /// <summary>
        /// Returns null when there is no settings row or when the query throws. The grid then binds
        /// to a null source.
        /// </summary>
        private DataTable GetInfoList(int pageSize, int pageIndex)
        {
            DataTable dbTable = null;
            DataRow dr = null;
            dr = GetInfoSearch(BigClassId);
            if (dr == null)
            {
                return null;
            }
            string tableName = dr["TableName"].ToString();
            GetData getdata = new GetData();
            try
            {
                dbTable = getdata.GetInfoList(tableName, pageSize, pageIndex, ref this.pageCount, ref this.recordCount).Tables[0];
            }
            catch
            {
                return null;
            }
            return dbTable;
        }

        /// <summary>
        /// Returns the first settings row for the class id, or null when none exists.
        /// </summary>
        protected DataRow GetInfoSearch(int bci)
        {
            DataTable dbTable;
            GetData getdata = new GetData();
            dbTable = getdata.GetInfoSearch(bci).Tables[0];
            if (dbTable.Rows.Count > 0)
            {
                return dbTable.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Walks up the menu tree by recursion. Column 1 of each row is the parent id and column 2
        /// is the name. For menu 12 under menu 7, and menu 7 under 0, this stores the name of 12 at
        /// index 0 and the name of 7 at index 1, and stops with menuNum at 1.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            int parentId;

            GetData h = new GetData();
            ds = h.MenuByPkId(pkId, 1000000);
            parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
            if (parentId == 0)
            {
                return;
            }
            menuNum++;
            menuNavBuild(parentId);
        }
        /// <summary>
        /// menuSet has room for 20 levels. The copy reverses it so the root comes first: [name of
        /// 7, name of 12] in the example above.
        /// </summary>
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);
            string[] menuSet_n = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                menuSet_n[i] = menuSet[menuNum - i];
            }

            this.menuNav.DataSource = menuSet_n;
            this.menuNav.DataBind();
            int j = 0;
            // Sets each item's label after binding, pairing items with the reversed array by
            // position.
            foreach (DataListItem aa in this.menuNav.Items)
            {
                ((Label)aa.FindControl("menuName")).Text = menuSet_n[j];
                j++;
            }
        }

        protected void Condition_Click(object sender, EventArgs e)
        {
            this.InfoListBox.Visible = false;
            this.ConditionBox.Visible = true;
            this.ConditionDataBind();
        }

        /// <summary>
        /// The settings row exists only after an import, so without one the user is asked to import
        /// data first.
        /// </summary>
        protected void ConditionSave_Click(object sender, EventArgs e)
        {
            DataRow dr = null;            
            dr = GetInfoSearch(BigClassId);
            if (dr == null)
            {
                alert("请先导入数据!");
                return;
            }
            // Both hidden fields are filled on the client from the condition table. They are
            // stored exactly as posted.
            dr["condition"] = ConditionValueList.Value;
            dr["wherecondition"] = WhereConditionValueList.Value;
            ModifyData l = new ModifyData();
            l.UpdateInfoSearch(dr);
            this.InfoListBox.Visible = true;
            this.ConditionBox.Visible = false;
        }

        /// <summary>
        /// Stores the posted result list as the new "result" value, then refreshes both list boxes
        /// from it.
        /// </summary>
        protected void Result_Click(object sender, EventArgs e)
        {
            string resultList = this.ResultValueList.Text;
            DataRow dr = null;
            dr = GetInfoSearch(BigClassId);
            if (dr == null)
            {
                alert("请先导入数据!");
                return;
            }
            dr["result"] = resultList;
            ModifyData q = new ModifyData();
            q.UpdateInfoSearch(dr);
            this.InfoListBox.Visible = true;
            this.ConditionBox.Visible = false;
            this.ResultDataBind();
        }

        /// <summary>
        /// Returns the index of the first element equal to field, or -1 when there is none.
        /// </summary>
        private int ResultField(string[] r, string field)
        {
            for (int i = 0; i < r.Length; i++)
            {
                if (r[i] == field)
                    return i;
            }
            return -1;
        }

        protected void Import_Click(object sender, EventArgs e)
        {
            this.InfoListBox.Visible = false;
            this.ImportBox.Visible = true;
        }

        /// <summary>
        /// Accepts only ".xls" uploads. The file is saved under a tick-based name, read into a
        /// DataSet, and deleted. The same name becomes the SQL table name on a first import.
        /// </summary>
        protected void ImportSaveButton_Click(object sender, EventArgs e)
        {

            string dirName = Server.MapPath("../images/Uploadfiles/");
            string fileName = "Import" + DateTime.Now.Ticks.ToString();
            string fileEx = Path.GetExtension(ExcelFile.FileName).ToLower();
            if (fileEx != ".xls")
            {
                alert("导入的数据必须是Excel表格!");
                return;
            }
            ExcelFile.SaveAs(dirName + fileName + ".xls");
            DataSet ds = ExcelToDst(dirName + fileName + ".xls");
            File.Delete(dirName + fileName + ".xls");
            // ExcelToDst returns null on any read error, and a sheet with no columns is rejected
            // as well.
            if (ds == null || ds.Tables[0].Columns.Count < 1)
            {
                alert("对不起, 导入的数据格式不正确!");
                return;
            }
            string[] fieldList = FieldList(ds.Tables[0]);
            string createTableString = CreateTableString(fieldList);
            string fields = Fields(fieldList);
            string currentResult = fields;
            string[] results = currentResult.Split(new char[] { ',' });
            string result = "";
            for (int i = 0; i < results.Length; i++)
                result = result + results[i] + ";;wrap;#000;#fff;12;0" + (i == results.Length - 1 ? "" : ",");


            GetData getdata = new GetData();
            DataSet dsInfoSearch = getdata.GetInfoSearch(BigClassId);
            // On a first import, inserts a new settings row and records the new table with its
            // create statement.
            if (dsInfoSearch.Tables[0].Rows.Count == 0)
            {
                DataRow newdr = dsInfoSearch.Tables[0].NewRow();
                newdr["bigClassId"] = BigClassId;
                newdr["menuId"] = MenuId;
                newdr["condition"] = "";
                newdr["wherecondition"] = "";
                newdr["fieldList"] = fields;
                newdr["result"] = result;

                newdr["tableName"] = fileName;
                newdr["memo"] = "";
                ModifyData modi = new ModifyData();
                modi.InsertInfoSearch(newdr);
                DynamicTableInsert(fileName, createTableString.Replace("{0}", fileName));
            }
            else
            {
                // On a re-import, drops the old table but keeps its name. Conditions are cleared
                // because they may name columns that no longer exist.
                DataRow dr = dsInfoSearch.Tables[0].Rows[0];
                string tableName = dr["tableName"].ToString();
                DeleteTable(tableName);

                dr["condition"] = "";
                dr["wherecondition"] = "";
                dr["fieldList"] = fields;
                dr["result"] = result;
                ModifyData modi = new ModifyData();
                modi.UpdateInfoSearch(dr);
            }

            // Must run after the settings row is inserted or updated, because CreateTable reads
            // the table name back from that row.
            if (!CreateTable(createTableString, ds))
            {
                alert("对不起,数据导入失败!");
                return;
            }

            // Redirects with "type" first and "menuId" second, the order that the positional
            // properties expect.
            Response.Redirect("manageinfoSearch.aspx?type="+BigClassId.ToString()+"&menuId="+MenuId.ToString());
        }

        /// <summary>
        /// Drops the table only if a user table of that name exists. Returns false instead of
        /// throwing when the statement fails.
        /// </summary>
        private bool DeleteTable(string tableName)
        {
            string abandonTable = "if exists (select 1 from  sysobjects where  id = object_id('" +
                    tableName + "') and   type = 'U') drop table " + tableName;
            try
            {
                webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, CommandType.Text, abandonTable, null);
            }
            catch { return false; }
            return true;
        }

        /// <summary>
        /// Puts the table name stored in the settings row into the "{0}" placeholder, runs the
        /// CREATE, and then bulk-loads the sheet. Returns false if the CREATE throws.
        /// </summary>
        private bool CreateTable(string createTableString, DataSet ds)
        {
            DataRow dr = GetInfoSearch(BigClassId);
            string tableName = dr["tableName"].ToString();
            try
            {
                createTableString = createTableString.Replace("{0}", tableName);
                webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, CommandType.Text, createTableString, null);
            }
            catch { return false; }
            bool bret = webBase.operateSql.ImportTable(ds, tableName);
            return bret;

        }

        /// <summary>
        /// Every sheet column becomes a nullable nvarchar(255), after an identity pkId column. Each
        /// "]" in a name is doubled to keep it inside its brackets, so "a]b" becomes "[a]]b]".
        /// </summary>
        private string CreateTableString(string[] fieldList)
        {
            string createTableString = "CREATE TABLE [dbo].[{0}]([pkId] [int] IDENTITY(1,1) NOT NULL";
            for (int i = 0; i < fieldList.Length; i++)
            {
                createTableString = createTableString + ",[" + fieldList[i].Replace("]", "]]") + "] [nvarchar] (255) NULL";
            }
            createTableString += ") ON [PRIMARY]";
            return createTableString;
        }

        /// <summary>
        /// Removes spaces from column names. The result is used both as SQL column names and in the
        /// comma-separated field list.
        /// </summary>
        private string[] FieldList(DataTable dt)
        {
            string[] fieldList = new string[dt.Columns.Count];
            for (int ix = 0; ix < dt.Columns.Count; ix++)
            {
                fieldList[ix] = dt.Columns[ix].ColumnName.Replace(" ", "");
            }
            return fieldList;
        }

        /// <summary>
        /// Joins the names with commas and drops the trailing comma. For no names it returns an
        /// empty string.
        /// </summary>
        private string Fields(string[] fieldList)
        {
            string fields = "";
            for (int i = 0; i < fieldList.Length; i++)
            {
                fields = fields + fieldList[i] + ",";
            }

            if (fields.Length > 1)
                fields = fields.Substring(0, fields.Length - 1);
            return fields;
        }

        /// <summary>
        /// Opens the .xls file through the Jet 4.0 OLE DB provider and reads every row of the first
        /// table that the schema lists. Any failure returns null.
        /// </summary>
        private DataSet ExcelToDst(string Path)
        {
            try
            {
                string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Path + ";Extended Properties=Excel 8.0;";
                OleDbConnection conn = new OleDbConnection(strConn);
                conn.Open();
                string strExcel = "";
                OleDbDataAdapter myCommand = null;
                DataSet ds = null;
                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                string tableName = dt.Rows[0]["TABLE_NAME"].ToString();
                strExcel = "select * from [" + tableName + "]";
                myCommand = new OleDbDataAdapter(strExcel, strConn);
                ds = new DataSet();
                myCommand.Fill(ds, "table0");
                myCommand.Dispose();
                conn.Close();
                return ds;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Wraps each header in nobr so that long column names do not wrap.
        /// </summary>
        protected void InfoList_DataBound(object sender, EventArgs e)
        {
            if (InfoList.HeaderRow == null)
                return;
            for (int i = 0; i < InfoList.HeaderRow.Cells.Count; i++)
            {
                InfoList.HeaderRow.Cells[i].Text = "<nobr>" + InfoList.HeaderRow.Cells[i].Text + "</nobr>";
            }
        }

        /// <summary>
        /// Returns false when the insert reports zero affected rows.
        /// </summary>
        protected bool DynamicTableInsert(string tableName, string createTable)
        {
            DynamicTable dynamicTable = new DynamicTable();
            dynamicTable.TableName = tableName;
            dynamicTable.CreateTable = createTable;
            if (dynamicTable.DynamicTableInsert(dynamicTable) == 0)
                return false;
            return true;
        }

        /// <summary>
        /// Deletes every row but keeps the table and its settings. Errors are swallowed without a
        /// message. On success the action is logged and the grid goes back to page 1.
        /// </summary>
        protected void ClearData_Click(object sender, EventArgs e)
        {
            GetData gd = new GetData();
            DataSet ds = gd.GetInfoSearch(BigClassId);
            if (ds.Tables[0].Rows.Count == 0)
                return;
            try
            {
                string deleteString = "delete from " + ds.Tables[0].Rows[0]["tableName"].ToString();
                webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, System.Data.CommandType.Text, deleteString, null);
                alert("清除数据成功!");
                SetOperationLog("信息查询管理：清除数据", "操作成功", "清除数据："+Convert.ToString(ds.Tables[0].Rows[0]["tableName"]));
                InfoListDataBind(pageSize, 1);
            }
            catch { }
        }

        /// <summary>
        /// Opens the format panel. It turns the stored result list into a JavaScript array of
        /// objects and registers it as a startup script that calls ShowResultFormat.
        /// </summary>
        protected void ResultFormat_Click(object sender, EventArgs e)
        {
            this.InfoListBox.Visible = false;
            this.ResultFormatBox.Visible = true;
            GetData v = new GetData();
            DataSet ds = v.GetInfoSearch(BigClassId);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            string r = ds.Tables[0].Rows[0]["Result"].ToString();
            if (r == "")
            {
                return;
            }
            string[] rs = r.Split(new char[] { ',' });
            string[,] rf = new string[rs.Length, 7];
            // Entries without ';' are bare column names, and they get the default format. The
            // check looks only at the first entry.
            if (rs[0].IndexOf(';') < 0)
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    rf[i, 0] = rs[i];
                    rf[i, 1] = "";
                    rf[i, 2] = "wrap";
                    rf[i, 3] = "#000";
                    rf[i, 4] = "#fff";
                    rf[i, 5] = "12";
                    rf[i, 6] = "0";
                }
            }
            else
            {
                for (int i = 0; i < rs.Length; i++)
                {
                    string[] a = rs[i].Split(new char[] { ';' });
                    // An entry with fewer than seven parts leaves the rest null, and JsEncode
                    // writes those as empty strings.
                    for (int j = 0; j < a.Length; j++)
                        rf[i, j] = a[j];

                }
            }

            string resultFormatList = "";
            resultFormatList = "fieldlist = [";
            for (int i = 0; i < rs.Length; i++)
            {
                resultFormatList = resultFormatList + "{fieldName:\"" + JsEncode(rf[i, 0]) + "\",width:\"" + JsEncode(rf[i, 1]) + "\",wrap:\"" + JsEncode(rf[i, 2]) + "\",fontColor:\"" + JsEncode(rf[i, 3]) + "\",backgroundColor:\"" + JsEncode(rf[i, 4]) + "\",fontSize:\"" + JsEncode(rf[i, 5]) + "\",format:\"" + JsEncode(rf[i, 6]) + "\"}";
                if (i != rs.Length - 1)
                    resultFormatList += ",";
            }
            resultFormatList += "];";
            resultFormatList += "\nShowResultFormat();";

            string jsString = "<script language=\"javascript\" type=\"text/javascript\">" + resultFormatList + "</script>";
            Page.ClientScript.RegisterStartupScript(this.GetType(), "resultformat", jsString);
        }

        private static string JsEncode(string s)
        {
            if (s == null)
                return "";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char c in s)
            {
                if (c == '"' || c == '\\' || c == '\'' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
                    sb.Append("\\u" + ((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Stores the hidden field's content as the new result list unchanged, then rebinds the
        /// grid at page 1 and the result lists.
        /// </summary>
        protected void ResultFormatSaveButton_Click(object sender, EventArgs e)
        {
            string newResultFormatList = TxtResultFormat.Value;

            GetData gd = new GetData();
            DataSet ds = gd.GetInfoSearch(BigClassId);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            ds.Tables[0].Rows[0]["Result"] = newResultFormatList;
            ModifyData mod = new ModifyData();
            mod.UpdateInfoSearch(ds.Tables[0].Rows[0]);
            InfoListBox.Visible = true;
            ResultFormatBox.Visible = false;
            InfoListDataBind(pageSize, 1);
            ResultDataBind();
        }

        /// <summary>
        /// The memo is stored as "flag{$$}text". An empty memo is treated as "0{$$}", which means
        /// flag 0 and no text, and flag "0" hides the custom help box.
        /// </summary>
        protected void Memo_Click(object sender, EventArgs e)
        {
            this.InfoListBox.Visible = false;
            this.MemoBox.Visible = true;
            GetData gd = new GetData();
            DataSet ds = gd.GetInfoSearch(BigClassId);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }

            string memo = ds.Tables[0].Rows[0]["Memo"].ToString();
            if (string.Empty == memo)
            {
                memo = "0{$$}";
            }
            string[] memos = memo.Split(new string[] { "{$$}" }, StringSplitOptions.None);
            if (memos.Length > 1)
            {
                DDLIsUserDefineHelp.SelectedValue = memos[0];
                if (memos[0] == "0")
                {
                    TxtUserDefineHelp.Style.Add("display", "none");
                }
                else
                {
                    TxtUserDefineHelp.Style.Add("display", "");
                }

                TxtUserDefineHelp.Text = memos[1];
            }
        }

        /// <summary>
        /// Rebuilds the memo as the selected flag, "{$$}", and the trimmed help text, in the form
        /// Memo_Click reads.
        /// </summary>
        protected void MemoSave_Click(object sender, EventArgs e)
        {
            GetData gd = new GetData();
            DataSet ds = gd.GetInfoSearch(BigClassId);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            string ISUserDefineHelp = this.DDLIsUserDefineHelp.SelectedValue;
            string UserDefineHelp = this.TxtUserDefineHelp.Text.Trim();
            string memo = "";
            memo = ISUserDefineHelp + "{$$}" + UserDefineHelp;

            DataRow dr = ds.Tables[0].Rows[0];
            dr["Memo"] = memo;
            ModifyData mod = new ModifyData();
            mod.UpdateInfoSearch(dr);
            this.MemoBox.Visible = false;
            this.InfoListBox.Visible = true;
            InfoListDataBind(pageSize, 1);
            ResultDataBind();
        }
    }
}
