using System;
using System.Collections.Generic;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// アプリケーション共有情報 (シングルトン)
    /// Settings, login state and shared objects of the admin console, filled at start-up
    /// (MainWindowView, MainModel.LoadOption/InitializeDB) and read by the models and screens.
    /// </summary>
    public class SingletonHelper
    {
        #region シングルトン

        /// <summary>
        /// 唯一のインスタンス
        /// </summary>
        public static SingletonHelper Instance { get; } = new SingletonHelper();

        private SingletonHelper()
        {
        }

        #endregion

        #region データベース

        /// <summary>
        /// データベース (MNT.db) のパスワード: the library's (Utility.DBPassWord), which equals the service's
        /// MobileNotificationRecv.DBPassWord, so the service opens the MNT.db this console creates.
        /// </summary>
        public string SqliteDBPassWord
        {
            get { return Utility.DBPassWord; }
        }

        /// <summary>起動時にデータベースを新規作成したか</summary>
        public bool IsDbNotExist { get; set; }

        /// <summary>読み取り専用DBアクセス (MNT.db)</summary>
        private DBAccess _readOnlyDbAccess;

        /// <summary>
        /// 読み取り専用DBアクセス (MNT.db)
        /// Opened read-only when set and again on each get while closed, so the readers
        /// (SelectDB) never open it themselves.
        /// </summary>
        public DBAccess ReadOnlyDbAccess
        {
            get
            {
                if (_readOnlyDbAccess != null && !_readOnlyDbAccess.isConnOpened())
                {
                    _readOnlyDbAccess.innerDBOpenReadOnly();
                }
                return _readOnlyDbAccess;
            }
            set
            {
                _readOnlyDbAccess = value;
                if (_readOnlyDbAccess != null && !_readOnlyDbAccess.isConnOpened())
                {
                    _readOnlyDbAccess.innerDBOpenReadOnly();
                }
            }
        }

        /// <summary>現在の基本設定 (t_basic_setting の1行; null until read)</summary>
        public BasicSettingModel CurrentBasicSetting { get; set; }

        #endregion

        #region ログイン

        /// <summary>ログインユーザー (符号化済み, from Login.exe's command line)</summary>
        public string LoginUser { get; set; }

        /// <summary>ログインパスワード (符号化済み, from Login.exe's command line)</summary>
        public string LoginPwd { get; set; }

        /// <summary>ログインパスワード (平文)</summary>
        public string LoginPassWord { get; set; }

        /// <summary>新規ユーザーか ("1"：新規、"0"：既存)</summary>
        public string IsNewUser { get; set; }

        /// <summary>初回ログインか</summary>
        public bool IsFirstLogin { get; set; }

        /// <summary>ログアウト中か</summary>
        public bool IsLogOut { get; set; }

        /// <summary>初期画面 (FirstView) を表示するか</summary>
        public bool FrisView { get; set; }

        #endregion

        #region 画面

        /// <summary>タスクトレイアイコン</summary>
        public System.Windows.Forms.NotifyIcon NotifyIcon { get; set; }

        /// <summary>
        /// メイン画面 (set by the main window when it initialises). The fields are plain objects so that this
        /// class loads where WPF is missing (the model layer's tests under Mono).
        /// </summary>
        public MainWindowView MainWindow
        {
            get { return (MainWindowView)_mainWindow; }
            set { _mainWindow = value; }
        }
        private object _mainWindow;

        /// <summary>メイン画面ビューモデル</summary>
        public MainWindowViewModel MainVM
        {
            get { return (MainWindowViewModel)_mainVM; }
            set { _mainVM = value; }
        }
        private object _mainVM;

        /// <summary>ホーム画面に表示している通知ツールID</summary>
        public string NotificationToolId { get; set; }

        /// <summary>通知サーバーへの端末設定の再送が必要か (access setting change failed)</summary>
        public bool HasAccessChangedErr { get; set; }

        /// <summary>受信ポートの変更時のサービス起動エラーメッセージ</summary>
        public string ServiceStartErrorMsg { get; set; }

        /// <summary>アプリのバージョンアップを案内するか</summary>
        public bool IsPsvNeedVersionUp { get; set; }

        #endregion

        #region オプション設定 (MNT_Option.xml)

        /// <summary>仮想NICの扱い (1：すべてのNIC、0：実NICのみ)</summary>
        public int Virtual { get; set; }

        /// <summary>ログの保存日数</summary>
        public int apache_log_save_day { get; set; }

        /// <summary>自動終了までの時間 (分)</summary>
        public int auto_close_interval { get; set; }

        /// <summary>ポーリング間隔 (分)</summary>
        public int polling_interval { get; set; }

        /// <summary>サムネイルの保存日数</summary>
        public int thumbnail_save_day { get; set; }

        /// <summary>登録できる端末の最大数</summary>
        public int maxDeviceCount { get; set; }

        /// <summary>通知サーバーの証明書をチェックするか (0：しない)</summary>
        public int is_check_cert { get; set; }

        #endregion

        #region 証明書チェック結果

        /// <summary>接続先 (host:port) ごとの証明書エラーの語句ID</summary>
        public Dictionary<string, string> DictNetErrorWordId { get; set; } = new Dictionary<string, string>();

        /// <summary>接続先 (host:port) ごとの証明書の有効期限</summary>
        public Dictionary<string, DateTime> ExpireDate { get; set; } = new Dictionary<string, DateTime>();

        #endregion
    }
}
