/*
 * Holds the console's initial-value settings and saves them as an XML file in a directory the
 * caller passes in. The constructor sets the defaults. Load either reads the file with
 * XmlSerializer and copies part of what it read into this instance through ImportData, or, when
 * the file is absent, writes the instance's current values out through Save. Save writes many more
 * members than ImportData copies back, so a value in the file only takes effect after Load if
 * ImportData copies it. ImportData also empties ToolVer_New and replaces the combo and
 * editor-argument collections with new empty ones.
 */
using System;
using System.Collections.Generic;
namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 初期値データクラス
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ItemInitValue")]
    public class ItemInitValueDataClass
    {
        /// <summary>
        /// Load and Save both join this name to their directory argument, so the same file is read
        /// and written. Because the field is static, XmlSerializer does not write it into the file.
        /// </summary>
        private static string FILENAME = "ItemInitValue.xml";

        #region プロパティ
        /// <summary>
        /// 自IPアドレス
        /// </summary>
        public Int32 MyIPAddr { get; set; }
        /// <summary>
        /// サブネットマスク
        /// </summary>
        public Int32 MySubnet { get; set; }
        /// <summary>
        /// デフォルトゲートウエイ
        /// </summary>
        public Int32 MyGateway { get; set; }
        /// <summary>
        /// IPアドレスの有効範囲(MIN)
        /// </summary>
        public Int32 IPSettableMin { get; set; }
        /// <summary>
        /// IPアドレスの有効範囲(MAX)
        /// </summary>
        public Int32 IPSettableMax { get; set; }
        /// <summary>
        /// 評価フラグ
        /// </summary>
        public bool EvaluationFlag { get; set; }
        /// <summary>
        /// 中国仕様対応フラグ
        /// </summary>
        public bool CountryIsCh { get; set; }
        /// <summary>
        /// HTTPS通信のみ対応かするフラグ
        /// </summary>
        public bool IsHttpOnly { get; set; }
        /// <summary>
        /// ログ取得（する）
        /// </summary>
        public bool Logging { get; set; }
        /// <summary>
        /// ログレベル(情報)
        /// </summary>
        public bool LogInformation { get; set; }
        /// <summary>
        /// ログレベル(詳細)
        /// </summary>
        public bool LogVerbose { get; set; }
        /// <summary>
        /// ログレベル(エラー)
        /// </summary>
        public bool LogError { get; set; }
        /// <summary>
        /// ログレベル(警告)
        /// </summary>
        public bool LogWarning { get; set; }
        /// <summary>
        /// ログレベル(重度)
        /// </summary>
        public bool LogCritical { get; set; }
        /// <summary>
        /// ログレベル(デバッグ)
        /// </summary>
        public bool LogDebug { get; set; }
        /// <summary>
        /// ログ最大保持数
        /// </summary>
        public Int32 LogMaxCnt { get; set; }
        /// <summary>
        /// Save writes this value, but ImportData does not copy it. After Load it therefore keeps
        /// whatever the instance already held, which is 3 on a freshly constructed object, whatever
        /// the file says.
        /// </summary>
        public Int32 SegmentHopLimit { get; set; }
        /// <summary>
        /// バージョンアップ送信時のタイムアウト時間
        /// </summary>
        public Int32 TimeoutSendVersionUpFile { get; set; }
        /// <summary>
        /// 全台設定ツールでの取得・設定時のタイムアウト時間
        /// </summary>
        public Int32 TimeoutGetSetdata { get; set; }
        /// <summary>
        /// ネットワーク隔離環境でのインストール設定取得・設定時のタイムアウト時間
        /// </summary>
        public Int32 TimeoutSetup_verup { get; set; }
        /// <summary>
        /// HTTP送信の送信タイムアウト
        /// </summary>
        public Int32 HttpSendTimeout { get; set; }
        /// <summary>
        /// HTTP送信の受信タイムアウト
        /// </summary>
        public Int32 HttpRecvTimeout { get; set; }
        /// <summary>
        /// 登録カメラ台数
        /// </summary>
        public Int32 CameraRegistMax { get; set; }
        /// <summary>
        /// 最大並列数
        /// </summary>
        public Int32 MaxParallel { get; set; }
        /// <summary>
        /// ツールバージョン（新)
        /// </summary>
        public string ToolVer_New { get; set; }
        /// <summary>
        /// ツールバージョン取得先URL(HttpsのURLを記載すること)
        /// </summary>
        public string ToolVerDataURL { get; set; }
        /// <summary>
        /// ツールダウンロードURL
        /// </summary>
        public string ToolDownloadURL { get; set; }
        /// <summary>
        /// ツールメッセージ(英語)
        /// </summary>
        public string ToolMessage_E { get; set; }
        /// <summary>
        /// ツールメッセージ(日本語)
        /// </summary>
        public string ToolMessage_J { get; set; }
        /// <summary>
        /// ツールメッセージ(中国語)
        /// </summary>
        public string ToolMessage_CH { get; set; }
        /// <summary>
        /// アドバタイズメントのSDT取得先URL
        /// </summary>
        public string AdvertisementSdtURL { get; set; }
        /// <summary>
        /// ブラウザ遷移先URL
        /// </summary>
        public string GotoAdBrowserURL { get; set; }
        /// <summary>
        /// アドメッセージ(英語)
        /// </summary>
        public string AdMessage_E { get; set; }
        /// <summary>
        /// アドメッセージ(日本語)
        /// </summary>
        public string AdMessage_J { get; set; }
        /// <summary>
        /// アドメッセージ(中国語)
        /// </summary>
        public string AdMessage_CH { get; set; }
        /// <summary>
        /// 最新ファーム情報取得先URL
        /// </summary>
        public string FirmVerDataURL { get; set; }
        /// <summary>
        /// 外部ソフトサーバURL
        /// </summary>
        public string ExtSoftServerURL { get; set; }
        /// <summary>
        /// HDD容量
        /// </summary>
        public Int32 HDDCapacity { get; set; }
        /// <summary>
        /// 手動復帰監視再起動時間
        /// </summary>
        public Int32 ReworkReStart { get; set; }
        /// <summary>
        /// LPRリザルトCGI周期送信間隔
        /// </summary>
        public Int32 LprResultCgiCycTime { get; set; }
        /// <summary>
        /// LPRリザルトCGI送信個数
        /// </summary>
        public Int32 LprResultNum { get; set; }
        /// <summary>
        /// 読取モード(本体の設定を優先するか)
        /// </summary>
        public bool ReadMode { get; set; }
        /// <summary>
        /// 映像保管サーバのHTTPSポート
        /// </summary>
        public Int32 RecPortHttps { get; set; }
        /// <summary>
        /// ライブ画面のスナップショットサイズ上限横サイズ(非接続時)
        /// </summary>
        public Int32 ResolLimitWidth { get; set; }
        /// <summary>
        /// ライブ画面のスナップショットサイズ上限縦サイズ(非接続時)
        /// </summary>
        public Int32 ResolLimitHeight { get; set; }
        /// <summary>
        /// ライブ画面のファームバージョン詳細
        /// </summary>
        public bool DispFirmVerDetails { get; set; }

        /// <summary>
        /// IP初期化開始IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoStartIP")]
        public Int32 IpAutoStartIP { get; set; }
        /// <summary>
        /// IP初期化順序ID
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoSortID")]
        public Int32 IpAutoSortID { get; set; }
        /// <summary>
        /// IP初期化HTTPポート
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoHttp")]
        public Int32 IpAutoHttp { get; set; }
        /// <summary>
        /// IP初期化HTTPSポート
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoHttps")]
        public Int32 IpAutoHttps { get; set; }
        /// <summary>
        /// IP初期化サブネットマスク
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoSubNet")]
        public string IpAutoSubNet { get; set; }
        /// <summary>
        /// IP初期化ゲートウエイ
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IpAutoGateway")]
        public string IpAutoGateway { get; set; }
        /// <summary>
        /// MACアドレス指定での初期化・設定のファームパス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MacIpSettingFirmPath")]
        public string MacIpSettingFirmPath { get; set; }
        /// <summary>
        /// 管理者設定ユーザ（カメラ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdminInitCamUser")]
        public string AdminInitCamUser { get; set; }        //ユーザ名
        /// <summary>
        /// 管理者設定パスワード（カメラ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdminInitCamPass")]
        public string AdminInitCamPass { get; set; }        //パスワード
        /// <summary>
        /// 管理者設定ユーザ（レコーダ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdminInitRecUser")]
        public string AdminInitRecUser { get; set; }        //ユーザ名
        /// <summary>
        /// 管理者設定パスワード（レコーダ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AdminInitRecPass")]
        public string AdminInitRecPass { get; set; }        //パスワード
        /// <summary>
        /// レコーダ設定 「○○用設定で取得」か「本体から取得」か
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RecSetMode")]
        public bool RecSetMode { get; set; }        //レコーダ設定 「○○用設定で取得」か「本体から取得」か
        /// <summary>
        /// レコーダ設定エディタの機種
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EditorRecId")]
        public Int32 EditorRecId { get; set; }        //レコーダ設定エディタの機種
        /// <summary>
        /// レコーダ設定エディタのバージョン
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EditorVerId")]
        public Int32 EditorVerId { get; set; }        //レコーダ設定エディタのバージョン
        /// <summary>
        /// レコーダ設定コンバートの対象
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ConvertRecId")]
        public Int32 ConvertRecId { get; set; }        //レコーダ設定コンバートの対象
        /// <summary>
        /// 言語ID
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("LanguageId")]
        public Int32 LanguageId { get; set; }        //言語ID
        /// <summary>
        /// ユーザ登録用バイナリファイル保存先
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("BinTxtSaveLocation")]
        public string BinTxtSaveLocation { get; set; }        //ユーザ登録用バイナリファイル保存先

        /// <summary>
        /// CGIリスト（テキスト）の保存先
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CGIListPath")]
        public string CGIListPath { get; set; }

        /// <summary>
        /// CGIリスト（テキスト）の保存先（PSS）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SaveRespDir")]
        public string SaveRespDir { get; set; }

        /// <summary>
        /// レスポンス（テキスト）をファイル保存するか？
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsSaveResp")]
        public bool IsSaveResp { get; set; }

        /// <summary>
        /// HTTPメソッド指定
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("HttpMethod")]
        public Int32 HttpMethod { get; set; }

        /// <summary>
        /// カメラダウンロード(カメラ) DownLoadDownLoad
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadDownLoad")]
        public bool DownLoadDownLoad { get; set; }

        /// <summary>
        /// カメラダウンロード(設定ファイル) DownLoadConfigFile
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadConfigFile")]
        public bool DownLoadConfigFile { get; set; }

        /// <summary>
        /// カメラダウンロード(LOGファイル) DownLoadLogFile
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadLogFile")]
        public bool DownLoadLogFile { get; set; }

        /// <summary>
        /// カメラダウンロード(シーンファイル) DownLoadSenceFile
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadSenceFile")]
        public bool DownLoadSenceFile { get; set; }

        /// <summary>
        /// カメラダウンロード(スナップショット) DownLoadSnapShot
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadSnapShot")]
        public bool DownLoadSnapShot { get; set; }

        /// <summary>
        /// カメラダウンロード(レポーティング) DownLoadReporting
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DownLoadReporting")]
        public bool DownLoadReporting { get; set; }

        /// <summary>
        /// エクセルが存在するか
        /// </summary>
        public bool IsExistsExcel { get; set; }

        /// <summary>
        /// 汎用アップロードファイルパス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UploadFilePath")]
        public string UploadFilePath { get; set; }

        /// <summary>
        /// 汎用アップロードカテゴリー
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("UploadCategory")]
        public Int32 UploadCategory { get; set; }

        /// <summary>
        /// 表示（タイトル）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsCamTitle")]
        public bool IsCamTitle { get; set; }

        /// <summary>
        /// ML追加要求H264受信
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsH264MLADD")]
        public bool IsH264MLADD { get; set; }

        /// <summary>
        /// 汎用アップロード有効化
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsRecNetwork")]
        public bool IsRecNetwork { get; set; }

        /// <summary>
        /// 対象機種変更時のバージョン番号(upload(2.0追加))
        /// </summary>
        public Int32 UploadModelNo { get; set; }

        /// <summary>
        /// CU980検索のIPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CU980IPAddr")]
        public string CU980IPAddr { get; set; }

        /// <summary>
        /// CU980検索対象ファームパス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CU980FirmPath")]
        public string CU980FirmPath { get; set; }

        /// <summary>
        /// 証明書管理の処理
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngSetting")]
        public Int32 CertMngSetting { get; set; }

        /// <summary>
        /// 証明書管理の証明書ファイルの配置先  
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngCaFilePath")]
        public string CertMngCaFilePath { get; set; }

        /// <summary>
        /// 証明書管理のCertMngIEEE8021xOnOff
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngIEEE8021xOnOff")]
        public Int32 CertMngIEEE8021xOnOff { get; set; }

        /// <summary>
        /// 証明書管理のユーザ名
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngUser")]
        public string CertMngUser { get; set; }

        /// <summary>
        /// 証明書管理のパスワード
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngPassword")]
        public string CertMngPassword { get; set; }

        /// <summary>
        /// 証明書管理のパスワード再度
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngRePassword")]
        public string CertMngRePassword { get; set; }

        /// <summary>
        /// 証明書管理の認証方式
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CertMngEAPMethods")]
        public Int32 CertMngEAPMethods { get; set; }

        /// <summary>
        /// 一覧初期表示デフォルト選択
        /// </summary>
        public Int32 InitSetMode { get; set; }

        /// <summary>
        /// IP範囲指定　IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeIpAddr")]
        public string IPRangeIpAddr { get; set; }
        /// <summary>
        /// IP範囲指定　HTTP通信でのデバイス接続
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeHTTPConnect")]
        public bool IPRangeHTTPConnect { get; set; }
        /// <summary>
        /// IP範囲指定　HTTPポート
        /// http or httpsのチェックで、通信モードが変わったときに使用
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangePortNumHttp")]
        public Int32 IPRangePortNumHttp { get; set; }
        /// <summary>
        /// IP範囲指定　HTTPSポート
        /// http or httpsのチェックで、通信モードが変わったときに使用
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangePortNumHttps")]
        public Int32 IPRangePortNumHttps { get; set; }
        /// <summary>
        /// IP範囲指定　ユーザ名（カメラ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeCamUser")]
        public string IPRangeCamUser { get; set; }
        /// <summary> 
        /// IP範囲指定　パスワード（カメラ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeCamPass")]
        public string IPRangeCamPass { get; set; }
        /// <summary>
        /// IP範囲指定　ユーザ名（レコーダ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeRecUser")]
        public string IPRangeRecUser { get; set; }
        /// <summary>
        /// IP範囲指定　パスワード（レコーダ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeRecPass")]
        public string IPRangeRecPass { get; set; }
        /// <summary>
        /// ログイン要求せずにデバイスが見つからないエラーとする
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IPRangeNoFindTarget")]
        public bool IPRangeNoFindTarget { get; set; }
        /// <summary>
        /// IP範囲指定　IP検索リストの表示個数
        /// </summary>
        public int SearchIPAddrCnt;
        /// <summary>
        /// IP範囲指定　IP検索リスト
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Int32[,] SearchIPAddress;
        /// <summary>
        /// リトライ用IPリスト
        /// </summary>
        public List<Lorvolin.Bus.AdminConsole.AcCommon.TargetDeviceInfo> SearchIPRetryList;

        /// <summary>
        /// IP個別デフォルト　機種名（カメラ）
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualDevModelName")]
        public string ManualDevModelName { get; set; }
        /// <summary>
        /// IP個別デフォルト　開始IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualDefaultStIp")]
        public string ManualDefaultStIp { get; set; }
        /// <summary>
        /// IP個別デフォルト　終了IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualDefaultEnIp")]
        public string ManualDefaultEnIp { get; set; }
        /// <summary>
        /// IP個別　開始IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualStartIpAddr")]
        public Int32 ManualStartIpAddr { get; set; }
        /// <summary>
        /// IP個別　終了IPアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualEndIpAddr")]
        public Int32 ManualEndIpAddr { get; set; }
        /// <summary>
        /// IP個別　HTTP通信でのデバイス接続
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualHTTPConnect")]
        public bool ManualHTTPConnect { get; set; }
        /// <summary>
        /// HTTPポート
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualPortNumHttp")]
        public Int32 ManualPortNumHttp { get; set; }
        /// <summary>
        /// HTTPSポート
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualPortNumHttps")]
        public Int32 ManualPortNumHttps { get; set; }
        /// <summary>
        /// IP個別 カメラユーザ名
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualCamUserName")]
        public string ManualCamUserName { get; set; }
        /// <summary>
        /// IP個別 カメラパスワード
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualCamPassword")]
        public string ManualCamPassword { get; set; }
        /// <summary>
        /// IP個別 レコーダユーザ名
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualRecUserName")]
        public string ManualRecUserName { get; set; }
        /// <summary>
        /// IP個別 レコーダパスワード
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ManualRecPassword")]
        public string ManualRecPassword { get; set; }
        /// <summary>
        /// 手動復帰先ファーム
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ReworkFirmPath")]
        public string ReworkFirmPath { get; set; }
        /// <summary>
        /// 手動復帰ファームパス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ReworkFirmFilePath")]
        public string ReworkFirmFilePath { get; set; }
        /// <summary>
        /// 手動復帰接続モード
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ReworkIsFirmDirect")]
        public bool ReworkIsFirmDirect { get; set; }
        /// <summary>
        /// 実行モジュールファイルインストール　 最後に実行したときの拡張子選択
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtInstSelExtKind")]
        public Int32 ExtInstSelExtKind { get; set; }
        /// <summary>
        /// 実行モジュールファイルインストール　実行モジュールファイルパス
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtInstExtPath")]
        public string ExtInstExtPath { get; set; }
        /// <summary>
        /// 有効化ライセンス入力ファイル発行　 最後に実行したときの拡張子選択
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtKeyIssueSelExtKind")]
        public Int32 ExtKeyIssueSelExtKind { get; set; }
        /// <summary>
        /// 有効化ライセンス入力ファイル取込 　最後に実行したときの拡張子選択
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtKeyEntrySelExtKind")]
        public Int32 ExtKeyEntrySelExtKind { get; set; }
        /// <summary>
        /// 設定/復元 　最後に実行したときの拡張子選択
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtSettingSelExtKind")]
        public Int32 ExtSettingSelExtKind { get; set; }
        /// <summary>
        /// アンインストールモジュールファイル実行　最後に実行したときの拡張子選択
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ExtUninstSelExtKind")]
        public Int32 ExtUninstSelExtKind { get; set; }

        /// <summary>
        /// レコーダ設定コンボ
        /// </summary>
        public List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo> RecModelCmbList;

        /// <summary>
        /// レコーダ設定　バージョンコンボ
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<Int32, List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>> RecVerCmbDic;

        /// <summary>
        /// レコーダ設定　コンバートコンボ
        /// </summary>
        public List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo> RecConvertCmbList;

        /// <summary>
        /// パラメータエディタの引数　設定内容から必要そうなデータを抜き出しておきたい
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<Int32, string[]> PropEditerArgDic;

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ItemInitValueDataClass()
        {
            // XmlSerializer builds the object through this constructor before it assigns the
            // elements it finds. Any element missing from the file therefore keeps the value set
            // here in the deserialized copy. These IP-related Int32 values start at 0, and
            // ImportData copies all five of them.
            MyIPAddr = 0;
            MySubnet = 0;
            MyGateway = 0;
            IPSettableMin = 0;
            IPSettableMax = 0;
            // ImportData copies EvaluationFlag, but it does not copy CountryIsCh or IsHttpOnly.
            // Those two stay false after Load on a fresh instance, even when the file holds true.
            EvaluationFlag = false;
            CountryIsCh = false;
            IsHttpOnly = false;
            // None of the logging switches below, nor LogMaxCnt, are copied by ImportData, so
            // after Load they keep these defaults. Every level except debug is on.
            Logging = true;
            LogInformation = true;
            LogVerbose = true;
            LogError = true;
            LogWarning = true;
            LogCritical = true;
            LogDebug = false;
            // Worked case: a file containing LogMaxCnt 50, loaded into a new instance, leaves
            // LogMaxCnt at 30. The element is read into the deserialized copy, but ImportData
            // never transfers it.
            LogMaxCnt = 30;
            SegmentHopLimit = 3;
            // 500 * 10 * 120 * 2 evaluates to 1,200,000. TimeoutGetSetdata, TimeoutSetup_verup,
            // HttpSendTimeout and HttpRecvTimeout are not assigned here, so they start at 0.
            // ImportData copies none of the five timeout values.
            TimeoutSendVersionUpFile = 500 * 10 * 120 * 2;
            // ImportData copies MaxParallel but not CameraRegistMax. After Load, CameraRegistMax
            // stays 1024 on a fresh instance while MaxParallel takes the file's value.
            CameraRegistMax = 1024;
            MaxParallel = 8;
            // Strings are set to string.Empty rather than left null, so XmlSerializer writes an
            // empty element for each instead of omitting it. The tool messages, advertisement URLs
            // and ad messages are not copied by ImportData, but the four URL settings
            // ToolVerDataURL, ToolDownloadURL, FirmVerDataURL and ExtSoftServerURL are.
            ToolVerDataURL = string.Empty;
            ToolDownloadURL = string.Empty;
            ToolMessage_E = string.Empty;
            ToolMessage_J = string.Empty;
            ToolMessage_CH = string.Empty;
            FirmVerDataURL = string.Empty;
            ExtSoftServerURL = string.Empty;
            AdvertisementSdtURL = string.Empty;
            GotoAdBrowserURL = string.Empty;
            AdMessage_E = string.Empty;
            AdMessage_J = string.Empty;
            AdMessage_CH = string.Empty;
            // ImportData copies HDDCapacity, ResolLimitWidth, ResolLimitHeight and
            // DispFirmVerDetails. It does not copy ReworkReStart, ReadMode or RecPortHttps.
            HDDCapacity = 0;
            // LprResultCgiCycTime and LprResultNum are not assigned anywhere in this class, so
            // they start at 0. ImportData does not copy them either.
            ReworkReStart = 90;
            ToolVer_New = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ReadMode = false;
            // The port 443 used here is also the default for IpAutoHttps, IPRangePortNumHttps and
            // ManualPortNumHttps. Of those, only this one is not copied by ImportData.
            RecPortHttps = 443;
            ResolLimitWidth = 0;
            ResolLimitHeight = 0;
            DispFirmVerDetails = false;
            // IP自動初期化
            IpAutoStartIP = AcCommon.ConvertIp.ToInt("192.168.0.10");
            // IpAutoStartIP, set just above from a dotted string, is an Int32. IpAutoSubNet and
            // IpAutoGateway stay as dotted strings. ImportData copies all six IpAuto values.
            IpAutoSortID = 0;
            IpAutoHttp = 80;
            IpAutoHttps = 443;
            IpAutoSubNet = "255.255.255.255";
            IpAutoGateway = "192.168.0.1";
            //MACアドレス指定でのIP初期化・設定
            MacIpSettingFirmPath = string.Empty;

            // 管理者設定
            AdminInitCamUser = string.Empty;
            // All four administrator credentials start empty, and ImportData copies all of them.
            // MacIpSettingFirmPath, set just above, is copied as well.
            AdminInitCamPass = string.Empty;
            AdminInitRecUser = string.Empty;
            AdminInitRecPass = string.Empty;

            // レコーダ設定
            RecSetMode = true;
            // RecSetMode, EditorRecId, EditorVerId, ConvertRecId and LanguageId are all copied by
            // ImportData. The combo collections created below start empty here, and ImportData
            // replaces them with empty ones again.
            EditorRecId = 7;      // WJ-NX400/K
            EditorVerId = 0;      // 一番上を選択
            ConvertRecId = 7;     // WJ-NX400/K

            // 言語
            LanguageId = 1;       // 日本語

            // ユーザ登録bin用bitmap
            BinTxtSaveLocation = string.Empty;

            // レコーダ設定コンボ
            RecModelCmbList = new List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>();

            // レコーダ設定　バージョンコンボ
            RecVerCmbDic = new Dictionary<Int32, List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>>();

            // レコーダ設定　コンバートコンボ
            RecConvertCmbList = new List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>();

            // パラメータエディタ引数
            PropEditerArgDic = new Dictionary<Int32, string[]>();

            // CGI
            CGIListPath = string.Empty;
            // ImportData copies CGIListPath, SaveRespDir, IsSaveResp and HttpMethod, so these
            // defaults only matter when the file lacks those elements.
            SaveRespDir = string.Empty;
            IsSaveResp = true;
            HttpMethod = 0;
            // The first three download switches default to true and the last three to false.
            // ImportData copies all six, and it also copies UploadFilePath and UploadCategory.
            DownLoadDownLoad = true;
            DownLoadConfigFile = true;
            DownLoadLogFile = true;
            DownLoadSenceFile = false;
            DownLoadSnapShot = false;
            DownLoadReporting = false;
            UploadFilePath = string.Empty;
            UploadCategory = 0;
            // IsCamTitle and IsH264MLADD default to true and IsRecNetwork to false, and all three
            // are copied on import. IsExistsExcel is never assigned here, so it is false. Save
            // writes it, but ImportData does not read it back.
            IsCamTitle = true;
            IsH264MLADD = true;
            IsRecNetwork = false;

            // ImportData copies this value, as it does CU980IPAddr and CU980FirmPath, set below.
            UploadModelNo = -1;

            //CU980IPアドレス
            CU980IPAddr = string.Empty;
            //CU980ファームパス
            CU980FirmPath = string.Empty;

            //証明書管理  初期値は自動採番
            CertMngSetting = 0;
            // Every certificate-management value, including CertMngSetting set above, is copied by
            // ImportData. CertMngIEEE8021xOnOff is the only one of them that starts at a nonzero
            // value.
            CertMngCaFilePath = string.Empty;
            CertMngIEEE8021xOnOff = 1;
            CertMngUser = string.Empty;
            CertMngPassword = string.Empty;
            CertMngRePassword = string.Empty;
            CertMngEAPMethods = 0;

            //一覧初期表示デフォルト選択 初期値は自動
            InitSetMode = -1;
            // InitSetMode, set just above to -1, is not copied by ImportData, so Load leaves it at
            // -1 on a fresh instance. Every IPRange value below is copied.
            IPRangeIpAddr = string.Empty;
            IPRangeHTTPConnect = false;
            IPRangePortNumHttp = 80;
            IPRangePortNumHttps = 443;
            IPRangeCamUser = string.Empty;
            IPRangeCamPass = string.Empty;
            IPRangeRecUser = string.Empty;
            IPRangeRecPass = string.Empty;
            IPRangeNoFindTarget = true;       //ログイン要求せずにデバイスが見つからないエラーとする
            // SearchIPAddrCnt is a public field, so Save writes it, but ImportData does not copy
            // it. SearchIPAddress and SearchIPRetryList are never assigned in this class, so they
            // stay null. XmlSerializer omits a null list, and ImportData copies neither of them.
            SearchIPAddrCnt = 0;
            ManualDevModelName = string.Empty;
            // The default range bounds are kept as dotted strings, whereas ManualStartIpAddr and
            // ManualEndIpAddr are Int32 and start at 0. ImportData copies all of the Manual
            // values.
            ManualDefaultStIp = "192.168.0.10";
            ManualDefaultEnIp = "192.168.0.11";
            ManualStartIpAddr = 0;
            ManualEndIpAddr = 0;
            ManualHTTPConnect = false;
            ManualPortNumHttp = 80;
            ManualPortNumHttps = 443;
            ManualCamUserName = string.Empty;
            ManualCamPassword = string.Empty;
            ManualRecUserName = string.Empty;
            ManualRecPassword = string.Empty;
            // The Rework paths and ReworkIsFirmDirect are copied on import. The Ext...SelExtKind
            // fields and ExtInstExtPath assigned below are saved but not imported, so after Load
            // they keep Int32.MinValue and the empty string on a fresh instance.
            ReworkFirmPath = string.Empty;
            ReworkFirmFilePath = string.Empty;
            ReworkIsFirmDirect = false;
            // 実行モジュールファイルインストール　 最後に実行したときの拡張子選択
            ExtInstSelExtKind = Int32.MinValue;
            // 実行モジュールファイルインストール　実行モジュールファイルパス
            ExtInstExtPath = string.Empty;
            // 有効化ライセンス入力ファイル発行　 最後に実行したときの拡張子選択
            ExtKeyIssueSelExtKind = Int32.MinValue;
            // 有効化ライセンス入力ファイル取込 　最後に実行したときの拡張子選択
            ExtKeyEntrySelExtKind = Int32.MinValue;
            // 設定/復元 　最後に実行したときの拡張子選択
            ExtSettingSelExtKind = Int32.MinValue;
            // アンインストールモジュールファイル実行　最後に実行したときの拡張子選択
            ExtUninstSelExtKind = Int32.MinValue;
        }
        #endregion
        #region メソッド
        /// <summary>
        /// データインポート
        /// </summary>
        public void ImportData(ItemInitValueDataClass data)
        {
            // ImportData copies selected members of data into this instance one at a time;
            // everything else in data is ignored. It does not check for null, so a null argument
            // fails with NullReferenceException on this first access.
            MyIPAddr = data.MyIPAddr;
            MySubnet = data.MySubnet;
            MyGateway = data.MyGateway;
            IPSettableMin = data.IPSettableMin;
            IPSettableMax = data.IPSettableMax;
            EvaluationFlag = data.EvaluationFlag;
            // Only EvaluationFlag and MaxParallel are taken from the group of flags, logging and
            // timeout settings. Everything between them in the class keeps this instance's current
            // value.
            MaxParallel = data.MaxParallel;
            ToolVerDataURL = data.ToolVerDataURL;
            ToolDownloadURL = data.ToolDownloadURL;
            FirmVerDataURL = data.FirmVerDataURL;
            ExtSoftServerURL = data.ExtSoftServerURL;
            HDDCapacity = data.HDDCapacity;

            // These two size limits are the only display-size values copied.
            ResolLimitWidth = data.ResolLimitWidth;
            ResolLimitHeight = data.ResolLimitHeight;

            DispFirmVerDetails = data.DispFirmVerDetails;
            // IpAutoStartIP is copied as the Int32 it was stored as, so no string conversion
            // happens on import.
            IpAutoStartIP = data.IpAutoStartIP;
            IpAutoSortID = data.IpAutoSortID;
            IpAutoHttp = data.IpAutoHttp;
            IpAutoHttps = data.IpAutoHttps;
            IpAutoSubNet = data.IpAutoSubNet;
            IpAutoGateway = data.IpAutoGateway;

            MacIpSettingFirmPath = data.MacIpSettingFirmPath;

            AdminInitCamUser = data.AdminInitCamUser;
            AdminInitCamPass = data.AdminInitCamPass;
            AdminInitRecUser = data.AdminInitRecUser;
            AdminInitRecPass = data.AdminInitRecPass;

            RecSetMode = data.RecSetMode;
            EditorRecId = data.EditorRecId;
            EditorVerId = data.EditorVerId;
            ConvertRecId = data.ConvertRecId;

            LanguageId = data.LanguageId;

            BinTxtSaveLocation = data.BinTxtSaveLocation;

            // This does not take data.ToolVer_New, so the version string the constructor computed
            // is cleared whenever ImportData runs. The four collections assigned next are new
            // empty instances, so any combo lists written to the file are dropped, as is anything
            // already stored in this object.
            ToolVer_New = string.Empty;
            // レコーダ設定コンボ
            RecModelCmbList = new List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>();

            // レコーダ設定　バージョンコンボ
            RecVerCmbDic = new Dictionary<Int32, List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>>();

            // レコーダ設定　コンバートコンボ
            RecConvertCmbList = new List<Lorvolin.Bus.AdminConsole.AcWpfControl.ComboItemInfo>();

            // パラメータエディタ引数
            PropEditerArgDic = new Dictionary<Int32, string[]>();

            // From here to the end, every remaining mapped member is copied as is, with no range
            // or format checks.
            CGIListPath = data.CGIListPath;
            SaveRespDir = data.SaveRespDir;
            IsSaveResp = data.IsSaveResp;

            HttpMethod = data.HttpMethod;

            // These six switches are copied together, so the download selection from the file
            // replaces the defaults as a set.
            DownLoadDownLoad = data.DownLoadDownLoad;
            DownLoadConfigFile = data.DownLoadConfigFile;
            DownLoadLogFile = data.DownLoadLogFile;
            DownLoadSenceFile = data.DownLoadSenceFile;
            DownLoadSnapShot = data.DownLoadSnapShot;
            DownLoadReporting = data.DownLoadReporting;
            UploadFilePath = data.UploadFilePath;
            UploadCategory = data.UploadCategory;
            IsCamTitle = data.IsCamTitle;
            IsH264MLADD = data.IsH264MLADD;
            IsRecNetwork = data.IsRecNetwork;

            // 対象機種変更時のバージョン番号(upload(2.0追加))
            UploadModelNo = data.UploadModelNo;

            //CU980IPアドレス
            CU980IPAddr = data.CU980IPAddr;
            //CU980ファームパス
            CU980FirmPath = data.CU980FirmPath;

            //証明書管理 
            CertMngSetting = data.CertMngSetting;
            // The stored password and its re-entry are copied independently, and nothing checks
            // that they match.
            CertMngCaFilePath = data.CertMngCaFilePath;
            CertMngIEEE8021xOnOff = data.CertMngIEEE8021xOnOff;
            CertMngUser = data.CertMngUser;
            CertMngPassword = data.CertMngPassword;
            CertMngRePassword = data.CertMngRePassword;
            CertMngEAPMethods = data.CertMngEAPMethods;

            // Both IPRange port numbers are copied even when IPRangeHTTPConnect selects only one
            // scheme.
            IPRangeIpAddr = data.IPRangeIpAddr;
            IPRangeHTTPConnect = data.IPRangeHTTPConnect;
            IPRangePortNumHttp = data.IPRangePortNumHttp;
            IPRangePortNumHttps = data.IPRangePortNumHttps;
            IPRangeCamUser = data.IPRangeCamUser;
            IPRangeCamPass = data.IPRangeCamPass;
            IPRangeRecUser = data.IPRangeRecUser;
            IPRangeRecPass = data.IPRangeRecPass;
            IPRangeNoFindTarget = data.IPRangeNoFindTarget;
            // The Manual range is copied in both forms: the default dotted strings and the Int32
            // start and end values.
            ManualDevModelName = data.ManualDevModelName;
            ManualDefaultStIp = data.ManualDefaultStIp;
            ManualDefaultEnIp = data.ManualDefaultEnIp;
            ManualStartIpAddr = data.ManualStartIpAddr;
            ManualEndIpAddr = data.ManualEndIpAddr;
            ManualHTTPConnect = data.ManualHTTPConnect;
            ManualPortNumHttp = data.ManualPortNumHttp;
            ManualPortNumHttps = data.ManualPortNumHttps;
            ManualCamUserName = data.ManualCamUserName;
            ManualCamPassword = data.ManualCamPassword;
            ManualRecUserName = data.ManualRecUserName;
            ManualRecPassword = data.ManualRecPassword;
            // ReworkReStart is not copied here, even though these other Rework settings are.
            ReworkFirmPath = data.ReworkFirmPath;
            ReworkFirmFilePath = data.ReworkFirmFilePath;
            // This is the last member copied. Nothing after it in the class, including the Ext...
            // values, is transferred.
            ReworkIsFirmDirect = data.ReworkIsFirmDirect;
        }

        /// <summary>
        /// 初期値データ取込
        /// </summary>
        public void Load(string path)
        {
            // The path argument is a directory; the file name is appended here.
            string fp = System.IO.Path.Combine(path, FILENAME);
            // This default instance is replaced when the file exists. Otherwise it is not used,
            // because Save writes this instance rather than dic.
            ItemInitValueDataClass dic = new ItemInitValueDataClass();

            // When the file is absent, nothing is read, and this instance keeps whatever values it
            // already had.
            if (System.IO.File.Exists(fp))
            {
                // ファイルから読み込み
                System.IO.FileStream fs = new System.IO.FileStream(fp, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                // Deserialize throws InvalidOperationException on malformed XML. In that case the
                // stream is never closed and ImportData is not called.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ItemInitValueDataClass));
                // Elements missing from the file keep the constructor defaults in dic, because
                // XmlSerializer starts from a new instance.
                dic = (ItemInitValueDataClass)serializer.Deserialize(fs);
                fs.Close();
                // Only the members listed in ImportData reach this instance. For example, a
                // LogMaxCnt of 50 in the file is read into dic but never applied here.
                ImportData(dic);
            }
            else
            {
                // Creating the file from the current values means a first run on a fresh instance
                // writes the defaults. The next Load then reads that file back through ImportData.
                Save(path);
            }
        }

        /// <summary>
        /// 初期値データ保存
        /// </summary>
        public void Save(string path)
        {
            // FileMode.Create overwrites an existing file from the start. Encoding.UTF8 writes a
            // byte-order mark first. The directory must already exist, or the FileStream
            // constructor throws.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(new System.IO.FileStream(System.IO.Path.Combine(path, FILENAME), System.IO.FileMode.Create), System.Text.Encoding.UTF8);
            // The XmlIgnore marks on the two dictionaries and the two-dimensional array are needed
            // here. XmlSerializer cannot handle those types and would throw while being
            // constructed.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ItemInitValueDataClass));
            // Every public property and public field not marked XmlIgnore is serialized, including the login names and
            // passwords, and the file's root element is ItemInitValue.
            serializer.Serialize(sw, this);
            // Close also closes the wrapped FileStream. After this the file holds the complete
            // document and nothing is left open.
            sw.Flush();
            sw.Close();
        }
        #endregion
    }
}
