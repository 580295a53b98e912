using System;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;

namespace Lorvolin.Bus.AdminConsole.AcForms
{
    /// <summary>
    /// Ping確認
    /// Each device's outcome goes into TargetDeviceInfo.Result as a DeviceCtrl result code:
    /// answered → MakeDllRetCode(200, 0), no answer → MakeDllRetCode(404, 404), cancelled → the cancel code.
    /// </summary>
    public class PingControl
    {
        /// <summary>
        /// 1機器のPing終了通知
        /// </summary>
        /// <param name="devInfo">対象機器 (Result holds the outcome)</param>
        public delegate void DelegateCallbackPingExecute(TargetDeviceInfo devInfo);

        /// <summary>応答待ち時間 (ms)</summary>
        private const int PING_TIMEOUT = 1000;

        /// <summary>送信回数 (the first answer counts)</summary>
        private const int PING_COUNT = 2;

        /// <summary>既定TTL</summary>
        private const int DEFAULT_TTL = 128;

        /// <summary>同時に確認する機器数</summary>
        private const int MAX_PARALLEL = 64;

        /// <summary>
        /// 1機器のPing確認: writes the outcome into devInfo.Result.
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        public void PingDevices(TargetDeviceInfo devInfo)
        {
            devInfo.Result = PingOne(devInfo, DEFAULT_TTL, CancellationToken.None);
        }

        /// <summary>
        /// 複数機器のPing確認 (TTL指定): every device in parallel; each device's outcome goes into its Result and
        /// the callback (if any) is called for it. Returns when all are done.
        /// </summary>
        /// <param name="devInfos">対象機器</param>
        /// <param name="hopLimit">TTL (ホップ数上限、0以下は既定値)</param>
        /// <param name="callback">1機器ごとの通知 (null可)</param>
        /// <param name="cancelTokenSrc">キャンセル (null可): devices not yet pinged get the cancel code</param>
        public void PingDevicesTTL(TargetDeviceInfo[] devInfos, int hopLimit, DelegateCallbackPingExecute callback, CancellationTokenSource cancelTokenSrc)
        {
            int ttl = hopLimit > 0 ? hopLimit : DEFAULT_TTL;
            CancellationToken token = cancelTokenSrc != null ? cancelTokenSrc.Token : CancellationToken.None;
            ParallelOptions options = new ParallelOptions();
            options.MaxDegreeOfParallelism = MAX_PARALLEL;
            Parallel.ForEach(devInfos, options, devInfo =>
            {
                devInfo.Result = PingOne(devInfo, ttl, token);
                callback?.Invoke(devInfo);
            });
        }

        /// <summary>
        /// Ping結果が成功かどうか
        /// </summary>
        /// <param name="result">TargetDeviceInfo.Result</param>
        /// <returns>true:応答あり</returns>
        public static bool IsSuccess(int result)
        {
            return DeviceCtrl.IsSuccess(result);
        }

        /// <summary>
        /// 1機器のPing
        /// </summary>
        /// <returns>DeviceCtrl の結果コード</returns>
        private static int PingOne(TargetDeviceInfo devInfo, int ttl, CancellationToken token)
        {
            using (Ping ping = new Ping())
            {
                PingOptions pingOptions = new PingOptions(ttl, true);
                byte[] buffer = new byte[32];
                for (int i = 0; i < PING_COUNT; i++)
                {
                    if (token.IsCancellationRequested)
                    {
                        return DeviceCtrl.MakeDllRetCode(DeviceCtrl.ERR_CLASS_CANCELED, DeviceCtrl.ERR_DETAIL_CANCELED);
                    }
                    try
                    {
                        PingReply reply = ping.Send(devInfo.IpAddress, PING_TIMEOUT, buffer, pingOptions);
                        if (reply.Status == IPStatus.Success)
                        {
                            return DeviceCtrl.MakeDllRetCode(DeviceCtrl.ERR_CLASS_OK, DeviceCtrl.ERR_DETAIL_NONE);
                        }
                    }
                    catch (PingException)
                    {
                        // Counted as no answer (e.g. the address cannot be reached from this machine).
                    }
                }
            }
            return DeviceCtrl.MakeDllRetCode(DeviceCtrl.ERR_CLASS_NO_RESPONSE, DeviceCtrl.ERR_DETAIL_NO_RESPONSE);
        }
    }
}
