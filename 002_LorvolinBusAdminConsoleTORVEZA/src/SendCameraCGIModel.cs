/*
 * Sends camera CGI settings per device through HttpHelper.UpdateMachineInfo, using the admin table
 * instead of the normal one when an admin registration is flagged. InitializeSendCameraCGIModel
 * stores the ping flag and settings dictionary and builds a timestamped output folder.
 * MakeMethodParam packs these, with shared converter and CGI-builder instances, into a positional
 * array. ProcessWorker swaps the device's CgiSendTable before the send and puts it back
 * afterwards.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// カメラCGI　送信Process用クラス
    /// </summary>
    public class SendCameraCGIModel : ProcessBaseModel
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

        /// <summary>
        /// 設定値コンバートクラス
        /// </summary>
        public SetdataConversion SetdataConvert;

        /// <summary>
        /// CGI作成クラス
        /// </summary>
        public CgiCreate CgiCreate;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SendCameraCGIModel() : base()
        {
            // These are defaults until InitializeSendCameraCGIModel runs: ping checking on and no
            // per-device settings.
            _checkPing = true;
            _devDataDic = new Dictionary<int, DevSettingData>();
            // One SetdataConversion and one CgiCreate are created per model, and that same pair is
            // placed in every device's parameter array.
            SetdataConvert = new SetdataConversion();
            CgiCreate = new CgiCreate();
        }


        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="checkPing"></param>
        /// <param name="camDataDic"></param>
        public void InitializeSendCameraCGIModel(bool checkPing, Dictionary<int, DevSettingData> camDataDic, string savePath)
        {
            _checkPing = checkPing;
            _devDataDic = camDataDic;
            DateTime t = DateTime.Now;
            // The folder name is a wording string followed by the start time in the form
            // _yyyyMMdd_HHmmss. Each initialisation therefore writes under a new subfolder of
            // savePath, distinct to the second.
            this._savePath = Path.Combine(savePath, SharedInstance.Wording.GetWord(13100001) + t.ToString("_yyyyMMdd_HHmmss"));
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm"></param>
        protected override void ProcessWorker(object[] threadParm)
        {
            DevSettingData setData = (DevSettingData)threadParm[(int)DeviceCtrl.MethodParamId.CamData];

            bool adminSend = false;
            // When an admin registration is pending, the admin table becomes CgiSendTable for this
            // one send. Clearing AdminRegistFlag here means the flag no longer selects the admin
            // table on a later run with these settings.
            if (setData.AdminRegistFlag == true)
            {
                setData.CgiSendTable_Next = setData.CgiSendTable;                    // 通常の映像管理に飛ばすデータを退避する
                setData.CgiSendTable = setData.AdminCgiSendTable;                    // 映像管理に飛ばすデータをセットする
                setData.AdminRegistFlag = false;
                adminSend = true;
            }
            HttpHelper.UpdateMachineInfo(threadParm);
            if (adminSend)
            {
                // Restores the normal table saved in CgiSendTable_Next, so the settings leave this
                // method with the table they arrived with.
                setData.CgiSendTable = setData.CgiSendTable_Next;                    // 飛ばすデータを通常に戻す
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
            // Slots 7 and 8 stay null for this process, while slots 9 and 10 carry the shared
            // converter and CGI builder. A missing device Id gets default settings.
            return new object[] { devInfo
                                , new DeviceCtrl.StGetInfo()
                                , setData
                                , _checkPing
                                , this.CallbackChangedExecuteState
                                , _cancelTokenSrc
                                , _savePath
                                , null
                                , null
                                , SetdataConvert
                                , CgiCreate
                                , null };
        }
        #endregion

    }
}
