/*
 * Saves, changes, removes and loads activity registration records in the CymeVo table. Add and
 * Update call stored procedures, Delete and Get run inline SQL, and Gets calls a paging procedure
 * that also reports record and page counts through output parameters. Every read path builds
 * objects through Populate. The Users list is stored as XML text: ConvertToString serializes it on
 * write and ConvertToObject deserializes it on read, so the two must use the same type to
 * round-trip.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Globalization;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Schema;
using System.Xml.XPath;

namespace DataAccess.Model
{
    /// <summary>
    /// 寒假实践 - 登记表
    /// </summary>
    public class CymeVo
    {
        #region 字段/属性
        public int ID { get; set; }
        /// <summary>
        /// 活动名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName { get; set; }
        /// <summary>
        /// 文件类别(后缀名)
        /// </summary>
        public string FileExtension { get; set; }
        /// <summary>
        /// 加入时间
        /// </summary>
        public DateTime JoinTime { get; set; }
        /// <summary>
        /// 所属用户id
        /// </summary>
        public int UserID { get; set; }
        /// <summary>
        /// 所属大专栏Id
        /// </summary>
        public int BigClassID { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Memo { get; set; }
        /// <summary>
        /// 学号-记录上的名字-学校-地区
        /// </summary>
        public List<CymeVoUsers> Users { get; set; }
        /// <summary>
        /// 活动是否完结
        /// </summary>
        public CymeVoIsOver IsOver { get; set; }
        #endregion
        #region
        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public static int Add(CymeVo g)
        {
            // 0 doubles as the failure value: it is returned when any exception occurs or when the
            // procedure's scalar result is not an integer.
            int i = 0;
            try
            {
                // Users goes in as XML text from ConvertToString, or as null when the list is
                // null. IsOver is sent as its enum value under an Int type.
                SqlParameter[] p = {
                                   Database.MakeOutParam("@PKID", SqlDbType.Int, 4),
                                   Database.MakeInParam("@Title", SqlDbType.NVarChar, 50, g.Title),
                                   Database.MakeInParam("@FileName", SqlDbType.NVarChar, 50, g.FileName),
                                   Database.MakeInParam("@FileExtension", SqlDbType.VarChar, 4, g.FileExtension),
                                   Database.MakeInParam("@JoinTime", SqlDbType.DateTime, 8, g.JoinTime),
                                   Database.MakeInParam("@UserID", SqlDbType.Int, 4, g.UserID),
                                   Database.MakeInParam("@BigClassID", SqlDbType.Int, 4, g.BigClassID),
                                   Database.MakeInParam("@Memo", SqlDbType.NText, 0, g.Memo),
                                   Database.MakeInParam("@Users", SqlDbType.NText, 0, ConvertToString(g.Users)),
                                   Database.MakeInParam("@IsOver", SqlDbType.Int, 4, g.IsOver)
                               };
                i = 0;
                // The new id is taken from the scalar the procedure returns, not from the @PKID
                // output parameter. If the scalar does not parse, TryParse leaves i at 0.
                int.TryParse(Database.ExecuteScalarToStr(CommandType.StoredProcedure, "CymeVo_Add", p), out i);
            }
            catch { return 0; }
            return i;
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="g"></param>
        public static void Update(CymeVo g)
        {
            // The parameters match Add's, except that @PKID is an input carrying g.ID. Unlike Add,
            // there is no try/catch here, so database errors reach the caller.
            SqlParameter[] p = {
                                   Database.MakeInParam("@PKID", SqlDbType.Int, 4,g.ID),
                                   Database.MakeInParam("@Title", SqlDbType.NVarChar, 50, g.Title),
                                   Database.MakeInParam("@FileName", SqlDbType.NVarChar, 50, g.FileName),
                                   Database.MakeInParam("@FileExtension", SqlDbType.VarChar, 4, g.FileExtension),
                                   Database.MakeInParam("@JoinTime", SqlDbType.DateTime, 8, g.JoinTime),
                                   Database.MakeInParam("@UserID", SqlDbType.Int, 4, g.UserID),
                                   Database.MakeInParam("@BigClassID", SqlDbType.Int, 4, g.BigClassID),
                                   Database.MakeInParam("@Memo", SqlDbType.NText, 0, g.Memo),
                                   Database.MakeInParam("@Users", SqlDbType.NText, 0, ConvertToString(g.Users)),
                                   Database.MakeInParam("@IsOver", SqlDbType.Int, 4, g.IsOver)
                               };
            // The procedure's result is discarded, so the caller cannot tell whether a row was
            // changed.
            Database.ExecuteNonQuery(CommandType.StoredProcedure, "CymeVo_Update", p);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="g"></param>
        public static void Delete(CymeVo g)
        {
            // Only g.ID is used, and the other fields are ignored. An ID with no matching row
            // deletes nothing.
            SqlParameter[] p = {
                                   Database.MakeInParam("@PKID", SqlDbType.Int, 4,g.ID)
                               };
            Database.ExecuteNonQuery(CommandType.Text, "delete from [CymeVo] where pkId = @PKID", p);
        }
        /// <summary>
        /// 分页列出
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public static List<CymeVo> Gets(int pageIndex, int pageSize, string condition,string sequence,string sequenceHelp,out int recordCount, out int pageCount)
        {
            List<CymeVo> list = new List<CymeVo>();
            // The two output parameters must stay at positions 5 and 6, because the counts are
            // read back by index below.
            SqlParameter[] p = {
                                                     Database.MakeInParam("@PageIndex", SqlDbType.Int, 4,pageIndex),
                                                     Database.MakeInParam("@PageSize", SqlDbType.Int, 4,pageSize),
                                                     Database.MakeInParam("@Condition", SqlDbType.VarChar, 1000,condition),
                                                     Database.MakeInParam("@Sequence", SqlDbType.VarChar, 100,sequence),
                                                     Database.MakeInParam("@SequenceHelp", SqlDbType.VarChar, 100,sequenceHelp),
                                                     Database.MakeOutParam("@RecordCount",SqlDbType.Int,4),
                                                     Database.MakeOutParam("@PageCount",SqlDbType.Int,4)
                                               };
            // The reader must be disposed before the output parameters are read, since ADO.NET
            // fills output values only after the data reader is closed.
            using (SqlDataReader dr = Database.ExecuteReader(CommandType.StoredProcedure, "CymeVo_Gets", p))
            {
                while (dr.Read())
                {
                    list.Add(CymeVo.Populate(dr));
                }
            }
            // If the procedure leaves a count as DBNull, ToString gives an empty string and
            // TryParse sets the count to 0.
            int.TryParse(p[5].Value.ToString(), out recordCount);
            int.TryParse(p[6].Value.ToString(), out pageCount);
            return list;
        }
        public static CymeVo Get(int id)
        {
            // Remains null when no row has this pkid.
            CymeVo g = null;
            SqlParameter[] p = {
                                   Database.MakeInParam("@PKID",SqlDbType.Int,4,id)
                               };
            using (SqlDataReader dr = Database.ExecuteReader(CommandType.Text, "select top 1 * from CymeVo where pkid = @PKID", p))
            {
                if (dr.Read())
                {
                    g = CymeVo.Populate(dr);
                }
            }
            return g;
        }
        /// <summary>
        /// Column names must match the CymeVo table; a null in an int or date column makes
        /// Convert throw, and Title, FileName and Memo become empty strings on null.
        /// </summary>
        private static CymeVo Populate(IDataReader reader)
        {
            CymeVo g = new CymeVo();
            g.ID = Convert.ToInt32(reader["pkId"]);
            g.Title = reader["Title"].ToString();
            g.FileName = reader["FileName"].ToString();
            g.FileExtension = reader["FileExtension"].ToString();
            g.JoinTime = Convert.ToDateTime(reader["JoinTime"]);
            g.UserID = Convert.ToInt32(reader["UserID"]);
            g.BigClassID = Convert.ToInt32(reader["BigClassID"]);
            g.Memo = reader["Memo"].ToString();
            // Users ends up null when the column is empty or holds XML that does not deserialize,
            // because ConvertToObject returns null in those cases.
            g.Users = (List<CymeVoUsers>)ConvertToObject(reader["Users"].ToString(), typeof(List<CymeVoUsers>));
            // A direct cast is used rather than Convert, so a DBNull IsOver throws
            // InvalidCastException.
            g.IsOver = (CymeVoIsOver)reader["IsOver"];
            return g;
        }
        #endregion
        #region 方法
        #region 属性与字符串的相互转换
        /// <summary>
        /// 转化成字符串
        /// </summary>
        /// <param name="objectToConvert"></param>
        /// <returns></returns>
        private static string ConvertToString(object objectToConvert)
        {
            // A null input returns null, which is then passed on as the @Users value.
            string strObject = null;
            if (objectToConvert != null)
            {
                // The serializer is built from the runtime type, so a List<CymeVoUsers> is written
                // under an ArrayOfCymeVoUsers root element, with one CymeVoUsers element per
                // entry.
                XmlSerializer ser = new XmlSerializer(objectToConvert.GetType());
                using (StringWriter stringwriter = new StringWriter(CultureInfo.InvariantCulture))
                {
                    ser.Serialize(stringwriter, objectToConvert);
                    strObject = stringwriter.ToString();
                    stringwriter.Close();
                }
            }
            return strObject;
        }
        /// <summary>
        /// 转化成特定类型的对象
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        private static object ConvertToObject(string xml, Type objectType)
        {
            object obj = null;
            // A null or empty string skips deserialization and returns null.
            if (!string.IsNullOrEmpty(xml))
            {
                using (StringReader s = new StringReader(xml))
                {
                    XmlSerializer ser = new XmlSerializer(objectType);
                    // Only InvalidOperationException is caught. XmlSerializer raises it for
                    // malformed XML or an unexpected root element, and in that case obj stays
                    // null. Other exceptions propagate.
                    try
                    {
                        obj = ser.Deserialize(s);
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    s.Close();
                }
            }
            return obj;
        }
        #endregion
        #endregion
    }
}
