namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 処理エラー分類 (DeviceCtrl.MakeDllRetCode の第 1 引数). Value chosen here (not a success class).
    /// </summary>
    public enum DefinePrg
    {
        /// <summary>IP範囲検出エラー</summary>
        PRG_ERR_IP_RANGE_SEARCH = 9100,
    }
}
