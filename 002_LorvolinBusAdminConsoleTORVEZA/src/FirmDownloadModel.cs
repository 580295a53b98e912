/*
 * Downloads one firmware file per entry: ProcessWorker reads the URI from FirmwarePath1, saves the
 * body to FirmwarePath2 or to a name derived under the download folder, and reports the HTTP
 * status through devInfo. InitializeFirmDownload must set the download folder before the derived
 * path is used. MakeMethodParam passes only devInfo, so entries share nothing but that folder.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using System;
using System.IO;
using System.Net;
using System.Net.Http;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ファームウェアダウンロードProcess用クラス
    /// One entry per firmware (MainModel.MakeFirmDownloadModel): downloads FirmwarePath1 (the URI
    /// from the firmware catalogue) into FirmwarePath2 (the zip path in the download folder; when
    /// it is empty, the URI's file name in that folder). The end state is Completed.
    /// </summary>
    public class FirmDownloadModel : ProcessBaseModel
    {
        #region メンバ変数

        /// <summary>ダウンロード先フォルダ</summary>
        private string _saveDir;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirmDownloadModel() : base()
        {
            _saveDir = string.Empty;
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="saveDir">ダウンロード先フォルダ</param>
        public void InitializeFirmDownload(string saveDir)
        {
            _saveDir = saveDir ?? string.Empty;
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

            DeviceCtrl.BeginWork(devInfo, CallbackChangedExecuteState);

            string uri = devInfo.FirmwarePath1;
            string destPath = devInfo.FirmwarePath2;
            if (string.IsNullOrEmpty(destPath))
            {
                destPath = Path.Combine(_saveDir, uri.Substring(uri.LastIndexOf('/') + 1));
            }

            // Stays 404 when an exception comes before any response, so that failure reports
            // NotFound.
            int status = (int)HttpStatusCode.NotFound;
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    // Blocks this worker thread; cancelling the shared token ends the request with
                    // an exception caught below.
                    HttpResponseMessage res = httpClient.GetAsync(uri, _cancelTokenSrc.Token).Result;
                    status = (int)res.StatusCode;
                    if (res.IsSuccessStatusCode)
                    {
                        byte[] body = res.Content.ReadAsByteArrayAsync().Result;
                        // GetFullPath first, so a bare file name still yields a folder instead of
                        // an empty directory name.
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(destPath)));
                        File.WriteAllBytes(destPath, body);
                    }
                }
            }
            catch (Exception ex)
            {
                SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Error, GetType().Name, "", "ProcessWorker", "ファームウェアダウンロード異常発生", ex.Message, uri, "");
            }

            if (status == (int)HttpStatusCode.OK)
            {
                // Storing the resolved path lets FirmVerupModel fall back to FirmwarePath2 when
                // FirmwarePath1 is not a local file.
                devInfo.FirmwarePath2 = destPath;
                devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DeviceCtrl.ERR_DETAIL_NONE);
                devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Completed;
            }
            else
            {
                // The status fills both class and detail, e.g. 500 gives MakeDllRetCode(500, 500).
                devInfo.Result = DeviceCtrl.MakeDllRetCode(status, status);
                devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Error;
            }
            CallbackChangedExecuteState(devInfo);
        }

        /// <summary>
        /// 引数のパラメータ作成
        /// </summary>
        /// <param name="devInfo">対象機器 (ファームウェア)</param>
        /// <returns>{ devInfo }</returns>
        protected override object[] MakeMethodParam(TargetDeviceInfo devInfo)
        {
            return new object[] { devInfo };
        }

        #endregion
    }
}
