namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// アプリケーション情報
    /// Only the target of an alias in MainModel.cs (appinfo); no member of it is used anywhere, so it
    /// has none.
    /// </summary>
    public static class AppInformation
    {
    }
}
