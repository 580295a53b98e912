namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ホーム画面のイベントID (int constants: GenerateAdminConsoleEvent takes them without a cast;
    /// values chosen here)
    /// </summary>
    public static class EventNoManager
    {
        /// <summary>端末情報の取得完了 (一覧更新)</summary>
        public const int HOME_GET_MOBILEINFO = 1120;

        /// <summary>通知サーバーへ接続できない状態 (メンテナンス・アクセス不可)</summary>
        public const int HOME_NOT_ACCESSABLE = 1121;
    }
}
