/*
 * Drives the first screen of the admin console: the operator picks one of two operating modes,
 * which are kept mutually exclusive, and picks a local network adapter from a combo list. The
 * constructor loads the display words, sets margins and the default mode, chooses which controls
 * are visible, and fills the adapter list from a NetworkCardDataClass snapshot. SetItemData then
 * takes ID/value pairs from the previous screen, may rebuild that list and select an adapter. Each
 * selection runs ChangeSelectedNicId, which refreshes the adapter name, IP, MAC and wired flag.
 * StartCommand hands off to the base OK command, and GetItemData packs the selection, flags and IP
 * into ID/value pairs for the next screen.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>ファーストビューのViewModelです。</summary>
    public class FirstViewModel : ViewModelBase
    {
        #region 定数定義
        /// <summary>
        /// Base width of the adapter combo box before scaling; the constructor multiplies it by the
        /// current width scaling ratio to get ComboBoxWidth.
        /// </summary>
        private const int COMBOBASEWIDTH = 180;                     // コンボベース幅
        #endregion

        #region 単語モデル用クラス
        /// <summary>単語モデル用クラス</summary>
        public class WordModel_ModeSelectView
        {
            /// <summary>カメラ一覧名称</summary>
            public string NextNWConfig { get; set; }
            /// <summary>初期設定モード</summary>
            public string InitialMode { get; set; }
            /// <summary>メンテナンスモード</summary>
            public string BasicMode { get; set; }
            /// <summary>メンテナンスモード - テキスト</summary>
            public string BasicModeTxt { get; set; }
            /// <summary>アドバンスモード</summary>
            public string ProMode { get; set; }
            /// <summary>アドバンスモード - テキスト</summary>
            public string ProModeTxt { get; set; }
            /// <summary>初期設定</summary>
            public string InitialSetting { get; set; }
            /// <summary>メンテナンス</summary>
            public string Maintenance { get; set; }
            /// <summary>各機能を直感的に選んで操作</summary>
            public string SelectOperation { get; set; }
            /// <summary>IP接続設定</summary>
            public string IpSetting { get; set; }
            /// <summary>管理者ユーザー設定</summary>
            public string AdminUser { get; set; }
            /// <summary>カメラ.midで設定をバックアップ</summary>
            public string Download { get; set; }
            /// <summary>カメラ.midの設定を適用</summary>
            public string Upload { get; set; }
            /// <summary>ファームウェアアップデート</summary>
            public string FirmVerUp { get; set; }
            /// <summary>カメラ再起動</summary>
            public string CamRestart { get; set; }
            /// <summary>
            /// Restart label text loaded under a word ID of its own, separate from CamRestart; its
            /// tooltip counterpart is CamRestartProTooltip.
            /// </summary>
            public string CamRestart_pro { get; set; }
            /// <summary>カメラ詳細設定</summary>
            public string CamSetting { get; set; }
            /// <summary>記録先設定</summary>
            public string RecSetting { get; set; }
            /// <summary>カメラ制御CGI一括送信</summary>
            public string CgiListSend { get; set; }
            /// <summary>IEEE802.1x設定</summary>
            public string IEEE8021x { get; set; }
            /// <summary>外部アプリケーション</summary>
            public string ExtSoftware { get; set; }
            /// <summary>使用するネットワークを選択してください。</summary>
            public string SelectNetwork { get; set; }
            /// <summary>接続されているデバイスの情報を読み込む</summary>
            public string DetectDevice { get; set; }
            /// <summary>次回からこの画面を表示しない</summary>
            public string NotDispry { get; set; }
            /// <summary>Next</summary>
            public string Next { get; set; }
            /// <summary>カメラ状態</summary>
            public string CamStatusDisp { get; set; }
            /// <summary>ツールチップ - IP接続設定</summary>
            public string IpSettingTooltip { get; set; }
            /// <summary>ツールチップ - 管理者ユーザー設定</summary>
            public string AdminUserTooltip { get; set; }
            /// <summary>ツールチップ - カメラ詳細設定</summary>
            public string CamSettingTooltip { get; set; }
            /// <summary>ツールチップ - 記録先設定</summary>
            public string RecSettingTooltip { get; set; }
            /// <summary>ツールチップ - カメラ制御CGI一括送信</summary>
            public string CgiListTooltip { get; set; }
            /// <summary>ツールチップ - IEEE802.1x設定</summary>
            public string IEEE8021xTooltip { get; set; }
            /// <summary>ツールチップ - 外部アプリケーション </summary>
            public string ExtSoftwareTooltip { get; set; }
            /// <summary>ツールチップ - カメラ.midで設定をバックアップ</summary>
            public string DownloadTooltip { get; set; }
            /// <summary>ツールチップ - カメラ.midの設定を適用</summary>
            public string UploadTooltip { get; set; }
            /// <summary>ツールチップ - ファームウェアの更新</summary>
            public string FirmVerUpTooltip { get; set; }
            /// <summary>ツールチップ - カメラ再起動</summary>
            public string CamRestartTooltip { get; set; }
            /// <summary>ツールチップ - カメラ再起動(上級者向け)</summary>
            public string CamRestartProTooltip { get; set; }
            /// <summary>ツールチップ - Next</summary>
            public string NextTooltip { get; set; }
            /// <summary>ツールチップ - カメラ状態</summary>
            public string CamStatusDispTooltip { get; set; }

            /// <summary>単語の取得。単語テーブルから該当する単語を取得する。</summary>
            public void SetWord()
            {
                // Each label is looked up by numeric word ID in the shared wording table. The
                // properties are plain auto-properties, so calling this again updates the strings
                // but raises no change notification. Some properties share an ID: BasicModeTxt and
                // SelectOperation both read 13040003.
                InitialMode = SharedInstance.Wording.GetWord(13040012); //初期設定
                BasicMode = SharedInstance.Wording.GetWord(13040002); //メンテナンス
                BasicModeTxt = SharedInstance.Wording.GetWord(13040003); //各機能を直感的に選んで操作
                ProMode = SharedInstance.Wording.GetWord(13040006); //上級者向け
                ProModeTxt = SharedInstance.Wording.GetWord(13040007); //各機能の一覧から目的の機能を選んで操作
                Maintenance = SharedInstance.Wording.GetWord(13040005); //メンテナンス
                SelectOperation = SharedInstance.Wording.GetWord(13040003); //各機能を直感的に選んで操作
                IpSetting = SharedInstance.Wording.GetWord(13070001);   //IP接続設定
                AdminUser = SharedInstance.Wording.GetWord(13080001);   //管理者ユーザー設定
                Download = SharedInstance.Wording.GetWord(13150001);   //カメラ.midで設定をバックアップ
                Upload = SharedInstance.Wording.GetWord(13140001);   //カメラ.midの設定を適用
                FirmVerUp = SharedInstance.Wording.GetWord(13160001);   //ファームウェアの更新
                CamRestart = SharedInstance.Wording.GetWord(13170011);   //カメラ再起動
                CamRestart_pro = SharedInstance.Wording.GetWord(13170002);  //カメラ再起動
                InitialSetting = SharedInstance.Wording.GetWord(13040004); //初期設定
                CamSetting = SharedInstance.Wording.GetWord(13100001);      //カメラ詳細設定
                RecSetting = SharedInstance.Wording.GetWord(13110001);      //記録先設定
                CgiListSend = SharedInstance.Wording.GetWord(13120001);     //カメラ制御CGI一括送信
                IEEE8021x = SharedInstance.Wording.GetWord(13130001);       //IEEE802.1x設定
                ExtSoftware = SharedInstance.Wording.GetWord(13600001);     //外部アプリケーション
                SelectNetwork = SharedInstance.Wording.GetWord(13040013);    //使用するネットワークを選択してください。
                NextNWConfig = SharedInstance.Wording.GetWord(13040009);    //カメラ一覧
                DetectDevice = SharedInstance.Wording.GetWord(13040010);    //接続されているデバイスの情報を読み込む
                NotDispry = SharedInstance.Wording.GetWord(13040011);      //次回からこの画面を表示しない
                Next = SharedInstance.Wording.GetWord(11140003);            // 次へ
                CamStatusDisp = SharedInstance.Wording.GetWord(13700001);    // カメラ状態

                // Tooltip texts use the same lookup. The mode labels and NextNWConfig,
                // SelectNetwork, DetectDevice and NotDispry get no tooltip here.
                IpSettingTooltip = SharedInstance.Wording.GetWord(13050008);
                AdminUserTooltip = SharedInstance.Wording.GetWord(13050009);
                CamSettingTooltip = SharedInstance.Wording.GetWord(13050010);
                RecSettingTooltip = SharedInstance.Wording.GetWord(13050011);
                CgiListTooltip = SharedInstance.Wording.GetWord(13050012);
                IEEE8021xTooltip = SharedInstance.Wording.GetWord(13050013);
                ExtSoftwareTooltip = SharedInstance.Wording.GetWord(13600002);
                DownloadTooltip = SharedInstance.Wording.GetWord(13050014);
                UploadTooltip = SharedInstance.Wording.GetWord(13050015);
                FirmVerUpTooltip = SharedInstance.Wording.GetWord(13050016);
                CamRestartTooltip = SharedInstance.Wording.GetWord(13050029);
                CamRestartProTooltip = SharedInstance.Wording.GetWord(13050017);
                NextTooltip = SharedInstance.Wording.GetWord(13040014);
                CamStatusDispTooltip = SharedInstance.Wording.GetWord(13700002);
            }
        }
        #endregion
        #region Command定義

        /// <summary>開始することを知らせるコマンド</summary>
        public DelegateCommand StartCommand
        {
            // The setter is private and the command is created once in the constructor, so
            // bindings see one fixed instance for the lifetime of the view model.
            get;
            private set;
        }

        /// <summary>アドバンス（上級者向け）モードフラグ</summary>
        private bool _proModeFlg;
        /// <summary>メンテナンスモードフラグ</summary>
        private bool _basicModeFlg;
        /// <summary>アドバンス（上級者向け）モードフラグ</summary>
        public bool ProModeFlg
        {
            get
            {
                return _proModeFlg;
            }
            set
            {
                // Setting true clears the other mode's backing field, so after any true assignment
                // at most one mode is on. Setting false leaves the other flag as it is, so both
                // can be off. Example: Basic=true then Pro=true gives Pro on and Basic off.
                // Pro=false after that leaves both off.
                _proModeFlg = value;
                if (_proModeFlg)
                {
                    _basicModeFlg = false;
                }
                RaisePropertyChanged("ProModeFlg");
                // ChangebtnNextEnable sets BtnNextEnable to true unconditionally. Turning a mode
                // off therefore also leaves the Next button enabled.
                ChangebtnNextEnable();
            }
        }
        /// <summary>メンテナンスモードフラグ</summary>
        public bool BasicModeFlg
        {
            get
            {
                return _basicModeFlg;
            }

            set
            {
                // Mirrors ProModeFlg. A true value writes _proModeFlg directly, bypassing its
                // setter, so only "BasicModeFlg" is announced here.
                _basicModeFlg = value;
                if (_basicModeFlg)
                {
                    _proModeFlg = false;
                }

                RaisePropertyChanged("BasicModeFlg");
                ChangebtnNextEnable();
            }
        }

        /// <summary>IP接続設定のチェックボックス状態</summary>
        private bool _navigationIpSetting;

        /// <summary>IP接続設定のチェックボックス状態</summary>
        public bool NavigationIpSetting
        {
            get
            {
                return _navigationIpSetting;
            }
            set
            {
                // IP, admin-user, download, upload, firmware and initialize checkboxes all re-run
                // ChangebtnNextEnable after announcing their own change.
                _navigationIpSetting = value;
                RaisePropertyChanged("NavigationIpSetting");
                ChangebtnNextEnable();
            }
        }

        /// <summary>管理者ユーザー設定のチェックボックス状態</summary>
        private bool _navigationAdminUser;


        /// <summary>管理者ユーザー設定のチェックボックス状態</summary>
        public bool NavigationAdminUser
        {
            get
            {
                return _navigationAdminUser;
            }
            set
            {
                _navigationAdminUser = value;
                RaisePropertyChanged("NavigationAdminUser");
                ChangebtnNextEnable();
            }
        }

        /// <summary>カメラ詳細設定のチェックボックス状態</summary>
        private bool _navigationCamSetting;


        /// <summary>カメラ詳細設定のチェックボックス状態</summary>
        public bool NavigationCamSetting
        {
            get
            {
                return _navigationCamSetting;
            }
            set
            {
                // Unlike the IP and admin-user checkboxes, this setter, like RecSetting,
                // CgiListSend and CaCertificate, does not touch the Next button state.
                _navigationCamSetting = value;
                RaisePropertyChanged("NavigationCamSetting");
            }
        }

        /// <summary>記録先設定のチェックボックス状態</summary>
        private bool _navigationRecSetting;

        /// <summary>記録先設定のチェックボックス状態</summary>
        public bool NavigationRecSetting
        {
            get
            {
                return _navigationRecSetting;
            }
            set
            {
                _navigationRecSetting = value;
                RaisePropertyChanged("NavigationRecSetting");
            }
        }

        /// <summary>
        /// Backing fields for the checkbox properties below. Besides their own getters, they are
        /// read only when CreateNavigationMenuDataTable builds its rows.
        /// </summary>
        private bool _navigationCgiListSend;
        private bool _navigationCaCertificate;
        private bool _navigationDownload;
        private bool _navigationUpload;
        private bool _navigationFirmVerUp;
        private bool _navigationInitialize;

        /// <summary>カメラ制御CGI一括送信のチェックボックス状態</summary>
        public bool NavigationCgiListSend
        {
            get
            {
                return _navigationCgiListSend;
            }
            set
            {
                _navigationCgiListSend = value;
                RaisePropertyChanged("NavigationCgiListSend");
            }
        }

        /// <summary>CA証明書のチェックボックス状態</summary>
        public bool NavigationCaCertificate
        {
            get
            {
                return _navigationCaCertificate;
            }
            set
            {
                _navigationCaCertificate = value;
                RaisePropertyChanged("NavigationCaCertificate");
            }
        }

        /// <summary>ダウンロードのチェックボックス状態</summary>
        public bool NavigationDownload
        {
            get
            {
                return _navigationDownload;
            }
            set
            {
                _navigationDownload = value;
                RaisePropertyChanged("NavigationDownload");
                ChangebtnNextEnable();
            }
        }

        /// <summary>アップロードのチェックボックス状態</summary>
        public bool NavigationUpload
        {
            get
            {
                return _navigationUpload;
            }
            set
            {
                _navigationUpload = value;
                RaisePropertyChanged("NavigationUpload");
                ChangebtnNextEnable();
            }
        }

        /// <summary>ファームウェアアップデートのチェックボックス状態</summary>
        public bool NavigationFirmVerUp
        {
            get
            {
                return _navigationFirmVerUp;
            }
            set
            {
                _navigationFirmVerUp = value;
                RaisePropertyChanged("NavigationFirmVerUp");
                ChangebtnNextEnable();
            }
        }

        /// <summary>初期化のチェックボックス状態</summary>
        public bool NavigationInitialize
        {
            get
            {
                return _navigationInitialize;
            }
            set
            {
                _navigationInitialize = value;
                RaisePropertyChanged("NavigationInitialize");
                ChangebtnNextEnable();
            }
        }

        /// <summary>メニュー一覧</summary>
        private System.Data.DataTable _navigationMenuDataTable;
        /// <summary>メニュー一覧</summary>
        public System.Data.DataTable NavigationMenuDataTable
        {
            get
            {
                return _navigationMenuDataTable;
            }
            set
            {
                // The whole table is replaced rather than edited in place. Each rebuild in
                // CreateNavigationMenuDataTable therefore goes through this setter.
                _navigationMenuDataTable = value;
                RaisePropertyChanged("MenuDataTable");
            }
        }

        #endregion
        #region プロパティ定義

        /// <summary>NIC情報</summary>
        private NetworkCardDataClass _nicData;
        /// <summary>NIC選択肢リスト</summary>
        private List<ComboItemInfo> _netWorkCardItems { get; set; }
        /// <summary>NIC選択肢リスト</summary>
        public List<ComboItemInfo> NetworkCardItems
        {
            get { return _netWorkCardItems; }
            set
            {
                // Replacing the list raises a change for the combo. Calls to Add on the current
                // list, as in the constructor loop, raise none.
                _netWorkCardItems = value;
                RaisePropertyChanged("NetworkCardItems");
            }
        }
        /// <summary>選択されているNIC情報のID</summary>
        private int _selectNicId { get; set; }
        /// <summary>選択されているNIC情報のID</summary>
        public int SelectedNicId
        {
            get { return _selectNicId; }
            set
            {
                // After the change is announced, ChangeSelectedNicId runs in the same call.
                // NicName, WiredFlg, the stored IP and NetAdapterMacAddr are therefore updated
                // from the newly selected adapter before the setter returns.
                _selectNicId = value;
                RaisePropertyChanged("SelectedNicId");
                ChangeSelectedNicId();
            }
        }
        /// <summary>NIC情報の名前属性</summary>
        private string _nicName { get; set; }
        /// <summary>NIC情報の名前属性</summary>
        public string NicName
        {
            get { return _nicName; }
            set
            {
                _nicName = value;
                RaisePropertyChanged("NicName");
            }
        }
        /// <summary>NIC情報の有線無線判定属性</summary>
        private bool _wiredFlg { get; set; }
        /// <summary>NIC情報の有線無線属性</summary>
        public bool WiredFlg
        {
            get { return _wiredFlg; }
            set
            {
                _wiredFlg = value;
                RaisePropertyChanged("WiredFlg");
            }
        }

        /// <summary>「使用するネットワークを選択」登録フラグ</summary>
        private bool _nicRegistFlg;
        /// <summary>「使用するネットワークを選択」登録フラグ</summary>
        public bool NicRegistFlg
        {
            get { return _nicRegistFlg; }
            set
            {
                _nicRegistFlg = value;
                RaisePropertyChanged("NicRegistFlg");
            }
        }

        /// <summary>コンボボックス可視属性</summary>
        private Visibility _nicSelectVisible;

        /// <summary>コンボボックス可視属性</summary>
        public Visibility NicSelectVisible
        {
            get
            {
                return _nicSelectVisible;
            }
            set
            {
                _nicSelectVisible = value;
                RaisePropertyChanged("NicSelectVisible");
            }
        }

        /// <summary>単語モデル</summary>
        private WordModel_ModeSelectView _wordModel;
        /// <summary>単語モデル</summary>
        public WordModel_ModeSelectView WordModel
        {
            get
            {
                return _wordModel;
            }
            set
            {
                // Raises no change notification. The constructor assigns it once, before any words
                // are loaded into it.
                _wordModel = value;
            }
        }

        /// <summary>次へボタン可視属性</summary>
        private Visibility _btnNextVisible;

        /// <summary>次へボタン可視属性</summary>
        public Visibility BtnNextVisible
        {
            get
            {
                return _btnNextVisible;
            }
            set
            {
                _btnNextVisible = value;
                RaisePropertyChanged("BtnNextVisible");
            }
        }

        /// <summary>次へボタン可否属性</summary>
        private bool _btnNextEnable { get; set; }
        /// <summary>次へボタン可否属性</summary>
        public bool BtnNextEnable
        {
            get
            {
                return _btnNextEnable;
            }
            set
            {
                // Every call site in this class passes true, through ChangebtnNextEnable.
                _btnNextEnable = value;
                RaisePropertyChanged("BtnNextEnable");
            }
        }

        /// <summary>カメラ検出フラグ</summary>
        private bool _detectFlag { get; set; }
        /// <summary>カメラ検出フラグ</summary>
        public bool DetectFlag
        {
            get { return _detectFlag; }
            set
            {
                _detectFlag = value;
                RaisePropertyChanged("DetectFlag");
            }
        }

        /// <summary>ファーストビュー非表示フラグ</summary>
        private bool _noDispFirstViewFlag { get; set; }
        /// <summary>ファーストビュー非表示フラグ</summary>
        public bool NoDispFirstViewFlag
        {
            get { return _noDispFirstViewFlag; }
            set
            {
                _noDispFirstViewFlag = value;
                RaisePropertyChanged("NoDispFirstViewFlag");
            }
        }
        /// <summary>コンボ選択属性</summary>
        private bool _nicSelectEnable { get; set; }
        /// <summary>コンボ選択属性</summary>
        public bool NicSelectEnable
        {
            get { return _nicSelectEnable; }
            set
            {
                _nicSelectEnable = value;
                RaisePropertyChanged("NicSelectEnable");
            }
        }

        /// <summary>接続されているデバイスの情報を読み込むチェックボックス可視属性</summary>
        private Visibility _chkGetDeviceInfoVisible;
        /// <summary>接続されているデバイスの情報を読み込むチェックボックス可視属性</summary>
        public Visibility ChkGetDeviceInfoVisible
        {
            get
            {
                return _chkGetDeviceInfoVisible;
            }
            set
            {
                _chkGetDeviceInfoVisible = value;
                RaisePropertyChanged("ChkGetDeviceInfoVisible");
            }
        }

        /// <summary>有線カード数</summary>
        private int _wireNicNum;
        /// <summary>有線カード数</summary>
        public int WireNicNum
        {
            get
            {
                return _wireNicNum;
            }
            set
            {
                // Filled in SetItemData with the number of combo items returned by
                // ComboItemManager.GetComboItem_NIC for the chosen display mode.
                _wireNicNum = value;
                RaisePropertyChanged("WireNicNum");
            }
        }


        /// <summary>メニューエリアの高さ</summary>
        public double MenuInfoHeight { get; set; }

        /// <summary>メニューリストの高さ</summary>
        public double MenuListHeight { get; set; }

        /// <summary>メニューの高さ</summary>
        public double MenuMargin { get; set; }

        /// <summary>HTTPのみ表示用可視属性</summary>
        public Visibility HttpOnlyVisible { get; set; }
        #endregion
        #region コンボボックスアイテムソース定義

        /// <summary>コンボボックス幅</summary>
        public double ComboBoxWidth { get; set; }

        #endregion

        #region マージン属性定義

        /// <summary>パネルベースマージン</summary>
        public Thickness Margin_PnlBase { get; set; }
        /// <summary>メンテナンスモードマージン</summary>
        public Thickness Margin_BasicMode { get; set; }
        /// <summary>初期設定モードマージン</summary>
        public Thickness Margin_InitialMode { get; set; }
        /// <summary>各機能を直感的に選んで操作Labelマージン</summary>
        public Thickness Margin_SelectOperation { get; set; }
        /// <summary>各機能を直感的に選んで操作Labelマージン</summary>
        public Thickness Margin_SelectBasic { get; set; }
        /// <summary>BasicModeメニューマージン</summary>
        public Thickness Margin_BasicModeMenu { get; set; }
        /// <summary>BasicModeトグルButtonマージン</summary>
        public Thickness Margin_ToggleBtn { get; set; }
        /// <summary>BasicModeメニューButtonマージン</summary>
        public Thickness Margin_MenuBtn { get; set; }
        /// <summary>BasicModeトグルイメージマージン</summary>
        public Thickness Margin_ToggleImg { get; set; }
        /// <summary>アドバンスモードマージン</summary>
        public Thickness Margin_ProMode { get; set; }
        /// <summary>各機能の一覧から目的の機能を選んで操作Labelマージン</summary>
        public Thickness Margin_AllOperation { get; set; }
        /// <summary>各機能一覧の説明Labelマージン</summary>
        public Thickness Margin_ProDescription { get; set; }
        /// <summary>各機能一覧の説明文マージン</summary>
        public Thickness Margin_ProDescContent { get; set; }
        /// <summary>各機能一覧の説明文アイコンマージン</summary>
        public Thickness Margin_ProIcon { get; set; }
        /// <summary>使用するネットワークを選択してくださいLabelマージン</summary>
        public Thickness Margin_SelectNWAdapter { get; set; }
        /// <summary>接続されているデバイスの情報を読み込むチェックボックスマージン</summary>
        public Thickness Margin_CdSelectNic { get; set; }
        /// <summary>使用するネットワークを選択してくださいコンボイメージマージン</summary>
        public Thickness Margin_SelectNicImg { get; set; }
        /// <summary>使用するネットワークを選択してくださいComboBoxマージン</summary>
        public Thickness Margin_NicAdapter { get; set; }
        /// <summary>次回からこの画面を表示しないチェックボックスマージン</summary>
        public Thickness Margin_DescReSetting { get; set; }

        #endregion

        /// <summary>選択されたネットワークアダプタのMACアドレス</summary>
        public string NetAdapterMacAddr;

        /// <summary>選択されたIPアドレス</summary>
        private string _selIpAddress;

        /// <summary>NIC情報表示モード</summary>
        private ComboItemManager.ItemID _nicDispMode;

        /// <summary>コンストラクタ</summary>
        /// <param name="ViewWidth">ビュー幅</param>
        /// <param name="ViewHeight">ビュー高さ</param>
        /// <param name="pnlBaseWidth">パネルベース幅</param>
        /// <param name="pnlBaseHeight">パネルベース高さ</param>
        /// <param name="falg">ビュー切替フラグ</param>
        public FirstViewModel(int ViewWidth, int ViewHeight, double pnlBaseWidth, double pnlBaseHeight, bool falg)
            : base()
        {
            // The command must exist before any binding reads StartCommand; it routes to the
            // overridable StartCommandProcess.
            StartCommand = new DelegateCommand(StartCommandProcess);

            WordModel = new WordModel_ModeSelectView();
            // WordModel must be assigned first, because SetWord forwards to WordModel.SetWord and
            // would fail on a null model.
            SetWord();
            
            SetMargin(pnlBaseWidth, pnlBaseHeight);

            // Order matters. Basic=true clears the pro field, and the following Pro=false leaves
            // Basic on, so the screen starts in maintenance mode. Both setters also enable Next.
            BasicModeFlg = true;
            ProModeFlg = false;

            // True returns to the initial state: the adapter combo and Next button are hidden and
            // the device-info checkbox is shown. False shows the combo and Next, and shows the
            // checkbox only on the first login.
            if (falg)
            {
                // 初期状態へ戻す場合
                NicSelectVisible = Visibility.Collapsed;
                BtnNextVisible = Visibility.Collapsed;
                ChkGetDeviceInfoVisible = Visibility.Visible;
            }
            else
            {
                NicSelectVisible = Visibility.Visible;
                BtnNextVisible = Visibility.Visible;
                if (SingletonHelper.Instance.IsFirstLogin == true)
                {
                    ChkGetDeviceInfoVisible = Visibility.Visible;
                    // The shared first-login flag is cleared here, so only the first false-flag
                    // construction shows the device-info checkbox. Later ones collapse it.
                    SingletonHelper.Instance.IsFirstLogin = false;
                }
                else
                {
                    ChkGetDeviceInfoVisible = Visibility.Collapsed;
                }
            }

            NicSelectEnable = true;
            // A fresh adapter snapshot is taken for every view model. ChangeSelectedNicId later
            // looks up IDs in this same instance through GetNicInfo.
            _nicData = new NetworkCardDataClass();
            List<NetworkInterfaceInfo> niclist = _nicData.NicList;
            int cnt = 0;
            NetworkCardItems = new List<ComboItemInfo>();
            // Combo IDs are the zero-based position in NicList and the text is the IPv4 address
            // string. Example: three adapters give IDs 0, 1 and 2, each showing its own IPv4
            // address.
            foreach (NetworkInterfaceInfo nicInfo in _nicData.NicList)
            {
                // NIC情報初期化
                NetworkCardItems.Add(new ComboItemInfo(cnt, ConvertIp.ToString(nicInfo.IPv4Address)));
                cnt++;
            }
            // SelectedNicId has not been set yet, so it is still 0 and the adapter with ID 0 is
            // loaded. If GetNicInfo returns null, only NicName is cleared.
            ChangeSelectedNicId();

            this.SetViewWidth(ViewWidth);
            // The lines that follow reset NetAdapterMacAddr to an empty string after
            // ChangeSelectedNicId filled it, and scale the combo width. Example: a ratio of 1.5
            // gives 180 × 1.5 = 270.
            this.SetViewHeight(ViewHeight);
            // ネットワークアダプタのMACアドレス初期化
            NetAdapterMacAddr = "";
            // HTTPのみ表示用可視属性
            HttpOnlyVisible = Visibility.Visible;
            // コンボボックス幅計算
            ComboBoxWidth = COMBOBASEWIDTH * AcWpfUtility.CalculationWidthScalingRatio();
        }

        /// <summary>ワード文字列の指定</summary>
        public override void SetWord()
        {
            // Base-class override that forwards to the word model, so the constructor and any
            // base-class caller refresh the same label set.
            WordModel.SetWord();
        }

        /// <summary>前画面データ設定</summary>
        /// <param name="itemDataList">前画面引数データ</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // The shared Virtual integer is compared as a string, so "1" matches only when Virtual
            // equals 1; any other value selects the wired-only list.
            string virtualflg;
            int tmpSrt = SingletonHelper.Instance.Virtual;
            virtualflg = tmpSrt.ToString();

            // Pairs are handled in list order. A 10020 entry must come before 10019, otherwise
            // GetComboItem_NIC is called with whatever _nicDispMode held before. IDs not listed in
            // the switch are ignored.
            foreach (ViewItemData itemData in itemDataList)
            {
                tmpSrt = itemData.ItemID;
                switch (tmpSrt)
                {
                    // Only sets the display mode; the combo list is rebuilt later, when the 10019
                    // entry is handled.
                    case 10020:
                        //仮想環境ではすべてのアダプタが選択肢、それ以外は有線LANのみ
                        if ("1".Equals(virtualflg) == true)
                        {
                            _nicDispMode = ComboItemManager.ItemID.NetWorkNic;
                        }
                        else
                        {
                            _nicDispMode = ComboItemManager.ItemID.NetWorkNic_WireOnly;      //有線LAN情報表示用
                        }
                        break;

                    case 10019:
                        //ネットワークNICのMacアドレス
                        NetAdapterMacAddr = (string)itemData.Value;
                        // Out-parameters filled by GetComboItem_NIC. Only tmpSelIdNo is used
                        // afterwards, as the ID to select.
                        int tmpSelIdNo = 0;
                        int tmpsrtNumber = 0;
                        int tmpsrtWireNumber = 0;

                        // Replaces the constructor's position-based list with the list built by
                        // ComboItemManager for the current display mode and the MAC address passed
                        // in.
                        NetworkCardItems = ComboItemManager.GetComboItem_NIC(_nicDispMode, NetAdapterMacAddr, ref tmpSelIdNo, ref tmpsrtNumber, ref tmpsrtWireNumber);
                        WireNicNum = NetworkCardItems.Count;        //接続されている有線NIC数

                        // The setter runs ChangeSelectedNicId, which looks up this ID in the
                        // constructor's _nicData snapshot. If that adapter exists,
                        // NetAdapterMacAddr is overwritten with its formatted MAC, replacing the
                        // value just read from itemData.
                        SelectedNicId = tmpSelIdNo;
                        break;

                    case 10022:
                        // The value must be a boxed bool; any other type makes the cast throw
                        // InvalidCastException.
                        DetectFlag = (bool)itemData.Value;
                        break;

                    // Read under 10023 here, but GetItemData returns NoDispFirstViewFlag under
                    // 10021.
                    case 10023:
                        NoDispFirstViewFlag = (bool)itemData.Value;
                        break;
                }
            }
        }

        /// <summary>後画面データ設定</summary>
        /// <returns>後画面引数データリスト</returns>
        public override List<ViewItemData> GetItemData()
        {
            //戻り値用リスト
            List<ViewItemData> rList = new List<ViewItemData>();
            ViewItemData item;

            // Next is visible only when the constructor flag was false. Only then are the selected
            // adapter ID and MAC passed on.
            if (BtnNextVisible == Visibility.Visible)
            {

                item = new ViewItemData();
                item.ItemID = 10018;
                item.Value = SelectedNicId;
                rList.Add(item);

                item = new ViewItemData();
                item.ItemID = 10019;
                item.Value = NetAdapterMacAddr;
                rList.Add(item);
            }

            // These three entries are always returned, whatever the visibility.
            item = new ViewItemData();
            item.ItemID = 10022;
            item.Value = DetectFlag;
            rList.Add(item);

            item = new ViewItemData();
            // Holds the IPv4 string of the last adapter that ChangeSelectedNicId found. It stays
            // null if no lookup has succeeded since construction.
            item.ItemID = 10038;
            item.Value = _selIpAddress;
            rList.Add(item);

            item = new ViewItemData();
            item.ItemID = 10021;
            item.Value = NoDispFirstViewFlag;
            rList.Add(item);

            // Up to five entries: 10018 and 10019 when Next is visible, then 10022, 10038 and
            // 10021 in that order.
            return rList;
        }

        /// <summary>ネットワーク情報更新</summary>
        private void ChangeSelectedNicId()
        {
            NetworkInterfaceInfo nicInfo;

            // The lookup uses the combo ID. After SetItemData, that ID comes from
            // ComboItemManager, but the lookup still runs against the constructor's _nicData.
            nicInfo = _nicData.GetNicInfo(SelectedNicId);
            if (nicInfo != null)
            {
                // NIC情報設定
                NicName = nicInfo.NicName;
                // IP and MAC are stored as strings; the MAC is formatted with "-" passed as the
                // separator.
                _selIpAddress = ConvertIp.ToString(nicInfo.IPv4Address);
                NetAdapterMacAddr = ConvertMAC.ToString(nicInfo.MacAddr, "-");

                // Copies the adapter's wired flag into WiredFlg, raising its change notification
                // either way.
                if (nicInfo.WiredNicFlg == true)
                {
                    WiredFlg = true;
                }
                else
                {
                    WiredFlg = false;
                }
            }
            else
            {
                // When no adapter matches, only the name is cleared. The IP, MAC and wired flag
                // keep the values from the previous selection.
                NicName = string.Empty;
            }
        }
        /// <summary>次ボタンの処理</summary>
        protected virtual void StartCommandProcess()
        {
            // Overridable hook for the Next button; by default it runs the base OK command without
            // touching this class's state.
            ExecutOKCommand();
        }

        /// <summary>メニュー一覧セット</summary>
        private void CreateNavigationMenuDataTable()
        {
            // メニュー一覧を作成
            // 型作成
            NavigationMenuDataTable = new System.Data.DataTable();
            // Two columns: the menu ID and whether that menu is enabled. Each call builds a new
            // table through the property setter.
            NavigationMenuDataTable.Columns.Add("NavigationMenuID", typeof(int));
            NavigationMenuDataTable.Columns.Add("Enabled", typeof(bool));

            // Each row snapshots a checkbox at build time. Checkbox changes made afterwards show
            // up only after the table is rebuilt.
            System.Data.DataRow newRow = NavigationMenuDataTable.NewRow();
            // Menu IDs run from 2 to 11, one per checkbox, in this fixed order: IP, admin user,
            // camera, recording, CGI list, CA certificate, download, upload, firmware and
            // initialize.
            newRow["NavigationMenuID"] = 2;
            newRow["Enabled"] = NavigationIpSetting;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 3;
            newRow["Enabled"] = NavigationAdminUser;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 4;
            newRow["Enabled"] = NavigationCamSetting;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 5;
            newRow["Enabled"] = NavigationRecSetting;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 6;
            newRow["Enabled"] = NavigationCgiListSend;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 7;
            newRow["Enabled"] = NavigationCaCertificate;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 8;
            newRow["Enabled"] = NavigationDownload;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 9;
            newRow["Enabled"] = NavigationUpload;
            NavigationMenuDataTable.Rows.Add(newRow);

            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 10;
            newRow["Enabled"] = NavigationFirmVerUp;
            NavigationMenuDataTable.Rows.Add(newRow);

            // Last of the ten rows. A new checkbox needs its own row, with the next ID, added
            // here.
            newRow = NavigationMenuDataTable.NewRow();
            newRow["NavigationMenuID"] = 11;
            newRow["Enabled"] = NavigationInitialize;
            NavigationMenuDataTable.Rows.Add(newRow);
        }

        /// <summary>次ボタン活性制御</summary>
        private void ChangebtnNextEnable()
        {
            // Enables Next without looking at any mode or checkbox state. Every setter that calls
            // this leaves the button enabled.
            BtnNextEnable = true;
        }

        /// <summary>マージンの設定</summary>
        /// <param name="pnlBaseWidth">パネルのベース幅</param>
        /// <param name="pnlBaseHeight">パネルのベース高さ</param>
        public void SetMargin(double pnlBaseWidth, double pnlBaseHeight)
        {
            #region マージン属性定義 初期値設定

            // Margins are built from spacing values supplied by the base class. Only these five
            // margin properties are assigned here; the other Thickness properties are not set by
            // this method.
            Margin_DescReSetting = new Thickness(0, 0, 0, Margin12pxH);
            Margin_SelectNWAdapter = new Thickness(0, 0, 0, Margin4pxH);
            Margin_CdSelectNic = new Thickness(Margin16pxW, 0, Margin16pxW, Margin8pxH);
            Margin_SelectNicImg = new Thickness(Margin14pxH, Margin4pxH, Margin10pxW, Margin4pxH);
            Margin_NicAdapter = new Thickness(Margin8pxW, Margin4pxH, Margin16pxW, Margin4pxH);

            #endregion
        }
    }
}
