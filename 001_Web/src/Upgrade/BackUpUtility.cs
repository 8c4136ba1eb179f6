/*
 * Writes every row of one SQL Server table, with its schema, to the file fileName plus ".xml". The
 * constructor only stores its arguments; ReadXml runs the query and writes the file.
 */
using System.Data;
using System.Data.SqlClient;

namespace Upgrade
{
	/// <summary>
	/// 备份一个数据库表：把表的全部行连同结构写成 XML 文件（文件名后加 .xml），
	/// 恢复时由 UpgradeUtility 读回
	/// </summary>
	public class BackUpUtility
	{
		private string tableName;
		private string fileName;
		private SqlConnection conn;

		public BackUpUtility(string tableName, string fileName, SqlConnection conn)
		{
			this.tableName = tableName;
			this.fileName = fileName;
			this.conn = conn;
		}

		/// <summary>
		/// 读出表数据并写入 XML 文件
		/// </summary>
		public void ReadXml()
		{
			DataSet ds = new DataSet();
			// The table name is bracketed with each "]" doubled, so a]b becomes [a]]b].
			SqlDataAdapter adapter = new SqlDataAdapter("select * from [" + tableName.Replace("]", "]]") + "]", conn);
			adapter.Fill(ds, tableName);
			// WriteSchema puts column types in the file so it can be read back with the same
			// structure.
			ds.WriteXml(fileName + ".xml", XmlWriteMode.WriteSchema);
		}
	}
}
