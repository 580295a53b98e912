using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.dbAccess;
using Microsoft.Win32;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 共通ユーティリティ
    /// </summary>
    public static class Utility
    {
        #region 定数

        /// <summary>データベースファイル名</summary>
        public const string DB_FILENAME = "MNT.db";

        /// <summary>復元用データベースファイル名 (MNT.db のコピー、MainModel.InitializeDB が作る)</summary>
        public const string RESTORE_DB_FILENAME = "MNT_Restore.db";

        /// <summary>
        /// 通知サーバー情報ファイル (データフォルダ): AESCryptographyManager(SERVER_INFO_KEY_INDEX).Encode of
        /// "server_url=...", "server_user=...", "server_password=..." lines (the format of service.dat:
        /// one encoded text). Supplied with the tool; chosen here.
        /// </summary>
        public const string SERVER_INFO_FILENAME = "server.dat";

        /// <summary>通知サーバー情報ファイルの鍵番号 (service.dat と同じ、配布データの鍵)</summary>
        private const int SERVER_INFO_KEY_INDEX = 0;

        /// <summary>サービス設定ファイル (受信サービスが exe の横から読む)</summary>
        public const string SERVICE_CONFIG_FILENAME = "MobileNotification.exe.Config";

        /// <summary>
        /// 結果コード (TargetDeviceInfo.Result) の構成: 上位 16 ビットが分類 (HTTP ステータスや 3000 などの分類)、
        /// 下位 16 ビットが詳細コード。DeviceCtrl.MakeDllRetCode(cls, detail) と対になる。
        /// </summary>
        private const int RESULT_CLASS_SHIFT = 16;
        private const int RESULT_DETAIL_MASK = 0xFFFF;

        #endregion

        #region データベース

        /// <summary>
        /// データベースのパスワード: MNT.db and its restore copy share it (the admin console's
        /// SingletonHelper.SqliteDBPassWord). It must equal the service's MobileNotificationRecv.DBPassWord.
        /// </summary>
        public static string DBPassWord { get; set; } = "YOUR_DB_PASSWORD";

        /// <summary>
        /// 復元用データベース (MNT_Restore.db) にも同じ SQL を反映する。A missing restore copy is left alone.
        /// </summary>
        /// <param name="sql">MNT.db に実行済みの SQL</param>
        public static void WriteDbRestore(string sql)
        {
            string restoreFile = Path.Combine(SharedInstance.AppDataPath, RESTORE_DB_FILENAME);
            if (string.IsNullOrEmpty(sql) || !File.Exists(restoreFile))
            {
                return;
            }

            DBAccess db = new DBAccess(restoreFile, DBPassWord);
            try
            {
                db.innerDBOpen();
                if (db.Exec(sql) != 0)
                {
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(WriteDbRestore), "復元用DB更新失敗", sql);
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(WriteDbRestore), "復元用DB更新異常", ex.Message);
            }
            finally
            {
                db.innerDBClose();
            }
        }

        #endregion

        #region 文字列解析

        /// <summary>
        /// "KEY{separator}VALUE" の行を辞書にする (null text gives null; lines without the separator are skipped;
        /// the split is at the first separator; a repeated key keeps its last value).
        /// </summary>
        public static Dictionary<string, string> ParseToDictionary(string text, string separator)
        {
            if (text == null || string.IsNullOrEmpty(separator))
            {
                return null;
            }

            var dict = new Dictionary<string, string>();
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int pos = line.IndexOf(separator, StringComparison.Ordinal);
                if (pos <= 0)
                {
                    continue;
                }
                dict[line.Substring(0, pos).Trim()] = line.Substring(pos + separator.Length).Trim();
            }
            return dict;
        }

        /// <summary>
        /// ParseToDictionary の結果の値 (empty when the dictionary is null or lacks the key)
        /// </summary>
        public static string GetItem(Dictionary<string, string> items, string key)
        {
            string value;
            return items != null && items.TryGetValue(key, out value) ? value : string.Empty;
        }

        /// <summary>
        /// 機器情報 (getinfo の "KEY=VALUE" 行) から 2 つの値を取得。Both keys are always present in the result
        /// (empty when the text lacks them).
        /// </summary>
        public static IDictionary<string, string> GetMachineName(string text, string key1, string key2)
        {
            Dictionary<string, string> parsed = ParseToDictionary(text, "=");
            var result = new Dictionary<string, string>();
            foreach (string key in new[] { key1, key2 })
            {
                result[key] = GetItem(parsed, key);
            }
            return result;
        }

        /// <summary>
        /// エラー番号取得 ("AS60_ERR=nn" の nn、ない場合は空文字)
        /// </summary>
        public static string GetErrorNo(string text, string key)
        {
            return GetItem(ParseToDictionary(text, "="), key);
        }

        /// <summary>
        /// UID取得: the text after the prefix ("UID=") up to the end of the line or the next '&amp;'
        /// (empty when there is none).
        /// </summary>
        public static string GetUID(string text, string prefix)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(prefix))
            {
                return string.Empty;
            }
            int pos = text.IndexOf(prefix, StringComparison.Ordinal);
            if (pos < 0)
            {
                return string.Empty;
            }
            string rest = text.Substring(pos + prefix.Length);
            int end = rest.IndexOfAny(new[] { '\r', '\n', '&' });
            return (end >= 0 ? rest.Substring(0, end) : rest).Trim();
        }

        /// <summary>
        /// 左詰め埋め (文字列を length 桁になるまで左側を c で埋める)
        /// </summary>
        public static string StringLPAD(string text, int length, char c)
        {
            return (text ?? string.Empty).PadLeft(length, c);
        }

        /// <summary>
        /// 4桁ごとにハイフン区切り ("ABCDEFGHIJ" → "ABCD-EFGH-IJ"); null or empty is returned as is.
        /// </summary>
        public static string Delimit4digitInHyphen(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var sb = new StringBuilder();
            for (int i = 0; i < text.Length; i += 4)
            {
                if (sb.Length > 0)
                {
                    sb.Append('-');
                }
                sb.Append(text.Substring(i, Math.Min(4, text.Length - i)));
            }
            return sb.ToString();
        }

        #endregion

        #region 機器通信

        /// <summary>
        /// カメラログイン用の暗号化 (ulogin.cgi の USER/PASS): each UTF-8 byte of the text is XORed with the
        /// key's characters in turn and written as two upper-case hex digits. The camera, which gets the key
        /// as KEY=, reverses it. (Wire format of this program, chosen here.)
        /// </summary>
        /// <param name="text">ユーザー名またはパスワード</param>
        /// <param name="key">6桁の鍵</param>
        public static string Encryption(string text, string key)
        {
            byte[] src = Encoding.UTF8.GetBytes(text ?? string.Empty);
            byte[] k = Encoding.ASCII.GetBytes(string.IsNullOrEmpty(key) ? "0" : key);
            var sb = new StringBuilder(src.Length * 2);
            for (int i = 0; i < src.Length; i++)
            {
                sb.Append(((byte)(src[i] ^ k[i % k.Length])).ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 結果コードの分類 (上位 16 ビット)
        /// </summary>
        public static int GetDllErrClass(int result)
        {
            return (result >> RESULT_CLASS_SHIFT) & RESULT_DETAIL_MASK;
        }

        /// <summary>
        /// 結果コードの詳細 (下位 16 ビット)
        /// </summary>
        public static int GetDllErrDetail(int result)
        {
            return result & RESULT_DETAIL_MASK;
        }

        /// <summary>
        /// 検出したバージョンを表示形式に変換 (text is trimmed)
        /// </summary>
        public static string ConvertIPProtocolVer(string version)
        {
            return (version ?? string.Empty).Trim();
        }

        /// <summary>
        /// 対象機種か (a camera or recorder model that the tool knows; anything else is not a target)
        /// </summary>
        public static bool IsTargetModel(DevSettingData data)
        {
            if (data == null)
            {
                return false;
            }
            if (data.ModelType == (int)DevSettingData.ModelTypeIndex.Camera)
            {
                return Enum.IsDefined(typeof(SystemAdmin.ModelCamera), data.ModelNo);
            }
            if (data.ModelType == (int)DevSettingData.ModelTypeIndex.Recorder)
            {
                return Enum.IsDefined(typeof(SystemAdmin.ModelRecorder), data.ModelNo);
            }
            return false;
        }

        /// <summary>
        /// 管理PCのネットワークアダプタの MAC アドレス一覧 ("XX:XX:XX:XX:XX:XX" upper case, joined by ',';
        /// loopback and tunnel adapters are left out)
        /// </summary>
        public static string GetAllAddrNic()
        {
            var list = new List<string>();
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback || nic.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                {
                    continue;
                }
                byte[] mac = nic.GetPhysicalAddress().GetAddressBytes();
                if (mac.Length != 6)
                {
                    continue;
                }
                list.Add(BitConverter.ToString(mac).Replace("-", ":"));
            }
            return string.Join(",", list);
        }

        #endregion

        #region 設定

        /// <summary>
        /// レジストリ書き込み (HKEY_LOCAL_MACHINE\subKey; doubled backslashes in subKey count as one).
        /// A failure is logged, not thrown.
        /// </summary>
        public static void SetRegistry(string subKey, string name, string value)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(NormalizeSubKey(subKey)))
                {
                    key.SetValue(name, value ?? string.Empty);
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(SetRegistry), subKey, name, ex.Message);
            }
        }

        /// <summary>
        /// レジストリ読み込み (値がない場合は空文字)
        /// </summary>
        public static string GetRegistry(string subKey, string name)
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(NormalizeSubKey(subKey)))
                {
                    return key?.GetValue(name)?.ToString() ?? string.Empty;
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(GetRegistry), subKey, name, ex.Message);
                return string.Empty;
            }
        }

        private static string NormalizeSubKey(string subKey)
        {
            return string.Join("\\", (subKey ?? string.Empty).Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// 受信サービス用の設定 (exe の横の MobileNotification.exe.Config の appSettings) を更新:
        /// filePath = ツールデータフォルダ, toolId, toolPass (AuthenticateManager で符号化).
        /// </summary>
        public static void UpdateBasicSetting(string toolId, string pass)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SERVICE_CONFIG_FILENAME);
            try
            {
                XDocument doc = File.Exists(path) ? XDocument.Load(path) : new XDocument(new XElement("configuration"));
                XElement settings = doc.Root.Element("appSettings");
                if (settings == null)
                {
                    settings = new XElement("appSettings");
                    doc.Root.Add(settings);
                }
                SetAppSetting(settings, "filePath", SharedInstance.AppDataPath);
                SetAppSetting(settings, "toolId", toolId ?? string.Empty);
                SetAppSetting(settings, "toolPass", new AuthenticateManager().EncodeUserPass(pass));
                doc.Save(path);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(UpdateBasicSetting), path, ex.Message);
            }
        }

        private static void SetAppSetting(XElement settings, string key, string value)
        {
            XElement add = settings.Elements("add").FirstOrDefault(e => (string)e.Attribute("key") == key);
            if (add == null)
            {
                settings.Add(new XElement("add", new XAttribute("key", key), new XAttribute("value", value)));
            }
            else
            {
                add.SetAttributeValue("value", value);
            }
        }

        /// <summary>
        /// XML設定ファイルの 1 項目を書き込み (xpath はルート要素から; missing elements are created)
        /// </summary>
        /// <param name="xmlPath">ファイル (例: MNT_Option.xml)</param>
        /// <param name="xpath">ルート以下のパス (例: Setting/polling_interval)</param>
        /// <param name="value">値</param>
        public static void SaveXmlSet(string xmlPath, string xpath, string value)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlPath);
            XmlNode node = doc.DocumentElement;
            foreach (string name in xpath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                XmlNode child = node.SelectSingleNode(name);
                if (child == null)
                {
                    child = node.AppendChild(doc.CreateElement(name));
                }
                node = child;
            }
            node.InnerText = value ?? string.Empty;
            doc.Save(xmlPath);
        }

        /// <summary>
        /// 通知サーバー情報の読み込み (SERVER_INFO_FILENAME in the data folder beside the exe; null when the file
        /// is missing or cannot be decoded)
        /// </summary>
        public static ServerInfo ReadServerInfo()
        {
            string path = Path.Combine(SharedInstance.DataPath, SERVER_INFO_FILENAME);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                string text = new AESCryptographyManager(SERVER_INFO_KEY_INDEX).Decode(File.ReadAllText(path));
                Dictionary<string, string> dict = ParseToDictionary(text, "=");
                string url, user, password;
                if (!dict.TryGetValue("server_url", out url) || !dict.TryGetValue("server_user", out user) || !dict.TryGetValue("server_password", out password))
                {
                    return null;
                }
                return new ServerInfo { server_url = url, server_user = user, server_password = password };
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(ReadServerInfo), path, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// インストール言語 ("JPN", "CHN", それ以外は "ENG"), from the machine's installed UI culture.
        /// </summary>
        public static string GetInstalledLanguage()
        {
            switch (CultureInfo.InstalledUICulture.TwoLetterISOLanguageName)
            {
                case "ja":
                    return "JPN";
                case "zh":
                    return "CHN";
                default:
                    return "ENG";
            }
        }

        #endregion

        #region 進捗画面

        /// <summary>
        /// 進捗画面を開く要求 (語句ID, 追加文字列): the WPF side subscribes and shows its progress window.
        /// </summary>
        public static event Action<int, string> ProgressWindowOpenRequested;

        /// <summary>
        /// 進捗画面を閉じる要求
        /// </summary>
        public static event Action ProgressWindowCloseRequested;

        /// <summary>
        /// 進捗画面を開く (nothing happens when no window side is hooked)
        /// </summary>
        public static void OpenProgressWindow(int wordId, string message)
        {
            ProgressWindowOpenRequested?.Invoke(wordId, message);
        }

        /// <summary>
        /// 進捗画面を閉じる
        /// </summary>
        public static void CloseProgressWindow()
        {
            ProgressWindowCloseRequested?.Invoke();
        }

        #endregion

        #region ファイル

        /// <summary>
        /// フォルダ内の全ファイル (サブフォルダを含む、フルパス); a missing folder gives an empty list.
        /// </summary>
        public static List<string> FileListUp(string dir)
        {
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
            {
                return new List<string>();
            }
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// ログファイル圧縮: every "*.log" in the log folder (SharedInstance.AppDataPath\Log) last written more than
        /// keepDays days before today (0: all but today's) becomes "&lt;name&gt;.log.gz" and the .log is removed.
        /// </summary>
        public static void CompressLogFile(int keepDays)
        {
            string logDir = Path.Combine(SharedInstance.AppDataPath, "Log");
            if (!Directory.Exists(logDir))
            {
                return;
            }

            DateTime limit = DateTime.Today.AddDays(-Math.Max(keepDays, 0));
            foreach (string file in Directory.GetFiles(logDir, "*.log"))
            {
                try
                {
                    if (File.GetLastWriteTime(file) >= limit)
                    {
                        continue;
                    }
                    using (FileStream src = File.OpenRead(file))
                    using (FileStream dst = File.Create(file + ".gz"))
                    using (GZipStream gz = new GZipStream(dst, CompressionMode.Compress))
                    {
                        src.CopyTo(gz);
                    }
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(CompressLogFile), file, ex.Message);
                }
            }
        }

        /// <summary>
        /// 古いログファイルの削除: log files (.log and compressed .log.gz) in the log folder last written before
        /// today + days (days is negative: -30 keeps the last 30 days).
        /// </summary>
        public static void DeleteOldLogFile(int days)
        {
            string logDir = Path.Combine(SharedInstance.AppDataPath, "Log");
            if (!Directory.Exists(logDir))
            {
                return;
            }

            DateTime limit = DateTime.Today.AddDays(days);
            foreach (string file in Directory.GetFiles(logDir, "*.log").Concat(Directory.GetFiles(logDir, "*.log.gz")))
            {
                try
                {
                    if (File.GetLastWriteTime(file) < limit)
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(DeleteOldLogFile), file, ex.Message);
                }
            }
        }

        #endregion

        #region 入力制限

        /// <summary>
        /// 入力制限ID (values chosen here; 15 is the password box's ID that AreaSettingViewModel passes as a
        /// number, 10289 / 10330 are the port and host IDs that DeviceListView passes)
        /// </summary>
        public enum INPUTLIMIT_ID
        {
            /// <summary>パスワード (半角英数記号、32文字)</summary>
            PASSWORD = 15,
            /// <summary>通知ツール名 (制御文字以外、32文字)</summary>
            NMAN_TOOL_NAME = 16,
            /// <summary>受信ポート番号 (数字、5桁)</summary>
            RECV_MSG_PORT = 17,
            /// <summary>ポート番号 (数字、5桁)</summary>
            IPT_PORT = 10289,
            /// <summary>ホスト名 (英数字 . - :、255文字)</summary>
            HOST_NAME = 10330,
        }

        /// <summary>
        /// 入力制限 (最大文字数と 1 文字の正規表現); AcWpfControl.InputLimitSettings takes it by conversion.
        /// </summary>
        public class InputLimitRule
        {
            /// <summary>最大文字数 (0：制限なし)</summary>
            public int MaxLength { get; set; }

            /// <summary>入力できる 1 文字の正規表現 (空：制限なし)</summary>
            public string AllowedChar { get; set; } = string.Empty;
        }

        /// <summary>
        /// 入力制限の作成 (an unknown ID gives no limit)
        /// </summary>
        /// <param name="limitId">入力制限ID (INPUTLIMIT_ID の値)</param>
        public static InputLimitRule CreateInputLimit(int limitId)
        {
            switch (limitId)
            {
                case (int)INPUTLIMIT_ID.PASSWORD:
                    return new InputLimitRule { MaxLength = 32, AllowedChar = "[\\x21-\\x7E]" };
                case (int)INPUTLIMIT_ID.NMAN_TOOL_NAME:
                    return new InputLimitRule { MaxLength = 32, AllowedChar = "[^\\p{Cc}]" };
                case (int)INPUTLIMIT_ID.RECV_MSG_PORT:
                case (int)INPUTLIMIT_ID.IPT_PORT:
                    return new InputLimitRule { MaxLength = 5, AllowedChar = "[0-9]" };
                case (int)INPUTLIMIT_ID.HOST_NAME:
                    return new InputLimitRule { MaxLength = 255, AllowedChar = "[0-9A-Za-z.\\-:]" };
                default:
                    return new InputLimitRule();
            }
        }

        /// <summary>
        /// 入力制限の作成
        /// </summary>
        /// <param name="limitId">入力制限ID</param>
        public static InputLimitRule CreateInputLimit(INPUTLIMIT_ID limitId)
        {
            return CreateInputLimit((int)limitId);
        }

        #endregion

        #region エラーメッセージ

        /// <summary>
        /// エラーメッセージの語句ID (chosen here): 通信エラー、メンテナンス中、その他 (書式 {0} = エラーコード)。
        /// A server code "E&lt;n&gt;" has its own word ERROR_WORD_SERVER_BASE + n when the word files hold one.
        /// </summary>
        private const int ERROR_WORD_EXCEPTION = 141000001;
        private const int ERROR_WORD_MAINTENANCE = 141000002;
        private const int ERROR_WORD_OTHER = 141000003;
        private const int ERROR_WORD_SERVER_BASE = 141001000;

        /// <summary>
        /// エラーコードのメッセージ ("EXCEPTION": 通信エラー、"MAINTENANCE": メンテナンス中、"E&lt;n&gt;": 通知サーバーのエラー)
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        public static string GetErrorMessage(string errorCode)
        {
            WordingCtrl wording = SharedInstance.Wording;
            if (wording == null)
            {
                return errorCode ?? string.Empty;
            }

            switch (errorCode)
            {
                case "EXCEPTION":
                    return wording.GetWord(ERROR_WORD_EXCEPTION);
                case "MAINTENANCE":
                    return wording.GetWord(ERROR_WORD_MAINTENANCE);
            }

            int no;
            if (!string.IsNullOrEmpty(errorCode) && errorCode.Length > 1 && errorCode[0] == 'E'
                && int.TryParse(errorCode.Substring(1), NumberStyles.None, CultureInfo.InvariantCulture, out no))
            {
                string text = wording.GetWord(ERROR_WORD_SERVER_BASE + no);
                if (!string.IsNullOrEmpty(text))
                {
                    return text;
                }
            }
            return string.Format(wording.GetWord(ERROR_WORD_OTHER), errorCode ?? string.Empty);
        }

        #endregion

        #region サービス

        /// <summary>
        /// サービス停止 (a service that is not running is left alone; errors are logged)
        /// </summary>
        /// <param name="serviceName">サービス名</param>
        public static void ServiceStop(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                    {
                        sc.Stop();
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_WAIT_SECONDS));
                    }
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(ServiceStop), serviceName, ex.Message);
            }
        }

        /// <summary>
        /// サービス開始 (waits for a pending stop, starts a stopped service and waits until it runs;
        /// errors are logged)
        /// </summary>
        /// <param name="serviceName">サービス名</param>
        /// <returns>true：実行中</returns>
        public static bool ServiceStart(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status == ServiceControllerStatus.StopPending)
                    {
                        sc.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(SERVICE_WAIT_SECONDS));
                    }
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(SERVICE_WAIT_SECONDS));
                    }
                    sc.Refresh();
                    return sc.Status == ServiceControllerStatus.Running;
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(ServiceStart), serviceName, ex.Message);
                return false;
            }
        }

        /// <summary>サービスの状態変化を待つ時間 (秒、chosen here)</summary>
        private const int SERVICE_WAIT_SECONDS = 30;

        #endregion

        #region サムネイルWebサーバー (MobileNotificationThumb)

        /// <summary>
        /// Webサーバーの SSL 設定ファイル (exe の横の Apache フォルダ; chosen here): its "Listen" line and
        /// "&lt;VirtualHost _default_:port&gt;" carry the thumbnail port.
        /// </summary>
        public static string ApacheSslConfPath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apache", "conf", "extra", "httpd-ssl.conf");

        /// <summary>
        /// Webサーバーのユーザーファイル (Basic 認証、"user:{SHA}base64(sha1(password))" の行; chosen here)
        /// </summary>
        public static string ApachePasswordFilePath { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apache", "conf", ".htpasswd");

        /// <summary>
        /// Webサーバーのポート番号を書き換え (Listen 行と VirtualHost のポート)
        /// </summary>
        /// <param name="port">ポート番号</param>
        public static void RewriteApachePort(string port)
        {
            try
            {
                string text = File.ReadAllText(ApacheSslConfPath);
                text = Regex.Replace(text, @"^(\s*Listen\s+)(?:[^\s:]+:)?\d+", "${1}" + port, RegexOptions.Multiline);
                text = Regex.Replace(text, @"(<VirtualHost\s+[^:>]+:)\d+>", "${1}" + port + ">");
                File.WriteAllText(ApacheSslConfPath, text);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(RewriteApachePort), ApacheSslConfPath, ex.Message);
            }
        }

        /// <summary>
        /// Webサーバーのユーザーとパスワードを書き込み (the file holds only this user)
        /// </summary>
        /// <param name="user">ユーザー (通知ツールID)</param>
        /// <param name="password">パスワード</param>
        public static void WriteUserAndPwd(string user, string password)
        {
            try
            {
                string hash;
                using (SHA1 sha = SHA1.Create())
                {
                    hash = Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty)));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(ApachePasswordFilePath));
                File.WriteAllText(ApachePasswordFilePath, (user ?? string.Empty) + ":{SHA}" + hash + "\n");
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(WriteUserAndPwd), ApachePasswordFilePath, ex.Message);
            }
        }

        #endregion

        #region バックアップ・サムネイル

        /// <summary>バックアップフォルダ (データフォルダ\Backup)</summary>
        private const string BACKUP_DIRNAME = "Backup";

        /// <summary>バックアップファイル名 (MNT_yyyyMMdd.db)</summary>
        private const string BACKUP_FILE_FORMAT = "MNT_{0:yyyyMMdd}.db";

        /// <summary>
        /// サムネイル保存フォルダ: the receive service saves each thumbnail under "yyyy_MM_dd\&lt;mac&gt;\" here
        /// (the same folder as MobileNotificationRecv's).
        /// </summary>
        public static string ThumbnailPath { get; set; } = @"C:\MobileNotification\thumbnail".Replace('\\', Path.DirectorySeparatorChar);

        /// <summary>
        /// データベースのバックアップ (MNT.db → Backup\MNT_yyyyMMdd.db; today's copy is replaced)
        /// </summary>
        public static void BackupDbFile()
        {
            string dbFile = Path.Combine(SharedInstance.AppDataPath, DB_FILENAME);
            string backupDir = Path.Combine(SharedInstance.AppDataPath, BACKUP_DIRNAME);
            try
            {
                if (!File.Exists(dbFile))
                {
                    return;
                }
                Directory.CreateDirectory(backupDir);
                File.Copy(dbFile, Path.Combine(backupDir, string.Format(CultureInfo.InvariantCulture, BACKUP_FILE_FORMAT, DateTime.Today)), true);
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(BackupDbFile), dbFile, ex.Message);
            }
        }

        /// <summary>
        /// 復元用データベースの入替 (MNT_Restore.db is replaced by a fresh copy of MNT.db, so WriteDbRestore
        /// continues from today's state)
        /// </summary>
        public static void ExchangeRestoreDbFile()
        {
            string dbFile = Path.Combine(SharedInstance.AppDataPath, DB_FILENAME);
            string restoreFile = Path.Combine(SharedInstance.AppDataPath, RESTORE_DB_FILENAME);
            try
            {
                if (File.Exists(dbFile))
                {
                    File.Copy(dbFile, restoreFile, true);
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(ExchangeRestoreDbFile), restoreFile, ex.Message);
            }
        }

        /// <summary>
        /// 古いバックアップの削除: backups (MNT_yyyyMMdd.db) dated before today + days (days is negative)
        /// </summary>
        public static void DeleteBackupDbFile(int days)
        {
            string backupDir = Path.Combine(SharedInstance.AppDataPath, BACKUP_DIRNAME);
            if (!Directory.Exists(backupDir))
            {
                return;
            }

            DateTime limit = DateTime.Today.AddDays(days);
            foreach (string file in Directory.GetFiles(backupDir, "MNT_*.db"))
            {
                DateTime date;
                string stamp = Path.GetFileNameWithoutExtension(file).Substring("MNT_".Length);
                if (!DateTime.TryParseExact(stamp, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || date >= limit)
                {
                    continue;
                }
                try
                {
                    File.Delete(file);
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(DeleteBackupDbFile), file, ex.Message);
                }
            }
        }

        /// <summary>
        /// 古いサムネイルの削除: the day folders (yyyy_MM_dd) under ThumbnailPath dated before today + days
        /// (days is negative), with their contents
        /// </summary>
        public static void DeleteThumbnailFile(int days)
        {
            if (!Directory.Exists(ThumbnailPath))
            {
                return;
            }

            DateTime limit = DateTime.Today.AddDays(days);
            foreach (string dir in Directory.GetDirectories(ThumbnailPath))
            {
                DateTime date;
                if (!DateTime.TryParseExact(Path.GetFileName(dir), "yyyy_MM_dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date) || date >= limit)
                {
                    continue;
                }
                try
                {
                    Directory.Delete(dir, true);
                }
                catch (Exception ex)
                {
                    SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(Utility), nameof(DeleteThumbnailFile), dir, ex.Message);
                }
            }
        }

        #endregion
    }
}
