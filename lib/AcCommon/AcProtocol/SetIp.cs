namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// IPアドレス設定の定義
    /// </summary>
    public static class SetIp
    {
        /// <summary>
        /// IPアドレス設定の表示種別 (InfoIpAddr.IntegrateModel). Values chosen here; 0 is the plain setting.
        /// </summary>
        public enum DisplayType
        {
            /// <summary>PC変換ネットワーク設定 (DHCP/Auto IP or IPv4 network mode)</summary>
            IP_ADDR_SET_MODE_NETWORK_PCCONV = 1,

            /// <summary>Auto IP 個別設定</summary>
            DISPLAY_TYPE_AUTO_IP_INDIVI = 2,
        }
    }
}
