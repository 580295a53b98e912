/*
 * Imports a tab-separated camera list from sr into DevDataDic, writes a result log for each row to
 * logSW, and returns true only when the whole stream is read without an exception. The first line
 * holds property names, which are matched against the DeviceProperty enum and must pass
 * IsFileRequiredItem. The second line holds the column titles shown in log entries, and every
 * later line is one row. A row whose channel number is at or above IN_CH1 updates the per-channel
 * settings of a device already in DevDataDic, found by its ID column. Any other row builds a
 * device from ModelIdentify, fills it column by column and registers it in DevDataDic and
 * _ipDuplicateMgr, unless the registration limit has been reached. Column errors are logged while
 * the row goes on, row-level errors log and skip the row, a few fatal errors throw to stop the
 * load, and both streams are closed on every exit path.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class MainModel
    {
        /// <summary>
        /// Returns false when the header fails IsFileRequiredItem or when any exception escapes the
        /// row loop, including the AdminConsoleException thrown for a bad ID, device address or
        /// port. Otherwise it returns true. Rows registered before a failure stay in DevDataDic,
        /// because nothing removes them when the load stops. Both streams are closed in the finally
        /// block on every path, so the caller must not use sr or logSW after this call.
        /// </summary>
        private bool LoadCameraList(StreamReader sr, StreamWriter logSW)
        {
            // Holds the line just read. The do-while condition also tests it, so the loop ends
            // after the read that returns null at end of stream.
            string pileText = "";
            // The enum's names come back in value order. Indexing this array with
            // (int)DeviceProperty, and casting an IndexOf position back to DeviceProperty, both
            // rely on the enum values running from 0 upward with no gaps, so a position always
            // equals a value.
            string[] _cameraProperty = Enum.GetNames(typeof(DevSettingData.DeviceProperty));

            //  失敗log出力用
            string _strLineNo = WordCtrl.GetWord(11130031);         //行
            string _strErrorDetails = WordCtrl.GetWord(11140025);   //エラー内容
            string _strFieldName = WordCtrl.GetWord(11130005);      //項目名

            // Every exception raised inside this block, whether from the thrown
            // AdminConsoleException, a failed parse or an out-of-range index, is caught below and
            // turned into a false return.
            try
            {
                //ヘッダー行確認
                pileText = sr.ReadLine();
                // On an empty stream ReadLine returns null, so this Split throws. The outer catch
                // then makes the method return false.
                string[] _header = pileText.Split('\t');

                // Only the header line is checked here, before any data is read. On failure one
                // word is written to the log and the method returns false, and the finally block
                // still closes both streams.
                bool blConfigTool = IsFileRequiredItem(_header);
                if(!blConfigTool)
                {
                    logSW.Write(WordCtrl.GetWord(11150097));
                    return false;
                }
                // blFileID is read again after each device row. When no ID column exists, the row
                // gets a generated ID instead of one from the file.
                bool blFileID = ExitsFileIDColumn(_header);
                ExitsFileChNoColumn(_header);

                // IndexOf gives -1 for a column the header lacks. The model, channel and ID reads
                // below test for that before they index into a row.
                int _column_IdIndex = Array.IndexOf(_header, _cameraProperty[(int)DevSettingData.DeviceProperty.FILE_ID]);
                int _column_ModelNoIndex = Array.IndexOf(_header, _cameraProperty[(int)DevSettingData.DeviceProperty.MODEL]);
                int _column_inChNoIndex = Array.IndexOf(_header, _cameraProperty[(int)DevSettingData.DeviceProperty.IN_CH_NO]);

                //単語テーブル作成
                ItemWordCtrl itemWordCtrl = new ItemWordCtrl();
                // The word table built from the database is what GetItemStringValue and
                // DateTimeFormatChange use below to turn the text of a choice into its stored
                // numeric value.
                DBfromWordsTableCreate(ref itemWordCtrl);

                //項目名の行
                pileText = sr.ReadLine();
                // The titles line is kept aligned with _header by position, so _fileItem[i] names
                // column i in error logs. This line is never parsed as data.
                string[] _fileItem = pileText.Split('\t');
                // A continue anywhere at row level jumps to the while test. pileText is still
                // non-null there, so the next line is read, which is how a bad row is skipped
                // without ending the load.
                do
                {
                    pileText = sr.ReadLine();
                    if (pileText != null)
                    {
                        // Each field is matched to a column by position. Splitting on tab alone
                        // keeps empty fields, so "a\t\tb" gives three fields and the middle one is
                        // empty.
                        string[] readConfigData = pileText.Split('\t');

                        //読み込みのエラーがあった場合のログ
                        StringBuilder sbLogLocal = new StringBuilder();
                        // sbLogLocal collects the row header and sbLogFile the per-column errors.
                        // The two are written to logSW in that order, so every row's error lines
                        // follow its header.
                        StringBuilder sbLogFile = new StringBuilder();

                        // Each row's log block opens with this separator, even when the row is
                        // later skipped.
                        sbLogLocal.Append("-------------\n");

                        //機種選択
                        //機種
                        string selectModelName = string.Empty;
                        if (_column_ModelNoIndex >= 0)
                        {
                            // selectModelName stays empty when there is no model column. It is
                            // passed to ModelIdentify, stored as the MODEL property and tested for
                            // a model suffix in the motion-detection case.
                            selectModelName = readConfigData[_column_ModelNoIndex];
                        }

                        // All three start at -1. ModelIdentify fills modelType and modelNo through
                        // ref, and modelOriginalNo is set only for recorders.
                        int modelType = -1;
                        int modelNo = -1;
                        int modelOriginalNo = -1;

                        // ModelIdentify returns the settings object that a device row fills column
                        // by column. A channel row replaces it later with the entry already
                        // registered under its ID.
                        DevSettingData camData = ModelIdentify(selectModelName, ref modelType, ref modelNo);
                        if (modelType == (int)DevSettingData.ModelTypeIndex.Recoder)
                        {
                            // The recorder's own number is kept here because modelNo is reset on
                            // the next line. The PC_PORT_ADDRESS and PC_PORT_SUBNETMASK checks
                            // rebuild a ModelRecorder from this saved value.
                            modelOriginalNo = modelNo;
                            // With modelNo set to UN_SET, the camera-only IsModelH265 tests below
                            // do not run against a recorder number. Those tests also need
                            // modelType to be Camera.
                            modelNo = (int)SystemAdmin.ModelCamera.UN_SET;
                        }
                        else if ((int)DevSettingData.ModelTypeIndex.CameraParametric == modelType)
                        {
                            // Parametric camera rows get the same UN_SET model number. Their
                            // original number is not kept, since only recorders need it later.
                            modelNo = (int)SystemAdmin.ModelCamera.UN_SET;
                        }

                        #region カメラ番号の読み込みチェック
                        // chNo stays 0 when the channel column is missing or empty. A row with
                        // chNo 0 is then treated as a device row, not a channel row.
                        int chNo = 0;
                        //カメラ番号
                        if (_column_inChNoIndex >= 0)
                        {
                            string cameraNo = readConfigData[_column_inChNoIndex];

                            if (cameraNo.Length > 0)
                            {
                                // TryParse accepts an optional sign and surrounding whitespace.
                                // For example " 3" gives 3, but "3a" fails, and that failure logs
                                // the column and skips the whole row.
                                if (!int.TryParse(cameraNo, out chNo))
                                {
                                    sbLogLocal.Append(string.Format("{0}:\t{1}:\n\n", _strLineNo, _strErrorDetails));
                                    sbLogFile.Append(MakeFileLoadErrLog(_fileItem[_column_inChNoIndex], readConfigData[_column_inChNoIndex],
                                                                         11150101));

                                    logSW.Write(sbLogLocal.ToString());
                                    logSW.Write(sbLogFile.ToString());
                                    // This skips to the next line of the file, not to the next
                                    // column, because this continue is at row level.
                                    continue;
                                }
                            }
                        }

                        //カメラ番号範囲チェック
                        if (chNo < 0 || chNo > (int)SystemAdmin.SaCommonDefine.ChNo.CONNECT_DEC2)
                        {
                            // Reached when chNo is negative or above CONNECT_DEC2. The range is
                            // inclusive at both ends, so CONNECT_DEC2 itself passes and
                            // CONNECT_DEC2 + 1 logs the column and skips the row.
                            sbLogLocal.Append(string.Format("{0}:\t{1}:\n\n", _strLineNo, _strErrorDetails));
                            sbLogFile.Append(MakeFileLoadErrLog(_fileItem[_column_inChNoIndex], readConfigData[_column_inChNoIndex],
                                                                 11150101));

                            logSW.Write(sbLogLocal.ToString());
                            logSW.Write(sbLogFile.ToString());
                            continue;
                        }
                        #endregion

                        // Channels from IN_CH1 upward describe one input of a device that must
                        // already be registered. Values from 0 up to IN_CH1 - 1 fall to the
                        // device-row branch below.
                        if (chNo >= (int)SystemAdmin.SaCommonDefine.ChNo.IN_CH1)
                        {
                            //ID列がない
                            if (_column_IdIndex < 0)
                            {
                                // A channel row cannot find its device without an ID column. The
                                // row is logged with the field name and channel number, then
                                // skipped.
                                sbLogLocal.Append(string.Format("{0}:\t{1}:[{2}{3}]\n\n",
                                              _strLineNo, _strErrorDetails, _strFieldName, chNo));
                                sbLogFile.Append(MakeFileLoadErrLog("ID", readConfigData[_column_inChNoIndex],
                                                                     11150101));
                                logSW.Write(sbLogLocal.ToString());
                                logSW.Write(sbLogFile.ToString());
                                continue;
                            }

                            // The ID must be non-empty, numeric and already a key of DevDataDic.
                            // If any of these fails, the row is logged and skipped, so rows for a
                            // new device must come before channel rows that name its ID.
                            string cameraId = readConfigData[_column_IdIndex];
                            int camId = -1;
                            if (cameraId.Length <= 0 || !int.TryParse(cameraId, out camId) || !DevDataDic.ContainsKey(camId))
                            {
                                sbLogLocal.Append(string.Format("{0}:\t{1}:[{2}{3}]\n\n",
                                              _strLineNo, _strErrorDetails, _strFieldName, chNo));
                                sbLogFile.Append(MakeFileLoadErrLog("ID", readConfigData[_column_IdIndex],
                                                                     11150101));
                                logSW.Write(sbLogLocal.ToString());
                                logSW.Write(sbLogFile.ToString());
                                continue;
                            }

                            //登録済みの機器に合わせて、機種設定
                            camData = DevDataDic[camId];
                            // modelNo and modelType come from the registered device, not from this
                            // row's model column, so the H.265 checks in the channel switch follow
                            // the device as it was registered.
                            modelNo = camData.ModelNo;
                            modelType = camData.ModelType;

                            object modelObj = null;
                            // The registered device's model and address are read only to build
                            // this row's log header. A channel row's own address and model columns
                            // are not used for that.
                            camData.GetItemValue(DevSettingData.DeviceProperty.MODEL, ref modelObj);
                            object addressObj = null;
                            camData.GetItemValue(DevSettingData.DeviceProperty.ADDRESS, ref addressObj);

                            // Unlike a device row, a channel row's header line names the device's
                            // address and model, then the field name and channel number.
                            sbLogLocal.Append(string.Format("{0}:{1}\t{2}:{3}[{4}{5}]\n\n",
                                          _strLineNo, (string)addressObj, _strErrorDetails, (string)modelObj,
                                          _strFieldName, chNo));

                            // The index counts channels from IN_CH1. For example, chNo equal to
                            // IN_CH1 gives slot 0, and IN_CH1 + 3 gives slot 3, in the per-channel
                            // setters below.
                            int inChdataIndex = chNo - (int)SystemAdmin.SaCommonDefine.ChNo.IN_CH1;
                            // The loop is bounded by this row's field count. Inside the switch,
                            // continue moves on to the next column and break only leaves the
                            // switch, so one bad column never ends the row.
                            for (int cameraIndex = 0; cameraIndex < readConfigData.GetLength(0); ++cameraIndex)
                            {
                                // A header name that is not an enum name gives -1 cast to
                                // DeviceProperty. DevicePropertyChChange turns the device property
                                // into the per-channel property that the channel setters take.
                                DevSettingData.DeviceProperty itemKind = (DevSettingData.DeviceProperty)(Array.IndexOf(_cameraProperty, _header[cameraIndex]));
                                DevSettingData.DevicePropertyCh itemKindCh =
                                    (DevSettingData.DevicePropertyCh)DevSettingData.
                                        DevicePropertyChChange(itemKind);
                                // The title from the second line is used in error logs, so the log
                                // shows the file's column heading rather than the enum name.
                                string fileColNameLogChs = _fileItem[cameraIndex];
                                string _strReadItem = string.Empty;
                                int _readItemValue = 0;
                                switch (itemKind)
                                {
                                    case DevSettingData.DeviceProperty.IN_CH_ON_OFF:                //カメラ判別
                                        {
                                            // The field is already a string, so ToString returns
                                            // the same text.
                                            _strReadItem = readConfigData[cameraIndex].ToString();

                                            // An empty on/off field leaves the channel's current
                                            // setting unchanged and logs nothing.
                                            if (string.IsNullOrEmpty(_strReadItem))
                                            {
                                                continue;
                                            }

                                            bool bolcheck;
                                            //リストの'ー'対応
                                            if (_strReadItem.CompareTo(GetWord(11130014)) == 0)
                                            {
                                                // The field is compared with two looked-up words
                                                // through string.CompareTo, which compares with the
                                                // current culture. Only an exact match with one of
                                                // the two words sets the flag.
                                                bolcheck = true;
                                            }
                                            else if (_strReadItem.CompareTo(GetWord(11130015)) == 0)
                                            {
                                                bolcheck = false;
                                            }
                                            else
                                            {
                                                // Text matching neither word is skipped without a
                                                // log entry, so the channel keeps its current value.
                                                continue;
                                            }

                                            // The property is always the first channel's on/off
                                            // entry. The slot passed in, inChdataIndex, selects
                                            // which channel actually changes.
                                            camData.SetItemValue(DevSettingData.DevicePropertyCh.IN_CH_1_ON_OFF, bolcheck, inChdataIndex);
                                            break;
                                        }

                                    //選択肢項目、数値入力項目チェック処理
                                    case DevSettingData.DeviceProperty.VIDEO_FORMAT:
                                    // These choice columns are converted to a number through the
                                    // word table. The conversion is limited by the registered
                                    // device's ParamRange, so a choice the device does not offer
                                    // fails and is logged.
                                    case DevSettingData.DeviceProperty.IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.IMAGE_FPS:
                                    case DevSettingData.DeviceProperty.IMAGE_MULTIMODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.IMAGE_SUPER_DYNAMIC:
                                    case DevSettingData.DeviceProperty.IMAGE_INTELLIGENT_AUTO:
                                    case DevSettingData.DeviceProperty.IMAGE_ACEMODE:
                                    case DevSettingData.DeviceProperty.IMAGE_GAMMATABLE:
                                    case DevSettingData.DeviceProperty.IMAGE_SHUTTER:
                                    case DevSettingData.DeviceProperty.IMAGE_SLOW_SHUTTER:
                                    case DevSettingData.DeviceProperty.IMAGE_SUPER_RESOLUTION:
                                    case DevSettingData.DeviceProperty.IMAGE_BW_MODE:
                                    case DevSettingData.DeviceProperty.IMAGE_WHITE_BALANCE:
                                    case DevSettingData.DeviceProperty.IMAGE_HORIZONTALREVERSE:
                                    case DevSettingData.DeviceProperty.IMAGE_VERTICALREVERSE:
                                    case DevSettingData.DeviceProperty.IMAGE_FOG_COMPENSATION:
                                    case DevSettingData.DeviceProperty.IMAGE_HLC:
                                        {
                                            _strReadItem = readConfigData[cameraIndex].ToString();
                                            // AdjustWording normalises the text in place before
                                            // the lookup, so the word table sees the same form of
                                            // the text for every row.
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            if (itemWordCtrl.GetItemStringValue(
                                            itemKind,
                                            _strReadItem,
                                            camData.ParamRange,
                                            ref _readItemValue))
                                            {
                                                // The numeric choice value goes into this channel's
                                                // slot. A lookup failure instead adds a log line and
                                                // leaves the slot unchanged.
                                                camData.SetItemValueFlag(itemKindCh, _readItemValue, inChdataIndex);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // Channel titles are stored as read, with no validation, and
                                    // an empty field stores an empty title.
                                    case DevSettingData.DeviceProperty.CAMERA_TITLE:
                                        camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        break;
                                    // Only the H.264 stream ports are handled per channel.
                                    // MultiUnicastPortCheck decides validity, and a rejected value
                                    // is logged and not stored.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_MULTICAST_PORT:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_MULTICAST_PORT:
                                        if (!MultiUnicastPortCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    // An empty multicast address is accepted and stored, which
                                    // clears the value. Only non-empty text goes through
                                    // MultiAddrCheck.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_MULTICAST_ADDRESS:
                                        if (!string.IsNullOrEmpty(readConfigData[cameraIndex]) &&
                                            !MultiAddrCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    // These three settings are read two ways. On H.265 camera
                                    // models the raw text is validated by a check of its own and
                                    // stored as a string; on every other model it goes through the
                                    // word table and is stored as a number.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_ADPTV_CTL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_AGC:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_DNR:
                                        {
                                            _strReadItem = readConfigData[cameraIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            // This branch needs both modelType Camera and
                                            // IsModelH265. Recorders and parametric models were
                                            // given UN_SET, so they always take the word-table
                                            // path.
                                            if (modelType == (int)DevSettingData.ModelTypeIndex.Camera && DeviceInfoBasic.IsModelH265((SystemAdmin.ModelCamera)modelNo))
                                            {
                                                bool checkResult;
                                                if (itemKind == DevSettingData.DeviceProperty.CAMERA_H264_ADPTV_CTL)
                                                {
                                                    // Each kind has its own text check. The raw field is
                                                    // passed to it, not the text after AdjustWording.
                                                    checkResult = ImageAdaptiveBlackStretchCheck(readConfigData[cameraIndex]);
                                                }
                                                else if (itemKind == DevSettingData.DeviceProperty.CAMERA_H264_AGC)
                                                {
                                                    checkResult = ImageAGCCheck(readConfigData[cameraIndex]);
                                                }
                                                else
                                                {
                                                    checkResult = ImageDNRCheck(readConfigData[cameraIndex]);
                                                }

                                                if (checkResult)
                                                {
                                                    // The raw field text, not a converted number, is
                                                    // stored in this channel's slot.
                                                    camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                                }
                                                else
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                            11150101));
                                                }
                                            }
                                            else if (itemWordCtrl.GetItemStringValue(
                                                itemKind,
                                                _strReadItem,
                                                camData.ParamRange,
                                                ref _readItemValue))
                                            {
                                                // For models other than H.265 cameras, the numeric
                                                // value from the word table is stored, limited by
                                                // ParamRange.
                                                camData.SetItemValueFlag(itemKindCh, _readItemValue, inChdataIndex);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // The level columns from here on are validated by their own
                                    // check methods and, if valid, stored as text in the channel
                                    // slot.
                                    case DevSettingData.DeviceProperty.CAMERA_CHROMA_GAIN_LEVEL:
                                        if (!ImageChromaGainLevelCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    case DevSettingData.DeviceProperty.CAMERA_APERTURE_LEVEL:
                                        if (!ImageApertureLevelCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    case DevSettingData.DeviceProperty.CAMERA_PEDESTAL_LEVEL:
                                        if (!ImagePedestalLevelCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    case DevSettingData.DeviceProperty.CAMERA_FOG_COMPENSATION_LEVEL:
                                        if (!ImageFogCompensationLevelCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                    case DevSettingData.DeviceProperty.CAMERA_HLC_LEVEL:
                                        if (!ImageHLCLevelCheck(readConfigData[cameraIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColNameLogChs, readConfigData[cameraIndex],
                                                                 11150101));
                                        }
                                        else
                                        {
                                            camData.SetItemValueFlag(itemKindCh, readConfigData[cameraIndex], inChdataIndex);
                                        }
                                        break;
                                }
                            }

                            // The row header is written only after all columns are processed, so
                            // it lands directly before this row's column errors.
                            logSW.Write(sbLogLocal.ToString());

                            //エラーがない時
                            if (sbLogFile.Length == 0)
                            {
                                // When no column failed, a single word takes the place of the
                                // error lines, so every channel row leaves at least one line after
                                // its header.
                                sbLogFile.Append(WordCtrl.GetWord(11150001));
                                sbLogFile.Append("\n");
                            }

                            logSW.Write(sbLogFile.ToString());
                        }
                        else
                        {
                            // This is the device-row path, taken when chNo is below IN_CH1. Here
                            // camData is the object returned by ModelIdentify, and at the end it
                            // is added to DevDataDic as a new entry.
                            for (int itemIndex = 0; itemIndex < readConfigData.GetLength(0); ++itemIndex)
                            {
                                // The same header-to-enum mapping as the channel path is used
                                // here. A header name that is not an enum name gives -1.
                                DevSettingData.DeviceProperty itemKind = (DevSettingData.DeviceProperty)(Array.IndexOf(_cameraProperty, _header[itemIndex]));

                                //※ファイルの項目をログ出力に使用する。
                                string fileColName = _fileItem[itemIndex];
                                // Scratch values are reset for each column, so a failed lookup
                                // cannot carry a value into the next column.
                                string _strReadItem = string.Empty;
                                int _readItemValue = 0;
                                string extAppName = string.Empty;
                                //拡張アプリ対応
                                string[] items;
                                ExtAppSupportData extAppData;
                                // Columns whose header maps to UN_SET are checked for the EXT
                                // prefix before the switch runs.
                                if (itemKind == DevSettingData.DeviceProperty.UN_SET)
                                {
                                    // Splitting on underscore turns a header of the form EXT_x
                                    // into "EXT" and "x". The second part is the key passed to
                                    // GetExtAppSupportData.
                                    items = _header[itemIndex].Split('_');

                                    if (items[0] == "EXT")
                                    {
                                        itemKind = DevSettingData.DeviceProperty.EXT_ITEM1;

                                        extAppData = _extAppData.GetExtAppSupportData(items[1]);
                                        if (extAppData != null)
                                        {
                                            extAppName = WordCtrl.GetWord(extAppData.WordId);
                                        }
                                    }
                                }

                                switch (itemKind)
                                {
                                    // A bad ID is fatal. It ends the whole load rather than
                                    // skipping the row, because the ID becomes the DevDataDic key.
                                    case DevSettingData.DeviceProperty.FILE_ID:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();

                                            //IDない
                                            if (string.IsNullOrEmpty(_strReadItem))
                                            {
                                                // An empty ID is logged and thrown as
                                                // AdminConsoleException. The outer catch returns
                                                // false, and rows already added stay registered.
                                                sbLogFile.Append(MakeFileLoadErrLog("ID", readConfigData[itemIndex],
                                                                                    11150101));

                                                logSW.Write(sbLogLocal.ToString());
                                                logSW.Write(sbLogFile.ToString());
                                                throw new AdminConsoleException();
                                            }

                                            // A non-numeric ID makes Int32.Parse throw
                                            // FormatException. That reaches the outer catch before
                                            // this row's log is written.
                                            int FileDataID = Int32.Parse(_strReadItem);

                                            //デバイスID範囲チェック
                                            if (FileDataID >= (int)SystemAdmin.SaCommonDefine.DeviceId.CONNECT_DEC)
                                            {
                                                // IDs must be below CONNECT_DEC. For example,
                                                // CONNECT_DEC - 1 passes and CONNECT_DEC itself ends
                                                // the load. Negative numbers are not rejected by
                                                // this test.
                                                sbLogFile.Append(MakeFileLoadErrLog("ID", readConfigData[itemIndex],
                                                                                    11150101));

                                                logSW.Write(sbLogLocal.ToString());
                                                logSW.Write(sbLogFile.ToString());
                                                throw new AdminConsoleException();
                                            }
                                            // The ID is stored with SetItemValue. It is read back
                                            // at the end of the row as the key under which the
                                            // device is registered.
                                            camData.SetItemValue(itemKind, FileDataID);

                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.IN_CH_ON_OFF:
                                        {
                                            // This follows the channel path: an empty field or
                                            // unmatched text leaves the setting unchanged, and
                                            // only the two looked-up words set it.
                                            _strReadItem = readConfigData[itemIndex].ToString();

                                            if (string.IsNullOrEmpty(_strReadItem))
                                            {
                                                continue;
                                            }

                                            bool bolcheck;
                                            //リストの'ー'対応
                                            if (_strReadItem.CompareTo(GetWord(11130014)) == 0)
                                            {
                                                bolcheck = true;
                                            }
                                            else if (_strReadItem.CompareTo(GetWord(11130015)) == 0)
                                            {
                                                bolcheck = false;
                                            }
                                            else
                                            {
                                                continue;
                                            }

                                            // Unlike the channel path, the device-level on/off
                                            // property is set directly, with no slot index.
                                            camData.SetItemValue(itemKind, bolcheck);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.MODEL:
                                        {
                                            // The model text from the row is stored as read,
                                            // whether or not ModelIdentify recognised it.
                                            camData.SetItemValue(itemKind, selectModelName);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.TYPE_NO:
                                        {
                                            // TYPE_NO always becomes 0 and the file's value is
                                            // ignored. Both the current value and the before value
                                            // are set, so the two agree.
                                            int typeNo = 0;
                                            camData.SetItemValue(itemKind, typeNo);
                                            camData.SetItemBeforeValue(itemKind, typeNo);
                                            break;
                                        }
                                    // These two choices are stored with SetItemValue and
                                    // SetItemBeforeValue together, the same pattern used for the
                                    // address and port fields, instead of SetItemValueFlag.
                                    case DevSettingData.DeviceProperty.SUBNETMASK:
                                    case DevSettingData.DeviceProperty.CONNECT_PROTOCOL:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            // The word table converts the adjusted text, limited
                                            // by ParamRange. On failure nothing is stored and the
                                            // row goes on.
                                            if (itemWordCtrl.GetItemStringValue(itemKind, _strReadItem,
                                                                                 camData.ParamRange, ref _readItemValue))
                                            {
                                                camData.SetItemValue(itemKind, _readItemValue);
                                                camData.SetItemBeforeValue(itemKind, _readItemValue);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }

                                    //選択肢と数値のチェック
                                    case DevSettingData.DeviceProperty.VIDEO_FORMAT:
                                    // Every choice and preset-number column in this list shares
                                    // one path: AdjustWording, lookup in the word table within
                                    // ParamRange, then SetItemValueFlag. A failure is logged and
                                    // the rest of the row is still read.
                                    case DevSettingData.DeviceProperty.IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.IMAGE_FPS:
                                    case DevSettingData.DeviceProperty.TITLEBAR_CHARACTER_COLOR:
                                    case DevSettingData.DeviceProperty.TITLEBAR_BACKGROUND_COLOR:
                                    case DevSettingData.DeviceProperty.IMAGE_MULTIMODE:
                                    case DevSettingData.DeviceProperty.INITIAL_LOGIN_ACTION:
                                    case DevSettingData.DeviceProperty.DEFAULT_VIDEO_FORMAT:
                                    case DevSettingData.DeviceProperty.VIDEO_FREQUENCY:
                                    case DevSettingData.DeviceProperty.DTMF_OPERATION_USED:
                                    case DevSettingData.DeviceProperty.PRE_ALARM1_TIME:
                                    case DevSettingData.DeviceProperty.PRE_ALARM2_TIME:
                                    case DevSettingData.DeviceProperty.ALARM_DETECTION_LOGGING_ONOFF:
                                    case DevSettingData.DeviceProperty.ALARM_DETECTION_NOTIFICATION_ONOFF:
                                    case DevSettingData.DeviceProperty.NOTIFICATION_FUNCTION_USED:
                                    case DevSettingData.DeviceProperty.NOTIFICATION_CACHE_SERVER_USED:
                                    case DevSettingData.DeviceProperty.LAYOUT_1_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.LAYOUT_2_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.LAYOUT_3_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.LAYOUT_4_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.LAYOUT_1_IMAGE_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.LAYOUT_2_IMAGE_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.LAYOUT_3_IMAGE_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.LAYOUT_4_IMAGE_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.AUDIO_MODE:
                                    case DevSettingData.DeviceProperty.MIC_SPKR:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_INTERNET_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_TRANSMISSION_PRIORITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_SMART_CODEC:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_REFRESH_INTERVAL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_GOP_CONTROL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_IFRAME_CONTROL_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_TRANSMISSION_TYPE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_INTERNET_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_TRANSMISSION_PRIORITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_SMART_CODEC:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_REFRESH_INTERVAL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_GOP_CONTROL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_IFRAME_CONTROL_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_TRANSMISSION_TYPE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_INTERNET_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_TRANSMISSION_PRIORITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_SMART_CODEC:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_REFRESH_INTERVAL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_GOP_CONTROL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_IFRAME_CONTROL_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_TRANSMISSION_TYPE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_TRANSMISSION:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_INTERNET_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_IMAGE_SIZE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_TRANSMISSION_PRIORITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_FRAME_RATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_SMART_CODEC:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_IMAGE_QUALITY:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_REFRESH_INTERVAL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_GOP_CONTROL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_IFRAME_CONTROL_MODE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_TRANSMISSION_TYPE:
                                    case DevSettingData.DeviceProperty.IMAGE_SUPER_DYNAMIC:
                                    case DevSettingData.DeviceProperty.IMAGE_ACEMODE:
                                    case DevSettingData.DeviceProperty.IMAGE_GAMMATABLE:
                                    case DevSettingData.DeviceProperty.IMAGE_SHUTTER:
                                    case DevSettingData.DeviceProperty.IMAGE_SLOW_SHUTTER:
                                    case DevSettingData.DeviceProperty.IMAGE_SUPER_RESOLUTION:
                                    case DevSettingData.DeviceProperty.IMAGE_BW_MODE:
                                    case DevSettingData.DeviceProperty.IMAGE_WHITE_BALANCE:
                                    case DevSettingData.DeviceProperty.IMAGE_HORIZONTALREVERSE:
                                    case DevSettingData.DeviceProperty.IMAGE_VERTICALREVERSE:
                                    case DevSettingData.DeviceProperty.IMAGE_FOG_COMPENSATION:
                                    case DevSettingData.DeviceProperty.IMAGE_HLC:
                                    case DevSettingData.DeviceProperty.NOTICE_FUNCTION_USED:
                                    case DevSettingData.DeviceProperty.NOTICE_PROTOCOL:
                                    case DevSettingData.DeviceProperty.NOTICE1_USED:
                                    case DevSettingData.DeviceProperty.NOTICE1_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE2_USED:
                                    case DevSettingData.DeviceProperty.NOTICE2_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE3_USED:
                                    case DevSettingData.DeviceProperty.NOTICE3_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE4_USED:
                                    case DevSettingData.DeviceProperty.NOTICE4_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE5_USED:
                                    case DevSettingData.DeviceProperty.NOTICE5_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE6_USED:
                                    case DevSettingData.DeviceProperty.NOTICE6_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE7_USED:
                                    case DevSettingData.DeviceProperty.NOTICE7_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE8_USED:
                                    case DevSettingData.DeviceProperty.NOTICE8_TYPE:
                                    case DevSettingData.DeviceProperty.NOTICE_RETRY_COUNT:
                                    case DevSettingData.DeviceProperty.NOTICE_TIMEOUT:
                                    case DevSettingData.DeviceProperty.NOTICE_INTERVAL:
                                    case DevSettingData.DeviceProperty.ACCOUNT1_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT2_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT3_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT4_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT5_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT6_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT7_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT8_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT9_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT10_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT11_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT12_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT13_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT14_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT15_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT16_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT17_LEVEL:
                                    case DevSettingData.DeviceProperty.ACCOUNT18_LEVEL:
                                    case DevSettingData.DeviceProperty.USER_AUTH_USED:
                                    case DevSettingData.DeviceProperty.HOST_AUTH_USED:
                                    case DevSettingData.DeviceProperty.TIME_ZONE:
                                    case DevSettingData.DeviceProperty.TIME_DISPLAY_FORMAT:
                                    case DevSettingData.DeviceProperty.DATE_DISPLAY_FORMAT:
                                    case DevSettingData.DeviceProperty.SUMMER_TIME_MODE:
                                    case DevSettingData.DeviceProperty.TIME_ADJUST_MODE:
                                    case DevSettingData.DeviceProperty.TIME_ADJUST_INTERVAL:
                                    case DevSettingData.DeviceProperty.REBOOT_NIGHT_SETTING_ENABLED:
                                    case DevSettingData.DeviceProperty.REBOOT_NIGHT_SETTING_INTERVAL:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);

                                            if (itemWordCtrl.GetItemStringValue(itemKind, _strReadItem,
                                                                                 camData.ParamRange, ref _readItemValue))
                                            {
                                                // Only the value is set, through SetItemValueFlag.
                                                // No before value is recorded for these columns.
                                                camData.SetItemValueFlag(itemKind, _readItemValue);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // Bitrates first try the word table, like any other choice. A
                                    // second path accepts free input for H.265 camera models.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_BITRATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_BITRATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_BITRATE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_BITRATE:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            if (itemWordCtrl.GetItemStringValue(itemKind, _strReadItem,
                                                                                 camData.ParamRange, ref _readItemValue))
                                            {
                                                camData.SetItemValueFlag(itemKind, _readItemValue);
                                            }
                                            //H.265(HEVC)カメラのH.264のビットレートの対応
                                            else if (modelType == (int)DevSettingData.ModelTypeIndex.Camera && DeviceInfoBasic.IsModelH265((SystemAdmin.ModelCamera)modelNo)
                                                && H264BandwidthFreeInputCheck(_strReadItem))
                                            {
                                                // Reached only for an H.265 camera model whose text
                                                // failed the word table but passed
                                                // H264BandwidthFreeInputCheck. The free number is
                                                // stored on a companion property chosen by
                                                // ChangeBitrateProperty.
                                                DevSettingData.DeviceProperty h265Kind = DevSettingData.DeviceProperty.UN_SET;
                                                // ChangeBitrateProperty maps this bitrate kind to
                                                // another property through the int value. The cast
                                                // back relies on that mapping returning a valid
                                                // DeviceProperty value.
                                                h265Kind = (DevSettingData.DeviceProperty)camData.ChangeBitrateProperty((int)itemKind);
                                                //数値部分だけ取り出す
                                                camData.SetItemValueFlag(h265Kind, _strReadItem.Replace(WordCtrl.GetWord(77000867), string.Empty));

                                                // The original bitrate property is set to the
                                                // OtherH264UsedH265 selection, so the choice and the
                                                // free number are stored as a pair.
                                                camData.SetItemValueFlag(itemKind, (int)DevSettingData.SelectionData.OtherH264UsedH265);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // Motion sensitivity uses the word table. For one model
                                    // suffix, numeric inputs are first replaced by words.
                                    case DevSettingData.DeviceProperty.MOTION_DETECT1_SENSI_LEV:
                                    case DevSettingData.DeviceProperty.MOTION_DETECT2_SENSI_LEV:
                                    case DevSettingData.DeviceProperty.MOTION_DETECT3_SENSI_LEV:
                                    case DevSettingData.DeviceProperty.MOTION_DETECT4_SENSI_LEV:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            // The suffix is the text after the first hyphen. For
                                            // example "AB-X" gives "X", and a name with no hyphen
                                            // is compared whole, because IndexOf returns -1 and
                                            // Substring(0) keeps the full text.
                                            if (selectModelName.Substring(selectModelName.IndexOf("-") + 1) == "GXE100")
                                            {
                                                // Only the four inputs 0, 1, 5 and 9 are rewritten
                                                // to looked-up words. Any other input reaches the
                                                // word table unchanged and may fail there.
                                                if (_strReadItem == "0")
                                                {
                                                    _strReadItem = GetWord(11130060);
                                                }
                                                else if (_strReadItem == "1")
                                                {
                                                    _strReadItem = GetWord(13210005);
                                                }
                                                else if (_strReadItem == "5")
                                                {
                                                    _strReadItem = GetWord(13210006);
                                                }
                                                else if (_strReadItem == "9")
                                                {
                                                    _strReadItem = GetWord(13210007);
                                                }
                                            }

                                            // After any rewrite, the value must still be a choice
                                            // the word table accepts within ParamRange, or it is
                                            // logged and not stored.
                                            if (itemWordCtrl.GetItemStringValue(itemKind, _strReadItem,
                                                                                 camData.ParamRange, ref _readItemValue))
                                            {
                                                camData.SetItemValueFlag(itemKind, _readItemValue);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // This is the device-level form of the H.265 split in the
                                    // channel path. The raw text is stored for H.265 cameras, and
                                    // the word-table number for all other models.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_ADPTV_CTL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_AGC:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_DNR:
                                        {
                                            _strReadItem = readConfigData[itemIndex].ToString();
                                            WordingCtrl.AdjustWording(ref _strReadItem);
                                            if (modelType == (int)DevSettingData.ModelTypeIndex.Camera && DeviceInfoBasic.IsModelH265((SystemAdmin.ModelCamera)modelNo))
                                            {
                                                bool checkResult;
                                                if (itemKind == DevSettingData.DeviceProperty.CAMERA_H264_ADPTV_CTL)
                                                {
                                                    checkResult = ImageAdaptiveBlackStretchCheck(readConfigData[itemIndex]);
                                                }
                                                else if (itemKind == DevSettingData.DeviceProperty.CAMERA_H264_AGC)
                                                {
                                                    checkResult = ImageAGCCheck(readConfigData[itemIndex]);
                                                }
                                                else
                                                {
                                                    checkResult = ImageDNRCheck(readConfigData[itemIndex]);
                                                }

                                                if (checkResult)
                                                {
                                                    camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                                }
                                                else
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                            11150101));
                                                }
                                            }
                                            else if (itemWordCtrl.GetItemStringValue(itemKind, _strReadItem,
                                                                                 camData.ParamRange, ref _readItemValue))
                                            {
                                                camData.SetItemValueFlag(itemKind, _readItemValue);
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                     11150101));
                                            }
                                            break;
                                        }
                                    // Name, place and remarks are free text, stored as read with
                                    // no validation and no before value.
                                    case DevSettingData.DeviceProperty.CAMERA_MNG_NAME:
                                    case DevSettingData.DeviceProperty.INSTALL_PLACE:
                                    case DevSettingData.DeviceProperty.DEVICE_REMARKS:
                                        camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                        break;

                                    // ポート番号
                                    case DevSettingData.DeviceProperty.LIVE_MONITORING_PORT:
                                    // An invalid monitoring or recording port is fatal. The row's
                                    // log is written and AdminConsoleException ends the load.
                                    case DevSettingData.DeviceProperty.REC_SETTING_PORT:
                                        {
                                            if (!PortNoCheck2(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex], 11150101));

                                                logSW.Write(sbLogLocal.ToString());
                                                logSW.Write(sbLogFile.ToString());
                                                throw new AdminConsoleException();
                                            }
                                            // A valid port is stored as text, in both the current
                                            // value and the before value.
                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }

                                    // The device address is required. An empty or invalid one ends
                                    // the whole load.
                                    case DevSettingData.DeviceProperty.ADDRESS:				// 機器IPアドレス
                                        {
                                            // The row header naming this address and the model is
                                            // added when the ADDRESS column is reached. A fatal
                                            // error in an earlier column writes only the separator
                                            // to the log.
                                            sbLogLocal.Append(string.Format("{0}:{1}\t{2}:{3}\n\n",
                                                         _strLineNo,
                                                         readConfigData[itemIndex],
                                                         _strErrorDetails,
                                                         selectModelName));

                                            // IPAddrCheck is called with the address in the first
                                            // argument and mode 1. The gateway and control-port
                                            // checks below use other argument positions and modes.
                                            if (string.IsNullOrEmpty(readConfigData[itemIndex]) ||
                                                !IPAddrCheck(readConfigData[itemIndex], string.Empty, string.Empty, 1))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex], 11150101));

                                                logSW.Write(sbLogLocal.ToString());
                                                logSW.Write(sbLogFile.ToString());
                                                throw new AdminConsoleException();
                                            }
                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // Only recorders that IsModelRecorderNx or IsModelDecoder
                                    // accept, judged from the saved modelOriginalNo, need a valid
                                    // PC port address. Every other model must leave the field
                                    // empty.
                                    case DevSettingData.DeviceProperty.PC_PORT_ADDRESS:
                                        {
                                            // modelOriginalNo is converted back to ModelRecorder
                                            // with Enum.ToObject. For non-recorders the Recoder
                                            // test comes first and is false, so this conversion
                                            // does not run for them.
                                            if (modelType == (int)DevSettingData.ModelTypeIndex.Recoder &&
                                                (DeviceInfoBasic.IsModelRecorderNx(
                                                    (SystemAdmin.ModelRecorder)Enum.ToObject(typeof(SystemAdmin.ModelRecorder), modelOriginalNo))
                                                 || DeviceInfoBasic.IsModelDecoder(
                                                    (SystemAdmin.ModelRecorder)Enum.ToObject(typeof(SystemAdmin.ModelRecorder), modelOriginalNo))))
                                            {
                                                if (string.IsNullOrEmpty(readConfigData[itemIndex]) ||
                                                    !IPAddrCheck(readConfigData[itemIndex], string.Empty, string.Empty, 1))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                readConfigData[itemIndex], 11150101));
                                                    // An empty or invalid address for one of these
                                                    // recorders is logged, and the column is skipped
                                                    // without storing.
                                                    continue;
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(readConfigData[itemIndex]))
                                            {
                                                //対象機種以外は空欄のみ
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                        readConfigData[itemIndex], 11150101));
                                                // Any non-empty value on a model that does not use
                                                // this field is logged and skipped. An empty value
                                                // passes and is stored below.
                                                continue;
                                            }

                                            // For models outside that set, the stored value is the
                                            // empty field. That empty value is also what gets
                                            // registered with _ipDuplicateMgr later.
                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // The gateway is required for every model. An empty or invalid
                                    // gateway is logged and not stored, but unlike ADDRESS it does
                                    // not stop the load.
                                    case DevSettingData.DeviceProperty.GATEWAY:					// デフォルトゲートウェイ
                                        {
                                            if (string.IsNullOrEmpty(readConfigData[itemIndex]) ||
                                                !IPAddrCheck(string.Empty, readConfigData[itemIndex], string.Empty, 2))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;
                                            }

                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // The PC port subnet mask follows the same model rule as the
                                    // PC port address. It is validated by SubnetMaskPcPortCheck
                                    // instead of IPAddrCheck.
                                    case DevSettingData.DeviceProperty.PC_PORT_SUBNETMASK:
                                        {
                                            if (modelType == (int)DevSettingData.ModelTypeIndex.Recoder &&
                                                (DeviceInfoBasic.IsModelRecorderNx(
                                                    (SystemAdmin.ModelRecorder)Enum.ToObject(typeof(SystemAdmin.ModelRecorder), modelOriginalNo))
                                                 || DeviceInfoBasic.IsModelDecoder(
                                                    (SystemAdmin.ModelRecorder)Enum.ToObject(typeof(SystemAdmin.ModelRecorder), modelOriginalNo))))
                                            {
                                                if (string.IsNullOrEmpty(readConfigData[itemIndex]) ||
                                                    !SubnetMaskPcPortCheck(readConfigData[itemIndex]))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                readConfigData[itemIndex], 11150101));
                                                    continue;
                                                }
                                            }
                                            else if (!string.IsNullOrEmpty(readConfigData[itemIndex]))
                                            {
                                                //対象機種以外は空欄のみ
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                        readConfigData[itemIndex], 11150101));
                                                continue;
                                            }

                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // The control port is checked by IPAddrCheck in mode 4, with
                                    // the value in the third argument. An empty value is rejected.
                                    case DevSettingData.DeviceProperty.REC_PLAY_PORT:			// 制御ポート
                                        {
                                            if (string.IsNullOrEmpty(readConfigData[itemIndex]) ||
                                                !IPAddrCheck(string.Empty, string.Empty, readConfigData[itemIndex], 4))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;
                                            }
                                            camData.SetItemValue(itemKind, readConfigData[itemIndex]);
                                            camData.SetItemBeforeValue(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }

                                    // 文字列の設定
                                    case DevSettingData.DeviceProperty.CAMERA_DWELL_TIME:			// 連携モードのセンターモード滞在時間
                                    // Dwell times are stored as read with no validation. An empty
                                    // field stores an empty value.
                                    case DevSettingData.DeviceProperty.LAYOUT_1_DWELL_TIME:			// レイアウト1滞在時間
                                    case DevSettingData.DeviceProperty.LAYOUT_2_DWELL_TIME:			// レイアウト2滞在時間
                                    case DevSettingData.DeviceProperty.LAYOUT_3_DWELL_TIME:			// レイアウト3滞在時間
                                    case DevSettingData.DeviceProperty.LAYOUT_4_DWELL_TIME:			// レイアウト4滞在時間
                                        camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                        break;
                                    // Titles are also stored unvalidated, through
                                    // SetItemValueFlag.
                                    case DevSettingData.DeviceProperty.CAMERA_TITLE:
                                    case DevSettingData.DeviceProperty.LAYOUT_1_TITLE:
                                    case DevSettingData.DeviceProperty.LAYOUT_2_TITLE:
                                    case DevSettingData.DeviceProperty.LAYOUT_3_TITLE:
                                    case DevSettingData.DeviceProperty.LAYOUT_4_TITLE:
                                        camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                        break;

                                    // ログインユーザー名
                                    case DevSettingData.DeviceProperty.USER_NAME:
                                    // User names are read in an encoded form. They are decoded,
                                    // checked character by character and stored in plain form with
                                    // an empty before value.
                                    case DevSettingData.DeviceProperty.ACCOUNT1_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT2_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT3_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT4_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT5_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT6_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT7_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT8_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT9_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT10_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT11_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT12_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT13_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT14_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT15_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT16_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT17_USER_NAME:
                                    case DevSettingData.DeviceProperty.ACCOUNT18_USER_NAME:
                                        {
                                            // An empty field skips decoding, so the stored user
                                            // name is the empty string.
                                            string strLoginUserName = "";
                                            if (!string.IsNullOrEmpty(readConfigData[itemIndex]))
                                            {
                                                //背景は"内容"を認識されずです。
                                                string strLoginPwCheck = readConfigData[itemIndex];
                                                // AdjustWording runs only when the field starts with
                                                // a double quote. Unquoted text reaches the decoder
                                                // unchanged.
                                                if (readConfigData[itemIndex][0] == '\"')
                                                {
                                                    WordingCtrl.AdjustWording(ref strLoginPwCheck);
                                                }

                                                // GetDecryptionUserCode fills strLoginUserName
                                                // through ref. If decoding fails, the column is
                                                // logged and skipped, so the name is not changed.
                                                if (!GetDecryptionUserCode(strLoginPwCheck, ref strLoginUserName))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                readConfigData[itemIndex],
                                                                                11150101));
                                                    continue;
                                                }
                                                string strCheckSpecialCharacter = strLoginUserName;
                                                // Any character that is not an ASCII letter or digit
                                                // must appear in
                                                // ValidSpecialStringsDeviceAccessUserName2. The
                                                // first one that does not is logged once, and break
                                                // ends only this character loop.
                                                for (int loop = 0; loop < strCheckSpecialCharacter.Length; loop++)
                                                {
                                                    char c = strCheckSpecialCharacter[loop];
                                                    if (('a' > c || 'z' < c) &&
                                                        ('A' > c || 'Z' < c) &&
                                                        ('0' > c || '9' < c))
                                                    {
                                                        if (!SystemAdmin.SaCommonDefine.ValidSpecialStringsDeviceAccessUserName2.Contains(c.ToString()))
                                                        {
                                                            sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                         readConfigData[itemIndex],
                                                                          11150101));
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            // The decoded name is stored even when the character
                                            // check above logged an error. The before value is set
                                            // to an empty string.
                                            camData.SetItemValueFlag(itemKind, strLoginUserName);
                                            camData.SetItemBeforeValue(itemKind, string.Empty);
                                            break;
                                        }

                                    // Each of these port fields is validated by
                                    // MultiUnicastPortCheck. A rejected value is logged and
                                    // skipped, so the setting keeps its current value.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_MULTICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H265_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H265_SSL_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H264_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H264_SSL_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_JPEG_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_JPEG_SSL_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.MD_IMAGE_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.MD_IMAGE_FTP_PORT:
                                    case DevSettingData.DeviceProperty.ALARM_NOTIFY_UNICAST_PORT:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_MULTICAST_PORT:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_MULTICAST_PORT:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_UNICAST_PORT_IMAGE:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_UNICAST_PORT_AUDIO:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_MULTICAST_PORT:
                                        {
                                            if (!MultiUnicastPortCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                     11150101));
                                                continue;
                                            }

                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // Each multicast TTL column is validated by
                                    // H264MulticastTtlCheck, the same check for both codecs.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_MULTICAST_TTL:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_MULTICAST_TTL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_MULTICAST_TTL:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_MULTICAST_TTL:
                                        {
                                            if (!H264MulticastTtlCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                     11150101));
                                                continue;
                                            }

                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // NoticePortNoCheck is given the property kind as well as the
                                    // text, so the start and end ports can be checked differently.
                                    case DevSettingData.DeviceProperty.PORT_START:
                                    case DevSettingData.DeviceProperty.PORT_END:
                                        {
                                            if (!NoticePortNoCheck(itemKind, readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                     11150101));
                                                continue;
                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // Alarm mask text must pass AlarmMaskCheck, and is then stored
                                    // as read.
                                    case DevSettingData.DeviceProperty.ALARM_MASK_1:
                                        {
                                            if (!AlarmMaskCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;

                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    // The level fields here repeat the channel path's checks, but
                                    // store the device-wide value with no slot index.
                                    case DevSettingData.DeviceProperty.CAMERA_APERTURE_LEVEL:
                                        {
                                            if (!ImageApertureLevelCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;

                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.CAMERA_PEDESTAL_LEVEL:
                                        {
                                            if (!ImagePedestalLevelCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;

                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.CAMERA_HLC_LEVEL:
                                        {
                                            if (!ImageHLCLevelCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;

                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.CAMERA_FOG_COMPENSATION_LEVEL:
                                        {
                                            if (!ImageFogCompensationLevelCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;

                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }
                                    case DevSettingData.DeviceProperty.CAMERA_CHROMA_GAIN_LEVEL:
                                        {
                                            if (!ImageChromaGainLevelCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;
                                            }
                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }

                                    // Notice server names allow only ASCII letters, digits, dot,
                                    // underscore and hyphen before NoticeAddressCheck runs.
                                    case DevSettingData.DeviceProperty.NOTICE1_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE2_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE3_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE4_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE5_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE6_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE7_SERVER_ADDRESS:
                                    case DevSettingData.DeviceProperty.NOTICE8_SERVER_ADDRESS:
                                        string strCheckDoName = readConfigData[itemIndex];
                                        // A bad character is logged and the loop stops, but the
                                        // column still goes on to NoticeAddressCheck. One bad
                                        // value can therefore produce two log entries, and it is
                                        // still stored if that check passes.
                                        for (int loop = 0; loop < strCheckDoName.Length; loop++)
                                        {
                                            char c = strCheckDoName[loop];
                                            if (('a' > c || 'z' < c) &&
                                                ('A' > c || 'Z' < c) &&
                                                ('0' > c || '9' < c))
                                            {
                                                if (!("._-".Contains(c.ToString())))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                    readConfigData[itemIndex],
                                                                    11150101));
                                                    break;
                                                }
                                            }
                                        }
                                        //アドレスチェック
                                        if (!NoticeAddressCheck(readConfigData[itemIndex]))
                                        {
                                            // Failing NoticeAddressCheck is what actually prevents
                                            // the value from being stored, since continue skips
                                            // the store line.
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                 11150101));
                                            continue;
                                        }
                                        camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                        break;
                                    // The time server name also allows a colon, so forms such as
                                    // host:port pass the character scan. NoticeAddressCheck still
                                    // has the final say.
                                    case DevSettingData.DeviceProperty.NTPTIMESERVER:							//解決名(時刻調整用サーバー)
                                        string strCheckDoType2 = readConfigData[itemIndex];
                                        for (int loop = 0; loop < strCheckDoType2.Length; loop++)
                                        {
                                            char c = strCheckDoType2[loop];
                                            if (('a' > c || 'z' < c) &&
                                                ('A' > c || 'Z' < c) &&
                                                ('0' > c || '9' < c))
                                            {
                                                if (!(":._-".Contains(c.ToString())))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                 11150101));
                                                    break;
                                                }
                                            }
                                        }
                                        //アドレスチェック
                                        if (!NoticeAddressCheck(readConfigData[itemIndex]))
                                        {
                                            sbLogFile.Append(MakeFileLoadErrLog(fileColName, readConfigData[itemIndex],
                                                                 11150101));
                                            continue;
                                        }
                                        camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                        break;
                                    // Empty multicast addresses are accepted and stored. Non-empty
                                    // ones must pass MultiAddrCheck or are logged and skipped.
                                    case DevSettingData.DeviceProperty.CAMERA_H264_1_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H265_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_H264_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.SELECT_TRANS_JPEG_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.MD_IMAGE_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.CAMERA_H264_2_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_1_MULTICAST_ADDRESS:
                                    case DevSettingData.DeviceProperty.CAMERA_H265_2_MULTICAST_ADDRESS:
                                        {
                                            if (!string.IsNullOrEmpty(readConfigData[itemIndex]) &&
                                                !MultiAddrCheck(readConfigData[itemIndex]))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;
                                            }

                                            camData.SetItemValueFlag(itemKind, readConfigData[itemIndex]);
                                            break;
                                        }

                                    // パスワード
                                    case DevSettingData.DeviceProperty.PASS_WORD:
                                    // Passwords follow the same decode, check and store steps as
                                    // user names, using GetDecryptionCode and the password
                                    // character list.
                                    case DevSettingData.DeviceProperty.ACCOUNT1_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT2_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT3_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT4_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT5_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT6_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT7_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT8_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT9_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT10_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT11_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT12_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT13_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT14_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT15_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT16_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT17_PASS_WORD:
                                    case DevSettingData.DeviceProperty.ACCOUNT18_PASS_WORD:
                                        {
                                            string strLoginPw = "";
                                            if (!string.IsNullOrEmpty(readConfigData[itemIndex]))
                                            {
                                                //背景は"内容"を認識されずです。
                                                string strLoginPwCheck = readConfigData[itemIndex];
                                                // Only text that begins with a double quote goes
                                                // through AdjustWording before decoding.
                                                if (readConfigData[itemIndex][0] == '\"')
                                                {
                                                    WordingCtrl.AdjustWording(ref strLoginPwCheck);
                                                }

                                                // If decoding fails, the column is logged and
                                                // skipped, so the password setting is left
                                                // unchanged.
                                                if (!GetDecryptionCode(strLoginPwCheck, ref strLoginPw))
                                                {
                                                    sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                readConfigData[itemIndex],
                                                                                11150101));
                                                    continue;
                                                }
                                                //復号化したパスワードをチェック
                                                string strCheckSpecialCharacter = strLoginPw;
                                                for (int loop = 0; loop < strCheckSpecialCharacter.Length; loop++)
                                                {
                                                    char c = strCheckSpecialCharacter[loop];
                                                    if (('a' > c || 'z' < c) &&
                                                        ('A' > c || 'Z' < c) &&
                                                        ('0' > c || '9' < c))
                                                    {
                                                        // Characters other than ASCII letters and digits
                                                        // must be in
                                                        // ValidSpecialStringsDeviceAccessPassword2. Only the
                                                        // first failing character is logged.
                                                        if (!SystemAdmin.SaCommonDefine.ValidSpecialStringsDeviceAccessPassword2.Contains(c.ToString()))
                                                        {
                                                            sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                         readConfigData[itemIndex],
                                                                          11150101));
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // The decoded password is stored even when the
                                            // character scan logged an error. The before value is
                                            // set to an empty string.
                                            camData.SetItemValueFlag(itemKind, strLoginPw);
                                            camData.SetItemBeforeValue(itemKind, string.Empty);
                                            break;
                                        }
                                    // An empty field clears the release date to null with
                                    // SetItemValue. A non-empty field must parse as a date.
                                    case DevSettingData.DeviceProperty.WEB_APPLICATION_RELEASE_DATE:				// release date
                                        String EoSData = readConfigData[itemIndex];
                                        if (!string.IsNullOrEmpty(EoSData))
                                        {
                                            DateTime release;
                                            try
                                            {
                                                CultureInfo ci = new CultureInfo("en-US");
                                                // Parsing uses en-US conventions whatever the
                                                // machine's culture, so numeric dates are read month
                                                // first. AssumeLocal treats a date with no zone as
                                                // local time.
                                                release = DateTime.Parse(EoSData, ci, DateTimeStyles.AssumeLocal);
                                            }
                                            catch (FormatException)
                                            {
                                                // For a non-null string, DateTime.Parse signals bad
                                                // text with FormatException. The column is then
                                                // logged and skipped.
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex],
                                                                                    11150101));
                                                continue;
                                            }
                                            // The parsed DateTime object is stored, not the text
                                            // from the file.
                                            camData.SetItemValueFlag(DevSettingData.DeviceProperty.WEB_APPLICATION_RELEASE_DATE, release);
                                        }
                                        else
                                        {
                                            camData.SetItemValue(DevSettingData.DeviceProperty.WEB_APPLICATION_RELEASE_DATE, null);
                                        }
                                        break;
                                    // Summer-time bounds are converted to a DayTimeInfo by
                                    // DateTimeFormatChange using the word table. An empty field
                                    // stores null.
                                    case DevSettingData.DeviceProperty.SUMMER_TIME_START:
                                    case DevSettingData.DeviceProperty.SUMMER_TIME_END:
                                        string strCheckCity = readConfigData[itemIndex];
                                        if (!string.IsNullOrEmpty(strCheckCity))
                                        {
                                            DayTimeInfo item = new DayTimeInfo();
                                            // On failure the column is logged and skipped, and the
                                            // DayTimeInfo built so far is discarded.
                                            if (!DateTimeFormatChange(strCheckCity, itemWordCtrl, ref item))
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                   readConfigData[itemIndex],
                                                                    11150101));
                                                continue;
                                            }
                                            camData.SetItemValueFlag(itemKind, item);
                                        }
                                        else
                                        {
                                            camData.SetItemValue(itemKind, null);
                                        }
                                        break;
                                    case DevSettingData.DeviceProperty.DEVICE_REMOTE_ENABLD:
                                        {
                                            bool bolCamRemote = false;

                                            // bool.TryParse accepts "true" or "false" in any
                                            // letter case, with surrounding whitespace allowed.
                                            // Anything else is logged and leaves HttpsState
                                            // unchanged.
                                            if (bool.TryParse(readConfigData[itemIndex], out bolCamRemote))
                                            {
                                                // This value sets the HttpsState property directly,
                                                // not an item value through the setters used
                                                // elsewhere.
                                                camData.HttpsState = bolCamRemote;
                                            }
                                            else
                                            {
                                                sbLogFile.Append(MakeFileLoadErrLog(fileColName,
                                                                                    readConfigData[itemIndex], 11150101));
                                            }
                                            break;
                                        }
                                    // Any other kind, including names not in the enum and the EXT
                                    // columns, is ignored with no log entry.
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }

                            //ID列がない時は採番する
                            if (!blFileID)
                            {
                                // Without an ID column, each device row is numbered with
                                // GetMaxNextIndex(false). Rows added earlier in this load are
                                // already in DevDataDic, so each row can get its own number.
                                int nextID = GetMaxNextIndex(false);
                                camData.SetItemValueFlag(DevSettingData.DeviceProperty.FILE_ID, nextID);
                            }
                            object fileObj = null;
                            // fileObj must hold an int from either the ID column or the generated
                            // number. It is unboxed as int for the DevDataDic key and for the
                            // duplicate-IP records.
                            camData.GetItemValue(DevSettingData.DeviceProperty.FILE_ID, ref fileObj);

                            //ユーザ認証状態：正常
                            camData.UserAuthState = (int)DevSettingData.CheckJudge.CERTIFIED;

                            //検知対象に対して状態設定
                            SetDevDataState(camData);

                            //カメラ数が最大登録数検証
                            if (DevDataDic.Count >= _itemValue.CameraRegistMax)
                            {
                                // Once DevDataDic.Count reaches CameraRegistMax, the row is not
                                // registered. Its column errors are cleared and replaced by a
                                // single message, but the state set just before is already on the
                                // object.
                                sbLogFile.Clear();
                                sbLogFile.Append(WordCtrl.GetWord(11150102));
                                sbLogFile.Append("\n");
                                logSW.Write(sbLogLocal.ToString());
                                logSW.Write(sbLogFile.ToString());
                            }
                            else
                            {
                                //カメラを登録する
                                DevDataDic.Add((int)fileObj, camData);

                                // DevDataDic.Add just above throws on an ID that is already used.
                                // The outer catch then ends the load with false, so IDs must be
                                // unique both within the file and against existing entries.
                                object ipobj = null;
                                camData.GetItemValue(DevSettingData.DeviceProperty.ADDRESS, ref ipobj);
                                // The device address is recorded under the row's ID so that
                                // duplicate addresses can be found later. The PC port address,
                                // which may be empty, is recorded next in the same way.
                                _ipDuplicateMgr.AddIPData((string)ipobj, (int)fileObj);
                                camData.GetItemValue(DevSettingData.DeviceProperty.PC_PORT_ADDRESS, ref ipobj);
                                _ipDuplicateMgr.AddIPPCPprtData((string)ipobj, (int)fileObj);

                                //エラーが有無状態記録
                                logSW.Write(sbLogLocal.ToString());

                                //エラーがない時
                                if (sbLogFile.Length == 0)
                                {
                                    // As in the channel path, a row with no column errors logs a
                                    // single word in place of error lines.
                                    sbLogFile.Append(WordCtrl.GetWord(11150001));
                                    sbLogFile.Append("\n");
                                }

                                logSW.Write(sbLogFile.ToString());
                            }
                        }
                    }
                } while (pileText != null);
            }
            catch (Exception)
            {
                // Any exception lands here and the method returns false. The finally block below
                // still closes both streams.
                return false;
            }
            finally
            {
                // Both streams are closed here on every exit, including the early return after the
                // header check and the exception path.
                sr.Close();
                logSW.Close();
            }
            // Reached only after the loop has consumed the stream up to its null read without an
            // exception. Rows that were skipped or logged with column errors still count as a
            // successful load.
            return true;
        }
    }
}
