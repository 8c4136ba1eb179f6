/*
 * Keeps an in-memory copy of the SensitiveWords table, uses it to find and mask listed words in
 * user text, and builds keys for reporting hits to a remote service. The static constructor loads
 * the list ordered by pkId, and each Insert, Update and Delete here reloads it, so Filter sees
 * changes made through this class. Filter(title, text, ...) turns matches into at most one record
 * per level 1 to 3. The second Filter overload reads those records back to pick the highest level
 * hit and mask level-2 words. GetKey appends the tick count to an MD5 of convention plus ticks,
 * and Check recomputes that hash from the trailing ticks.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Collections.Generic;

using System.Text;
namespace DataAccess.Model
{
    public class SensitiveWords
    {
        /// <summary>
        /// Prefix mixed into every key before hashing. GetKey and Check both use it, so a key
        /// verifies only against the same value.
        /// </summary>
        public static readonly string convention = "SHARED_SECRET_PLACEHOLDER";
        /// <summary>
        /// Cache read by both Filter overloads. Writers replace the whole list rather than editing
        /// it, so a loop already iterating keeps the previous list.
        /// </summary>
        private static List<DataAccess.Model.SensitiveWord> Words;
        /// <summary>
        /// Runs once before the class is first used and queries the database, so a database error
        /// here surfaces as a TypeInitializationException on first access.
        /// </summary>
        static SensitiveWords()
        {
            Words = GetSensitiveWords();
        }

        /// <summary>
        /// 增加违禁词
        /// </summary>
        /// <param name="word">违禁词对象</param>
        /// <returns>记录数</returns>
        public static int Insert(DataAccess.Model.SensitiveWord word)
        {
            SqlParameter[] prams = {
                Database.MakeInParam("@ID", SqlDbType.Char, 32, word.ID),
                Database.MakeInParam("@Level", SqlDbType.Int, 4, word.Level),
                Database.MakeInParam("@Word", SqlDbType.NVarChar, 50, word.Word),
            };
            int ret = 0;
            // The procedure's scalar result is parsed as an int. A result that is not an integer
            // string leaves ret at 0, which TryParse assigns on failure.
            int.TryParse(Database.ExecuteScalarToStr(CommandType.StoredProcedure, "SensitiveWords_Insert", prams), out ret);
            // Reloads after the write so the cache matches the table, still ordered by pkId.
            Words = GetSensitiveWords();
            return ret;
        }
        /// <summary>
        /// 更新违禁词
        /// </summary>
        /// <param name="word">违禁词</param>
        public static void Update(DataAccess.Model.SensitiveWord word)
        {
            SqlParameter[] prams = {
                Database.MakeInParam("@pkId", SqlDbType.Int,4,word.pkId),
                Database.MakeInParam("@ID", SqlDbType.Char, 32, word.ID),
                Database.MakeInParam("@Level", SqlDbType.Int, 4, word.Level),
                Database.MakeInParam("@Word", SqlDbType.NVarChar, 50, word.Word),
            };
            Database.ExecuteScalar(CommandType.StoredProcedure, "SensitiveWords_Update", prams);
            Words = GetSensitiveWords();
        }
        /// <summary>
        /// 删除违禁词
        /// </summary>
        /// <param name="id">pkId</param>
        public static void Delete(int id)
        {
            SqlParameter[] prams = {
                Database.MakeInParam("@pkId", SqlDbType.Int,4,id)
            };
            // Deletes by the numeric key with inline SQL rather than a procedure, then reloads the
            // cache.
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM SensitiveWords WHERE pkId = @pkId",prams);
            Words = GetSensitiveWords();
        }
        /// <summary>
        /// 删除违禁词
        /// </summary>
        /// <param name="id">ID</param>
        public static void Delete(string id)
        {
            SqlParameter[] prams = {
                Database.MakeInParam("@ID", SqlDbType.Char, 32, id)
            };
            // This string overload matches on the ID column, bound as Char(32), rather than on
            // pkId.
            Database.ExecuteNonQuery(CommandType.Text, "DELETE FROM SensitiveWords WHERE ID = @ID", prams);
            Words = GetSensitiveWords();
        }
        /// <summary>
        /// 获取违禁词
        /// </summary>
        public static DataAccess.Model.SensitiveWord Get(int pkid)
        {
            DataAccess.Model.SensitiveWord result = null;
            SqlParameter[] prams = {
                Database.MakeInParam("@pkId", SqlDbType.Int, 4,pkid)
            };

            string sql = "SELECT TOP 1 * FROM SensitiveWords WHERE pkId = @pkId";

            // Returns null when no row matches. TOP 1 keeps at most one row, and the using block
            // disposes the reader even if Populate throws.
            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, sql, prams))
            {
                if (reader.Read())
                {
                    result = Populate(reader);
                }
                reader.Close();
            }
            return result;
        }
        /// <summary>
        /// 获取违禁词
        /// </summary>
        /// <param name="id">ID</param>
        public static DataAccess.Model.SensitiveWord Get(string id)
        {
            DataAccess.Model.SensitiveWord result = null;
            SqlParameter[] prams = {
                Database.MakeInParam("@ID", SqlDbType.Char, 32,id)
            };

            string sql = "SELECT TOP 1 * FROM SensitiveWords WHERE [ID] = @ID";

            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, sql, prams))
            {
                if (reader.Read())
                {
                    result = Populate(reader);
                }
                reader.Close();
            }
            return result;
        }
        /// <summary>
        /// 获取违禁词列表
        /// </summary>
        /// <returns>List</returns>
        public static List<DataAccess.Model.SensitiveWord> GetSensitiveWords()
        {
            List<DataAccess.Model.SensitiveWord> result = new List<DataAccess.Model.SensitiveWord>();

            // Reads every row in pkId order into a new list. An empty table gives an empty list,
            // not null.
            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, "SELECT * FROM SensitiveWords ORDER BY pkId"))
            {
                while (reader.Read())
                {
                    result.Add(Populate(reader));
                }
                reader.Close();
            }
            return result;
        }

        /// <summary>
        /// Maps the four columns by name. A NULL pkId or Level makes Convert.ToInt32 throw
        /// InvalidCastException.
        /// </summary>
        private static DataAccess.Model.SensitiveWord Populate(IDataReader reader)
        {
            DataAccess.Model.SensitiveWord word = new DataAccess.Model.SensitiveWord();
            word.pkId = Convert.ToInt32(reader["pkId"]);
            word.ID = reader["ID"].ToString();
            word.Level = Convert.ToInt32(reader["Level"]);
            word.Word = reader["Word"].ToString();
            return word;
        }
        /// <summary>
        /// 监控信息
        /// </summary>
        /// <param name="url">服务器地址</param>
        /// <param name="data">监控数据</param>
        /// <param name="applicationID">应用ID</param>
        public static void Monitor(string url, SensitiveWordMonitorData data, int applicationID)
        {
            // The key is built outside the try, so only failures from creating or calling the
            // service are discarded.
            string key = GetKey();
            try
            {
                TradeService service = new TradeService(url);
                //忽略监控中心返回信息，数据出错并不影响子系统正常使用
                service.addSensitiveRecords(applicationID, key, data.ToString());
            }
            catch { }
        }

        /// <summary>
        /// 实现MD5加密
        /// </summary>
        /// <param name="input">加密的真实字符串</param>
        /// <returns>加密串</returns>
        private static string MD5(string input)
        {
            using (MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider())
            {
                // Hashes the UTF-8 bytes and writes them as lowercase hex without separators,
                // giving 32 characters for the 16-byte digest; Check relies on that fixed length.
                // For example, AB-01 from BitConverter becomes ab01.
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-","").ToLower();
            }
        }
        /// <summary>
        /// 敏感词过滤
        /// </summary>
        public static SensitiveWordMonitorData Filter(string title,string text,string accountID,string userIP,string linkUrl)
        {
            // Title and text are joined without a separator, so a word split across the two still
            // matches.
            string s = title + text;

            //命中数量
            List<DataAccess.Model.SensitiveWordMonitorDataRecord> list = new List<DataAccess.Model.SensitiveWordMonitorDataRecord>(3) { null, null, null };
            DataAccess.Model.SensitiveWordMonitorData monitorData = new DataAccess.Model.SensitiveWordMonitorData() 
            {
                AccountId = accountID,
                CreationTime=DateTime.Now,
                LinkUrl=linkUrl,
                RemoteIp=userIP,
                Title=title,
                SensitiveWordMonitorDataRecords=list
            };
            List<SensitiveWordMonitorDataRecord> monitorDataRecords = new List<SensitiveWordMonitorDataRecord>();
            foreach (SensitiveWord item in Model.SensitiveWords.Words)
            {
                // IndexOf finds only the first occurrence of each word, so a word repeated in the
                // text gives one record.
                int index = s.IndexOf(item.Word);
                if (index > -1)
                {
                    // Takes up to 20 characters starting 10 before the hit. For a 50-character
                    // text, a hit at 30 gives characters 20 to 39, a hit at 5 starts at 0, and a
                    // hit at 45 starts at 35 with the length cut to 15.
                    int startIndex = index > 9 ? index - 10 : 0;
                    int lenth = startIndex + 20 > s.Length ? s.Length - startIndex : 20;
                    monitorDataRecords.Add(new SensitiveWordMonitorDataRecord() 
                    { 
                        Content = s.Substring(startIndex, lenth),
                        WordLevel = item.Level,
                        Word=item.Word
                    });
                }
            }

            foreach (SensitiveWordMonitorDataRecord item in monitorDataRecords)
            {
                // The first hit of a level becomes that slot's record. Later hits of the same
                // level only append ... and their snippet, so the slot keeps the first word. Two
                // level-1 hits with snippets A and B yield Content A...B.
                if (list[item.WordLevel - 1] == null)
                {
                    list[item.WordLevel - 1] = item;
                }
                else
                {
                    list[item.WordLevel - 1].Content += "..." + item.Content;
                }
            }
            return monitorData;
        }
        /// <summary>
        /// 过滤文本
        /// </summary>
        /// <param name="title">原文本</param>
        /// <param name="data">监控数据</param>
        /// <param name="record">命中词记录（WordLevel -1代表未命中）</param>
        /// <returns>所有违规词都替换为“*”后的文本</returns>
        public static string Filter(string title, SensitiveWordMonitorData data, out SensitiveWordMonitorDataRecord record)
        {
            string result;
            // WordLevel -1 marks that nothing was hit. A slot replaces the record only when its
            // level is higher, so after the loop the record holds the highest level present: slots
            // at levels 1 and 3 leave the level-3 record.
            record = new SensitiveWordMonitorDataRecord()
            {
                Content = "",
                Word = "",
                WordLevel = -1
            };
            result=title;
            if (data != null && data.SensitiveWordMonitorDataRecords != null)
            {
                foreach (SensitiveWordMonitorDataRecord item in data.SensitiveWordMonitorDataRecords)
                {
                    // A null slot is a level with no hit, so it is skipped.
                    if (item == null)
                        continue;
                    switch (item.WordLevel)
                    {
                        case 1:
                            if (record.WordLevel < 1)
                            {
                                record = item;
                            }
                            break;
                        case 2:
                            if (record.WordLevel < 2)
                            {
                                record = item;
                            }
                            // Only level 2 changes the text. The hit word, and then every cached
                            // non-empty level-2 word, are replaced by asterisks of equal length,
                            // so a four-character word becomes ****. Levels 1 and 3 only affect
                            // record.
                            result = result.Replace(item.Word,new string('*',item.Word.Length));
                            foreach (SensitiveWord w in Words)
                            {
                                if (w.Level == item.WordLevel && !string.IsNullOrEmpty(w.Word))
                                    result = result.Replace(w.Word, new string('*', w.Word.Length));
                            }
                            break;
                        case 3:
                            if (record.WordLevel < 3)
                            {
                                record = item;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 产生与服务器通讯所用的密钥
        /// </summary>
        public static string GetKey()
        {
            // The tick string is appended in clear after the 32-character hash, so Check can split
            // it off and recompute the hash from it.
            string ticks=DateTime.Now.Ticks.ToString();
            return MD5(convention + ticks) + ticks;
        }
        /// <summary>
        /// 产生与服务器通讯所用的密钥
        /// </summary>
        public static string GetKey(string ticks)
        {
            return MD5(convention + ticks) + ticks;
        }
        /// <summary>
        /// 检验密钥
        /// </summary>
        public static bool Check(string key)
        {
            try
            {
                // The first 32 characters are the hash, so everything after them is the tick
                // string. A null key, or one shorter than 32 characters, throws inside the try and
                // yields false.
                string ticks = key.Substring(32);
                return key == GetKey(ticks);
            }
            catch
            {
                return false;
            }
        }
    }
}
