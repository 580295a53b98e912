/*
 * Keeps the option settings as one object that XmlSerializer reads from and writes to
 * MNT_Option.xml in a caller-given folder. Load deserializes into a separate instance and copies
 * its properties into this one by reflection, so objects holding this instance see the new values.
 * Clone and ConvertToString go through the same XML form, so a clone carries exactly what a save
 * would write. Load and Save catch exceptions, put the message in ErrMessage and return false;
 * Clone and ConvertToString let serializer exceptions through.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// オプション設定ファイル (MNT_Option.xml, root xml_data), shared by the login tool, the admin
    /// console and the receiving service. Defaults that nothing else gives are chosen here.
    /// </summary>
    [XmlRoot("xml_data")]
    public class OptionDataClass
    {
        /// <summary>ファイル名</summary>
        public const string FILENAME = "MNT_Option.xml";

        /// <summary>言語 (WordingCtrl.LanguageType)</summary>
        public int Language { get; set; } = 0;

        /// <summary>テーマ (1：ダーク、その他：ライト)</summary>
        public int? ThemeColor { get; set; } = 0;

        /// <summary>多重起動チェック (0 以外：管理コンソールと共通の Mutex)</summary>
        public int CheckMultipleStartup { get; set; } = 1;

        /// <summary>バージョンアップ確認</summary>
        public bool? VersionUpCheck { get; set; } = true;

        /// <summary>匿名データ送信</summary>
        public bool? SendAnonData { get; set; } = false;

        /// <summary>文字サイズ (0：小、1：標準、2：大)</summary>
        public int? FontSizeType { get; set; } = 1;

        /// <summary>ログ設定</summary>
        public LogSetting Log { get; set; } = new LogSetting();

        /// <summary>証明書検証</summary>
        public bool? CertificateValid { get; set; } = true;

        /// <summary>証明書有効期限検証</summary>
        public bool? CertificateValidTime { get; set; } = true;

        /// <summary>バージョンファイル取得用URL (AESCryptographyManager(3).EncodeHash 済み)</summary>
        public string ToolVerDataURL { get; set; } = string.Empty;

        /// <summary>ツール本体取得用URL (AESCryptographyManager(3).EncodeHash 済み)</summary>
        public string ToolDownloadURL { get; set; } = string.Empty;

        /// <summary>お知らせを最後に見た日 (yyyyMMdd、0：未表示)</summary>
        public int Advertisement { get; set; } = 0;

        /// <summary>出力先フォルダ (空の場合はデスクトップのツールフォルダ)</summary>
        public string OutputDirPath { get; set; } = string.Empty;

        /// <summary>使用するネットワークアダプタ番号</summary>
        public int NicNumber { get; set; } = 0;

        /// <summary>使用するネットワークアダプタの MAC アドレス ("-" 区切り)</summary>
        public string NicMacAddr { get; set; } = string.Empty;

        /// <summary>使用するネットワークアダプタの IP アドレス</summary>
        public string SelIpAddr { get; set; } = string.Empty;

        /// <summary>無線アダプタを使用</summary>
        public bool? Wireless { get; set; } = false;

        /// <summary>並列処理数</summary>
        public int ParallelCnt { get; set; } = 10;

        /// <summary>検出時間 (秒)</summary>
        public int DetectTime { get; set; } = 5;

        /// <summary>処理前の Ping 確認</summary>
        public bool PingCheck { get; set; } = true;

        /// <summary>動作モード (0：通常、DCUpDateCombo.ActionKind)</summary>
        public int? ActionMode { get; set; } = 0;

        /// <summary>起動時に検出する</summary>
        public bool FirstDetect { get; set; } = true;

        /// <summary>最初の画面を表示しない</summary>
        public bool NoDispFirstView { get; set; } = false;

        /// <summary>連携ブラウザ (0：既定、1：Internet Explorer)</summary>
        public int? CoopBrowser { get; set; } = 0;

        /// <summary>ファイル更新の種類</summary>
        public int? FileUpdateCategory { get; set; } = 1;

        /// <summary>CU980 のバージョンアップ (1：する)</summary>
        public int? CU980VerUp { get; set; } = 0;

        /// <summary>ファームウェア更新時にログを取得</summary>
        public bool? FirmUpWithLog { get; set; } = false;

        /// <summary>コンテンツを使用 (null：使用する)</summary>
        public bool? UseContent { get; set; }

        /// <summary>カメラ設定後に次の画面を表示</summary>
        public bool? CamSetNextDraw { get; set; } = false;

        /// <summary>FTP ポート番号 (null：21)</summary>
        public int? FTPPortNo { get; set; }

        /// <summary>Telnet ポート番号 (null：23)</summary>
        public int? TelNetPortNo { get; set; }

        /// <summary>ナビゲーションメニューの使用設定</summary>
        public List<MenuUsedOneData> MenuUsedList { get; set; } = new List<MenuUsedOneData>();

        /// <summary>通知ツール設定 (Setting/...)</summary>
        public SettingData Setting { get; set; } = new SettingData();

        /// <summary>直前の読み書きのエラー内容</summary>
        [XmlIgnore]
        public string ErrMessage { get; set; } = string.Empty;

        /// <summary>
        /// ログ設定 (1：出力、0：出力しない)
        /// </summary>
        public class LogSetting
        {
            /// <summary>
            /// Each property initializer is the value kept when the file has no element for it,
            /// because XmlSerializer only sets elements it finds.
            /// </summary>
            public int? Logging { get; set; } = 1;
            public int? Information { get; set; } = 1;
            public int? Verbose { get; set; } = 0;
            public int? Error { get; set; } = 1;
            public int? Warning { get; set; } = 1;
            public int? Critical { get; set; } = 1;
            /// <summary>
            /// Unlike the flags above, this is a count, not a 1/0 switch; it is 30 unless the file
            /// gives another value.
            /// </summary>
            public int? LogMaxCnt { get; set; } = 30;
        }

        /// <summary>
        /// 通知ツール設定 (the element names are the file's: Setting/polling_interval ...)
        /// </summary>
        public class SettingData
        {
            /// <summary>ログ保存日数</summary>
            public int del_log_interval { get; set; } = 30;

            /// <summary>端末側待受終了時間 (分)</summary>
            public int auto_close_interval { get; set; } = 30;

            /// <summary>ポーリング間隔 (分)</summary>
            public int polling_interval { get; set; } = 15;

            /// <summary>サムネイル保存日数</summary>
            public int del_thumbnail_interval { get; set; } = 30;

            /// <summary>仮想 NIC を使用 (1：使用、null：0)</summary>
            public int? is_virtual_NIC { get; set; }

            /// <summary>登録端末の上限 (null：1000)</summary>
            public int? terminal_max_count { get; set; }

            /// <summary>通知サーバーの証明書検証 (1：検証、null：0)</summary>
            public int? is_check_cert { get; set; }
        }

        public bool IsExistFile(string dir)
        {
            // Only checks that the file exists in dir; Load can still fail on its content.
            return File.Exists(Path.Combine(dir, FILENAME));
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        public bool Load(string dir)
        {
            try
            {
                // Reading into a separate object means a failure while reading leaves every
                // current value of this instance unchanged.
                OptionDataClass data;
                using (FileStream fs = File.OpenRead(Path.Combine(dir, FILENAME)))
                {
                    // Malformed or wrongly rooted XML makes Deserialize throw, which the catch
                    // below turns into ErrMessage and false.
                    data = (OptionDataClass)new XmlSerializer(typeof(OptionDataClass)).Deserialize(fs);
                }
                // Copying into this instance, rather than handing back the new object, lets
                // callers holding this reference see the loaded values.
                CopyFrom(data);
                return true;
            }
            catch (Exception ex)
            {
                // Keeps only the latest exception message; the properties keep their values from
                // before the call.
                ErrMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 全項目を data からコピー
        /// </summary>
        private void CopyFrom(OptionDataClass data)
        {
            // GetProperties returns the public instance properties; FILENAME is a const field, not
            // a property, so it is not copied.
            foreach (var prop in typeof(OptionDataClass).GetProperties())
            {
                // ErrMessage is not in the file (XmlIgnore), so it is skipped and keeps this
                // instance's value.
                if (prop.CanRead && prop.CanWrite && prop.Name != nameof(ErrMessage))
                {
                    // The copy is shallow: Log, Setting and MenuUsedList become the objects just
                    // read, which nothing else holds, so this instance owns them.
                    prop.SetValue(this, prop.GetValue(data));
                }
            }
            // Ensures callers can dereference Log, Setting and MenuUsedList without null checks
            // even if the file made one of them null.
            Log = Log ?? new LogSetting();
            Setting = Setting ?? new SettingData();
            MenuUsedList = MenuUsedList ?? new List<MenuUsedOneData>();
        }

        /// <summary>
        /// 複製 (deep copy through the file's XML form)
        /// </summary>
        public OptionDataClass Clone()
        {
            // Serializing and reading back gives new Log, Setting and list objects, so changing
            // the copy does not touch this instance.
            var serializer = new XmlSerializer(typeof(OptionDataClass));
            using (var sr = new StringReader(ConvertToString()))
            {
                var copy = (OptionDataClass)serializer.Deserialize(sr);
                // ErrMessage is XmlIgnore and would come back empty, so it is copied by hand.
                copy.ErrMessage = ErrMessage;
                return copy;
            }
        }

        /// <summary>
        /// ファイル内容 (XML) を文字列で取得
        /// </summary>
        public string ConvertToString()
        {
            var sb = new StringBuilder();
            using (var sw = new StringWriter(sb))
            {
                // A StringWriter reports UTF-16, so the returned text declares utf-16, while Save
                // writes through a FileStream in UTF-8.
                new XmlSerializer(typeof(OptionDataClass)).Serialize(sw, this);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool Save(string dir)
        {
            try
            {
                // Does nothing when the folder exists; without it the first save into a new folder
                // would fail.
                Directory.CreateDirectory(dir);
                // File.Create replaces the content of an existing file.
                using (FileStream fs = File.Create(Path.Combine(dir, FILENAME)))
                {
                    new XmlSerializer(typeof(OptionDataClass)).Serialize(fs, this);
                }
                return true;
            }
            catch (Exception ex)
            {
                // As in Load, the message is kept and false returned instead of throwing to the
                // caller.
                ErrMessage = ex.Message;
                return false;
            }
        }
    }
}
