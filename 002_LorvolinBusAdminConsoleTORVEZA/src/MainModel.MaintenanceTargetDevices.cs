/*
 * Builds the device lists and worker models that the TORVEZA admin console uses for
 * maintenance-mode initialisation and rework runs, and keeps the per-device setting data in
 * DevDataDic and _tmpDevDataDic in step with the grid and with device replies. Grid check marks
 * are first written into each device's DEF_SET_OBJECT flag by ReflectDevListStatus. The same call
 * fills _dispDevIDList, which MakeTargetDeviceList and DeleteDeviceData then read, so it must run
 * before either of them. MakeTargetDeviceInfo converts one stored setting record into a
 * TargetDeviceInfo, and DeviceInfoToDevSettingData writes device replies back the other way.
 * _ipDuplicateMgr is rebuilt from DevDataDic by ReMakeIPDupliData and read by SetIPDupli to set or
 * clear DuplError, which the list builders can then filter on.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Controls;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// Returns an InitializeSettingModel for devList only after the chosen maintenance flag has
        /// been stamped onto each listed device's setting data.
        /// </summary>
        public InitializeSettingModel MakeInitializeSettingModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc, int maintMode)
        {
            // This must come before the model is built, because DevDataDic, which the model
            // receives below, has to carry the maintenance flag already.
            SetMaintenanceMode(devList, maintMode);

            InitializeSettingModel model = new InitializeSettingModel();
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            model.InitializeInitializeSettingModel(_optionData.PingCheck, DevDataDic, string.Empty);// 個体設定値は非対応
            return model;
        }

        /// <summary>
        /// For each device in devList that has an entry in DevDataDic, sets one maintenance-mode
        /// property to 1 and then runs the maintenance CGI step on that entry.
        /// </summary>
        public void SetMaintenanceMode(List<TargetDeviceInfo> devList, int maintMode)
        {
            foreach (TargetDeviceInfo devInfo in devList)
            {
                // Devices that are missing from DevDataDic are skipped silently and get neither a
                // flag nor a CGI call.
                if (DevDataDic.ContainsKey(devInfo.Id) == false)
                {
                    continue;
                }
                DevSettingData tDevSettingData = DevDataDic[devInfo.Id];

                // The mode is kept in the shared _itemValue, not per device, and
                // AfterMaintenanceMode later reads it to know which property to reset.
                _itemValue.InitSetMode = maintMode;
                // Values 0 through 6 each pick one property. Any other value sets no flag, but the
                // CGI call below still runs for that device.
                switch (_itemValue.InitSetMode)
                {
                    case 0: //LAN1
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN1, 1);
                        break;
                    case 1: //LAN2
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN2, 1);
                        break;
                    case 2: //WirelessLAN
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WIFI, 1);
                        break;
                    case 3: //WMA
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WMA, 1);
                        break;
                    case 4: //Stream
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_STREAM, 1);
                        break;
                    case 5: //Esaky
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_EASYSETUP, 1);
                        break;
                    case 6: //theta
                        tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_DISPLAY_CAMERA_VIDEO_THETA, 1);
                        break;
                }
                // This runs once per device, after its flag has been set, so the CGI data built
                // here includes the maintenance property just written.
                _objCgiCreate.CgiCreateProc_Maintenance(ref tDevSettingData);
            }
        }

        /// <summary>
        /// 設定完了後にメンテナンスモードの設定値を戻す
        /// </summary>
        /// <param name="devInfo"></param>

        public void AfterMaintenanceMode(TargetDeviceInfo devInfo)
        {
            // Only devices whose run has reached End get their flag reset. Devices in any other
            // state keep the value 1 written by SetMaintenanceMode.
            if (devInfo.DeviceState != SystemAdmin.eProgressDeviceStates.End)
            {
                return;
            }
            if (DevDataDic.ContainsKey(devInfo.Id) == false)
            {
                return;
            }
            DevSettingData tDevSettingData = DevDataDic[devInfo.Id];

            // This reverts whichever mode was last stored by SetMaintenanceMode, so a different
            // mode set in between makes this clear the wrong flag.
            switch (_itemValue.InitSetMode)
            {
                case 0: //LAN1
                    // The same property table as SetMaintenanceMode is used here, but the value
                    // written is 0. No CGI call follows, so this changes only the stored setting
                    // data.
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN1, 0);
                    break;
                case 1: //LAN2
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_LAN2, 0);
                    break;
                case 2: //WirelessLAN
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WIFI, 0);
                    break;
                case 3: //WMA
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_WMA, 0);
                    break;
                case 4: //Stream
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_STREAM, 0);
                    break;
                case 5: //Esaky
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_EASYSETUP, 0);
                    break;
                case 6: //theta
                    tDevSettingData.SetItemValue(DevSettingData.DeviceProperty.SET_MAINTENANCE_MODE_DISPLAY_CAMERA_VIDEO_THETA, 0);
                    break;
            }
        }

        /// <summary>
        /// Exposes the three rework firmware settings from _itemValue to the wizard view as
        /// ID/value pairs, in the order folder path, file path, direct flag.
        /// </summary>
        public List<ViewItemData> GetItemData_ReworkWizardView()
        {
            List<ViewItemData> itemDataList = new List<ViewItemData>();
            ViewItemData itemData;
            itemData = new ViewItemData(); itemData.ItemID = (int)Define.ORDER_ID.REWORK_FirmPath; itemData.Value = _itemValue.ReworkFirmPath;
            itemDataList.Add(itemData);

            itemData = new ViewItemData(); itemData.ItemID = (int)Define.ORDER_ID.REWORK_FirmFilePath; itemData.Value = _itemValue.ReworkFirmFilePath;
            itemDataList.Add(itemData);

            itemData = new ViewItemData(); itemData.ItemID = (int)Define.ORDER_ID.REWORK_IsFirmDirect; itemData.Value = _itemValue.ReworkIsFirmDirect;
            itemDataList.Add(itemData);
            return itemDataList;
        }

        /// <summary>
        /// Reverse of GetItemData_ReworkWizardView: each item is routed by ItemID into _itemValue,
        /// and IDs it does not know are ignored.
        /// </summary>
        public void SetItemData_ReworkWizardView(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData itemData in itemDataList)
            {
                switch (itemData.ItemID)
                {
                    case (int)Define.ORDER_ID.REWORK_FirmPath:
                        // The casts need the two path values to be strings and the direct flag to
                        // be a bool. A Value of any other type throws InvalidCastException here.
                        _itemValue.ReworkFirmPath = (string)itemData.Value;
                        break;
                    case (int)Define.ORDER_ID.REWORK_FirmFilePath:
                        _itemValue.ReworkFirmFilePath = (string)itemData.Value;
                        break;
                    case (int)Define.ORDER_ID.REWORK_IsFirmDirect:
                        _itemValue.ReworkIsFirmDirect = (bool)itemData.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the rework wizard model over devList using the devices in _tmpDevDataDic, not
        /// those in DevDataDic.
        /// </summary>
        public ReworkWizardModel MakeReworkWizardModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Only these eight fields are copied into a fresh ItemInitValueDataClass, so the
            // wizard never holds a reference to the shared _itemValue.
            ItemInitValueDataClass itemValue = new ItemInitValueDataClass();
            itemValue.MyIPAddr = _itemValue.MyIPAddr;
            itemValue.MySubnet = _itemValue.MySubnet;
            itemValue.MyGateway = _itemValue.MyGateway;
            itemValue.IpAutoStartIP = _itemValue.IpAutoStartIP;
            itemValue.ReworkReStart = _itemValue.ReworkReStart;
            itemValue.ReworkFirmPath = _itemValue.ReworkFirmPath;
            itemValue.ReworkFirmFilePath = _itemValue.ReworkFirmFilePath;
            itemValue.ReworkIsFirmDirect = _itemValue.ReworkIsFirmDirect;

            // The log folder is OutputDirPath/WorkLog/ followed by today's local date written as
            // eight digits, year, month, day. All runs on the same day therefore share one folder.
            string outputLogDirPath = Path.Combine(this.OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));

            ReworkWizardModel model = new ReworkWizardModel();
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            // The options are passed as _optionData.Clone() rather than as the live _optionData
            // object.
            model.InitializeReworkWizardModel(_tmpDevDataDic, _optionData.Clone(), itemValue, _objCgiCreate, outputLogDirPath);
            return model;
        }

        /// <summary>
        /// Builds rework targets from _tmpDevDataDic. Only records with ModelType equal to 1 are
        /// taken, and no error or authentication filter is applied.
        /// </summary>
        public List<TargetDeviceInfo> MakeTargetDeviceListForRework()
        {
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();

            foreach (int key in _tmpDevDataDic.Keys)
            {
                DevSettingData devData = _tmpDevDataDic[key];
                if (devData.ModelType == 1)
                {
                    devList.Add(MakeTargetDeviceInfo(devData));
                }
            }
            return devList;
        }

        /// <summary>
        /// Returns target infos for the devices in _dispDevIDList that pass the enabled filters. A
        /// device is dropped for DuplError, for AutoOffError, or for NoUserList authentication,
        /// depending on which flags are set.
        /// </summary>
        public List<TargetDeviceInfo> MakeTargetDeviceList(bool isModelCheck = true, bool isNoUserCheck = true, bool isIPOverlapCheck = true)
        {
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();
            object obj = new object();

            // _dispDevIDList is filled by ReflectDevListStatus, so this list reflects the grid
            // state as of the last call to that method.
            foreach (int devID in _dispDevIDList)
            {
                if (DevDataDic.ContainsKey(devID))
                {
                    DevSettingData devData = DevDataDic[devID];

                    // IP重複エラーチェック
                    if (isIPOverlapCheck && devData.DeviceError == Define.DeviceError.DuplError)
                    {
                        continue;
                    }

                    // モデルチェック
                    if (isModelCheck && devData.DeviceError == Define.DeviceError.AutoOffError)
                    {
                        continue;
                    }

                    // 認証エラー（未認証）
                    if (isNoUserCheck && devData.UserAuthState == Define.UserAuthState.NoUserList)
                    {
                        continue;
                    }

                    // The DEF_SET_OBJECT flag is read again from the setting data, so only devices
                    // whose stored check flag is true are returned. The cast assumes the stored
                    // value is a bool.
                    devData.GetItemValue(DevSettingData.DeviceProperty.DEF_SET_OBJECT, ref obj);
                    if ((bool)obj)
                    {
                        TargetDeviceInfo devInfo = MakeTargetDeviceInfo(devData);
                        devList.Add(devInfo);
                    }
                }
            }
            return devList;
        }


        /// <summary>
        /// Same three filters as MakeTargetDeviceList, but applied to every record in
        /// _tmpDevDataDic, with no check flag and no _dispDevIDList involved.
        /// </summary>
        public List<TargetDeviceInfo> MakeTargetDeviceListForTmp(bool isModelCheck = true, bool isNoUserCheck = true, bool isIPOverlapCheck = true)
        {
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();

            foreach (int key in _tmpDevDataDic.Keys)
            {
                DevSettingData devData = _tmpDevDataDic[key];

                // IP重複エラーチェック
                if (isIPOverlapCheck && devData.DeviceError == Define.DeviceError.DuplError)
                {
                    continue;
                }

                // モデルチェック
                if (isModelCheck && devData.DeviceError == Define.DeviceError.AutoOffError)
                {
                    continue;
                }

                // 認証エラー（未認証）
                if (isNoUserCheck && devData.UserAuthState == Define.UserAuthState.NoUserList)
                {
                    continue;
                }
                // Order follows the enumeration order of _tmpDevDataDic's keys.
                devList.Add(MakeTargetDeviceInfo(devData));
            }
            return devList;


        }

        /// <summary>
        /// 最新データを取得する関数
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        public List<TargetDeviceInfo> MakeTargetDeviceList(List<int> idList)
        {
            // Rebuilds infos from the current DevDataDic contents for the given IDs, keeping each
            // caller ID as it was given.
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();

            foreach (int id in idList)
            {
                int key = id;
                // IDs of 10000 or more are reduced modulo 10000 to find the record. For example,
                // 10003 reads DevDataDic[3], while 3 reads the same record directly.
                if (id >= 10000) { key = id % 10000; }
                // Unlike the other builders, this does not check the key first. An ID with no
                // record makes the indexer throw KeyNotFoundException.
                DevSettingData devData = DevDataDic[key];
                TargetDeviceInfo devInfo = MakeTargetDeviceInfo(devData);
                // The original ID, for example 10003, replaces the INNER_INDEX value that
                // MakeTargetDeviceInfo set, so callers can still tell the two entries apart.
                devInfo.Id = id;

                devList.Add(devInfo);
            }
            return devList;
        }




        /// <summary>
        /// Copies one setting record into a new TargetDeviceInfo. Most string properties are set
        /// only when the stored value is non-empty, so an empty value leaves the TargetDeviceInfo
        /// default in place.
        /// </summary>
        private TargetDeviceInfo MakeTargetDeviceInfo(DevSettingData devData)
        {
            TargetDeviceInfo devInfo = new TargetDeviceInfo();
            // One obj variable is reused for every GetItemValue call below. Each read depends on
            // GetItemValue assigning it again.
            object obj = new object();

            devData.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                // The IP text is turned into bytes by ConvertIp, so the IPAddress is IPv4 or IPv6
                // depending on how many bytes that returns.
                IPAddress ipAddr = new IPAddress(ConvertIp.ToByteArray(obj.ToString()));
                devInfo.IpAddress = ipAddr;
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.MacAddr = ConvertMAC.ToByteArry(obj.ToString());
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.MACHINE_NAME, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.ModelName = obj.ToString();
            }
            devInfo.ModelNo = devData.ModelNo;
            devInfo.DevType = devData.ModelType;

            devData.GetItemValue(DevSettingData.DeviceProperty.HTTP_PORT_NO, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                // int.Parse throws FormatException if the stored port text is non-empty but not a
                // number.
                devInfo.HttpPort = int.Parse(obj.ToString());
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.UserName, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.UserName = obj.ToString();
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.PASSWORD, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.Password = obj.ToString();
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.FIRM_VERSION_MAIN, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.Version = obj.ToString();
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.SERIAL_NO, ref obj);
            if (!string.IsNullOrEmpty((string)obj))
            {
                devInfo.SerialNo = obj.ToString();
            }

            devData.GetItemValue(DevSettingData.DeviceProperty.INNER_INDEX, ref obj);
            // The stored INNER_INDEX must be a boxed int. It becomes the Id that the other methods
            // use as the dictionary key.
            devInfo.Id = (int)obj;
            devInfo.Https = devData.HttpsState;
            devInfo.FailOverState = devData.FailOverState;							// カメラ-Homebridge 対応追加
            devInfo.FirmVerUpWaitTime = devData.FirmVerUpWaitTimeInternal;			// カメラ-Homebridge 対応追加
            devInfo.FirmVerUpType = devData.FirmUploadType;							// カメラ-Homebridge 対応追加
            if (devData.InfoIpAddress != null)	// カメラ-Homebridge 対応追加
            {
                devInfo.IntegrateModel = devData.InfoIpAddress.IntegrateModel;
            }
            // A null option falls back to a fixed port. For example, a null FTPPortNo gives 21 and
            // a null TelNetPortNo gives 23.
            devInfo.FtpPort = (this.OptionData.FTPPortNo == null) ? 21 : (int)this.OptionData.FTPPortNo;
            devInfo.TelnetPort = (this.OptionData.TelNetPortNo == null) ? 23 : (int)this.OptionData.TelNetPortNo;
            devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.none;
            //カメラが通常port使用の場合

            if (devInfo.Https == false)
            {
                // Without HTTPS the HTTPS port comes from the shared _itemValue.RecPortHttps. With
                // HTTPS the device's own HTTP port is reused, so a device on 443 gets RecHttpsPort
                // 443.
                devInfo.RecHttpsPort = _itemValue.RecPortHttps;
            }
            else
            {
                devInfo.RecHttpsPort = devInfo.HttpPort;
            }

            // 中国仕様 HTTPS無効
            if (SharedInstance.CountryDestinationType == CountryDestinationTypes.ch &&
                _itemValue.CountryIsCh == true)
            {
                // The China override runs last and forces 0 whichever of the two branches above
                // was taken. Both the destination type and CountryIsCh have to be true for it to
                // apply.
                devInfo.RecHttpsPort = 0;
            }

            devInfo.DispFirmVerDetails = _itemValue.DispFirmVerDetails;

            devData.GetItemValue(DevSettingData.DeviceProperty.NOTICE_MESSAGE_FLAG, ref obj);
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                // Only a stored value equal to 1 gives true. Any other number gives false, and an
                // empty value leaves the default unchanged.
                devInfo.CheckBoxNotify = Convert.ToInt32(obj) == 1 ? true : false;
            }
            devData.GetItemValue(DevSettingData.DeviceProperty.TUMBNAIL_DATA_FLAG, ref obj);
            if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
            {
                devInfo.CheckBoxThumbnail = Convert.ToInt32(obj) == 1 ? true : false;
            }
            return devInfo;
        }

        /// <summary>
        /// Writes device-reported info back into the stored record for devInfo.Id. The record may
        /// be swapped for one of a new model type first. Nothing happens when neither dictionary
        /// has the ID.
        /// </summary>
        private void DeviceInfoToDevSettingData(TargetDeviceInfo devInfo)
        {
            DevSettingData devData = null;
            // _tmpDevDataDic is checked first, so an ID present in both dictionaries is updated
            // only in the temporary set.
            if (_tmpDevDataDic.ContainsKey(devInfo.Id))
            {
                devData = _tmpDevDataDic[devInfo.Id];
            }
            else if (DevDataDic.ContainsKey(devInfo.Id))
            {
                devData = DevDataDic[devInfo.Id];
            }

            if (devData == null)
            {
                return;
            }

            object obj = null;

            devData.GetItemValue(DevSettingData.DeviceProperty.MACHINE_NAME, ref obj);
            // The name stored for the record, converted by _objDeviceModel and followed by
            // devInfo.Suffix, is mapped to a model number. A null stored name is passed to
            // ChangeModelName as it is.
            string modelName = _objDeviceModel.ChangeModelName((string)obj) + devInfo.Suffix;
            int devType = -1;
            int modelNo = -1;
            TargetDeviceInfo.ChangeModelNo(modelName, ref devType, ref modelNo);

            // The record is replaced when the type differs, or when both the stored and the
            // name-derived model numbers differ from devInfo's. For example, stored 5, derived 5
            // and reported 7 replaces the record, while stored 5, derived 7 and reported 7 keeps
            // it.
            if ((devData.ModelNo != devInfo.ModelNo && modelNo != devInfo.ModelNo) || devData.ModelType != devInfo.DevType)
            {
                // モデルNoが異なる時、選択したモデルに対応した情報を取得してから更新する
                DevSettingData devDataNew = DevSettingDataInstanceCreate(devInfo.DevType, devInfo.ModelNo, "");
                // The new record is created for the reported type and model, and
                // MininumCopyDevSettingData then fills it from the old record.
                MininumCopyDevSettingData(ref devDataNew, devData);

                if (_tmpDevDataDic.ContainsKey(devInfo.Id))
                {
                    // Remove followed by Add puts the new record under the same key in whichever
                    // dictionary held the old one, so the ID does not change.
                    _tmpDevDataDic.Remove(devInfo.Id);
                    _tmpDevDataDic.Add(devInfo.Id, devDataNew);
                }
                else if (DevDataDic.ContainsKey(devInfo.Id))
                {
                    DevDataDic.Remove(devInfo.Id);
                    DevDataDic.Add(devInfo.Id, devDataNew);
                }

                devData = devDataNew;
            }

            // MAC and serial are written only when reported. Version and machine name are always
            // written, even when they are null or empty.
            if (devInfo.MacAddr != null)
            {
                devData.SetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, ConvertMAC.ToString(devInfo.MacAddr, "-"));
            }
            devData.SetItemValue(DevSettingData.DeviceProperty.FIRM_VERSION_MAIN, devInfo.Version);
            if (!string.IsNullOrEmpty(devInfo.SerialNo))
            {
                devData.SetItemValue(DevSettingData.DeviceProperty.SERIAL_NO, devInfo.SerialNo);
            }
            devData.SetItemValue(DevSettingData.DeviceProperty.MACHINE_NAME, devInfo.ModelName);
            devData.FailOverState = devInfo.FailOverState;              // カメラ-Homebridge 対応追加
        }


        /// <summary>
        /// Looks up the DevDataDic record for a discovered device, first by MAC and then by IP. It
        /// returns true and sets devData on a match, and returns false with devData unchanged
        /// otherwise.
        /// </summary>
        private bool FindDeviceData(string macAddr, string ipAddr, int devType, ref DevSettingData devData)
        {
            object obj_id = null;
            object obj_mac = null;
            object obj_ip = null;

            // The MAC pass runs only when a MAC was given. A second value is built from
            // ConvertMAC.Add(mac, 1), and for cameras a match on either value is accepted.
            if (macAddr.Length > 0)
            {
                //2台使用モデル対策，機体MACから+1したMACを生成する(基本VMAのみだが，カメラの場合も考えて対策)
                string convertMac1 = ConvertMAC.ToString(ConvertMAC.Add(ConvertMAC.ToByteArry(macAddr), 1), "-");

                foreach (var dd in DevDataDic)
                {

                    dd.Value.GetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, ref obj_mac);
                    if (obj_mac != null)
                    {
                        // The first record in enumeration order whose stored MAC compares equal
                        // wins, so a duplicate MAC resolves to whichever record is enumerated
                        // first.
                        if (macAddr.CompareTo((string)obj_mac) == 0)
                        {
                            devData = dd.Value;
                            return true;
                        }
                        // カメラの場合で生成したMACと一致している場合
                        else if (devType == TargetDeviceInfo.DEVICE_TYPE_CAMERA &&
                            convertMac1.CompareTo((string)obj_mac) == 0)
                        {
                            devData = dd.Value;
                            return true;
                        }
                    }
                }
            }
            //MAC検索で該当が存在しない場合はIPで検索
            foreach (var dd in DevDataDic)
            {
                // The IP pass runs when no MAC was given or when the MAC pass found nothing. Only
                // records with the same IP text are considered.
                dd.Value.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref obj_ip);
                if (obj_ip != null)
                {
                    // IPが一緒
                    if (ipAddr == (string)obj_ip)
                    {
                        dd.Value.GetItemValue(DevSettingData.DeviceProperty.MAC_ADDAR, ref obj_mac);
                        //MAC欄が空欄の時は空欄で存在しないIDの機体を登録とする
                        if (string.IsNullOrEmpty((string)obj_mac))
                        {
                            dd.Value.GetItemValue(DevSettingData.DeviceProperty.INNER_INDEX, ref obj_id);
                            // A record whose INNER_INDEX is already a key in _tmpDevDataDic is
                            // passed over. A second discovery therefore does not claim a record
                            // that was already taken.
                            if (_tmpDevDataDic.ContainsKey((int)obj_id)) { continue; }

                            devData = dd.Value;
                            return true;
                        }
                        //MAC欄が空欄以外の場合
                        else
                        {
                            //TCP(MAC無し)で取得した場合は、同じIPの機体に登録する
                            if (macAddr.Length <= 0)
                            {
                                // A record that already has a MAC is matched by IP only when the
                                // caller had no MAC. A caller with a MAC that differs from the
                                // stored one falls through.
                                dd.Value.GetItemValue(DevSettingData.DeviceProperty.INNER_INDEX, ref obj_id);
                                if (_tmpDevDataDic.ContainsKey((int)obj_id)) { continue; }

                                devData = dd.Value;
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when no record qualified. The caller then treats the device as new.
            return false;
        }


        /// <summary>
        ///デバイスのチェックON/OFFを反映
        /// </summary>
        public bool ReflectDevListStatus(DataTable dt, string filterStr, List<int> filterIDList, bool bUpdateNotice = false)
        {
            // _dispDevIDList is replaced on every call. A null table therefore leaves it empty and
            // returns false.
            _dispDevIDList = new List<int>();

            bool bisCheckExist = false;
            List<int> checkIdList = new List<int>();

            if (dt == null)
            {
                return bisCheckExist;
            }

            // デバイスのチェックON/OFFを反映
            foreach (DataRow dr in dt.Rows)
            {
                // Each row must contain the Index, Check, NotifyAllow and ThumbnailAllow columns.
                // Index and Check must hold int and bool values, or the casts throw.
                int id = (int)dr[Define.DataGridColumnName.Index];
                bool isCheck = (bool)dr[Define.DataGridColumnName.Check];
                bool isNotifyAllow = Convert.ToBoolean(dr[Define.DataGridColumnName.NotifyAllow]);
                bool isThumbnailAllow = Convert.ToBoolean(dr[Define.DataGridColumnName.ThumbnailAllow]);

                if (DevDataDic.ContainsKey(id))
                {
                    DevSettingData devData = DevDataDic[id];
                    // The check mark is saved into the record itself, and MakeTargetDeviceList
                    // reads it back later through DEF_SET_OBJECT.
                    devData.SetItemValue(DevSettingData.DeviceProperty.DEF_SET_OBJECT, isCheck);

                    // プッシュ通知対象フラグおよびサムネイル使用可フラグ 1がtrue 0がfalse
                    if (bUpdateNotice)
                    {
                        // The flags are stored as the strings "1" or "0", matching the parse in
                        // MakeTargetDeviceInfo. They are written only when bUpdateNotice is true.
                        devData.SetItemValueFlag(DevSettingData.DeviceProperty.NOTICE_MESSAGE_FLAG, isNotifyAllow ? "1" : "0");
                        devData.SetItemValueFlag(DevSettingData.DeviceProperty.TUMBNAIL_DATA_FLAG, isThumbnailAllow ? "1" : "0");
                    }

                    if (isCheck)
                    {
                        checkIdList.Add(id);
                        bisCheckExist = true;
                    }
                }
            }

            // Without a filter string every checked ID is kept. With a filter, only checked IDs
            // also in filterIDList are kept, so checked {1,3,5} and filter {3,4} give {3}.
            if (filterStr.Length == 0)
            {
                _dispDevIDList.AddRange(checkIdList.ToArray());
            }
            else
            {
                foreach (int id in checkIdList)
                {
                    if (filterIDList.IndexOf(id) >= 0)
                    {
                        _dispDevIDList.Add(id);
                    }
                }
            }
            // The result is true if any known row was checked, even when the filter removed every
            // checked ID from _dispDevIDList.
            return bisCheckExist;

        }

        /// <summary>
        /// Counts device-list rows whose Message column holds non-empty text. For example, messages
        /// of "", "a" and "b" give 2.
        /// </summary>
        public int DeviceListErrDataCheck(List<ViewItemData> itemDataList)
        {
            int errCnt = 0;

            DataTable dt = new DataTable();
            // If several items carry DEVICE_LIST, the last one's table is used. If none do, the
            // empty table yields 0.
            foreach (ViewItemData itemData in itemDataList)
            {
                if (itemData.ItemID == (int)Define.ORDER_ID.DEVICE_LIST)
                {
                    dt = (DataTable)itemData.Value;
                }
            }

            foreach (DataRow row in dt.Rows)
            {
                if (row.Table.Columns.Contains(Define.DataGridColumnName.Message) == true
                    && row[Define.DataGridColumnName.Message].ToString().Length > 0)
                {
                    errCnt++;
                }

            }
            return errCnt;
        }


        /// <summary>
        /// 表示している一覧から対象の機器を削除する
        /// </summary>
        public void DeleteDeviceData()
        {
            // Deletes only the IDs in _dispDevIDList, meaning the rows that were checked and
            // visible at the last ReflectDevListStatus call, from the records, thumbnails and both
            // IP indexes.
            foreach (int devID in _dispDevIDList)
            {
                DevDataDic.Remove(devID);
                _thumbnailDataList.Remove(devID);
                _ipDuplicateMgr.DeleteIPData(devID);
                _ipDuplicateMgr.DeleteIPPCPprtData(devID);
            }

        }

        /// <summary>
        /// Clears the records, thumbnails, IP indexes and both temporary dictionaries.
        /// </summary>
        public void DeleteAllDeviceData()
        {
            DevDataDic.Clear();
            _thumbnailDataList.Clear();
            _ipDuplicateMgr.Clear();
            DeleteAllTmpDevData();
        }

        public void DeleteAllTmpDevData()
        {
            _tmpDevDataDic.Clear();
            _tmp2DevDataDic.Clear();
        }

        /// <summary>
        /// Stops at the first record whose CheckChangeItem reports a change, so an empty DevDataDic
        /// returns false.
        /// </summary>
        public bool IsChangeDevSettingData()
        {
            foreach (int key in DevDataDic.Keys)
            {
                if (DevDataDic[key].CheckChangeItem())
                {
                    return true;
                }
            }
            return false;
        }

        public void ReMakeIPDupliData()
        {
            // The manager is cleared first, so after this loop it holds exactly the IP,
            // PROXY_STRING and IP-plus-HTTP-port entries of the records now in DevDataDic.
            _ipDuplicateMgr.Clear();
            foreach (int key in DevDataDic.Keys)
            {
                DevSettingData devData = DevDataDic[key];
                object ipAddr = null;
                object pcP = null;
                devData.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref ipAddr);
                _ipDuplicateMgr.AddIPData((string)ipAddr, key);

                devData.GetItemValue(DevSettingData.DeviceProperty.PROXY_STRING, ref pcP);
                _ipDuplicateMgr.AddIPPCPprtData((string)pcP, key);

                object httpQ = null;
                // IP is read again before the IP-plus-port entry, so this pair uses the same IP
                // value that AddIPData received.
                devData.GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref ipAddr);
                devData.GetItemValue(DevSettingData.DeviceProperty.HTTP_PORT_NO, ref httpQ);
                _ipDuplicateMgr.AddIpAndPortData((string)ipAddr, (string)httpQ, key);
            }

        }

        /// <summary>
        /// Sets or clears DuplError on each record in DevDataDic, or in _tmpDevDataDic when isTmp
        /// is true, by querying the same _ipDuplicateMgr either way.
        /// </summary>
        public void SetIPDupli(bool isTmp = false)
        {
            Dictionary<int, DevSettingData> dataList = DevDataDic;
            if (isTmp)
            {
                dataList = _tmpDevDataDic;
            }
            foreach (int key in dataList.Keys)
            {
                object ipAddr = null;
                object httpPort = null;
                dataList[key].GetItemValue(DevSettingData.DeviceProperty.IP_ADDAR, ref ipAddr);
                dataList[key].GetItemValue(DevSettingData.DeviceProperty.HTTP_PORT_NO, ref httpPort);
                // IsPortCheck picks the rule. When false, a shared IP alone is a duplicate. When
                // true, only the same IP with the same HTTP port counts.
                if (IsPortCheck == false && _ipDuplicateMgr.IsIPDupliData((string)ipAddr))
                {
                    dataList[key].DeviceError = Define.DeviceError.DuplError;
                }
                else if (IsPortCheck && _ipDuplicateMgr.IsIpAndPortDupliData((string)ipAddr, (string)httpPort))
                {
                    dataList[key].DeviceError = Define.DeviceError.DuplError;
                }
                // 重複がなくなれば、エラー状態は解除する
                else if (dataList[key].DeviceError == Define.DeviceError.DuplError)
                {
                    // Only DuplError is cleared here. Other errors such as AutoOffError stay as
                    // they were.
                    dataList[key].DeviceError = Define.DeviceError.NoError;
                }
                // 本来はここでGridのdataに反映させる処理が適切だが
                // 機器追加時に使用した本関数との兼ね合いから下記追加(旧処理参考)
                SetDevDataState(dataList[key]);
            }
        }

        /// <summary>
        /// 旧処理参考
        /// MainWindow.xaml.csのモデル機種識別処理機能を一部MainModelに移動+改定
        /// </summary>
        /// <param name="modelName"></param>
        /// <param name="devType"></param>
        /// <param name="modelNo"></param>
        /// <returns></returns>
        public DevSettingData ModelIdentify(string modelName, ref int devType, ref int modelNo)
        {
            // A non-empty name is resolved by ChangeModelNo. If that leaves devType or modelNo
            // untouched, the caller's values passed in by ref are kept.
            if (modelName.Length > 0)
            {
                TargetDeviceInfo.ChangeModelNo(modelName, ref devType, ref modelNo);
            }
            else
            {
                // An empty name falls back to the MODEL_NO_331 recorder model, so a record is
                // still created.
                modelNo = Constants.MODEL_NO_331;
                devType = Define.DEV_RECORDER;
            }

            DevSettingData ret = DevSettingDataInstanceCreate(devType, modelNo, "");
            if (modelName.Length == 0)
            {
                // Records made from an empty name are marked AUTH_NG and AutoOffError, so the
                // isModelCheck filter in the list builders leaves them out.
                ret.SetItemValue(DevSettingData.DeviceProperty.AUTH_STATE, Define.AUTH_NG);
                ret.DeviceError = Define.DeviceError.AutoOffError;
            }
            return ret;
        }


    }
}
