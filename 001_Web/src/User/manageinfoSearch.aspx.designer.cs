namespace web.User
{
    public partial class manageinfoSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::web.Module.menuout MenuBack1;
        protected global::System.Web.UI.WebControls.DataList menuNav;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow InfoListBox;
        protected global::System.Web.UI.WebControls.GridView InfoList;
        protected global::System.Web.UI.WebControls.Label Description;
        protected global::System.Web.UI.WebControls.HyperLink First;
        protected global::System.Web.UI.WebControls.HyperLink Previous;
        protected global::System.Web.UI.WebControls.HyperLink Next;
        protected global::System.Web.UI.WebControls.HyperLink Last;
        protected global::System.Web.UI.WebControls.LinkButton Import;
        protected global::System.Web.UI.WebControls.LinkButton Condition;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor ResultClientButton;
        protected global::System.Web.UI.WebControls.LinkButton Result;
        protected global::System.Web.UI.WebControls.LinkButton ClearData;
        protected global::System.Web.UI.WebControls.LinkButton ResultFormat;
        protected global::System.Web.UI.WebControls.LinkButton Memo;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ConditionBox;
        protected global::System.Web.UI.WebControls.Table ConditionTable;
        protected global::System.Web.UI.WebControls.Button ConditionSave;
        protected global::System.Web.UI.WebControls.HiddenField ConditionValueList;
        protected global::System.Web.UI.WebControls.HiddenField WhereConditionValueList;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell AddFields;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell AddRelations;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell AddLogicals;
        protected global::System.Web.UI.WebControls.ListBox SelectSourceList;
        protected global::System.Web.UI.WebControls.ListBox SelectDestinationList;
        protected global::System.Web.UI.WebControls.TextBox ResultValueList;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ImportBox;
        protected global::System.Web.UI.WebControls.FileUpload ExcelFile;
        protected global::System.Web.UI.WebControls.Button ImportSaveButton;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ResultFormatBox;
        protected global::System.Web.UI.WebControls.HiddenField TxtResultFormat;
        protected global::System.Web.UI.WebControls.Button ResultFormatSaveButton;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow MemoBox;
        protected global::System.Web.UI.WebControls.DropDownList DDLIsUserDefineHelp;
        protected global::System.Web.UI.WebControls.TextBox TxtUserDefineHelp;
        protected global::System.Web.UI.WebControls.Button MemoSave;
    }
}
