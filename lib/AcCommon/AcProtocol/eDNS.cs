namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// DNS設定 (InfoIpAddr.DnsMode). Values chosen here: 0 manual, 1 automatic (DHCP); -1 stands for "not read".
    /// </summary>
    public enum eDNS
    {
        /// <summary>手動</summary>
        Manual = 0,

        /// <summary>自動 (DHCP)</summary>
        Auto = 1,
    }
}
