using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.Login
{
    /// <summary>
    /// [クラス概要]
    /// 新規ユーザー登録画面 (Cancel closes the dialog with false through IsCancel)
    /// </summary>
    public partial class EntryLoginUserView : UserControl
    {
        public EntryLoginUserView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// PasswordBox cannot be bound: both SecurePasswords go to the view model on each change.
        /// </summary>
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            var vm = (EntryLoginUserViewModel)DataContext;
            vm.Password = PasswordInput.SecurePassword;
            vm.RePassword = RePasswordInput.SecurePassword;
        }
    }
}
