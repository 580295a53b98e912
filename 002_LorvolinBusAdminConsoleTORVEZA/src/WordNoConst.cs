namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// コマンドバーの語句ID (values chosen here, 13050040-13050047)
    /// </summary>
    public enum WordNoConst
    {
        /// <summary>一覧検索フィルター</summary>
        ID_COMMAND_BAR_LIST_SEARCH_FILTER = 13050040,
        /// <summary>機器検出</summary>
        ID_COMMAND_BAR_DEVICE_DETECT = 13050041,
        /// <summary>機器登録</summary>
        ID_COMMAND_BAR_DEVICE_ADD = 13050042,
        /// <summary>機器情報更新</summary>
        ID_COMMAND_BAR_DEVICE_UPDATE = 13050043,
        /// <summary>ユーザー管理</summary>
        ID_COMMAND_BAR_USER_MANAGEMENT = 13050044,
        /// <summary>蓄積時間外データ削除</summary>
        ID_COMMAND_BAR_DELETE_DATA = 13050045,
        /// <summary>端末情報更新</summary>
        ID_COMMAND_BAR_UPDATE_TERMINALINFO = 13050046,
        /// <summary>通知</summary>
        ID_COMMAND_BAR_NOTIFY = 13050047,
    }
}
