/*
 * Lists the contribution annotation records in a grid and lets an administrator add one, edit one
 * or delete the checked ones. Page_Load checks admin rights and binds the grid only on the first
 * request. The grid's Edit command copies a row into the title and content boxes and sets the
 * inherited pkId. add_Click then updates that record, or creates a new one when pkId is 0.
 * ok_Click deletes each checked row. Every save or delete is written to the operation log and
 * followed by adminDataBind, which puts the form back into add mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using COM;

namespace web.Admin
{
    public class ManageContributePostil : AdminPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.DataGrid adminDataGrid;
        protected System.Web.UI.WebControls.Button ok;
        protected System.Web.UI.WebControls.TextBox txtTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtContent;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Button add;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Non-admins are sent to an error page; Response.Redirect(string) ends the response,
            // so the code below runs only for authorized users.
            if (!authorizationAdmin("admin"))
            {
                Response.Redirect("exceedPowers .htm");
            }
            delRubbishFiles();
            // The grid is bound only on the first request, so a postback keeps the existing items
            // and checkbox states for ok_Click and editAdmin to read.
            if (Page.IsPostBack == false)
            {
                adminDataBind();
            }
        }

        /// <summary>
        /// Clears the boxes, sets the button caption to "Add" and pkId to 0, then rebinds the grid
        /// from GetAllContributePostil.
        /// </summary>
        private void adminDataBind()
        {
            txtTitle.Text = "";
            txtContent.Text = "";
            add.Text = "添 加";
            pkId = 0;

            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = GD.GetAllContributePostil();
            adminDataGrid.DataSource = ds;
            adminDataGrid.DataBind();

            foreach (DataGridItem item in adminDataGrid.Items)
            {
                LinkButton b1 = (LinkButton)item.FindControl("btnEdit");
                CheckBox cb1 = (CheckBox)item.FindControl("cbDel");
                // Column 3 holds the isSystem flag: rows marked "1" get their edit link and delete
                // box disabled, and the raw flag is replaced by a yes/no label for display.
                if (item.Cells[3].Text.Trim() == "1")
                {
                    b1.Enabled = false;
                    cb1.Enabled = false;
                    item.Cells[3].Text = "是";
                }
                else
                {
                    b1.Enabled = true;
                    cb1.Enabled = true;
                    item.Cells[3].Text = "否";
                }
            }
        }
        //---------------------------------Web 窗体设计器生成的代码--------------------------------
        protected override void OnInit(EventArgs e)
        {
            // The ItemCommand handler is attached before base.OnInit, so it is in place before
            // postback events for the grid are raised.
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
            this.adminDataGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.editAdmin);
        }
        //-----------------------------------------------------------------------------------------

        protected void add_Click(object sender, EventArgs e)
        {
            DataAccess.ModifyData MD = new DataAccess.ModifyData();
            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet myDataSet = new DataSet();
            // The DataSet returned for pkId supplies both the schema of "table" for a new row and,
            // when editing, the existing row at index 0.
            myDataSet = GD.GetContributePostilByPkId(pkId);
            DataRow myRow;
            if (pkId == 0)
            {
                myRow = myDataSet.Tables["table"].NewRow();
                // New records get pkId 0 and isSystem 0, so they show in the grid as editable and
                // deletable.
                myRow["pkId"] = 0;
                myRow["title"] = this.txtTitle.Text;
                myRow["content"] = this.txtContent.Text;
                myRow["isSystem"] = 0;
                SetOperationLog("投稿批注管理：新增投稿批注", "操作成功", "新增投稿批注：" + this.txtTitle.Text);
            }
            else
            {
                myRow = myDataSet.Tables["table"].Rows[0];
                myRow["title"] = this.txtTitle.Text;
                myRow["content"] = this.txtContent.Text;
                SetOperationLog("投稿批注管理：编辑投稿批注", "操作成功", "编辑投稿批注：" + this.txtTitle.Text);
            }
            MD.ContributePostil(myRow);
            adminDataBind();
            pkId = 0;
        }

        protected void ok_Click(object sender, EventArgs e)
        {
            string columnNames = "";
            foreach (DataGridItem myRow in adminDataGrid.Items)
            {
                CheckBox ch = (CheckBox)myRow.FindControl("cbDel");
                // Column 0 holds the key and column 1 the title; the titles of the deleted rows
                // are joined with <br> into one log entry, which is empty when nothing was
                // checked.
                int tmpPkId = Convert.ToInt32(myRow.Cells[0].Text);
                if (ch.Checked)
                {
                    delRow(tmpPkId);
                    columnNames = columnNames + "<br>" + myRow.Cells[1].Text;
                }
            }
            SetOperationLog("投稿批注管理：保存删除", "操作成功", "保存删除：" + columnNames);
            adminDataBind();
        }

        public void editAdmin(Object sender, DataGridCommandEventArgs e)
        {
            string title = e.Item.Cells[1].Text;
            string content = e.Item.Cells[2].Text;
            switch (e.CommandName) {
                case "Edit":
                    // Only "Edit" is handled; the key stored here is what makes the next add_Click
                    // update this record rather than create one.
                    pkId = Convert.ToInt32(e.Item.Cells[0].Text);
                    editRow(title, content);
                    break;
            }
        }

        private void editRow(string title, string content)
        {
            txtTitle.Text = title;
            txtContent.Text = content;
            add.Text = "更 新";
        }

        /// <summary>
        /// The pkId parameter hides the inherited pkId field, so deleting a row leaves the current
        /// edit state unchanged.
        /// </summary>
        private void delRow(int pkId)
        {
            DataAccess.DeleteData DD = new DataAccess.DeleteData();
            DD.ContributePostil(pkId);
        }
    }
}
