namespace MobileNotification.Model
{
    /// <summary>
    /// カメラ・レコーダーCGIの応答
    /// The HTTP status (or an error number) of one CGI call and, for a call that read something,
    /// the response text and the device's MAC address and name taken from it.
    /// </summary>
    public class CameraResponseData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="code">結果コード (HTTP status or error number)</param>
        public CameraResponseData(int code)
        {
            this.code = code;
        }

        /// <summary>結果コード</summary>
        public int code { get; set; }

        /// <summary>応答本文</summary>
        public string contents { get; set; }

        /// <summary>機器のMACアドレス</summary>
        public string addr { get; set; }

        /// <summary>機器の名称</summary>
        public string name { get; set; }
    }
}
