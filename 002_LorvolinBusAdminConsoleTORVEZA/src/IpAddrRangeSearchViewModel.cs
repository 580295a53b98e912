using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IP範囲検索画面のViewModel: the range text, the ports and (while UseContent is on) the camera and
    /// recorder credentials, as MainModel.GetitemData_IpAddrRangeSearchView sends them and
    /// SetItemData_IpAddrRangeSearchView reads them back (the shared part: DeviceInputViewModel).
    /// </summary>
    public class IpAddrRangeSearchViewModel : DeviceInputViewModel
    {
        #region 定数
        /// <summary>画面の幅・高さ (DIP)</summary>
        private const double WINDOW_WIDTH = 520;
        private const double WINDOW_HEIGHT = 460;
        #endregion

        #region 語句ID (IP範囲検索・手動登録画面; the 1400000xx ones are chosen here, in words_TORVEZA.csv; the shared ones: DeviceInputViewModel)
        /// <summary>IPアドレス範囲</summary>
        internal const int WORD_IP_RANGE = 140000060;
        /// <summary>開始IPアドレス</summary>
        internal const int WORD_START_IP = 140000063;
        /// <summary>終了IPアドレス</summary>
        internal const int WORD_END_IP = 140000064;
        /// <summary>検索するIPアドレスが多すぎる ({0}: 件数)</summary>
        internal const int WORD_IP_RANGE_TOO_MANY = 140000066;
        /// <summary>機種名</summary>
        internal const int WORD_MODEL_NAME = 11140025;
        /// <summary>入力されたIPアドレスが数値以外、またはFormat不正</summary>
        internal const int WORD_IP_FORMAT_ERROR = 13070031;
        #endregion

        #region 文言定義クラス
        /// <summary>
        /// 文言定義クラス
        /// </summary>
        public class WordModel_IpAddrRangeSearchView : WordModel_DeviceInput
        {
            /// <summary>IPアドレス範囲</summary>
            public string IpRange { get; set; }

            /// <summary>
            /// 文言情報の設定
            /// </summary>
            public override void SetWord()
            {
                base.SetWord();
                IpRange = SharedInstance.Wording.GetWord(WORD_IP_RANGE);
            }
        }
        #endregion

        #region メンバ
        private string _ipRange = string.Empty;

        /// <summary>文言</summary>
        public WordModel_IpAddrRangeSearchView WordModel { get; private set; }

        /// <summary>IPアドレス範囲 (MakeTargetIPRange の書式: カンマ区切り、'-' と '*')</summary>
        public string IpRange { get { return _ipRange; } set { _ipRange = value; RaisePropertyChanged(); } }
        #endregion

        /// <summary>
        /// 初期処理 (items 10242～10249: HTTPS ～ UseContent)
        /// </summary>
        public IpAddrRangeSearchViewModel()
            : base(10242, WINDOW_WIDTH, WINDOW_HEIGHT)
        {
            WordModel = new WordModel_IpAddrRangeSearchView();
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
        /// OK可否: a range is given (and both ports are port numbers: DeviceInputViewModel).
        /// </summary>
        protected override bool CanOk()
        {
            return !string.IsNullOrWhiteSpace(IpRange);
        }

        /// <summary>
        /// コントロールからデータ項目に取得した値を格納して返却する (SetItemData_IpAddrRangeSearchView:
        /// the ports go back as int, the passwords as SecureString, the credentials only while UseContent is on;
        /// GetitemData_IpAddrRangeSearchView sends only the shared items: DeviceInputViewModel.SetItemData)
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ret.Add(new ViewItemData { ItemID = 10241, Value = IpRange.Trim() });
            AddDeviceItems(ret);
            return ret;
        }
    }
}
