namespace Common
{
    /// <summary>
    /// 用户在一个栏目（菜单）上的权限，各项为权限配置的文字说明，供导出用户权限
    /// </summary>
    public class MenuPrivilege
    {
        public int MenuId { get; set; }
        public string MenuName { get; set; }
        /// <summary>
        /// These are text descriptions written as-is into the sheet, not flags.
        /// </summary>
        public string CanAuditNews { get; set; }
        public string CanAuditContribute { get; set; }
        public string CanSetRecommand { get; set; }
        public string CanSetTop { get; set; }
        public string CanAdd { get; set; }
        public string CanEdit { get; set; }
        public string CanDelete { get; set; }
        public string DefaultPassed { get; set; }
        public string ManageAll { get; set; }
    }
}
