using System.Web;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 单位信息：webBase.Config.HMpath 所指的 edu_unitinfo.xml，config 下是单位类别（unitstype），
    /// 其下是各单位（school），都带 id、name；文章的来源（CopyFrom）存单位 id
    /// </summary>
    public class HuiMin
    {
        /// <summary>
        /// 单位所在的单位类别名称；不是任何单位的编号（如 0）为“全部”
        /// </summary>
        public static string ContainNodes(string unitId)
        {
            foreach (XmlElement unit in Units())
            {
                if (unit.GetAttribute("id") == unitId)
                {
                    // The first unit with that id wins.
                    return ((XmlElement)unit.ParentNode).GetAttribute("name");
                }
            }
            return "全部";
        }

        /// <summary>
        /// 所有单位节点
        /// </summary>
        protected static XmlNodeList Units()
        {
            return SbwCache.XmlCache(HttpContext.Current.Server.MapPath(webBase.Config.HMpath)).SelectNodes("/config/*/*");
        }
    }
}
