/*
 * Loads the table of rules that decide whether an external app may be installed on a device, and
 * evaluates a proposed installation against it. Load re-encrypts the plain CSV when it exists,
 * writing an underscore-named copy and the .edf file, then rebuilds the list from the decrypted
 * .edf. Each rule is eight comma-separated strings: target type, app type, install type, message
 * ID, and lower and upper bounds for the device and app versions. AplRestrictMatchingCheck scans
 * the rules for one whose type, app name and both version ranges fit, and returns that rule's
 * message ID and install type through its ref arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{

    /// <summary>
    /// <c>外部アプリ使用可否判定情報管理クラス</c>
    /// </summary>
    public class ExtAppRestrictDataClass
    {

        #region 定数宣言/enum

#pragma warning disable 1591
        /// <summary>
        /// ファイル列インデックス
        /// </summary>
        private enum eAppRestrictCsvColumn
        {
            /// <summary>
            /// These are column positions of a rule row. AplVersionUpper is 7, so a row is kept
            /// only when it splits into exactly eight fields.
            /// </summary>
            TargetType = 0,
            AplType,
            InstallType,
            MessageID,
            CamVersionLower,
            CamVersionUpper,
            AplVersionLower,
            AplVersionUpper
        }
#pragma warning restore

        /// <summary>
        /// CSV暗号化後ファイル名
        /// </summary>
        private const string EXTKIND_AES_FILENAME = "KmsRestrictions.edf";

        /// <summary>
        /// CSVファイル名
        /// </summary>
        private const string EXTKIND_ORIG_FILENAME = "KmsRestrictions.csv";

        /// <summary>
        /// CAムービ取得用ファイル名
        /// </summary>
        private const string SYSTEM_GET_FIRM_INFO_FILENAME = "_KmsRestrictions_.csv";
        #endregion

        #region メンバ変数

        /// <summary>
        /// アプリ使用可否判定情報
        /// </summary>
        private List<ExtAppRestrictData> _AppRestrictDataList = new List<ExtAppRestrictData>();
        #endregion

        #region コンストラクタ/デストラクタ
        /// <summary>
        /// アプリ使用可否判定情報読込クラス生成処理
        /// </summary>
        public ExtAppRestrictDataClass()
        {
            // This replaces the initializer's list, so until Load succeeds the check finds no rule
            // and returns false.
            _AppRestrictDataList = new List<ExtAppRestrictData>();
        }
        #endregion
        #region 公開メソッド

        /// <summary>
        /// アプリ使用可否判定情報読込処理
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>true:正常終了
        /// false:異常終了</returns>
        public bool Load(string path)
        {
            // When the plain CSV exists it is re-encrypted before reading. Errors there are
            // swallowed, so the return value reflects only the decryption of whatever .edf exists
            // afterwards.
            if (File.Exists(Path.Combine(path, EXTKIND_ORIG_FILENAME)))
            {
                // CSV形式(初回)
                EncryptCsvFile(path);
            }
            // EDF形式
            return DecryptEdfFile(path);
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// <c>EDFファイルチェック</c>
        /// CSV最新化時：EDFファイルを上書き<br/>
        /// CSV最新化後：EDFファイルは上書きなし<br/>
        /// EDFファイルです予め複合済（＋改ざんチェック済）
        /// </summary>
        /// <param name="path">OKToolファイル配置場所パス</param>
        private void EncryptCsvFile(string path)
        {
            // The empty catch below absorbs every exception, so a failure part way through leaves
            // whichever output files were written by then.
            try
            {
                string headerLine = "";
                // 最初の行のみ情報を追加する
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    // For an empty source the header is null, the Length check below throws, and
                    // the catch ends the method after the copy file has been created empty.
                    headerLine = sr.ReadLine(); // ヘッダ
                    while (!sr.EndOfStream)
                    {
                        string[] values = sr.ReadLine().Split(',');
                        // Fields are split on every comma with no quoting, so a value containing a
                        // comma, or a trailing comma, gives more than eight fields and the row is
                        // skipped.
                        if ((values.Length - 1) == (int)eAppRestrictCsvColumn.AplVersionUpper)
                        {
                            // This list only feeds the copy file; DecryptEdfFile replaces it.
                            ReadLineToList(values);
                        }
                    }
                }

                //FirmInfoファイル生成処理
                using (StreamWriter sw = new StreamWriter(Path.Combine(path, SYSTEM_GET_FIRM_INFO_FILENAME)
                    , false))
                {
                    if (headerLine.Length > 0)
                    {
                        sw.WriteLine(headerLine);
                    }

                    // Each kept row is written back in column order as the same strings, so the
                    // copy differs from the source only by dropping rows with a wrong field count.
                    for (int i = 0; i < _AppRestrictDataList.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].TargetType);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].AplType);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].InstallType);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].MessageID);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].CamVersionLower);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].CamVersionUpper);
                        sb.AppendFormat("{0},", _AppRestrictDataList[i].AplVersionLower);
                        sb.AppendFormat("{0}", _AppRestrictDataList[i].AplVersionUpper);

                        sw.WriteLine(sb.ToString());
                    }
                }

                #region アプリ使用可否判定情報読み込みCSV保存
                //元ファイルの読み込み
                string targetStr = "";
                // The body is re-read verbatim rather than rebuilt from the list, so rows skipped
                // above still reach the encrypted text and are filtered again on load.
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    //ヘッダ部分を除く
                    sr.ReadLine();
                    // The encrypted payload is the source text minus its header. That matters
                    // because AplRestrictMatchingCheck treats index 0 as a data row.
                    targetStr = sr.ReadToEnd();
                }

                //null出ない場合に実行
                if (targetStr != "")
                {
                    // Only a non-empty body is encrypted, so a header-only CSV leaves an earlier
                    // .edf in place and Load reads that one.
                    string encode = "";
                    AESCryptographyManager aes = new AESCryptographyManager(3);
                    if (!string.IsNullOrEmpty(targetStr))
                    {
                        encode = aes.EncodeHash(targetStr);
                        using (StreamWriter sw = new StreamWriter(Path.Combine(path, EXTKIND_AES_FILENAME)
                            , false))
                        {
                            // The encoded text goes out as one line plus a line break.
                            // DecryptEdfFile passes the whole file to KmsDecodeHash, and both
                            // sides build the manager with argument 3.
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
                // Clearing first means any failure below returns false with no rules loaded, and
                // AplRestrictMatchingCheck then matches nothing.
                _AppRestrictDataList = new List<ExtAppRestrictData>();
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_AES_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    // EDFファイルから、アプリ使用可否判定情報を取得
                    AESCryptographyManager cryptMngPass = new AESCryptographyManager(3);
                    string decode = "";
                    // Empty content or an exception from KmsDecodeHash gives false here, while a
                    // missing .edf throws from the StreamReader and reaches the catch instead.
                    if (GetDecryptionExtInfoFile(sr.ReadToEnd(), cryptMngPass, ref decode))
                    {
                        // Only CRLF separates rows. The empty element after a final break has one
                        // field and is dropped by the count check.
                        string[] splitDecode = decode.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
                        foreach (string line in splitDecode)
                        {
                            string[] values = line.Split(',');
                            if ((values.Length - 1) == (int)eAppRestrictCsvColumn.AplVersionUpper)
                            {
                                // No field is converted on load. Versions, message ID and install
                                // type stay strings and are parsed on every call to
                                // AplRestrictMatchingCheck.
                                ExtAppRestrictData data = ReadLineToListConvert(values);
                                _AppRestrictDataList.Add(data);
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
        /// <c>反映処理</c>
        /// <para>テキストファイルの内容をデータリストに変換する</para>
        /// </summary>
        /// <param name="values">読み込んだ行レコード</param>
        private void ReadLineToList(string[] values)
        {
            //値格納
            ExtAppRestrictData appRestrictData = new ExtAppRestrictData();
            // All eight fields are copied as raw strings; the caller has already checked the
            // count, so every index is in range.
            appRestrictData.TargetType = values[(int)eAppRestrictCsvColumn.TargetType];
            appRestrictData.AplType = values[(int)eAppRestrictCsvColumn.AplType];
            appRestrictData.InstallType = values[(int)eAppRestrictCsvColumn.InstallType];
            appRestrictData.MessageID = values[(int)eAppRestrictCsvColumn.MessageID];
            appRestrictData.CamVersionLower = values[(int)eAppRestrictCsvColumn.CamVersionLower];
            appRestrictData.CamVersionUpper = values[(int)eAppRestrictCsvColumn.CamVersionUpper];
            appRestrictData.AplVersionLower = values[(int)eAppRestrictCsvColumn.AplVersionLower];
            appRestrictData.AplVersionUpper = values[(int)eAppRestrictCsvColumn.AplVersionUpper];
            this._AppRestrictDataList.Add(appRestrictData);
        }

        /// <summary>
        /// システムスタート時用
        /// <para>テキストファイルの内容をデータリストに変換する</para>
        /// </summary>
        /// <param name="values">読み込んだ行レコード</param>
        private ExtAppRestrictData ReadLineToListConvert(string[] values)
        {
            //値格納
            return new ExtAppRestrictData()
            {
                TargetType = values[(int)eAppRestrictCsvColumn.TargetType]
                , AplType = values[(int)eAppRestrictCsvColumn.AplType]
                , InstallType = values[(int)eAppRestrictCsvColumn.InstallType]
                , MessageID = values[(int)eAppRestrictCsvColumn.MessageID]
                , CamVersionLower = values[(int)eAppRestrictCsvColumn.CamVersionLower]
                , CamVersionUpper = values[(int)eAppRestrictCsvColumn.CamVersionUpper]
                , AplVersionLower = values[(int)eAppRestrictCsvColumn.AplVersionLower]
                , AplVersionUpper = values[(int)eAppRestrictCsvColumn.AplVersionUpper]
            };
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
            // Null or empty input fails without calling the decryptor, and a throwing decryptor
            // resets decode to empty, so a caller gets either the full text or nothing.
            if (!string.IsNullOrEmpty(code))
            {
                try
                {
                    // 復号
                    decode = cryptMngPass.KmsDecodeHash(code);
                }
                catch (Exception)
                {
                    decode = "";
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
        /// 目的インストールアプリ判定
        /// </summary>
        /// <param name="devType">対象機種種別</param>
        /// <param name="installAplVer">目的インストールアプリバージョン</param>
        /// <param name="deviceVersion">機器に格納されているバージョン</param>
        /// <param name="installAplName">目的インストールアプリ名</param>
        /// <param name="messageId">メッセージID</param>
        /// <param name="installType">インストールタイプ</param>
        /// <returns>判定結果</returns>
        public bool AplRestrictMatchingCheck(string devType, string installAplVer, string deviceVersion, string installAplName, ref int messageId, ref int installType)
        {
            bool isMatched = false;

            // Both caller versions are parsed once. An unparsable one becomes NaN, and because
            // every comparison with NaN is false, no rule can match it.
            double doubleDeviceVersion = ChangeStringToDouble(deviceVersion);
            double doubleInstallAplVer = ChangeStringToDouble(installAplVer);
            double doubleCamVerUpper = double.NaN;
            double doubleAplVerUpper = double.NaN;

            // Every row is consulted, starting from row 0.
            if (this._AppRestrictDataList != null && this._AppRestrictDataList.Count > 0)
            {
                for (int i = 0; i < this._AppRestrictDataList.Count; i++)
                {
                    // TargetType must equal devType exactly, including case. AplType only has to
                    // appear, ignoring case, somewhere in installAplName: a rule with AplType
                    // "cam" matches an app named "MyCamApp", and an empty AplType matches every
                    // name.
                    if (this._AppRestrictDataList[i].TargetType == devType && installAplName.ToLower().Contains(this._AppRestrictDataList[i].AplType.ToLower()))
                    {
                        //カム本体のバージョン取得
                        double doubleCamVerLower = ChangeStringToDouble(this._AppRestrictDataList[i].CamVersionLower);
                        doubleCamVerUpper = ChangeStringToDouble(this._AppRestrictDataList[i].CamVersionUpper);
                        // Both bounds are inclusive; for example device version "2.5" fits bounds
                        // "2.0" and "3.0". An empty or non-numeric bound parses to NaN and fails
                        // the rule for every version. Versions compare as decimals, so "1.10"
                        // equals "1.1" and is below "1.9".
                        if (doubleCamVerLower <= doubleDeviceVersion && doubleDeviceVersion <= doubleCamVerUpper)
                        {//カム本体の可否判定

                            //カム本体のバージョンが共通であった場合、外部アプリのバージョン判定に格納
                            double doubleAplVerLower = ChangeStringToDouble(this._AppRestrictDataList[i].AplVersionLower);
                            doubleAplVerUpper = ChangeStringToDouble(this._AppRestrictDataList[i].AplVersionUpper);
                            //外部アプリの可否判定
                            if (doubleAplVerLower <= doubleInstallAplVer && doubleInstallAplVer <= doubleAplVerUpper)
                            {//外部アプリの可否判定
                                //メッセージID、タイプ設定
                                int tmpMessageId = 0;
                                // A message ID or install type that fails to parse comes back as
                                // 0; the same temporary is reused for both.
                                int.TryParse(this._AppRestrictDataList[i].MessageID, out tmpMessageId);
                                messageId = tmpMessageId;
                                int.TryParse(this._AppRestrictDataList[i].InstallType, out tmpMessageId);
                                installType = tmpMessageId;
                                isMatched = true;
                                // The first rule meeting all four conditions decides the result,
                                // so row order in the source file sets precedence. With no match,
                                // both ref arguments keep their incoming values and false is
                                // returned.
                                break;
                            }
                        }
                    }
                }
            }
            return isMatched;
        }

        /// <summary>
        /// TryParse用パース
        /// </summary>
        /// <param name="targetNum">対象の数字</param>
        /// <returns>判定結果</returns>
        public double ChangeStringToDouble(string targetNum)
        {
            double parseNum = double.NaN;
            if (!double.TryParse(targetNum, out parseNum))
            {
                // double.TryParse uses the current culture and sets its out value to 0 on failure,
                // so this reassignment is what turns null, empty or non-numeric text into NaN
                // rather than 0.
                parseNum = double.NaN;
            }
            return parseNum;
        }

        #endregion
    }
    /// <summary>
    /// 外部アプリ使用可否判定情報
    /// </summary>
    public class ExtAppRestrictData
    {
        #region プロパティ
        /// <summary>
        /// 対象機種
        /// </summary>
        public string TargetType { get; set; }

        /// <summary>
        /// アプリ種別
        /// </summary>
        public string AplType { get; set; }

        /// <summary>
        /// インストールタイプ
        /// </summary>
        public string InstallType { get; set; }

        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageID { get; set; }

        /// <summary>
        /// 本体バージョン下限値
        /// </summary>
        public string CamVersionLower { get; set; }

        /// <summary>
        /// 本体バージョン上限値
        /// </summary>
        public string CamVersionUpper { get; set; }

        /// <summary>
        /// 外部アプリバージョン下限値
        /// </summary>
        public string AplVersionLower { get; set; }

        /// <summary>
        /// 外部アプリバージョン上限値
        /// </summary>
        public string AplVersionUpper { get; set; }
        #endregion
        #region コンストラクタ/デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtAppRestrictData()
        {
            // With these empty defaults, a rule built without parsing matches any app name but no
            // version, since its bounds parse to NaN.
            TargetType = string.Empty;
            AplType = string.Empty;
            InstallType = string.Empty;
            MessageID = string.Empty;
            CamVersionLower = string.Empty;
            CamVersionUpper = string.Empty;
            AplVersionLower = string.Empty;
            AplVersionUpper = string.Empty;
        }
        #endregion
    }
}
