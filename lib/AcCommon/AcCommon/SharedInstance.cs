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
            /// <summary>機器一覧の列 (from 100001)</summary>
            public enum EDeviceSeqCol
            {
                UniqId = 100001,
                CheckBox,
                Type_03_Path,
                Type_11_Path,
                Type_12_Path,
                Type_13_Path,
                IPAddress_1,
                IPAddress,
                MachineState,
                ModelName,
                MacAddress,
                Subnet_1,
                Subnet,
                DefaultGateway_1,
                DefaultGateway,
                IPaddressPC_Port,
                SubnetMask_1,
                Subnet_1_Ex,
                HTTPportNumber,
                HTTPportNumberCheck,
                HTTPportNumber_Ex,
                HTTPportNumberCheck_Ex,
                Device_User,
                Device_User_Ex,
                Password,
                Password_Hidden,
                SerialNo,
                FirmVersion,
                MicroSwVersion,
                FirmVersion_Before,
                DNSserver,
                DNSserver_Ex,
                ConnectMode,
                ConnectMode_Ex,
                State,
                DeviceState,
                DeviceState_NoColName,
                FWUpDateState,
                Message,
                Message_Red,
                Message_NoColName,
                ModelNo,
                DevType,
                IntegrateModel,
                HttpState,
                Process,
                CameraTitle,
                Quantity,
                CurrentVersion,
                LatestEdition,
                StartTime,
                FinishTime,
                ProgressBarData,
                VersionInfo,
                ExtAppName,
                MacAddress_Before,
                CameraTitle_Before,
                SerialNo_Before,
                VersionInfo_Before,
                HTTPPortNumber_Before,
                AiVMDInstallState,
                AiPrivacyGuardInstallState,
                NumberPlateImg,
                RecognitionResult,
                PlateType,
                Reliability,
                Time,
                Area,
                Division,
                PlatePosLeftCenter,
                PlatePosRightCenter,
                PlateWhitePixel,
                PalteBlackPixel,
                PlateWidth,
                PPM,
                BrightnessDefference,
                VehicleID,
                Advice,
                IPaddress_AfterChange,
                Subnet_AfterChange,
                DefaultGateway_AfterChange,
                HTTPportNumber_AfterChange,
                CheckBoxNotifyAllow,
                CheckBoxThumbnailAllow,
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
