/*
 * Holds one sensitive word record as auto-properties: a numeric key, a string ID, a level and the
 * word text.
 */
using SystemFramework;
using System.Data.SqlClient;


namespace DataAccess.Model
{
    /// <summary>
    /// 敏感词
    /// </summary>
    public class SensitiveWord
    {
        public int pkId { get; set; }

        public string ID { get; set; }

        public int Level { get; set; }

        public string Word { get; set; }
    }
}
