using System;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// ログインツール　アプリケーション
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// [メソッド概要]
        /// エントリポイント
        /// The Application must exist before MainController, whose constructor writes the theme into
        /// Application.Current.Resources. args[0] is "from_mnt" when the admin console starts the tool.
        /// </summary>
        /// <returns>MainController.Run の戻り値 (1：ログイン成功、-1：二重起動、-2：キャンセル、0：例外)</returns>
        [STAThread]
        public static int Main(string[] args)
        {
            var app = new App();
            // The dialogs run one after another without Application.Run: closing one must not end the dispatcher.
            app.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var controller = new MainController();
            return controller.Run(args.Length > 0 ? args[0] : string.Empty);
        }
    }
}
