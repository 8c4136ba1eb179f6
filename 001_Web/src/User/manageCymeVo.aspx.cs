/*
 * Manages CymeVo records for one big class and menu: it checks login and purview, then on a first
 * request dispatches on the "ac" query value to the list, add form, delete, open or close,
 * statistics or zip download. Adding saves the uploaded template and can replace the user roster
 * from an Excel sheet stored as users.xml. It then creates a record with one CymeVoUsers per
 * roster row and moves the template and a copy of users.xml into a folder named by the new record
 * ID. filePath is set in Page_Load and is read by every handler, so Page_Load must run first. The
 * query-string properties reparse on each read and write their result into the matching backing
 * fields.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using DataAccess;
using DataAccess.Model;
using ICSharpCode.SharpZipLib.Zip;

namespace web.User
{
    public partial class manageCymeVo : UserPageBase
    {
        /// <summary>
        /// Holds menu names from the current menu up its parent chain, filled by menuNavBuild;
        /// menuNum is the index of the last filled slot.
        /// </summary>
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Set by reference in authorizationUser, and only when a menu ID is present.
        /// </summary>
        bool canManage;
        /// <summary>
        /// pageCount and recordCount are out results of CymeVo.Gets; the fields below back the
        /// query-string properties and are overwritten on each property read.
        /// </summary>
        int pageCount;
        int recordCount;
        int pageIndex;
        int bigClassID;
        int menuID;
        int id;
        /// <summary>
        /// Root folder for users.xml, the temporary template and one subfolder per record ID.
        /// </summary>
        string filePath;

        /// <summary>
        /// list is filled only in list mode by Gets, and detail only by Statistics.
        /// </summary>
        public List<DataAccess.Model.CymeVo> list;
        public DataAccess.Model.CymeVo detail;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.UserId == 0)
            {
                // Response.End stops the page; the return covers the case where execution
                // continues.
                this.Response.Redirect("~/User/login.aspx");
                this.Response.End();
                return;
            }
            if (this.MenuID != 0)
            {
                base.authorizationUser(MenuID, ref canManage);
            }
            // The purview check runs even when MenuID is 0; ManageAll of 0 shows an alert, steps
            // back in history and ends the response.
            PurviewData data = PurviewSet.GetPurView(MenuID);
            if (data.ManageAll == 0)
            {
                Response.Write("<html><head><script>alert('对不起,您无权管理!'); history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            // Set before the postback test so that AddSave_Click, which runs on postback, also has
            // the folder.
            filePath = Server.MapPath("~/images/CymeVo/");
            // Only first requests dispatch on "ac"; postbacks go to their event handlers. With
            // BigClassID 0 nothing is shown.
            if (!Page.IsPostBack)
            {
                if (this.BigClassID != 0)
                {
                    this.menuNavDataBind();
                    this.Initialize();
                }
            }
        }

        #region 页面数据的处理

        void Initialize()
        {
            switch (this.AC)
            {
                case "list":            //列表
                    this.ListContainer.Visible = true;
                    this.ListButtonContainer.Visible = true;
                    Gets();
                    break;
                case "add":             //添加
                    this.AddContainer.Visible = true;
                    // The add form shows the current roster from users.xml; ReadXml throws if that
                    // file does not exist yet.
                    DataSet ds = new DataSet();
                    ds.ReadXml(filePath + "users.xml", XmlReadMode.ReadSchema);
                    this.userNameList.DataSource = ds.Tables[0];
                    this.userNameList.DataBind();
                    break;
                case "delete":          //删除
                    Delete();
                    break;
                case "unover":          //重新开始
                    SetOver(CymeVoIsOver.UnOver);
                    break;
                case "over":            //设为结束
                    SetOver(CymeVoIsOver.Over);
                    break;
                case "stat":            //统计
                    StatisticsContainer.Visible = true;
                    Statistics();
                    break;
                case "download":        //下载附件
                    DownloadAllFiles();
                    break;
            }
        }

        private void Statistics()
        {
            // PKID 0 or an unknown ID leaves detail null, which hides the statistics block.
            id = PKID;
            if(id >0)
            {
            detail  =CymeVo.Get(id);
            }
            if (detail == null)
            {
                StatisticsContainer.Visible = false;
                return;
            }

            string orderby = Request.QueryString["orderby"];
            if (orderby == "issubmit")
            {
                // CompareUser puts users who have not submitted before those who have; List.Sort
                // does not keep the original order among equal users.
                detail.Users.Sort(CompareUser);
            }
        }

        /// <summary>
        /// 比较学校用户数据对象
        /// </summary>
        /// <param name="user1">用户数据对象</param>
        /// <param name="user2">用户数据对象</param>
        /// <returns>整数值</returns>
        private static int CompareUser(CymeVoUsers user1, CymeVoUsers user2)
        {
            // Equal flags give 0; a submitted user1 gives 1, so it sorts after. For example,
            // [true, false] sorts to [false, true].
            if (user1.IsSubmit == user2.IsSubmit)
            {
                return 0;
            }
            if (user1.IsSubmit == true)
            {
                return 1;
            }
            return -1;
        }

        void SetOver(CymeVoIsOver over)
        {
            id = PKID;
            CymeVo _CymeVo = null;
            if (id > 0)
            {
                _CymeVo = CymeVo.Get(id);
            }

            if (_CymeVo != null)
            {
                // IsOver is the only field changed; the redirect keeps the page, class and menu so
                // the list reopens where it was.
                _CymeVo.IsOver = over;
                CymeVo.Update(_CymeVo);
                Response.Redirect("manageCymeVo.aspx?ac=list&currentPageIndex=" + PageIndex.ToString() + "&bigClassID=" + BigClassID.ToString() + "&menuID=" + MenuID.ToString());
                Response.End();
            }
            else
            {
                Response.Write("<html><head><script>alert('找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
        }

        void Delete()
        {
            CymeVo _CymeVo = null;

            int pkId = PKID;
            if (pkId != 0)
            {
                _CymeVo = CymeVo.Get(pkId);
            }

            if (_CymeVo == null)
            {
                Response.Write("<html><head><script>alert('找不到相关数据!');history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            // Only the record's owner may delete. Files under the record folder are removed
            // recursively before the record; folders remain. GetFiles throws if the folder is
            // missing.
            if (_CymeVo.UserID == this.UserId)
            {
                string[] filenames;
                filenames = Directory.GetFiles(filePath + _CymeVo.ID.ToString(), "*", SearchOption.AllDirectories);
                foreach (string filename in filenames)
                {
                    System.IO.File.Delete(filename);
                }
                CymeVo.Delete(_CymeVo);
                // The list URL passes the class as "type", which BigClassID reads when
                // "bigclassid" is absent.
                Response.Write("<html><head><script>alert('删除成功!');location.href = 'manageCymeVo.aspx?type=" + this.BigClassID.ToString() + "&menuid=" + this.MenuID.ToString() + "&ac=list&currentPageIndex=" + this.PageIndex.ToString() + "'; </script></head></html>");
                Response.End();
                return;
                
            }
            Response.Write("<html><head><script>alert('你没有权限删除!');history.go(-1);</script></head></html>");
            Response.End();
        }

        void Gets()
        {
            // The filter is built as "BigClassID = n"; turnOverPage takes the totals and writes
            // paging links into showPage, using currentUrl as the base.
            this.list = DataAccess.Model.CymeVo.Gets(this.PageIndex, this.pageSize, "BigClassID = " + this.BigClassID.ToString(),"","", out recordCount,out pageCount);
            turnOverPage(this.PageIndex, this.recordCount, this.pageSize, this.currentUrl, this.showPage);
        }

        string currentUrl
        {
            get
            {
                return PathPrefix + "user/ManageCymeVo.aspx?bigClassId=" + this.BigClassID.ToString() + "&menuId=" + this.MenuID.ToString();
            }
        }

        /// <summary>
        /// Walks up the menu chain recursively: column 1 of the first row is the next ID and column
        /// 2 is the name; an ID of 0 ends the walk. Chains longer than the 20 slots of menuSet
        /// throw.
        /// </summary>
        void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            int nextId;
            GetData data = new GetData();
            ds = data.MenuByPkId(pkId, 1000000);
            nextId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
            if (nextId == 0)
                return;

            menuNum++;
            menuNavBuild(nextId);
        }

        void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(this.MenuID);
            // menuSet starts at the current menu, so it is reversed to put the root first: with
            // menuNum 2 and menuSet [C, B, A], menuBack becomes [A, B, C].
            string[] menuBack = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                menuBack[i] = menuSet[menuNum - i];
            }
            menuNav.DataSource = menuBack;
            menuNav.DataBind();

            int j = 0;
            // Labels are filled by position, so the item order must match menuBack.
            foreach (DataListItem itm in menuNav.Items)
            {
                ((Label)(itm.FindControl("menuName"))).Text = menuBack[j];
                j++;
            }
        }
        #endregion

        #region 获取传来的参数

        /// <summary>
        /// 当前页面的操作
        /// </summary>
        string AC
        {
            get
            {
                string type = Request.QueryString["ac"];
                if (type == null)
                    type = "list";

                return type;
            }
        }

        /// <summary>
        /// 当前页数
        /// </summary>
        public int PageIndex
        {
            get
            {
                // TryParse leaves 0 for a missing or non-numeric value, which maps to page 1;
                // negative numbers pass through.
                int.TryParse(Request.QueryString["currentPageIndex"], out pageIndex);
                if (pageIndex == 0)
                    pageIndex = 1;
                return pageIndex;
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public int BigClassID
        {
            get
            {
                // ASP.NET query-string keys ignore case, so "bigClassID" in redirects matches. The
                // "type" key is the fallback used by the delete redirect.
                int.TryParse(Request.QueryString["bigclassid"], out bigClassID);
                if (bigClassID == 0)
                {
                    int.TryParse(Request.QueryString["type"], out bigClassID);
                }
                return bigClassID;
            }
        }

        /// <summary>
        /// 栏目号
        /// </summary>
        public int MenuID
        {
            get
            {
                int.TryParse(Request.QueryString["menuid"], out menuID);
                return menuID;
            }
        }

        /// <summary>
        /// PkId
        /// </summary>
        public int PKID
        {
            get
            {
                // Also writes the id field, which Statistics, SetOver and DownloadAllFiles then
                // use.
                int.TryParse(Request.QueryString["id"], out id);
                return id;
            }
        }
        #endregion

        protected void AddSave_Click(object sender, EventArgs e)
        {
            string title = this.AddTitle.Text.Trim();
            string memo = this.AddMemo.Text.Trim();
            if (title.Length == 0)
            {
                Response.Write("<html><head><script>alert('对不起,您提交的信息有误,请完善后重新提交!'); history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            // Takes the text after the last dot and lowercases it, so "Plan.DOC" gives "doc"; a
            // name with no dot yields the whole name and is rejected unless it equals doc or xls.
            string filename = this.AddFile.FileName.Substring(this.AddFile.FileName.LastIndexOf('.') + 1).ToLower();
            if (filename != "doc" && filename != "xls")
            {
                Response.Write("<html><head><script>alert('对不起,您提交的信息有误,请完善后重新提交!'); history.go(-1);</script></head></html>");
                Response.End();
                return;
            }
            // The template is stored under a fixed name until the record ID is known.
            this.AddFile.SaveAs(filePath + "template." + filename);
            bool isReload = this.ReloadUsers.Checked;
            // The roster is replaced only when the box is checked and an .xls file was uploaded
            // (case ignored); otherwise the existing users.xml is reused.
            if (isReload && AddUserNames.FileName.EndsWith(".xls", true, null))
            {
                AddUserNames.SaveAs(filePath + "users.xls");
                DataSet ds = ExcelToDst(filePath + "users.xls");
                if (ds != null)
                {
                    ds.WriteXml(filePath + "users.xml", XmlWriteMode.WriteSchema);
                }
                else
                {
                    Response.Write("<html><head><script>alert('对不起,您提交的信息有误,请完善后重新提交!'); history.go(-1);</script></head></html>");
                    Response.End();
                    return;
                }
            }

            CymeVo _CymeVo = new CymeVo();
            _CymeVo.ID = 0;
            // Strips the extension and its dot: "Plan.DOC" has length 8, minus 4, giving "Plan".
            _CymeVo.FileName = AddFile.FileName.Substring(0, AddFile.FileName.Length - (filename.Length + 1));
            _CymeVo.FileExtension = filename;
            _CymeVo.JoinTime = DateTime.Now;
            _CymeVo.BigClassID = this.BigClassID;
            _CymeVo.Memo = memo;
            _CymeVo.Title = title;
            _CymeVo.UserID = this.UserId;
            // Reads users.xml after any replacement above, so a new roster applies to this record.
            _CymeVo.Users = GetCymeVoUsers();
            _CymeVo.IsOver = CymeVoIsOver.UnOver;
            _CymeVo.ID = CymeVo.Add(_CymeVo);
            // If Add returns 0, no folder is made and the template stays under its temporary name.
            if (_CymeVo.ID != 0)
            {
                if (!Directory.Exists(filePath + _CymeVo.ID.ToString()))
                {
                    Directory.CreateDirectory(filePath + _CymeVo.ID.ToString());
                }
                string sourceAddress = filePath + "template." + filename;
                // The moved file keeps the uploaded name with its original case.
                File.Move(sourceAddress, filePath + _CymeVo.ID.ToString() + "/" + AddFile.FileName);
                File.Copy(filePath + "users.xml", filePath + _CymeVo.ID.ToString() + "/users.xml");
            }
            Response.Redirect("manageCymeVo.aspx?ac=list&currentPageIndex=" + this.PageIndex.ToString() + "&bigClassID=" + this.BigClassID.ToString() + "&menuID=" + this.MenuID.ToString());
            Response.End();
        }

        /// <summary>
        /// 取得用户的列表
        /// </summary>
        /// <returns>用户列表</returns>
        private List<CymeVoUsers> GetCymeVoUsers()
        {
            // Columns 0, 1 and 2 are read as user name, school name and region. IDs count from 1
            // in row order, and each user starts unsubmitted with a fixed placeholder submit time.
            List<CymeVoUsers> list = new List<CymeVoUsers>();
            DataSet ds = new DataSet();
            ds.ReadXml(filePath + "/users.xml", XmlReadMode.ReadSchema);
            if (ds != null && ds.Tables.Count > 0)
            {
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    list.Add(
                        new CymeVoUsers()
                        {
                            ID = i + 1,
                            UserName = ds.Tables[0].Rows[i][0].ToString(),
                            SchoolName = ds.Tables[0].Rows[i][1].ToString(),
                            Region = ds.Tables[0].Rows[i][2].ToString(),
                            IsSubmit = false,
                            SubmitTime = new DateTime(2000, 1, 1)
                        }
                    );
                }
            }
            return list;
        }

        /// <summary>
        /// 将excel表中的数据导入到数据集中
        /// </summary>
        /// <param name="Path">上传的文件路径</param>
        /// <returns>一个数据集</returns>
        private DataSet ExcelToDst(string Path)
        {
            try
            {
                // Jet OLE DB with Excel 8.0 reads .xls files. The first table in the schema
                // listing is read whole and renamed Users. A sheet with fewer than 2 columns, or
                // any exception, yields null.
                string strConn = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Path + ";Extended Properties=Excel 8.0;";
                OleDbConnection objConn = new OleDbConnection(strConn);
                objConn.Open();
                string strTable = "";
                OleDbDataAdapter objAdapter1 = null;
                DataSet objDataset1 = null;
                DataTable schemaTableInfo = objConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                string TableName = schemaTableInfo.Rows[0]["TABLE_NAME"].ToString();
                strTable = "select * from [" + TableName + "]";
                objAdapter1 = new OleDbDataAdapter(strTable, strConn);
                objDataset1 = new DataSet();
                objAdapter1.Fill(objDataset1, "table0");
                objAdapter1.Dispose();
                objConn.Close();
                objDataset1.Tables[0].TableName = "Users";
                if (objDataset1.Tables[0].Columns.Count < 2)
                {
                    objDataset1 = null;
                }
                return objDataset1;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 批量下载已提交的文件
        /// </summary>
        protected void DownloadAllFiles()
        {
            try
            {

                // Response.End inside Download aborts the thread, and ThreadAbortException is
                // rethrown at the end of the catch. The alert below is therefore written only when
                // the record is missing or an earlier step fails, such as a submitted file that is
                // not on disk.
                id = PKID;
                CymeVo _CymeVo = null;
                if (id > 0)
                {
                    _CymeVo = CymeVo.Get(id);
                }

                if (_CymeVo != null)
                {
                    List<string> filesList = new List<string>();
                    string filesPath = Server.MapPath("~/images/cymevo/" + _CymeVo.ID.ToString() + "/");
                    string fileName = null;
                    foreach (CymeVoUsers user in _CymeVo.Users)
                    {
                        if (user.IsSubmit == true)
                        {
                            // Submitted files are expected in the record folder, named by school
                            // name plus the template extension.
                            fileName = user.SchoolName + "." + _CymeVo.FileExtension;
                            filesList.Add(filesPath + fileName);
                        }
                    }
                    // Each character that is invalid in a file name becomes "_", so the title
                    // "a/b" gives "a_b.zip".
                    string zipPath = filesPath + string.Join("_", _CymeVo.Title.Split(Path.GetInvalidFileNameChars())) + ".zip";
                    using (ZipOutputStream stream = new ZipOutputStream(File.Create(zipPath)))
                    {
                        Compression(filesList, stream);
                        // Finish and Close must come before Download so that the zip is complete
                        // and its length is correct when it is sent.
                        stream.Finish();
                        stream.Close();
                        Download(zipPath);
                    }
                    return;
                }
            }
            catch
            {
            }
            Response.Write("<html><head><script>alert('发生未知错误!');history.go(-1);</script></head></html>");
            Response.End();
        }

        /// <summary>
        /// 下载压缩包文件
        /// </summary>
        /// <param name="filepath">文件路径</param>
        private void Download(string filepath)
        {
            FileInfo fi = new FileInfo(filepath);
            Response.Clear();
            // The file name is URL-encoded for the header; TransmitFile sends the file from disk
            // without loading it into memory.
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + System.Web.HttpUtility.UrlEncode(fi.Name));
            Response.AppendHeader("Content-Length", fi.Length.ToString());
            Response.Charset = "gb2312";
            string fileType = fi.Extension;
            Response.ContentType = "application/octet-stream";
            Response.TransmitFile(fi.FullName);
            Response.End();
            Response.Write("<script>window.close();</script>");
        }

        private void Compression(List<string> files, ZipOutputStream stream)
        {
            // One 1 MB buffer is reused for every file, and each file becomes one zip entry named
            // by its bare file name.
            long length = 1024 * 1024L;
            long position = 0L;
            byte[] buffer = new byte[length];
            foreach (string str in files)
            {
                // Reset for each file because the last chunk of the previous file may have shrunk
                // it.
                length = 1024 * 1024L;
                position = 0L;
                FileStream fileStream = File.OpenRead(str);
                ZipEntry entry = new ZipEntry(Path.GetFileName(str));
                entry.DateTime = DateTime.Now;
                entry.Size = fileStream.Length;
                stream.PutNextEntry(entry);
                while (position < fileStream.Length)
                {
                    // A 2.5 MB file is copied in chunks of 1 MB, 1 MB and 0.5 MB.
                    if (fileStream.Length - position < 1024 * 1024L)
                    {
                        length = fileStream.Length - position;
                    }
                    fileStream.Read(buffer, 0, (int)length);
                    stream.Write(buffer, 0, (int)length);
                    position += length;
                }
                fileStream.Close();
            }
        }
    }
}
