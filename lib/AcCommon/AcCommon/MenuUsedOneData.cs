namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// ナビゲーションメニュー 1 件の使用設定 (OptionDataClass.MenuUsedList の要素)
    /// </summary>
    public class MenuUsedOneData
    {
        /// <summary>メニューID</summary>
        public int MenuID { get; set; }

        /// <summary>使用する</summary>
        public bool Used { get; set; } = true;
    }
}
