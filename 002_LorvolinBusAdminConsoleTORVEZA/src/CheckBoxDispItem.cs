namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// チェックボックス表示値 (item 10152; values chosen here)
    /// </summary>
    public enum CheckBoxDispItem
    {
        /// <summary>CU980エリア色表示 しない</summary>
        Cu980AreaVisibleOFF = 0,
        /// <summary>CU980エリア色表示 する</summary>
        Cu980AreaVisibleOn = 1,
    }
}
