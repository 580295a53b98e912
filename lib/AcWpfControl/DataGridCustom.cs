using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ColumnType = Lorvolin.Bus.AdminConsole.AcWpfControl.DataGridCustomColumnData.ColumnType;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムデータグリッド
    /// The columns come from ColumnList (DataGridCustomColumnData): a Hide column is not generated, so the
    /// grid's column indexes count the shown columns only; Check/CheckBox/Disable columns are check boxes
    /// (Disable read-only), the others read-only text. Without a ColumnList the grid generates its columns
    /// itself. A change of a check-box value in the source table (a DataView, as a bound DataTable gives)
    /// raises CheckBoxStateChanged; CheckCount is the number of rows whose first Check column is on.
    /// The constants below are what the model layer stores in DataRow cells and compares with.
    /// </summary>
    public class DataGridCustom : DataGrid
    {
        #region 依存関係プロパティ

        /// <summary>列定義</summary>
        public static readonly DependencyProperty ColumnListProperty
            = DependencyProperty.Register("ColumnList", typeof(List<DataGridCustomColumnData>), typeof(DataGridCustom),
                new PropertyMetadata(null, OnColumnListChanged));

        /// <summary>列定義</summary>
        public List<DataGridCustomColumnData> ColumnList
        {
            get { return (List<DataGridCustomColumnData>)GetValue(ColumnListProperty); }
            set { SetValue(ColumnListProperty, value); }
        }

        /// <summary>チェック数 (先頭の Check 列がオンの行数)</summary>
        public static readonly DependencyProperty CheckCountProperty
            = DependencyProperty.Register("CheckCount", typeof(int), typeof(DataGridCustom),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>チェック数 (先頭の Check 列がオンの行数)</summary>
        public int CheckCount
        {
            get { return (int)GetValue(CheckCountProperty); }
            set { SetValue(CheckCountProperty, value); }
        }

        /// <summary>フィルター設定 (null：なし): the rows shown are those it lets through</summary>
        public static readonly DependencyProperty FilterSetProperty
            = DependencyProperty.Register("FilterSet", typeof(DataGridCustomFilterSetting), typeof(DataGridCustom),
                new PropertyMetadata(null, (d, e) => ((DataGridCustom)d).ApplyFilter()));

        /// <summary>フィルター設定 (null：なし): the rows shown are those it lets through</summary>
        public DataGridCustomFilterSetting FilterSet
        {
            get { return (DataGridCustomFilterSetting)GetValue(FilterSetProperty); }
            set { SetValue(FilterSetProperty, value); }
        }

        /// <summary>フィルター後の表示行の一意ID (UNIQUE_ID_COLUMN_NAME 列)</summary>
        public static readonly DependencyProperty FilteringUniqueIdListProperty
            = DependencyProperty.Register("FilteringUniqueIdList", typeof(List<int>), typeof(DataGridCustom),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>フィルター後の表示行の一意ID (UNIQUE_ID_COLUMN_NAME 列)</summary>
        public List<int> FilteringUniqueIdList
        {
            get { return (List<int>)GetValue(FilteringUniqueIdListProperty); }
            set { SetValue(FilteringUniqueIdListProperty, value); }
        }

        #endregion

        #region イベント

        /// <summary>チェックボックス状態変更</summary>
        public event EventHandler CheckBoxStateChanged;

        #endregion

        #region プロパティ

        /// <summary>
        /// チェックボックス読み取り専用 (true: editing of a check-box cell is cancelled; the views set it in
        /// BeginningEdit for the cell about to be edited)
        /// </summary>
        public bool IsReadOnlyCheckBox { get; set; }

        #endregion

        #region フィールド

        /// <summary>表示中の列とその定義</summary>
        private readonly List<KeyValuePair<DataGridColumn, DataGridCustomColumnData>> _shownColumns
            = new List<KeyValuePair<DataGridColumn, DataGridCustomColumnData>>();

        /// <summary>監視中のデータビュー</summary>
        private DataView _sourceView;

        /// <summary>CheckBoxStateChanged 通知中</summary>
        private bool _isRaisingCheckChanged;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ (no new-row placeholder and no row deletion: every item is a row of the table)
        /// </summary>
        public DataGridCustom()
        {
            CanUserAddRows = false;
            CanUserDeleteRows = false;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 列幅変更: a column with ColWidth &gt; 0 gets that share of the grid's width; the others keep theirs.
        /// </summary>
        public void ChangeColWidth()
        {
            double width = ActualWidth;
            if (width <= 0)
            {
                return;
            }
            foreach (KeyValuePair<DataGridColumn, DataGridCustomColumnData> shown in _shownColumns)
            {
                if (shown.Value.ColWidth > 0)
                {
                    shown.Key.Width = new DataGridLength(width * shown.Value.ColWidth);
                }
            }
        }

        /// <summary>
        /// 列定義変更
        /// </summary>
        private static void OnColumnListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataGridCustom grid = (DataGridCustom)d;
            grid.MakeColumns((List<DataGridCustomColumnData>)e.NewValue);
            grid.UpdateCheckCount();
        }

        /// <summary>
        /// 列作成: the shown columns in list order; no list: the grid generates its columns itself.
        /// </summary>
        private void MakeColumns(List<DataGridCustomColumnData> columnList)
        {
            Columns.Clear();
            _shownColumns.Clear();
            if (columnList == null)
            {
                AutoGenerateColumns = true;
                return;
            }

            AutoGenerateColumns = false;
            foreach (DataGridCustomColumnData colData in columnList)
            {
                DataGridColumn column;
                switch (colData.Type)
                {
                    case ColumnType.Hide:
                        continue;
                    case ColumnType.Check:
                    case ColumnType.CheckBox:
                    case ColumnType.Disable:
                        column = new DataGridCheckBoxColumn
                        {
                            Binding = new Binding(colData.ColumnName) { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged },
                            IsReadOnly = colData.Type == ColumnType.Disable,
                        };
                        break;
                    default:
                        column = new DataGridTextColumn
                        {
                            Binding = new Binding(colData.ColumnName),
                            IsReadOnly = true,
                        };
                        break;
                }
                column.Header = colData.HeaderDispWord;
                column.SortMemberPath = colData.ColumnName;
                Columns.Add(column);
                _shownColumns.Add(new KeyValuePair<DataGridColumn, DataGridCustomColumnData>(column, colData));
            }
            ChangeColWidth();
        }

        /// <summary>
        /// データソース変更: the table behind a DataView is watched for check-box value changes.
        /// </summary>
        protected override void OnItemsSourceChanged(System.Collections.IEnumerable oldValue, System.Collections.IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            if (_sourceView != null)
            {
                _sourceView.Table.ColumnChanged -= SourceTable_ColumnChanged;
                _sourceView.ListChanged -= SourceView_ListChanged;
            }
            _sourceView = newValue as DataView;
            if (_sourceView != null && _sourceView.Table != null)
            {
                _sourceView.Table.ColumnChanged += SourceTable_ColumnChanged;
                _sourceView.ListChanged += SourceView_ListChanged;
            }
            else
            {
                _sourceView = null;
            }
            ApplyFilter();
            UpdateCheckCount();
        }

        /// <summary>
        /// フィルター適用 (a FilterSet on a DataView source): the shown rows' ids go to FilteringUniqueIdList.
        /// </summary>
        private void ApplyFilter()
        {
            if (FilterSet != null && _sourceView != null)
            {
                SetCurrentValue(FilteringUniqueIdListProperty, FilterSet.Apply(_sourceView, UNIQUE_ID_COLUMN_NAME));
            }
        }

        /// <summary>
        /// 行の追加・削除・並べ替え: the check count is counted again.
        /// </summary>
        private void SourceView_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            if (e.ListChangedType != System.ComponentModel.ListChangedType.ItemChanged)
            {
                RunOnUi(UpdateCheckCount);
            }
        }

        /// <summary>
        /// セル値変更: a change in a check-box column raises CheckBoxStateChanged.
        /// </summary>
        private void SourceTable_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            if (IsCheckColumn(e.Column))
            {
                RunOnUi(OnCheckBoxStateChanged);
            }
        }

        /// <summary>
        /// チェックボックス状態変更: the count follows, then the views are told. Changes the handlers make
        /// to check columns themselves are not reported again (they are counted after the handlers).
        /// </summary>
        protected virtual void OnCheckBoxStateChanged()
        {
            if (_isRaisingCheckChanged)
            {
                return;
            }
            _isRaisingCheckChanged = true;
            try
            {
                UpdateCheckCount();
                CheckBoxStateChanged?.Invoke(this, EventArgs.Empty);
                UpdateCheckCount();
            }
            finally
            {
                _isRaisingCheckChanged = false;
            }
        }

        /// <summary>
        /// 編集開始: after the handlers ran, editing a check-box cell is cancelled while IsReadOnlyCheckBox is set
        /// (the views set it for the cells of their check-box columns; the selection column stays editable).
        /// </summary>
        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            if (IsReadOnlyCheckBox && e.Column is DataGridCheckBoxColumn
                && !_shownColumns.Exists(shown => shown.Key == e.Column && shown.Value.Type == ColumnType.Check))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// チェック数更新 (rows of the shown view whose first Check column is on)
        /// </summary>
        private void UpdateCheckCount()
        {
            string checkColumn = null;
            if (ColumnList != null)
            {
                foreach (DataGridCustomColumnData colData in ColumnList)
                {
                    if (colData.Type == ColumnType.Check)
                    {
                        checkColumn = colData.ColumnName;
                        break;
                    }
                }
            }

            int count = 0;
            if (checkColumn != null && _sourceView != null && _sourceView.Table.Columns.Contains(checkColumn))
            {
                foreach (DataRowView row in _sourceView)
                {
                    if (IsOn(row[checkColumn]))
                    {
                        count++;
                    }
                }
            }
            if (CheckCount != count)
            {
                SetCurrentValue(CheckCountProperty, count);
            }
        }

        /// <summary>
        /// チェックボックス列か (Check/CheckBox/Disable in ColumnList; without a list, a bool column)
        /// </summary>
        private bool IsCheckColumn(DataColumn column)
        {
            if (ColumnList == null)
            {
                return column.DataType == typeof(bool);
            }
            foreach (DataGridCustomColumnData colData in ColumnList)
            {
                if (colData.ColumnName == column.ColumnName
                    && (colData.Type == ColumnType.Check || colData.Type == ColumnType.CheckBox || colData.Type == ColumnType.Disable))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// セル値がオンか (a bool, or text such as "true"; DBNull and other values are off)
        /// </summary>
        private static bool IsOn(object value)
        {
            if (value is bool isOn)
            {
                return isOn;
            }
            bool parsed;
            return value != null && value != DBNull.Value && bool.TryParse(value.ToString(), out parsed) && parsed;
        }

        /// <summary>
        /// UIスレッドで実行 (the table may be changed from another thread)
        /// </summary>
        private void RunOnUi(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                Dispatcher.BeginInvoke(action);
            }
        }

        #endregion

        /// <summary>行の一意ID の列 (the device tables' Index column)</summary>
        public const string UNIQUE_ID_COLUMN_NAME = "Index";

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
