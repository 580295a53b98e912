// Replacement for the ControlzEx package, which NuGet does not serve here (see WpfPackages.cs).
// ControlzEx's BadgedEx, the base of MaterialDesignThemes' Badged.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace ControlzEx
{
    /// <summary>
    /// バッジ付きコンテンツ: the content with the badge (a number or text) drawn over its top right corner.
    /// No badge is drawn while Badge is null or an empty string.
    /// </summary>
    public class BadgedEx : ContentControl
    {
        #region 定数

        /// <summary>バッジのテンプレート部品名</summary>
        private const string PART_BADGE_CONTAINER = "PART_BadgeContainer";

        #endregion

        #region 依存関係プロパティ

        /// <summary>バッジ</summary>
        public static readonly DependencyProperty BadgeProperty
            = DependencyProperty.Register("Badge", typeof(object), typeof(BadgedEx), new FrameworkPropertyMetadata(null, OnBadgeChanged));

        /// <summary>バッジ</summary>
        public object Badge
        {
            get { return GetValue(BadgeProperty); }
            set { SetValue(BadgeProperty, value); }
        }

        private static readonly DependencyPropertyKey IsBadgeSetPropertyKey
            = DependencyProperty.RegisterReadOnly("IsBadgeSet", typeof(bool), typeof(BadgedEx), new PropertyMetadata(false));

        /// <summary>バッジ有無</summary>
        public static readonly DependencyProperty IsBadgeSetProperty = IsBadgeSetPropertyKey.DependencyProperty;

        /// <summary>バッジ有無</summary>
        public bool IsBadgeSet
        {
            get { return (bool)GetValue(IsBadgeSetProperty); }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BadgedEx()
        {
            Template = CreateTemplate();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// バッジ変更: updates IsBadgeSet.
        /// </summary>
        private static void OnBadgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            bool isSet = e.NewValue != null && !(e.NewValue is string text && text.Length == 0);
            d.SetValue(IsBadgeSetPropertyKey, isSet);
        }

        /// <summary>
        /// テンプレート: the content, and over it a round badge at the top right, hidden while IsBadgeSet is false.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));

            var badge = new FrameworkElementFactory(typeof(Border), PART_BADGE_CONTAINER);
            badge.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            badge.SetValue(VerticalAlignmentProperty, VerticalAlignment.Top);
            badge.SetValue(Border.CornerRadiusProperty, new CornerRadius(8));
            badge.SetValue(Border.PaddingProperty, new Thickness(4, 0, 4, 0));
            badge.SetValue(MinWidthProperty, 16.0);
            badge.SetResourceReference(Border.BackgroundProperty, "SecondaryHueMidBrush");
            badge.SetValue(TextElement.ForegroundProperty, Brushes.White);
            grid.AppendChild(badge);

            var badgeContent = new FrameworkElementFactory(typeof(ContentPresenter));
            badgeContent.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(BadgeProperty));
            badgeContent.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
            badge.AppendChild(badgeContent);

            var template = new ControlTemplate(typeof(BadgedEx)) { VisualTree = grid };
            var hide = new Trigger { Property = IsBadgeSetProperty, Value = false };
            hide.Setters.Add(new Setter(VisibilityProperty, Visibility.Collapsed, PART_BADGE_CONTAINER));
            template.Triggers.Add(hide);
            return template;
        }

        #endregion
    }
}
