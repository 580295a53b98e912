using System;
using System.Data;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Lorvolin.Bus.AdminConsole.dbAccess
{
    /// <summary>
    /// SQLiteデータベースアクセスクラス
    /// The file is encrypted with its password (SQLite3 Multiple Ciphers); a wrong password is
    /// refused when the connection opens.
    /// </summary>
    public class DBAccess
    {
        private readonly string _dbFile;
        private readonly string _password;
        private SqliteConnection _conn;

        static DBAccess()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbFile">データベースファイル</param>
        /// <param name="password">パスワード</param>
        public DBAccess(string dbFile, string password)
        {
            _dbFile = dbFile;
            _password = password;
        }

        /// <summary>
        /// 接続中かどうか
        /// </summary>
        public bool isConnOpened()
        {
            return _conn != null && _conn.State == ConnectionState.Open;
        }

        /// <summary>
        /// 読み書きで接続 (the file is created when absent)
        /// </summary>
        public void innerDBOpen()
        {
            Open(false);
        }

        /// <summary>
        /// 読み取り専用で接続
        /// </summary>
        public void innerDBOpenReadOnly()
        {
            Open(true);
        }

        private void Open(bool readOnly)
        {
            innerDBClose();
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = _dbFile,
                Mode = SqliteOpenMode.ReadWriteCreate,
                Pooling = false,
            };
            var conn = new SqliteConnection(builder.ToString());
            try
            {
                conn.Open();
                // The key goes straight to the cipher: a Password in the connection string makes
                // Microsoft.Data.Sqlite read the file before the key is set, and an encrypted file
                // is then refused.
                if (!string.IsNullOrEmpty(_password))
                {
                    SQLitePCL.raw.sqlite3_key(conn.Handle, Encoding.UTF8.GetBytes(_password));
                }
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    // Reading the schema fails here when the password does not fit the file.
                    cmd.CommandText = "SELECT count(*) FROM sqlite_master;" + (readOnly ? "PRAGMA query_only = ON;" : "");
                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
                conn.Dispose();
                throw;
            }
            _conn = conn;
        }

        /// <summary>
        /// 切断
        /// </summary>
        public void innerDBClose()
        {
            if (_conn != null)
            {
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// SELECT実行 (errors are thrown to the caller)
        /// </summary>
        /// <param name="table">結果を入れるテーブル</param>
        /// <param name="sql">SQL</param>
        /// <returns>取得件数</returns>
        public int SelectDB(DataTable table, string sql)
        {
            using (SqliteCommand cmd = _conn.CreateCommand())
            {
                cmd.CommandText = sql;
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    table.Load(reader);
                }
            }
            return table.Rows.Count;
        }

        /// <summary>
        /// SQL実行
        /// </summary>
        /// <param name="sql">SQL (several statements allowed)</param>
        /// <param name="values">値 (bound to @p0, @p1, ...)</param>
        /// <returns>0：正常、-1：異常</returns>
        public int Exec(string sql, params object[] values)
        {
            try
            {
                using (SqliteCommand cmd = _conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    for (int i = 0; i < values.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@p" + i, values[i]);
                    }
                    cmd.ExecuteNonQuery();
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
    }
}
