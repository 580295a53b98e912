using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;
using MobileNotification.Model;
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// CU980 ファームウェアバージョンアップ用クラス
    /// One CU980 at an address given on its screen (no credentials): the firmware file goes to it
    /// by HTTP POST to FirmVerupModel.FIRM_UPLOAD_CGI. Execute returns the result ID that
    /// MainModel.GetCU980ResultMessage turns into a message (48 done, 49 transfer failed, 52 no
    /// connection; 50 and 51, the CU980's own write and forward failures, are not told apart by
    /// the HTTP answer and are not produced here).
    /// </summary>
    public class FirmVerupCU980Model
    {
        #region 定数

        /// <summary>結果ID: 完了</summary>
        public const int RESULT_COMPLETED = 48;

        /// <summary>結果ID: 転送失敗 (the file could not be read or the CU980 refused it)</summary>
        public const int RESULT_FAIL_TRANS = 49;

        /// <summary>結果ID: 接続失敗 (no answer)</summary>
        public const int RESULT_FAIL_CONNECT = 52;

        #endregion

        #region メンバ変数

        /// <summary>CU980のIPアドレス</summary>
        private string _ipAddr;

        /// <summary>ファームウェアファイル</summary>
        private string _firmPath;

        /// <summary>実行PCのIPアドレス (ログ用)</summary>
        private string _pcIp;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirmVerupCU980Model()
        {
            _ipAddr = string.Empty;
            _firmPath = string.Empty;
            _pcIp = string.Empty;
        }

        /// <summary>
        /// プロパティ情報などを初期化する
        /// </summary>
        /// <param name="ipAddr">CU980のIPアドレス</param>
        /// <param name="firmPath">ファームウェアファイル</param>
        /// <param name="pcIp">実行PCのIPアドレス</param>
        public void InitializeFirmVerupCU980(string ipAddr, string firmPath, string pcIp)
        {
            _ipAddr = ipAddr ?? string.Empty;
            _firmPath = firmPath ?? string.Empty;
            _pcIp = pcIp ?? string.Empty;
        }

        #endregion

        #region 所有メソッド

        /// <summary>
        /// バージョンアップ実行
        /// </summary>
        /// <returns>結果ID (RESULT_*)</returns>
        public int Execute()
        {
            SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Info, GetType().Name, _ipAddr, "Execute", "CU980バージョンアップ", "開始", _firmPath, _pcIp);

            int result;
            if (!File.Exists(_firmPath))
            {
                result = RESULT_FAIL_TRANS;
            }
            else
            {
                string url = string.Format("http://{0}{1}?TEMP={2}", _ipAddr, FirmVerupModel.FIRM_UPLOAD_CGI, DateTime.Now.Ticks);
                CameraResponseData res = FirmVerupModel.PostFile(url, string.Empty, string.Empty, File.ReadAllBytes(_firmPath), DeviceCtrl.TimeoutSendVersionUpFile, CancellationToken.None);
                if (res.code == FirmVerupModel.NO_ANSWER)
                {
                    result = RESULT_FAIL_CONNECT;
                }
                else if (res.code != (int)HttpStatusCode.OK)
                {
                    result = RESULT_FAIL_TRANS;
                }
                else
                {
                    result = RESULT_COMPLETED;
                }
            }

            SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Info, GetType().Name, _ipAddr, "Execute", "CU980バージョンアップ", "完了", result.ToString(), _pcIp);
            return result;
        }

        #endregion
    }
}
