namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// データグリッドの列定義
    /// ColumnName is the name of the DataTable column the grid column shows; when IsCellStyle is set,
    /// the table also holds an int column ColumnName + "_CellStyleInfo" with DataGridCustom.CELLSTYLE_*
    /// flags for each cell.
    /// </summary>
    public class DataGridCustomColumnData
    {
        #region Enum

        /// <summary>
        /// 列の種類 (values chosen here; only the names are used by the code)
        /// </summary>
        public enum ColumnType
        {
            /// <summary>文字列 (フィルター対象)</summary>
            eCOL_STYLE_STR = 0,
            /// <summary>数値 (フィルター対象)</summary>
            eCOL_STYLE_INT = 1,
            /// <summary>非表示 (列は作らない)</summary>
            Hide = 2,
            /// <summary>行選択のチェック列</summary>
            Check = 3,
            /// <summary>見出し付きチェックボックス列</summary>
            CheckBox = 4,
            /// <summary>非活性のチェックボックス列</summary>
            Disable = 5,
            /// <summary>状態アイコン (セルの値はアイコンのコード)</summary>
            eCOL_STYLE_ICON = 6,
            /// <summary>進捗バー (セルの値は 0～100)</summary>
            eCOL_STYLE_PROGRESS = 7,
            /// <summary>画像 (セルの値は画像ファイルのパス)</summary>
            eCOL_STYLE_IMAGE = 8,
        }

        #endregion

        #region プロパティ

        /// <summary>列名 (DataTable の列名)</summary>
        public string ColumnName { get; set; } = string.Empty;

        /// <summary>見出しの表示文字列</summary>
        public string HeaderDispWord { get; set; } = string.Empty;

        /// <summary>列幅 (グリッド幅に対する割合、0：内容に合わせる)</summary>
        public double ColWidth { get; set; }

        /// <summary>列の種類</summary>
        public ColumnType Type { get; set; } = ColumnType.eCOL_STYLE_STR;

        /// <summary>セルスタイル情報列 (ColumnName + "_CellStyleInfo") の有無</summary>
        public bool IsCellStyle { get; set; }

        #endregion
    }
}
