namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// ネットワークカード情報
    /// IPv4 values are ints holding the address bytes in network order
    /// (ConvertIp.ToInt(IPAddress)), as ConvertIp takes them.
    /// </summary>
    public class NetworkInterfaceInfo
    {
        /// <summary>NIC番号 (the card's IPv4 interface index)</summary>
        public int NicNo { get; set; }

        /// <summary>NIC名称</summary>
        public string NicName { get; set; }

        /// <summary>MACアドレス</summary>
        public byte[] MacAddr { get; set; }

        /// <summary>IPv4アドレス</summary>
        public int IPv4Address { get; set; }

        /// <summary>サブネットマスク</summary>
        public int SubnetMask { get; set; }

        /// <summary>デフォルトゲートウェイ (0：なし)</summary>
        public int GatewayAddress { get; set; }

        /// <summary>有線NICかどうか (false：無線LAN)</summary>
        public bool WiredNicFlg { get; set; }
    }
}
