namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 共通処理の結果 (結果コードの分類: DeviceCtrl.MakeDllRetCode の第 1 引数, up to 0xFFFF). Value chosen here,
    /// apart from the classes that count as success (200, 3000, 5000, 13000, 18000, 19000, 25000, 28000).
    /// </summary>
    public enum CommonFunctionStatus
    {
        /// <summary>処理エラー</summary>
        E_WM_RESULT_ERROR = 9000,
    }
}
