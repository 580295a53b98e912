/*
 * Requests set data from devices through DeviceCtrl.ThreadSetDataCgiSend, limited to the device
 * types and models it accepts. InitializeSetDataRequestModel stores the ping flag and settings
 * dictionary and builds a timestamped output folder name. MakeMethodParam builds a positional
 * array with the device's settings. IsTargetModel rejects unsupported devices, marks them as
 * errors and reports the change through CallbackChangedExecuteState.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public class SetDataRequestModel : ProcessBaseModel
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
        /// 画像出力フォルダ
        /// </summary>
        private string _savePath;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SetDataRequestModel() : base()
        {
        }


        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="checkPing"></param>
        /// <param name="camDataDic"></param>
        public void InitializeSetDataRequestModel(bool checkPing, Dictionary<int, DevSettingData> camDataDic, string savePath)
        {
            // InitializeSetDataRequestModel must run before MakeMethodParam, because the
            // constructor leaves _devDataDic null.
            _checkPing = checkPing;
            _devDataDic = camDataDic;
            DateTime t = DateTime.Now;
            // The subfolder name is a wording string plus the start time as _yyyyMMdd_HHmmss, so
            // each initialisation gets its own folder.
            this._savePath = Path.Combine(savePath, SharedInstance.Wording.GetWord(11130013) + t.ToString("_yyyyMMdd_HHmmss"));
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm"></param>
        protected override void ProcessWorker(object[] threadParm)
        {
            DeviceCtrl.ThreadSetDataCgiSend(threadParm);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            DevSettingData setData;
            // A device without an entry falls back to default DevSettingData.
            if (_devDataDic.ContainsKey(devInfo.Id))
            {
                setData = (DevSettingData)_devDataDic[devInfo.Id];
            }
            else
            {
                setData = new DevSettingData();
            }
            // Slots 7 to 11 are null for this process; the first seven slots follow the same order
            // as in the other send models.
            return new object[] { devInfo
                                , new DeviceCtrl.StGetInfo()
                                , setData
                                , _checkPing
                                , this.CallbackChangedExecuteState
                                , _cancelTokenSrc
                                , _savePath
                                , null
                                , null
                                , null
                                , null
                                , null };
        }

        /// <summary>
        /// 対象中に自モデルが含まれているかチェックする
        /// </summary>
        /// <param name="devInfo">対象情報</param>
        /// <returns>true:含まれている/false:含まれていない</returns>
        protected override bool IsTargetModel(TargetDeviceInfo devInfo)
        {
            bool ret = false;
            // The plain check lives in IsSetDataTargetModel, so callers that only need the answer
            // skip the error update below.
            ret = IsSetDataTargetModel(devInfo);
            if (!ret)
            {
                // 対象とはならないため状態を更新する
                devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
                // Result and DeviceState are set before the callback so that the notification
                // carries the rejection.
                devInfo.Result = DeviceCtrl.MakeDllRetCode(5005, 28049);        // 5005 28049:機種対象外
                CallbackChangedExecuteState(devInfo);
            }

            return ret;
        }

        /// <summary>
        /// 対象中に自モデルが含まれているかチェックする(設定値のみ取得用)
        /// </summary>
        /// <param name="devInfo">対象情報</param>
        /// <returns>true:含まれている/false:含まれていない</returns>
        public bool IsSetDataTargetModel(AcCommon.TargetDeviceInfo devInfo)
        {
            bool ret = true;

            // 機種チェック
            // カメラの場合の対象機種：すべて以外
            // レコーダの場合の対象機種：すべて
            switch (devInfo.DevType)
            {
                // A DevType of 1 passes unless either check below excludes the model. Both checks
                // run, and one true result is enough, so a model that NoTargetCamera accepts but
                // IsModelCameraValueCam flags is still rejected.
                case 1:
                    // カメラ
                    if (NoTargetCamera(devInfo.ModelNo) == true)
                    {
                        ret = false;
                    }
                    if (AcCommon.DeviceInfoBasic.IsModelCameraValueCam((SystemAdmin.ModelCamera)devInfo.ModelNo) == true)
                    {
                        ret = false;
                    }
                    break;
                // A DevType of 0 is accepted for every model number.
                case 0:
                    // 対象とする
                    break;
                // Any other DevType value is rejected.
                default:
                    ret = false;
                    break;
            }

            return ret;
        }

        #endregion

    }
}
