using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// [クラス概要]
    /// 管理コンソール　メインロジッククラス
    /// It owns the MainModel and the page view models, builds the navigation on Run and handles every
    /// AdminConsoleEvent that the screens raise.
    /// </summary>
    public partial class MainController
    {
        #region 定数

        /// <summary>ナビメニューID (MainModel.Initialize_NaviMenu): ホーム</summary>
        private const int NAVI_MENU_HOME = 0;

        /// <summary>ナビメニューID: サムネイル設定</summary>
        private const int NAVI_MENU_THUMBNAIL_SETTINGS = 21;

        /// <summary>ナビメニューID: エリア設定</summary>
        private const int NAVI_MENU_AREA_SETTINGS = 22;

        /// <summary>TargetVmList のキー (NavigationContentViewModel, MainWindowView, CommandBarViewModel)</summary>
        private const string KEY_HOME_VM = "HomeVM";
        private const string KEY_THUMBNAIL_SETTINGS_VM = "ThumbnailSettingsVM";
        private const string KEY_AREA_SETTINGS_VM = "AreaSettingsVM";

        /// <summary>語句ID: 確認 (title)</summary>
        private const int WORD_TITLE_CONFIRM = 11130047;

        /// <summary>語句ID: 終了確認 (message)</summary>
        private const int WORD_CONFIRM_EXIT = 140000041;

        /// <summary>語句ID: Error (title)</summary>
        private const int WORD_TITLE_ERROR = 11130050;

        /// <summary>語句ID: ログイン情報が確認できない (message)</summary>
        private const int WORD_LOGIN_DATA_ERROR = 140000042;

        /// <summary>語句ID: 初期画面のタイトル</summary>
        private const int WORD_TITLE_FIRST_VIEW = 140000043;

        /// <summary>語句ID: オプション画面のタイトル</summary>
        private const int WORD_TITLE_OPTION = 140000044;

        /// <summary>語句ID: OK (オプション画面のボタン)</summary>
        private const int WORD_OK = (int)WordDefine.Common_OK;

        /// <summary>語句ID: 接続不可の通知ツールID表示 (HomeViewModel.IsToolIdValid rejects it)</summary>
        private const int WORD_TOOL_ID_INVALID = 139000015;

        #endregion

        #region クラス変数

        /// <summary>Mainモデルクラス</summary>
        private readonly MainModel _mainModel;

        /// <summary>ナビゲーションコンテンツ (メニュー、コマンドバー、ページ)</summary>
        private NavigationContentViewModel _navigationContentVM;

        /// <summary>ナビゲーションメニュー</summary>
        private NavigationViewModel _navigationVM;

        /// <summary>コマンドバー</summary>
        private CommandBarViewModel _commandBarVM;

        /// <summary>ホーム (端末一覧)</summary>
        private HomeViewModel _homeVM;

        /// <summary>サムネイル設定</summary>
        private ThumbnailSettingsViewModel _thumbnailSettingsVM;

        /// <summary>エリア設定</summary>
        private AreaSettingViewModel _areaSettingVM;

        /// <summary>実行中の機器処理のキャンセル</summary>
        private CancellationTokenSource _cancelTokenSrc = new CancellationTokenSource();

        /// <summary>t_machines の読み込み (Run; the detection waits for it)</summary>
        private Task _deviceListLoad = Task.CompletedTask;

        /// <summary>進捗画面 (null：閉じている)</summary>
        private Window _progressWindow;

        #endregion

        #region プロパティ

        /// <summary>Mainモデル</summary>
        public MainModel MainModel
        {
            get { return _mainModel; }
        }

        /// <summary>メイン画面</summary>
        public MainWindowView MainWindow { get; set; }

        /// <summary>メイン画面ビューモデル</summary>
        public MainWindowViewModel MainVM { get; set; }

        /// <summary>初期画面ビューモデル (non-null while the first view is open)</summary>
        public FirstViewModel FirstVM { get; private set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// The options, words and theme are loaded here, before the main window's view model reads them.
        /// </summary>
        public MainController()
        {
            _mainModel = new MainModel();

            // The message returned through ref is logged by LoadOption itself; the defaults are used on failure.
            string errMessage = string.Empty;
            _mainModel.LoadOption(ref errMessage);

            _mainModel.SetupWordEnvironment(_mainModel.OptionData.Language);
            _mainModel.ChangeTheme(_mainModel.OptionData.ThemeColor ?? 0);

            Utility.ProgressWindowOpenRequested += OpenProgressWindow;
            Utility.ProgressWindowCloseRequested += CloseProgressWindow;
        }

        #endregion

        #region 起動

        /// <summary>
        /// [メソッド概要]
        /// 管理コンソール起動: login data, MNT.db (created on the first start), the model DB, then the
        /// navigation (menu, command bar and the three pages).
        /// </summary>
        /// <returns>1：起動した、-1：ログイン情報なし (the program ends)</returns>
        public int Run()
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "起動", "開始");

            // The login tool has checked the user; its encoded user and password must match the saved auth data.
            // InitializeDB reads the tool password from the auth data loaded here.
            if (!_mainModel.IsExistsLoad_AuthData())
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "ログイン情報確認", "NG");
                ShowMessage(WORD_TITLE_ERROR, WORD_LOGIN_DATA_ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
                CloseApp();
                return -1;
            }

            _mainModel.Initialize();
            _mainModel.InitializeDB();
            _mainModel.InitializeModelDB();
            _mainModel.Initialize_NaviMenu();

            BuildNavigation();
            _deviceListLoad = LoadDeviceList();

            MainVM.NicIPAddr = _mainModel.GetNicIPSubString();
            MainVM.NavigationVM = _navigationContentVM;

            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "起動", "完了");
            return 1;
        }

        /// <summary>
        /// ナビゲーション構築: the page view models go into TargetVmList under the keys that the views read;
        /// the menu gets MainModel's menu order and the command bar its menus. Home is shown first.
        /// </summary>
        private void BuildNavigation()
        {
            _homeVM = new HomeViewModel();
            _thumbnailSettingsVM = new ThumbnailSettingsViewModel();
            _areaSettingVM = new AreaSettingViewModel();

            _navigationContentVM = new NavigationContentViewModel();
            _navigationVM = new NavigationViewModel();
            _commandBarVM = new CommandBarViewModel();

            foreach (ViewModelBase vm in new ViewModelBase[] { _homeVM, _thumbnailSettingsVM, _areaSettingVM, _navigationContentVM, _navigationVM, _commandBarVM })
            {
                vm.AdminConsoleEvent += AdminConsoleEventProcess;
            }

            Dictionary<string, ViewModelBase> targetVmList = new Dictionary<string, ViewModelBase>
            {
                { KEY_HOME_VM, _homeVM },
                { KEY_THUMBNAIL_SETTINGS_VM, _thumbnailSettingsVM },
                { KEY_AREA_SETTINGS_VM, _areaSettingVM },
            };
            _navigationContentVM.SetItemData(new List<ViewItemData>
            {
                new ViewItemData { ItemID = (int)ViewItemID.TargetVmList, Value = targetVmList }
            });

            _navigationVM.NavigationContentVM = _navigationContentVM;
            _navigationVM.SetItemData(_mainModel.GetItemData_NavigationView());
            _commandBarVM.SetItemData(_mainModel.GetItemData_CommandBarView());

            _navigationContentVM.FlyoutMessageVM = new FlyoutMessageViewModel();
            _navigationContentVM.NavigationVM = _navigationVM;
            _navigationContentVM.CommandBarVM = _commandBarVM;
            _navigationContentVM.IsHomeSelect = true;

            // The pages get their words (and error titles), the tool ID from the registry and their data:
            // Home t_terminal, Thumbnail settings t_thumbnail_setting, Area settings t_basic_setting.
            SetPageWords();
            UpdateHomeBasicToolId(1);
            _ = _homeVM.DataBind();
            _ = _thumbnailSettingsVM.DataBind();
            _ = _areaSettingVM.DataBind();
        }

        /// <summary>
        /// ページの文言設定 (the navigation, command bar and main window refresh their own)
        /// </summary>
        private void SetPageWords()
        {
            _homeVM.SetWord();
            _thumbnailSettingsVM.SetWord();
            _areaSettingVM.SetWord();
        }

        #endregion

        #region 初期画面

        /// <summary>
        /// 初期画面処理: the network card and the detect-at-start and don't-show-again flags. At the start it is
        /// skipped when "don't show again" was chosen; from the tray's Setting it is always shown. The choice is
        /// saved in the options.
        /// </summary>
        /// <param name="isStart">true：起動時</param>
        public void DealFirstView(bool isStart)
        {
            if (isStart && _mainModel.OptionData.NoDispFirstView)
            {
                return;
            }

            SingletonHelper.Instance.FrisView = true;
            try
            {
                // false: the card combo and Next are shown (true is the return to the initial state)
                FirstVM = new FirstViewModel((int)MainWindowViewModel.VIEWWIDTHBASE, (int)MainWindowViewModel.VIEWHEIGHTBASE,
                                             MainWindowViewModel.VIEWWIDTHBASE, MainWindowViewModel.VIEWHEIGHTBASE, false);
                FirstVM.SetItemData(_mainModel.GetItemData_FirstView(Visibility.Visible));

                if (AcWpfUtility.OpenSimpleWindowView(FirstVM, WORD_TITLE_FIRST_VIEW, null, MainWindow, _mainModel.ThemeLorD, false, true))
                {
                    _mainModel.SetSaveOptionInfo(FirstVM.GetItemData());
                    if (_mainModel.OptionChange_SelNic)
                    {
                        _mainModel.OptionChange_SelNic = false;
                        _mainModel.UpdatePCNicData();
                        MainVM.NicIPAddr = _mainModel.GetNicIPSubString();
                    }
                }
            }
            finally
            {
                FirstVM = null;
                SingletonHelper.Instance.FrisView = false;
            }
        }

        #endregion

        #region イベント処理

        /// <summary>
        /// [メソッド概要]
        /// 画面イベント処理: every event that the screens raise comes here.
        /// </summary>
        public void AdminConsoleEventProcess(object sender, AdminConsoleEventArgs args)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.OPERATION, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "画面イベント", args.EventID.ToString());
            try
            {
                switch (args.EventID)
                {
                    case 1003:
                        // 起動時の自動検出 (only when the option asks for it)
                        if (_mainModel.OptionData.FirstDetect)
                        {
                            StartDeviceDetection();
                        }
                        break;
                    case 1012:
                        // 設定から戻った後の検出
                        StartDeviceDetection();
                        break;
                    case 1007:
                        _mainModel.OpenManual();
                        break;
                    case 1008:
                        OpenOptionView();
                        break;
                    case 1009:
                        args.Result_Bool = ShowMessage(WORD_TITLE_CONFIRM, WORD_CONFIRM_EXIT, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
                        break;
                    case (int)AdminConsoleEvents.NaviMenuChange:
                    case (int)AdminConsoleEvents.ResultListChanged:
                        ChangePage(_navigationVM.NaviSelectedMenuID);
                        break;
                    case 1102:
                        // 受信サービスはエリア設定が再起動済み: the title shows the new port.
                        SingletonHelper.Instance.CurrentBasicSetting = BasicSettingModel.GetSetting();
                        MainVM.UpdateTitle();
                        break;
                    case 1106:
                        // メンテナンス情報の再取得
                        ShowMaintenanceMessage();
                        break;
                    case 1107:
                        // 受信ポート・HTTPSポート使用中 (Define.EventList.DisplayInvalidHTTPSPortMessage is 1107 too)
                        ShowMessage(WORD_TITLE_ERROR, SingletonHelper.Instance.ServiceStartErrorMsg, MessageBoxButton.OK, MessageBoxImage.Error);
                        break;
                    case (int)Define.EventList.PortChangeSuccess:
                        SingletonHelper.Instance.CurrentBasicSetting = BasicSettingModel.GetSetting();
                        MainVM.UpdateTitle();
                        break;
                    case EventNoManager.HOME_GET_MOBILEINFO:
                        // 端末データ更新: the server's answer may have brought maintenance notices (t_maintenance).
                        ShowMaintenanceMessage();
                        break;
                    case EventNoManager.HOME_NOT_ACCESSABLE:
                        // 接続が無効 (the server answered 3 or 5: maintenance): the maintenance notice is shown.
                        ShowMaintenanceMessage();
                        break;
                    default:
                        DeviceEventProcess(args);
                        break;
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, GetType().Name, "", MethodBase.GetCurrentMethod().Name, args.EventID.ToString(), ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// ページ切替: the menu ID selects the page (0 Home, 21 Thumbnail settings, 22 Area settings).
        /// </summary>
        private void ChangePage(int menuId)
        {
            switch (menuId)
            {
                case NAVI_MENU_HOME:
                    _navigationContentVM.IsHomeSelect = true;
                    break;
                case NAVI_MENU_THUMBNAIL_SETTINGS:
                    _navigationContentVM.IsThumbnailSettingsSelect = true;
                    ShowDeviceGrid();
                    break;
                case NAVI_MENU_AREA_SETTINGS:
                    _navigationContentVM.IsAreaSettingsSelect = true;
                    break;
            }
        }

        #endregion

        #region オプション・メンテナンス

        /// <summary>
        /// オプション画面: the version page above the transmission settings page (items 10032 to 10040), with OK
        /// below. OK saves both pages' items in the options and applies the changes; closing the window keeps them.
        /// </summary>
        private void OpenOptionView()
        {
            OptionVersionInfoViewModel versionVM = new OptionVersionInfoViewModel();
            versionVM.SetItemData(_mainModel.GetItemData_OputinVersionInfoData());
            OptionTransInfoViewModel transVM = new OptionTransInfoViewModel();
            transVM.SetItemData(_mainModel.GetItemData_OputinTransInfoData());

            StackPanel pages = new StackPanel();
            pages.Children.Add(new OptionVersionInfoView { DataContext = versionVM });
            pages.Children.Add(new OptionTransInfoView { DataContext = transVM });
            Button okButton = new Button { Content = SharedInstance.Wording.GetWord(WORD_OK), IsDefault = true, MinWidth = 100, Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Right };
            DockPanel.SetDock(okButton, Dock.Bottom);
            DockPanel root = new DockPanel();
            root.Children.Add(okButton);
            root.Children.Add(new ScrollViewer { Content = pages, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });

            Window window = new Window
            {
                Title = SharedInstance.Wording.GetWord(WORD_TITLE_OPTION),
                Owner = MainWindow,
                Content = root,
                Width = MainWindowViewModel.VIEWWIDTHBASE,
                Height = MainWindowViewModel.VIEWHEIGHTBASE,
                ShowInTaskbar = false,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            okButton.Click += (s, e) => window.DialogResult = true;
            if (window.ShowDialog() != true)
            {
                return;
            }

            List<ViewItemData> items = versionVM.GetItemData();
            items.AddRange(transVM.GetItemData());
            _mainModel.SetSaveOptionInfo(items);
            ApplyOptionChange();
        }

        /// <summary>
        /// オプション変更の反映 (MainModel.SetSaveOptionInfo sets the OptionChange_* flags)
        /// </summary>
        private void ApplyOptionChange()
        {
            if (_mainModel.OptionChange_Language || _mainModel.OptionChange_FontSize)
            {
                _mainModel.SetupWordEnvironment(_mainModel.OptionData.Language);
                MainVM.SetWord();
                _navigationContentVM.SetWord();
                SetPageWords();
            }
            if (_mainModel.OptionChange_ThemeColor)
            {
                _mainModel.ChangeTheme(_mainModel.OptionData.ThemeColor ?? 0);
            }
            if (_mainModel.OptionChange_SelNic)
            {
                _mainModel.UpdatePCNicData();
                MainVM.NicIPAddr = _mainModel.GetNicIPSubString();
            }
            _mainModel.OptionChange_Language = false;
            _mainModel.OptionChange_FontSize = false;
            _mainModel.OptionChange_ThemeColor = false;
            _mainModel.OptionChange_SelNic = false;
            _mainModel.OptionChange_NavigationMenu = false;
        }

        /// <summary>
        /// メンテナンス通知: the flyout of the page shows the maintenance stored in t_maintenance (none: null,
        /// and the notice shown before goes).
        /// </summary>
        private async void ShowMaintenanceMessage()
        {
            List<ViewItemData> items = await _mainModel.GetItemData_FlyoutMessage_Maintenance();
            if (items == null)
            {
                _navigationContentVM.FlyoutMessageVM.RemoveMessage(GeneralDefine.FlyoutMessageName.MaintenanceInfo);
            }
            else
            {
                _navigationContentVM.FlyoutMessageVM.SetItemData(items);
            }
            // 通知件数 (the command bar's badge)
            int count = _navigationContentVM.FlyoutMessageVM.MessageList.Count;
            _commandBarVM.NotificateNum = count > 0 ? count.ToString() : string.Empty;
        }

        /// <summary>
        /// 通知一覧の表示 (the command bar's notifications button): each notice in a plain window with its text, its
        /// link (MainModel.OpenMaintenanceURL) and its "Do not show again" box (MainModel.MessageUnShow); the notices
        /// are read again when one was hidden.
        /// </summary>
        private void OpenNotices()
        {
            bool isUnShown = false;
            foreach (FlyoutMessageViewModel.MessageItem item in new List<FlyoutMessageViewModel.MessageItem>(_navigationContentVM.FlyoutMessageVM.MessageList))
            {
                StackPanel panel = new StackPanel { Margin = new Thickness(30, 20, 30, 20) };
                panel.Children.Add(new TextBlock { Text = item.Text });
                if (!string.IsNullOrEmpty(item.Ctrl.LinkUrl))
                {
                    Button linkButton = new Button { Content = item.ControlText, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Left };
                    linkButton.Click += (s, e) => _mainModel.OpenMaintenanceURL(item.Ctrl.LinkUrl);
                    panel.Children.Add(linkButton);
                }
                CheckBox unShowBox = new CheckBox { Content = item.CheckBoxText, Margin = new Thickness(0, 10, 0, 0), Visibility = string.IsNullOrEmpty(item.CheckBoxText) ? Visibility.Collapsed : Visibility.Visible };
                panel.Children.Add(unShowBox);
                Button okButton = new Button { Content = SharedInstance.Wording.GetWord(WORD_OK), IsDefault = true, MinWidth = 100, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
                panel.Children.Add(okButton);

                Window window = new Window
                {
                    Title = SharedInstance.Wording.GetWord(WORD_TITLE_CONFIRM),
                    Owner = MainWindow,
                    Content = panel,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    ResizeMode = ResizeMode.NoResize,
                    ShowInTaskbar = false,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                };
                okButton.Click += (s, e) => window.DialogResult = true;
                window.ShowDialog();
                if (unShowBox.IsChecked == true)
                {
                    _mainModel.MessageUnShow(item.Ctrl.MaintenanceID);
                    isUnShown = true;
                }
            }
            // 通知の再表示 (the hidden notice goes, the badge follows)
            if (isUnShown)
            {
                ShowMaintenanceMessage();
            }
        }

        #endregion

        #region 進捗画面

        /// <summary>
        /// 進捗画面を開く (Utility.OpenProgressWindow): a small window with the word and the text after it, until
        /// Utility.CloseProgressWindow.
        /// </summary>
        private void OpenProgressWindow(int wordId, string message)
        {
            CloseProgressWindow();
            _progressWindow = new Window
            {
                Content = new TextBlock { Text = SharedInstance.Wording.GetWord(wordId) + message, Margin = new Thickness(30, 20, 30, 20) },
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStyle = WindowStyle.ToolWindow,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            _progressWindow.Show();
        }

        /// <summary>
        /// 進捗画面を閉じる
        /// </summary>
        private void CloseProgressWindow()
        {
            _progressWindow?.Close();
            _progressWindow = null;
        }

        #endregion

        #region 通知ツールID

        /// <summary>
        /// 通知ツールIDの表示更新
        /// </summary>
        /// <param name="state">-1：接続不可 (猶予超え)、1：接続正常</param>
        public void UpdateHomeBasicToolId(int state)
        {
            if (state == -1)
            {
                string invalid = SharedInstance.Wording.GetWord(WORD_TOOL_ID_INVALID);
                _homeVM.NotificationToolIdValue = invalid;
                _thumbnailSettingsVM.NotificationToolIdValue = invalid;
                _areaSettingVM.NotificationToolIdValue = invalid;
            }
            else
            {
                _homeVM.GetToolId();
                _thumbnailSettingsVM.GetToolId();
                _areaSettingVM.GetToolId();
            }
        }

        #endregion

        #region サービス

        /// <summary>
        /// サービス開始 (Windows service)
        /// </summary>
        /// <returns>true：実行中になった</returns>
        public bool ServiceStart(string serviceName)
        {
            return Utility.ServiceStart(serviceName);
        }

        /// <summary>
        /// サービス再起動 (stop, then start)
        /// </summary>
        public void ServiceRestart(string serviceName)
        {
            Utility.ServiceStop(serviceName);
            ServiceStart(serviceName);
        }

        #endregion

        #region 終了

        /// <summary>
        /// アプリケーション終了: running device processes are cancelled and the tool ends there and then (the tray's
        /// Exit after its one confirmation, Run's login-data error): Application.Shutdown would only be posted, and
        /// its closing of the main window would ask for the confirmation again.
        /// </summary>
        public void CloseApp()
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, GetType().Name, "", MethodBase.GetCurrentMethod().Name, "終了");
            _cancelTokenSrc.Cancel();
            Environment.Exit(0);
        }

        #endregion

        #region 共通

        /// <summary>
        /// メッセージ表示
        /// </summary>
        private MessageBoxResult ShowMessage(int titleWordId, int messageWordId, MessageBoxButton button, MessageBoxImage image)
        {
            return ShowMessage(titleWordId, SharedInstance.Wording.GetWord(messageWordId), button, image);
        }

        /// <summary>
        /// メッセージ表示
        /// </summary>
        private MessageBoxResult ShowMessage(int titleWordId, string message, MessageBoxButton button, MessageBoxImage image)
        {
            MessageBoxManager messageBox = new MessageBoxManager
            {
                ThemeType = _mainModel.ThemeLorD,
                WindowTitle = SharedInstance.Wording.GetWord(titleWordId),
                TextMessage = message,
                MsgBoxButton = button,
                MsgBoxImage = image,
                OwnerWin = MainWindow,
            };
            return messageBox.OpenMessageBox();
        }

        #endregion
    }
}
