namespace MobileNotification.Model
{
    /// <summary>
    /// 通知先設定に対応しないレコーダーの機種番号 (compared with TargetDeviceInfo.ModelNo)
    /// Values chosen here; they must equal the model numbers that the device tables give these
    /// recorders.
    /// </summary>
    public enum ModelNumber
    {
        /// <summary>U400</summary>
        U400 = 400,

        /// <summary>U500</summary>
        U500 = 500,
    }
}
