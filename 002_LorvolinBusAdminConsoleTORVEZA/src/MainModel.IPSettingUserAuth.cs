/*
 * Runs the console's IP address setting and initial credential steps on top of MainModel's shared
 * state. Setting screens read and write the auto-setting values in _itemValue.
 * SetIPSetTargetDataToTmp first rebuilds _tmpDevDataDic from DevDataDic, so it must run before the
 * grid, model and send methods that read that dictionary. ReflectIPSetting then drops entries from
 * it and applies grid edits, and MakeIPChangeTargetDeviceList turns what is left into send
 * targets. IpSendCompletedWork handles each finished device, writing successes back into
 * DevDataDic and _ipDuplicateMgr. IsDoneAllDevIpAddrChanging reports when every pending entry
 * carries a true SentFlag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Windows;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;




namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    // このクラスはModelを担うクラスになります。
    // ビジネスロジックを記載
    public partial class MainModel
    {
        #region ビューに渡す用のデータを取得する

        /// <summary>
        /// iPアドレス登録画面で入力しているデータのItemDataリストを取得します。
        /// </summary>
        /// <returns>IPアドレス登録画面で入力しているデータのリスト</returns>
        public List<ViewItemData> GetItemData_IpSetting()
        {
            // Builds one entry per field, each pairing a Define.ItemKey ID with the value
            // currently held in _itemValue or the option data.
            List<ViewItemData> inputData = new List<ViewItemData>();

            ViewItemData tmpData;

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_STARTIP;
            // The start IP is held as an integer and turned into text here. SetItemData_IpSetting
            // turns it back with ConvertIp.ToInt, so the two methods round-trip this value.
            tmpData.Value = ConvertIp.ToString(_itemValue.IpAutoStartIP);
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_SORTID;
            // The sort ID and both port values are passed out as stored. SetItemData_IpSetting
            // reads them back with an (int) unboxing cast, so the view must return boxed int
            // values or that cast throws InvalidCastException.
            tmpData.Value = _itemValue.IpAutoSortID;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_HTTP;
            tmpData.Value = _itemValue.IpAutoHttp;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_HTTPS;
            tmpData.Value = _itemValue.IpAutoHttps;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_ADR;
            tmpData.Value = _itemValue.IpAutoSubNet;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IPAUTO_GATEWAY;
            tmpData.Value = _itemValue.IpAutoGateway;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            // The settable range, the HTTP-only flag, the action mode and the firmware path are
            // output only. SetItemData_IpSetting has no case for these keys, so edits to them on
            // the screen never reach _itemValue.
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IP_MIN;
            tmpData.Value = _itemValue.IPSettableMin;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IP_MAX;
            tmpData.Value = _itemValue.IPSettableMax;
            inputData.Add(tmpData);
            
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_ISHTTPONLY;
            tmpData.Value = _itemValue.IsHttpOnly;
            inputData.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_ACTION_MODE;
            // ActionMode is a nullable int, and a null compared with 0 is false. Only an exact 0
            // gives false here. For example, 0 gives false, 2 gives true, and null also gives
            // true.
            int? tmpActionMode = this.OptionData.ActionMode;
            if ( tmpActionMode == 0 )
            {
                tmpData.Value = false;
            }
            else
            {
                tmpData.Value = true;
            }
            inputData.Add(tmpData);

            string strIniFile = string.Empty;
            // An empty path falls back to macIpSample.csv in the Manual folder under
            // AcCommon.SharedInstance.DataPath. The stored MacIpSettingFirmPath is not changed by
            // this fallback.
            if(_itemValue.MacIpSettingFirmPath.Length>0){
                strIniFile = _itemValue.MacIpSettingFirmPath;
            }else{
                strIniFile = Path.Combine(AcCommon.SharedInstance.DataPath, "Manual\\macIpSample.csv");
            }


            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_FIRM_PATH;
            tmpData.Value = strIniFile;
            inputData.Add(tmpData);

            return inputData;
        }

        /// <summary>
        /// iPアドレス登録画面に設定する情報を登録します。
        /// </summary>
        /// <param name="itemDataList">IPアドレス登録画面で入力しているデータのリスト</param>
        public void SetItemData_IpSetting(List<ViewItemData> itemDataList)
        {
            // 入力値を登録
            foreach (ViewItemData item in itemDataList)
            {
                // Only the six keys below are stored. Any other ItemID in the list is skipped
                // without error. Subnet and gateway go through ToString, so any non-null value is
                // accepted. The start IP needs a string, and the sort ID and ports need boxed
                // ints.
                switch (item.ItemID)
                {
                    case Define.ItemKey.IP_ADDR_IPAUTO_STARTIP:    // 開始IP
                        _itemValue.IpAutoStartIP = ConvertIp.ToInt((string)item.Value);
                        break;

                    case Define.ItemKey.IP_ADDR_IPAUTO_SORTID:    // カメラ並び順
                        _itemValue.IpAutoSortID = (int)item.Value;
                        break;

                    case Define.ItemKey.IP_ADDR_IPAUTO_HTTP:    // HTTPポート
                        _itemValue.IpAutoHttp = (int)item.Value;
                        break;

                    case Define.ItemKey.IP_ADDR_IPAUTO_HTTPS:    // HTTPSポート
                        _itemValue.IpAutoHttps = (int)item.Value;
                        break;

                    case Define.ItemKey.IP_ADDR_IPAUTO_ADR:    // サブネットマスク
                        _itemValue.IpAutoSubNet = item.Value.ToString();
                        break;

                    case Define.ItemKey.IP_ADDR_IPAUTO_GATEWAY:    // ゲートウェイ
                        _itemValue.IpAutoGateway = item.Value.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// iPアドレス設定確認画面で表示するデータのリストを取得します。
        /// </summary>
        /// <returns>iPアドレス設定確認画面のデータグリッドに登録するリスト</returns>
        public List<ViewItemData> GetItemData_IpSettingAutoConfirm()
        {
            // The grid is built from _tmpDevDataDic, so it only shows the devices kept by
            // SetIPSetTargetDataToTmp and ReflectIPSetting.
            List<ViewItemData> dataList = new List<ViewItemData>();
            ViewItemData tmpData;
            List<int> useItems = new List<int>();
            // Debug.Assert only checks in debug builds. In a release build a null controller is
            // passed straight on to MakeDgData.
            Debug.Assert(_objItemWordCtrl != null);

            useItems.Add(333);
            useItems.Add(335);
            useItems.Add(339);
            useItems.Add(368);
            useItems.Add(342);
            useItems.Add(378);
            useItems.Add(343);
            useItems.Add(359);
            useItems.Add(360);
            useItems.Add(341);
            useItems.Add(365);
            useItems.Add(344);
            useItems.Add(346);
            // The HTTP column ID comes from GetColIDHTTP instead of a fixed number like the other
            // entries.
            useItems.Add(GetColIDHTTP());                                       // ポート番号
            useItems.Add(348);
            useItems.Add(350);
            useItems.Add(363);

            // データグリッド用データの作成
            DGDataManager dgUtil = new DGDataManager();
            // MakeDgData fills dataList through the ref parameter. The message and extra entries
            // are appended after the grid data.
            dgUtil.MakeDgData(_objItemWordCtrl, useItems, _tmpDevDataDic, ref dataList, false);

            // データグリッドの最終列に表示する、カメラ有無に関するメッセージを追加
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_LAST_COLUMN_WORD;
            tmpData.Value = GetWord(13070002);
            dataList.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = 10205;
            tmpData.Value = 13070021;
            dataList.Add(tmpData);

            return dataList;
        }

        /// <summary>
        /// iPアドレス設定画面編集画面で表示するデータのリストを取得します。
        /// </summary>
        /// <returns>iPアドレス設定詳細画面のデータグリッドに登録するリスト</returns>
        public List<ViewItemData> GetItemData_IpSettingEditView()
        {
            // Uses the same column list as the confirm screen plus four more IDs. It also adds the
            // objects the edit screen needs: the item controller, the duplicate manager, the PC
            // address, button visibility and the HTTP-only flag.
            List<ViewItemData> dataList = new List<ViewItemData>();
            ViewItemData tmpData;
            List<int> useItems = new List<int>();
            Debug.Assert(_objItemWordCtrl != null);

            useItems.Add(333);
            useItems.Add(335);
            useItems.Add(339);
            useItems.Add(368);
            useItems.Add(342);
            useItems.Add(378);
            useItems.Add(343);
            useItems.Add(359);
            useItems.Add(360);
            useItems.Add(341);
            useItems.Add(365);
            useItems.Add(344);
            useItems.Add(346);
            useItems.Add(GetColIDHTTP());                                       // ポート番号
            useItems.Add(348);
            useItems.Add(350);
            useItems.Add(363);
            useItems.Add(372);
            useItems.Add(373);
            useItems.Add(374);
            useItems.Add(375);

            // データグリッド用データの作成
            DGDataManager dgUtil = new DGDataManager();
            dgUtil.MakeDgData(_objItemWordCtrl, useItems, _tmpDevDataDic, ref dataList, false);

            // データグリッドの最終列に表示する、カメラ有無に関するメッセージを追加
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_LAST_COLUMN_WORD;
            tmpData.Value = GetWord(13070002);
            dataList.Add(tmpData);

            // 項目用コントローラを設定
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_ITEM_CTRL;
            tmpData.Value = _objItemWordCtrl;
            dataList.Add(tmpData);

            // IP重複マネージャを設定
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_IP_REPEAT;
            // The view receives the result of Clone() rather than _ipDuplicateMgr itself. The
            // model's own manager gains entries only in IpSendCompletedWork, after a device
            // reports success.
            tmpData.Value = _ipDuplicateMgr.Clone();
            dataList.Add(tmpData);

            // ローカル端末の情報を設定
            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_PC_INFORMATION;
            tmpData.Value = _itemValue.MyIPAddr;
            dataList.Add(tmpData);

            // ボタンの表示があるか無いか
            tmpData = new ViewItemData();
            // ItemID 10215 controls button visibility. This screen sends Visible, while
            // GetItemData_AdminInitialSetView sends Collapsed under the same ID.
            tmpData.ItemID = 10215;
            tmpData.Value = Visibility.Visible;
            dataList.Add(tmpData);

            tmpData = new ViewItemData();
            tmpData.ItemID = Define.ItemKey.IP_ADDR_ISHTTPONLY;
            tmpData.Value = _itemValue.IsHttpOnly;
            dataList.Add(tmpData);

            return dataList;
        }

        #endregion

        /// <summary>
        /// IPアドレス自動設定画面で接続確定した 台数にIPアドレスを設定しましす
        /// </summary>
        /// <returns></returns>
        public IPAddrAutoSetModel MakeIPAddrAutoSetModel()
        {
            // Combines the devices in _tmpDevDataDic with the auto-setting values from _itemValue
            // and the local PC's address, subnet and gateway. Call SetIPSetTargetDataToTmp first
            // so the dictionary holds the intended devices.
            IPAddrAutoSetModel tmpModel = new IPAddrAutoSetModel();

            tmpModel.InitializeIPAddrAutoSet(_tmpDevDataDic,
                _itemValue.IpAutoStartIP,
                _itemValue.IpAutoSortID,
                _itemValue.IpAutoHttp,
                _itemValue.IpAutoHttps,
                _itemValue.MyIPAddr,
                _itemValue.MySubnet,
                _itemValue.MyGateway);
            return tmpModel;
        }

        /// <summary>
        /// IPアドレス設定実行画面
        /// </summary>
        /// <param name="devList">有効な機器の一覧</param>
        /// <param name="cancelTokenSrc">キャンセルトークン</param>
        /// <returns>IPアドレスモデル</returns>
        public IPAddrSettingModel MakeIPAddrSettingModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // The NIC number goes to the constructor. devList names the devices to run, while
            // _tmpDevDataDic and the detect time are supplied by the second initializer.
            IPAddrSettingModel tmpModel = new IPAddrSettingModel(OptionData.NicNumber);
            tmpModel.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            tmpModel.InitializeIPAddrSettingModel(_tmpDevDataDic, OptionData.DetectTime);
            return tmpModel;
        }

        /// <summary>
        /// IPアドレス設定送信、第一段階で、設定を送信する機器一覧を作る。
        /// </summary>
        /// <param name="targetIDList">対象機器ID一覧（nullの場合は表示中の全機器のうちチェックありのもの）</param>
        public void SetIPSetTargetDataToTmp(List<int> targetIDList = null)
        {
            // 機器情報にIPアドレス以外の情報があるかどうかは、内部で判断して取っていないものは削除します。
            _tmpDevDataDic = new Dictionary<int, DevSettingData>();

            // 0 設定値をクリア
            List<int> devIDList = new List<int>();

            // リストが無い場合は検索したすべて、リストが存在する場合は指定。
            if (targetIDList == null)
            {
                // With no list, every displayed device ID is a candidate, but only checked ones
                // pass the test below.
                devIDList.AddRange(_dispDevIDList.ToArray());
            }
            else
            {
                // An explicit list is used as given. It is read here but not modified.
                devIDList = targetIDList;
            }

            // 1 データグリッドから機器IDとチェック状態を取り出してきている
            foreach (int id in devIDList)
            {
                // DevDataDic is indexed directly, so an ID missing from it throws
                // KeyNotFoundException.
                DevSettingData dev = DevDataDic[id];
                object tmp = false;

                // 2 チェック状態から機器情報を集めにいく。
                dev.GetItemValue(DevSettingData.DeviceProperty.Check, ref tmp);
                // A caller-supplied list bypasses the check state, so listed devices qualify even
                // if unchecked in the grid.
                if ((bool)tmp || targetIDList != null)
                {
                    object devMode = -1;
                    dev.GetItemValue(DevSettingData.DeviceProperty.DevMode, ref devMode);
                    // Only devices whose DevMode reads 1 go on; any other mode skips the device
                    // entirely.
                    if ((int)devMode != 1)
                    {
                        continue;
                    }

                    int modelType = dev.ModelType;
                    int modelNo = dev.ModelNo;
                    bool isTarget = false;

                    // カメラ
                    if (modelType == 1)
                    {
                        // A camera qualifies only when all three tests hold: its model number is
                        // not 193, IsModelCameraBB is false, and IsModelUniphierS returns
                        // non-zero.
                        if (  modelNo != 193
                           && DeviceInfoBasic.IsModelCameraBB((SystemAdmin.ModelCamera)modelNo) == false
                           && DeviceInfoBasic.IsModelUniphierS((SystemAdmin.ModelCamera)modelNo) != 0
                           )
                        {
                            isTarget = true;
                        }
                    }
                    // NVR
                    else if (modelType == 0)
                    {
                        // A recorder qualifies only when IsModelRecorderIPAddrChangeable approves
                        // its model.
                        isTarget = DeviceInfoBasic.IsModelRecorderIPAddrChangeable((SystemAdmin.ModelRecorder)modelNo);
                    }
                    // UniPhier
                    else if (modelType == 4)
                    {
                        // Type 4 always qualifies. A model type other than 0, 1 or 4 leaves
                        // isTarget false, and the device is dropped.
                        isTarget = true;
                    }

                    if (isTarget)
                    {
                        // 送信データの生成は行わず、
                        // IP Address Setting Model にて行う。
                        dev.SetItemValue(DevSettingData.DeviceProperty.SentFlag, false);

                        // 3 上記より機器情報を再登録 
                        _tmpDevDataDic.Add(id, dev.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// データグリッドの内容を、IPアドレス設定を送信する機器一覧に反映します。
        /// </summary>
        /// <param name="dt">データグリッドのデータ</param>
        /// <param name="filterStr">絞込み文字</param>
        /// <param name="filterIDList">絞込み機器ID一覧</param>
        /// <param name="isRefIPdata">IPアドレス情報を反映するかどうか</param>
        public void ReflectIPSetting(DataTable dt, string filterStr, List<int> filterIDList, bool isRefIPdata)
        {
            // Each grid row is matched to _tmpDevDataDic by its Index column. Rows for devices not
            // in the dictionary are ignored.
            foreach (DataRow row in dt.Rows)
            {
                int id = (int)row[Define.DataGridColumnName.Index];
                if (_tmpDevDataDic.ContainsKey(id) == false)
                {
                    continue;
                }

                // チェックなしのものは送信対象から外す
                bool isChecked = (bool)row[Define.DataGridColumnName.Check];
                if (isChecked == false)
                {
                    // Removing from the dictionary inside this loop is allowed because the loop
                    // walks dt.Rows, not the dictionary.
                    _tmpDevDataDic.Remove(id);
                    continue;
                }

                _tmpDevDataDic[id].SetItemValue(DevSettingData.DeviceProperty.Check, isChecked);

                // 絞込み対象外のものは送信対象から外す
                if (filterStr.Length > 0 && filterIDList.IndexOf(id) < 0)
                {
                    _tmpDevDataDic.Remove(id);
                    continue;
                }

                // When IP data is not reflected, only the selection is updated, and the device
                // stays a target even with nothing changed.
                if (isRefIPdata == false)
                {
                    continue;
                }

                DevSettingData dev = _tmpDevDataDic[id];
                bool isChanged = false;
                InfoIpAddr ipInfo = dev.InfoIpAddress;
                // A device without address info gets a fresh InfoIpAddr. It is attached to the
                // device after all the comparisons.
                if (ipInfo == null)
                {
                    ipInfo = new InfoIpAddr();
                }

                // IP接続方式
                string strValue = (string)row[Define.DataGridColumnName.ConnectMode];
                int connectMode = 0;
                // The grid shows the connect mode as display text. The item controller maps that
                // text back to the numeric mode compared below.
                _objItemWordCtrl.GetItemStringValue(DevSettingData.DeviceProperty.IpMode, strValue, ref connectMode);
                object curValue = null;
                dev.GetItemValue(DevSettingData.DeviceProperty.IpMode, ref curValue);
                if ((int)curValue != connectMode)
                {
                    isChanged = true;
                    // A mode that is not 0 to 3 still sets isChanged, but neither the flag nor
                    // ipInfo is updated. Mode 1 leaves EnablePublic as it was. For example,
                    // switching to mode 0 clears all four flags.
                    switch (connectMode)
                    {
                        case 0:
                            dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpMode, 0);
                            ipInfo.EnablePublic = false;
                            ipInfo.EnableDhcp = false;
                            ipInfo.EnableAutoIp = false;
                            ipInfo.EnableNetWorkModev4 = false;
                            break;

                        case 1:
                            dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpMode, 1);
                            ipInfo.EnableDhcp = true;
                            ipInfo.EnableAutoIp = false;
                            ipInfo.EnableNetWorkModev4 = false;
                            break;

                        case 2:
                            dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpMode, 2);
                            ipInfo.EnablePublic = false;
                            ipInfo.EnableDhcp = true;
                            ipInfo.EnableAutoIp = true;
                            ipInfo.EnableNetWorkModev4 = true;
                            break;

                        case 3:
                            dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpMode, 3);
                            ipInfo.EnablePublic = true;
                            ipInfo.EnableDhcp = true;
                            ipInfo.EnableAutoIp = true;
                            ipInfo.EnableNetWorkModev4 = true;
                            break;
                    }
                }

                // IPアドレス
                strValue = (string)row[Define.DataGridColumnName.IPAddr];
                curValue = null;
                dev.GetItemValue(DevSettingData.DeviceProperty.IpAddr, ref curValue);
                // Each field is compared as text against the device's current value. Only
                // differing fields set the flag and update ipInfo, and unchanged fields keep their
                // old ipInfo values.
                if (strValue != (string)curValue)
                {
                    isChanged = true;
                    dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpAddr, strValue);
                    ipInfo.IpAddr = ConvertIp.ToInt(strValue);
                }

                // サブネットマスク
                strValue = (string)row[Define.DataGridColumnName.SubNet];
                curValue = null;
                dev.GetItemValue(DevSettingData.DeviceProperty.SubNet, ref curValue);
                if (strValue != (string)curValue)
                {
                    isChanged = true;
                    dev.SetItemValueFlag(DevSettingData.DeviceProperty.SubNet, strValue);
                    ipInfo.SubnetIpAddr = ConvertIp.ToInt(strValue);
                }

                // ゲートウエイ
                strValue = (string)row[Define.DataGridColumnName.Gateway];
                curValue = null;
                dev.GetItemValue(DevSettingData.DeviceProperty.GateWay, ref curValue);
                if (strValue != (string)curValue)
                {
                    isChanged = true;
                    dev.SetItemValueFlag(DevSettingData.DeviceProperty.GateWay, strValue);
                    ipInfo.GatewayIpAddr = ConvertIp.ToInt(strValue);
                }

                // ポート番号：HTTP
                strValue = (string)row[Define.DataGridColumnName.Http];
                // int.Parse throws FormatException on non-numeric text. The comparison uses the
                // raw text, so a grid value "080" against a stored "80" counts as changed and
                // stores "80" again.
                int httpPort = int.Parse(strValue);
                curValue = null;
                dev.GetItemValue(DevSettingData.DeviceProperty.PortNoHttp, ref curValue);
                if (strValue != (string)curValue)
                {
                    isChanged = true;
                    dev.SetItemValueFlag(DevSettingData.DeviceProperty.PortNoHttp, httpPort.ToString());
                    ipInfo.HttpPortNo = httpPort;
                }

                // レコーダーのみ
                if (dev.ModelType == 0)
                {
                    // PC録画IP
                    strValue = (string)row[Define.DataGridColumnName.IPAddrPcPort];
                    curValue = null;
                    dev.GetItemValue(DevSettingData.DeviceProperty.IpAddr_Rec_Pc, ref curValue);
                    if (strValue != (string)curValue)
                    {
                        isChanged = true;
                        dev.SetItemValueFlag(DevSettingData.DeviceProperty.IpAddr_Rec_Pc, strValue);
                        ipInfo.IpAddr_Rec_Pc = ConvertIp.ToInt(strValue);
                    }

                    // サブネットマスク
                    strValue = (string)row[Define.DataGridColumnName.SubNetPcPort];
                    curValue = null;
                    dev.GetItemValue(DevSettingData.DeviceProperty.SubNet_Rec_Pc, ref curValue);
                    if (strValue != (string)curValue)
                    {
                        isChanged = true;
                        dev.SetItemValueFlag(DevSettingData.DeviceProperty.SubNet_Rec_Pc, strValue);
                        ipInfo.SubnetIpAddr_Rec_Pc = ConvertIp.ToInt(strValue);
                    }

                    // DNS
                    strValue = (string)row[Define.DataGridColumnName.DNS];
                    int dnsMode = 0;
                    // The DNS column is also display text and is mapped back to a numeric mode
                    // through the item controller.
                    _objItemWordCtrl.GetItemStringValue(DevSettingData.DeviceProperty.DNSMode, strValue, ref dnsMode);
                    curValue = null;
                    dev.GetItemValue(DevSettingData.DeviceProperty.DNSMode, ref curValue);
                    if (dnsMode != (int)curValue)
                    {
                        isChanged = true;
                        dev.SetItemValueFlag(DevSettingData.DeviceProperty.DNSMode, dnsMode);
                        ipInfo.DnsMode = dnsMode;
                    }
                }

                // Assigning back attaches the InfoIpAddr created above for devices that had none.
                dev.InfoIpAddress = ipInfo;

                // 変更が無いものは送信対象から外す
                if (isChanged == false)
                {
                    // With IP data reflected, only devices with at least one differing field stay
                    // send targets.
                    _tmpDevDataDic.Remove(id);
                }
            }
        }

        /// <summary>
        /// IPアドレス設定に必要な情報の機器一覧を生成します。
        /// </summary>
        /// <returns></returns>
        public List<TargetDeviceInfo> MakeIPChangeTargetDeviceList()
        {
            // Returns one TargetDeviceInfo per remaining entry, in the dictionary's enumeration
            // order. An empty dictionary gives an empty list.
            List<TargetDeviceInfo> devList = new List<TargetDeviceInfo>();

            foreach (int id in _tmpDevDataDic.Keys)
            {
                DevSettingData devData = _tmpDevDataDic[id];
                devList.Add(MakeTargetDeviceInfo(devData));
            }
            return devList;
        }

        public void IpSendCompletedWork(TargetDeviceInfo devInfo)
        {
            // Any state other than End is ignored. Devices no longer in _tmpDevDataDic are also
            // ignored.
            if (devInfo.DeviceState == SystemAdmin.eProgressDeviceStates.End)
            {
                // 4　処理完了したデバイス情報を検索して
                if (_tmpDevDataDic.ContainsKey(devInfo.Id) == false)
                {
                    return;
                }

                DevSettingData devData = _tmpDevDataDic[devInfo.Id];
                object tmpIP, tmpSubnet, tmpGW, tmpHttp, tmpIpMode, tmpIpMode_pc, tmpSubnet_pc, tmpDns;
                // 
                if (DeviceDataInfo.IsSuccess(devInfo.Result) == false)
                {
                    if (DevDataDic.ContainsKey(devInfo.Id))
                    {
                        //失敗時に機器情報を再取得を促す。
                        DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.ItemUpdFlg, (int)DevSettingData.ItemUpdFlgState.IpaddrUpdate);

                        //IP自動設定機能でで再検到達確認がNGだったものの順番を0にする
                        object obj = null;

                        devData.GetItemValue(DevSettingData.DeviceProperty.IpAutoSetting_SortNo, ref obj);

                        DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.IpAutoSetting_SortNo, obj);
                    }

                    // 失敗の場合はDevDataDicに書き戻さない。
                    return;
                }

                // 5 設定出来たよの文字列を作って。
                // IP Addres
                // MAC(IP)を重複マネージャに登録
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.IpAddr);
                // Each block below clears the change flag, reads the sent value and stores it as
                // the new before value. Later edits are then compared against what the device now
                // holds.
                tmpIP = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.IpAddr, ref tmpIP);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.IpAddr, tmpIP);
                // The confirmed address is registered in the model's duplicate manager together
                // with the device ID.
                _ipDuplicateMgr.AddIPData((string)tmpIP, devInfo.Id);

                // サブネットマスク
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.SubNet);
                tmpSubnet = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.SubNet, ref tmpSubnet);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.SubNet, tmpSubnet);

                // ゲートウエイ
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.GateWay);
                tmpGW = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.GateWay, ref tmpGW);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.GateWay, tmpGW);

                // ポート番号：HTTP
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.PortNoHttp);
                tmpHttp = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.PortNoHttp, ref tmpHttp);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.PortNoHttp, tmpHttp);

                // IP接続方式
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.IpMode);
                tmpIpMode = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.IpMode, ref tmpIpMode);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.IpMode, tmpIpMode);

                // PC録画IP
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.IpAddr_Rec_Pc);
                tmpIpMode_pc = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.IpAddr_Rec_Pc, ref tmpIpMode_pc);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.IpAddr_Rec_Pc, tmpIpMode_pc);
                // The PC-port address is registered for every successful device, not only
                // recorders.
                _ipDuplicateMgr.AddIPPCPprtData((string)tmpIpMode_pc, devInfo.Id);

                // サブネットマスク
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.SubNet_Rec_Pc);
                tmpSubnet_pc = string.Empty;
                devData.GetItemValue(DevSettingData.DeviceProperty.SubNet_Rec_Pc, ref tmpSubnet_pc);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.SubNet_Rec_Pc, tmpSubnet_pc);

                // DNS
                devData.ClearValueChangeFlag(DevSettingData.DeviceProperty.DNSMode);
                // DNS mode is numeric, so its placeholder is an eDNS value cast from -1 rather
                // than an empty string.
                tmpDns = (eDNS)(-1);
                devData.GetItemValue(DevSettingData.DeviceProperty.DNSMode, ref tmpDns);
                devData.SetItemBeforeValue(DevSettingData.DeviceProperty.DNSMode, tmpDns);

                // 処理結果：成功
                devData.SetItemValue(DevSettingData.DeviceProperty.ItemUpdFlg, (int)DevSettingData.ItemUpdFlgState.IpaddrUpdateComp);

                // 6　設定出来たよの情報を_tmpDevDataDicからDevDataDicへと情報を反映する。
                if (DevDataDic.ContainsKey(devInfo.Id))
                {
                    // DevDataDic now holds the same object as _tmpDevDataDic for this ID. Changes
                    // through one dictionary show in the other until SetIPSetTargetDataToTmp
                    // replaces _tmpDevDataDic.
                    DevDataDic[devInfo.Id] = _tmpDevDataDic[devInfo.Id];
                }
                else
                {
                    DevDataDic.Add(devInfo.Id, _tmpDevDataDic[devInfo.Id]);
                }
            }
        }

        /// <summary>
        /// 作業が終了したか監視する本メソッドを叩く最後の機器の変更処理のタイミングで
        /// 全機器が処理終了したらメッセージを表示して遷移する。
        /// </summary>
        /// <returns>IPアドレス設定が完了していたらTrue</returns>
        public bool IsDoneAllDevIpAddrChanging()
        {
            // Returns false at the first record whose SentFlag is false. An empty dictionary
            // returns true.
            foreach (DevSettingData devData in _tmpDevDataDic.Values)
            {
                object obj = null;

                devData.GetItemValue(DevSettingData.DeviceProperty.SentFlag, ref obj);
                if ((bool)obj == false)
                {
                    return false;
                }
            }
            //処理終了
            return true;
        }

        #region 初期登録設定画面

        /// <summary>
        /// 初期登録設定編集画面を表示する準備を行い、ItemDataのリストを返します。
        /// </summary>
        /// <param name="devInfos">有効な機器の一覧</param>
        /// <returns>初期登録設定画面で必要なデータのリスト</returns>
        public List<ViewItemData> GetItemData_AdminInitialSetView( List<TargetDeviceInfo> devInfos )
        {
            // Uses the MakeDgData overload that takes devInfos directly instead of _tmpDevDataDic.
            // It also uses its own column list and message word.
            List<ViewItemData> resultDataList = new List<ViewItemData>();
            List<int> useItems = new List<int>();

            // データグリッド用に表示するコントロールのID一覧作成
            useItems.Add(333);
            useItems.Add(340);
            useItems.Add(368);
            useItems.Add(342);
            useItems.Add(378);
            useItems.Add(343);
            useItems.Add(359);
            useItems.Add(360);
            useItems.Add(GetColIDHTTP());           // ポート番号
            useItems.Add(373);

            // データグリッド用データの作成
            DGDataManager dgUtil = new DGDataManager();
            dgUtil.MakeDgData(useItems, devInfos, ref resultDataList);

            // データグリッドの最終列に表示する、カメラ有無に関するメッセージを追加
            ViewItemData viewData = new ViewItemData();
            viewData.ItemID = Define.ItemKey.IP_ADDR_LAST_COLUMN_WORD;
            viewData.Value = GetWord(13080002);
            resultDataList.Add(viewData);

            // ボタンの表示があるか無いか
            viewData = new ViewItemData();
            viewData.ItemID = 10215;
            // Collapsed under the same ItemID that the IP edit screen sets to Visible.
            viewData.Value = Visibility.Collapsed;
            resultDataList.Add(viewData);

            return resultDataList;
        }

        /// <summary>
        /// 初期登録設定画面のテキストボックスの情報を取得し、設定情報に反映させます。
        /// </summary>
        /// <param name="itemDataList">テキストボックスに入力されているデータのリスト</param>
        public void SetItemData_AdminInitialSetView(List<ViewItemData> itemDataList)
        {
            // Passwords arrive as SecureString and are stored in _itemValue as plain strings
            // through SecureStringEx.ConvertToString. User names are stored as given. Items with
            // other IDs are skipped.
            SecureString strTmp = new SecureString();
            // 入力された値を取得して、コンテナに格納。
            foreach (var item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case Define.ItemKey.ADMIN_INIT_CAM_USER:
                        _itemValue.AdminInitCamUser = (string)item.Value;
                        break;

                    case Define.ItemKey.ADMIN_INIT_CAM_PASS:
                        strTmp = ((SecureString)item.Value);
                        _itemValue.AdminInitCamPass = SecureStringEx.ConvertToString(strTmp);
                        break;

                    case Define.ItemKey.ADMIN_INIT_REC_ADMIN_USER:
                        _itemValue.AdminInitRecUser = (string)item.Value;
                        break;

                    case Define.ItemKey.ADMIN_INIT_REC_ADMIN_PASS:
                        strTmp = ((SecureString)item.Value);
                        _itemValue.AdminInitRecPass = SecureStringEx.ConvertToString(strTmp);
                        break;
                }
            }
        }

        #endregion

        /// <summary>
        /// ユーザ認証機能設定。操作台数分のモデルを生成します。
        /// </summary>
        /// <param name="devList">操作台数の機器一覧</param>
        /// <param name="cancelTokenSrc">キャンセルトークン</param>
        /// <returns>生成したモデル</returns>
        public UserAuthConfigModel MakeUserAuthConfigModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Runs the basic and user-auth initialization first. It then sets region info on the
            // DevDataDic entries of the selected devices.
            UserAuthConfigModel tmpModel = new UserAuthConfigModel();
            tmpModel.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            tmpModel.InitializeUserAuthConfigModel(_optionData.PingCheck, DevDataDic);

            foreach (TargetDeviceInfo devInfo in devList)
            {
                // Devices not in DevDataDic are skipped. For the rest, every ModelNo is cast to
                // ModelCamera for the H.265 check, whatever the device type.
                if (DevDataDic.ContainsKey(devInfo.Id) == true)
                {
                    if (DeviceInfoBasic.IsModelH265((SystemAdmin.ModelCamera)devInfo.ModelNo))
                    {
                        // For H.265 models the region follows the UI language only: Japanese gives
                        // Japan, and any other language gives OutsideJapan.
                        if (SharedInstance.Language == WordingCtrl.LanguageType.Japanese)
                        {
                            //DBには日本としてAメイン、Bサブ、Cサブ、Dサブしかなく(日本だけAメイン、日本以外はBメイン)本来は該当しない
                            DevDataDic[devInfo.Id].RegionInfo = (int)DevSettingData.RegionInfoState.Japan;
                        }
                        else
                        {
                            DevDataDic[devInfo.Id].RegionInfo = (int)DevSettingData.RegionInfoState.OutsideJapan;
                        }
                    }
                }
            }
            // Region info is written after InitializeUserAuthConfigModel has already received
            // DevDataDic.
            return tmpModel;
        }
    }
}
