namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 機器のIPアドレス情報 (DevSettingData.InfoIpAddress)
    /// Namespace AcSettingCtrl: IPRangeSearchModel imports only AcCommon, AcRecCamCtrl and AcSettingCtrl, the
    /// MainModel pieces AcCommon, AcProtocol and AcSettingCtrl.
    /// IPv4 values are ints holding the address bytes in network order, as ConvertIp takes them.
    /// </summary>
    public class InfoIpAddr
    {
        /// <summary>IPアドレス</summary>
        public int IpAddr { get; set; }

        /// <summary>サブネットマスク</summary>
        public int SubnetIpAddr { get; set; }

        /// <summary>デフォルトゲートウェイ</summary>
        public int GatewayIpAddr { get; set; }

        /// <summary>PC録画用IPアドレス (レコーダー)</summary>
        public int IpAddr_Rec_Pc { get; set; }

        /// <summary>PC録画用サブネットマスク (レコーダー)</summary>
        public int SubnetIpAddr_Rec_Pc { get; set; }

        /// <summary>HTTPポート番号</summary>
        public int HttpPortNo { get; set; }

        /// <summary>IP設定の表示種別 (SetIp.DisplayType)</summary>
        public int IntegrateModel { get; set; }

        /// <summary>DNS設定 (eDNS)</summary>
        public int DnsMode { get; set; }

        /// <summary>DHCP有効</summary>
        public bool EnableDhcp { get; set; }

        /// <summary>Auto IP有効</summary>
        public bool EnableAutoIp { get; set; }

        /// <summary>IPv4ネットワークモード有効</summary>
        public bool EnableNetWorkModev4 { get; set; }

        /// <summary>公開 (リンクローカル出力) 有効</summary>
        public bool EnablePublic { get; set; }

        /// <summary>
        /// 複製 (the copy keeps the runtime type, e.g. DetectedDeviceInfoCamera)
        /// </summary>
        public InfoIpAddr Clone()
        {
            return (InfoIpAddr)MemberwiseClone();
        }
    }
}
