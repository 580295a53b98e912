namespace MobileNotification.Model
{
    /// <summary>
    /// 機器の通知先設定 (更新) の詳細コード (the detail part of DeviceCtrl.MakeDllRetCode)
    /// Values chosen here: 0 for done, the errors next to the detail codes in use (28049 ...).
    /// </summary>
    public enum ErrorCodeUpdate
    {
        /// <summary>完了</summary>
        COMPLETE = 0,

        /// <summary>キャンセルされた</summary>
        CANCELED = 28061,

        /// <summary>DB操作失敗</summary>
        ERR_DB_OPERATION = 28062,
    }
}
