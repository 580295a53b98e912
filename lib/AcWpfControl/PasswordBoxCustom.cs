using System.Reflection;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Lorvolin.Bus.AdminConsole.AcCommon;
using MaterialDesignThemes.Wpf;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムパスワードボックス
    /// PasswordBox is sealed, so this control holds one, plus a TextBox that shows the same password in
    /// clear while IsMasked is false. The password is exchanged as SecureText (a SecureString, TwoWay by
    /// default); the hint (MaterialDesignThemes HintAssist.Hint set on this control) shows while it is empty.
    /// </summary>
    public class PasswordBoxCustom : UserControl
    {
        #region 依存関係プロパティ

        /// <summary>パスワード (SecureString)</summary>
        public static readonly DependencyProperty SecureTextProperty
            = DependencyProperty.Register("SecureText", typeof(SecureString), typeof(PasswordBoxCustom),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSecureTextChanged));

        /// <summary>パスワード (SecureString)</summary>
        public SecureString SecureText
        {
            get { return (SecureString)GetValue(SecureTextProperty); }
            set { SetValue(SecureTextProperty, value); }
        }

        /// <summary>入力制限</summary>
        public static readonly DependencyProperty InputLimitExProperty
            = DependencyProperty.Register("InputLimitEx", typeof(InputLimitSettings), typeof(PasswordBoxCustom), new PropertyMetadata(null));

        /// <summary>入力制限</summary>
        public InputLimitSettings InputLimitEx
        {
            get { return (InputLimitSettings)GetValue(InputLimitExProperty); }
            set { SetValue(InputLimitExProperty, value); }
        }

        /// <summary>伏字表示 (true：伏字、false：平文表示)</summary>
        public static readonly DependencyProperty IsMaskedProperty
            = DependencyProperty.Register("IsMasked", typeof(bool), typeof(PasswordBoxCustom), new PropertyMetadata(true, OnIsMaskedChanged));

        /// <summary>伏字表示 (true：伏字、false：平文表示)</summary>
        public bool IsMasked
        {
            get { return (bool)GetValue(IsMaskedProperty); }
            set { SetValue(IsMaskedProperty, value); }
        }

        #endregion

        #region フィールド

        /// <summary>伏字入力欄</summary>
        private readonly PasswordBox _passwordBox = new PasswordBox();

        /// <summary>平文入力欄</summary>
        private readonly TextBox _plainBox = new TextBox();

        /// <summary>ヒント表示</summary>
        private readonly TextBlock _hint = new TextBlock();

        /// <summary>入力欄同士の同期中</summary>
        private bool _isSyncing;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PasswordBoxCustom()
        {
            _plainBox.Visibility = Visibility.Collapsed;

            _hint.IsHitTestVisible = false;
            _hint.Opacity = 0.56;
            _hint.VerticalAlignment = VerticalAlignment.Center;
            _hint.Margin = new Thickness(4, 0, 0, 0);
            _hint.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(HintAssist.HintProperty), Source = this });

            var grid = new Grid();
            grid.Children.Add(_passwordBox);
            grid.Children.Add(_plainBox);
            grid.Children.Add(_hint);
            Content = grid;

            _passwordBox.PasswordChanged += PasswordBox_PasswordChanged;
            _plainBox.TextChanged += PlainBox_TextChanged;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 伏字入力欄の変更: the clear box and SecureText follow.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_isSyncing)
            {
                return;
            }
            _isSyncing = true;
            try
            {
                string text = ApplyInputLimit(_passwordBox.Password);
                if (text != _passwordBox.Password)
                {
                    _passwordBox.Password = text;
                    // Setting Password puts the caret at the start: it goes back after the password (PasswordBox's
                    // private Select(start, length)), so that what is typed next goes after what was kept.
                    typeof(PasswordBox).GetMethod("Select", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(int), typeof(int) }, null)
                        .Invoke(_passwordBox, new object[] { text.Length, 0 });
                }
                _plainBox.Text = text;
                SetCurrentValue(SecureTextProperty, _passwordBox.SecurePassword);
            }
            finally
            {
                _isSyncing = false;
            }
            UpdateHint();
        }

        /// <summary>
        /// 平文入力欄の変更: the password box and SecureText follow.
        /// </summary>
        private void PlainBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isSyncing)
            {
                return;
            }
            _isSyncing = true;
            try
            {
                string text = ApplyInputLimit(_plainBox.Text);
                if (text != _plainBox.Text)
                {
                    int caret = System.Math.Max(0, _plainBox.CaretIndex - (_plainBox.Text.Length - text.Length));
                    _plainBox.Text = text;
                    _plainBox.CaretIndex = caret;
                }
                _passwordBox.Password = text;
                SetCurrentValue(SecureTextProperty, _passwordBox.SecurePassword);
            }
            finally
            {
                _isSyncing = false;
            }
            UpdateHint();
        }

        /// <summary>
        /// SecureText 変更 (from the view model): both boxes show the new password.
        /// </summary>
        private static void OnSecureTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBoxCustom box = (PasswordBoxCustom)d;
            if (box._isSyncing)
            {
                return;
            }
            string text = ((SecureString)e.NewValue).ConvertToString();
            if (text == box._passwordBox.Password)
            {
                return;
            }
            box._isSyncing = true;
            try
            {
                box._passwordBox.Password = text;
                box._plainBox.Text = text;
            }
            finally
            {
                box._isSyncing = false;
            }
            box.UpdateHint();
        }

        /// <summary>
        /// 伏字表示の切替: shows the password box or the clear box.
        /// </summary>
        private static void OnIsMaskedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PasswordBoxCustom box = (PasswordBoxCustom)d;
            bool isMasked = (bool)e.NewValue;
            box._passwordBox.Visibility = isMasked ? Visibility.Visible : Visibility.Collapsed;
            box._plainBox.Visibility = isMasked ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// 入力制限 (InputLimitEx): typed or pasted text over the limit is cut to it.
        /// </summary>
        private string ApplyInputLimit(string text)
        {
            InputLimitSettings limit = InputLimitEx;
            return limit == null || limit.IsAllowed(text) ? text : limit.Limit(text);
        }

        /// <summary>
        /// ヒント表示更新 (shown only while the password is empty)
        /// </summary>
        private void UpdateHint()
        {
            _hint.Visibility = _passwordBox.Password.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
    }
}
