using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IP範囲検索画面のViewModel: the range text, the ports and (while UseContent is on) the camera and
    /// recorder credentials, as MainModel.GetitemData_IpAddrRangeSearchView sends them and
    /// SetItemData_IpAddrRangeSearchView reads them back.
    /// </summary>
    public class IpAddrRangeSearchViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>画面の幅・高さ (DIP)</summary>
        private const double WINDOW_WIDTH = 520;
        private const double WINDOW_HEIGHT = 460;
        #endregion

        #region 語句ID (IP範囲検索・手動登録画面; the 1400000xx ones are chosen here, in words_TORVEZA.csv)
        /// <summary>IPアドレス範囲</summary>
        internal const int WORD_IP_RANGE = 140000060;
        /// <summary>HTTPSポート番号</summary>
        internal const int WORD_HTTPS_PORT = 140000061;
        /// <summary>ユーザー名とパスワードを保存する</summary>
        internal const int WORD_USE_CONTENT = 140000062;
        /// <summary>開始IPアドレス</summary>
        internal const int WORD_START_IP = 140000063;
        /// <summary>終了IPアドレス</summary>
        internal const int WORD_END_IP = 140000064;
        /// <summary>キャンセル</summary>
        internal const int WORD_CANCEL = 140000065;
        /// <summary>検索するIPアドレスが多すぎる ({0}: 件数)</summary>
        internal const int WORD_IP_RANGE_TOO_MANY = 140000066;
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
        /// <summary>機種名</summary>
        internal const int WORD_MODEL_NAME = 11140025;
        /// <summary>入力されたIPアドレスが数値以外、またはFormat不正</summary>
        internal const int WORD_IP_FORMAT_ERROR = 13070031;
        #endregion

        #region 文言定義クラス
        /// <summary>
        /// 文言定義クラス
        /// </summary>
        public class WordModel_IpAddrRangeSearchView
        {
            /// <summary>IPアドレス範囲</summary>
            public string IpRange { get; set; }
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
            public void SetWord()
            {
                WordingCtrl word = SharedInstance.Wording;
                IpRange = word.GetWord(WORD_IP_RANGE);
                HttpsConnect = word.GetWord(WORD_HTTPS_CONNECT);
                HttpPort = word.GetWord(WORD_HTTP_PORT);
                HttpsPort = word.GetWord(WORD_HTTPS_PORT);
                UseContent = word.GetWord(WORD_USE_CONTENT);
                CamUser = word.GetWord(WORD_CAMERA) + " " + word.GetWord(WORD_USER);
                CamPassword = word.GetWord(WORD_CAMERA) + " " + word.GetWord(WORD_PASSWORD);
                RecUser = word.GetWord(WORD_RECORDER) + " " + word.GetWord(WORD_USER);
                RecPassword = word.GetWord(WORD_RECORDER) + " " + word.GetWord(WORD_PASSWORD);
                BtnOk = word.GetWord((int)WordDefine.Common_OK);
                BtnCancel = word.GetWord(WORD_CANCEL);
            }
        }
        #endregion

        #region メンバ
        private string _ipRange = string.Empty;
        private bool _isHttps;
        private string _httpPort = string.Empty;
        private string _httpsPort = string.Empty;
        private bool _useContent;
        private string _camUser = string.Empty;
        private SecureString _camPassword = new SecureString();
        private string _recUser = string.Empty;
        private SecureString _recPassword = new SecureString();
        private bool _httpsEnabled = true;

        /// <summary>文言</summary>
        public WordModel_IpAddrRangeSearchView WordModel { get; private set; }

        /// <summary>IPアドレス範囲 (MakeTargetIPRange の書式: カンマ区切り、'-' と '*')</summary>
        public string IpRange { get { return _ipRange; } set { _ipRange = value; RaisePropertyChanged(); } }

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
        public IpAddrRangeSearchViewModel()
        {
            OkCommand = new DelegateCommand(ExecutOKCommand, CanOk);
            CancelCommand = new DelegateCommand(() => CloseWindow(false));
            WordModel = new WordModel_IpAddrRangeSearchView();
            SetWord();
            WindowWidth = WINDOW_WIDTH;
            WindowHeight = WINDOW_HEIGHT;
        }

        /// <summary>
        /// 文言設定
        /// </summary>
        public override void SetWord()
        {
            WordModel.SetWord();
            RaisePropertyChanged(nameof(WordModel));
        }

        /// <summary>
        /// OK可否: a range is given and both ports are port numbers.
        /// </summary>
        private bool CanOk()
        {
            return !string.IsNullOrWhiteSpace(IpRange) && IsPort(HttpPort) && IsPort(HttpsPort);
        }

        /// <summary>
        /// ポート番号か (1～65535)
        /// </summary>
        internal static bool IsPort(string text)
        {
            int port;
            return int.TryParse(text, out port) && port >= 1 && port <= 65535;
        }

        /// <summary>
        /// データ項目からコントロールに展開するデータを設定する (GetitemData_IpAddrRangeSearchView)
        /// </summary>
        /// <param name="itemDataList">データ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case 10243:
                        // The model sends the ports as strings ("80").
                        HttpPort = itemData.Value.ToString();
                        break;
                    case 10244:
                        HttpsPort = itemData.Value.ToString();
                        break;
                    case 10245:
                        CamUser = (string)itemData.Value;
                        break;
                    case 10246:
                        CamPassword = (SecureString)itemData.Value;
                        break;
                    case 10247:
                        RecUser = (string)itemData.Value;
                        break;
                    case 10248:
                        RecPassword = (SecureString)itemData.Value;
                        break;
                    case 10249:
                        UseContent = (bool)itemData.Value;
                        break;
                    case 10309:
                        HttpsEnabled = !(bool)itemData.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// コントロールからデータ項目に取得した値を格納して返却する (SetItemData_IpAddrRangeSearchView:
        /// the ports go back as int, the passwords as SecureString, the credentials only while UseContent is on)
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ret.Add(new ViewItemData { ItemID = 10241, Value = IpRange.Trim() });
            ret.Add(new ViewItemData { ItemID = 10242, Value = HttpsEnabled && IsHttps });
            ret.Add(new ViewItemData { ItemID = 10243, Value = int.Parse(HttpPort) });
            ret.Add(new ViewItemData { ItemID = 10244, Value = int.Parse(HttpsPort) });
            ret.Add(new ViewItemData { ItemID = 10249, Value = UseContent });
            if (UseContent)
            {
                ret.Add(new ViewItemData { ItemID = 10245, Value = CamUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = 10246, Value = CamPassword ?? new SecureString() });
                ret.Add(new ViewItemData { ItemID = 10247, Value = RecUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = 10248, Value = RecPassword ?? new SecureString() });
            }
            return ret;
        }
    }
}
