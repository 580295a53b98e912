/*
 * Holds the state behind the TORVEZA transmission-options screen: unit count, start-detection
 * time, ping check, NIC selection, firmware update and CU980 area colour. Callers push stored
 * values in through SetItemData and read them back through GetItemData; both use the same numeric
 * item IDs, so the two switch tables must stay in step. The NIC controls are the most tightly
 * coupled part. Setting Wireless rebuilds the NIC combo list through WiredNicCheckChanged. Setting
 * NetAdapterSelId runs ChangeSelectedNicId, which matches the selected item's IP against _nicData
 * to refresh the adapter name, wired flag, MAC address and the IP returned as item 10038.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Each bound property setter raises PropertyChanged under its own name. The Margin_
    /// auto-properties and WordModel raise nothing, so the Margin_ values must be filled in the
    /// constructor, and WordModel changes are announced by SetWord.
    /// </summary>
    public class OptionTransInfoViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>
        /// Base view size in pixels, handed to SetViewWidth and SetViewHeight in the constructor.
        /// </summary>
        private const int VIEWWIDTHBASE = 853;
        private const int VIEWHEIGHTBASE = 700;

        /// <summary>
        /// Base combo widths before scaling. The constructor multiplies them by
        /// CalculationWidthScalingRatio, so a ratio of 1.5 gives 120 and 300.
        /// </summary>
        private const int COMBO_WIDHT_SMALL = 80;
        private const int COMBO_WIDHT_BIG = 200;

        /// <summary>
        /// Base NIC icon size, scaled by CalculationHeightScalingRatio; a ratio of 1.25 gives 30.
        /// </summary>
        private const int ICON_SIZE = 24;

        /// <summary>
        /// 表示上限・下限
        /// </summary>
        private enum DISP_LIMIT
        {
            /// <summary>
            /// Inclusive bounds that the DispTime setter checks, so both 1 and 30 are accepted. A
            /// null DispTime is reset to Min's value, "1".
            /// </summary>
            Min = 1,
            Max = 30,
        }

        #endregion

        #region メンバ
        private WordModel_OptionTransInfoView _wordModel = null;
        /// <summary>
        /// Wording定義クラスのプロパティ
        /// </summary>
        public WordModel_OptionTransInfoView WordModel { get { return _wordModel; } set { _wordModel = value; } }

        /// <summary>通信デバイス名</summary>
        private string _selectNetAdapter;
        /// <summary>
        /// 通信デバイス名
        /// </summary>
        public string SelectNetAdapter { get { return this._selectNetAdapter; } set { 
                // ChangeSelectedNicId overwrites this with the matched NIC's name. Until a match
                // is found it keeps the constructor's initial text.
                this._selectNetAdapter = value; RaisePropertyChanged("SelectNetAdapter"); } }

        /// <summary>通信項目タイトルのフォントサイズ</summary>
        private double _middleTitleFontSize;
        /// <summary>
        /// 通信項目タイトルのフォントサイズ
        /// </summary>
        public double MiddleTitleFontSize { get { return this._middleTitleFontSize; } set 
            { this._middleTitleFontSize = value; RaisePropertyChanged("MiddleTitleFontSize"); } }

        /// <summary>コンボボックス横幅、設定値（小）</summary>
        private double _comboWidth_Small;
        /// <summary>
        /// コンボボックス横幅、設定値（小）
        /// </summary>
        public double ComboWidth_Small { get { return this._comboWidth_Small; } set 
            { this._comboWidth_Small = value; RaisePropertyChanged("ComboWidth_Small"); } }
        /// <summary>コンボボックス横幅、設定値（大）</summary>
        private double _comboWidth_Big;
        /// <summary>
        /// コンボボックス横幅、設定値（大）
        /// </summary>
        public double ComboWidth_Big { get { return this._comboWidth_Big; } set 
            { this._comboWidth_Big = value; RaisePropertyChanged("ComboWidth_Big"); } }

        /// <summary>NICアイコンサイズ</summary>
        private double _nicIconSize;
        /// <summary>
        /// NICアイコンサイズ
        /// </summary>
        public double NicIconSize { get { return this._nicIconSize; } set 
            { this._nicIconSize = value; RaisePropertyChanged("NicIconSize"); } }

        /// <summary>稼働台数用コンボアイテムリスト</summary>
        private List<ComboItemInfo> _workNumCmbList = null;
        /// <summary>
        /// 稼働台数用コンボアイテムリスト
        /// </summary>
        public List<ComboItemInfo> WorkNumCmbList { get { return this._workNumCmbList; } set { this._workNumCmbList = value; RaisePropertyChanged("WorkNumCmbList"); } }

        /// <summary>稼働台数用ComboBoxIndex</summary>
        private int _workNumSelId;
        /// <summary>
        /// 稼働台数用ComboBoxIndex
        /// </summary>
        public int WorkNumSelId { get { return this._workNumSelId; } set { this._workNumSelId = value; RaisePropertyChanged("WorkNumSelId"); } }


        /// <summary>起動検知時間、検知時間(分):.NET</summary>
        private string _dispTime;
        /// <summary>
        /// 起動検知時間、検知時間(分):.NET
        /// </summary>
        public string DispTime
        {
            get { return this._dispTime; }
            // Accepts only digit strings whose number lies in DISP_LIMIT. Any other value makes
            // the setter re-enter itself with the current value, so the bound text box snaps back
            // to the last valid entry.
            set
            {
                // A null value does not fall back to _dispTime; it forces "1" through a nested
                // set.
                if (value != null)
                {
                    if (value.Length > 0)
                    {
                        // int.Parse is given the raw text, so the value is expected to be a plain
                        // integer string.
                        int time = int.Parse(value);
                        if(time >= (int)DISP_LIMIT.Min && time <= (int)DISP_LIMIT.Max)
                        {
                            this._dispTime = value;
                        }
                        else
                        {
                            // Out of range, for example "45" while _dispTime is "5": the nested
                            // set stores "5" again and raises PropertyChanged, so the view reverts
                            // to 5. If _dispTime is still null, the nested set takes the null
                            // branch and ends at "1".
                            DispTime = _dispTime;
                        }
                    }
                    else
                    {
                        // An empty string also reverts to the current value instead of being
                        // stored.
                        DispTime = _dispTime;
                    }
                }
                else
                {
                    DispTime = 1.ToString();
                }

                // Runs on every path, including after a nested set, so a reverted edit raises the
                // notification more than once.
                RaisePropertyChanged("DispTime");
            }
        }

        /// <summary>起動検知時間、検知時間(分):文字数・使用可能文字制御</summary>
        private InputLimitSettings _inputLimitDispTime = null;
        /// <summary>
        /// 起動検知時間、検知時間(分):文字数・使用可能文字制御
        /// </summary>
        public InputLimitSettings InputLimitDispTime { get { return this._inputLimitDispTime; } set { this._inputLimitDispTime = value; RaisePropertyChanged("InputLimitDispTime"); } }

        /// <summary>起動検知時間、NIC疎通PingによるネットワークNIC接続チェック:.NET</summary>
        private bool _pingCheck;
        /// <summary>
        /// 起動検知時間、NIC疎通PingによるネットワークNIC接続チェック:.NET
        /// </summary>
        public bool PingCheck { get { return this._pingCheck; } set { 
                this._pingCheck = value; RaisePropertyChanged("PingCheck"); } }

        /// <summary>通信デバイス、通信NIC</summary>
        private Visibility _visibleNetAdapter;
        /// <summary>
        /// 通信デバイス、通信NIC
        /// </summary>
        public Visibility VisibleNetAdapter { get { return this._visibleNetAdapter; } set { this._visibleNetAdapter = value; RaisePropertyChanged("VisibleNetAdapter"); } }

        /// <summary>通信デバイス、有線NIC</summary>
        private bool _wireless;
        /// <summary>
        /// 通信デバイス、有線NIC
        /// </summary>
        public bool Wireless { get { return this._wireless; } set { this._wireless = value; WiredNicCheckChanged(); RaisePropertyChanged("Wireless"); } }

        /// <summary>通信デバイス/NIC 有線制御用チェックボックス活性フラグ </summary>
        private bool _wirelessChkBoxEnable;
        /// <summary>
        /// 通信デバイス/NIC 有線制御用チェックボックスの活性状態
        /// </summary>
        public bool WirelessChkBoxEnable { get { return this._wirelessChkBoxEnable; } set { this._wirelessChkBoxEnable = value; RaisePropertyChanged("WirelessChkBoxEnable"); } }

        /// <summary>通信デバイス、通信NIC</summary>
        private List<ComboItemInfo> _netAdapterCmbList = null;
        /// <summary>
        /// 通信デバイス、通信NIC
        /// </summary>
        public List<ComboItemInfo> NetAdapterCmbList { get { return this._netAdapterCmbList; } set { 
                // Replacing the list does not change NetAdapterSelId; every caller sets the
                // selection itself after swapping the list.
                this._netAdapterCmbList = value; RaisePropertyChanged("NetAdapterCmbList"); } }

        /// <summary>通信デバイス、選択インデックス・NIC</summary>
        private int _netAdapterSelId;
        /// <summary>
        /// 通信デバイス、選択インデックス・NIC
        /// </summary>
        public int NetAdapterSelId { get { return this._netAdapterSelId; } set { 
                // The field is written before ChangeSelectedNicId runs, because that method reads
                // NetAdapterSelId to find the chosen combo item.
                this._netAdapterSelId = value; ChangeSelectedNicId(); RaisePropertyChanged("NetAdapterSelId"); } }

        /// <summary>TORVEZA ファームVer0.87 接続対象機器に対してファームウェア情報の取得を行い最新バージョンでない場合は更新を行う</summary>
        private bool _firmVerUp;
        /// <summary>
        /// TORVEZA ファームVer0.87 接続対象機器に対してファームウェア情報の取得を行い最新バージョンでない場合は更新を行う
        /// </summary>
        public bool FirmVerUp { get { return this._firmVerUp; } set { this._firmVerUp = value; RaisePropertyChanged("FirmVerUp"); } }

        /// <summary>TORVEZA 設定Ver0.87 CU980エリア色表示</summary>
        private bool _cu980AreaVisible;
        /// <summary>
        /// TORVEZA 設定Ver0.87 CU980エリア色表示
        /// </summary>
        public bool Cu980AreaVisible { get { return this._cu980AreaVisible; } set { this._cu980AreaVisible = value; RaisePropertyChanged("Cu980AreaVisible"); } }

        /// <summary>稼働台数領域マージン</summary>
        public Thickness Margin_cdWorkNumArea { get; set; }
        /// <summary>稼働台数タイトルマージン</summary>
        public Thickness Margin_lvlWorkNumTitle { get; set; }
        /// <summary>稼働台数ヘッダマージン</summary>
        public Thickness Margin_lvlWorkNumHeader { get; set; }
        /// <summary>稼働台数コンボボックスマージン</summary>
        public Thickness Margin_cmbWorkNum { get; set; }

        /// <summary>検知時間領域マージン</summary>
        public Thickness Margin_cdDetectTimeArea { get; set; }
        /// <summary>検知時間タイトルマージン</summary>
        public Thickness Margin_lvlDetectTimeTitle { get; set; }
        /// <summary>検知時間ヘッダマージン</summary>
        public Thickness Margin_lvlDetectTimeHeader { get; set; }
        /// <summary>検知時間用テキストボックスマージン</summary>
        public Thickness Margin_tbDetectTimem { get; set; }

        /// <summary>ネットワークチェック・再起動周期領域マージン</summary>
        public Thickness Margin_cdPingBootCheckArea { get; set; }
        /// <summary>ネットワークチェック・再起動周期タイトルマージン</summary>
        public Thickness Margin_lvlPingBootCheckTitle { get; set; }
        /// <summary>ネットワークチェック・再起動周期チェックボックスマージン</summary>
        public Thickness Margin_chkPingBootCheck { get; set; }

        /// <summary>通信デバイス領域マージン</summary>
        public Thickness Margin_cdNetAdapterArea { get; set; }
        /// <summary>通信デバイスタイトルマージン</summary>
        public Thickness Margin_lvlNetAdapterTitle { get; set; }
        /// <summary>通信デバイスヘッダマージン</summary>
        public Thickness Margin_lvlNetAdapterHeader { get; set; }
        /// <summary>通信デバイス用チェックボックスマージン</summary>
        public Thickness Margin_chkNetAdapter { get; set; }
        /// <summary>通信デバイスパネルマージン</summary>
        public Thickness Margin_pnlNetAdapter { get; set; }

        /// <summary>ファームアップデート領域マージン</summary>
        public Thickness Margin_cdFirmUpdateArea { get; set; }
        /// <summary>ファームアップデートタイトルマージン</summary>
        public Thickness Margin_lvlFirmUpdateTitle { get; set; }
        /// <summary>ファームアップデート用チェックボックスマージン</summary>
        public Thickness Margin_chkFirmUpdate { get; set; }

        /// <summary>CU980エリア色マージン</summary>
        public Thickness Margin_chkCu980AreaVisible { get; set; }

        /// <summary>
        /// NIC設定情報格納用変数
        /// </summary>
        private NetworkCardDataClass _nicData = null;
        /// <summary>
        /// NIC数格納変数
        /// </summary>
        private int _nicAllCount = 0;
        /// <summary>
        /// 有線NIC数格納変数
        /// </summary>
        private int _nicWireCount = 0;

        /// <summary>NetAdapterMacAddr アダプターMACアドレス情報</summary>
        public string NetAdapterMacAddr;
        #endregion

        /// <summary>
        /// 初期処理
        /// </summary>
        public OptionTransInfoViewModel()
        {
            // 文言
            WordModel = new WordModel_OptionTransInfoView();
            // WordModel must exist before SetWord, which dereferences it.
            SetWord();

            /// マージン
            this.SetMargin();

            // Base size is set before any scaled values are computed below.
            this.SetViewWidth(VIEWWIDTHBASE);
            this.SetViewHeight(VIEWHEIGHTBASE);

            /// NIC種類用アイコンサイズ
            this.NicIconSize = ICON_SIZE * this.CalculationHeightScalingRatio();

            // FontSize16px is read once here; the title size does not follow later scaling
            // changes.
            this.MiddleTitleFontSize = this.FontSize16px;
            this.SelectNetAdapter = "テストアダプター名";
            // For example, a width ratio of 1.25 gives 100 for the small combo and 250 for the big
            // one.
            this.ComboWidth_Small = COMBO_WIDHT_SMALL * this.CalculationWidthScalingRatio();
            this.ComboWidth_Big = COMBO_WIDHT_BIG * this.CalculationWidthScalingRatio();
            /// ComboBox初期設定 稼働台数用コンボアイテム
            this.WorkNumCmbList = new List<ComboItemInfo>();

            /// NIC情報取得
            this.NetAdapterCmbList = new List<ComboItemInfo>();
            // _nicData must exist before NetAdapterSelId is first set, because ChangeSelectedNicId
            // walks _nicData.NicList. The empty list created just above likewise keeps
            // ChangeSelectedNicId's Count check from meeting null.
            this._nicData = new NetworkCardDataClass();
            // The MAC address is empty before the first list fetch, so GetComboItem_NIC has no
            // stored adapter to select from.
            NetAdapterMacAddr = "";
            int SelId = 0;
            // The Wireless setter runs WiredNicCheckChanged, which fills the list from
            // ItemID.NetWorkNic. The call just below then replaces that list with the
            // NetWorkNic_WireOnly one.
            this.Wireless = true;

            // ドロップダウンリストの表示状態切り替え
            this.NetAdapterCmbList = ComboItemManager.GetComboItem_NIC(
                ComboItemManager.ItemID.NetWorkNic_WireOnly, NetAdapterMacAddr, ref SelId, ref this._nicAllCount, ref this._nicWireCount);
            // SelId is returned by reference from GetComboItem_NIC. Assigning it runs
            // ChangeSelectedNicId, which fills the adapter name, MAC address and IP.
            this.NetAdapterSelId = SelId;

            // NICが一枚の場合は表示を非表示に
            if (this._nicAllCount <= 1)
            {
                // With zero or one NIC there is nothing to choose, so the adapter selector is
                // collapsed.
                this.VisibleNetAdapter = Visibility.Collapsed;
            }
            else
            {
                this.VisibleNetAdapter = Visibility.Visible;
            }

            if (this._nicWireCount <= 0)
            {
                // With no wired NIC counted, the check box is disabled.
                this.WirelessChkBoxEnable = false;
            }
            else
            {
                this.WirelessChkBoxEnable = true;
            }

            this.InputLimitDispTime = Utility.CreateInputLimit(10289);

            // The area-colour box starts unchecked until item 10152 arrives through SetItemData.
            this.Cu980AreaVisible = false;  // 0.87 追加（CU980地区色表示）
        }

        /// <summary>
        /// 文言設定
        /// </summary>
        public override void SetWord()
        {
            WordModel.SetWord();
            // The WordModel setter and the inner class raise no notifications, so the whole
            // WordModel is announced here and bindings re-read every label.
            this.RaisePropertyChanged("WordModel");
        }

        /// <summary>
        /// マージン設定
        /// </summary>
        public void SetMargin()
        {
            // Each Thickness is (left, top, right, bottom). Horizontal sides take the W variants
            // and vertical sides the H variants, so margins scale with their own axis.
            this.Margin_cdWorkNumArea = new Thickness(this.Margin8pxW, this.Margin8pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlWorkNumTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_lvlWorkNumHeader = new Thickness(this.Margin20pxW, this.Margin2pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_cmbWorkNum = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin8pxH);

            this.Margin_cdDetectTimeArea = new Thickness(this.Margin8pxW, this.Margin10pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlDetectTimeTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_lvlDetectTimeHeader = new Thickness(this.Margin20pxW, this.Margin2pxH, this.Margin10pxW, this.Margin4pxH);

            this.Margin_tbDetectTimem = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin8pxH);

            this.Margin_cdPingBootCheckArea = new Thickness(this.Margin8pxW, this.Margin10pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlPingBootCheckTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_chkPingBootCheck = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin8pxH);

            this.Margin_cdNetAdapterArea = new Thickness(this.Margin8pxW, this.Margin10pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlNetAdapterTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_lvlNetAdapterHeader = new Thickness(this.Margin20pxW, this.Margin2pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_pnlNetAdapter = new Thickness(this.Margin40pxW, 0, this.Margin12pxW, this.Margin8pxH);

            this.Margin_cdFirmUpdateArea = new Thickness(this.Margin8pxW, this.Margin10pxH, this.Margin8pxW, this.Margin10pxH);
            this.Margin_lvlFirmUpdateTitle = new Thickness(this.Margin10pxW, this.Margin8pxH, this.Margin10pxW, this.Margin4pxH);
            this.Margin_chkFirmUpdate = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin4pxH);

            this.Margin_chkCu980AreaVisible = new Thickness(this.Margin20pxW, 0, this.Margin12pxW, this.Margin8pxH);
        }

        /// <summary>
        /// データ項目からコントロールに展開するデータを設定する
        /// </summary>
        /// <param name="itemDataList">ビュー側から返却されたデータ項目格納リスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // Items are applied in list order, so a later item overrides an earlier one that sets
            // the same property. IDs with no case are ignored.
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    
                    // Builds items 1..N, where N is the value; for example, 3 gives (1,"1"),
                    // (2,"2") and (3,"3"). A value of 0 or less leaves the list empty.
                    case 10032:// 稼働台数:コンボアイテムリストの取得
                        this.WorkNumCmbList = new List<ComboItemInfo>();
                        // Each Value is cast straight to its expected type, so it must box exactly
                        // that type or the cast throws.
                        for (int i = 1; i <= (int)itemData.Value; i++)
                        {
                            this.WorkNumCmbList.Add(new ComboItemInfo(i, i.ToString()));
                        }
                        break;
                    case 10033: // 稼働台数:設定値
                        // The index is stored without being checked against WorkNumCmbList.
                        this.WorkNumSelId = (int)itemData.Value;
                        break;
                    case 10034: // 検知時間:.NET
                        // This goes through the DispTime setter, so a stored value outside 1..30
                        // is rejected. For example, 0 with no earlier value reverts to null, which
                        // then becomes "1".
                        this.DispTime = ((int)itemData.Value).ToString();
                        break;
                    case 10035: // ネットワークチェック・再起動周期：疎通しなかったら.NET再起動する:.NET
                        this.PingCheck = (bool)itemData.Value;
                        break;
                    case 10036: // 通信デバイス：無線LANアダプター使用:.NET
                        // This runs WiredNicCheckChanged, which rebuilds the NIC list and
                        // reselects. If 10039 comes later in the list, its rebuild replaces this
                        // one.
                        this.Wireless = (bool)itemData.Value;
                        break;
                    case 10037: // 通信デバイス：通信NIC選択:.NET
                        // This runs ChangeSelectedNicId for the stored selection.
                        this.NetAdapterSelId = (int)itemData.Value;
                        break;
                    case 10039: // 通信デバイスセット
                        // The stored MAC address is passed to GetComboItem_NIC, which returns the
                        // matching selection through SelId.
                        NetAdapterMacAddr = (string)itemData.Value;
                        int SelId = 0;

                        // 仮想オプションが 1 の場合は全NICを対象とする
                        if ("1".Equals(SingletonHelper.Instance.Virtual.ToString()))
                        {
                            this.NetAdapterCmbList = ComboItemManager.GetComboItem_NIC(
                                ComboItemManager.ItemID.NetWorkNic, NetAdapterMacAddr, ref SelId, ref this._nicAllCount, ref this._nicWireCount);
                        }
                        else
                        {
                            this.NetAdapterCmbList = ComboItemManager.GetComboItem_NIC(
                                ComboItemManager.ItemID.NetWorkNic_WireOnly, NetAdapterMacAddr, ref SelId, ref this._nicAllCount, ref this._nicWireCount);
                        }
                        // NICが一枚の場合は表示を非表示に
                        if (this._nicAllCount <= 1)
                        {
                            // This is the same visibility rule as in the constructor, re-applied
                            // because the counts were just refreshed.
                            this.VisibleNetAdapter = Visibility.Collapsed;
                        }
                        else
                        {
                            this.VisibleNetAdapter = Visibility.Visible;
                        }

                        if (this._nicWireCount <= 0)
                        {
                            this.WirelessChkBoxEnable = false;
                        }
                        else
                        {
                            this.WirelessChkBoxEnable = true;
                        }
                        // The selection is set after the list and counts are replaced. The
                        // ChangeSelectedNicId it triggers may overwrite NetAdapterMacAddr with the
                        // matched NIC's address in dash form.
                        this.NetAdapterSelId = SelId;
                        break;
                    case 10040: // ファームアップデート
                        this.FirmVerUp = (bool)itemData.Value;
                        break;
                    case 10152: // TORVEZA 設定Ver0.87 CU980エリア色表示
                        // Any value other than the two CheckBoxDispItem values leaves
                        // Cu980AreaVisible unchanged.
                        if ((int)itemData.Value == (int)CheckBoxDispItem.Cu980AreaVisibleOn)
                        {
                            this.Cu980AreaVisible = true;
                        }
                        else if ((int)itemData.Value == (int)CheckBoxDispItem.Cu980AreaVisibleOFF)
                        {
                            this.Cu980AreaVisible = false;
                        }
                        break;

                    // 10038 is accepted but ignored. The value sent back under this ID comes from
                    // _selIpAddress.
                    case 10038:
                        break;
                }
            }
        }

        /// <summary>
        /// コントロールからデータ項目に取得した値を格納して返却する
        /// </summary>
        /// <returns>アイテムデータ</returns>
        public override List<ViewItemData> GetItemData()
        {
            // Always returns the same nine items in a fixed order. 10032, the list size, is input
            // only and is not returned.
            List<ViewItemData> returnItemDataList = new List<ViewItemData>();
            ViewItemData itemData;

            itemData = new ViewItemData();
            itemData.ItemID = 10033;
            itemData.Value = this.WorkNumSelId;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10034;
            int CaptureInterval = 0;
            // A null or non-numeric DispTime is sent as 0; "12" is sent as 12.
            if (!int.TryParse(this.DispTime, out CaptureInterval))
            {
                CaptureInterval = 0;
            }
            itemData.Value = CaptureInterval;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10035;
            itemData.Value = this.PingCheck;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10036;
            itemData.Value = this.Wireless;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10037;
            itemData.Value = this.NetAdapterSelId;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10039;
            itemData.Value = NetAdapterMacAddr;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10038;
            // This is null until ChangeSelectedNicId finds a NIC whose IPv4 address matches the
            // selected combo item.
            itemData.Value = _selIpAddress;
            returnItemDataList.Add(itemData);

            itemData = new ViewItemData();
            itemData.ItemID = 10040;
            itemData.Value = this.FirmVerUp;
            returnItemDataList.Add(itemData);


            // 0.87 Ver
            itemData = new ViewItemData();
            itemData.ItemID = 10152;
            // The two branches cover both bool values, so item 10152 always gets one of the two
            // CheckBoxDispItem values.
            if (this.Cu980AreaVisible)
            {
                itemData.Value = (int)CheckBoxDispItem.Cu980AreaVisibleOn;
            }
            else if (!this.Cu980AreaVisible)
            {
                itemData.Value = (int)CheckBoxDispItem.Cu980AreaVisibleOFF;
            }
            returnItemDataList.Add(itemData);

            return returnItemDataList;
        }

        /// <summary>
        /// 有線のレ点チェック切り替えによりドロップダウンリストのNICリストを切り替える
        /// </summary>
        private void WiredNicCheckChanged()
        {
            int SelId = 0;
            if (NetAdapterCmbList != null)
            {
                // If the selection index lies outside the list, the default ComboItemInfo stands
                // in as the previous choice.
                ComboItemInfo Cii = new ComboItemInfo();
                // Here _netAdapterSelId is used as a list index. CheckNicAdap instead compares it
                // with each item's Value.
                if (NetAdapterCmbList.Count > this._netAdapterSelId)
                {
                    Cii = NetAdapterCmbList[this._netAdapterSelId];
                }

                // When checked, the list comes from ItemID.NetWorkNic; when unchecked, from
                // NetWorkNic_WireOnly.
                if (Wireless)   // 有線ネットワークのチェックボックスが押されている状態
                {
                    this.NetAdapterCmbList = ComboItemManager.GetComboItem_NIC(ComboItemManager.ItemID.NetWorkNic, NetAdapterMacAddr,
                        ref SelId, ref this._nicAllCount, ref this._nicWireCount);
                }
                else    // 有線ネットワークのチェックボックスが押されていない状態
                {
                    this.NetAdapterCmbList = ComboItemManager.GetComboItem_NIC(ComboItemManager.ItemID.NetWorkNic_WireOnly, NetAdapterMacAddr,
                        ref SelId, ref this._nicAllCount, ref this._nicWireCount);
                }


                // 有線に切り替える前に選択していたものが切り替えた後のリストにあるか確認
                if (this.NetAdapterCmbList.Count > 0)
                {
                    // あるかないか判別するために事前に-1を代入する
                    this.NetAdapterSelId = -1;
                    // Setting -1 first runs ChangeSelectedNicId with no effect, since its guard
                    // needs an index of 0 or more. The first item's Value then becomes the default
                    // selection. If the new list is empty, the selection is left as it was.
                    this.NetAdapterSelId = this.NetAdapterCmbList[0].Value;
                    foreach (ComboItemInfo Cii2 in this.NetAdapterCmbList)
                    {
                        // Items are matched on ValueString, which CheckNicAdap treats as the IP
                        // text. The first item whose string contains the old one keeps the user's
                        // previous adapter.
                        if (Cii2.ValueString.Contains(Cii.ValueString))
                        {
                            // 有線に切り替える前に選択していたものがあったのでそのままにする
                            this.NetAdapterSelId = Cii2.Value;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set by ChangeSelectedNicId to the matched NIC's WiredNicFlg; left unchanged when no NIC
        /// matches.
        /// </summary>
        public bool NicWiredFlg = false;

        /// <summary>SelIpAddress NIC選択判定用IPアドレス情報</summary>
        private string _selIpAddress = null;

        /// <summary>
        /// Nic選択変更によるNIC情報取得メソッド
        /// </summary>
        private void ChangeSelectedNicId()
        {
            // This skips the lookup for an empty list or a negative selection, such as the -1 that
            // WiredNicCheckChanged sets briefly.
            if ((this.NetAdapterCmbList.Count > 0) && (this.NetAdapterSelId >= 0))
            {
                foreach (NetworkInterfaceInfo nic in this._nicData.NicList)
                {
                    string nicIp = string.Empty;
                    // CheckNicAdap does not depend on nic. It returns the IP text of the combo
                    // item whose Value equals NetAdapterSelId, and false if there is none.
                    if (this.CheckNicAdap(ref nicIp))
                    {
                        // The NIC's IPv4 address is formatted as a string and compared as exact
                        // text.
                        if (ConvertIp.ToString(nic.IPv4Address) == nicIp)
                        {
                            this._selIpAddress = nicIp;
                            this.SelectNetAdapter = nic.NicName;
                            this.NicWiredFlg = nic.WiredNicFlg;
                            // The stored MAC address uses "-" as its separator, and this same
                            // string is later passed to GetComboItem_NIC and returned as item
                            // 10039.
                            this.NetAdapterMacAddr = ConvertMAC.ToString(nic.MacAddr, "-");
                            // The first matching NIC wins. If none matches, the IP, name, wired
                            // flag and MAC address all keep their earlier values.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Nicのコンボボックスとの該当チェック
        /// </summary>
        /// <param name="selIpAddress">選択中IPアドレス</param>
        /// <returns>false：無し、true：有</returns>
        private bool CheckNicAdap(ref string selIpAddress)
        {
            // A linear search for the first item whose Value equals NetAdapterSelId. With no
            // match, selIpAddress is left as the caller passed it.
            bool ret = false;
            foreach (ComboItemInfo cmb in this.NetAdapterCmbList)
            {
                if (cmb.Value == this.NetAdapterSelId)
                {
                    ret = true;
                    selIpAddress = cmb.ValueString;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// 文言定義クラス
        /// </summary>
        public class WordModel_OptionTransInfoView
        {
            /// <summary>
            /// 稼働台数/稼働台数/タイトル
            /// </summary>
            public string LvlWorkNumTitle { get; set; }
            /// <summary>
            /// 稼働台数：/既設置台数：{0}台
            /// </summary>
            public string LvlWorkNumHeader { get; set; }
            /// <summary>
            /// 起動検知時間/起動検知時間/タイトル
            /// </summary>
            public string LvlDetectTimeTitle { get; set; }
            /// <summary>
            /// 検知時間(分)/.NETソフト起動後、次の.NETソフト起動までの時間を設定します。（1～30分：初期値1分)
            /// </summary>
            public string LvlDetectTimeHeader { get; set; }
            /// <summary>
            /// 検知時間：/分
            /// </summary>
            public string LvlCmbDetectTime { get; set; }
            /// <summary>
            /// ネットワークチェック・再起動周期/ネットワークチェック・再起動周期/タイトル
            /// </summary>
            public string LvlPingBootCheckTitle { get; set; }
            /// <summary>
            /// NIC疎通PingによるネットワークNIC接続チェック
            /// </summary>
            public string ChkPingBootCheck { get; set; }
            /// <summary>
            /// 通信デバイス/通信デバイス/タイトル
            /// </summary>
            public string LvlNetAdapterTitle { get; set; }
            /// <summary>
            /// 使用するNICを選択してください。無線LANアダプターを使用する場合は、チェックを入れてください。初めてお使いになる場合はチェックを入れたNICに固定されます。
            /// </summary>
            public string LvlNetAdapterHeader { get; set; }
            /// <summary>
            /// 無線LANアダプターを使用する (word 13200013, chosen here; checked: every card is listed, not only the wired ones)
            /// </summary>
            public string ChkNetAdapter { get; set; }
            /// <summary>
            /// ファームアップデート/ファームアップデート/タイトル
            /// </summary>
            public string LvlFirmUpdateTitle { get; set; }
            /// <summary>
            /// ネットワーク接続可能なすべての機器のファームウェアバージョンを確認し旧版であればアップデートを行います
            /// </summary>
            public string ChkFirmUpdate { get; set; }
            /// <summary>
            /// TORVEZA 設定Ver0.87 CU980エリア色表示
            /// </summary>
            public string ChkCu980AreaVisible { get; set; }

            /// <summary>
            /// 文言情報の設定
            /// </summary>
            public void SetWord()
            {
                // Each label is fetched from SharedInstance.Wording by word ID, and this runs on
                // every SetWord call.
                LvlWorkNumTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200004);
                LvlWorkNumHeader = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200005);
                LvlDetectTimeTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200006);
                LvlDetectTimeHeader = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200007);
                LvlCmbDetectTime = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200008);
                LvlPingBootCheckTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200009);
                ChkPingBootCheck = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200010);
                LvlNetAdapterTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200011);
                LvlNetAdapterHeader = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200012);
                ChkNetAdapter = SharedInstance.Wording.GetWord(13200013);
                LvlFirmUpdateTitle = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200014);
                ChkFirmUpdate = SharedInstance.Wording.GetWord((int)WORD_ID.WORD_13200015);
            }
        }

    }
}
