using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using MobileNotification.Model;
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ファームウェアバージョンアップProcess用クラス
    /// Each device gets its firmware file (FirmwarePath1 when it is a file on this PC, else the
    /// downloaded FirmwarePath2) by HTTP POST to FIRM_UPLOAD_CGI with the device's credentials.
    /// Progress goes through the result details 28038 (sending, 10 %) and 28041 (sent, 90 %) that
    /// MainModel.GetProgressValue reads; the end state is Completed. Every device gets one line in
    /// the work log (FirmVerup.log in the log folder).
    /// </summary>
    public class FirmVerupModel : ProcessBaseModel
    {
        #region 定数

        /// <summary>
        /// ファームウェア送信CGI (no caller names the device's upload CGI: chosen here)
        /// </summary>
        public const string FIRM_UPLOAD_CGI = "/cgi-bin/firmware_upload";

        /// <summary>作業ログファイル名</summary>
        private const string WORK_LOG_FILE = "FirmVerup.log";

        /// <summary>詳細: 送信中 (10%) / 送信完了 (90%)</summary>
        private const int DETAIL_SENDING = 28038;
        private const int DETAIL_SENT = 28041;

        /// <summary>結果クラス・詳細: ファイルなし (404)</summary>
        private const int CLASS_NO_FILE = (int)HttpStatusCode.NotFound;

        /// <summary>PostFile の応答なし</summary>
        internal const int NO_ANSWER = 0;

        #endregion

        #region メンバ変数

        /// <summary>作業ログ出力先</summary>
        private string _logDir;

        /// <summary>Pingチェック有無</summary>
        private bool _checkPing;

        /// <summary>更新前に機器情報 (getinfo) をログに残すか</summary>
        private bool _withLog;

        /// <summary>実行PCのIPアドレス (作業ログ用)</summary>
        private string _pcIp;

        /// <summary>Pingチェック処理</summary>
        private PingControl _pingCtrl;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirmVerupModel() : base()
        {
            _logDir = string.Empty;
            _checkPing = true;
            _withLog = false;
            _pcIp = string.Empty;
            _pingCtrl = new PingControl();
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="logDir">作業ログ出力先</param>
        /// <param name="checkPing">Pingチェック有無</param>
        /// <param name="withLog">更新前の機器情報をログに残すか</param>
        /// <param name="pcIp">実行PCのIPアドレス</param>
        public void InitializeFirmVerup(string logDir, bool checkPing, bool withLog, string pcIp)
        {
            _logDir = logDir ?? string.Empty;
            _checkPing = checkPing;
            _withLog = withLog;
            _pcIp = pcIp ?? string.Empty;
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm">{ devInfo }</param>
        protected override void ProcessWorker(object[] threadParm)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[0];

            if (!DeviceCtrl.BeginWork(devInfo, CallbackChangedExecuteState, _checkPing ? _pingCtrl : null))
            {
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            string firmPath = File.Exists(devInfo.FirmwarePath1) ? devInfo.FirmwarePath1 : devInfo.FirmwarePath2;
            if (!File.Exists(firmPath))
            {
                devInfo.Result = DeviceCtrl.MakeDllRetCode(CLASS_NO_FILE, CLASS_NO_FILE);
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            string baseUrl = MakeBaseUrl(devInfo);
            if (_withLog)
            {
                CameraResponseData info = HttpHelper.AccessMachine(baseUrl + "/cgi-bin/getinfo?FILE=1&TEMP=" + DateTime.Now.Ticks, devInfo.UserName, devInfo.Password);
                if (info.code == (int)HttpStatusCode.OK)
                {
                    Directory.CreateDirectory(_logDir);
                    File.WriteAllText(Path.Combine(_logDir, string.Format("{0}_{1}_getinfo.txt", devInfo.ModelName, devInfo.IpAddress)), info.contents ?? string.Empty, Encoding.UTF8);
                }
            }

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DETAIL_SENDING);
            CallbackChangedExecuteState(devInfo);

            CameraResponseData res = PostFile(baseUrl + FIRM_UPLOAD_CGI + "?TEMP=" + DateTime.Now.Ticks, devInfo.UserName, devInfo.Password,
                                              File.ReadAllBytes(firmPath), DeviceCtrl.TimeoutSendVersionUpFile, _cancelTokenSrc.Token);
            if (DeviceCtrl.SetResultIfFailed(devInfo, res.code))
            {
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DETAIL_SENT);
            CallbackChangedExecuteState(devInfo);

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DeviceCtrl.ERR_DETAIL_NONE);
            EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Completed);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <returns>{ devInfo }</returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            return new object[] { devInfo };
        }

        /// <summary>
        /// 機器の処理終了: state, work-log line and the callback.
        /// </summary>
        private void EndDevice(TargetDeviceInfo devInfo, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.DeviceState = state;
            // 作業ログ (日時, PC, IP, 機種, 現バージョン, 新バージョン, 結果, 状態)
            DeviceProcessHelper.WriteWorkLog(_logDir, WORK_LOG_FILE, _pcIp, devInfo.IpAddress, devInfo.ModelName, devInfo.Version, devInfo.AfterVersion,
                                             devInfo.Result.ToString("X"), state);
            CallbackChangedExecuteState(devInfo);
        }

        #endregion

        #region 共通処理 (機器へのファイル送信)

        /// <summary>
        /// 機器のURL ("http(s)://ip:port")
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <returns>URL</returns>
        internal static string MakeBaseUrl(TargetDeviceInfo devInfo)
        {
            return string.Format("{0}://{1}:{2}", devInfo.Https ? "https" : "http", devInfo.IpAddress, devInfo.HttpPort);
        }

        /// <summary>
        /// ファイル送信 (HTTP POST, application/octet-stream, the device's credentials)
        /// </summary>
        /// <param name="url">送信先URL</param>
        /// <param name="user">ユーザー名</param>
        /// <param name="pass">パスワード</param>
        /// <param name="data">送信データ (ファイルの内容)</param>
        /// <param name="timeoutMs">タイムアウト (ms, 0 以下は HttpClient の既定値)</param>
        /// <param name="token">キャンセルトークン</param>
        /// <returns>code: HTTPステータス (0: no answer), contents: 応答本文</returns>
        internal static CameraResponseData PostFile(string url, string user, string pass, byte[] data, int timeoutMs, CancellationToken token)
        {
            CameraResponseData response = new CameraResponseData(NO_ANSWER);
            try
            {
                using (HttpClient httpClient = new HttpClient(new HttpClientHandler() { Credentials = new NetworkCredential(user, pass) }))
                using (ByteArrayContent content = new ByteArrayContent(data))
                {
                    if (timeoutMs > 0)
                    {
                        httpClient.Timeout = TimeSpan.FromMilliseconds(timeoutMs);
                    }
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                    HttpResponseMessage res = httpClient.PostAsync(url, content, token).Result;
                    response.code = (int)res.StatusCode;
                    response.contents = Encoding.UTF8.GetString(res.Content.ReadAsByteArrayAsync().Result);
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, typeof(FirmVerupModel).Name, "", "PostFile", "ファイル送信異常発生", ex.Message, url, "");
            }
            return response;
        }

        #endregion
    }
}
