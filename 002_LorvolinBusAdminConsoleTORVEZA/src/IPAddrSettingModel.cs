using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using MobileNotification.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IPアドレス設定Process用クラス
    /// Each device gets its new address, subnet mask, gateway and HTTP port (the IpAddr, SubNet,
    /// GateWay and PortNoHttp items of its working DevSettingData) by one GET of NETWORK_SET_CGI
    /// at its current address. The device is then looked for at the new address by ping until it
    /// answers or the detect time runs out (the re-detection check). Every device ends with
    /// SentFlag set, which MainModel.IsDoneAllDevIpAddrChanging waits for.
    /// </summary>
    public class IPAddrSettingModel : ProcessBaseModel
    {
        #region 定数

        /// <summary>
        /// ネットワーク設定CGI (no caller names it: chosen here; query IP, NETMASK, GATEWAY, HTTP_PORT)
        /// </summary>
        public const string NETWORK_SET_CGI = "/cgi-bin/set_network";

        /// <summary>再検出の間隔 (ms)</summary>
        private const int DETECT_INTERVAL = 1000;

        #endregion

        #region メンバ変数

        /// <summary>IPアドレス設定画面の機器情報 (作業用)</summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        /// <summary>再検出の待ち時間 (秒)</summary>
        private int _detectTime;

        /// <summary>Pingチェック処理</summary>
        private PingControl _pingCtrl;

        #endregion

        #region プロパティ

        /// <summary>使用するNIC番号 (オプションで選んだNIC)</summary>
        public int NicNo { get; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nicNo">使用するNIC番号</param>
        public IPAddrSettingModel(int nicNo) : base()
        {
            NicNo = nicNo;
            _devDataDic = new Dictionary<int, DevSettingData>();
            _pingCtrl = new PingControl();
        }

        /// <summary>
        /// プロパティ情報などを初期化する (every device's SentFlag starts false)
        /// </summary>
        /// <param name="devDataDic">IPアドレス設定画面の機器情報</param>
        /// <param name="detectTime">再検出の待ち時間 (秒)</param>
        public void InitializeIPAddrSettingModel(Dictionary<int, DevSettingData> devDataDic, int detectTime)
        {
            _devDataDic = devDataDic ?? new Dictionary<int, DevSettingData>();
            _detectTime = detectTime;
            foreach (DevSettingData devData in _devDataDic.Values)
            {
                devData.SetItemValue(DevSettingData.DeviceProperty.SentFlag, false);
            }
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm">{ devInfo, setData }</param>
        protected override void ProcessWorker(object[] threadParm)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[0];
            DevSettingData setData = (DevSettingData)threadParm[1];

            DeviceCtrl.BeginWork(devInfo, CallbackChangedExecuteState);

            string newIp = DeviceProcessHelper.GetText(setData, DevSettingData.DeviceProperty.IpAddr);
            string subnet = DeviceProcessHelper.GetText(setData, DevSettingData.DeviceProperty.SubNet);
            string gateway = DeviceProcessHelper.GetText(setData, DevSettingData.DeviceProperty.GateWay);
            string httpPort = DeviceProcessHelper.GetText(setData, DevSettingData.DeviceProperty.PortNoHttp);

            string url = string.Format("{0}{1}?IP={2}&NETMASK={3}&GATEWAY={4}&HTTP_PORT={5}&TEMP={6}",
                FirmVerupModel.MakeBaseUrl(devInfo), NETWORK_SET_CGI, Uri.EscapeDataString(newIp), Uri.EscapeDataString(subnet),
                Uri.EscapeDataString(gateway), Uri.EscapeDataString(httpPort), DateTime.Now.Ticks);
            CameraResponseData res = HttpHelper.AccessMachine(url, devInfo.UserName, devInfo.Password);
            if (DeviceCtrl.SetResultIfFailed(devInfo, res.code))
            {
                EndDevice(devInfo, setData, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            // 再検出: the device answers at its new address within the detect time.
            IPAddress newAddress;
            if (IPAddress.TryParse(newIp, out newAddress))
            {
                devInfo.IpAddress = newAddress;
            }
            int port;
            if (int.TryParse(httpPort, out port))
            {
                devInfo.HttpPort = port;
            }
            Stopwatch watch = Stopwatch.StartNew();
            while (true)
            {
                // CheckPing writes its outcome into devInfo.Result.
                if (DeviceCtrl.CheckPing(devInfo, _pingCtrl))
                {
                    break;
                }
                if (watch.Elapsed.TotalSeconds >= _detectTime || HttpHelper.IsCanceled(_cancelTokenSrc, devInfo))
                {
                    EndDevice(devInfo, setData, SystemAdmin.eProgressDeviceStates.Error);
                    return;
                }
                Thread.Sleep(DETECT_INTERVAL);
            }

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DeviceCtrl.ERR_DETAIL_NONE);
            EndDevice(devInfo, setData, SystemAdmin.eProgressDeviceStates.Completed);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <returns>{ devInfo, setData }</returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            // A device missing from the working set gets an empty DevSettingData (nothing to set).
            DevSettingData setData = _devDataDic.ContainsKey(devInfo.Id) ? _devDataDic[devInfo.Id] : new DevSettingData();
            return new object[] { devInfo, setData };
        }

        /// <summary>
        /// 機器の処理終了: state, SentFlag and the callback.
        /// </summary>
        private void EndDevice(TargetDeviceInfo devInfo, DevSettingData setData, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.DeviceState = state;
            setData.SetItemValue(DevSettingData.DeviceProperty.SentFlag, true);
            CallbackChangedExecuteState(devInfo);
        }

        #endregion
    }
}
