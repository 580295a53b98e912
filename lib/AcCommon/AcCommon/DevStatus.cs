namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器の状態 (DevSettingData.DeviceProperty.Status に入る). Values chosen here.
    /// </summary>
    public enum DevStatus
    {
        /// <summary>未確認</summary>
        None = 0,
        /// <summary>正常</summary>
        Ok = 1,
        /// <summary>異常</summary>
        Ng = 2,
    }
}
