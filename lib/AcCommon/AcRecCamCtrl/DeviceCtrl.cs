using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.AcRecCamCtrl
{
    /// <summary>
    /// 機器アクセス制御クラス
    /// <para>
    /// The thread workers (Thread*) talk to one camera/recorder each over its HTTP CGI
    /// (http or https by TargetDeviceInfo.Https, port HttpPort, the device's UserName/Password as
    /// NetworkCredential: Basic or Digest as the device asks). Each sets devInfo.Result and devInfo.DeviceState
    /// and calls the callback when it starts and when it ends.
    /// </para>
    /// <para>
    /// Result code (MakeDllRetCode): the class (an HTTP status or an internal class such as 18001) in the upper
    /// 16 bits, the detail in the lower 16 bits: result = (class &lt;&lt; 16) | (detail &amp; 0xFFFF).
    /// So class = result &gt;&gt; 16 and detail = result &amp; 0xFFFF; a detail must be below 65536.
    /// </para>
    /// <para>
    /// CGIs used (device side; the key=value texts are one "KEY=VALUE" a line):
    /// /cgi-bin/getinfo?FILE=1 (MAC, PRODUCT_NAME or NAME, VERSION, SERIAL_NO, FIRM_UPLOAD 1|2, FREE_SPACE),
    /// /cgi-bin/setdata (the settings text, kept as it is), /cgi-bin/userauth_configuration (USERAUTH=1 on, 0 off),
    /// /cgi-bin/camera?resolution=320&amp;ch=n (JPEG). Every request carries TEMP=&lt;unix seconds&gt; against caches.
    /// </para>
    /// </summary>
    public static class DeviceCtrl
    {
        #region 定義

        /// <summary>
        /// 状態変化通知 (worker threads call it)
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        public delegate void DelegateCallbackChangedExecuteState(TargetDeviceInfo devInfo);

        /// <summary>
        /// 送信系スレッド引数の位置 (CertificateMng, SendCGIList, SendCameraCGI, SetDataRequest: 12 slots)
        /// </summary>
        public enum MethodParamId
        {
            /// <summary>TargetDeviceInfo</summary>
            DeviceInfo = 0,
            /// <summary>StGetInfo</summary>
            GetInfo = 1,
            /// <summary>DevSettingData</summary>
            CamData = 2,
            /// <summary>bool: Ping確認をするか</summary>
            CheckPing = 3,
            /// <summary>DelegateCallbackChangedExecuteState</summary>
            Callback = 4,
            /// <summary>CancellationTokenSource</summary>
            CancelTokenSrc = 5,
            /// <summary>string: 保存先フォルダ</summary>
            SavePath = 6,
            /// <summary>int: HTTPメソッド (0：GET、1：POST)</summary>
            HttpMethods = 7,
            /// <summary>int: 応答を保存するか (1：保存)</summary>
            IsSaveResp = 8,
            /// <summary>SetdataConversion</summary>
            SetdataConversion = 9,
            /// <summary>CgiCreate</summary>
            CgiCreate = 10,
        }

        /// <summary>
        /// ユーザー認証系スレッド引数の位置 (UserAuthConfigModel, IPRangeSearchModel: 4 slots)
        /// </summary>
        private enum UserAuthParamId
        {
            DeviceInfo = 0,
            Callback = 1,
            CancelTokenSrc = 2,
            CamData = 3,
        }

        /// <summary>
        /// ログ・サムネイル取得スレッド引数の位置 (ThumbnailModel: 10 slots)
        /// </summary>
        private enum LogDownloadParamId
        {
            DeviceInfo = 0,
            SavePath = 1,
            CamData = 2,
            Callback = 3,
            CheckPing = 4,
            LogOnly = 5,
            SaveServerLog = 6,
            GetThumbnail = 7,
            Reserved = 8,
            CancelTokenSrc = 9,
        }

        /// <summary>
        /// 機器検出データ種別. Value chosen here.
        /// </summary>
        public enum eDataType
        {
            /// <summary>検出エラー</summary>
            DEV_TYPE_DETECT_ERROR = 1,
        }

        /// <summary>
        /// IPフィルタ有効設定. Value chosen here.
        /// </summary>
        public enum eDEV_IPFILT_ENABLE
        {
            /// <summary>無効</summary>
            OFF = 0,
        }

        /// <summary>
        /// 仕向け. Values chosen here (1:J, 2:欧州(P) as MakeExtAppComboList's dest; G after eDirectory.OTHER's 3).
        /// </summary>
        public enum Destination
        {
            /// <summary>業務機</summary>
            J = 1,
            /// <summary>民生機 (欧州)</summary>
            P = 2,
            /// <summary>GOLDEN</summary>
            G = 4,
        }

        /// <summary>
        /// 仕向け (その他). Value chosen here: 3 as MakeExtAppComboList's dest "3:その他".
        /// </summary>
        public enum eDirectory
        {
            /// <summary>その他</summary>
            OTHER = 3,
        }

        /// <summary>
        /// 言語. Values as MakeExtAppComboList's lang (1 JP, 2 EN and 9 CH are ExtensionAppCtrl.LanguageType's).
        /// </summary>
        public enum eLanguage
        {
            /// <summary>イタリア語</summary>
            IT = 3,
            /// <summary>フランス語</summary>
            FR = 4,
            /// <summary>ドイツ語</summary>
            DE = 5,
            /// <summary>スペイン語</summary>
            ES = 6,
            /// <summary>ロシア語</summary>
            RU = 7,
            /// <summary>ポルトガル語</summary>
            PR = 8,
        }

        /// <summary>
        /// getinfo 取得結果 (send layout slot 1)
        /// </summary>
        public class StGetInfo
        {
            /// <summary>機種名</summary>
            public string name = string.Empty;
            /// <summary>MACアドレス (as the device writes it)</summary>
            public string mac = string.Empty;
            /// <summary>バージョン</summary>
            public string ver = string.Empty;
            /// <summary>シリアル番号</summary>
            public string serialNo = string.Empty;
        }

        /// <summary>
        /// セグメント外 getinfo 取得結果
        /// </summary>
        public class StGetInfoOutSeg : StGetInfo
        {
            /// <summary>アクセス禁止 (HTTP 403)</summary>
            public bool forbidden;
            /// <summary>認証失敗 (HTTP 401)</summary>
            public bool unauth;
        }

        /// <summary>結果クラス：成功 (HTTP 200)</summary>
        internal const int ERR_CLASS_OK = 200;

        /// <summary>結果クラス・詳細：応答なし (device not found / timeout)</summary>
        internal const int ERR_CLASS_NO_RESPONSE = 404;
        internal const int ERR_DETAIL_NO_RESPONSE = 404;

        /// <summary>結果クラス・詳細：キャンセル</summary>
        internal const int ERR_CLASS_CANCELED = 18001;
        internal const int ERR_DETAIL_CANCELED = 18001;

        /// <summary>詳細：エラーなし</summary>
        public const int ERR_DETAIL_NONE = 0;

        /// <summary>詳細：処理実行中</summary>
        private const int ERR_DETAIL_RUNNING = 28027;

        /// <summary>詳細：認証失敗 (with class 200: the device answered, the credentials were refused)</summary>
        private const int ERR_DETAIL_AUTH_FAILED = 28004;

        /// <summary>詳細：ユーザー認証設定が存在しない (ユーザー認証が有効でない場合を含む)</summary>
        private const int ERR_DETAIL_NO_USERAUTH = 28031;

        /// <summary>詳細：処理中の例外 (class 0). Value chosen here, in the internal-failure range 19000.</summary>
        public const int ERR_DETAIL_EXCEPTION = 19001;

        /// <summary>ファームアップロード種別 (FirmUploadTwoStepModelContentCheck): 不明 / 1段階 / 2段階</summary>
        private const int FIRM_UPLOAD_UNKNOWN = 0;
        private const int FIRM_UPLOAD_ONE_STEP = 1;
        private const int FIRM_UPLOAD_TWO_STEP = 2;

        /// <summary>ユーザー認証状態 (DevSettingData.UserAuthState): 1 有効、2 無効・設定なし</summary>
        private const int USER_AUTH_ON = 1;
        private const int USER_AUTH_OFF = 2;

        /// <summary>マルチチャンネル機のサムネイル取得上限</summary>
        private const int THUMBNAIL_MAX_CH = 4;

        /// <summary>HTTPメソッド</summary>
        private const string METHOD_GET = "GET";
        private const string METHOD_POST = "POST";

        /// <summary>既定のHTTPタイムアウト (ms)</summary>
        private const int DEFAULT_TIMEOUT = 10000;

        #endregion

        #region プロパティ

        /// <summary>バージョンアップファイル送信のタイムアウト (ms)</summary>
        public static int TimeoutSendVersionUpFile { get; set; } = 500 * 10 * 120 * 2;

        /// <summary>設定値取得・設定のタイムアウト (ms, 0 以下は既定値)</summary>
        public static int TimeoutGetSetdata { get; set; }

        /// <summary>ネットワーク隔離環境でのインストール設定取得・設定のタイムアウト (ms)</summary>
        public static int TimeoutSetup_verup { get; set; }

        #endregion

        #region 結果コード

        /// <summary>
        /// 結果コード作成
        /// </summary>
        /// <param name="httpStatus">結果クラス (HTTPステータス、内部クラス)</param>
        /// <param name="detail">詳細 (0..65535)</param>
        /// <returns>TargetDeviceInfo.Result</returns>
        public static int MakeDllRetCode(int httpStatus, int detail)
        {
            return (httpStatus << 16) | (detail & 0xFFFF);
        }

        /// <summary>
        /// 結果コードが成功かどうか (the class is 200: the device answered the exchange)
        /// </summary>
        /// <param name="result">TargetDeviceInfo.Result</param>
        /// <returns>true:成功</returns>
        public static bool IsSuccess(int result)
        {
            return (result >> 16) == ERR_CLASS_OK;
        }

        /// <summary>
        /// 応答が 200 以外なら失敗の結果コードを設定 (MakeFailedRetCode)
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="status">HTTPステータス (0 以下: 応答なし)</param>
        /// <returns>true: 失敗 (devInfo.Result set)</returns>
        public static bool SetResultIfFailed(TargetDeviceInfo devInfo, int status)
        {
            if (status == (int)HttpStatusCode.OK)
            {
                return false;
            }
            devInfo.Result = MakeFailedRetCode(status);
            return true;
        }

        /// <summary>
        /// 失敗した要求の結果コード: the status as class and detail; 404 / 404 (応答なし) when there was no answer
        /// (status 0 or below).
        /// </summary>
        private static int MakeFailedRetCode(int status)
        {
            int resultClass = status > 0 ? status : ERR_CLASS_NO_RESPONSE;
            return MakeDllRetCode(resultClass, resultClass);
        }

        #endregion

        #region 機器情報

        /// <summary>
        /// セグメント外機器の getinfo 取得 (HTTP, with each device's credentials)
        /// </summary>
        /// <param name="devInfos">対象機器</param>
        /// <param name="getInfos">結果 (same order; null where the device gave no answer or another error)</param>
        public static void GetInfoOutSeg(TargetDeviceInfo[] devInfos, ref StGetInfoOutSeg[] getInfos)
        {
            getInfos = new StGetInfoOutSeg[devInfos.Length];
            for (int i = 0; i < devInfos.Length; i++)
            {
                byte[] body;
                int status = HttpRequest(devInfos[i], METHOD_GET, "/cgi-bin/getinfo?FILE=1", null, DEFAULT_TIMEOUT, CancellationToken.None, out body);
                switch (status)
                {
                    case (int)HttpStatusCode.OK:
                        Dictionary<string, string> items = Utility.ParseToDictionary(ToText(body), "=");
                        StGetInfoOutSeg info = new StGetInfoOutSeg();
                        info.name = Utility.GetItem(items, "PRODUCT_NAME");
                        if (info.name.Length == 0)
                        {
                            info.name = Utility.GetItem(items, "NAME");
                        }
                        info.mac = Utility.GetItem(items, "MAC");
                        info.ver = Utility.GetItem(items, "VERSION");
                        info.serialNo = Utility.GetItem(items, "SERIAL_NO");
                        getInfos[i] = info;
                        break;
                    case (int)HttpStatusCode.Unauthorized:
                        getInfos[i] = new StGetInfoOutSeg { unauth = true };
                        break;
                    case (int)HttpStatusCode.Forbidden:
                        getInfos[i] = new StGetInfoOutSeg { forbidden = true };
                        break;
                    default:
                        getInfos[i] = null;
                        break;
                }
            }
        }

        /// <summary>
        /// 2段階ファームアップロード機種かどうか (asks the device's getinfo)
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="freeSpace">コンテンツ空き容量 (unchanged when the device does not tell)</param>
        /// <returns>FIRM_UPLOAD_TWO_STEP (2)：2段階、FIRM_UPLOAD_ONE_STEP：1段階、FIRM_UPLOAD_UNKNOWN：不明</returns>
        public static int FirmUploadTwoStepModelContentCheck(TargetDeviceInfo devInfo, ref int freeSpace)
        {
            byte[] body;
            int status = HttpRequest(devInfo, METHOD_GET, "/cgi-bin/getinfo?FILE=1", null, DEFAULT_TIMEOUT, CancellationToken.None, out body);
            if (status != (int)HttpStatusCode.OK)
            {
                return FIRM_UPLOAD_UNKNOWN;
            }
            Dictionary<string, string> items = Utility.ParseToDictionary(ToText(body), "=");
            int value;
            if (int.TryParse(Utility.GetItem(items, "FREE_SPACE"), out value))
            {
                freeSpace = value;
            }
            if (int.TryParse(Utility.GetItem(items, "FIRM_UPLOAD"), out value)
                && (value == FIRM_UPLOAD_ONE_STEP || value == FIRM_UPLOAD_TWO_STEP))
            {
                return value;
            }
            return FIRM_UPLOAD_UNKNOWN;
        }

        /// <summary>
        /// 同じファームウェアを使う機種かどうか (same known model number of a known kind)
        /// </summary>
        /// <param name="kind">機器種別 (ChangeModelNo の種別)</param>
        /// <param name="modelNo1">機種番号1</param>
        /// <param name="modelNo2">機種番号2</param>
        /// <returns>true:同じファームウェア</returns>
        public static bool IsFriendFirmwareType(SystemAdmin.eSaDeviceKinds kind, int modelNo1, int modelNo2)
        {
            return (int)kind != -1 && modelNo1 != -1 && modelNo1 == modelNo2;
        }

        /// <summary>
        /// バージョン文字列をメジャー、マイナーに分ける ("1.23", "V1.23", "1.23.04" → 1, 23)
        /// </summary>
        /// <param name="verStr">バージョン</param>
        /// <param name="major">メジャー</param>
        /// <param name="minor">マイナー</param>
        /// <returns>true:成功 (major and minor are left as they were on failure)</returns>
        public static bool SplitVersion(string verStr, ref int major, ref int minor)
        {
            if (string.IsNullOrWhiteSpace(verStr))
            {
                return false;
            }
            string text = verStr.Trim().TrimStart('V', 'v');
            string[] parts = text.Split('.');
            if (parts.Length < 2)
            {
                return false;
            }
            int tmpMajor;
            int tmpMinor;
            if (!int.TryParse(parts[0], out tmpMajor) || !int.TryParse(LeadingDigits(parts[1]), out tmpMinor))
            {
                return false;
            }
            major = tmpMajor;
            minor = tmpMinor;
            return true;
        }

        #endregion

        #region スレッド処理

        /// <summary>
        /// 設定値 (setdata) 取得: saves the text as SetDataBefore and as a file under the save path;
        /// on success the state is operateCompleted_page2 (MainModel.SetDataConvert takes it from there).
        /// </summary>
        /// <param name="threadParm">送信系スレッド引数 (MethodParamId)</param>
        public static void ThreadSetDataCgiSend(object[] threadParm)
        {
            string savePath = threadParm[(int)MethodParamId.SavePath] as string;
            RunSendWork(threadParm, (devInfo, setData, callback, token) =>
            {
                byte[] body;
                int status = HttpRequest(devInfo, METHOD_GET, "/cgi-bin/setdata", null, GetTimeout(TimeoutGetSetdata), token, out body);
                if (status != (int)HttpStatusCode.OK)
                {
                    EndByStatus(devInfo, callback, status, token);
                    return;
                }

                string text = ToText(body);
                string fileName = MakeFileName(devInfo, "setdata.txt");
                setData.SetDataBefore = text;
                setData.SaveFilePath = savePath;
                setData.SetDataFileName = fileName;
                SaveText(savePath, fileName, text);
                EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NONE, SystemAdmin.eProgressDeviceStates.operateCompleted_page2);
            });
        }

        /// <summary>
        /// CGIリスト送信: sends each line of setData.CGIList (path and query below the device root) with GET, or
        /// with POST (the query as form body); stops at the first failure. With IsSaveResp 1 every response goes
        /// into "&lt;model&gt;_&lt;ip&gt;_response.txt" under the save path.
        /// </summary>
        /// <param name="threadParm">送信系スレッド引数 (MethodParamId)</param>
        public static void ThreadCGIListCgiSend(object[] threadParm)
        {
            string savePath = threadParm[(int)MethodParamId.SavePath] as string;
            bool isPost = ((threadParm[(int)MethodParamId.HttpMethods] as int?) ?? 0) == 1;
            bool isSaveResp = ((threadParm[(int)MethodParamId.IsSaveResp] as int?) ?? 0) == 1;
            RunSendWork(threadParm, (devInfo, setData, callback, token) =>
            {
                StringBuilder responses = new StringBuilder();
                SystemAdmin.eProgressDeviceStates? endState = SendCgiList(setData.CGIList, devInfo, cgi =>
                {
                    byte[] body;
                    int status = SendCgi(devInfo, cgi, isPost, token, out body);
                    responses.Append("> ").Append(cgi).Append("\r\n< ").Append(status).Append("\r\n").Append(ToText(body)).Append("\r\n");
                    return status;
                }, null);
                if (isSaveResp)
                {
                    SaveText(savePath, MakeFileName(devInfo, "response.txt"), responses.ToString());
                }
                EndCgiList(devInfo, callback, endState, token, SystemAdmin.eProgressDeviceStates.DevEnd);
            });
        }

        /// <summary>
        /// IEEE802.1X 設定送信: sends the CGIs that CgiCreate.CreateCgiIEEE802_1x put into devData.CgiSendTable
        /// (each a path and query below the device root), with GET; stops at the first failure.
        /// </summary>
        /// <param name="threadParm">送信系スレッド引数 (MethodParamId)</param>
        public static void ThreadIEEE802CgiSend(object[] threadParm)
        {
            RunSendWork(threadParm, (devInfo, devData, callback, token) =>
            {
                SystemAdmin.eProgressDeviceStates? endState = SendCgiList(devData.CgiSendTable, devInfo, cgi =>
                {
                    byte[] body;
                    return SendCgi(devInfo, cgi, false, token, out body);
                }, null);
                EndCgiList(devInfo, callback, endState, token, SystemAdmin.eProgressDeviceStates.Success);
            });
        }

        /// <summary>
        /// ログ・サムネイル取得: with the thumbnail flag, saves the snapshot as
        /// &lt;save&gt;\&lt;model&gt;_&lt;ip&gt;_v&lt;version&gt;\&lt;model&gt;_&lt;ip&gt;.jpg, or for multi-channel models
        /// &lt;model&gt;_Ch&lt;n&gt;_&lt;ip&gt;.jpg for channel 1 up to 4 (until a channel gives no image).
        /// The log flags (slots 5, 6) are false at every caller and fetch nothing.
        /// </summary>
        /// <param name="threadParm">ログ・サムネイル取得スレッド引数 (LogDownloadParamId)</param>
        public static void ThreadLogDownloadSub(object[] threadParm)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[(int)LogDownloadParamId.DeviceInfo];
            string savePath = threadParm[(int)LogDownloadParamId.SavePath] as string;
            DelegateCallbackChangedExecuteState callback = threadParm[(int)LogDownloadParamId.Callback] as DelegateCallbackChangedExecuteState;
            bool checkPing = (threadParm[(int)LogDownloadParamId.CheckPing] as bool?) ?? false;
            bool getThumbnail = (threadParm[(int)LogDownloadParamId.GetThumbnail] as bool?) ?? false;
            CancellationToken token = GetToken(threadParm[(int)LogDownloadParamId.CancelTokenSrc]);
            RunWork(devInfo, callback, checkPing, token, () =>
            {
                if (getThumbnail)
                {
                    bool isMulti = TargetDeviceInfo.IsModelMultiChannel((SystemAdmin.ModelCamera)devInfo.ModelNo)
                        || devInfo.ModelNo == (int)SystemAdmin.ModelCamera.WV_X6541LNT_1a_2b_99;
                    string ip = devInfo.IpAddress.ToString();
                    // Folder and file names as MainModel.ReadJpegFile builds them.
                    string folder = Path.Combine(savePath ?? string.Empty, $"{devInfo.ModelName}_{ip}_v{devInfo.Version}");
                    int lastCh = isMulti ? THUMBNAIL_MAX_CH : 1;
                    for (int ch = 1; ch <= lastCh; ch++)
                    {
                        byte[] body;
                        int status = HttpRequest(devInfo, METHOD_GET, "/cgi-bin/camera?resolution=320&ch=" + ch, null, DEFAULT_TIMEOUT, token, out body);
                        if (status != (int)HttpStatusCode.OK || body == null || body.Length == 0)
                        {
                            if (ch == 1)
                            {
                                EndByStatus(devInfo, callback, status, token);
                                return;
                            }
                            break;
                        }
                        string fileName = isMulti ? $"{devInfo.ModelName}_Ch{ch}_{ip}.jpg" : $"{devInfo.ModelName}_{ip}.jpg";
                        Directory.CreateDirectory(folder);
                        File.WriteAllBytes(Path.Combine(folder, fileName), body);
                    }
                }
                EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NONE, SystemAdmin.eProgressDeviceStates.DevEnd);
            });
        }

        /// <summary>
        /// ユーザー認証状態の確認 (UserAuthState 3 → 1 or 2): reads the user-auth configuration.
        /// Refused credentials give UserAuthState CA_NOK with an answered result (class 200, detail 28004).
        /// </summary>
        /// <param name="threadParm">ユーザー認証系スレッド引数 (devInfo, callback, cancel, DevSettingData)</param>
        public static void ThreadResolveUserAuthConfiguration(object[] threadParm)
        {
            ReadUserAuthConfiguration(threadParm, false);
        }

        /// <summary>
        /// ユーザー認証設定の取得 (UserAuthState 1): reads the user-auth configuration; user authentication that is
        /// off or missing ends with UserAuthState 2 and detail 28031, on ends with Success.
        /// </summary>
        /// <param name="threadParm">ユーザー認証系スレッド引数 (devInfo, callback, cancel, DevSettingData)</param>
        public static void ThreadUserAuthConfiguration(object[] threadParm)
        {
            ReadUserAuthConfiguration(threadParm, true);
        }

        #endregion

        #region 機器処理の手順

        /// <summary>
        /// 処理開始 (状態: Normal, 結果: 処理実行中 200 / 28027, the callback); with a PingControl, then the ping check.
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="callback">状態変更の通知</param>
        /// <param name="pingCtrl">Pingチェック処理 (null: Pingチェックなし)</param>
        /// <returns>true: 続行, false: Ping失敗 (see CheckPing)</returns>
        public static bool BeginWork(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, PingControl pingCtrl = null)
        {
            devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Normal;
            devInfo.Result = MakeDllRetCode(ERR_CLASS_OK, ERR_DETAIL_RUNNING);
            callback?.Invoke(devInfo);
            return pingCtrl == null || CheckPing(devInfo, pingCtrl);
        }

        /// <summary>
        /// Pingチェック (PingDevices writes its outcome into devInfo.Result)
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="pingCtrl">Pingチェック処理</param>
        /// <returns>true: 応答あり</returns>
        public static bool CheckPing(TargetDeviceInfo devInfo, PingControl pingCtrl)
        {
            pingCtrl.PingDevices(devInfo);
            return IsSuccess(devInfo.Result);
        }

        /// <summary>
        /// CGIのパス ("/" put before a CGI without it)
        /// </summary>
        /// <param name="cgi">CGI ("cgi-bin/..." or "/cgi-bin/...", with or without a query)</param>
        /// <returns>"/cgi-bin/..."</returns>
        public static string MakeCgiPath(string cgi)
        {
            return cgi.StartsWith("/") ? cgi : "/" + cgi;
        }

        /// <summary>
        /// CGIリスト送信: each CGI of the table in turn (trimmed, blank ones left out) through send; stops at the first
        /// that is not answered with OK (devInfo.Result: SetResultIfFailed) or, before a CGI, when isCanceled says so.
        /// </summary>
        /// <param name="table">CGI一覧 (a string, the values of a dictionary or the items of a list)</param>
        /// <param name="devInfo">対象機器</param>
        /// <param name="send">1つのCGI送信 (the CGI as listed → HTTP status, 0 or below: no answer)</param>
        /// <param name="isCanceled">キャンセル確認 (null: none); it sets the device's state when it says true</param>
        /// <returns>null: 全て送信, それ以外: 機器の終了状態 (canceled: the state isCanceled set; refused: Error)</returns>
        public static SystemAdmin.eProgressDeviceStates? SendCgiList(object table, TargetDeviceInfo devInfo, Func<string, int> send, Func<bool> isCanceled)
        {
            foreach (string cgi in ToCgiList(table))
            {
                if (isCanceled != null && isCanceled())
                {
                    return devInfo.DeviceState;
                }
                if (SetResultIfFailed(devInfo, send(cgi)))
                {
                    return SystemAdmin.eProgressDeviceStates.Error;
                }
            }
            return null;
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// ユーザー認証設定の読み出し (both user-auth workers)
        /// </summary>
        /// <param name="threadParm">ユーザー認証系スレッド引数</param>
        /// <param name="offIsError">true: user authentication off ends as an error (28031)</param>
        private static void ReadUserAuthConfiguration(object[] threadParm, bool offIsError)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[(int)UserAuthParamId.DeviceInfo];
            DelegateCallbackChangedExecuteState callback = threadParm[(int)UserAuthParamId.Callback] as DelegateCallbackChangedExecuteState;
            CancellationToken token = GetToken(threadParm[(int)UserAuthParamId.CancelTokenSrc]);
            DevSettingData setData = (DevSettingData)threadParm[(int)UserAuthParamId.CamData];
            RunWork(devInfo, callback, false, token, () =>
            {
                byte[] body;
                int status = HttpRequest(devInfo, METHOD_GET, "/cgi-bin/userauth_configuration", null, DEFAULT_TIMEOUT, token, out body);
                if (status == (int)HttpStatusCode.Unauthorized)
                {
                    setData.UserAuthState = (int)DevSettingData.UserAuthStateID.CA_NOK;
                    EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_AUTH_FAILED, SystemAdmin.eProgressDeviceStates.Error);
                    return;
                }
                if (status != (int)HttpStatusCode.OK)
                {
                    EndByStatus(devInfo, callback, status, token);
                    return;
                }

                Dictionary<string, string> items = Utility.ParseToDictionary(ToText(body), "=");
                if (Utility.GetItem(items, "USERAUTH") == "1")
                {
                    setData.UserAuthState = USER_AUTH_ON;
                    EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NONE, SystemAdmin.eProgressDeviceStates.Success);
                }
                else
                {
                    setData.UserAuthState = USER_AUTH_OFF;
                    if (offIsError)
                    {
                        EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NO_USERAUTH, SystemAdmin.eProgressDeviceStates.Error);
                    }
                    else
                    {
                        EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NONE, SystemAdmin.eProgressDeviceStates.Success);
                    }
                }
            });
        }

        /// <summary>
        /// 送信系スレッドの処理 (MethodParamId: device, setting data, ping, callback, cancel): RunWork with these slots.
        /// </summary>
        /// <param name="threadParm">送信系スレッド引数 (MethodParamId)</param>
        /// <param name="work">開始後の処理 (device, setting data, callback, cancel); it ends the device itself</param>
        private static void RunSendWork(object[] threadParm, Action<TargetDeviceInfo, DevSettingData, DelegateCallbackChangedExecuteState, CancellationToken> work)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[(int)MethodParamId.DeviceInfo];
            DevSettingData setData = (DevSettingData)threadParm[(int)MethodParamId.CamData];
            bool checkPing = (threadParm[(int)MethodParamId.CheckPing] as bool?) ?? false;
            DelegateCallbackChangedExecuteState callback = threadParm[(int)MethodParamId.Callback] as DelegateCallbackChangedExecuteState;
            CancellationToken token = GetToken(threadParm[(int)MethodParamId.CancelTokenSrc]);
            RunWork(devInfo, callback, checkPing, token, () => work(devInfo, setData, callback, token));
        }

        /// <summary>
        /// スレッドの処理: BeginWork, then the work; an exception ends the device by EndByException.
        /// </summary>
        /// <param name="work">開始後の処理 (it ends the device itself)</param>
        private static void RunWork(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, bool checkPing, CancellationToken token, Action work)
        {
            try
            {
                if (!BeginWork(devInfo, callback, checkPing, token))
                {
                    return;
                }
                work();
            }
            catch (Exception ex)
            {
                EndByException(devInfo, callback, ex);
            }
        }

        /// <summary>
        /// スレッドの処理開始: BeginWork; ends the device (false) when cancelled or when the ping fails.
        /// </summary>
        private static bool BeginWork(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, bool checkPing, CancellationToken token)
        {
            BeginWork(devInfo, callback);

            if (token.IsCancellationRequested)
            {
                EndWork(devInfo, callback, ERR_CLASS_CANCELED, ERR_DETAIL_CANCELED, SystemAdmin.eProgressDeviceStates.Error);
                return false;
            }
            if (checkPing && !CheckPing(devInfo, new PingControl()))
            {
                devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
                callback?.Invoke(devInfo);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 処理終了
        /// </summary>
        private static void EndWork(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, int resultClass, int detail, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.Result = MakeDllRetCode(resultClass, detail);
            devInfo.DeviceState = state;
            callback?.Invoke(devInfo);
        }

        /// <summary>
        /// HTTPの失敗による終了: the result of the status (MakeFailedRetCode), see EndByFailure.
        /// </summary>
        private static void EndByStatus(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, int status, CancellationToken token)
        {
            devInfo.Result = MakeFailedRetCode(status);
            EndByFailure(devInfo, callback, token);
        }

        /// <summary>
        /// 失敗による終了: state Error with the failure in devInfo.Result; when cancelled, the cancel code instead.
        /// </summary>
        private static void EndByFailure(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, CancellationToken token)
        {
            if (token.IsCancellationRequested)
            {
                EndWork(devInfo, callback, ERR_CLASS_CANCELED, ERR_DETAIL_CANCELED, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }
            devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
            callback?.Invoke(devInfo);
        }

        /// <summary>
        /// 例外による終了
        /// </summary>
        private static void EndByException(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, Exception ex)
        {
            SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, nameof(DeviceCtrl), devInfo.IpAddress?.ToString() ?? string.Empty, ex.Message);
            EndWork(devInfo, callback, 0, ERR_DETAIL_EXCEPTION, SystemAdmin.eProgressDeviceStates.Error);
        }

        /// <summary>
        /// 1つのCGI送信: GET as it is, or POST with the query as form body.
        /// </summary>
        private static int SendCgi(TargetDeviceInfo devInfo, string cgi, bool isPost, CancellationToken token, out byte[] body)
        {
            string pathAndQuery = MakeCgiPath(cgi);
            if (!isPost)
            {
                return HttpRequest(devInfo, METHOD_GET, pathAndQuery, null, GetTimeout(TimeoutGetSetdata), token, out body);
            }
            int pos = pathAndQuery.IndexOf('?');
            string path = pos < 0 ? pathAndQuery : pathAndQuery.Substring(0, pos);
            string form = pos < 0 ? string.Empty : pathAndQuery.Substring(pos + 1);
            return HttpRequest(devInfo, METHOD_POST, path, form, GetTimeout(TimeoutGetSetdata), token, out body);
        }

        /// <summary>
        /// CGIリスト送信の終了: EndByFailure when the list stopped, else the given state with an OK result.
        /// </summary>
        private static void EndCgiList(TargetDeviceInfo devInfo, DelegateCallbackChangedExecuteState callback, SystemAdmin.eProgressDeviceStates? endState, CancellationToken token, SystemAdmin.eProgressDeviceStates okState)
        {
            if (endState.HasValue)
            {
                EndByFailure(devInfo, callback, token);
                return;
            }
            EndWork(devInfo, callback, ERR_CLASS_OK, ERR_DETAIL_NONE, okState);
        }

        /// <summary>
        /// テキスト保存 (UTF-8) under the save path, made when missing; nothing without a save path.
        /// </summary>
        private static void SaveText(string savePath, string fileName, string text)
        {
            if (!string.IsNullOrEmpty(savePath))
            {
                Directory.CreateDirectory(savePath);
                File.WriteAllText(Path.Combine(savePath, fileName), text, Encoding.UTF8);
            }
        }

        /// <summary>
        /// HTTP要求 (TEMP=&lt;unix seconds&gt; is added to the query)
        /// </summary>
        /// <param name="devInfo">対象機器 (address, port, https, credentials)</param>
        /// <param name="method">METHOD_GET / METHOD_POST</param>
        /// <param name="pathAndQuery">"/cgi-bin/..." with or without a query</param>
        /// <param name="form">POST body (application/x-www-form-urlencoded), null for GET</param>
        /// <param name="timeoutMs">タイムアウト (ms)</param>
        /// <param name="token">キャンセル</param>
        /// <param name="body">応答本文 (null when there was no answer)</param>
        /// <returns>HTTPステータス (0：応答なし、キャンセル)</returns>
        private static int HttpRequest(TargetDeviceInfo devInfo, string method, string pathAndQuery, string form, int timeoutMs, CancellationToken token, out byte[] body)
        {
            body = null;
            string host = devInfo.IpAddress.AddressFamily == AddressFamily.InterNetworkV6 ? "[" + devInfo.IpAddress + "]" : devInfo.IpAddress.ToString();
            long temp = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
            string url = string.Format("{0}://{1}:{2}{3}{4}TEMP={5}", devInfo.Https ? "https" : "http", host, devInfo.HttpPort,
                                       pathAndQuery, pathAndQuery.Contains("?") ? "&" : "?", temp);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            request.Credentials = new NetworkCredential(devInfo.UserName ?? string.Empty, devInfo.Password ?? string.Empty);
            request.Timeout = timeoutMs;
            request.ReadWriteTimeout = timeoutMs;
            // Devices carry their own (mostly self-signed) certificates.
            request.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
            try
            {
                using (token.Register(() => request.Abort()))
                {
                    if (form != null)
                    {
                        byte[] content = Encoding.UTF8.GetBytes(form);
                        request.ContentType = "application/x-www-form-urlencoded";
                        request.ContentLength = content.Length;
                        using (Stream stream = request.GetRequestStream())
                        {
                            stream.Write(content, 0, content.Length);
                        }
                    }
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        body = ReadAll(response);
                        return (int)response.StatusCode;
                    }
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response == null)
                {
                    // No answer, refused connection, TLS failure, timeout or cancel.
                    return 0;
                }
                using (response)
                {
                    body = ReadAll(response);
                    return (int)response.StatusCode;
                }
            }
        }

        /// <summary>
        /// 応答本文の読み出し
        /// </summary>
        private static byte[] ReadAll(HttpWebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        /// <summary>
        /// CGI一覧: a string, the values of a dictionary or the items of a list (each ToString()).
        /// </summary>
        private static List<string> ToCgiList(object table)
        {
            List<string> list = new List<string>();
            if (table is string text)
            {
                if (text.Trim().Length > 0)
                {
                    list.Add(text.Trim());
                }
            }
            else if (table is IDictionary dictionary)
            {
                foreach (DictionaryEntry entry in dictionary)
                {
                    list.AddRange(ToCgiList(entry.Value));
                }
            }
            else if (table is IEnumerable items)
            {
                foreach (object item in items)
                {
                    list.AddRange(ToCgiList(item is IEnumerable ? item : item?.ToString()));
                }
            }
            return list;
        }

        private static string ToText(byte[] body)
        {
            return body == null ? string.Empty : Encoding.UTF8.GetString(body);
        }

        private static CancellationToken GetToken(object cancelTokenSrc)
        {
            CancellationTokenSource src = cancelTokenSrc as CancellationTokenSource;
            return src != null ? src.Token : CancellationToken.None;
        }

        private static int GetTimeout(int timeoutMs)
        {
            return timeoutMs > 0 ? timeoutMs : DEFAULT_TIMEOUT;
        }

        /// <summary>
        /// 保存ファイル名 "&lt;model&gt;_&lt;ip&gt;_&lt;suffix&gt;"
        /// </summary>
        private static string MakeFileName(TargetDeviceInfo devInfo, string suffix)
        {
            return SafeName($"{devInfo.ModelName}_{devInfo.IpAddress}_{suffix}");
        }

        /// <summary>
        /// ファイル名に使えない文字を '_' に置き換える
        /// </summary>
        private static string SafeName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, '_');
            }
            return name;
        }

        private static string LeadingDigits(string text)
        {
            int len = 0;
            while (len < text.Length && char.IsDigit(text[len]))
            {
                len++;
            }
            return text.Substring(0, len);
        }

        #endregion
    }
}
