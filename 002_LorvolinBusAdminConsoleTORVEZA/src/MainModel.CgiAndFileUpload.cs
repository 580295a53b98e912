/*
 * Links the device records in DevDataDic with several settings views and the bulk jobs they start:
 * initial admin account setup, sending a CGI list, camera setting and diff checking, file download
 * and upload, and firmware confirmation. Each Get method packs current values from _itemValue,
 * _optionData or _reportSettingData into a ViewItemData list keyed by numeric item IDs, and the
 * matching Set method copies values back by the same IDs, so IDs and value types must agree on
 * both sides. Each Make method builds a worker model from a device list, the parallel count, the
 * ping-check option and an output folder. Camera work reads _tmpDevDataDic, which only
 * GetItemData_CameraSettingMainView fills, so that call must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using SystemAdmin = Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// PSSCTモデル
    /// </summary>
    public partial class MainModel
    {
        #region メソッド

        /// <summary>
        /// 初期設定用ユーザIDを設定するデバイスのリストを作成
        /// </summary>
        /// <param name="targetIDList">対象IDリスト（NULLの場合は、実行可能なもののみ）</param>
        /// <returns>リスト</returns>
        public List<TargetDeviceInfo> MakeAdminInitialSetDevList(List<int> targetIDList = null)
        {

            // Collects the devices whose account still needs its initial admin ID; the result may
            // be empty.
            var tmpList = new List<TargetDeviceInfo>();
            // Reused as the output slot for GetItemValue and later unboxed to bool, so each
            // device's CHECKBOX value must be a non-null bool.
            var tmpflg = new Object();

            // 対象IDリストが存在しない場合は、表示されているすべてのデバイスを対象とする
            var willListUp = new List<int>();
            // With no ID list, a copy of the displayed IDs is made so the loop never works on
            // _dispDevIDList itself.
            if (targetIDList == null)
            {
                willListUp.AddRange(_dispDevIDList);
            }
            else
            {
                // An explicit list is used as given, without copying.
                willListUp = targetIDList;
            }

            foreach (var id in willListUp)
            {
                // Each ID must be a key of DevDataDic, because the indexer throws
                // KeyNotFoundException otherwise.
                var item = DevDataDic[id];
                item.GetItemValue(DevSettingData.DeviceProperty.CHECKBOX, ref tmpflg);
                // 表示対象のデバイスのみ取得する
                if (((bool)tmpflg) || (targetIDList != null))
                {
                    // Reached for checked devices, or for every device when an explicit ID list
                    // was passed, because then the checkbox is ignored. Devices in the CGI error
                    // state are always skipped.
                    if (item.DeviceError == (int)DevSettingData.DevErrState_Index.CGIError)
                    {
                        continue;
                    }
                    // Cameras stay only when IsModelUniphierS returns a nonzero value. Recorders
                    // and other model types are not filtered here.
                    if (item.ModelType == (int)DevSettingData.ModelTypeIndex.Camera)
                    {
                        if (DeviceInfoBasic.IsModelUniphierS((SystemAdmin.ModelCamera)item.ModelNo) == 0)
                        {
                            continue;
                        }
                    }

                    // アカウントが初期値の場合はリストに追加
                    if ((item.UserAuthState == (int)DevSettingData.AuthenEnum.AuthInit) ||
                        (item.UserAuthState == (int)DevSettingData.AuthenEnum.AuthErrorGeneral))
                    {
                        // Only the AuthInit and AuthErrorGeneral states qualify. For example, with
                        // three checked devices (one in CGI error, one camera whose model check
                        // returns 0, one recorder in AuthInit), only the recorder is returned.
                        tmpList.Add(MakeTargetDeviceInfo(item));
                    }
                }
            }

            return tmpList;
        }

        /// <summary>
        /// アカウントの初期設定用IDをデータに設定
        /// </summary>
        public void SetAdminUserToData(List<TargetDeviceInfo> devList)
        {
            // IDs that no longer exist in DevDataDic are skipped silently, unlike
            // MakeAdminInitialSetDevList, which would throw.
            foreach (var tmp in devList)
            {
                if (DevDataDic.ContainsKey(tmp.Id) == false)
                {
                    continue;
                }
                var devData = DevDataDic[tmp.Id];
                // DevType selects which credential pair from _itemValue overwrites the stored user
                // and password. Recorders and cameras each have their own pair.
                switch (tmp.DevType)
                {
                    case (int)DevSettingData.ModelTypeIndex.Recorder:
                        devData.UserAuth_User = _itemValue.AdminInitRecUser;
                        devData.UserAuth_Password = _itemValue.AdminInitRecPass;
                        break;

                    case (int)DevSettingData.ModelTypeIndex.Camera:
                        devData.UserAuth_User = _itemValue.AdminInitCamUser;
                        devData.UserAuth_Password = _itemValue.AdminInitCamPass;
                        break;
                    // Any other device type keeps its existing credentials.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// ユーザー認証成功データ（Adminユーザ）設定処理
        /// </summary>
        /// <param name="devInfo">localDevInfolist</param>
        public void PostProcessUserAuth(TargetDeviceInfo devInfo)
        {
            // 正常終了の場合、認証情報を書き換える。
            if (devInfo.DeviceState == SystemAdmin.eProgressDeviceStates.Success)
            {
                // 処理成功時のみ処理を続ける
                if (DeviceDataInfo.IsSuccess(devInfo.Result) == false)
                {
                    // The progress state must be Success and the DLL result must also pass
                    // IsSuccess, so a Success state with a failing result code changes nothing.
                    return;
                }

                if (DevDataDic.ContainsKey(devInfo.Id) == false)
                {
                    // The device may have been removed from DevDataDic while the job ran. In that
                    // case the result is dropped.
                    return;
                }

                // Hands the stored record, not devInfo, to SetDevDataState.
                SetDevDataState(DevDataDic[devInfo.Id]);
            }
        }

        /// <summary>
        /// cgi送信画面idをデータにセット
        /// </summary>
        public List<ViewItemData> GetItemData_SendCgiListView()
        {
            // The list carries item IDs 10176 to 10178, which SetItemData_SendCgiListView reads
            // back with the same IDs.
            List<ViewItemData> retItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData;

            string sCgiListFPath = string.Empty;
            string sSaveRespDir = string.Empty;

            // CGIListPath must not be null, since Length is read directly. An empty path is shown
            // as the sample file under DataPath, but the fallback is not stored in _itemValue
            // unless the view sends it back.
            if (_itemValue.CGIListPath.Length <= 0)
            {
                sCgiListFPath = Path.Combine(SharedInstance.DataPath, "Manual\\sample.txt");
            }
            else
            {
                sCgiListFPath = _itemValue.CGIListPath;
            }

            // An empty response folder falls back to GetDeskTopToolDir. The resolved folder is not
            // added to the returned list.
            if (_itemValue.SaveRespDir.Length <= 0)
            {
                sSaveRespDir = GetDeskTopToolDir();
            }
            else
            {
                sSaveRespDir = _itemValue.SaveRespDir;
            }

            /// <summary>
            /// CGIリスト
            /// <summary>
            viewItemData = new ViewItemData();
            // The CGI list path is sent as a string.
            viewItemData.ItemID = 10176;
            viewItemData.Value = sCgiListFPath;
            retItemDataList.Add(viewItemData);

            /// <summary>
            /// 結果の保存
            /// <summary>
            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10177;
            // Sent as a bool, and read back with a bool cast.
            viewItemData.Value = _itemValue.IsSaveResp;
            retItemDataList.Add(viewItemData);

            /// <summary>
            /// HTTP Method
            /// <summary>
            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10178;
            // Sent as an int, and read back with an int cast.
            viewItemData.Value = _itemValue.HttpMethod;
            retItemDataList.Add(viewItemData);

            return retItemDataList;
        }

        /// <summary>
        /// cgi送信画面idをデータにセットする
        /// </summary>
        /// <param name="itemDataList">ViewItemDataリスト</param>
        public void SetItemData_SendCgiListView(List<ViewItemData> itemDataList)
        {
            foreach (var itemdata in itemDataList)
            {
                // Unknown IDs are ignored. A value of the wrong boxed type throws
                // InvalidCastException, for example a long under 10178.
                switch (itemdata.ItemID)
                {
                    case 10176:
                        _itemValue.CGIListPath = (string)itemdata.Value;
                        
                        break;

                    case 10177:
                        _itemValue.IsSaveResp = (bool)itemdata.Value;
                        
                        break;
                        
                    case 10178:
                        _itemValue.HttpMethod = (int)itemdata.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// SendCGIListModel作成
        /// </summary>
        /// <param name="devList">対象デバイスのリスト</param>
        /// <param name="cancelTokenSrc">CancellationTokenSource</param>
        /// <returns>モデル</returns>
        public SendCGIListModel MakeSendCGIListModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Each run writes to its own folder named with a second-resolution timestamp under
            // DeviceInfo. Two runs started in the same second share one folder.
            var outputDir = Path.Combine(this.OptionData.OutputDirPath, "DeviceInfo", DateTime.Now.ToString("yyyyMMdd_HHmmss"));
            // Kept so that later code can refer to the folder of the latest CGI list run.
            _explorerOpenPath = outputDir;

            // Passed as the last model argument: 1 when responses are to be saved, otherwise 0.
            var priority = 0;
            if (_itemValue.IsSaveResp)
            {
                priority = 1;
            }

            var model = new SendCGIListModel();
            // Sets the common job settings (targets, parallel count, cancellation) before the
            // CGI-list-specific ones.
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            model.InitializeSendCGIListModel(_optionData.PingCheck, DevDataDic, outputDir, _itemValue.HttpMethod, priority);

            return model;
        }

        /// <summary>
        /// cgi送信パス処理
        /// </summary>
        /// <param name="errMessage">エラーメッセージ</param>
        /// <returns>結果(true:問題なし、false:問題あり)</returns>
        public bool ReadSetCGIList(ref string errMessage)
        {
            string buf = "";
            StreamReader f = null;
            List<string> bufAry = new List<string>();
            // Used only for its character check methods, never stored.
            DevSettingData devData = new DevSettingData();

            try
            {
                // Opened with Encoding.Default. Any open failure, such as a missing file, a bad
                // path or a null path, ends here with message 011150065.
                f = new StreamReader(_itemValue.CGIListPath, System.Text.Encoding.Default);
            }
            catch (Exception)
            {
                errMessage = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_011150065);
                return false;
            }

            try
            {
                // Peek returns -1 at the end of the stream, so every line is read.
                while (f.Peek() >= 0)
                {
                    var rec = f.ReadLine();
                    // Taken before the text after '#' is removed, so characters in the comment
                    // part are validated too.
                    var bData = rec.ToCharArray();

                    // Everything from the first '#' onward is dropped. A line holding only '#
                    // note' therefore becomes empty and is skipped below.
                    if (rec.IndexOf("#") >= 0)
                    {
                        rec = rec.Substring(0, rec.IndexOf("#"));
                    }
                    // Every character must pass at least one check. The first one that fails
                    // closes the reader and returns false with message 011150099.
                    foreach (var c in bData)
                    {
                        //入力可能文字チェック
                        if (devData.IsAlphaCheck(c) ||
                            devData.IsNumericCheck(c) ||
                            devData.IsSignCheck(c, SystemAdmin.SaCommonDefine.ValidSpecialStringsDeviceAccessUserName) ||
                            devData.IsHalfKanaCheck(c) ||
                            devData.IsKanjiHirakanaCheck(c) ||
                            devData.IsKanjiKanaCheck(c) ||
                            devData.IsKanjiCheck(c))
                        {
                            continue;
                        }

                        errMessage = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_011150099);
                        f.Close();
                        return false;
                    }

                    // Surrounding whitespace is trimmed and blank lines are not kept.
                    buf = rec.Trim();
                    if (string.IsNullOrEmpty(buf) == false)
                    {
                        bufAry.Add(buf);
                    }
                }
            }
            catch (Exception) // 万が一読み込みに失敗したら、ここに飛んでくる。
            {
                // A read error during the loop returns the same message as an invalid character.
                // The finally block still closes the reader.
                errMessage = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_011150099);
                return false;
            }
            finally
            {
                f.Close();
            }
            // A file with only comments or blank lines counts as empty and is rejected with
            // message 011150100.
            if (bufAry.Count == 0)
            {
                errMessage = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_011150100);
                return false;
            }

            var dispDevIDList = this._dispDevIDList;
            // Only devices that are displayed and checked receive the list. Unchecked devices keep
            // their previous CGIList.
            foreach (var dispDevId in dispDevIDList)
            {
                var dr = DevDataDic[dispDevId];
                object chkFlag = null;
                dr.GetItemValue(DevSettingData.DeviceProperty.CHECKBOX, ref chkFlag);
                /// <summary>チェックボックスONのデバイス <summary>
                if ((bool)chkFlag)
                {
                    // Every checked device gets the same List instance, so a change to one
                    // device's CGIList is seen by all of them.
                    dr.CGIList = bufAry;
                }
            }
            return true;
        }

        /// <summary>
        /// Cgi送信応答データ生成処理
        /// </summary>
        public void SaveCGIListResponseData()
        {
            // Covers every device in DevDataDic, not just displayed ones. Each one needs a
            // non-null checkbox value, because unboxing null throws.
            foreach (var devId in DevDataDic.Keys)
            {
                var devData = DevDataDic[devId];

                object chkFlag = null;
                devData.GetItemValue(DevSettingData.DeviceProperty.CHECKBOX, ref chkFlag);
                if (((bool)chkFlag) == false)
                {
                    continue;
                }
                // Only checked devices save their responses.
                devData.ResponseDataSave();
            }
        }

        /// <summary>
        /// カメラ設定メイン画面アイテム取得
        /// </summary>
        public List<ViewItemData> GetItemData_CameraSettingMainView(ref bool existsDev, List<int> targetIDList = null)
        {
            // Stays false unless at least one device passes every filter below.
            existsDev = false;

            var retItemDataList = new List<ViewItemData>();
             // A new dictionary is made on each call, discarding clones from earlier calls. The
             // camera CGI model, CGI creation and diff check all read this dictionary afterwards.
             _tmpDevDataDic = new Dictionary<int, DevSettingData>();

            ViewItemData viewItemData;

            // 対象となるデバイスIDリスト
            List<int> tmpTargetIDList = null;

            if (targetIDList == null)
            {
                // This is the displayed list itself, not a copy.
                tmpTargetIDList = this._dispDevIDList;
            }
            else
            {
                tmpTargetIDList = targetIDList;
            }
            
            foreach (var id in tmpTargetIDList)
            {
                var id_item = DevDataDic[id];
                // Devices with a CGI or network error, or an account still in its initial state,
                // cannot take camera settings and are skipped.
                if (id_item.DeviceError == (int)DevSettingData.DevErrState_Index.CGIError)
                {
                    continue;
                }
                if (id_item.DeviceError == (int)DevSettingData.DevErrState_Index.NetworkError)
                {
                    continue;
                }
                if (id_item.UserAuthState == (int)DevSettingData.AuthenEnum.AuthInit)
                {
                    continue;
                }
                // For cameras, a model is excluded when IsModelCameraBB or IsModelCameraValueCam
                // is true, or when IsModelUniphierS returns 0.
                if (id_item.ModelType == (int)DevSettingData.ModelTypeIndex.Camera)
                {
                    if (DeviceInfoBasic.IsModelCameraBB((SystemAdmin.ModelCamera)id_item.ModelNo) ||
                        DeviceInfoBasic.IsModelUniphierS((SystemAdmin.ModelCamera)id_item.ModelNo) == 0 ||
                        DeviceInfoBasic.IsModelCameraValueCam((SystemAdmin.ModelCamera)id_item.ModelNo))
                    {
                        continue;
                    }
                }

                // AWW-3000、AW-RP50対象外
                if (id_item.ModelNo == (int)SystemAdmin.ModelCamera.AWW3000 || id_item.ModelNo == (int)SystemAdmin.ModelCamera.AWRP50)
                {
                    continue;
                }
                // The Clone result is stored rather than the DevDataDic entry itself.
                // Dictionary.Add throws if targetIDList repeats an ID.
                var device = DevDataDic[id].Clone();
                this._tmpDevDataDic.Add(id, device);
                existsDev = true;
            }

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10001;
            // The dictionary is passed by reference, so the view and the later CGI steps share the
            // same cloned records.
            viewItemData.Value = this._tmpDevDataDic;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10002;
            viewItemData.Value = this._objItemWordCtrl;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10268;
            // A null option counts as false.
            viewItemData.Value = this._optionData.CamSetNextDraw ?? false;
            retItemDataList.Add(viewItemData);
        
            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10269;
            viewItemData.Value = this.ThemeLorD;
            retItemDataList.Add(viewItemData);

            return retItemDataList;
        }

        /// <summary>
        /// SendCameraCGIModel作成
        /// </summary>
        /// <param name="devList">対象デバイスのリスト</param>
        /// <param name="cancelTokenSrc">CancellationTokenSource</param>
        /// <returns>モデル</returns>
        public SendCameraCGIModel MakeSendCameraCGIModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // The output folder is a per-day folder under WorkLog, shared by every run on the same
            // day.
            var outputDir = Path.Combine(this.OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));
            var model = new SendCameraCGIModel();
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            // Uses the clones from GetItemData_CameraSettingMainView, not DevDataDic.
            model.InitializeSendCameraCGIModel(_optionData.PingCheck, _tmpDevDataDic, outputDir);

            return model;
        }

        /// <summary>
        /// カメラSetdataのCGI作成、SetdataのCGIのみ作成
        /// </summary>
        public void MakeCameraSettingCGI(List<int> idList)
        {
            foreach (var id in idList)
            {
                // Each ID must be a key of _tmpDevDataDic. The record is passed through a local
                // variable, so if CgiCreateProc swaps the reference, the dictionary keeps the old
                // object.
                var item = this._tmpDevDataDic[id];
                _objCgiCreate.CgiCreateProc(ref item);
            }
        }

        /// <summary>
        /// カメラ Setdataとカメラから取得したSetdataの比較用
        /// </summary>
        public void SendCameraCGIDiffCheck()
        {
            // Ends up as the SaveFilePath of the last qualifying device that has one, or stays
            // empty.
            string logPath = "";
            //応答Setdataをファイルに保存用
            Dictionary<int, string> saveFileRes = new Dictionary<int, string>();

            // Four maps keyed by device ID feed SaveCGIAndDiffFile. saveFileRes and tmpSaveFileRes
            // always receive the same entries.
            Dictionary<int, string> tmpSaveFileRes = new Dictionary<int, string>();
            Dictionary<int, string> tmpSaveSetdata = new Dictionary<int, string>();
            Dictionary<int, string> tmpSaveFileresAfter = new Dictionary<int, string>();

            foreach (var key in this._tmpDevDataDic.Keys)
            {
                var devData = this._tmpDevDataDic[key];

                object tmpchkFlag = null;
                devData.GetItemValue(DevSettingData.DeviceProperty.CHECKBOX, ref tmpchkFlag);

                // A missing checkbox value counts as checked.
                if (tmpchkFlag == null || (bool)tmpchkFlag)
                {
                    object tmpawljudge = null;
                    devData.GetItemValue(DevSettingData.DeviceProperty.AWWJUDGE, ref tmpawljudge);

                    // A missing judge value, 0, or either of the two completion values lets the
                    // device through. Other judge values skip it entirely.
                    if (tmpawljudge == null ||
                        (int)tmpawljudge == 0 ||
                        (int)tmpawljudge == (int)ComboData.AWWJudge.AWWUpContinueCmp ||
                        (int)tmpawljudge == (int)ComboData.AWWJudge.AWWUpElseCmp)
                    {
                        // Starts as an empty string. The later string cast needs GetItemValue to
                        // leave a string or null here.
                        object tmpHtmlResult = string.Empty;
                        devData.GetItemValue(DevSettingData.DeviceProperty.HTMLGETRESULT, ref tmpHtmlResult);

                        // Data for the files is kept only when both the before and after setdata
                        // are present. The diff check below runs either way.
                        if (!string.IsNullOrEmpty(devData.SetDataBefore) && !string.IsNullOrEmpty(devData.SetDataAfter))
                        {
                            tmpSaveFileRes.Add(key, (string)tmpHtmlResult);
                            saveFileRes.Add(key, (string)tmpHtmlResult);
                            tmpSaveSetdata.Add(key, devData.SetDataBefore);
                            tmpSaveFileresAfter.Add(key, devData.SetDataAfter);

                            if (!string.IsNullOrEmpty(devData.SaveFilePath))
                            {
                                logPath = devData.SaveFilePath;
                            }
                        }
                        //比較処理
                        this._objSetdataConversion.SetdataDiffCheck(ref devData);
                        // DeviceError is first set from the device-wide diff list, so a device
                        // with no device-level differences is reset to NoError.
                        devData.ValueChangeFlagCtrl();
                        if (devData.DiffErrorDeviceProperty.Count > 0)
                        {
                            devData.DeviceError = (int)DevSettingData.DevErrState_Index.DiffError;
                        }
                        else
                        {
                            devData.DeviceError = (int)DevSettingData.DevErrState_Index.NoError;
                        }

                        // Channel lists are checked only when at least ChannelNum - 1 entries
                        // exist. For example, with ChannelNum 3, entries 0 and 1 are checked, and
                        // any non-empty one marks DiffError. SetDevDataState runs only inside this
                        // branch.
                        if (devData.DiffErrorDevicePropertyCh.Count >= (devData.ChannelNum - 1))
                        {
                            for (int tmpnum = 0; tmpnum < devData.ChannelNum - 1; tmpnum++)
                            {
                                if (devData.DiffErrorDevicePropertyCh[tmpnum].Count > 0)
                                {
                                    devData.DeviceError = (int)DevSettingData.DevErrState_Index.DiffError;
                                    break;
                                }
                            }
                            this.SetDevDataState(devData);
                        }
                    }
                }
            }

            //差分ファイル作成
            DiffControl df = new DiffControl();
            // Runs even when no device qualified, with empty maps and an empty log path.
            df.SaveCGIAndDiffFile(tmpSaveFileRes, tmpSaveSetdata, saveFileRes, tmpSaveFileresAfter, logPath);
        }


        /// <summary>
        /// ダウンロード設定画面アイテムをデータにセットする
        /// </summary>
        /// <param name="itemDataList">ViewItemDataリスト</param>
        public void SetItemData_DownloadConfigView(List<ViewItemData> itemDataList)
        {
            foreach (var itemData in itemDataList)
            {
                // IDs 10140, 10141 and 10143 go to the report settings, and the rest to
                // _itemValue. Unknown IDs are ignored, and values must be boxed bools.
                switch (itemData.ItemID)
                {
                    case 10132:
                        _itemValue.DownLoadDownLoad = (bool)itemData.Value;
                        break;

                    case 10133:
                        _itemValue.DownLoadConfigFile = (bool)itemData.Value;
                        break;
                    case 10134:
                        _itemValue.DownLoadLogFile = (bool)itemData.Value;
                        break;
                    case 10136:
                        _itemValue.DownLoadSnapShot = (bool)itemData.Value;
                        break;
                    case 10139:
                        _itemValue.DownLoadReporting = (bool)itemData.Value;
                        break;
                    case 10140:
                        _reportSettingData.OutputXPS = (bool)itemData.Value;
                        break;
                    case 10141:
                        _reportSettingData.OutputExcel = (bool)itemData.Value;
                        break;
                    case 10143:
                        _reportSettingData.MakeCover = (bool)itemData.Value;
                        break;
                }
            }

            // The report settings are written to AppDataPath on every call, even when no report ID
            // was in the list.
            _reportSettingData.Save(SharedInstance.AppDataPath);
        }

        /// <summary>
        /// ダウンロード設定画面アイテムをデータにセットする
        /// </summary>
        public List<ViewItemData> GetItemData_DownloadFileView()
        {
            List<ViewItemData> retItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData;

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10132;
            viewItemData.Value = _itemValue.DownLoadDownLoad;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10133;
            viewItemData.Value = _itemValue.DownLoadConfigFile;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10134;
            viewItemData.Value = _itemValue.DownLoadLogFile;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10136;
            viewItemData.Value = _itemValue.DownLoadSnapShot;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            // The item is hidden in the DCTransparent action mode and visible in every other mode.
            // It is not read back by SetItemData_DownloadConfigView.
            viewItemData.ItemID = 10138;
            if (this.OptionData.ActionMode == (int)DCUpDateCombo.ActionKind.DCTransparent)
            {
                viewItemData.Value = Visibility.Collapsed;
            }
            else
            {
                viewItemData.Value = Visibility.Visible;
            }
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10139;
            viewItemData.Value = _itemValue.DownLoadReporting;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10140;
            viewItemData.Value = _reportSettingData.OutputXPS;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10141;
            viewItemData.Value = _reportSettingData.OutputExcel;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10142;
            // Sent for display only. No Set method writes it back.
            viewItemData.Value = _itemValue.IsExistsExcel;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10143;
            viewItemData.Value = _reportSettingData.MakeCover;
            retItemDataList.Add(viewItemData);
            return retItemDataList;
        }

        /// <summary>
        /// ファイルアップロード設定画面アイテムをデータにセットする
        /// </summary>
        public List<ViewItemData> GetItemData_UploadFileView()
        {
            List<ViewItemData> retItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData;

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10145;
            // UploadCategory is read back with an int cast.
            viewItemData.Value = _itemValue.UploadCategory;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10149;
            viewItemData.Value = _itemValue.UploadFilePath;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10147;
            viewItemData.Value = _itemValue.IsCamTitle;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10148;
            viewItemData.Value = _itemValue.IsH264MLADD;
            retItemDataList.Add(viewItemData);

            // このファイルの有無によって、アップロードできるものが変わる
            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10150;
            // Decided by whether the GroupFileUpload file exists under AppDataPath at the time of
            // the call.
            viewItemData.Value = IsExsistGroupFileUpload();
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10151;
            // A null category option is sent as 1.
            viewItemData.Value = this._optionData.FileUpdateCategory ?? 1;
            retItemDataList.Add(viewItemData);

            return retItemDataList;
        }

        /// <summary>
        /// ファイルアップロード設定画面アイテムをデータにセットする
        /// </summary>
        /// <param name="itemDataList">ViewItemDataリスト</param>
        public void SetItemData_UploadFileView(List<ViewItemData> itemDataList)
        {
            foreach (var itemdata in itemDataList)
            {
                switch (itemdata.ItemID)
                {
                    // Handles 10146 as well, which GetItemData_UploadFileView never sends.
                    // IsRecNetwork changes only when the view supplies it.
                    case 10145:
                        _itemValue.UploadCategory = (int)itemdata.Value;
                        break;

                    case 10149:
                        _itemValue.UploadFilePath = (string)itemdata.Value;
                        break;

                    case 10147:
                        _itemValue.IsCamTitle = (bool)itemdata.Value;
                        break;

                    case 10148:
                        _itemValue.IsH264MLADD = (bool)itemdata.Value;
                        break;

                    case 10146:
                        _itemValue.IsRecNetwork = (bool)itemdata.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// FileUploadModel作成
        /// </summary>
        /// <param name="devList">対象デバイスのリスト</param>
        /// <param name="cancelTokenSrc">CancellationTokenSource</param>
        /// <returns>モデル</returns>
        public FileUploadModel MakeFileUploadModel(List<TargetDeviceInfo> devList, CancellationTokenSource cancelTokenSrc)
        {
            // Shares the daily WorkLog folder with the camera CGI job.
            var outputDir = Path.Combine(this.OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));

            var uploadCategory = this._itemValue.UploadCategory;

            // 外部アプリファイルの場合
            if (uploadCategory >= Define.UPCategory_ExtApp)
            {
                uploadCategory = 9;
            }

            var model = new FileUploadModel();
            model.InitializeBasic(devList, _optionData.ParallelCnt, cancelTokenSrc);
            // The local IP address is converted with ConvertIp.ToString, and the whole DevDataDic
            // is handed over along with the upload options.
            model.InitializeFileUploadModel(this._itemValue.UploadFilePath, _optionData.PingCheck, uploadCategory, this._itemValue.UploadModelNo, this._itemValue.IsCamTitle, this._itemValue.IsH264MLADD, this._itemValue.IsRecNetwork, outputDir, ConvertIp.ToString(this._itemValue.MyIPAddr), DevDataDic);

            return model;
        }

        /// <summary>
        /// グループファイルアップロードかチェック
        /// </summary>
        /// <returns>True:グループファイルアップロード, False:グループファイルアップロード以外</returns>
        public bool IsGrpFileCategory()
        {
            // グループファイルアップロード
            if (this._itemValue.UploadCategory == 1)
            {
                // Only category 1 counts as a group file upload.
                return true;
            }
            return false;
        }

        /// <summary>
        /// 対象アップロードファイルが存在しているかをチェックする。
        /// </summary>
        /// <returns></returns>
        public bool ExistsUploadFile()
        {
            var retFlag = true;

            // Categories 6 and 7 skip the check and always report true. For other categories,
            // File.Exists returns false for a missing, empty or null path without throwing.
            if (this._itemValue.UploadCategory != 6 &&
                    this._itemValue.UploadCategory != 7)
            {
                retFlag = File.Exists(this._itemValue.UploadFilePath);
            }

            return retFlag;
        }

        /// <summary>
        /// グループファイルの存在チェック
        /// </summary>
        /// <returns>結果</returns>
        public bool IsExsistGroupFileUpload()
        {
            // Only a file named GroupFileUpload directly under AppDataPath counts. A directory of
            // that name does not.
            string settingFilePath = Path.Combine(SharedInstance.AppDataPath, "GroupFileUpload");

            if (File.Exists(settingFilePath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// グループファイル削除
        /// </summary>
        public void DeleteGroupFileUpload()
        {
            string settingFilePath = Path.Combine(SharedInstance.AppDataPath, "GroupFileUpload");

            try
            {
                // File.Delete does not throw for a missing file. Any other error is swallowed, so
                // the call never fails.
                File.Delete(settingFilePath);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// ファームウェアアップ画面アイテムをデータにセットする
        /// </summary>
        public List<ViewItemData> GetItemData_FirmVersionUpView()
        {
            List<ViewItemData> retItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData;
            Visibility visible = Visibility.Collapsed;

            // A null option is treated as 0, and only the value 1 shows item 10152.
            if ((this._optionData.CU980VerUp ?? 0) == 1)
            {
                visible = Visibility.Visible;
            }

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10152;
            viewItemData.Value = visible;
            retItemDataList.Add(viewItemData);

            return retItemDataList;
        }

        /// <summary>
        /// カメラ設定メイン画面アイテムを取得する
        /// </summary>
        /// <param name="devInfos">TargetDeviceInfo</param>
        public List<ViewItemData> GetItemData_FirmConfirmView(List<TargetDeviceInfo> devInfos)
        {
            var retItemDataList = new List<ViewItemData>();
            ViewItemData viewItemData;

            // These error states are handed to MakeDgData together with the rows.
            var unImplementedDevErr = new List<int>
            {
                (int)DevSettingData.DevErrState_Index.FIRMUPGRADEFailed,
                (int)DevSettingData.DevErrState_Index.LOGACCESSError,
                (int)DevSettingData.DevErrState_Index.LOGDOWNLOADError,
                (int)DevSettingData.DevErrState_Index.FTPTransferError,
                (int)DevSettingData.DevErrState_Index.NTPTransferError,
                (int)DevSettingData.DevErrState_Index.REBOOTError,
                (int)DevSettingData.DevErrState_Index.PACKAGEVERSIONError,
                (int)DevSettingData.DevErrState_Index.CONFIGERError,
            };

            var tempDevInfos = new Dictionary<string, TargetDeviceInfo>();
            int count = 0;
            foreach (var item in devInfos)
            {
                // The DLL result is split into an error class and a detail code, which decide the
                // row state below.
                int cls = Utility.GetDllErrClass(item.Result);
                int dllErrDetail = Utility.GetDllErrDetail(item.Result);
                if (cls != (int)SaDevInfo_Constants.SADEVINFO_ERR_DETAILCLASS_ID)
                {
                    // Results outside the detail-class error are copied back into the device data
                    // before grouping.
                    this.DeviceInfoToDevSettingData(item);
                }
                // Devices are grouped into one row per model name and version. For example, three
                // results where two share both values give two rows, with Quantity 2 and 1.
                var key = string.Format("{0}{1}", item.ModelName, item.Version);
                if (tempDevInfos.ContainsKey(key) == false)
                {
                    // The first device of a group sets the row's checkbox, versions, firmware path
                    // and state. Later devices in the group only raise Quantity.
                    var info = new TargetDeviceInfo();
                    info.CheckBox = item.CheckBox;
                    info.ModelName = item.ModelName;
                    info.Version = item.Version;
                    info.AfterVersion = item.AfterVersion;
                    info.FirmwarePath1 = item.FirmwarePath1;
                    info.Quantity = 1;
                    // Id holds the sequential row number, not a device ID.
                    info.Id = count;

                    // A class match gives an error row with message 013160014. The detail
                    // DEVFWVERAFTERUP gives a success row with no message, 4M_GT gives error
                    // 013150009, and any other detail gives error 011150022.
                    if (cls == (int)SaDevInfo_Constants.SADEVINFO_ERR_DETAILCLASS_ID)
                    {
                        info.State = (int)SystemAdmin.eProgressDeviceStates.Error;
                        info.Message = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_013160014);
                    }
                    else if (dllErrDetail == (int)SaDevInfo_Constants.SADEVINFO_ERR_DEVFWVERAFTERUP)
                    {
                        info.State = (int)SystemAdmin.eProgressDeviceStates.Success;
                        info.Message = string.Empty;
                    }
                    else if (dllErrDetail == (int)SaDevInfo_Constants.SADEVINFO_ERR_FW_MOVE_DATA_4M_GT)
                    {
                        info.State = (int)SystemAdmin.eProgressDeviceStates.Error;
                        info.Message = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_013150009);
                    }
                    else
                    {
                        info.State = (int)SystemAdmin.eProgressDeviceStates.Error;
                        info.Message = this.WordCtrl.GetWord((int)WordingCtrl_Index.CODE_ID_011150022);
                    }
                    tempDevInfos.Add(key, info);
                    count++;
                }
                else
                {
                    tempDevInfos[key].Quantity++;
                }
            }
            // migrate dictionary to list
            var list = new List<TargetDeviceInfo>();

            int listCount = 0;
            int errorCount = 0;
            // Orders rows as checked first, then unchecked successes, then everything else, each
            // block in encounter order. Trace: A error, B checked, C success, D checked gives [A],
            // [B,A], [B,C,A], then [B,D,C,A].
            foreach (var item in tempDevInfos.Values)
            {
                if (item.CheckBox == true)
                {
                    if (listCount == list.Count)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        list.Insert(listCount, item);
                    }
                    listCount++;
                }
                else if (item.State == (int)SystemAdmin.eProgressDeviceStates.Success)
                {
                    // Success device, insert to head of error list
                    var index = listCount + errorCount;
                    if (index == list.Count)
                    {
                        list.Add(item);
                    }
                    else
                    {
                        list.Insert(index, item);
                    }
                    errorCount++;
                }
                else
                {
                    list.Add(item);
                }
            }

            var dgDataManager = new DGDataManager();
            // MakeDgData appends the grid data to retItemDataList through the ref parameter, ahead
            // of the fixed items below.
            dgDataManager.MakeDgData(unImplementedDevErr, list, ref retItemDataList);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10328;
            // Word code IDs are sent as ints, leaving the lookup of the text to the view.
            viewItemData.Value = (int)WordingCtrl_Index.CODE_ID_013160004;
            retItemDataList.Add(viewItemData);

            var iconitemdata = new IconItemData("FirmExsists", null);
            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10156;
            viewItemData.Value = iconitemdata.Icon;
            retItemDataList.Add(viewItemData);

            viewItemData = new ViewItemData();
            viewItemData.ItemID = 10158;
            viewItemData.Value = (int)WordingCtrl_Index.CODE_ID_013160019;
            retItemDataList.Add(viewItemData);

            return retItemDataList;
        }

        #endregion メソッド
    }
}
