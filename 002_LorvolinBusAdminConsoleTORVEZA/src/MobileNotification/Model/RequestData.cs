using Lorvolin.Bus.AdminConsole.TORVEZA;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MobileNotification.Model
{
    /// <summary>
    /// 通知サーバーへの要求データ
    /// Serialized by HttpHelper.BasicAuthPost (Newtonsoft, nulls left out; tool_* keys are sent in
    /// hyphen form). The action is chosen by operation: "setup-basic", "update", "setup-terminals".
    /// </summary>
    public class RequestData
    {
        #region 定数

        /// <summary>
        /// 要求データの版 (chosen here; nothing in the code gives it)
        /// </summary>
        private const string REQUEST_VERSION = "1.0";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// JSONから作るとき (DeepClone)
        /// </summary>
        private RequestData()
        {
        }

        /// <summary>
        /// 現在の基本設定のツールID・パスワードで作る
        /// The tool id and password come from the current basic setting (the login password when
        /// the stored one is empty), as BasicSettingModel.UpdateSetting does.
        /// </summary>
        /// <param name="withToolName">ツール名も入れるか (meaning chosen here: the thumbnail
        /// "setup-basic" passes true, "update"/"setup-terminals" pass false)</param>
        public RequestData(bool withToolName)
        {
            version = REQUEST_VERSION;
            BasicSettingModel setting = SingletonHelper.Instance.CurrentBasicSetting ?? BasicSettingModel.GetSetting();
            if (setting != null)
            {
                tool_id = setting.tool_id;
                tool_pass = string.IsNullOrEmpty(setting.tool_pass) ? SingletonHelper.Instance.LoginPassWord : setting.tool_pass;
                if (withToolName)
                {
                    tool_name = setting.tool_name;
                }
            }
        }

        /// <summary>
        /// ツールID・パスワード・ツール名を指定して作る
        /// </summary>
        /// <param name="tool_id">ツールID</param>
        /// <param name="tool_pass">ツールパスワード</param>
        /// <param name="tool_name">ツール名</param>
        public RequestData(string tool_id, string tool_pass, string tool_name)
        {
            version = REQUEST_VERSION;
            this.tool_id = tool_id;
            this.tool_pass = tool_pass;
            this.tool_name = tool_name;
        }

        #endregion

        #region メンバープロパティ

        /// <summary>版</summary>
        public string version { get; set; }

        /// <summary>ツールID (tool-id)</summary>
        public string tool_id { get; set; }

        /// <summary>ツールパスワード (tool-pass)</summary>
        public string tool_pass { get; set; }

        /// <summary>ツール名 (tool-name)</summary>
        public string tool_name { get; set; }

        /// <summary>新しいツールパスワード (tool-pass-new)</summary>
        public string tool_pass_new { get; set; }

        /// <summary>パスワードリセット用トークン (tool-pass-reset)</summary>
        public string tool_pass_reset { get; set; }

        /// <summary>操作 ("setup-basic", "update", "setup-terminals")</summary>
        public string operation { get; set; }

        /// <summary>新規登録か (only sent when set)</summary>
        public bool? registration { get; set; }

        /// <summary>現在のポーリング間隔</summary>
        public string polling { get; set; }

        /// <summary>サムネイルサーバーのホスト (thumbnail-host)</summary>
        public string thumbnail_host { get; set; }

        /// <summary>サムネイルサーバーのポート (thumbnail-port)</summary>
        public string thumbnail_port { get; set; }

        /// <summary>端末一覧</summary>
        public List<DeviceModel> terminals { get; set; }

        /// <summary>許可設定を変えた端末</summary>
        public List<DeviceModel> update { get; set; }

        /// <summary>登録解除する端末</summary>
        public List<DeviceModel> remove { get; set; }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// 複製 (a copy that shares nothing with the original, terminals included, so that the
        /// log copy can be masked)
        /// </summary>
        /// <param name="data">元データ</param>
        /// <returns>複製</returns>
        public static RequestData DeepClone(RequestData data)
        {
            if (data == null)
            {
                return null;
            }
            JsonSerializerSettings setting = new JsonSerializerSettings
            {
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            };
            return JsonConvert.DeserializeObject<RequestData>(JsonConvert.SerializeObject(data, setting), setting);
        }

        #endregion
    }
}
