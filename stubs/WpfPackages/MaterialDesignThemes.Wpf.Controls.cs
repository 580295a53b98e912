// Replacement for the MaterialDesignThemes package, which NuGet does not serve here (see WpfPackages.cs).
// MaterialDesignThemes controls used by the admin console (002): Card, Badged (over ControlzEx's BadgedEx)
// and HintAssist. Looks are taken from the theme resources that PaletteHelper sets (MaterialDesignPaper,
// SecondaryHueMidBrush).
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf
{
    /// <summary>
    /// カード: content on a padded, rounded paper-coloured background.
    /// </summary>
    public class Card : ContentControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public Card()
        {
            SetResourceReference(BackgroundProperty, "MaterialDesignPaper");
            Padding = new Thickness(4);
            Template = CreateTemplate();
        }

        /// <summary>
        /// カードテンプレート
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.SetValue(Border.CornerRadiusProperty, new CornerRadius(2));
            border.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            return new ControlTemplate(typeof(Card)) { VisualTree = border };
        }
    }

    /// <summary>
    /// バッジ付きコンテンツ (the badge itself is ControlzEx.BadgedEx.Badge)
    /// </summary>
    public class Badged : ControlzEx.BadgedEx
    {
    }

    /// <summary>
    /// ヒント (入力欄が空のときに表示する文字列) の添付プロパティ
    /// </summary>
    public static class HintAssist
    {
        /// <summary>ヒント</summary>
        public static readonly DependencyProperty HintProperty
            = DependencyProperty.RegisterAttached("Hint", typeof(object), typeof(HintAssist), new FrameworkPropertyMetadata(null));

        /// <summary>ヒント設定</summary>
        public static void SetHint(DependencyObject element, object value)
        {
            element.SetValue(HintProperty, value);
        }

        /// <summary>ヒント取得</summary>
        public static object GetHint(DependencyObject element)
        {
            return element.GetValue(HintProperty);
        }
    }
}
