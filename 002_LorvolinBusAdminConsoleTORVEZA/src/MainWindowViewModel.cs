/*
 * Serves as the main window's view model: it holds the base window size, the localised texts, and
 * the manual and option commands. Every user request leaves it as an AdminConsoleEvent with a
 * numeric ID through GenerateAdminConsoleEvent. The window's init connects that event to
 * MainController.AdminConsoleEventProcess, so the controller does the actual work.
 * ConfirmCloseWindow reads the controller's answer back from the event arguments. The window title
 * is rebuilt from the assembly version, the NIC address and the tool port whenever NicIPAddr is
 * set or SetWord runs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class MainWindowViewModel : ViewModelBase_Window
    {
        #region 定数

        /// <summary>
        /// ウィンドウの横幅/1280px
        /// </summary>
        public const double VIEWWIDTHBASE = 1280.0;

        /// <summary>
        /// ウィンドウの縦幅/800px
        /// </summary>
        public const double VIEWHEIGHTBASE = 800.0;

        /// <summary>
        /// 設定パネル側の基本横幅/450px
        /// </summary>
        private const int SETTINGMENUSIZE = 450;

        /// <summary>
        /// 取得データリスト表示エリア
        /// </summary>
        private const int RESULTLISTSIZE = 200;

        /// <summary>
        /// 最小サイズ
        /// </summary>
        private const int MINSIZE = 100;
        #endregion

        #region メンバー

        /// <summary>
        /// メイン画面の入力エリアを有効にするかどうか
        /// </summary>
        private bool _isEnable_MainView = true;

        /// <summary>
        /// ワードのデータクラス
        /// </summary>
        private WordModel_MainView _wordModel;

        /// <summary>
        /// ナビゲーションコンテンツVM
        /// </summary>
        private ViewModelBase _navigationVM;

        /// <summary>
        /// NICIPアドレス
        /// </summary>
        public string _nicIPAddr;
        #endregion

        #region プロパティ
        /// <summary>
        /// 新規ボタンのコマンド
        /// </summary>
        /// <value>The new data command.</value>
        public DelegateCommand NewDataCommand { get; private set; }

        /// <summary>
        /// オープンボタンのコマンド
        /// </summary>
        /// <value>The file open command.</value>
        public DelegateCommand FileOpenCommand { get; private set; }

        /// <summary>
        /// セーブボタンのコマンド
        /// </summary>
        /// <value>The file save command.</value>
        public DelegateCommand FileSaveCommand { get; private set; }

        /// <summary>
        /// マニュアルボタンのコマンド
        /// </summary>
        /// <value>The manual command.</value>
        public DelegateCommand ManualCommand { get; private set; }

        /// <summary>
        /// オプションボタンのコマンド
        /// </summary>
        /// <value>The option command.</value>
        public DelegateCommand OptionCommand { get; private set; }

        /// <summary>
        /// メイン画面の入力エリアを有効にするかどうか
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance enable MainView; otherwise, <c>false</c>.
        /// </value>
        public bool IsEnable_MainView
        {
            get { return _isEnable_MainView; }
            // Raises the change notification so controls bound to IsEnable_MainView enable or
            // disable immediately.
            set { _isEnable_MainView = value; RaisePropertyChanged("IsEnable_MainView"); }
        }

        /// <summary>
        /// ワードのデータクラス
        /// </summary>
        public WordModel_MainView WordModel
        {
            get { return _wordModel; }
            // The setter raises no notification; bound texts refresh only when UpdateTitle raises
            // "WordModel".
            set { _wordModel = value; }
        }

        /// <summary>
        /// ナビゲーションコンテンツVM
        /// </summary>
        public ViewModelBase NavigationVM
        {
            get { return _navigationVM; }
            set { _navigationVM = value; RaisePropertyChanged("NavigationVM"); }
        }

        public string NicIPAddr
        {
            get
            {
                return this._nicIPAddr;
            }
            set
            {
                this._nicIPAddr = value;
                // Setting the address rebuilds the title at once. The title's "WordModel"
                // notification is what updates the view; NicIPAddr raises none of its own.
                this.UpdateTitle();
            }
        }

        /// <summary>
        /// タイトルバーボタン群のマージン
        /// </summary>
        public System.Windows.Thickness Margin_TitleBarBtn { get; set; }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// Initializes a new instance of the <see cref="MainWindowViewModel"/> class.
        /// </summary>
        public MainWindowViewModel()
        {
            // ワードの初期化
            var WordModel = new WordModel_MainView();
            // Texts are loaded before the model is assigned, so the WordModel property never
            // exposes an unfilled instance.
            WordModel.SetWord();
            this.WordModel = WordModel;
            // ウィンドウサイズの指定(ベース値を指定)
            this.SetViewWidth(VIEWWIDTHBASE);
            this.SetViewHeight(VIEWHEIGHTBASE);

            this._isEnable_MainView = true;

            // Margin64pxH comes from the base class, so the title-bar button margin follows that
            // value.
            this.SetMargin();

            // ツールバーのコマンド作成
            this.ManualCommand = new DelegateCommand(this.ManualCommandProcess);
            this.OptionCommand = new DelegateCommand(this.OptionCommandProcess);

        }

        #endregion

        #region ワード設定
        /// <summary>
        /// ワードを設定
        /// </summary>
        public override void SetWord()
        {
            // The words are reloaded first so UpdateTitle formats the fresh ToolName. The current
            // navigation view model, if any, then reloads its own texts and fonts.
            this.WordModel.SetWord();
            UpdateTitle();

            // ナビゲーションコンテンツ
            if (this._navigationVM != null)
            {
                this._navigationVM.SetWord();
                this._navigationVM.MakeFont();
            }
        }
        #endregion

        #region タイトルを更新

        /// <summary>
        /// タイトルを更新
        /// </summary>
        public void UpdateTitle()
        {
            try
            {
                string strMNTversion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // Fallback port used when no basic setting is available or reading it throws.
                string messaPort = "1818";
                try
                {
                    // Prefers the cached CurrentBasicSetting and loads the setting only when none
                    // is cached. The inner try keeps a failure here from losing the title, which
                    // is still built with the fallback port.
                    var basicSettingModel = SingletonHelper.Instance.CurrentBasicSetting == null ? BasicSettingModel.GetSetting() : SingletonHelper.Instance.CurrentBasicSetting;
                    if (basicSettingModel != null)
                    {
                        messaPort = basicSettingModel.tool_port;
                    }
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "タイトル文字の更新", MethodBase.GetCurrentMethod().Name, SharedInstance.Wording.GetWord(140000020), ex.Message, ex.StackTrace);
                }
                // ToolName acts as a format string: {0} is the assembly version, {1} the NIC
                // address and {2} the port. A null NicIPAddr is formatted as an empty string.
                this.WordModel.WinTitle = String.Format(this.WordModel.ToolName, strMNTversion, this.NicIPAddr, messaPort);
                // Raised for the whole WordModel, which also refreshes the button texts and
                // tooltips bound to it.
                this.RaisePropertyChanged("WordModel");
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, "", "", "タイトル文字の更新", MethodBase.GetCurrentMethod().Name, "", ex.Message, ex.StackTrace);
            }
        }
        #endregion

        #region マージンを設定
        /// <summary>
        /// SetMargin
        /// </summary>
        public void SetMargin()
        {
            this.Margin_TitleBarBtn = new System.Windows.Thickness(0, 0, Margin64pxH, 0);
        }
        #endregion

        #region アイテム設定／取得

        /// <summary>
        /// Sets the item data.
        /// </summary>
        /// <param name="itemDataList">The item data list.</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
        }

        /// <summary>
        /// Gets the item data.
        /// </summary>
        /// <returns></returns>
        public override List<ViewItemData> GetItemData()
        {
            // Returns a new empty list on each call.
            List<ViewItemData> list = new List<ViewItemData>();

            return list;
        }

        #endregion

        #region 自動検出処理
        /// <summary>
        /// 自動検出処理
        /// </summary>
        public void AutoDetectProcess()
        {

            // Event 1003 asks the controller to run automatic detection.
            this.GenerateAdminConsoleEvent(1003);

        }
        #endregion

        #region マニュアル
        /// <summary>
        /// マニュアル処理
        /// </summary>
        private void ManualCommandProcess()
        {
            // The manual button's command raises event 1007.
            this.GenerateAdminConsoleEvent(1007);
        }
        #endregion

        #region オプション
        /// <summary>
        /// オプション処理
        /// </summary>
        private void OptionCommandProcess()
        {
            // The option button's command raises event 1008.
            this.GenerateAdminConsoleEvent(1008);
        }
        #endregion

        #region 終了確認処理

        /// <summary>
        /// Confirms the close window.
        /// </summary>
        public bool ConfirmCloseWindow()
        {
            AdminConsoleEventArgs args = new AdminConsoleEventArgs();

            args.EventID = 1009;

            // The handler must set Result_Bool before this call returns, because it is read
            // immediately afterwards and decides whether the window may be hidden or the
            // application exited.
            this.GenerateAdminConsoleEvent(args);

            return args.Result_Bool;
        }
        #endregion

        #region 機器の自動認識イベント

        /// <summary>
        /// Starts the detect process.
        /// </summary>
        public void StartDetectProcess()
        {
            // Event 1012 is raised from the window's Activated handler after the window is reshown
            // from the tray.
            this.GenerateAdminConsoleEvent(1012);
        }

        #endregion
    }
}
