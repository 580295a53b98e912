namespace MobileNotification.Model
{
    /// <summary>
    /// 機器制御の詳細コード (the detail part of DeviceCtrl.MakeDllRetCode)
    /// </summary>
    public enum ErrorCodeController
    {
        /// <summary>
        /// 機種対象外: 28049, the detail code the code already uses for an unsupported model
        /// (SetDataRequestModel.cs, MainModel.DevDataState.cs, MainModel.ThumbnailSetData.cs).
        /// </summary>
        TYPE_NONE_SUPPORT = 28049,
    }
}
