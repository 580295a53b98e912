namespace Lorvolin.Bus.AdminConsole.dbAccess
{
    /// <summary>
    /// メモリ上のSQLiteデータベース
    /// Opened by the constructor (not encrypted); the data lives as long as the connection, so
    /// innerDBClose discards it and innerDBOpen starts an empty one.
    /// </summary>
    public class DBMemAccess : DBAccess
    {
        /// <summary>メモリデータベースのデータソース名</summary>
        private const string MEMORY_DATA_SOURCE = ":memory:";

        /// <summary>
        /// コンストラクタ (opens the in-memory database)
        /// </summary>
        public DBMemAccess()
            : base(MEMORY_DATA_SOURCE, null)
        {
            innerDBOpen();
        }
    }
}
