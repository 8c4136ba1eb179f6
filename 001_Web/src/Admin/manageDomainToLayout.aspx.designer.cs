namespace web.Admin
{
    public partial class manageDomainToLayout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm system;

        protected global::System.Web.UI.WebControls.GridView DomainToLayoutGD;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;

        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary2;

        protected global::System.Web.UI.WebControls.DetailsView domainToLayoutDV;

        protected global::System.Web.UI.WebControls.Button Add;
    }
}
