namespace web.Admin
{
    public partial class userInfo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm user;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label name;
        protected global::System.Web.UI.WebControls.Label fullName;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl pho;
        protected global::System.Web.UI.WebControls.Label sex;
        protected global::System.Web.UI.WebControls.Label born;
        protected global::System.Web.UI.WebControls.Label company;
        protected global::System.Web.UI.WebControls.Label LblDepartment;
        protected global::System.Web.UI.WebControls.Label department;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow RoleBox;
        protected global::System.Web.UI.WebControls.Label LblRole;
        protected global::System.Web.UI.WebControls.Label logTime;
        protected global::System.Web.UI.WebControls.Label logIp;
        protected global::System.Web.UI.WebControls.Label loginNum;
        protected global::System.Web.UI.WebControls.Label appear;
        protected global::System.Web.UI.WebControls.Label loginTime;
        protected global::System.Web.UI.WebControls.Label loginIp;
        protected global::System.Web.UI.WebControls.Label tel;
        protected global::System.Web.UI.WebControls.Label qq;
        protected global::System.Web.UI.WebControls.Label email;
        protected global::System.Web.UI.WebControls.TextBox intro;
    }
}
