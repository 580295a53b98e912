namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 機器設定値の種類
    /// </summary>
    public static class DefineTypes
    {
        /// <summary>アラーム通知 (入出力) の ON/OFF</summary>
        public enum AlarmRelayInputOutput
        {
            OFF = 0,
            ON = 1,
        }

        /// <summary>CA 認証補助 (OFF、非対応). Values chosen here.</summary>
        public enum CAAuAssist
        {
            OFF = 0,
            NOTSUPPORT = -1,
        }
    }
}
