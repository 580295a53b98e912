using System.Windows;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// ログインエラー画面用ビューモデルクラス
    /// </summary>
    public class LoginErrWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LoginErrWindowViewModel()
        {
            WindowWidth = 520;
            WindowHeight = 240;
            ContentMargin = new Thickness(AcWpfDefine.Margin20pxW, AcWpfDefine.Margin10pxH, AcWpfDefine.Margin20pxW, AcWpfDefine.Margin10pxH);
            OkCommand = new DelegateCommand(Ok);
        }

        /// <summary>「初期化する」チェックボックスの表示</summary>
        public Visibility ChkboxVisible { get; set; } = Visibility.Collapsed;

        /// <summary>認証エラー表示</summary>
        public Visibility AuthErrorVisible { get; set; } = Visibility.Visible;

        /// <summary>ツール続行不可表示</summary>
        public Visibility ToolEndVisible { get; set; } = Visibility.Collapsed;

        /// <summary>「初期化する」チェックボックスの状態</summary>
        public bool InitializeChecked { get; set; }

        /// <summary>
        /// 初期化する (true only when the box was checked, OK pressed and the initialization confirmed)
        /// </summary>
        public bool InitializeCheck { get; private set; }

        /// <summary>OKボタン</summary>
        public DelegateCommand OkCommand { get; private set; }

        /// <summary>
        /// OK: a checked box asks for confirmation through INFOINITIALIZE before it counts.
        /// </summary>
        private void Ok()
        {
            if (InitializeChecked)
            {
                var args = new AdminConsoleEventArgs { EventID = (int)AcWpfDefine.LoginExtraEventIdList.INFOINITIALIZE };
                GenerateAdminConsoleEvent(args);
                InitializeCheck = args.Result_Bool;
            }
            CloseWindow(true);
        }
    }
}
