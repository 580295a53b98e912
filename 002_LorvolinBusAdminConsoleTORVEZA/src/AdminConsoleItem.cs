namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// コマンドバーの画面項目ID (ViewItemData.ItemID)
    /// 10003, 10005 and 10006 are the IDs MainModel sends for the filter columns, the detection menu and
    /// the update menu (MainModel.MenuLoginOptions.cs); 10007 and 10008 are chosen here.
    /// </summary>
    public enum AdminConsoleItem
    {
        /// <summary>フィルター対象列 (List&lt;ComboItemInfo&gt;)</summary>
        ComboMenu_FilterColumn = 10003,
        /// <summary>機器検出メニュー (List&lt;MenuItem&gt;: 自動, IP指定)</summary>
        Menu_DeviceDetection_Manifest = 10005,
        /// <summary>更新メニュー (List&lt;MenuItem&gt;: 機器情報, スナップショット)</summary>
        Menu_Update_Manifest = 10006,
        /// <summary>端末情報更新ボタンの表示 (Visibility)</summary>
        Button_UpdateTerminalsMenu = 10007,
        /// <summary>通知件数</summary>
        Notificate_Num = 10008,
    }
}
