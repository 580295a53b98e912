using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcProtocol
{
    /// <summary>
    /// カメラ機器検出 (BOOTP型 UDPブロードキャスト)
    /// <para>
    /// Wire format (ours). Text in UTF-8, one "KEY=VALUE" per line, lines end with "\n".
    /// Request: the PC sends from its chosen NIC (any local port) to UDP port ProtocolBootP.DETECT_PORT (10670),
    /// both to 255.255.255.255 and to the NIC's subnet broadcast address:
    /// <code>
    /// LBDETECT 1
    /// XID=1A2B3C4D            (8 hex digits, new for each detection)
    /// </code>
    /// Reply: each device answers once, unicast to the address and port the request came from:
    /// <code>
    /// LBDETECT 1 REPLY
    /// XID=1A2B3C4D            (as in the request; replies with another XID are dropped)
    /// MAC=00-80-45-11-22-33   (required; '-' or ':' between the bytes)
    /// IP=192.0.2.10           (required)
    /// SUBNET=255.255.255.0    GATEWAY=192.0.2.1     DHCP=0|1
    /// HTTP_PORT=80            HTTPS=0|1
    /// MODEL=model name        ALT_MODEL=alternative model name
    /// TITLE=camera title      SERIAL=serial number   VERSION=firmware version
    /// USERAUTH=1|2|3          (1 user authentication on, 2 off, 3 unknown)
    /// </code>
    /// Optional keys that are missing take: port 80, HTTPS 0, DHCP 0, USERAUTH 3, empty texts, 0 addresses.
    /// </para>
    /// </summary>
    public class BootpCamera : ProtocolBootP
    {
        /// <summary>要求・応答の1行目</summary>
        private const string REQUEST_HEADER = "LBDETECT 1";
        private const string REPLY_HEADER = "LBDETECT 1 REPLY";

        /// <summary>使用するNIC番号 (NetworkInterfaceInfo.NicNo)</summary>
        private readonly int _nicNo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nicNo">使用するNIC番号</param>
        public BootpCamera(int nicNo)
        {
            _nicNo = nicNo;
        }

        /// <summary>
        /// 機器検出開始: sends the request and listens for listenMs on a background thread, then calls callback
        /// once with the result and a Hashtable of the replies (MAC text → DetectedDeviceInfoCamera).
        /// </summary>
        /// <param name="listenMs">応答待ち時間 (ms)</param>
        /// <param name="callback">完了通知</param>
        /// <param name="callbackArgument">完了通知に渡す引数</param>
        /// <param name="cancelTokenSrc">CancellationTokenSource to stop listening early, or null</param>
        /// <returns>RESULT_SUCCESS：開始した、RESULT_ERROR：NICが見つからない (no callback then)</returns>
        public int DetectDevices(int listenMs, DelegateCallbackDetectDevice callback, object callbackArgument, object cancelTokenSrc)
        {
            NetworkInterfaceInfo nic = FindNic();
            if (nic == null)
            {
                return ProtocolCommon.RESULT_ERROR;
            }

            CancellationToken token = (cancelTokenSrc is CancellationTokenSource cts) ? cts.Token : CancellationToken.None;
            Thread thread = new Thread(() =>
            {
                Hashtable devices = new Hashtable();
                int result = Detect(nic, Math.Max(0, listenMs), token, devices);
                callback?.Invoke(result, devices, callbackArgument);
            });
            thread.IsBackground = true;
            thread.Start();
            return ProtocolCommon.RESULT_SUCCESS;
        }

        /// <summary>
        /// 指定NICの情報
        /// </summary>
        private NetworkInterfaceInfo FindNic()
        {
            NetworkInterfaceInfo[] nics = null;
            if (!ProtocolCommon.IsSuccess(Network.GetNetworkCardInfo(ref nics)))
            {
                return null;
            }
            foreach (NetworkInterfaceInfo nic in nics)
            {
                if (nic.NicNo == _nicNo)
                {
                    return nic;
                }
            }
            return null;
        }

        /// <summary>
        /// 要求送信と応答受信
        /// </summary>
        /// <returns>処理結果</returns>
        private static int Detect(NetworkInterfaceInfo nic, int listenMs, CancellationToken token, Hashtable devices)
        {
            string xid = new Random().Next().ToString("X8");
            byte[] request = Encoding.UTF8.GetBytes(REQUEST_HEADER + "\nXID=" + xid + "\n");
            try
            {
                using (UdpClient udp = new UdpClient(new IPEndPoint(Network.ToIPAddress(nic.IPv4Address), 0)))
                {
                    udp.EnableBroadcast = true;
                    udp.Send(request, request.Length, new IPEndPoint(IPAddress.Broadcast, DETECT_PORT));
                    if (nic.SubnetMask != 0)
                    {
                        int subnetBroadcast = nic.IPv4Address | ~nic.SubnetMask;
                        udp.Send(request, request.Length, new IPEndPoint(Network.ToIPAddress(subnetBroadcast), DETECT_PORT));
                    }

                    DateTime end = DateTime.Now.AddMilliseconds(listenMs);
                    while (!token.IsCancellationRequested)
                    {
                        int remainMs = (int)(end - DateTime.Now).TotalMilliseconds;
                        if (remainMs <= 0)
                        {
                            break;
                        }
                        // Waits at most 100 ms at a time so that a cancel is seen soon.
                        if (!udp.Client.Poll(Math.Min(remainMs, 100) * 1000, SelectMode.SelectRead))
                        {
                            continue;
                        }
                        IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        byte[] reply = udp.Receive(ref from);
                        DetectedDeviceInfoCamera device = ParseReply(reply, xid);
                        if (device != null)
                        {
                            devices[BitConverter.ToString(device.MacAddr)] = device;
                        }
                    }
                }
            }
            catch (SocketException)
            {
                return ProtocolCommon.RESULT_ERROR;
            }
            return ProtocolCommon.RESULT_SUCCESS;
        }

        /// <summary>
        /// 応答の解析
        /// </summary>
        /// <returns>機器情報 (null：この検出への応答でない、または必須項目なし)</returns>
        private static DetectedDeviceInfoCamera ParseReply(byte[] reply, string xid)
        {
            string text = Encoding.UTF8.GetString(reply);
            string[] lines = text.Replace("\r", "").Split('\n');
            if (lines.Length == 0 || lines[0].Trim() != REPLY_HEADER)
            {
                return null;
            }
            // The header line holds no '=' and is skipped.
            Dictionary<string, string> items = Utility.ParseToDictionary(text, "=");

            IPAddress ip;
            byte[] mac = ConvertMAC.ToByteArry(Utility.GetItem(items, "MAC"));
            if (Utility.GetItem(items, "XID") != xid || mac.Length != 6
                || !IPAddress.TryParse(Utility.GetItem(items, "IP"), out ip) || ip.AddressFamily != AddressFamily.InterNetwork)
            {
                return null;
            }

            DetectedDeviceInfoCamera device = new DetectedDeviceInfoCamera();
            device.MacAddr = mac;
            device.IpAddr = ConvertIp.ToInt(ip);
            device.SubnetIpAddr = ConvertIp.ToInt(Utility.GetItem(items, "SUBNET"));
            device.GatewayIpAddr = ConvertIp.ToInt(Utility.GetItem(items, "GATEWAY"));
            device.EnableDhcp = Utility.GetItem(items, "DHCP") == "1";
            device.HttpPortNo = ParseInt(Utility.GetItem(items, "HTTP_PORT"), 80);
            device.HttpsState = Utility.GetItem(items, "HTTPS") == "1";
            device.ModelName = Utility.GetItem(items, "MODEL");
            device.AltModelName = Utility.GetItem(items, "ALT_MODEL");
            device.CamTitle = Utility.GetItem(items, "TITLE");
            device.SerialNumber = Utility.GetItem(items, "SERIAL");
            device.CamVersion = Utility.GetItem(items, "VERSION");
            device.UserAuthState = ParseInt(Utility.GetItem(items, "USERAUTH"), 3);
            device.ErrorInformation = DetectedDeviceInfoCamera.eErrorInformation.Normality;
            return device;
        }

        private static int ParseInt(string text, int defaultValue)
        {
            int value;
            return int.TryParse(text, out value) ? value : defaultValue;
        }
    }
}
