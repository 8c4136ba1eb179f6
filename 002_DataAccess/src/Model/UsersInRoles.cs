/*
 * Maps rows of the UsersInRoles table, each pairing a user ID with a role ID, to objects and back.
 * Insert and Update pass the pair to stored procedures, while Delete and the two searches build
 * SQL text from the integer IDs and run it through the Database helper. Search results come back
 * as a DataTable, which Deserialize turns into an array with one object per row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace DataAccess.Model 
{
    public class UsersInRoles
    {
        private int _userid;
        private int _roleid;
        public UsersInRoles()
        {
        }

        public int UserID
        { get { return _userid; } set { _userid = value; } }

        public int RoleID
        { get { return _roleid; } set { _roleid = value; } }

        /// <summary>
        /// Returns true once the stored procedure runs and false on any exception, so callers learn
        /// only that it failed, not why.
        /// </summary>
        public static bool Insert(UsersInRoles ur)
        {
            try
            {
                SqlParameter[] Param = {
                          Database.MakeOutParam("@pkId", SqlDbType.Int, 4),                     
                          Database.MakeInParam("@UserID", SqlDbType.Int, 4, ur.UserID) ,                      
                          Database.MakeInParam("@RoleID", SqlDbType.Int, 4, ur.RoleID)};
                Database.ExecuteNonQuery(CommandType.StoredProcedure, "UsersInRolesInsert", Param);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool Update(UsersInRoles ur)
        {
            try
            {
                SqlParameter[] Param = { Database.MakeInParam("@UserID", SqlDbType.Int, 4, ur.UserID),
                                         Database.MakeInParam("@RoleID", SqlDbType.Int, 4, ur.RoleID) };
                Database.ExecuteNonQuery(CommandType.StoredProcedure, "UsersInRolesUpdate", Param);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the row matching both IDs; the parameters take the role first, then the user.
        /// Returns false if execution throws.
        /// </summary>
        public static bool Delete(int roleID, int userID)
        {
            try
            {
                string  sSQL = "DELETE FROM [UsersInRoles] WHERE [RoleID] = " + roleID.ToString() + " AND [UserID] = " + userID.ToString();
                Database.ExecuteNonQuery(CommandType.Text, sSQL);
                return true;
            }
            catch
            {
                return false ;
            }
        }

        /// <summary>
        /// Returns the first table of the result, or null when the helper gives no DataSet or one
        /// with no tables; an empty table means the user has no roles.
        /// </summary>
        public static DataTable SearchWithUserID(int userID)
        {
            string sSQL = "select * from [UsersInRoles] WHERE [UserID] = " + userID.ToString();
            DataSet dsObj = Database.ExecuteDataset(CommandType.Text, sSQL);
            if (dsObj != null && dsObj.Tables.Count > 0)
            { return dsObj.Tables[0]; }

            return null;
        }

        public static DataTable SearchWithRoleID(int roleID)
        {
            string sSQL = "select * from [UsersInRoles] WHERE [RoleID] = " + roleID.ToString();
            DataSet dsObj = Database.ExecuteDataset(CommandType.Text, sSQL);
            if (dsObj != null && dsObj.Tables.Count > 0)
            { return dsObj.Tables[0]; }

            return null;
        }

        /// <summary>
        /// Returns null for a null row; Convert.ToInt32 throws if either column is missing or holds
        /// DBNull.
        /// </summary>
        public static UsersInRoles Deserialize(DataRow dr)
        {
            if (dr == null) { return null; }

            UsersInRoles killerObj = new UsersInRoles();
            killerObj.RoleID = Convert.ToInt32(dr["RoleID"]);
            killerObj.UserID = Convert.ToInt32(dr["UserID"]);

            return killerObj;
        }

        public static UsersInRoles[] Deserialize(DataTable dt)
        {
            if (dt == null) { return null; }
            // The array length equals the row count, so an empty table yields an empty array
            // rather than null.
            UsersInRoles[] array = new UsersInRoles[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                array[i] = Deserialize(dt.Rows[i]);
            }
            return array;
        }
    }
}
