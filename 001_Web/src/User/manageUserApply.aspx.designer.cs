namespace web.User
{
    public partial class manageUserApply
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::web.Module.menuout MenuBack1;
        protected global::System.Web.UI.WebControls.DataList menuNav;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow UserApplyList;
        protected global::System.Web.UI.WebControls.GridView UserApplyGrid;
        protected global::System.Web.UI.WebControls.Label Description;
        protected global::System.Web.UI.WebControls.HyperLink First;
        protected global::System.Web.UI.WebControls.HyperLink Previous;
        protected global::System.Web.UI.WebControls.HyperLink Next;
        protected global::System.Web.UI.WebControls.HyperLink Last;
        protected global::System.Web.UI.WebControls.LinkButton Export;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow UserApplyEdit;
        protected global::System.Web.UI.WebControls.DetailsView UserApplyDetails;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.LinkButton Save;
        protected global::System.Web.UI.WebControls.LinkButton Cancel;
    }
}
