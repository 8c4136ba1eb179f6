/*
 * Runs SQL Server stored procedures and parameterised SQL text over one SqlConnection per
 * instance, built from ApplicationConfiguration.Dsn. Each Run method builds a SqlCommand on that
 * connection, opens it, executes without reading rows and closes it in a finally block. The
 * parameter arrays come from MakeInParam, MakeOutParam or MakeParam. RunProce also reads an output
 * parameter named @count after execution.
 */
using System.Data;
using System.Data.SqlClient;
using SystemFramework;

namespace DataAccess
{
    public class ModifyDataBase
    {
        /// <summary>
        /// Every call on the instance shares this connection. Each call opens it and closes it
        /// again, so one instance runs one command at a time.
        /// </summary>
        private SqlConnection con = new SqlConnection(ApplicationConfiguration.Dsn);
        /// <summary>
        /// 关闭连接
        /// </summary>
        public void CloseConn()
        {
            // RunProc with parameters and RunProcForText call this in their finally block, so they
            // dispose the connection rather than only closing it.
            con.Close();
            con.Dispose();
        }

        /// <summary>
        /// 运行存储过程
        /// </summary>
        /// <param name="procName">存储过程名</param>
        public void RunProc(string procName)
        {
            SqlCommand cmd = CreatCommand(procName, null);
            // Open comes before the try, so a failed open throws without reaching the close.
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// 带返回数的存储过程
        /// </summary>
        /// <param name="procName"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public int RunProce(string procName, SqlParameter[] param)
        {
            int _count;
            SqlCommand cmd = CreatCommand(procName, param);
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
                // The parameters must include an output parameter named @count. If it is missing
                // the lookup throws, and a DBNull value fails the int cast.
                _count =(int) cmd.Parameters["@count"].Value;
            }
            finally
            {
                con.Close();
            }
            return _count;
        }

       
        /// <summary>
        /// 带参数的存储过程
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="param">参数</param>
        public void RunProc(string procName, SqlParameter[] param)
        {
            SqlCommand cmd = CreatCommand(procName, param);
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                CloseConn();
            }
        }

        /// <summary>
        /// 带参数的SQL语句
        /// </summary>
        /// <param name="procName">SQL语句</param>
        /// <param name="param">参数</param>
        public void RunProcForText(string procName, SqlParameter[] param)
        {
            SqlCommand cmd = CreatCommandForText(procName, param);
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                CloseConn();
            }
        }

        /// <summary>
        /// 建立SqlCommand对象
        /// </summary>
        /// <param name="procName">存储过程名</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        private SqlCommand CreatCommand(string procName, SqlParameter[] param)
        {
            SqlCommand cmd = new SqlCommand(procName, con);
            cmd.CommandType = CommandType.StoredProcedure;

            if (param != null)
            {
                foreach (SqlParameter p in param)
                {
                    // A SqlParameter can belong to only one command's collection at a time, so
                    // passing the same array to a second call throws ArgumentException.
                    cmd.Parameters.Add(p);
                }
            }

            return cmd;
        }

        /// <summary>
        /// 建立SqlCommand对象
        /// </summary>
        /// <param name="procName">SQL语句</param>
        /// <param name="param">参数</param>
        /// <returns></returns>
        private SqlCommand CreatCommandForText(string procName, SqlParameter[] param)
        {
            SqlCommand cmd = new SqlCommand(procName, con);
            // Same as CreatCommand but with CommandType.Text, so procName is run as SQL text, with
            // values supplied through the parameters.
            cmd.CommandType = CommandType.Text;

            if (param != null)
            {
                foreach (SqlParameter p in param)
                {
                    cmd.Parameters.Add(p);
                }
            }

            return cmd;
        }

        /// <summary>
        /// 创建一个带输入值的SqlParameter参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Size">参数大小</param>
        /// <param name="Value">参数值</param>
        /// <returns></returns>
        public SqlParameter MakeInParam(string ParamName, SqlDbType DbType, int Size, object Value)
        {
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Input, Value);
        }

        /// <summary>
        /// 创建一个带输出值的SqlParameter参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Size">参数大小</param>
        /// <returns></returns>
        public SqlParameter MakeOutParam(string ParamName, SqlDbType DbType,int Size)
        {
            // Passes a null value, which MakeParam leaves unset for output parameters.
            return MakeParam(ParamName, DbType, Size, ParameterDirection.Output, null);
        }

        /// <summary>
        /// 创建一个SqlParameter参数
        /// </summary>
        /// <param name="ParamName">参数名</param>
        /// <param name="DbType">参数类型</param>
        /// <param name="Size">参数大小</param>
        /// <param name="Direction">参数方向</param>
        /// <param name="Value">参数值</param>
        /// <returns></returns>
        public SqlParameter MakeParam(string ParamName, SqlDbType DbType, int Size, ParameterDirection Direction, object Value)
        {
            SqlParameter param;

            // A Size of 0 or less uses the constructor without a size, so no size is set here.
            if (Size > 0)
            {
                param = new SqlParameter(ParamName, DbType, Size);
            }
            else
            {
                param = new SqlParameter(ParamName, DbType);
            }

            param.Direction = Direction;

            // Value is set in every case except an output parameter with null. An input parameter
            // with null gets Value null, as given.
            if (!(Direction == ParameterDirection.Output && Value == null))
            {
                param.Value = Value;
            }

            return param;
        }
    }
}
