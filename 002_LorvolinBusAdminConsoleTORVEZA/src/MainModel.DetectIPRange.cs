/*
 * Turns detected-device data into staged device-setting entries and builds the address lists used
 * for IP-range device searches. SetDetectData maps each detected device to a new or existing
 * DevSettingData, keyed by its No index, stages it in _tmpDevDataDic (new ones also in
 * _tmp2DevDataDic), and records its IP and IP-plus-port for duplicate checking. MakeTargetIPRange
 * parses a range string into _itemValue.SearchIPAddrCnt and _itemValue.SearchIPAddress.
 * MakeTargetDeviceListForIPRange reads those two fields, so it relies on the last parse having
 * returned 0. The retry builder reuses _itemValue.SearchIPRetryList, and MakeIPRangeSearchModel
 * wraps a target list in a configured search model.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.IO;
using System.Net;
using System.Reflection;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

//**************************************************************************************
namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 共通モデルクラス
    /// </summary>
    //======================================================================================
    public partial class MainModel
    {

        ///**********************************************************************************
        /// <summary>
        /// 検出機器情報取得
        /// </summary>
        /// <param name="detectDeviceList">検出機器リスト</param>
        /// <param name="isRework">リワーク</param>
        //----------------------------------------------------------------------------------
        public void SetDetectData(Hashtable detectDeviceList, bool isRework = false)
        {
            // A null table is ignored: nothing is staged, SetIPDupli is not run and no timing is
            // logged.
            if (detectDeviceList == null)
            {
                return;
            }

            // Times the whole pass so the elapsed time can be written to the application log at
            // the end.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Only the table's values are used, and the foreach casts each one to
            // DetectedDeviceInfoCamera, so any other value type throws InvalidCastException.
            foreach (DetectedDeviceInfoCamera deviceData in detectDeviceList.Values)
            {
                string ipAddr = ConvertIp.ToString(deviceData.IpAddr);
                string macAddr = ConvertMAC.ToString(deviceData.MacAddr);
                int modelType = -1;
                int modelNo = -1;
                string modelName = deviceData.ModelName;
                // Both numbers start at -1, and the later checks treat a modelNo still at -1 as a
                // model name that was not resolved.
                DeviceInfoBasic.ChangeModelNo(modelName, ref modelType, ref modelNo);
                // A MAC identified as a switch overrides the model type to 4 and turns HttpsState
                // off on the detected record itself, which is later copied onto devData.
                if (DeviceInfoBasic.IsMNOSwitch(ConvertMAC.ToString(deviceData.MacAddr)))
                {
                    deviceData.HttpsState = false;
                    modelType = 4;
                    if (modelNo == -1)
                    {
                        modelNo = -1;
                    }
                }
                else if (isRework)
                {
                    // In rework mode an unresolved model falls back first to AltModelName and then
                    // to the fixed name "S1132", so a model number is sought before the setting
                    // object is created.
                    if (modelNo == -1)
                    {
                        DeviceInfoBasic.ChangeModelNo(deviceData.AltModelName, ref modelType, ref modelNo);
                    }

                    if (modelNo == -1)
                    {
                        DeviceInfoBasic.ChangeModelNo("S1132", ref modelType, ref modelNo);
                    }
                }

                DevSettingData devData = null;
                // Looks up an existing entry by MAC, IP and model type; when one is found, devData
                // receives it.
                bool isRegisteredDevice = FindDeviceData(macAddr, ipAddr, modelType, ref devData);
                // Rework always treats the device as new, so it gets a fresh index and cleared
                // credentials even if an entry matched.
                if (isRework == true)
                {
                    isRegisteredDevice = false;
                }
                int newIndex = 0;
                if (isRegisteredDevice == true)
                {
                    // 登録済み (すでに存在する機器の場合、置き換え)
                    object indexObj = null;
                    // A registered device keeps its existing No, which becomes its key in the
                    // staging dictionaries.
                    devData.GetItemValue(DevSettingData.DeviceProperty.No, ref indexObj);
                    newIndex = (int)indexObj;
                    // When the detected model differs from the stored one, a new setting object of
                    // the detected model replaces it and keeps the old No; no other values of the
                    // old object are copied here.
                    if (devData.ModelType != modelType || devData.ModelNo != modelNo)
                    {
                        devData = DevSettingDataInstanceCreate(modelType, modelNo, "");
                        devData.SetItemValue(DevSettingData.DeviceProperty.No, indexObj);
                    }
                }
                else
                {
                    // カメラ登録数オーバー
                    if ((DevDataDic.Count + _tmpDevDataDic.Count >= _itemValue.CameraRegistMax))
                    {
                        // Devices over the limit are skipped rather than failing the pass. The
                        // limit counts registered and already staged entries, so with a maximum of
                        // 64, 60 registered and 4 staged, every further new device is dropped.
                        continue;
                    }
                    devData = DevSettingDataInstanceCreate(modelType, modelNo, "");
                    // New entries take the next index from GetMaxNextIndex(true).
                    newIndex = GetMaxNextIndex(true);
                    devData.SetItemValueFlag(DevSettingData.DeviceProperty.No, newIndex);
                }

                devData.SetItemValue(DevSettingData.DeviceProperty.Name, deviceData.ModelName);
                devData.SetItemValue(DevSettingData.DeviceProperty.IP, ipAddr);
                devData.SetItemValue(DevSettingData.DeviceProperty.MAC, macAddr);
                devData.SetItemValue(DevSettingData.DeviceProperty.HttpPort, deviceData.HttpPortNo.ToString());
                devData.SetItemValue(DevSettingData.DeviceProperty.Title, deviceData.CamTitle);
                devData.SetItemValue(DevSettingData.DeviceProperty.CarmeraVersion, Utility.ConvertIPProtocolVer(deviceData.CamVersion));
                devData.SetItemValue(DevSettingData.DeviceProperty.SerialNumber, deviceData.SerialNumber);
                // The whole detected record is kept on the setting object before GetIpAddressInfo
                // reads address details from it.
                devData.InfoIpAddress = deviceData;
                GetIpAddressInfo(devData, deviceData, modelNo, modelType);
                // Setting the before-values to the detected IP and port and clearing their change
                // flags makes these values the baseline, so they are not seen as pending edits.
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.IP, ipAddr);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.HttpPort, deviceData.HttpPortNo.ToString());
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.IP);
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.HttpPort);

                devData.UserAuthState = deviceData.UserAuthState;
                devData.HttpsState = deviceData.HttpsState;
                if (isRegisteredDevice == false)
                {
                    // 新規の場合は、登録ユーザ、登録ユーザ パスワードを初期化
                    devData.SetItemValue(DevSettingData.DeviceProperty.User, string.Empty);
                    devData.SetItemValue(DevSettingData.DeviceProperty.PASSWORD, string.Empty);
                    devData.SetItemValueFlag(DevSettingData.DeviceProperty.Regist, true);
                }

                // Runs after all detected values are set, so the state is derived from the final
                // values.
                SetDevDataState(devData);

                // 仮想リストにいったん格納
                _tmpDevDataDic.Add(newIndex, devData);

                if (isRegisteredDevice == false)
                {
                    // Only new entries also go into _tmp2DevDataDic, under the same index key as
                    // in _tmpDevDataDic.
                    _tmp2DevDataDic.Add(newIndex, devData);
                }

                // Both the IP alone and the IP-plus-port pair are recorded under the index, so
                // that SetIPDupli after the loop can compare every staged device.
                _ipDuplicateMgr.AddIPData(ipAddr, newIndex);
                _ipDuplicateMgr.AddIpAndPortData(ipAddr, deviceData.HttpPortNo.ToString(), newIndex);
            }

            // 機器検出時の最後にカメラ重複チェック
            SetIPDupli(true);

            sw.Stop();
            // The elapsed time is written at the Error log level, with the method name taken by
            // reflection.
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, "", "", "機器の検出", MethodBase.GetCurrentMethod().Name, "処理時間", sw.Elapsed.ToString(), "");
        }

        // 【共通仕様】ターゲット IP アドレスの指定方法チェックの失敗時
        public int MakeTargetIPRange(string ipRangeStr, ref int ipAddrCnt)
        {
            // Return codes: 0 on success with ipAddrCnt set to the number of generated addresses,
            // 1 when the total exceeds 65535 (ipAddrCnt then holds that total), and 2 for an empty
            // or malformed string. On 2, neither SearchIPAddrCnt nor SearchIPAddress changes.
            if (ipRangeStr.Length <= 0)
            {
                // IIUNITII000370 〔総合〕省略時では機器検出でIP アドレス指定無しのままとなる【制限】
                return 2;
            }

            bool flgInvalName = false;

            // Each comma-separated entry is a separate address pattern. Entries are not merged, so
            // overlapping patterns are counted and generated twice.
            string[] ipAddrStr = ipRangeStr.Split(',');         // カンマ区切りでIPを指定できる

            // One row per entry, with a low/high pair per octet: column oct*2 is the low bound and
            // oct*2+1 the high bound. For example, "10.0.*.1-5" gives 10,10,0,0,0,255,1,5.
            int[,] ipAddrIntArry = new int[ipAddrStr.Length, 8];
            for (int IPCount = 0; IPCount < ipAddrStr.Length; IPCount++)
            {
                int omitIPCount = 0;               // "*"を指定する回数
                string[] ipOctetStr = ipAddrStr[IPCount].Split('.');
                // Exactly four dot-separated parts are needed, so "192.168.1" and "1.2.3.4.5" both
                // return 2.
                if (ipOctetStr.Length != 4)
                {
                    // 4区切りで入力されていない
                    return 2;
                }
                else
                {
                    for (int ipCount = 0; ipCount < ipOctetStr.Length; ipCount++)
                    {
                        // The wildcard must be the whole octet and spans 0 to 255. It may stand in
                        // any octet, but omitIPCount allows only one per entry.
                        if (0 == ipOctetStr[ipCount].IndexOf('*'))
                        {
                            // 省略記号が先頭にある場合
                            if (ipOctetStr[ipCount].Length == 1)
                            {
                                omitIPCount++;
                                ipAddrIntArry[IPCount, ipCount * 2] = 0;
                                ipAddrIntArry[IPCount, ipCount * 2 + 1] = 255;
                            }
                            else
                            {
                                // 〔 '*123'、'43*' など
                                flgInvalName = true;
                                // This break leaves only the octet loop; the flag is checked after
                                // that loop and leads to return 2.
                                break;
                            }
                        }
                        else
                        {
                            if (-1 == ipOctetStr[ipCount].IndexOf('*'))
                            {
                                // The first two octets take only a single value; ranges are
                                // accepted only in the third and fourth.
                                if (ipCount < 2)
                                {
                                    // 省略記号が無い場合には '-' も含まれていてはダメ
                                    if (ipOctetStr[ipCount].IndexOf('-') != -1)
                                    {
                                        flgInvalName = true;
                                        break;
                                    }
                                    int tmpInt;
                                    // TryParse rejects non-numeric or empty text. Negatives cannot
                                    // reach it because '-' was rejected above, so only the upper
                                    // bound needs checking.
                                    if (!int.TryParse(ipOctetStr[ipCount], out tmpInt))
                                    {
                                        flgInvalName = true;
                                        break;
                                    }
                                    if (tmpInt > 255)
                                    {
                                        flgInvalName = true;
                                        break;
                                    }
                                    ipAddrIntArry[IPCount, ipCount * 2] = tmpInt;
                                    ipAddrIntArry[IPCount, ipCount * 2 + 1] = ipAddrIntArry[IPCount, ipCount * 2];

                                }
                                else
                                {
                                    // 省略記号、区切り記号は先頭・終端にあってはならない。
                                    int intervallLocation = ipOctetStr[ipCount].IndexOf('-');
                                    // A '-' at the start or end is rejected here. This also
                                    // catches negative numbers such as "-5" before int.TryParse sees
                                    // them.
                                    if ((intervallLocation == 0) || (intervallLocation == ipOctetStr[ipCount].Length - 1))
                                    {
                                        // An empty third or fourth octet is also rejected here:
                                        // IndexOf returns -1, and Length - 1 is also -1.
                                        flgInvalName = true;
                                        break;
                                    }

                                    // 区切り記号が含まれない場合
                                    if (-1 == intervallLocation)
                                    {
                                        int tmpInt;
                                        if (!int.TryParse(ipOctetStr[ipCount], out tmpInt))
                                        {
                                            flgInvalName = true;
                                            break;
                                        }
                                        if (tmpInt > 255)
                                        {
                                            flgInvalName = true;
                                            break;
                                        }
                                        ipAddrIntArry[IPCount, ipCount * 2] = tmpInt;
                                        ipAddrIntArry[IPCount, ipCount * 2 + 1] = ipAddrIntArry[IPCount, ipCount * 2];
                                    }
                                    else
                                    {
                                        // 区切り記号等が複数含まれる場合 〔 1-1-1、1--1 など
                                        if (-1 != ipOctetStr[ipCount].IndexOf('-', intervallLocation + 1))
                                        {
                                            // A second hyphen anywhere after the first is
                                            // rejected, so a part holds at most one range.
                                            flgInvalName = true;
                                            break;
                                        }

                                        int tmpInt1;
                                        int tmpInt2;
                                        // Both sides are parsed separately, so "10-20" gives 10
                                        // and 20.
                                        if (!int.TryParse(ipOctetStr[ipCount].Substring(0, intervallLocation), out tmpInt1) ||
                                            !int.TryParse(ipOctetStr[ipCount].Substring(intervallLocation + 1), out tmpInt2))
                                        {
                                            flgInvalName = true;
                                            break;
                                        }

                                        // The low bound must be strictly below the high one, so
                                        // "5-5" and "20-10" are rejected; a single value must be
                                        // written without a hyphen.
                                        if ((tmpInt1 >= tmpInt2) || (tmpInt1 > 255) || (tmpInt2 > 255))
                                        {
                                            flgInvalName = true;
                                            break;
                                        }

                                        ipAddrIntArry[IPCount, ipCount * 2] = tmpInt1;
                                        ipAddrIntArry[IPCount, ipCount * 2 + 1] = tmpInt2;
                                    }
                                }
                            }
                            else
                            {
                                // A '*' anywhere but the first character, such as "1*", ends up
                                // here.
                                flgInvalName = true;
                                break;
                            }
                        }
                    }
                    // More than one wildcard in an entry, such as "*.*.1.1", is rejected even
                    // though each octet was valid on its own.
                    if ((omitIPCount > 1) || (flgInvalName == true))
                    {
                        return 2;
                    }
                }
            }

            // IPレンジ検索数を更新
            _itemValue.SearchIPAddrCnt = 0;
            for (int ipAddrCount = 0; ipAddrCount < ipAddrStr.Length; ipAddrCount++)
            {
                int tmpAdd = 1;
                for (int oc = 0; oc < 4; oc++)
                {
                    // 選択肢が一つも無い場合は加算処理を行わない
                    if (ipAddrIntArry[ipAddrCount, oc * 2] != ipAddrIntArry[ipAddrCount, oc * 2 + 1])
                    {
                        tmpAdd = tmpAdd * ((ipAddrIntArry[ipAddrCount, oc * 2 + 1] - ipAddrIntArry[ipAddrCount, oc * 2]) + 1);
                    }
                }

                // 【共通仕様】ターゲット IP アドレス個数最大値
                _itemValue.SearchIPAddrCnt = _itemValue.SearchIPAddrCnt + tmpAdd;
            }

            // 【共通仕様 : 【System】機器検出最大数】、【制限】IPアドレスで機器検出時、IPアドレス指定可能個数超えているか
            if ((_itemValue.SearchIPAddrCnt) > 65535)
            {
                // SearchIPAddrCnt already holds the oversized total here, but SearchIPAddress
                // keeps its earlier contents.
                ipAddrCnt = _itemValue.SearchIPAddrCnt;
                // 検索数が65535を超えている
                return 1;
            }

            // IPレンジ検索アドレス配列
            _itemValue.SearchIPAddress = new int[_itemValue.SearchIPAddrCnt, 4];
            // descCount is the running row index into SearchIPAddress. The loops nest from octet 1
            // to octet 4, so the fourth octet varies fastest and entries follow their order in the
            // string.
            int descCount = 0;
            for (int ipAddrFirOctetSel = 0; ipAddrFirOctetSel < ipAddrStr.Length; ipAddrFirOctetSel++)     // 第1オクテット選択肢
            {
                for (int ipAddrFirOctetVal = ipAddrIntArry[ipAddrFirOctetSel, 0];
                    ipAddrFirOctetVal < (ipAddrIntArry[ipAddrFirOctetSel, 1] + 1); ipAddrFirOctetVal++)          // 第1オクテット値
                {
                    for (int ipAddrSecOctetVal = ipAddrIntArry[ipAddrFirOctetSel, 2];
                        ipAddrSecOctetVal < (ipAddrIntArry[ipAddrFirOctetSel, 3] + 1); ipAddrSecOctetVal++)      // 第2オクテット値
                    {
                        for (int ipAddrThrOctetVal = ipAddrIntArry[ipAddrFirOctetSel, 4];
                            ipAddrThrOctetVal < (ipAddrIntArry[ipAddrFirOctetSel, 5] + 1); ipAddrThrOctetVal++)      // 第3オクテット値
                        {
                            for (int ipAddrFouOctetVal = ipAddrIntArry[ipAddrFirOctetSel, 6];
                                ipAddrFouOctetVal < (ipAddrIntArry[ipAddrFirOctetSel, 7] + 1); ipAddrFouOctetVal++)      // 第4オクテット値
                            {
                                _itemValue.SearchIPAddress[descCount, 0] = ipAddrFirOctetVal;
                                _itemValue.SearchIPAddress[descCount, 1] = ipAddrSecOctetVal;
                                _itemValue.SearchIPAddress[descCount, 2] = ipAddrThrOctetVal;
                                _itemValue.SearchIPAddress[descCount, 3] = ipAddrFouOctetVal;
                                descCount = descCount + 1;
                            }
                        }
                    }
                }
            }

            // descCount ends equal to SearchIPAddrCnt, because each loop runs high - low + 1
            // times, which matches the product computed above.
            ipAddrCnt = descCount;
            return 0;
        }


        /// <summary>
        /// Builds one connection target per row of SearchIPAddress, so the list length equals
        /// SearchIPAddrCnt.
        /// </summary>
        public List<TargetDeviceInfo> MakeTargetDeviceListForIPRange()
        {
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();
            IPAddress ip = null;

            // Ids start at 50000 and follow the row order, so the third address gets Id 50002.
            int idRangeFirst = 50000;

            for (int deviceNum = 0; deviceNum < _itemValue.SearchIPAddrCnt; deviceNum++)
            {
                TargetDeviceInfo dev = new TargetDeviceInfo();
                dev.Id = idRangeFirst + deviceNum;
                // The four octets are packed into one int, first octet in the lowest byte, before
                // ConvertIp.ToByteArray turns it into the bytes for IPAddress.
                ip = new IPAddress(ConvertIp.ToByteArray(
                                            _itemValue.SearchIPAddress[deviceNum, 0] |
                                            _itemValue.SearchIPAddress[deviceNum, 1] << 8 |
                                            _itemValue.SearchIPAddress[deviceNum, 2] << 16 |
                                            _itemValue.SearchIPAddress[deviceNum, 3] << 24));

                dev.IpAddress = ip;
                // Credentials are left empty on every target.
                dev.UserName = System.String.Empty;
                dev.Password = System.String.Empty;

                // All targets share one scheme and port. IPRangeHTTPConnect set to true selects
                // HTTPS with IPRangePortNumHttps, and false selects HTTP with IPRangePortNumHttp.
                if (_itemValue.IPRangeHTTPConnect == true)
                {
                    dev.Https = true;
                    dev.HttpPort = _itemValue.IPRangePortNumHttps;
                }
                else
                {
                    dev.Https = false;
                    dev.HttpPort = _itemValue.IPRangePortNumHttp;
                }
                devList.Add(dev);
            }

            return devList;
        }

        /// <summary>
        /// Reuses the TargetDeviceInfo objects from SearchIPRetryList instead of creating new ones,
        /// so the scheme and port changes below apply to those shared objects, even for targets
        /// that are not returned.
        /// </summary>
        public List<TargetDeviceInfo> MakeTargetDeviceListForIPRangeRetry()
        {
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();

            // カメラ登録数オーバーの場合は抜ける（機器接続タスク）
            if (DevDataDic.Count >= _itemValue.CameraRegistMax)
            {
                // Unlike SetDetectData, this limit counts only DevDataDic and not staged entries.
                // At or above the maximum, an empty list is returned and the retry list is left
                // untouched.
                return devList;
            }

            // IP通信可能かどうかチェック
            foreach (TargetDeviceInfo dev in _itemValue.SearchIPRetryList)
            {
                // The current settings are applied again, so a retry uses the scheme and port
                // configured now rather than those of the earlier attempt.
                if (_itemValue.IPRangeHTTPConnect == true)
                {
                    dev.Https = true;
                    dev.HttpPort = _itemValue.IPRangePortNumHttps;
                }
                else
                {
                    dev.Https = false;
                    dev.HttpPort = _itemValue.IPRangePortNumHttp;
                }

                // 機器検出　エラーなしリトライ設定チェック
                if ((_itemValue.IPRangeNoFindTarget == true) ||         // 機器検出・流用時機器検出
                    (Utility.GetDllErrDetail(dev.Result) != 18004))
                {
                    // A target is retried when IPRangeNoFindTarget is true or when the error
                    // detail of its last Result is anything other than 18004. With that setting
                    // off, targets with that detail are dropped.
                    devList.Add(dev);
                }
            }

            return devList;
        }

        public IPRangeSearchModel MakeIPRangeSearchModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Logs go under OutputDirPath, WorkLog and the current date as yyyyMMdd; the path is
            // only built here and no directory is created.
            string logDirPath = Path.Combine(OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));

            IPRangeSearchModel _model = new IPRangeSearchModel();

            // InitializeBasic receives the target list, _optionData.ParallelCnt and the
            // cancellation source, and the range-specific settings are applied after it.
            _model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);

            // Passes the segment hop limit, the camera and recorder credentials,
            // _objSetdataConversion and the log directory.
            _model.InitializeIPRangeSearchModel(_itemValue.SegmentHopLimit, _itemValue.IPRangeCamUser, _itemValue.IPRangeCamPass, 
                                                _itemValue.IPRangeRecUser, _itemValue.IPRangeRecPass, _objSetdataConversion, logDirPath);

            // The model is returned configured but not started; the caller runs it.
            return _model;
        }

    }
}
