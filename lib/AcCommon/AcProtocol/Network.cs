using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// ネットワーク情報取得
    /// </summary>
    public static class Network
    {
        /// <summary>
        /// ネットワークカード情報取得: every card that is not down, not a tunnel, and has an IPv4 address.
        /// The loopback card comes last, as a virtual card (not wired; Utility.GetAllAddrNic leaves it out, so
        /// NetworkCardDataClass shows it only when SingletonHelper.Virtual is 1): detection on it reaches devices on 127.0.0.0/8.
        /// </summary>
        /// <param name="nicInfo">ネットワークカード情報 (empty on failure)</param>
        /// <returns>ProtocolCommon.RESULT_SUCCESS (200)：成功、RESULT_ERROR：失敗</returns>
        public static int GetNetworkCardInfo(ref NetworkInterfaceInfo[] nicInfo)
        {
            List<NetworkInterfaceInfo> list = new List<NetworkInterfaceInfo>();
            List<NetworkInterfaceInfo> loopback = new List<NetworkInterfaceInfo>();
            try
            {
                foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                {
                    bool isLoopback = nic.NetworkInterfaceType == NetworkInterfaceType.Loopback;
                    if (nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel
                        || nic.OperationalStatus == OperationalStatus.Down)
                    {
                        continue;
                    }

                    IPInterfaceProperties props = nic.GetIPProperties();
                    UnicastIPAddressInformation v4 = null;
                    foreach (UnicastIPAddressInformation addr in props.UnicastAddresses)
                    {
                        if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            v4 = addr;
                            break;
                        }
                    }
                    if (v4 == null)
                    {
                        continue;
                    }

                    NetworkInterfaceInfo info = new NetworkInterfaceInfo();
                    info.NicName = string.IsNullOrEmpty(nic.Description) ? nic.Name : nic.Description;
                    info.MacAddr = nic.GetPhysicalAddress().GetAddressBytes();
                    if (isLoopback && info.MacAddr.Length == 0)
                    {
                        // The loopback card has no hardware address: 00-00-00-00-00-00 (as Linux shows it) keeps it out
                        // of NetworkCardDataClass's substring match on Utility.GetAllAddrNic, which an empty MAC passes.
                        info.MacAddr = new byte[6];
                    }
                    info.IPv4Address = ConvertIp.ToInt(v4.Address);
                    info.SubnetMask = GetMask(v4);
                    info.GatewayAddress = 0;
                    foreach (GatewayIPAddressInformation gw in props.GatewayAddresses)
                    {
                        if (gw.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            info.GatewayAddress = ConvertIp.ToInt(gw.Address);
                            break;
                        }
                    }
                    info.WiredNicFlg = !isLoopback && nic.NetworkInterfaceType != NetworkInterfaceType.Wireless80211;
                    (isLoopback ? loopback : list).Add(info);
                }
                list.AddRange(loopback);
                // NicNo is the card's position in the list: the first view's combo and BootpCamera read it so.
                for (int i = 0; i < list.Count; i++)
                {
                    list[i].NicNo = i;
                }
            }
            catch (NetworkInformationException)
            {
                nicInfo = new NetworkInterfaceInfo[0];
                return ProtocolCommon.RESULT_ERROR;
            }

            nicInfo = list.ToArray();
            return ProtocolCommon.RESULT_SUCCESS;
        }

        /// <summary>
        /// int → IPv4アドレス
        /// </summary>
        internal static IPAddress ToIPAddress(int addr)
        {
            return new IPAddress(BitConverter.GetBytes(addr));
        }

        /// <summary>
        /// サブネットマスク (0 where the platform gives none)
        /// </summary>
        private static int GetMask(UnicastIPAddressInformation v4)
        {
            try
            {
                return v4.IPv4Mask != null ? ConvertIp.ToInt(v4.IPv4Mask) : 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
