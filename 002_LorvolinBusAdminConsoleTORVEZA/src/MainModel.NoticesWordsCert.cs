/*
 * Builds the view data that the console's screens and flyout notices take from the main model, as
 * lists of ViewItemData that each pair an item id with a value, and reads edited values back into
 * _itemValue and the per-device settings. The flyout notices cover a newer tool version, low free
 * space on drive C and maintenance periods fetched on a worker thread; each returns null when
 * there is nothing to show. SetupWordEnvironment loads the words, appends the tool message to the
 * new-version word and derives every font size from one base size. Certificate settings flow from
 * the view into _itemValue and then into each device's IEEE 802.1X settings. Extension software
 * works on cloned device data in _tmpDevDataDic, which is filled first, shown in the grid, and
 * copied back per device once its result is known.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

using MobileNotification.Model;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// Returns one flyout item for the new-version notice, or null when version checking is
        /// switched off or ProductVersionCheck returns true.
        /// </summary>
        public List<ViewItemData> GetItemData_FlyoutMessage_NewVersion()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ViewItemData vitemData = null;

            // A null option counts as off, so the check runs only when VersionUpCheck is
            // explicitly true.
            if (_optionData.VersionUpCheck == null || _optionData.VersionUpCheck == false)
            {
                return null;
            }

            string installedVersion = string.Empty;
            string latestVserstion = string.Empty;
            // Both versions come back through the ref arguments and are used below only when the
            // check returns false.
            if (ProductVersionCheck(ref installedVersion, ref latestVserstion))
            {
                return null;
            }

            // The latest version goes first and the installed version second, and they are handed
            // in that order as the arguments of the NewexistenceToolDownload word.
            object[] message =
            {
               latestVserstion,
               installedVersion
            };
            // The latest version is kept in _itemValue even though the flyout itself is built
            // afresh on every call.
            _itemValue.ToolVer_New = latestVserstion;

            FlyoutMessageCtrl flyout = new FlyoutMessageCtrl(eMessageType.Attention);
            flyout.Name = GeneralDefine.FlyoutMessageName.NewexistenceToolDownload;
            // This appends the language-specific tool message onto the loaded word for
            // NewexistenceToolDownload; repeated calls reuse the loaded text, so it does not grow.
            UpdateNewToolVersionNotification();
            Dictionary<int, object[]> ctrlMsgIdDic = new Dictionary<int, object[]>();
            ctrlMsgIdDic.Add(Define.WordID.NewexistenceToolDownload, message);
            flyout.CtrlMessageID = ctrlMsgIdDic;
            // Unlike the disk notice, which sets -1, this notice carries a link control.
            flyout.CtrlControlID = Define.WordID.ClickWordLink;
            flyout.EventID = GeneralDefine.EventIDIndex.FlyoutMessage_NewexistenceToolDownload;
            flyout.MessageKind = 0;

            vitemData = new ViewItemData();
            vitemData.ItemID = Define.ItemID_AddMessage;
            vitemData.Value = flyout;

            ret.Add(vitemData);

            return ret;
        }

        /// <summary>
        /// Sets ToolVer_New and rebuilds _firmVerData. Any exception is logged and swallowed, so if
        /// ProductVersionCheck throws, ToolVer_New keeps its earlier value and _firmVerData is not
        /// replaced.
        /// </summary>
        private void GetLastVersionInfo()
        {
            try
            {
                // ツールバージョンチェック
                string installedVersion = string.Empty;
                string latestVserstion = string.Empty;

                ProductVersionCheck(ref installedVersion, ref latestVserstion);

                // With no latest version reported, the installed version is shown instead. For
                // example, an empty latest with installed "2.1" sets "2.1".
                _itemValue.ToolVer_New = string.IsNullOrEmpty(latestVserstion) ? installedVersion : latestVserstion;

                _firmVerData = new FirmVerDataClass(_itemValue.ReadMode);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Error, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                                , "最新バージョン取得異常発生", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Holds the word text as it was before the tool message was appended; it is used to undo
        /// the append on the next call.
        /// </summary>
        private string _newToolWordBase = null;
        /// <summary>
        /// Holds the exact text last written by SetWord, so a later call can tell whether the
        /// stored word is still its own result.
        /// </summary>
        private string _newToolWordSet = null;

        /// <summary>
        /// 新バージョン情報取得
        /// </summary>
        /// <returns>表示メッセージ</returns>
        public string UpdateNewToolVersionNotification()
        {
            // The language picks one of the three tool messages; any other language falls back to
            // the English one.
            string ret = string.Empty;

            switch (SharedInstance.Language)
            {
                case WordingCtrl.LanguageType.JAPANESE:
                    ret = _itemValue.ToolMessage_J;
                    break;

                case WordingCtrl.LanguageType.ENGLISH:
                    ret = _itemValue.ToolMessage_E;
                    break;

                case WordingCtrl.LanguageType.CHINESE:
                    ret = _itemValue.ToolMessage_CH;
                    break;

                default:
                    ret = _itemValue.ToolMessage_E;
                    break;
            }

            // The loaded word is extended and written back; when the stored word is still the one
            // written here, the earlier loaded text is reused so the message is added only once.
            string baseWord = GetWord(Define.WordID.NewexistenceToolDownload);
            // Worked case: the loaded word is "A" and the message is "B". The first call stores
            // "AB". On the next call GetWord returns "AB", which equals _newToolWordSet, so the
            // base goes back to "A" and "AB" is written again. After the word files are reloaded,
            // GetWord returns "A", which no longer matches, so "A" becomes the new base.
            if (_newToolWordSet != null && baseWord == _newToolWordSet)
            {
                baseWord = _newToolWordBase;
            }
            _newToolWordBase = baseWord;
            _newToolWordSet = baseWord + ret;
            SetWord(Define.WordID.NewexistenceToolDownload, _newToolWordSet);
            // Only the message is returned, not the combined word.
            return ret;
        }

        /// <summary>
        /// Returns one low-space flyout when drive C is ready and its free space is below
        /// _itemValue.HDDCapacity in MB, otherwise null.
        /// </summary>
        public List<ViewItemData> GetItemData_FlyoutMessage_DiskCapa()
        {
            List<ViewItemData> ret = new List<ViewItemData>();

            ViewItemData vitemData = null;

            //HDD残量表示
            FlyoutMessageCtrl flyout = new FlyoutMessageCtrl();
            flyout.Name = "firmDownload";

            DriveInfo strDriveInfo = new DriveInfo("C");
            string capacitySt = string.Empty;
            if (strDriveInfo.IsReady == true)
            {
                // Bytes are converted to whole MB (1048576 = 1024 × 1024), rounding down. For
                // example, 524,288,000 free bytes gives 500. With HDDCapacity at 1000 the notice
                // shows "500 MB"; at 500 or less, nothing is shown.
                int capacity = (int)(strDriveInfo.TotalFreeSpace / 1048576);
                if (_itemValue.HDDCapacity > capacity)
                {
                    capacitySt = capacity + " MB";
                }
            }
            // An empty string means either that the drive was not ready or that there was enough
            // space, and in both cases null is returned.
            if (capacitySt.Length > 0)
            {
                Object[] message =
                {
                    capacitySt
                };

                Dictionary<int, object[]> ctrlMsgIdDic = new Dictionary<int, object[]>();
                ctrlMsgIdDic.Add(Define.WordID.LackDiskCapacityDownload, message);
                flyout.CtrlMessageID = ctrlMsgIdDic;
                flyout.CtrlControlID = -1;
                flyout.EventID = GeneralDefine.EventIDIndex.FlyoutMessage_LackDiskCapacityDownload;
                flyout.MessageKind = 3;

                vitemData = new ViewItemData();
                vitemData.ItemID = Define.ItemID_AddMessage;
                vitemData.Value = flyout;
                ret.Add(vitemData);

                return ret;
            }

            return null;
        }

        /// <summary>
        /// 有効なメンテナンス情報取得
        /// </summary>
        /// <returns></returns>
        public async Task<List<ViewItemData>> GetItemData_FlyoutMessage_Maintenance()
        {
            // iLogに記録
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                            , CommonDefine.LogContents.CheckMaintenanceInfo, CommonDefine.LogContents.Start);

            // The maintenance list is fetched inside Task.Run and awaited, so the fetch runs on a
            // pool thread instead of the caller's thread.
            Task<List<MaintenanceModel>> task = Task.Run(() =>
            {
                List<MaintenanceModel> MaintenanceList = MaintenanceModel.GetValidShowMaintenance();
                if (MaintenanceList == null)
                {
                    // iLogに記録
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                                    , CommonDefine.LogContents.CheckMaintenanceInfo, CommonDefine.LogContents.Complete, CommonDefine.LogContents.NoData);
                }

                return MaintenanceList;
            });

            await task;

            List<ViewItemData> ret = null;
            // The task has already completed at this point, so Result returns at once without
            // blocking.
            List<MaintenanceModel> MaintenanceList = task.Result;

            // Both a null list and an empty list leave ret null, so callers receive null instead
            // of an empty list.
            if (MaintenanceList != null && MaintenanceList.Count > 0)
            {
                ret = new List<ViewItemData>();

                foreach (MaintenanceModel item in MaintenanceList)
                {
                    // DateTime.Parse throws on text it cannot read, which faults the returned task
                    // and drops every item in the batch.
                    DateTime dtStart = DateTime.Parse(item.start);
                    DateTime dtEnd = DateTime.Parse(item.end);

                    // The "g" format gives the short date and short time of the current thread's
                    // culture.
                    object[] message =
                    {
                        dtStart.ToString("g", Thread.CurrentThread.CurrentCulture),
                        dtEnd.ToString("g", Thread.CurrentThread.CurrentCulture)
                    };

                    Dictionary<int, object[]> ctrlMsgIdDic = new Dictionary<int, object[]>();
                    ctrlMsgIdDic.Add(Define.WordID.MaintenanceInfoTimeSet, message);

                    FlyoutMessageCtrl flyout = new FlyoutMessageCtrl();
                    flyout.Name = GeneralDefine.FlyoutMessageName.MaintenanceInfo;
                    // Japanese uses link_jp and every other language uses link_en. A missing link
                    // becomes "", which then hides the link control below.
                    if (SharedInstance.Language == WordingCtrl.LanguageType.JAPANESE)
                    {
                        flyout.LinkUrl = (string.IsNullOrEmpty(item.link_jp) ? "" : item.link_jp);
                    }
                    else
                    {
                        flyout.LinkUrl = (string.IsNullOrEmpty(item.link_en) ? "" : item.link_en);
                    }
                    flyout.CtrlMessageID = ctrlMsgIdDic;
                    // -1 here means no link control is shown for an item without a URL.
                    flyout.CtrlControlID = (string.IsNullOrEmpty(flyout.LinkUrl) ?
                                        -1 : Define.WordID.MaintenanceInfoLink);
                    flyout.CtrlCheckBoxID = Define.WordID.MaintenanceInfoCheck;
                    flyout.EventID = GeneralDefine.EventIDIndex.FlyoutMessage_MaintenanceInfoReported;
                    flyout.DisplayEventID = GeneralDefine.EventIDIndex.FlyoutMessage_MaintenanceWarn;
                    flyout.MaintenanceID = item.index;

                    // All maintenance notices use kind 5, compared with 0 for the new-version
                    // notice and 3 for the disk notice.
                    flyout.MessageKind = 5;

                    ViewItemData vitemData = new ViewItemData();
                    vitemData.ItemID = Define.ItemID_AddMessage;
                    vitemData.Value = flyout;

                    // AddItem
                    ret.Add(vitemData);
                }
            }

            // iLogに記録
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                            , CommonDefine.LogContents.CheckMaintenanceInfo, CommonDefine.LogContents.Complete);

            return ret;
        }

        /// <summary>
        /// 最新なメンテナンス情報取得
        /// </summary>
        /// <returns></returns>
        public async Task<List<ViewItemData>> GetItemData_FlyoutMessage_Newest_Maintenance()
        {
            // iLogに記録
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                            , "最新なメンテナンス情報取得", CommonDefine.LogContents.Start);

            Task<List<MaintenanceModel>> task = Task.Run(() =>
            {
                List<MaintenanceModel> MaintenanceList = MaintenanceModel.GetOpenMaintenance();
                if (MaintenanceList == null)
                {
                    // iLogに記録
                    SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                                    , CommonDefine.LogContents.CheckMaintenanceInfo, CommonDefine.LogContents.Complete, CommonDefine.LogContents.NoData);
                }

                return MaintenanceList;
            });

            await task;

            List<ViewItemData> ret = null;
            List<MaintenanceModel> MaintenanceList = task.Result;

            if (MaintenanceList != null && MaintenanceList.Count > 0)
            {
                ret = new List<ViewItemData>();

                foreach (MaintenanceModel item in MaintenanceList)
                {
                    FlyoutMessageCtrl flyout = new FlyoutMessageCtrl();

                    flyout.Name = GeneralDefine.FlyoutMessageName.MaintenanceInfo;

                    DateTime dtStart = DateTime.Parse(item.start);
                    DateTime dtEnd = DateTime.Parse(item.end);

                    object[] message =
                    {
                        dtStart.ToString("g", Thread.CurrentThread.CurrentCulture),
                        dtEnd.ToString("g", Thread.CurrentThread.CurrentCulture)
                    };

                    Dictionary<int, object[]> ctrlMsgIdDic = new Dictionary<int, object[]>();
                    ctrlMsgIdDic.Add(Define.WordID.MaintenanceInfoTimeSet, message);
                    flyout.CtrlMessageID = ctrlMsgIdDic;
                    // Unlike the valid-maintenance variant, the link control id is set even when
                    // LinkUrl ends up empty.
                    flyout.CtrlControlID = Define.WordID.MaintenanceInfoLink;
                    flyout.CtrlCheckBoxID = Define.WordID.MaintenanceInfoCheck;
                    flyout.EventID = GeneralDefine.EventIDIndex.FlyoutMessage_MaintenanceInfoReported;
                    flyout.DisplayEventID = GeneralDefine.EventIDIndex.FlyoutMessage_MaintenanceWarn;
                    flyout.MaintenanceID = item.index;

                    flyout.MessageKind = 5;
                    if (SharedInstance.Language == WordingCtrl.LanguageType.JAPANESE)
                    {
                        flyout.LinkUrl = (string.IsNullOrEmpty(item.link_jp) ? "" : item.link_jp);
                    }
                    else
                    {
                        flyout.LinkUrl = (string.IsNullOrEmpty(item.link_en) ? "" : item.link_en);
                    }

                    ViewItemData vitemData = new ViewItemData();
                    vitemData.ItemID = Define.ItemID_AddMessage;
                    vitemData.Value = flyout;

                    // AddItem
                    ret.Add(vitemData);
                }
            }

            // iLogに記録
            SharedInstance.AppLog.Write(AppLogCtrl.LogLevel.Debug, MethodBase.GetCurrentMethod().DeclaringType.Name, "", MethodBase.GetCurrentMethod().Name
                                                            , "最新なメンテナンス情報取得", CommonDefine.LogContents.Complete);

            return ret;
        }

        /// <summary>
        /// Words are read from WordCtrl, not from SharedInstance.Wording, which the extension
        /// software view reads directly.
        /// </summary>
        public string GetWord(int wordID)
        {
            return WordCtrl.GetWord(wordID);
        }

        public void SetWord(int wordID, string strWord)
        {
            WordCtrl.SetWord(wordID, strWord);
        }

        /// <summary>
        /// Loads the words for langId and then derives the fonts from them, so it must run before
        /// any word or font size is read.
        /// </summary>
        public void SetupWordEnvironment(int langId)
        {
            SharedInstance.Wording = new WordingCtrl();
            // The integer is cast straight to the enum, so a value with no matching member falls
            // to the English branch of UpdateNewToolVersionNotification.
            SharedInstance.Language = (WordingCtrl.LanguageType)langId;

            string[] wordFiles = {
                                Path.Combine(SharedInstance.DataPath, "words_TORVEZA.csv"), 
                                Path.Combine(SharedInstance.DataPath, CommonDefine.PSSMT_MNT_WORDS_FILE),
                                Path.Combine(SharedInstance.DataPath, CommonDefine.PSSMT_CMN_WORDS_FILE),
                                };
            // All three word files are loaded together for the chosen language.
            WordCtrl.LoadFile(langId, wordFiles);
            // This runs after the load so that the tool message is appended to freshly loaded
            // text; the match check in that method then takes the reloaded word as its new base.
            UpdateNewToolVersionNotification();
            SharedInstance.StdFontFaceName = WordCtrl.GetWord(Define.WordID.FontFamilyName);

            try
            {
                // A word that cannot be converted to a number, whether through a cast or a format
                // error, falls back to FONT_SIZE_DEFAULT through one of the two handlers.
                SharedInstance.FontSize14px = Convert.ToSingle(WordCtrl.GetWord(Define.WordID.FontSize));
            }
            catch (InvalidCastException)
            {
                SharedInstance.FontSize14px = CommonDefine.FONT_SIZE_DEFAULT;
            }
            catch (Exception)
            {
                SharedInstance.FontSize14px = CommonDefine.FONT_SIZE_DEFAULT;
            }

            // A null FontSizeType is treated as the default type. For example, a base of 14
            // becomes 17.5 for large and 10.5 for small, and standard or any unknown type keeps
            // 14.
            switch (_optionData.FontSizeType ?? CommonDefine.FONT_SIZE_TYPE_DEFAULT)
            {
                case CommonDefine.FONT_SIZE_TYPE_LARGE:
                    SharedInstance.FontSize14px *= 1.25f;
                    break;
                case CommonDefine.FONT_SIZE_TYPE_SMALL:
                    SharedInstance.FontSize14px *= 0.75f;
                    break;
                case CommonDefine.FONT_SIZE_TYPE_STANDERD:
                default:
                    break;
            }


            // Every other size is a fixed offset from the scaled base, so with 17.5 the results
            // are 23.5, 16.5, 19.5, 15.5 and 21.5.
            SharedInstance.FontSize20px = SharedInstance.FontSize14px + 6;
            SharedInstance.FontSize13px = SharedInstance.FontSize14px - 1;
            SharedInstance.FontSize16px = SharedInstance.FontSize14px + 2;
            SharedInstance.FontSize12px = SharedInstance.FontSize14px - 2;
            SharedInstance.FontSize18px = SharedInstance.FontSize14px + 4;

            // The navigation menu picks up its words only after the wording and fonts above are in
            // place.
            _naviMenuData.SetWord();
        }

        /// <summary>
        /// The first item is the column list; MakeDgData then appends the grid rows to the same
        /// list through ref.
        /// </summary>
        public List<ViewItemData> GetItemData_ProgressDevListWindowView(List<TargetDeviceInfo> devInfos)
        {
            List<int> dispColList = new List<int>();
            dispColList.Add(Define.DGColID.Check);
            dispColList.Add(Define.DGColID.CamModelNo);
            dispColList.Add(Define.DGColID.IpAddress);
            dispColList.Add(Define.DGColID.DevName);
            dispColList.Add(Define.DGColID.MacAddress);
            dispColList.Add(Define.DGColID.Progress);
            dispColList.Add(Define.DGColID.Notes);
            dispColList.Add(Define.DGColID.AttachedCameraType);

            List<ViewItemData> ret = new List<ViewItemData>();

            ViewItemData item = new ViewItemData();
            item.ItemID = Define.ItemID_DispDevIDList;
            item.Value = dispColList;
            ret.Add(item);

            DGDataManager dgdMng = new DGDataManager();
            dgdMng.MakeDgData(dispColList, devInfos, ref ret);

            // The IP-to-id table is rebuilt from the same device list that is shown.
            SaveDevInfoIpId(devInfos);

            _recorderMachineIps.Clear();


            return ret;
        }

        /// <summary>
        /// Rebuilds _devInfoIpIdTbl from scratch, keyed by the address text built from its bytes
        /// with the device id as the value.
        /// </summary>
        private void SaveDevInfoIpId(List<TargetDeviceInfo> devInfos)
        {
            _devInfoIpIdTbl.Clear();

            foreach (TargetDeviceInfo item in devInfos)
            {
                // IPアドレスが空の場合読み飛ばし
                if (ConvertIp.ToInt(item.IpAddress.ToString()) == 0) continue;

                _devInfoIpIdTbl.Add(
                    ConvertIp.ToString(item.IpAddress.GetAddressBytes()),
                    item.Id);
            }
        }

        /// <summary>
        /// Returns four items: setting, CA file path, IEEE 802.1X on/off and EAP method. User and
        /// passwords are not handed back to the view.
        /// </summary>
        public List<ViewItemData> GetItemData_CertManagementView()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ViewItemData data = new ViewItemData();

            data.ItemID = 10179;
            data.Value = _itemValue.CertMngSetting;
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10180;
            data.Value = _itemValue.CertMngCaFilePath;
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10181;
            data.Value = _itemValue.CertMngIEEE8021xOnOff;
            ret.Add(data);

            data = new ViewItemData();
            data.ItemID = 10185;
            data.Value = _itemValue.CertMngEAPMethods;
            ret.Add(data);

            return ret;
        }

        /// <summary>
        /// Writes view values into _itemValue by item id and ignores unknown ids. Each value must
        /// have the type its case casts to, or the cast throws partway through the list and leaves
        /// the earlier items already applied.
        /// </summary>
        public void SetItemData_CertManagementView(List<ViewItemData> itemDataList)
        {
            foreach (ViewItemData item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case 10179:
                        _itemValue.CertMngSetting = (int)item.Value;
                        break;
                    case 10180:
                        _itemValue.CertMngCaFilePath = (string)item.Value;
                        break;
                    case 10181:
                        _itemValue.CertMngIEEE8021xOnOff = (int)item.Value;
                        break;
                    case 10182:
                        _itemValue.CertMngUser = (string)item.Value;
                        break;
                    case 10183:
                        // Both password fields arrive as SecureString and are stored in _itemValue
                        // as plain strings.
                        var passwordItem = (SecureString)item.Value;
                        _itemValue.CertMngPassword = passwordItem.ConvertToString();
                        break;
                    case 10184:
                        var rePasswordItem = (SecureString)item.Value;
                        _itemValue.CertMngRePassword = rePasswordItem.ConvertToString();
                        break;
                    case 10185:
                        _itemValue.CertMngEAPMethods = (int)item.Value;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// InitializeBasic sets up the devices, parallel count and cancel source before the
        /// certificate state is initialised from the ping option and DevDataDic.
        /// </summary>
        public CertificateMngModel MakeCertificateMngModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            CertificateMngModel ret = new CertificateMngModel();

            //機器情報反映
            ret.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);

            //証明書管理情報初期化
            ret.InitializeCertificateMngModel(_optionData.PingCheck, DevDataDic);

            return ret;
        }

        /// <summary>
        /// 証明書アップデートソフト.
        /// </summary>
        /// <param name="devList"></param>
        public void SetCertificateData(List<TargetDeviceInfo> devList)
        {
            // The same certificate values are copied to every listed device found in DevDataDic;
            // ids that are missing are skipped without an error.
            foreach (var devInfo in devList)
            {
                if (DevDataDic.ContainsKey(devInfo.Id) == false) continue;

                var devSetting = DevDataDic[devInfo.Id];

                //IEEE802_1x
                devSetting.IEEE802_1x.ExecutionType = _itemValue.CertMngSetting;
                devSetting.IEEE802_1x.IEEE802_1x_Setting = _itemValue.CertMngIEEE8021xOnOff;
                devSetting.IEEE802_1x.UserId = _itemValue.CertMngUser;
                devSetting.IEEE802_1x.Password = _itemValue.CertMngPassword;
                devSetting.IEEE802_1x.RePassword = _itemValue.CertMngRePassword;
                devSetting.IEEE802_1x.EAPMethods = _itemValue.CertMngEAPMethods;
                devSetting.IEEE802_1x.CaCertificatePath = _itemValue.CertMngCaFilePath;
                // The CGI is built from the device settings after all seven fields have been set.
                _objCgiCreate.CreateCgiIEEE802_1x(ref devSetting);
            }
        }

        /// <summary>
        /// The CA file has to exist only in reissue mode; every other mode passes. File.Exists also
        /// returns false for a null or empty path.
        /// </summary>
        public bool ExistsCertMngCaFileFile()
        {
            if (_itemValue.CertMngSetting != Const.CertMngSetting.CertMng_CertificateReissue)
                return true;

            return File.Exists(_itemValue.CertMngCaFilePath);
        }


        /// <summary>
        /// 拡張ソフトインストールビュー 表示アイテム取得
        /// </summary>
        /// <returns>表示アイテムリスト</returns>
        public List<ViewItemData> GetItemData_ExtensionSoftwareView()
        {
            List<ViewItemData> ret = new List<ViewItemData>();
            ViewItemData item = null;

            // The order of the ids here is the order in which columns are requested from
            // MakeDgData.
            List<int> dispColList = new List<int>();
            dispColList.Add(Define.DGColID.Check);
            dispColList.Add(335);
            dispColList.Add(339);
            dispColList.Add(368);
            dispColList.Add(Define.DGColID.DevName);

            dispColList.Add(390);
            dispColList.Add(391);

            dispColList.Add(379);
            dispColList.Add(393);
            dispColList.Add(375);
            dispColList.Add(392);
            dispColList.Add(394);
            dispColList.Add(395);
            dispColList.Add(396);
            dispColList.Add(397);
            dispColList.Add(398);
            dispColList.Add(399);
            dispColList.Add(400);
            dispColList.Add(401);
            dispColList.Add(402);
            dispColList.Add(403);
            dispColList.Add(404);

            DGDataManager dgdMng = new DGDataManager();
            dgdMng.MakeDgData(_objItemWordCtrl, dispColList, _tmpDevDataDic, ref ret);


            // The items that follow carry the label, the cell binder and navigation button 1
            // (visible, with its icon, text and event id); button 2 is only made visible.
            item = new ViewItemData();
            item.ItemID = Define.ItemID_SearchRangeLabelText;
            item.Value = GetWord(Define.WordID.ExtensionSoftInstall); // L"拡張ソフトインストール";
            ret.Add(item);

            item = new ViewItemData();
            item.ItemID = Define.ItemID_DatagridCellDataBinder;
            item.Value = _objItemWordCtrl;
            ret.Add(item);

            // ボタン入力系
            item = new ViewItemData();
            item.ItemID = Define.ItemID_NaviMenuBtn1Visibility;
            item.Value = Visibility.Visible;
            ret.Add(item);

            item = new ViewItemData();
            item.ItemID = Define.ItemID_NaviMenuBtn2Visibility;
            item.Value = Visibility.Visible;
            ret.Add(item);

            item = new ViewItemData();
            item.ItemID = Define.ItemID_NaviMenuBtn1Icon;

            // FindResource throws when the IconColorBase resource is not defined in the
            // application.
            IconItemData ici = new IconItemData("updateDevice", (SolidColorBrush)Application.Current.FindResource("IconColorBase"));

            item.Value = ici;
            ret.Add(item);

            item = new ViewItemData();
            item.ItemID = Define.ItemID_NaviMenuBtn1Text;
            item.Value = SharedInstance.Wording.GetWord(Define.WordID.UpdateDoing);

            ret.Add(item);

            item = new ViewItemData();
            item.ItemID = Define.ItemID_NaviMenuBtn1CtrlId;
            item.Value = GeneralDefine.EventIDIndex.ExtensionSoftInstall;
            ret.Add(item);

            return ret;
        }

        /// <summary>
        /// Rebuilds _tmpDevDataDic. With no list, it takes the displayed devices that are checked;
        /// with a list, it takes every listed device whatever its check state. In both cases only
        /// camera models that pass IsModelKMS are kept.
        /// </summary>
        public void SetExtensionSoftwareTargetDataToTmp(List<int> targetIDList = null)
        {
            _tmpDevDataDic = new Dictionary<int, DevSettingData>();

            //Target
            List<int> targetIDList_ = new List<int>();

            if (targetIDList == null)
            {
                // Copying through ToArray keeps this loop independent of later changes to
                // _dispDevIDList.
                targetIDList_.AddRange(_dispDevIDList.ToArray());
            }
            else
            {
                targetIDList_ = targetIDList;
            }

            foreach (int deviceId in targetIDList_)
            {
                // An id that is not in DevDataDic throws here instead of being skipped.
                DevSettingData devData = DevDataDic[deviceId];

                object tmpObj = (bool)false;
                devData.GetItemValue(DevSettingData.DeviceProperty.IsCheck, ref tmpObj);
                // The check box matters only when no explicit list was given.
                if ((bool)tmpObj || targetIDList != null)
                {
                    int modelType = devData.ModelType;
                    int modelNo = devData.ModelNo;

                    if ((modelType == GeneralDefine.ModelType.Camera) && (DeviceInfoBasic.IsModelKMS((SystemAdmin.ModelCamera)modelNo)))
                    {
                        // 対象データのまま格納
                        _tmpDevDataDic.Add(deviceId, devData.Clone());
                    }
                }
            }
        }

        /// <summary>
        /// Collects the ids of checked rows that exist in DevDataDic. When the filter text is
        /// non-empty, only ids that are also in filterIDList are kept. For example, checked rows 3
        /// and 5 with filter "x" and list [5] give [5].
        /// </summary>
        public List<int> GetTargetExtSoft(DataTable dt, string filterStr, List<int> filterIDList)
        {
            List<int> ret = new List<int>();

            foreach (DataRow row in dt.Rows)
            {
                int deviceId = (int)row[Define.DataGridColumnName.Index];

                if ((DevDataDic.ContainsKey(deviceId)) && (bool)row[Define.DataGridColumnName.Check])
                {
                    //フィルタ設定されているか
                    if (filterStr.Length > 0)
                    {
                        if (filterIDList.IndexOf(deviceId) >= 0)
                        {
                            ret.Add(deviceId);
                        }
                    }
                    else
                    {
                        ret.Add(deviceId);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Replaces a device's main data with its temporary copy only when the device finished in
        /// the Success state, both dictionaries hold its id, and the result is a success or its
        /// error detail is ParameterErr.
        /// </summary>
        public void CopyExtSoft_TmpToMain(TargetDeviceInfo devInfo)
        {
            if (devInfo.DeviceState != SystemAdmin.eProgressDeviceStates.Success)
                return;

            if (DevDataDic.ContainsKey(devInfo.Id) == false)
                return;

            if (_tmpDevDataDic.ContainsKey(devInfo.Id) == false)
                return;

            if (DeviceDataInfo.IsSuccess(devInfo.Result))
            {
                // The entry is removed first because Add would throw on an id that already exists.
                DevDataDic.Remove(devInfo.Id);

                DevDataDic.Add(devInfo.Id, _tmpDevDataDic[devInfo.Id]);
            }
            else
            {
                // ErrDetailでエラー判定
                int errDetail = Utility.GetDllErrDetail(devInfo.Result);

                // Any other error detail keeps the main data unchanged.
                if (errDetail == Define.ErrDetail.ParameterErr)
                {
                    DevDataDic.Remove(devInfo.Id);

                    DevDataDic.Add(devInfo.Id, _tmpDevDataDic[devInfo.Id]);
                }
            }
        }

        /// <summary>
        /// Returns one item, 10211, which is collapsed when ActionMode is 0 and visible for any
        /// other mode.
        /// </summary>
        public List<ViewItemData> GetItemData_InitializeSettingsView()
        {
            List<ViewItemData> ret = new List<ViewItemData>();

            ViewItemData item = new ViewItemData();
            item.ItemID = 10211;
            if (OptionData.ActionMode == 0)
            {
                item.Value = Visibility.Collapsed;
            }
            else
            {
                item.Value = Visibility.Visible;
            }

            ret.Add(item);

            return ret;
        }
    }
}
