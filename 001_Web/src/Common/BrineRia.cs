using System.Data;
using System.IO;
using System.Web;
using System.Xml;

namespace Common
{
    /// <summary>
    /// 教育局单位新闻统计用：单位编号与名称、统计表导出 Excel（单位信息同 HuiMin）
    /// </summary>
    public class BrineRia : HuiMin
    {
        /// <summary>
        /// 单位类别下所有单位的编号，逗号分隔
        /// </summary>
        public static string GetUnitIds(string unitType)
        {
            string ids = "";
            foreach (XmlElement unit in Units())
            {
                // The category is matched by exact name on the unit's parent element.
                if (((XmlElement)unit.ParentNode).GetAttribute("name") == unitType)
                {
                    // Ids are joined with commas and no leading comma. A category with no units
                    // gives "".
                    ids += (ids == "" ? "" : ",") + unit.GetAttribute("id");
                }
            }
            return ids;
        }

        /// <summary>
        /// 单位名称；不是一个单位的编号（如 0 或多个编号）时为单位类别 unitType
        /// </summary>
        public static string GetUnitName(string ids, string unitType)
        {
            foreach (XmlElement unit in Units())
            {
                // A comma list never equals a single id, so it falls through to unitType.
                if (unit.GetAttribute("id") == ids)
                {
                    return unit.GetAttribute("name");
                }
            }
            return unitType;
        }

        /// <summary>
        /// 把表作为 Excel 文件（fileName.xls）下载，结束本次响应
        /// </summary>
        public static void ToExcel(DataTable dt, string fileName)
        {
            string path = Path.GetTempFileName();
            DataSet ds = new DataSet();
            // A DataTable can belong to only one DataSet, so a copy is added.
            ds.Tables.Add(dt.Copy());
            if (!new Excel(path).Export(ds))
            {
                throw new IOException("导出Excel失败：" + fileName);
            }
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "application/ms-excel";
            // UrlEncode keeps non-ASCII file names intact in the header.
            response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(fileName) + ".xls");
            response.BinaryWrite(File.ReadAllBytes(path));
            File.Delete(path);
            // The temp file is deleted before End, because End stops the request.
            response.End();
        }
    }
}
