/*
 * Lists library templates in a grid. An admin with readOthersAssign sees all templates; anyone
 * else sees only their own. Each row's edit and delete links are then enabled from its status cell
 * and the permission checks. Grid commands redirect to the edit page, delete a template, or copy
 * it. A delete first checks whether the template is referenced and then removes its leftover
 * files. A copy saves a "(副本)" duplicate owned by the current admin. Both delete and copy rebind
 * the grid and write an operation log.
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
    public class managerLibrariesTemplate : AdminPageBase
    {
        protected HyperLink HyperLink1;
        protected HtmlForm manage;
        protected DataGrid pageGrid;
        protected HtmlInputButton Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Authorization and rubbish-file cleanup run on every request, postbacks included,
            // before the grid is bound on the first load.
            authorizationAdmin();
            delRubbishFiles();
            if (!IsPostBack)
            {
                init();
            }
        }

        protected void init()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            if (readOthersAssign())
            {
                ds = gd.LibrariesTemplate();
            }
            else
            {
                ds = gd.LibrariesTemplateByAdminId(AdminId);
            }
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            pageGrid.DataSource = dv;
            pageGrid.DataBind();
            int status;
            // Relies on fixed cell positions: cell 3 is status and cell 4 is the id passed to the
            // permission checks. A status cell that is not numeric, such as empty text, counts as
            // 0.
            foreach (DataGridItem item in pageGrid.Items)
            {
                try
                {
                    status = Convert.ToInt32(item.Cells[3].Text);
                }
                catch
                {
                    status = 0;
                }
                // Status 1 disables delete only, and edit keeps its default state. For any other
                // status, both links follow the permission checks on cell 4. A confirm prompt
                // naming the CommandArgument is attached only when delete stays enabled.
                if (status == 1)
                {
                    ((LinkButton)item.FindControl("dell")).Enabled = false;
                }
                else
                {
                    ((LinkButton)item.FindControl("editt")).Enabled = editOthersAssign(Convert.ToInt32(item.Cells[4].Text.Trim()));
                    ((LinkButton)item.FindControl("dell")).Enabled = delOthersAssign(Convert.ToInt32(item.Cells[4].Text.Trim()));
                    if (((LinkButton)item.FindControl("dell")).Enabled)
                    {
                        confirm((LinkButton)item.FindControl("dell"), "你确定要删除“" + ((LinkButton)item.FindControl("dell")).CommandArgument.ToString() + "”吗？");
                    }
                }
            }
        }
        private void pageGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // pkId is read from cell 0 before the switch. Any command, even one not matched below,
            // therefore needs a numeric first cell.
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            switch (e.CommandName)
            {
                case "edit":
                    Response.Redirect("addlibrariesTemplate.aspx?pkId=" + pkId);
                    break;
                case "del1":
                    del(pkId);
                    break;
                case "copy1":
                    copy(pkId);
                    break;
            }
        }
        /// <summary>
        /// Loads the template, keeps its original name for the log, and resets pkId to 0. It
        /// appends "(副本)" to the name and assigns the current AdminId before saving. Example:
        /// "Header" becomes "Header(副本)". The grid is rebound before the log is written.
        /// </summary>
        private void copy(int pkId)
        {
            string tempLog = "";
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.LibrariesTemplateByPkId(pkId);
            DataRow row = ds.Tables["table"].Rows[0];
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            tempLog = row["name"].ToString();
            row["pkId"] = 0;
            row["name"] = row["name"].ToString() + "(副本)";
            row["adminId"] = AdminId;
            md.librariesTemplate(row);
            init();
            SetOperationLog("库模板管理：复制库模板", "操作成功", "复制库模板：" + tempLog + "-->" + row["name"].ToString());
        }
        protected void del(int pkId)
        {
            try
            {
                // When checkTransfer reports the template as referenced, the method alerts and
                // returns without deleting or rebinding.
                if (checkTransfer("003", pkId))
                {
                    alert("此项数据已被网页模板调用不能删除！");
                    return;
                }
                // A pkId of 0 skips deletion but still rebinds the grid.
                if (pkId != 0)
                {
                    DataAccess.GetData gd = new DataAccess.GetData();
                    DataSet ds = new DataSet();
                    ds = gd.LibrariesTemplateByPkId(pkId);
                    DataRow row = ds.Tables["table"].Rows[0];
                    // The library text is captured before the row is deleted, so delRubbishFiles
                    // can still use it afterwards.
                    string library = row["library"].ToString();
                    DataAccess.DeleteData dd = new DataAccess.DeleteData();
                    dd.LibrariesTemplate(pkId);
                    delRubbishFiles(library);
                    SetOperationLog("库模板管理：删除库模板", "操作成功", "删除库模板：" + row["name"].ToString());
                }
                init();
            }
            catch
            {
                // Any exception in the block, including a missing row or a failed delete, ends
                // here. The "related data" alert is shown and the grid is not rebound.
                alert("此项数据已与其它数据相关联不能删除！");
            }
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
        /// <summary>
        /// Without this wiring the edit, del1 and copy1 commands would reach no handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pageGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.pageGrid_ItemCommand);
        }
        #endregion
        protected void Button1_ServerClick(object sender, EventArgs e)
        {
            // Redirects with no pkId, unlike the edit command, which passes one.
            Response.Redirect("addlibrariesTemplate.aspx");
        }
    }
}
