/*
 * Sends push notifications through Firebase Cloud Messaging to a list of device tokens, using
 * service-account credentials read from a file that may be AES-encrypted. Each send method reads
 * the file with ReadCredentialsFromFile, optionally decrypts it with AESDecode, and takes the
 * project id from it with GetProjectId. It then builds one Message from the given data plus an
 * APNs alert and multicasts it to all tokens. The two send methods build the same message and
 * differ only in the text they log on failure, while DeviceModel and MachinesModel are plain field
 * containers with no behaviour here.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using FcmSharp.Requests;
using FcmSharp;
using FcmSharp.Responses;
using FcmSharp.Settings;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Newtonsoft.Json;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Plain data holder of device attributes as public fields: two boolean flags, permit and
    /// thumbnail, alongside string fields.
    /// </summary>
    public class DeviceModel
    {
        /// <summary>
        /// 端末ＩＤ
        /// </summary>
        public string terminal_id;
        /// <summary>
        /// type
        /// </summary>
        public string type;
        /// <summary>
        /// carrier
        /// </summary>
        public string device;
        /// <summary>
        /// name
        /// </summary>
        public string name;
        /// <summary>
        /// id
        /// </summary>
        public string id;
        /// <summary>
        /// model
        /// </summary>
        public string model;
        /// <summary>
        /// os
        /// </summary>
        public string os;
        /// <summary>
        /// version
        /// </summary>
        public string version;
        /// <summary>
        /// permit
        /// </summary>
        public bool permit;
        /// <summary>
        /// thumbnail
        /// </summary>
        public bool thumbnail;
        /// <summary>
        /// date time
        /// </summary>
        public string datetime;
    }
    /// <summary>
    /// Static helpers only, with no shared state, so each send call reads and parses the credential
    /// file afresh and creates and disposes its own FcmClient.
    /// </summary>
    public class FcmHelp
    {
        /// <summary>
        /// サムネイル機能を有効にしたデバイスに対してFCM送信
        /// </summary>
        /// <param name="fcmFilePath">FCMファイルパス</param>
        /// <param name="encode">FCMファイル暗号化有無</param>
        /// <param name="ids">登録デバイス トークンId</param>
        /// <param name="title">FCMタイトル</param>
        /// <param name="msg"> FCM内容</param>
        /// <param name="writeLog">ログ出力</param>
        /// <returns>送信成否</returns>
        public static bool SendThumbnailFCMMessage(string fcmFilePath, bool encode, List<string> ids, string title,
           Dictionary<string, string> msg, WriteLog writeLog)
        {
            // Stays false on every early exit, so a missing file, an empty decryption result or
            // any exception all report failure to the caller.
            bool result = false;
            try
            {

                string serviceAccountKeyJson = "";
                // A missing file leaves the key empty, and the method then returns false below
                // without writing a log entry; ReadCredentialsFromFile checks existence again and
                // throws only if the file is gone by then.
                if (System.IO.File.Exists(fcmFilePath))
                {
                    serviceAccountKeyJson = ReadCredentialsFromFile(fcmFilePath);
                    if (encode)
                    {
                        // AESDecode logs its own failure and returns an empty string, which the
                        // empty check below turns into a false result.
                        serviceAccountKeyJson = AESDecode(serviceAccountKeyJson, writeLog);
                    }
                }
                if (string.IsNullOrEmpty(serviceAccountKeyJson))
                {
                    return result;
                }
                // GetProjectId throws if the JSON has no project_id key, and the catch below logs
                // that and returns false; the using block disposes the client once the send has
                // completed.
                using (var client = new FcmClient(new FcmClientSettings(GetProjectId(serviceAccountKeyJson), serviceAccountKeyJson)))
                {
                    ApsAlert apsAlert = new ApsAlert();
                    // The msg dictionary must hold the keys name, message and datetime, or the
                    // indexer throws KeyNotFoundException and the call returns false; for message
                    // A and datetime B the alert body is A, a line break, then B.
                    apsAlert.Title = msg["name"];
                    apsAlert.Body = msg["message"] + "\n" + msg["datetime"];

                    Aps apsMessage = new Aps();
                    // With ContentAvailable false and an alert set, APNs shows a visible
                    // notification rather than a silent background push; MutableContent lets a
                    // notification service extension on the device change it before display.
                    apsMessage.ContentAvailable = false;
                    apsMessage.Alert = apsAlert;
                    apsMessage.MutableContent = true;

                    ApnsConfigPayload apnsConfigPayload = new ApnsConfigPayload();
                    apnsConfigPayload.Aps = apsMessage;

                    ApnsConfig apnsConfig = new ApnsConfig();
                    apnsConfig.Payload = apnsConfigPayload;

                    // The same dictionary is also sent as the data payload, so every key in msg
                    // reaches the device, not only the three used for the alert.
                    Message fcmNotificationMsg = new Message
                    {
                        Data = msg,
                        ApnsConfig = apnsConfig,
                    };
                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                    // GetAwaiter().GetResult() blocks this thread until the multicast finishes and
                    // rethrows any failure of the task as the original exception, which the catch
                    // below handles.
                    var foo = FcmClientExtensions.SendMulticastMessage(client, ids.ToArray(), fcmNotificationMsg, false, cancellationTokenSource.Token).GetAwaiter();
                    // Success means every per-token response carries a non-empty Name; a single
                    // response without a Name makes the whole call false, and an empty response
                    // list leaves it true.
                    result = true;
                    foreach (var item in foo.GetResult().Responses)
                    {
                        if (string.IsNullOrEmpty(item.Name))
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from reading, parsing, building or sending all end here and are
                // logged with message and stack trace instead of propagating to the caller.
                result = false;
                writeLog.WriteLogFile("Error", "SendThumbnailFCMMessage", "FCM送信処理（サムネイル許可）異常発生" + ex.Message + ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// AES暗号化解除
        /// </summary>
        /// <param name="str">文字列</param>
        /// <param name="writeLog">ログ出力</param>
        /// <returns>暗号化解除処理結果</returns>
        public static string AESDecode(string str, WriteLog writeLog)
        {
            try
            {
                // Any exception from the decryptor is logged and turned into an empty string, so
                // callers must treat an empty result as failure.
                AESCryptographyManager aesCryptographyManager = new AESCryptographyManager(0);
                return aesCryptographyManager.Decode(str);
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "AESDecode", "AES暗号化解除異常発生異常発生" + ex.Message + ex.StackTrace);
                return "";
            }
        }
        /// <summary>
        /// 通知許可のデバイスに対してFCM送信
        /// </summary>
        /// <param name="fcmFilePath">FCMファイルパス</param>
        /// <param name="encode">FCMファイル暗号化有無</param>
        /// <param name="ids">登録デバイス トークンId</param>
        /// <param name="title">FCMタイトル</param>
        /// <param name="msg">FCM内容</param>
        /// <param name="writeLog">ログ出力</param>
        /// <returns>送信成否</returns>
        public static bool SendNotifyFCMMessage(string fcmFilePath, bool encode, List<string> ids, string title,
           Dictionary<string, string> msg, WriteLog writeLog)
        {
            // Follows the same steps as SendThumbnailFCMMessage: false on any early exit or
            // exception, true only when every returned response has a non-empty Name.
            bool result = false;
            try
            {

                string serviceAccountKeyJson = "";
                if (System.IO.File.Exists(fcmFilePath))
                {
                    serviceAccountKeyJson = ReadCredentialsFromFile(fcmFilePath);
                    if (encode)
                    {
                        serviceAccountKeyJson = AESDecode(serviceAccountKeyJson, writeLog);
                    }
                }
                if (string.IsNullOrEmpty(serviceAccountKeyJson))
                {
                    return result;
                }
                using (var client = new FcmClient(new FcmClientSettings(GetProjectId(serviceAccountKeyJson), serviceAccountKeyJson)))
                {
                    ApsAlert apsAlert = new ApsAlert();
                    apsAlert.Title = msg["name"];
                    // Same key requirement as the thumbnail path: name, message and datetime must
                    // all be present in msg, or the send fails and is logged.
                    apsAlert.Body = msg["message"] + "\n" + msg["datetime"];

                    Aps apsMessage = new Aps();
                    apsMessage.ContentAvailable = false;
                    apsMessage.Alert = apsAlert;
                    apsMessage.MutableContent = true;

                    ApnsConfigPayload apnsConfigPayload = new ApnsConfigPayload();
                    apnsConfigPayload.Aps = apsMessage;

                    ApnsConfig apnsConfig = new ApnsConfig();
                    apnsConfig.Payload = apnsConfigPayload;

                    Message fcmNotificationMsg = new Message
                    {
                        Data = msg,
                        ApnsConfig = apnsConfig,
                    };
                    CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
                    var foo = FcmClientExtensions.SendMulticastMessage(client, ids.ToArray(), fcmNotificationMsg, false, cancellationTokenSource.Token).GetAwaiter();
                    result = true;
                    foreach (var item in foo.GetResult().Responses)
                    {
                        if (string.IsNullOrEmpty(item.Name))
                        {
                            result = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                // Only this log text distinguishes a failure here from one in the thumbnail send
                // path.
                writeLog.WriteLogFile("Error", "SendNotifyFCMMessage", "FCM送信（通知許可のみ）異常発生" + ex.Message + ex.StackTrace);
            }
            return result;
        }
        /// <summary>
        /// FCM ファイル読み込み
        /// </summary>
        /// <param name="fileName">ファイルパス</param>
        /// <returns>ファイル内容</returns>
        public static string ReadCredentialsFromFile(string fileName)
        {
            // Unlike the send methods, this reports every problem by throwing: a null path, a
            // missing file, or content that is empty or only whitespace.
            if (fileName == null)
                throw new ArgumentNullException(nameof(fileName));
            if (!File.Exists(fileName))
                throw new Exception($"Could not Read Credentials. (Reason = File Does Not Exist, FileName = '{fileName}')");
            // The whole file is read as text; decryption, when needed, is left to the caller.
            var credentialsJson = File.ReadAllText(fileName);
            if (string.IsNullOrWhiteSpace(credentialsJson))
                throw new Exception($"Could not Read Credentials. (Reason = File Is Empty, FileName = '{fileName}')");
            return credentialsJson;
        }
        /// <summary>
        /// prjectID読み込み
        /// </summary>
        /// <param name="serviceAccountKeyJson">ファイル情報</param>
        /// <returns>prjectID</returns>
        public static string GetProjectId(string serviceAccountKeyJson)
        {
            // The JSON is deserialized into a flat string-to-string dictionary, and only its
            // top-level project_id value is used.
            var credentialFileContent =
                    JsonConvert.DeserializeObject<Dictionary<string, string>>(serviceAccountKeyJson);

            if (!credentialFileContent.ContainsKey("project_id"))
                throw new Exception("Could not read Project ID from ServiceAccountKey File");

            return credentialFileContent["project_id"];
        }
    }
    /// <summary>
    /// 通知管理ソフトへ接続先の情報
    /// </summary>
    public class MachinesModel
    {
        /// <summary>
        /// 端末キータイプ
        /// </summary>
        public string deviceType;
        /// <summary>
        /// ssl
        /// </summary>
        public string ssl;
        /// <summary>
        /// host名前
        /// </summary>
        public string host;
        /// <summary>
        /// ポート番号
        /// </summary>
        public string port;
        /// <summary>
        /// アカウント
        /// </summary>
        public string user;
        /// <summary>
        /// パスワード
        /// </summary>
        public string passWord;
        /// <summary>
        /// 端末name
        /// </summary>
        public string deviceName;
    }
}
