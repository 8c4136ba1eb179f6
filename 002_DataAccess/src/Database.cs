using System;
using System.Data;
using System.Data.SqlClient;
using SystemFramework;

namespace DataAccess
{
	/// <summary>
	/// 数据库访问帮助类：每次调用打开一个到 ApplicationConfiguration.Dsn 的连接
	/// </summary>
	public class Database
	{
		public static SqlParameter MakeInParam(string paramName, SqlDbType dbType, int size, object value)
		{
			return MakeParam(paramName, dbType, size, ParameterDirection.Input, value);
		}

		public static SqlParameter MakeOutParam(string paramName, SqlDbType dbType, int size)
		{
			return MakeParam(paramName, dbType, size, ParameterDirection.Output, null);
		}

		private static SqlParameter MakeParam(string paramName, SqlDbType dbType, int size, ParameterDirection direction, object value)
		{
			// A size of 0 or less sets no size on the parameter.
			SqlParameter param = size > 0 ? new SqlParameter(paramName, dbType, size) : new SqlParameter(paramName, dbType);
			param.Direction = direction;
			// Only input parameters carry a value. Null becomes DBNull so that SQL NULL is sent
			// rather than the parameter counting as not supplied.
			if (direction == ParameterDirection.Input)
			{
				param.Value = value == null ? DBNull.Value : value;
			}
			return param;
		}

		private static SqlCommand CreateCommand(SqlConnection conn, CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			SqlCommand cmd = new SqlCommand(commandText, conn);
			cmd.CommandType = commandType;
			if (commandParameters != null)
			{
				foreach (SqlParameter p in commandParameters)
				{
					cmd.Parameters.Add(p);
				}
			}
			return cmd;
		}

		public static int ExecuteNonQuery(CommandType commandType, string commandText)
		{
			return ExecuteNonQuery(commandType, commandText, null);
		}

		public static int ExecuteNonQuery(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn))
			{
				conn.Open();
				SqlCommand cmd = CreateCommand(conn, commandType, commandText, commandParameters);
				int count = cmd.ExecuteNonQuery();
				// Clearing detaches the caller's SqlParameter objects from this command, so the
				// same array can be passed to another call. A parameter can belong to only one
				// collection. Output values stay readable on the objects.
				cmd.Parameters.Clear();
				return count;
			}
		}

		public static object ExecuteScalar(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn))
			{
				conn.Open();
				SqlCommand cmd = CreateCommand(conn, commandType, commandText, commandParameters);
				object result = cmd.ExecuteScalar();
				cmd.Parameters.Clear();
				return result;
			}
		}

		/// <summary>
		/// 返回第一行第一列的字符串形式，无结果时返回空串
		/// </summary>
		public static string ExecuteScalarToStr(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			object result = ExecuteScalar(commandType, commandText, commandParameters);
			// No rows gives null and becomes an empty string. A DBNull value also prints as an
			// empty string.
			return result == null ? string.Empty : result.ToString();
		}

		public static SqlDataReader ExecuteReader(CommandType commandType, string commandText)
		{
			return ExecuteReader(commandType, commandText, null);
		}

		/// <summary>
		/// 返回的 reader 关闭时连接一同关闭
		/// </summary>
		public static SqlDataReader ExecuteReader(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			// The connection is not disposed here. The caller closes it by closing the reader.
			SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn);
			try
			{
				conn.Open();
				SqlCommand cmd = CreateCommand(conn, commandType, commandText, commandParameters);
				return cmd.ExecuteReader(CommandBehavior.CloseConnection);
			}
			catch
			{
				// If opening or executing fails there is no reader to close the connection, so it
				// is closed here before rethrowing.
				conn.Close();
				throw;
			}
		}

		public static DataSet ExecuteDataset(CommandType commandType, string commandText)
		{
			return ExecuteDataset(commandType, commandText, null);
		}

		public static DataSet ExecuteDataset(CommandType commandType, string commandText, SqlParameter[] commandParameters)
		{
			using (SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn))
			{
				// The connection is not opened here because Fill opens a closed connection itself
				// and closes it again.
				SqlCommand cmd = CreateCommand(conn, commandType, commandText, commandParameters);
				DataSet ds = new DataSet();
				new SqlDataAdapter(cmd).Fill(ds);
				return ds;
			}
		}

		/// <summary>
		/// 分页用的反向排序串：把排序串中每一项的 asc/desc 对调（未写方向的按 asc 处理，对调为 desc）
		/// 例如 "pkId desc, name" 得到 "pkId asc, name desc"
		/// </summary>
		public static string GetOrderString(string sequence)
		{
			if (sequence == null || sequence.Trim().Length == 0)
			{
				return string.Empty;
			}
			string[] items = sequence.Split(',');
			for (int i = 0; i < items.Length; i++)
			{
				string item = items[i].Trim();
				string lower = item.ToLower();
				// The match ignores case and needs a space before the direction. For example,
				// "name DESC" becomes "name asc", while "namedesc" gets " desc" appended.
				if (lower.EndsWith(" desc"))
				{
					items[i] = item.Substring(0, item.Length - 5).Trim() + " asc";
				}
				else if (lower.EndsWith(" asc"))
				{
					items[i] = item.Substring(0, item.Length - 4).Trim() + " desc";
				}
				else
				{
					items[i] = item + " desc";
				}
			}
			// Items are rejoined with ", ", so the spacing of the input is not kept.
			return string.Join(", ", items);
		}
	}
}
