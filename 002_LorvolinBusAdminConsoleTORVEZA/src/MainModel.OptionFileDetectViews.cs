/*
 * Loads and saves the option file, and moves settings and device credentials between the model and
 * four views: detect result, IP range search, manual add and detect re-challenge. Each Get method
 * builds a flat list of ViewItemData keyed by numeric item IDs, and the matching Set method
 * switches on the same IDs to read the user's edits back. Credentials are stored encoded in
 * _authData through _authMgr and persisted by SaveAuthData. They go in and out of views as
 * SecureString values. Throughout, a null OptionData.UseContent counts as enabled, and that flag
 * decides whether credential fields are shown and saved.
 */
using System.Collections.Generic;
using System.Security;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// Returns true when the option file loads cleanly. On failure it returns false and sets
        /// errMessage to the file name and the loader's error text, separated by a newline.
        /// errMessage is left unchanged on success, so callers should read it only when the result
        /// is false.
        /// </summary>
        public bool LoadOption(ref string errMessage)
        {
            bool ret = true;
            // There are three branches. If the app-data copy exists, it is loaded. If only the
            // data-path copy exists, it is loaded and then written to app data, so later runs take
            // the first branch. If neither exists, the current in-memory settings are saved to app
            // data as the initial file.
            if (OptionData.IsExistFile(SharedInstance.AppDataPath))
            {
                if (_optionData.Load(SharedInstance.AppDataPath) == false)
                {
                    // When the app-data file fails to load, the data-path copy is loaded instead,
                    // so the settings pushed below come from that copy and not from a half-read
                    // file.
                    OptionData.Load(SharedInstance.DataPath);
                    errMessage = string.Format("{0}\n{1}", OptionDataClass.FILENAME, _optionData.ErrMessage);
                    ret = false;
                }
            }
            else if (OptionData.IsExistFile(SharedInstance.DataPath))
            {
                OptionData.Load(SharedInstance.DataPath);
                OptionData.Save(SharedInstance.AppDataPath);
            }
            else
            {
                OptionData.Save(SharedInstance.AppDataPath);
            }

            // Settings are copied into SingletonHelper even when loading failed, so the rest of
            // the program always gets values from whichever file was loaded last.
            SingletonHelper.Instance.apache_log_save_day = OptionData.Setting.del_log_interval;
            SingletonHelper.Instance.auto_close_interval = OptionData.Setting.auto_close_interval;
            SingletonHelper.Instance.polling_interval = OptionData.Setting.polling_interval;
            SingletonHelper.Instance.thumbnail_save_day = OptionData.Setting.del_thumbnail_interval;
            // Nullable settings get fallbacks here. For example, a file without terminal_max_count
            // gives maxDeviceCount 1000, and a missing is_virtual_NIC or is_check_cert gives 0.
            SingletonHelper.Instance.Virtual = (OptionData.Setting.is_virtual_NIC == null)? 0 : (int)OptionData.Setting.is_virtual_NIC;
            SingletonHelper.Instance.maxDeviceCount = (OptionData.Setting.terminal_max_count == null)? 1000 : (int)OptionData.Setting.terminal_max_count;
            SingletonHelper.Instance.is_check_cert = (OptionData.Setting.is_check_cert == null)? 0 : (int)OptionData.Setting.is_check_cert;
            // The NIC data is refreshed after the settings above are applied, whatever the load
            // result was.
            UpdatePCNicData();
            // InitOptionSetting runs only after a clean load, so it never runs on the fallback
            // copy loaded after an error.
            if (ret == true)
            {
                InitOptionSetting();
            }
            return ret;
        }

        /// <summary>
        /// Writes the options only when the app-data file already exists. If it does not, nothing
        /// is written and the method still returns true. On a failed write, errMessage is built the
        /// same way as in LoadOption.
        /// </summary>
        public bool SaveOption(ref string errMessage)
        {
            bool ret = true;
            if (OptionData.IsExistFile(SharedInstance.AppDataPath))
            {
                if (_optionData.Save(SharedInstance.AppDataPath) == false)
                {
                    errMessage = string.Format("{0}\n{1}", OptionDataClass.FILENAME, _optionData.ErrMessage);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the detect result view. It starts with grid rows for the given devices and then
        /// adds a title, the UseContent toggle, the credential fields and the back-button
        /// visibility. The credential items share their IDs with SetItemData_DetectResultView,
        /// which reads them back.
        /// </summary>
        public List<ViewItemData> GetItemData_DetectResultView(List<TargetDeviceInfo> devList, bool isTmp)
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ViewItemData msgData;
            // These are the grid column IDs in display order. The last column's ID comes from
            // GetColIDHTTP instead of being fixed.
            List<int> colIdList = new List<int>();
            colIdList.Add(333);
            colIdList.Add(339);
            colIdList.Add(368);
            colIdList.Add(342);
            colIdList.Add(378);
            colIdList.Add(343);
            colIdList.Add(359);
            colIdList.Add(360);
            colIdList.Add(GetColIDHTTP());

            Dictionary<int, DevSettingData> dic;
            // For saved devices, a new dictionary holds only the listed devices. A device Id
            // missing from DevDataDic, or the same Id listed twice, makes the Dictionary indexer
            // or Add throw. With isTmp set, the whole temporary dictionary is used and devList is
            // ignored.
            if (isTmp == false)
            {
                dic = new Dictionary<int, DevSettingData>();
                foreach (TargetDeviceInfo info in devList)
                {
                    dic.Add(info.Id, DevDataDic[info.Id]);
                }
            }
            else
            {
                dic = _tmpDevDataDic;
            }
            DGDataManager dataMgr = new DGDataManager();
            // MakeDgData appends the grid rows to ret through the ref parameter, so they come
            // before every item added below.
            dataMgr.MakeDgData(_objItemWordCtrl, colIdList, dic, ref ret, false, null, null, -1);

            //検出情報（タイトル）
            msgData = new ViewItemData();
            msgData.ItemID = 10213;
            // The title word depends on whether saved or temporary device data is shown.
            if (isTmp == false)
            {
                msgData.Value = GetWord(13400002);
            }
            else
            {
                msgData.Value = GetWord(13060006);
            }
            ret.Add(msgData);

            msgData = new ViewItemData();
            msgData.ItemID = 10240;
            // Example: UseContent null or true gives true, and only an explicit false gives false.
            // The same test at 113 decides whether the credential items are added at all.
            msgData.Value = (OptionData.UseContent == null || OptionData.UseContent == true) ? true : false;
            ret.Add(msgData);

            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                //ユーザ名（カメラ）
                msgData = new ViewItemData();
                msgData.ItemID = 10234;
                msgData.Value = _authMgr.DecodeUserPass(_authData.Camera.User);
                ret.Add(msgData);
                //パスワード（カメラ）
                SecureString pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.Camera.Password));
                msgData = new ViewItemData();
                msgData.ItemID = 10235;
                msgData.Value = pass;
                ret.Add(msgData);
                //ユーザ名（レコーダ）
                msgData = new ViewItemData();
                msgData.ItemID = 10236;
                msgData.Value = _authMgr.DecodeUserPass(_authData.RecNX.User);
                ret.Add(msgData);
                //パスワード（レコーダ）
                pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.RecNX.Password));
                msgData = new ViewItemData();
                msgData.ItemID = 10237;
                msgData.Value = pass;
                ret.Add(msgData);
                //ユーザ名（その他）
                msgData = new ViewItemData();
                msgData.ItemID = 10238;
                msgData.Value = _authMgr.DecodeUserPass(_authData.Others.User);
                ret.Add(msgData);
                //パスワード（その他）
                pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.Others.Password));
                msgData = new ViewItemData();
                msgData.ItemID = 10239;
                msgData.Value = pass;
                ret.Add(msgData);
            }

            //戻るボタン
            msgData = new ViewItemData();
            // The back button is always sent as Collapsed for this view.
            msgData.ItemID = 10215;
            msgData.Value = System.Windows.Visibility.Collapsed;
            ret.Add(msgData);

            return ret;
        }

        /// <summary>
        /// Reads the six credential fields from the view and writes them into each listed device's
        /// settings. It then re-encodes them into _authData and saves them when UseContent is
        /// enabled. isTmp chooses between the saved and the temporary device dictionary, as in the
        /// Get method.
        /// </summary>
        public void SetItemData_DetectResultView(List<ViewItemData> itemDataList, List<TargetDeviceInfo> devList, bool isTmp = false)
        {
            // Fields missing from itemDataList stay empty strings. A device whose credential pair
            // is absent therefore has its user name and password set to empty.
            string camUserName = string.Empty;
            string camPassword = string.Empty;
            string recUserName = string.Empty;
            string recPassword = string.Empty;
            string oherUserName = string.Empty;
            string oherPassword = string.Empty;
            foreach (ViewItemData itemData in itemDataList)
            {
                int id = itemData.ItemID;
                switch (id)
                {
                case 10234:
                    camUserName = (string)itemData.Value;
                    break;
                case 10235:
                    // A password item whose Value is not a SecureString throws here: an invalid
                    // cast, or a null reference when Value is null.
                    camPassword = ((SecureString)itemData.Value).ConvertToString();
                    break;
                case 10236:
                    recUserName = (string)itemData.Value;
                    break;
                case 10237:
                    recPassword = ((SecureString)itemData.Value).ConvertToString();
                    break;
                case 10238:
                    oherUserName = (string)itemData.Value;
                    break;
                case 10239:
                    oherPassword = ((SecureString)itemData.Value).ConvertToString();
                    break;
                default:
                    break;
                }
            }

            Dictionary<int, DevSettingData> dic;
            if (isTmp == false)
            {
                dic = DevDataDic;
            }
            else
            {
                dic = _tmpDevDataDic;
            }
            foreach (TargetDeviceInfo devInfo in devList)
            {
                // Devices not found in the chosen dictionary are skipped without error. Only
                // dictionary entries that exist are updated.
                if (dic.ContainsKey(devInfo.Id))
                {
                    DevSettingData devData = dic[devInfo.Id];
                    string user = string.Empty;
                    string password = string.Empty;
                    // DevType picks the credential pair: 0 uses the recorder pair, 1 the camera
                    // pair, and any other value the third pair. For example, a DevType of 5 gets
                    // the user name and password read from items 10238 and 10239.
                    switch (devInfo.DevType)
                    {
                    case 0:
                        user = recUserName;
                        password = recPassword;
                        break;
                    case 1:
                        user = camUserName;
                        password = camPassword;
                        break;
                    default:
                        user = oherUserName;
                        password = oherPassword;
                        break;
                    }
                    // Device settings get the credentials whatever the UseContent setting is. Only
                    // the shared _authData copy below depends on it.
                    devData.SetItemValue(DevSettingData.DeviceProperty.UserName, user);
                    devData.SetItemValue(DevSettingData.DeviceProperty.PASSWORD, password);
                }
            }

            // Saving only when UseContent is enabled matches the Get method. When it is disabled,
            // the credential items were never sent, so the empty defaults would otherwise
            // overwrite the stored credentials.
            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                _authData.Camera.User = _authMgr.EncodeUserPass(camUserName);
                _authData.Camera.Password = _authMgr.EncodeUserPass(camPassword);
                _authData.RecNX.User = _authMgr.EncodeUserPass(recUserName);
                _authData.RecNX.Password = _authMgr.EncodeUserPass(recPassword);
                _authData.Others.User = _authMgr.EncodeUserPass(oherUserName);
                _authData.Others.Password = _authMgr.EncodeUserPass(oherPassword);
                SaveAuthData();
            }
        }

        /// <summary>
        /// Builds the IP range search view with default HTTP and HTTPS ports as strings, the
        /// UseContent toggle and, only when it is enabled, the camera and recorder credentials and
        /// the HTTP-only flag.
        /// </summary>
        public List<ViewItemData> GetitemData_IpAddrRangeSearchView()
        {
            List<ViewItemData> ret = new List<ViewItemData>();

            ViewItemData msgData;
            //HTTPポート番号
            msgData = new ViewItemData();
            msgData.ItemID = 10243;
            msgData.Value = 80.ToString();
            ret.Add(msgData);
            //HTTPSポート番号
            msgData = new ViewItemData();
            msgData.ItemID = 10244;
            msgData.Value = 443.ToString();
            ret.Add(msgData);

            msgData = new ViewItemData();
            msgData.ItemID = 10249;
            // The same toggle ID, 10249, is read by SetItemData_IpAddrRangeSearchView and
            // SetItemData_DetectReChallengeView, which store it and save the option file at once.
            msgData.Value = (OptionData.UseContent == null || OptionData.UseContent == true)? true : false;
            ret.Add(msgData);

            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                //ユーザ名（カメラ）
                msgData = new ViewItemData();
                msgData.ItemID = 10245;
                msgData.Value = _authMgr.DecodeUserPass(_authData.Camera.User);
                ret.Add(msgData);
                //パスワード（カメラ）
                SecureString pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.Camera.Password));
                msgData = new ViewItemData();
                msgData.ItemID = 10246;
                msgData.Value = pass;
                ret.Add(msgData);
                //ユーザ名（レコーダ）
                msgData = new ViewItemData();
                msgData.ItemID = 10247;
                msgData.Value = _authMgr.DecodeUserPass(_authData.RecNX.User);
                ret.Add(msgData);
                //パスワード（レコーダ）
                pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.RecNX.Password));
                msgData = new ViewItemData();
                msgData.ItemID = 10248;
                msgData.Value = pass;
                ret.Add(msgData);

                msgData = new ViewItemData();
                msgData.ItemID = 10309;
                msgData.Value = _itemValue.IsHttpOnly;
                ret.Add(msgData);
            }

            return ret;
        }

        /// <summary>
        /// Copies the range search inputs into _itemValue. IDs that are not listed are ignored, and
        /// an item missing from the list leaves its _itemValue field unchanged.
        /// </summary>
        public void SetItemData_IpAddrRangeSearchView(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData data in itemDataList)
            {
                switch (data.ItemID)
                {
                case 10241:
                    _itemValue.IPRangeIpAddr = (string)data.Value;
                    break;
                case 10242:
                    _itemValue.IPRangeHTTPConnect = (bool)data.Value;
                    break;
                case 10243:
                    // Port items are unboxed straight to int, so the view must return them as
                    // boxed ints. Any other type throws InvalidCastException.
                    _itemValue.IPRangePortNumHttp = (int)data.Value;
                    break;
                case 10244:
                    _itemValue.IPRangePortNumHttps = (int)data.Value;
                    break;
                case 10245:
                    _itemValue.IPRangeCamUser = (string)data.Value;
                    break;
                case 10246:
                    _itemValue.IPRangeCamPass = ((SecureString)data.Value).ConvertToString();
                    break;
                case 10247:
                    _itemValue.IPRangeRecUser = (string)data.Value;
                    break;
                case 10248:
                    _itemValue.IPRangeRecPass = ((SecureString)data.Value).ConvertToString();
                    break;
                // The toggle is saved to the app-data option file as soon as it is read, before
                // the credential step after the loop.
                case 10249:
                    _optionData.UseContent = (bool)data.Value;
                    _optionData.Save(SharedInstance.AppDataPath);
                    break;
                }
            }
            // The camera and recorder pairs are re-encoded from _itemValue, so values kept from
            // earlier calls are saved when the view omitted them. The third credential pair is not
            // touched here.
            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                _authData.Camera.User = _authMgr.EncodeUserPass(_itemValue.IPRangeCamUser);
                _authData.Camera.Password = _authMgr.EncodeUserPass(_itemValue.IPRangeCamPass);
                _authData.RecNX.User = _authMgr.EncodeUserPass(_itemValue.IPRangeRecUser);
                _authData.RecNX.Password = _authMgr.EncodeUserPass(_itemValue.IPRangeRecPass);
                SaveAuthData();
            }

            // The flag is set to true on every range search submission.
            // GetItemData_DetectReChallengeView shows it as item 10250, and
            // SetItemData_DetectReChallengeView can set it again.
            _itemValue.IPRangeNoFindTarget = true;
        }

        /// <summary>
        /// Builds the manual add view: a model combo list, start and end addresses, default ports,
        /// the UseContent toggle, _ipDuplicateMgr, credentials when enabled, and the HTTP-only
        /// flag.
        /// </summary>
        public List<ViewItemData> GetItemData_ManualAddView()
        {
            List<ViewItemData> ret = new List<ViewItemData>();

            ViewItemData data;

            // The combo list is built once and cached in _modelComboItemList. Entries from
            // ModelProperty come first, then RecorderModelProperty, and a null source list is
            // skipped. If both are null, the list stays empty but non-null, so later calls do not
            // rebuild it.
            if (_modelComboItemList == null)
            {
                _modelComboItemList = new List<ComboItemInfo>();
                ComboItemInfo info;
                List<LanguageItemInfo> list = _objItemWordCtrl.ModelProperty;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        info = new ComboItemInfo();
                        info.Value = list[i].Value;
                        info.ValueString = list[i].ValueStr;
                        _modelComboItemList.Add(info);
                    }
                }
                list = _objItemWordCtrl.RecorderModelProperty;
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        info = new ComboItemInfo();
                        info.Value = list[i].Value;
                        info.ValueString = list[i].ValueStr;
                        _modelComboItemList.Add(info);
                    }
                }
            }
            else
            {
                // On later calls the cached entries are reused, and InitializeFont is called on
                // each one.
                foreach (ComboItemInfo info in _modelComboItemList)
                {
                    info.InitializeFont();
                }
            }
            //モデル名
            data = new ViewItemData();
            data.ItemID = 10251;
            data.Value = _modelComboItemList;
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10252;
            data.Value = 208;
            ret.Add(data);
            //開始アドレス（スコープの例外）
            data = new ViewItemData();
            data.ItemID = 10253;
            data.Value = _itemValue.ManualDefaultStIp;
            ret.Add(data);
            //終了アドレス（スコープの例外）
            data = new ViewItemData();
            data.ItemID = 10254;
            data.Value = _itemValue.ManualDefaultEnIp;
            ret.Add(data);

            //HTTPポート番号
            data = new ViewItemData();
            data.ItemID = 10256;
            data.Value = 80.ToString();
            ret.Add(data);
            //HTTPSポート番号
            data = new ViewItemData();
            data.ItemID = 10257;
            data.Value = 443.ToString();
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10262;
            data.Value = (OptionData.UseContent == null || OptionData.UseContent == true) ? true : false;
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10263;
            // The _ipDuplicateMgr object itself is passed to the view as an item value.
            data.Value = _ipDuplicateMgr;
            ret.Add(data);

            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                //ユーザ名（カメラ）
                data = new ViewItemData();
                data.ItemID = 10258;
                data.Value = _authMgr.DecodeUserPass(_authData.Camera.User);
                ret.Add(data);
                //パスワード（カメラ）
                SecureString pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.Camera.Password));
                data = new ViewItemData();
                data.ItemID = 10259;
                data.Value = pass;
                ret.Add(data);
                //ユーザ名（レコーダ）
                data = new ViewItemData();
                data.ItemID = 10260;
                data.Value = _authMgr.DecodeUserPass(_authData.RecNX.User);
                ret.Add(data);
                //パスワード（レコーダ）
                pass = new SecureString();
                pass.AppendString(_authMgr.DecodeUserPass(_authData.RecNX.Password));
                data = new ViewItemData();
                data.ItemID = 10261;
                data.Value = pass;
                ret.Add(data);
            }

            // Unlike the range search view, this view sends the HTTP-only flag whether or not
            // UseContent is enabled.
            data = new ViewItemData();
            data.ItemID = 10309;
            data.Value = _itemValue.IsHttpOnly;
            ret.Add(data);

            return ret;
        }

        /// <summary>
        /// Copies the manual add inputs into _itemValue and, when UseContent is enabled, saves the
        /// camera and recorder credentials into _authData. Item 10252 is sent by the Get method but
        /// never read back here.
        /// </summary>
        public void SetItemData_ManualAddView(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData data in itemDataList)
            {
                switch (data.ItemID)
                {
                case 10251:
                    _itemValue.ManualDevModelName = (string)data.Value;
                    break;
                case 10253:
                    // The start address is converted unconditionally. The end address below is
                    // converted only when non-null, so an empty end field keeps the previous
                    // ManualEndIpAddr.
                    _itemValue.ManualStartIpAddr = ConvertIp.ToInt((string)data.Value);
                    break;
                case 10254:
                    if (data.Value != null)
                    {
                        _itemValue.ManualEndIpAddr = ConvertIp.ToInt((string)data.Value);
                    }
                    break;
                case 10255:
                    _itemValue.ManualHTTPConnect = (bool)data.Value;
                    break;
                case 10256:
                    _itemValue.ManualPortNumHttp = (int)data.Value;
                    break;
                case 10257:
                    _itemValue.ManualPortNumHttps = (int)data.Value;
                    break;
                case 10258:
                    _itemValue.ManualCamUserName = (string)data.Value;
                    break;
                case 10259:
                    _itemValue.ManualCamPassword = ((SecureString)data.Value).ConvertToString();
                    break;
                case 10260:
                    _itemValue.ManualRecUserName = (string)data.Value;
                    break;
                case 10261:
                    _itemValue.ManualRecPassword = ((SecureString)data.Value).ConvertToString();
                    break;
                case 10262:
                    // As in the range search view, the toggle is written and saved to app data
                    // right away.
                    _optionData.UseContent = (bool)data.Value;
                    _optionData.Save(SharedInstance.AppDataPath);
                    break;
                }
            }
            // The credential values come from _itemValue after the loop, so fields absent from the
            // list fall back to what was stored on earlier calls.
            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                _authData.Camera.User = _authMgr.EncodeUserPass(_itemValue.ManualCamUserName);
                _authData.Camera.Password = _authMgr.EncodeUserPass(_itemValue.ManualCamPassword);
                _authData.RecNX.User = _authMgr.EncodeUserPass(_itemValue.ManualRecUserName);
                _authData.RecNX.Password = _authMgr.EncodeUserPass(_itemValue.ManualRecPassword);
                SaveAuthData();
            }
        }

        /// <summary>
        /// Builds the re-challenge view. It always contains grid rows made straight from devList.
        /// Unless isOnlyDevList is true, it also holds the range search settings the user entered
        /// last.
        /// </summary>
        public List<ViewItemData> GetItemData_DetectReChallengeView(List<TargetDeviceInfo> devList, bool isOnlyDevList = false)
        {
            List<ViewItemData> itemList = new List<ViewItemData>();
            ViewItemData msgData;
            List<int> colIdList = new List<int>();
            colIdList.Add(333);
            colIdList.Add(340);
            colIdList.Add(368);
            colIdList.Add(GetColIDHTTP());
            colIdList.Add(369);

            DGDataManager dataMgr = new DGDataManager();
            // This MakeDgData overload takes the device list directly instead of a settings
            // dictionary, and appends the rows to itemList.
            dataMgr.MakeDgData(colIdList, devList, ref itemList);

            // With isOnlyDevList true, the caller gets only the grid rows, with no title or input
            // items.
            if (isOnlyDevList == false)
            {
                //検出情報（タイトル）
                msgData = new ViewItemData();
                msgData.ItemID = 10213;
                msgData.Value = GetWord(13192005);
                itemList.Add(msgData);

                //HTTPポートオープンするかをチェック
                msgData = new ViewItemData();
                msgData.ItemID = 10242;
                msgData.Value = _itemValue.IPRangeHTTPConnect;
                itemList.Add(msgData);
                
                //HTTPポート番号
                msgData = new ViewItemData();
                msgData.ItemID = 10243;
                // Ports come from _itemValue and are converted to strings for the view, while the
                // Set method reads them back as int.
                msgData.Value = _itemValue.IPRangePortNumHttp.ToString();
                itemList.Add(msgData);
                
                //HTTPSポート番号
                msgData = new ViewItemData();
                msgData.ItemID = 10244;
                msgData.Value = _itemValue.IPRangePortNumHttps.ToString();
                itemList.Add(msgData);

                msgData = new ViewItemData();
                msgData.ItemID = 10249;
                msgData.Value = (OptionData.UseContent == null || OptionData.UseContent == true) ? true : false;
                itemList.Add(msgData);
                //ユーザ名（カメラ）
                msgData = new ViewItemData();
                msgData.ItemID = 10245;
                // Credentials here come from the plain values last kept in _itemValue and not from
                // decoding _authData. This view also adds them whether or not UseContent is
                // enabled.
                msgData.Value = _itemValue.IPRangeCamUser;
                itemList.Add(msgData);
                //パスワード（カメラ）
                SecureString pass = new SecureString();
                pass.AppendString(_itemValue.IPRangeCamPass);
                msgData = new ViewItemData();
                msgData.ItemID = 10246;
                msgData.Value = pass;
                itemList.Add(msgData);
                //ユーザ名（レコーダ）
                msgData = new ViewItemData();
                msgData.ItemID = 10247;
                msgData.Value = _itemValue.IPRangeRecUser;
                itemList.Add(msgData);
                //パスワード（レコーダ）
                pass = new SecureString();
                pass.AppendString(_itemValue.IPRangeRecPass);
                msgData = new ViewItemData();
                msgData.ItemID = 10248;
                msgData.Value = pass;
                itemList.Add(msgData);

                msgData = new ViewItemData();
                msgData.ItemID = 10250;
                // Shows the flag that SetItemData_IpAddrRangeSearchView sets to true on each
                // submission.
                msgData.Value = _itemValue.IPRangeNoFindTarget;
                itemList.Add(msgData);

                msgData = new ViewItemData();
                msgData.ItemID = 10309;
                msgData.Value = _itemValue.IsHttpOnly;
                itemList.Add(msgData);
            }

            return itemList;
        }


        /// <summary>
        /// Reads the re-challenge inputs back into the same _itemValue range fields used by the
        /// range search view. It also accepts item 10250 to change the flag shown by the Get
        /// method.
        /// </summary>
        public void SetItemData_DetectReChallengeView(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData data in itemDataList)
            {
                switch (data.ItemID)
                {
                case 10242:
                    _itemValue.IPRangeHTTPConnect = (bool)data.Value;
                    break;
                case 10243:
                    _itemValue.IPRangePortNumHttp = (int)data.Value;
                    break;
                case 10244:
                    _itemValue.IPRangePortNumHttps = (int)data.Value;
                    break;
                case 10245:
                    _itemValue.IPRangeCamUser = (string)data.Value;
                    break;
                case 10246:
                    _itemValue.IPRangeCamPass = ((SecureString)data.Value).ConvertToString();
                    break;
                case 10247:
                    _itemValue.IPRangeRecUser = (string)data.Value;
                    break;
                case 10248:
                    _itemValue.IPRangeRecPass = ((SecureString)data.Value).ConvertToString();
                    break;
                case 10249:
                    _optionData.UseContent = (bool)data.Value;
                    _optionData.Save(SharedInstance.AppDataPath);
                    break;
                case 10250:
                    _itemValue.IPRangeNoFindTarget = (bool)data.Value;
                    break;
                }
            }
            // Uses the same save step as the range search view: the camera and recorder pairs
            // only, re-encoded from _itemValue.
            if (OptionData.UseContent == null || OptionData.UseContent == true)
            {
                _authData.Camera.User = _authMgr.EncodeUserPass(_itemValue.IPRangeCamUser);
                _authData.Camera.Password = _authMgr.EncodeUserPass(_itemValue.IPRangeCamPass);
                _authData.RecNX.User = _authMgr.EncodeUserPass(_itemValue.IPRangeRecUser);
                _authData.RecNX.Password = _authMgr.EncodeUserPass(_itemValue.IPRangeRecPass);
                SaveAuthData();
            }
        }

        /// <summary>
        /// Creates a detector bound to the configured NIC number and detection time. The temporary
        /// device data is deleted first, so results from a previous run are not mixed with the new
        /// detection.
        /// </summary>
        public DeviceDetectModel MakeDeviceDetect()
        {
            DeviceDetectModel deviceDetect = new DeviceDetectModel(_optionData.NicNumber);
            deviceDetect.DetectionTime = _optionData.DetectTime;
            DeleteAllTmpDevData();

            return deviceDetect;
        }
    }
}
