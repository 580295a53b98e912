/*
 * Runs the login step that comes before the AdminConsole main program. Named mutexes stop it
 * running beside another AdminConsole instance, the easy-setup tool or MobileNotification. Run
 * then loops through new-user registration and login windows until login succeeds or the user
 * cancels, and finally launches the main tool. AppUserAuthenticate, RegisterNewUser and
 * OpenLoginErrWin build view models and open modal windows. Login, initialize and disconnect
 * events from those windows come back through AdminConsoleEventProcess, which reports its outcome
 * through the event args. CalcMargin scales the shared static margins that later view models are
 * sized with.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using NotifyIcon = System.Windows.Forms.NotifyIcon;

namespace Lorvolin.Bus.AdminConsole.Login
{
    using AcWpfDefine = AcWpfControl.AcWpfDefine;

    /// <summary>
    /// [クラス概要]
    /// ログインツール　メインロジッククラス
    /// </summary>
    public class MainController
    {
        #region 定数

        /// <summary>
        /// Run picks one of the first two names as its own instance mutex, based on
        /// CheckMultipleStartup. It creates the main-program name only after login succeeds. It
        /// only opens the easy-setup and MobileNotification names, to see whether those programs
        /// are running.
        /// </summary>
        public const string MutexNameAdminConsole = "IPRO_MOBILE_NOTIFICATION_ADMINCONSOLE";      //Admin Console用mutex名
        public const string MutexNameAdminConsole3 = "IPRO_MOBILE_NOTIFICATION_ADMINCONSOLE3";    //Admin Console3以降用mutex名
        public const string MutexNameAdminConsoleMain = "IPRO_MOBILE_NOTIFICATION_ADMINCONSOLE_MAIN";   //Admin Console本体用mutex名
        public const string MutexNameAdminEasySetup = "IPRO_MOBILE_NOTIFICATION_ADMINCONSOLE_EASYSETUP"; //Admin Console簡単設定用mutex名
        public const string MutexNameMobileNotification = "MobileNotification";

        #endregion

        #region クラス変数

        /// <summary>
        /// Mainモデルクラス
        /// </summary>
        private MainModel _mainModel;

        /// <summary>
        /// ログイン画面用ビューモデルクラス
        /// </summary>
        private LoginWindowViewModel _loginWindowVM;

        /// <summary>
        /// ログインエラー画面用ビューモデルクラス
        /// </summary>
        private LoginErrWindowViewModel _loginErrWindowVM;

        /// <summary>
        /// 新規ユーザー登録用ビューモデルクラス
        /// </summary>
        private EntryLoginUserViewModel _entryLoginUserVM;

        #endregion

        #region Enum

        /// <summary>
        /// 画面表示文字列列挙型
        /// </summary>
        public enum WordIds
        {
            /// <summary>
            /// Each member's value is a numeric word id that is cast to int and passed to GetWord.
            /// The ids are not contiguous, so every member must keep its explicit value.
            /// </summary>
            Dummy = 0,

            /// <summary>
            /// 13020007 = "起動エラー"
            /// </summary>
            TitleStartupError = 13020007,

            /// <summary>
            /// 13020008 = "AdminConsoleはログインツールとの二重起動ができないため起動することができません。"
            /// </summary>
            MessageMultiLoginBoot = 13020008,

            /// <summary>
            /// 140000019 = "すでに起動しています。"
            /// </summary>
            MessageMultiBoot = 140000019,

            /// <summary>
            /// 13020009 = "AdminConsole起動中にエラーが発生しました。アンインストールを行った後に、再度インストールを行ってください。"
            /// </summary>
            MessageBootFileErr = 13020009,

            /// <summary>
            /// 140000201 = "ファイルを開くことができませんでした。今すでにファイルを開いていないか確認してください。"
            /// </summary>
            Message_ErrFileOpen = 140000201,

            /// <summary>
            /// 140000007 = "ファイルの保存先が無効です、指定したファイルの保存先が存在するか確認してください。"
            /// </summary>
            Message_ErrFileSave = 140000007,

            /// <summary>
            /// 11130047 = "確認"
            /// </summary>
            TitleConfirm = 11130047,

            /// <summary>
            /// 13020010 = "AdminConsole Siteの接続先とユーザー情報を初期化します。初期化しますか？"
            /// </summary>
            MessageInitialize = 13020010,

            /// <summary>
            /// 13020006 = "ログインエラー"
            /// </summary>
            TitleLoginErr = 13020006,

            /// <summary>
            /// 11140019 = "AdminConsole３　ログイン管理ツール"
            /// </summary>
            TitleLogin = 11140019,

            /// <summary>
            /// 13030005 = "新規ユーザー登録"
            /// </summary>
            TitleEntryUser = 13030005,

            /// <summary>
            /// 11130050  = "Error"
            /// </summary>
            Title_Error = 11130050,
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// [メソッド概要]
        /// コンストラクタ
        /// </summary>
        public MainController()
        {
            //モデルクラスのインスタンスを生成する
            _mainModel = new MainModel();

            //オプションを読み込む
            var dummy = string.Empty;
            // LoadOption is given a ref string that the constructor then ignores. It must run
            // first because the next steps read Language and ThemeColor from OptionData.
            _mainModel.LoadOption(ref dummy);

            // Loads the display words for the configured language, so GetWord calls made later
            // return text in that language.
            _mainModel.SetupWordEnvironment(_mainModel.OptionData.Language);

            //余白設定
            CalcMargin();

            // ThemeColor is nullable. An unset value falls back to theme 0, so a missing setting
            // gives ChangeTheme(0).
            _mainModel.ChangeTheme(_mainModel.OptionData.ThemeColor == null ? 0 : (int)_mainModel.OptionData.ThemeColor);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// [メソッド概要]
        /// ログインツール起動メソッド
        /// </summary>
        /// <returns>int ログインツールを起動できたか Admun Console本体が正常に起動できたか</returns>
        public int Run(string from = "")
        {
            //Adminconsole本体の多重起動を防ぐMutexを作成する
            //オプション.ini の値が０以外の場合
            Mutex mutex;
            // A non-zero option value makes this tool share the older AdminConsole mutex name. A
            // value of 0 uses the AdminConsole3 name, so the two settings detect different sets of
            // running programs.
            if (_mainModel.OptionData.CheckMultipleStartup != 0)
            {
                mutex = new Mutex(false, MainController.MutexNameAdminConsole);
            }
            //オプション.ini の値が０の場合
            else
            {
                mutex = new Mutex(false, MainController.MutexNameAdminConsole3);
            }

            // Stays null until login succeeds, so the finally block can tell whether the
            // main-program mutex was ever created.
            Mutex mutexAdminConsoleMain = null;

            //新規ユーザー登録の有無を管理する変数
            bool boolIsNewUserRegistered = false;

            // Return codes: -1 means another program blocked startup, -2 means the user cancelled,
            // 1 means the launch step was reached, and 0 means an exception was caught below. The
            // finally block runs on every one of these paths.
            try
            {

                //簡単設定起動中かどうか調べるMutexを開く
                Mutex mutexEasySetup = null;
                // Mutex.OpenExisting throws when no mutex with that name exists. The empty catch
                // turns that case into a null mutexEasySetup.
                try
                {
                    // Opens without creating, so this only succeeds while the easy-setup tool
                    // holds this name.
                    mutexEasySetup = Mutex.OpenExisting(MainController.MutexNameAdminEasySetup);
                }
                catch (Exception)
                {
                }

                // WaitOne(0, false) tests ownership without waiting. It returns false at once when
                // another process holds the same named mutex. Either that case or a running
                // easy-setup tool leads to the warning and to -1.
                if (mutexEasySetup != null || !(mutex.WaitOne(0, false)))
                {
                    //ログインツールとの二重起動メッセージを表示する
                    MessageBoxManager entryDuplicationLogin = new MessageBoxManager();
                    entryDuplicationLogin.ThemeType = _mainModel.ThemeLorD;
                    entryDuplicationLogin.WindowTitle = _mainModel.GetWord((int)WordIds.TitleStartupError);
                    entryDuplicationLogin.TextMessage = _mainModel.GetWord((int)WordIds.MessageMultiLoginBoot);

                    entryDuplicationLogin.MsgBoxButton = MessageBoxButton.OK;
                    entryDuplicationLogin.MsgBoxImage = MessageBoxImage.Warning;

                    // OpenMessageBox is called without reading its result, because the dialog only
                    // has an OK button.
                    entryDuplicationLogin.OpenMessageBox();

                    //アプリケーション終了判定用メソッドの戻り値を不正終了の値で設定
                    return -1;
                }


                //起動元がMobileNotificationで無ければ、二重起動しているか確認する。
                if (string.IsNullOrEmpty(from))
                {
                    // Runs only when no caller name was given. This start marker and the later one
                    // are written at Error level.
                    AcCommon.SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "MobileNoticficationの起動判断", "開始", "", "");

                    //MobileNotification本体の起動判断を行う
                    try
                    {
                        // The variable is reused to probe the MobileNotification mutex. When no
                        // such mutex exists, OpenExisting throws and the empty catch below lets
                        // startup continue. Any other exception in this block is swallowed the
                        // same way.
                        mutexEasySetup = Mutex.OpenExisting(MainController.MutexNameMobileNotification);

                        // OpenExisting returns a mutex rather than null whenever it does not
                        // throw. Also, this thread already owns mutex from the earlier WaitOne,
                        // and a mutex can be reacquired by its owner. So this branch is taken
                        // whenever the MobileNotification mutex exists.
                        if (mutexEasySetup != null || !mutex.WaitOne(0, false))
                        {
                            AcCommon.SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "MobileNoticficationの起動判断", "既に起動", "", "");
                            //自動起動のタスクスケジューラーで二重起動確認は行っているため、通知領域へ常駐に対応したMobileNotificationのみ発行する。
                            NotifyIcon ni = new NotifyIcon();
                            //指定したqueryのフルURIを解析してロード
                            Uri inputUri = new Uri("pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component\\Images\\CTMain.ico", UriKind.Absolute);
                            // GetResourceStream returns a StreamResourceInfo whose Stream feeds
                            // the Icon constructor. That stream is then closed and disposed.
                            var info = System.Windows.Application.GetResourceStream(inputUri);
                            ni.Icon = new Icon(info.Stream);
                            info.Stream.Close();
                            info.Stream.Dispose();

                            // The icon must be visible in the notification area before
                            // ShowBalloonTip can show the balloon.
                            ni.Visible = true;
                            ContextMenuStrip menu = new ContextMenuStrip();

                            ni.ContextMenuStrip = menu;
                            // The 20 is the balloon timeout in milliseconds. The title and message
                            // come from the shared Wording rather than from _mainModel.
                            ni.ShowBalloonTip(20, SharedInstance.Wording.GetWord((int)WordIds.TitleStartupError), SharedInstance.Wording.GetWord((int)WordIds.MessageMultiBoot), ToolTipIcon.Info);
                            // Blocks this thread for five seconds so the balloon stays on screen.
                            // Dispose then removes the icon from the notification area before Run
                            // returns -1.
                            System.Threading.Thread.Sleep(5000);
                            ni.Dispose();
                            return -1;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }


                // アドミニコンのアイコンを表示する為にダミーのメインウィンドウを表示
                new MainWindow();

                /// アドミニコンログインファイルが無かったら
                /// 新規ユーザー登録画面を起動する
                while (true)
                {
                    // This loop only ends by break, on successful registration or login, or by
                    // return, on cancel. The auth-data checks and deletes inside it can send
                    // control back to registration on a later pass.
                    if (!_mainModel.IsExistsAuthData())
                    {
                        // A cancelled registration window makes RegisterNewUser return false,
                        // which ends the program with -2.
                        if (RegisterNewUser())
                        {
                            // Passed to RunTool after the loop, so the main tool knows whether
                            // this start began with a new registration.
                            boolIsNewUserRegistered = true;
                            break;
                        }

                        // ユーザー登録画面でキャンセルされた場合
                        // プログラムを終了する
                        return -2;
                    }

                    // ログインファイルが正常に読み込めたら
                    if (_mainModel.LoadAuthData())
                    {
                        // AppUserAuthenticate returns the window result. False, meaning the login
                        // window was closed without a result, ends the program with -2.
                        if (AppUserAuthenticate())
                        {
                            // LoginResult is read from the login view model after its window has
                            // closed.
                            if (_loginWindowVM.LoginResult == 0)
                            {
                                // ログインに成功すれば抜ける
                                break;
                            }
                            // AdminConsoleEventProcess sets Result_Int to 1 or 2 when the user
                            // accepts initialization on the error window. These same two codes
                            // lead to deleting the auth data and starting registration again.
                            if (_loginWindowVM.LoginResult == 1 ||
                                _loginWindowVM.LoginResult == 2)
                            {
                                // 初期化OKか、コネクト解除OKをした場合は、
                                // ファイルを削除して新規ユーザー登録画面を起動する
                                _mainModel.DeleteAuthData();

                                // Repeats the constructor's language, margin and theme setup, so
                                // the next windows are built from fresh settings.
                                _mainModel.SetupWordEnvironment(_mainModel.OptionData.Language);

                                //余白設定
                                CalcMargin();

                                _mainModel.ChangeTheme(_mainModel.OptionData.ThemeColor == null ? 0 : (int)_mainModel.OptionData.ThemeColor);

                                // The next pass starts at the IsExistsAuthData check, which sends
                                // control to registration once no auth data is found.
                                continue;
                            }

                            // それ以外の場合はログインをやり直す
                            continue;
                        }

                        // ログインキャンセルされた場合
                        // プログラムを終了する
                        return -2;
                    }

                    // エラーが起きたらエラーメッセージを表示して
                    // ログインファイルを削除、新規ユーザー登録を起動する
                    MessageBoxManager entryErrFileRead = new MessageBoxManager();

                    // Reached when LoadAuthData fails. The user is told to reinstall, the auth
                    // data is deleted, and the loop goes round again.
                    entryErrFileRead.ThemeType = _mainModel.ThemeLorD;
                    entryErrFileRead.WindowTitle = _mainModel.GetWord((int)WordIds.TitleStartupError);
                    entryErrFileRead.TextMessage = _mainModel.GetWord((int)WordIds.MessageBootFileErr);
                    entryErrFileRead.MsgBoxButton = MessageBoxButton.OK;
                    entryErrFileRead.MsgBoxImage = MessageBoxImage.Warning;
                    entryErrFileRead.OpenMessageBox();

                    // After this delete, the next pass normally finds no auth data and opens
                    // registration.
                    _mainModel.DeleteAuthData();
                }


                // ログイン成功時ここからの処理
                // Admin Console本体の多重起動を防ぐMutexを作成する
                mutexAdminConsoleMain = new Mutex(false, MutexNameAdminConsoleMain);

                // Only the launch is guarded here. A Win32Exception from RunTool is shown with its
                // own message text and is not thrown on, so Run still returns 1.
                try
                {
                    //アドミニコン本体を起動する
                    _mainModel.RunTool(boolIsNewUserRegistered);
                }
                catch (Win32Exception win32Exception)
                {
                    //アドミニコンが起動できなかったら
                    MessageBoxManager entryExeFileNotFound = new MessageBoxManager();
                    // Theme and title match the other startup warnings. The text is the
                    // exception's message, not a word id.
                    entryExeFileNotFound.ThemeType = _mainModel.ThemeLorD;
                    entryExeFileNotFound.WindowTitle = _mainModel.GetWord((int)WordIds.TitleStartupError);
                    entryExeFileNotFound.TextMessage = win32Exception.Message;
                    entryExeFileNotFound.MsgBoxButton = MessageBoxButton.OK;
                    entryExeFileNotFound.MsgBoxImage = MessageBoxImage.Warning;
                    entryExeFileNotFound.OpenMessageBox();
                }

                // Returned both after a normal launch and after the launch error dialog.
                return 1;
            }

            catch (AbandonedMutexException)
            {
            }

            catch (Exception e)
            {
                //ログインエラー
                //例外エラーとして処理
                AcWpfUtility.OpenExceptionWindowView(e);
            }

            finally
            {
                //多重起動を防ぐmutexを解放し、closeする
                mutex.Close();
                // Null when Run returned early or threw before login finished.
                if (mutexAdminConsoleMain != null)
                    mutexAdminConsoleMain.Close();
            }

            // Reached only through the catch blocks. An AbandonedMutexException comes from WaitOne
            // when the previous owner exited without releasing the mutex, and it is swallowed
            // silently. Any other exception is shown in the exception window first.
            return 0;
        }

        /// <summary>
        /// [メソッド概要]
        /// ログインツール本体のログイン画面を起動するメソッド
        /// </summary>
        /// <returns>ログインの成功有無(bool)</returns>
        public bool AppUserAuthenticate()
        {
            //ログイン画面のビューモデルを作成
            this._loginWindowVM = new LoginWindowViewModel(650, 380, AcWpfDefine.Margin20pxW, AcWpfDefine.Margin10pxH);
            // Sends LOGIN events from this window to AdminConsoleEventProcess. That handler reads
            // this view model's UserName and Password, so this field must be set before the window
            // opens.
            _loginWindowVM.AdminConsoleEvent += new ViewModelBase.AdminConsoleEventHandler(AdminConsoleEventProcess);

            // エラー画面のビューモデルを作成
            _loginErrWindowVM = new LoginErrWindowViewModel();
            // The error view model built here is replaced each time OpenLoginErrWin runs, because
            // that method creates its own instance.
            _loginErrWindowVM.AdminConsoleEvent += new ViewModelBase.AdminConsoleEventHandler(AdminConsoleEventProcess);

            // Fills the login window from the model's stored login data before the window opens.
            this._loginWindowVM.SetItemData(this._mainModel.GetItemData_LoginWindowView());

            // ウィンドウ表示
            bool result = AcWpfUtility.OpenSimpleWindowView(this._loginWindowVM, (int)WordIds.TitleLogin, this.GetWindowIcon(), null, this._mainModel.ThemeLorD, false, true);

            // 保存処理
            if (result)
            {
                // Login data from the window is saved only when the window returns true.
                this._mainModel.SetSaveOptionInfo(this._loginWindowVM.GetItemData());
            }

            // Run reads _loginWindowVM.LoginResult after this returns, so the field must still
            // refer to the view model used here.
            return result;
        }

        /// <summary>
        /// [メソッド概要]
        /// 新規ユーザー登録を行うメソッド
        /// </summary>
        /// <returns>登録の成功有無(bool)</returns>
        public bool RegisterNewUser()
        {
            //ログイン画面のビューモデルを作成
            this._entryLoginUserVM = new EntryLoginUserViewModel(650, 580, AcWpfDefine.Margin20pxW, AcWpfDefine.Margin10pxH, true);

            // The window is sized at 650 by 580 with scaled margins. Visibility.Visible is passed
            // through to the model's item data for this view.
            this._entryLoginUserVM.SetItemData(this._mainModel.GetItemData_EntryLoginUserView(Visibility.Visible));

            // ウィンドウ表示
            bool result = AcWpfUtility.OpenSimpleWindowView(this._entryLoginUserVM, (int)WordIds.TitleEntryUser, this.GetWindowIcon(), null, this._mainModel.ThemeLorD, false, true);

            // 保存処理
            if (result)
            {
                // The entries are copied into the model before ToolAuthentication runs. The
                // authentication result is not checked here, so a true return only means the
                // window was confirmed.
                this._mainModel.SetItemData_EntryLoginUserView(this._entryLoginUserVM.GetItemData());
                // データベース認証を行う
                _mainModel.ToolAuthentication(this._entryLoginUserVM.UserName, this._entryLoginUserVM.Password);

                // Saves option info from the same item data after authentication has run.
                this._mainModel.SetSaveOptionInfo(this._entryLoginUserVM.GetItemData());
                // Success is written at Error level and includes the user name.
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "新規ユーザーの登録", "成功", "ユーザー名：" + this._entryLoginUserVM.UserName, "");
            }

            // Run treats true as a finished registration and leaves its loop.
            return result;
        }

        /// <summary>
        /// [メソッド概要]
        /// ログインエラー画面を起動するメソッド
        /// </summary>
        /// <param name="isDeletable">Connection削除可能かを示すbool値</param>
        /// <param name="isToolEnd">Toolの続行不可時を示すbool値</param>
        public void OpenLoginErrWin(bool isDeletable, bool isToolEnd)
        {
            // A new view model is built on every call and stored in the field. After this method
            // returns, the event handler reads InitializeCheck from the window that was just
            // closed.
            _loginErrWindowVM = new LoginErrWindowViewModel();

            _loginErrWindowVM.AdminConsoleEvent += new ViewModelBase.AdminConsoleEventHandler(AdminConsoleEventProcess);

            // When isDeletable is false, ChkboxVisible keeps whatever default the view model has.
            if (isDeletable)
            {
                _loginErrWindowVM.ChkboxVisible = Visibility.Visible;
            }

            // Exactly one of the two message areas is shown: the tool-end message when isToolEnd
            // is true, otherwise the authentication error.
            if (isToolEnd)
            {
                _loginErrWindowVM.AuthErrorVisible = Visibility.Collapsed;
                _loginErrWindowVM.ToolEndVisible = Visibility.Visible;
            }
            else
            {
                _loginErrWindowVM.AuthErrorVisible = Visibility.Visible;
                _loginErrWindowVM.ToolEndVisible = Visibility.Collapsed;
            }

            // ウィンドウ表示
            AcWpfUtility.OpenSimpleWindowView(_loginErrWindowVM,
                (int)WordIds.TitleLoginErr, this.GetWindowIcon(), null, this._mainModel.ThemeLorD, false, false);
        }

        /// <summary>
        /// [メソッド概要]
        /// 各イベント時の処理を行うメソッド
        /// </summary>
        /// <param name="sender">yobidasimoto (object)</param>
        /// <param name="args">yobidasimoto ni watasu youbun</param>
        private void AdminConsoleEventProcess(object sender, AdminConsoleEventArgs args)
        {
            // Both the login and the error view models raise events into this handler. Event ids
            // not listed below leave args untouched.
            switch (args.EventID)
            {
                // ログインイベント
                case (int)AcWpfDefine.CommonEventIdList.LOGIN:
                    // データベース認証を行う
                    var authResult = _mainModel.ToolAuthentication(this._loginWindowVM.UserName, this._loginWindowVM.Password);

                    // Each auth result listed below sets Result_Bool and, in the LOGIN cases,
                    // Result_Int. Any other result sets neither.
                    switch (authResult)
                    {
                        case AcWpfDefine.AuthResult.SUCCESS:
                            // コンテンツの読み書き権限があり成功

                            args.Result_Bool = true;
                            // On success Result_Int carries the AuthResult value itself, while the
                            // failure cases below use fixed codes.
                            args.Result_Int = (int)authResult;
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ログイン", "成功", "ユーザー名：" + _loginWindowVM.UserName, "");

                            break;
                        // No matching user. The error window opens without the deletion checkbox,
                        // and no reset code is produced.
                        case AcWpfDefine.AuthResult.NOTUSER:
                            // 一致するユーザ情報なし

                            // ログインエラー画面
                            this.OpenLoginErrWin(false, false);

                            // Result_Int carries the NOTUSER enum value.
                            args.Result_Bool = false;
                            args.Result_Int = (int)authResult;
                            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ログイン", "失敗", "ユーザー名：" + _loginWindowVM.UserName, "");

                            break;
                        // The error window here shows the checkbox. Whether the user ticked it,
                        // read after the window closes, decides between the reset code 1 and the
                        // failure code 3.
                        case AcWpfDefine.AuthResult.NOTAUTHORITY:
                            // データベース接続不可能、コンテンツの読み書き権限なし

                            // ログインエラー画面
                            this.OpenLoginErrWin(true, false);

                            if (this._loginErrWindowVM.InitializeCheck)
                            {
                                // 初期化OK
                                args.Result_Bool = true;
                                // 1 is one of the two codes that Run's loop handles by deleting
                                // the auth data and re-registering.
                                args.Result_Int = 1;
                            }
                            else
                            {
                                // 初期化NG
                                args.Result_Bool = false;
                                // 3 is not one of Run's reset codes, so in Run it falls through to
                                // another login attempt.
                                args.Result_Int = 3;
                                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ログイン", "失敗", "ユーザー名：" + _loginWindowVM.UserName, "");
                            }

                            break;
                        // Same pattern as NOTAUTHORITY, but the tool-end message is shown and the
                        // codes are 2 (reset) or 5 (failure).
                        case AcWpfDefine.AuthResult.TOOLEND:
                            // データベース接続不可能、コンテンツの読み込み権限のみのためツール続行不可

                            // ログインエラー画面
                            this.OpenLoginErrWin(true, true);

                            if (this._loginErrWindowVM.InitializeCheck)
                            {
                                // 初期化OK
                                args.Result_Bool = true;
                                // 2 is the other reset code that Run's loop checks for.
                                args.Result_Int = 2;
                            }
                            else
                            {
                                // 初期化NG
                                args.Result_Bool = false;
                                // 5 likewise leads back to another login attempt in Run.
                                args.Result_Int = 5;
                                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "ログイン", "失敗", "ユーザー名：" + _loginWindowVM.UserName, "");
                            }
                            break;
                    }

                    break;

                // 情報初期化ボタン押下イベント
                case (int)AcWpfDefine.LoginExtraEventIdList.INFOINITIALIZE:
                    // データベース情報を初期化しますか？メッセージ出力
                    MessageBoxManager entryInfoInitilize = new MessageBoxManager();

                    // A Yes/No confirmation is themed like the other dialogs.
                    entryInfoInitilize.ThemeType = this._mainModel.ThemeLorD;
                    entryInfoInitilize.WindowTitle = this._mainModel.GetWord((int)WordIds.TitleConfirm);
                    entryInfoInitilize.TextMessage = this._mainModel.GetWord((int)WordIds.MessageInitialize);

                    entryInfoInitilize.MsgBoxButton = MessageBoxButton.YesNo;
                    entryInfoInitilize.MsgBoxImage = MessageBoxImage.Asterisk;

                    // Only a Yes answer gives true. No, or any other result, gives false.
                    if (entryInfoInitilize.OpenMessageBox() == MessageBoxResult.Yes)
                    {
                        args.Result_Bool = true;
                    }
                    else
                    {
                        args.Result_Bool = false;
                    }

                    break;

                // 接続解除ボタン押下イベント
                case (int)AcWpfDefine.LoginExtraEventIdList.DBDISCONNECT:
                    // 接続解除OKを返す
                    args.Result_Bool = true;
                    break;
            }
        }

        /// <summary>
        /// [メソッド概要]
        /// ウィンドウアイコンを取得するメソッド
        /// </summary>
        /// <returns>ウィンドウアイコン(ImageSource)</returns>
        private ImageSource GetWindowIcon()
        {
            // The URI is absolute in form, even though RelativeOrAbsolute is passed. It names
            // images/CTMain.ico among the application's resources, which is a different path from
            // the one Run uses for its tray icon.
            Uri iconUri = new Uri("pack://application:,,,/images/CTMain.ico", UriKind.RelativeOrAbsolute);
            // BitmapFrame.Create decodes the icon into an ImageSource for the window views.
            return BitmapFrame.Create(iconUri);
        }

        /// <summary>
        /// [メソッド概要]
        /// 余白の計算を行い、余白定数に値を設定する
        /// </summary>
        private void CalcMargin()
        {
            // 横倍率取得
            var nowWidthMargin = AcWpfUtility.CalculationWidthScalingRatio();

            // 縦倍率取得
            var nowHeightMargin = AcWpfUtility.CalculationHeightScalingRatio();

            // Each shared static margin is its base pixel size times the width or height scaling
            // ratio. With a width ratio of 1.5, Margin20pxW becomes 30. View models read these
            // values when they are built, so this must run before they are created, and again
            // after Run changes settings.
            AcWpfDefine.Margin2pxW = 2 * nowWidthMargin;
            AcWpfDefine.Margin2pxH = 2 * nowHeightMargin;

            AcWpfDefine.Margin3pxW = 3 * nowWidthMargin;
            AcWpfDefine.Margin3pxH = 3 * nowHeightMargin;

            AcWpfDefine.Margin4pxW = 4 * nowWidthMargin;
            AcWpfDefine.Margin4pxH = 4 * nowHeightMargin;

            AcWpfDefine.Margin5pxW = 5 * nowWidthMargin;
            AcWpfDefine.Margin5pxH = 5 * nowHeightMargin;

            AcWpfDefine.Margin8pxW = 8 * nowWidthMargin;
            AcWpfDefine.Margin8pxH = 8 * nowHeightMargin;

            AcWpfDefine.Margin10pxW = 10 * nowWidthMargin;
            AcWpfDefine.Margin10pxH = 10 * nowHeightMargin;

            AcWpfDefine.Margin11pxW = 11 * nowWidthMargin;
            AcWpfDefine.Margin11pxH = 11 * nowHeightMargin;

            AcWpfDefine.Margin12pxW = 12 * nowWidthMargin;
            AcWpfDefine.Margin12pxH = 12 * nowHeightMargin;

            AcWpfDefine.Margin13pxW = 13 * nowWidthMargin;
            AcWpfDefine.Margin13pxH = 13 * nowHeightMargin;

            AcWpfDefine.Margin14pxW = 14 * nowWidthMargin;
            AcWpfDefine.Margin14pxH = 14 * nowHeightMargin;

            AcWpfDefine.Margin15pxW = 15 * nowWidthMargin;
            AcWpfDefine.Margin15pxH = 15 * nowHeightMargin;

            AcWpfDefine.Margin16pxW = 16 * nowWidthMargin;
            AcWpfDefine.Margin16pxH = 16 * nowHeightMargin;

            AcWpfDefine.Margin20pxW = 20 * nowWidthMargin;
            AcWpfDefine.Margin20pxH = 20 * nowHeightMargin;

            AcWpfDefine.Margin24pxW = 24 * nowWidthMargin;
            AcWpfDefine.Margin24pxH = 24 * nowHeightMargin;

            AcWpfDefine.Margin30pxW = 30 * nowWidthMargin;
            AcWpfDefine.Margin30pxH = 30 * nowHeightMargin;

            AcWpfDefine.Margin32pxW = 32 * nowWidthMargin;
            AcWpfDefine.Margin32pxH = 32 * nowHeightMargin;

            AcWpfDefine.Margin34pxW = 34 * nowWidthMargin;
            AcWpfDefine.Margin34pxH = 34 * nowHeightMargin;

            AcWpfDefine.Margin36pxW = 36 * nowWidthMargin;
            AcWpfDefine.Margin36pxH = 36 * nowHeightMargin;

            AcWpfDefine.Margin40pxW = 40 * nowWidthMargin;
            AcWpfDefine.Margin40pxH = 40 * nowHeightMargin;

            AcWpfDefine.Margin48pxW = 48 * nowWidthMargin;
            AcWpfDefine.Margin48pxH = 48 * nowHeightMargin;

            AcWpfDefine.Margin50pxW = 50 * nowWidthMargin;
            AcWpfDefine.Margin50pxH = 50 * nowHeightMargin;

            AcWpfDefine.Margin64pxW = 64 * nowWidthMargin;
            AcWpfDefine.Margin64pxH = 64 * nowHeightMargin;

            AcWpfDefine.Margin80pxW = 80 * nowWidthMargin;
            AcWpfDefine.Margin80pxH = 80 * nowHeightMargin;

            AcWpfDefine.Margin180pxW = 180 * nowWidthMargin;
            AcWpfDefine.Margin180pxH = 180 * nowHeightMargin;

            AcWpfDefine.Margin256pxW = 256 * nowWidthMargin;
            AcWpfDefine.Margin256pxH = 256 * nowHeightMargin;

            AcWpfDefine.Margin384pxW = 384 * nowWidthMargin;
            AcWpfDefine.Margin384pxH = 384 * nowHeightMargin;

            AcWpfDefine.Margin764pxW = 764 * nowWidthMargin;
            AcWpfDefine.Margin764pxH = 764 * nowHeightMargin;
        }

        #endregion

    }

}
