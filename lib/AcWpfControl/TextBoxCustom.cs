using System;
using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムテキストボックス
    /// A TextBox that carries the input limit (InputLimitSettings, made by Utility/AcWpfUtility.CreateInputLimit)
    /// of the item it edits, and keeps what is typed or pasted within it.
    /// </summary>
    public class TextBoxCustom : TextBox
    {
        #region 依存関係プロパティ

        /// <summary>入力制限</summary>
        public static readonly DependencyProperty InputLimitProperty
            = DependencyProperty.Register("InputLimit", typeof(InputLimitSettings), typeof(TextBoxCustom), new PropertyMetadata(null));

        /// <summary>入力制限</summary>
        public InputLimitSettings InputLimit
        {
            get { return (InputLimitSettings)GetValue(InputLimitProperty); }
            set { SetValue(InputLimitProperty, value); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 入力の制限: typed or pasted text over the limit (characters not allowed, too long) is cut to it.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (InputLimit != null && !InputLimit.IsAllowed(Text))
            {
                string limited = InputLimit.Limit(Text);
                int caret = Math.Max(0, CaretIndex - (Text.Length - limited.Length));
                Text = limited;
                CaretIndex = caret;
                return;
            }
            base.OnTextChanged(e);
        }

        #endregion
    }
}
