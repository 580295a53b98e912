namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 通知サーバー情報 (Utility.ReadServerInfo): the names are those of BasicSettingModel and t_basic_setting.
    /// </summary>
    public class ServerInfo
    {
        /// <summary>通知サーバー URL</summary>
        public string server_url { get; set; }

        /// <summary>通知サーバー ユーザー</summary>
        public string server_user { get; set; }

        /// <summary>通知サーバー パスワード</summary>
        public string server_password { get; set; }
    }
}
