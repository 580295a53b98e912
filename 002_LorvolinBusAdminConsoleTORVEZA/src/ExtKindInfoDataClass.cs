/*
 * Loads a per-model table of extension-app kinds, then answers which kinds a model supports and
 * which installer file to use. Load first reads a plain CSV if one is present, writes a copy of
 * its rows and an encrypted form of its body, then rebuilds the in-memory list from the encrypted
 * file. During that rebuild it converts hexadecimal numbers to decimal and marks usable rows
 * compliant. SetExtAppInfoList and SearchExtFile both scan the list by model number and kind, so
 * they only find data after a successful Load. ExtKindInfoData is the row type these methods
 * share.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcCommon;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcForms;
using System.Security.AccessControl;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class ExtKindInfoDataClass
    {
        /// <summary>
        /// Column positions in each CSV row; a row is accepted only when its last index equals
        /// EXT_TYPE, that is, when it has exactly six comma-separated fields.
        /// </summary>
        private enum eFirmInfoCsvColumn : int
        {
            // ヘッダーカラム
            MODEL = 0,
            GETINFO_MODEL,
            AK_NO,
            FUNC_ID,
            EXT_KIND,
            EXT_TYPE,
        };

        private const string EXTKIND_AES_FILENAME = "KmsFirmKindInfo.edf";
        private const string EXTKIND_ORIG_FILENAME = "KmsFirmKindInfo.csv";

        private const string SYSTEM_GET_FIRM_INFO_FILENAME = "_KmsFirmKindInfo_.csv";
        /// <summary>
        /// Placeholder stored in FirmType when the type column is empty; it sends SearchExtFile
        /// down the untyped search path.
        /// </summary>
        private const string FIRM_TYPE_NOTHING = "type1";
        /// <summary>
        /// Lowercase marker for an unsupported value. Both uses compare it against lowercased text,
        /// so "NA" in the file also matches.
        /// </summary>
        private const string UNSUPPORT_KEYWORD = "na";

        private List<ExtKindInfoData> _firmInfoList = new List<ExtKindInfoData>();

        public ExtKindInfoDataClass()
        {
            // Load replaces this list again through DecryptEdfFile.
            _firmInfoList = new List<ExtKindInfoData>();
        }

        /// <summary>
        /// ファームウェア種別情報を読み込み
        /// </summary>
        /// <param name="path">ファームウェア種別情報のあるパス</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool Load(string path)
        {
            // 元ファイルがある場合は暗号化
            if (File.Exists(Path.Combine(path, EXTKIND_ORIG_FILENAME)))
            {
                // Rows parsed here are appended to _firmInfoList, but DecryptEdfFile replaces the
                // list right after, so only the decrypted content remains.
                EncryptCsvFile(path);
            }

            // 暗号化解読
            return DecryptEdfFile(path);
        }

        /// <summary>
        /// For each app, IsSupport is cleared, then set true with FuncId copied on the first
        /// compliant row for modelNo whose FirmKind equals the app's ExtKind. Apps with no match
        /// keep false and their previous FuncId. FirmKind is lowercased on load, so ExtKind only
        /// matches if it is lowercase too.
        /// </summary>
        public void SetExtAppInfoList(int modelNo, ref ExtensionAppInfo[] appInfoList)
        {
            foreach (ExtensionAppInfo info in appInfoList)
            {
                info.IsSupport = false;
                foreach (ExtKindInfoData data in _firmInfoList)
                {
                    if ((modelNo == data.ModelNo) && ( data.Compliant == true))
                    {
                        if (info.ExtKind == data.FirmKind)
                        {
                            info.FuncId = data.FuncID;
                            info.IsSupport = true;
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads the plain CSV with Shift_JIS, skipping its header, and parses rows with exactly
        /// six fields into the list; other rows are skipped. It writes the header and those rows to
        /// the system copy file, then rereads the body after the header and writes it encrypted to
        /// the .edf file. Any exception is swallowed, so an interrupted run leaves whatever was
        /// already written.
        /// </summary>
        private void EncryptCsvFile(string path)
        {
            try
            {
                bool isOutLog = false;
                string firstLine = "";

                using (StreamReader sR = new StreamReader(
                    Path.Combine(path, EXTKIND_ORIG_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    // The header line is kept so it can be written back at the top of the system
                    // copy.
                    firstLine = sR.ReadLine();

                    while (sR.EndOfStream == false)
                    {
                        string[] values = sR.ReadLine().Split(',');
                        if(values.Length-1 == (int)eFirmInfoCsvColumn.EXT_TYPE)
                        {
                            ReadLineToList(values);
                        }
                        else
                        {
                            isOutLog = true;
                        }

                    }
                }

                // false opens the system copy for overwrite, so it is recreated on every call.
                using (StreamWriter sw = new StreamWriter(Path.Combine(path, SYSTEM_GET_FIRM_INFO_FILENAME), false))
                {
                    if (firstLine.Length > 0)
                    {
                        sw.WriteLine(firstLine);
                    }

                    for (int i = 0; i < _firmInfoList.Count; i++)
                    {
                        // Values go back in eFirmInfoCsvColumn order and unconverted, since
                        // ReadLineToList stores the strings as read.
                        string[] keyValuePairValues = new string[]
                        {
                            _firmInfoList[i].NoUsingModel,
                            _firmInfoList[i].Model,
                            _firmInfoList[i].AkNo,
                            _firmInfoList[i].FuncID,
                            _firmInfoList[i].FirmKind,
                            _firmInfoList[i].FirmType
                        };

                        sw.WriteLine(string.Join(",", keyValuePairValues));
                    }
                }

                string readString = "";
                using (StreamReader sR = new StreamReader(
                    Path.Combine(path, EXTKIND_ORIG_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    // The header is skipped, so only data rows are encrypted and DecryptEdfFile
                    // never sees a header row.
                    sR.ReadLine();
                    readString = sR.ReadToEnd();
                }

                // 暗号化する文字列が空でない場合
                if (readString != "")
                {
                    string encodeHash = "";
                    // DecryptEdfFile builds its manager with the same constructor argument.
                    AESCryptographyManager cryptMngPass = new AESCryptographyManager(3);

                    if (!string.IsNullOrEmpty(readString))
                    {
                        encodeHash = cryptMngPass.EncodeHash(readString);

                        using (StreamWriter sw = new StreamWriter(Path.Combine(path, EXTKIND_AES_FILENAME), false))
                        {
                            // The encrypted text is written as one line, replacing any earlier
                            // .edf file.
                            sw.WriteLine("{0}", encodeHash);
                        }
                    }
                    else
                    {
                        encodeHash = string.Empty;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Rebuilds the list from the encrypted file, emptying it first. Returns false when the
        /// file cannot be opened or read, is empty, or fails to decrypt. Otherwise returns true,
        /// even if no row qualifies.
        /// </summary>
        private bool DecryptEdfFile(string path)
        {
            try
            {
                _firmInfoList = new List<ExtKindInfoData>();

                using (StreamReader sR = new StreamReader(
                    Path.Combine(path, EXTKIND_AES_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    AESCryptographyManager cryptMngPass = new AESCryptographyManager(3);
                    string decodeText = "";
                    if (GetDecryptionExtInfoFile(sR.ReadToEnd(), cryptMngPass, ref decodeText) == true)
                    {
                        //　文字列分割
                        foreach (string row in decodeText.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.None))
                        {
                            string[] values = row.Split(',');
                            if (values.Length - 1 == (int)eFirmInfoCsvColumn.EXT_TYPE)
                            {
                                ExtKindInfoData data = ReadLineToListConvert(values);
                                _firmInfoList.Add(data);
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Stores the six fields exactly as read; it is used only while preparing the system copy.
        /// </summary>
        private void ReadLineToList(string[] values)
        {
            var data = new ExtKindInfoData()
            {
                NoUsingModel = values[(int)eFirmInfoCsvColumn.MODEL],
                Model = values[(int)eFirmInfoCsvColumn.GETINFO_MODEL],

                AkNo = values[(int)eFirmInfoCsvColumn.AK_NO],
                FuncID = values[(int)eFirmInfoCsvColumn.FUNC_ID],
                FirmKind = values[(int)eFirmInfoCsvColumn.EXT_KIND],
                FirmType = values[(int)eFirmInfoCsvColumn.EXT_TYPE],
            };

            _firmInfoList.Add(data);
        }

        /// <summary>
        /// Unlike ReadLineToList, converts the AK No and function ID from hexadecimal to decimal
        /// text and lowercases the kind and type. Example: AK "1A", FUNC "0F" and an empty type
        /// become "26" and "15", with Compliant true and FirmType "type1".
        /// </summary>
        private ExtKindInfoData ReadLineToListConvert(string[] values)
        {
            var data = new ExtKindInfoData()
            {
                NoUsingModel = values[(int)eFirmInfoCsvColumn.MODEL],
                Model = values[(int)eFirmInfoCsvColumn.GETINFO_MODEL],

                AkNo = Convert16To10(values[(int)eFirmInfoCsvColumn.AK_NO]),
                FuncID = Convert16To10(values[(int)eFirmInfoCsvColumn.FUNC_ID]),
                FirmKind = values[(int)eFirmInfoCsvColumn.EXT_KIND].ToLower(),
                FirmType = values[(int)eFirmInfoCsvColumn.EXT_TYPE].ToLower(),
            };

            // Compliant needs both numbers to convert and the type to differ from "na". An empty
            // type still counts as compliant, because it is tested before being replaced below.
            if ((data.AkNo != "") && (data.FuncID != "") && (data.FirmType != UNSUPPORT_KEYWORD))
            {
                data.Compliant = true;
            }
            if (data.FirmType == "")
            {
                data.FirmType = FIRM_TYPE_NOTHING;
            }

            // The model number comes from the GETINFO_MODEL column through ChangeModelNo;
            // NoUsingModel plays no part in matching.
            int tmpGroupNo = -1;
            int tmpModelNo = -1;
            DeviceInfoBasic.ChangeModelNo(data.Model, ref tmpGroupNo, ref tmpModelNo);
            data.ModelNo = tmpModelNo;
            return data;
        }

        /// <summary>
        /// Returns false for null or empty input, or when decoding throws; decode is cleared only
        /// when decoding throws.
        /// </summary>
        private bool GetDecryptionExtInfoFile(string code, AESCryptographyManager cryptMngPass, ref string decode)
        {
            bool breturn = true;

            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    decode = cryptMngPass.KmsDecodeHash(code);
                    breturn = true;
                }
                catch (Exception)
                {
                    decode = "";
                    breturn = false;
                }
            }
            else
            {
                breturn = false;
            }

            return breturn;
        }

        /// <summary>
        /// Converts hexadecimal text to decimal text, so "ff" gives "255". "na" in any case, empty
        /// input, null (whose ToLower call throws into the catch) and anything Convert.ToInt32
        /// rejects all give an empty string.
        /// </summary>
        private string Convert16To10(string targetNum)
        {
            string result = string.Empty;
            try
            {
                // "na"設定 def18371対応
                if (targetNum.ToLower() == UNSUPPORT_KEYWORD)
                {
                    result = string.Empty;
                    return result;
                }

                // 通常
                if (!string.IsNullOrEmpty(targetNum))
                {
                    result = Convert.ToInt32(targetNum, 16).ToString();
                }
            }
            catch (System.Exception)
            {
                result = string.Empty;
            }

            return result;
        }

        /// <summary>
        /// 拡張アプリインストールファイル取得
        /// </summary>
        /// <param name="devInfo">カメラ情報</param>
        /// <param name="dirPath">ファイル格納ディレクトリ</param>
        /// <param name="extKind">拡張アプリKind</param>
        /// <returns>false：有効なファイルなし、true：有効なファイルあり </returns>
        public bool SearchExtFile(TargetDeviceInfo devInfo, string dirPath, string extKind)
        {
            string extExt = ".ext";
            var IsFind = false;

            // Both outputs are reset first, so a call with no match leaves FirmwarePath1 empty and
            // Result1 false.
            devInfo.FirmwarePath1 = string.Empty;
            devInfo.Result1 = false;

            foreach (ExtKindInfoData data in _firmInfoList)
            {
                if ((devInfo.ModelNo == data.ModelNo) && (data.Compliant == true))
                {
                    if (data.FirmKind == extKind)
                    {
                        // Result1 turns true once a compliant row for the model and kind exists,
                        // even if no file is found afterwards. Result1 true with a false return
                        // therefore means the kind is supported but no installer file was found.
                        devInfo.Result1 = true;

                        string path = string.Empty;

                        // type記述ナシ・・・デフォルト(以前のバージョンと同様、検索)
                        if (data.FirmType == FIRM_TYPE_NOTHING)
                        {
                            //ファイル名
                            string fileName = string.Format("*{0}*{1}", data.FirmKind, extExt);

                            //指定ディレクトリ配下のファイルパス群取得
                            string[] paths;

                            try
                            {
                                // Searches every subdirectory for names containing the kind and
                                // ending in .ext; a missing or inaccessible directory yields no
                                // paths.
                                paths = Directory.GetFiles(dirPath, fileName, SearchOption.AllDirectories);
                            }
                            catch
                            {
                                paths = new string[] { };
                            }

                            //type指定がない場合は、暫定的に最終バージョンのものを検索する
                            string maxVerFileName = string.Empty;
                            string maxVerPathName = string.Empty;
                            foreach (string filterPath in paths)
                            {
                                // Contains is case-sensitive and checks the whole path, so "type"
                                // in either a folder or a file name excludes it.
                                if (filterPath.Contains("type") == true)
                                {
                                    // フォルダ名にtypeという文字列を含んでいる場合は検索対象外とする
                                    continue;
                                }
                                else
                                {
                                    string extFileName = System.IO.Path.GetFileName(filterPath);

                                    // The highest file name in current-culture string order wins.
                                    // For example, "app_v2.ext" beats "app_v10.ext" because '2'
                                    // sorts after '1'.
                                    if (extFileName.CompareTo(maxVerFileName) > 0)
                                    {
                                        maxVerFileName = extFileName;
                                        maxVerPathName = filterPath;
                                    }
                                }
                            }

                            path = maxVerPathName;
                        }
                        else
                        {
                            // 該当機種が見つかり、かつ、FirmTypeが設定されている場合
                            //ファイル名
                            string fileName = string.Format("*{0}*{1}*{2}",
                                data.FirmKind,
                                data.FirmType,
                                extExt);

                            //指定ディレクトリ配下のファイルパス群取得
                            string[] paths;

                            try
                            {
                                // Here the pattern also requires the type after the kind; kind
                                // "abc" with type "t2" gives "*abc*t2*.ext".
                                paths = Directory.GetFiles(dirPath, fileName, SearchOption.AllDirectories);
                            }
                            catch
                            {
                                paths = new string[] { };
                            }

                            //type指定がある場合は、最終バージョンのものを検索する
                            string MaxVerFileName = string.Empty;
                            string MaxVerPathName = string.Empty;
                            foreach (string filterPath in paths)
                            {
                                string extFileName = System.IO.Path.GetFileName(filterPath);

                                // Same name-order rule as the untyped branch, without excluding
                                // paths that contain "type".
                                if (extFileName.CompareTo(MaxVerFileName) > 0)
                                {
                                    MaxVerFileName = extFileName;
                                    MaxVerPathName = filterPath;
                                }
                            }
                            path = MaxVerPathName;
                        }

                        // If this row yields no file, the loop moves on to later rows for the same
                        // model and kind.
                        if (!string.IsNullOrEmpty(path))
                        {
                            // 条件を満たすファイルを見つかったらループを脱出
                            devInfo.FirmwarePath1 = path;
                            IsFind = true;
                            break;
                        }
                    }
                }
            }

            return IsFind;
        }


    }

    /// <summary>
    /// One parsed row. ModelNo -1 and Compliant false stay in place until ReadLineToListConvert
    /// sets them.
    /// </summary>
    public class ExtKindInfoData
    {
        public string NoUsingModel { get; set; }
        public string Model { get; set; }
        public int ModelNo { get; set; }
        public string AkNo { get; set; }
        public string FuncID { get; set; }
        public string FirmKind { get; set; }
        public string FirmType { get; set; }
        public bool Compliant { get; set; }

        public ExtKindInfoData()
        {
            NoUsingModel = string.Empty;
            Model = string.Empty;
            ModelNo = -1;
            AkNo = string.Empty;
            FuncID = string.Empty;
            FirmKind = string.Empty;
            FirmType = string.Empty;
            Compliant = false;
        }
    }

}
