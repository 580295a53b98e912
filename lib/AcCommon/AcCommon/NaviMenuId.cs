namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// ナビメニューID
    /// The extension-app menus are 16 to 20 (the literal ids MainModel.ThemeDeviceList.cs and DGDataManager.ExtAppColumnList.cs, DGDataManager.ExtAppDataTable.cs use);
    /// ANDROID_APP_ACQUISITION = 21 is chosen here.
    /// </summary>
    public enum NaviMenuId
    {
        /// <summary>拡張ソフト インストール・更新</summary>
        INSTALLATION_UPDATE = 16,
        /// <summary>登録キー発行</summary>
        INSTALLATION_MAKE_KEY = 17,
        /// <summary>登録キー登録</summary>
        INSTALLATION_DEVICE_KEY = 18,
        /// <summary>拡張ソフト設定</summary>
        INSTALLATION_CONFIG = 19,
        /// <summary>拡張ソフト アンインストール</summary>
        INSTALLATION_APP_UNINSTALL = 20,
        /// <summary>アプリ取得</summary>
        ANDROID_APP_ACQUISITION = 21,
    }
}
