using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcRecCamCtrl
{
    /// <summary>
    /// 機器一括処理の基底クラス
    /// Each target device gets its own worker (ProcessWorker with the parameters MakeMethodParam makes);
    /// at most ParallelCnt workers run at a time, and a cancelled token starts no further worker.
    /// </summary>
    public abstract class ProcessBaseModel
    {
        #region メンバ変数

        /// <summary>対象機器リスト</summary>
        protected List<TargetDeviceInfo> _devInfoList;

        /// <summary>同時実行数</summary>
        protected int _parallelCnt;

        /// <summary>キャンセルトークン</summary>
        protected CancellationTokenSource _cancelTokenSrc;

        /// <summary>機器ごとの状態変化通知 (worker threads call it)</summary>
        public DeviceCtrl.DelegateCallbackChangedExecuteState CallbackChangedExecuteState;

        /// <summary>全機器の処理終了通知</summary>
        public event EventHandler ProcessCompleted;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        protected ProcessBaseModel()
        {
            _devInfoList = new List<TargetDeviceInfo>();
            _parallelCnt = 1;
            _cancelTokenSrc = new CancellationTokenSource();
        }

        /// <summary>
        /// 共通情報の初期化
        /// </summary>
        /// <param name="devInfoList">対象機器リスト</param>
        /// <param name="parallelCnt">同時実行数 (1 when less)</param>
        /// <param name="cancelTokenSrc">キャンセルトークン</param>
        public void InitializeBasic(List<TargetDeviceInfo> devInfoList, int parallelCnt, CancellationTokenSource cancelTokenSrc)
        {
            _devInfoList = devInfoList ?? new List<TargetDeviceInfo>();
            _parallelCnt = Math.Max(1, parallelCnt);
            _cancelTokenSrc = cancelTokenSrc ?? new CancellationTokenSource();
        }

        /// <summary>
        /// 処理開始: every target device in turn, ParallelCnt at a time; ProcessCompleted when all have ended.
        /// </summary>
        public virtual async void ProcessStart()
        {
            await ProcessAll();
            ProcessCompleted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 全機器の処理 (awaitable)
        /// </summary>
        public async Task ProcessAll()
        {
            using (SemaphoreSlim slots = new SemaphoreSlim(_parallelCnt))
            {
                List<Task> tasks = new List<Task>();
                foreach (TargetDeviceInfo devInfo in _devInfoList.ToArray())
                {
                    if (!IsTargetModel(devInfo))
                    {
                        continue;
                    }
                    await slots.WaitAsync();
                    if (_cancelTokenSrc.IsCancellationRequested)
                    {
                        slots.Release();
                        break;
                    }
                    object[] threadParm = MakeMethodParam(devInfo);
                    tasks.Add(Task.Run(() =>
                    {
                        try
                        {
                            ProcessWorkerMain(devInfo, threadParm);
                        }
                        finally
                        {
                            slots.Release();
                        }
                    }));
                }
                await Task.WhenAll(tasks);
            }
        }

        /// <summary>
        /// 1機器分の処理: the worker's exception ends that device with an error state.
        /// </summary>
        /// <returns>機器の処理結果 (TargetDeviceInfo.Result)</returns>
        protected int ProcessWorkerMain(TargetDeviceInfo devInfo, object[] threadParm)
        {
            try
            {
                ProcessWorker(threadParm);
            }
            catch (Exception e)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, GetType().Name, devInfo.IpAddress?.ToString(), e.Message);
                devInfo.Result = DeviceCtrl.MakeDllRetCode(0, DeviceCtrl.ERR_DETAIL_EXCEPTION);
                devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
                CallbackChangedExecuteState?.Invoke(devInfo);
            }
            return devInfo.Result;
        }

        /// <summary>
        /// 処理本体 (one device)
        /// </summary>
        protected abstract void ProcessWorker(object[] threadParm);

        /// <summary>
        /// 処理本体の引数作成
        /// </summary>
        protected abstract object[] MakeMethodParam(TargetDeviceInfo devInfo);

        /// <summary>
        /// 処理対象機種かどうか
        /// </summary>
        protected virtual bool IsTargetModel(TargetDeviceInfo devInfo)
        {
            return true;
        }

        /// <summary>
        /// 対象外カメラかどうか: a model number that no camera of the model DB (DeviceInfoBasic.DeviceModelNames) has.
        /// </summary>
        protected bool NoTargetCamera(int modelNo)
        {
            ReadOnlyCollection<ModelInfo> cameras;
            return !DeviceInfoBasic.DeviceModelNames.TryGetValue(SystemAdmin.eSaDeviceKinds.Camera, out cameras)
                || !cameras.Any(m => m.Value == modelNo);
        }
    }
}
