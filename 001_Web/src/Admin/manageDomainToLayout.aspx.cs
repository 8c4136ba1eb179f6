/*
 * Admin page that maintains domain-to-layout mappings stored in the XML file
 * config/domainToLayout.xml. The mappings are listed in a GridView. Editing a row or pressing Add
 * switches a DetailsView into edit or insert mode and hides the Add button, and saving or leaving
 * that mode reverses both. Every change goes through the DomainToLayout data class with the file
 * path, after which the grid is rebound from the file.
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

namespace web.Admin
{
    public partial class manageDomainToLayout : AdminPageBase
    {
        /// <summary>
        /// Resolved on every request, postbacks included, because each event handler passes it to
        /// the data class.
        /// </summary>
        private string path;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.authorizationAdmin();
            path = Server.MapPath("../config/domainToLayout.xml");

            if (!Page.IsPostBack)
            {
                DomainToLayoutDataBind();
            }
        }
        #region DataBind
        private void DomainToLayoutDataBind()
        {
            DataSet ds = DataAccess.Model.DomainToLayout.List(path);
            // The grid is bound only when the file yields at least one table; otherwise binding is
            // skipped.
            if (ds.Tables.Count > 0)
            {
                DomainToLayoutGD.DataSource = DataAccess.Model.DomainToLayout.List(path).Tables[0];
                DomainToLayoutGD.DataBind();
            }
        }

        #endregion
        private void DomainToLayoutUpdate(DataSet ds)
        {
             DataAccess.Model.DomainToLayout.Update(ds,path);
        }

        #region Event

        #region Event of DomainToLayoutGD
        protected void DomainToLayoutGD_RowEditing(object sender, GridViewEditEventArgs e)
        {
            try
            {
                // The record key is read from the text of the grid row's first cell, so that
                // column must show the pkId.
                int pkid = Convert.ToInt32(DomainToLayoutGD.Rows[e.NewEditIndex].Cells[0].Text);
                DataView dv = DataAccess.Model.DomainToLayout.Search(path, pkid);
                domainToLayoutDV.DataSource = dv;
                domainToLayoutDV.DataBind();
                Add.Visible = false;
                domainToLayoutDV.ChangeMode(DetailsViewMode.Edit);
                domainToLayoutDV.Visible = true;
            }
            catch
            {
                // Any failure while loading the record, such as a non-numeric key, shows an alert,
                // steps the browser back and ends the response.
                Response.Write("<script>alert('对不起,数据有错误.请删除此行后再添加!\\r\\n可能是由于相应新闻页布局不存而导致的.');history.go(-1);</script>");
                Response.End();
            }
        }

        protected void DomainToLayoutGD_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Deletes by the key in the first cell, then rebinds so the grid matches the file.
            int pkid = Convert.ToInt32(DomainToLayoutGD.Rows[e.RowIndex].Cells[0].Text);
            DataAccess.Model.DomainToLayout.Delete(path, pkid);
            DomainToLayoutDataBind();
        }
        #endregion
        #region Event of domainToLayoutDV
        protected void domainToLayoutDV_ItemUpdating(object sender, DetailsViewUpdateEventArgs e)
        {

            // The key comes from the update's command argument; the record is rebuilt from the
            // form fields, not from the loaded row.
            int pkid = Convert.ToInt32(e.CommandArgument);
            DataAccess.Model.DomainToLayout d = new DataAccess.Model.DomainToLayout();
            d.PkId = pkid;
            d.Domain = ((TextBox)domainToLayoutDV.FindControl("domain")).Text;
            int intLayoutTemplateID = 0;
            // A non-numeric selection leaves LayoutTemplateId at 0.
            int.TryParse(((DropDownList)domainToLayoutDV.FindControl("layoutTemplateID")).SelectedValue,out intLayoutTemplateID);
            d.LayoutTemplateId = intLayoutTemplateID;

            d.Memo = ((TextBox)domainToLayoutDV.FindControl("memo")).Text;
            DataAccess.Model.DomainToLayout.Update(d, path);
            DomainToLayoutDataBind();
            domainToLayoutDV.Visible = false;
            Add.Visible = true;
        }

        protected void domainToLayoutDV_ModeChanging(object sender, DetailsViewModeEventArgs e)
        {
            // Runs on any mode change the DetailsView requests, such as cancel, and restores the
            // list state with Add shown.
            domainToLayoutDV.Visible = false;
            Add.Visible = true;
        }

        protected void Add_Click(object sender, EventArgs e)
        {
            // Insert mode opens the DetailsView with empty input fields.
            domainToLayoutDV.ChangeMode(DetailsViewMode.Insert);
            Add.Visible = false;
            domainToLayoutDV.Visible = true;
        }

        protected void domainToLayoutDV_ItemInserting(object sender, DetailsViewInsertEventArgs e)
        {
            string domain = ((TextBox)domainToLayoutDV.FindControl("domain")).Text;
            int intLayoutTemplateID = 0;
            int.TryParse(((DropDownList)domainToLayoutDV.FindControl("layoutTemplateID")).SelectedValue, out intLayoutTemplateID);
            string memo = ((TextBox)domainToLayoutDV.FindControl("memo")).Text;
            // Fields are read the same way as in the update handler, and the new record is built
            // with key 0.
            DataAccess.Model.DomainToLayout d =new DataAccess.Model.DomainToLayout(0, domain, intLayoutTemplateID, memo);

            DataAccess.Model.DomainToLayout.Insert(d, path);
            DomainToLayoutDataBind();
            domainToLayoutDV.Visible = false;
            Add.Visible = true;
        }

        protected DataView LayoutTemplateDataBind()
        {
            GetData GD = new GetData();
            DataSet ds = GD.LayoutTemplate();
            DataView dv = new DataView();
            dv.Table = ds.Tables[0];
            // Only layout templates of type 0 pass the RowFilter; the view covers the first table
            // returned.
            dv.RowFilter = "layoutTemplateType = 0";
            return dv;
        }

        #endregion

        #endregion
    }
}
