using System;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 管理コンソール共通定義
    /// Item IDs, grid column IDs and names, state codes and word IDs shared by the model, the
    /// data-grid builders and the screens. Numbers that the code gives (literals, comments) are
    /// kept; every other number is chosen here once and said so at its declaration.
    /// </summary>
    public static class Define
    {
        #region 定数

        /// <summary>
        /// アップロード種別: 外部アプリファイルの先頭値
        /// Categories 1..9 are the file kinds of the upload screen (9 is what the device is sent for
        /// an extension app); every value from here on is one extension app (chosen: 10).
        /// </summary>
        public const int UPCategory_ExtApp = 10;

        /// <summary>
        /// 機器種別: レコーダー (TargetDeviceInfo.DevType 0 = recorder, 1 = camera as IPRangeSearchModel sets them)
        /// </summary>
        public const int DEV_RECORDER = 0;

        /// <summary>
        /// 認証状態 NG (value of DeviceProperty.AUTH_STATE): the login-NG user-auth state.
        /// </summary>
        public const int AUTH_NG = (int)StateUserAuth.LoginNg;

        #endregion

        #region 画面アイテムID (ViewItemData.ItemID)

        // Chosen in a range of item IDs that no screen uses (10273..10281); the flyout, grid and
        // navigation-button items of the extension-software and progress screens.

        /// <summary>フライアウトメッセージ追加 (FlyoutMessageCtrl)</summary>
        public const int ItemID_AddMessage = 10273;

        /// <summary>表示列IDリスト (List&lt;int&gt;)</summary>
        public const int ItemID_DispDevIDList = 10274;

        /// <summary>検索範囲ラベル文字列</summary>
        public const int ItemID_SearchRangeLabelText = 10275;

        /// <summary>データグリッドのセル表示変換 (ItemWordCtrl)</summary>
        public const int ItemID_DatagridCellDataBinder = 10276;

        /// <summary>ナビメニューボタン1 表示状態 (Visibility)</summary>
        public const int ItemID_NaviMenuBtn1Visibility = 10277;

        /// <summary>ナビメニューボタン2 表示状態 (Visibility)</summary>
        public const int ItemID_NaviMenuBtn2Visibility = 10278;

        /// <summary>ナビメニューボタン1 アイコン (IconItemData)</summary>
        public const int ItemID_NaviMenuBtn1Icon = 10279;

        /// <summary>ナビメニューボタン1 文字列</summary>
        public const int ItemID_NaviMenuBtn1Text = 10280;

        /// <summary>ナビメニューボタン1 押下時のイベントID</summary>
        public const int ItemID_NaviMenuBtn1CtrlId = 10281;

        /// <summary>
        /// IPアドレス設定画面・初期登録設定画面のアイテムID (used as case labels).
        /// Chosen in the unused range 10190..10209 (10205 is the IP screen's own word item).
        /// </summary>
        public static class ItemKey
        {
            /// <summary>自動設定: 開始IP (文字列)</summary>
            public const int IP_ADDR_IPAUTO_STARTIP = 10190;
            /// <summary>自動設定: カメラ並び順</summary>
            public const int IP_ADDR_IPAUTO_SORTID = 10191;
            /// <summary>自動設定: HTTPポート</summary>
            public const int IP_ADDR_IPAUTO_HTTP = 10192;
            /// <summary>自動設定: HTTPSポート</summary>
            public const int IP_ADDR_IPAUTO_HTTPS = 10193;
            /// <summary>自動設定: サブネットマスク</summary>
            public const int IP_ADDR_IPAUTO_ADR = 10194;
            /// <summary>自動設定: ゲートウェイ</summary>
            public const int IP_ADDR_IPAUTO_GATEWAY = 10195;
            /// <summary>設定可能IP 下限</summary>
            public const int IP_ADDR_IP_MIN = 10196;
            /// <summary>設定可能IP 上限</summary>
            public const int IP_ADDR_IP_MAX = 10197;
            /// <summary>HTTPのみ</summary>
            public const int IP_ADDR_ISHTTPONLY = 10198;
            /// <summary>動作モード</summary>
            public const int IP_ADDR_ACTION_MODE = 10199;
            /// <summary>MAC/IP 対応ファイルパス</summary>
            public const int IP_ADDR_FIRM_PATH = 10200;
            /// <summary>グリッド最終列の文字列</summary>
            public const int IP_ADDR_LAST_COLUMN_WORD = 10201;
            /// <summary>列アイテム語群定義 (ItemWordCtrl)</summary>
            public const int IP_ADDR_ITEM_CTRL = 10202;
            /// <summary>IP重複管理 (IPDuplicateManager)</summary>
            public const int IP_ADDR_IP_REPEAT = 10203;
            /// <summary>PCのIPアドレス</summary>
            public const int IP_ADDR_PC_INFORMATION = 10204;
            /// <summary>初期登録: カメラ ユーザー名</summary>
            public const int ADMIN_INIT_CAM_USER = 10206;
            /// <summary>初期登録: カメラ パスワード</summary>
            public const int ADMIN_INIT_CAM_PASS = 10207;
            /// <summary>初期登録: レコーダー 管理者ユーザー名</summary>
            public const int ADMIN_INIT_REC_ADMIN_USER = 10208;
            /// <summary>初期登録: レコーダー 管理者パスワード</summary>
            public const int ADMIN_INIT_REC_ADMIN_PASS = 10209;
        }

        /// <summary>
        /// 画面アイテムID (cast to int).
        /// DEVICE_LIST is the device DataTable item that DGDataManager.MakeDgData returns (10115);
        /// the rework-wizard items are chosen (10282..10284).
        /// </summary>
        public enum ORDER_ID
        {
            /// <summary>機器一覧 (DataTable)</summary>
            DEVICE_LIST = 10115,
            /// <summary>リワーク: ファームウェアフォルダ</summary>
            REWORK_FirmPath = 10282,
            /// <summary>リワーク: ファームウェアファイル</summary>
            REWORK_FirmFilePath = 10283,
            /// <summary>リワーク: ファイルを直接指定</summary>
            REWORK_IsFirmDirect = 10284,
        }

        /// <summary>
        /// 画面アイテムID (グリッド): the column list and the device table that MakeDgData returns.
        /// </summary>
        public enum ViewItemID
        {
            /// <summary>カラム表示情報</summary>
            ColumnList = 10114,
            /// <summary>表示対象機器データテーブル</summary>
            DeviceList = 10115,
        }

        /// <summary>
        /// 入力制限ID (Utility.CreateInputLimit): the numbers DeviceListView passes for the same
        /// host and port boxes.
        /// </summary>
        public static class InputLimitIndex
        {
            /// <summary>ホスト名</summary>
            public const int HostName = 10330;
            /// <summary>ポート番号</summary>
            public const int IptPort = 10289;
        }

        #endregion

        #region イベントID

        /// <summary>
        /// 画面イベントID (MainController.AdminConsoleEventProcess).
        /// The grid actions take the IDs DeviceListViewModel raises for the same actions
        /// (1020/1021/1023/1024/1029); the HTTPS-port-busy message takes the receive-port-busy ID
        /// 1107 (both set SingletonHelper.ServiceStartErrorMsg first). PortChangeSuccess and
        /// WriteCommand are chosen (1110, 1111).
        /// </summary>
        public enum EventList
        {
            /// <summary>選択行をチェック (行選択→スクロール)</summary>
            ChkBoxToSelect = 1020,
            /// <summary>ブラウザを開く</summary>
            Execute_Browser = 1021,
            /// <summary>選択機器内エラー修正</summary>
            ErrModifySelect = 1023,
            /// <summary>全機器内エラー修正</summary>
            ErrModifyAll = 1024,
            /// <summary>表示の更新 (フィルタ・ソート)</summary>
            DataTableUpdateFromView = 1029,
            /// <summary>使用中ポートのメッセージ表示</summary>
            DisplayInvalidHTTPSPortMessage = 1107,
            /// <summary>ポート変更成功</summary>
            PortChangeSuccess = 1110,
            /// <summary>機器への書込み</summary>
            WriteCommand = 1111,
        }

        #endregion

        #region データグリッド

        /// <summary>
        /// データグリッドの列名 (DataTable column names; each name is its own value).
        /// </summary>
        public static class DataGridColumnName
        {
            public const string Index = "Index";
            public const string Check = "Check";
            public const string State = "State";
            public const string DeviceState = "DeviceState";
            public const string FWState = "FWState";
            public const string Process = "Process";
            public const string IPAddr = "IPAddr";
            public const string SubNet = "SubNet";
            public const string Gateway = "Gateway";
            public const string DNS = "DNS";
            public const string IPAddrPcPort = "IPAddrPcPort";
            public const string SubNetPcPort = "SubNetPcPort";
            public const string ConnectMode = "ConnectMode";
            public const string Http = "Http";
            public const string HttpState = "HttpState";
            public const string MacAddr = "MacAddr";
            public const string ModelName = "ModelName";
            public const string ModelNo = "ModelNo";
            public const string DevType = "DevType";
            public const string IntegrateModel = "IntegrateModel";
            public const string SerialNo = "SerialNo";
            public const string Version = "Version";
            public const string CurrentVersion = "CurrentVersion";
            public const string LatestEdition = "LatestEdition";
            public const string Quantity = "Quantity";
            public const string ProgressBar = "ProgressBar";
            public const string Message = "Message";
            public const string FileName = "FileName";
            public const string ExtAppName = "ExtAppName";
            public const string NotifyAllow = "NotifyAllow";
            public const string ThumbnailAllow = "ThumbnailAllow";
            public const string MprId = "MprId";
            public const string AiVMDInstallId = "AiVMDInstallId";
            public const string AiVMDInstallState = "AiVMDInstallState";
            public const string AiPrivacyGuardInstallState = "AiPrivacyGuardInstallState";
            public const string NumberPlateImg = "NumberPlateImg";
            public const string RecognitionResult = "RecognitionResult";
            public const string PlateType = "PlateType";
            public const string Reliability = "Reliability";
            public const string Time = "Time";
            public const string Area = "Area";
            public const string Division = "Division";
            public const string PlatePositionLeftCenter = "PlatePositionLeftCenter";
            public const string PlatePositionRightCenter = "PlatePositionRightCenter";
            public const string LowBrightnessPixel = "LowBrightnessPixel";
            public const string HighBrightnessPixel = "HighBrightnessPixel";
            public const string PlateWidth = "PlateWidth";
            public const string PPM = "PPM";
            public const string BrightnessDifference = "BrightnessDifference";
            public const string VehicleID = "VehicleID";
            public const string LandTransportBranch = "LandTransportBranch";
            public const string CarType = "CarType";
            public const string Type = "Type";
            public const string SequenceNumber = "SequenceNumber";
            public const string PlateTilt = "PlateTilt";
            public const string PositionArea = "PositionArea";
        }

        /// <summary>
        /// データグリッドの列ID (case labels of DGDataManager.PackDataRow / PackDataTableUnit).
        /// A caller's column-ID list is read twice: by MakeColumnList against the column enums of
        /// SharedInstance.Session, and by the packers against these IDs. So every ID that names
        /// the same column as one of those enum members takes that member's value; the others
        /// (no column builder of their own) are chosen from 90001 on, above every column ID.
        /// </summary>
        public static class DataGridColumnID
        {
            // 共通列
            public const int No = (int)SharedInstance.Session.EDeviceSeqCol.UniqId;
            public const int Check = (int)SharedInstance.Session.EDeviceSeqCol.CheckBox;
            public const int State = (int)SharedInstance.Session.EDeviceSeqCol.State;
            public const int FWState = (int)SharedInstance.Session.EDeviceSeqCol.FWUpDateState;
            public const int IPAddr = (int)SharedInstance.Session.EDeviceSeqCol.IPAddress;
            public const int ModelName = (int)SharedInstance.Session.EDeviceSeqCol.ModelName;
            public const int MacAddr = (int)SharedInstance.Session.EDeviceSeqCol.MacAddress;
            public const int SerialNo = (int)SharedInstance.Session.EDeviceSeqCol.SerialNo;
            public const int Version = (int)SharedInstance.Session.EDeviceSeqCol.FirmVersion;
            public const int Message = (int)SharedInstance.Session.EDeviceSeqCol.Message;
            public const int UpdateResult = (int)SharedInstance.Session.EDeviceSeqCol.Message_Red;
            public const int Updata_Quantity = (int)SharedInstance.Session.EDeviceSeqCol.Quantity;
            public const int Updata_Version = (int)SharedInstance.Session.EDeviceSeqCol.CurrentVersion;
            public const int Updata_Latest_Edition = (int)SharedInstance.Session.EDeviceSeqCol.LatestEdition;
            public const int Updata_ProgressBar = (int)SharedInstance.Session.EDeviceSeqCol.ProgressBarData;
            public const int ExtAppSetting_Name = (int)SharedInstance.Session.EDeviceSeqCol.ExtAppName;
            public const int FW_Setting_ModelNo = (int)SharedInstance.Session.EDeviceSeqCol.ModelNo;
            public const int FW_Setting_DevType = (int)SharedInstance.Session.EDeviceSeqCol.DevType;
            public const int FW_Setting_IntModel = (int)SharedInstance.Session.EDeviceSeqCol.IntegrateModel;
            public const int Hide_DeviceState = (int)SharedInstance.Session.EDeviceSeqCol.Process;
            public const int Hide_FW_HTTPS = (int)SharedInstance.Session.EDeviceSeqCol.DeviceState_NoColName;
            public const int Setting_HttpPort = (int)SharedInstance.Session.EDeviceSeqCol.HTTPportNumber;

            // 列IDのみ (chosen)
            public const int Setting_Check = 90001;
            public const int Updata_Check = 90002;
            public const int Backup_Check = 90003;
            public const int FW_Setting_MacAdrr = 90004;
            public const int FW_Setting_Serial = 90005;
            public const int FW_Setting_Version = 90006;
            public const int UpdateSet_Version = 90007;
            public const int Setting_Result = 90008;
            public const int ExtAppUpdateSet_Version = 90009;
            public const int ExtAppSetting_FName = 90010;
            public const int Backup_HttpPort = 90011;
            public const int ExtAppSetting_Port = 90012;
            public const int ExtAppBackup_Port = 90013;
            public const int Backup_HttpState = 90014;

            // ナンバープレート認識結果列
            public const int NumberPlateImg = (int)SharedInstance.Session.EDeviceSeqCol.NumberPlateImg;
            public const int RecognitionResult = (int)SharedInstance.Session.EDeviceSeqCol.RecognitionResult;
            public const int PlateType = (int)SharedInstance.Session.EDeviceSeqCol.PlateType;
            public const int Reliability = (int)SharedInstance.Session.EDeviceSeqCol.Reliability;
            public const int Time = (int)SharedInstance.Session.EDeviceSeqCol.Time;
            public const int Area = (int)SharedInstance.Session.EDeviceSeqCol.Area;
            public const int Division = (int)SharedInstance.Session.EDeviceSeqCol.Division;
            public const int PlatePositionLeftCenter = (int)SharedInstance.Session.EDeviceSeqCol.PlatePosLeftCenter;
            public const int PlatePositionRightCenter = (int)SharedInstance.Session.EDeviceSeqCol.PlatePosRightCenter;
            public const int LowBrightnessPixel = (int)SharedInstance.Session.EDeviceSeqCol.PlateWhitePixel;
            public const int HighBrightnessPixel = (int)SharedInstance.Session.EDeviceSeqCol.PalteBlackPixel;
            public const int PlateWidth = (int)SharedInstance.Session.EDeviceSeqCol.PlateWidth;
            public const int PPM = (int)SharedInstance.Session.EDeviceSeqCol.PPM;
            public const int BrightnessDifference = (int)SharedInstance.Session.EDeviceSeqCol.BrightnessDefference;
            public const int VehicleID = (int)SharedInstance.Session.EDeviceSeqCol.VehicleID;
            public const int LandTransportBranch = (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_DIRTRICT_ID;
            public const int CarType = (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_TYPE;
            public const int Type = (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_PURPOSEocation;
            public const int SequenceNumber = (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_VEHICLE_SEQUNCE_NUMBER;
            public const int PlateTilt = (int)SharedInstance.Session.ERecDataColNo.EDP_D_CAM_PLATE_TILT;
            public const int PositionArea = (int)EVehicleLaneDataColNo.PositionArea;

            // 解析実施エリア・機器状態 (no setting item, chosen)
            public const int ResultAreaStart = 90021;
            public const int ResultAreaSize = 90022;
            public const int PadLeftCornerPosition = 90023;
            public const int PadRightCornerPosition = 90024;
            public const int PadLowerLeftPosition = 90025;
            public const int PadLowerRightPosition = 90026;
            public const int CpuUsagePercent = 90027;
            public const int MemoryUsage = 90028;
        }

        /// <summary>
        /// 進捗機器一覧・拡張ソフト画面の列ID (List&lt;int&gt; of column IDs): each is the grid
        /// column of the same content; AttachedCameraType has none and is chosen (90031).
        /// </summary>
        public static class DGColID
        {
            public const int Check = DataGridColumnID.Check;
            public const int CamModelNo = DataGridColumnID.ModelName;
            public const int IpAddress = DataGridColumnID.IPAddr;
            public const int DevName = (int)SharedInstance.Session.EDeviceSeqCol.CameraTitle;
            public const int MacAddress = DataGridColumnID.MacAddr;
            public const int Progress = DataGridColumnID.Updata_ProgressBar;
            public const int Notes = DataGridColumnID.Message;
            public const int AttachedCameraType = 90031;
        }

        /// <summary>
        /// 車線データ列番号 (a case label in the same switch as the DeviceProperty and
        /// SharedInstance.Session column labels, so chosen above all of them: 90041).
        /// </summary>
        public enum EVehicleLaneDataColNo
        {
            /// <summary>位置エリア</summary>
            PositionArea = 90041,
        }

        #endregion

        #region 機器種別

        /// <summary>
        /// 機器モデル種別 (DevSettingData.ModelType / TargetDeviceInfo.DevType): 0 recorder, 1 camera.
        /// </summary>
        public enum DevModelID
        {
            Recorder = 0,
            Camera = 1,
        }

        /// <summary>
        /// 機器種別 (compared with DevType): HDR is the recorder (0) and TV the camera (1) of the
        /// DevType values; TV_EX and DEVICE_TYPE_CS are chosen (2, 3).
        /// </summary>
        public enum DEVICE_TYPE
        {
            HDR = 0,
            TV = 1,
            TV_EX = 2,
            DEVICE_TYPE_CS = 3,
        }

        /// <summary>
        /// HDレコーダーの機種番号 (compared with ModelNo). Chosen: 2001..2009.
        /// </summary>
        public static class RecorderDeviceType
        {
            public const int TYPE_PMR2_HD = 2001;
            public const int TYPE_PMR3_HD = 2002;
            public const int TYPE_PMR2_HD_M = 2003;
            public const int TYPE_PMR3_HD_M = 2004;
            public const int TYPE_PMR3_HD_RMAC = 2005;
            public const int TYPE_PMR3_HD_R508U = 2006;
            public const int TYPE_PMR5_HD = 2007;
            public const int TYPE_PMR5_HD_M = 2008;
            public const int TYPE_PMR5_HD_R11MH = 2009;
        }

        /// <summary>
        /// 拡張アプリ種別 (ExtAppSupportData.ExtKind, which the loader lower-cases).
        /// </summary>
        public static class ExtKinds
        {
            public const string XAE202W = "xae202w";
            public const string XAE203W = "xae203w";
        }

        /// <summary>
        /// ポート種別 (ServiceHelper.PortIsInUsing)
        /// </summary>
        public enum PortType
        {
            Tcp = 0,
            Udp = 1,
        }

        #endregion

        #region 機器状態

        /// <summary>
        /// 機器エラー (DevSettingData.DeviceError). One family with StateDevice and MainModel's
        /// DEV_ERROR_ACTIVE_DATE (6) / DEV_ERROR_ACTIVE_DATE_REMAIN (7): chosen 0..5.
        /// </summary>
        public static class DeviceError
        {
            /// <summary>エラーなし</summary>
            public const int NoError = 0;
            /// <summary>IPアドレス重複</summary>
            public const int DuplError = 1;
            /// <summary>機種判別不可 (自動対象外)</summary>
            public const int AutoOffError = 2;
        }

        /// <summary>
        /// 機器状態 (DevSettingData.DeviceError): see DeviceError for the family (3..5).
        /// </summary>
        public enum StateDevice
        {
            /// <summary>フェールオーバー中</summary>
            FailOver = 3,
            /// <summary>応援 (緊急) 状態</summary>
            APEmergency = 4,
            /// <summary>対象外機種</summary>
            UnsupportedModel = 5,
        }

        /// <summary>
        /// ユーザー認証状態 (DevSettingData.UserAuthState): 1 users read, 2 no auth user list
        /// (UserAuthConfigModel: 28031 認証ユーザ名設定が存在しない), 3 to resolve.
        /// </summary>
        public static class UserAuthState
        {
            /// <summary>認証ユーザー未設定</summary>
            public const int NoUserList = 2;
        }

        /// <summary>
        /// ログイン結果 (DevSettingData.UserAuthState): chosen 4..6, after the states 1..3 above.
        /// </summary>
        public enum StateUserAuth
        {
            /// <summary>パスワード認証NG</summary>
            LoginNg = 4,
            /// <summary>拡張ソフト鍵認証NG</summary>
            ExtLoginNg = 5,
            /// <summary>拡張ソフト復号NG</summary>
            ExtDecomplessNg = 6,
        }

        /// <summary>
        /// フェールオーバー状態 (DevSettingData.FailOverState): 0 = off.
        /// </summary>
        public enum StateFailOver
        {
            Off = 0,
        }

        /// <summary>
        /// 表示状態フラグ (DeviceProperty.VIEW_STATE). Http / Https are the grid's state codes 16
        /// and 32 (DGDataManager Hide_FW_HTTPS: 16 Normal, 32 Normal HTTPS); the error bits below them.
        /// </summary>
        [Flags]
        public enum MachineFlags
        {
            PassError = 1,
            KeyFlgError = 2,
            CryptError = 4,
            DisableFailOver = 8,
            Http = 16,
            Https = 32,
        }

        /// <summary>
        /// 機器有効状態 (DeviceProperty.IS_VALID): 1 is the valid state the merge looks for; 0
        /// (ResponseCode.Failed) stays 0 when no message is set.
        /// </summary>
        public enum MachineState
        {
            Ready = 1,
            Error = 2,
            APEmergencyError = 3,
        }

        /// <summary>
        /// 応答結果 (DeviceProperty.IS_VALID): 0 = failed.
        /// </summary>
        public enum ResponseCode
        {
            Failed = 0,
        }

        /// <summary>
        /// 登録エラー (DeviceProperty.ERROR_MSG_CD, shown as WordCtrl.GetWord(code)):
        /// Normality is no error (0); the others are word IDs, chosen 13980021..13980023.
        /// </summary>
        public enum RecStatusError
        {
            /// <summary>エラーなし</summary>
            Normality = 0,
            /// <summary>機器応答なし (無効)</summary>
            Valid = 13980021,
            /// <summary>対象外機種</summary>
            TargetModel = 13980022,
            /// <summary>登録済みIPアドレス</summary>
            ExistIp = 13980023,
        }

        /// <summary>
        /// 機器状態 (grid State column)
        /// Chosen: 4, after MachineState's 1..3.
        /// </summary>
        public enum DeviceStatus
        {
            /// <summary>認証エラー</summary>
            Error_Auth_Fail = 4,
        }

        /// <summary>
        /// 処理結果の詳細コード (Utility.GetDllErrDetail): parameter error, chosen 28002 (a code
        /// no other handler uses).
        /// </summary>
        public static class ErrDetail
        {
            public const int ParameterErr = 28002;
        }

        /// <summary>
        /// 自動更新間隔 (秒)
        /// </summary>
        public enum IntervalSec
        {
            Sec3 = 3,
        }

        #endregion

        #region ワーディングID

        /// <summary>
        /// ワーディングID (WordingCtrl.GetWord). FontFamilyName is the font-name word the login
        /// tool reads for the same purpose (11000000); the others are chosen 13980001..13980013.
        /// </summary>
        public static class WordID
        {
            /// <summary>フォント名</summary>
            public const int FontFamilyName = 11000000;
            /// <summary>フォントサイズ</summary>
            public const int FontSize = 13980001;
            /// <summary>新しいツールのダウンロード案内</summary>
            public const int NewexistenceToolDownload = 13980002;
            /// <summary>リンク文字列「こちらをクリック」</summary>
            public const int ClickWordLink = 13980003;
            /// <summary>ディスク容量不足 (ダウンロード)</summary>
            public const int LackDiskCapacityDownload = 13980004;
            /// <summary>メンテナンス日時</summary>
            public const int MaintenanceInfoTimeSet = 13980005;
            /// <summary>メンテナンス情報リンク</summary>
            public const int MaintenanceInfoLink = 13980006;
            /// <summary>メンテナンス情報 今後表示しない</summary>
            public const int MaintenanceInfoCheck = 13980007;
            /// <summary>拡張ソフトインストール</summary>
            public const int ExtensionSoftInstall = 13980008;
            /// <summary>更新実行</summary>
            public const int UpdateDoing = 13980009;
            /// <summary>フェールオーバー中</summary>
            public const int DevFailOver = 13980010;
            /// <summary>応援 (緊急) 状態</summary>
            public const int APEmergency = 13980011;
            /// <summary>対象外機種</summary>
            public const int DevForeignModel = 13980012;
            /// <summary>管理者パスワード誤り</summary>
            public const int AdminDevErrorPw = 13980013;
        }

        #endregion
    }
}
