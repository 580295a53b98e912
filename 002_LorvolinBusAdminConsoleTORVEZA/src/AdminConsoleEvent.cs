namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// コマンドバーのイベントID (AdminConsoleEventArgs.EventID; values chosen here, 1040-1048, apart from
    /// the other screens' IDs). Inside a ViewModelBase subclass the simple name AdminConsoleEvent is the
    /// base class's event, so the enum is written there as TORVEZA.AdminConsoleEvent.
    /// </summary>
    public enum AdminConsoleEvent
    {
        /// <summary>フィルター入力</summary>
        Filter = 1040,
        /// <summary>機器検出 (自動)</summary>
        DeviceDetection = 1041,
        /// <summary>機器検出 (IP範囲指定)</summary>
        IPRange = 1042,
        /// <summary>機器登録</summary>
        DeviceAdd = 1043,
        /// <summary>機器情報更新</summary>
        UpdateDevData = 1044,
        /// <summary>スナップショット更新</summary>
        UpdateJpeg = 1045,
        /// <summary>ユーザー管理</summary>
        UserMng = 1046,
        /// <summary>蓄積時間外データ削除</summary>
        DeleteData = 1047,
        /// <summary>通知一覧</summary>
        Notificate = 1048,
    }
}
