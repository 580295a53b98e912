using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using MobileNotification.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ファイルアップロードProcess用クラス
    /// Each device gets the upload file by HTTP POST to FILE_UPLOAD_CGI, with the upload options
    /// of the screen in the query: CATEGORY (upload kind; 9 for every extension app), MODEL
    /// (model number the file is for), H264, RECNETWORK (0/1) and, with the camera-title option,
    /// TITLE (the device's camera title). Categories 6 and 7 take no file and send an empty body.
    /// Every device gets one line in the work log (FileUpload.log in the output folder).
    /// </summary>
    public class FileUploadModel : ProcessBaseModel
    {
        #region 定数

        /// <summary>
        /// ファイル送信CGI (no caller names the device's upload CGI: chosen here)
        /// </summary>
        public const string FILE_UPLOAD_CGI = "/cgi-bin/file_upload";

        /// <summary>作業ログファイル名</summary>
        private const string WORK_LOG_FILE = "FileUpload.log";

        /// <summary>結果クラス・詳細: ファイルなし (404)</summary>
        private const int CLASS_NOT_FOUND = (int)HttpStatusCode.NotFound;

        #endregion

        #region メンバ変数

        /// <summary>アップロードファイル</summary>
        private string _filePath;

        /// <summary>Pingチェック有無</summary>
        private bool _checkPing;

        /// <summary>アップロード種別</summary>
        private int _category;

        /// <summary>対象機種番号</summary>
        private int _modelNo;

        /// <summary>カメラタイトルを送るか</summary>
        private bool _isCamTitle;

        /// <summary>H.264 設定</summary>
        private bool _isH264;

        /// <summary>レコーダーネットワーク設定</summary>
        private bool _isRecNetwork;

        /// <summary>作業ログ出力先</summary>
        private string _outputDir;

        /// <summary>実行PCのIPアドレス (作業ログ用)</summary>
        private string _myIp;

        /// <summary>カメラ一覧画面の機器情報</summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        /// <summary>Pingチェック処理</summary>
        private PingControl _pingCtrl;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileUploadModel() : base()
        {
            _filePath = string.Empty;
            _checkPing = true;
            _outputDir = string.Empty;
            _myIp = string.Empty;
            _devDataDic = new Dictionary<int, DevSettingData>();
            _pingCtrl = new PingControl();
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="filePath">アップロードファイル</param>
        /// <param name="checkPing">Pingチェック有無</param>
        /// <param name="category">アップロード種別</param>
        /// <param name="modelNo">対象機種番号</param>
        /// <param name="isCamTitle">カメラタイトルを送るか</param>
        /// <param name="isH264">H.264 設定</param>
        /// <param name="isRecNetwork">レコーダーネットワーク設定</param>
        /// <param name="outputDir">作業ログ出力先</param>
        /// <param name="myIp">実行PCのIPアドレス</param>
        /// <param name="devDataDic">カメラ一覧画面の機器情報</param>
        public void InitializeFileUploadModel(string filePath, bool checkPing, int category, int modelNo, bool isCamTitle, bool isH264,
                                              bool isRecNetwork, string outputDir, string myIp, Dictionary<int, DevSettingData> devDataDic)
        {
            _filePath = filePath ?? string.Empty;
            _checkPing = checkPing;
            _category = category;
            _modelNo = modelNo;
            _isCamTitle = isCamTitle;
            _isH264 = isH264;
            _isRecNetwork = isRecNetwork;
            _outputDir = outputDir ?? string.Empty;
            _myIp = myIp ?? string.Empty;
            _devDataDic = devDataDic ?? new Dictionary<int, DevSettingData>();
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm">{ devInfo, setData }</param>
        protected override void ProcessWorker(object[] threadParm)
        {
            TargetDeviceInfo devInfo = (TargetDeviceInfo)threadParm[0];
            DevSettingData setData = (DevSettingData)threadParm[1];

            if (!DeviceCtrl.BeginWork(devInfo, CallbackChangedExecuteState, _checkPing ? _pingCtrl : null))
            {
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            byte[] data = new byte[0];
            if (_category != 6 && _category != 7)
            {
                if (!File.Exists(_filePath))
                {
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(CLASS_NOT_FOUND, CLASS_NOT_FOUND);
                    EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                    return;
                }
                data = File.ReadAllBytes(_filePath);
            }

            StringBuilder url = new StringBuilder(FirmVerupModel.MakeBaseUrl(devInfo));
            url.AppendFormat("{0}?CATEGORY={1}&MODEL={2}&H264={3}&RECNETWORK={4}",
                             FILE_UPLOAD_CGI, _category, _modelNo, _isH264 ? 1 : 0, _isRecNetwork ? 1 : 0);
            if (_isCamTitle)
            {
                object title = null;
                setData.GetItemValue(DevSettingData.DeviceProperty.CameraTitle, ref title);
                url.AppendFormat("&TITLE={0}", Uri.EscapeDataString(title?.ToString() ?? string.Empty));
            }
            url.AppendFormat("&TEMP={0}", DateTime.Now.Ticks);

            CameraResponseData res = FirmVerupModel.PostFile(url.ToString(), devInfo.UserName, devInfo.Password, data,
                                                             DeviceCtrl.TimeoutSendVersionUpFile, _cancelTokenSrc.Token);
            if (DeviceCtrl.SetResultIfFailed(devInfo, res.code))
            {
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DeviceCtrl.ERR_DETAIL_NONE);
            EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Completed);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <returns>{ devInfo, setData }</returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            // Devices not configured on the camera list screen get an empty DevSettingData.
            DevSettingData setData = _devDataDic.ContainsKey(devInfo.Id) ? _devDataDic[devInfo.Id] : new DevSettingData();
            return new object[] { devInfo, setData };
        }

        /// <summary>
        /// 機器の処理終了: state, work-log line and the callback.
        /// </summary>
        private void EndDevice(TargetDeviceInfo devInfo, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.DeviceState = state;
            DeviceProcessHelper.WriteWorkLog(_outputDir, WORK_LOG_FILE, _myIp, devInfo.IpAddress, devInfo.ModelName, _category, _filePath, devInfo.Result.ToString("X"), state);
            CallbackChangedExecuteState(devInfo);
        }

        #endregion
    }
}
