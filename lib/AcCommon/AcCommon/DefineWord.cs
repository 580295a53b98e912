namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 結果詳細コード・語句ID (DeviceCtrl.MakeDllRetCode の第 2 引数、上限 0xFFFF; WID_COM_IP_SEARCH is a word ID).
    /// Where the name carries the code (WID_401, WID_COM_RET_5035 ...) that is the value, as MainModel.ProgressMessages.cs's
    /// detail switch reads it; the others are chosen here.
    /// </summary>
    public enum DefineWord
    {
        /// <summary>正常</summary>
        WID_COM_RET_NORMAL = 0,
        /// <summary>203</summary>
        WID_COM_RET_203 = 203,
        /// <summary>認証エラー</summary>
        WID_401 = 401,
        /// <summary>認証警告</summary>
        WID_COM_RET_401_WARNING = 28004,
        /// <summary>ネットワーク設定計算中</summary>
        WID_COM_RET_5035 = 5035,
        /// <summary>マップエラー 006</summary>
        WID_ERR_MAP_006 = 2006,
        /// <summary>IP範囲検出エラー 001</summary>
        WID_ERR_IP_RENGE_SEARCH_ERR_001 = 9001,
        /// <summary>IP範囲検出 (保存フォルダ名の語句ID)</summary>
        WID_COM_IP_SEARCH = 11150140,
    }
}
