namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 処理状態 (MainModel.GetProgressMessage の isStateOk). Values chosen here.
    /// </summary>
    public enum WarningOccured
    {
        /// <summary>警告なし (正常)</summary>
        NotOccured = 0,
        /// <summary>警告・エラーあり</summary>
        Occured = 1,
        /// <summary>証明書発行の警告</summary>
        Certissuancewarning = 2,
    }
}
