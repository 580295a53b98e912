using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 機器処理の共通処理
    /// What the device-process models share besides DeviceCtrl's steps (BeginWork, SetResultIfFailed,
    /// SendCgiList): the work-log line and the text of a setting value.
    /// </summary>
    internal static class DeviceProcessHelper
    {
        #region メンバ変数

        /// <summary>作業ログの排他 (workers run in parallel)</summary>
        private static readonly object _logLock = new object();

        #endregion

        #region 共通処理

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
