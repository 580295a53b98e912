/*
 * Writes the camera settings held in DevDataDic to a tab-separated UTF-16 text file, and reads
 * back the header of such a file before loading it. SaveCameraList writes four kinds of line in
 * order: a header naming the format and the current language, a row of DeviceProperty enum names,
 * a row of localized column labels, then one row per camera plus extra rows for cameras with more
 * than one channel. FileEndCodeCheck rereads the written file and only logs whether it ends in a
 * line feed. LoadCameraList opens a work log and uses ReadFileTypeCheck to validate the header and
 * pick the file's language. It switches the wording environment to that language for the load,
 * then restores the previous one. StartDateTimeDispay and EndDateTimeDispay turn a DayTimeInfo
 * into the slash-joined text used for two of the saved cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// メインコントロール アプリケーションのモデル
    /// </summary>
    public partial class MainModel
    {
        #region public 関数
        /// <summary>
        /// カメラ設定情報リストを保存する
        /// </summary>
        /// <param name="fileName">書き出しファイル名</param>
        /// <param name="message">成功失敗時のメッセージ</param>
        /// <returns>true：成功 false：失敗</returns>
        public bool SaveCameraList(string fileName, ref string message)
        {
            // temp is the shared cursor over DeviceProperty integer values. Each section below
            // reassigns it in its own for loop, so no value carries over from one section to the
            // next.
            int temp;
            int tempBegin;
            int tempEnd;
            int originBegin;
            int originEnd;
            int httpsBegin;
            int httpsEnd;
            string strWord;
            string fullName;
            string msgBit;
            try
            {
                temp = 0;
                // The main column range runs from DEV_DATA_START up to the member just below
                // DEV_DATA_MAX, inclusive. Every loop over it compares temp with tempEnd to decide
                // whether a tab follows the cell.
                tempBegin = (int)DevSettingData.DeviceProperty.DEV_DATA_START;
                tempEnd = (int)DevSettingData.DeviceProperty.DEV_DATA_MAX - 1;

                // HTTPS項目
                httpsBegin = (int)DevSettingData.DeviceProperty.HTTP_PORTNO;
                // With HTTP only, the HTTPS block is the single column HTTP_PORTNO. Otherwise it
                // widens to every enum value from HTTP_PORTNO through CERT_EXPIRE_DATE. The name
                // row, the label row and each data row must use the same bounds, or the later
                // columns shift under the wrong headings.
                httpsEnd = (int)DevSettingData.DeviceProperty.HTTP_PORTNO;
                if (!_itemValue.IsHttpOnly)
                {
                    httpsEnd = (int)DevSettingData.DeviceProperty.CERT_EXPIRE_DATE;
                }

                // 出所情報
                originBegin = (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN;
                // Begin and end are the same value, so each origin loop below runs exactly once,
                // for UPGRADE_FILE_ORIGIN.
                originEnd = (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN;

                // ビットレート単位
                msgBit = AcCommon.SharedInstance.Wording.GetWord((int)Words.AdminConsole_Number.NUMBER_77000867);

                // Unicode形式で、ファイルを開く
                fullName = Path.GetDirectoryName(fileName);
                // The target folder is created when it is missing. Any exception here or further
                // on is caught at the end, which puts a failure text in message and returns false.
                if (!Directory.Exists(fullName))
                {
                    Directory.CreateDirectory(fullName);
                }
                // The writer replaces any existing file (append is false) and writes UTF-16
                // little-endian, the encoding that LoadCameraList and FileEndCodeCheck read with.
                // Every line in this file ends in a bare \n, not \r\n.
                StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.Unicode);

                // ヘッダ行書き込み
                StringBuilder line = new StringBuilder();
                // ReadFileTypeCheck requires column 0 to be exactly this string and reads the
                // language from column 3. For a language X, the line is CameraConfig2, 1,
                // Language, X, separated by tabs.
                line.Append("CameraConfig2");  // 識別文字列
                line.Append("\t");
                // The format version sits in column 1; ReadFileTypeCheck does not look at it.
                line.Append("1"); // ファイルフォーマットバージョン
                line.Append("\t");
                line.Append("Language"); // 言語識別文字列
                line.Append("\t");
                // Column 3 holds the language's ToString text, which ReadFileTypeCheck parses back
                // with Enum.Parse against WordingCtrl.LanguageType.
                line.Append(AcCommon.SharedInstance.Language.ToString()); // 言語ID
                line.Append("\n");
                sw.Write(line.ToString());

                // devPropNames is indexed by the enum's integer value. Enum.GetNames returns the
                // names sorted by value, so index and value agree only while DeviceProperty values
                // run 0, 1, 2 and so on without gaps.
                var devPropNames = Enum.GetNames(typeof(DevSettingData.DeviceProperty));
                
                // プロパティデータ角書き込み
                for (temp = tempBegin; temp <= tempEnd; temp++)
                {
                    // ローカル変数の初期化
                    strWord = "";

                    // The skip list of stream CGI, rate min/max, 3D enable and recorder URL
                    // properties drops those columns completely. The same list is repeated in the
                    // label loop, the per-camera loop and the per-channel loop. All four copies
                    // must match, or values fall under the wrong names.
                    switch (temp)
                    {
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_CAM_ID:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.STREAM_3D_ENABLE:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC1_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC2_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC3_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC4_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC5_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC6_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC7_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC8_URL:
                            continue;
                    }

                    // Each kept name is followed by a tab. The tab after the last kept name
                    // separates it from the HTTPS_STATE name written next.
                    strWord = devPropNames[temp] + "\t";
                    
                    sw.Write(strWord);
                }
                // HTTPS_STATE is written outside the range loops and is not part of the HTTPS
                // block. It pairs with the HttpsState value written in each camera row.
                sw.Write(Enum.GetName(typeof(DevSettingData.DeviceProperty), DevSettingData.DeviceProperty.HTTPS_STATE));

                // HTTPS項目
                for (temp = httpsBegin; temp <= httpsEnd; temp++)
                {
                    // From here on, each cell carries its tab in front instead of behind, which
                    // continues the row after HTTPS_STATE.
                    var tmp = string.Format("\t{0}", devPropNames[temp]);
                    sw.Write(tmp);
                }

                // 出所情報
                for (temp = originBegin; temp <= originEnd; temp++)
                {
                    var tmp = string.Format("\t{0}", devPropNames[temp]);
                    sw.Write(tmp);
                }

                // 拡張アプリ情報
                var extAppInfoList = this._extAppData.MakeExtAppInfoList();
                // extAppInfoList fixes which extension apps get columns and in what order. The
                // label row and every camera row walk this same list, so each listed app gets
                // three columns. For an ExtKind k the names are EXT_k_App, EXT_k_Version and
                // EXT_k_RegKey.
                foreach (ExtensionAppInfo extAppInfo in extAppInfoList)
                {
                    var extAppline = string.Format("\t{0}_{1}_{2}", "EXT", extAppInfo.ExtKind, "App");
                    sw.Write(extAppline);

                    extAppline = string.Format("\t{0}_{1}_{2}",
                        "EXT", extAppInfo.ExtKind, "Version");
                    sw.Write(extAppline);

                    extAppline = string.Format("\t{0}_{1}_{2}",
                        "EXT", extAppInfo.ExtKind, "RegKey");
                    sw.Write(extAppline);
                }
                // Ends the property-name row.
                sw.Write("\n");

                // 物理カメラのプロパティ 名カ書き込み
                for (temp = tempBegin; temp <= tempEnd; temp++)
                {
                    // ローカル変数の初期化
                    var cellValue = "";

                    // Second header row with display labels. It writes one label per name written
                    // above, in the same order and with the same skips.
                    switch (temp)
                    {
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_CAM_ID:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_CGI:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MIN:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MAX:
                        case (int)DevSettingData.DeviceProperty.STREAM_3D_ENABLE:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC1_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC2_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC3_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC4_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC5_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC6_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC7_URL:
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_REC8_URL:
                            continue;
                        // DEV_DATA_ENABLE takes a fixed CoreGUI word as its label instead of the
                        // DGDataManager lookup used for the other columns.
                        case (int)DevSettingData.DeviceProperty.DEV_DATA_ENABLE:    // 物理カメラ
                            {
                                cellValue = WordCtrl.GetWord((int)Words.CoreGUI_Number.NUMBER_13290004);
                                break;
                            }
                        default:
                            {
                                // The label for any other kept property comes from
                                // DGDataManager.GetWordDevProp for that property.
                                cellValue = DGDataManager.GetWordDevProp((DevSettingData.DeviceProperty)temp);
                                break;
                            }
                    }

                    // 最後の列の場合は、改行、そうでなければ、タブ区切り
                    if (temp < tempEnd)
                    {
                        // A tab follows every cell except the one at tempEnd. The last main label
                        // therefore has none, and the HTTPS state label below starts with its own
                        // tab.
                        cellValue += "\t";
                    }
                    sw.Write(cellValue);
                }

                // HTTPS状態
                var httpsStateCellValue = string.Format("\t{0}", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130053));
                // Label for the HTTPS_STATE column, led by a tab.
                sw.Write(httpsStateCellValue);

                // HTTPS項目名
                for (temp = httpsBegin; temp <= httpsEnd; temp++)
                {
                    var httpsCellValue = string.Empty;

                    // Only HTTP_PORTNO and CERT_EXPIRE_DATE have labels here. Any other value in
                    // the range writes an empty string with no tab.
                    switch (temp)
                    {
                        case (int)DevSettingData.DeviceProperty.HTTP_PORTNO:
                            httpsCellValue = string.Format("\t{0}", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_13700003));
                            break;
                        case (int)DevSettingData.DeviceProperty.CERT_EXPIRE_DATE:
                            httpsCellValue = string.Format("\t{0}", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_13700009));
                            break;
                    }
                    sw.Write(httpsCellValue);
                }

                // 出所情報名
                for (temp = originBegin; temp <= originEnd; temp++)
                {
                    string cellValue2 = "";
                    // The test matches the one value in the origin range, so a single tab-led
                    // label is written.
                    if (temp == (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN)
                    {
                        cellValue2 = string.Format("\t{0}", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_13600007));
                    }

                    sw.Write(cellValue2);
                }

                // 拡張アプリ待受状態ワーディング
                var ware = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130039);
                // メーカ領域チェックワーディング
                var reg = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_13600209);
                // Each extension app gets three labels: its own name, taken from the word ID in
                // GetExtAppSupportData(ExtKind), then the same two shared words for the other two
                // cells. This matches the App, Version and RegKey names in the row above.
                foreach (var extAppInfo in extAppInfoList)
                {
                    var extAppSupportDataInfo = this._extAppData.GetExtAppSupportData(extAppInfo.ExtKind);

                    // 拡張アプリ名
                    var extWare = WordCtrl.GetWord(extAppSupportDataInfo.WordId);

                    var extAppStr = string.Format("\t{0}\t{1}\t{2}", extWare, ware, reg);
                    sw.Write(extAppStr);
                }

                // Ends the label row; the camera data rows follow.
                sw.Write("\n");

                // デバイス辞書内の個数分(CAM1～CAMn) ※アニメーションサポート対応
                foreach (int key in DevDataDic.Keys)
                {
                    // カメラ毎の情報
                    DevSettingData localDevSetting = DevDataDic[key];

                    // データ部の書き出し
                    for (temp = tempBegin; temp <= tempEnd; temp++)
                    {
                        // ローカル変数の初期化
                        strWord = "";

                        // Main data row for one DevDataDic entry, written in the dictionary's
                        // enumeration order. It uses the same range and skip list as the two
                        // header rows, so each value lands under its name.
                        switch (temp)
                        {
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_CAM_ID:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_CGI:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_CGI:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_CGI:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_CGI:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MIN:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MAX:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MIN:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MAX:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MIN:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MAX:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MIN:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MAX:
                            case (int)DevSettingData.DeviceProperty.STREAM_3D_ENABLE:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC1_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC2_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC3_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC4_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC5_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC6_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC7_URL:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_REC8_URL:
                                continue;
                            // The stored enable value is cast straight to bool, so GetItemValue
                            // must return a boolean for this property. True and false map to two
                            // different words.
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_ENABLE:    // 物理カメラ
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);
                                    if ((bool)tempObj == true)
                                    {
                                        strWord = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130014);
                                    }
                                    else
                                    {
                                        strWord = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130015);
                                    }
                                    break;
                                }
                            // The camera's own row writes 1 here only when the camera has more
                            // than one channel; a single-channel camera leaves the cell empty.
                            // With ChannelNum 3, this row writes 1 and the two channel rows below
                            // write 2 and 3.
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_NUM:       // 仮想CCD数
                                {
                                    if (localDevSetting.ChannelNum > 1)
                                    {
                                        strWord = "1";
                                    }
                                    break;
                                }

                            // Password-type cells get the result of EncodeHash from an
                            // AESCryptographyManager built with 4, not the stored text. A null or
                            // empty value leaves the cell empty. The cast requires the stored
                            // value to be a string.
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_PASS_WORD:    //　パスワード
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM5_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM6_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM7_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM8_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM9_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM10_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM11_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM12_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM13_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM14_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM15_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM16_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM17_PASS:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM18_PASS:
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);
                                    if (!string.IsNullOrEmpty((string)tempObj))
                                    {
                                        AESCryptographyManager mng = new AESCryptographyManager(4);

                                        strWord = mng.EncodeHash((string)tempObj);
                                    }
                                    break;
                                }
                            // User-name cells take the same EncodeHash path, but the manager is
                            // built with 3. Null or empty values again give an empty cell.
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_USR_NAME:  // ユーザー名
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM5_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM6_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM7_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM8_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM9_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM10_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM11_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM12_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM13_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM14_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM15_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM16_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM17_USR:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM18_USR:
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);
                                    if (!string.IsNullOrEmpty((string)tempObj))
                                    {
                                        AESCryptographyManager mng = new AESCryptographyManager(3);

                                        strWord = mng.EncodeHash((string)tempObj);
                                    }
                                    break;
                                }
                            // Start and end times are written only when the stored value's type is
                            // exactly DayTimeInfo. Anything else, including null, leaves the cell
                            // empty.
                            case (int)DevSettingData.DeviceProperty.AP_ADMIS_START_TIME:        //　管理者会話開始時刻
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);
                                    if ((tempObj != null) && (tempObj.GetType() == typeof(DayTimeInfo)))
                                    {
                                        StartDateTimeDispay((DayTimeInfo)tempObj, ref strWord);
                                    }
                                    break;
                                }
                            case (int)DevSettingData.DeviceProperty.AP_ADMIS_END_TIME:      //　管理者会話終了時刻
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);
                                    if ((tempObj != null) && (tempObj.GetType() == typeof(DayTimeInfo)))
                                    {
                                        EndDateTimeDispay((DayTimeInfo)tempObj, ref strWord);
                                    }
                                    break;
                                }
                            // For stream bit rates, a stored value equal to
                            // DATAITEM_BIT_RATE_USER_SETTING is replaced by the value of another
                            // property, with the bit-rate unit word appended. Any other value
                            // becomes display text through GetItemStringValue. Null gives an empty
                            // cell.
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE:
                            case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE:
                                {
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);

                                    if (tempObj != null)
                                    {
                                        if ((int)tempObj == (int)SetProperty.DATAITEM_BIT_RATE_USER_SETTING)
                                        {
                                            // ユーザー値表示の場合、リストの最小値表示

                                            // 設定したビットレートのプロパティへ切替
                                            DevSettingData.DeviceProperty devProp = (DevSettingData.DeviceProperty)(-1);
                                            // ChangeBitrateProperty maps the rate property to
                                            // another property whose value is read next. The -1
                                            // start value is overwritten at once.
                                            devProp = (DevSettingData.DeviceProperty)localDevSetting.ChangeBitrateProperty((int)temp);

                                            //ビットレート切り替え情報からビットレートを取得
                                            localDevSetting.GetItemValue(devProp, ref tempObj);

                                            // tempObj now holds the second property's value.
                                            // msgBit is the unit word fetched once before the file
                                            // was opened.
                                            strWord = tempObj.ToString() + msgBit;
                                        }
                                        else
                                        {
                                            string msg = string.Empty;
                                            // GetItemStringValue takes the raw value as an int, so
                                            // the stored rate must be an integer.
                                            _objItemWordCtrl.GetItemStringValue((DevSettingData.DeviceProperty)temp, (int)tempObj, ref msg);
                                            strWord = msg;
                                        }
                                    }
                                    else
                                    {
                                        strWord = string.Empty;
                                    }
                                    break;
                                }
                            default:
                                {
                                    // 入力タイプを取得する
                                    int type = -1;
                                    // Every other property is formatted by its input type. A
                                    // ComboSelect value is an integer that GetItemStringValue
                                    // turns into display text. Any other type is written with
                                    // ToString, and a null value gives an empty cell.
                                    localDevSetting.GetItemInputType((DevSettingData.DeviceProperty)temp, ref type);

                                    // 各項目のデータ値を取得
                                    object tempObj = null;
                                    localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);

                                    if (tempObj != null)
                                    {
                                        // 単位、ワーディングを付与できない項目ならば
                                        if (type == (int)SetProperty.InputType.ComboSelect)
                                        {
                                            string msg = string.Empty;
                                            _objItemWordCtrl.GetItemStringValue((DevSettingData.DeviceProperty)temp, (int)tempObj, ref msg);
                                            strWord = msg;
                                        }
                                        else
                                        {
                                            strWord = tempObj.ToString();
                                        }
                                    }
                                    else
                                    {
                                        strWord = string.Empty;
                                    }
                                    break;
                                }
                        }

                        // 最後の列の場合は、改行、そうでなければ、タブ区切り
                        if (temp < tempEnd)
                        {
                            // Same tab rule as the header rows: no tab after the cell at tempEnd,
                            // so the HttpsState cell written next supplies its own leading tab.
                            strWord += "\t";
                        }
                        sw.Write(strWord);
                    }	// for (temp = tempBegin; temp <= tempEnd; temp++)
                    
                    // HTTPS項目Load
                    sw.Write(string.Format("\t{0}", localDevSetting.HttpsState.ToString()));
                    // HttpsState has just filled the HTTPS_STATE column. httpsLoopEnd repeats the
                    // IsHttpOnly choice made for the header, so the row has as many HTTPS cells as
                    // the header rows only while _itemValue.IsHttpOnly stays the same during the
                    // save.
                    int httpsLoopEnd = (int)DevSettingData.DeviceProperty.HTTP_PORTNO;
                    if (!_itemValue.IsHttpOnly)
                    {
                        httpsLoopEnd = (int)DevSettingData.DeviceProperty.CERT_EXPIRE_DATE;
                    }
                    for (temp = (int)DevSettingData.DeviceProperty.HTTP_PORTNO; temp <= httpsLoopEnd; temp++)
                    {
                        object tempObj = null;
                        localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref tempObj);

                        // A null value still writes a bare tab, so the later columns stay aligned.
                        if (tempObj == null)
                        {
                            sw.Write("\t");
                        }
                        else
                        {
                            switch (temp)
                            {
                                case (int)DevSettingData.DeviceProperty.HTTP_PORTNO:
                                    // The port number is followed by a unit word. The certificate
                                    // date must be a DateTime and uses the yyyy/MM/dd pattern,
                                    // where '/' in a custom format is replaced by the current
                                    // culture's date separator.
                                    sw.Write(string.Format("\t{0}{1}", tempObj, AcCommon.SharedInstance.Wording.GetWord((int)Words.AdminConsole_Number.NUMBER_13700007)));
                                    break;
                                case (int)DevSettingData.DeviceProperty.CERT_EXPIRE_DATE:
                                    sw.Write(string.Format("\t{0}", ((DateTime)tempObj).ToString("yyyy/MM/dd")));
                                    break;
                            }
                        }
                    }
                    // For the origin column, a non-empty string is reformatted with
                    // Utility.Delimit4digitInHyphen, an empty string is written as it is, and null
                    // writes a bare tab.
                    for (temp = (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN; temp <= (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN; temp++)
                    {
                        var value = default(object);
                        localDevSetting.GetItemValue((DevSettingData.DeviceProperty)temp, ref value);

                        if (value != null)
                        {
                            if (temp == (int)DevSettingData.DeviceProperty.UPGRADE_FILE_ORIGIN)
                            {
                                var tempString = (string)value;
                                if (tempString.Length > 0)
                                {
                                    tempString = Utility.Delimit4digitInHyphen(tempString);
                                }
                                sw.Write(string.Format("\t{0}", tempString));
                            }
                        }
                        else
                        {
                            sw.Write("\t");
                        }
                    }

                    // 拡張アプリが含まれていなければ何も書き込まない
                    var extAppValue = default(object);
                    // EXT_APPS is read as an array of this camera's ExtensionAppInfo entries; null
                    // means the camera reports none.
                    localDevSetting.GetItemValue(DevSettingData.DeviceProperty.EXT_APPS, ref extAppValue);

                    var extAppInfoArray = default(ExtensionAppInfo[]);
                    if (extAppValue != null)
                    {
                        extAppInfoArray = (ExtensionAppInfo[])extAppValue;
                    }

                    // One DGDataManager instance serves GetInstallAppState for all apps of this
                    // camera.
                    var dgDataManager = new DGDataManager();
                    // Columns follow extAppInfoList, not the camera's own array, so every row has
                    // three cells per listed app. A camera with no array, or with no entry of that
                    // ExtKind, gets three empty cells.
                    foreach (var model in extAppInfoList)
                    {
                        if (extAppInfoArray == null)
                        {
                            sw.Write("\t\t\t");
                            continue;
                        }

                        var defaultInfo = default(ExtensionAppInfo);
                        // The scan does not stop at the first match, so when ExtKind entries
                        // repeat, the last one wins.
                        foreach (var viewModel in extAppInfoArray)
                        {
                            if (viewModel.ExtKind == model.ExtKind)
                            {
                                defaultInfo = viewModel;
                            }
                        }

                        if (defaultInfo == null)
                        {
                            sw.Write("\t\t\t");
                            continue;
                        }

                        // The three cells are the install state from DGDataManager, AplVersion,
                        // and the registration key. RegistrationKey.Length is read directly, so
                        // the key must be non-null; an empty key is written as an empty cell.
                        var installState = dgDataManager.GetInstallAppState(defaultInfo);
                        
                        var tmp = string.Format("\t{0}", installState);
                        sw.Write(tmp);

                        tmp = string.Format("\t{0}", defaultInfo.AplVersion);
                        sw.Write(tmp);

                        var regKey = string.Empty;
                        if (defaultInfo.RegistrationKey.Length > 0)
                        {
                            regKey = Utility.Delimit4digitInHyphen(defaultInfo.RegistrationKey);
                        }
                        tmp = string.Format("\t{0}", regKey);
                        sw.Write(tmp);
                    }
                    // Ends this camera's main row.
                    sw.Write("\n");

                    //物理CCD 　CCD数、仮想チャンネル数が複数あった場合
                    if (localDevSetting.ChannelNum > 1)
                    {
                        // A camera with ChannelNum n gets n-1 extra rows, with ch running from 0
                        // to n-2. ch is passed to GetItemValue as the channel index and also gives
                        // the written channel number ch+2. For n = 3, the rows use ch 0 and 1 and
                        // are written as channels 2 and 3.
                        for (int index = (localDevSetting.ChannelNum - 1), ch = 0; ch < index; ch++)
                        {
                            // データ部の書き出し
                            for (temp = tempBegin; temp <= tempEnd; temp++)
                            {
                                // ローカル変数の初期化 
                                strWord = "";

                                // 物理プロパティ判定
                                DevSettingData.DevicePropertyCh chProp = (DevSettingData.DevicePropertyCh)DevSettingData.DevicePropertyChChange((DevSettingData.DeviceProperty)temp);
                                
                                // chProp is the per-channel counterpart given by
                                // DevicePropertyChChange; only the image, stream and 3D cases
                                // below use it. A property that matches no case leaves strWord
                                // empty, so that column is blank in channel rows.
                                switch (temp)
                                {
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_CAM_ID:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_CGI:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_CGI:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_CGI:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_CGI:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MIN:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RATE_MAX:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MIN:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RATE_MAX:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MIN:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM3_RATE_MAX:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MIN:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM4_RATE_MAX:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D_ENABLE:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC1_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC2_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC3_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC4_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC5_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC6_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC7_URL:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_REC8_URL:
                                        continue;
                                    // DEV_DATA_START is read from the camera-level value, not a
                                    // channel value, so every channel row repeats the camera's own
                                    // entry.
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_START:
                                        object tempChObj = null;
                                        localDevSetting.GetItemValue(DevSettingData.DeviceProperty.DEV_DATA_START, ref tempChObj);
                                        strWord = tempChObj.ToString();
                                        break;
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_ENABLE:
                                        object chObj = null;
                                        // The per-channel enable flag is read through
                                        // DEV_DATA_ENABLE_CH with the channel index. A null result
                                        // gives the same word as false.
                                        localDevSetting.GetItemValue(DevSettingData.DevicePropertyCh.DEV_DATA_ENABLE_CH, ref chObj, ch);
                                        //return値がnullならデフォルト値を返しておく
                                        if (chObj == null) strWord = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130015);
                                        else
                                        {
                                            if ((bool)chObj == true)
                                            {
                                                strWord = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130014);
                                            }
                                            else
                                            {
                                                strWord = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11130015);
                                            }
                                        }
                                        break;
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_NUM:       // 仮想CCD数
                                        // ch 0 is written as 2 because channel 1 is the camera's
                                        // own row.
                                        strWord = (ch + 2).ToString();
                                        break;

                                    // These image, stream-1/2 and 3D properties take their value
                                    // per channel through chProp and ch. Their input type and
                                    // their display text still come from the DeviceProperty value
                                    // temp.
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_CAPTURE_MODE:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_IMAGE_ROTATION:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_SUPER_DYNAMIC:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_BACK_LIGHT:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_WHITE_BALANCE:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_FORMAT:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_RESOLUTION:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_QUALITY:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_FRAME_RATE:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM1_REFRESH:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_FORMAT:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_RESOLUTION:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_QUALITY:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_FRAME_RATE:
                                    case (int)DevSettingData.DeviceProperty.DEV_DATA_STRM2_REFRESH:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D_MODE:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D1_POSITION:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D2_POSITION:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D3_POSITION:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D4_POSITION:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D5_POSITION:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D1_POINT_X:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D2_POINT_X:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D3_POINT_X:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D4_POINT_X:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D5_POINT_X:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D1_POINT_Y:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D2_POINT_Y:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D3_POINT_Y:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D4_POINT_Y:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D5_POINT_Y:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D1_ANGLE:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D2_ANGLE:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D3_ANGLE:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D4_ANGLE:
                                    case (int)DevSettingData.DeviceProperty.STREAM_3D5_ANGLE:
                                        {
                                            // 入力タイプを取得する
                                            int type = -1;
                                            localDevSetting.GetItemInputType((DevSettingData.DeviceProperty)temp, ref type);
                                            // 各項目のデータ値を取得
                                            object tempObj = null;
                                            localDevSetting.GetItemValue(chProp, ref tempObj, ch);
                                            if (tempObj != null)
                                            {
                                                // 単位、ワーディングを付与できない項目ならば
                                                if (type == (int)SetProperty.InputType.ComboSelect)
                                                {
                                                    string msg = string.Empty;
                                                    _objItemWordCtrl.GetItemStringValue((DevSettingData.DeviceProperty)temp, (int)tempObj, ref msg);
                                                    strWord = msg;
                                                }
                                                else
                                                {
                                                    strWord = tempObj.ToString();
                                                }
                                            }
                                            else
                                            {
                                                strWord = string.Empty;
                                            }
                                        }
                                        break;
                                }	// switch (temp)

                                // 最後の列の場合は、改行、そうでなければ、タブ区切り
                                if (temp < tempEnd)
                                {
                                    // Same tab rule as the main row: no tab after the cell at
                                    // tempEnd.
                                    strWord += "\t";
                                }
                                sw.Write(strWord);
                            }	// for (temp = tempBegin; temp <= tempEnd; temp++)
                            // Channel rows end right after the main range. They carry no HTTPS,
                            // origin or extension cells, so they are shorter than the camera's own
                            // row.
                            sw.Write("\n");
                        }	// for (int index = (localDevSetting.ChannelNum - 1), ch = 0; ch < index; ch++)
                    }	// if (localDevSetting.ChannelNum > 1)
                }	// foreach (int key in DevDataDic.Keys)

                //データ書き込み終了
                sw.Close();
                //ファイルの末尾のチェック
                FileEndCodeCheck(fileName);
                // The writer was closed before FileEndCodeCheck reopens the file. The check only
                // logs, so success is reported whatever it finds.
                message = WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11150001);
                return true;
            }
            catch (Exception ex) // ネストが深いので、ここで多くのexceptionをまとめてキャッチする
            {
                // A single catch covers the whole save. The failure word and the exception text
                // are joined by a blank line, and false is returned.
                message = string.Format("{0}\n\n{1}", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11150093), ex.Message);
                return false;
            }
        }
        /// <summary>
        /// ファイルの末尾をチェックする。
        /// </summary>
        private void FileEndCodeCheck(string fileName)
        {
            
            // Rereads the saved file and logs when it does not end in a line feed. It never throws
            // to its caller and never changes the result of SaveCameraList.
            string strRead = "";
            string errMsg = "";
            //保存していなかった場合は確認対象のファイルがないので、チェックはしない
            if (string.IsNullOrEmpty(fileName))
            {
                // A null or empty name means there is no file to check, so the check is skipped
                // with a log entry.
                SharedInstance.AppLog.Write("SendCameraCGI FileEndCodeCheck : No Saved File");
                return;
            }
            try
            {
                // The text is decoded as UTF-16 and encoded back, so the byte array holds no byte
                // order mark. Each character takes two bytes, or four for a surrogate pair.
                StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Unicode);
                //ファイルのデーターをすべて読む
                strRead = sr.ReadToEnd();
                //文字コードを取得する
                Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(strRead);
                //文字数が想定より少ないとエラーを出す。
                if (bytes.Length < 15)
                {
                    // Fewer than 15 bytes is under eight characters, far shorter than the header
                    // line, so only the length is logged. This guard also keeps the ten-byte dump
                    // below in bounds.
                    SharedInstance.AppLog.Write("SendCameraCGI FileEndCodeCheck LengthError Length = " + bytes.Length.ToString());
                    sr.Close();
                    return;
                }
                //ファイルサイズ取得
                int iend = bytes.Length - 1;
                //ファイル末尾の文字を取得する(1FEの場合の文字コードが知りたい）
                //ファイル末尾の下から2文字が 0x0a,0x00 でないと"0x0a", "0x00"を表示する。　
                byte bt1 = bytes[iend - 1];
                // In UTF-16 little-endian, a final \n is the byte pair 0x0a, 0x00. A file written
                // by SaveCameraList should end with these two bytes, since every row ends in \n.
                int bt2 = bytes[iend];
                if (bt1 != 0x0a || bt2 != 0x00)
                {
                    // On a mismatch, the last ten bytes are logged as a comma-separated list of
                    // quoted hex values, in the form "0x2e","0x00",... ending with the final byte.
                    for (int i = bytes.Length - 10; i < bytes.Length; i++)
                    {
                        if (i == bytes.Length - 10)
                        {
                            errMsg += string.Format("\"0x{0:x2}\"", bytes[i]);
                        }
                        else
                        {
                            errMsg += string.Format(",\"0x{0:x2}\"", bytes[i]);
                        }
                    }
                    SharedInstance.AppLog.Write("SendCameraCGI FileEndCodeCheck EndCodeError: " + errMsg);

                }
                sr.Close();
            }
            catch (Exception)
            {
                // Any read failure is only logged; the caller never sees it.
                SharedInstance.AppLog.Write("SendCameraCGI FileEndCodeCheck ExceptionError");
            }
        }

        /// <summary>
        /// 開始日時表記をする
        /// </summary>
        /// <param name="starttime">開始日時情報</param>
        /// <param name="strStart">開始日時表記</param>
        public void StartDateTimeDispay(DayTimeInfo starttime, ref string strStart)
        {
            // Builds the text part by part: GetDateTimeStringTable supplies each part's table,
            // SearchItemProperty finds the entry for the matching DayTimeInfo field, and a result
            // of -1 leaves that part empty.
            List<LanguageItemInfo> languageItemInfoItem = null;

            string strMonth = "";
            string strWeek = "";
            string strWeekday = "";
            string strHour = "";
            string strAmpm = "";

            int index = 0;

            //月取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_MONTH, ref languageItemInfoItem);
            // index is a position in languageItemInfoItem. The list is fetched again for each
            // part, so each lookup uses its own table.
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, starttime.Month);
            if (index != -1)
            {
                strMonth = languageItemInfoItem[index].ValueStr;
            }

            //週取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_WEEK, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, starttime.Week);
            if (index != -1)
            {
                strWeek = languageItemInfoItem[index].ValueStr;
            }
            //曜日取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_WEEKDAY, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, starttime.Weekday);
            if (index != -1)
            {
                strWeekday = languageItemInfoItem[index].ValueStr;
            }
            //時取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_HOUR, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, starttime.Hour);
            if (index != -1)
            {
                strHour = languageItemInfoItem[index].ValueStr;
            }
            //午前午後取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_AMPM, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, starttime.AmPm);
            if (index != -1)
            {
                // After this last lookup, the five parts are joined with '/', empty parts
                // included, so the text always has four slashes. With parts M, D, H and P and no
                // week match, the result is M//D/H/P.
                strAmpm = languageItemInfoItem[index].ValueStr;
            }

            //表記作成
            strStart = strMonth + "/" + strWeek + "/" + strWeekday + "/" + strHour + "/" + strAmpm;
        }


        /// <summary>
        /// 終了日時表記をする
        /// </summary>
        /// <param name="endtime">終了日時情報</param>
        /// <param name="strEnd">終了日時表記</param>
        public void EndDateTimeDispay(DayTimeInfo endtime, ref string strEnd)
        {
            // Same lookups and join as StartDateTimeDispay, applied to the end time. Keeping the
            // two in step keeps the start and end cells in one format.
            List<LanguageItemInfo> languageItemInfoItem = null;

            string strMonth = "";
            string strWeek = "";
            string strWeekday = "";
            string strHour = "";
            string strAmpm = "";

            int index = 0;

            //月取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_MONTH, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, endtime.Month);
            if (index != -1)
            {
                strMonth = languageItemInfoItem[index].ValueStr;
            }

            //週取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_WEEK, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, endtime.Week);
            if (index != -1)
            {
                strWeek = languageItemInfoItem[index].ValueStr;
            }
            //曜日取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_WEEKDAY, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, endtime.Weekday);
            if (index != -1)
            {
                strWeekday = languageItemInfoItem[index].ValueStr;
            }
            //時取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_HOUR, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, endtime.Hour);
            if (index != -1)
            {
                strHour = languageItemInfoItem[index].ValueStr;
            }
            //午前午後取得
            languageItemInfoItem = null;
            _objItemWordCtrl.GetDateTimeStringTable(DevSettingData.DateTimeProperty.DEV_STRING_AMPM, ref languageItemInfoItem);
            index = _objSetdataConversion.SearchItemProperty(languageItemInfoItem, endtime.AmPm);
            if (index != -1)
            {
                // The five end-time parts are then joined with '/' in the same order as the start
                // time.
                strAmpm = languageItemInfoItem[index].ValueStr;
            }

            //表記作成
            strEnd = strMonth + "/" + strWeek + "/" + strWeekday + "/" + strHour + "/" + strAmpm;
        }

        /// <summary>
        /// カメラ設定データリストのロード
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>true 成功 false 失敗</returns>
        public bool LoadCameraList(string fileName)
        {
            // 作業ログ記録のファイルを作成
            var logDirPath = Path.Combine(OptionData.OutputDirPath, "WorkLog", DateTime.Now.ToString("yyyyMMdd"));
            // The log folder is OptionData.OutputDirPath/WorkLog/<today as yyyyMMdd>;
            // CreateDirectory leaves an existing folder as it is. _explorerOpenPath points at this
            // folder even when the load fails.
            Directory.CreateDirectory(logDirPath);
            _explorerOpenPath = logDirPath;

            var logFilePath = Path.Combine(logDirPath, 
                string.Format("{0}_{1}.log", WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_13290002), DateTime.Now.ToString("yyyyMMdd_HHmmss")));
            // The log name is a fixed word plus a yyyyMMdd_HHmmss timestamp. Two loads in the same
            // second therefore use the same file, and the second overwrites it because append is
            // false.
            var sw = new StreamWriter(logFilePath, false, System.Text.Encoding.Unicode);

            // ファイルパス記録
            sw.Write(fileName);
            // The first log line records the path of the file being loaded.
            sw.Write("\n");

            // csv読み込みファイル
            StreamReader sr = null;

            try
            {
                // The settings file is read as UTF-16, the encoding SaveCameraList writes. If it
                // cannot be opened, a word is logged and the log is closed before returning false.
                sr = new StreamReader(fileName, System.Text.Encoding.Unicode);
            }
            catch (Exception)
            {
                // ファイル起動エラー
                sw.Write(WordCtrl.GetWord((int)Words.AdminConsole_Number.NUMBER_11150065));
                sw.Close();
                return false;
            }

            // 読み込みファイルの判定
            var readFileType = ReadFileTypeCheck(sr);
            // ファイルの言語コードが不正の場合
            if (readFileType == -1)
            {
                // ReadFileTypeCheck returns -1 when the header is missing or bad, or when reading
                // fails. On a bad header or a failure, it has already closed the reader, so only
                // the log is closed here.
                sw.Close();
                return false;
            }

            // The current language is kept so it can be restored after loading.
            var presentLanguage = AcCommon.SharedInstance.Language;

            // ファイル言語に環境を切り替え
            SetupWordEnvironment(readFileType);
            // The reader arrives here positioned just after the header line, because
            // ReadFileTypeCheck consumed it together with any blank lines before it. The overload
            // reads the rest with wording switched to the file's language and also receives the
            // open log writer.
            var tempBool = this.LoadCameraList(sr, sw);
            // 現言語に環境を切り替え
            SetupWordEnvironment((int)presentLanguage);

            // The overload's result is returned after the language has been switched back.
            return tempBool;
        }

        /// <summary>
        /// 読み込みファイルがアクセルファイルなのかチェックする
        /// </summary>
        /// <param name="sr">StreamReaderクラス</param>
        /// <returns>言語ID -1 失敗</returns>
        private int ReadFileTypeCheck(StreamReader sr)
        {
            string line = string.Empty;
            // Returns the file's language as an int, or -1. Only the first non-blank line is
            // examined.
            int fileType = -1;

            try
            {
                // ヘッダー識別文字のチェック
                do
                {
                    // Blank or whitespace-only lines are skipped. continue jumps to the while
                    // test, so reaching end of file (null) ends the loop with fileType still -1.
                    line = sr.ReadLine();
                    
                    // 行がNULLや空白

                    if (line == null || line.Trim() == "")
                    {
                        continue;
                    }

                    // 区切り文字で整列する      

                    var columnData = line.Split(new char[] { '\t' });

                    // ヘッダー識別文字チェック
                    if (String.Compare(columnData[0], "CameraConfig2") != 0)
                    {// アクセプトファイルではない(機試料等)
                        // Column 0 must equal CameraConfig2 exactly, compared case-sensitively.
                        // Anything else closes the reader and returns -1.
                        fileType = -1;
                        sr.Close();
                        break;
                    }

                    // ファイルに言語コードあったら
                    if (columnData.Length >= 4)
                    {
                        // 言語ID (コアにある言語コード
                        fileType = (int)Enum.Parse(typeof(Lorvolin.Bus.AdminConsole.AcCommon.WordingCtrl.LanguageType), columnData[3]);
                    }
                    else
                    {
                        // ファイル形式が古い場合、言語情報はなしてため、起動環境を利用する。
                        fileType = (int)AcCommon.SharedInstance.Language;
                    }
                    // チェック完了、行ループを終了する
                    break;

                } while (line != null);
            }
            catch (Exception)
            {
                // ファイルの読み込みエラー
                sr.Close();
                // Enum.Parse throws when column 3 is neither a LanguageType name nor a number;
                // that ends up here and gives -1.
                return -1;
            }

            // With the header SaveCameraList writes, the columns are CameraConfig2, 1, Language
            // and the language, so column 3 is present. A first line with fewer than four columns
            // falls back to the language currently running.
            return fileType;
        }
        #endregion
    }
}
