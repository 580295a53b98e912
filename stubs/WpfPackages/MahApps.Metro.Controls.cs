// Replacement for the MahApps.Metro package, which NuGet does not serve here (see WpfPackages.cs).
// MahApps.Metro controls used by the admin console (002): MetroWindow with RightWindowCommands,
// WindowCommands, HamburgerMenu (items list, content, ItemClick), its item classes and DropDownButton.
// Each is the plainest working control: templates are built in code, without the package's looks.
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;

namespace MahApps.Metro.Controls
{
    /// <summary>
    /// Metro window: a Window whose RightWindowCommands are shown in a row at the top right, above the content.
    /// </summary>
    public class MetroWindow : Window
    {
        #region 依存関係プロパティ

        /// <summary>右上のコマンド (ボタン列)</summary>
        public static readonly DependencyProperty RightWindowCommandsProperty
            = DependencyProperty.Register("RightWindowCommands", typeof(WindowCommands), typeof(MetroWindow),
                new PropertyMetadata(null, OnRightWindowCommandsChanged));

        /// <summary>右上のコマンド (ボタン列)</summary>
        public WindowCommands RightWindowCommands
        {
            get { return (WindowCommands)GetValue(RightWindowCommandsProperty); }
            set { SetValue(RightWindowCommandsProperty, value); }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MetroWindow()
        {
            Template = CreateTemplate();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// The commands are logical children of the window, so they inherit its DataContext and resources.
        /// </summary>
        private static void OnRightWindowCommandsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MetroWindow window = (MetroWindow)d;
            if (e.OldValue != null)
            {
                window.RemoveLogicalChild(e.OldValue);
            }
            if (e.NewValue != null)
            {
                window.AddLogicalChild(e.NewValue);
            }
        }

        /// <summary>
        /// 画面テンプレート: border, adorner layer, the commands docked at the top right, then the content.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));

            var adorner = new FrameworkElementFactory(typeof(AdornerDecorator));
            border.AppendChild(adorner);

            var dock = new FrameworkElementFactory(typeof(DockPanel));
            adorner.AppendChild(dock);

            var commands = new FrameworkElementFactory(typeof(ContentPresenter));
            commands.SetValue(DockPanel.DockProperty, Dock.Top);
            commands.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Right);
            commands.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(RightWindowCommandsProperty));
            dock.AppendChild(commands);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            dock.AppendChild(content);

