namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// プロトコル共通定義
    /// Result codes of the AcProtocol functions (HTTP-like: 200 is success).
    /// </summary>
    public static class ProtocolCommon
    {
        /// <summary>正常終了</summary>
        public const int RESULT_SUCCESS = 200;

        /// <summary>異常終了 (no usable network card, socket error)</summary>
        public const int RESULT_ERROR = 500;

        /// <summary>
        /// 処理結果が成功かどうか
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <returns>true:成功</returns>
        public static bool IsSuccess(int result)
        {
            return result == RESULT_SUCCESS;
        }
    }
}
