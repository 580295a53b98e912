/*
 * Backs the home screen, which lists registered mobile terminals, edits their alarm and thumbnail
 * permissions, and polls the public server on a clock-aligned timer. DealTimer schedules the first
 * tick at the next multiple of the polling interval within the hour. PollingProcess then refreshes
 * through GetDeviceData, and on the first tick of a new date it also runs daily backup, cleanup
 * and log rotation. Device rows live in TerminalsDataTable, which GetDeviceDataFromDb loads and
 * UpdateInfoFromTable mirrors into DeviceDataList and the counters. Menu commands edit the table
 * rows, RemoveRows moves devices into DeletedDataList, and OkCommandProcess sends both lists to
 * the server and then reloads from the local database.
 */
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Media;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using static Lorvolin.Bus.AdminConsole.AcCommon.SharedInstance;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class HomeViewModel : ViewModelBase
    {
        //ポーリングタイマー
        private DispatcherTimer PollingTimer;

        private bool _isLoaded;
        public DelegateCommand GetInfoCommand
        {
            get;
            private set;
        }
        public DelegateCommand GetInfoMamualCommand
        {
            get;
            private set;
        }
        public DelegateCommand OkCommand
        {
            get;
            private set;
        }
        public DelegateCommand PermitAlarmMenuCommand
        {
            get;
            private set;
        }
        public DelegateCommand PermitThumbnailMenuCommand
        {
            get;
            private set;
        }
        public DelegateCommand PermitNotMenuCommand
        {
            get;
            private set;
        }
        public DelegateCommand DeleteMenuCommand
        {
            get;
            private set;
        }
        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
            set
            {
                _isLoaded = value;
                RaisePropertyChanged("IsLoaded");
            }
        }
        //default 690
        private double _viewHeight;
        /// <summary>
        /// Zero counts as unset: the getter swaps in 690 and stores it, so assigning 0 reads back
        /// as 690. The setter raises no change notification, so a binding does not see later
        /// assignments.
        /// </summary>
        public double ViewHeight
        {
            get
            {
                if (_viewHeight == 0)
                {
                    _viewHeight = 690;
                }
                return _viewHeight;
            }
            set { _viewHeight = value; }
        }
        private WordModel_HomeView _wordModel;
        public WordModel_HomeView WordModel
        {
            get { return _wordModel; }
            set
            {
                _wordModel = value;
            }
        }

        //1.1.0.1追加
        private string _notificationToolIdValue;
        /// <summary>
        /// Each assignment is logged with the old and new values shown only as asterisks or as
        /// empty, so this log line records whether a value was present, not the value itself.
        /// IsToolIdValid reads this property to decide whether OK may be enabled.
        /// </summary>
        public string NotificationToolIdValue
        {
            get { return _notificationToolIdValue; }
            set
            {
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "Tool_ID設定", "前：" + (string.IsNullOrEmpty(_notificationToolIdValue) ? "" : "*****"), "後：" + (string.IsNullOrEmpty(value) ? "" : "*****"), "");
                _notificationToolIdValue = value;
                RaisePropertyChanged("NotificationToolIdValue");
            }
        }

        private System.Windows.Media.Brush _serviceId_fg_brush;
        public System.Windows.Media.Brush ServiceIdFgBrush
        {
            get { return _serviceId_fg_brush; }
            set
            {
                _serviceId_fg_brush = value;
                this.RaisePropertyChanged("ServiceIdFgBrush");
            }
        }
        private int _alarmCount;
        public int AlarmCount
        {
            get { return _alarmCount; }
            set
            {
                _alarmCount = value;
                RaisePropertyChanged("AlarmCount");
            }
        }
        private int _terminalsCount;
        public int TerminalsCount
        {
            get { return _terminalsCount; }
            set
            {
                _terminalsCount = value;
                RaisePropertyChanged("TerminalsCount");
            }
        }
        private int _thumbnailCount;
        public int ThumbnailCount
        {
            get { return _thumbnailCount; }
            set
            {
                _thumbnailCount = value;
                RaisePropertyChanged("ThumbnailCount");
            }
        }

        private string _updateTimeValue;
        public string UpdateTimeValue
        {
            get { return _updateTimeValue; }
            set
            {
                _updateTimeValue = value;
                RaisePropertyChanged("UpdateTimeValue");
            }
        }
        private string _updateErrorMsg;
        public string UpdateErrorMsg
        {
            get { return _updateErrorMsg; }
            set
            {
                // During a valid maintenance window the incoming value is discarded and the
                // maintenance text is stored instead, even when the caller clears it with an empty
                // string. The manual path of GetDeviceData compares against that same text to
                // choose the MAINTENANCE error code.
                if (MaintenanceModel.HasValidMaintenance())
                {
                    _updateErrorMsg = WordModel.MaintenanceTime;
                }
                else
                {
                    _updateErrorMsg = value;
                }
                RaisePropertyChanged("UpdateErrorMsg");
            }
        }
        private bool _isAutoUpdate;
        public bool IsAutoUpdate
        {
            get { return _isAutoUpdate; }
            set
            {
                _isAutoUpdate = value;
                RaisePropertyChanged("IsAutoUpdate");
            }
        }
        /// <summary>
        /// Grid rows holding the terminal data plus the org_ comparison columns. The menu commands
        /// edit permit_flg and thumbnail_flg in place, RemoveRows deletes rows, and
        /// GetDeviceDataFromDb replaces the whole table.
        /// </summary>
        private DataTable _terminalsDataTable;
        public DataTable TerminalsDataTable
        {
            get
            {
                return _terminalsDataTable;
            }
            set
            {
                _terminalsDataTable = value;
                RaisePropertyChanged("TerminalsDataTable");
            }
        }

        /// <summary>
        /// Model objects rebuilt from TerminalsDataTable by UpdateInfoFromTable; OkCommandProcess
        /// sends this list to the server as the devices to keep.
        /// </summary>
        private ObservableCollection<DeviceModel> _deviceDataList;
        public ObservableCollection<DeviceModel> DeviceDataList
        {
            get
            {
                return _deviceDataList;
            }
            set
            {
                _deviceDataList = value;
                RaisePropertyChanged("DeviceDataList");
            }
        }
        /// <summary>
        /// Devices moved here by AddToDeleteList and waiting to be sent. It is cleared only after
        /// OkCommandProcess gets a non-negative result, and while it has entries CheckOkBtnEnable
        /// keeps OK enabled.
        /// </summary>
        private ObservableCollection<DeviceModel> _deletedDataList;
        public ObservableCollection<DeviceModel> DeletedDataList
        {
            get
            {
                return _deletedDataList;
            }
            set
            {
                _deletedDataList = value;
                RaisePropertyChanged("DeletedDataList");
            }
        }

        /// <summary>
        /// Built by InitColumns. UpdateThumbnailDisplay addresses the thumbnail column by position,
        /// at index 2, so the order of that list matters.
        /// </summary>
        private List<DataGridCustomColumnData> _columnList;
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
        private int _rowSelectedIndex;
        public int RowSelectedIndex
        {
            get
            {
                return _rowSelectedIndex;
            }
            set
            {
                _rowSelectedIndex = value;
                RaisePropertyChanged("RowSelectedIndex");
            }
        }
        private Visibility _permitThumbnailVisibility;
        public Visibility PermitThumbnailVisibility
        {
            get { return _permitThumbnailVisibility; }
            set
            {
                _permitThumbnailVisibility = value;
                RaisePropertyChanged("PermitThumbnailVisibility");
            }
        }
        /// <summary>
        /// Set by DeleteMenu after a confirmed deletion and cleared after a successful send.
        /// </summary>
        private bool _dataChanged;
        public bool DataChanged
        {
            get { return _dataChanged; }
            set
            {
                _dataChanged = value;
                RaisePropertyChanged("DataChanged");
            }
        }

        /// <summary>
        /// Filled from the grid selection in the view. The menu commands and RemoveRows cast every
        /// element to DataRowView, so any other element type throws InvalidCastException.
        /// </summary>
        public IEnumerable<object> SelectedItems
        {
            get;
            set;
        }
        private bool _timer_start;
        public bool TimerStart
        {
            get { return _timer_start; }
            set
            {
                _timer_start = value;
                RaisePropertyChanged("TimerStart");
            }
        }

        private string _error_title;
        public string ErrorTitle
        {
            get
            {
                return _error_title;
            }
            set
            {
                _error_title = value;
                RaisePropertyChanged("error_title");
            }
        }

        private Visibility _GridVisibility;
        public Visibility GridVisibility
        {
            get { return _GridVisibility; }
            set
            {
                _GridVisibility = value;
                RaisePropertyChanged("GridVisibility");
            }
        }

        private bool _ok_processing = false;
        /// <summary>
        /// True for the length of OkCommandProcess, so a second OK press while a send is running
        /// returns early.
        /// </summary>
        public bool OkProcessing
        {
            get
            {
                return _ok_processing;
            }
            set
            {
                _ok_processing = value;
                RaisePropertyChanged("OkProcessing");
            }
        }
        private bool _manual_processing = false;
        /// <summary>
        /// Guards the manual path of GetDeviceData: while it is true, a further manual request
        /// returns at once. Calls from the timer ignore it.
        /// </summary>
        public bool ManualProcessing
        {
            get
            {
                return _manual_processing;
            }
            set
            {
                _manual_processing = value;
                RaisePropertyChanged("ManualProcessing");
            }
        }

        /// <summary>
        /// Starts at construction time, so PollingProcess measures its first date change from the
        /// start of the app.
        /// </summary>
        private DateTime _lastPollingTime;
        public HomeViewModel()
        {
            this._lastPollingTime = DateTime.Now;
            ManualProcessing = false;
            OkProcessing = false;

            OkCommand = new DelegateCommand(OkCommandProcess);
            PermitAlarmMenuCommand = new DelegateCommand(PermitAlarmMenu);
            PermitThumbnailMenuCommand = new DelegateCommand(PermitThumbnailMenu);
            PermitNotMenuCommand = new DelegateCommand(PermitNotMenu);
            DeleteMenuCommand = new DelegateCommand(DeleteMenu);

            // Both lists are created here before any load; AddToDeleteList and CheckOkBtnEnable
            // use them without null checks.
            DeviceDataList = new ObservableCollection<DeviceModel>();
            DeletedDataList = new ObservableCollection<DeviceModel>();

            var wordModel = new WordModel_HomeView();
            wordModel.SetWord();
            this.WordModel = wordModel;

            this.GridVisibility = Visibility.Hidden;
            this.ServiceIdFgBrush = Brushes.Black;
            this.OkButtonEnable = false;
            this.IsLoaded = false;
            this.IsAutoUpdate = true;
            // TimerStart must be true before DealTimer runs, or DealTimer takes its disabled
            // branch and the constructor schedules no polling tick. ColumnList is still null at
            // this point, so UpdateThumbnailDisplay only sets the visibility, which InitColumns
            // reads later.
            TimerStart = true;

            //ポーリングタイマー設定
            DealTimer();

            //サムネイル表示設定
            UpdateThumbnailDisplay();
        }

        /// <summary>
        /// Reloads the wording into the existing WordModel and raises WordModel by name, since the
        /// property setter raises nothing; ErrorTitle is then copied from the refreshed words.
        /// </summary>
        public override void SetWord()
        {
            //画面Word
            WordModel.SetWord();
            RaisePropertyChanged("WordModel");
            ErrorTitle = this.WordModel.ErrorTitle;
        }

        /// <summary>
        /// A missing setting counts as thumbnails disabled. InitColumns reads the resulting
        /// visibility the next time it builds the columns; if ColumnList already exists, its
        /// thumbnail column is switched here as well.
        /// </summary>
        public void UpdateThumbnailDisplay()
        {
            var Setting = ThumbnailSettingModel.GetSetting();
            if (Setting != null && Setting.thumbnail_used)
            {
                this.PermitThumbnailVisibility = Visibility.Visible;
                if (ColumnList != null)
                {
                    // Index 2 is thumbnail_flg in the order InitColumns uses; moving columns there
                    // would make this line switch a different column.
                    ColumnList[2].Type = DataGridCustomColumnData.ColumnType.Check;
                }
            }
            else
            {
                this.PermitThumbnailVisibility = Visibility.Collapsed;
                if (ColumnList != null)
                {
                    ColumnList[2].Type = DataGridCustomColumnData.ColumnType.Hide;
                }
            }
        }
        /// <summary>
        /// Rebuilds the grid layout from the current wording and PermitThumbnailVisibility, and
        /// runs on every DB load. The visible widths sum to 0.97 either way: with thumbnails
        /// 0.1+0.1+0.2+0.2+0.2+0.17; without them the info column grows from 0.2 to 0.3 to take the
        /// hidden 0.1. The hidden org_ columns hold the values that CheckOkBtnEnable compares the
        /// flags against.
        /// </summary>
        public void InitColumns()
        {
            //リスト列定義
            ColumnList = new List<DataGridCustomColumnData>()
            {
                //端末ID
                new DataGridCustomColumnData()
                {
                    ColumnName = "terminal_id",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                },

                //アラームを許可する
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.PermitAlarm,
                    ColumnName = "permit_flg",
                    Type = DataGridCustomColumnData.ColumnType.Check,
                    ColWidth = 0.1
                },

                //サムネイルの表示を許可する
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.PermitThumbnail,
                    ColumnName = "thumbnail_flg",
                    Type = PermitThumbnailVisibility == Visibility.Visible ? DataGridCustomColumnData.ColumnType.Check : DataGridCustomColumnData.ColumnType.Hide,
                    ColWidth = 0.1
                },

                //端末名
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.TerminalName,
                    ColumnName = "device_name",
                    ColWidth = 0.2
                },

                //端末情報
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.TerminalInfo,
                    ColumnName = "deviceinfo",
                    ColWidth = (this.PermitThumbnailVisibility == Visibility.Visible ? 0.2 : 0.3) // サムネイル利用可能の場で「端末情報」増やす
                },

                //端末版情報
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.TerminalVersion,
                    ColumnName = "version",
                    ColWidth = 0.2
                },

                //最終アクセス日時
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.AccessDate,
                    ColumnName = "cur_time",
                    ColWidth = 0.17
                },

                //サーバー呼び出し用端末種別
                new DataGridCustomColumnData()
                {
                    ColumnName = "device_code",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                },

                //サーバー呼び出し用機種コード
                new DataGridCustomColumnData()
                {
                    ColumnName = "model",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                },

                //サーバー呼び出し用OS名
                new DataGridCustomColumnData()
                {
                    ColumnName = "os",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                },

                //前値保持列：アラーム許可
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.PermitAlarm,
                    ColumnName = "org_permit_flg",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                    ColWidth = 0
                },

                //前値保持列：サムネイル表示
                new DataGridCustomColumnData()
                {
                    HeaderDispWord = WordModel.PermitThumbnail,
                    ColumnName = "org_thumbnail_flg",
                    Type = DataGridCustomColumnData.ColumnType.Hide,
                    ColWidth = 0
                }
            };
        }
        /// <summary>
        /// ローカルのDBからDataBind処理
        /// </summary>
        public async Task<int> DataBind()
        {
            // Returns 1 after a successful load and -1 after a logged failure, and never throws.
            // The grid stays hidden while GetDeviceDataFromDb runs and is shown again on both
            // outcomes.
            try
            {
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ホーム画面読み込む", "開始", "", "");
                this.OkButtonEnable= false;
                GridVisibility = Visibility.Hidden;

                await GetDeviceDataFromDb();
                GridVisibility = Visibility.Visible;

                return 1;
            }
            catch (Exception ex)
            {
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ホーム画面読み込む異常発生", ex.Message, ex.StackTrace, "");
                GridVisibility = Visibility.Visible;
                return -1;
            }
            finally
            {
                // Runs after success and failure alike, so a fresh load always leaves OK disabled
                // until the user edits something.
                OkButtonEnable = false;
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ホーム画面読み込む", "完了", "", "");
            }
        }

        /// <summary>
        /// レジストリからTool_IDを取得
        /// </summary>
        public void GetToolId()
        {
            // Reads the tid value from the registry key named here and also copies it into the
            // singleton, so code that reads SingletonHelper sees the same ID as this view model.
            this.NotificationToolIdValue = Utility.GetRegistry("SOFTWARE\\\\garsaVik\\\\MobileNotification", "tid");
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "レジストリ読み込む", "Tool_ID", string.IsNullOrEmpty(this.NotificationToolIdValue) ? "" : "*****", "");

            //シングルトンの値も再設定してください
            SingletonHelper.Instance.NotificationToolId = this.NotificationToolIdValue;
        }

        /// <summary>
        /// 値を設定する
        /// </summary>
        /// <param name="itemDataList"></param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
            }
        }
        /// <summary>
        /// 値を取得する
        /// </summary>
        /// <returns></returns>
        public override List<ViewItemData> GetItemData()
        {
            List<ViewItemData> itemDataList = new List<ViewItemData>();
            return itemDataList;
        }

        /// <summary>
        /// ポーリングアクション(公開サーバーからデータ取得)
        /// </summary>
        public void DealTimer()
        {
            // Schedules the first tick at the next multiple of polling_interval minutes within the
            // hour, delayed by a number of seconds derived from the tool ID; PollingProcess later
            // switches to the full interval. Calling it again stops and re-arms the same timer.
            // Any exception is logged and swallowed.
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー起動処理", "開始", "", "");

            try
            {
                if (this.TimerStart)
                {
                    //ポーリングタイマー設定
                    if (this.PollingTimer != null)
                    {
                        this.PollingTimer.Stop();
                    }
                    else
                    {
                        // Created once and then reused. A DispatcherTimer raises Tick on the
                        // dispatcher of the thread that creates it, so PollingProcess runs on that
                        // thread.
                        this.PollingTimer = new DispatcherTimer(DispatcherPriority.Normal);
                    }
                    //現在有効な設定値を取得
                    BasicSettingModel basicSetting = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                    
                    //ポーリング間隔
                    var interval = SingletonHelper.Instance.polling_interval;

                    // Stays 0 when there is no setting or no tool ID, so the ticks then land
                    // exactly on the boundaries.
                    var timing_offset = 0;
                    //1.1.0.1修正
                    if (basicSetting != null)
                    {
                        try
                        {
                            //ツールIDの末尾2桁を取得（取得できなかった場合はDB値を使用する）
                            if (!string.IsNullOrEmpty(basicSetting.tool_id))
                            {
                                // The last two characters are read as hexadecimal, which gives 0
                                // to 255 seconds; for an invented ID ending in 1F the offset is
                                // 31. A shorter ID or non-hex characters throw, and the catch
                                // leaves the offset at 0.
                                timing_offset = Convert.ToInt32(basicSetting.tool_id.Substring(basicSetting.tool_id.Length - 2), 16);
                            }
                        }
                        catch(Exception ex)
                        {
                            //Tool_IDから分散時間の算出に失敗した場合は、0秒のままをセットする
                            AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー起動処理異常発生", "処理タイミング分散", ex.Message, ex.StackTrace);
                        }
                    }

                    //現在時間
                    DateTime now = System.DateTime.Now;
                    // Counts the whole intervals already passed in this hour: at 10:37 with a
                    // 15-minute interval the count is 2. An interval of 0 throws
                    // DivideByZeroException, which the outer catch logs, and the timer is then
                    // left not running.
                    var times_of_four = (now.Minute / interval);
                    var span_Start = new TimeSpan(0, now.Hour, now.Minute, now.Second, now.Millisecond);
                    TimeSpan span_End;
                    // When the next boundary reaches minute 60, the target becomes the top of the
                    // next hour. At 10:50 with 15 minutes, 4 × 15 = 60, so the target is 11:00
                    // plus the offset. At hour 23 the hour is capped at 24, which TimeSpan counts
                    // as one day, meaning the coming midnight.
                    if (((times_of_four + 1) * interval) >= 60)
                    {
                        //1時間毎ポーリングの場合の特別処理を追加する
                        span_End = new TimeSpan(0,(now.Hour + 1) >= 24 ? 24 : now.Hour + 1, 0, timing_offset, 0);
                    }
                    else
                    {
                        // Otherwise the boundary lies inside this hour: 10:37:20 with an interval
                        // of 15 and an offset of 31 gives 10:45:31.
                        span_End = new TimeSpan(0, now.Hour, ((times_of_four + 1) * interval), timing_offset, 0);
                    }

                    // The time left until the target, 8 min 11 s in that example, becomes the
                    // first interval of the timer.
                    var span_Interval = span_End.Subtract(span_Start);

                    PollingTimer.Interval = span_Interval;
                    // Removing the handler before adding it keeps exactly one PollingProcess
                    // handler, however often DealTimer is called.
                    PollingTimer.Tick -= PollingProcess;
                    PollingTimer.Tick += PollingProcess;
                    PollingTimer.Start();
                }
                else
                {
                    AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー起動処理", "タイマー起動無効", "", "");
                    // With TimerStart false, an existing timer is only stopped; it keeps its
                    // handler and its interval.
                    if (this.PollingTimer != null)
                    {
                        this.PollingTimer.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー起動処理異常発生", ex.Message, ex.StackTrace, "");
            }
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー起動処理", "完了", "", "");
        }

        /// <summary>
        /// Runs on each tick. It first restores the full interval, then retries a failed
        /// access-change sync. It then either refreshes the devices or, on the first tick of a new
        /// date, also runs backups, cleanup and log rotation. Any exception is logged and
        /// swallowed.
        /// </summary>
        private void PollingProcess(object sender, EventArgs e)
        {
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー処理", "開始", "", "");

            try
            {
                var interval = SingletonHelper.Instance.polling_interval;
                var intervalTS = new TimeSpan(0, 0, interval,0,0);
                //間隔{ms}のタイマーが、間隔{分}になっている場合、タイマーを再開し、{min}の値に揃える
                if (!PollingTimer.Interval.Equals(intervalTS))
                {
                    // The first tick follows the shortened alignment interval set by DealTimer.
                    // Resetting to the full interval keeps later ticks on the same boundaries, for
                    // example 10:45:31 and then 11:00:31. It also undoes a midnight shortening
                    // left by the previous tick.
                    PollingTimer.Interval = intervalTS;
                    PollingTimer.Stop();
                    PollingTimer.Start();
                }

                TimeSpan tsTemp;
                //PC時刻変更して1.日を跨らない　の場合
                //PC時刻変更して1.日を跨がる　の場合
                tsTemp = GetNextDayTS(PollingTimer.Interval);
                //PC時刻変更して1.日を跨らない　の場合
                //PC時刻変更して1.日を跨がる　の場合
                if (tsTemp != TimeSpan.Zero)
                {
                    // If midnight comes before the next full interval, the timer is shortened so
                    // that a tick lands on it. After a tick at 23:45:31 with 15 minutes, 14 min 29
                    // s remain, so the next tick fires at 00:00 and the day-change branch runs
                    // then.
                    PollingTimer.Interval = tsTemp;
                    PollingTimer.Stop();
                    PollingTimer.Start();
                }
                //Accessパスワード変更で連動処理に失敗した場合
                if (SingletonHelper.Instance.HasAccessChangedErr)
                {
                    //アプリ起動後、初回タイマー処理

                    //再度連動処理
                    List<DeviceModel> deviceDataFromDB = DeviceModel.GetDataListFromDB();
                    // Resends using the list from the local DB, with null device and delete lists.
                    // The flag is cleared only when the result is non-negative, so a failure is
                    // retried on every tick.
                    int iResult = DeviceModel.UpdateDataToServer(null, null, deviceDataFromDB);

                    if (iResult >= 0)
                    {
                        SingletonHelper.Instance.HasAccessChangedErr = false;
                    }
                }

                //CYBER591-273
                //毎日1回（最初の起動日の次の日～当日00:00の間で最初の処理時）は、
                //アプリ起動時間が「決められたログ履歴の間隔」や、「決められたサーバー間隔」に一致してなかった場合（00:00以外からの起動時）でも、当日の00：00の処理をすること。（PC兼用設定なしの端末(iPad、Android）のアプリが終了している場合に当日の00：00処理及びログ履歴の出力を考慮して仕様変更をした内容に含まれています。）
                bool bDayChange = false;
                // The daily branch runs only when the calendar date has moved past that of the
                // last completed tick. The year check keeps DateTime.MinValue, or any date in 2000
                // or earlier, from triggering it.
                var dtTemp = DateTime.Now;
                //最終ポーリングから00:00を超えた場合に処理
                if (dtTemp.Date.CompareTo(this._lastPollingTime.Date) > 0 && this._lastPollingTime.Year > 2000)
                {
                    AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー処理", "毎日00:00の処理", "", "");
                    // GetDeviceData is async void, so it returns at its first await; the backup,
                    // cleanup and log steps below run while the server fetch is still pending. The
                    // true flag reaches it as updateAll.
                    bDayChange = true;
                    //端末情報を更新する。
                    GetDeviceData(bDayChange, IsAutoUpdate, false);

                    //DB定期バックアップ＆入替
                    Utility.BackupDbFile();
                    Utility.ExchangeRestoreDbFile();

                    //ローカルに保存するサムネイル画像を保存日数以上経過した古いファイルは削除する。
                    Utility.DeleteThumbnailFile(-1 * SingletonHelper.Instance.thumbnail_save_day);
                    //バックアップファイルを保存日数以上経過した古いファイルは削除する。
                    Utility.DeleteBackupDbFile(-1 * SingletonHelper.Instance.thumbnail_save_day);

                    //[毎日1回]ログファイルの退避(圧縮)処理
                    Utility.CompressLogFile(0);
                    //ログファイル初期化処理
                    AppLog.InitialSettintLog();
                    // The six output switches are saved before the logger is replaced and then
                    // copied onto the new AppLogCtrl, so the replacement logs the same levels.
                    var bOutputI = AppLog.Output_I;
                    var bOutputV = AppLog.Output_V;
                    var bOutputE = AppLog.Output_E;
                    var bOutputW = AppLog.Output_W;
                    var bOutputC = AppLog.Output_C;
                    var bOutputD = AppLog.Output_D;
                    AppLog = new AppLogCtrl(null, SharedInstance.EnableLog);
                    AppLog.Output_I = bOutputI;
                    AppLog.Output_V = bOutputV;
                    AppLog.Output_E = bOutputE;
                    AppLog.Output_W = bOutputW;
                    AppLog.Output_C = bOutputC;
                    AppLog.Output_D = bOutputD;

                    //ログ履歴の削除処理の保存日数に合致するログを、削除する。
                    AppLog.LocCnt = SingletonHelper.Instance.apache_log_save_day;
                    // The negated day count is passed in the same way as for the thumbnail and
                    // backup deletions above, and LocCnt receives the same count.
                    Utility.DeleteOldLogFile((-1 * SingletonHelper.Instance.apache_log_save_day));
                }
                else 
                {
                    // On an ordinary tick the devices are refreshed, and the home refresh event is
                    // raised as soon as GetDeviceData returns at its first await, before the fetch
                    // finishes.
                    bDayChange = false;
                    //端末情報を更新する。
                    GetDeviceData(bDayChange, IsAutoUpdate, false);

                    //画面通知イベント
                    GenerateAdminConsoleEvent(EventNoManager.HOME_GET_MOBILEINFO);
                }
                //最終ポーリング時間の塗り替え
                this._lastPollingTime = DateTime.Now;
            }
            catch (Exception ex)
            {
                // An exception skips the _lastPollingTime update above, so a failed day-change
                // tick is detected again on the next tick.
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー処理異常発生", ex.Message, ex.StackTrace, "");
            }

            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "タイマー処理", "完了", "", "");
        }

        //PC時刻変更して1.日を跨らない場合
        //PC時刻変更して1.日を跨がる場合
        private TimeSpan GetNextDayTS(TimeSpan org)
        {
            //現在日時
            DateTime now = System.DateTime.Now;
            //次の日付日時
            DateTime after = DateTime.Parse(now.AddDays(1).ToString("yyyy/MM/dd"));
            //次の日付までの残り時間
            TimeSpan ts = after.Subtract(now);
            // Returns the time to the next midnight only when it is shorter than org; otherwise it
            // returns zero. At 23:30 with a 60-minute interval it returns 30 minutes; at 22:00 it
            // returns zero.
            if (ts.CompareTo(org) < 0)
            {
                return ts;
            }
            else
            {
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// 手動更新ボタンの動作
        /// </summary>
        public void UpdateManual()
        {
            // Passes updateAll false and isAutoUpdate true, so a DB reload always follows success.
            // It also passes manual true, which brings in the progress window, the error dialog
            // and the re-entry guard.
            GetDeviceData(false, true, true);
        }

        /// <summary>
        /// 端末更新完了、日付更新完了の画面通知イベントを発生させる
        /// </summary>
        /// <param name="eventId"></param>
        public void TransferEvent(int eventId)
        {
            GenerateAdminConsoleEvent(eventId);
        }

        /// <summary>
        /// AMD_RequestToMSSMは実装不要／公開サーバー通信は独自実装 公開サーバーからデータ取得
        /// </summary>
        public async void GetDeviceData(bool updateAll, bool isAutoUpdate, bool manual)
        {
            // Fetches device data from the server on a worker thread and maps the integer result
            // to UI state. A negative result sets an error text. A non-negative result clears it
            // and may reload the table, reschedule the timer and raise events. Only manual calls
            // show the progress window and dialogs or touch ManualProcessing.
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理", "開始", "", "");
            // Only a manual request is blocked by a manual request already running; calls from the
            // timer always go through.
            if (manual && ManualProcessing)
            {
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理", "開始", "処理中", "");
                return;
            }
            if (manual)
            {
                ManualProcessing = true;
                Utility.OpenProgressWindow(11150092, string.Empty);
            }
            var err_code = "";
            var err_msg = "";
            try
            {
                var polling = SingletonHelper.Instance.polling_interval;
                // Every exception inside the task becomes a sentinel value: a ServerException
                // gives -100 along with its code and message, and anything else gives -1. The
                // await therefore does not throw, and err_code reaches the dialog code below.
                Task<int> task = Task.Run(() =>
                {
                    try
                    {
                        return DeviceModel.GetDataFromServer(polling, updateAll);
                    }
                    catch (ServerException ex)
                    {
                        err_code = ex.ErrorCode;
                        err_msg = ex.Message;
                        return -100;
                    }
                    catch (Exception ex)
                    {
                        err_msg = ex.Message;
                        return -1;
                    }
                });
                await task;
                if (manual)
                {
                    // Closed here, so the progress window is gone before any error dialog opens.
                    Utility.CloseProgressWindow();
                }
                var iRet = task.Result;

                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理", "処理結果", iRet.ToString(), "");
                // -1 and -100 show the network error and -3 the maintenance text. -4 marks the
                // tool ID status as failed and leaves the previous message in place. Any other
                // negative value changes nothing here.
                if (iRet < 0)
                {
                    if (iRet == -1)
                    {
                        this.UpdateErrorMsg = this.WordModel.NetworkError;
                    }
                    else if (iRet == -3)
                    {
                        this.UpdateErrorMsg = this.WordModel.MaintenanceTime;
                    }
                    else if (iRet == -4)
                    {
                        //接続猶予超え エラーコードは元画面で確認
                        SingletonHelper.Instance.MainWindow.MainController.UpdateHomeBasicToolId(-1);
                    }
                    else if (iRet == -100)
                    {
                        this.UpdateErrorMsg = this.WordModel.NetworkError;
                    }
                }
                else
                {
                    // Cleared on any non-negative result, although during maintenance the setter
                    // stores the maintenance text instead. The update time uses the short date and
                    // time pattern of the current culture.
                    UpdateErrorMsg = "";
                    UpdateTimeValue = DateTime.Now.ToString("g", System.Threading.Thread.CurrentThread.CurrentCulture);

                    if (iRet >= 0)
                    {
                        // Calls from the timer pass IsAutoUpdate; when it is false, the grid and
                        // counters are not reloaded from the DB.
                        if (isAutoUpdate)
                        {
                            await GetDeviceDataFromDb();
                            OpenPsvVerUpMsg();
                        }
                    }

                    // Result codes 2 and 5 re-run DealTimer so the schedule follows the current
                    // polling_interval. Codes 3 and 5 raise the not-accessible event, so 5 does
                    // both.
                    if (iRet == 2 || iRet == 5)
                    {
                        DealTimer();
                    }

                    if (iRet == 3 || iRet == 5)
                    {
                        //接続が無効になりました
                        GenerateAdminConsoleEvent(EventNoManager.HOME_NOT_ACCESSABLE);
                    }

                    //データ更新取得
                    GenerateAdminConsoleEvent(EventNoManager.HOME_GET_MOBILEINFO);

                    //接続＿正常
                    SingletonHelper.Instance.MainWindow.MainController.UpdateHomeBasicToolId(1);
                }

                // On the manual path an error dialog appears only when an error text is set. Its
                // message is looked up from err_code: MAINTENANCE when the text equals the
                // maintenance wording, the server's code after -100, and otherwise an empty code.
                if (manual)
                {
                    var wording = "";
                    if (!string.IsNullOrEmpty(UpdateErrorMsg))
                    {
                        if (this.UpdateErrorMsg == this.WordModel.MaintenanceTime)
                        {
                            err_code = "MAINTENANCE";
                        }

                        wording = Utility.GetErrorMessage(err_code);
                        var msg_box_param = new MessageBoxManager
                        {
                            WindowTitle = ErrorTitle,
                            TextMessage = wording,
                            MsgBoxButton = MessageBoxButton.OK,
                            MsgBoxImage = MessageBoxImage.Exclamation,
                            OwnerWin = SingletonHelper.Instance.MainWindow,
                        };
                        msg_box_param.OpenMessageBox();
                    }

                    // Cleared only on the manual path. The catch blocks below also clear it when
                    // an exception escapes.
                    ManualProcessing = false;
                }
            }
            catch (ServerException ex)
            {
                // Reached only from code after the await, since the task itself catches
                // everything. Manual calls show the message for the exception's code and release
                // the guard.
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理異常発生", ex.Message, ex.StackTrace, "通信エラー");

                if (manual)
                {
                    var msg_box_param = new MessageBoxManager
                    {
                        WindowTitle = ErrorTitle,
                        TextMessage = Utility.GetErrorMessage(ex.ErrorCode),
                        MsgBoxButton = MessageBoxButton.OK,
                        MsgBoxImage = MessageBoxImage.Exclamation,
                        OwnerWin = SingletonHelper.Instance.MainWindow,
                    };
                    msg_box_param.OpenMessageBox();

                    ManualProcessing = false;
                }
                return;
            }
            catch (Exception ex)
            {
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理異常発生", ex.Message, ex.StackTrace, "");
                if (manual)
                {
                    ManualProcessing = false;
                }
                return;
            }

            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーから端末データ取得処理", "完了", "", "");
        }

        /// <summary>
        /// 端末アプリのバージョンアップ通知ダイアログ
        /// </summary>
        public void OpenPsvVerUpMsg()
        {
            // The flag is set by UpdateInfoFromTable. When it is set, an open notice is brought to
            // the front instead of being opened twice, and a new notice opens only if a visible
            // main window with a title is loaded. When the flag is clear, any open notice is
            // closed.
            if (SingletonHelper.Instance.IsPsvNeedVersionUp)
            {
                var IsMainWindowView = false;
                var IsPsvVersionUpView = false;
                foreach (Window window in Application.Current.Windows)
                {
                    if (window.IsLoaded && window is MessageBoxView)
                    {
                        // The notice is recognised by its MsgWindowFlag, the same string that is
                        // set on the box opened below.
                        if ((window.DataContext as MessageBoxViewModel).MsgWindowFlag == "PSV_VER_UPGRADE_NOTICE")
                        {
                            IsPsvVersionUpView = true;
                            window.Activate();
                            break;
                        }
                    }
                }
                if (IsPsvVersionUpView == false)
                {
                    foreach (Window window in Application.Current.Windows)
                    {
                        if (window.IsLoaded && !string.IsNullOrEmpty(window.Title) && window is MainWindowView && window.Visibility == Visibility.Visible)
                        {
                            IsMainWindowView = true;
                            break;
                        }
                    }
                }
                if (IsMainWindowView)
                {
                    // Both format arguments are 6.1.0, the threshold that PsvVersionOldCheck tests
                    // against.
                    var version = new object[] { "6.1.0", "6.1.0" };
                    var msg_box_param = new MessageBoxManager
                    {
                        WindowTitle = AcCommon.SharedInstance.Wording.GetWord(140000402),
                        TextMessage = string.Format(AcCommon.SharedInstance.Wording.GetWord(140000403), version),
                        MsgBoxButton = MessageBoxButton.OK,
                        MsgBoxImage = MessageBoxImage.Exclamation,
                        OwnerWin = SingletonHelper.Instance.MainWindow,
                        IsLockParentWin = false,
                        MsgWindowFlag = "PSV_VER_UPGRADE_NOTICE",
                    };
                    msg_box_param.OpenMessageBox();
                }
            }
            else
            {
                foreach (Window window in Application.Current.Windows)
                {
                    if (window.IsLoaded && window is MessageBoxView)
                    {
                        if ((window.DataContext as MessageBoxViewModel).MsgWindowFlag == "PSV_VER_UPGRADE_NOTICE")
                        {
                            window.Close();
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ローカルのDBからデータ取得
        /// </summary>
        public async Task<int> GetDeviceDataFromDb()
        {
            // The DB read runs on the thread pool; everything after the await runs back on the
            // calling context, where the table, columns and counters are updated. It always
            // returns 1, and a failed read surfaces as an exception at the await.
            Task<DataTable> task = Task.Run(() =>
            {
                return DeviceModel.GetDataTableFromDB();
            });
            await task;
            TerminalsDataTable = task.Result;
            // Rebuilt on every load, so the thumbnail column follows the current
            // PermitThumbnailVisibility.
            InitColumns();
            UpdateInfoFromTable(TerminalsDataTable);
            return 1;
        }

        public void UpdateInfoFromTable(DataTable deviceDt)
        {
            var alarmCount = 0;
            var thumbnailCount = 0;

            // Reset first, so the flag reflects only the rows read now. With a null or empty table
            // it stays false, and the list and counters keep their previous values.
            SingletonHelper.Instance.IsPsvNeedVersionUp = false;
            if (deviceDt != null && deviceDt.Rows.Count > 0)
            {
                if (DeviceDataList != null)
                {
                    DeviceDataList.Clear();
                }
                foreach (DataRow row in deviceDt.Rows)
                {
                    var device = new DeviceModel();
                    device.terminal_id = row["terminal_id"].ToString();
                    device.id = row["notify_id"].ToString();
                    // Flags are stored as text and parsed with Convert.ToBoolean, so they must
                    // read True or False in any letter case; any other text throws
                    // FormatException.
                    device.permit = Convert.ToBoolean(row["permit_flg"].ToString());
                    if (device.permit == true)
                    {
                        alarmCount++;
                    }
                    // A thumbnail counts only for a device whose alarms are permitted, so here
                    // thumbnailCount never exceeds alarmCount.
                    device.thumbnail = false == device.permit ? false : Convert.ToBoolean(row["thumbnail_flg"].ToString());
                    if (device.thumbnail == true)
                    {
                        thumbnailCount++;
                    }
                    device.device = row["device_code"].ToString();
                    device.type = row["device_type"].ToString();
                    device.name = row["device_name"].ToString();
                    device.model = row["model"].ToString();
                    device.os = row["os"].ToString();
                    device.version = row["version"].ToString();
                    device.datetime = row["cur_time"].ToString();

                    DeviceDataList.Add(device);
                    // Once one outdated device is found, later rows are not checked.
                    if (SingletonHelper.Instance.IsPsvNeedVersionUp == false)
                    {
                        if (PsvVersionOldCheck(device.type, device.version))
                        {
                            SingletonHelper.Instance.IsPsvNeedVersionUp = true;
                        }
                    }
                }
                this.TerminalsCount = this.DeviceDataList.Count;
                this.AlarmCount = alarmCount;
                this.ThumbnailCount = thumbnailCount;
            }
        }
        /// <summary>
        /// 端末のバージョンが6.1.0より古いかどうかをチェック
        /// 引数：端末情報(デバイスタイプ、バージョン)
        /// 戻り値：true=6.1.0より古い、false=正常
        /// </summary>
        public bool PsvVersionOldCheck(string deviceType, string machineVer)
        {
            bool ret = false;
            var machineVersion = machineVer.Split('.');
            string[] minorVersion;
            if (deviceType == "ios")
            {
                minorVersion = "6.1.0".Split('.');
            }
            else
            {
                minorVersion = "6.1.0".Split('.');
            }

            for (var i = 0; i < machineVersion.Length; i++)
            {
                if (i > minorVersion.Length - 1)
                {
                    break;
                }
                // Each part is parsed with Int32.Parse, so a part that is not purely numeric
                // throws FormatException to the caller.
                if (Int32.Parse(machineVersion[i]) < Int32.Parse(minorVersion[i]))
                {
                    ret = true;
                    break;
                }
                else if (Int32.Parse(machineVersion[i]) > Int32.Parse(minorVersion[i]))
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// アラームを許可する
        /// </summary>
        public void PermitAlarmMenu()
        {
            // Turns alarms on and thumbnails off for the selected rows, editing them in place.
            // CheckOkBtnEnable then compares the rows with their org_ columns to decide whether OK
            // is enabled.
            foreach (DataRowView row in SelectedItems)
            {
                row.Row["permit_flg"] = true;
                row.Row["thumbnail_flg"] = false;
            }
            CheckOkBtnEnable();
        }
        /// <summary>
        /// サムネイルを許可する
        /// </summary>
        public void PermitThumbnailMenu()
        {
            // Thumbnail permission always comes with alarm permission, matching the rule
            // UpdateInfoFromTable applies when counting.
            foreach (DataRowView row in SelectedItems)
            {
                row.Row["permit_flg"] = true;
                row.Row["thumbnail_flg"] = true;
            }
            CheckOkBtnEnable();
        }
        /// <summary>
        /// 通知を禁止する
        /// </summary>
        public void PermitNotMenu()
        {
            // Both flags are turned off, so a blocked device keeps no thumbnail permission.
            foreach (DataRowView row in SelectedItems)
            {
                row.Row["permit_flg"] = false;
                row.Row["thumbnail_flg"] = false;
            }
            CheckOkBtnEnable();
        }
        /// <summary>
        /// 端末を削除する
        /// </summary>
        public void DeleteMenu()
        {
            // Nothing happens when the selection is empty; otherwise the user must confirm with
            // OK.
            if (SelectedItems.ToList().Count <= 0)
                return;

            var msg_box_param = new MessageBoxManager
            {
                WindowTitle = WordModel.DeleteMenu,
                TextMessage = WordModel.DeleteMessage,
                MsgBoxButton = MessageBoxButton.OKCancel,
                MsgBoxImage = MessageBoxImage.None,
                OwnerWin = SingletonHelper.Instance.MainWindow
            };
            if (msg_box_param.OpenMessageBox() == MessageBoxResult.OK)
            {
                // Rows leave the grid table and move to DeletedDataList at once; nothing reaches
                // the server until OkCommandProcess runs.
                RemoveRows();
                DataChanged = true;
                // OK is enabled directly here, since rows are now pending deletion.
                this.OkButtonEnable = true;
            }
        }

        /// <summary>
        /// OKボタンでの事前チェック
        /// </summary>
        /// <returns></returns>
        public bool CheckOkCommand()
        {
            //サムネイル20台制限対応
            if (TerminalsDataTable != null)
            {
                // Recounted from the table, since the menu commands change the flags without
                // updating ThumbnailCount. A row counts only when both flags read True.
                this.ThumbnailCount = TerminalsDataTable.Rows.Cast<DataRow>().Count(r => Convert.ToBoolean(r["permit_flg"].ToString()) && Convert.ToBoolean(r["thumbnail_flg"].ToString()));
            }
            // More than 20 thumbnail devices blocks the send: 20 passes, while 21 shows the error
            // and returns false.
            if (this.ThumbnailCount > 20)
            {
                MessageBoxManager msg_box_param = new MessageBoxManager
                {
                    WindowTitle = WordModel.ErrorTitleHome,
                    TextMessage = WordModel.ErrorPermitThumbnailCount,
                    MsgBoxButton = MessageBoxButton.OK,
                    MsgBoxImage = MessageBoxImage.Error,
                    OwnerWin = SingletonHelper.Instance.MainWindow,
                };
                msg_box_param.OpenMessageBox();
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーへ端末データ送信処理", "完了", "サムネイルが利用できるのは最大で端末20台です", "");

                return false;
            }
            return true;
        }

        /// <summary>
        /// OKボタン相当処理
        /// </summary>
        public async void OkCommandProcess()
        {
            // The limit check runs before the busy guard and before the progress window opens.
            if (!CheckOkCommand())
            {
                return;
            }
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーへ端末データ送信処理", "開始", "", "");
            if (OkProcessing)
            {
                AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーへ端末データ送信処理", "完了", "処理中", "");
                return;
            }
            OkProcessing = true;
            Utility.OpenProgressWindow(11150092, string.Empty);
            var err_code = "";
            var err_msg = "";
            // Only a ServerException is mapped inside the task, to -100 with its code; other
            // exceptions are not caught inside the task.
            Task<int> task = Task.Run(() =>
            {
                try
                {
                    // The device list is rebuilt from the edited table right before sending, so
                    // the flags sent are those currently in the grid. Rows removed by RemoveRows
                    // are absent from this list and are sent in DeletedDataList.
                    UpdateInfoFromTable(TerminalsDataTable);
                    return DeviceModel.UpdateDataToServer(DeviceDataList.ToList(), DeletedDataList.ToList(), null);
                }
                catch (ServerException ex)
                {
                    err_code = ex.ErrorCode;
                    err_msg = ex.Message;
                    return -100;
                }
            });
            await task;
            Utility.CloseProgressWindow();
            var iRet = task.Result;

            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーへ端末データ送信処理", "処理結果", iRet.ToString(), "");
            // Every negative result shows an error dialog. -1 and -4 use EXCEPTION, -3 uses
            // MAINTENANCE, -100 uses the server's code, and any other negative value uses an empty
            // code. -4 also marks the tool ID status as failed.
            if (iRet < 0)
            {
                if (iRet == -1)
                {
                    err_code = "EXCEPTION";
                }
                else if (iRet == -3)
                {
                    err_code = "MAINTENANCE";
                }
                else if (iRet == -4)
                {
                    //接続猶予超え エラーコードは元画面で確認
                    err_code = "EXCEPTION";
                    SingletonHelper.Instance.MainWindow.MainController.UpdateHomeBasicToolId(-1);
                }

                var msg_box_param = new MessageBoxManager
                {
                    WindowTitle = ErrorTitle,
                    TextMessage = Utility.GetErrorMessage(err_code),
                    MsgBoxButton = MessageBoxButton.OK,
                    MsgBoxImage = MessageBoxImage.Exclamation,
                    OwnerWin = SingletonHelper.Instance.MainWindow
                };
                msg_box_param.OpenMessageBox();
            }
            else
            {
                
                // On success the table is reloaded from the DB. Pending deletions and the changed
                // state are then cleared and OK is disabled; result 3 also raises the
                // not-accessible event.
                await GetDeviceDataFromDb();
                OpenPsvVerUpMsg();
                DeletedDataList.Clear();
                DataChanged = false;
                this.OkButtonEnable = false;
                
                if (iRet == 3)
                {
                    //「運用」タブ画面のボタン有効切り替え処理
                    GenerateAdminConsoleEvent(EventNoManager.HOME_NOT_ACCESSABLE);
                }
            }
            // Reset on both outcomes, which allows the next OK press.
            OkProcessing = false;
            AppLog.Write(AppLogCtrl.LogLevel.Info, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "公開サーバーへ端末データ送信処理", "完了", "", "");
        }

        /// <summary>
        /// OKボタンEnabledチェック
        /// </summary>
        public void CheckOkBtnEnable()
        {
            // OK stays disabled while the tool ID is invalid, whatever was edited. Otherwise
            // pending deletions enable it, and so does the first row whose permit or thumbnail
            // flag differs from its org_ value.
            if (!IsToolIdValid())
            {
                OkButtonEnable = false;
                return;
            }

            OkButtonEnable = DeletedDataList.Count > 0;
            foreach (DataRow dataRow in TerminalsDataTable.Rows)
            {
                if (Convert.ToBoolean(dataRow["permit_flg"].ToString()) != Convert.ToBoolean(dataRow["org_permit_flg"].ToString())
                    || Convert.ToBoolean(dataRow["thumbnail_flg"].ToString()) != Convert.ToBoolean(dataRow["org_thumbnail_flg"].ToString()))
                {
                    OkButtonEnable = true;
                    return;
                }
            }

        }
        /// <summary>
        /// Tool_IDの状態チェック
        /// </summary>
        /// <returns></returns>
        public bool IsToolIdValid()
        {
            // The ID is invalid when it is empty or equal to either of two wording entries; any
            // other text counts as valid.
            if (string.IsNullOrEmpty(NotificationToolIdValue) ||
                 NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000014"))) ||
                 NotificationToolIdValue.Equals(SharedInstance.Wording.GetWord(Convert.ToInt32("139000015"))))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 端末を削除する
        /// </summary>
        public void RemoveRows()
        {
            var FirstRow = true;
            try
            {
                // Devices are moved to DeletedDataList first, while each DataRowView still belongs
                // to the table. The same rows are read again below for the counters, and they are
                // removed from the table only at the end.
                foreach (DataRowView row in SelectedItems)
                {
                    var terminalId = Convert.ToInt32(row.Row["terminal_id"]);
                    AddToDeleteList(terminalId);
                }
                var tempAlarmCount = 0;
                var tempThumbnailCount = 0;
                var deleteIdList = new List<int>();
                foreach (DataRowView dataRowView in SelectedItems)
                {
                    var terminalId = Convert.ToInt32(dataRowView.Row["terminal_id"]);
                    deleteIdList.Add(terminalId);
                    bool blnTemp = Convert.ToBoolean(dataRowView.Row["permit_flg"]);
                    if (FirstRow && blnTemp)
                    {
                        tempAlarmCount++;
                    }
                    
                    blnTemp = Convert.ToBoolean(dataRowView.Row["thumbnail_flg"]);
                    if (FirstRow && blnTemp)
                    {
                        tempThumbnailCount++;
                    }
                }
                AlarmCount -= tempAlarmCount;
                // The counters drop by the flags of the selected rows. Removing 3 rows with 2
                // alarms and 1 thumbnail from 10 terminals, 5 alarms and 4 thumbnails gives 7, 3
                // and 3. The thumbnail count is floored at 0.
                ThumbnailCount = (ThumbnailCount - tempThumbnailCount) > 0 ? (ThumbnailCount - tempThumbnailCount) : 0;

                TerminalsCount -= SelectedItems.ToList().Count;

                foreach (int terminalId in deleteIdList)
                {
                    TerminalsDataTable.Select();
                    // terminal_id is numeric, so the filter reads like terminal_id = 12, and every
                    // matching row is removed.
                    DataRow[] deleteRow = TerminalsDataTable.Select("terminal_id = " + terminalId);
                    if (deleteRow == null || deleteRow.Length == 0)
                    {
                        continue;
                    }
                    foreach (DataRow terRow in deleteRow)
                    {
                        TerminalsDataTable.Rows.Remove(terRow);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so steps completed before the failure stay in
                // effect.
                AppLog.Write(AppLogCtrl.LogLevel.Err, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "画面から端末削除異常発生", ex.Message, ex.StackTrace, "");
            }
        }

        private void AddToDeleteList(int terminalId)
        {
            // Devices are matched by terminal_id as text. A device moves only if it is in
            // DeviceDataList and not already in DeletedDataList, so deleting the same device again
            // adds no duplicate.
            var deviceModel = DeviceDataList.ToList().Find(device => device.terminal_id == terminalId.ToString());
            var deleteModel = DeletedDataList.ToList().Find(device => device.terminal_id == terminalId.ToString());
            if (deviceModel != null && deleteModel == null)
            {
                DeletedDataList.Add(deviceModel);
                DeviceDataList.Remove(deviceModel);
            }
        }
    }

}
