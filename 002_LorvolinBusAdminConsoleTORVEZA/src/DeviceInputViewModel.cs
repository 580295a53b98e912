using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 機器入力画面 (IP範囲検索・手動登録) のViewModel共通部: HTTPS, the ports, UseContent and the camera and
    /// recorder credentials, their words, the port check of OK and their data items. Each screen numbers
    /// these items in a row from its HTTPS item: HTTPS, HTTP port, HTTPS port, camera user, camera
    /// password, recorder user, recorder password, UseContent (the HTTPS item is only sent, not read).
    /// </summary>
    public abstract class DeviceInputViewModel : ViewModelBase
    {
        #region 語句ID (IP範囲検索・手動登録画面の共通部; the 1400000xx ones are chosen here, in words_TORVEZA.csv)
        /// <summary>HTTPSポート番号</summary>
        internal const int WORD_HTTPS_PORT = 140000061;
        /// <summary>ユーザー名とパスワードを保存する</summary>
        internal const int WORD_USE_CONTENT = 140000062;
        /// <summary>キャンセル</summary>
        internal const int WORD_CANCEL = 140000065;
        /// <summary>HTTPSで接続する</summary>
        internal const int WORD_HTTPS_CONNECT = 140000067;
        /// <summary>HTTP port</summary>
        internal const int WORD_HTTP_PORT = 13700003;
        /// <summary>カメラ/エンコーダー</summary>
        internal const int WORD_CAMERA = 138000008;
        /// <summary>レコーダー</summary>
        internal const int WORD_RECORDER = 138000009;
        /// <summary>ユーザー</summary>
        internal const int WORD_USER = 138000014;
        /// <summary>パスワード</summary>
        internal const int WORD_PASSWORD = 138000015;
        #endregion

        #region 定数
        /// <summary>HTTPS の項目を表示しない (HTTPのみ) のデータ項目</summary>
        private const int ITEM_HTTP_ONLY = 10309;
        /// <summary>HTTPS のデータ項目からの位置: HTTPポート番号, HTTPSポート番号</summary>
        private const int OFS_HTTP_PORT = 1;
        private const int OFS_HTTPS_PORT = 2;
        /// <summary>HTTPS のデータ項目からの位置: ユーザー名・パスワード (カメラ、レコーダ)</summary>
        private const int OFS_CAM_USER = 3;
        private const int OFS_CAM_PASSWORD = 4;
        private const int OFS_REC_USER = 5;
        private const int OFS_REC_PASSWORD = 6;
        /// <summary>HTTPS のデータ項目からの位置: UseContent</summary>
        private const int OFS_USE_CONTENT = 7;
        #endregion

        #region 文言定義クラス
        /// <summary>
        /// 文言定義クラス (共通部)
        /// </summary>
        public class WordModel_DeviceInput
        {
            /// <summary>HTTPSで接続する</summary>
            public string HttpsConnect { get; set; }
            /// <summary>HTTPポート番号</summary>
            public string HttpPort { get; set; }
            /// <summary>HTTPSポート番号</summary>
            public string HttpsPort { get; set; }
            /// <summary>ユーザー名とパスワードを保存する (UseContent)</summary>
            public string UseContent { get; set; }
            /// <summary>カメラ ユーザー</summary>
            public string CamUser { get; set; }
            /// <summary>カメラ パスワード</summary>
            public string CamPassword { get; set; }
            /// <summary>レコーダー ユーザー</summary>
            public string RecUser { get; set; }
            /// <summary>レコーダー パスワード</summary>
            public string RecPassword { get; set; }
            /// <summary>OK</summary>
            public string BtnOk { get; set; }
            /// <summary>キャンセル</summary>
            public string BtnCancel { get; set; }

            /// <summary>
            /// 文言情報の設定
            /// </summary>
            public virtual void SetWord()
            {
                WordingCtrl word = SharedInstance.Wording;
                HttpsConnect = word.GetWord(WORD_HTTPS_CONNECT);
                HttpPort = word.GetWord(WORD_HTTP_PORT);
                HttpsPort = word.GetWord(WORD_HTTPS_PORT);
                UseContent = word.GetWord(WORD_USE_CONTENT);
                string camera = word.GetWord(WORD_CAMERA);
                string recorder = word.GetWord(WORD_RECORDER);
                string user = word.GetWord(WORD_USER);
                string password = word.GetWord(WORD_PASSWORD);
                CamUser = camera + " " + user;
                CamPassword = camera + " " + password;
                RecUser = recorder + " " + user;
                RecPassword = recorder + " " + password;
                BtnOk = word.GetWord((int)WordDefine.Common_OK);
                BtnCancel = word.GetWord(WORD_CANCEL);
            }
        }
        #endregion

        #region メンバ
        /// <summary>HTTPS のデータ項目 (以降の項目はこの次から順に)</summary>
        private readonly int _httpsItemID;
        private bool _isHttps;
        private string _httpPort = string.Empty;
        private string _httpsPort = string.Empty;
        private bool _useContent;
        private string _camUser = string.Empty;
        private SecureString _camPassword = new SecureString();
        private string _recUser = string.Empty;
        private SecureString _recPassword = new SecureString();
        private bool _httpsEnabled = true;

        /// <summary>HTTPSで接続する</summary>
        public bool IsHttps { get { return _isHttps; } set { _isHttps = value; RaisePropertyChanged(); } }

        /// <summary>HTTPポート番号 (入力文字列)</summary>
        public string HttpPort { get { return _httpPort; } set { _httpPort = value; RaisePropertyChanged(); } }

        /// <summary>HTTPSポート番号 (入力文字列)</summary>
        public string HttpsPort { get { return _httpsPort; } set { _httpsPort = value; RaisePropertyChanged(); } }

        /// <summary>ユーザー名とパスワードを保存する (OptionData.UseContent)</summary>
        public bool UseContent { get { return _useContent; } set { _useContent = value; RaisePropertyChanged(); } }

        /// <summary>ユーザー名（カメラ）</summary>
        public string CamUser { get { return _camUser; } set { _camUser = value; RaisePropertyChanged(); } }

        /// <summary>パスワード（カメラ）</summary>
        public SecureString CamPassword { get { return _camPassword; } set { _camPassword = value; RaisePropertyChanged(); } }

        /// <summary>ユーザー名（レコーダ）</summary>
        public string RecUser { get { return _recUser; } set { _recUser = value; RaisePropertyChanged(); } }

        /// <summary>パスワード（レコーダ）</summary>
        public SecureString RecPassword { get { return _recPassword; } set { _recPassword = value; RaisePropertyChanged(); } }

        /// <summary>HTTPS の項目を表示 (false: HTTPのみ, item 10309)</summary>
        public bool HttpsEnabled { get { return _httpsEnabled; } set { _httpsEnabled = value; RaisePropertyChanged(); } }

        /// <summary>OKボタン</summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>キャンセルボタン</summary>
        public DelegateCommand CancelCommand { get; private set; }
        #endregion

        /// <summary>
        /// 初期処理
        /// </summary>
        /// <param name="httpsItemID">HTTPS のデータ項目 (HTTPポート番号～UseContent はこの次から順に)</param>
        /// <param name="windowWidth">画面の幅 (DIP)</param>
        /// <param name="windowHeight">画面の高さ (DIP)</param>
        protected DeviceInputViewModel(int httpsItemID, double windowWidth, double windowHeight)
        {
            _httpsItemID = httpsItemID;
            OkCommand = new DelegateCommand(ExecutOKCommand, () => IsPort(HttpPort) && IsPort(HttpsPort) && CanOk());
            CancelCommand = new DelegateCommand(() => CloseWindow(false));
            WindowWidth = windowWidth;
            WindowHeight = windowHeight;
        }

        /// <summary>
        /// OK可否 (ポート番号以外: both ports are checked here)
        /// </summary>
        protected abstract bool CanOk();

        /// <summary>
        /// ポート番号か (1～65535)
        /// </summary>
        internal static bool IsPort(string text)
        {
            int port;
            return int.TryParse(text, out port) && port >= 1 && port <= 65535;
        }

        /// <summary>
        /// データ項目からコントロールに展開するデータを設定する: the shared items here, the others by SetScreenItem.
        /// The model sends the ports as strings ("80").
        /// </summary>
        /// <param name="itemDataList">データ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
                if (itemData.ItemID == ITEM_HTTP_ONLY)
                {
                    HttpsEnabled = !(bool)itemData.Value;
                    continue;
                }
                switch (itemData.ItemID - _httpsItemID)
                {
                    case OFS_HTTP_PORT:
                        HttpPort = itemData.Value.ToString();
                        break;
                    case OFS_HTTPS_PORT:
                        HttpsPort = itemData.Value.ToString();
                        break;
                    case OFS_CAM_USER:
                        CamUser = (string)itemData.Value;
                        break;
                    case OFS_CAM_PASSWORD:
                        CamPassword = (SecureString)itemData.Value;
                        break;
                    case OFS_REC_USER:
                        RecUser = (string)itemData.Value;
                        break;
                    case OFS_REC_PASSWORD:
                        RecPassword = (SecureString)itemData.Value;
                        break;
                    case OFS_USE_CONTENT:
                        UseContent = (bool)itemData.Value;
                        break;
                    default:
                        SetScreenItem(itemData);
                        break;
                }
            }
        }

        /// <summary>
        /// 画面固有のデータ項目を設定する (共通部以外)
        /// </summary>
        /// <param name="itemData">データ項目</param>
        protected virtual void SetScreenItem(ViewItemData itemData)
        {
        }

        /// <summary>
        /// 共通部のデータ項目を追加する: HTTPS, the ports as int, UseContent and, only while UseContent is on,
        /// the credentials (the passwords as SecureString).
        /// </summary>
        /// <param name="ret">アイテムデータ</param>
        protected void AddDeviceItems(List<ViewItemData> ret)
        {
            ret.Add(new ViewItemData { ItemID = _httpsItemID, Value = HttpsEnabled && IsHttps });
            ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_HTTP_PORT, Value = int.Parse(HttpPort) });
            ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_HTTPS_PORT, Value = int.Parse(HttpsPort) });
            ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_USE_CONTENT, Value = UseContent });
            if (UseContent)
            {
                ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_CAM_USER, Value = CamUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_CAM_PASSWORD, Value = CamPassword ?? new SecureString() });
                ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_REC_USER, Value = RecUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = _httpsItemID + OFS_REC_PASSWORD, Value = RecPassword ?? new SecureString() });
            }
        }
    }
}
