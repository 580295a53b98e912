/*
 * Fetches device thumbnails by calling DeviceCtrl.ThreadLogDownloadSub with flags that request
 * only the thumbnail. InitializeThumbnail sets the ping flag and target folder. MakeMethodParam
 * builds a ten-slot array whose order differs from the CGI send models, with the folder in slot 1
 * and fresh default settings for every device.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// サムネイル取得Process用クラス
    /// </summary>
    public class ThumbnailModel : ProcessBaseModel
    {
        #region メンバ変数

        /// <summary>
        /// Pingチェック有無
        /// </summary>
        private bool _checkPing;

        /// <summary>
        /// 取得先保存フォルダ
        /// </summary>
        private string _savePath;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ThumbnailModel() : base()
        {
            _checkPing = true;
            // Until InitializeThumbnail runs, the folder is empty and ping checking is on.
            _savePath = string.Empty;
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        public void InitializeThumbnail(bool checkPing, string saveFolder)
        {
            _checkPing = checkPing;
            _savePath = saveFolder;
        }
        #endregion

        #region 所有メソッド

        /// <summary>
        /// 処理本体のデリゲートメソッド。
        /// </summary>
        /// <param name="threadParm"></param>
        protected override void ProcessWorker(object[] threadParm)
        {
            DeviceCtrl.ThreadLogDownloadSub(threadParm);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo"></param>
        /// <returns></returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            // The slot order here is specific to ThreadLogDownloadSub: devInfo, folder, settings,
            // callback, ping flag, four boolean options, then the cancellation source. No
            // per-device settings dictionary is consulted.
            return new object[] { devInfo
                                , _savePath
                                , new DevSettingData()
                                , this.CallbackChangedExecuteState
                                , _checkPing
                                , false                   // ログ情報取得はThumbnail_Get.binのみ
                                , false                   // サーバログを保存するかどうか
                                , true                    // サムネイルを取得するかどうか
                                , false
                                , _cancelTokenSrc };
        }

        #endregion

    }
}
