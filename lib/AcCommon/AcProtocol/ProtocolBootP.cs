namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// BOOTP型 機器検出プロトコルの基底 (UDP broadcast on one network card; see BootpCamera for the wire format)
    /// </summary>
    public class ProtocolBootP
    {
        /// <summary>
        /// 機器検出の完了通知
        /// </summary>
        /// <param name="result">処理結果 (ProtocolCommon.RESULT_SUCCESS：成功)</param>
        /// <param name="deviceData">検出機器 (Hashtable: key MAC text "XX-XX-XX-XX-XX-XX", value the device's information)</param>
        /// <param name="arg">DetectDevices に渡された引数</param>
        public delegate void DelegateCallbackDetectDevice(int result, object deviceData, object arg);

        /// <summary>検出要求の宛先UDPポート (devices listen here)</summary>
        public const int DETECT_PORT = 10670;

        /// <summary>
        /// 処理結果が成功かどうか
        /// </summary>
        /// <param name="result">処理結果</param>
        /// <returns>true:成功</returns>
        public bool IsSuccess(int result)
        {
            return ProtocolCommon.IsSuccess(result);
        }
    }
}
