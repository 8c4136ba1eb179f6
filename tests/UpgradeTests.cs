using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using SystemFramework;
using Upgrade;
using Xunit;

namespace Tests
{
    public class UpgradeTests
    {
        static void Run(string sql)
        {
            using (SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn))
            {
                conn.Open();
                new SqlCommand(sql, conn).ExecuteNonQuery();
            }
        }

        // Admin/operate and operateSys: readXml backs every table up with BackUpUtility; a restore
        // empties the tables and brings the rows back with UpgradeUtility, into the table as this
        // version has it
        [Fact]
        public void RestoreBringsBackTheRowsOfABackup()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // The backed-up table has a column, dropped, that the table recreated below lacks. The
            // restore must therefore fit the rows into the table as it is now.
            Run("CREATE TABLE [upgradeTest]([PkId] [int] IDENTITY(1,1) NOT NULL,[name] [nvarchar](50) NULL,[made] [datetime] NULL,[dropped] [int] NULL)");
            try
            {
                Run("insert into [upgradeTest] ([name],[made]) values (N'甲','2009-03-01 08:30:00')");
                Run("insert into [upgradeTest] ([name],[made]) values (null,'2009-03-02 00:00:00')");
                Run("insert into [upgradeTest] ([name],[made]) values (N'丙',null)");
                // Deleting PkId 1 leaves ids 2 and 3. The assertions then show that the restore
                // keeps the identity values rather than numbering from 1 again.
                Run("delete from [upgradeTest] where [PkId]=1");
                new BackUpUtility("upgradeTest", Path.Combine(dir, "upgradeTest"), new SqlConnection(ApplicationConfiguration.Dsn)).ReadXml();

                Run("drop table [upgradeTest]");
                Run("CREATE TABLE [upgradeTest]([PkId] [int] IDENTITY(1,1) NOT NULL,[name] [nvarchar](50) NULL,[made] [datetime] NULL)");
                new UpgradeUtility("upgradeTest", dir, dir, new SqlConnection(ApplicationConfiguration.Dsn), "1").resumeTable();

                DataTable t = new DataTable();
                new SqlDataAdapter("select [PkId],[name],[made] from [upgradeTest] order by [PkId]", ApplicationConfiguration.Dsn).Fill(t);
                Assert.Equal(2, t.Rows.Count);
                Assert.Equal(2, t.Rows[0]["PkId"]);
                // A null in either column comes back as DBNull, not as an empty string or a
                // default date.
                Assert.Equal(DBNull.Value, t.Rows[0]["name"]);
                Assert.Equal(new DateTime(2009, 3, 2), t.Rows[0]["made"]);
                Assert.Equal(3, t.Rows[1]["PkId"]);
                Assert.Equal("丙", t.Rows[1]["name"]);
                Assert.Equal(DBNull.Value, t.Rows[1]["made"]);
            }
            finally
            {
                Run("drop table [upgradeTest]");
                // Recursive, since the backup wrote its files into dir.
                Directory.Delete(dir, true);
            }
        }
    }
}
