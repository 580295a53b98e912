namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ナビゲーションのイベントID (int constants: GenerateAdminConsoleEvent takes them without a cast;
    /// values chosen here)
    /// </summary>
    public static class AdminConsoleEvents
    {
        /// <summary>メニュー一覧の変更</summary>
        public const int ResultListChanged = 1030;

        /// <summary>メニュー選択の変更 (ページ切替)</summary>
        public const int NaviMenuChange = 1031;
    }
}
