namespace web.User
{
    public partial class managesearchSelectBigClass
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm myform;
        protected global::System.Web.UI.WebControls.ListBox d_b1;
        protected global::System.Web.UI.WebControls.ListBox d_b2;
        protected global::System.Web.UI.WebControls.Button Submit;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
    }
}
