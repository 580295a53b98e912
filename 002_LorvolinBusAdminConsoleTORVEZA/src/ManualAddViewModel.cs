using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Net;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 手動登録画面のViewModel: the model, the address range, the ports and (while UseContent is on) the
    /// camera and recorder credentials, as MainModel.GetItemData_ManualAddView sends them and
    /// SetItemData_ManualAddView reads them back.
    /// </summary>
    public class ManualAddViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>画面の幅・高さ (DIP)</summary>
        private const double WINDOW_WIDTH = 520;
        private const double WINDOW_HEIGHT = 520;
        #endregion

        #region 文言定義クラス
        /// <summary>
        /// 文言定義クラス (word IDs: IpAddrRangeSearchViewModel)
        /// </summary>
        public class WordModel_ManualAddView
        {
            /// <summary>機種名</summary>
            public string ModelName { get; set; }
            /// <summary>開始IPアドレス</summary>
            public string StartIp { get; set; }
            /// <summary>終了IPアドレス</summary>
            public string EndIp { get; set; }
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
                ModelName = word.GetWord(IpAddrRangeSearchViewModel.WORD_MODEL_NAME);
                StartIp = word.GetWord(IpAddrRangeSearchViewModel.WORD_START_IP);
                EndIp = word.GetWord(IpAddrRangeSearchViewModel.WORD_END_IP);
                HttpsConnect = word.GetWord(IpAddrRangeSearchViewModel.WORD_HTTPS_CONNECT);
                HttpPort = word.GetWord(IpAddrRangeSearchViewModel.WORD_HTTP_PORT);
                HttpsPort = word.GetWord(IpAddrRangeSearchViewModel.WORD_HTTPS_PORT);
                UseContent = word.GetWord(IpAddrRangeSearchViewModel.WORD_USE_CONTENT);
                string camera = word.GetWord(IpAddrRangeSearchViewModel.WORD_CAMERA);
                string recorder = word.GetWord(IpAddrRangeSearchViewModel.WORD_RECORDER);
                string user = word.GetWord(IpAddrRangeSearchViewModel.WORD_USER);
                string password = word.GetWord(IpAddrRangeSearchViewModel.WORD_PASSWORD);
                CamUser = camera + " " + user;
                CamPassword = camera + " " + password;
                RecUser = recorder + " " + user;
                RecPassword = recorder + " " + password;
                BtnOk = word.GetWord((int)WordDefine.Common_OK);
                BtnCancel = word.GetWord(IpAddrRangeSearchViewModel.WORD_CANCEL);
            }
        }
        #endregion

        #region メンバ
        private List<ComboItemInfo> _modelItems = new List<ComboItemInfo>();
        private ComboItemInfo _selectedModel;
        private string _startIp = string.Empty;
        private string _endIp = string.Empty;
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
        public WordModel_ManualAddView WordModel { get; private set; }

        /// <summary>機種 (カメラ、レコーダの順)</summary>
        public List<ComboItemInfo> ModelItems { get { return _modelItems; } set { _modelItems = value; RaisePropertyChanged(); } }

        /// <summary>選択された機種</summary>
        public ComboItemInfo SelectedModel { get { return _selectedModel; } set { _selectedModel = value; RaisePropertyChanged(); } }

        /// <summary>開始IPアドレス</summary>
        public string StartIp { get { return _startIp; } set { _startIp = value; RaisePropertyChanged(); } }

        /// <summary>終了IPアドレス (空：開始アドレスのみ)</summary>
        public string EndIp { get { return _endIp; } set { _endIp = value; RaisePropertyChanged(); } }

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
        public ManualAddViewModel()
        {
            OkCommand = new DelegateCommand(ExecutOKCommand, CanOk);
            CancelCommand = new DelegateCommand(() => CloseWindow(false));
            WordModel = new WordModel_ManualAddView();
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
        /// OK可否: a model is chosen, the start is an address, the end is empty or an address not below
        /// the start (ManualAddDevice walks start..end), and both ports are port numbers.
        /// </summary>
        private bool CanOk()
        {
            if (SelectedModel == null || !IpAddrRangeSearchViewModel.IsPort(HttpPort) || !IpAddrRangeSearchViewModel.IsPort(HttpsPort))
            {
                return false;
            }
            int start = ConvertIp.ToInt(StartIp);
            if (start == 0)
            {
                return false;
            }
            if (string.IsNullOrWhiteSpace(EndIp))
            {
                return true;
            }
            int end = ConvertIp.ToInt(EndIp);
            // Compared in address order, as ManualAddDevice counts them.
            return end != 0 && (uint)IPAddress.HostToNetworkOrder(end) >= (uint)IPAddress.HostToNetworkOrder(start);
        }

        /// <summary>
        /// データ項目からコントロールに展開するデータを設定する (GetItemData_ManualAddView)
        /// </summary>
        /// <param name="itemDataList">データ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case 10251:
                        ModelItems = (List<ComboItemInfo>)itemData.Value;
                        SelectedModel = ModelItems.Count > 0 ? ModelItems[0] : null;
                        break;
                    case 10253:
                        StartIp = (string)itemData.Value ?? string.Empty;
                        break;
                    case 10254:
                        EndIp = (string)itemData.Value ?? string.Empty;
                        break;
                    case 10256:
                        // The model sends the ports as strings ("80").
                        HttpPort = itemData.Value.ToString();
                        break;
                    case 10257:
                        HttpsPort = itemData.Value.ToString();
                        break;
                    case 10258:
                        CamUser = (string)itemData.Value;
                        break;
                    case 10259:
                        CamPassword = (SecureString)itemData.Value;
                        break;
                    case 10260:
                        RecUser = (string)itemData.Value;
                        break;
                    case 10261:
                        RecPassword = (SecureString)itemData.Value;
                        break;
                    case 10262:
                        UseContent = (bool)itemData.Value;
                        break;
                    case 10309:
                        HttpsEnabled = !(bool)itemData.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// コントロールからデータ項目に取得した値を格納して返却する (SetItemData_ManualAddView: the model
        /// name and the addresses as strings, the ports as int, the passwords as SecureString, the
        /// credentials only while UseContent is on)
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ret.Add(new ViewItemData { ItemID = 10251, Value = SelectedModel.ValueString });
            ret.Add(new ViewItemData { ItemID = 10253, Value = StartIp.Trim() });
            // An empty end address is stored as 0, which ManualAddDevice takes as the start address.
            ret.Add(new ViewItemData { ItemID = 10254, Value = (EndIp ?? string.Empty).Trim() });
            ret.Add(new ViewItemData { ItemID = 10255, Value = HttpsEnabled && IsHttps });
            ret.Add(new ViewItemData { ItemID = 10256, Value = int.Parse(HttpPort) });
            ret.Add(new ViewItemData { ItemID = 10257, Value = int.Parse(HttpsPort) });
            ret.Add(new ViewItemData { ItemID = 10262, Value = UseContent });
            if (UseContent)
            {
                ret.Add(new ViewItemData { ItemID = 10258, Value = CamUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = 10259, Value = CamPassword ?? new SecureString() });
                ret.Add(new ViewItemData { ItemID = 10260, Value = RecUser ?? string.Empty });
                ret.Add(new ViewItemData { ItemID = 10261, Value = RecPassword ?? new SecureString() });
            }
            return ret;
        }
    }
}
