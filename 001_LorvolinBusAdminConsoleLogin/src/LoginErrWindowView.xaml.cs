/*
 * Code-behind for the login error dialog: it only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// ログインエラー画面
    /// </summary>
    public partial class LoginErrWindowView : UserControl
    {
        public LoginErrWindowView()
        {
            InitializeComponent();
        }
    }
}
