using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// 名=值 参数表（如栏目权限串 canAdd=1|canEdit=0 拆开后的各项）；没有的名取出为 null
    /// </summary>
    public class ParamModel
    {
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public string this[string name]
        {
            get
            {
                string value;
                // A missing name leaves value null. A null name throws, as Dictionary does.
                values.TryGetValue(name, out value);
                return value;
            }
            set
            {
                // Setting an existing name overwrites it.
                values[name] = value;
            }
        }
    }
}
