using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 初期設定 (メンテナンスモード) Process用クラス
    /// Sends each device the CGIs that MainModel.SetMaintenanceMode had CgiCreate put into its
    /// DevSettingData.CgiSendTable, one GET each with the device's credentials, stopping at the
    /// first refusal; then, when an individual-settings file is given, every line of it the same
    /// way. The end state is End, which MainModel.AfterMaintenanceMode waits for.
    /// </summary>
    public class InitializeSettingModel : ProcessBaseModel
    {
        #region メンバ変数

        /// <summary>Pingチェック有無</summary>
        private bool _checkPing;

        /// <summary>カメラ一覧画面の機器情報</summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        /// <summary>個体設定値ファイル (空：なし)</summary>
        private string _individualSetPath;

        /// <summary>Pingチェック処理</summary>
        private PingControl _pingCtrl;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InitializeSettingModel() : base()
        {
            _checkPing = true;
            _devDataDic = new Dictionary<int, DevSettingData>();
            _individualSetPath = string.Empty;
            _pingCtrl = new PingControl();
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="checkPing">Pingチェック有無</param>
        /// <param name="devDataDic">カメラ一覧画面の機器情報</param>
        /// <param name="individualSetPath">個体設定値ファイル (one CGI a line; empty: none)</param>
        public void InitializeInitializeSettingModel(bool checkPing, Dictionary<int, DevSettingData> devDataDic, string individualSetPath)
        {
            _checkPing = checkPing;
            _devDataDic = devDataDic ?? new Dictionary<int, DevSettingData>();
            _individualSetPath = individualSetPath ?? string.Empty;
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

            List<string> cgiList = new List<string>();
            if (setData.CgiSendTable != null)
            {
                cgiList.AddRange(setData.CgiSendTable);
            }
            if (_individualSetPath.Length > 0 && File.Exists(_individualSetPath))
            {
                cgiList.AddRange(File.ReadAllLines(_individualSetPath));
            }

            // キャンセル: the state IsCanceled set; 失敗: Error
            SystemAdmin.eProgressDeviceStates? endState = DeviceCtrl.SendCgiList(cgiList, devInfo,
                cgi => HttpHelper.AccessMachine(FirmVerupModel.MakeBaseUrl(devInfo) + DeviceCtrl.MakeCgiPath(cgi), devInfo.UserName, devInfo.Password).code,
                () => HttpHelper.IsCanceled(_cancelTokenSrc, devInfo));
            if (endState.HasValue)
            {
                EndDevice(devInfo, endState.Value);
                return;
            }

            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DeviceCtrl.ERR_DETAIL_NONE);
            EndDevice(devInfo, SystemAdmin.eProgressDeviceStates.End);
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
        /// 機器の処理終了: state and the callback.
        /// </summary>
        private void EndDevice(TargetDeviceInfo devInfo, SystemAdmin.eProgressDeviceStates state)
        {
            devInfo.DeviceState = state;
            CallbackChangedExecuteState(devInfo);
        }

        #endregion
    }
}
