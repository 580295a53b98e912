/*
 * Builds and dispatches per-camera jobs that send an IEEE 802 CGI request, using the hooks of
 * ProcessBaseModel. InitializeCertificateMngModel stores the ping flag and a map of per-device
 * settings keyed by device id. IsTargetModel filters out devices that are not eligible and reports
 * them as ignored. MakeMethodParam packs the device, its settings and the shared flag, callback
 * and cancel token into an argument array. ProcessWorker hands that array to
 * DeviceCtrl.ThreadIEEE802CgiSend.
 */
using System.Collections.Generic;

using Lorvolin.Bus.AdminConsole.AcCommon;
using static Lorvolin.Bus.AdminConsole.AcCommon.SystemAdmin;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// カメラ側 ユーザ/共有鍵　設定モデルクラス
    /// </summary>
    public class CertificateMngModel : ProcessBaseModel
    {
        #region メンバ変数定義
        /// <summary>
        /// Pingチェックのコントロールフラグ
        /// </summary>
        private bool _checkPing;
        /// <summary>
        /// 機器情報管理クラス
        /// </summary>
        private Dictionary<int, DevSettingData> _devDataDic;
        #endregion

        /// <summary>
        /// 処理モデルのコンストラクタ
        /// </summary>
        public CertificateMngModel()
            : base()
        {
            // The defaults are ping check on and an empty map, so MakeMethodParam still works if
            // InitializeCertificateMngModel is never called.
            this._checkPing = true;
            this._devDataDic = new Dictionary<int, DevSettingData>();
        }

        /// <summary>
        /// モデルクラスの初期化
        /// </summary>
        /// <param name="checkPing"> Pingチェックをするのかしないのか</param>
        /// <param name="camDataDic">選択された機器データ</param>
        public void InitializeCertificateMngModel(
            bool checkPing,
            Dictionary<int, DevSettingData> camDataDic
            )
        {
            // The caller's dictionary is stored by reference, not copied, so later changes by the
            // caller are seen here; a null map would make ContainsKey in MakeMethodParam throw.
            this._checkPing = checkPing;
            this._devDataDic = camDataDic;
        }

        /// <summary>
        /// 装置への処理実行
        /// </summary>
        /// <param name="threadParm">スレッドのパラメータ</param>
        protected override void ProcessWorker(object[] threadParm)
        {
            // The array built by MakeMethodParam is passed on unchanged, so its slot order must
            // match what ThreadIEEE802CgiSend reads.
            DeviceCtrl.ThreadIEEE802CgiSend(threadParm);
        }

        /// <summary>
        /// 実行可否確認メソッド ：実行するThreadに渡すパラメータリストの作成
        /// </summary>
        /// <param name="devInfo">処理対象装置の情報</param>
        /// <returns>object配列</returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            DevSettingData devData;
            // A device with no entry in the map gets an empty DevSettingData instead of causing a
            // failure.
            if (this._devDataDic.ContainsKey(devInfo.Id))
            {
                devData = this._devDataDic[devInfo.Id];
            }
            else
            {
                devData = new DevSettingData();
            }
            // The slot order is: device info, a new StGetInfo, settings, ping flag, state-change
            // callback, cancel token source, then six null slots, making twelve elements in all.
            return (new object[]{ devInfo,
                                  new DeviceCtrl.StGetInfo(),
                                  devData,
                                  this._checkPing,
                                  this.CallbackChangedExecuteState,
                                  this._cancelTokenSrc,
                                  null,
                                  null,
                                  null,
                                  null,
                                  null,
                                  null });
        }

        /// <summary>
        /// 指定装置がCertification Mngの対象機器か判定
        /// </summary>
        /// <param name="devInfo">対象装置の情報</param>
        /// <remarks>
        /// H.265対応カメラのみ対象、Valueカメラは対象外
        /// </remarks>
        /// <returns>true:対象装置 false:対象外装置</returns>
        protected override bool IsTargetModel(TargetDeviceInfo devInfo)
        {
            bool ret = false;

            // A device is eligible only if it is a camera, an H.265 model, not a Value camera, and
            // its ModelNo is not 311. For example, an H.265 non-Value camera with ModelNo 311 ends
            // up false.
            if (devInfo.DevType == TargetDeviceInfo.eDeviceType.Camera)
            {
                if (TargetDeviceInfo.IsModelH265((ModelCamera)devInfo.ModelNo))
                {
                    if (!TargetDeviceInfo.IsModelCameraValueCam((ModelCamera)devInfo.ModelNo))
                    {
                        ret = true;
                    }

                    //ただしWV-SFN311不可
                    if (devInfo.ModelNo == 311)
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }

            // A rejected device is marked Ignore, given a not-supported result code and reported
            // through the callback before false is returned, so the UI shows its state even though
            // no job runs for it.
            if (!ret)
            {
                devInfo.DeviceState = eProgressDeviceStates.Ignore;
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)CommonFunctionStatus.E_WM_RESULT_ERROR,
                                                           (int)SaCommonDefine.DevMsgIds.W_ID_M_CRTDE_CERT_MNG_NOT_SUPPORTED);
                this.CallbackChangedExecuteState(devInfo);
                return false;
            }

            return true;
        }
    }
}
