/*
 * Reads rows of the board table into Boards objects and fetches one randomly chosen row for a
 * given BigClassID. GetAnyone runs a parameterized query through the Database helper and hands the
 * first row to PopulateBoard. PopulateBoard fills only PKID, Name and BoardContent, so every other
 * field keeps its initial value.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;

namespace DataAccess.Model
{
    public class Boards
    {
        #region 构造函数
        public Boards()
		{
		}
        #endregion

        #region 属性
        private int _pkid;
        public int PKID
        {
            get { return _pkid; }
            set { _pkid = value; }
        }
        private int _bigClassid;
        private string _name=string.Empty;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _ordering;

        private int _istop;

        private int _showday;

        private int _gate;

        private int _grade;

        private int _userid;

        private int _passed;

        private int _isduplicated;

        private int _duplicatePkid;

        private string _boardContent=string.Empty;
        public string BoardContent
        {
            get { return _boardContent; }
            set { _boardContent = value; }
        }

        private string _updateip = string.Empty;
        /// <summary>
        /// Set to the local time when the object is constructed.
        /// </summary>
        private DateTime _updateTime = DateTime.Now;

        private string _duplicateFrom=string.Empty;
        #endregion

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static Boards PopulateBoard(IDataReader reader)
        {
            Boards t = new Boards();
            // With a null reader the result is an empty Boards: PKID 0, Name and BoardContent
            // empty.
            if (reader != null)
            {
                // Convert.ToInt32 throws on a DBNull pkid, while ToString on a DBNull name or
                // content yields an empty string.
                t.PKID = Convert.ToInt32(reader["pkid"]);
                t.Name = reader["name"].ToString();
                t.BoardContent = reader["BoardContent"].ToString();
            }
            return t;
        }

        /// <summary>
        /// 取任意一文章
        /// </summary>
        /// <param name="bigClassID"></param>
        /// <returns></returns>
        public static Boards GetAnyone(int bigClassID)
        {
            // Stays null when no board row has the requested BigClassID.
            Boards t = null;
            SqlParameter[] p = {
                                   Database.MakeInParam("@BigClassID", SqlDbType.Int, 4, bigClassID)
                               };
            // Ordering by newid() shuffles the matching rows, so top 1 picks a random one and
            // repeated calls can return different boards.
            string sql = "select top 1 * from board where bigClassID = @BigClassID order by newid()";
            using (SqlDataReader reader = Database.ExecuteReader(CommandType.Text, sql, p))
            {
                if (reader.Read())
                {
                    t = PopulateBoard(reader);
                }
            }
            return t;
        }

    }
}
