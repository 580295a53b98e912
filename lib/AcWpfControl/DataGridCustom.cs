using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムデータグリッド
    /// Only the constants that the model layer stores in DataRow cells and compares with are here;
    /// the control's members come with the views.
    /// </summary>
    public class DataGridCustom : DataGrid
    {
        #region セルスタイル (ビットフラグ：列名 + "_CellStyleInfo" の列に格納)

        /// <summary>通常</summary>
        public const int CELLSTYLE_NORMAL = 0x00;

        /// <summary>太字 (値変更あり)</summary>
        public const int CELLSTYLE_BOLD = 0x01;

        /// <summary>赤字 (差分エラー)</summary>
        public const int CELLSTYLE_RED = 0x02;

        /// <summary>非活性</summary>
        public const int CELLSTYLE_DISABLE = 0x04;

        #endregion

        #region 項目入力タイプ (DevSettingData.GetItemInputType の値; values chosen here)

        /// <summary>ラジオボタン (値は選択肢の番号)</summary>
        public const int ITEMINPUTTYPE_RADIOBUTTON = 0;

        /// <summary>一般入力</summary>
        public const int ITEMINPUTTYPE_GENERAL = 1;

        /// <summary>ログ</summary>
        public const int ITEMINPUTTYPE_LOG = 2;

        /// <summary>コンボボックス</summary>
        public const int ITEMINPUTTYPE_COMBOBOX = 3;

        /// <summary>チェックボックス</summary>
        public const int ITEMINPUTTYPE_CHECKBOX = 4;

        #endregion
    }
}
