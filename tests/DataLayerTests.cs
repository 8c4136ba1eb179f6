using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web.Security;
using DataAccess;
using DataAccess.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The data layer against the database that ./run test starts: MariaDB behind the SQL Server
    /// stand-in, reached through Web.config's Dsn.
    /// </summary>
    public class DataLayerTests
    {
        private static void Exec(string sql, params SqlParameter[] p)
        {
            Database.ExecuteNonQuery(CommandType.Text, sql, p);
        }

        [Fact]
        public void AdminIsFoundByNameAndPasswordOnly()
        {
            // The MD5 is upper-case hex, the form the admin row stores.
            string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile("admin", "MD5");
            DataTable found = new GetData().adminByAdminNameAndPassword("admin", md5).Tables[0];
            Assert.Equal(1, found.Rows.Count);
            // Admin/login.aspx reads the row by position: name, password, allowLogin.
            Assert.Equal("admin", found.Rows[0][1]);
            Assert.Equal(md5, found.Rows[0][3]);
            // allowLogin is read as an int, and 1 allows the login.
            Assert.Equal(1, (int)found.Rows[0][7]);
            // A different hash for the same name finds no row, so the name alone never matches.
            Assert.Equal(0, new GetData().adminByAdminNameAndPassword("admin", md5.ToLower() + "0").Tables[0].Rows.Count);
        }

        [Fact]
        public void AspPropertyIsInsertedThenUpdated()
        {
            DataRow row = new GetData().GetAspProperty().Tables[0].NewRow();
            // pkId 0 makes AspProperty insert a row. The second call below, on a row read back
            // with its own pkId, updates it instead.
            row["pkId"] = 0;
            row["url"] = "http://inserted.test";
            row["space"] = 5;
            row["usedImagesSpace"] = 1.5;
            row["usedBackupSpace"] = 0;
            row["usedSpace"] = 0;
            row["buildByAsp"] = "0";
            new ModifyData().AspProperty(row);

            DataRow[] inserted = new GetData().GetAspProperty().Tables[0].Select("url='http://inserted.test'");
            Assert.Equal(1, inserted.Length);
            Assert.Equal(1.5, (double)inserted[0]["usedImagesSpace"]);
            inserted[0]["url"] = "http://updated.test";
            inserted[0]["space"] = 7;
            new ModifyData().AspProperty(inserted[0]);

            DataTable after = new GetData().GetAspProperty().Tables[0];
            Assert.Equal(0, after.Select("url='http://inserted.test'").Length);
            Assert.Equal(7, (int)after.Select("url='http://updated.test'")[0]["space"]);
            // Rows[0] is taken to be the seeded row, which holds an empty buildByAsp.
            Assert.Equal("", after.Rows[0]["buildByAsp"]);     // the seeded row
        }

        [Fact]
        public void AnyBoardOfAClassIsPickedAtRandom()
        {
            foreach (string name in new string[] { "公告甲", "公告乙" })
            {
                Exec("insert into board (name, boardContent, bigClassId) values (@name, @content, 901)",
                    Database.MakeInParam("@name", SqlDbType.VarChar, 500, name),
                    Database.MakeInParam("@content", SqlDbType.NText, 1073741823, name + "内容"));
            }
            HashSet<string> seen = new HashSet<string>();
            // With two boards picked evenly, 30 draws all miss one of them with probability 2 ×
            // (1/2)^30.
            for (int i = 0; i < 30; i++)
            {
                Boards board = Boards.GetAnyone(901);
                Assert.Equal(board.Name + "内容", board.BoardContent);
                seen.Add(board.Name);
            }
            Assert.Equal(2, seen.Count);
            // A class with no board gives null, not an exception.
            Assert.Null(Boards.GetAnyone(902));
        }

        [Fact]
        public void LayoutTemplateUseIsCountedThroughOutputParameter()
        {
            // Two menus use template 903 and one uses 904, so the count for 903 is 2.
            Exec("insert into menu (name, modeId, layoutTemplateId) values ('a', 1, 903), ('b', 1, 903), ('c', 1, 904)");
            Assert.Equal(2, ModifyData.QueryLayoutTemplateUsedCount(903));
        }

        [Fact]
        public void MariaDbErrorArrivesAsSqlException()
        {
            SqlException e = Assert.Throws<SqlException>(() => new GetData().SignUpTableByPkId(1, "noSuchSignUpTable"));
            // 1146 is the MariaDB error for a table that does not exist. It comes through as
            // SqlException.Number.
            Assert.Equal(1146, e.Number);
            // The message is lowered because the server may report the table name in another case.
            Assert.Contains("nosuchsignuptable", e.Message.ToLower());
        }
    }
}
