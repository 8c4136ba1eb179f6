using System.IO;
using System.Web;
using System.Web.Caching;
using System.Xml;

namespace Common
{
    /// <summary>
    /// XML 文件的缓存：按文件路径缓存 XmlDocument，文件改动（如页面 Save 之后）即失效，下次重新读取
    /// </summary>
    public class SbwCache
    {
        /// <summary>
        /// 取文件的 XmlDocument；文件不存在时返回空文档（由调用页提示文件不存在）
        /// </summary>
        public static XmlDocument XmlCache(string xpath)
        {
            XmlDocument xmlDoc = HttpRuntime.Cache[xpath] as XmlDocument;
            if (xmlDoc == null)
            {
                xmlDoc = new XmlDocument();
                // A missing file is not cached, so it is checked again on every call.
                if (File.Exists(xpath))
                {
                    xmlDoc.Load(xpath);
                    // The entry is evicted when the file changes. The cached document is shared by
                    // every request.
                    HttpRuntime.Cache.Insert(xpath, xmlDoc, new CacheDependency(xpath));
                }
            }
            return xmlDoc;
        }
    }
}
