/*
 * Lists, edits, deletes and exports user application records. Page_Load checks authorization when
 * menuId is nonzero and cleans leftover files. It reads pageIndex from the query string, and on
 * the first request it either builds the breadcrumb or redirects when bigClassId is 0. It then
 * rebinds the grid on every request. The fields pageCount and recordCount are shared state: each
 * UserApply.List call fills them by ref, and the paging links and the export size are read from
 * them. Paging links carry type, menuId and pageIndex, and BigClassId and MenuId read these by
 * position.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace web.User
{
    public partial class manageUserApply : UserPageBase
    {
    
        /// <summary>
        /// Holds menu names collected from the current menu up toward the root by menuNavBuild;
        /// menuNum is the index of the last slot filled.
        /// </summary>
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        #region/****************初始化（Page_Load）********************/
        /// <summary>
        /// Filled by authorizationUser through ref, and only when menuId is nonzero.
        /// </summary>
        bool canManage = false;
        /// <summary>
        /// Overwritten by every UserApply.List call, so they always describe the most recent query.
        /// </summary>
        int pageCount = 0;
        int recordCount = 0;
        /// <summary>
        /// One-based page number taken from the query string in Page_Load.
        /// </summary>
        int pageIndex = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            ret = Request.Url.ToString();
            if (menuId != 0)
            {
                authorizationUser(menuId, ref canManage);
            }

            delRubbishFiles();
            // TryParse leaves 0 on failure, so a missing or non-numeric pageIndex becomes 1 here;
            // a numeric value such as 0 or one past the last page is kept as given.
            if (Int32.TryParse(Request.QueryString.Get("pageIndex"), out pageIndex) == false)
            {
                pageIndex = 1;
            }
            if (!IsPostBack)
            {
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                }
                else
                {
                    Response.Redirect(base.PathPrefix + "user/manageInfos.aspx");
                }
            }
            // Runs on postbacks too, and Page_Load comes before postback event handlers, so
            // handlers that index UserApplyGrid.Rows see the rows bound here.
            UserApplyDataBind(base.pageSize, pageIndex);
        }  
        #endregion
        #region/***************Bind***********************/

        /// <summary>
        /// 注册服务数据绑定，通过services函数List把ds数据集合绑定到Grid控件
        /// </summary>
        public void UserApplyDataBind(int pageSize, int pageIndex)
        {
            // Returns one page of records and sets pageCount and recordCount for the link logic
            // below.
            DataSet ds = DataAccess.Model.UserApply.List(pageSize, pageIndex, ref pageCount, ref recordCount);
            UserApplyGrid.DataSource = ds.Tables[0];
            UserApplyGrid.DataBind();
            // Any rebind leaves edit mode by showing the list panel and hiding the edit panel.
            UserApplyList.Visible = true;
            UserApplyEdit.Visible = false;

            //------------------------------------
            //标签数据绑定
            Description.Text = (Convert.ToString("主题数：") + Convert.ToString(recordCount) + Convert.ToString(" 页数：") + Convert.ToString(pageCount)) + " 每页：" + Convert.ToString(this.pageSize) + " 当前页：" + Convert.ToString(pageIndex) + Convert.ToString("　　　");

            // First omits pageIndex, so Page_Load falls back to page 1 for it.
            First.NavigateUrl = "?type=" + BigClassId + "&menuId=" + MenuId;
            Last.NavigateUrl = "?type=" + BigClassId.ToString() + "&menuId=" + MenuId.ToString() + "&pageIndex=" + pageCount;
            // With zero or one page there is nothing to navigate, so all four links are hidden and
            // the method returns before building Previous or Next.
            if (pageCount <= 1)
            {
                First.Visible = false;
                Previous.Visible = false;
                Next.Visible = false;
                Last.Visible = false;
                return;
            }
            // Example with pageCount 3: on page 1, First and Previous are hidden and Next points
            // to pageIndex=2; on page 3, Next and Last are hidden and Previous points to
            // pageIndex=2.
            if (pageIndex == 1)
            {
                Previous.Visible = false;
                First.Visible = false;
            }
            else
            {
                Previous.NavigateUrl = "?type=" + BigClassId.ToString() + "&menuId=" +
                MenuId.ToString() + "&pageIndex=" + (pageIndex - 1);
            }
            if (pageIndex == pageCount)
            {
                Next.Visible = false;
                Last.Visible = false;

            }
            else
            {
                Next.NavigateUrl = "?type=" + BigClassId.ToString() + "&menuId=" +
                MenuId.ToString() + "&pageIndex=" + (pageIndex + 1);
            }


        }
        #endregion

        #region/****************属性********************/
        /// <summary>
        /// 大类Id
        /// </summary>
        protected int BigClassId
        {
            get
            {
                // Reads by position, not by name, so type must come first and menuId second, as
                // the paging links build them; with any other parameter count the result is 0, and
                // non-numeric text makes Convert.ToInt32 throw.
                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                else
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 菜单Id
        /// </summary>
        protected int MenuId
        {
            get
            {

                if (Request.QueryString.Count == 2 || Request.QueryString.Count == 3)
                {
                    Request.QueryString[1].ToString();
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 当前页数
        /// </summary>
        protected int CurrentPageIndex
        {
            get
            {
                // A missing parameter makes ToString throw on null and non-numeric text makes the
                // conversion throw; both are caught and give 1.
                try
                {
                    int num = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return num;
                }
                catch
                {
                    return 1;
                }
            }
        }
        private string currentUrl
        {
            // Built from the base fields bigClassId and menuId, not from the query-string
            // properties above.
            get { return base.PathPrefix + "user/manageNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId; }
        }
        #endregion
        #region/****************菜单导航路径相关********************/
        /// <summary>
        /// 菜单导航
        /// </summary>
        /// <param name="pkId">根目录</param>
        private void menuNavBuild(int pkId)
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            // The returned table is read as column 1 = parent id and column 2 = menu name; an id
            // with no row makes Rows[0] throw.
            ds = gd.MenuByPkId(pkId, 1000000);//一级菜单
            int parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
            // Stores the name at the current depth; with menu 7 whose parent is 3 and menu 3 whose
            // parent is 0, this gives menuSet[0] = name of 7, menuSet[1] = name of 3, and menuNum
            // = 1.
            menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString(); ;
            if (parentId == 0)
            {                    
                return;
            }
            else
            {
                // Recursion stops at a parent id of 0; a chain deeper than the 20 slots allocated
                // in menuNavDataBind would index past the array.
                menuNum++;
                menuNavBuild(parentId);
            }

        }
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);
            // Reverses the collected names so the root comes first; for the example above, Set =
            // [name of 3, name of 7].
            string[] Set = new string[menuNum + 1];
            for (int i = 0; i < menuNum + 1; i++)
            {
                Set[i] = menuSet[menuNum - i];
            }
            
            menuNav.DataSource = Set;
            menuNav.DataBind();
            // DataList items follow the data source order, so item j gets Set[j] as its label
            // text.
            int j = 0;
            foreach (System.Web.UI.WebControls.DataListItem dli in menuNav.Items)
            {
                Label lab = ((Label)dli.FindControl("menuName"));
                lab.Text = Set[j];
                j++;
            }

        }
        #endregion
        /// <summary>
        /// 注册服务修改
        /// </summary>
        protected void UserApplyGrid_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // The record key is taken from the text of the row's first cell, so that column must
            // show the numeric id.
            int pkid = Convert.ToInt32(UserApplyGrid.Rows[e.NewEditIndex].Cells[0].Text);

            DataSet ds = DataAccess.Model.UserApply.UserApplyDetails(pkid);
            // An empty result keeps the list visible and only shows a message.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                alert("对不起,找不到相关数据!");
                return;
            }
            UserApplyList.Visible = false;
            UserApplyEdit.Visible = true;
            UserApplyDetails.DataSource = ds;
            UserApplyDetails.DataBind();
        }

        /// <summary>
        /// 详细信息注册服务修改
        /// </summary>
        protected void UserApplySave_Click(object sender, EventArgs e)
        {
            DataAccess.Model.UserApply m = new DataAccess.Model.UserApply();
            // Each FindControl result is cast directly, so a control missing from the details
            // template throws here.
            m.PkId = Convert.ToInt32(((System.Web.UI.WebControls.Label)UserApplyDetails.FindControl("PkIdEdit")).Text.Trim());
            m.UnitName = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("UnitNameEdit")).Text.Trim();
            m.IBE = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("IBEEdit")).Text.Trim();
            m.UserName = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("UserNameEdit")).Text.Trim();
            m.Province = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("ProvinceEdit")).Text.Trim();
            m.City = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("CityEdit")).Text.Trim();
            m.County = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("CountyEdit")).Text.Trim();
            m.UnitType = Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)UserApplyDetails.FindControl("UnitTypeEdit")).SelectedValue);
            m.Phone = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("PhoneEdit")).Text.Trim();
            m.Email = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("EmailEdit")).Text.Trim();
            // Convert.ToInt32 on a bool gives 1 for checked and 0 for unchecked.
            m.AllowSendSms = Convert.ToInt32(((System.Web.UI.WebControls.CheckBox)UserApplyDetails.FindControl("AllowSendSmsEdit")).Checked);
            m.AllowSmsRemind = Convert.ToInt32(((System.Web.UI.WebControls.CheckBox)UserApplyDetails.FindControl("AllowSmsRemindEdit")).Checked);
            m.Memo = ((System.Web.UI.WebControls.TextBox)UserApplyDetails.FindControl("MemoEdit")).Text.Trim();
            DataAccess.Model.UserApply.Update(m);
            alert("数据修改成功!");
            UserApplyEdit.Visible = false;
            UserApplyList.Visible = true;
            // Rebinds with the query-string pageIndex, so the user returns to the page they were
            // on.
            UserApplyDataBind(base.pageSize, pageIndex);
        }
        protected void UserApplyGrid_DataBound(object sender, EventArgs e)
        {
            // HeaderRow is null when the grid rendered no header, so there is nothing to wrap.
            if (UserApplyGrid.HeaderRow == null) { return; }
            for (int i = 0; i < UserApplyGrid.HeaderRow.Cells.Count; i++)
            {
                // Wrapping each header text in nobr keeps column titles on one line.
                UserApplyGrid.HeaderRow.Cells[i].Text = "<nobr>"
                + UserApplyGrid.HeaderRow.Cells[i].Text
                + "</nobr>";
            }
        }

        /// <summary>
        /// 注册服务删除
        /// </summary>
        protected void UserApplyGrid_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Any failure in parsing the key, deleting or rebinding is caught and reported as one
            // generic failure message.
            try
            {
                int pkid = Convert.ToInt32(UserApplyGrid.Rows[e.RowIndex].Cells[0].Text);
                DataAccess.Model.UserApply.Delete(pkid);
                alert("删除成功!");
                UserApplyDataBind(base.pageSize, this.pageIndex);
            }
            catch
            {
                alert("对不起,删除失败!");
            }
        }
        /// <summary>
        /// 注册数据导出切换
        /// </summary>
        protected void ExcelExport(object sender, EventArgs e)
        {
           
            // The first call requests a one-row page only to learn recordCount; the second uses
            // that count as the page size, so all records come back as page 1 (for example, 250
            // records gives List(250, 1)).
            DataSet ds = DataAccess.Model.UserApply.List(1, 1, ref pageCount, ref recordCount);
            ds = DataAccess.Model.UserApply.List(recordCount, 1, ref pageCount, ref recordCount);//注册数据信息
            // The workbook is written to one fixed file name under the upload folder and removed
            // again by DownLoadFile after sending.
            string fileName = Server.MapPath("../images/Uploadfiles/UserApply.xls");
            Common.Excel xlsFile = new Common.Excel(fileName);
            if (xlsFile.Export(ds))
            {
                DownLoadFile(fileName);
            }
            else
            {
                alert("对不起,文件不存在!");
            }


        }
        /// <summary>
        /// Sends the file at path as an Excel attachment, then deletes it and ends the response.
        /// </summary>
        public void DownLoadFile(string path)
        {
            //根据物理路径创建FileInfo对象 
            System.IO.FileInfo FileInfo = new System.IO.FileInfo(path);

            //删除输出流 
            Response.Clear();
            //定义文件头信息 
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(Path.GetFileName(path)));
            //定义下载大小 
            Response.AppendHeader("Content-Length", FileInfo.Length.ToString());
            //定义编码 
            Response.Charset = "gb2312";
            //定义输出类型 
            Response.ContentType = "application/ms-excel";
            //输出文件 
            Response.TransmitFile(FileInfo.FullName);
            // Flushing before the delete sends the content while the file still exists on disk.
            Response.Flush();
            //导出文件发送后删除，不留在公开目录中
            FileInfo.Delete();
            // End stops page processing, so no page markup is appended to the downloaded file.
            Response.End();
            Response.Write("<script>window.close();</script>");


        }   
    
    }
}
