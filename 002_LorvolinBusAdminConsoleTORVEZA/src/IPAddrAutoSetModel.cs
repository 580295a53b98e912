using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IPアドレス自動設定用クラス
    /// Gives the devices of the IP-setting working set consecutive addresses from the start
    /// address on (skipping this PC's address and the gateway), this PC's subnet mask and
    /// gateway, and the HTTP or HTTPS port (by each device's HTTPS state). The new values are
    /// written with their change flags, so the confirmation grid shows them and the IP-setting
    /// process sends them; IpAutoSetting_SortNo gets each device's place (from 1).
    /// Camera order (sortId): 0 by current IP address, 1 by MAC address, otherwise by device
    /// index (the order of registration). Addresses are ints in network byte order, as ConvertIp
    /// gives them.
    /// </summary>
    public class IPAddrAutoSetModel
    {
        #region 定数

        /// <summary>並び順: IPアドレス順</summary>
        private const int SORT_IP_ADDRESS = 0;

        /// <summary>並び順: MACアドレス順</summary>
        private const int SORT_MAC_ADDRESS = 1;

        #endregion

        #region メンバ変数

        /// <summary>設定対象の機器情報 (作業用)</summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IPAddrAutoSetModel()
        {
            _devDataDic = new Dictionary<int, DevSettingData>();
        }

        /// <summary>
        /// 自動設定値の割り当て
        /// </summary>
        /// <param name="devDataDic">設定対象の機器情報 (作業用)</param>
        /// <param name="startIp">開始IPアドレス</param>
        /// <param name="sortId">カメラ並び順</param>
        /// <param name="httpPort">HTTPポート</param>
        /// <param name="httpsPort">HTTPSポート</param>
        /// <param name="myIp">PCのIPアドレス</param>
        /// <param name="mySubnet">PCのサブネットマスク</param>
        /// <param name="myGateway">PCのデフォルトゲートウェイ</param>
        public void InitializeIPAddrAutoSet(Dictionary<int, DevSettingData> devDataDic, int startIp, int sortId,
                                           int httpPort, int httpsPort, int myIp, int mySubnet, int myGateway)
        {
            _devDataDic = devDataDic ?? new Dictionary<int, DevSettingData>();

            string subnet = ConvertIp.ToString(mySubnet);
            string gateway = ConvertIp.ToString(myGateway);
            int hostIp = IPAddress.NetworkToHostOrder(startIp);
            int sortNo = 0;

            foreach (int key in SortKeys(sortId))
            {
                DevSettingData devData = _devDataDic[key];

                // このPCとゲートウェイのアドレスは使わない
                int ip = IPAddress.HostToNetworkOrder(hostIp);
                while (ip == myIp || ip == myGateway)
                {
                    hostIp++;
                    ip = IPAddress.HostToNetworkOrder(hostIp);
                }
                hostIp++;
                sortNo++;

                int port = devData.HttpsState ? httpsPort : httpPort;
                SetIfChanged(devData, DevSettingData.DeviceProperty.IpAddr, ConvertIp.ToString(ip));
                SetIfChanged(devData, DevSettingData.DeviceProperty.SubNet, subnet);
                SetIfChanged(devData, DevSettingData.DeviceProperty.GateWay, gateway);
                SetIfChanged(devData, DevSettingData.DeviceProperty.PortNoHttp, port.ToString());
                devData.SetItemValue(DevSettingData.DeviceProperty.IpAutoSetting_SortNo, sortNo);

                InfoIpAddr ipInfo = devData.InfoIpAddress ?? new InfoIpAddr();
                ipInfo.IpAddr = ip;
                ipInfo.SubnetIpAddr = mySubnet;
                ipInfo.GatewayIpAddr = myGateway;
                ipInfo.HttpPortNo = port;
                devData.InfoIpAddress = ipInfo;
            }
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// 機器の並び (keys of the working set in camera order)
        /// </summary>
        private IEnumerable<int> SortKeys(int sortId)
        {
            IEnumerable<int> keys = _devDataDic.Keys.OrderBy(k => k);
            switch (sortId)
            {
                case SORT_IP_ADDRESS:
                    // Unset or unreadable addresses come first, in index order.
                    return keys.OrderBy(k => (uint)IPAddress.NetworkToHostOrder(ConvertIp.ToInt(DeviceProcessHelper.GetText(_devDataDic[k], DevSettingData.DeviceProperty.IpAddr))));
                case SORT_MAC_ADDRESS:
                    return keys.OrderBy(k => DeviceProcessHelper.GetText(_devDataDic[k], DevSettingData.DeviceProperty.MacAddress), StringComparer.OrdinalIgnoreCase);
                default:
                    return keys.ToList();
            }
        }

        /// <summary>
        /// 値が変わるときだけ変更フラグ付きで設定
        /// </summary>
        private static void SetIfChanged(DevSettingData devData, DevSettingData.DeviceProperty prop, string value)
        {
            if (DeviceProcessHelper.GetText(devData, prop) != value)
            {
                devData.SetItemValueFlag(prop, value);
            }
        }

        #endregion
    }
}
