namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// DHCP / Auto IP 設定モード (DeviceProperty.AUTO_IP). Values chosen here; 0 is kept for "DHCP off"
    /// (MainModel.GetIpAddressInfo stores a raw 0 then), so the modes start at 1.
    /// </summary>
    public enum DhcpSetting
    {
        /// <summary>IPアドレス固定</summary>
        ModeFixed = 1,

        /// <summary>DHCP + Auto IP</summary>
        ModeDhcpAuto = 2,

        /// <summary>DHCP + Auto IP + リンクローカル公開</summary>
        ModeDhcpAutoPubOut = 3,
    }
}
