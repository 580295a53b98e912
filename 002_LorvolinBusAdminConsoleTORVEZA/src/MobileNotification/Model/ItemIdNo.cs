namespace MobileNotification.Model
{
    /// <summary>
    /// オプション (セキュリティ) 項目のID
    /// The ItemIDs that MainModel.GetItemData_OputinSecureData gives (MainModel.MenuLoginOptions.cs).
    /// </summary>
    public enum ItemIdNo
    {
        /// <summary>接続時に証明書をチェックする (OptionDataClass.CertificateValid)</summary>
        con_cert_chk = 10043,

        /// <summary>証明書の有効期限をチェックする (OptionDataClass.CertificateValidTime)</summary>
        cert_chk_date = 10044,
    }
}
