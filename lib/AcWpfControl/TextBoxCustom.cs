using System.Windows;
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムテキストボックス
    /// A TextBox that carries the input limit (InputLimitSettings, made by Utility/AcWpfUtility.CreateInputLimit)
    /// of the item it edits.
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
    }
}
