/*
 * Reads or applies user authentication configuration per device, choosing the step from
 * UserAuthState in the device's settings. ProcessWorker can ping the device first and stops when
 * there is no reply. It then runs the resolve step for state 3 and the configuration step for
 * state 1, so a device can go through both in one call. MakeMethodParam supplies the four-slot
 * array that ProcessWorker reads.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcForms;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ユーザ認証設定 取得Process用クラス
    /// </summary>
    public class UserAuthConfigModel : ProcessBaseModel
    {
        #region メンバ変数

        /// <summary>
        /// Pingチェック有無
        /// </summary>
        private bool _checkPing;

        /// <summary>
        /// カメラ一覧画面で設定した情報Dictionary
        /// </summary>
        private Dictionary<int, DevSettingData> _devDataDic;

        /// <summary>
        /// Pingチェック処理
        /// </summary>
        private PingControl _pingCtrl;
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserAuthConfigModel() : base()
        {
            _checkPing = true;
            _devDataDic = new Dictionary<int, DevSettingData>();
            // One PingControl is created per model and used for every device.
            _pingCtrl = new PingControl();
        }


        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="checkPing"></param>
        /// <param name="camDataDic"></param>
        public void InitializeUserAuthConfigModel(bool checkPing, Dictionary<int, DevSettingData> camDataDic)
        {
            _checkPing = checkPing;
            _devDataDic = camDataDic;
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm"></param>
        protected override void ProcessWorker(object[] threadParm)
        {
            AcCommon.TargetDeviceInfo devInfo = (AcCommon.TargetDeviceInfo)threadParm[(int)DeviceCtrl.MethodParamId.DeviceInfo];
            // Index 3 is the slot where MakeMethodParam places setData.
            DevSettingData setData = (DevSettingData)threadParm[3];

            // Ping Check
            devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Normal;
            // DeviceState starts as Normal; with ping checking off, no in-progress callback is
            // sent and the device goes straight to the state checks.
            if (_checkPing == true)
            {
                devInfo.Result = DeviceCtrl.MakeDllRetCode(200, 28027);        // 200:処理実行中
                this.CallbackChangedExecuteState(devInfo);
                _pingCtrl.PingDevices(devInfo);

                // Ping応答なしの場合は終了
                if (DeviceCtrl.IsSuccess(devInfo.Result) == false)
                {
                    devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
                    // Resultは変更しない
                    this.CallbackChangedExecuteState(devInfo);
                    return;     // 応答なしはCGI送信NGと見なす
                }
            }
            if (setData.UserAuthState == 3)
            {
                DeviceCtrl.ThreadResolveUserAuthConfiguration(threadParm);
                // If resolving leaves the state at 2, the device is marked as an error and no
                // configuration is sent. If resolving leaves it at 1, execution falls through to
                // the configuration step below.
                if (setData.UserAuthState == 2)
                {
                    devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
                    devInfo.Result = DeviceCtrl.MakeDllRetCode(200, 28031);        // 200:処理実行中　28031:認証ユーザ名設定が存在しない(ユーザ認証が有効ではない場合を含む)
                    this.CallbackChangedExecuteState(devInfo);
                    return;
                }
            }
            // For example, state 3 resolved to 1 runs both steps, and state 1 from the start runs
            // only configuration. Any other starting value, such as 2, does nothing after the ping
            // and leaves DeviceState as Normal.
            if (setData.UserAuthState == 1)
            {
                DeviceCtrl.ThreadUserAuthConfiguration(threadParm);
            }
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            DevSettingData setData;
            if (_devDataDic.ContainsKey(devInfo.Id))
            {
                setData = (DevSettingData)_devDataDic[devInfo.Id];
            }
            else
            {
                setData = new DevSettingData();
            }
            // Only four slots are built here, unlike the twelve in the send models. A device
            // without an entry gets default settings, whose UserAuthState decides what
            // ProcessWorker does.
            return new object[] { devInfo
                                , this.CallbackChangedExecuteState
                                , _cancelTokenSrc
                                , setData };
        }
        #endregion

    }
}