            return new ControlTemplate(typeof(MetroWindow)) { VisualTree = border };
        }

        #endregion
    }

    /// <summary>
    /// ウィンドウコマンド: the window's command buttons, laid out in a row.
    /// </summary>
    public class WindowCommands : ItemsControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WindowCommands()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            ItemsPanel = new ItemsPanelTemplate(panel);
        }
    }

    /// <summary>
    /// 項目クリックイベントハンドラ
    /// </summary>
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// 項目クリックイベントデータ
    /// </summary>
    public class ItemClickEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="clickedItem">クリックされた項目</param>
        public ItemClickEventArgs(object clickedItem)
        {
            ClickedItem = clickedItem;
        }

        /// <summary>クリックされた項目</summary>
        public object ClickedItem { get; private set; }
    }

    /// <summary>
    /// ハンバーガーメニュー項目 (label, tooltip, tag and an optional command run when the item is clicked)
    /// </summary>
    public class HamburgerMenuItem
    {
        /// <summary>表示文字列</summary>
        public string Label { get; set; }

        /// <summary>ツールチップ (the item's list entry shows it)</summary>
        public object ToolTip { get; set; }

        /// <summary>任意データ</summary>
        public object Tag { get; set; }

        /// <summary>クリック時のコマンド (null: none)</summary>
        public ICommand Command { get; set; }

        /// <summary>コマンドパラメータ</summary>
        public object CommandParameter { get; set; }
    }

    /// <summary>
    /// アイコン付きハンバーガーメニュー項目
    /// </summary>
    public class HamburgerMenuIconItem : HamburgerMenuItem
    {
        /// <summary>アイコン (an element or any content)</summary>
        public object Icon { get; set; }
    }

    /// <summary>
    /// ハンバーガーメニュー項目コレクション
    /// </summary>
    public class HamburgerMenuItemCollection : ObservableCollection<HamburgerMenuItem>
    {
    }

    /// <summary>
    /// ハンバーガーメニュー: a list of items (ItemsSource drawn with ItemTemplate) on the left and the content
    /// on the right. Clicking an item raises ItemClick and then runs the item's command.
    /// </summary>
    public class HamburgerMenu : ContentControl
    {
        #region 定数

        /// <summary>項目リストのテンプレート部品名</summary>
        private const string PART_BUTTONS_LIST = "PART_ButtonsListView";

        #endregion

        #region 依存関係プロパティ

        /// <summary>項目リスト</summary>
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(HamburgerMenu), new PropertyMetadata(null));

        /// <summary>項目リスト</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>項目テンプレート</summary>
        public static readonly DependencyProperty ItemTemplateProperty
            = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(HamburgerMenu), new PropertyMetadata(null));

        /// <summary>項目テンプレート</summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        #endregion

        #region イベント

        /// <summary>項目クリック</summary>
        public event ItemClickEventHandler ItemClick;

        #endregion

        #region フィールド

        /// <summary>項目リスト (テンプレート部品)</summary>
        private ListBox _buttonsList;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public HamburgerMenu()
        {
            Template = CreateTemplate();
        }

        #endregion

        #region メソッド

        /// <summary>
        /// テンプレート適用: the item list's mouse-up (also when already handled) reports the click.
        /// </summary>
        public override void OnApplyTemplate()
        {
            if (_buttonsList != null)
            {
                _buttonsList.RemoveHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ButtonsList_MouseLeftButtonUp));
            }
            base.OnApplyTemplate();
            _buttonsList = GetTemplateChild(PART_BUTTONS_LIST) as ListBox;
            if (_buttonsList != null)
            {
                _buttonsList.AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(ButtonsList_MouseLeftButtonUp), true);
            }
        }

        /// <summary>
        /// 項目リストのクリック: the item under the mouse, if any, is the clicked item.
        /// </summary>
        private void ButtonsList_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            ListBoxItem container = source == null ? null : ItemsControl.ContainerFromElement(_buttonsList, source) as ListBoxItem;
            if (container == null)
            {
                return;
            }
            OnItemClick(_buttonsList.ItemContainerGenerator.ItemFromContainer(container));
        }

        /// <summary>
        /// 項目クリック処理: raises ItemClick, then runs the item's command when it can execute.
        /// </summary>
        /// <param name="item">クリックされた項目</param>
        protected virtual void OnItemClick(object item)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(item));

            HamburgerMenuItem menuItem = item as HamburgerMenuItem;
            if (menuItem != null && menuItem.Command != null && menuItem.Command.CanExecute(menuItem.CommandParameter))
            {
                menuItem.Command.Execute(menuItem.CommandParameter);
            }
        }

        /// <summary>
        /// メニューテンプレート: the item list docked left (each entry shows the item's tooltip), the content beside it.
        /// </summary>
        private static ControlTemplate CreateTemplate()
        {
            var dock = new FrameworkElementFactory(typeof(DockPanel));
            dock.SetValue(BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));

            var itemStyle = new Style(typeof(ListBoxItem));
            itemStyle.Setters.Add(new Setter(ToolTipProperty, new System.Windows.Data.Binding("ToolTip")));
            itemStyle.Setters.Add(new Setter(HorizontalContentAlignmentProperty, HorizontalAlignment.Stretch));

            var list = new FrameworkElementFactory(typeof(ListBox), PART_BUTTONS_LIST);
            list.SetValue(DockPanel.DockProperty, Dock.Left);
            list.SetValue(ItemsControl.ItemsSourceProperty, new TemplateBindingExtension(ItemsSourceProperty));
            list.SetValue(ItemsControl.ItemTemplateProperty, new TemplateBindingExtension(ItemTemplateProperty));
            list.SetValue(ItemsControl.ItemContainerStyleProperty, itemStyle);
            list.SetValue(ScrollViewer.HorizontalScrollBarVisibilityProperty, ScrollBarVisibility.Disabled);
            dock.AppendChild(list);

            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            dock.AppendChild(content);

            return new ControlTemplate(typeof(HamburgerMenu)) { VisualTree = dock };
        }

        #endregion
    }

    /// <summary>
    /// ドロップダウンボタン: a button (one content child) that opens its ContextMenu below itself when clicked; its
    /// ItemsSource (menu items) fills that menu.
    /// </summary>
    public class DropDownButton : Button
    {
        /// <summary>メニューの項目</summary>
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DropDownButton),
                new PropertyMetadata(null, (d, e) => ((DropDownButton)d).ContextMenu = new ContextMenu { ItemsSource = (IEnumerable)e.NewValue }));

        /// <summary>メニューの項目</summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// クリック: opens the drop-down menu, if one is set, then runs the click as a button does.
        /// </summary>
        protected override void OnClick()
        {
            if (ContextMenu != null)
            {
                ContextMenu.PlacementTarget = this;
                ContextMenu.Placement = PlacementMode.Bottom;
                ContextMenu.IsOpen = true;
            }
            base.OnClick();
        }
    }
}
