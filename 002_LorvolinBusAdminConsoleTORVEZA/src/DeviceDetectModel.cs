/*
 * Runs a BootP device discovery on one network adapter for a given number of seconds and raises
 * DeviceDetectionCompleted with the results on the caller's synchronization context. ProcessStart
 * refuses to run while IsBusy is set, converts the seconds to milliseconds, saves
 * SynchronizationContext.Current and starts BootpCamera.DetectDevices with
 * CallbackDetectDeviceCamera. The callback stores Result and the MAC-to-IP table, sends the event
 * through AcWpfUtility.SendEventToUI and clears IsBusy. ProcessStart should be called on the
 * thread that must receive the event.
 */
using System;
using System.Collections;
using System.Threading;

using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcProtocol;

using ProtocolBootP = Lorvolin.Bus.AdminConsole.AcProtocol.ProtocolBootP;
using ProtocolCommon = Lorvolin.Bus.AdminConsole.AcProtocol.ProtocolCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// カメラデバイス情報を検出する為のモデル
    /// </summary>
    public class DeviceDetectModel
    {
        /// <summary>
        /// DeviceDetectが完了した時に発生します。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void DeviceDetectionCompletedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// デバイス検出が完了した時に発生します。
        /// </summary>
        public event DeviceDetectionCompletedEventHandler DeviceDetectionCompleted;

        #region プロパティ
        
        /// <summary>
        /// 検知時間を取得または設定します。
        /// </summary>
        public int DetectionTime { get; set; }

        /// <summary>
        /// 検知デバイスの取得
        /// </summary>
        /// <remarks>Keyに機器のMACを持ち、valueにipAddrを持つ</remarks>
        public Hashtable DetectDeviceList { get; private set; }

        /// <summary>
        /// DeviceDetectの結果を取得します。
        /// </summary>
        public int Result { get; private set; }

        /// <summary>
        /// デバイス検出プロセスが、実行しているかどうかを取得します
        /// </summary>
        public bool IsBusy { get; private set; }

        /// <summary>
        /// デバイス検出が完了した時のプログレスを表示するかどうか
        /// </summary>
        public bool IsProgresShowed { get; set; }

        #endregion

        #region 変数

        /// <summary>
        /// BootPProtocolの取得・設定
        /// </summary>
        private BootpCamera _cameraBootP;

        /// <summary>
        /// 非同期に呼び出しを行うSynchronizationContext
        /// </summary>
        private SynchronizationContext _context;
		
        #endregion

        /// <summary>
        /// デフォルトのIndexに設定する
        /// </summary>
        /// <param name="nicNo">使用するNIC番号</param>
        public DeviceDetectModel(int nicNo)
        {
            // The adapter number is fixed at construction; the model has no way to switch adapters
            // later.
            this._cameraBootP = new BootpCamera(nicNo);
            // The table starts empty, so reading it before detection finishes gives an empty table
            // rather than null; the callback replaces the whole table.
            this.DetectDeviceList = new Hashtable();

            //デフォルトの取得時間は5s
            this.DetectionTime = 5;

            //プロセスがビジーではない
            this.IsBusy = false;
        }

        /// <summary>
        /// カメラデバイス情報を検出する為にIpsetの処理を開始します。
        /// </summary>
        /// <returns>処理結果を戻します</returns>
        public int ProcessStart()
        {
            // The value is read once, and zero is allowed. For example, the default 5 becomes 5000
            // ms.
            int detectionTime = this.DetectionTime;
            // The range check comes before the busy check, so a negative DetectionTime throws even
            // while a detection is running.
            if (detectionTime < 0)
            {
                throw new InvalidOperationException("DetectionTime property is out of range.");
            }
            detectionTime *= 1000;  // ms

            //ビジー状態の為、戻す
            if (this.IsBusy)
            {
                //Ipset実行中にDeviceDetectProcessStartが呼ばれた場合はエラーを戻す
                return -1;
            }

            // Detection results arrive only through this callback, which runs later on the
            // protocol side rather than inside this call.
            ProtocolBootP.DelegateCallbackDetectDevice method = this.CallbackDetectDeviceCamera;

            //コールバックからUIスレッドへ通知する為、現在のSynchronizationContextを保存する
            this._context = SynchronizationContext.Current;

            //ipSet開始
            this.IsBusy = true;

            //ListenTimeを基に機器検出実行
            int ret = this._cameraBootP.DetectDevices(detectionTime,
                                                    method, null, null);

            // On failure IsBusy is cleared, so the caller can start again.
            if (!_cameraBootP.IsSuccess(ret))
            {
                this.IsBusy = false;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// カメラデバイス情報を検出する時にコールバック関数で渡される機器情報を取得し、戻す
        /// </summary>
        /// <param name="detectRet">処理結果</param>
        /// <param name="deviceData">検出された機器情報</param>
        /// <param name="detectArgument">引数なし</param>
        private void CallbackDetectDeviceCamera(int detectRet, object deviceData, object detectArgument)
        {
            // The args capture IsProgresShowed as it is when results arrive, not when ProcessStart
            // was called.
            DeviceDetectEventArgs args = new DeviceDetectEventArgs(IsProgresShowed);

            //引数に変換する
            this.DetectDeviceList = (Hashtable)deviceData;

            //検出の結果
            this.Result = detectRet;

            // With no subscribers, Result and DetectDeviceList are still updated and IsBusy is
            // still cleared.
            if (this.DeviceDetectionCompleted != null)
            {
                SendOrPostCallback selectDialogClose = delegate
                {
                    this.DeviceDetectionCompleted(this, args);
                };

                // The event is raised through the context saved in ProcessStart, so handlers run
                // there rather than on the thread that delivered the detection result.
                AcWpfUtility.SendEventToUI(this._context,
                                           selectDialogClose);
            }
                
            //ビジー状態終了
            this.IsBusy = false;
        }
    }
}
