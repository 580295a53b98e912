namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 拡張アプリ情報
    /// One extension application of a device (held as an array under DevSettingData's
    /// extension-app item) or of the supported-app table (ExtAppSupportDataClass).
    /// </summary>
    public class ExtensionAppInfo
    {
        #region プロパティ

        /// <summary>拡張アプリ種別 (lower case, as the KMS tables give it)</summary>
        public string ExtKind { get; set; }

        /// <summary>アプリバージョン</summary>
        public string AplVersion { get; set; }

        /// <summary>インストールID (empty = not installed)</summary>
        public string InstallId { get; set; }

        /// <summary>登録キー</summary>
        public string RegistrationKey { get; set; }

        /// <summary>登録キー状態 (0, 1 or 2 as DGDataManager shows them)</summary>
        public int RegKeyState { get; set; }

        /// <summary>試用残り時間 (minutes)</summary>
        public int RemainTraialTime { get; set; }

        /// <summary>AK番号</summary>
        public string AkNo { get; set; }

        /// <summary>暗号番号</summary>
        public string CryptNo { get; set; }

        /// <summary>機能ID</summary>
        public string FuncId { get; set; }

        /// <summary>対応可否 (the device's model supports this app)</summary>
        public bool IsSupport { get; set; }

        /// <summary>ダウンロード可</summary>
        public bool EnableDownload { get; set; }

        /// <summary>アップロード可</summary>
        public bool EnableUpload { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtensionAppInfo()
        {
            ExtKind = string.Empty;
            AplVersion = string.Empty;
            InstallId = string.Empty;
            RegistrationKey = string.Empty;
            AkNo = string.Empty;
            CryptNo = string.Empty;
            FuncId = string.Empty;
        }

        #endregion
    }
}
