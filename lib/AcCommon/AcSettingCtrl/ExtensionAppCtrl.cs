namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 拡張アプリ制御定義
    /// </summary>
    public static class ExtensionAppCtrl
    {
        /// <summary>
        /// 言語種別 (the language numbers of the extension-app tables: 1 Japanese, 2 English,
        /// 9 Chinese; 3-8 are DeviceCtrl.eLanguage's)
        /// </summary>
        public enum LanguageType
        {
            /// <summary>日本語</summary>
            J = 1,
            /// <summary>英語</summary>
            E = 2,
            /// <summary>中国語</summary>
            C = 9,
        }
    }
}
