/*
 * Runs as a Windows service that listens for alarm notifications through a PSALARMWrapper on a
 * port read from a local database, and forwards each one to mobile devices as FCM data messages.
 * OnStart reads the data folder and tool id from a config file, opens a read-only database, and
 * registers OnAlarm and OnError as the wrapper's callbacks. OnError rebuilds the wrapper after
 * each error and stops the service after repeated errors. Each alarm is handled on its own task:
 * the information text is parsed into key/value pairs, the sending device is looked up, and for
 * alarm-class events a camera snapshot may be fetched over HTTP(S), shrunk and saved as a JPEG.
 * Recipient lists are then read from the database and sent a payload with or without a thumbnail
 * URL, while the certificate callback and an option XML decide how strictly the device's TLS
 * certificate is checked.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using System.ServiceProcess;
using PSALARM32;
using System.Data;
using System.Configuration;
using Lorvolin.Bus.AdminConsole.dbAccess;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Generic;
using DmpCsCtCommonLib;
using FcmSharp;
using FcmSharp.Requests;
using FcmSharp.Settings;
using System.Text;
using System.Net.Http;
using System.Net;
using System.Xml;
using Lorvolin.Bus.ImpCt.ProtocolDefine;
using System.Web;
using System.Net.Http.Headers;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using Lorvolin.Bus.AdminConsole.AcProtocol;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ServiceName is set in InitializeComponent to the same text as serviceNm, so when OnError
    /// calls ServiceStop it stops this service itself.
    /// </summary>
    public class MobileNotificationRecv : ServiceBase
    {
        /// <summary>
        /// Alarm receiver bound to port. OnError replaces it with a new instance, so code must read
        /// the field each time rather than keep its own reference.
        /// </summary>
        private PSALARMWrapper psalarm;
        /// <summary>
        /// Query helper over ReadOnlyDbAccess. Alarm tasks rebuild it after a database exception,
        /// which swaps it for every task that reads the field afterwards.
        /// </summary>
        private SqlHelp sqHelp;
        /// <summary>
        /// Created in OnStart from AppDataPath before the wrapper is opened; every other method
        /// logs through it.
        /// </summary>
        private WriteLog writeLog;
        /// <summary>
        /// Data folder from the filePath config key, with a trailing separator appended so file
        /// names can be joined by plain concatenation.
        /// </summary>
        private string AppDataPath = string.Empty;
        /// <summary>
        /// deviceType value that marks a camera. Any other non-empty value is treated as a
        /// recorder, whose channel is mapped to a camera through GetCameraByCh.
        /// </summary>
        private const string Camera = "0";
        public const string DBPassWord = "YOUR_DB_PASSWORD"; //データベースのパスワード
        public const string DBFileName = "MNT.db"; // データベースファイル名前
        public const int BITMAP_RESOLUTION_MAX_WIDTH = 320; // 整数 320 ：最大表示解像度のサイズ
        /// <summary>
        /// Alarm tasks still being tracked; OnAlarm prunes the list once it reaches
        /// maxDegreppOfParallelism.
        /// </summary>
        private List<Task> tasks = new List<Task>();
        private readonly TaskFactory taskfactory = new TaskFactory { };
        /// <summary>
        /// Once 1000 tasks are tracked, OnAlarm blocks until any one of them finishes before it
        /// returns.
        /// </summary>
        private readonly int maxDegreppOfParallelism = 1000;
        /// <summary>
        /// Alarm listener port from SqlHelp.GetPortInfo; OnError reuses it when it rebuilds the
        /// wrapper.
        /// </summary>
        private int port;
        /// <summary>
        /// Full path of service.dat in AppDataPath, passed to each FcmHelp send call.
        /// </summary>
        private string fcmFliePath = string.Empty;
        private readonly string fcmFlieName = "service.dat";
        private string toolId = string.Empty;
        /// <summary>
        /// Counts error callbacks whose code ends in 505 or 104 since the last alarm; OnAlarm
        /// resets it to 0.
        /// </summary>
        private int errCount;
        readonly string serviceNm = "MobileNotificationRecv";
        private System.ComponentModel.IContainer components;

        //ReadOnlyDB
        private DBAccess _readOnlyDbAccess;

        /// <summary>
        /// Creates the read-only connection lazily on first read and reopens it when it is found
        /// closed, so a read never returns null. Because of this, OnStop's read reopens a closed
        /// connection before closing it.
        /// </summary>
        public DBAccess ReadOnlyDbAccess
        {
            get
            {
                if (_readOnlyDbAccess != null && !_readOnlyDbAccess.isConnOpened())
                {
                    _readOnlyDbAccess.innerDBOpenReadOnly();
                }
                else if (_readOnlyDbAccess == null)
                {
                    _readOnlyDbAccess = new DBAccess(Path.Combine(AppDataPath, DBFileName), DBPassWord);
                    _readOnlyDbAccess.innerDBOpenReadOnly();
                }
                return _readOnlyDbAccess;
            }
            // Assigning a new DBAccess opens it read-only at once. OnStart and the recovery path
            // in the alarm tasks replace the connection this way.
            set
            {
                _readOnlyDbAccess = value;
                if (_readOnlyDbAccess != null && !_readOnlyDbAccess.isConnOpened())
                {
                    _readOnlyDbAccess.innerDBOpenReadOnly();
                }
            }
        }

        public MobileNotificationRecv() { InitializeComponent(); }

        /// <summary>
        /// Order matters here. AppDataPath must be set before the log, the FCM file path and the
        /// database are built from it. The port comes from the database before the wrapper is
        /// created, and both callbacks are registered before Open. Any exception is only logged, so
        /// the service keeps running without a listener.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            try
            {
                // GetPath returns an empty string on failure, in which case AppDataPath becomes
                // just the separator character.
                AppDataPath = GetPath("filePath") + Path.DirectorySeparatorChar;
                toolId = GetPath("toolId");
                writeLog = new WriteLog(AppDataPath);
                writeLog.WriteLogFile("Debug", "OnStart", "独自通知受信サービス開始\tAppDataPath：" + AppDataPath);
                string appPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
                fcmFliePath = AppDataPath + fcmFlieName;
                // SqlHelp keeps this instance. Whenever the property is replaced later, a new
                // SqlHelp is also needed, as the alarm task does.
                ReadOnlyDbAccess = new DBAccess(Path.Combine(AppDataPath, DBFileName), DBPassWord);
                sqHelp = new SqlHelp(ReadOnlyDbAccess, writeLog);
                // OnError reuses this stored value instead of querying the database again.
                port = sqHelp.GetPortInfo();
                psalarm = new PSALARMWrapper(port);
                DELEGATE_ALARM alarmDelegate = OnAlarm;
                psalarm.SetCallbackAlarm(alarmDelegate);
                DELEGATE_ERROR errorDelegate = OnError;
                psalarm.SetCallbackError(errorDelegate);
                psalarm.Open();
                writeLog.WriteLogFile("Info", "OnStart", "独自通知受信サービス開始 [OK]");
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "OnStart異常発生", ex.Message);
            }
        }

        /// <summary>
        /// Logs the error and then tears down and rebuilds the wrapper on the same port. The
        /// exception is when more than five counted errors have piled up since the last alarm: then
        /// it resets the count and stops the service instead. Trace: six errors with code 10505
        /// raise errCount to 6, and the next error callback of any code finds 6 &gt; 5 and stops
        /// the service.
        /// </summary>
        private void OnError(int errorCode, string description)
        {
            try
            {
                writeLog.WriteLogFile("Error", "onError[errorCode]", errorCode.ToString());
                writeLog.WriteLogFile("Error", "onError[description]", description);
                if (errCount > 5)
                {
                    errCount = 0;
                    ServiceStop(serviceNm);
                    return;
                }
                // The test runs on the decimal text, so 505, 10505 and -104 all count.
                if (errorCode.ToString().EndsWith("505") || errorCode.ToString().EndsWith("104"))
                {
                    errCount++;
                }
                if (psalarm != null)
                {
                    // Callbacks are cleared before Close, so the old wrapper is no longer wired to
                    // OnAlarm or OnError while it shuts down.
                    psalarm.SetCallbackAlarm(null);
                    psalarm.SetCallbackError(null);
                    psalarm.Close();
                    psalarm.Dispose();
                    psalarm = null;
                }
                psalarm = new PSALARMWrapper(port);
                DELEGATE_ALARM alarmDelegate = OnAlarm;
                psalarm.SetCallbackAlarm(alarmDelegate);
                DELEGATE_ERROR errorDelegate = OnError;
                psalarm.SetCallbackError(errorDelegate);
                psalarm.Open();
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "onError{try}", ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Asks the Service Control Manager to stop the named service only if its status is
        /// Running. Any other state is left alone, and failures are only logged.
        /// </summary>
        private void ServiceStop(string serviceName)
        {
            try
            {
                writeLog.WriteLogFile("Info", "ServiceStop", "サービス停止 Start");
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    if (sc.Status == ServiceControllerStatus.Running)
                        sc.Stop();
                }
                writeLog.WriteLogFile("Info", "ServiceStop", "サービス停止 End");
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "ServiceStop", "サービス停止異常発生" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Waits while the service is StopPending, then starts it only if it has reached Stopped,
        /// and blocks until it reports Running.
        /// </summary>
        public void ServiceStart(string serviceName)
        {
            try
            {
                using (ServiceController sc = new ServiceController(serviceName))
                {
                    writeLog.WriteLogFile("Info", "ServiceStop", "サービス開始 Start");
                    // Refresh is needed because ServiceController caches Status; without it the
                    // loop would never see the state change.
                    while (sc.Status == ServiceControllerStatus.StopPending)
                    {
                        sc.Refresh();
                    }
                    if (sc.Status == ServiceControllerStatus.Stopped)
                    {
                        sc.Start();
                        sc.WaitForStatus(ServiceControllerStatus.Running);
                    }
                    writeLog.WriteLogFile("Info", "ServiceStop", "サービス開始 End");
                }
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "ServiceStart", "サービス開始異常発生" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Releases the wrapper in the same order as OnError, but leaves the field set, and then
        /// closes the database connection.
        /// </summary>
        protected override void OnStop()
        {

            try
            {
                if (psalarm != null)
                {
                    psalarm.SetCallbackAlarm(null);
                    psalarm.SetCallbackError(null);
                    psalarm.Close();
                    psalarm.Dispose();
                }
                // Reading ReadOnlyDbAccess creates or reopens the connection when needed, so this
                // check passes whenever the getter succeeds.
                if (ReadOnlyDbAccess != null)
                    ReadOnlyDbAccess.innerDBClose();
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "OnStop失敗：", ex.Message + ex.StackTrace);
            }
            writeLog.WriteLogFile("Info", "OnStop", "独自通知受信サービス終了******************");
        }

        /// <summary>
        /// Runs on the wrapper's callback. It resets errCount, queues the real work on a new task
        /// and returns. The locals below belong to each call and are captured by that task, so
        /// concurrent alarms do not share them. The local port hides the port field and holds the
        /// device's HTTP port.
        /// </summary>
        private void OnAlarm(string timeDate, string ipaddr, int channel, int alarmType, string messageID, string messageText, string information)
        {
            errCount = 0;
            bool thumbnail = true;
            string imgPath = string.Empty;
            string message = string.Empty;
            string deviceName = string.Empty;
            string fileName = string.Empty;
            string deviceType = string.Empty;
            string ssl = string.Empty;
            string host = string.Empty;
            string port = string.Empty;
            string user = string.Empty;
            string passWord = string.Empty;
            int camChanncel = channel;
            string type = "Information";

            try
            {

                // Every Info key read through the indexer (MAC, CAMNO, ALMTYPE, EXTEND, CATEGORY,
                // TZONE, TZONEHOUR, TZONEMIN, SUMMERTIME) must be present in the information text.
                // A missing key throws inside the task, not inside OnAlarm's catch.
                tasks.Add(taskfactory.StartNew(() =>
                {
                    writeLog.WriteLogFile("Info", "\tアラーム発生処理", "**************[Start]*************");
                    Dictionary<string, string> Info = GetInfo(information);
                    var logMsg = new StringBuilder();
                    logMsg.Append("[" + timeDate + "]\t");
                    // Masks the address except its last dot-separated part. An address ending in
                    // .15 is logged as *****15, and one without a dot is logged as *****.
                    int lastIndex = ipaddr.LastIndexOf(".");
                    string strIpaddr = "*****";
                    if (lastIndex != -1)
                    {
                        string dipaddr = ipaddr.Substring(lastIndex + 1);
                        strIpaddr = strIpaddr + dipaddr;
                    }
                    logMsg.Append("[" + strIpaddr + "]\t");
                    logMsg.Append("[" + channel.ToString() + "]\t");
                    logMsg.Append("[" + alarmType.ToString() + "]\t");
                    logMsg.Append("[" + messageID + "]\t");
                    logMsg.Append("[" + messageText + "]\n");
                    writeLog.WriteLogFile("Info", "発信元情報：", logMsg.ToString());
                    writeLog.WriteLogFile("Debug", "発信元情報：", information);
                    string mac = Info["MAC"];
                    // The notification's name field is the sender's IP address, not a name from
                    // the database.
                    deviceName = ipaddr;
                    try
                    {
                        // A null result means the MAC is unknown. No snapshot is then attempted,
                        // and deviceType stays empty, which also skips the recorder lookup.
                        MachinesModel devices = sqHelp.GeviceTypeInfo(mac);
                        if (devices == null)
                        {
                            thumbnail = false;
                            writeLog.WriteLogFile("Info", "MachinesModel", "機器情報なし");
                        }
                        else
                        {
                            ssl = devices.ssl;
                            host = devices.host;
                            port = devices.port;
                            user = devices.user;
                            passWord = devices.passWord;
                            deviceType = devices.deviceType;
                        }
                    }
                    catch (Exception ex)
                    {
                        writeLog.WriteLogFile("Error", "機器情報取得異常発生", ex.Message);
                        thumbnail = false;
                        // Replacing the shared connection and helper lets later queries, in this
                        // task and in other tasks, use a fresh connection.
                        ReadOnlyDbAccess = new DBAccess(Path.Combine(AppDataPath, DBFileName), DBPassWord);
                        sqHelp = new SqlHelp(ReadOnlyDbAccess, writeLog);
                    }
                    // CAMNO is hex, so "0A" gives channel 10. This overwrites the captured channel
                    // parameter, while camChanncel keeps the value the callback passed.
                    channel = int.Parse(Info["CAMNO"], System.Globalization.NumberStyles.HexNumber);
                    //アラーム通知が受信したデバイスタイプ=レコーダの場合
                    if (!string.IsNullOrEmpty(deviceType) && !Camera.Equals(deviceType))
                    {
                        // For a recorder, the camera behind this channel supplies host, port,
                        // credentials and the SSL flag, overwriting the values read for the
                        // recorder.
                        sqHelp.GetCameraByCh(mac, channel, ref host, ref port, ref user, ref passWord, ref ssl);
                        writeLog.WriteLogFile("Info", "アラーム発生", "レコーダの場合");
                        writeLog.WriteLogFile("Debug", "アラーム発生[レコーダの場合]：", "channel:" + channel.ToString());
                    }
                    //アラーム通知がアラーム発生発信状態
                    byte almType = Convert.ToByte(Info["ALMTYPE"], 16);
                    // ALMTYPE is hex as well. Its top three bits select the event class in
                    // IproNotificationID: "A3" is 163, and 163 >> 5 is 5.
                    bool isSnapShotNotificationID = IproNotificationID(almType);
                    //スナップショットの取得したかどうかのフラグ
                    string imageIpAddress = String.Empty;
                    string imagePort = String.Empty;
                    bool isSnapShotPermission = false;
                    try
                    {
                        // Returns whether thumbnails are enabled and fills in the address and port
                        // the thumbnail URL will use. On an exception the flag stays false and the
                        // connection is rebuilt.
                        isSnapShotPermission = sqHelp.GetThumbnailUsed(ref imageIpAddress, ref imagePort);
                    }
                    catch (Exception ex)
                    {
                        writeLog.WriteLogFile("Error", "GetThumbnailUsed[サムネイル設定フラグの取得異常発生]", ex.Message);
                        ReadOnlyDbAccess = new DBAccess(Path.Combine(AppDataPath, DBFileName), DBPassWord);
                        sqHelp = new SqlHelp(ReadOnlyDbAccess, writeLog);
                    }
                    // Only alarm-class events get the ALARM message and the Alarm type. Other
                    // events keep the type Information and an empty message unless EXTEND replaces
                    // the message.
                    if (isSnapShotNotificationID)
                    {
                        //通知アラーム
                        message = "ALARM";
                        type = "Alarm";
                        if (isSnapShotPermission && thumbnail)
                        {
                            // Mobile devices load the thumbnail from this HTTPS base plus the
                            // relative file name that ByteArrayToImage returns.
                            imgPath = "https://" + imageIpAddress + ":" + imagePort + "/MobileNotification/thumbnail/";
                            string protocol = string.Empty;
                            // Only an ssl value of "0" selects http; any other value, including an
                            // empty one, selects https.
                            if ("0".Equals(ssl))
                                protocol = "http";
                            else
                                protocol = "https";
                            string dpath = $"{protocol}://{host}:{port}";
                            // Cameras get the hex-parsed channel plus a TEMP value of Unix
                            // seconds, which changes every second. Recorders are asked with the
                            // channel the callback passed.
                            if ("0".Equals(deviceType))
                            {
                                TimeSpan t = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                                String ts = Convert.ToInt64(t.TotalSeconds).ToString();
                                dpath = dpath + "/cgi-bin/camera?resolution=320&ch=" + channel.ToString() + "&TEMP=" + ts;
                            }
                            else
                                dpath = dpath + "/cgi-bin/camera?resolution=320&ch=" + camChanncel.ToString();

                            try
                            {
                                // These ServicePointManager settings apply to the whole process
                                // and are set again on every snapshot. The handler below gets the
                                // same certificate callback.
                                ServicePointManager.ServerCertificateValidationCallback = RemoteCertificateValidationCallback;
                                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                                ServicePointManager.DefaultConnectionLimit = 1000;
                                WebRequest.GetSystemWebProxy();
                                HttpClient httpClient = new HttpClient(new HttpClientHandler() { Credentials = new NetworkCredential(user, passWord), ServerCertificateCustomValidationCallback = RemoteCertificateValidationCallback });
                                writeLog.WriteLogFile("Debug", "HttpRequestUrl", dpath);
                                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, dpath);
                                // .Result blocks this task's thread until the device answers.
                                var response = httpClient.SendAsync(request).Result;
                                HttpStatusCode st = response.StatusCode;
                                writeLog.WriteLogFile("Info", "HttpStatusCode", st.ToString());
                                if (st == HttpStatusCode.OK)
                                {
                                    var buffer = response.Content.ReadAsByteArrayAsync().Result;
                                    // A snapshot counts as obtained only if the image was decoded
                                    // and saved. An empty file name turns isSnapShotPermission
                                    // off, which moves every recipient to the notification-only
                                    // list.
                                    fileName = ByteArrayToImage(buffer, timeDate, Info["MAC"], channel);
                                    isSnapShotPermission = !string.IsNullOrEmpty(fileName);
                                }
                                else
                                {
                                    writeLog.WriteLogFile("Error", "スナップショットを取得失敗：", response.RequestMessage.ToString());
                                    isSnapShotPermission = false;
                                }
                            }
                            catch (Exception ex)
                            {
                                writeLog.WriteLogFile("Error", "スナップショットを取得失敗：", ex.Message + ex.StackTrace);
                                isSnapShotPermission = false;
                            }
                        }
                    }
                    //エクストラの場合
                    if (Info["EXTEND"] != "00")
                    {
                        // Any extended notification replaces the message with the device's text,
                        // even for alarm-class events.
                        message = messageText;
                    }
                    //通知すべき端末を探す
                    List<string> lsNtfRegId = new List<string>();
                    List<string> lsNtfSnoRegId = new List<string>();
                    // The recipient lists depend on the outcome. Without a known device, for a
                    // non-alarm event, or when the snapshot failed, one notification-only list is
                    // read with (false, true). When a snapshot was saved, the notification-only
                    // list is read with (false, false) and a second, thumbnail list with (true,
                    // false).
                    if ((thumbnail && isSnapShotNotificationID) == false)
                    {
                        lsNtfSnoRegId = sqHelp.GetDataListFromDB(false, true);
                        writeLog.WriteLogFile("Info", "通知のみ許可端末の件数(サムネイル Falseの場合)：", "[" + lsNtfSnoRegId.Count.ToString() + "]件");
                    }
                    else
                    {
                        if (!isSnapShotPermission)
                        {
                            lsNtfSnoRegId = sqHelp.GetDataListFromDB(false, true);
                            writeLog.WriteLogFile("Info", "通知のみ許可端末の件数：", "[" + lsNtfSnoRegId.Count.ToString() + "]件");
                        }
                        else
                        {
                            lsNtfSnoRegId = sqHelp.GetDataListFromDB(false, false);
                            writeLog.WriteLogFile("Info", "通知のみ許可端末の件数：", "[" + lsNtfSnoRegId.Count.ToString() + "]件");
                        }
                        if (isSnapShotNotificationID && isSnapShotPermission)
                        {
                            lsNtfRegId = sqHelp.GetDataListFromDB(true, false);
                            writeLog.WriteLogFile("Info", "サムネイル許可端末の件数：", "[" + lsNtfRegId.Count.ToString() + "]件");
                        }
                    }
                    string ch = "";
                    // The channel is sent only when the information text had at least two [SENDER]
                    // lines, or for an extended notification of category 02 or 03; otherwise ch is
                    // empty.
                    if (int.Parse(Info["[SENDER]"]) >= 2 || (Info["EXTEND"] != "00" && (Info["CATEGORY"] == "02" || Info["CATEGORY"] == "03")))
                    {
                        ch = channel.ToString();
                    }
                    if (lsNtfSnoRegId.Count > 0)
                    {
                        // A TZONE of "00" means a minus offset. With TZONE 01, TZONEHOUR 09 and
                        // TZONEMIN 00 the field is GMT+09：00, using the full-width colon the code
                        // writes. Any SUMMERTIME other than "00" gives "in".
                        var dmsg = new Dictionary<string, string>()
                        {
                            ["tool-id"] = toolId,
                            ["type"] = type,
                            ["mac"] = Info["MAC"],
                            ["ch"] = ch,
                            ["datetime"] = timeDate,
                            ["timezone"] = "GMT" + (Info["TZONE"] == "00" ? "-" : "+") + Info["TZONEHOUR"] + "：" + Info["TZONEMIN"],
                            ["summertime"] = Info["SUMMERTIME"] != "00" ? "in" : "out",
                            ["message"] = message,
                            ["name"] = deviceName
                        };

                        // Log copy of the payload in which tool-id, mac and name are replaced by
                        // ***** whenever they are non-empty.
                        var logMsg2 = new Dictionary<string, string>()
                        {
                            ["tool-id"] = string.IsNullOrEmpty(toolId) ? "" : "*****",
                            ["type"] = type,
                            ["mac"] = string.IsNullOrEmpty(Info["MAC"]) ? "" : "*****",
                            ["ch"] = ch,
                            ["datetime"] = timeDate,
                            ["timezone"] = "GMT" + (Info["TZONE"] == "00" ? "-" : "+") + Info["TZONEHOUR"] + "：" + Info["TZONEMIN"],
                            ["summertime"] = Info["SUMMERTIME"] != "00" ? "in" : "out",
                            ["message"] = message,
                            ["name"] = string.IsNullOrEmpty(deviceName) ? "" : "*****"
                        };
                        writeLog.WriteLogFile("Info", "通知のみ許可端末のデータメッセージ：", sqHelp.EntiyToJson(logMsg2));
                        // Devices in the notification-only list get the payload without a
                        // thumbnail field.
                        FcmHelp.SendNotifyFCMMessage(fcmFliePath, true, lsNtfSnoRegId, string.Empty, dmsg, writeLog);
                    }
                    if (lsNtfRegId.Count > 0)
                    {
                        // Same payload plus thumbnail, which is the HTTPS base joined with the
                        // saved relative file name.
                        var dmsg = new Dictionary<string, string>()
                        {
                            ["tool-id"] = toolId,
                            ["type"] = type,
                            ["mac"] = Info["MAC"],
                            ["ch"] = ch,
                            ["datetime"] = timeDate,
                            ["timezone"] = "GMT" + (Info["TZONE"] == "00" ? "-" : "+") + Info["TZONEHOUR"] + "：" + Info["TZONEMIN"],
                            ["summertime"] = Info["SUMMERTIME"] != "00" ? "in" : "out",
                            ["message"] = message,
                            ["name"] = deviceName,
                            ["thumbnail"] = imgPath + fileName
                        };

                        var logMsg2 = new Dictionary<string, string>()
                        {
                            ["tool-id"] = string.IsNullOrEmpty(toolId) ? "" : "*****",
                            ["type"] = type,
                            ["mac"] = string.IsNullOrEmpty(Info["MAC"]) ? "" : "*****",
                            ["ch"] = ch,
                            ["datetime"] = timeDate,
                            ["timezone"] = "GMT" + (Info["TZONE"] == "00" ? "-" : "+") + Info["TZONEHOUR"] + "：" + Info["TZONEMIN"],
                            ["summertime"] = Info["SUMMERTIME"] != "00" ? "in" : "out",
                            ["message"] = message,
                            ["name"] = string.IsNullOrEmpty(deviceName) ? "" : "*****",
                            ["thumbnail"] = string.IsNullOrEmpty(imgPath + fileName) ? "" : "*****"
                        };

                        writeLog.WriteLogFile("Info", "サムネイル許可端末のデータメッセージ：", sqHelp.EntiyToJson(logMsg2));
                        FcmHelp.SendThumbnailFCMMessage(fcmFliePath, true, lsNtfRegId, string.Empty, dmsg, writeLog);
                    }

                }));

                // Throttle. At 1000 tracked tasks, it waits for any one to end and then keeps only
                // tasks whose status is Running. Tasks still waiting to run are dropped from
                // tracking but are not cancelled.
                if (tasks.Count >= maxDegreppOfParallelism)
                {
                    Task.WaitAny(tasks.ToArray());
                    tasks = tasks.Where(t => t.Status == TaskStatus.Running).ToList();
                }
            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "OnAlarm", ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// TLS check used for snapshot requests. Both option flags are read from MNT_Option.xml on
        /// every call and default to true. With CertificateValid false, every certificate is
        /// accepted. Otherwise the check fails on an untrusted chain, a name mismatch or a missing
        /// certificate, and also on a date outside the validity period when CertificateValidTime is
        /// true.
        /// </summary>
        private bool RemoteCertificateValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool bResult = false;
            bool validationResult = true;
            bool CertValid = GetXMLValueByKey("CertificateValid");
            bResult = GetXMLValueByKey("CertificateValidTime");
            if (!CertValid)
                return true;
            string strRemoteHost = (sender as HttpWebRequest)?.Address.Authority;
            CertValidationData certInfo = new CertValidationData();
            certInfo.SetServerData(certificate);
            certInfo.SetRootData(chain);
            //信頼された証明機関チェック
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) == SslPolicyErrors.RemoteCertificateChainErrors)
            {
                // Chain errors are forgiven when no status carries any flag except NotTimeValid;
                // an empty status array counts as untrusted. So when CertificateValidTime is
                // false, an expired but otherwise trusted certificate passes.
                bool bOnlyTimeValidError = chain.ChainStatus.Length > 0;
                foreach (X509ChainStatus chainStatus in chain.ChainStatus)
                {
                    // Clearing NotTimeValid from the flags leaves NoError only when expiry was the
                    // sole problem.
                    if ((chainStatus.Status & ~X509ChainStatusFlags.NotTimeValid) != X509ChainStatusFlags.NoError)
                    {
                        bOnlyTimeValidError = false;
                    }
                }
                if (bOnlyTimeValidError == false)
                {
                    certInfo.bTrustedChain = false;
                    validationResult = false;
                }
                else
                {
                    certInfo.bTrustedChain = true;
                }
            }
            else
            {
                certInfo.bTrustedChain = true;
            }
            //ホスト名チェック
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == SslPolicyErrors.RemoteCertificateNameMismatch)
            {
                writeLog.WriteLogFile("Error", "証明書チェック", "証明書のホスト名が一致しません。");
                validationResult = false;
            }
            //証明書が破棄されていないか検証チェック
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateNotAvailable) == SslPolicyErrors.RemoteCertificateNotAvailable)
            {
                // A missing certificate sets bNotRevoded to false and fails the check.
                certInfo.bNotRevoded = false;
                validationResult = false;
            }
            else
            {
                certInfo.bNotRevoded = true;
            }
            //証明書有効期限チェックするかチェックする
            if (bResult)
            {
                if (!ValidationServerCertificate(certificate, chain))
                {
                    certInfo.bValidTime = false;
                    validationResult = false;
                }
                else
                {
                    certInfo.bValidTime = true;
                }
            }
            else
            {
                certInfo.bValidTime = true;
            }
            // 理由コードを設定
            if (certInfo.bNotRevoded == false)
            {
                //無効の証明書が見付かった
                certInfo.Result = 28057;
                // Reason codes are chosen in priority order: missing certificate first, then
                // untrusted chain, then validity time. Only the first matching case is logged
                // here; a name mismatch was already logged above.
                writeLog.WriteLogFile("Error", "証明書チェック", "証明書の検証結果が不正です");
            }
            else if (certInfo.bTrustedChain == false)
            {
                // ChainStatusが、空でない配列を返しました。
                certInfo.Result = 28057;
                writeLog.WriteLogFile("Error", "証明書チェック", "ChainStatusが、空でない配列を返しました。");
            }
            else if (certInfo.bValidTime == false)
            {
                // 証明書の有効期限が有効範囲ではない場合
                certInfo.Result = 28058;
                writeLog.WriteLogFile("Error", "証明書チェック", "証明書の有効期限外です。");
            }
            else
            {
                certInfo.Result = 0;
                writeLog.WriteLogFile("Info", "証明書チェック", "サーバー証明書の検証に成功しました。");
            }
            // The return value alone decides whether the handshake is accepted.
            return validationResult;
        }

        /// <summary>
        /// Parses the certificate's effective and expiration date strings and fails when the
        /// chain's VerificationTime falls outside them. A string that does not parse leaves its
        /// date at DateTime.MinValue and also sets the result to false.
        /// </summary>
        private static bool ValidationServerCertificate(X509Certificate certificate, X509Chain chain)
        {
            bool bResult = true;
            DateTime dtEffecDate;
            DateTime dtExpireDate;
            DateTime dtNvalidCertBeforeDate = chain.ChainPolicy.VerificationTime;
            // 有効期限チェック
            if (!DateTime.TryParse(certificate.GetEffectiveDateString(), out dtEffecDate))
            {
                bResult = false;
            }
            if (!DateTime.TryParse(certificate.GetExpirationDateString(), out dtExpireDate))
            {
                bResult = false;
            }
            // Both ends are inclusive: a verification time equal to the expiry still passes.
            if ((dtNvalidCertBeforeDate < dtEffecDate) || (dtNvalidCertBeforeDate > dtExpireDate))
            {
                bResult = false;
            }
            return bResult;
        }

        /// <summary>
        /// Turns the newline-separated information text into a dictionary. For lines with '=', only
        /// the part between the first and second '=' is kept, so A=B=C stores B. Values are
        /// trimmed, which drops a trailing carriage return, but keys are not. A repeated key keeps
        /// its last value. Lines without '=' that contain [SENDER] are counted, and the count is
        /// stored under the key [SENDER], giving "0" when there are none.
        /// </summary>
        private Dictionary<string, string> GetInfo(string information)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            int count = 0;
            foreach (string one in information.Split('\n'))
            {
                if (one.Contains("="))
                {
                    string[] kv = one.Split('=');
                    if (!dic.ContainsKey(kv[0]))
                        dic.Add(kv[0], kv[1].Trim());
                    else
                        dic[kv[0]] = kv[1].Trim();
                }
                else if (one.Contains("[SENDER]"))
                {
                    count++;
                }
            }
            dic.Add("[SENDER]", count.ToString());
            return dic;
        }

        /// <summary>
        /// Decodes the snapshot bytes, saves them as a JPEG under the fixed thumbnail folder, and
        /// returns the path relative to that folder ending in .jpeg, or an empty string if any step
        /// throws. For an alarm at 09:05:07 on channel 3, the path is the yyyy_MM_dd folder, then
        /// the MAC folder, then a file named yyyyMMdd_090507_3.jpeg.
        /// </summary>
        private string ByteArrayToImage(byte[] Bytes, string strDate, string mac, int channel)
        {
            MemoryStream ms = null;
            string filePath = string.Empty;
            try
            {
                ms = new MemoryStream(Bytes);
                Bitmap picture = new Bitmap(ms);
                string path = @"C:\MobileNotification\thumbnail\".Replace('\\', Path.DirectorySeparatorChar);
                // strDate must parse with Convert.ToDateTime under the current culture; otherwise
                // the catch returns an empty string.
                filePath = Convert.ToDateTime(strDate).ToString("yyyy_MM_dd") + "/" + mac + "/" + Convert.ToDateTime(strDate).ToString("yyyyMMdd") + "_" + Convert.ToDateTime(strDate).ToString("HHmmss") + "_" + channel.ToString();
                string fileName = path + filePath + ".jpeg";
                int count = 1;
                // On a clash, the name gains _(1), _(2) and so on before .jpeg until a free name
                // is found, so an existing _090507_3.jpeg leads to _090507_3_(1).jpeg.
                while (System.IO.File.Exists(fileName))
                {
                    fileName = string.Format("{0}({1}){2}", path + filePath + "_", count, ".jpeg");
                    count += 1;
                    writeLog.WriteLogFile("Debug", "ByteArrayToImageスナップショットの取得", "------------------重複Count：" + count.ToString() + ":ファイル名:" + fileName);
                }
                if (!System.IO.File.Exists(fileName))
                {
                    System.IO.DirectoryInfo dirInfo = System.IO.Directory.GetParent(fileName);
                    if (!System.IO.Directory.Exists(dirInfo.FullName))
                        System.IO.Directory.CreateDirectory(dirInfo.FullName);
                }
                // Images wider than 320 pixels are scaled to a width of 320, keeping the aspect
                // ratio with integer division: 640x480 becomes 320x240, and 1920x1081 becomes
                // 320x180. Narrower images are saved at their own size.
                if (picture.Size.Width > BITMAP_RESOLUTION_MAX_WIDTH)
                {
                    Bitmap outBitmap = new Bitmap(BITMAP_RESOLUTION_MAX_WIDTH, (BITMAP_RESOLUTION_MAX_WIDTH * picture.Size.Height) / picture.Size.Width, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    using (Graphics g = Graphics.FromImage(outBitmap))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.DrawImage(
                            picture,
                            new Rectangle(0, 0, outBitmap.Width, outBitmap.Height),
                            0, 0,
                            picture.Width, picture.Height,
                            GraphicsUnit.Pixel);
                        g.Dispose();
                        // ファイル形式を指定してイメージを保存する
                        outBitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
                else
                {
                    // ファイル形式を指定してイメージを保存する
                    picture.Save(fileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                writeLog.WriteLogFile("Debug", "ByteArrayToImageスナップショットの取得", "ファイル名：" + fileName);
                // Strips the base folder and the .jpeg extension, keeping any _(n) suffix; the
                // return statement adds .jpeg back.
                filePath = fileName.Substring(path.Length, fileName.Length - path.Length - ".jpeg".Length);

            }
            catch (Exception ex)
            {
                writeLog.WriteLogFile("Error", "ByteArrayToImageスナップショットの取得異常発生", ex.Message);
                filePath = string.Empty;
            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
            }
            writeLog.WriteLogFile("Info", "ByteArrayToImageスナップショットの取得結果：", !string.IsNullOrEmpty(filePath) ? "*****" : "");
            return string.IsNullOrEmpty(filePath) ? string.Empty : filePath + ".jpeg";
        }

        /// <summary>
        /// Uses only the top three bits of the byte as the event class. EV_WDT_RESET, and any value
        /// that matches no listed T_ID case, return false; every other listed case returns true.
        /// Only a true result makes OnAlarm treat the event as an alarm with a possible snapshot.
        /// </summary>
        public bool IproNotificationID(byte category)
        {
            byte type = (byte)(category >> 5);
            switch (type)
            {
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_WDT_RESET:
                    return false;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_ALARM:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_RCODE:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_FREE:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_EXECUTE:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_RESERVE_1:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_RESERVE_2:
                    return true;
                case (byte)Lorvolin.Bus.ImpCt.ProtocolDefine.T_ID.EV_EXTEND:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads a boolean option from MNT_Option.xml in AppDataPath by matching a child element
        /// name under the root xml_data. A null or empty key, an absent element, or any error while
        /// loading or searching gives true. The found text must be something Convert.ToBoolean
        /// accepts, such as true or False, because that conversion runs outside the try.
        /// </summary>
        public bool GetXMLValueByKey(string key)
        {
            string value = "true";
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    string path = AppDataPath + "MNT_Option.xml";
                    XmlDocument doc = new XmlDocument();
                    // With no resolver, external entities and DTD references are not fetched while
                    // the file loads.
                    doc.XmlResolver = null;
                    doc.Load(path);
                    foreach (XmlElement el in doc.SelectSingleNode("xml_data").ChildNodes)
                    {
                        if (el.Name.Equals(key))
                        {
                            value = el.InnerText;
                            break;
                        }
                    }
                }

            }
            catch
            {
                return true;
            }
            return Convert.ToBoolean(value);
        }
        /// <summary>
        /// Reads an appSettings value from MobileNotification.exe.Config in the application base
        /// folder rather than from this service's own config file. A missing file or key yields an
        /// empty string.
        /// </summary>
        private string GetPath(string key)
        {
            string paths = string.Empty;
            try
            {
                // Map the new configuration file.
                ExeConfigurationFileMap map = new ExeConfigurationFileMap();
                map.ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "MobileNotification.exe.Config");

                // Get the mapped configuration file
                System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
                paths = config.AppSettings.Settings[key].Value;
            }
            catch (Exception)
            {
            }
            return paths;
        }

        /// <summary>
        /// Disposes the component container when disposing, and runs base.Dispose in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the ServiceName that serviceNm repeats for ServiceStop.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.ServiceName = "MobileNotificationRecv";
        }
    }
}
