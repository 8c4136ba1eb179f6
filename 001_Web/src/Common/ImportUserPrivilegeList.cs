using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 一个用户及其各栏目权限，供导出用户权限
    /// </summary>
    public class ImportUserPrivilegeList
    {
        public string UserName { get; set; }
        public string FullName { get; set; }
        /// <summary>
        /// Export reads Count, so this must be set, even if empty.
        /// </summary>
        public List<MenuPrivilege> PriviligeList { get; set; }
    }
}
