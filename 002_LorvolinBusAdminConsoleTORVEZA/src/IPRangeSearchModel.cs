/*
 * Discovers cameras and recorders across a set of addresses and builds one settings record for
 * each device that answers. ProcessStart first pings every address in the inherited _devInfoList.
 * Responders go to _existsDevInfoList and the rest go to ReTryDevList. It then runs
 * ProcessWorkerMain as one task per responder and waits for all of them. ProcessWorker handles one
 * device from its parameter array: it probes the device as a camera and then as a recorder, builds
 * a DevSettingData through the IPRangeSearchModelIdentify delegate, resolves user-auth settings,
 * fetches and converts setdata for eligible models, and stores the record in _devDataDic. Once
 * every task is done, the records are copied into DetectDeviceList and IPRangeSearchCompleted is
 * raised; InitializeIPRangeSearchModel supplies the hop limit, credentials, converter and save
 * folder the workers read, so it is called before ProcessStart.
 */
namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    using Lorvolin.Bus.AdminConsole.AcCommon;
    using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
    using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// IP範囲検出モデル
    /// </summary>
    public class IPRangeSearchModel : ProcessBaseModel
    {
        /// <summary>
        /// IP範囲検出完了通知イベントハンドラ
        /// </summary>
        public IPRangeSearchCompletedEventHandler IPRangeSearchCompleted;

        /// <summary>
        /// 機種識別イベントハンドラ
        /// </summary>
        public IPRangeSearchModelIdentifyEventHandler IPRangeSearchModelIdentify;

        /// <summary>
        /// スレッドパラメータ
        /// </summary>
        public enum eParmIPRangeProperty
        {
            /// <summary>
            /// Each value is an index into the object array that MakeMethodParam builds: DeviceInfo
            /// 0 holds the device, Callback 1 the state callback, CancelTokenSrc 2 the cancel
            /// source, HopLimit 3 the hop limit. Max equals 4, the array length, so a new slot has
            /// to be added both here and in MakeMethodParam in the same position.
            /// </summary>
            DeviceInfo = 0,
            Callback,
            CancelTokenSrc,
            HopLimit,
            Max
        }

        /// <summary>
        /// IP範囲検出完了通知イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void IPRangeSearchCompletedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// 機種識別イベントハンドラ
        /// </summary>
        /// <param name="modelName"></param>
        /// <returns></returns>
        public delegate DevSettingData IPRangeSearchModelIdentifyEventHandler(string modelName, ref int devType, ref int modelNo);

        /// <summary>
        /// Final result of a run, keyed by the string form of the device Id (Id 5 gives key "5")
        /// with a DevSettingData as the value. It is filled only after every worker task has
        /// finished, and an existing key is overwritten by the newer record.
        /// </summary>
        public Hashtable DetectDeviceList { get; private set; }

        /// <summary>
        /// Collects results while workers run in parallel, hence the concurrent type. The
        /// ContainsKey check plus TryAdd keeps the first record stored for an Id; a later worker
        /// with the same Id does not replace it.
        /// </summary>
        private ConcurrentDictionary<int, DevSettingData> _devDataDic { get; set; }

        /// <summary>
        /// Devices that failed the ping or a later step are queued here for another attempt. It is
        /// a concurrent queue because several worker tasks enqueue at the same time.
        /// </summary>
        public  ConcurrentQueue<Lorvolin.Bus.AdminConsole.AcCommon.TargetDeviceInfo> ReTryDevList { get; set; }

        /// <summary>
        /// Hop limit handed to PingDevicesTTL and placed in the HopLimit slot of each worker's
        /// parameter array; it is 3 until InitializeIPRangeSearchModel sets it.
        /// </summary>
        private int _segmentHopLimit;

        /// <summary>
        /// Devices whose ping succeeded. ProcessPing fills it completely before ProcessStart
        /// iterates over it, so it is not written while workers run.
        /// </summary>
        protected List<TargetDeviceInfo> _existsDevInfoList;

        private AcForms.PingControl _pingCtrl;

        /// <summary>
        /// ProcessWorker tries the camera pair first and switches to the recorder pair only when
        /// the camera probe gets no reply; all four stay empty until InitializeIPRangeSearchModel
        /// sets them.
        /// </summary>
        private string _camUser;
        private string _camPass;
        private string _recUser;
        private string _recPass;

        // 生値情報返還知
        private SetdataConversion _objSetdataConversion;

        // CGI格納フォルダパス
        private String _savePath;

        /// <summary>
        /// Progress callback passed straight to PingDevicesTTL during the ping phase.
        /// </summary>
        public AcForms.PingControl.DelegateCallbackPingExecute CallbackPingExecute { get; set; }

        /// <summary>
        /// IP範囲検出モデル
        /// </summary>
        public IPRangeSearchModel()
            : base()
        {
            // Every collection is created here, so the lists can be read safely before any run;
            // the credentials start empty and the hop limit starts at 3.
            DetectDeviceList = new Hashtable();
            _existsDevInfoList = new List<TargetDeviceInfo>();
            _devDataDic = new ConcurrentDictionary<int, DevSettingData>();
            ReTryDevList = new ConcurrentQueue<TargetDeviceInfo>();
            _pingCtrl = new AcForms.PingControl();

            // Pingの初期値
            _segmentHopLimit = 3;
            _camUser = string.Empty;
            _camPass = string.Empty;
            _recUser = string.Empty;
            _recPass = string.Empty;
        }

        /// <summary>
        /// IP範囲検出に必要な情報の初期化
        /// </summary>
        /// <param name="hopLimit"></param>
        /// <param name="objSetdata"></param>
        /// <param name="savePath"></param>
        public void InitializeIPRangeSearchModel(int hopLimit, string camUser, string camPass, string recUser, string recPass, SetdataConversion objSetdata, string savePath)
        {
            // ProcessWorker reads these credentials, the converter and the save path, so this call
            // has to come before ProcessStart for them to take effect.
            _segmentHopLimit = hopLimit;
            this._camUser = camUser;
            this._camPass = camPass;
            this._recUser = recUser;
            this._recPass = recPass;

            this._objSetdataConversion = objSetdata;

            DateTime now = DateTime.Now;
            // The folder name is a wording-table word followed by the current time in the form
            // _yyyyMMdd_HHmmss. Calls made in different seconds therefore get different folders,
            // and all devices of one run share the folder computed here.
            _savePath = Path.Combine(savePath, SharedInstance.Wording.GetWord((int)AcCommon.DefineWord.WID_COM_IP_SEARCH) + now.ToString("_yyyyMMdd_HHmmss"));
        }

        /// <summary>
        /// 処理開始
        /// </summary>
        public override async void ProcessStart()
        {
            // The ping phase runs on the thread pool and is awaited, so _existsDevInfoList and
            // ReTryDevList are complete before any worker starts.
            await Task.Run(() => { ProcessPing(); });

            List<Task> taskList = new List<Task>();
            foreach (TargetDeviceInfo devInfo in _existsDevInfoList)
            {
                // Each device gets its own parameter array. The foreach variable is fresh on each
                // pass, so each lambda captures its own devInfo and threadParm.
                object[] threadParm = MakeMethodParam(devInfo);
                MakeMethodParamResolveUserAuth(devInfo);

                // Starts one task per ping responder; each task runs ProcessWorkerMain with that
                // device and its parameter array.
                Task tsk = Task.Run(() => { return ProcessWorkerMain(devInfo, threadParm); });
                taskList.Add(tsk);
            }
            // Waits for every device task before merging, so no worker is still writing to
            // _devDataDic while its keys are enumerated.
            await Task.WhenAll(taskList.ToArray());

            // Copies each collected record into DetectDeviceList: a new key is added and an
            // existing one is replaced, so records left over from an earlier run are updated
            // rather than duplicated.
            foreach (int key in _devDataDic.Keys)
            {
                string strKey = key.ToString();
                if (!DetectDeviceList.ContainsKey(strKey))
                {
                    DetectDeviceList.Add(strKey, _devDataDic[key]);
                }
                else
                {
                    DetectDeviceList[strKey] = _devDataDic[key];
                }
            }
            EventArgs e = new EventArgs();
            // Raised only after the merge, so handlers read a DetectDeviceList that already holds
            // every record from this run.
            this.IPRangeSearchCompleted(this, e);
        }

        /// <summary>
        /// Ping処理
        /// </summary>
        private void ProcessPing()
        {
            // Pings all addresses with the configured hop limit. The loop below relies on each
            // device's Result having been set by this call.
            this._pingCtrl.PingDevicesTTL(this._devInfoList.ToArray(), this._segmentHopLimit, this.CallbackPingExecute, _cancelTokenSrc);

            // Ping成功の機器は_existsDevInfoListに、それ以外は再試行リストに含める。
            foreach (TargetDeviceInfo devInf in this._devInfoList)
            {
                // Devices with a successful ping result go on to the worker phase; every other
                // device is queued for retry and gets no worker.
                if (AcForms.PingControl.IsSuccess(devInf.Result)) this._existsDevInfoList.Add(devInf);
                else this.ReTryDevList.Enqueue(devInf);
            }
        }

        /// <summary>
        /// プロセスの1ワーカーAsync本体（並列実行される）
        /// </summary>
        /// <param name="threadParm">スレッドパラメータ</param>
        protected override void ProcessWorker(object[] threadParm)
        {
            // Unpacks the parameter array by the eParmIPRangeProperty indices that MakeMethodParam
            // follows.
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[(int)eParmIPRangeProperty.DeviceInfo];
            DeviceCtrl.DelegateCallbackChangedExecuteState callback = (DeviceCtrl.DelegateCallbackChangedExecuteState)threadParm[(int)eParmIPRangeProperty.Callback];
            DevSettingData setData = null;
            DeviceCtrl.StGetInfoOutSeg[] getInfoArray = null;
            DeviceCtrl.StGetInfoOutSeg getInfo = null;
            // A one-element array wrapping devInfo. Because it holds the same reference, DevType
            // and credential changes made later are seen by each GetInfoOutSeg call without
            // rebuilding the array.
            TargetDeviceInfo[] targetDevInfos = { devInfo };

            try
            {
                // Reports an in-progress state through the callback before any network request, so
                // the caller can show the device as being worked on.
                devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_203);
                callback(devInfo);
                //=========================================================================
                //getinfo
                //=========================================================================

                //CAM
                getInfoArray = null;
                getInfo = null;

                // First attempt treats the device as a camera with the camera credentials; index 0
                // of the returned array belongs to the single device passed in.
                devInfo.DevType = (int)AcCommon.SystemAdmin.DeviceType.CAM;
                devInfo.UserName = _camUser;
                devInfo.Password = _camPass;

                DeviceCtrl.GetInfoOutSeg(targetDevInfos, ref getInfoArray);

                getInfo = getInfoArray[0];

                // A null entry means there was no usable reply as a camera, so the same device is
                // probed again as a recorder with the recorder credentials.
                if (getInfo == null) 
                {
                    //REC
                    getInfoArray = null;
                    getInfo = null; 

                    devInfo.DevType = (int)AcCommon.SystemAdmin.DeviceType.REC;
                    devInfo.UserName = _recUser;
                    devInfo.Password = _recPass;

                    DeviceCtrl.GetInfoOutSeg(targetDevInfos, ref getInfoArray);
                }

                // Read again because the recorder probe may have replaced the array; when the
                // camera probe succeeded this just returns the same element.
                getInfo = getInfoArray[0];

                // Neither probe answered: DevType is set to -1, the device is queued for retry,
                // and it is reported as an error with the 5035 word.
                if (getInfo == null) 
                {
                    devInfo.DevType = -1;
                    ReTryDevList.Enqueue(devInfo);
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_5035);
                    devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                    callback(devInfo);
                    return;
                }

                // Copies identity data from the reply; the MAC text is converted to bytes here and
                // turned back into text later for the mobile-terminal lookup.
                devInfo.ModelName = getInfo.name;
                devInfo.MacAddr = ConvertMAC.ToByteArry(getInfo.mac);
                devInfo.Version = getInfo.ver;
                devInfo.SerialNo = getInfo.serialNo;

                callback(devInfo);

                //=========================================================================
                //表示する機器情報取得
                //=========================================================================
                int devType = -1;
                int modelNo = -1;
                object ipobj = string.Empty;
                object titleobj = string.Empty;

                //機種名から機器情報を特定し、IPアドレスをシステムインフォメーションにセット
                if (getInfo.name.Length > 0 || getInfo.forbidden)
                {
                    // The delegate maps the model name to a settings template and fills devType
                    // and modelNo. devType is then replaced by the type of the probe that
                    // answered, while modelNo keeps the delegate's value.
                    setData = IPRangeSearchModelIdentify(getInfo.name, ref devType, ref modelNo);
                    setData.ModelType = devInfo.DevType;
                    devType = devInfo.DevType;
                    // Seeds the record with the address, identity, port and the credentials that
                    // succeeded, so later steps and the saved record use the same login.
                    setData.SetItemValue(DevSettingData.DeviceProperty.IP_ADDRESS_CORRECTION, true);
                    setData.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, getInfo.name);
                    setData.SetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ConvertIp.ToString(devInfo.IpAddress.GetAddressBytes()));
                    setData.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDRESS, getInfo.mac);
                    setData.SetItemValue(DevSettingData.DeviceProperty.VERSION, devInfo.Version);
                    setData.SetItemValue(DevSettingData.DeviceProperty.SERIAL_NO, devInfo.SerialNo);
                    setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_PORT, devInfo.HttpPort.ToString());
                    setData.SetItemValue(DevSettingData.DeviceProperty.UserName, devInfo.UserName);
                    setData.SetItemValue(DevSettingData.DeviceProperty.PASSWORD, devInfo.Password);

                    setData.HttpsState = devInfo.Https;

                    setData.InfoIpAddress = new InfoIpAddr();

                    // Values are read back only for the debug log line below; the same pair is
                    // logged after each later stage to follow how the record changes.
                    setData.GetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ref ipobj);
                    setData.GetItemValue(DevSettingData.DeviceProperty.CAM_TITLE, ref titleobj);

                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.DEBUG, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "IP範囲検出結果0-1", "IPアドレス：" + ipobj, "カメラタイトル：" + titleobj);

                    // お知らせ機能の状態
                    int alarmstatus = (HttpHelper.GetNoticeAlarmOnOff(devInfo.Https, devInfo.IpAddress.ToString(), devInfo.HttpPort.ToString(), devInfo.UserName, devInfo.Password)) ? (int)DefineTypes.AlarmRelayInputOutput.ON : (int)DefineTypes.AlarmRelayInputOutput.OFF;
                    // The alarm-notice state is read from the device over HTTP and stored as ON or
                    // OFF in both the current and the backup slots, which start equal.
                    setData.SetItemValue(DevSettingData.DeviceProperty.CA_ALARM_ONOFF, alarmstatus);
                    setData.SetItemValue(DevSettingData.DeviceProperty.CA_ALARM_ONOFF_BACKUP, alarmstatus);

                    // auも周辺端末情報の取得
                    DataTable dr = MobileNotification.Model.MachineModel.SearchMachine(ConvertMAC.ToString(devInfo.MacAddr));

                    // Exactly one matching row sets the assist state to OFF; null, no rows or
                    // several rows all give NOTSUPPORT.
                    if (dr != null && dr.Rows.Count == 1)
                    {
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST, (int)DefineTypes.CAAuAssist.OFF);
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST_PREVIOUS, (int)DefineTypes.CAAuAssist.OFF);
                    }
                    else
                    {
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST, (int)DefineTypes.CAAuAssist.NOTSUPPORT);
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST_PREVIOUS, (int)DefineTypes.CAAuAssist.NOTSUPPORT);
                    }

                    // レコーダの場合、IPフィルタを0.0.0.0のOFFで登録
                    setData.SetItemValue(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE, (int)DeviceCtrl.eDEV_IPFILT_ENABLE.OFF);
                    // The value and before-value are set equal and the change flag is cleared, so
                    // this preset begins as an unmodified baseline rather than a pending change.
                    setData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE, (int)DeviceCtrl.eDEV_IPFILT_ENABLE.OFF);
                    setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE);

                    if (devType == (int)AcCommon.SystemAdmin.DeviceType.REC)
                    {
                        if (DeviceInfoBasic.IsModelRecorderNx((AcCommon.SystemAdmin.ModelRecorder)modelNo)
                            || DeviceInfoBasic.IsModelDecoder((AcCommon.SystemAdmin.ModelRecorder)modelNo))
                        {
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1, "0.0.0.0");
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1, "0.0.0.0");
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1);
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2, "0.0.0.0");
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2, "0.0.0.0");
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2);
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM, 1);
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM, 1);
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM);

                        }
                    }

                    // Stored on the device so IsTargetModelSetData can check the camera model
                    // later.
                    devInfo.ModelNo = modelNo;
                }
                else
                {
                    // The device is queued for retry before the error is reported; the unauth flag
                    // picks the 401 word over the generic 5035 word.
                    this.ReTryDevList.Enqueue(devInfo);
                    if (getInfoArray[0].unauth)
                    {
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_401);
                    }
                    else
                    {
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_5035);
                    }
                    devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                    callback(devInfo);
                    return;
                }

                //=========================================================================
                // userauth_configuration get処理実行
                //=========================================================================
                DeviceCtrl.ThreadResolveUserAuthConfiguration(new object[] { devInfo, CallbackChangedExecuteState, _cancelTokenSrc, setData });
                // The user-auth step writes its outcome to devInfo.Result and receives setData in
                // the fourth slot; on failure the worker stops here without queuing the device.
                if (!DeviceCtrl.IsSuccess(devInfo.Result)) return;

                setData.GetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ref ipobj);
                setData.GetItemValue(DevSettingData.DeviceProperty.CAM_TITLE, ref titleobj);

                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.DEBUG, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "IP範囲検出結果0-2", "IPアドレス：" + ipobj, "カメラタイトル：" + titleobj);

                //=========================================================================
                // cgi_setdata取得処理実行
                //=========================================================================
                if (setData.UserAuthState != (int)DevSettingData.UserAuthStateID.CA_NOK && IsTargetModelSetData(devInfo))
                {
                    // Fetches setdata for the device into setData, using _savePath as the save
                    // location; it runs only when user auth is not CA_NOK and the model is
                    // eligible.
                    DeviceCtrl.ThreadSetDataCgiSend(new object[] { devInfo, new DeviceCtrl.StGetInfo(), setData, false, CallbackChangedExecuteState, _cancelTokenSrc, _savePath, null, null, null, null, null });

                    setData.GetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ref ipobj);
                    setData.GetItemValue(DevSettingData.DeviceProperty.CAM_TITLE, ref titleobj);

                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.DEBUG, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "IP範囲検出結果0-3", "IPアドレス：" + ipobj, "カメラタイトル：" + titleobj);

                    // A failed fetch queues the device for retry and returns, leaving
                    // devInfo.Result as the fetch step set it.
                    if (!DeviceCtrl.IsSuccess(devInfo.Result))
                    {
                        this.ReTryDevList.Enqueue(devInfo);
                        return;
                    }
                    // Conversion fills setData from the raw values and the before-values are then
                    // saved to a file; any exception in either step queues the device, logs it and
                    // reports the map error code.
                    try
                    {
                        // 取得した生値を各値、生値ファイルにセットする
                        _objSetdataConversion.SetdataConversionProc(ref setData);

                        setData.GetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ref ipobj);
                        setData.GetItemValue(DevSettingData.DeviceProperty.CAM_TITLE, ref titleobj);

                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.DEBUG, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "IP範囲検出結果0-4", "IPアドレス：" + ipobj, "カメラタイトル：" + titleobj);

                        AcForms.DiffControl diffCtrl = new AcForms.DiffControl();
                        diffCtrl.SaveCGIFile(setData.SetDataBefore, setData.SaveFilePath, setData.SetDataFileName);
                    }
                    catch ( Exception ex)
                    {
                        this.ReTryDevList.Enqueue(devInfo);
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, devInfo.ModelName, devInfo.IpAddress.ToString(), "IPアドレス範囲検索", MethodBase.GetCurrentMethod().Name, "SetDataレスポンスの解析・データ格納", ex.Message, ex.StackTrace);
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(2005, (int)DefineWord.WID_ERR_MAP_006);
                        devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                        callback(devInfo);
                        return;
                    }
                }

                // Only the first record per Id is stored, and it is marked with DISPLAY_STATE 1
                // before being added.
                if (!_devDataDic.ContainsKey(devInfo.Id))
                {
                    setData.SetItemValue(DevSettingData.DeviceProperty.DISPLAY_STATE, 1);
                    _devDataDic.TryAdd(devInfo.Id, setData);
                }

                    setData.GetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ref ipobj);
                    setData.GetItemValue(DevSettingData.DeviceProperty.CAM_TITLE, ref titleobj);

                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.DEBUG, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "IP範囲検出結果0-5", "IPアドレス：" + ipobj, "カメラタイトル：" + titleobj);

                // A CA_NOK auth state still ends as DevEnd, but with the 401 warning word instead
                // of the normal result.
                if (setData.UserAuthState != (int)DevSettingData.UserAuthStateID.CA_NOK)
                {
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_NORMAL);
                }
                else
                {
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_401_WARNING);
                }
                devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.DevEnd;
                callback(devInfo);
            }
            catch (Exception ex)
            {
                // Any unexpected exception queues the device for retry, logs the message and
                // stack, and reports the range-search error code.
                ReTryDevList.Enqueue(devInfo);
                
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, devInfo.ModelName, devInfo.IpAddress.ToString(), "IPアドレス範囲検索", System.Reflection.MethodBase.GetCurrentMethod().Name, "エラー発生", ex.Message, ex.StackTrace);
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)AcCommon.DefinePrg.PRG_ERR_IP_RANGE_SEARCH, (int)AcCommon.DefineWord.WID_ERR_IP_RENGE_SEARCH_ERR_001);
                devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                callback(devInfo);
            }
        }

        /// <summary>
        /// 指定アドレスの機器1台に対する検出処理
        /// </summary>
        /// <param name="adr">IPアドレス</param>
        /// <param name="port">HTTPポート</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="pwd">パスワード</param>
        protected void RecorderProcessWorker(string adr, string port, string user, string pwd)
        {
            // Handles a single address given as strings and makes its own TargetDeviceInfo.
            // Convert.ToInt32 gives 0 for a null port and throws on non-numeric text; these lines
            // run before the try, so that exception reaches the caller.
            TargetDeviceInfo devInfo = new TargetDeviceInfo();
            IPAddress ipAddr = new IPAddress(ConvertIp.ToByteArray(adr));
            devInfo.IpAddress = ipAddr;
            devInfo.HttpPort = Convert.ToInt32(port);
            devInfo.UserName = user;
            devInfo.Password = pwd;
            DevSettingData setData = null;
            // Uses this instance's state callback directly instead of one taken from a parameter
            // array.
            DeviceCtrl.DelegateCallbackChangedExecuteState callback = CallbackChangedExecuteState;
            DeviceCtrl.StGetInfoOutSeg[] getInfoArray = null;
            DeviceCtrl.StGetInfoOutSeg getInfo = null;
            TargetDeviceInfo[] targetDevInfos = { devInfo };

            try
            {
                devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_203);
                callback(devInfo);
                
                //CAM
                getInfoArray = null;
                getInfo = null;

                // Literal DevType values are set for the two attempts instead of the DeviceType
                // enum, and the credentials passed in are kept for both attempts.
                devInfo.DevType = 1;

                DeviceCtrl.GetInfoOutSeg(targetDevInfos, ref getInfoArray);

                getInfo = getInfoArray[0];

                if (getInfo == null)
                {
                    //REC
                    getInfoArray = null;
                    getInfo = null;

                    devInfo.DevType = 0;

                    DeviceCtrl.GetInfoOutSeg(targetDevInfos, ref getInfoArray);
                }

                getInfo = getInfoArray[0];

                // When both probes fail the device is reported as an error but, unlike
                // ProcessWorker, it is not queued for retry.
                if (getInfo == null)
                {
                    devInfo.DevType = -1;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_5035);
                    devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                    callback(devInfo);
                    return;
                }

                devInfo.ModelName = getInfo.name;
                devInfo.MacAddr = ConvertMAC.ToByteArry(getInfo.mac);
                devInfo.Version = getInfo.ver;
                devInfo.SerialNo = getInfo.serialNo;

                callback(devInfo);
                
                //=========================================================================
                //表示する機器情報取得
                //=========================================================================
                int devType = -1;
                int modelNo = -1;

                //機種名から機器情報を特定し、IPアドレスをシステムインフォメーションにセット
                if (getInfo.name.Length > 0 || getInfo.forbidden)
                {
                    // Same identification and seeding as ProcessWorker; the record keeps the
                    // credentials supplied to this method.
                    setData = IPRangeSearchModelIdentify(getInfo.name, ref devType, ref modelNo);
                    setData.ModelType = devInfo.DevType;
                    devType = devInfo.DevType;
                    setData.SetItemValue(DevSettingData.DeviceProperty.IP_ADDRESS_CORRECTION, true);
                    setData.SetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, getInfo.name);
                    setData.SetItemValue(DevSettingData.DeviceProperty.IPV4_ADDRESS, ConvertIp.ToString(devInfo.IpAddress.GetAddressBytes()));
                    setData.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDRESS, getInfo.mac);
                    setData.SetItemValue(DevSettingData.DeviceProperty.VERSION, devInfo.Version);
                    setData.SetItemValue(DevSettingData.DeviceProperty.SERIAL_NO, devInfo.SerialNo);
                    setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_PORT, devInfo.HttpPort.ToString());
                    setData.SetItemValue(DevSettingData.DeviceProperty.UserName, devInfo.UserName);
                    setData.SetItemValue(DevSettingData.DeviceProperty.PASSWORD, devInfo.Password);
                    setData.HttpsState = devInfo.Https;

                    setData.InfoIpAddress = new InfoIpAddr();

                    // お知らせ機能の状態
                    int alarmstatus = (HttpHelper.GetNoticeAlarmOnOff(devInfo.Https, devInfo.IpAddress.ToString(), devInfo.HttpPort.ToString(), devInfo.UserName, devInfo.Password)) ? (int)DefineTypes.AlarmRelayInputOutput.ON : (int)DefineTypes.AlarmRelayInputOutput.OFF;
                    setData.SetItemValue(DevSettingData.DeviceProperty.CA_ALARM_ONOFF, alarmstatus);
                    setData.SetItemValue(DevSettingData.DeviceProperty.CA_ALARM_ONOFF_BACKUP, alarmstatus);

                    // auも周辺端末情報の取得
                    DataTable dr = MobileNotification.Model.MachineModel.SearchMachine(ConvertMAC.ToString(devInfo.MacAddr));

                    if (dr != null && dr.Rows.Count == 1)
                    {
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST, (int)DefineTypes.CAAuAssist.OFF);
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST_PREVIOUS, (int)DefineTypes.CAAuAssist.OFF);
                    }
                    else
                    {
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST, (int)DefineTypes.CAAuAssist.NOTSUPPORT);
                        setData.SetItemValue(DevSettingData.DeviceProperty.CA_AU_ASSIST_PREVIOUS, (int)DefineTypes.CAAuAssist.NOTSUPPORT);
                    }

                    // レコーダの場合、IPフィルタを0.0.0.0のOFFで登録
                    setData.SetItemValue(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE, (int)DeviceCtrl.eDEV_IPFILT_ENABLE.OFF);
                    setData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE, (int)DeviceCtrl.eDEV_IPFILT_ENABLE.OFF);
                    setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEV_IPFILT_ENABLE);

                    if (devType == (int)AcCommon.SystemAdmin.DeviceType.REC)
                    {
                        if (DeviceInfoBasic.IsModelRecorderNx((AcCommon.SystemAdmin.ModelRecorder)modelNo)
                            || DeviceInfoBasic.IsModelDecoder((AcCommon.SystemAdmin.ModelRecorder)modelNo))
                        {
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1, "0.0.0.0");
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1, "0.0.0.0");
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG1);
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2, "0.0.0.0");
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2, "0.0.0.0");
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_SEG2);
                            setData.SetItemValue(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM, 1);
                            setData.SetItemBeforeValue(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM, 1);
                            setData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HTTP_IPFILT_NUM);
                        }
                    }

                    devInfo.ModelNo = modelNo;
                }
                else
                {
                    // Same choice of error word as ProcessWorker: 401 when unauth is set, 5035
                    // otherwise, and no retry entry is added.
                    if (getInfoArray[0].unauth)
                    {
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_401);
                    }
                    else
                    {
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_5035);
                    }
                    devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                    callback(devInfo);
                    return;
                }

                // userauth_configuration get処理実行
                DeviceCtrl.ThreadResolveUserAuthConfiguration(new object[] { devInfo, CallbackChangedExecuteState, _cancelTokenSrc, setData });
                // Stops when the user-auth step failed, leaving its result on devInfo.
                if (!DeviceCtrl.IsSuccess(devInfo.Result)) return;
                
                // cgi_setdata取得処理実行
                if (setData.UserAuthState != (int)DevSettingData.UserAuthStateID.CA_NOK && IsTargetModelSetData(devInfo))
                {
                    DeviceCtrl.ThreadSetDataCgiSend(new object[] { devInfo, new DeviceCtrl.StGetInfo(), setData, false, CallbackChangedExecuteState, _cancelTokenSrc, _savePath, null, null, null, null, null });

                    // Unlike ProcessWorker, a failed setdata fetch here returns without queuing
                    // the device.
                    if (!DeviceCtrl.IsSuccess(devInfo.Result))
                    {
                        return;
                    }
                    try
                    {
                        // 取得した生値を各値、生値ファイルにセットする
                        _objSetdataConversion.SetdataConversionProc(ref setData);

                        AcForms.DiffControl diffCtrl = new AcForms.DiffControl();
                        diffCtrl.SaveCGIFile(setData.SetDataBefore, setData.SaveFilePath, setData.SetDataFileName);
                    }
                    catch (Exception ex)
                    {
                        // Only this failure path of the method adds the device to ReTryDevList.
                        this.ReTryDevList.Enqueue(devInfo);
                        SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, devInfo.ModelName, devInfo.IpAddress.ToString(), "IPアドレス範囲検索", MethodBase.GetCurrentMethod().Name, "SetDataレスポンスの解析・データ格納", ex.Message, ex.StackTrace);
                        devInfo.Result = DeviceCtrl.MakeDllRetCode(2005, (int)DefineWord.WID_ERR_MAP_006);
                        devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                        callback(devInfo);
                        return;
                    }
                }

                // Shares _devDataDic with the parallel workers, so the first-stored-wins rule for
                // an Id applies here too.
                if (!_devDataDic.ContainsKey(devInfo.Id))
                {
                    setData.SetItemValue(DevSettingData.DeviceProperty.DISPLAY_STATE, 1);
                    this._devDataDic.TryAdd(devInfo.Id, setData);
                }

                if (setData.UserAuthState != (int)DevSettingData.UserAuthStateID.CA_NOK)
                {
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_NORMAL);
                }
                else
                {
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, (int)DefineWord.WID_COM_RET_401_WARNING);
                }
                devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.DevEnd;
                callback(devInfo);

            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.ERROR, devInfo.ModelName, devInfo.IpAddress.ToString(), "IPアドレス範囲検索", System.Reflection.MethodBase.GetCurrentMethod().Name, "エラー発生", ex.Message, ex.StackTrace);
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)AcCommon.DefinePrg.PRG_ERR_IP_RANGE_SEARCH, (int)AcCommon.DefineWord.WID_ERR_IP_RENGE_SEARCH_ERR_001);
                devInfo.DeviceState = AcCommon.SystemAdmin.eProgressDeviceStates.ERROR;
                callback(devInfo);
            }
        }

        /// <summary>
        /// スレッド引数作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            // Order follows eParmIPRangeProperty, giving four elements: device, callback, cancel
            // source, hop limit.
            return new object[] { devInfo, CallbackChangedExecuteState, _cancelTokenSrc, _segmentHopLimit };
        }

        /// <summary>
        /// USer認証設定値取得用スレッド引数作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected object[] MakeMethodParamResolveUserAuth(TargetDeviceInfo devInfo)
        {
            // Follows the layout that ThreadResolveUserAuthConfiguration receives in
            // ProcessWorker, with the fourth slot, where setData goes, left null.
            return new object[] { devInfo, CallbackChangedExecuteState, _cancelTokenSrc, null };
        }

        /// <summary>
        /// CGI格納対象機種かどうかの判断
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns>true : 設定対象, false : 設定対象外</returns>
        protected bool IsTargetModelSetData(TargetDeviceInfo devInfo)
        {
            // Recorders stay eligible. A camera becomes ineligible when NoTargetCamera accepts its
            // ModelNo or when it is a value-cam model. Any other DevType, including -1, is
            // ineligible.
            bool isTarget = true;

            switch (devInfo.DevType)
            {
                case (int)AcCommon.SystemAdmin.DeviceType.REC:
                    // レコーダはなし
                    break;
                case (int)AcCommon.SystemAdmin.DeviceType.CAM:
                    if (NoTargetCamera(devInfo.ModelNo))
                    {
                        isTarget = false;
                    }

                    if (DeviceInfoBasic.IsModelCameraValueCam((AcCommon.SystemAdmin.ModelCamera)devInfo.ModelNo))
                    {
                        isTarget = false;
                    }

                    break;
                default:
                    isTarget = false;
                    break;
            }
            if (!isTarget) return false;
            // ここより先は設定対象
            return true;
        }
    }
}
