namespace Lorvolin.Bus.AdminConsole.dbAccess
{
    /// <summary>
    /// SQLiteデータベースアクセスクラス
    /// The file is encrypted with its password (SQLite3 Multiple Ciphers); a wrong password is
    /// refused when the connection opens. SELECT, Exec, ExecFromFile and the transaction calls
    /// come from SQLiteAccess.
    /// </summary>
    public class DBAccess : SQLiteAccess
    {
        private readonly string _dbFile;
        private readonly string _password;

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
        /// 読み書きで接続 (the file is created when absent)
        /// </summary>
        public void innerDBOpen()
        {
            Open(_dbFile, _password, false);
        }

        /// <summary>
        /// 読み取り専用で接続
        /// </summary>
        public void innerDBOpenReadOnly()
        {
            Open(_dbFile, _password, true);
        }
    }
}
