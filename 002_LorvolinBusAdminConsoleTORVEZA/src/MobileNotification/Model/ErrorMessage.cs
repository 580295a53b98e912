namespace MobileNotification.Model
{
    /// <summary>
    /// カメラ・レコーダーアクセスのエラー詳細コード
    /// Used as CameraResponseData.code and as the detail of DeviceCtrl.MakeDllRetCode; the
    /// certificate codes are also kept per host in SingletonHelper.DictNetErrorWordId.
    /// 28057 and 28058 are the service's own values for the same certificate results (003
    /// MobileNotificationRecv.cs); the other three are chosen here, next to the detail codes the
    /// code already uses (28049, 28059, 28060).
    /// </summary>
    public enum ErrorMessage
    {
        /// <summary>サーバー証明書が不正 (not trusted or not available)</summary>
        CAMERA_SERVER_CRTIFICATE = 28057,

        /// <summary>サーバー証明書の有効期限外</summary>
        CAMERA_SERVER_CRTIFICATE_VALIDITY_PERIOD_EXPIRED = 28058,

        /// <summary>機器が応答しない (other connection error)</summary>
        CAMERA_NOT_RESPONSE_OTHER = 28063,

        /// <summary>機器の設定に失敗 (start.cgi error)</summary>
        CAMERA_FAILDE_CONFIGURATION = 28064,

        /// <summary>認証情報 (UID) を取得できない</summary>
        CAMERA_CANT_GET_AUTHENTICATION = 28065,
    }
}
