namespace web.User
{
    public partial class manageSearchHorizontal
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected global::web.Module.menuout MenuBack1;
        protected global::System.Web.UI.WebControls.DataList menuNav;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trEdit;
    }
}
