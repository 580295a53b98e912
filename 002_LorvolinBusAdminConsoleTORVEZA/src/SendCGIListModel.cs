/*
 * Prepares per-device arguments for sending a CGI list and hands each device's argument array to
 * DeviceCtrl.ThreadCGIListCgiSend. InitializeSendCGIListModel stores the ping flag, the per-device
 * settings dictionary, the save path and two integer options. It must run before MakeMethodParam
 * so that these values reach the array. ProcessWorker only forwards the array it is given.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System.Collections.Generic;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// CGI一覧送信Process用クラス
    /// </summary>
    public class SendCGIListModel : ProcessBaseModel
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
        /// 画像入力フォルダ
        /// </summary>
        private string _savePath;

        /// <summary>
        /// 何回実行するか
        /// </summary>
        private int _httpMethods;

        /// <summary>
        /// 応答データを保存するかどうか
        /// </summary>
        private int _isSaveResp;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SendCGIListModel() : base()
        {
            // Ping checking stays on and the dictionary stays empty until
            // InitializeSendCGIListModel replaces them, so without that call every device gets
            // default DevSettingData.
            _checkPing = true;
            _devDataDic = new Dictionary<int, DevSettingData>();
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="checkPing"></param>
        /// <param name="camDataDic"></param>
        public void InitializeSendCGIListModel(bool checkPing, Dictionary<int, DevSettingData> camDataDic,
                                                string savePath, int httpMethods, int isSaveResp)
        {
            _checkPing     = checkPing;
            // The caller's dictionary is kept by reference, so entries added to it later are still
            // found by MakeMethodParam.
            _devDataDic    = camDataDic;
            _savePath      = savePath;
            _httpMethods   = httpMethods;
            _isSaveResp    = isSaveResp;
        }
        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm"></param>
        protected override void ProcessWorker(object[] threadParm)
        {
            DeviceCtrl.ThreadCGIListCgiSend(threadParm);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            DevSettingData setData;
            // A device whose Id has no entry gets a fresh DevSettingData instead of failing; for
            // example, an Id of 7 missing from the dictionary yields default settings.
            if (_devDataDic.ContainsKey(devInfo.Id))
            {
                setData = (DevSettingData)_devDataDic[devInfo.Id];
            }
            else
            {
                setData = new DevSettingData();
            }
            // The twelve slots are positional: devInfo, a new StGetInfo, settings, ping flag,
            // state callback, cancellation source, save path, the two integer options, then three
            // trailing nulls. Keep this order unchanged.
            return new object[] { devInfo
                                , new DeviceCtrl.StGetInfo()
                                , setData
                                , _checkPing
                                , this.CallbackChangedExecuteState
                                , _cancelTokenSrc
                                , _savePath
                                , _httpMethods
                                , _isSaveResp
                                , null
                                , null
                                , null };
        }

        #endregion

    }
}
