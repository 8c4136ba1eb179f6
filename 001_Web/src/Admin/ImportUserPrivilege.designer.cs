namespace Web.Admin
{
    public partial class ImportUserPrivilege
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
