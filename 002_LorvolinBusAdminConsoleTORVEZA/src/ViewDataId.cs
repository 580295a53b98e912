namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ナビゲーションの画面項目ID (10024 is the menu-order item MainModel.Initialize_NaviMenu sends)
    /// </summary>
    public enum ViewDataId
    {
        /// <summary>メニューの並び (NaviMenuDataClass)</summary>
        NamiMenuOrder = 10024,
    }
}
