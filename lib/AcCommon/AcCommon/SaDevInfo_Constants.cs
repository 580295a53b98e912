namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器情報取得の結果 (DETAILCLASS_ID は結果コードの分類、他は詳細コード; Utility.GetDllErrClass/GetDllErrDetail).
    /// Values chosen here, apart from the success classes and the detail codes the progress messages handle.
    /// </summary>
    public enum SaDevInfo_Constants
    {
        /// <summary>詳細エラー分類</summary>
        SADEVINFO_ERR_DETAILCLASS_ID = 9200,
        /// <summary>更新後のファームバージョン (更新済み)</summary>
        SADEVINFO_ERR_DEVFWVERAFTERUP = 9201,
        /// <summary>移行データが 4MB を超える</summary>
        SADEVINFO_ERR_FW_MOVE_DATA_4M_GT = 9202,
    }
}
