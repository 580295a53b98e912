/*
 * Keeps the per-device setting records used by the admin console: the official dictionary
 * DevDataDic and the temporary dictionary _tmpDevDataDic. It fills IP and DHCP settings from
 * detected network information as baseline values. It checks detected devices, querying each valid
 * recorder over HTTP and rejecting devices that fail. It then moves the temporary records into
 * DevDataDic. It derives each record's display flags, error text and validity state, and copies
 * grid edits back into the records. Results of key-issue operations update the records and a
 * shared error flag that stays set until ResetErrDevCount clears it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;


using Lorvolin.Bus.AdminConsole.AcCommon;
using static Lorvolin.Bus.AdminConsole.AcCommon.AppLogCtrl;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using static Lorvolin.Bus.AdminConsole.AcRecCamCtrl.DeviceCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;


using MobileNotification.Model;
using static Lorvolin.Bus.AdminConsole.AcCommon.Utility;
using Newtonsoft.Json;


namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// 有効期限（日付のみ表示）のデバイス状態
        /// </summary>
        private const int DEV_ERROR_ACTIVE_DATE = 6;

        /// <summary>
        /// 有効期限（日付と残り日数を表示）のデバイス状態
        /// </summary>
        private const int DEV_ERROR_ACTIVE_DATE_REMAIN = 7;

        /// <summary>
        /// Writes the detected IP information into the record as unchanged baseline values. modelNo
        /// is only used for the BB camera check, and devType selects the recorder-only steps.
        /// </summary>
        public void GetIpAddressInfo(DevSettingData camera, InfoIpAddr infoIp, int modelNo,int devType)
        {
            // Becomes true only for a recorder whose MODEL_NAME maps, through ChangeModelNo, to a
            // recorder model that IsModelRecorderIPAddrChangeable accepts. It gates CK_CHG_IP and
            // the recorder-only NEW_IP, ORG_SUBNET and DNS_MODE fields.
            bool isChangeable = false;
            if (devType == (int)Define.DevModelID.Recorder)
            {
                object modelObj = null;
                int searchIndex = -1;
                int modelRecorder = -1;
                // The model name is read as an object and cast to string. ChangeModelNo returns
                // the recorder model through modelRecorder, and searchIndex is not used
                // afterwards.
                camera.GetItemValue(DevSettingData.DeviceProperty.MODEL_NAME, ref modelObj);
                if (DeviceInfoBasic.ChangeModelNo((string)modelObj, ref searchIndex, ref modelRecorder))
                {
                    if (DeviceInfoBasic.IsModelRecorderIPAddrChangeable((SystemAdmin.ModelRecorder)modelRecorder))
                    {
                        isChangeable = true;
                    }
                }
            }
            // CK_CHG_IP ends as 1 only when infoIp is a DetectedDeviceInfoCamera with Normality
            // error information and the device is either not a recorder or a changeable recorder.
            // Otherwise it is 0. For example, a recorder with normal error information but a
            // non-changeable model gets 0.
            int result = 0;
            if (infoIp is DetectedDeviceInfoCamera && ((DetectedDeviceInfoCamera)infoIp).ErrorInformation == DetectedDeviceInfoCamera.eErrorInformation.Normality)
            {
                bool isChange = false;
                if (devType == (int)Define.DevModelID.Recorder)
                {
                    if (isChangeable)
                    {
                        isChange = true;
                    }
                }
                else
                {
                    isChange = true;
                }
                if (isChange)
                {
                    result = 1;
                }
            }
            camera.SetItemValue(DevSettingData.DeviceProperty.CK_CHG_IP, result);

            // Each field is written as both current and before value, and its change flag is then
            // cleared, so freshly loaded values are not treated as user edits.
            camera.SetItemValue(DevSettingData.DeviceProperty.CAM_IP_S, ConvertIp.ToString(infoIp.SubnetIpAddr));
            camera.SetItemBeforeValue(DevSettingData.DeviceProperty.CAM_IP_S, ConvertIp.ToString(infoIp.SubnetIpAddr));
            camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.CAM_IP_S);

            camera.SetItemValue(DevSettingData.DeviceProperty.CAM_IP_GW, ConvertIp.ToString(infoIp.GatewayIpAddr));
            camera.SetItemBeforeValue(DevSettingData.DeviceProperty.CAM_IP_GW, ConvertIp.ToString(infoIp.GatewayIpAddr));
            camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.CAM_IP_GW);

            if (devType == (int)Define.DevModelID.Recorder)
            {
                if (isChangeable)
                {
                    // Recorders take their address and subnet from the _Rec_Pc members of infoIp,
                    // not from the camera-side members.
                    camera.SetItemValue(DevSettingData.DeviceProperty.NEW_IP, ConvertIp.ToString(infoIp.IpAddr_Rec_Pc));
                    camera.SetItemBeforeValue(DevSettingData.DeviceProperty.NEW_IP, ConvertIp.ToString(infoIp.IpAddr_Rec_Pc));
                    camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.NEW_IP);

                    camera.SetItemValue(DevSettingData.DeviceProperty.ORG_SUBNET, ConvertIp.ToString(infoIp.SubnetIpAddr_Rec_Pc));
                    camera.SetItemBeforeValue(DevSettingData.DeviceProperty.ORG_SUBNET, ConvertIp.ToString(infoIp.SubnetIpAddr_Rec_Pc));
                    camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.ORG_SUBNET);
                }
            }

            // Chooses the DHCP mode to store in AUTO_IP. When DHCP is disabled, 0 is written
            // directly instead of one of the DhcpSetting names.
            int dhcpSettingMode = (int)DhcpSetting.ModeFixed;

            if (infoIp.EnableDhcp)
            {
                // PC-conversion cameras and BB camera models (checked by modelNo for any devType)
                // decide only on EnableAutoIp or EnableNetWorkModev4. Either one gives DhcpAuto,
                // and neither gives Fixed.
                if ((devType == (int)Define.DevModelID.Camera && infoIp.IntegrateModel == (int)SetIp.DisplayType.IP_ADDR_SET_MODE_NETWORK_PCCONV)
                    || DeviceInfoBasic.IsModelCameraBB((SystemAdmin.ModelCamera)modelNo))
                {
                    if (infoIp.EnableAutoIp || infoIp.EnableNetWorkModev4)
                    {
                        dhcpSettingMode = (int)DhcpSetting.ModeDhcpAuto;    //DHCP / Auto IP
                    }
                    else
                    {
                        dhcpSettingMode = (int)DhcpSetting.ModeFixed;  //IPアドレス固定
                    }
                }
                else if (infoIp.IntegrateModel == (int)SetIp.DisplayType.DISPLAY_TYPE_AUTO_IP_INDIVI)
                {
                    dhcpSettingMode = (int)DhcpSetting.ModeFixed;    //IPアドレス固定
                }
                else if (infoIp.EnableAutoIp && !infoIp.EnablePublic)
                {
                    dhcpSettingMode = (int)DhcpSetting.ModeDhcpAuto;    //DHCP + Auto IP
                }
                else if (infoIp.EnableAutoIp && infoIp.EnablePublic)
                {
                    dhcpSettingMode = (int)DhcpSetting.ModeDhcpAutoPubOut;   //DHCP + Auto IP + Puricinリンクローカル
                }
                else
                {
                    dhcpSettingMode = (int)DhcpSetting.ModeFixed;    //IPアドレス固定
                }
            }
            else
            {
                dhcpSettingMode = 0;
            }

            camera.SetItemValue(DevSettingData.DeviceProperty.AUTO_IP, dhcpSettingMode);
            camera.SetItemBeforeValue(DevSettingData.DeviceProperty.AUTO_IP, dhcpSettingMode);
            camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.AUTO_IP);

            if(devType == (int)Define.DevModelID.Recorder)
            {
                if (isChangeable)
                {
                    // DNS_MODE is stored only for changeable recorders, so other records keep
                    // whatever DNS_MODE they already had.
                    camera.SetItemValue(DevSettingData.DeviceProperty.DNS_MODE, infoIp.DnsMode);
                    camera.SetItemBeforeValue(DevSettingData.DeviceProperty.DNS_MODE, infoIp.DnsMode);
                    camera.ClearValueChangeFlag(DevSettingData.DeviceProperty.DNS_MODE);
                }
            }
        }

        /// <summary>
        /// Moves every temporary record into DevDataDic under the same id, replacing any official
        /// record with that id, then empties the temporary dictionary.
        /// </summary>
        public void SetTmpToOfficial()
        {
            foreach (int id in _tmpDevDataDic.Keys)
            {
                DevSettingData devData = _tmpDevDataDic[id];
                if (DevDataDic.ContainsKey(id))
                {
                    DevDataDic[id] = devData;
                }
                else
                {
                    DevDataDic.Add(id, devData);
                }
            }
            // The clearing runs after the loop, because changing _tmpDevDataDic while its Keys are
            // enumerated would throw.
            DeleteAllTmpDevData();
        }

        /// <summary>
        /// Validates detected records in two passes on a worker thread and collects the keys to
        /// drop. After the await it removes those keys and merges the temporary records into
        /// DevDataDic. Each rejected device is reported through callback, which runs on the worker
        /// thread. It always returns true.
        /// </summary>
        public async Task<bool> SetTmpToOfficialDetect(DeviceCtrl.DelegateCallbackChangedExecuteState callback)
        {
            Dictionary<int, DevSettingData> tmpDic = _tmpDevDataDic;
            // When _isTemp is false, the checks and removals act on DevDataDic directly. The merge
            // at the end still reads _tmpDevDataDic.
            if (!_isTemp)
            {
                tmpDic = DevDataDic;
            }

            // 確認中に画面切り替え処理が発生した場合、「Argument 'key' is out of range」となるので
            // ロジック内のforeachは別スレッドで実行する
            var task = Task.Run(() =>
            {

                // Keys are only collected here and removed after the worker finishes, since
                // removing them inside the foreach over tmpDic.Keys would break the enumeration.
                var removeKeys = new List<int>();

                // Gathers camera addresses registered on valid recorders in the first pass. The
                // second pass rejects non-recorder devices whose ORG_IP is in this list.
                List<string> lstvalidIp = new List<string>();

                foreach (int key in tmpDic.Keys)
                {
                    DevSettingData devData = tmpDic[key];
                    try
                    {
                        object objIsValid = -1;
                        devData.GetItemValue(DevSettingData.DeviceProperty.IS_VALID, ref objIsValid);

                        // Only records whose IS_VALID holds the int 1 are checked. The cast
                        // requires an int to be stored.
                        if ((int)objIsValid != 1)
                        {
                            continue;
                        }

                        // A recorder is queried for its machine information with the old user and
                        // password, using https when HttpsState is set and http otherwise. The
                        // address comes from ORG_IP, which is read into the variable named maker.
                        if (devData.ModelType == (int)Define.DevModelID.Recorder)
                        {
                            CameraResponseData responseData = new CameraResponseData((int)HttpStatusCode.OK);
                            object serial = string.Empty;
                            object maker = string.Empty;
                            object userId = string.Empty;
                            object password = string.Empty;
                            object httpPort = string.Empty;
                            devData.GetItemValue(DevSettingData.DeviceProperty.SERIAL, ref serial);
                            devData.GetItemValue(DevSettingData.DeviceProperty.ORG_IP, ref maker);
                            devData.GetItemValue(DevSettingData.DeviceProperty.OLD_USER, ref userId);
                            devData.GetItemValue(DevSettingData.DeviceProperty.OLD_PASS, ref password);
                            devData.GetItemValue(DevSettingData.DeviceProperty.HTTP_PORT, ref httpPort);
                            responseData = HttpHelper.GetMachineInfo(devData.HttpsState ? "https" : "http", maker.ToString(), httpPort.ToString(), userId.ToString(), password.ToString());
                            if ((int)HttpStatusCode.OK == responseData.code)
	                        {
                                // The response contents are parsed into key/value pairs split on
                                // "=". Channels 1 to 128 are scanned with a two-digit zero-padded
                                // suffix, for example ch 5 gives "05CH" and ch 100 gives "100CH".
                                // A channel counts only when both its CAM_ADD and CAM_HPORT values
                                // are present and non-empty.
                                Dictionary<string, string> details = Utility.ParseToDictionary(responseData.contents, "=");
                                for (int ch = 1; ch <= 128; ch++)
                                {
                                    string camNo = ch.ToString().PadLeft(2, '0') + "CH";
                                    if (details.ContainsKey("CAM_ADD_" + camNo) &&
                                        details.ContainsKey("CAM_HPORT_" + camNo) &&
                                        !string.IsNullOrEmpty(details["CAM_ADD_" + camNo]) &&
                                        !string.IsNullOrEmpty(details["CAM_HPORT_" + camNo]))
                                    {
                                        lstvalidIp.Add(details["CAM_ADD_" + camNo]);
                                    }
                                }
                                // Successful recorders save their record with the serial as read,
                                // the raw contents and 1. Non-recorders at the bottom of the loop
                                // pass null and 0 instead.
                                MobileNotification.Model.ThumbnailSettingModel.SaveMachineRecordInfo(devData, serial.ToString(), responseData.contents, 1);
	                        }
	                        else
	                        {
	                            // Any non-OK response marks the record failed with the Valid error
	                            // code. It is reported as COMPLETED with Unauthorized and the
	                            // login-failure display error, whatever status code actually came
	                            // back.
	                            devData.SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.ResponseCode.Failed);
	                            devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_CD, (int)Define.RecStatusError.Valid);
                                devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_STR, string.Empty);

	                            TargetDeviceInfo completedData = MakeTargetDeviceInfo(devData);
	                            completedData.DeviceState = SystemAdmin.eProgressDeviceStates.COMPLETED;
	                            completedData.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.Unauthorized, (int)DeviceInfoBasic.eDispError.DISP_ERR_DEV_DETECT_LOGIN_FAIL);
	                            // The id is replaced by the one registered in _devInfoIpIdTbl for
	                            // the same dotted address string. When none is registered, the id
	                            // from MakeTargetDeviceInfo is kept.
	                            if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())))
	                            {
	                                completedData.Id = _devInfoIpIdTbl[ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())];
	                            }

	                            // ret is preset to DEV_TYPE_DETECT_ERROR and passed by reference.
	                            // The returned progress text becomes the record's RETURN_VAL.
	                            int ret = (int)DeviceCtrl.eDataType.DEV_TYPE_DETECT_ERROR;
	                            string setMessage = GetProgressMessage(completedData, ref ret);

	                            devData.SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, setMessage);

                                // SUCCESS:確認結果更新　以外の結果
                                callback(completedData);
	                        }
                        }
                        else
                        {
                            object mprNo = "";
                            devData.GetItemValue(DevSettingData.DeviceProperty.SERIAL, ref mprNo);
                            // The serial is saved with its hyphens removed, for example "AB-12"
                            // becomes "AB12".
                            MobileNotification.Model.ThumbnailSettingModel.SaveMachineRecordInfo(devData, mprNo.ToString().Replace("-", ""), null, 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one record is logged and the loop moves on to the next
                        // record. That record is left as it was and is not queued for removal.
                        SharedInstance.AppLog.Write(LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name, "応答結果の解析（レコーダ）", "異常発生", ex.Message, ex.StackTrace);
                    }
                }

                // The second pass visits every record, including those that failed or were skipped
                // in the first pass.
                foreach (int key in tmpDic.Keys)
                {
                    DevSettingData devData = tmpDic[key];
                    TargetDeviceInfo completedData = MakeTargetDeviceInfo(devData);

                    // Records with DevType -1 or with one of the four listed error detail codes
                    // are queued for removal and dropped from _ipDuplicateMgr. This happens
                    // whatever their IS_VALID value is.
                    if (completedData.DevType == -1 || (Utility.GetDllErrDetail(completedData.Result) == 28049) ||
                        (Utility.GetDllErrDetail(completedData.Result) == 3015) ||
                        (Utility.GetDllErrDetail(completedData.Result) == 25004) ||
                        (Utility.GetDllErrDetail(completedData.Result) == 5005))
                    {
                        // The Contains check keeps removeKeys free of duplicates, since later
                        // checks in this pass may add the same key again.
                        if ( ! removeKeys.Contains(key))
                        {
                            removeKeys.Add(key);
                        }
                        _ipDuplicateMgr.DeleteIPData(key);
                        _ipDuplicateMgr.DeleteIPPCPprtData(key);
                    }

                    // IS_VALID is read again because the first pass may have changed it for
                    // recorders that failed to respond.
                    object objIsValid = -1;
                    devData.GetItemValue(DevSettingData.DeviceProperty.IS_VALID, ref objIsValid);

                    if ((int)objIsValid == 1)
                    {
                        // Models that IsTargetModel rejects are marked with TargetModel and
                        // reported with an OK status plus the foreign-model display error. They
                        // are then queued for removal.
                        if (!Utility.IsTargetModel(devData))
                        {
                            // 対象外機種
                            devData.SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.ResponseCode.Failed);
                            devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_CD, (int)Define.RecStatusError.TargetModel);
                            devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_STR, string.Empty);

                            completedData = MakeTargetDeviceInfo(devData);
                            completedData.DeviceState = SystemAdmin.eProgressDeviceStates.COMPLETED;
                            completedData.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, (int)DeviceInfoBasic.eDispError.DISP_ERR_DEV_DETECT_FOREIGN_MODEL);
                            if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())))
                            {
                                completedData.Id = _devInfoIpIdTbl[ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())];
                            }

                            int ret = (int)DeviceCtrl.eDataType.DEV_TYPE_DETECT_ERROR;
                            string setMessage = GetProgressMessage(completedData, ref ret);

                            devData.SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, setMessage);

                            // SUCCESS:確認結果更新　以外の結果
                            callback(completedData);

                            // ダウンロードは行わない
                            if (!removeKeys.Contains(key))
                            {
                                removeKeys.Add(key);
                            }
                            _ipDuplicateMgr.DeleteIPData(key);
                            _ipDuplicateMgr.DeleteIPPCPprtData(key);
                        }
                        else
                        {
                            // Recorders that pass IsTargetModel need no further check here. Only
                            // other devices are compared against the camera addresses collected
                            // from recorders.
                            if (devData.ModelType != (int)Define.DevModelID.Recorder)
                            {
                                object ipAddr = "";
                                object userId = "";
                                devData.GetItemValue(DevSettingData.DeviceProperty.ORG_IP, ref ipAddr);
                                devData.GetItemValue(DevSettingData.DeviceProperty.OLD_USER, ref userId);
                                // A device whose ORG_IP is already registered on a valid recorder
                                // is marked ExistIp and reported as an existing-IP error. It is
                                // then queued for removal. The cast requires ORG_IP to be stored
                                // as a string.
                                if (lstvalidIp.Contains((string)ipAddr))
                                {
                                    // レコーダ有効カメラIP一致
                                    devData.SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.ResponseCode.Failed);
                                    devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_CD, (int)Define.RecStatusError.ExistIp);
                                    devData.SetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_STR, string.Empty);

                                    completedData = MakeTargetDeviceInfo(devData);
                                    completedData.DeviceState = SystemAdmin.eProgressDeviceStates.COMPLETED;
                                    completedData.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, (int)DeviceInfoBasic.eDispError.DISP_ERR_DEV_DETECT_EXIST_IP);
                                    if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())))
                                    {
                                        completedData.Id = _devInfoIpIdTbl[ConvertIp.ToString(completedData.IpAddress.GetAddressBytes())];
                                    }

                                    int ret = (int)DeviceCtrl.eDataType.DEV_TYPE_DETECT_ERROR;
                                    string setMessage = GetProgressMessage(completedData, ref ret);

                                    devData.SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, setMessage);

                                    // SUCCESS:確認結果更新　以外の結果
                                    callback(completedData);

                                    // ダウンロードは行わない
                                    if (!removeKeys.Contains(key))
                                    {
                                        removeKeys.Add(key);
                                    }
                                    _ipDuplicateMgr.DeleteIPData(key);
                                    _ipDuplicateMgr.DeleteIPPCPprtData(key);
                                }
                            }
                        }
                    }
                }

                // The collected keys become the task result that the awaiting code applies.
                return removeKeys;
            });

            // Control returns to the awaiting context only after both passes end. The removals and
            // the merge below therefore never run while the worker is still enumerating the
            // dictionary.
            await task;

            foreach (var key in task.Result)
            {
                // The removal goes to tmpDic, which is DevDataDic itself when _isTemp is false.
                tmpDic.Remove(key);
            }

            // The same merge as SetTmpToOfficial: each temporary record replaces or adds the
            // official record with its id, and the temporary dictionary is then emptied.
            foreach (int id in _tmpDevDataDic.Keys)
            {
                DevSettingData devData = _tmpDevDataDic[id];
                if (DevDataDic.ContainsKey(id))
                {
                    DevDataDic[id] = devData;
                }
                else
                {
                    DevDataDic.Add(id, devData);
                }
            }
            DeleteAllTmpDevData();

            // Rejections are reported only through callback and the record fields, so the return
            // value carries no outcome.
            return true;
        }


        /// <summary>
        /// 次に使用するインデックスを取得する
        /// </summary>
        /// <returns>インデックス</returns>
        private int GetMaxNextIndex(bool isDetect = false)
        {
            //ここでは、データ入替後の値を取得する
            int nextIndex = 0;
            // The next index is the largest official key plus one, or 0 when DevDataDic is empty.
            // The Select is an identity projection.
            if (DevDataDic.Count > 0)
            {
                nextIndex = DevDataDic.Keys.Select(array => array).Max();
                nextIndex++;
            }

            // During detection the temporary keys also count, and the larger of the two values
            // wins. For example, official keys {0, 3} give 4 and temporary key {5} gives 6, so 6
            // is returned.
            if (isDetect)
            {
                int tmpNextIndex = 0;
                if (_tmpDevDataDic.Count > 0)
                {
                    tmpNextIndex = _tmpDevDataDic.Keys.Select(array => array).Max();
                    tmpNextIndex++;
                }

                if (nextIndex < tmpNextIndex)
                {
                    nextIndex = tmpNextIndex;
                }
            }

            return nextIndex;
        }


        /// <summary>
        /// デバイスの状態を設定する
        /// </summary>
        public void SetDevDataState()
        {
            // Recomputes flags, message and validity for every official record.
            foreach (DevSettingData devData in DevDataDic.Values)
            {
                SetDevDataState(devData);
            }
        }


        /// <summary>
        /// デバイスの状態を設定する
        /// </summary>
        /// <param name="devData"></param>
        private void SetDevDataState(DevSettingData devData)
        {
            // state collects MachineFlags bits for VIEW_STATE. sbState collects texts that take
            // precedence over the stored error code.
            int state = 0;
            StringBuilder sbState = new StringBuilder();
            object objErrCD = null;
            string strErrMsg = string.Empty;

            // Only FailOver, APEmergency and UnsupportedModel add text here. Other DeviceError
            // values, including 6 and 7, are handled later through the stored error code.
            switch (devData.DeviceError)
            {
                case (int)Define.StateDevice.FailOver:
                    sbState.Append(WordCtrl.GetWord((int)Define.WordID.DevFailOver));
                    break;

                case (int)Define.StateDevice.APEmergency:
                    sbState.Append(WordCtrl.GetWord((int)Define.WordID.APEmergency));
                    break;

                case (int)Define.StateDevice.UnsupportedModel:
                    sbState.Append(WordCtrl.GetWord((int)Define.WordID.DevForeignModel));
                    break;
            }

            // Only LoginNg adds text. ExtLoginNg and ExtDecomplessNg set a flag only, so on their
            // own they do not produce an error message.
            switch (devData.UserAuthState)
            {
                case (int)Define.StateUserAuth.LoginNg:
                    state |= (int)Define.MachineFlags.PassError;
                    sbState.Append(WordCtrl.GetWord((int)Define.WordID.AdminDevErrorPw));
                    break;

                case (int)Define.StateUserAuth.ExtLoginNg:
                    state |= (int)Define.MachineFlags.KeyFlgError;
                    break;

                case (int)Define.StateUserAuth.ExtDecomplessNg:
                    state |= (int)Define.MachineFlags.CryptError;
                    break;
            }

            if (devData.FailOverState == (int)Define.StateFailOver.Off)
            {
                state |= (int)Define.MachineFlags.DisableFailOver;
            }

            // Exactly one of the Https and Http bits is always set.
            if (devData.HttpsState)
            {
                state |= (int)Define.MachineFlags.Https;
            }
            else
            {
                state |= (int)Define.MachineFlags.Http;
            }

            devData.GetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_CD, ref objErrCD);

            strErrMsg = string.Empty;

            // Message precedence: any sbState text wins. Otherwise a missing or Normality error
            // code gives an empty message, and any other code gives its word followed by
            // ERROR_MSG_STR.
            if (sbState.Length > 0)
            {
                strErrMsg = sbState.ToString();
            }
            else if (objErrCD == null || (int)objErrCD == (int)Define.RecStatusError.Normality)
            {
                strErrMsg = string.Empty;
            }
            else
            {
                object objErrMsgStr = null;
                devData.GetItemValue(DevSettingData.DeviceProperty.ERROR_MSG_STR, ref objErrMsgStr);

                // A null ERROR_MSG_STR formats as an empty string, so only the word for the code
                // remains.
                strErrMsg = string.Format("{0}{1}", WordCtrl.GetWord((int)objErrCD), (string)objErrMsgStr);

                // For DeviceError 6 and 7, when an ACTIVE_DATE is stored, the word for the code is
                // used as a format string in place of the text built above.
                switch (devData.DeviceError)
                {
                    case DEV_ERROR_ACTIVE_DATE:
                        //取得した応援履歴情報から、応援の有効期限を取得する。
                        object objAPDateObj = null;
                        devData.GetItemValue(DevSettingData.DeviceProperty.ACTIVE_DATE, ref objAPDateObj);

                        //応援の有効期限
                        if (objAPDateObj != null)
                        {
                            // "yyyy/MM/dd" writes the culture's date separator in place of "/".
                            // The word's {0} receives the date.
                            strErrMsg = string.Format(WordCtrl.GetWord((int)objErrCD), ((DateTime)objAPDateObj).ToString("yyyy/MM/dd"));
                        }
                        break;

                    case DEV_ERROR_ACTIVE_DATE_REMAIN:
                        //取得した応援履歴情報から、応援の有効期限を取得する。
                        object objWDFDateObj = null;
                        devData.GetItemValue(DevSettingData.DeviceProperty.ACTIVE_DATE, ref objWDFDateObj);
                        //応援の有効期限
                        if (objWDFDateObj != null)
                        {
                            // The remaining days count from today's midnight and are truncated
                            // toward zero. For example, an expiry 1.5 days away gives 1, and a
                            // past expiry gives a negative number.
                            DateTime wdf = (DateTime)objWDFDateObj;
                            DateTime now = DateTime.Now;
                            DateTime nowDate = new DateTime(now.Year, now.Month, now.Day);

                            double value = ((DateTime)wdf - nowDate).TotalDays;

                            strErrMsg = string.Format(WordCtrl.GetWord((int)objErrCD), ((DateTime)wdf).ToString("yyyy/MM/dd"), (int)value);
                        }
                        break;
                }
            }

            // VIEW_STATE and RETURN_VAL are written on every call, even when they did not change.
            devData.SetItemValue(DevSettingData.DeviceProperty.VIEW_STATE, state);
            devData.SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, strErrMsg);
            // A non-empty message sets IS_VALID to Error, or to APEmergencyError when DeviceError
            // is 7.
            if (strErrMsg.Length > 0)
            {
                int stateNo = (int)Define.MachineState.Error;
                if (devData.DeviceError == DEV_ERROR_ACTIVE_DATE_REMAIN)
                {
                    stateNo = (int)Define.MachineState.APEmergencyError;
                }

                devData.SetItemValue(DevSettingData.DeviceProperty.IS_VALID, stateNo);
            }
            else
            {
                // With no message, IS_VALID becomes Ready unless it is 0, which is kept. The cast
                // requires IS_VALID to hold an int.
                object objVal = null;
                devData.GetItemValue(DevSettingData.DeviceProperty.IS_VALID, ref objVal);

                if ((int)objVal != 0)
                {
                    devData.SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.MachineState.Ready);
                }
            }
        }


        /// <summary>
        /// 装置情報で選択されている装置の設定情報に変更を加える
        /// </summary>
        /// <param name="dt">ビューデータ</param>
        /// <param name="selectModelID">選択されている装置の装置ID</param>
        /// <param name="colName">テーブルのカラム名称</param>
        /// <param name="value">更新する値</param>
        public void ChangedSelectDeviceData(DataTable dt, int selectModelID, string colName, string value)
        {
            // Writes a new value into the grid row for the selected device and marks the cell
            // bold. A null table, a missing row or an unknown column changes nothing.
            if (dt == null)
            {
                return;
            }

            // Rows are matched on the Index column. Only the first match is updated.
            DataRow[] selectDevRow = dt.AsEnumerable().Where(data =>
            {
                return (int)data[Define.DataGridColumnName.Index] == selectModelID;
            }).ToArray();

            if (selectDevRow.Count() > 0)
            {
                if (!dt.Columns.Contains(colName))
                {
                    return;
                }
                // Nothing happens when the cell already holds the same text. The cast requires the
                // cell to hold a string.
                if ((string)selectDevRow[0][colName] != value)
                {
                    // _AkID, _KeyNum and _CryptID columns are stored through
                    // Delimit4digitInHyphen. Other columns are stored as given.
                    if (colName.Contains("_AkID") || colName.Contains("_KeyNum"))
                    {
                        selectDevRow[0][colName] = Utility.Delimit4digitInHyphen(value);
                    }
                    else if (colName.Contains("_CryptID"))
                    {
                        selectDevRow[0][colName] = Utility.Delimit4digitInHyphen(value);
                    }
                    else
                    {
                        selectDevRow[0][colName] = value;
                    }
                    // The bold style goes into the companion column named colName plus
                    // "_CellStyleInfo", and only when that column exists.
                    string cellStyleCol = string.Format("{0}{1}", colName, "_CellStyleInfo");
                    if (selectDevRow[0].Table.Columns.Contains(cellStyleCol))
                    {
                        selectDevRow[0][cellStyleCol] = DataGridCustom.CELLSTYLE_BOLD;
                    }
                }
            }
        }

        // DataTalbeから直接変更された場合に、情報をMainModel反映する(拡張アプリ版)
        public void ExtReflectChangeToDevData(int index, string colName, string changeValue)
        {
            // Copies a grid edit back into the matching record. An unknown index is ignored.
            if (!DevDataDic.ContainsKey(index))
            {
                return;
            }

            if (colName.Contains(Define.DataGridColumnName.MprId))
            {
                // The MprId value is stored in MPR_CD with its hyphens removed, through
                // SetItemValueFlag.
                DevDataDic[index].SetItemValueFlag(DevSettingData.DeviceProperty.MPR_CD, changeValue.Replace("-", ""));
            }
            else
            {
                // Every ExtensionAppInfo whose ExtKind is a prefix of colName has the field chosen
                // by the column suffix updated, with hyphens removed. Columns with no matching
                // suffix change nothing.
                object extObj = null;
                DevDataDic[index].GetItemValue(DevSettingData.DeviceProperty.EXT, ref extObj);
                ExtensionAppInfo[] ext = (ExtensionAppInfo[])extObj;
                foreach (ExtensionAppInfo extInfo in ext)
                {
                    if (colName.StartsWith(extInfo.ExtKind))
                    {
                        if (colName.Contains("_AkID"))
                        {
                            extInfo.AkNo = changeValue.Replace("-", "");
                        }
                        else if(colName.Contains("_CryptID"))
                        {
                            extInfo.CryptNo = changeValue.Replace("-", "");
                        }
                        else if (colName.Contains("_KeyNum"))
                        {
                            extInfo.RegistrationKey = changeValue.Replace("-", "");
                        }
                    }
                }
                // The same array, now edited in place, is written back through SetItemValueFlag.
                DevDataDic[index].SetItemValueFlag(DevSettingData.DeviceProperty.EXT, extObj);
            }
        }

        /// <summary>
        /// Applies the result of a key-issue operation to its record. Events that are not
        /// COMPLETED, or whose id is not in DevDataDic, are ignored.
        /// </summary>
        public void ExtKeyIssue_CompletedWork(TargetDeviceInfo devInfo)
        {
            if(devInfo.DeviceState != SystemAdmin.eProgressDeviceStates.COMPLETED)
            {
                return;
            }
            if (!DevDataDic.ContainsKey(devInfo.Id))
            {
                return;
            }
            // On failure the record is marked failed with the progress message, and _isExistErrDev
            // is set. IsExistErrDev then reports true until ResetErrDevCount clears it.
            if (!DeviceDataInfo.IsSuccess(devInfo.Result))
            {
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.ResponseCode.Failed);
                int ret = (int)DeviceCtrl.eDataType.DEV_TYPE_DETECT_ERROR;
                string setMessage = GetProgressMessage(devInfo, ref ret);
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, setMessage);
                _isExistErrDev = true;
            }
            else
            {
                // On success the EXT change flag is cleared and the record returns to Ready with
                // an empty message.
                DevDataDic[devInfo.Id].ClearValueChangeFlag(DevSettingData.DeviceProperty.EXT);
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.IS_VALID, (int)Define.MachineState.Ready);
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.RETURN_VAL, string.Empty);
            }
        }

        public bool IsExistErrDev()
        {
            return _isExistErrDev;
        }

        public void ResetErrDevCount()
        {
            _isExistErrDev = false;
        }
    }
}
