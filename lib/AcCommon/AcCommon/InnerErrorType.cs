namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器の内部エラー種別 (DevSettingData.DeviceError に入る). None is 0 like DevErrState_Index.NoError; the
    /// others are chosen from 101 so that they stay apart from the DevErrState_Index values kept in the same field.
    /// </summary>
    public enum InnerErrorType
    {
        /// <summary>エラーなし</summary>
        None = 0,
        /// <summary>IPアドレス重複</summary>
        IpAddressConflict = 101,
        /// <summary>証明書発行の警告</summary>
        Certissuancewarning = 102,
        /// <summary>証明書有効期限の警告</summary>
        Certexpirationwarning = 103,
        /// <summary>証明書エラー</summary>
        CertFailed = 104,
    }
}
