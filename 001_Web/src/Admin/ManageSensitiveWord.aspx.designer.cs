namespace web.Admin
{
    public partial class ManageSensitiveWord
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow ListContainer;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow AddContainer;

        protected global::System.Web.UI.WebControls.TextBox AddWord;

        protected global::System.Web.UI.WebControls.DropDownList AddLevel;

        protected global::System.Web.UI.WebControls.Button AddSave;

        protected global::System.Web.UI.WebControls.Button EditSave;
    }
}
