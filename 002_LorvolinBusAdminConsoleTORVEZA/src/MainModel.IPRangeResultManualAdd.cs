/*
 * Merges the devices found by an IP-range scan into the model's device table, and adds manually
 * entered address ranges to the same table. SetIPRangeDetectData makes two passes over the scan
 * results on a background task. The first pass queries machine info for ModelType 0 devices and
 * collects the camera addresses they list. The second pass rejects devices that failed
 * authentication, are not target models, or sit at one of those listed addresses, and reports each
 * rejection through the callback. Back on the awaiting context, it inserts or replaces entries in
 * DevDataDic, rebuilds the IP duplicate data and copies the retry queue into
 * _itemValue.SearchIPRetryList; ManualAddDevice adds one template-based entry per free, valid
 * address in a range, and GetRecorderMachineInfo appends listed camera addresses to
 * _recorderMachineIps.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using static Lorvolin.Bus.AdminConsole.AcRecCamCtrl.DeviceCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// メイン画面モデル
    /// </summary>
    public partial class MainModel
    {
        #region   -------------------- メソッド(public) --------------------

        /// <summary>
        /// 発見したカメラ、レコーダの情報をセットします。
        /// </summary>
        /// <param name="detectDevList">発見した機器リスト</param>
        public async Task<bool> SetIPRangeDetectData(Hashtable detectDevList, ConcurrentQueue<TargetDeviceInfo> retryDevList, DeviceCtrl.DelegateCallbackChangedExecuteState callback)
        {
            // A null table is the only case that returns false; every other path returns true,
            // even when no device is accepted.
            if (detectDevList == null)
            {
                return false;
            }

            // After the background task finishes, this holds the mac + "-" + ip keys of devices
            // rejected in the second pass; the final merge loop skips any device whose key is in
            // it.
            List<string> lstUserAuthOKRecorder = new List<string>();
            // Both passes run on a thread-pool thread, so the HTTP queries do not block the
            // caller; the callback and the SetItemValue calls inside also run on that thread, not
            // on the calling one.
            Task<List<string>> task = Task.Run(() =>
            {
                List<string> lstUserAuthOKRecorderCheck = new List<string>();
                // Addresses listed in the machine info of authenticated ModelType 0 devices; the
                // list must be complete before the second loop reads it, which is why the two
                // loops run one after the other rather than per device.
                List<string> registCameraIps = new List<string>();
                foreach (DevSettingData data in detectDevList.Values)
                {
                    try
                    {
                        // Starts at -1, which is not 1, so if GetItemValue leaves it unchanged the
                        // device is skipped; only devices whose auth state is 1 are queried.
                        object checkModelType = -1;
                        data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, ref checkModelType);
                        if (((int)checkModelType) != 1)
                        {
                            continue;
                        }

                        // ModelType 0 devices are asked for their machine info over HTTP or HTTPS;
                        // other model types only have their record info saved without contents.
                        if (data.ModelType == 0)
                        {
                            CameraResponseData data1 = new CameraResponseData(200);
                            object strMac = "";
                            object strIpAddr = "";
                            object portHttp = "";
                            object recordUsername = "";
                            object recordPassword = "";

                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_MAC_ADDRESS, ref strMac);
                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_IP_ADDRESS, ref strIpAddr);
                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_HTTP_PORT_NO, ref portHttp);
                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_USER_NAME2, ref recordUsername);
                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_PASSWORD2, ref recordPassword);

                            // The scheme follows the device's HttpsState, and the credentials are
                            // the CAMERA_USER_NAME2 and CAMERA_PASSWORD2 values stored on the
                            // device entry.
                            data1 = HttpHelper.GetMachineInfo(data.HttpsState ? "https" : "http", strIpAddr.ToString(), portHttp.ToString(), recordUsername.ToString(), recordPassword.ToString());
                            if (data1.code == 200)
                            {
                                // The response body is split into key/value pairs on "=", and each
                                // channel's CAM_ADD_ and CAM_HPORT_ entries are then looked up by
                                // a channel suffix.
                                Dictionary<string, string> valuePairs = Utility.ParseToDictionary(data1.contents, "=");
                                for (int ch = 1; ch <= 128; ch++)
                                {
                                    // The channel number is zero-padded to at least two digits:
                                    // channel 5 gives "05CH", channel 12 gives "12CH", and channel
                                    // 100 gives "100CH" because PadLeft never truncates.
                                    string strCH = ch.ToString().PadLeft(2, '0') + "CH";
                                    // A channel counts only when its address key and its HTTP port
                                    // key both exist and are non-empty; only the address is
                                    // recorded.
                                    if (valuePairs.ContainsKey("CAM_ADD_" + strCH) && valuePairs.ContainsKey("CAM_HPORT_" + strCH) && !string.IsNullOrEmpty(valuePairs["CAM_ADD_" + strCH]) && !string.IsNullOrEmpty(valuePairs["CAM_HPORT_" + strCH]))
                                    {
                                        registCameraIps.Add(valuePairs["CAM_ADD_" + strCH]);
                                    }
                                }
                                // The MAC is stored with hyphens removed, together with the raw
                                // response text and 1; the other branch below passes null and 0
                                // instead.
                                ThumbnailSettingModel.SaveMachineRecordInfo(data, strMac.ToString().Replace("-", ""), data1.contents, 1);
                            }
                            else
                            {
                                // Any response code other than 200 sets auth state 2, which also
                                // keeps the device out of the second loop, because that loop only
                                // looks at state 1.
                                data.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, 2);
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO, 11150006);  //ユーザ名/パスワードが不正
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO_TMP, string.Empty);

                                // The report sent to the callback carries the device's table id
                                // when its IP string is found in _devInfoIpIdTbl; otherwise Id
                                // stays as MakeTargetDeviceInfo returned it.
                                var target = MakeTargetDeviceInfo(data);
                                target.DeviceState = SystemAdmin.eProgressDeviceStates.ERROR;
                                target.Result = DeviceCtrl.MakeDllRetCode(401, 28004);
                                if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(target.IpAddress.GetAddressBytes())))
                                {
                                    target.Id = _devInfoIpIdTbl[ConvertIp.ToString(target.IpAddress.GetAddressBytes())];
                                }
                                int level = 2;
                                string progressMessage = GetProgressMessage(target, ref level);
                                // The progress message is also stored as PRM_ERROR, so the device
                                // entry carries the same text as the callback report.
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR, progressMessage);
                                callback(target);
                            }
                        }
                        else
                        {
                            object strMac = "";
                            data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_MAC_ADDRESS, ref strMac);
                            ThumbnailSettingModel.SaveMachineRecordInfo(data, strMac.ToString().Replace("-", ""), null, 0);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one device is logged and the loop moves on, so one bad
                        // response does not stop the remaining devices from being processed.
                        var appLog = SharedInstance.AppLog;
                        appLog.Write(
                            AppLogCtrl.LogLevel.ERROR,
                            MethodBase.GetCurrentMethod().DeclaringType.Name,
                            string.Empty,
                            MethodBase.GetCurrentMethod().Name,
                            "応答結果の解析（レコーダ）",
                            "異常発生",
                            ex.Message,
                            ex.StackTrace);
                    }
                }

                // This pass starts only after every device has been queried, so registCameraIps
                // holds the addresses from all responses, and devices set to state 2 in the first
                // pass are already excluded.
                foreach (DevSettingData data in detectDevList.Values)
                {
                    object checkModelType = -1;
                    data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, ref checkModelType);
                    // 認証状態がOKの機器のみチェック
                    if ((int)checkModelType == 1)
                    {
                        object ipAdr = "";
                        object mac = "";
                        object portNo = "";
                        data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_IP_ADDRESS, ref ipAdr);
                        data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_HTTP_PORT_NO, ref portNo);
                        data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_MAC_ADDRESS, ref mac);
                        // A device that Utility.IsTargetModel rejects is set to state 2 with its
                        // own error code, reported through the callback and added to the rejected
                        // list, and no further checks run for it.
                        if (!Utility.IsTargetModel(data))
                        {
                            data.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, 2);
                            data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO, 140000014);
                            data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO_TMP, string.Empty);

                            var target = MakeTargetDeviceInfo(data);
                            target.DeviceState = SystemAdmin.eProgressDeviceStates.ERROR;
                            target.Result = DeviceCtrl.MakeDllRetCode(200, 28059);  // 登録候補外
                            if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(target.IpAddress.GetAddressBytes())))
                            {
                                target.Id = _devInfoIpIdTbl[ConvertIp.ToString(target.IpAddress.GetAddressBytes())];
                            }
                            int level = 2;
                            string progressMessage = GetProgressMessage(target, ref level);
                            data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR, progressMessage);
                            callback(target);

                            // The key is mac + "-" + ip; the Contains check keeps each key only
                            // once, even when two entries share the same MAC and IP.
                            if (!lstUserAuthOKRecorderCheck.Contains((string)mac + "-" + (string)ipAdr))
                            {
                                lstUserAuthOKRecorderCheck.Add((string)mac + "-" + (string)ipAdr);
                            }
                            continue;
                        }

                        // Only devices with a non-zero ModelType are compared with
                        // registCameraIps, so such a device is rejected when a ModelType 0 device
                        // listed its IP as a channel address.
                        if (data.ModelType != 0)
                        {
                            if (registCameraIps.Contains((string)ipAdr))
                            {
                                data.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_AUTH_STATE, 2);
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO, 140000015);
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR_INFO_TMP, string.Empty);

                                var target = MakeTargetDeviceInfo(data);
                                target.DeviceState = SystemAdmin.eProgressDeviceStates.ERROR;
                                target.Result = DeviceCtrl.MakeDllRetCode(200, 28060);  // 登録対象外
                                if (_devInfoIpIdTbl.Keys.Contains(ConvertIp.ToString(target.IpAddress.GetAddressBytes())))
                                {
                                    target.Id = _devInfoIpIdTbl[ConvertIp.ToString(target.IpAddress.GetAddressBytes())];
                                }
                                int level = 2;
                                string progressMessage = GetProgressMessage(target, ref level);
                                data.SetItemValue(DevSettingData.DeviceProperty.PRM_ERROR, progressMessage);
                                callback(target);

                                if (!lstUserAuthOKRecorderCheck.Contains((string)mac + "-" + (string)ipAdr))
                                {
                                    lstUserAuthOKRecorderCheck.Add((string)mac + "-" + (string)ipAdr);
                                }
                            }
                        }
                    }
                }
                // The returned list holds only the keys of devices rejected in this second pass;
                // devices that failed authentication in the first pass are not in it.
                return lstUserAuthOKRecorderCheck;
            });
            await task;
            // The task has already completed after the await, so reading Result here returns at
            // once.
            lstUserAuthOKRecorder = task.Result;

            // Runs on the awaiting context after both passes and merges every device not rejected
            // in the second pass into DevDataDic, including devices set to state 2 in the first
            // pass.
            foreach (DevSettingData data in detectDevList.Values)
            {
                object scanedIndex = null;
                object mac = null;
                object ipAddr = null;
                data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_MAC_ADDRESS, ref mac);
                data.GetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_IP_ADDRESS, ref ipAddr);
                // The key must be built exactly as in the second pass (mac + "-" + ip), or
                // rejected devices would be merged anyway.
                if (!lstUserAuthOKRecorder.Contains((string)mac + "-" + (string)ipAddr))
                {
                    string checkMac = (string)mac;
                    // For ModelType 0 devices with a non-empty MAC, the lookup uses the MAC
                    // shifted down by one through ConvertMAC.Add(..., -1) and rejoined with "-";
                    // the scan data itself keeps its original MAC.
                    if (data.ModelType == 0)
                    {
                        if (checkMac.Length > 0)
                        {
                            checkMac = ConvertMAC.ToString(ConvertMAC.Add(ConvertMAC.ToByteArry(checkMac), -1), "-");
                        }
                    }

                    DevSettingData target = null;
                    int retIndex = 0;
                    // FindDeviceData matches on MAC, IP and model type and returns the existing
                    // entry through target.
                    if (this.FindDeviceData(checkMac, (string)ipAddr, data.ModelType, ref target))
                    {
                        // When the scan reports state 1, only the auth state is copied onto the
                        // existing entry and its other settings are kept; any other state replaces
                        // the whole entry with the scan data.
                        if (data.UserAuthState == 1)
                        {
                            target.UserAuthState = data.UserAuthState;
                        }
                        else
                        {
                            // A replacement keeps the existing entry's scanned index: the index is
                            // copied onto the new data, then the old value is removed and the new
                            // one added under the same key.
                            target.GetItemValue(DevSettingData.DeviceProperty.UPDATE_INFO_SCANED_INDEX, ref scanedIndex);
                            retIndex = (int)scanedIndex;
                            data.SetItemValueFlag(DevSettingData.DeviceProperty.UPDATE_INFO_SCANED_INDEX, retIndex);
                            DevDataDic.Remove(retIndex);
                            DevDataDic.Add(retIndex, data);
                        }
                    }
                    else
                    {
                        // A device not yet in the table is added only while the table is below
                        // CameraRegistMax, at the index from GetMaxNextIndex(true); once the limit
                        // is reached, further new devices are dropped without a report.
                        if (DevDataDic.Count < _itemValue.CameraRegistMax)
                        {
                            retIndex = this.GetMaxNextIndex(true);
                            data.SetItemValueFlag(DevSettingData.DeviceProperty.UPDATE_INFO_SCANED_INDEX, retIndex);
                            DevDataDic.Add(retIndex, data);
                        }
                    }
                }

            }
            //機器情報IP重複ツリーの再作成
            ReMakeIPDupliData();

            //機器情報のIP重複の判定を行う
            SetIPDupli(false);

            // The retry list is replaced on every call rather than appended to, so it reflects
            // only the queue passed in this time.
            _itemValue.SearchIPRetryList = new List<TargetDeviceInfo>();
            // Each queued entry is copied field by field into a new TargetDeviceInfo with a new
            // IPAddress built from the same bytes, so the list does not hold the queue's objects;
            // the message is computed from the queued entry.
            foreach (TargetDeviceInfo target in retryDevList)
            {
                TargetDeviceInfo work = new TargetDeviceInfo();
                work.IpAddress = new IPAddress(target.IpAddress.GetAddressBytes());
                work.HttpPort = target.HttpPort;
                work.MacAddr = target.MacAddr;
                work.ModelName = target.ModelName;
                work.ModelNo = target.ModelNo;
                work.DevType = target.DevType;
                work.UserName = target.UserName;
                work.Password = target.Password;
                work.SerialNo = target.SerialNo;
                work.Version = target.Version;
                work.Id = target.Id;
                work.Https = target.Https;
                work.Result = target.Result;
                int level = 2;
                work.Message = GetProgressMessage(target, ref level);
                _itemValue.SearchIPRetryList.Add(work);
            }
            return true;
        }


        /// <summary>
        /// 手動登録処理のメイン処理
        /// </summary>
        public void ManualAddDevice()
        {
            // 手動登録　Start
            // iPを整数型に変換
            int iRangeSt = IPAddress.HostToNetworkOrder(_itemValue.ManualStartIpAddr);
            // Both ends pass through IPAddress.HostToNetworkOrder, and the loop adds i to the
            // converted start and converts back with the same call, so the stepping is done on the
            // converted value.
            int iRangeEnd = IPAddress.HostToNetworkOrder(_itemValue.ManualEndIpAddr);

            // アドレスのdefォルトのポートはhttp
            string port = string.Empty;
            // When ManualHTTPConnect is set, the HTTPS port number is used and the entries get
            // HttpsState true below; otherwise the HTTP port is used.
            if (_itemValue.ManualHTTPConnect)
            {
                port = _itemValue.ManualPortNumHttps.ToString();
            }
            else
            {
                port = _itemValue.ManualPortNumHttp.ToString();
            }

            // endの値なしの場合、endの値はst値と同じ
            if (iRangeEnd == 0)
            {
                // A zero end address means a single address: end becomes start, count is 0 and the
                // loop runs once.
                iRangeEnd = iRangeSt;
            }

            // The loop bound is inclusive, so it runs count + 1 times; converted values of 10 and
            // 12, for example, give count 2 and the addresses 10, 11 and 12.
            uint count = (uint)(iRangeEnd - iRangeSt);

            DevSettingData objDevSettingData = null;

            int devType = -1;
            int modelNo = -1;
            // devType and modelNo start at -1 and are filled by ChangeModelNo from the model name
            // chosen for manual entry; they pick the credentials and the special cases below.
            DeviceInfoBasic.ChangeModelNo(_objDeviceModel.ChangeModelName(_itemValue.ManualDevModelName), ref devType, ref modelNo);
            // ドメインの初期化
            objDevSettingData = DevSettingDataInstanceCreate(devType, modelNo, "");
            // Without a template entry nothing is added, and the method returns without a message.
            if (objDevSettingData == null)
            {
                return;
            }

            int ip, retIndex;
            DevSettingData updateData = null;
            for (uint i = 0; i <= count; i++)
            {
                // Checked before each address, so the range stops once the table is full; later
                // addresses are not added and no message is produced.
                if (DevDataDic.Count >= _itemValue.CameraRegistMax)
                {
                    break;
                }

                ip = IPAddress.HostToNetworkOrder(iRangeSt + (int)i);

                // Only addresses for which CheckParam.IpValid returns 0 are added; all others are
                // skipped without a message.
                if (CheckParam.IpValid(ip, 0, 0, 1) == 0)
                {
                    // 登録済みIP
                    string checkIP = ConvertIp.ToString(ip);
                    // Addresses already held by the IP duplicate manager are skipped, so running
                    // the same range again does not add them twice.
                    if (_ipDuplicateMgr.IsUserIPAddr(checkIP, -1))
                    {
                        //登録済みだったら続行
                        continue;
                    }

                    // Each address gets its own Clone of the template, and the model name, user
                    // list flag, IP and port are then set on that clone, not on objDevSettingData.
                    updateData = objDevSettingData.Clone();
                    updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_MODEL_NAME, _itemValue.ManualDevModelName);
                    updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_USER_LIST, true);
                    updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_IP_ADDRESS, ConvertIp.ToString(ip));
                    updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_HTTP_PORT_NO, port);

                    // AcSDAdapterCtrl_InitializeExのUser/Password
                    if (devType == 1)
                    {
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_USER_NAME2, _itemValue.ManualCamUserName);
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_PASSWORD2, _itemValue.ManualCamPassword);
                    }
                    else
                    {
                        // Any devType other than 1 takes the recorder credentials entered for
                        // manual registration.
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_USER_NAME2, _itemValue.ManualRecUserName);
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_CAMERA_PASSWORD2, _itemValue.ManualRecPassword);
                    }

                    // The IP and port are also written as before-values, matching the values just
                    // set.
                    updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_IP_ADDRESS, checkIP);
                    updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_HTTP_PORT_NO, port);

                    if (updateData.SupportedLevel == 2)
                    {
                        // レベル２の場合の、レコーダへのアクセスのユーザー/パスワードは、USERカメラのユーザー/パスワードで確認を行う
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_USER_NAME2, _itemValue.ManualCamUserName);
                        updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_USER_NAME2, string.Empty);
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_PASSWORD2, _itemValue.ManualCamPassword);
                        updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_PASSWORD2, string.Empty);
                    }

                    // State 3 is neither 1 nor 2, the values SetIPRangeDetectData treats as
                    // authenticated and as failed, so manual entries start in neither state.
                    updateData.UserAuthState = 3;
                    updateData.HttpsState = false;
                    if (_itemValue.ManualHTTPConnect)
                    {
                        // http(s)接続の初期値
                        updateData.HttpsState = true;
                    }

                    // ownerは未登録機器情報
                    this.SetDevDataState(updateData);

                    // カメラ or レコーダ接続の場合、IPを変更してもUIDは変更する必要がないので初期値時のflgをOFFに設定
                    if (TargetDeviceInfo.IsModelCameraValueCam((SystemAdmin.ModelCamera)modelNo)
                        || devType == 0)
                    {
                        // For these models the UID value and before-value are both set to 0 and
                        // its change flag is cleared, so the UID does not count as changed.
                        updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_UID, 0);
                        updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_UID, 0);
                        updateData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEVCTRL_LABEL_UID);
                    }

                    if (devType == 0)
                    {
                        if (TargetDeviceInfo.IsModelRecorderNx((SystemAdmin.ModelRecorder)modelNo)
                            || TargetDeviceInfo.IsModelDecoder((SystemAdmin.ModelRecorder)modelNo))
                        {
                            // For devType 0 models accepted by IsModelRecorderNx or
                            // IsModelDecoder, subnet mask, gateway and screen mode are fixed in
                            // the same way: value and before-value set alike, and the change flag
                            // cleared.
                            updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_SUBNET_MASK, "0.0.0.0");
                            updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_SUBNET_MASK, "0.0.0.0");
                            updateData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEVCTRL_LABEL_SUBNET_MASK);
                            updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_DEFAULT_GATEWAY, "0.0.0.0");
                            updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_DEFAULT_GATEWAY, "0.0.0.0");
                            updateData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEVCTRL_LABEL_DEFAULT_GATEWAY);
                            updateData.SetItemValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_SCREEN_MODE, 1);
                            updateData.SetItemBeforeValue(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_SCREEN_MODE, 1);
                            updateData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DEVCTRL_LABEL_RECORDER_SCREEN_MODE);
                        }
                    }

                    // IP重複データに登録
                    retIndex = this.GetMaxNextIndex(false);
                    // The same index is stored on the entry, registered with the IP duplicate
                    // manager and used as the DevDataDic key, which keeps the three in step;
                    // GetMaxNextIndex takes false here and true in the scan merge.
                    updateData.SetItemValueFlag(DevSettingData.DeviceProperty.UPDATE_INFO_SCANED_INDEX, retIndex);
                    this._ipDuplicateMgr.AddIPData(checkIP, retIndex);

                    // All four update flags are set to 1 on every manual entry before it is added
                    // to the table.
                    updateData.SetItemValue(DevSettingData.DeviceProperty.PRM_UPDATE_INFO, 1);
                    updateData.SetItemValue(DevSettingData.DeviceProperty.PRM_UPDATE_INFO_USERNAME, 1);
                    updateData.SetItemValue(DevSettingData.DeviceProperty.PRM_UPDATE_INFO_LOCATION, 1);
                    updateData.SetItemValue(DevSettingData.DeviceProperty.PRM_UPDATE_INFO_BLOCK, 1);
                    DevDataDic.Add(retIndex, updateData);
                }
            }
        }

        /// <summary>
        /// Queries machine info for a DevType 0 target and appends each channel address it lists to
        /// _recorderMachineIps; other device types are ignored.
        /// </summary>
        public void GetRecorderMachineInfo( TargetDeviceInfo devInfo)
        {
            try
            {
                if (devInfo.DevType == 0)
                {
                    CameraResponseData data1 = new CameraResponseData(200);
                    // Unlike the scan path, the address, port, credentials and scheme come from
                    // the TargetDeviceInfo rather than from a stored device entry.
                    object strIpAddr = ConvertIp.ToString(devInfo.IpAddress.GetAddressBytes());
                    object portHttp = devInfo.HttpPort;
                    object recordUsername = devInfo.UserName; ;
                    object recordPassword = devInfo.Password;
                    data1 = HttpHelper.GetMachineInfo(devInfo.Https ? "https" : "http", (string)strIpAddr, portHttp.ToString(), (string)recordUsername, (string)recordPassword);
                    // A non-200 response adds nothing and is not logged.
                    if (data1.code == 200)
                    {
                        Dictionary<string, string> valuePairs = Utility.ParseToDictionary(data1.contents, "=");
                        // Uses the same channel rule as the scan: channels 1 to 128 with a
                        // zero-padded "CH" suffix, counting only channels whose address and port
                        // are both non-empty.
                        for (int ch = 1; ch <= 128; ch++)
                        {
                            string strCH = ch.ToString().PadLeft(2, '0') + "CH";
                            if (valuePairs.ContainsKey("CAM_ADD_" + strCH) && valuePairs.ContainsKey("CAM_HPORT_" + strCH) && !string.IsNullOrEmpty(valuePairs["CAM_ADD_" + strCH]) && !string.IsNullOrEmpty(valuePairs["CAM_HPORT_" + strCH]))
                            {
                                // Addresses are appended without clearing the field first, so each
                                // call adds to what earlier calls collected.
                                _recorderMachineIps.Add(valuePairs["CAM_ADD_" + strCH]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from the HTTP query or from parsing, is logged with the method
                // name and swallowed, so the caller sees no failure.
                var appLog = SharedInstance.AppLog;
                appLog.Write(
                    AppLogCtrl.LogLevel.ERROR,
                    MethodBase.GetCurrentMethod().DeclaringType.Name,
                    string.Empty,
                    MethodBase.GetCurrentMethod().Name,
                    "レコーダの登録機器情報取得",
                    "異常発生",
                    ex.Message,
                    ex.StackTrace);
            }
        }

        #endregion
    }
}
