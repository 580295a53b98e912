using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Net;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 手動登録画面のViewModel: the model, the address range, the ports and (while UseContent is on) the
    /// camera and recorder credentials, as MainModel.GetItemData_ManualAddView sends them and
    /// SetItemData_ManualAddView reads them back (the shared part: DeviceInputViewModel).
    /// </summary>
    public class ManualAddViewModel : DeviceInputViewModel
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
        public class WordModel_ManualAddView : WordModel_DeviceInput
        {
            /// <summary>機種名</summary>
            public string ModelName { get; set; }
            /// <summary>開始IPアドレス</summary>
            public string StartIp { get; set; }
            /// <summary>終了IPアドレス</summary>
            public string EndIp { get; set; }

            /// <summary>
            /// 文言情報の設定
            /// </summary>
            public override void SetWord()
            {
                base.SetWord();
                WordingCtrl word = SharedInstance.Wording;
                ModelName = word.GetWord(IpAddrRangeSearchViewModel.WORD_MODEL_NAME);
                StartIp = word.GetWord(IpAddrRangeSearchViewModel.WORD_START_IP);
                EndIp = word.GetWord(IpAddrRangeSearchViewModel.WORD_END_IP);
            }
        }
        #endregion

        #region メンバ
        private List<ComboItemInfo> _modelItems = new List<ComboItemInfo>();
        private ComboItemInfo _selectedModel;
        private string _startIp = string.Empty;
        private string _endIp = string.Empty;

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
        #endregion

        /// <summary>
        /// 初期処理 (items 10255～10262: HTTPS ～ UseContent)
        /// </summary>
        public ManualAddViewModel()
            : base(10255, WINDOW_WIDTH, WINDOW_HEIGHT)
        {
            WordModel = new WordModel_ManualAddView();
            SetWord();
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
        /// the start (ManualAddDevice walks start..end) (and both ports are port numbers: DeviceInputViewModel).
        /// </summary>
        protected override bool CanOk()
        {
            if (SelectedModel == null)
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
        /// 画面固有のデータ項目を設定する (GetItemData_ManualAddView: the model list and the addresses;
        /// the shared items: DeviceInputViewModel.SetItemData)
        /// </summary>
        /// <param name="itemData">データ項目</param>
        protected override void SetScreenItem(ViewItemData itemData)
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
            AddDeviceItems(ret);
            return ret;
        }
    }
}
