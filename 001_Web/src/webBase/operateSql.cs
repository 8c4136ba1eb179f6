///<summary>
/// SqlHelper class is intended to encapsulate high performance, 
/// scalable best practices for data access technologies
/// for .NET Framework 1.1 and Beyond.
///</summary>

using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using SystemFramework;

namespace webBase
{
	/// <summary>
	/// The SqlHelper class is intended to encapsulate high performance, 
	/// scalable best practices for common uses of SqlClient.
	/// </summary>
	public class operateSql
	{
		///<summary>
		// Database connection strings
		///</summary>
        public readonly static string SQLCON = ApplicationConfiguration.Dsn;
		
		// Hashtable to store cached parameters
		private static Hashtable parmCache = Hashtable.Synchronized(new Hashtable());
		
		#region public static int ExecuteNonQuery(string connectionString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		///<summary>
		/// Execute a SqlCommand (that returns no resultset) against the database specified in the connection string 
		/// using the provided parameters.
		///</summary>
		///<remarks>
		///e.g.:  
		///  int result = ExecuteNonQuery(connString, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
		///</remarks>
		///<param name="connectionString">a valid connection string for a SqlConnection</param>
		///<param name="commandType">the CommandType (stored procedure, text, etc.)</param>
		///<param name="commandText">the stored procedure name or T-SQL command</param>
		///<param name="commandParameters">an array of SqlParamters used to execute the command</param>
		///<returns>an int representing the number of rows affected by the command</returns>
		public static int ExecuteNonQuery(string connString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			SqlCommand cmd = new SqlCommand();
			// The using block closes this connection even when the command throws.
			using (SqlConnection conn = new SqlConnection(connString))
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				int val = cmd.ExecuteNonQuery();
				// A SqlParameter can belong to only one command's collection. Clearing lets the
				// caller reuse the same parameter objects.
				cmd.Parameters.Clear();
				return val;
			}
		}
		#endregion
		
		#region public static int ExecuteNonQuery(SqlConnection connection, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		///<summary>
		///Execute a SqlCommand (that returns no resultset) using an existing SQL Conection 
		/// using the provided parameters.
		///</summary>
		///<remarks>
		///e.g.:  
		///  int result = ExecuteNonQuery(connString, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
		///</remarks>
		///<param name="conn">an existing SqlConnection</param>
		///<param name="commandType">the CommandType (stored procedure, text, etc.)</param>
		///<param name="commandText">the stored procedure name or T-SQL command</param>
		///<param name="commandParameters">an array of SqlParamters used to execute the command</param>
		///<returns>an int representing the number of rows affected by the command</returns>
		public static int ExecuteNonQuery(SqlConnection conn, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			// The caller owns conn. It is opened here if closed, but never closed here.
			SqlCommand cmd = new SqlCommand();

			PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
			int val = cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
			return val;
		}
		#endregion

		#region public static int ExecuteNonQuery(SqlTransaction transaction, CommandType commandType, string commandText, params SqlParameter[] commandParameters)
		///<summary>
		///Execute a SqlCommand (that returns no resultset) using an existing SQL Transaction 
		/// using the provided parameters.
		///</summary>
		///<remarks>
		///e.g.:  
		///  int result = ExecuteNonQuery(connString, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
		///</remarks>
		///<param name="trans">an existing SqlTransaction</param>
		///<param name="commandType">the CommandType (stored procedure, text, etc.)</param>
		///<param name="commandText">the stored procedure name or T-SQL command</param>
		///<param name="commandParameters">an array of SqlParamters used to execute the command</param>
		///<returns>an int representing the number of rows affected by the command</returns>
		public static int ExecuteNonQuery(SqlTransaction trans, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			SqlCommand cmd = new SqlCommand();

			// The connection comes from the transaction, so the command runs inside it.
			PrepareCommand(cmd, trans.Connection, trans, cmdType, cmdText, cmdParms);
			int val = cmd.ExecuteNonQuery();
			cmd.Parameters.Clear();
			return val;
		}
		#endregion
	
