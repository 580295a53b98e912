/*
 * Loads the catalogue of external app kinds. Each kind is keyed by a numeric kind ID and carries
 * its name, word ID, per-function availability flags, supported regions and languages, and a
 * built-in flag. Load re-encrypts the plain CSV when it is present through EncryptCsvFile, which
 * also writes a normalized copy under the underscore name, and then DecryptEdfFile rebuilds the
 * dictionary from the encrypted .edf. ReadLineToList parses rows on both paths and drops any row
 * with a bad numeric field. The public methods read that dictionary to build UI lists, resolve
 * names and kinds, and hand out copies of entries, so they see data only after a successful Load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// <c>外部アプリ情報管理クラス</c>
    /// </summary>
    public class ExtAppSupportDataClass
    {

        #region 定数宣言/enum

#pragma warning disable 1591
        /// <summary>
        /// ファイル列インデックス
        /// </summary>
        private enum eFirmInfoCsvColumn
        {
            /// <summary>
            /// 種別名
            /// </summary>
            KIND_NAME = 0,
            /// <summary>
            /// 外部アプリ種別ID
            /// </summary>
            KIND_ID,
            /// <summary>
            /// 外部アプリ種別
            /// </summary>
            EXT_KIND,
            /// <summary>
            /// ワードID
            /// </summary>
            WORD_ID,
            /// <summary>
            /// 更新機能利用可否
            /// </summary>
            FUNC_INST_UPD,
            /// <summary>
            /// 鍵生成機能利用可否
            /// </summary>
            FUNC_KEY_MAKE,
            /// <summary>
            /// 鍵配布機能依存可否
            /// </summary>
            FUNC_KEY_INST,
            /// <summary>
            /// 設定値配布機能依存可否
            /// </summary>
            FUNC_CONFIG,
            /// <summary>
            /// アンインストール機能利用可否
            /// </summary>
            FUNC_UNINST,
            /// <summary>
            /// 鍵削除機能利用可否
            /// </summary>
            FUNC_KEY_DEL,
            /// <summary>
            /// ダウンロード機能利用可否
            /// </summary>
            FUNC_DOWNLOAD,
            /// <summary>
            /// アップロード機能利用可否
            /// </summary>
            FUNC_UPLOAD,
            /// <summary>
            /// 地域情報(日本)対応可否
            /// </summary>
            DEST_J,
            /// <summary>
            /// 地域情報(欧州)対応可否
            /// </summary>
            DEST_P,
            /// <summary>
            /// 地域情報(その他)対応可否
            /// </summary>
            DEST_G,
            /// <summary>
            /// 言語情報(日本)対応可否
            /// </summary>
            LANG_JP,
            /// <summary>
            /// 言語情報(英語)対応可否
            /// </summary>
            LANG_EN,
            /// <summary>
            /// 言語情報(中国)対応可否
            /// </summary>
            LANG_CH,
            /// <summary>
            /// 言語情報(イタリア)対応可否
            /// </summary>
            LANG_IT,
            /// <summary>
            /// 言語情報(フランス)対応可否
            /// </summary>
            LANG_FR,
            /// <summary>
            /// 言語情報(ドイツ)対応可否
            /// </summary>
            LANG_DE,
            /// <summary>
            /// 言語情報(スペイン)対応可否
            /// </summary>
            LANG_ES,
            /// <summary>
            /// 言語情報(ロシア)対応可否
            /// </summary>
            LANG_RU,
            /// <summary>
            /// 言語情報(ポルトガル)対応可否
            /// </summary>
            LANG_PR,
            /// <summary>
            /// アプリ公開種別
            /// </summary>
            ATTR_BUILT_IN,
            /// <summary> 列数 </summary>
            MAX_COL
        }
#pragma warning restore

        /// <summary>
        /// CSV暗号化後ファイル名
        /// </summary>
        private const string EXTAPP_AES_FILENAME = "KmsAppData.edf";

        /// <summary>
        /// CSVファイル名
        /// </summary>
        private const string EXTAPP_ORIG_FILENAME = "KmsAppData.csv";

        /// <summary>
        /// CAムービ取得用ファイル名
        /// </summary>
        private const string SYSTEM_GET_FIRM_INFO_FILENAME = "_KmsAppData_.csv";
        #endregion

        #region メンバ変数

        /// <summary>
        /// 外部アプリ情報
        /// </summary>
        private Dictionary<int, ExtAppSupportData> _firmInfoList = new Dictionary<int, ExtAppSupportData>();
        #endregion

        #region コンストラクタ/デストラクタ
        /// <summary>
        /// 外部アプリ情報読込クラス生成処理
        /// </summary>
        public ExtAppSupportDataClass()
        {
            // This replaces the initializer's dictionary, so every lookup returns empty, null or
            // an empty list until Load fills it.
            _firmInfoList = new Dictionary<int, ExtAppSupportData>();
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// <c>外部アプリ情報読込処理</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>処理状態</returns>
        public bool Load(string path)
        {
            // A plain CSV that is present gets re-encrypted first. Failures there are swallowed,
            // so the result reflects only reading the .edf that exists afterwards.
            if (File.Exists(Path.Combine(path, EXTAPP_ORIG_FILENAME)))
            {
                // CSV形式(初回)
                EncryptCsvFile(path);
            }
            // The result is false only when reading the .edf throws, for example when the file is
            // missing; an empty table can still come back with true.
            return DecryptEdfFile(path);
        }

        /// <summary>
        /// <c>外部アプリ情報変換処理</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <returns>返却情報リスト</returns>
        public List<ExtensionAppInfo> MakeExtAppInfoList()
        {
            // Produces one entry per kind in dictionary enumeration order, carrying only the kind
            // string and the download and upload flags.
            var tmpInfoList = new List<ExtensionAppInfo>();
            foreach (int key in _firmInfoList.Keys)
            {
                var tmpInfo = _firmInfoList[key];
                ExtensionAppInfo tmpItem = new ExtensionAppInfo()
                {
                    ExtKind = tmpInfo.ExtKind
                    , EnableDownload = tmpInfo.FuncDownload
                    , EnableUpload = tmpInfo.FuncUpload
                };
                tmpInfoList.Add(tmpItem);
            }
            return tmpInfoList;
        }

        /// <summary>
        /// <c>外部アプリ種別取得処理</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <returns>外部アプリ種別</returns>
        public string GetExtKind(int index)
        {
            // Lookup is by kind ID, the dictionary key, not by position; an unknown ID gives an
            // empty string rather than an exception.
            if (!_firmInfoList.ContainsKey(index))
            {
                return string.Empty;
            }
            return _firmInfoList[index].ExtKind;
        }

        /// <summary>
        /// <c>外部アプリ種別検索処理</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <returns>外部アプリ情報</returns>
        public ExtAppSupportData GetExtAppSupportData(string extKind)
        {
            ExtAppSupportData tmpInfo = null;
            // ExtKind is compared exactly, and ReadLineToList lower-cases every stored kind, so a
            // caller passing mixed case finds nothing and gets null.
            foreach (int key in _firmInfoList.Keys)
            {
                if (_firmInfoList[key].ExtKind == extKind)
                {
                    // The stored entry is handed out through Clone rather than directly, and the
                    // loop stops at the first match in enumeration order.
                    tmpInfo = _firmInfoList[key].Clone();
                    break;
                }
            }
            return tmpInfo;
        }

        /// <summary>
        /// <c>外部アプリ情報ワード変換処理</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <returns>外部アプリ名</returns>
        public string GetExtAppName(int index)
        {
            if (!_firmInfoList.ContainsKey(index))
            {
                return string.Empty;
            }
            // The display name comes from the wording table via the entry's word ID; an unknown
            // kind ID returns empty without a wording lookup.
            return SharedInstance.Wording.GetWord(_firmInfoList[index].WordId);
        }

        #endregion

        #region 非公開メソッド
        /// <summary>
        /// <c>CAムービ情報更新</c>
        /// <para>CAムービ取得用ファイルを作成し、新規ファイルにデータをコピーする</para>
        /// </summary>
        /// <param name="path">ファイルパス</param>
        private void EncryptCsvFile(string path)
        {
            // Every exception is swallowed by the empty catch, leaving whatever files were written
            // before the failure.
            try
            {
                string headerLine1 = string.Empty;
                string headerLine2 = string.Empty;
                // 最初の行のみ情報を追加する
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTAPP_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    // This table has two header lines, both kept for the copy. If the file is
                    // shorter, ReadLine returns null and the later WriteLine writes an empty line
                    // for it.
                    headerLine1 = sr.ReadLine(); // ヘッダ1
                    headerLine2 = sr.ReadLine(); // ヘッダ2
                    while (!sr.EndOfStream)
                    {
                        string[] values = sr.ReadLine().Split(',');
                        // Rows must split into exactly MAX_COL, that is 25, fields. There is no
                        // quoting, so a comma inside a name shifts the count and the row is
                        // skipped.
                        if (values.Length == (int)eFirmInfoCsvColumn.MAX_COL)
                        {
                            // Parsed rows go into _firmInfoList only to build the copy below;
                            // DecryptEdfFile replaces the dictionary afterwards.
                            ReadLineToList(values);
                        }
                    }
                }

                // FirmInfoファイル生成処理
                using (StreamWriter sw = new StreamWriter(Path.Combine(path, SYSTEM_GET_FIRM_INFO_FILENAME)
                    , false))
                {
                    sw.WriteLine(headerLine1);
                    sw.WriteLine(headerLine2);
                    // Rows are rewritten from the parsed entries in dictionary order, with the key
                    // as the kind ID column, ExtKind lower-cased and every flag as 1 or 0. A
                    // source flag of 2 therefore comes out as 1, and rejected or duplicate-ID rows
                    // are absent.
                    foreach (var item in _firmInfoList)
                    {
                        var info = item.Value;
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0},", info.KindName);
                        sb.AppendFormat("{0},", item.Key.ToString());
                        sb.AppendFormat("{0},", info.ExtKind);
                        sb.AppendFormat("{0},", info.WordId.ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncInstallUpdate).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncKeyMake).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncKeyInstall).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncConfig).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncUnInstall).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncKeyDelete).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncDownload).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.FuncUpload).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.DestJ).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.DestP).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.DestG).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangJP).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangEN).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangCH).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangIT).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangFR).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangDE).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangES).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangRU).ToString());
                        sb.AppendFormat("{0},", Convert.ToInt32(info.LangPR).ToString());
                        // ATTR_BUILT_IN is written last, matching the enum, so the copy keeps the
                        // 25-field layout the loader expects.
                        sb.AppendFormat("{0}", Convert.ToInt32(info.AttrBuiltIn).ToString());

                        sw.WriteLine(sb.ToString());
                    }
                }
                #region "外部アプリ読込CSV保存"
                //元ファイルの読み込み
                string targetStr = string.Empty;
                // Only the first line is skipped, so the second header line becomes part of the
                // encrypted text. On load it survives only if it splits into 25 fields whose
                // numeric columns all parse.
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTAPP_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    //ヘッダ部分を除く
                    sr.ReadLine();
                    targetStr = sr.ReadToEnd();
                }

                //null出ない場合に実行
                if (targetStr != string.Empty)
                {
                    // Only non-empty text is encrypted, so a CSV holding just the first header
                    // line leaves any earlier .edf untouched.
                    string encode = string.Empty;
                    AESCryptographyManager aes = new AESCryptographyManager(3);
                    if (!string.IsNullOrEmpty(targetStr))
                    {
                        encode = aes.EncodeHash(targetStr);
                        using (StreamWriter sw = new StreamWriter(Path.Combine(path, EXTAPP_AES_FILENAME)
                            , false))
                        {
                            // The encoded text is one line plus a line break; DecryptEdfFile reads
                            // the whole file back with a manager built with the same argument.
                            sw.WriteLine("{0}", encode);
                        }
                    }
                }
                #endregion
            }
            catch
            {
            }
        }

        /// <summary>
        /// EDFファイルのReadAllLines
        /// </summary>
        /// <returns>true:EDFファイルのデータListに格納
        /// false:EDFファイルなし
        /// </returns>
        private bool DecryptEdfFile(string path)
        {
            try
            {
                // The dictionary is replaced before reading, so rows parsed by EncryptCsvFile are
                // discarded and a failure leaves it empty.
                _firmInfoList = new Dictionary<int, ExtAppSupportData>();
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTAPP_AES_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    // EDFファイルから、外部アプリ情報を取得
                    AESCryptographyManager cryptMngPass = new AESCryptographyManager(3);
                    string decode = string.Empty;
                    // There is no else branch here, so empty content or a failed decryption leaves
                    // the dictionary empty while the method still returns true. Only exceptions,
                    // such as a missing .edf, give false.
                    if (GetDecryptionExtInfoFile(sr.ReadToEnd(), cryptMngPass, ref decode))
                    {
                        // Rows are split on CRLF only; the empty element after a final break has
                        // one field and fails the count check.
                        string[] splitDecode = decode.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
                        foreach (string line in splitDecode)
                        {
                            string[] values = line.Split(',');
                            if (values.Length == (int)eFirmInfoCsvColumn.MAX_COL)
                            {
                                // ReadLineToList adds to _firmInfoList itself and drops bad rows
                                // without reporting them.
                                ReadLineToList(values);
                            }
                        }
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
        /// <c>外部アプリ対応判定情報取得処理</c>
        /// </summary>
        /// <param name="code">対象機器情報暗号データ</param>
        /// <param name="cryptMngPass">暗号化管理マスタクラス</param>
        /// <param name="decode">復号データ</param>
        /// <returns>処理結果(success:true/fail:false</returns>
        private bool GetDecryptionExtInfoFile(string code, AESCryptographyManager cryptMngPass, ref string decode)
        {
            bool result = true;
            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    // 復号
                    decode = cryptMngPass.KmsDecodeHash(code);
                }
                catch (Exception)
                {
                    decode = string.Empty;
                    result = false;
                }
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// <c>反映処理</c>
        /// <para>テキストファイルの内容をデータリストに変換する</para>
        /// </summary>
        /// <param name="values">読み込んだ行レコード</param>
        private void ReadLineToList(string[] values)
        {
            //値格納
            ExtAppSupportData data = new ExtAppSupportData();

            int kindID;
            // The kind ID becomes the dictionary key. A non-integer value, as in a header row,
            // rejects the whole row before anything else is read.
            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.KIND_ID], out kindID))
            {
                return;
            }

            int intValue = 0;

            // KindName and ExtKind are taken as text without checks. The lower-casing of ExtKind
            // matters to the exact comparisons in GetExtAppSupportData and MakeExtAppComboList.
            data.KindName = values[(int)eFirmInfoCsvColumn.KIND_NAME];

            // 常に小文字になるように補正(2020/12/28)
            data.ExtKind = values[(int)eFirmInfoCsvColumn.EXT_KIND].ToLower();

            // Each numeric field is checked in turn and the first failure returns, so one bad
            // column discards the row; nothing is added until every check has passed.
            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.WORD_ID], out intValue))
            {
                return;
            }
            data.WordId = intValue;

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_INST_UPD], out intValue))
            {
                return;
            }
            // Convert.ToBoolean treats any non-zero integer as true, so 1, 2 and -1 all enable the
            // function and only 0 disables it.
            data.FuncInstallUpdate = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_KEY_MAKE], out intValue))
            {
                return;
            }
            data.FuncKeyMake = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_KEY_INST], out intValue))
            {
                return;
            }
            data.FuncKeyInstall = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_CONFIG], out intValue))
            {
                return;
            }
            data.FuncConfig = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_UNINST], out intValue))
            {
                return;
            }
            data.FuncUnInstall = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_KEY_DEL], out intValue))
            {
                return;
            }
            data.FuncKeyDelete = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_DOWNLOAD], out intValue))
            {
                return;
            }
            data.FuncDownload = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.FUNC_UPLOAD], out intValue))
            {
                return;
            }
            data.FuncUpload = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.DEST_J], out intValue))
            {
                return;
            }
            data.DestJ = Convert.ToBoolean(intValue);
            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.DEST_P], out intValue))
            {
                return;
            }
            data.DestP = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.DEST_G], out intValue))
            {
                return;
            }
            data.DestG = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_JP], out intValue))
            {
                return;
            }
            data.LangJP = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_EN], out intValue))
            {
                return;
            }
            data.LangEN = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_CH], out intValue))
            {
                return;
            }
            data.LangCH = Convert.ToBoolean(intValue);

            // ATTR_BUILT_IN is checked before the remaining language columns; the order only
            // changes which bad field stops parsing first, not the outcome.
            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.ATTR_BUILT_IN], out intValue))
            {
                return;
            }
            data.AttrBuiltIn = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_IT], out intValue))
            {
                return;
            }
            data.LangIT = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_FR], out intValue))
            {
                return;
            }
            data.LangFR = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_DE], out intValue))
            {
                return;
            }
            data.LangDE = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_ES], out intValue))
            {
                return;
            }
            data.LangES = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_RU], out intValue))
            {
                return;
            }
            data.LangRU = Convert.ToBoolean(intValue);

            if (!int.TryParse(values[(int)eFirmInfoCsvColumn.LANG_PR], out intValue))
            {
                return;
            }
            data.LangPR = Convert.ToBoolean(intValue);

            // With a duplicate kind ID, the first accepted row stays and later ones are ignored
            // without error.
            if (!_firmInfoList.ContainsKey(kindID))
            {
                _firmInfoList.Add(kindID, data);
            }
        }

        /// <summary>
        /// <c>外部アプリ情報コンボボックス設定</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <param name="naviMenuID">ナビメニューID</param>
        /// <param name="dest">地域情報（1:J、2:欧州、3:その他）</param>
        /// <param name="lang">言語情報（1:日本語、2:英語、3:イタリア、4:フランス、5:ドイツ、6:スペイン、7:ロシア、8:ポルトガル、9:中国）</param>
        /// <returns>返却情報リスト</returns>
        public List<ComboItemInfo> MakeExtAppComboList(int naviMenuID, int dest, int lang)
        {
            var tmpInfoList = new List<ComboItemInfo>();
            bool existExtapp202w = false;
            foreach (var item in _firmInfoList)
            {
                // The menu decides which function flag must be set, and continue skips the kind
                // when it is not. A menu ID not listed here applies no function filter.
                switch (naviMenuID)
                {
                    case (int)NaviMenuId.INSTALLATION_UPDATE:
                        if (!item.Value.FuncInstallUpdate)
                        {
                            continue;
                        }
                        break;
                    case (int)NaviMenuId.INSTALLATION_MAKE_KEY:
                        if (!item.Value.FuncKeyMake)
                        {
                            continue;
                        }
                        break;
                    case (int)NaviMenuId.INSTALLATION_DEVICE_KEY:
                        if (!item.Value.FuncKeyInstall)
                        {
                            continue;
                        }
                        break;
                    case (int)NaviMenuId.INSTALLATION_CONFIG:
                        if (!item.Value.FuncConfig)
                        {
                            continue;
                        }
                        break;
                    case (int)NaviMenuId.INSTALLATION_APP_UNINSTALL:
                        if (!item.Value.FuncUnInstall)
                        {
                            continue;
                        }
                        break;
                    // The Android app acquisition menu filters on the upload flag.
                    case (int)NaviMenuId.ANDROID_APP_ACQUISITION:
                        if (!item.Value.FuncUpload)
                        {
                            continue;
                        }
                        break;
                }

                // Region and language support are then checked through the entry's own methods,
                // using the caller's codes.
                if (item.Value.IsDestinationType(dest)
                    && item.Value.IsLanguage(lang))
                {
                    ComboItemInfo tmpItem = new ComboItemInfo();
                    // The combo value is the kind ID, so a selection maps back through GetExtKind
                    // or GetExtAppName.
                    tmpItem.Value = item.Key;
                    // For the XAE203W kind the label comes from a fixed word ID unless dest is 2;
                    // every other kind uses its own word ID.
                    if (item.Value.ExtKind == Define.ExtKinds.XAE203W && dest != 2)
                    {
                        tmpItem.ValueString = SharedInstance.Wording.GetWord(13600109);
                    }
                    else
                    {
                        tmpItem.ValueString = SharedInstance.Wording.GetWord(item.Value.WordId);
                    }
                    tmpInfoList.Add(tmpItem);
                    // Records whether XAE202W passed every filter, because the extra configuration
                    // entry below depends on it.
                    if (item.Value.ExtKind == Define.ExtKinds.XAE202W)
                    {
                        existExtapp202w = true;
                    }
                }
            }
            // Only on the configuration menu, and only when XAE202W was listed, one more item with
            // value 99 is appended last. GetExtKind and GetExtAppName return empty for that value
            // unless the table holds a kind with ID 99.
            if (existExtapp202w && naviMenuID == (int)NaviMenuId.INSTALLATION_CONFIG)
            {
                ComboItemInfo tmpItem = new ComboItemInfo();
                tmpItem.Value = 99;
                tmpItem.ValueString = SharedInstance.Wording.GetWord(13600605);
                tmpInfoList.Add(tmpItem);
            }
            return tmpInfoList;
        }

        /// <summary>
        /// <c>外部アプリ情報一覧取得</c>
        /// <para>外部アプリ情報</para>
        /// </summary>
        /// <returns>返却情報リスト</returns>
        public Dictionary<int, ExtAppSupportData> GetInfoList()
        {
            // Each value is passed through Clone into a new dictionary, so callers can add or
            // remove entries without altering _firmInfoList.
            var tmpInfoList = new Dictionary<int, ExtAppSupportData>();
            foreach (var item in _firmInfoList)
            {
                tmpInfoList.Add(item.Key, item.Value.Clone());
            }
            return tmpInfoList;
        }
        #endregion
    }
}
