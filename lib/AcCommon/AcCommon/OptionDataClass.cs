using System;
using System.IO;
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

        /// <summary>直前の読み書きのエラー内容</summary>
        [XmlIgnore]
        public string ErrMessage { get; set; } = string.Empty;

        /// <summary>
        /// ログ設定 (1：出力、0：出力しない)
        /// </summary>
        public class LogSetting
        {
            public int? Logging { get; set; } = 1;
            public int? Information { get; set; } = 1;
            public int? Verbose { get; set; } = 0;
            public int? Error { get; set; } = 1;
            public int? Warning { get; set; } = 1;
            public int? Critical { get; set; } = 1;
            public int? LogMaxCnt { get; set; } = 30;
        }

        public bool IsExistFile(string dir)
        {
            return File.Exists(Path.Combine(dir, FILENAME));
        }

        /// <summary>
        /// 読み込み
        /// </summary>
        public bool Load(string dir)
        {
            try
            {
                OptionDataClass data;
                using (FileStream fs = File.OpenRead(Path.Combine(dir, FILENAME)))
                {
                    data = (OptionDataClass)new XmlSerializer(typeof(OptionDataClass)).Deserialize(fs);
                }
                Language = data.Language;
                ThemeColor = data.ThemeColor;
                CheckMultipleStartup = data.CheckMultipleStartup;
                VersionUpCheck = data.VersionUpCheck;
                SendAnonData = data.SendAnonData;
                FontSizeType = data.FontSizeType;
                Log = data.Log ?? new LogSetting();
                CertificateValid = data.CertificateValid;
                CertificateValidTime = data.CertificateValidTime;
                return true;
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool Save(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                using (FileStream fs = File.Create(Path.Combine(dir, FILENAME)))
                {
                    new XmlSerializer(typeof(OptionDataClass)).Serialize(fs, this);
                }
                return true;
            }
            catch (Exception ex)
            {
                ErrMessage = ex.Message;
                return false;
            }
        }
    }
}
