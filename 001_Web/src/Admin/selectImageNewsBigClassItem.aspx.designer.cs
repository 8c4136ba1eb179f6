namespace web.Admin
{
    public partial class SelectImageNewsBigClassItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm myform;
        protected global::System.Web.UI.WebControls.ListBox d_b1;
        protected global::System.Web.UI.WebControls.ListBox d_b2;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden d_name;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden d_value;
    }
}
