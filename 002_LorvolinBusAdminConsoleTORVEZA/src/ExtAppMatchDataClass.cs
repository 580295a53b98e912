namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 拡張アプリ適合情報
    /// MainModel creates one at start-up and reads nothing from it; the extension-app and device
    /// match table itself is ExtAppMatchDeviceDataClass (ExtAppMatchDeviceData.cs).
    /// </summary>
    public class ExtAppMatchDataClass
    {
    }
}
