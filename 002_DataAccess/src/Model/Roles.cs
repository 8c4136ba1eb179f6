/*
 * Maps rows of the Roles table to Roles objects and writes new roles through a stored procedure.
 * Insert passes the name and description to RolesInsert and reads the new key back from an output
 * parameter. List returns the whole table as a DataTable. Search fetches one row by pkId and maps
 * it with the row Deserialize, which the table overload also applies to each row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Model
{
    /// <summary>
    /// 角色model 
    /// </summary>
    public class Roles
    {
        private int _id;
        private string _rolename;
        private string _description;

        public Roles()
        {
        }

        /// <summary>
        /// 角色编号
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// 角色名称
        /// </summary>
        public string RoleName
        {
            get
            {
                return _rolename;
            }
            set
            {
                _rolename = value;
            }
        }

        /// <summary>
        /// 角色描述
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        /// <summary>
        /// 插入角色信息
        /// </summary>
        public static int Insert(Roles role)
        {
            int skey;
            SqlParameter[] param = { 
                                        Database.MakeOutParam("@pkId", SqlDbType.Int, 4),
                                        Database.MakeInParam("@RoleName", SqlDbType.NChar, 20, role.RoleName),
                                        Database.MakeInParam("@Description", SqlDbType.NChar, 100, role.Description)
                                    };
            // The scalar result is ignored; the new key is taken from the @pkId output parameter,
            // which holds its value only after the command has run.
            Database.ExecuteScalar(CommandType.StoredProcedure, "RolesInsert", param);
            // A null or DBNull output converts to an empty string, so TryParse fails and the
            // method returns 0.
            int.TryParse(Convert.ToString(param[0].Value), out skey);
            return skey;

        }

        /// <summary>
        /// 角色列表
        /// </summary>
        public static DataTable List()
        {
            string strSql = "select * from [Roles]";
            DataSet ds = Database.ExecuteDataset(CommandType.Text, strSql);
            // Returns null when the call yields no dataset or no tables, so callers must check
            // before reading Rows.
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }
            return null;
        }

        /// <summary>
        /// 查找角色
        /// </summary>
        public static Roles Search(int id)
        {
            string strSql = "select top 1 * from [Roles] WHERE [pkId] = " + id.ToString();
            DataSet ds = Database.ExecuteDataset(CommandType.Text, strSql);
            // Null is returned both when no role has this id and when the query yields no table.
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return Deserialize(ds.Tables[0].Rows[0]);
            }
            return null;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public static Roles Deserialize(DataRow dr)
        {
            Roles role = null;
            if (dr == null) return role;
            role = new Roles();
            // A missing column or a pkId that cannot convert to int makes the whole result null
            // instead of a partly filled role.
            try
            {
                role.ID = Convert.ToInt32(dr["pkId"]);
                role.RoleName = dr["RoleName"].ToString();
                role.Description = dr["Description"].ToString();
            }
            catch
            {
                role = null;
            }
            return role;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public static Roles[] Deserialize(DataTable dt)
        {
            if (dt == null) return null;
            // The array has one slot per row, and a slot is null where its row failed to map; a
            // null table returns null rather than an empty array.
            Roles[] roles = new Roles[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; ++i)
            {
                roles[i] = Deserialize(dt.Rows[i]);
            }
            return roles;
        }
    }
}
