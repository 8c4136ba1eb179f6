using System.Text.RegularExpressions;

namespace Common
{
    /// <summary>
    /// 防止 Sql 注入：过滤拼进查询或地址的用户输入
    /// </summary>
    public class DataSecurity
    {
        /// <summary>
        /// 去掉 SQL 关键字（整词，不分大小写）和语句分隔符、注释符；引号、比较符保留，
        /// 以便 "title like '%abc%'" 这样的条件在调用方还原 and/or/like 后仍可用
        /// </summary>
        public static string FilterSqlKeyword(string str)
        {
            return Regex.Replace(str,
                @"\b(and|or|like|select|insert|update|delete|drop|truncate|alter|create|exec|execute|declare|union|xp_\w*)\b|;|--|/\*|\*/",
                "", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// 去掉危险字符：引号、分号、尖括号、百分号、反斜杠和注释符 --
        /// </summary>
        public static string FilterBadChar(string str)
        {
            return Regex.Replace(str, @"['"";<>%\\]|--", "");
        }
    }
}
