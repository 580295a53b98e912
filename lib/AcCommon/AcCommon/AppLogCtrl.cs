using System;
using System.IO;
using System.Linq;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// アプリケーションログ管理クラス
    /// One file a day, "&lt;process&gt;_yyyyMMdd.log" in the log folder; each line is the time, the level
    /// and the items, separated by tabs.
    /// </summary>
    public class AppLogCtrl
    {
        /// <summary>
        /// ログレベル (each level is written only while its Output_ switch is on; the name is written in the line).
        /// Values are in declaration order from 0 (chosen here); the spellings the callers use are kept apart so
        /// that each line shows the caller's own name. Output switch per level: see IsOutput.
        /// </summary>
        public enum LogLevel
        {
            Info,
            Verbose,
            Error,
            Warning,
            Critical,
            Debug,
            /// <summary>情報 (Output_I)</summary>
            Information,
            /// <summary>情報 (Output_I)</summary>
            INFO,
            /// <summary>成功 (Output_I)</summary>
            Success,
            /// <summary>操作 (Output_I)</summary>
            OPERATION,
            /// <summary>システム (Output_I)</summary>
            SYSTEM,
            /// <summary>処理順 (Output_I)</summary>
            Sys_Seq,
            /// <summary>詳細 (Output_V)</summary>
            Detail,
            /// <summary>トレース (Output_V)</summary>
            TRACE,
            /// <summary>エラー (Output_E)</summary>
            ERROR,
            /// <summary>エラー (Output_E)</summary>
            ERR,
            /// <summary>エラー (Output_E)</summary>
            Err,
            /// <summary>ライブラリエラー (Output_E)</summary>
            Library_Err,
            /// <summary>デバッグ (Output_D)</summary>
            DEBUG,
        }

        private static readonly object _lock = new object();
        private readonly string _logDir;
        private readonly string _prefix;
        private readonly bool _enable;

        public bool Output_I { get; set; } = true;
        public bool Output_V { get; set; }
        public bool Output_E { get; set; } = true;
        public bool Output_W { get; set; } = true;
        public bool Output_C { get; set; } = true;
        public bool Output_D { get; set; }

        /// <summary>保持するログファイル数 (日数)</summary>
        public int LocCnt { get; set; } = 90;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="logDir">ログフォルダ (null：SharedInstance.AppDataPath\Log)</param>
        /// <param name="enable">false のときは何も書かない</param>
        public AppLogCtrl(string logDir, bool enable)
        {
            _logDir = logDir ?? Path.Combine(SharedInstance.AppDataPath, "Log");
            _prefix = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName) + "_";
            _enable = enable;
        }

        /// <summary>
        /// ログ初期設定: creates the log folder and deletes the oldest files beyond LocCnt.
        /// </summary>
        public void InitialSettintLog()
        {
            try
            {
                Directory.CreateDirectory(_logDir);
                var old = Directory.GetFiles(_logDir, _prefix + "*.log").OrderByDescending(f => f).Skip(Math.Max(LocCnt, 1));
                foreach (var file in old)
                {
                    File.Delete(file);
                }
            }
            catch (Exception)
            {
                // A log folder that cannot be made or cleaned must not stop the tool; Write then fails quietly too.
            }
        }

        /// <summary>
        /// ログ書き込み (情報レベル)
        /// </summary>
        /// <param name="items">内容</param>
        public void Write(params string[] items)
        {
            Write(LogLevel.Information, items);
        }

        /// <summary>
        /// ログ書き込み
        /// </summary>
        /// <param name="level">ログレベル</param>
        /// <param name="items">クラス名、メソッド名、内容など</param>
        public void Write(LogLevel level, params string[] items)
        {
            if (!_enable || !SharedInstance.EnableLog || !IsOutput(level))
            {
                return;
            }

            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "\t" + level + "\t" + string.Join("\t", items) + Environment.NewLine;
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(_logDir);
                    File.AppendAllText(Path.Combine(_logDir, _prefix + DateTime.Now.ToString("yyyyMMdd") + ".log"), line);
                }
            }
            catch (Exception)
            {
                // Logging never throws into the caller.
            }
        }

        private bool IsOutput(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Info:
                case LogLevel.Information:
                case LogLevel.INFO:
                case LogLevel.Success:
                case LogLevel.OPERATION:
                case LogLevel.SYSTEM:
                case LogLevel.Sys_Seq:
                    return Output_I;
                case LogLevel.Verbose:
                case LogLevel.Detail:
                case LogLevel.TRACE:
                    return Output_V;
                case LogLevel.Error:
                case LogLevel.ERROR:
                case LogLevel.ERR:
                case LogLevel.Err:
                case LogLevel.Library_Err:
                    return Output_E;
                case LogLevel.Warning: return Output_W;
                case LogLevel.Critical: return Output_C;
                default: return Output_D;
            }
        }
    }
}
