/*
 * Builds the data behind the firmware screens of this admin console: ViewItemData lists keyed by
 * numeric item IDs for the confirm, version-up, CU980 and download views, filtered and reshaped
 * TargetDeviceInfo lists, and the worker models FirmVerupModel, FirmVerupCU980Model and
 * FirmDownloadModel. Grid content comes from DGDataManager.MakeDgData with a list of column IDs,
 * after which the methods append fixed items or adjust the generated columns and rows. On the
 * download side, MakeFirmDownloadDevDispList groups devices by model and version and checks the
 * #FirmWare folder under OptionData.OutputDirPath. It gives State 3 to rows whose zip is missing,
 * which is the state the list overload of MakeFirmDownloadDevList keeps and the state that enables
 * the start button of the confirm view. State shared across methods lives in DevDataDic, whose
 * per-device settings are read for versions and written for display mode and versions, and in
 * _itemValue, which holds the CU980 inputs, the own IP and timeouts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Data;
using System.IO;
using System.Windows;
using System.Runtime.InteropServices;

using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;

using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// MainWindow画面で使用するModel(画面機能ごとに用意する想定)
    /// ModelはView層(画面)やHandler層に公開する必要のないデータは公開しない。
    /// このクラスにはView層の機能は含まない。
    /// (ボタンコントロールやラベルへの文言の埋め込み等)
    /// </summary>
    public partial class MainModel
    {

        #region パブリック メソッド

        #region FirmConfirmView用

        #region ビュー画面構築用

        /// <summary>
        /// FirmConfirmViewに表示する内容を組み立てる：ファームダウンロード用
        /// </summary>
        /// <param name="devInfos">対象機器情報</param>
        /// <returns>表示情報</returns>
        public List<ViewItemData> GetItemData_FirmConfirmViewForDownload(List<TargetDeviceInfo> devInfos)
        {
            // Returns the grid items from MakeDgData followed by four fixed items in this order:
            // the message word, the FirmDownload icon, the start button label and the start button
            // enable flag.
            List<ViewItemData> list = new List<ViewItemData>();
            ViewItemData itemData;

            //機器リストの作成
            List<int> DispIDs = new List<int>();
            DispIDs.Add(342);   //    機種名
            DispIDs.Add(380);   //    現バージョン
            DispIDs.Add(381);   //    新バージョン
            DispIDs.Add(382);   //    台数
            DispIDs.Add(376);   //    対象
            DispIDs.Add(371);   //    IPアドレス(PPP)の追加

            DGDataManager dgManager = new DGDataManager();
            // MakeDgData appends its grid items to list through ref, so the fixed items added
            // below always come after them.
            dgManager.MakeDgData(DispIDs, devInfos, ref list);

            //メッセージの作成
            itemData = new ViewItemData();
            itemData.ItemID = 10328;
            itemData.Value = 13160009;
            list.Add(itemData);

            //ファイルエクスプローラのアイコンを作成する
            IconItemData icon = new IconItemData("FirmDownload");
            itemData = new ViewItemData();
            itemData.ItemID = 10156;
            itemData.Value = icon.Icon;
            list.Add(itemData);

            //開始ボタン文字列
            itemData = new ViewItemData();
            itemData.ItemID = 10158;
            itemData.Value = 13160018;
            list.Add(itemData);

            //開始ボタンの有効無効判定
            bool enableFlag = false;
            // The start button is enabled by the first entry with State 3, the state
            // MakeFirmDownloadDevDispList gives a row whose zip is not yet in the download folder;
            // an empty list leaves the flag false.
            foreach (TargetDeviceInfo targetDev in devInfos)
            {
                if (targetDev.State == 3)
                {
                    enableFlag = true;
                    break;
                }
            }

            itemData = new ViewItemData();
            itemData.ItemID = 10157;
            itemData.Value = enableFlag;
            list.Add(itemData);

            return list;
        }


        /// <summary>
        /// ローカルデータリストからデータを取得し
        /// TargetDeviceInfo値に変換する:ビュー構築用
        /// </summary>
        /// <returns></returns>
        public List<ViewItemData> GetDeviceListDataFirmVersionUp(List<TargetDeviceInfo> devInfos)
        {
            // Same grid build as the download confirm view but with progress, message, result and
            // file path columns; item 10117 is appended with a null value after the grid items.
            List<int> DispIDs = new List<int>();
            DispIDs.Add(377);   //設置場所 
            DispIDs.Add(333);   //機種カテゴリー
            DispIDs.Add(340);   //ステータス
            DispIDs.Add(342);   //機種名
            DispIDs.Add(343);   //現バージョン
            DispIDs.Add(359);   //IPアドレス
            //進捗状況
            DispIDs.Add(381);   //新バージョン
            DispIDs.Add(382);   //台数
            DispIDs.Add(383);   //進捗
            DispIDs.Add(384);   //メッセージ
            DispIDs.Add(385);   //結果
            DispIDs.Add(369);   //ファイルパス

            List<ViewItemData> list = new List<ViewItemData>();
            DGDataManager dgManager = new DGDataManager();
            dgManager.MakeDgData(DispIDs, devInfos, ref list);
            ViewItemData itemData = new ViewItemData();
            itemData.ItemID = 10117;
            itemData.Value = null;
            list.Add(itemData);
            return list;
        }


        /// <summary>
        /// ローカルデータリストからデータを取得し
        /// TargetDeviceInfo値に変換する:ビュー構築用
        /// ファーム配布用
        /// </summary>
        /// <returns></returns>
        public List<ViewItemData> GetDeviceListFirmDownload(List<TargetDeviceInfo> devInfos)
        {
            //オブジェクトの特殊化も行う
            List<ViewItemData> list = new List<ViewItemData>();

            // Builds the download grid, then post-processes two items MakeDgData produced: item
            // 10114, whose value is a list of column definitions, and item 10115, whose value is
            // the DataTable of rows.
            List<int> DispIDs = new List<int>();
            DispIDs.Add(377);   //設置場所 
            DispIDs.Add(333);   //機種カテゴリー
            DispIDs.Add(389);   //機種名
            DispIDs.Add(385);   //結果
            DispIDs.Add(369);   //ファイルパス

            DGDataManager dgManager = new DGDataManager();
            dgManager.MakeDgData(DispIDs, devInfos, ref list);

            //ファイルカラムサイズ拡張
            foreach (var item in list)
            {
                switch (item.ItemID)
                {
                    case 10114:
                        foreach (DataGridCustomColumnData colData in item.Value as List<DataGridCustomColumnData>)
                        {
                            if (colData.ColumnName == Define.DataGridColumnName.FileName)
                            {
                                // Widths are base widths times the scaling ratio, so with a ratio
                                // of 1.25 the file name and message columns become 275 and the
                                // progress bar 437.5; unmatched columns keep the width MakeDgData
                                // gave them.
                                colData.ColWidth = 220d * AcWpfUtility.CalculationWidthScalingRatio();
                            }
                            else if (colData.ColumnName == Define.DataGridColumnName.ProgressBar)
                            {
                                colData.ColWidth = 350d * AcWpfUtility.CalculationWidthScalingRatio();
                            }
                            else if (colData.ColumnName == Define.DataGridColumnName.Message)
                            {
                                colData.ColWidth = 220d * AcWpfUtility.CalculationWidthScalingRatio();
                            }
                 
                        }
                        break;
                    case 10115:
                        // Every row starts with Process 4 and the before-download word as its
                        // message, whatever the row held before.
                        int wordIDDownloadBefore = 11150032; //ダウンロード前
                        foreach (System.Data.DataRow row in (item.Value as System.Data.DataTable).Rows)
                        {
                            row[Define.DataGridColumnName.Process] = 4;
                            row[Define.DataGridColumnName.Message] = WordCtrl.GetWord(wordIDDownloadBefore);
                        }
                        break;
                    default:
                        break;
                }
            }
            return list;
        }

        public FirmVerupModel MakeFirmVerupModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            //ログの出力先を決める。
            //ベース
            //  output/WorkLogの決め打ちで作成する
            //サブフォルダ
            //　yyyymmddで作成する
            string logDir = Path.Combine(OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));

            // Logs go to OutputDirPath/WorkLog/<yyyyMMdd>, one folder per day of the call; the
            // path is only passed on here, not created. InitializeBasic gets the device list,
            // parallel count and cancel source, then InitializeFirmVerup gets the log folder, the
            // ping option, the log flag with a null FirmUpWithLog read as false, and the own IP as
            // a string.
            FirmVerupModel firmVerModel = new FirmVerupModel();
            firmVerModel.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            firmVerModel.InitializeFirmVerup(logDir, _optionData.PingCheck, (OptionData.FirmUpWithLog != null && OptionData.FirmUpWithLog.Value), ConvertIp.ToString(_itemValue.MyIPAddr) );

            //機種限定処理追加
            DeviceCtrl.TimeoutSendVersionUpFile = _itemValue.TimeoutSendVersionUpFile;
            // These timeouts are static members of DeviceCtrl, so setting them here changes them
            // for every later DeviceCtrl use, not only for the returned model.
            DeviceCtrl.TimeoutGetSetdata = _itemValue.TimeoutGetSetdata;
            DeviceCtrl.TimeoutSetup_verup = _itemValue.TimeoutSetup_verup;

            return firmVerModel;
        }

        /// <summary>
        /// ファームアップ対象外の機器を除外する
        /// </summary>
        /// <returns></returns>
        public List<TargetDeviceInfo> FilterTargetFirmUpDevList(List<TargetDeviceInfo> devInfos)
        {
           // Keeps devices in input order but drops every DevType 4 device and the DevType 1
           // devices rejected by the model checks; other DevType values pass unchanged.
           List<TargetDeviceInfo> retList = new List<TargetDeviceInfo>();

            foreach (TargetDeviceInfo targetDev in devInfos)
            {
                if (targetDev.DevType == 1)
                {
                    // A DevType 1 device is skipped when IsModelCameraBB is true or
                    // IsModelUniphierS returns 0, and also when IsModelCameraValueCam is true.
                    if (DeviceInfoBasic.IsModelCameraBB((SystemAdmin.ModelCamera)targetDev.ModelNo) || DeviceInfoBasic.IsModelUniphierS((SystemAdmin.ModelCamera)targetDev.ModelNo) == 0)
                    {
                        continue;
                    }
                    if (DeviceInfoBasic.IsModelCameraValueCam((SystemAdmin.ModelCamera)targetDev.ModelNo))
                    {
                        continue;
                    }
                }
                else if (targetDev.DevType == 4)
                {
                    continue;
                }
                retList.Add(targetDev);
            }
            return retList;
        }

        public List<TargetDeviceInfo> MakeFirmVerupDevList(List<TargetDeviceInfo> devInfos, System.Data.DataTable dispDT)
        {
            // Collects the model name plus current version of every checked grid row into a set;
            // the Check column is cast to bool, so each row must hold a bool there.
            Dictionary<string, bool> nameAndVer = new Dictionary<string, bool>();
            foreach (DataRow  row in dispDT.Rows)
            {
                //チェックオンのみ
                if ((bool)row[Define.DataGridColumnName.Check] == true)
                {
                    // The key joins name and version without a separator, e.g. model M1 at version
                    // 2.00 gives "M12.00"; the same format is built from each TargetDeviceInfo
                    // below.
                    string key = string.Format ("{0}{1}", row[Define.DataGridColumnName.ModelName], row[Define.DataGridColumnName.CurrentVersion]);
                    if (nameAndVer.ContainsKey(key) == false)
                    {
                        nameAndVer.Add(key, true);
                    }
                }
            }
            List<TargetDeviceInfo> retList = new List<TargetDeviceInfo>();
            // Every device whose name and version match a checked row is returned, so checking one
            // grouped row selects all devices of that model and version, in devInfos order.
            foreach (var targetDev in devInfos)
            {
                string key = string.Format("{0}{1}", targetDev.ModelName, targetDev.Version);
                if (nameAndVer.ContainsKey(key) == true)
                {
                    retList.Add(targetDev);
                }
            }

            return retList;
        }

        public int GetProgressValue(TargetDeviceInfo devInfo)
        {
            // -1 means no progress value; only two detail codes map to a percentage. The switch
            // acts on the value GetDllErrDetail returns for Result, not on Result itself.
            int percent = -1;   //進捗(%)
            switch (Utility.GetDllErrDetail(devInfo.Result))
            {
                case 28038:
                    // Code 28038 yields 10 only while Result2 is false; with Result2 true the
                    // value stays -1.
                    if (devInfo.Result2 == false)
                    {
                        percent = 10;
                    }
                    break;

                case 28041:
                    percent = 90;
                    break;
            }

            return percent;
        }

        public void FirmUpComplete(TargetDeviceInfo devInfo)
        {
            // Versions change only for a device that reached Completed with a successful result
            // and has an entry in DevDataDic; in every other case nothing is written.
            if (devInfo.DeviceState != AcCommon.SystemAdmin.eProgressDeviceStates.Completed)
            {
                return;
            }

            if (DeviceDataInfo.IsSuccess(devInfo.Result) == false)
            {
                return;
            }

            if (DevDataDic.ContainsKey(devInfo.Id) == true)
            {
                //現バージョンを
                //１）前バージョンに表示
                object val = null;
                // The current fileVersion is copied to RecordFileVersion before being overwritten
                // with AfterVersion; reversing the two steps would store the new version in both.
                DevDataDic[devInfo.Id].GetItemValue(DevSettingData.DeviceProperty.fileVersion, ref val);
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.RecordFileVersion, val);
                //２）現バージョンを変更
                DevDataDic[devInfo.Id].SetItemValue(DevSettingData.DeviceProperty.fileVersion, devInfo.AfterVersion);
            }
        }
        #endregion
        #endregion

        #region FirmVersionUpCU980View用
        /// <summary>
        /// FirmVersionUpCU980Viewに表示する内容を組み立てる
        /// </summary>
        /// <returns>表示情報</returns>
        public List<ViewItemData> GetItemData_FirmVersionUpCU980ViewModel()
        {
            ViewItemData viewData = null;
            List<ViewItemData> retList = new List<ViewItemData>();

            // Item IDs 10153 and 10154 must match the IDs read back in
            // SetItemData_FirmVersionUpCU980ViewModel.
            viewData = new ViewItemData();
            viewData.ItemID = 10153;
            viewData.Value = _itemValue.CU980IPAddr;
            retList.Add(viewData);

            viewData = new ViewItemData();
            viewData.ItemID = 10154;
            viewData.Value = _itemValue.CU980FirmPath;
            retList.Add(viewData);

            return retList;
        }

        public void SetItemData_FirmVersionUpCU980ViewModel(List<ViewItemData> itemDataList)
        {
            // Only items 10153 and 10154 are applied and other IDs are ignored; the as-cast stores
            // null for any value that is not a string.
            foreach (ViewItemData item in itemDataList)
            {
                switch (item.ItemID)
                {
                    case 10153:
                        _itemValue.CU980IPAddr = item.Value as string;
                        break;
                    case 10154:
                        _itemValue.CU980FirmPath = item.Value as string;
                        break;
                }
            }
        }

        public FirmVerupCU980Model MakeFirmVerupCU980Model()
        {
            FirmVerupCU980Model firmVerModel = new FirmVerupCU980Model();
            // Uses the CU980 address and firmware path last stored through
            // SetItemData_FirmVersionUpCU980ViewModel, plus the own IP converted to a string.
            firmVerModel.InitializeFirmVerupCU980(_itemValue.CU980IPAddr, _itemValue.CU980FirmPath,  ConvertIp.ToString(_itemValue.MyIPAddr));

            return firmVerModel;
        }

        public string GetCU980ResultMessage(int resultID)
        {
            // Result IDs 48 to 52 each map to a word; any other ID returns an empty string.
            string message = string.Empty;
            switch (resultID)
            {
                case 48:
                    message = WordCtrl.GetWord(11150001);
                    break;
                case 49:
                    message = WordCtrl.GetWord(11150106);
                    break;
                case 50:
                    message = WordCtrl.GetWord(11150107);
                    break;
                case 51:
                    message = WordCtrl.GetWord(11150108);
                    break;
                case 52:
                    message = WordCtrl.GetWord(11150105);
                    break;
            }

            return message;
        }

        public bool IsExistsCU980Firm()
        {
            // File.Exists returns false for a null or empty path, so an unset path reads as no
            // firmware file.
            return File.Exists(_itemValue.CU980FirmPath);
        }

        #endregion

        #region FirmDownloadView用

        public string GetFirmDownloadPath()
        {
            // The download folder is the fixed subfolder #FirmWare under OptionData.OutputDirPath;
            // the model and display methods below build their zip paths from it.
            string downloadPath = Path.Combine(OptionData.OutputDirPath, "#FirmWare");
            return downloadPath;
        }

        public FirmDownloadModel MakeFirmDownloadModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            string saveDir = GetFirmDownloadPath();
            // The folder is created before any path is assigned, so the download model receives a
            // folder that exists.
            if (Directory.Exists(saveDir) == false)
            {
                //フォルダがないなら、まずフォルダを作る
                Directory.CreateDirectory(saveDir);
            }

            foreach (TargetDeviceInfo targetDev in devList)
            {
                // The zip name is the text after the last slash of FirmwarePath1, e.g.
                // a/b/fw_1.zip gives fw_1.zip combined with saveDir; with no slash LastIndexOf
                // returns -1 and the whole value is used.
                int lastindex = targetDev.FirmwarePath1.LastIndexOf('/');
                string zipFileName = targetDev.FirmwarePath1.Substring(lastindex + 1);
                targetDev.FirmwarePath2 = Path.Combine(saveDir, zipFileName);
            }

            FirmDownloadModel firmDownloadModel = new FirmDownloadModel();
            // FirmwarePath2 is written into the same TargetDeviceInfo objects that the model is
            // then initialized with.
            firmDownloadModel.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            firmDownloadModel.InitializeFirmDownload(saveDir);
            return firmDownloadModel;
        }

        public List<TargetDeviceInfo> MakeFirmDownloadDevList(bool checkOnOnly = false)
        {
            // With checkOnOnly the candidates come from _dispDevIDList and unchecked devices are
            // dropped; otherwise every key of DevDataDic is tried. A device is added only when its
            // fileVersion is non-empty and _firmVerData finds a latest firmware for its category
            // and version.
            List<TargetDeviceInfo> temp = new List<TargetDeviceInfo>();
            //対象機器
            List<int> devIDs = new List<int>();
            if (checkOnOnly == true)
            {
                devIDs.AddRange(_dispDevIDList.ToArray());
            }
            else
            {
                devIDs.AddRange(DevDataDic.Keys.ToArray());
            }
            
            //一覧に表示されている機器のみ
            foreach (int devID in devIDs)
            {
                //チェックオフは収集しない・・・
                DevSettingData setting = DevDataDic[devID];

                // val is reused across the GetItemValue calls, each overwriting it through ref.
                object val = null;

                if (checkOnOnly == true)
                {
                    setting.GetItemValue(DevSettingData.DeviceProperty.Check, ref val);
                    bool isCheck = (bool)val;
                    if (isCheck == false)
                    {
                        continue;
                    }
                }

                setting.GetItemValue(DevSettingData.DeviceProperty.Category, ref val);
                String deviceType = (string)val;
                setting.GetItemValue(DevSettingData.DeviceProperty.fileVersion, ref val);
                string version = (string)val;

                // An empty version short-circuits before the search, so a device without a
                // reported version never becomes a target.
                if (version.Length > 0 &&
                   _firmVerData.SearchLatestFirmInfo(deviceType, version) != null)
                {
                    //配布対象可能なファームがあるので作成する
                    temp.Add(MakeTargetDeviceInfo(setting));
                }
            }


            return temp;
        }

        public List<TargetDeviceInfo> MakeFirmDownloadDevDispList(List<TargetDeviceInfo> devInfos)
        {
            //画面に表示されいてるデータを正とする
            //ファイルのダウンロード時に最新バージョンなどの特定を
            //ファーム管理JSONを使って更新しているため
            //表示するタイミングがズレると最会バージョンなどと
            //表示が整合性取れない。
            List<TargetDeviceInfo> list = new List<TargetDeviceInfo>();
            // Turns per-device targets into display rows: one row per model name and current
            // version, plus one row per missing intermediate firmware. It also marks in DevDataDic
            // which devices belong to shown rows.
            string saveDir = GetFirmDownloadPath();
            Dictionary<string, TargetDeviceInfo> nameAndVer = new Dictionary<string, TargetDeviceInfo>();
            Dictionary<string, TargetDeviceInfo> middleFwDic = new Dictionary<string, TargetDeviceInfo>();
            TargetDeviceInfo newTargetDevInfo = null;

            //ダウンロードフォルダのファイルを全て検索する
            List<string> lastFileList = Utility.FileListUp(saveDir);
            //名前&最新ファームバージョン　表示対象は１種類
            foreach (DevSettingData item in DevDataDic.Values)
            {
                // All devices are reset to DevInDisplayMode false first, so that only devices
                // matched in this call end up marked.
                item.SetItemValue(DevSettingData.DeviceProperty.DevInDisplayMode, false);
            }

            foreach (var targetDev in devInfos)
            {
                DevSettingData devSet = null;
                // Devices without a DevDataDic entry are ignored entirely, neither counted nor
                // shown.
                if (DevDataDic.ContainsKey(targetDev.Id) == true)
                {
                    devSet = DevDataDic[targetDev.Id];

                    //クリックして表示するのはダミー機器とする。
                    {
                        string key = string.Format("{0}{1}", targetDev.ModelName, targetDev.Version);

                        // The first device for a key creates the row with Quantity 1 and runs the
                        // firmware lookup; later devices with that key only raise Quantity, e.g.
                        // three devices of one model at one version give one row with Quantity 3.
                        if (nameAndVer.ContainsKey(key) == false)
                        {
                            newTargetDevInfo = new TargetDeviceInfo();
                            newTargetDevInfo.ModelName = targetDev.ModelName;
                            newTargetDevInfo.Version = targetDev.Version;
                            newTargetDevInfo.Quantity = 1;
                            nameAndVer.Add(key, newTargetDevInfo);
                        }
                        else
                        {
                            nameAndVer[key].Quantity += 1;
                            // A later duplicate is marked for display only if the first device's
                            // row got State 2 or 3; a row at State 4, or one with no firmware
                            // found, marks nothing.
                            if (nameAndVer[key].State == 2 ||
                                nameAndVer[key].State == 3)
                            {
                                devSet.SetItemValue(DevSettingData.DeviceProperty.DevInDisplayMode, true);
                            }
                            continue;
                        }

                        // When no latest firmware is found, the row stays in nameAndVer for
                        // counting but is never added to the returned list.
                        FirmInfoData info = _firmVerData.SearchLatestFirmInfo(newTargetDevInfo.ModelName, newTargetDevInfo.Version);
                        if (info != null)
                        {
                            //最新バージョン
                            //ファーム管理jsonからダウンロードパスを作成する
                            newTargetDevInfo.AfterVersion = info.FwVersion;
                            newTargetDevInfo.FirmwarePath1 = info.FwUri;
                            newTargetDevInfo.FirmwarePath2 = MakeUriToZipPath(info.FwUri, saveDir);
                            newTargetDevInfo.FirmwarePath3 = info.FirmID;
                            // State 2 means the zip is already in the download folder and needs no
                            // message; State 3 means it still has to be downloaded.
                            if (File.Exists(newTargetDevInfo.FirmwarePath2) == true)
                            {
                                newTargetDevInfo.State = 2;
                                newTargetDevInfo.Message = string.Empty;
                            }
                            else
                            {
                                newTargetDevInfo.State = 3;
                                newTargetDevInfo.Message = WordCtrl.GetWord(13150008);
                            }
                            list.Add(newTargetDevInfo);

                            int freeSpace1 = -1;
                            // When FirmUploadTwoStepModelContentCheck returns 2 and leaves
                            // freeSpace1 at 0, a matching non-zip file with the 999 prefix must
                            // also be in the folder. Without it the row becomes State 4 with its
                            // own message, and the intermediate check and display marking for this
                            // device are skipped.
                            if (Lorvolin.Bus.AdminConsole.AcRecCamCtrl.DeviceCtrl.FirmUploadTwoStepModelContentCheck(targetDev, ref freeSpace1) == 2 && freeSpace1 == 0)
                            {
                                if (SearchV999FWFileName(Path.GetFileNameWithoutExtension(newTargetDevInfo.FirmwarePath2), lastFileList) == false)
                                {
                                    newTargetDevInfo.State = 4;
                                    newTargetDevInfo.Message = WordCtrl.GetWord(13150009);
                                    continue;
                                }
                            }

                            // Walks back the chain of minimal versions: while the device's current
                            // version needs the MinimalfwVersion of the current firmware, that
                            // intermediate firmware's info replaces info for the next round. The
                            // loop ends on an empty minimal version, when no intermediate is
                            // needed, or when the search finds nothing.
                            while (info != null)
                            {
                                //途中バージョンを確認する必要あり
                                if (info.MinimalfwVersion.Length == 0)
                                {
                                    break;
                                }

                                //必須の途中ファームを確認
                                if (_firmVerData.IsNeedMiddleFW(targetDev.Version, info.MinimalfwVersion))
                                {
                                    info = _firmVerData.SearchVerMatchFWFirmInfo(targetDev.ModelName, info.MinimalfwVersion);
                                    if (info != null)
                                    {
                                        // Only intermediate firmware that is not yet downloaded
                                        // becomes a row; an existing zip adds nothing, but the
                                        // walk still goes on to that firmware's own minimal
                                        // version.
                                        string fullPathOfNeedMiddleFw = MakeUriToZipPath(info.FwUri, saveDir);
                                        //ダウンロードされていないなら
                                        if (File.Exists(fullPathOfNeedMiddleFw) == false)
                                        {
                                            //リストに追加する
                                            string key2 = string.Format("{0}{1}", targetDev.ModelName, info.FwVersion);

                                            // Intermediate rows are shared per model and
                                            // intermediate version, e.g. two different current
                                            // versions of one model that need the same
                                            // intermediate give one row with Quantity 2; the row
                                            // keeps the first device's current version.
                                            if (middleFwDic.ContainsKey(key2) == false)
                                            {
                                                TargetDeviceInfo tempDevInfo = new TargetDeviceInfo();
                                                tempDevInfo.ModelName = targetDev.ModelName;
                                                tempDevInfo.Version = targetDev.Version;
                                                tempDevInfo.AfterVersion = info.FwVersion;
                                                tempDevInfo.Quantity = 1;
                                                tempDevInfo.FirmwarePath1 = info.FwUri;
                                                tempDevInfo.FirmwarePath2 = fullPathOfNeedMiddleFw;
                                                tempDevInfo.FirmwarePath3 = info.FirmID;
                                                tempDevInfo.State = 3;
                                                tempDevInfo.Message = WordCtrl.GetWord(13150008);
                                                list.Add(tempDevInfo);
                                                middleFwDic.Add(key2, tempDevInfo);
                                            }
                                            else
                                            {
                                                middleFwDic[key2].Quantity += 1;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // The first device of a row is marked for display here, after the
                            // intermediate check.
                            if (nameAndVer[key].State == 2 ||
                                nameAndVer[key].State == 3)
                            {
                                devSet.SetItemValue(DevSettingData.DeviceProperty.DevInDisplayMode, true);
                            }
                        }
                    }
                }
            }

            return list;
        }

        public List<TargetDeviceInfo> MakeFirmDownloadDevList(List<TargetDeviceInfo> devInfos)
        {
            // Keeps only State 3 entries, one per zip file name taken from FirmwarePath2, in input
            // order; the kept objects are changed in place.
            List<TargetDeviceInfo> list = new List<TargetDeviceInfo>();
            //ダウンロードするファームは、まず重複しているものを省く
            Dictionary<string, TargetDeviceInfo> tempList = new Dictionary<string, TargetDeviceInfo>();
            int fakeID = 1000000;

            //対象のファームのみを絞り込む
            foreach (TargetDeviceInfo item in devInfos)
            {
                if (item.State == 3)
                {
                    string key = Path.GetFileName(item.FirmwarePath2);
                    if (tempList.ContainsKey(key) == false)
                    {
                        //パスを正規化し正しくファイル名を機械で最新ファームとダウンロード済みを比較できるようにしておく
                        item.ModelName = key;
                        // Each kept entry gets the zip file name as ModelName and an Id counting
                        // up from 1000000, so the first distinct file gets 1000000 and the second
                        // 1000001; a later entry with the same file name is dropped even if its
                        // model differs.
                        item.Id = fakeID;
                        list.Add(item);
                        tempList.Add(key, item);
                        //仮のIDはユニークになるメソッド
                        fakeID += 1;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 指定ディクレトリのUriとディレクトリからzipファイルまでのパスを作る
        /// </summary>
        /// <param name="uri"></param>
        /// <returns></returns>
        private string MakeUriToZipPath(string uri, string saveDir)
        {
            // Example: uri a/b/fw_1.zip and folder D give D combined with fw_1.zip; a uri without
            // a slash is used whole as the file name.
            int lastindex = uri.LastIndexOf('/');
            string zipFileName = uri.Substring(lastindex + 1);
            return Path.Combine(saveDir, zipFileName);
        }

        private bool SearchV999FWFileName(string fileName, List<string> fileList)
        {
            // fileName must split on underscores into exactly two parts, and the second part must
            // be at least three characters long; otherwise the result is false.
            string[] splitFileStr = fileName.Split('_');
            if (splitFileStr.Count () != 2)
            {
                return false;
            }

            //名前を正規化する
            if (splitFileStr[1].Length < 3)
            {
                //ファイルフォーマットエラー
                return false;
            }

            //リテラルで確認する
            int specialModel1_1 = -1;
            int specialModel1_2 = -1;
            // ChangeModelNo turns the first part into two numbers. These numbers, together with
            // those of each candidate file, decide through IsFriendFirmwareType whether a
            // candidate matches.
            DeviceInfoBasic.ChangeModelNo(splitFileStr[0], ref specialModel1_1, ref specialModel1_2);

            //候補ファイル名を拡張子で判断
            foreach (string item in fileList)
            {
                 // Zip files are skipped, so only other files in the folder can satisfy the check.
                 string[] compStr = item.Split('_');
                //拡張子を確認し
                if (Path.GetExtension(item).ToUpper() == ".ZIP")
                {
                    //拡張子がzipなら省く
                    continue;
                }

                //_で区切られているいてファイル名
                if (compStr.Count() >= 2)
                {
                    // A candidate needs at least two underscore-separated parts, and only the
                    // first two are used.
                    int specialModel2_1 = -1;
                    int specialModel2_2 = -1;
                    DeviceInfoBasic.ChangeModelNo(compStr[0], ref specialModel2_1, ref specialModel2_2);
                    //リテラルで文字列を比較
                    if (DeviceCtrl.IsFriendFirmwareType((SystemAdmin.eSaDeviceKinds)specialModel1_1, specialModel1_2, specialModel2_2) == true)
                    {
                        // The search returns true at the first matching file whose second part
                        // starts with 999; it returns false when none matches or the list is
                        // empty.
                        if (compStr[1].Substring(0, 3) == "999")
                        {
                            //　すでにダウンロード済みなら、スキップ
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion
        #region FlyoutMessageCtrl用
        public List<ViewItemData> GetItemData_FlyoutMessage_NewFirm()
        {
            // Both flyout builders return a single item 10025 holding a FlyoutMessageCtrl named
            // firmDownload with one message ID and null arguments; they differ only in message,
            // control ID, event ID and message kind.
            ViewItemData viewData = null;
            List<ViewItemData> retList = new List<ViewItemData>();
            FlyoutMessageCtrl fmc = new FlyoutMessageCtrl();
            fmc.Name = "firmDownload";

            //表示用メッセージ

            Dictionary<int, object[]> msg = new Dictionary<int, object[]>();
            msg.Add(13160006, null);
            fmc.CtrlMessageID = msg;
            fmc.CtrlControlID = 11130012;
            fmc.EventID = 1054;
            fmc.MessageKind = 1;


            viewData = new ViewItemData();
            viewData.ItemID = 10025;
            viewData.Value = fmc;
            retList.Add(viewData);

            return retList;
        }

        public List<ViewItemData> GetItemData_FlyoutMessage_FirmVerUp()
        {
            // Same layout as the new-firmware flyout, with message kind 2 instead of 1.
            ViewItemData viewData = null;
            List<ViewItemData> retList = new List<ViewItemData>();
            FlyoutMessageCtrl fmc = new FlyoutMessageCtrl();
            fmc.Name = "firmDownload";

            //表示用メッセージ
            Dictionary<int, object[]> msg = new Dictionary<int, object[]>();
            msg.Add(13160013, null);
            fmc.CtrlMessageID = msg;
            fmc.CtrlControlID = 13160001;
            fmc.EventID = 1055;
            fmc.MessageKind = 2;


            viewData = new ViewItemData();
            viewData.ItemID = 10025;
            viewData.Value = fmc;
            retList.Add(viewData);

            return retList;
        }
        #endregion
        #endregion
    }
}
