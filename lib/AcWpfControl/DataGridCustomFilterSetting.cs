using System.Collections.Generic;
using System.Data;
using System.Linq;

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

        /// <summary>
        /// フィルターの適用: the view shows the rows whose named columns (as text) contain the word (no word: every
        /// row; Condition false: the others).
        /// </summary>
        /// <param name="view">データビュー (DataGridCustom の表示行)</param>
        /// <param name="uniqueIdColumnName">行の一意ID の列</param>
        /// <returns>表示行の一意ID</returns>
        public List<int> Apply(DataView view, string uniqueIdColumnName)
        {
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(FilterWord) && !string.IsNullOrEmpty(ColumnName))
            {
                filter = string.Join(" OR ", ColumnName.Split(',').Select(col => $"CONVERT([{col}], 'System.String') LIKE '%{FilterWord}%'"));
                filter = Condition ? filter : $"NOT ({filter})";
            }
            view.RowFilter = filter;
            return view.Cast<DataRowView>().Select(row => (int)row[uniqueIdColumnName]).ToList();
        }
    }
}
