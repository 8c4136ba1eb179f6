namespace web.User
{
    public partial class manageCymeVo
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::web.Module.menuout MenuBack1;
        protected global::System.Web.UI.WebControls.DataList menuNav;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ListContainer;
        protected global::System.Web.UI.WebControls.Label showPage;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow AddContainer;
        protected global::System.Web.UI.WebControls.TextBox AddTitle;
        protected global::System.Web.UI.WebControls.FileUpload AddFile;
        protected global::System.Web.UI.WebControls.TextBox AddMemo;
        protected global::System.Web.UI.WebControls.GridView userNameList;
        protected global::System.Web.UI.WebControls.CheckBox ReloadUsers;
        protected global::System.Web.UI.WebControls.FileUpload AddUserNames;
        protected global::System.Web.UI.WebControls.Button AddSave;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ListButtonContainer;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow StatisticsContainer;
    }
}
