using System;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// [クラス概要]
    /// 管理コンソール　アプリケーション
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// [メソッド概要]
        /// エントリポイント
        /// Login.exe starts the console as `MobileNotification.exe &lt;encoded user&gt; &lt;encoded password&gt; &lt;1|0&gt;`
        /// (1: a user was just registered). A new user sees the window at once; a known user starts hidden
        /// in the tray. Closing the window only hides it: the tray's Exit ends the program
        /// (MainController.CloseApp).
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            SingletonHelper.Instance.LoginUser = args.Length > 0 ? args[0] : string.Empty;
            SingletonHelper.Instance.LoginPwd = args.Length > 1 ? args[1] : string.Empty;
            SingletonHelper.Instance.IsNewUser = args.Length > 2 ? args[2] : "0";

            // ログ (default settings until MainModel.InitOptionSetting applies the options)
            SharedInstance.AppLog = new AppLogCtrl(null, true);
            SharedInstance.AppLog.InitialSettintLog();

            // The Application must exist before the main window, whose controller writes the theme into its resources.
            App app = new App();
            app.InitializeComponent();
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            MainWindowView window = new MainWindowView();
            if (SingletonHelper.Instance.IsNewUser == "1")
            {
                window.Show();
            }
            app.Run();
        }
    }
}
