/*
 * Builds an XML text report of one monitored post. The report holds who posted it, from which IP,
 * when, its title and link, and a Records list with one element per sensitive-word hit.
 * SensitiveWordMonitorData.ToString writes the outer elements and asks each
 * SensitiveWordMonitorDataRecord for its own Record element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace DataAccess.Model
{
    /// <summary>
    /// 记录敏感词监控数据
    /// </summary>
    public class SensitiveWordMonitorData
    {
        //发布人
        public string AccountId { get; set; }

        //发布人Ip
        public string RemoteIp { get; set; }

        //发布时间
        public DateTime CreationTime { get; set; }

        //标题
        public string Title { get; set; }

        //链接地址
        public string LinkUrl { get; set; }

        //监控的记录
        public List<SensitiveWordMonitorDataRecord> SensitiveWordMonitorDataRecords { get; set; }

        /// <summary>
        /// 输出XML格式
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The XML is built by hand. Record Content is HTML-encoded in the record's own
            // ToString. The other text values are HTML-encoded here.
            StringBuilder sbResult = new StringBuilder();
            // The declaration names utf-8, but the result is a .NET string, and it only becomes
            // utf-8 bytes if the code that writes it out uses that encoding.
            sbResult.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?><SensitiveWordMonitorData>");
            sbResult.Append(String.Format("<AccountId>{0}</AccountId>", HttpUtility.HtmlEncode(AccountId)));
            sbResult.Append(String.Format("<RemoteIp>{0}</RemoteIp>", HttpUtility.HtmlEncode(RemoteIp)));
            // The time is written with a fixed pattern and a 24-hour clock, so it is not encoded.
            sbResult.Append(String.Format("<CreationTime>{0}</CreationTime>", CreationTime.ToString("yyyy-MM-dd HH:mm:ss")));
            sbResult.Append(String.Format("<Title>{0}</Title>", HttpUtility.HtmlEncode(Title)));
            sbResult.Append(String.Format("<LinkUrl>{0}</LinkUrl>", HttpUtility.HtmlEncode(LinkUrl)));

            sbResult.Append("<Records>");
            // A null list throws here, while null entries inside it are skipped.
            foreach (SensitiveWordMonitorDataRecord swmdr in SensitiveWordMonitorDataRecords)
            {
                if(swmdr != null)
                     sbResult.Append(swmdr.ToString());
            }
            sbResult.Append("</Records>");

            sbResult.Append("</SensitiveWordMonitorData>");
            return sbResult.ToString();
        }
    }

    /// <summary>
    /// 监控数据的记录
    /// </summary>
    public class SensitiveWordMonitorDataRecord
    {
        //敏感级别
        public int WordLevel { get; set; }

        //匹配的原文（已按要求闪紫）
        public string Content { get; set; }

        //匹配原文中的敏感词
        public string Word { get; set; }

        /// <summary>
        /// 输出XML
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The record gives WordLevel as a number and Content HTML-encoded, which escapes
            // characters such as < and & so the text keeps the XML well formed.
            return String.Format(@"<Record><WordLevel>{0}</WordLevel><Content>{2}</Content></Record>",
                WordLevel, Word, HttpUtility.HtmlEncode(Content));
        }
    }
}
