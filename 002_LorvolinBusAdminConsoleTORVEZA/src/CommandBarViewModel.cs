/*
 * Backs the admin console's command bar. It exposes bindable commands, filter and menu state, and
 * layout sizes derived from base constants. Most commands forward a TORVEZA.AdminConsoleEvent id
 * to GenerateAdminConsoleEvent. UpdateManualCommand instead calls a HomeViewModel looked up in
 * NavigationContentViewModel.TargetVmList. Outside data arrives through SetItemData as
 * ViewItemData entries keyed by AdminConsoleItem ids, which fill the filter combo, the two menu
 * lists and a visibility flag. The constructor fixes the setup order: widths, lists and filter
 * text first, then commands, wording, button and icon sizes, view height and margins. The nested
 * WordModel_CommandBarView loads the bar's display strings from AcCommon's shared wording table.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// UI:コマンドバーView用ViewModel
    /// </summary>
    public class CommandBarViewModel : ViewModelBase
    {
        /// <summary>
        /// Base height handed to SetViewHeight at the end of construction. Unlike the button and
        /// icon sizes, it is not multiplied by the width scaling ratio here.
        /// </summary>
        private const double VIEWHEIGHTBASE = 64.0;

        /// <summary>
        /// Each command is created once in the constructor, and the private setter keeps the
        /// instance fixed. Every one except UpdateManualCommand only raises the AdminConsoleEvent
        /// that matches its name.
        /// </summary>
        public DelegateCommand FilteringCommand { get; private set; }         //フィルター入力
        public DelegateCommand DetectCommand { get; private set; }            //デバイス検出(自動)
        public DelegateCommand IPRangeCommand { get; private set; }           //デバイス検出(IP)
        public DelegateCommand DeviceAddCommand { get; private set; }         //デバイス登録
        public DelegateCommand UpdateDevDataCommand { get; private set; }       //端末情報更新
        public DelegateCommand UpdateJpegCommand { get; private set; }          //スナップショット更新
        public DelegateCommand UserMngCommand { get; private set; }           //ユーザー管理
        public DelegateCommand DeleteDataCommand { get; private set; }          //蓄積時間外データ削除
        public DelegateCommand UpdateManualCommand { get; private set; }       //更新要領
        public DelegateCommand NotificateCommand { get; private set; }        //Notifications
        /// <summary>
        /// Unscaled button and icon sizes. The constructor multiplies each by
        /// CalculationWidthScalingRatio before exposing it as BtnSize and IconSize.
        /// </summary>
        private const int BUTTON_SIZE = 50;
        private const int ICON_SIZE = 30;

        private bool _isColorChange;

        /// <summary>
        /// Only stores the flag and notifies. Nothing in this class reads it.
        /// </summary>
        public bool IsColorChange
        {
            get => _isColorChange;
            set
            {
                _isColorChange = value;
                RaisePropertyChanged(nameof(IsColorChange));
            }
        }
        private WordModel_CommandBarView _wordModel;

        /// <summary>
        /// Unscaled widths for the filter combo and search box. If CalculationWidthScalingRatio
        /// returned 1.5, ComboWidth would be 150 and SearchTxtWidth 210.
        /// </summary>
        private const double COMBOWIDTH = 100;
        private const double SEARCH_TXTWIDTH = 140;

        #region Public property

        /// <summary>
        /// The setter raises no change notification. SetWord raises "WordModel" itself after
        /// reloading the strings, which is how bound text refreshes.
        /// </summary>
        public WordModel_CommandBarView WordModel { get => _wordModel; set { _wordModel = value; } }

        /// <summary>
        /// protperty:表題文字列
        /// </summary>
        private string _selectTitleWord;
        public string SelectTitleWord
        {
            get { return _selectTitleWord; }
            set { _selectTitleWord = value; RaisePropertyChanged("SelectTitleWord"); }
        }

        /// <summary>
        /// property:フィルターコンボアイテムリスト 
        /// </summary>
        private List<ComboItemInfo> _filterColItems;
        /// <summary>
        /// Filled from SetItemData when a ComboMenu_FilterColumn entry arrives. Every assignment
        /// also resets FilterColId through two notified writes, so a new column list always ends
        /// with index -1.
        /// </summary>
        public List<ComboItemInfo> FilterColItems
        {
            get { return _filterColItems; }
            set
            {
                _filterColItems = value; RaisePropertyChanged("FilterColItems");
                FilterColId = 0;
                FilterColId = -1; //クリア(初回に−１に処理したい旨の仕様だが、機能していないので２回処理している)
            }
        }

        /// <summary>
        /// property:フィルターコンボの選択インデックス
        /// </summary>
        private int _filterColId;
        public int FilterColId
        {
            get { return _filterColId; }
            set
            {
                _filterColId = value;
                RaisePropertyChanged("FilterColId");
            }
        }

        /// <summary>
        /// property:フィルターする文字列
        /// </summary>
        private string _filterString;
        /// <summary>
        /// Every assignment, including the constructor's initial string.Empty, calls
        /// FilteringCommandProcess directly. It does not go through FilteringCommand, so a Filter
        /// event is raised even before the commands exist.
        /// </summary>
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                _filterString = value;
                RaisePropertyChanged("FilterString");

                //フィルターコマンド実行を試みる
                FilteringCommandProcess();
            }
        }

        #region メニュー・マニフェスト
        /// <summary>
        /// property:デバイス検出メニュー・マニフェスト（自動）
        /// </summary>
        private List<MenuItem> _selectListItemDetectDevice;
        /// <summary>
        /// Replaced as a whole by SetItemData, never edited in place, so each change of menu
        /// contents comes with one notification.
        /// </summary>
        public List<MenuItem> SelectListItemDetectDevice
        {
            get { return _selectListItemDetectDevice; }
            set
            {
                _selectListItemDetectDevice = value; RaisePropertyChanged("SelectListItemDetectDevice");
            }
        }

        /// <summary>
        /// property:更新メニュー・マニフェスト
        /// </summary>
        private List<MenuItem> _selectListItemUpdate;
        public List<MenuItem> SelectListItemUpdate
        {
            get { return _selectListItemUpdate; }
            set
            {
                _selectListItemUpdate = value; RaisePropertyChanged("SelectListItemUpdate");
            }
        }
        #endregion

        //通知アイテム
        private string _notificateNum = string.Empty;
        /// <summary>
        /// Starts empty and is reset to empty in the constructor. SetItemData recognises
        /// Notificate_Num but does not touch this value, so only an outside caller changes it.
        /// </summary>
        public string NotificateNum
        {
            get
            {
                return _notificateNum;
            }
            set
            {
                _notificateNum = value;
                RaisePropertyChanged("NotificateNum");
            }
        }

        /// <summary>
        /// Set from SetItemData by casting the Button_UpdateTerminalsMenu value straight to
        /// Visibility. Any other value type there throws InvalidCastException.
        /// </summary>
        private System.Windows.Visibility _visibleForEvaluat;
        /// <summary>
        /// IOよりの端末更新メニューボタンの非表示通知
        /// 2020.03.13
        /// </summary>
        public System.Windows.Visibility VisibleForEvaluat
        {
            get
            {
                return _visibleForEvaluat;
            }
            set
            {
                _visibleForEvaluat = value;
                RaisePropertyChanged("VisibleForEvaluat");
            }
        }

        /// <summary>
        /// プロパティー　Imageコントロール　ボタンサイズ用
        /// </summary>
        public double BtnSize { get; set; }

        /// <summary>
        /// プロパティー　検索フィルター文字列の幅
        /// </summary>
        public double ComboWidth { get; set; }

        /// <summary>
        /// プロパティー　検索しづらい対策としてTextBox幅を広げたいので追加
        /// </summary>
        public double SearchTxtWidth { get; set; }

        /// <summary>
        /// プロパティー　通知バッジのサイズ。テキストアイテムの背景画像イメージサイズと連動し、バッジ２桁対応に必要です。
        /// </summary>
        public double BadgeSize { get; set; }

        /// <summary>
        /// プロパティー　デバイス一覧、成功・失敗・手動デバイス検出処理を選択できるとき
        /// </summary>
        private bool _isDeviceNotifyPage= false;
        /// <summary>
        /// Starts false and has no writer in this class other than its own setter.
        /// </summary>
        public bool IsDeviceNotifyPage
        {
            get
            {
                return _isDeviceNotifyPage;
            }
            set
            {
                _isDeviceNotifyPage = value;
                RaisePropertyChanged("IsDeviceNotifyPage");
            }
        }

        /// <summary>
        /// プロパティー　端末情報を更新ボタンを選択できること
        /// </summary>
        private bool _updateTerminalsEnable = false;
        public bool UpdateTerminalsEnable
        {
            get
            {
                return _updateTerminalsEnable;
            }
            set
            {
                _updateTerminalsEnable = value;
                RaisePropertyChanged("UpdateTerminalsEnable");
            }
        }

        /// <summary>
        /// Filled by SetMargin. These auto-properties raise no change notification, so values
        /// assigned after the view has read them are not pushed to it.
        /// </summary>
        public System.Windows.Thickness Margin_TitleWord { get; set; }
        public System.Windows.Thickness Margin_FilterCtrl { get; set; }
        public System.Windows.Thickness Margin_Notificate { get; set; }
        public System.Windows.Thickness Margin_NotificateBadge { get; set; }
        public System.Windows.Thickness Margin_NotificateIcon { get; set; }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommandBarViewModel()
        {
            // Creates the word holder first, so the object exists before anything else is set up.
            WordModel = new WordModel_CommandBarView();
            SelectTitleWord = string.Empty;
            // CalculationWidthScalingRatio is called once per size. Each result is a base constant
            // times that ratio.
            SearchTxtWidth = SEARCH_TXTWIDTH * CalculationWidthScalingRatio();
            ComboWidth = COMBOWIDTH * CalculationWidthScalingRatio();

            //初期化
            SelectListItemDetectDevice = new List<MenuItem>();
            SelectListItemUpdate = new List<MenuItem>();
            // Because commands are assigned below this line, this assignment's Filter event runs
            // before FilteringCommand exists. That event does not depend on the command.
            FilterString = string.Empty;

            //イベント初期化
            FilteringCommand = new DelegateCommand(FilteringCommandProcess);
            DetectCommand = new DelegateCommand(DetectCommandProcess);
            IPRangeCommand = new DelegateCommand(IPRangeCommandProcess);
            DeviceAddCommand = new DelegateCommand(DeviceAddCommandProcess);
            UpdateDevDataCommand = new DelegateCommand(UpdateDevDataCommandProcess);
            UpdateJpegCommand = new DelegateCommand(UpdateJpegCommandProcess);
            UserMngCommand = new DelegateCommand(UserMngCommandProcess);
            DeleteDataCommand = new DelegateCommand(DeleteDataCommandProcess);
            UpdateManualCommand = new DelegateCommand(UpdateManualCommandProcess);
            NotificateCommand = new DelegateCommand(NotificateCommandProcess);

            //文言型の初期化（メンバ変数では実現できず）
            WordModel = new WordModel_CommandBarView();

            //文言の設定は、テストVMなどで最終検索されているので１回固定とすると２回目以降反映されない。
            SetWord();

            //自動設定
            //surface対応のためにspModeEx用のサイズ変更
            BtnSize = BUTTON_SIZE * CalculationWidthScalingRatio();
            // IconSize is not declared in this class and receives the scaled 30-unit icon base.
            IconSize = ICON_SIZE * CalculationWidthScalingRatio();//アイコンサイズ (アイコンと通知件数)

            //ベースの高さ誓願
            SetViewHeight(VIEWHEIGHTBASE);

            //通知アイテムから上書き
            NotificateNum = string.Empty;

            //マージン設定
            SetMargin();
        }

        /// <summary>
        /// Word登録処理
        /// {グローバル}
        /// </summary>
        public override void SetWord()
        {
            // Reloads every string in the existing WordModel instance. The "WordModel"
            // notification makes bindings read the new values.
            WordModel.SetWord();
            RaisePropertyChanged("WordModel");
        }

        /// <summary>
        /// 外部更新
        /// 有効化（UI反映）
        /// {public}
        /// </summary>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // A null list makes foreach throw NullReferenceException. Entries are applied in
            // order, so a later entry with the same ItemID overwrites an earlier one.
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case (int)AdminConsoleItem.ComboMenu_FilterColumn:
                        // The value must already be a List<ComboItemInfo>. The cast throws
                        // InvalidCastException for any other type.
                        FilterColItems = (List<ComboItemInfo>)itemData.Value;
                        break;
                    case (int)AdminConsoleItem.Menu_DeviceDetection_Manifest:
                        List<MenuItem> deviceList = (List<MenuItem>)itemData.Value; //リストボックス表示
                        // Needs at least two items; index 0 gets the automatic detection command
                        // and index 1 the IP range command. Fewer items throw
                        // ArgumentOutOfRangeException.
                        deviceList[0].Command = DetectCommand;  //自動
                        deviceList[1].Command = IPRangeCommand; //IP指定
                        // Appends a third, manual-registration entry whose header comes from
                        // WordModel.AddTip, which the constructor has already loaded. Add changes
                        // the caller's list itself, not a copy.
                        deviceList.Add(new MenuItem { Header = WordModel.AddTip, Command = DeviceAddCommand }); //手動登録
                        SelectListItemDetectDevice = deviceList;
                        break;
                    case (int)AdminConsoleItem.Menu_Update_Manifest:
                        List<MenuItem> dummyData = (List<MenuItem>)itemData.Value; //リストボックス表示
                        // Same two-item rule as the detection menu: index 0 gets device data
                        // update and index 1 gets snapshot update. No entry is appended here.
                        dummyData[0].Command = UpdateDevDataCommand;
                        dummyData[1].Command = UpdateJpegCommand;
                        SelectListItemUpdate = dummyData;
                        break;
                    //2020.03.13
                    case (int)AdminConsoleItem.Button_UpdateTerminalsMenu:
                        VisibleForEvaluat = (System.Windows.Visibility)itemData.Value;
                        break;
                    // Accepted and ignored, so NotificateNum stays as it was.
                    case (int)AdminConsoleItem.Notificate_Num:
                        break;
                    default:
                        //不要
                        break;
                }
            }
        }

        /// <summary>
        /// Item要求
        /// {public}
        /// </summary>
        public override List<ViewItemData> GetItemData()
        {
            // Always returns a new empty list, so this view model reports no item data back.
            List<ViewItemData> itemDataList = new List<ViewItemData>();
            return itemDataList;
        }

        #region Private Method

        /// <summary>
        /// フィルター入力テキストボックスイベント
        /// </summary>
        private void FilteringCommandProcess()
        {
            // Raises the Filter event. The filter text and column stay in FilterString and
            // FilterColId for whatever handles that event.
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.Filter);
        }

        /// <summary>
        /// デバイス検出(自動)ボタンイベント
        /// </summary>
        private void DetectCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.DeviceDetection);
        }

        /// <summary>
        /// デバイス検出(手動)ボタンイベント
        /// </summary>
        private void IPRangeCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.IPRange);
        }

        /// <summary>
        /// デバイス登録ボタンイベント
        /// </summary>
        private void DeviceAddCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.DeviceAdd);
        }

        /// <summary>
        /// 端末情報更新ボタンイベント
        /// </summary>
        private void UpdateDevDataCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.UpdateDevData);
        }

        /// <summary>
        /// スナップショット更新ボタンイベント
        /// </summary>
        private void UpdateJpegCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.UpdateJpeg);
        }

        /// <summary>
        /// ユーザー管理ボタンイベント
        /// </summary>
        private void UserMngCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.UserMng);
        }

        /// <summary>
        /// 蓄積時間外データ削除イベント
        /// </summary>
        private void DeleteDataCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.DeleteData);
        }

        /// <summary>
        /// 更新要領コマンド
        /// </summary>
        private void UpdateManualCommandProcess()
        {
            // Looks up the shared view model registered as "HomeVM". If the entry is not a
            // HomeViewModel, "as" yields null and the command returns without doing anything.
            HomeViewModel vm = NavigationContentViewModel.TargetVmList["HomeVM"] as HomeViewModel;
            if (null == vm)
            {
                return;
            }

            vm.UpdateManual();
        }

        private void NotificateCommandProcess()
        {
            GenerateAdminConsoleEvent((int)TORVEZA.AdminConsoleEvent.Notificate);
        }

        /// <summary>
        /// Public, so it can be called again after construction. WPF Thickness arguments are left,
        /// top, right, bottom; for example, the filter control gets Margin13pxW left, Margin2pxH
        /// top, Margin80pxW right and zero bottom.
        /// </summary>
        public void SetMargin()
        {
            Margin_TitleWord = new System.Windows.Thickness(Margin12pxW, 0, 0, 0);
            Margin_FilterCtrl = new System.Windows.Thickness(Margin13pxW, Margin2pxH, Margin80pxW, 0);
            Margin_Notificate = new System.Windows.Thickness(Margin10pxW, 0, 0, 0);
            Margin_NotificateBadge = new System.Windows.Thickness(0, Margin10pxH, Margin10pxW, 0);
            Margin_NotificateIcon = new System.Windows.Thickness(Margin10pxW, Margin10pxH, Margin10pxW, Margin10pxH);
        }
        #endregion

        /// <summary>
        /// CommandBarViewModelのWord管理クラス
        /// </summary>
        public class WordModel_CommandBarView
        {
            /// <summary>
            /// Display strings bound by the command bar view, all empty until SetWord runs.
            /// </summary>
            public string SearchFilter { get; set; }
            public string DetectTip { get; set; }
            public string AddTip { get; set; }
            public string UpdateTip { get; set; }
            public string UserTip { get; set; }
            public string DeleteTip { get; set; }
            public string UpdateTerminalsTip { get; set; }
            public string NotifyTip { get; set; }

            /// <summary>
            /// 文言をAcCommonから設定する
            /// </summary>
            public void SetWord()
            {
                // Each string is read from AcCommon.SharedInstance.Wording.GetWord by its
                // WordNoConst id at call time. A later call therefore picks up whatever wording is
                // current then.
                SearchFilter = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_LIST_SEARCH_FILTER);
                DetectTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_DEVICE_DETECT);
                AddTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_DEVICE_ADD);
                UpdateTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_DEVICE_UPDATE);
                UserTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_USER_MANAGEMENT);
                DeleteTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_DELETE_DATA);
                UpdateTerminalsTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_UPDATE_TERMINALINFO);
                UserTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_USER_MANAGEMENT);
                NotifyTip = AcCommon.SharedInstance.Wording.GetWord((int)WordNoConst.ID_COMMAND_BAR_NOTIFY);
            }
        }
    }
}
