/*
 * Backs the login screens. It loads and saves user options and stored credentials, checks entered
 * credentials, and applies language, font size, log and colour theme settings to shared
 * application state. After login it starts a separate executable. Views exchange values with it as
 * lists of ViewItemData keyed by numeric ItemID: the Get methods build those lists from the
 * options, and the Set methods write them back and persist them. Credentials reach both the
 * authentication manager and the auth data object, either from SetItemData_EntryLoginUserView or
 * from LoadAuthData, and RunTool later reads them from the auth data object. LoadOption should run
 * before SetupWordEnvironment, because the font size it applies comes from the loaded options.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Security.Principal;
using System.Windows;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using static Lorvolin.Bus.AdminConsole.AcWpfControl.AcWpfDefine;

namespace Lorvolin.Bus.AdminConsole.Login
{
    public class MainModel
    {
        /// <summary>
        /// Filled by LoadOption and changed by SetSaveOptionInfo. OptionData returns this same
        /// instance, so callers see those changes in place.
        /// </summary>
        private OptionDataClass _optionData;
        /// <summary>
        /// Holds the encoded user and password that CheckAuthentication compares against.
        /// SetItemData_EntryLoginUserView and LoadAuthData keep it in step with _authData, and
        /// DeleteAuthData replaces it with a fresh instance.
        /// </summary>
        private AuthenticateManager _authMgr;
        /// <summary>
        /// Encoded credentials that are saved to and loaded from the app data path, and that
        /// RunTool passes on the command line of the process it starts.
        /// </summary>
        private AuthenticationDataClass _authData;
        /// <summary>
        /// Number of failed ToolAuthentication calls. A success does not reset it; apart from the
        /// constructor, only DeleteAuthData sets it back to zero.
        /// </summary>
        private int _authCnt;

        /// <summary>
        /// Reads the shared instance on every access, so it follows the object that
        /// SetupWordEnvironment replaces.
        /// </summary>
        private WordingCtrl WordCtrl
        {
            get
            {
                return SharedInstance.Wording;
            }
        }
        public OptionDataClass OptionData
        {
            get
            {
                return _optionData;
            }
        }
        /// <summary>
        /// Set by ChangeTheme to the dark or light base theme and then passed to Theme.Create.
        /// </summary>
        public IBaseTheme ThemeLorD { get; set; }

        /// <summary>
        /// Creates the options, the manager and the auth data with their default state. It also
        /// creates the shared log control, which InitOptionSetting later reconfigures.
        /// </summary>
        public MainModel()
        {
            _optionData = new OptionDataClass();

            // 認証管理クラス
            _authMgr = new AuthenticateManager();
            // 認証情報（暗号化済み）
            _authData = new AuthenticationDataClass();
            _authCnt = 0;

            // ログ管理設定および設定ファイル出力
            SharedInstance.AppLog = new AppLogCtrl(null, true);
            // Runs the log setup right away so logging works before any options are read.
            // InitOptionSetting runs it again after changing the output flags.
            SharedInstance.AppLog.InitialSettintLog();
        }

        /// <summary>
        /// View情報の指定型変換 (LoginWindowView)
        /// </summary>
        /// <returns></returns>
        public List<ViewItemData> GetItemData_LoginWindowView()
        {
            // The IDs 5 and 6 used here are the same ones SetSaveOptionInfo reads back, so a view
            // can return this list unchanged.
            var List = new List<ViewItemData>();

            // 自動アップデート
            var items = new ViewItemData();
            items.ItemID = 5;
            // A null option is reported as false; otherwise the stored value is used.
            items.Value = OptionData.VersionUpCheck != null ? OptionData.VersionUpCheck : false;
            List.Add(items);

            // 匿名データ送信
            items = new ViewItemData();
            items.ItemID = 6;
            // True only when the option is set and true. Both null and false give false.
            items.Value = OptionData.SendAnonData != null && OptionData.SendAnonData.Value ? true : false;
            List.Add(items);

            return List;
        }

        /// <summary>
        /// View情報の指定型変換 (EntryLoginUserView)
        /// </summary>
        /// <returns></returns>
        public List<ViewItemData> GetItemData_EntryLoginUserView(Visibility btnLoginVisible)
        {
            // Uses IDs 9 and 10 for the same two options, which SetSaveOptionInfo maps to the same
            // fields as 5 and 6. It also adds ID 11, which no Set method in this class reads.
            var List = new List<ViewItemData>();

            // 自動アップデート
            var items = new ViewItemData();
            items.ItemID = 9;
            items.Value = OptionData.VersionUpCheck != null ? OptionData.VersionUpCheck : false;
            List.Add(items);

            // 匿名データ送信
            items = new ViewItemData();
            items.ItemID = 10;
            items.Value = OptionData.SendAnonData != null && OptionData.SendAnonData.Value ? true : false;
            List.Add(items);

            // 登録ボタン
            items = new ViewItemData();
            items.ItemID = 11;
            // This Value holds a Visibility rather than a bool, unlike the other two items.
            items.Value = btnLoginVisible;
            List.Add(items);

            return List;
        }

        /// <summary>
        /// View情報の指定型変換 (EntryLoginUserView)
        /// </summary>
        /// <param name="List"></param>
        public void SetItemData_EntryLoginUserView(List<ViewItemData> List)
        {
            // Only IDs 7 and 8 are handled and any other ID is skipped. The casts expect a string
            // for 7 and a SecureString for 8, and throw InvalidCastException for other types.
            foreach (var item in List)
            {
                switch (item.ItemID)
                {
                    case 7: // ユーザー名
                        // The encoded value goes to both objects: _authData for saving and passing
                        // to RunTool, and the manager for later checks.
                        var user = _authMgr.EncodeUserPass((string)item.Value);
                        _authData.TORVEZA.User = user;
                        _authMgr.ToolUser = user;
                        break;
                    case 8: // パスワード
                        // The SecureString is converted to a plain string first, because
                        // EncodeUserPass takes a string.
                        var pass = _authMgr.EncodeUserPass(((SecureString)item.Value).ConvertToString());
                        _authData.TORVEZA.Password = pass;
                        _authMgr.ToolPass = pass;
                        break;
                }
            }

            // Runs after the loop whatever the list contains, so a list without ID 7 or 8 still
            // rewrites the file with the values already held.
            SaveAuthData();
        }

        /// <summary>
        /// ログインユーザ存在チェック
        /// </summary>
        /// <param name="user">ユーザ</param>
        /// <param name="pass">パスワード</param>
        /// <returns>認証結果</returns>
        public AcWpfDefine.AuthResult ToolAuthentication(string user, SecureString pass)
        {
            // A success returns at once and leaves the failure count unchanged. Each failure
            // raises the count before it is classified.
            if (_authMgr.CheckAuthentication(user, pass.ConvertToString()))
            {
                return AcWpfDefine.AuthResult.AuthOK;
            }
            else
            {
                _authCnt ++;

                // The larger threshold is tested first so counts of 10 and above do not land in
                // the ≥3 branch. Example: failures 1–2 give AuthFailure, 3–9 give AuthFailure3th,
                // and 10 onward give AuthFailure10th.
                if (_authCnt >= 10)
                {
                    return AcWpfDefine.AuthResult.AuthFailure10th;
                }
                else if (_authCnt >= 3)
                {
                    return AcWpfDefine.AuthResult.AuthFailure3th;
                }
                else
                {
                    return AcWpfDefine.AuthResult.AuthFailure;
                }
            }
        }

        /// <summary>
        /// ツール実行
        /// </summary>
        public void RunTool(bool isNewUser = false)
        {
            // プロセスの中に"MobileNotification"と指定された名前があるかどうかをチェックする
            Process[] ps = Process.GetProcessesByName("MobileNotification");

            // "MobileNotification"が実行されていないとき
            if (ps == null || ps.Length == 0)
            {
                // "MobileNotification"を探す
                var execPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MobileNotification.exe");

                // Reached only when no process with that name is running; otherwise RunTool does
                // nothing. If the current token is in the Administrators role, the process is
                // started directly. Otherwise it is started through the shell with the "runas"
                // verb, which asks Windows for elevation. If the user declines, Process.Start
                // throws Win32Exception, which propagates to the caller.
                if ((new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator))
                {
                    var security = new ProcessStartInfo();
                    // 作業ディレクトリ設定
                    security.WorkingDirectory = Environment.CurrentDirectory;
                    security.FileName = execPath;
                    // The arguments are the encoded user, the encoded password and "1" or "0" for
                    // isNewUser, separated by single spaces. Example: isNewUser true gives "<user>
                    // <pass> 1".
                    security.Arguments = _authData.TORVEZA.User + " " + _authData.TORVEZA.Password + " " + (isNewUser? "1" : "0");
                    // アプリケーション起動
                    Process.Start(security);
                }
                else
                {
                    var security = new ProcessStartInfo();
                    // The "runas" verb only takes effect when the start goes through the shell, so
                    // this flag is needed in this branch.
                    security.UseShellExecute = true;
                    // 作業ディレクトリ設定
                    security.WorkingDirectory = Environment.CurrentDirectory;
                    security.FileName = execPath;
                    security.Arguments = _authData.TORVEZA.User + " " + _authData.TORVEZA.Password + " " + (isNewUser? "1" : "0");
                    security.Verb = "runas";
                    Process.Start(security);
                }
            }
        }

        /// <summary>
        /// ログイン情報有無の確認
        /// </summary>
        /// <returns></returns>
        public bool IsExistsAuthData()
        {
            // Checks only that the file exists; its contents are not read until LoadAuthData.
            if (!_authData.ExistFile(SharedInstance.AppDataPath))
            {
                return false;// ログイン情報なし
            }
            return true;// ログイン情報あり
        }

        /// <summary>
        /// ログイン情報読み込み
        /// </summary>
        public bool LoadAuthData()
        {
            // Only on a successful load are the stored encoded values copied into the manager. On
            // failure the manager keeps whatever it held before.
            if (_authData.Load(SharedInstance.AppDataPath))
            {
                _authMgr.ToolUser = _authData.TORVEZA.User;
                _authMgr.ToolPass = _authData.TORVEZA.Password;
                return true;
            }

            return false;
        }

        /// <summary>
        /// ログイン情報保存
        /// </summary>
        public void SaveAuthData()
        {
            // Writes whatever _authData holds at the moment, whether from the last
            // SetItemData_EntryLoginUserView or LoadAuthData call or its initial state.
            _authData.Save(SharedInstance.AppDataPath);
        }

        /// <summary>
        /// ログイン情報削除
        /// </summary>
        public void DeleteAuthData()
        {
            // The file is removed first, then both objects and the failure count are reset. Later
            // checks and launches therefore use fresh objects rather than the deleted values.
            _authData.DeleteFile(SharedInstance.AppDataPath);

            // メンバ変数初期化
            _authMgr = new AuthenticateManager();
            _authData = new AuthenticationDataClass();
            _authCnt = 0;
        }

        /// <summary>
        /// Word情報を取得する.
        /// </summary>
        /// <param name="wordID">WordID（int）：ワードID</param>
        /// <returns>Word情報（string）：対象のWord</returns>
        public string GetWord(int wordID)
        {
            // Looks up the ID in the shared wording instance, so the result is in the language
            // last loaded by SetupWordEnvironment.
            return WordCtrl.GetWord(wordID);
        }

        /// <summary>
        /// Word Environment設定
        /// </summary>
        /// <param name="langId">LanguageID</param>
        public void SetupWordEnvironment(int langId)
        {
            // 語句管理クラスのインスタンス生成（シングルトン管理）
            SharedInstance.Wording = new WordingCtrl();
            // langId is cast to the enum without a range check, and the same int is also passed to
            // LoadFile.
            SharedInstance.Language = (WordingCtrl.LanguageType)langId;

            // The three word files are all read from the data path and passed in this order.
            string[] csvFiles = new string[] { Path.Combine(SharedInstance.DataPath, "words_TORVEZA.csv"),
                Path.Combine(SharedInstance.DataPath, "words_MNT.csv"),
                Path.Combine(SharedInstance.DataPath, "words_Common.csv")};
            WordCtrl.LoadFile(langId, csvFiles);

            // The standard font face name is read from the loaded word tables, so it can differ by
            // language.
            SharedInstance.StdFontFaceName = WordCtrl.GetWord(11000000);

            // フォントのサイズ変更
            SharedInstance.FontSize14px = SharedInstance.FontSizeDefault; // from the default each time, so a re-setup does not compound
            // A null FontSizeType is treated as 1, which leaves the default size. A value of 2
            // scales it by 1.25 and 0 scales it by 0.75; any other value also leaves it unchanged.
            // Example: a default of 14 becomes 17.5 with type 2 and 10.5 with type 0.
            switch (_optionData.FontSizeType ?? 1)
            {
                case 2:
                    SharedInstance.FontSize14px = (float)(SharedInstance.FontSize14px * 1.25);
                    break;
                case 0:
                    SharedInstance.FontSize14px = (float)(SharedInstance.FontSize14px * 0.75);
                    break;
            }
            // Each other size keeps a fixed offset from the scaled base. Example: a base of 17.5
            // gives 23.5, 16.5, 19.5, 21.5 and 15.5 in the order assigned.
            SharedInstance.FontSize20px = SharedInstance.FontSize14px + 6;
            SharedInstance.FontSize13px = SharedInstance.FontSize14px - 1;
            SharedInstance.FontSize16px = SharedInstance.FontSize14px + 2;
            SharedInstance.FontSize18px = SharedInstance.FontSize14px + 4;
            SharedInstance.FontSize12px = SharedInstance.FontSize14px - 2;
        }

        /// <summary>
        /// オプション情報を反映させる.
        /// </summary>
        public void InitOptionSetting()
        {
            // ログ関連の設定
            SharedInstance.EnableLog = _optionData.Log?.Logging == null || _optionData.Log.Logging == 1;
            // Information, Error, Warning and Critical output are on when the Log section or the
            // flag is missing, and otherwise only when the flag is 1. Verbose is on only when the
            // flag is exactly 1. The D flag is always off.
            SharedInstance.AppLog.Output_I = _optionData.Log?.Information == null || _optionData.Log.Information == 1;
            SharedInstance.AppLog.Output_V = _optionData.Log?.Verbose == 1;
            SharedInstance.AppLog.Output_E = _optionData.Log?.Error == null || _optionData.Log.Error == 1;
            SharedInstance.AppLog.Output_W = _optionData.Log?.Warning == null || _optionData.Log.Warning == 1;
            SharedInstance.AppLog.Output_C = _optionData.Log?.Critical == null || _optionData.Log.Critical == 1;
            SharedInstance.AppLog.Output_D = false;

            // A missing Log section or LogMaxCnt gives 90.
            var LocCnt = _optionData.Log?.LogMaxCnt == null ? 90 : ((int)_optionData.Log.LogMaxCnt);
            SharedInstance.AppLog.LocCnt = LocCnt;

            // ログ管理設定および設定ファイル出力
            SharedInstance.AppLog.InitialSettintLog();
        }

        /// <summary>
        /// オプション情報を読み込む.
        /// </summary>
        /// <param name="errMessage">オプション情報読み込みエラー時のエラーメッセージ（ref string）</param>
        /// <returns>オプション情報読み込みの成功、失敗（bool）：true=成功、false=失敗</returns>
        public bool LoadOption(ref string errMessage)
        {
            // Three cases. If the user file exists in the app data path it is loaded; if loading
            // fails, the copy in the data path is loaded instead, an error message is built and
            // false is returned. If only the data path copy exists, it is loaded and saved to the
            // app data path. If neither exists, the in-memory defaults are saved there.
            var ret = true;

            if (OptionData.IsExistFile(SharedInstance.AppDataPath))
            {
                // Saverデータフォルダ内に存在する場合
                if (!_optionData.Load(SharedInstance.AppDataPath))
                {
                    // UserOption.xmlが書き換えられた場合はDefault.xmlを読み込む
                    OptionData.Load(SharedInstance.DataPath);
                    // The message is the file name, a newline, then the error text from the failed
                    // load.
                    errMessage = String.Format("{0}\n{1}", OptionDataClass.FILENAME, _optionData.ErrMessage);
                    ret = false;
                }
            }
            else if (OptionData.IsExistFile(SharedInstance.DataPath))
            {
                // UserOption.xmlが存在せず、Default.xmlが存在する場合はDefault.xmlを読み込んでUserOption.xmlに保存
                OptionData.Load(SharedInstance.DataPath); // Default.xmlを読み込む
                // Saving the copy means the next start takes the first branch and reads the user
                // file.
                OptionData.Save(SharedInstance.AppDataPath); // UserOption.xmlに初期設定を保存
            }
            else
            {
                // 念のため初期値を設定
                OptionData.Save(SharedInstance.AppDataPath); // UserOption.xmlに初期設定を保存
            }

            // オプション情報を反映する
            if (ret)
            {
                // Runs only on success. After a failed load the log keeps the settings made in the
                // constructor, even though fallback values were loaded.
                InitOptionSetting();
            }

            return ret;
        }

        public void SetSaveOptionInfo(List<ViewItemData> itemDataList)
        {
            // IDs 5 and 9 both set VersionUpCheck, and 6 and 10 both set SendAnonData, because the
            // two views use different IDs. Other IDs, including 11, are skipped. The bool casts
            // throw if Value is not a bool, and the options are saved once after the loop.
            foreach (var item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case 9:
                        // 自動アップデート
                        OptionData.VersionUpCheck = (bool)item.Value;
                        break;
                    case 10:
                        // 匿名データ送信
                        OptionData.SendAnonData = (bool)item.Value;
                        break;
                    case 5:
                        // 自動アップデート
                        OptionData.VersionUpCheck = (bool)item.Value;
                        break;
                    case 6:
                        // 匿名データ送信
                        OptionData.SendAnonData = (bool)item.Value;
                        break;
                }
            }
            OptionData.Save(SharedInstance.AppDataPath);
        }

        /// <summary>
        /// A themeColor of 1 selects dark and any other value selects light. Each branch replaces
        /// the brushes under fixed keys in the application resources, then the MaterialDesign
        /// palette and the MahApps app theme are switched. Application.Current must exist when this
        /// is called.
        /// </summary>
        public void ChangeTheme(int themeColor)
        {
            // Both branches assign it again, so this reset only matters if an exception occurs
            // before they do.
            ThemeLorD = null;

            // タイトルバーカラー
            string baseTheme = string.Empty;
            // アクセントテーマカラー
            var color = (Color)ColorConverter.ConvertFromString("#0141C0");

            if (themeColor == 1)
            {
                //ダークモード
                ThemeLorD = Theme.Dark;
                // Passed by name to the MahApps ThemeManager at the end, so it must match a base
                // theme name that ThemeManager knows.
                baseTheme = "BaseDark";
                // In each branch the accent colour is the same value as the title bar brush set
                // below.
                color = (Color)ColorConverter.ConvertFromString("#4FC3F7"); // セカンダリーアクセント色
                // タイトルバー色テキスト
                var brustitletext = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                // Both branches write the same 19 resource keys, so switching themes replaces
                // every entry instead of leaving values from the previous theme. Lookups are by
                // string, so the keys must be kept exactly as spelled here.
                Application.Current.Resources["TitleForeGroundBase"] = brustitletext;

                // タイトルバー色
                var WindowTitleColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));
                Application.Current.Resources["WindowTitleColorBrush"] = WindowTitleColor;

                // カード背景色
                SolidColorBrush CardBase = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));
                Application.Current.Resources["CardBaseBrush"] = CardBase;
                SolidColorBrush Card = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#424242"));
                Application.Current.Resources["CardBackground"] = Card;

                // テキスト選択の背景色
                SolidColorBrush Selection = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#757575"));
                Application.Current.Resources["SelectionBackGroundBase"] = Selection;

                // テキスト色
                SolidColorBrush textSolid = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["ForeColorBase"] = textSolid;

                // メインコンテンツ背景色
                SolidColorBrush MainBackcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#303030"));
                Application.Current.Resources["MainContentBackcolorBase"] = MainBackcolor;

                SolidColorBrush SubBackcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#151515"));
                Application.Current.Resources["SubContentBackcolorBase"] = SubBackcolor;

                // ナビゲーションバー色
                SolidColorBrush NavigationBarBackcoler = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#151515"));
                Application.Current.Resources["NavigationBarBackcolerBase"] = NavigationBarBackcoler;

                // ナビゲーションバー　選択時アイテム前景色
                // ナビゲーションバー　選択時アイコン前景色
                var NaviSelectForeGround = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));
                Application.Current.Resources["NaviSelectForeGroundBase"] = NaviSelectForeGround;

                // ナビゲーションバー　選択時アイテム背景色
                SolidColorBrush NaviHoverBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#646464"));
                Application.Current.Resources["NaviHoverBackgroundBase"] = NaviHoverBackground;

                // アイコンの色
                var NaviEnableForeGround = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["IconColorBase"] = NaviEnableForeGround;

                // フライアウト色
                var icomcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["IconColorBase2"] = icomcolor;
                var popback = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#EEEEEE"));
                Application.Current.Resources["FlyoutBackGroundBase"] = popback;
                var popitemback = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CDCDCD"));
                Application.Current.Resources["FlyoutItemBackGroudBase"] = popitemback;
                var popcolortext = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["FlyoutForeGroudBase"] = popcolortext;

                var popcolorbutton = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));
                Application.Current.Resources["FlyoutButtonBase"] = popcolorbutton;

                // 入力チェック色
                var ValidateErrWord = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#CF6679"));
                Application.Current.Resources["ValidateErrWordBase"] = ValidateErrWord;

                // オプション画面背景色
                var OptionBackColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#212121"));
                Application.Current.Resources["OptionBackColorBase"] = OptionBackColor;

            }
            else
            {
                //ライトモード
                ThemeLorD = Theme.Light;
                // The light branch uses the same name format as the dark branch, with its own
                // suffix.
                baseTheme = "BaseLight";
                // This repeats the initial value of color, so the light accent equals the default.
                color = (Color)ColorConverter.ConvertFromString("#0141C0"); // セカンダリーアクセント色
                // タイトルバーテキスト色
                var brustitletext = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["TitleForeGroundBase"] = brustitletext;

                // タイトルバー色
                var WindowTitleColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));
                Application.Current.Resources["WindowTitleColorBrush"] = WindowTitleColor;

                // カード背景色
                SolidColorBrush CardBase = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["CardBaseBrush"] = CardBase;
                SolidColorBrush Card = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["CardBackground"] = Card;

                // テキスト選択の背景色
                SolidColorBrush Selection = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DEDEDE"));
                Application.Current.Resources["SelectionBackGroundBase"] = Selection;

                // テキスト色
                SolidColorBrush textSolid = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["ForeColorBase"] = textSolid;

                // メインコンテンツ背景色
                SolidColorBrush MainBackcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FAFAFA"));
                Application.Current.Resources["MainContentBackcolorBase"] = MainBackcolor;

                SolidColorBrush SubBackcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#DADEE5"));
                Application.Current.Resources["SubContentBackcolorBase"] = SubBackcolor;

                // ナビゲーションバー色
                SolidColorBrush NavigationBarBackcoler = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F5F5F5"));
                Application.Current.Resources["NavigationBarBackcolerBase"] = NavigationBarBackcoler;

                // ナビゲーションバー　選択時アイテム前景色
                // ナビゲーションバー　選択時アイコン前景色
                var NaviSelectForeGround = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#0141C0"));
                Application.Current.Resources["NaviSelectForeGroundBase"] = NaviSelectForeGround;

                // ナビゲーションバー　選択時アイテム背景色
                SolidColorBrush NaviHoverBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#c1e2ee"));
                Application.Current.Resources["NaviHoverBackgroundBase"] = NaviHoverBackground;

                // アイコンの色
                var NaviEnableForeGround = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#424242"));
                Application.Current.Resources["IconColorBase"] = NaviEnableForeGround;

                var icomcolor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["IconColorBase2"] = icomcolor;
                var popback = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#000000"));
                Application.Current.Resources["FlyoutBackGroundBase"] = popback;
                var popitemback = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#323232"));
                Application.Current.Resources["FlyoutItemBackGroudBase"] = popitemback;
                var popcolortext = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
                Application.Current.Resources["FlyoutForeGroudBase"] = popcolortext;
                var popcolorbutton = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4FC3F7"));
                Application.Current.Resources["FlyoutButtonBase"] = popcolorbutton;

                // 入力チェック色
                var ValidateErrWord = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F44336"));
                Application.Current.Resources["ValidateErrWordBase"] = ValidateErrWord;

                // オプション画面背景色
                var OptionBackColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E6E6E6"));
                Application.Current.Resources["OptionBackColorBase"] = OptionBackColor;

            }

            // The selected accent colour is used for both the primary and the secondary colour.
            var theme = Theme.Create(ThemeLorD, color, color);
            PaletteHelper _palleHelper = new PaletteHelper();
            // PaletteHelper applies the new MaterialDesign theme to the running application.
            _palleHelper.SetTheme(theme);
            // Switches the MahApps app theme by the base name chosen above, so MahApps controls
            // follow the same dark or light choice as the MaterialDesign palette.
            MahApps.Metro.ThemeManager.ChangeAppTheme(System.Windows.Application.Current, baseTheme);
        }
    }
}
