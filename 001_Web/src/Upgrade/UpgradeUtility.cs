using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Upgrade
{
	/// <summary>
	/// 恢复一个数据库表：读回 BackUpUtility 写的 XML 文件，把各行插入表中（主键值照旧）。
	/// 旧版本的备份只恢复两边都有的列：备份中有而当前表已没有的列丢弃，当前表新增的列取默认值。
	/// </summary>
	public class UpgradeUtility
	{
		private string tableName;
		private string dataPath;
		private SqlConnection conn;

		/// <param name="tableName">表名</param>
		/// <param name="dataPath">备份 XML 文件所在的目录</param>
		/// <param name="upgradePath">升级文件目录（表结构的变化按列名对应处理，不另读文件）</param>
		/// <param name="conn">数据库连接，关闭着时由这里打开并在完成后关闭</param>
		/// <param name="versionId">当前版本号（只恢复不高于它的备份，调用处已检查）</param>
		public UpgradeUtility(string tableName, string dataPath, string upgradePath, SqlConnection conn, string versionId)
		{
			this.tableName = tableName;
			this.dataPath = dataPath;
			this.conn = conn;
		}

		/// <summary>
		/// 恢复表数据；没有该表的备份文件时不做任何事
		/// </summary>
		public void resumeTable()
		{
			string fileName = Path.Combine(dataPath, tableName + ".xml");
			if (!File.Exists(fileName))
			{
				return;
			}
			DataSet backup = new DataSet();
			backup.ReadXml(fileName, XmlReadMode.ReadSchema);
			if (backup.Tables.Count == 0)
			{
				return;
			}
			DataTable data = backup.Tables[0];
			// Doubling "]" keeps the name one identifier, e.g. a]b becomes [a]]b].
			string table = "[" + tableName.Replace("]", "]]") + "]";

			// The connection is handed back in the state it arrived in. Only a connection opened
			// here is closed in finally.
			bool opened = false;
			if (conn.State != ConnectionState.Open)
			{
				conn.Open();
				opened = true;
			}
			try
			{
				//当前表的列
				ArrayList columns = new ArrayList();
				// 1=0 returns no rows, only the current column list.
				SqlCommand cmd = new SqlCommand("select * from " + table + " where 1=0", conn);
				using (SqlDataReader reader = cmd.ExecuteReader())
				{
					foreach (DataRow col in reader.GetSchemaTable().Rows)
					{
						string name = col["ColumnName"].ToString();
						if (data.Columns.Contains(name))
						{
							// Only columns present in both the table and the backup are mapped.
							// Backup-only columns are dropped, and table-only columns take their
							// defaults.
							columns.Add(name);
						}
					}
				}
				if (columns.Count == 0)
				{
					// Returning inside try still runs finally, so a connection opened here is
					// closed.
					return;
				}

				//保留主键值，空值按目标列的类型写入
				SqlBulkCopy bulkCopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.KeepIdentity, null);
				bulkCopy.DestinationTableName = table;
				foreach (string name in columns)
				{
					// The backup column's own spelling is the source name, and the current table's
					// spelling is the destination.
					bulkCopy.ColumnMappings.Add(data.Columns[name].ColumnName, name);
				}
				bulkCopy.WriteToServer(data);
				bulkCopy.Close();
			}
			finally
			{
				if (opened)
				{
					conn.Close();
				}
			}
		}
	}
}
