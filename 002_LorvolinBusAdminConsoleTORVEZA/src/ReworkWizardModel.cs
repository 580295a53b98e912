using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using MobileNotification.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// リワークウィザードProcess用クラス
    /// Re-sets each camera: first its firmware, when one is given (the rework file itself when
    /// ReworkIsFirmDirect, else the first file in the rework folder whose name starts with the
    /// model name), by HTTP POST to FirmVerupModel.FIRM_UPLOAD_CGI; then its settings: CgiCreate
    /// builds the device's CGIs into CgiSendTable and each is sent with one GET. The end state is
    /// Completed; every device gets one line in the work log (Rework.log in the log folder).
    /// </summary>
    public class ReworkWizardModel : ProcessBaseModel
    {
        #region 定数

        /// <summary>作業ログファイル名</summary>
        private const string WORK_LOG_FILE = "Rework.log";

        #endregion

        #region メンバ変数

        /// <summary>対象機器の設定情報 (作業用)</summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        /// <summary>オプション (複製)</summary>
        private OptionDataClass _optionData;

        /// <summary>リワーク設定 (ファームウェアの場所)</summary>
        private ItemInitValueDataClass _itemValue;

        /// <summary>CGI作成クラス</summary>
        private CgiCreate _cgiCreate;

        /// <summary>作業ログ出力先</summary>
        private string _logDir;

        /// <summary>Pingチェック処理</summary>
        private PingControl _pingCtrl;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReworkWizardModel() : base()
        {
            _devDataDic = new Dictionary<int, DevSettingData>();
            _optionData = new OptionDataClass();
            _itemValue = new ItemInitValueDataClass();
            _cgiCreate = new CgiCreate();
            _logDir = string.Empty;
            _pingCtrl = new PingControl();
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="devDataDic">対象機器の設定情報 (作業用)</param>
        /// <param name="optionData">オプション</param>
        /// <param name="itemValue">リワーク設定</param>
        /// <param name="cgiCreate">CGI作成クラス</param>
        /// <param name="logDir">作業ログ出力先</param>
        public void InitializeReworkWizardModel(Dictionary<int, DevSettingData> devDataDic, OptionDataClass optionData,
                                                ItemInitValueDataClass itemValue, CgiCreate cgiCreate, string logDir)
        {
            _devDataDic = devDataDic ?? new Dictionary<int, DevSettingData>();
            _optionData = optionData ?? new OptionDataClass();
            _itemValue = itemValue ?? new ItemInitValueDataClass();
            _cgiCreate = cgiCreate ?? new CgiCreate();
            _logDir = logDir ?? string.Empty;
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

            if (!DeviceCtrl.BeginWork(devInfo, CallbackChangedExecuteState, _optionData.PingCheck ? _pingCtrl : null))
            {
                EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                return;
            }

            // ファームウェア
            string firmPath = FindFirmFile(devInfo.ModelName);
            if (firmPath.Length > 0)
            {
                CameraResponseData res = FirmVerupModel.PostFile(FirmVerupModel.MakeBaseUrl(devInfo) + FirmVerupModel.FIRM_UPLOAD_CGI + "?TEMP=" + DateTime.Now.Ticks,
                    devInfo.UserName, devInfo.Password, File.ReadAllBytes(firmPath), DeviceCtrl.TimeoutSendVersionUpFile, _cancelTokenSrc.Token);
                if (DeviceCtrl.SetResultIfFailed(devInfo, res.code))
                {
                    EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.Error);
                    return;
                }
            }

            // 設定
            _cgiCreate.CgiCreateProc(ref setData);
            SystemAdmin.eProgressDeviceStates? endState = DeviceCtrl.SendCgiList(setData.CgiSendTable ?? new List<string>(), devInfo,
                cgi => HttpHelper.AccessMachine(FirmVerupModel.MakeBaseUrl(devInfo) + DeviceCtrl.MakeCgiPath(cgi), devInfo.UserName, devInfo.Password).code,
                () => HttpHelper.IsCanceled(_cancelTokenSrc, devInfo));
            if (endState.HasValue)
            {
                EndDevice(devInfo, endState.Value);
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
            // A device missing from the working set gets an empty DevSettingData.
            DevSettingData setData = _devDataDic.ContainsKey(devInfo.Id) ? _devDataDic[devInfo.Id] : new DevSettingData();
            return new object[] { devInfo, setData };
        }

        /// <summary>
        /// 対象機種のファームウェアファイル (empty: none given or none found)
        /// </summary>
        private string FindFirmFile(string modelName)
        {
            if (_itemValue.ReworkIsFirmDirect)
            {
                return File.Exists(_itemValue.ReworkFirmFilePath) ? _itemValue.ReworkFirmFilePath : string.Empty;
            }
            if (string.IsNullOrEmpty(_itemValue.ReworkFirmPath) || !Directory.Exists(_itemValue.ReworkFirmPath) || string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }
            return Directory.GetFiles(_itemValue.ReworkFirmPath)
                            .Where(f => Path.GetFileName(f).StartsWith(modelName, StringComparison.OrdinalIgnoreCase))
                            .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                            .FirstOrDefault() ?? string.Empty;
        }

        /// <summary>
        /// 機器の処理終了: state, work-log line and the callback.
        /// </summary>
        private void EndDevice(TargetDeviceInfo devInfo, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.DeviceState = state;
            DeviceProcessHelper.WriteWorkLog(_logDir, WORK_LOG_FILE, devInfo.IpAddress, devInfo.ModelName, devInfo.Version, devInfo.Result.ToString("X"), state);
            CallbackChangedExecuteState(devInfo);
        }

        #endregion
    }
}
