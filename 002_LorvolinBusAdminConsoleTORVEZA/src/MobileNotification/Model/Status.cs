namespace MobileNotification.Model
{
    /// <summary>
    /// 機器処理の状態コード (the status part of DeviceCtrl.MakeDllRetCode)
    /// NORMALLY is 200, the "in progress/normal" status the code passes as a literal; the error
    /// values are chosen here (HTTP-like, as the other statuses are). FAILD is the same state as
    /// FAILED.
    /// </summary>
    public enum Status
    {
        /// <summary>正常</summary>
        NORMALLY = 200,

        /// <summary>失敗</summary>
        FAILED = 400,

        /// <summary>失敗 (other spelling)</summary>
        FAILD = FAILED,

        /// <summary>システムエラー</summary>
        SYSTEM_ERROR = 500,
    }
}
