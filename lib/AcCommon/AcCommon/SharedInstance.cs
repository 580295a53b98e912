using System;
using System.IO;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// ツール共通インスタンス (ログ、語句、フォント、フォルダ)
    /// </summary>
    public static class SharedInstance
    {
        /// <summary>標準フォントサイズ (FontSize14px の倍率をかける前の値)</summary>
        public const float FontSizeDefault = 14f;

        /// <summary>アプリケーションログ</summary>
        public static AppLogCtrl AppLog { get; set; }

        /// <summary>語句管理</summary>
        public static WordingCtrl Wording { get; set; }

        /// <summary>仕向け</summary>
        public static SystemAdmin.CountryDestinationTypes CountryDestinationType { get; set; }

        /// <summary>表示言語</summary>
        public static WordingCtrl.LanguageType Language { get; set; }

        /// <summary>
        /// 配布データフォルダ (語句ファイル、既定オプション): the Data folder beside the exe.
        /// </summary>
        public static string DataPath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        /// <summary>
        /// ツールデータフォルダ (ユーザーのオプション、認証情報、ログ), shared by every user of the machine:
        /// CommonApplicationData\MobileNotification (C:\ProgramData\MobileNotification on Windows).
        /// </summary>
        public static string AppDataPath { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MobileNotification");

        /// <summary>標準フォント名</summary>
        public static string StdFontFaceName { get; set; }

        /// <summary>フォントサイズ (基準 14px、文字サイズ設定の倍率込み)</summary>
        public static float FontSize14px { get; set; } = FontSizeDefault;
        public static float FontSize20px { get; set; }
        public static float FontSize13px { get; set; }
        public static float FontSize16px { get; set; }
        public static float FontSize18px { get; set; }
        public static float FontSize12px { get; set; }

        /// <summary>ログ出力の有無 (false でどのレベルも書かない)</summary>
        public static bool EnableLog { get; set; } = true;

        /// <summary>
        /// 画面データ定義 (グリッドの列ID). The column enums share one switch with DevSettingData.DeviceProperty
        /// (DGDataManager.MakeColumnList), so their values are chosen from 100001 up, clear of DeviceProperty;
        /// the values count up in declaration order.
        /// </summary>
        public static class Session
        {
            /// <summary>
            /// 機器一覧の列. The grids' column lists name these by number (MainModel.ThemeDeviceList.cs, MainModel.Firmware.cs: 333 機種カテゴリー, 340 ステータス,
            /// 342 機種名, 343 現バージョン, 359 IPアドレス, 369 ファイルパス, 371 IPアドレス(PPP), 376 対象, 380 現バージョン,
            /// 381 新バージョン, 382 台数, 383 進捗, 384 メッセージ, 385 結果, as their comments say; the device list's
            /// 334 check, 366 state, 337/338 notify/thumbnail checks at display positions 0-3 as ThumbnailSettingsView
            /// reads them, then title, MAC, serial, model, HTTP state, version, IP, subnet, HTTP port (351, 352 HTTP
            /// only) and user). The other members, which no list names by number, are numbered from 500 (chosen).
            /// </summary>
            public enum EDeviceSeqCol
            {
                UniqId = 500,
                CheckBox = 334,
                Type_03_Path = 369,
                Type_11_Path = 501,
                Type_12_Path = 502,
                Type_13_Path = 503,
                IPAddress_1 = 504,
                IPAddress = 359,
                MachineState = 340,
                ModelName = 342,
                MacAddress = 339,
                Subnet_1 = 505,
                Subnet = 360,
                DefaultGateway_1 = 506,
                DefaultGateway = 507,
                IPaddressPC_Port = 371,
                SubnetMask_1 = 508,
                Subnet_1_Ex = 509,
                HTTPportNumber = 351,
                HTTPportNumberCheck = 510,
                HTTPportNumber_Ex = 352,
                HTTPportNumberCheck_Ex = 511,
                Device_User = 355,
                Device_User_Ex = 512,
                Password = 513,
                Password_Hidden = 514,
                SerialNo = 368,
                FirmVersion = 343,
                MicroSwVersion = 515,
                FirmVersion_Before = 516,
                DNSserver = 517,
                DNSserver_Ex = 518,
                ConnectMode = 519,
                ConnectMode_Ex = 520,
                State = 376,
                DeviceState = 366,
                DeviceState_NoColName = 521,
                FWUpDateState = 522,
                Message = 384,
                Message_Red = 385,
                Message_NoColName = 523,
                ModelNo = 524,
                DevType = 333,
                IntegrateModel = 525,
                HttpState = 378,
                Process = 526,
                CameraTitle = 370,
                Quantity = 382,
                CurrentVersion = 380,
                LatestEdition = 381,
                StartTime = 527,
                FinishTime = 528,
                ProgressBarData = 383,
                VersionInfo = 529,
                ExtAppName = 530,
                MacAddress_Before = 531,
                CameraTitle_Before = 532,
                SerialNo_Before = 533,
                VersionInfo_Before = 534,
                HTTPPortNumber_Before = 535,
                AiVMDInstallState = 536,
                AiPrivacyGuardInstallState = 537,
                NumberPlateImg = 538,
                RecognitionResult = 539,
                PlateType = 540,
                Reliability = 541,
                Time = 542,
                Area = 543,
                Division = 544,
                PlatePosLeftCenter = 545,
                PlatePosRightCenter = 546,
                PlateWhitePixel = 547,
                PalteBlackPixel = 548,
                PlateWidth = 549,
                PPM = 550,
                BrightnessDefference = 551,
                VehicleID = 552,
                Advice = 553,
                IPaddress_AfterChange = 554,
                Subnet_AfterChange = 555,
                DefaultGateway_AfterChange = 556,
                HTTPportNumber_AfterChange = 557,
                CheckBoxNotifyAllow = 337,
                CheckBoxThumbnailAllow = 338,
            }

            /// <summary>レコーダー・拡張データの列 (from 101001)</summary>
            public enum ERecDataColNo
            {
                EDP_D_AIPrivacyGuard_KEY = 101001,
                EDP_D_AIPrivacyGuard_VER,
                EDP_D_AIPrivacyGuard_INSTALLID,
                EDP_D_AIVMD_KEY,
                EDP_D_AIVMD_VER,
                EDP_D_AIVMD_INSTALLID,
                EDP_D_CAM_MPRID,
                EDP_D_CAM_ROM_REMAIN,
                EDP_D_CAM_RAM_REMAIN,
                EDP_D_CAM_VEHICLE_DIRTRICT_ID,
                EDP_D_CAM_VEHICLE_TYPE,
                EDP_D_CAM_VEHICLE_PURPOSEocation,
                EDP_D_CAM_VEHICLE_SEQUNCE_NUMBER,
                EDP_D_CAM_PLATE_TILT,
                EDP_D_CAM_VERSION1,
                EDP_D_CAM_CERT_EXPIRAT_DATE,
            }

            /// <summary>車線データの列 (from 102001)</summary>
            public enum EVehicleLaneDataColNo
            {
                FileName = 102001,
            }
        }
    }
}
