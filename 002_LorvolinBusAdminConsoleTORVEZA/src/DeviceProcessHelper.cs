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
using System.Text;
using System.Threading;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 機器処理の共通処理
    /// The steps the device-process models share: the start of a device (state Normal, detail
    /// "running", the ping check), the result code of a refused request, the GET of a CGI list
    /// with the device's credentials, the work-log line and the text of a setting value.
    /// </summary>
    internal static class DeviceProcessHelper
    {
        #region 定数

        /// <summary>詳細: 処理実行中 / エラーなし</summary>
        internal const int DETAIL_RUNNING = 28027;
        internal const int DETAIL_NONE = 0;

        /// <summary>結果クラス・詳細: 応答なし (404)</summary>
        internal const int CLASS_NO_RESPONSE = (int)HttpStatusCode.NotFound;

        #endregion

        #region メンバ変数

        /// <summary>作業ログの排他 (workers run in parallel)</summary>
        private static readonly object _logLock = new object();

        #endregion

        #region 共通処理

        /// <summary>
        /// 機器の処理開始 (状態: Normal, 詳細: 実行中, the callback) と Pingチェック
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="callback">状態変更の通知</param>
        /// <param name="pingCtrl">Pingチェック処理 (null: Pingチェックなし)</param>
        /// <returns>true: 続行, false: Ping失敗 (PingDevices writes its outcome into devInfo.Result)</returns>
        internal static bool StartDevice(TargetDeviceInfo devInfo, DeviceCtrl.DelegateCallbackChangedExecuteState callback, PingControl pingCtrl = null)
        {
            devInfo.DeviceState = SystemAdmin.eProgressDeviceStates.Normal;
            devInfo.Result = DeviceCtrl.MakeDllRetCode((int)HttpStatusCode.OK, DETAIL_RUNNING);
            callback(devInfo);

            if (pingCtrl == null)
            {
                return true;
            }
            pingCtrl.PingDevices(devInfo);
            return DeviceCtrl.IsSuccess(devInfo.Result);
        }

        /// <summary>
        /// 応答が 200 以外なら結果コードを設定 (応答なし: 404)
        /// </summary>
        /// <param name="devInfo">対象機器</param>
        /// <param name="res">機器の応答</param>
        /// <returns>true: 失敗 (devInfo.Result set)</returns>
        internal static bool SetResultIfFailed(TargetDeviceInfo devInfo, CameraResponseData res)
        {
            if (res.code == (int)HttpStatusCode.OK)
            {
                return false;
            }
            int status = (res.code > 0) ? res.code : CLASS_NO_RESPONSE;
            devInfo.Result = DeviceCtrl.MakeDllRetCode(status, status);
            return true;
        }

        /// <summary>
        /// CGI一覧の送信 (one GET a line with the device's credentials; blank lines skipped; stops at the first refusal)
        /// </summary>
        /// <param name="cgiList">CGI一覧</param>
        /// <param name="devInfo">対象機器</param>
        /// <param name="cancelTokenSrc">キャンセルトークン</param>
        /// <returns>null: 全て送信, それ以外: 機器の終了状態 (canceled: the state IsCanceled set; refused: Error)</returns>
        internal static SystemAdmin.eProgressDeviceStates? SendCgiList(IEnumerable<string> cgiList, TargetDeviceInfo devInfo, CancellationTokenSource cancelTokenSrc)
        {
            string baseUrl = FirmVerupModel.MakeBaseUrl(devInfo);
            foreach (string cgi in cgiList.Where(c => c.Trim().Length > 0))
            {
                if (HttpHelper.IsCanceled(cancelTokenSrc, devInfo))
                {
                    return devInfo.DeviceState;
                }
                string path = cgi.Trim().StartsWith("/") ? cgi.Trim() : "/" + cgi.Trim();
                if (SetResultIfFailed(devInfo, HttpHelper.AccessMachine(baseUrl + path, devInfo.UserName, devInfo.Password)))
                {
                    return SystemAdmin.eProgressDeviceStates.Error;
                }
            }
            return null;
        }

        /// <summary>
        /// 作業ログ出力 (日時 and the items, tab-separated, one line; nothing when the folder is empty)
        /// </summary>
        /// <param name="logDir">作業ログ出力先</param>
        /// <param name="fileName">作業ログファイル名</param>
        /// <param name="items">出力項目</param>
        internal static void WriteWorkLog(string logDir, string fileName, params object[] items)
        {
            if (string.IsNullOrEmpty(logDir))
            {
                return;
            }
            string line = string.Format("{0:yyyy/MM/dd HH:mm:ss}\t{1}\r\n", DateTime.Now, string.Join("\t", items.Select(item => string.Format("{0}", item))));
            lock (_logLock)
            {
                Directory.CreateDirectory(logDir);
                File.AppendAllText(Path.Combine(logDir, fileName), line, Encoding.UTF8);
            }
        }

        /// <summary>
        /// 設定値の文字列 (null: empty)
        /// </summary>
        /// <param name="devData">機器の設定情報</param>
        /// <param name="prop">設定項目</param>
        /// <returns>文字列</returns>
        internal static string GetText(DevSettingData devData, DevSettingData.DeviceProperty prop)
        {
            object value = null;
            devData.GetItemValue(prop, ref value);
            return value?.ToString() ?? string.Empty;
        }

        #endregion
    }
}
