namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ナビゲーション内容の画面項目ID (value chosen here)
    /// </summary>
    public enum ViewItemID
    {
        /// <summary>ページのビューモデル (Dictionary&lt;string, ViewModelBase&gt;)</summary>
        TargetVmList = 10400,
    }
}
