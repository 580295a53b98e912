using System;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.Data.Sqlite;

namespace Lorvolin.Bus.AdminConsole.dbAccess
{
    /// <summary>
    /// SQLite接続の共通部 (接続、SELECT、SQL実行、トランザクション)
    /// Base of DBAccess (a database file) and DBMemAccess (an in-memory database); callers cast
    /// either of them to this type to read tables. An encrypted file is keyed with sqlite3_key
    /// (SQLite3 Multiple Ciphers); read-only is read-write plus PRAGMA query_only.
    /// </summary>
    public class SQLiteAccess
    {
        #region メンバーフィールド

        /// <summary>接続 (null while closed)</summary>
        private SqliteConnection _conn;

        /// <summary>実行中のトランザクション (null when none)</summary>
        private SqliteTransaction _transaction;

        #endregion

        static SQLiteAccess()
        {
            SQLitePCL.Batteries_V2.Init();
        }

        #region 公開メソッド

        /// <summary>
        /// データベースファイル作成
        /// Creates the file, keyed with the password, and closes it again. The second argument
        /// (name chosen here, nothing names it): true deletes an existing file first; false keeps
        /// an existing file, which must then open with the password.
        /// </summary>
        /// <param name="dbFile">データベースファイル</param>
        /// <param name="overwrite">既存ファイルを作り直すか</param>
        /// <param name="password">パスワード (null or empty: not encrypted)</param>
        public static void CreateDatabase(string dbFile, bool overwrite, string password)
        {
            if (overwrite && File.Exists(dbFile))
            {
                File.Delete(dbFile);
            }
            SqliteConnection conn = OpenConnection(dbFile, password, false);
            conn.Dispose();
        }

        /// <summary>
        /// 接続中かどうか
        /// </summary>
        public bool isConnOpened()
        {
            return _conn != null && _conn.State == ConnectionState.Open;
        }

        /// <summary>
        /// 切断 (an open transaction is rolled back)
        /// </summary>
        public void innerDBClose()
        {
            if (_transaction != null)
            {
                _transaction.Dispose();
                _transaction = null;
            }
            if (_conn != null)
            {
                _conn.Dispose();
                _conn = null;
            }
        }

        /// <summary>
        /// トランザクション開始 (Exec and SelectDB run inside it until innerCommit/innerRollback)
        /// </summary>
        public void innerBeginTransaction()
        {
            _transaction = _conn.BeginTransaction();
        }

        /// <summary>
        /// コミット
        /// </summary>
        public void innerCommit()
        {
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// ロールバック
        /// </summary>
        public void innerRollback()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        /// <summary>
        /// SELECT実行 (errors are thrown to the caller)
        /// </summary>
        /// <param name="table">結果を入れるテーブル</param>
        /// <param name="sql">SQL</param>
        /// <param name="values">値 (bound to @p0, @p1, ...)</param>
        /// <returns>取得件数</returns>
        public int SelectDB(DataTable table, string sql, params object[] values)
        {
            using (SqliteCommand cmd = CreateCommand(sql, values))
            {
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
                using (SqliteCommand cmd = CreateCommand(sql, values))
                {
                    cmd.ExecuteNonQuery();
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// SQLファイル実行 (the whole UTF-8 script runs as one Exec)
        /// </summary>
        /// <param name="path">SQLファイル</param>
        /// <returns>0：正常、-1：異常 (also when the file cannot be read)</returns>
        public int ExecFromFile(string path)
        {
            string sql;
            try
            {
                sql = File.ReadAllText(path, Encoding.UTF8);
            }
            catch (Exception)
            {
                return -1;
            }
            return Exec(sql);
        }

        #endregion

        #region 内部メソッド

        /// <summary>
        /// 接続 (replaces the current connection)
        /// </summary>
        /// <param name="dataSource">ファイル or ":memory:"</param>
        /// <param name="password">パスワード</param>
        /// <param name="readOnly">読み取り専用</param>
        protected void Open(string dataSource, string password, bool readOnly)
        {
            innerDBClose();
            _conn = OpenConnection(dataSource, password, readOnly);
        }

        private static SqliteConnection OpenConnection(string dataSource, string password, bool readOnly)
        {
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = dataSource,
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
                if (!string.IsNullOrEmpty(password))
                {
                    SQLitePCL.raw.sqlite3_key(conn.Handle, Encoding.UTF8.GetBytes(password));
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
            return conn;
        }

        private SqliteCommand CreateCommand(string sql, object[] values)
        {
            SqliteCommand cmd = _conn.CreateCommand();
            cmd.Transaction = _transaction;
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        #endregion
    }
}
