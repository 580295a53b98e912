namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 定数
    /// </summary>
    public static class Const
    {
        /// <summary>
        /// 証明書管理の設定 (ItemInitValueDataClass.CertMngSetting, 既定 0). Values chosen here.
        /// </summary>
        public static class CertMngSetting
        {
            /// <summary>証明書の再発行 (CA ファイルが必要)</summary>
            public const int CertMng_CertificateReissue = 1;
        }
    }
}