		#region public static SqlDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		///<summary>
		///Execute a SqlCommand that returns a resultset against the database specified in the connection string 
		/// using the provided parameters.
		///</summary>
		///<remarks>
		///e.g.:  
		///  SqlDataReader r = ExecuteReader(connString, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
		///</remarks>
		///<param name="connectionString">a valid connection string for a SqlConnection</param>
		///<param name="commandType">the CommandType (stored procedure, text, etc.)</param>
		///<param name="commandText">the stored procedure name or T-SQL command</param>
		///<param name="commandParameters">an array of SqlParamters used to execute the command</param>
		///<returns>A SqlDataReader containing the results</returns>
		public static SqlDataReader ExecuteReader(string connString, CommandType cmdType, string cmdText, params SqlParameter[] cmdParms)
		{
			SqlCommand cmd = new SqlCommand();
			SqlConnection conn = new SqlConnection(connString);
			
			try
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				// CloseConnection ties the connection to the reader, so the caller must close the
				// reader to release it.
				SqlDataReader rdr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
				cmd.Parameters.Clear();
				return rdr;
			}
			catch
			{
				// On failure no reader owns the connection, so it is closed here before
				// rethrowing.
				conn.Close();
				throw;
			}
		}
		#endregion

		#region public static DataSet ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, string tableName)
		///<summary>
		///Execute a SqlCommand that returns a resultset against the database specified in the connection string 
		/// using the provided parameters.
		///</summary>
		///<remarks>
		///e.g.:  
		///  DataSet ds = ExecuteDataSet(connString, CommandType.StoredProcedure, "PublishOrders", new SqlParameter("@prodid", 24));
		///</remarks>
		///<param name="connectionString">a valid connection string for a SqlConnection</param>
		///<param name="commandType">the CommandType (stored procedure, text, etc.)</param>
		///<param name="commandText">the stored procedure name or T-SQL command</param>
		///<param name="commandParameters">an array of SqlParamters used to execute the command</param>
		///<returns>A dataset containing the results</returns>
		public static DataSet ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, string tableName)
		{
			DataSet ds = new DataSet();
			SqlCommand cmd = new SqlCommand();
			SqlConnection conn = new SqlConnection(connString);
			try
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				// PrepareCommand already opened the connection, so Fill leaves it open and the
				// finally block closes it.
				da.Fill(ds,tableName);
				cmd.Parameters.Clear();
				return ds;
			}
			catch
			{
				conn.Close();
				throw;
			}			
			finally
			{
				conn.Close();
			}
		}
		#endregion
		
		#region public static void ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, DataSet dataSet, string tableName)
		public static void ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms,DataSet dataSet, string tableName)
		{
			SqlCommand cmd = new SqlCommand();
			SqlConnection conn = new SqlConnection(connString);
			try
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				// Rows are added to the caller's DataSet under tableName, next to any tables it
				// already holds.
				da.Fill(dataSet,tableName);
				cmd.Parameters.Clear();
			}
			catch
			{
				conn.Close();
				throw;
			}			
			finally
			{
				conn.Close();
			}
		}
		#endregion

		#region public static DataSet ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, string tableName, int CurrentPage, int PageSize)
		public static DataSet ExecuteDataSet(string connString, CommandType cmdType, string cmdText, SqlParameter[] cmdParms, string tableName, int CurrentPage, int PageSize)
		{
			// CurrentPage is zero-based. Example: CurrentPage 2 with PageSize 10 skips 20 rows and
			// keeps the next 10. The skipped rows are still read from the server and discarded.
			int startRecords=CurrentPage*PageSize;
			SqlCommand cmd = new SqlCommand();
			SqlConnection conn = new SqlConnection(connString);
			DataSet ds=new DataSet();
			try
			{
				PrepareCommand(cmd, conn, null, cmdType, cmdText, cmdParms);
				SqlDataAdapter da = new SqlDataAdapter();
				da.SelectCommand = cmd;
				da.Fill(ds,startRecords,PageSize,tableName);
				cmd.Parameters.Clear();
				return ds;
			}
			catch
			{
				conn.Close();
				throw;
			}			
			finally
			{
				conn.Close();
			}
		}
		#endregion
		
		#region public static void CacheParameters(string cacheKey, params SqlParameter[] cmdParms)
		///<summary>
		/// add parameter array to the cache
		///</summary>
		///<param name="cacheKey">Key to the parameter cache</param>
		///<param name="cmdParms">an array of SqlParamters to be cached</param>
		public static void CacheParameters(string cacheKey, params SqlParameter[] cmdParms)
		{
			// Replaces any array already stored under the same key.
			parmCache[cacheKey] = cmdParms;
		}
		#endregion

		#region public static SqlParameter[] GetCachedParameters(string cacheKey)
		///<summary>
		/// retrieve cached parameters
		///</summary>
		///<param name="cacheKey">key used to lookup parameters</param>
		///<returns>Cached SqlParamters array</returns>
		public static SqlParameter[] GetCachedParameters(string cacheKey)
		{
			// Returns null when nothing is cached under the key.
			SqlParameter[] cachedParms = (SqlParameter[])parmCache[cacheKey];
			
			if (cachedParms == null)
				return null;
			
			// Clones are handed out, so callers can set values and add them to a command without
			// touching the cached array.
			SqlParameter[] clonedParms = new SqlParameter[cachedParms.Length];
			
			for(int i = 0, j = cachedParms.Length; i < j; i++)
				clonedParms[i] = (SqlParameter)((ICloneable)cachedParms[i]).Clone();
			
			return clonedParms;
		}
		#endregion
	
		#region private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
		///<summary>
		///Preprocessing before ExecuteReader, ExecuteNonqurey ect.(Like get the connection string)
		///</summary>
		///<param name="cmd">SqlCommand</param>
		///<param name="conn">SqlConnection</param>
		///<param name="trans">SqlTransaction</param>
		///<param name="cmdType">CommandType</param>
		///<param name="cmdText">SqlCommand text</param>
		///<param name="cmdParms">SqlCommand parameter</param>
		private static void PrepareCommand(SqlCommand cmd, SqlConnection conn, SqlTransaction trans, CommandType cmdType, string cmdText, SqlParameter[] cmdParms)
		{
			// Opens only when needed, so a connection passed in already open is reused as is.
			if (conn.State != ConnectionState.Open)
				conn.Open();

			cmd.Connection = conn;
			cmd.CommandText = cmdText;

			if (trans != null)
				cmd.Transaction = trans;

			cmd.CommandType = cmdType;
			
			// Null means the command runs without parameters.
			if (cmdParms != null)
			{
                foreach (SqlParameter parm in cmdParms)
                {
                    cmd.Parameters.Add(parm);
                }
			}
		}
		#endregion
        public static bool ImportTable(DataSet source, string table)
        {
                  
            // With UseInternalTransaction and the default batch size of 0, the whole write is one
            // batch, so a failure rolls back every row.
            SqlBulkCopy bulkCopy = new SqlBulkCopy(SQLCON, SqlBulkCopyOptions.UseInternalTransaction);
            bulkCopy.DestinationTableName = table;
            // The timeout is in seconds, and 360000 s is 100 hours.
            bulkCopy.BulkCopyTimeout = 360000;

            for (int i = 0; i < source.Tables[0].Columns.Count; i++)
            {
                // Source column i goes to destination ordinal i + 1, leaving destination column 0
                // for the table to fill. Example: source columns 0..2 map to 1..3.
                bulkCopy.ColumnMappings.Add(i, i + 1);
            }

            try
            {
                bulkCopy.WriteToServer(source.Tables[0]);
            }
            catch
            {
                // Any write failure is reported as false, not thrown.
                return false;
            }

            bulkCopy.Close();           
            return true;
        }

        //显示查询结果集
        public static DataSet ShowInfoSearchResult(string sqlStr)
        {
            SqlConnection _SqlConnection = new SqlConnection(SQLCON);
            SqlCommand _SqlCommand = new SqlCommand(sqlStr, _SqlConnection);
            _SqlCommand.CommandType = CommandType.Text;
            DataSet _DataSet = new DataSet();
            try
            {
                SqlDataAdapter _SqlDataAdapter = new SqlDataAdapter();
                _SqlDataAdapter.SelectCommand = _SqlCommand;
                // The connection is closed at this point, so Fill opens and closes it itself.
                // sqlStr is run exactly as given.
                _SqlDataAdapter.Fill(_DataSet);
                return _DataSet;
            }
            catch
            {
                _SqlConnection.Close();
                throw;
            }
            finally
            {
                _SqlConnection.Close();
            }    
        }
	}
}
