namespace web.Admin
{
    public partial class verifyImg
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
    }
}
