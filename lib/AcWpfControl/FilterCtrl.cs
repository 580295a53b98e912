/*
 * Builds its own content in code: a ComboBoxCustom, then a TextBox with a hint TextBlock laid over
 * it. Every part binds to this control's dependency properties, so a page binds only ItemList,
 * SelectItemID, FilterText and HintText. Choosing an item writes its Value to SelectItemID, and
 * each keystroke writes FilterText. OnFilterTextChanged then shows the hint or hides it.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// フィルターコントロール
    /// A column choice (ItemList, the chosen item's Value is SelectItemID) and the filter text (FilterText,
    /// updated on every keystroke); HintText shows in the text box while it is empty. SelectItemID and
    /// FilterText bind TwoWay by default.
    /// </summary>
    public class FilterCtrl : UserControl
    {
        #region 依存関係プロパティ

        /// <summary>対象列の選択肢</summary>
        public static readonly DependencyProperty ItemListProperty
            = DependencyProperty.Register("ItemList", typeof(List<ComboItemInfo>), typeof(FilterCtrl), new PropertyMetadata(null));

        /// <summary>対象列の選択肢</summary>
        public List<ComboItemInfo> ItemList
        {
            get { return (List<ComboItemInfo>)GetValue(ItemListProperty); }
            set { SetValue(ItemListProperty, value); }
        }

        /// <summary>選択中の対象列 (ComboItemInfo.Value)</summary>
        public static readonly DependencyProperty SelectItemIDProperty
            = DependencyProperty.Register("SelectItemID", typeof(int), typeof(FilterCtrl),
                new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>選択中の対象列 (ComboItemInfo.Value)</summary>
        public int SelectItemID
        {
            get { return (int)GetValue(SelectItemIDProperty); }
            set { SetValue(SelectItemIDProperty, value); }
        }

        /// <summary>フィルター文字列</summary>
        public static readonly DependencyProperty FilterTextProperty
            = DependencyProperty.Register("FilterText", typeof(string), typeof(FilterCtrl),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnFilterTextChanged));

        /// <summary>フィルター文字列</summary>
        public string FilterText
        {
            get { return (string)GetValue(FilterTextProperty); }
            set { SetValue(FilterTextProperty, value); }
        }

        /// <summary>ヒント文字列</summary>
        public static readonly DependencyProperty HintTextProperty
            = DependencyProperty.Register("HintText", typeof(string), typeof(FilterCtrl), new PropertyMetadata(string.Empty));

        /// <summary>ヒント文字列</summary>
        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        #endregion

        #region フィールド

        /// <summary>ヒント表示</summary>
        private readonly TextBlock _hint = new TextBlock();

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FilterCtrl()
        {
            var combo = new ComboBoxCustom { MinWidth = 100, Margin = new Thickness(0, 0, 4, 0), VerticalAlignment = VerticalAlignment.Center };
            // Source = this makes the path resolve on this control, not on the DataContext that
            // the page's own bindings to ItemList use.
            combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(ItemList)) { Source = this });
            // ComboBoxCustom sets SelectedValuePath to Value, so SelectedValue is the chosen
            // ComboItemInfo.Value. TwoWay lets a SelectItemID set by the view model select the
            // item with that Value.
            combo.SetBinding(System.Windows.Controls.Primitives.Selector.SelectedValueProperty,
                new Binding(nameof(SelectItemID)) { Source = this, Mode = BindingMode.TwoWay });

            var text = new TextBox { MinWidth = 150, VerticalAlignment = VerticalAlignment.Center };
            // The TextBox default trigger is LostFocus; PropertyChanged pushes every keystroke to
            // FilterText, so the filter follows the typing.
            text.SetBinding(TextBox.TextProperty,
                new Binding(nameof(FilterText)) { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            // Clicks pass through the hint to the text box underneath, so clicking on the hint
            // still focuses the text box.
            _hint.IsHitTestVisible = false;
            _hint.Opacity = 0.56;
            _hint.VerticalAlignment = VerticalAlignment.Center;
            _hint.Margin = new Thickness(4, 0, 0, 0);
            _hint.SetBinding(TextBlock.TextProperty, new Binding(nameof(HintText)) { Source = this });

            // Both children sit in the same Grid cell. The hint is added second, so it is drawn on
            // top of the text box.
            var textArea = new Grid();
            textArea.Children.Add(text);
            textArea.Children.Add(_hint);

            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(combo);
            panel.Children.Add(textArea);
            Content = panel;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// フィルター文字列変更: the hint shows only while the text is empty.
        /// </summary>
        private static void OnFilterTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FilterCtrl ctrl = (FilterCtrl)d;
            // The callback does not run for the empty default, so the hint starts at its default
            // Visible, which matches the empty text. Typing "a" collapses it; deleting that
            // character back to "" shows it again.
            ctrl._hint.Visibility = string.IsNullOrEmpty((string)e.NewValue) ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion
    }
}
