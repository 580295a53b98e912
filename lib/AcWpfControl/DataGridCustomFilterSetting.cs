namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// データグリッドのフィルター設定
    /// </summary>
    public class DataGridCustomFilterSetting
    {
        /// <summary>対象列名 (1列名、またはカンマ区切りの複数列名)</summary>
        public string ColumnName { get; set; } = string.Empty;

        /// <summary>検索文字列 (DataView の LIKE 用にエスケープ済み)</summary>
        public string FilterWord { get; set; } = string.Empty;

        /// <summary>フィルター条件 (true：検索文字列を含む行を表示)</summary>
        public bool Condition { get; set; }
    }
}
