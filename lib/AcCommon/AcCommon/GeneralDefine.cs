namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 汎用定義
    /// </summary>
    public static class GeneralDefine
    {
        /// <summary>
        /// 機種区分 (DevSettingData.ModelType と同じ値: eDeviceType の値)
        /// </summary>
        public static class ModelType
        {
            public const int Camera = eDeviceType.Camera;
        }

        /// <summary>
        /// フライアウトメッセージ名 (FlyoutMessageCtrl.Name)
        /// </summary>
        public static class FlyoutMessageName
        {
            public const string NewexistenceToolDownload = "NewexistenceToolDownload";
            public const string MaintenanceInfo = "MaintenanceInfo";
        }

        /// <summary>
        /// イベントID (MainController.AdminConsoleEventProcess へ). Chosen here from 1201, apart from the screens'
        /// IDs 1003..1107.
        /// </summary>
        public static class EventIDIndex
        {
            public const int FlyoutMessage_NewexistenceToolDownload = 1201;
            public const int FlyoutMessage_LackDiskCapacityDownload = 1202;
            public const int FlyoutMessage_MaintenanceInfoReported = 1203;
            public const int FlyoutMessage_MaintenanceWarn = 1204;
            public const int ExtensionSoftInstall = 1205;
        }
    }
}
