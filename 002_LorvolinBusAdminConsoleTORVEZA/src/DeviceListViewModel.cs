/*
 * Holds the device list state and passes changes out as numbered admin console events through
 * GenerateAdminConsoleEvent. SetItemData receives the column list (item 10114) and the device
 * table (10115); the table also sets the total row count and resets the count text. GetItemData
 * returns those two values under the same IDs. Changing CheckNum or FilterSet rebuilds the
 * "selected/total" DevCount text and raises event 1025 with the check count.
 * InputSelectIdAutoScroll finds a device ID's row and sets RowSelectedIndex while
 * ThumbnailSelectFlg is raised, so the view scrolls to it without echoing the selection. The view
 * calls OutputSelectIdAutoScroll, IsErrDeviceRow and DataTableUpdateFromView from its grid
 * handlers.
 */
using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcCommon;
using System.Data;
using MahApps.Metro.Controls;
using Lorvolin.Bus.AdminConsole.AcForms;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using MaterialDesignThemes.Wpf;
using System.Linq;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    //
    // Class:DeviceListViewModel
    //
    // Description:DeviceListViewのビューモデル。
    //
    public class DeviceListViewModel : ViewModelBase
    {
        public static string CsvPath;

        /// <summary>
        /// フォルダブラウザを開くコマンド
        /// </summary>
        public DelegateCommand OpenBrowser { get; set; }

        /// <summary>
        /// Bound by the view's error submenu; these raise events 1023 and 1024.
        /// </summary>
        public DelegateCommand ErrModifySelect { get; set; }
        public DelegateCommand ErrModifyAll { get; set; }

        //
        // Function:WordModel
        // 
        // Description:ワードモデルプロパティ
        //
        //
        public WordModel_DeviceListView WordModel
        {
            get
            {
                return _wordModel;
            }
            set
            {
                _wordModel = value;

            }
        }
        private WordModel_DeviceListView _wordModel;

        //
        // Function:DeviceDataTable
        // 
        // Description:デバイスデータテーブルプロパティ
        //              デバイスデータテーブル作成用のデータを受け取る。
        //
        public DataTable DeviceDataTable
        {
            get
            {
                return _deviceDataTable;
            }
            set
            {
                _deviceDataTable = value;

                // SuspendFlag only holds back the change notification: the new table is still
                // stored, and the view is not told until a later notification.
                if (SuspendFlag == false)
                {
                    RaisePropertyChanged("DeviceDataTable");
                }
            }
        }
        private DataTable _deviceDataTable;

        //
        // Function:FilterSet
        // 
        // Description:フィルタ設定用の条件プロパティ
        //
        //
        public DataGridCustomFilterSetting FilterSet
        {
            get
            {
                return _filterSet;
            }
            set
            {
                _filterSet = value;
                // The count text depends on FilterSet.FilterWord, so it is rebuilt with the
                // current CheckNum, and event 1025 is raised again.
                this.RaisePropertyChanged("FilterSet");

                this.SetDeviceCount(this.CheckNum);
                this.ChangeCheckDevCnt();
            }
        }
        private DataGridCustomFilterSetting _filterSet;

        //
        // Function:ColumnList
        // 
        // Description:カラムリストプロパティ。グリッドビューの表示項目を切り替える文字列リスト。
        //
        //
        public List<DataGridCustomColumnData> ColumnList
        {
            get
            {
                return _columnList;
            }
            set
            {
                _columnList = value;
                RaisePropertyChanged("ColumnList");
            }
        }
        private List<DataGridCustomColumnData> _columnList;

        //
        // Function:FilteringUniqueIdList
        // 
        // Description:選択されている機器のインデックスリストプロパティ
        //
        //
        public List<int> FilteringUniqueIdList
        {
            get
            {
                return _filteringUniqueIdList;
            }

            set
            {
                // This setter does not rebuild DevCount; the new list is used on the next
                // CheckNum, FilterSet or table change.
                _filteringUniqueIdList = value;
                RaisePropertyChanged("FilteringUniqueIdList");
            }
        }
        /// <summary>
        /// _filteringUniqueIdList
        /// </summary>
        private List<int> _filteringUniqueIdList;

        //
        // Function:RowSelectedIndex
        // 
        // Description:選択されている機器のインデックスプロパティ
        //
        //
        public int RowSelectedIndex
        {
            get
            {
                return _rowSelectedIndex;
            }

            set
            {
                // Holds a position in the table's DefaultView order, as computed in
                // InputSelectIdAutoScroll.
                _rowSelectedIndex = value;
                RaisePropertyChanged("RowSelectedIndex");
            }
        }
        /// <summary>
        /// int型 _rowSelectedIndex
        /// </summary>
        private int _rowSelectedIndex;

        //
        // Function:DevCount
        // 
        // Description:表示対象となる機器データ数を表現する文字列プロパティ
        //
        //
        public string DevCount
        {
            get
            {
                return _devCount;
            }
            set
            {
                this._devCount = value;
                RaisePropertyChanged("DevCount");
            }
        }
        /// <summary>
        /// string型 _devCount
        /// </summary>
        private string _devCount;

        //
        // Function:ScrollColumnName
        // 
        // Description:スクロール対象のカラム名プロパティ
        //
        //
        public string ScrollColumnName
        {
            get
            {
                return _scrollColumnName;
            }
            set
            {
                _scrollColumnName = value;
                RaisePropertyChanged("ScrollColumnName");
            }
        }
        /// <summary>
        /// string型 _scrollColumnName
        /// </summary>
        private string _scrollColumnName;

        private int _checkNum;
        /// <summary>
        /// Written two-way from the grid's check count; the setter keeps DevCount and event 1025 in
        /// step with it.
        /// </summary>
        public int CheckNum
        {
            get
            {
                return this._checkNum;
            }
            set
            {
                this._checkNum = value;
                RaisePropertyChanged("CheckNum");

                this.SetDeviceCount(this.CheckNum);
                this.ChangeCheckDevCnt();
            }
        }

        /// <summary>
        /// Total rows in the last table received under item 10115; it stays 0 until then.
        /// </summary>
        private int _devNum_Max { get; set; }
        private int _devNum_Sel { get; set; }

        private ItemCollection _drawDataTable;

        public ItemCollection DrawDataTable
        {
            get
            {
                return this._drawDataTable;
            }
            set
            {
                _drawDataTable = value;

                RaisePropertyChanged("DrawDataTable");
            }
        }

        /// <summary>
        /// The selected row's ID, written by the view from the Index column and read by
        /// IsErrDeviceRow.
        /// </summary>
        public int SelectModelListID { get; set; }

        public bool SuspendFlag { get; set; }

        /// <summary>
        /// Set only during the RowSelectedIndex write below.
        /// </summary>
        public bool ThumbnailSelectFlg { get; set; }

        /// <summary>
        /// デューモデルのコンストラクタ
        /// </summary>
        public DeviceListViewModel()
        {
            //表示文字列を設定
            WordModel = new WordModel_DeviceListView();
            // Fills the label strings through SharedInstance.Wording before the view binds to
            // them.
            WordModel.SetWord();

            // コマンドの定義
            this.OpenBrowser = new DelegateCommand(this.OpenBrowserProcess);
            this.ErrModifySelect = new DelegateCommand(this.ErrModifySelectProcess);
            this.ErrModifyAll = new DelegateCommand(this.ErrModifyAllProcess);
            // No table has arrived yet and FilteringUniqueIdList is null, so 0 > 0 is false and
            // DevCount starts as "0/0".
            this.SetDeviceCount(0);
            // Margin_SelectDeviceCnt raises no change notification, so it must be set here, before
            // the view's binding reads it.
            this.SetMargin();
        }

        /// <summary>
        /// フォルダブラウザを開くコマンド実行時
        /// </summary>
        private void OpenBrowserProcess()
        {
            // ブラウザを開くイベントを発生
            this.GenerateAdminConsoleEvent(1021);
        }

        /// <summary>
        /// 選択機器内エラー修正実行イベント実行時
        /// </summary>
        private void ErrModifySelectProcess()
        {
            // 選択機器内エラー修正実行イベントを発生
            this.GenerateAdminConsoleEvent(1023);
        }

        /// <summary>
        /// 全機器内エラー修正実行イベント実行時
        /// </summary>
        private void ErrModifyAllProcess()
        {
            // 全機器内エラー修正実行イベントを発生
            this.GenerateAdminConsoleEvent(1024);
        }

        //
        // Function:InputSelectIdAutoScroll
        // 
        // Description:選択機器指定イベント発生時
        //
        //
        public void InputSelectIdAutoScroll(int targetId)
        {
            DataTable dtSelect = null;

            if (this.DeviceDataTable != null)
            {
                // ToTable copies the rows in the view's current sort and filter order, so the loop
                // index i matches the row position that RowSelectedIndex expects.
                dtSelect = this.DeviceDataTable.DefaultView.ToTable();

                // The first column is unboxed as int and compared with targetId. If targetId 42 is
                // in the third row, RowSelectedIndex becomes 2; an ID with no row changes nothing.
                for (int i = 0; i < dtSelect.Rows.Count; i++)    //最大データ数分を繰り返し
                {
                    // 選択機器になるので、カーソルを移動する。
                    if ((int)dtSelect.Rows[i].ItemArray[0] == targetId)
                    {
                        // This relies on the property notification reaching the view while the
                        // flag is still true, since it is reset right after.
                        this.ThumbnailSelectFlg = true;
                        this.RowSelectedIndex = i;  // RowSelectedIndexはviewModelの解釈では、
                        this.ThumbnailSelectFlg = false;
                        break;                      // サムネイルのスクロールより行データのスクロールに変わる模様。
                    }
                }
            }
        }

        public void DataTableUpdateFromView()
        {
            // DrawDataTable must be set first; the view's sorting handler assigns it just before
            // this call.
            if (this.DrawDataTable.Count > 0)
            {
                // 表示制求めイベント生成
                this.GenerateAdminConsoleEvent(1029);
            }
        }

        public void OutputSelectIdAutoScroll()
        {
            // 表示制求めイベント生成
            this.GenerateAdminConsoleEvent(1020);
        }

        /// <summary>
        /// エラー機器か否か
        /// </summary>
        public bool IsErrDeviceRow()
        {
            // Uses the ID the view stored from the current row.
            var index = this.SelectModelListID;

            // Scans every row of DeviceDataTable, not the filtered view, for a matching Index; if
            // several rows match, only the first State is checked.
            var status = (from data in DeviceDataTable.AsEnumerable()
                        where (int)data[Define.DataGridColumnName.Index] == index
                        select (int)data[Define.DataGridColumnName.State])
                        .ToArray();

            // With no matching row, the array is empty and the method returns false.
            if ((status.Count() > 0) && (status[0] == 2)) // 2 はデバイスモニター機においてエラー（機器側エラー or ソフト側エラー）状態を表す
                return true;

            return false;
        }

        /// <summary>
        /// ワードセットメソッド
        /// </summary>
        public override void SetWord()
        {
            // ワードモデル設定
            WordModel.SetWord();

            // ワードモデルのプロパティ変更をView側に通知する
            RaisePropertyChanged("WordModel");
        }

        /// <summary>
        /// ビューアイテム情報セット
        /// </summary>
        /// <param name="itemDataList">ビューアイテム表示情報リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (var item in itemDataList)
            {
                // Unknown IDs are ignored; if an ID appears twice, the later item wins.
                switch (item.ItemID)
                {
                case 10114: // カラム表示情報
                    this.ColumnList = (List<DataGridCustomColumnData>)item.Value;
                    break;
                case 10115: // 表示対象機器データテーブル
                    this.DeviceDataTable = (DataTable)item.Value;
                    // The total and the count text are reset for the new table, but CheckNum is
                    // kept. With 30 rows, DevCount becomes "0/30".
                    this._devNum_Max = this.DeviceDataTable.Rows.Count;
                    this.SetDeviceCount(0);
                    break;
                default:
                    break;
                }
            }
        }

        /// <summary>
        /// ビューアイテム情報を取得
        /// </summary>
        /// <returns>ビューアイテム情報リスト</returns>
        public override List<ViewItemData> GetItemData()
        {
            // Each entry gets its own ViewItemData, so the second assignment does not overwrite
            // the first.
            List<ViewItemData> dataList = new List<ViewItemData>();

            ViewItemData data = new ViewItemData();

            data.ItemID = 10114; // カラム表示情報
            data.Value = this.ColumnList;
            dataList.Add(data);

            data = new ViewItemData();
            data.ItemID = 10115; // 表示対象機器データテーブル
            data.Value = this.DeviceDataTable;
            dataList.Add(data);

            return dataList;
        }

        /// <summary>
        /// Builds "selected/total" text. The filtered list count is the total only when the list
        /// and FilterSet exist and FilterWord is non-empty; otherwise the table's row count is
        /// used. In both cases selNum is capped at the total: a filtered list of 8 gives "3/8" for
        /// 3 and "8/8" for 10, and 30 rows give "5/30" for 5.
        /// </summary>
        public void SetDeviceCount(int selNum)
        {
            if (FilteringUniqueIdList != null)
            {
                if (FilteringUniqueIdList.Count >= 0 && FilterSet != null && FilterSet.FilterWord.Length > 0)
                {
                    if (FilteringUniqueIdList.Count > selNum)
                    {
                        this.DevCount = selNum.ToString() + "/" +
                                         FilteringUniqueIdList.Count.ToString();
                    }
                    else
                    {
                        this.DevCount = FilteringUniqueIdList.Count.ToString() + "/" +
                                        FilteringUniqueIdList.Count.ToString();
                    }
                }
                else if (this._devNum_Max > selNum)
                {
                    this.DevCount = selNum.ToString() + "/" +
                                    this._devNum_Max.ToString();
                }
                else
                {
                    this.DevCount = this._devNum_Max.ToString() + "/" +
                                    this._devNum_Max.ToString();
                }
            }
            else
            {
                if (this._devNum_Max > selNum)
                {
                    this.DevCount = selNum.ToString() + "/" +
                                    this._devNum_Max.ToString();
                }
                else
                {
                    this.DevCount = this._devNum_Max.ToString() + "/" +
                                    this._devNum_Max.ToString();
                }
            }
        }

        /// <summary>
        /// 一覧チェック機器数変更イベント実行時
        /// </summary>
        public void ChangeCheckDevCnt()
        {
            AdminConsoleEventArgs args = new AdminConsoleEventArgs();
            // Event 1025 carries the current check count in Result_Int.
            args.EventID = 1025;
            args.Result_Int = this.CheckNum;

            // 表示切替イベントを発生
            this.GenerateAdminConsoleEvent(args);
        }


        public Thickness Margin_SelectDeviceCnt { get; set; }


        public void SetMargin()
        {
            // Left and vertical margins come from the base class's values; the right margin is
            // zero.
            this.Margin_SelectDeviceCnt =  new Thickness(Margin12pxW,  Margin4pxH, 0, Margin4pxH);
        }



        /// <summary>デバイスリストビューワードモデルクラス</summary>
        public class WordModel_DeviceListView
        {
            /// <summary>デバイスリスト</summary>
            public string DeviceList { get; set; }
            /// <summary>ブラウザを開く</summary>
            public string Browser { get; set; }
            /// <summary>エラー修正</summary>
            public string ErrCorrection { get; set; }
            /// <summary>選択エラー機器を修正</summary>
            public string SelectErrDev { get; set; }
            /// <summary>すべてのエラー機器を修正</summary>
            public string AllErrDev { get; set; }
            /// <summary>該当機器数</summary>
            public string SelectOrRegist { get; set; }

            /// <summary>ワードセット</summary>
            public void SetWord()
            {
                // Each label is looked up by its word ID.
                DeviceList = SharedInstance.Wording.GetWord(13050006); /* デバイスリスト */
                Browser = SharedInstance.Wording.GetWord(11130045); /* ブラウザを開く */
                ErrCorrection = SharedInstance.Wording.GetWord(13220002); /* エラー修正 */
                SelectErrDev = SharedInstance.Wording.GetWord(13220003); /* 選択エラー機器を修正 */
                AllErrDev = SharedInstance.Wording.GetWord(13220004); /* すべてのエラー機器を修正 */
                SelectOrRegist = SharedInstance.Wording.GetWord(13050005); /* 該当件数 */

            }
        }
    }
}
