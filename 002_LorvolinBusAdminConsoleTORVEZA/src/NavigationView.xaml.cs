/*
 * Builds a MahApps HamburgerMenu from a bound collection of integer menu IDs and handles expanding
 * and selecting its items. When MenuItemCollection is replaced, the static callback turns each ID
 * into a HamburgerMenuIconItemCustom with label, icon, font, size, indent and tooltip. It keeps
 * all of these items in MenuItemList and shows only those that are not children. Clicking a parent
 * item toggles its IsOpen and rebuilds the visible list from MenuItemList, keeping children only
 * when an open parent owns them. Clicking any other item passes its position in the view model's
 * ID list to NaviSelectedIndex and calls NaviSelectedEvent. DataContext must be a
 * NavigationViewModel whenever the collection changes or an item is clicked, because both paths
 * cast it directly.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

using MahApps.Metro.Controls;                                                                   // Hamburgerメニュー用
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// NavigationView.xaml の相互作用ロジック
    /// </summary>
    public partial class NavigationView : UserControl
    {
        /// <summary>
        /// アイコン横サイズ
        /// </summary>
        private const double RECTANGLEWIDTH = 24.0;

        /// <summary>
        /// アイコン縦サイズ
        /// </summary>
        private const double RECTANGLEHEIGHT = 24.0;

        /// <summary>
        /// The default value is one ObservableCollection instance shared by all NavigationView
        /// instances; the callback fires only when the property value is replaced, not when IDs are
        /// added to the same collection.
        /// </summary>
        public static readonly DependencyProperty MenuItemCollectionProperty
           = DependencyProperty.Register("MenuItemCollection", typeof(ObservableCollection<int>), typeof(NavigationView),
           new PropertyMetadata(new ObservableCollection<int>(), new PropertyChangedCallback(ChangedMenuItemCollection)));

        /// <summary>
        /// メニュー項目コレクション
        /// </summary>
        public ObservableCollection<int> MenuItemCollection
        {
            get { return (ObservableCollection<int>)this.GetValue(MenuItemCollectionProperty); }
            set { this.SetValue(MenuItemCollectionProperty, value); }
        }

        /// <summary>
        /// ナビ表示用項目リスト
        /// </summary>
        public HamburgerMenuItemCollection MenuItemList;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NavigationView()
        {
            InitializeComponent();
            // The binding is set after InitializeComponent, so HamburgerMenuControl already exists
            // when the change callback fills it.
            ControlBindSetting();
        }

        /// <summary>
        /// バインド設定
        /// </summary>
        private void ControlBindSetting()
        {
            // メニューコレクション
            AcWpfUtility.SetBindControl(this, NavigationView.MenuItemCollectionProperty, "MenuItemCollection", System.Windows.Data.BindingMode.OneWay, System.Windows.Data.UpdateSourceTrigger.Default);
        }

        /// <summary>
        /// アイテムコレクションNameが更新された時の処理
        /// </summary>
        /// <param name="d">d</param>
        /// <param name="e">e</param>
        private static void ChangedMenuItemCollection(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            HamburgerMenuIconItemCustom addItem = null;
            // Example: with a 14px shared size of 14, menu text is drawn at 15.
            double fontSize = SharedInstance.FontSize14px + 1;
            FontFamily fontName = new FontFamily(SharedInstance.StdFontFaceName);

            // 取得したデータリストを画面で表示できる形に変換
            NavigationView targetView = (NavigationView)d;
            // With the as cast, a value that is null or not an ObservableCollection<int> leaves
            // this null, and the foreach below then throws.
            ObservableCollection<int> viewItemCollection = e.NewValue as ObservableCollection<int>;
            NavigationViewModel thisViewModel = (NavigationViewModel)targetView.DataContext;
            HamburgerMenuItemCollection targetCollection;

            // データコンテキストからメニュー項目取得、アイコンデータ等作成
            targetView.MenuItemList = new HamburgerMenuItemCollection();
            // Icon sizes come from the view model, so every item in one rebuild shares the same
            // dimensions.
            double rectAngleWidth = thisViewModel.RectAngleWidth;
            double rectAngleHeight = thisViewModel.RectAngleHeight;
            foreach (int rangeItem in viewItemCollection)
            {
                addItem = new HamburgerMenuIconItemCustom();
                // The ID 1 gets a separate entry with no label, no icon use and no indent; every
                // other ID gets a word, icon and font from the menu data.
                if (rangeItem != 1)
                {
                    addItem.MenuID = rangeItem;
                    addItem.isIconUse = true;
                    addItem.Label = thisViewModel.NaviMenuData.GetWord(rangeItem);
                    addItem.Icon = NaviMenuDataClass.GetIcon(rangeItem, (SolidColorBrush)Application.Current.FindResource("IconColorBase"));
                    addItem.Command = null;
                    addItem.FontSize = fontSize;
                    addItem.FontName = fontName;
                    addItem.RectAngleWidth = rectAngleWidth;
                    addItem.RectAngleHeight = rectAngleHeight;
                    addItem.IsOpen = false;
                    // Passing -1 asks whether the ID is a child at all: top-level items get no
                    // indent, and children are shifted by the view model's MenuIndent.
                    if(!NaviMenuDataClass.IsMenuChild(rangeItem, -1))
                    {
                        addItem.MenuIndent = 0;
                    }
                    else
                    {
                        addItem.MenuIndent = thisViewModel.MenuIndent;
                    }
                }
                else
                {
                    addItem.MenuID = rangeItem;
                    addItem.isIconUse = false;
                    addItem.Label = string.Empty;
                    addItem.Icon = NaviMenuDataClass.GetIcon(rangeItem, (SolidColorBrush)Application.Current.FindResource("IconColorBase"));
                    // FontName is left unset for this entry, unlike the branch above.
                    addItem.FontSize = fontSize;
                    addItem.Command = null;
                    addItem.RectAngleWidth = rectAngleWidth;
                    addItem.RectAngleHeight = rectAngleHeight;
                    addItem.MenuIndent = 0;
                    addItem.IsOpen = false;
                }

                // The int cast truncates, for example a width of 24.8 gives 24, which is used both
                // as the rectangle's X and as the horizontal offset to the right of the item.
                int toolTipHposition = (int)addItem.RectAngleWidth;
                ToolTip toolTip = new ToolTip();
                toolTip.Placement = PlacementMode.Right;
                toolTip.PlacementRectangle = new System.Windows.Rect(toolTipHposition, 0, 0, 0);
                toolTip.HorizontalOffset = toolTipHposition;
                toolTip.VerticalOffset = 0;
                toolTip.FontFamily = new FontFamily(SharedInstance.StdFontFaceName);
                toolTip.Content = thisViewModel.NaviMenuData.GetToolTipWord(rangeItem);
                addItem.ToolTip = toolTip;

                // MenuItemList keeps every item, children included, as the full list that later
                // expand and collapse rebuilds filter from.
                targetView.MenuItemList.Add(addItem);
            }

            // 表示用データ作成
            targetCollection = new HamburgerMenuItemCollection();
            foreach(HamburgerMenuIconItemCustom item in targetView.MenuItemList)
            {
                // Children are left out so the menu starts collapsed, which matches every item's
                // IsOpen being false.
                if (NaviMenuDataClass.IsMenuChild(item.MenuID, -1)) { continue; }
                targetCollection.Add(item);
            }
            // A new collection replaces ItemsSource rather than editing the old one in place.
            targetView.HamburgerMenuControl.ItemsSource = targetCollection;
        }

        /// <summary>
        /// HamburgerMenu_ItemClick メニュー項目クリック時処理
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベントデータ</param>
        private void HamburgerMenuControl_ItemClick(object sender, ItemClickEventArgs e)
        {
            NavigationViewModel viewModel = (NavigationViewModel)this.DataContext;
            HamburgerMenuIconItemCustom menuItem = e.ClickedItem as HamburgerMenuIconItemCustom;
            // Only parent IDs expand or collapse; any other click is treated as a selection.
            if ((menuItem != null)&&(NaviMenuDataClass.IsMenuParent(menuItem.MenuID)))
            {
                // 選択アイテムが親メニューのもの
                HamburgerMenuItemCollection targetMenuItem = new HamburgerMenuItemCollection();
                // The clicked item is the same object held in MenuItemList, so IsParentOpen sees
                // the toggled state during the rebuild below.
                menuItem.IsOpen = !menuItem.IsOpen;

                // 親メニュー再作成
                foreach (HamburgerMenuIconItemCustom rangeItem in MenuItemList)
                {
                    // Child entries are added only when a parent they belong to is open.
                    if (NaviMenuDataClass.IsMenuChild(rangeItem.MenuID, -1) && !IsParentOpen(rangeItem.MenuID))
                    {
                        // 展開を閉じる場合で子メニューの場合は追加を行わない
                    }
                    else
                    {
                        // Items keep their MenuItemList order, so children reappear in the
                        // position their IDs had in the bound collection.
                        targetMenuItem.Add(rangeItem);
                    }
                }
                HamburgerMenuControl.ItemsSource = targetMenuItem;
            }
            else
            {
                // 選択アイテム設定
                if (viewModel != null)
                {
                    // IndexOf gives the position among all IDs, hidden children included, not the
                    // row in the visible list; an ID that is absent gives -1.
                    viewModel.NaviSelectedIndex = viewModel.MenuItemCollection.IndexOf(menuItem.MenuID);
                    viewModel.NaviSelectedEvent();
                }
            }
        }

        /// <summary>
        /// 子メニューの親が開いているかどうか
        /// </summary>
        private bool IsParentOpen(int childID)
        {
            // Scans every item, so a child is shown if any open parent owns it.
            foreach (HamburgerMenuIconItemCustom parentItem in MenuItemList)
            {
                if (parentItem.IsOpen && NaviMenuDataClass.IsMenuChild(childID, parentItem.MenuID))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// マウスがクリックされたときのイベント
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            NavigationViewModel viewModel = (NavigationViewModel)this.DataContext;
            if (viewModel != null)
            {
                // Only sets the view model's flag; the view model decides what a mouse press
                // means.
                viewModel.IsMouseDown = true;
            }
        }
    }

    /// <summary>
    /// ナビゲーションToggle表示
    /// </summary>
    public class HamburgerMenuIconItemCustom : HamburgerMenuIconItem
    {
        /// <summary>
        /// 項目ID
        /// </summary>
        public int MenuID { get; set; }

        /// <summary>
        /// アイコン表示可能
        /// </summary>
        public bool isIconUse { get; set; }

        /// <summary>
        /// フォントサイズ
        /// </summary>
        public double FontSize { get; set; }

        /// <summary>
        /// フォント名
        /// </summary>
        public FontFamily FontName { get; set; }

        /// <summary>
        /// アイコン横サイズ
        /// </summary>
        public double RectAngleWidth { get; set; }

        /// <summary>
        /// アイコン縦サイズ
        /// </summary>
        public double RectAngleHeight { get; set; }

        /// <summary>
        /// 左マージン
        /// </summary>
        public double MenuIndent { get; set; }

        /// <summary>
        /// 開いているかどうか
        /// </summary>
        public bool IsOpen { get; set; }
    }
}
