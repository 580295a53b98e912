using System;

namespace MobileNotification.Model
{
    /// <summary>
    /// 通知サーバーのエラー応答
    /// Thrown when the notification server answers with a result other than "success": Message is
    /// the server's result text, ErrorCode its error code (e.g. "E001").
    /// </summary>
    public class ServerException : Exception
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="message">サーバーの結果 (result)</param>
        /// <param name="errorCode">エラーコード (error_code)</param>
        public ServerException(string message, string errorCode)
            : base(message)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// エラーコード
        /// </summary>
        public string ErrorCode { get; }
    }
}
