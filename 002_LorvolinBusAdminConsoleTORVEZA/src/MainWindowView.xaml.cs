/*
 * Runs the main console window, which goes on living in the system tray after it is "closed". The
 * constructor creates the MainController and hides the window when IsNewUser is "0", then binds
 * the manual and option buttons. On Initialized, init connects the view model's window events and
 * AdminConsoleEvent to the controller, publishes window and view model through SingletonHelper,
 * starts the controller and builds the tray icon; DealFirstView and, for IsNewUser "0",
 * auto-detection follow. Closing is always cancelled, and exiting happens only through the tray
 * menu. The needDetect flag, set when SetUpWindow reshows the window, makes the next Activated
 * event start device detection once.
 */
using System;
using System.Reflection;
using System.IO;
using System.ComponentModel;
using MahApps.Metro.Controls;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Windows.Forms;
using System.Diagnostics;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// MainWindowView.xaml の相互作用ロジック
    /// </summary>
    public partial class MainWindowView : MetroWindow
    {
        /// <summary>
        /// Created at the top of the constructor, before InitializeComponent, so it already exists
        /// when MetroWindow_Initialized calls init and DealFirstView on it.
        /// </summary>
        private MainController _mainController;
        /// <summary>
        /// Determine whether needed to detect device automatically
        /// </summary>
        private bool needDetect = false;

        /// <summary>
        /// アプリケーションのメインコントローラーへの参照
        /// </summary>
        public MainController MainController {
            get { return _mainController; }
        }


        #region コンストラクタ

        /// <summary>
        /// MainWindowView を生成します。
        /// </summary>
        public MainWindowView()
        {
            // 最初にメインコントローラーを生成する
            _mainController = new MainController();
            // With "0" the window starts hidden; it becomes visible later through SetUpWindow or
            // the view model's OpenSubWindowEvent, which calls Show.
            if (SingletonHelper.Instance.IsNewUser == "0")
            {
                this.Visibility = Visibility.Hidden;
            }
            InitializeComponent();
            // Must run after InitializeComponent, which assigns the btnMunual and btnOption fields
            // that the bindings are attached to.
            this.ControlBindSetting();
        }

        #endregion

        #region XML文書ファイルを読み込みする
        /// <summary>
        /// Description:Load XML Setting
        /// </summary>
        private void LoadXmlSet()
        {
            // Reads the integer settings from MNT_Option.xml into SingletonHelper. A missing key
            // gets a fixed default. A value that int.Parse rejects throws into the catch, so every
            // key after it is neither read nor defaulted. For example, a bad polling_interval
            // leaves thumbnail_save_day, Virtual and maxDeviceCount unassigned.
            try
            {
                XmlCtrl xmlctrl = new XmlCtrl();
                xmlctrl.Load(System.IO.Path.Combine(SharedInstance.AppDataPath, "MNT_Option.xml"));
                // Cleared before each lookup so one key's text never carries into the next
                // GetXmlText call.
                string value = string.Empty;

                if (xmlctrl.GetXmlText("Setting/del_log_interval", ref value))
                {
                    //アプリケーションログ保存日数 保存日数(apache ログ削除間隔は同じ)
                    SingletonHelper.Instance.apache_log_save_day = int.Parse(value);
                }
                else
                {
                    // Default of 90 days, used only when the key is absent.
                    SingletonHelper.Instance.apache_log_save_day = 90;
                }

                value = string.Empty;
                if (xmlctrl.GetXmlText("Setting/auto_close_interval", ref value))
                {
                    //端末側待受終了時間（分）
                    SingletonHelper.Instance.auto_close_interval = int.Parse(value);
                }
                else
                {
                    // Default of 30 minutes when the key is absent.
                    SingletonHelper.Instance.auto_close_interval = 30;
                }

                value = string.Empty;
                if (xmlctrl.GetXmlText("Setting/polling_interval", ref value))
                {
                    //オンデマンド接続時間(端末側待受時間短縮指示タイミング：オンデマンド接続時間終了から（秒）)
                    SingletonHelper.Instance.polling_interval = int.Parse(value);
                }
                else
                {
                    // Default of 5 seconds when the key is absent.
                    SingletonHelper.Instance.polling_interval = 5;
                }

                value = string.Empty;
                if (xmlctrl.GetXmlText("Setting/del_thumbnail_interval", ref value))
                {
                    //サムネイル削除間隔
                    SingletonHelper.Instance.thumbnail_save_day = int.Parse(value);
                }
                else
                {
                    // Default of 7 days when the key is absent.
                    SingletonHelper.Instance.thumbnail_save_day = 7;
                }

                value = string.Empty;
                if (xmlctrl.GetXmlText("Setting/is_virtual_NIC", ref value))
                {
                    //接続対象のNICを選択する際の仮想NICの扱い
                    SingletonHelper.Instance.Virtual = int.Parse(value);
                }
                else
                {
                    //0：仮想NICをリストに表示し、選択を許可(既存動作) 
                    //1：仮想NICを除外してNICリストを生成する
                    SingletonHelper.Instance.Virtual = 0;
                }

                value = string.Empty;
                if (xmlctrl.GetXmlText("Setting/terminal_max_count", ref value))
                {
                    //管理可能な最大の端末の台数
                    //参考：現在値　B-CT3000-EU : 100台、B-CT3000：200台
                    SingletonHelper.Instance.maxDeviceCount = int.Parse(value);
                }
                else
                {
                    // Default limit of 100 devices when the key is absent.
                    SingletonHelper.Instance.maxDeviceCount = 100;
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, not rethrown; settings stored before the failing key
                // keep their new values.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "XML設定ファイル読み込みの時異常発生", ex.Message, ex.StackTrace, "");
            }
        }
        #endregion

        /// <summary>
        /// ボタン等の名前変更
        /// </summary>
        private void ControlBindSetting()
        {
            // コントローラーのプロパティと画面のコントロールをバインドする
            AcWpfUtility.SetBindControl(this.btnMunual, System.Windows.Controls.Button.ContentProperty, "WordModel.Munual", BindingMode.OneWay);
            // The paths are read from the window's view model, so "Munual" must match the
            // WordModel property spelling exactly. A mismatch leaves the button blank without
            // raising an error.
            AcWpfUtility.SetBindControl(this.btnMunual, FrameworkElement.ToolTipProperty, "WordModel.MunualTooltip", BindingMode.OneWay);
            // The command binding points at the view model's ManualCommand, which raises an
            // AdminConsoleEvent for the controller.
            AcWpfUtility.SetBindControl(this.btnMunual, System.Windows.Controls.Button.CommandProperty, "ManualCommand", BindingMode.OneWay);
            this.btnMunual.Margin = new System.Windows.Thickness(15, 0, 15, 0);
            // Content and tooltip are OneWay, so they refresh when UpdateTitle raises the
            // "WordModel" change.
            AcWpfUtility.SetBindControl(this.btnOption, System.Windows.Controls.Button.ContentProperty, "WordModel.Option", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.btnOption, FrameworkElement.ToolTipProperty, "WordModel.OptionTooltip", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.btnOption, System.Windows.Controls.Button.CommandProperty, "OptionCommand", BindingMode.OneWay);
            this.btnOption.Margin = new System.Windows.Thickness(15, 0, 15, 0);
        }

        /// <summary>
        /// Open the sub window event. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OpenSubWindowEvent(object sender, EventArgs e)
        {
            // Manual placement is required; otherwise the Top and Left set below are ignored. The
            // window is centred using the view model's size. For example, on a 1920×1080 primary
            // screen with a 1280×800 view, Left = (1920 − 1280) / 2 = 320 and Top = (1080 − 800) /
            // 2 = 140.
            this.WindowStartupLocation = WindowStartupLocation.Manual;

            // The int casts drop any fractional part of the screen size before the centring
            // arithmetic.
            double w = (int)SystemParameters.PrimaryScreenWidth;
            double h = (int)SystemParameters.PrimaryScreenHeight;

            ViewModelBase_Window model = (ViewModelBase_Window)DataContext;
            // If the view is larger than the screen, the difference is negative and the window
            // starts partly off-screen.
            this.Top = (h - model.ViewHeight) / 2;
            this.Left = (w - model.ViewWidth) / 2;

            this.Show();
        }

        /// <summary>
        /// Close the sub window event. 
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void CloseSubWindowEvent(object sender, EventArgs e)
        {
            // This Close goes through MetroWindow_Closing, which cancels it. The window is
            // therefore only hidden, and only when the close is confirmed.
            this.Close();
        }

        /// <summary>
        /// Start auto detection when the main window has been rendered
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MetroWindow_ContentRendered(object sender, EventArgs e)
        {
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メイン画面表示", "", "", "");
            // For IsNewUser "1", auto-detection waits until the window has been drawn for the
            // first time. For "0" it was already started in MetroWindow_Initialized.
            if (SingletonHelper.Instance.IsNewUser == "1")
            {
                MainWindowViewModel mainWinVM = (MainWindowViewModel)DataContext;
                if (mainWinVM != null)
                {
                    mainWinVM.AutoDetectProcess();
                }
            }
        }

        /// <summary>
        /// confirm whether close app when click close program
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MetroWindow_Closing(object sender, CancelEventArgs e)
        {
            // ConfirmCloseWindow raises event 1009, and its answer decides whether the window is
            // hidden. Either way, the window object stays alive.
            MainWindowViewModel mainWinVM = (MainWindowViewModel)DataContext;

            if (mainWinVM != null && mainWinVM.ConfirmCloseWindow())
            {
                this.Visibility = Visibility.Hidden;
                // Re-enabled so the window is usable when it is shown again from the tray.
                if(!this.IsEnabled)
                {
                    this.IsEnabled = true;
                }
                // Closes the first loaded version-upgrade notice that SetUpWindow opened with the
                // flag PSV_VER_UPGRADE_NOTICE, so it does not remain on screen without its hidden
                // owner.
                foreach (Window item in System.Windows.Application.Current.Windows)
                {
                    if (item.IsLoaded && item is MessageBoxView && (item.DataContext as MessageBoxViewModel).MsgWindowFlag == "PSV_VER_UPGRADE_NOTICE")
                    {
                        item.Close();
                        break;
                    }
                }
            }
            // Set unconditionally, so the title-bar close never ends the application; the tray's
            // exit entry through ExitWindow is the way out.
            e.Cancel = true;
        }

        /// <summary>
        /// Creates the tray icon from the embedded CTMain.ico and stores it in SingletonHelper,
        /// where ExitWindow later disposes it. It then attaches a context menu with restart,
        /// settings, a separator and exit. A failure is only logged, which can leave the icon shown
        /// without a menu.
        /// </summary>
        private void SetTary()
        {
            try
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, "", "", "トレイ初期化", MethodBase.GetCurrentMethod().Name, "", "", "");
                //Set the icon and visible.
                SingletonHelper.Instance.NotifyIcon = new System.Windows.Forms.NotifyIcon();
                // The pack URI uses this assembly's own name, so the icon must be compiled into
                // this assembly under Images.
                Uri uri = new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component\\Images\\CTMain.ico", UriKind.Absolute);
                Stream icoStream = System.Windows.Application.GetResourceStream(uri).Stream;
                SingletonHelper.Instance.NotifyIcon.Icon = new System.Drawing.Icon(icoStream);
                // The stream is closed only after the Icon has been constructed from it.
                icoStream.Close();
                icoStream.Dispose();
                SingletonHelper.Instance.NotifyIcon.Visible = true;



                //The context menu
                ContextMenuStrip contextMenu = new ContextMenuStrip();


                //Restart service
                ToolStripMenuItem reStartWinMenuItem = new ToolStripMenuItem(SharedInstance.Wording.GetWord(140000004));
                // Each menu entry's text comes from the wording table and its action from the
                // handler attached here.
                reStartWinMenuItem.Click += new System.EventHandler(ReStartWindow);
                //Setting
                ToolStripMenuItem SetUpWinMenuItem = new ToolStripMenuItem(SharedInstance.Wording.GetWord(140000005));
                SetUpWinMenuItem.Enabled = true;
                SetUpWinMenuItem.Click += new System.EventHandler(SetUpWindow);
                //Exit
                ToolStripMenuItem exitWinMenuItem = new ToolStripMenuItem(SharedInstance.Wording.GetWord(140000006));
                exitWinMenuItem.Click += new System.EventHandler(ExitWindow);
                //Spliter line
                ToolStripSeparator serSpliter = new ToolStripSeparator();
                //Expand the ToolStripMenuItem.
                contextMenu.Items.Add(reStartWinMenuItem);
                contextMenu.Items.Add(SetUpWinMenuItem);
                contextMenu.Items.Add(serSpliter);
                // Order in the menu is restart, settings, separator, exit.
                contextMenu.Items.Add(exitWinMenuItem);

                SingletonHelper.Instance.NotifyIcon.ContextMenuStrip = contextMenu;
                SingletonHelper.Instance.NotifyIcon = SingletonHelper.Instance.NotifyIcon;
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "トレイ初期化", MethodBase.GetCurrentMethod().Name, "", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Restart
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReStartWindow(object sender, System.EventArgs e)
        {
            // Restarts the two services through the controller, thumbnail service first. If the
            // first restart throws, the second is skipped and the error is logged.
            try
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, "", "", "サービス再起動", MethodBase.GetCurrentMethod().Name, "", "", "");
                this._mainController.ServiceRestart("MobileNotificationThumb");
                this._mainController.ServiceRestart("MobileNotificationRecv");
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "サービス再起動", MethodBase.GetCurrentMethod().Name, "", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Open setting windows
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void SetUpWindow(object sender, System.EventArgs e)
        {
            // Shows the window again from the tray. When it is hidden and no FirstVM exists, it
            // first runs Login.exe and continues only on exit code 1. If DealFirstView(false) sets
            // FrisView, the method returns without showing this window. When the window is already
            // visible, resultCode stays 1 and the window is simply reactivated.
            try
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, "", "", "設定", MethodBase.GetCurrentMethod().Name, "", "", "");
                // Cleared first so no earlier pending detection survives a path that returns
                // early.
                needDetect = false;
                SingletonHelper.Instance.IsFirstLogin = true;
                int resultCode = 1;
                if (this.Visibility != Visibility.Visible)
                {
                    // When a first view model already exists, the call does nothing further.
                    if (SingletonHelper.Instance.MainWindow.MainController.FirstVM != null)
                    {
                        return;
                    }
                    else
                    {
                        // Login.exe is expected next to this assembly, not in the current
                        // directory, which is used only as its working directory.
                        string loginPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Login.exe");

                        ProcessStartInfo startInfo = new ProcessStartInfo()
                        {
                            WorkingDirectory = System.Environment.CurrentDirectory,
                            FileName = loginPath,
                            Arguments = "from_mnt"
                        };
                        Process proc;
                        proc = Process.Start(startInfo);
                        // Waits without a timeout, so this handler blocks its thread until the
                        // login process ends.
                        proc.WaitForExit(-1);
                        resultCode = proc.ExitCode;
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ログインプロセス起動", "戻り値：" + resultCode, "", "");
                        // Any exit code other than 1 leaves the window hidden, because the block
                        // below also requires 1.
                        if (resultCode == 1)
                        {
                            SingletonHelper.Instance.IsLogOut = false;

                            this.MainController.DealFirstView(false);
                            if (SingletonHelper.Instance.FrisView)
                            {
                                return;
                            }
                        }
                    }
                }
                if (resultCode == 1)
                {
                    // Set before Activate so the Activated event that follows starts device
                    // detection once.
                    needDetect = true;
                    this.Visibility = System.Windows.Visibility.Visible;
                    this.WindowState = System.Windows.WindowState.Normal;
                    this.Activate();
                    // Queued at Background priority so the upgrade notice is opened after the
                    // window has been shown. Its flag lets MetroWindow_Closing find and close it.
                    this.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        if (SingletonHelper.Instance.IsPsvNeedVersionUp)
                        {

                            object[] param = new object[] { "6.1.0", "6.1.0" };
                            MessageBoxManager messageBoxManager = new MessageBoxManager();
                            messageBoxManager.WindowTitle = SharedInstance.Wording.GetWord(140000402);
                            messageBoxManager.TextMessage = string.Format(SharedInstance.Wording.GetWord(140000403), param);
                            messageBoxManager.MsgBoxButton = System.Windows.MessageBoxButton.OK;
                            messageBoxManager.MsgBoxImage = System.Windows.MessageBoxImage.Exclamation;
                            messageBoxManager.OwnerWin = SingletonHelper.Instance.MainWindow;
                            messageBoxManager.IsLockParentWin = false;
                            messageBoxManager.MsgWindowFlag = "PSV_VER_UPGRADE_NOTICE";
                            messageBoxManager.OpenMessageBox();

                        }
                    }), System.Windows.Threading.DispatcherPriority.Background);
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "設定", MethodBase.GetCurrentMethod().Name, "", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// ExitWindow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExitWindow(object sender, System.EventArgs e)
        {
            // Uses the same confirmation as the title-bar close. Only after a yes does it stop
            // both services, dispose the tray icon so it does not linger, and then ask the
            // controller to close the application. A throw from any step skips the remaining
            // steps.
            try
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, "", "", "サービス終了", MethodBase.GetCurrentMethod().Name, "", "", "");
                MainWindowViewModel mainWinVM = (MainWindowViewModel)DataContext;

                if (mainWinVM != null && mainWinVM.ConfirmCloseWindow())
                {
                    Utility.ServiceStop("MobileNotificationThumb");
                    Utility.ServiceStop("MobileNotificationRecv");
                    SingletonHelper.Instance.NotifyIcon.Dispose();
                    _mainController.CloseApp();
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "サービス終了", MethodBase.GetCurrentMethod().Name, "", ex.Message, ex.StackTrace);
            }
        }
        /// <summary>
        /// Windows size changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MetroWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // TargetVmList is shared static state; until it exists, resizing has no effect on the
            // content views.
            if (NavigationContentViewModel.TargetVmList == null)
            {
                return;
            }
            if (NavigationContentViewModel.TargetVmList.ContainsKey("HomeVM"))
            {
                // The pattern match skips an entry registered under this key that is not a
                // HomeViewModel.
                if (NavigationContentViewModel.TargetVmList["HomeVM"] is HomeViewModel homeVM)
                {
                    // Content height is the window height minus a fixed chrome allowance. For
                    // example, an 800-pixel window gives 690 here, 670 for thumbnail settings and
                    // 690 for area settings. RaisePropertyChanged then makes the bound views
                    // re-read the value.
                    homeVM.ViewHeight = this.ActualHeight - 110;
                    homeVM.RaisePropertyChanged("ViewHeight");
                }
            }
            if (NavigationContentViewModel.TargetVmList.ContainsKey("ThumbnailSettingsVM"))
            {
                if (NavigationContentViewModel.TargetVmList["ThumbnailSettingsVM"] is ThumbnailSettingsViewModel thumbnailSettingsVM)
                {
                    thumbnailSettingsVM.ViewHeight = this.ActualHeight - 130;
                    thumbnailSettingsVM.RaisePropertyChanged("ViewHeight");
                }
            }
            if (NavigationContentViewModel.TargetVmList.ContainsKey("AreaSettingsVM"))
            {
                if (NavigationContentViewModel.TargetVmList["AreaSettingsVM"] is AreaSettingViewModel areaSettingsVM)
                {
                    areaSettingsVM.ViewHeight = this.ActualHeight - 110;
                    areaSettingsVM.RaisePropertyChanged("ViewHeight");
                }
            }
        }

        /// <summary>
        /// Windows Initialized
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MetroWindow_Initialized(object sender, EventArgs e)
        {
            // Runs while the XAML is being initialised.
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メイン画面初期化", "開始", "", "");

            // init must come first because it gives the controller its window and view model and
            // starts it, which DealFirstView relies on.
            this.init();

            this.MainController.DealFirstView(true);

            // Existing users ("0") start auto-detection here with the window still hidden; new
            // users wait for MetroWindow_ContentRendered.
            if (SingletonHelper.Instance.IsNewUser == "0")
            {
                MainWindowViewModel mainWinVM = (MainWindowViewModel)DataContext;
                if (mainWinVM != null)
                {
                    mainWinVM.AutoDetectProcess();
                }
            }
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.INFO, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "メイン画面初期化", "完了", "", "");
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        private void init()
        {
            // The subscriptions let the view model ask this window to show itself centred or to
            // close (that is, hide).
            ViewModelBase_Window mainVM = (ViewModelBase_Window)this.DataContext;

            if (mainVM != null)
            {
                // サブ画面開く/閉じるイベント
                mainVM.OpenSubWindowEvent += new ViewModelBase_Window.OpenSubWindowEventHandler(OpenSubWindowEvent);
                mainVM.CloseSubWindowEvent += new ViewModelBase_Window.CloseSubWindowEventHandler(CloseSubWindowEvent);
            }

            // メインコントローラーの初期化
            this._mainController.MainWindow = this;
            this._mainController.MainVM = (MainWindowViewModel)this.DataContext;
            // This routes every GenerateAdminConsoleEvent raised by the view model, such as the
            // manual, option and close-confirmation IDs, to the controller.
            this._mainController.MainVM.AdminConsoleEvent += new ViewModelBase.AdminConsoleEventHandler(this._mainController.AdminConsoleEventProcess);
            // Published globally because SetUpWindow and the upgrade notice reach the window and
            // its controller through SingletonHelper.
            SingletonHelper.Instance.MainWindow = this;
            SingletonHelper.Instance.MainVM = this._mainController.MainVM;
            // メインコントローラーの処理を開始
            this._mainController.Run();

            // The tray is built last, after the controller has started.
            SetTary();
        }

        /// <summary>
        /// descritption: need detect or not
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MetroWindow_Activated(object sender, EventArgs e)
        {
            //detect device
            if (needDetect)
            {
                // Reset before checking so detection runs at most once per reshow from the tray.
                // It starts only when the FirstDetect option is on.
                needDetect = false;
                if (MainController.MainModel.OptionData.FirstDetect)
                {
                    MainWindowViewModel mainWinVM = (MainWindowViewModel)DataContext;
                    if (mainWinVM != null)
                    {
                        mainWinVM.StartDetectProcess();
                    }
                }
            }
        }
    }
}
