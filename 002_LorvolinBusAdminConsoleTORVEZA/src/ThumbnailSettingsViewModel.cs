/*
 * Drives a settings screen that turns a thumbnail service on or off, edits its host and port, and
 * shows a device grid whose per-device notify and thumbnail flags can be edited and written back.
 * DataBind loads the saved ThumbnailSettingModel on a worker thread and copies its three values
 * into the bound properties. Each of those property setters re-runs CheckOkBtnEnable, so OK is
 * enabled only while an edit differs from the loaded model. OkCommandProcess checks the port,
 * stops or starts the MobileNotificationThumb service, rewrites the Apache port when it changed,
 * and then calls UpdateSetting to save. The device table and column list arrive through
 * SetItemData, and most grid actions are passed on as admin console events by id rather than
 * handled here.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using ModelCom = MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Most user actions end either in a property change notification or in
    /// GenerateAdminConsoleEvent with an event id, so the work behind the grid commands happens in
    /// whatever handles those events.
    /// </summary>
    public class ThumbnailSettingsViewModel : ViewModelBase
    {
        #region フィールド
        /// <summary>
        /// Baseline for change detection: CheckOkBtnEnable compares the edited on/off flag, host
        /// and port against this model. It stays null until DataBind gets a result, and
        /// UpdateSetting and OkCommandProcess write the edited values into it.
        /// </summary>
        private ModelCom.ThumbnailSettingModel _thumbnailSetting;
        private bool _isLoaded = false;
        /// <summary>
        /// Zero means unset; the ViewHeight getter turns it into 670.
        /// </summary>
        private double _viewHeight;
        private WordModel_DeviceListView _wordModel;
        /// <summary>
        /// Rows are read by the column names in Define.DataGridColumnName. For NotifyAllow and
        /// ThumbnailAllow, the table also carries a column with the same name plus "_OrgInfo",
        /// which holds the value to compare with and to restore from.
        /// </summary>
        private DataTable _deviceDataTable;
        private DataGridCustomFilterSetting _filterSet;
        private List<DataGridCustomColumnData> _columnList;
        /// <summary>
        /// When this list is set and a filter word is active, its Count becomes the total shown by
        /// SetDeviceCount.
        /// </summary>
        private List<int> _filteringUniqueIdList;
        private int _rowSelectedIndex;
        /// <summary>
        /// Text in the form selected/total, built only by SetDeviceCount.
        /// </summary>
        private string _devCount;
        private int _checkNum;
        private ItemCollection _drawDataTable;
        public static string CsvPath;
        /// <summary>
        /// Filled by GetToolId; IsToolIdValid decides from it whether OK may be enabled at all.
        /// </summary>
        private string _notificationToolIdValue;
        /// <summary>
        /// Compared with ThumbnailSetting.thumbnail_used to detect a change. It also decides the
        /// ThumbnailAllow column type and whether thumbnail flags count in
        /// CheckUpdateDeviceBtnEnable.
        /// </summary>
        private bool _isUseThumbnail = false;
        private string _thumbnailHost;
        /// <summary>
        /// Kept as text and compared as text with the saved port, after the setter has normalised
        /// it.
        /// </summary>
        private string _thumbnailPort;
        private string _error_title;
        /// <summary>
        /// True from the start of UpdateSetting until it finishes, and used there as a re-entry
        /// guard.
        /// </summary>
        private bool _ok_processing;
        /// <summary>
        /// Set only by CheckUpdateDeviceBtnEnable.
        /// </summary>
        private bool _updateDevicebuttonEnable;
        /// <summary>
        /// Re-applies the ThumbnailAllow column type from the current IsUseThumbnail.
        /// </summary>
        public DelegateCommand UseThumbnailCheckedCommand { get; private set; }

        #endregion フィールド
        #region プロパティ

        #region コマンド
        /// <summary>
        /// OKボタンのコマンド
        /// </summary>
        public DelegateCommand OkCommand { get; private set; }
        public DelegateCommand DeleteMenuCommand { get; private set; }
        /// <summary>
        /// デバイスリストの書き込み
        /// </summary>
        public DelegateCommand UpdateDeviceCommand { get; private set; }

        /// <summary>
        /// ブラウザを表示するコマンド。
        /// </summary>
        public DelegateCommand OpenBrowser { get; set; }
        /// <summary>
        /// 選択行のエラーデバイスを再読み込みするコマンド。
        /// </summary>
        public DelegateCommand ErrModifySelect { get; set; }
        /// <summary>
        /// すべてのエラーデバイスを再読み込みするコマンド。
        /// </summary>
        public DelegateCommand ErrModifyAll { get; set; }

        #endregion コマンド


        #region パブリック
        /// <summary>
        /// サムネイル設定情報
        /// </summary>
        public ModelCom.ThumbnailSettingModel ThumbnailSetting
        {
            get { return this._thumbnailSetting; }
            set
            {
                this._thumbnailSetting = value;
                this.RaisePropertyChanged("ThumbnailSetting");
            }
        }
        /// <summary>
        /// ロード完了
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return this._isLoaded;
            }
            set
            {
                this._isLoaded = value;
                this.RaisePropertyChanged("IsLoaded");
            }
        }
        /// <summary>
        /// View高さ
        /// </summary>
        public double ViewHeight
        {
            get
            {
                // A zero height, including the field's default before any set, is replaced by 670
                // on read, so the view never gets zero from this getter.
                if ((this._viewHeight == 0))
                {
                    this._viewHeight = 670;
                }
                return this._viewHeight;
            }
            set
            {
                this._viewHeight = value;
            }
        }
        /// <summary>
        /// バインド用単語集
        /// </summary>
        public WordModel_DeviceListView WordModel
        {
            get
            {
                return this._wordModel;
            }
            set
            {
                this._wordModel = value;
            }

        }
        /// <summary>
        /// デバイスリストのデータテーブル
        /// </summary>
        public DataTable DeviceDataTable
        {
            get
            {
                return this._deviceDataTable;
            }
            set
            {
                this._deviceDataTable = value;
                // While SuspendFlag is set, the table is replaced without a change notification,
                // so the binding keeps showing the previous table until a later notification.
                if (!SuspendFlag)
                {
                    this.RaisePropertyChanged("DeviceDataTable");
                }
            }
        }
        /// <summary>
        /// DataGrid簡易フィルタの絞込設定
        /// </summary>
        public DataGridCustomFilterSetting FilterSet
        {
            get { return this._filterSet; }
            set
            {
                this._filterSet = value;
                this.RaisePropertyChanged("FilterSet");
                // Changing the filter changes which total SetDeviceCount uses, so the count text
                // is rebuilt with the current selection count.
                SetDeviceCount(this.CheckNum);

            }
        }

        /// <summary>
        /// DataGridカスタムカラムのデータ
        /// </summary>
        public List<DataGridCustomColumnData> ColumnList
        {
            get { return this._columnList; }
            set
            {
                this._columnList = value;
                RaisePropertyChanged("ColumnList");
            }
        }
        /// <summary>
        /// デバイスリストの絞込済みのインデックス
        /// </summary>
        public List<int> FilteringUniqueIdList
        {
            get { return this._filteringUniqueIdList; }
            set
            {
                _filteringUniqueIdList = value;
                this.RaisePropertyChanged("FilteringUniqueIdList");
            }
        }
        /// <summary>
        /// 選択行
        /// </summary>
        public int RowSelectedIndex
        {
            get { return this._rowSelectedIndex; }
            set
            {
                this._rowSelectedIndex = value;
                this.RaisePropertyChanged("RowSelectedIndex");
            }
        }
        /// <summary>
        /// 機器数表示情報
        /// </summary>
        public string DevCount
        {
            get { return this._devCount; }
            set
            {
                this._devCount = value;
                this.RaisePropertyChanged("DevCount");

            }
        }
        /// <summary>
        /// 選択した機器の数
        /// </summary>
        public int CheckNum
        {
            get { return this._checkNum; }
            set
            {
                this._checkNum = value;
                this.RaisePropertyChanged("CheckNum");
                // The count text is rebuilt after every change to the selection count.
                SetDeviceCount(this.CheckNum);

            }
        }
        /// <summary>
        /// DataGrid簡易フィルタから抜き出した表
        /// </summary>
        public ItemCollection DrawDataTable
        {
            get { return this._drawDataTable; }
            set
            {
                this._drawDataTable = value;
                this.RaisePropertyChanged("DrawDataTable");
            }
        }

        // ビューの更新用
        private int _devNum_Max { get; set; }
        private int _devNum_Sel { get; set; }
        #endregion パブリック

        #region パブリックスタティック
        public int SelectModelListID { get; set; }
        public bool SuspendFlag { get; set; }
        /// <summary>
        /// True only while InputSelectIdAutoScroll assigns RowSelectedIndex, so handlers of that
        /// change can see that the selection came from code rather than from the grid.
        /// </summary>
        public bool ThumbnailSelectFlg { get; set; }
        #endregion パブリックスタティック
        public string NotificationToolIdValue
        {
            get { return _notificationToolIdValue; }
            set
            {
                _notificationToolIdValue = value;
                this.RaisePropertyChanged("NotificationToolIdValue");
            }
        }
        public bool IsUseThumbnail
        {
            get { return this._isUseThumbnail; }
            set
            {
                this._isUseThumbnail = value;
                this.RaisePropertyChanged("IsUseThumbnail");
                // Every edit of on/off, host or port re-evaluates whether OK should be enabled.
                CheckOkBtnEnable();
            }
        }

        public string ThumbnailHost
        {
            get { return this._thumbnailHost; }
            set
            {
                this._thumbnailHost = value;
                this.RaisePropertyChanged("ThumbnailHost");
                CheckOkBtnEnable();
            }
        }

        public string ThumbnailPort
        {
            get { return this._thumbnailPort; }
            set
            {
                // The port text is normalised before it is stored. Null or empty becomes 443,
                // values below 1 become 1, and values above 65523 become 65523. For example, "0"
                // is stored as "1" and "70000" as "65523", while "8443" is kept.
                if (string.IsNullOrEmpty(value))
                {
                    this._thumbnailPort = 443.ToString();
                }
                else
                {
                    int port = int.Parse(value);
                    if (port < 1)
                    {
                        this._thumbnailPort = 1.ToString();
                    }
                    else if (port > 65523)
                    {
                        this._thumbnailPort = 65523.ToString();
                    }
                    else
                    {
                        // The typed text is stored unchanged, so "08443" stays "08443" and does
                        // not equal a saved "8443" in the string comparisons of CheckOkBtnEnable
                        // and OkCommandProcess.
                        this._thumbnailPort = value;
                    }
                }
                this.RaisePropertyChanged("ThumbnailPort");
                CheckOkBtnEnable();
            }
        }

        public string ErrorTitle
        {
            get { return _error_title; }
            set
            {
                _error_title = value;
                this.RaisePropertyChanged("error_title");
            }
        }

        public bool OkProcessing
        {
            get { return _ok_processing; }
            set
            {
                _ok_processing = value;
                this.RaisePropertyChanged("OkProcessing");
            }
        }
        public bool UpdateDevicebuttonEnable
        {
            get { return _updateDevicebuttonEnable; }
            set
            {
                _updateDevicebuttonEnable = value;
                this.RaisePropertyChanged("UpdateDevicebuttonEnable");
            }
        }

        public List<int> TargetSendDevIDList { get; set; }

        /// <summary>
        /// 選択機器数表示の余白
        /// </summary>
        public Thickness Margin_SelectDeviceCnt { get; set; }

        #endregion プロパティ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ThumbnailSettingsViewModel()
        {
            this.UseThumbnailCheckedCommand = new DelegateCommand(UseThumbnailChecked);
            // OkProcessing and OkButtonEnable start false, so OK stays disabled until DataBind has
            // loaded a model and an edit differs from it.
            OkProcessing = false;
            this.OkCommand = new DelegateCommand(OkCommandProcess);
            this.UpdateDeviceCommand = new DelegateCommand(UpdateDeviceCommandProcess);
            OkButtonEnable = false;
            IsLoaded = false;
            // Wording is filled before WordModel is exposed, so the first binding already sees the
            // labels.
            var w = new WordModel_DeviceListView();
            w.SetWord();
            this.WordModel = w;
            this.OpenBrowser = new DelegateCommand(OpenBrowserProcess);
            this.ErrModifySelect = new DelegateCommand(ErrModifySelectProcess);
            this.ErrModifyAll = new DelegateCommand(ErrModifyAllProcess);
            // With no table yet, _devNum_Max is 0 and FilteringUniqueIdList is null, so the count
            // reads "0/0".
            this.SetDeviceCount(0);
            SetMargin();
        }
        /// <summary>
        /// ブラウザを開くコマンドを処理
        /// </summary>
        private void OpenBrowserProcess()
        {
            // Opening the browser is left to the handler of the Execute_Browser event.
            this.GenerateAdminConsoleEvent((int)Define.EventList.Execute_Browser);
        }
        /// <summary>
        /// 選択行のエラーデバイスを再読み込みするコマンド
        /// </summary>
        private void ErrModifySelectProcess()
        {
            this.GenerateAdminConsoleEvent((int)Define.EventList.ErrModifySelect);
        }
        /// <summary>
        /// すべてのエラーデバイスを再読み込みするコマンド
        /// </summary>
        private void ErrModifyAllProcess()
        {
            this.GenerateAdminConsoleEvent((int)Define.EventList.ErrModifyAll);
        }
        /// <summary>
        /// DataGrid抽出表から機器選択時の処理
        /// </summary>
        /// <param name="targetId">選択した機器のidです。</param>
        public void InputSelectIdAutoScroll(int targetId)
        {
            // Searches the rows in the DefaultView's current sort and filter order, so i is a
            // position in that view rather than in DeviceDataTable.Rows.
            DataTable drawTable = null;
            if (this.DeviceDataTable != null)
            {
                drawTable = this.DeviceDataTable.DefaultView.ToTable();
                for (int i = 0; (i < drawTable.Rows.Count); i++)
                {
                    // Only the first column of each row is compared with the id. The first match
                    // wins and stops the loop; if nothing matches, RowSelectedIndex is left
                    // unchanged.
                    if (((int)drawTable.Rows[i].ItemArray[0] == targetId))
                    {
                        this.ThumbnailSelectFlg = true;
                        this.RowSelectedIndex = i;
                        this.ThumbnailSelectFlg = false;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// DataTableUpdateFromView ItemsからDataTableへ簡易フィルタの結果反映
        /// </summary>
        public void DataTableUpdateFromView()
        {
            // An empty filtered item collection raises no event, so nothing is copied back to the
            // table.
            if ((this.DrawDataTable.Count > 0))
            {
                this.GenerateAdminConsoleEvent((int)Define.EventList.DataTableUpdateFromView);
            }
        }
        /// <summary>
        /// チェックボックスの選択を反映するイベントを発行する。
        /// </summary>
        public void OutputSelectIdAutoScroll()
        {
            this.GenerateAdminConsoleEvent((int)Define.EventList.ChkBoxToSelect);
        }

        /// <summary>
        /// 選択行が認証エラーの機器か確認します。
        /// </summary>
        /// <returns>有無</returns>
        public bool IsErrDeviceRow()
        {
            // Looks up the row whose Index column equals SelectModelListID and reads its State. No
            // matching row gives an empty array and false; if several rows share the id, only the
            // first match is checked.
            var targetId = SelectModelListID;
            var statusID = DeviceDataTable.AsEnumerable().Where(
                   data => {
                       return (int)data[Define.DataGridColumnName.Index] == targetId;
                   }
               ).Select(data =>
               {
                   return (int)data[Define.DataGridColumnName.State];
               }).ToArray();
            if ((statusID.Count() > 0) && (statusID[0] == (int)Define.DeviceStatus.Error_Auth_Fail))
            {
                return true;
            }
            return false;
        }

        #region パブリックメソッド
        /// <summary>
        /// バインド内の表示を変更する。
        /// </summary>
        public override void SetWord()
        {
            // Reloads the wording and then raises a WordModel change, because the WordModel setter
            // itself does not notify. ErrorTitle is copied so that later message boxes use the
            // reloaded title.
            WordModel.SetWord();
            this.RaisePropertyChanged("WordModel");
            ErrorTitle = WordModel.ErrorTitle;
        }

        /// <summary>
        /// SubWindowから受け取ったデータを追加
        /// </summary>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // Items with other ids are ignored. A ColumnList item immediately gets its
            // ThumbnailAllow column type adjusted to IsUseThumbnail, and a DeviceList item resets
            // the total and the selection count.
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case (int)Define.ViewItemID.ColumnList:
                        this.ColumnList = (List<DataGridCustomColumnData>)itemData.Value;
                        UpdateThumbnailColType();
                        break;
                    case (int)Define.ViewItemID.DeviceList:
                        // The setter may skip the change notification while SuspendFlag is set,
                        // but the total below is still taken from the new table.
                        this.DeviceDataTable = (DataTable)itemData.Value;
                        _devNum_Max = DeviceDataTable.Rows.Count;
                        // The selection count is reset to 0 against the new total. For example, a
                        // 12-row table with no filter word shows "0/12".
                        SetDeviceCount(0);
                        break;
                }
            }
        }

        /// <summary>
        /// SubWindowに渡すデータを生成
        /// </summary>
        public override List<ViewItemData> GetItemData()
        {
            // Returns the same two objects, not copies: ColumnList first, then DeviceDataTable,
            // under the same ids that SetItemData reads.
            List<ViewItemData> viewItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData = new ViewItemData();
            viewItemData.ItemID = (int)Define.ViewItemID.ColumnList;
            viewItemData.Value = this.ColumnList;
            viewItemDataList.Add(viewItemData);
            viewItemData = new ViewItemData();
            viewItemData.ItemID = (int)Define.ViewItemID.DeviceList;
            viewItemData.Value = this.DeviceDataTable;
            viewItemDataList.Add(viewItemData);
            return viewItemDataList;
        }

        /// <summary>
        /// 選択中の機器数表示を更新
        /// </summary>
        /// <param name="selNum">選択中の機器数</param>
        public void SetDeviceCount(int selNum)
        {
            //簡易フィルタ使用中は絞込後の合計でも表示。
            if ((this.FilteringUniqueIdList != null)
                   && (FilteringUniqueIdList.Count >= 0)
                   && (this.FilterSet != null)
                   && (this.FilterSet.FilterWord.Length > 0)
                )
            {
                // This filtered branch is taken only when FilteringUniqueIdList exists and a
                // filter word is set. The shown count is capped at the filtered total: 3 selected
                // of 10 filtered shows "3/10", while 12 selected of 10 filtered shows "10/10".
                if ((this.FilteringUniqueIdList.Count > selNum))
                {
                    DevCount = (selNum.ToString() + ("/" + FilteringUniqueIdList.Count.ToString()));
                }
                else
                {
                    DevCount = (FilteringUniqueIdList.Count.ToString() + ("/" + FilteringUniqueIdList.Count.ToString()));
                }
            }
            else
            {
                // Without a filter word, the total is _devNum_Max, the row count taken when the
                // device list arrived. A selection at or above it shows "n/n"; for example, 7
                // selected of 5 rows shows "5/5".
                if ((_devNum_Max > selNum))
                {
                    DevCount = (selNum.ToString() + ("/" + _devNum_Max.ToString()));
                }
                else
                {
                    DevCount = (_devNum_Max.ToString() + ("/" + _devNum_Max.ToString()));
                }
            }
        }

        public void SetMargin()
        {
            // Left margin is Margin12pxW, top and bottom are Margin4pxH, and right is 0.
            Margin_SelectDeviceCnt = new Thickness(Margin12pxW, Margin4pxH, 0, Margin4pxH);
        }

        /// <summary>
        /// Saves the edited on/off flag, host and port to the server on a worker thread while a
        /// progress window is shown. Afterwards it reports a failure in a message box or, on
        /// success, disables OK and refreshes the thumbnail column type.
        /// </summary>
        public async void UpdateSetting()
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定更新", "開始", "", "");
            // A second call while a save is still awaiting returns at once, because OkProcessing
            // is cleared only at the end of this method.
            if (OkProcessing == true)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定更新", "完了", "処理中", "");
                return;
            }
            OkProcessing = true;
            // Opened before the worker starts and closed right after the await, so it covers the
            // whole server call.
            Utility.OpenProgressWindow(11150092, string.Empty);

            // サムネイル設定更新
            ThumbnailSetting.thumbnail_used = IsUseThumbnail;
            // These writes change the same model that CheckOkBtnEnable compares against.
            ThumbnailSetting.thumbnail_host = ThumbnailHost;

            if (ThumbnailSetting.thumbnail_port != ThumbnailPort)
            {
                ThumbnailSetting.thumbnail_port = ThumbnailPort;
            }

            string error_code = "";
            string error_msg = "";
            // A ServerException inside the worker becomes -100, with its code and message captured
            // in the closure. Other exceptions are not caught here and surface at the await.
            var task = Task.Run(() =>
            {
                try
                {
                    return ModelCom.ThumbnailSettingModel.UpdateSetting(ThumbnailSetting);
                }
                catch (ModelCom.ServerException se)
                {
                    error_code = se.ErrorCode;
                    error_msg = se.Message;
                    return -100;
                }
            });
            await task;
            Utility.CloseProgressWindow();
            // The task has completed at this point, so Result does not block.
            int ret = task.Result;

            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定更新", "処理結果", ret.ToString(), "");
            // Negative results are failures. -1 and -4 map to EXCEPTION and -3 to MAINTENANCE; any
            // other negative value, including -100, keeps the code captured in the worker, which
            // is empty if none was set.
            if (ret < 0)
            {
                //通信エラー
                if (ret == -1)
                {
                    error_code = "EXCEPTION";
                }
                //メンテナンスモード
                else if (ret == -3)
                {
                    error_code = "MAINTENANCE";
                }
                else if (ret == -4)
                {
                    error_code = "EXCEPTION";
                    // For -4, the main controller is also told to set the home tool id to -1.
                    SingletonHelper.Instance.MainWindow.MainController.UpdateHomeBasicToolId(-1);
                }
                // The message text is looked up by error code and shown under the current
                // ErrorTitle, owned by the main window.
                var mbm = new MessageBoxManager
                {
                    WindowTitle = ErrorTitle,
                    TextMessage = Utility.GetErrorMessage(error_code),
                    MsgBoxButton = MessageBoxButton.OK,
                    MsgBoxImage = MessageBoxImage.Warning,
                    OwnerWin = SingletonHelper.Instance.MainWindow
                };
                mbm.OpenMessageBox();
            }
            else
            {
                OkButtonEnable = false;
                // Only the ChangeSuccess result raises PortChangeSuccess; other non-negative
                // results just disable OK and refresh the column type.
                if (ret == (int)ModelCom.ThumbnailSettingModel.PortChangeResult.ChangeSuccess)
                {
                    this.GenerateAdminConsoleEvent((int)Define.EventList.PortChangeSuccess);
                }
                UseThumbnailChecked();
            }
            OkProcessing = false;
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定更新", "完了", "", "");
        }

        public void UseThumbnailChecked()
        {
            // Delegates to UpdateThumbnailColType.
            UpdateThumbnailColType();
        }

        private void UpdateThumbnailColType()
        {
            // A null ColumnList leaves everything unchanged. Otherwise each column object is
            // changed in place and then put into a new list holding the same objects, so the
            // ColumnList setter raises a change notification. Only the ThumbnailAllow column
            // changes type: CheckBox when thumbnails are on, Disable when they are off.
            if ( ColumnList != null )
            {
                List<DataGridCustomColumnData> newColList = new List<DataGridCustomColumnData>();
                foreach ( var col in ColumnList )
                {
                    if ( col.ColumnName.Equals( Define.DataGridColumnName.ThumbnailAllow ) )
                    {
                        if ( IsUseThumbnail == true )
                        {
                            col.Type = DataGridCustomColumnData.ColumnType.CheckBox;
                        }
                        else
                        {
                            col.Type = DataGridCustomColumnData.ColumnType.Disable;
                        }
                    }
                    newColList.Add( col );
                }
                this.ColumnList = newColList;
            }
            return;
        }

        /// <summary>
        /// Returns false only when the port check runs and finds the port in use. The check runs
        /// when thumbnails are on or when the port text differs from the saved one.
        /// </summary>
        public bool ServiceStartCheck()
        {
            try
            {
                if ( this.IsUseThumbnail || (this.ThumbnailSetting.thumbnail_port != this.ThumbnailPort) )
                {
                    SharedInstance.AppLog.Write( AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "ポートチェック", "開始", "", "" );
                    ServiceHelper serviceHelper = new ServiceHelper();
                    if ( serviceHelper.PortIsInUsing( int.Parse( this.ThumbnailPort ) ) )
                    {
                        SingletonHelper.Instance.ServiceStartErrorMsg = WordModel.ChangePortError;
                        this.GenerateAdminConsoleEvent( (int)Define.EventList.DisplayInvalidHTTPSPortMessage );
                        // The saved port is restored through the property setter, which also
                        // re-runs its normalisation and CheckOkBtnEnable.
                        this.ThumbnailPort = this.ThumbnailSetting.thumbnail_port;
                        SharedInstance.AppLog.Write( AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "ポートチェック", "完了", "チェックエラー", "" );
                        return false;
                    }
                    SharedInstance.AppLog.Write( AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "ポートチェック", "完了", "", "" );
                }
            }
            catch ( Exception )
            {
            }
            return true;
        }
        public void OkCommandProcess()
        {
            ServiceHelper serviceHelper = new ServiceHelper();
            // The port check is skipped when GetProcessNameFromPortNo reports
            // MobileNotificationThumb for the typed port. For any other result, ServiceStartCheck
            // decides whether to go on.
            if ( "MobileNotificationThumb" != serviceHelper.GetProcessNameFromPortNo( int.Parse( this.ThumbnailPort ) ) )
            {
                if ( ServiceStartCheck() == false )
                {
                    return;
                }
            }
            bool ret = true;
            // The comparison uses the saved port before it is overwritten below. When the port
            // changed, the service is stopped before the Apache port is rewritten.
            if ( ( this.ThumbnailSetting.thumbnail_port != this.ThumbnailPort ) )
            {
                // apache setting
                Utility.ServiceStop( "MobileNotificationThumb" );
                Utility.RewriteApachePort( this.ThumbnailPort );
            }
            // Turning thumbnails on copies the edits into the model and starts the service, and a
            // failed start returns before anything is saved. Turning them off only stops the
            // service; the model is updated later, in UpdateSetting.
            if ( IsUseThumbnail == true )
            {
                this.ThumbnailSetting.thumbnail_used = IsUseThumbnail;
                this.ThumbnailSetting.thumbnail_host = this.ThumbnailHost;
                this.ThumbnailSetting.thumbnail_port = this.ThumbnailPort;
                ret = SingletonHelper.Instance.MainWindow.MainController.ServiceStart( "MobileNotificationThumb" );
            }
            else
            {
                Utility.ServiceStop( "MobileNotificationThumb" );
            }
            if ( ret == false )
            {
                return;
            }
            // UpdateSetting is not awaited, so the code below runs while the save may still be on
            // its worker thread.
            if ( this.ThumbnailSetting != null )
            {
                // update setting
                UpdateSetting();
            }
            // Uses the cached basic setting when there is one; otherwise it fetches one.
            ModelCom.BasicSettingModel basicSetting = (SingletonHelper.Instance.CurrentBasicSetting != null) ?
                SingletonHelper.Instance.CurrentBasicSetting : ModelCom.BasicSettingModel.GetSetting();
            // Credentials are written into the Apache configuration only when thumbnails are on
            // and tool_pass_new is empty. The value written is tool_pass.
            if ( (this.IsUseThumbnail == true) && string.IsNullOrEmpty( basicSetting.tool_pass_new ) )
            {
                SharedInstance.AppLog.Write( AppLogCtrl.LogLevel.Sys_Seq, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "Apache構成ファイル正常に書き込む", "開始", basicSetting.tool_id, "" );
                Utility.WriteUserAndPwd( basicSetting.tool_id, basicSetting.tool_pass );
            }
        }

        public void UpdateDeviceCommandProcess()
        {
            // Raises WriteCommand; writing the device list is done by the handler of that event.
            var settingArg = new AdminConsoleEventArgs();
            settingArg = new AdminConsoleEventArgs();
            settingArg.EventID = (int)Define.EventList.WriteCommand;
            this.GenerateAdminConsoleEvent(settingArg);
        }

        /// <summary>
        /// Loads the saved model on a worker thread, copies it into the bound properties, and
        /// always returns 1.
        /// </summary>
        public async Task<int> DataBind()
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定画面読み込む", "開始", "", "");

            OkButtonEnable = false;

            var task = Task.Run(() =>
            {
                return ModelCom.ThumbnailSettingModel.GetSetting();
            });
            await task;

            this.ThumbnailSetting = task.Result;
            // A null model leaves the edit fields as they were, and CheckOkBtnEnable keeps OK off
            // while ThumbnailSetting is null.
            if ( this.ThumbnailSetting != null )
            {
                this.IsUseThumbnail = this.ThumbnailSetting.thumbnail_used;
                this.ThumbnailHost = this.ThumbnailSetting.thumbnail_host;
                // The port passes through the setter's normalisation, so an empty saved port is
                // shown as "443" and differs from the model. OK is still off after loading because
                // of the assignment that follows.
                this.ThumbnailPort = this.ThumbnailSetting.thumbnail_port;
            }
            OkButtonEnable = false;
            // Re-applies the ThumbnailAllow column type for the loaded on/off value.
            UpdateThumbnailColType();
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodInfo.GetCurrentMethod().Name, "サムネイル設定画面読み込む", "完了", "", "");
            return 1;
        }

        /// <summary>
        /// 機器情報をもとに戻す。
        /// </summary>
        public void ResetMachineInfos()
        {
            // Copies each row's _OrgInfo values back into NotifyAllow and ThumbnailAllow for every
            // row, checked or not, and then recomputes the update button. A null or empty table is
            // left alone, and the button state is not touched.
            if ((DeviceDataTable != null) && (DeviceDataTable.Rows.Count > 0))
            {
                foreach (DataRow data in DeviceDataTable.Rows)
                {
                    StringBuilder sb = new StringBuilder(Define.DataGridColumnName.NotifyAllow);
                    sb.Append("_OrgInfo");
                    data[Define.DataGridColumnName.NotifyAllow] = data[sb.ToString()];
                    sb = new StringBuilder(Define.DataGridColumnName.ThumbnailAllow);
                    sb.Append("_OrgInfo");
                    data[Define.DataGridColumnName.ThumbnailAllow] = data[sb.ToString()];
                }
                CheckUpdateDeviceBtnEnable();
            }
        }

        /// <summary>
        /// OK is enabled only when the tool id is valid, the saved model is loaded and at least one
        /// of on/off, host or port differs from it. An empty host or port never counts as a change.
        /// </summary>
        private void CheckOkBtnEnable()
        {
            // IsToolIdValid runs first on every call, so each edit of on/off, host or port also
            // writes its log entries.
            if (IsToolIdValid() == false || ThumbnailSetting == null)
            {
                OkButtonEnable = false;
                return;
            }
            if(IsUseThumbnail != ThumbnailSetting.thumbnail_used)
            {
                OkButtonEnable = true;
                return;
            }
            if (string.IsNullOrEmpty(ThumbnailHost) == false && ThumbnailHost != ThumbnailSetting.thumbnail_host)
            {
                OkButtonEnable = true;
                return;
            }
            if (string.IsNullOrEmpty(ThumbnailPort) == false && ThumbnailPort != ThumbnailSetting.thumbnail_port)
            {
                OkButtonEnable = true;
                return;
            }

            OkButtonEnable = false;
            return;
        }

        public void CheckUpdateDeviceBtnEnable()
        {
            // The button is enabled only when at least one row is checked and a checked row has a
            // changed notify flag or, while thumbnails are on, a changed thumbnail flag; unchecked
            // rows are never compared. For example, one checked row with NotifyAllow true and
            // NotifyAllow_OrgInfo false enables it.
            if (DeviceDataTable == null || DeviceDataTable.Rows.Count == 0)
            {
                UpdateDevicebuttonEnable = false;
                return;
            }

            bool updatable = false;  //通知可能/通知不可＋サムネイル可能/サムネイル不可
            bool modifyed = false;
            foreach(DataRow data in DeviceDataTable.Rows)
            {
                if((bool)data[Define.DataGridColumnName.Check])
                {
                    int statusID = (int)data[Define.DataGridColumnName.State];
                    //通知ONチェック
                    bool v_notify1 = Convert.ToBoolean(data[Define.DataGridColumnName.NotifyAllow]);
                    StringBuilder sb = new StringBuilder(Define.DataGridColumnName.NotifyAllow);
                    sb.Append("_OrgInfo");
                    bool v_notify2 = Convert.ToBoolean(data[sb.ToString()]);
                    if (v_notify1 != v_notify2)
                    {
                        modifyed = true;
                    }
                    //サムネイルONチェック
                    if (IsUseThumbnail == true)
                    {
                        // The thumbnail flag counts only while IsUseThumbnail is on. With
                        // thumbnails off, a changed ThumbnailAllow on its own leaves the button
                        // disabled.
                        bool v_thum1 = Convert.ToBoolean(data[Define.DataGridColumnName.ThumbnailAllow]);
                        sb = new StringBuilder(Define.DataGridColumnName.ThumbnailAllow);
                        sb.Append("_OrgInfo");
                        bool v_thum2 = Convert.ToBoolean(data[sb.ToString()]);
                        if (v_thum1 != v_thum2)
                        {
                            modifyed = true;
                        }
                    }
                    updatable = true;
                }
            }
            if (updatable && modifyed)
            {
                UpdateDevicebuttonEnable = true;
                return;
            }
            UpdateDevicebuttonEnable = false;
        }

        public void GetToolId()
        {
            // Reads the tid value from the registry; IsToolIdValid checks whatever this last
            // stored.
            NotificationToolIdValue = Utility.GetRegistry(@"SOFTWARE\\garsaVik\\MobileNotification", "tid");
        }

        public bool IsToolIdValid()
        {
            try
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", "開始", "", "");
                // A null or empty id, or one equal to either of two wording entries, is invalid.
                // Any exception is logged and also gives false, and the finally block logs
                // completion on every path.
                if (string.IsNullOrEmpty(NotificationToolIdValue) ||
                    NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000014"))) || NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000015"))))
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Library_Err, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", e.Message.ToString(), "", "");
            }
            finally
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Detail, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "", System.Reflection.MethodBase.GetCurrentMethod().Name, "通知サービスIDの有効性チェック", "完了", "", "");
            }
            // Reached only after an exception has been caught and logged.
            return false;
        }

        #endregion パブリックメソッド

        ///<summary>
        ///表示単語モデル
        ///</summary>
        public class WordModel_DeviceListView
        {
            #region プロパティ
            /// <summary>
            /// Labels bound by the view. Two of them are also read by code: ErrorTitle is copied by
            /// the outer SetWord, and ChangePortError is used by ServiceStartCheck.
            /// </summary>
            public string Note { get; set; }
            public string DeviceList { get; set; }
            public string Browser { get; set; }
            public string ErrCorrection { get; set; }
            public string SelectErrDev { get; set; }
            public string AllErrDev { get; set; }
            public string SelectOrRegist { get; set; }

            // ThumbnailSetting
            public string GroupTitle { get; set; }
            public string UseThumbnailTitle { get; set; }
            public string ThumbnailHostTitle { get; set; }
            public string ThumbnailPortTitle { get; set; }
            public string NoteThumbnail { get; set; }
            public string BtnOk { get; set; }

            // Add/Update Device
            public string DeviceTypeTitle { get; set; }
            public string DeviceSSLTitle { get; set; }
            public string DeviceHostTitle { get; set; }
            public string DeviceHostTitleSSLOff { get; set; }
            public string UserTitle { get; set; }
            public string PasswordTitle { get; set; }
            public string DeviceNameTitle { get; set; }
            public string DeviceNameDefault { get; set; }
            public string AddUpdate { get; set; }
            public string ErrorTitle { get; set; }
            public string DevicesTitle { get; set; }
            public string CameraEncoderTitle { get; set; }
            public string RecorderTitle { get; set; }
            public string NotUseItem { get; set; }
            public string UseItem { get; set; }
            public string DefaultPort { get; set; }
            public string DefaultPortSSLOff { get; set; }
            public string UseItemSettingValueOnly { get; set; }
            public string UseItemVideoData { get; set; }

            public string DeleteMenu { get; set; }
            public string DeleteMessage { get; set; }
            public string AddMessage { get; set; }
            public string UpdateMessage { get; set; }
            public string SuccessMessage { get; set; }
            public string FailMessage { get; set; }
            public string FailMessageSD { get; set; }

            public string ValidDate { get; set; }
            public string ErrorSSLTitle { get; set; }
            public string ChangePortError { get; set; }

            #endregion プロパティ
            /// <summary>
            /// すべての単語をバインド用フィールドへ設定する
            /// </summary>
            public void SetWord()
            {
                // Every label is looked up from SharedInstance.Wording by id on each call. The
                // view sees new text only after the owner raises a WordModel change, which the
                // outer SetWord does.
                Note = SharedInstance.Wording.GetWord(138000031);
                DeviceList = SharedInstance.Wording.GetWord(13050006);
                Browser = SharedInstance.Wording.GetWord(11130045);
                ErrCorrection = SharedInstance.Wording.GetWord(13220002);
                SelectErrDev = SharedInstance.Wording.GetWord(13220003);
                AllErrDev = SharedInstance.Wording.GetWord(13220004);
                SelectOrRegist = SharedInstance.Wording.GetWord(13050005);

                // ThumbnailSetting
                GroupTitle = SharedInstance.Wording.GetWord(138000002);
                UseThumbnailTitle = SharedInstance.Wording.GetWord(138000003);
                ThumbnailHostTitle = SharedInstance.Wording.GetWord(138000004);
                ThumbnailPortTitle = SharedInstance.Wording.GetWord(138000005);
                NoteThumbnail = SharedInstance.Wording.GetWord(138000006);
                BtnOk = SharedInstance.Wording.GetWord(140000002);

                // Add/Update Device
                DevicesTitle = SharedInstance.Wording.GetWord(138000007);
                CameraEncoderTitle = SharedInstance.Wording.GetWord(138000008);
                RecorderTitle = SharedInstance.Wording.GetWord(138000009);
                DeviceTypeTitle = SharedInstance.Wording.GetWord(138000010);
                DeviceSSLTitle = SharedInstance.Wording.GetWord(138000011);
                NotUseItem = SharedInstance.Wording.GetWord(138000012);
                UseItem = SharedInstance.Wording.GetWord(138000013);
                DeviceHostTitle = SharedInstance.Wording.GetWord(138000029);
                DeviceHostTitleSSLOff = SharedInstance.Wording.GetWord(138000024);
                UserTitle = SharedInstance.Wording.GetWord(138000014);
                PasswordTitle = SharedInstance.Wording.GetWord(138000015);
                DeviceNameTitle = SharedInstance.Wording.GetWord(138000016);
                DeviceNameDefault = SharedInstance.Wording.GetWord(138000017);
                AddUpdate = SharedInstance.Wording.GetWord(138000018);
                ErrorTitle = SharedInstance.Wording.GetWord(11150034);
                ErrorSSLTitle = SharedInstance.Wording.GetWord(139000030);

                DefaultPort = SharedInstance.Wording.GetWord(138000019);
                UseItemSettingValueOnly = SharedInstance.Wording.GetWord(138000020);
                UseItemVideoData = SharedInstance.Wording.GetWord(138000021);
                DefaultPortSSLOff = SharedInstance.Wording.GetWord(138000022);
                DeleteMenu = SharedInstance.Wording.GetWord(11130044);
                DeleteMessage = SharedInstance.Wording.GetWord(138000023);
                AddMessage = SharedInstance.Wording.GetWord(138000025);
                UpdateMessage = SharedInstance.Wording.GetWord(138000026);
                SuccessMessage = SharedInstance.Wording.GetWord(138000027);
                FailMessage = SharedInstance.Wording.GetWord(138000028);
                FailMessageSD = SharedInstance.Wording.GetWord(138000030);
                ValidDate = SharedInstance.Wording.GetWord(139000029);
                ChangePortError = SharedInstance.Wording.GetWord(140000016);
            }
        }
    }

}
