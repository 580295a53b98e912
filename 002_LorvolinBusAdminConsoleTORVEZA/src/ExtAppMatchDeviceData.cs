/*
 * Loads the table of devices that support external apps, where each row pairs a target type and
 * model name with how many external apps may be installed. Load first checks for the plain CSV.
 * When it is present, EncryptCsvFile parses it, writes a re-serialized copy under the underscore
 * file name, encrypts the CSV body into the .edf file and swallows any error. DecryptEdfFile then
 * rebuilds the list from the .edf file, so the rows a caller searches come only from the encrypted
 * file, with ModelNo filled in by ReadLineToListConvert. FindModelFromMatchDeviceData answers
 * lookups by model number against that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 外部アプリ対応機種情報
    /// </summary>
    public class ExtAppMatchDeviceDataClass
    {

        #region 定数宣言/enum

#pragma warning disable 1591
        /// <summary>
        /// ファイル列インデックス
        /// </summary>
        private enum eMatchDeviceCsvColumn
        {
            /// <summary>
            /// 対象機器
            /// </summary>
            TargetType = 0,
            /// <summary>
            /// 機種名
            /// </summary>
            Model,
            /// <summary>
            /// 外部アプリインストール可能数
            /// </summary>
            AplMaxInstall
        }
#pragma warning restore

        /// <summary>
        /// CSV暗号化後ファイル名
        /// </summary>
        private const string EXTKIND_AES_FILENAME = "KmsMatchDeviceData.edf";

        /// <summary>
        /// CSVファイル名
        /// </summary>
        private const string EXTKIND_ORIG_FILENAME = "KmsMatchDeviceData.csv";

        /// <summary>
        /// CAムービ取得用ファイル名
        /// </summary>
        private const string SYSTEM_GET_FIRM_INFO_FILENAME = "_KmsMatchDeviceData_.csv";
        #endregion

        #region メンバ変数

        /// <summary>
        /// 外部アプリ情報リスト
        /// </summary>
        private List<ExtAppMatchDeviceData> _modelTypeList = new List<ExtAppMatchDeviceData>();
        #endregion

        #region コンストラクタ/デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtAppMatchDeviceDataClass()
        {
            // The field initializer already created a list; this replaces it, so a new instance
            // holds an empty table until Load succeeds.
            _modelTypeList = new List<ExtAppMatchDeviceData>();
        }
        #endregion
        #region 公開メソッド

        /// <summary>
        /// データ生成処理
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <returns>
        /// true:正常終了
        /// false:異常終了
        /// </returns>
        public bool Load(string path)
        {
            // The plain CSV is optional: when it is absent only the existing .edf is read, and
            // when it is present it is re-encrypted first. A failure inside EncryptCsvFile is
            // swallowed, so the return value reflects only reading whatever .edf exists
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
            // whichever output files were already written.
            try
            {
                string headerLine = "";
                // 最初の行のみ情報を追加する
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    // The first line is kept as a header for the copy file. For an empty source
                    // this is null, the Length check below then throws, and the catch ends the
                    // method after the copy file has been created empty.
                    headerLine = sr.ReadLine(); // ヘッダ
                    while (!sr.EndOfStream)
                    {
                        string[] values = sr.ReadLine().Split(',');
                        // AplMaxInstall is index 2, so only rows that split into exactly three
                        // fields are kept. For example "A,M1,5" passes, while "A,M1" or "A,M1,5,"
                        // is skipped; there is no quoting, so every comma counts.
                        if ((values.Length - 1) == (int)eMatchDeviceCsvColumn.AplMaxInstall)
                        {
                            // These rows fill _modelTypeList only to write the copy file below;
                            // DecryptEdfFile replaces the list afterwards.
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

                    // The copy holds the header and then each kept row rebuilt as
                    // TargetType,Model,AplMaxInstall, so rows with a wrong field count are absent
                    // and an unparsable install count appears as 3.
                    for (int i = 0; i < _modelTypeList.Count; i++)
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.AppendFormat("{0},", _modelTypeList[i].TargetType);
                        sb.AppendFormat("{0},", _modelTypeList[i].Model);
                        sb.AppendFormat("{0}", _modelTypeList[i].AplMaxInstall);

                        sw.WriteLine(sb.ToString());
                    }
                }

                #region 外部アプリ対応機種情報読み込みCSV保存
                //元ファイルの読み込み
                string targetStr = "";
                // The source is read a second time and its body is taken verbatim rather than
                // rebuilt from the list, so rows skipped above still reach the encrypted text and
                // are filtered again on load.
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_ORIG_FILENAME)
                    , Encoding.GetEncoding("Shift_JIS")))
                {
                    //ヘッダ部分を除く
                    sr.ReadLine();
                    targetStr = sr.ReadToEnd();
                }

                //null出ない場合に実行
                if (targetStr != "")
                {
                    // Only a non-empty body is encrypted, so a header-only CSV leaves any earlier
                    // .edf untouched and Load then reads that one.
                    string encode = "";
                    // DecryptEdfFile builds its manager with the same argument and reads this file
                    // back through KmsDecodeHash.
                    AESCryptographyManager aes = new AESCryptographyManager(3);
                    if (!string.IsNullOrEmpty(targetStr))
                    {
                        encode = aes.EncodeHash(targetStr);
                        using (StreamWriter sw = new StreamWriter(Path.Combine(path, EXTKIND_AES_FILENAME)
                            , false))
                        {
                            // The encoded text is written as one line plus a line break, and the
                            // reader passes the whole file, break included, to KmsDecodeHash.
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
                // The list is replaced before anything is read, so rows gathered by EncryptCsvFile
                // are discarded and any failure below leaves the table empty rather than stale.
                _modelTypeList = new List<ExtAppMatchDeviceData>();
                // A missing .edf file throws here, and the catch turns that into false.
                using (StreamReader sr = new StreamReader(Path.Combine(path, EXTKIND_AES_FILENAME), Encoding.GetEncoding("Shift_JIS")))
                {
                    // EDFファイルから、外部アプリ対応機種情報を取得
                    AESCryptographyManager cryptMngPass = new AESCryptographyManager(3);
                    string decode = "";
                    // GetDecryptionExtInfoFile fails on empty content or a decryption exception,
                    // and Load then reports false with an empty list.
                    if (GetDecryptionExtInfoFile(sr.ReadToEnd(), cryptMngPass, ref decode))
                    {
                        // Rows are separated only by CRLF. A trailing break yields an empty last
                        // element, which splits into one field and fails the count check. Text
                        // using bare LF would stay a single line.
                        string[] splitDecode = decode.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
                        foreach (string line in splitDecode)
                        {
                            string[] values = line.Split(',');
                            if ((values.Length - 1) == (int)eMatchDeviceCsvColumn.AplMaxInstall)
                            {
                                // Rows from the .edf go through ReadLineToListConvert, which also
                                // derives ModelNo; FindModelFromMatchDeviceData searches on that
                                // value.
                                ExtAppMatchDeviceData data = ReadLineToListConvert(values);
                                _modelTypeList.Add(data);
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
            // 値格納
            ExtAppMatchDeviceData match = new ExtAppMatchDeviceData();
            // Only the three fields are copied, and ModelNo keeps the constructor value -1, since
            // this path feeds only the copy file.
            match.TargetType = values[(int)eMatchDeviceCsvColumn.TargetType];
            match.Model = values[(int)eMatchDeviceCsvColumn.Model];

            int aplMaxInstall = 0;
            // An empty or non-integer count falls back to 3, the same value as
            // ExtAppMatchDeviceData.APLMAXNUM: "x" gives 3, "5" gives 5, and "-1" is kept as -1.
            if (!int.TryParse(values[(int)eMatchDeviceCsvColumn.AplMaxInstall], out aplMaxInstall))
            {
                aplMaxInstall = 3;
            }
            match.AplMaxInstall = aplMaxInstall;
            this._modelTypeList.Add(match);
        }

        /// <summary>
        /// システムスタート時用
        /// <para>テキストファイルの内容をデータリストに変換する</para>
        /// </summary>
        /// <param name="values">読み込んだ行レコード</param>
        private ExtAppMatchDeviceData ReadLineToListConvert(string[] values)
        {
            // 値格納
            ExtAppMatchDeviceData match = new ExtAppMatchDeviceData()
            {
                TargetType = values[(int)eMatchDeviceCsvColumn.TargetType]
                , Model = values[(int)eMatchDeviceCsvColumn.Model]
            };

            // Both outputs start at -1 and modelNum is stored as is, so whatever ChangeModelNo
            // leaves in it becomes ModelNo; makerNum is not kept.
            int makerNum = -1;
            int modelNum = -1;
            DeviceInfoBasic.ChangeModelNo(match.Model, ref makerNum, ref modelNum);

            match.ModelNo = modelNum;


            int aplMaxInstall = 0;
            // Same fallback as ReadLineToList: a count that int.TryParse rejects becomes 3.
            if (!int.TryParse(values[(int)eMatchDeviceCsvColumn.AplMaxInstall], out aplMaxInstall))
            {
                aplMaxInstall = 3;
            }
            match.AplMaxInstall = aplMaxInstall;

            return match;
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
            // Null or empty input is reported as failure without calling the decryptor. When
            // decryption throws, decode is reset to empty, so a caller gets either the full text
            // or nothing.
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
        /// 対象機種設定有無判定処理
        /// </summary>
        /// <param name="findModel">検索対象機種</param>
        /// <param name="targetType">機種対象機器</param>
        /// <param name="aplMaxNum">インストール可能数</param>
        /// <returns>判定結果</returns>
        public bool FindModelFromMatchDeviceData(int findModel, ref string targetType, ref int aplMaxNum)
        {
            bool result = false;

            // The search is linear and stops at the first row whose ModelNo equals findModel, so
            // with duplicate model numbers the earlier row wins. When nothing matches, targetType
            // and aplMaxNum keep the values the caller passed in.
            foreach (var data in _modelTypeList)
            {
                if (data.ModelNo == findModel)
                {
                    //対象機器を格納する
                    targetType = data.TargetType;
                    result = true;
                    aplMaxNum = data.AplMaxInstall;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
    /// <summary>
    /// 外部アプリ対応機種情報
    /// </summary>
    public class ExtAppMatchDeviceData
    {
        #region メンバ変数

        /// <summary>
        /// 外部アプリインストール可能数
        /// </summary>
        public const int APLMAXNUM = 3;
        #endregion
        #region プロパティ
        /// <summary>
        /// 外部アプリ種別
        /// </summary>
        public string TargetType { get; set; }

        /// <summary>
        /// 機種名
        /// </summary>
        public string Model { get; set; }

        /// <summary>
        /// 機種番号
        /// </summary>
        public int ModelNo { get; set; }

        /// <summary>
        /// 外部アプリインストール可能数
        /// </summary>
        public int AplMaxInstall { get; set; }
        #endregion
        #region コンストラクタ/デストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtAppMatchDeviceData()
        {
            // These defaults give an unparsed entry ModelNo -1 and an install count of APLMAXNUM.
            TargetType = string.Empty;
            Model = string.Empty;
            ModelNo = -1;
            AplMaxInstall = APLMAXNUM;
        }
        #endregion
    }
}
