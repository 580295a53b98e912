using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムチェックボックス
    /// A CheckBox whose label is DispText (bound to a word of the view model); IsChecked, Checked/Unchecked
    /// and Command are the CheckBox's own.
    /// </summary>
    public class CheckBoxCustom : CheckBox
    {
        #region 依存関係プロパティ

        /// <summary>表示文字列</summary>
        public static readonly DependencyProperty DispTextProperty
            = DependencyProperty.Register("DispText", typeof(string), typeof(CheckBoxCustom), new PropertyMetadata(string.Empty, OnDispTextChanged));

        /// <summary>表示文字列</summary>
        public string DispText
        {
            get { return (string)GetValue(DispTextProperty); }
            set { SetValue(DispTextProperty, value); }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 表示文字列変更: the text becomes the check box's content.
        /// </summary>
        private static void OnDispTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CheckBoxCustom)d).Content = e.NewValue;
        }

        #endregion
    }
}
