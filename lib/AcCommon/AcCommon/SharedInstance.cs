using System;
using System.IO;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// ツール共通インスタンス (ログ、語句、フォント、フォルダ)
    /// </summary>
    public static class SharedInstance
    {
        /// <summary>標準フォントサイズ (FontSize14px の倍率をかける前の値)</summary>
        public const float FontSizeDefault = 14f;

        /// <summary>アプリケーションログ</summary>
        public static AppLogCtrl AppLog { get; set; }

        /// <summary>語句管理</summary>
        public static WordingCtrl Wording { get; set; }

        /// <summary>表示言語</summary>
        public static WordingCtrl.LanguageType Language { get; set; }

        /// <summary>
        /// 配布データフォルダ (語句ファイル、既定オプション): the Data folder beside the exe.
        /// </summary>
        public static string DataPath { get; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");

        /// <summary>
        /// ツールデータフォルダ (ユーザーのオプション、認証情報、ログ), shared by every user of the machine:
        /// CommonApplicationData\MobileNotification (C:\ProgramData\MobileNotification on Windows).
        /// </summary>
        public static string AppDataPath { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MobileNotification");

        /// <summary>標準フォント名</summary>
        public static string StdFontFaceName { get; set; }

        /// <summary>フォントサイズ (基準 14px、文字サイズ設定の倍率込み)</summary>
        public static float FontSize14px { get; set; } = FontSizeDefault;
        public static float FontSize20px { get; set; }
        public static float FontSize13px { get; set; }
        public static float FontSize16px { get; set; }
        public static float FontSize18px { get; set; }
        public static float FontSize12px { get; set; }

        /// <summary>ログ出力の有無 (false でどのレベルも書かない)</summary>
        public static bool EnableLog { get; set; } = true;
    }
}
