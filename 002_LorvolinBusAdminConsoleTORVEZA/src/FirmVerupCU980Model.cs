namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// CU980 ファームウェアバージョンアップ用クラス
    /// Holds the CU980's address given on its screen, the firmware file and the PC's address
    /// (MainModel.MakeFirmVerupCU980Model).
    /// </summary>
    public class FirmVerupCU980Model
    {
        #region メンバ変数

        /// <summary>CU980のIPアドレス</summary>
        private string _ipAddr;

        /// <summary>ファームウェアファイル</summary>
        private string _firmPath;

        /// <summary>実行PCのIPアドレス (ログ用)</summary>
        private string _pcIp;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirmVerupCU980Model()
        {
            _ipAddr = string.Empty;
            _firmPath = string.Empty;
            _pcIp = string.Empty;
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="ipAddr">CU980のIPアドレス</param>
        /// <param name="firmPath">ファームウェアファイル</param>
        /// <param name="pcIp">実行PCのIPアドレス</param>
        public void InitializeFirmVerupCU980(string ipAddr, string firmPath, string pcIp)
        {
            _ipAddr = ipAddr ?? string.Empty;
            _firmPath = firmPath ?? string.Empty;
            _pcIp = pcIp ?? string.Empty;
        }

        #endregion
    }
}
