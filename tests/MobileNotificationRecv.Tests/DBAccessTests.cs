/*
 * Checks DBAccess on a password-protected SQLite file. A read-write connection creates and fills a
 * table, and the file must not contain the plain SQLite header text. A read-only connection with
 * the same password can select but not delete. A wrong password throws SqliteException on open.
 * Exec reports success as 0 and a failed statement as nonzero instead of throwing.
 */
using System.Data;
using System.IO;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Microsoft.Data.Sqlite;
using Xunit;

namespace MobileNotificationRecv.Tests
{
    public class DBAccessTests
    {
        [Fact]
        public void PasswordFileReadsWithItsPasswordOnlyAndIsEncrypted()
        {
            string file = Path.Combine(TestData.NewFolder(), "MNT.db");
            var db = new DBAccess(file, "secret");
            db.innerDBOpen();
            Assert.Equal(0, db.Exec("CREATE TABLE t_basic_setting(tool_port VARCHAR(5)); INSERT INTO t_basic_setting VALUES ('1818');"));
            Assert.NotEqual(0, db.Exec("INSERT INTO no_such_table VALUES (1);"));
            db.innerDBClose();
            Assert.False(db.isConnOpened());
            // An unencrypted SQLite file begins with this header text; its absence shows the
            // content is encrypted.
            Assert.DoesNotContain("SQLite format 3", File.ReadAllText(file));

            var reader = new DBAccess(file, "secret");
            reader.innerDBOpenReadOnly();
            var table = new DataTable();
            reader.SelectDB(table, "select tool_port from t_basic_setting");
            Assert.Equal("1818", table.Rows[0]["tool_port"]);
            // The delete fails through the read-only connection, and Exec returns nonzero.
            Assert.NotEqual(0, reader.Exec("DELETE FROM t_basic_setting;"));
            reader.innerDBClose();

            Assert.Throws<SqliteException>(() => new DBAccess(file, "wrong").innerDBOpenReadOnly());
        }
    }
}
