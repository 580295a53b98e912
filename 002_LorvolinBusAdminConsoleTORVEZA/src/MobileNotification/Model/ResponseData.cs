using System.Collections.Generic;

namespace MobileNotification.Model
{
    /// <summary>
    /// 通知サーバーからの応答データ
    /// Read by HttpHelper.BasicAuthPost from the server's JSON (hyphen keys turned into
    /// underscores first); also made locally for a failed request (result "error").
    /// </summary>
    public class ResponseData
    {
        #region コンストラクタ

        /// <summary>
        /// JSONから作るとき
        /// </summary>
        public ResponseData()
        {
        }

        /// <summary>
        /// 要求が失敗したとき
        /// </summary>
        /// <param name="version">要求の版</param>
        /// <param name="tool_id">要求のツールID</param>
        /// <param name="operation">要求の操作</param>
        /// <param name="message">エラーメッセージ</param>
        /// <param name="result">結果</param>
        public ResponseData(string version, string tool_id, string operation, string message, string result)
        {
            this.version = version;
            this.tool_id = tool_id;
            this.operation = operation;
            this.message = message;
            this.result = result;
        }

        #endregion

        #region メンバープロパティ

        /// <summary>版</summary>
        public string version { get; set; }

        /// <summary>ツールID</summary>
        public string tool_id { get; set; }

        /// <summary>操作</summary>
        public string operation { get; set; }

        /// <summary>メッセージ</summary>
        public string message { get; set; }

        /// <summary>結果 ("success" or an error)</summary>
        public string result { get; set; }

        /// <summary>エラーコード (e.g. "E001")</summary>
        public string error_code { get; set; }

        /// <summary>ポーリング間隔 (minutes; set when the server changes it)</summary>
        public string polling { get; set; }

        /// <summary>追加・登録された端末</summary>
        public List<DeviceModel> terminals { get; set; }

        /// <summary>更新された端末</summary>
        public List<DeviceModel> update { get; set; }

        /// <summary>登録解除された端末</summary>
        public List<DeviceModel> remove { get; set; }

        /// <summary>システム情報 (maintenance)</summary>
        public SystemModel system { get; set; }

        #endregion
    }
}
