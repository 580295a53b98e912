using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// ログイン画面 (Cancel closes the dialog with false through IsCancel)
    /// </summary>
    public partial class LoginWindowView : UserControl
    {
        public LoginWindowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox cannot be bound: its SecurePassword goes to the view model on each change.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((LoginWindowViewModel)DataContext).Password = PasswordInput.SecurePassword;
        }
    }
}
