namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ワーディング番号 (WordingCtrl.GetWord): each member's value is the word number in its name.
    /// </summary>
    public static class Words
    {
        /// <summary>
        /// 管理コンソールのワーディング番号
        /// </summary>
        public enum AdminConsole_Number
        {
            NUMBER_11130014 = 11130014,
            NUMBER_11130015 = 11130015,
            NUMBER_11130039 = 11130039,
            NUMBER_11130053 = 11130053,
            NUMBER_11150001 = 11150001,
            NUMBER_11150065 = 11150065,
            NUMBER_11150093 = 11150093,
            NUMBER_13290002 = 13290002,
            NUMBER_13600007 = 13600007,
            NUMBER_13600209 = 13600209,
            NUMBER_13700003 = 13700003,
            NUMBER_13700007 = 13700007,
            NUMBER_13700009 = 13700009,
            NUMBER_77000867 = 77000867,
        }

        /// <summary>
        /// 共通GUIのワーディング番号
        /// </summary>
        public enum CoreGUI_Number
        {
            NUMBER_13290004 = 13290004,
        }
    }
}
