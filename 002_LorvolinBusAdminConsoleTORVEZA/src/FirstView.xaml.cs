/*
 * Code-behind for a WPF user control that binds its named controls' text, margin, visibility,
 * enablement and width to view-model paths, and scales toggle and icon sizes by a width ratio.
 * When the adapter combo box selection changes, the image shows the wired or wireless icon
 * according to the FirstViewModel's WiredFlg. Clicking a tagged DockPanel flips the matching
 * toggle button in btnDic, and ToggleBtn_Checked recolours that button's parent panel from
 * application resources. The SetRow and SetColumn enums and SetPanelGrid place a panel at a grid
 * row and column.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Input; 
using System.Windows.Markup;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using System.Windows.Controls.Primitives;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// FirstView.xaml のロジック
    /// </summary>
    public partial class FirstView : UserControl
    {
        /// <summary>Icon設定項目とチェックボックスの対応</summary>
        private Dictionary<int, ToggleButton> btnDic;
        /// <summary>有線アイコン</summary>
        private IconItemData _wiredIcon { get; set; }
        /// <summary>無線アイコン</summary>
        private IconItemData _wiressIcon { get; set; }

        //--Icon位置--
        private enum SetRow
        {
            Row1 = 0,
            Row2,
            Row3,
            Row4
        }

        /// <summary>
        /// Column values step by two, so Column1, Column2 and Column3 map to grid columns 0, 2 and
        /// 4.
        /// </summary>
        private enum SetColumn
        {
            Column1 = 0,
            Column2 = Column1 + 2,
            Column3 = Column2 + 2
        }

        #region プロパティ
        /// <summary>トグルボタンサイズ</summary>
        public double ToggleBtnSize { get; set; }

        /// <summary>
        /// Icon edge length after scaling, applied to imgSelectNic's width and height.
        /// </summary>
        public double IconSize { get; set; }
        #endregion

        /// <summary>
        /// Unscaled base sizes; the constructor multiplies them by the width scaling ratio.
        /// </summary>
        private int TOGGLEBTNSIZE = 36;//パネルサイズ
        private int ICONSIZE = 24;//アイコンサイズ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FirstView()
        {
            // Must run first, because it creates the named controls that the bindings below use.
            InitializeComponent();

            //表示倍率取得
            ToggleBtnSize = TOGGLEBTNSIZE * AcWpfUtility.CalculationWidthScalingRatio();
            // With a ratio of 1.5, ToggleBtnSize becomes 36 × 1.5 = 54 and IconSize becomes 24 ×
            // 1.5 = 36.
            IconSize = ICONSIZE * AcWpfUtility.CalculationWidthScalingRatio();

            this.lblDescReSetting.SetBindControl(TextBlock.TextProperty, "WordModel.NextNWConfig", BindingMode.OneWay);
            this.lblDescReSetting.SetBindControl(MarginProperty, "Margin_DescReSetting", BindingMode.OneWay);
            // NicSelectVisible drives the visibility of five controls together: both labels, the
            // card, the combo box and the image.
            this.lblDescReSetting.SetBindControl(VisibilityProperty, "NicSelectVisible", BindingMode.OneWay);

            this.lblSelectNWAdpter.SetBindControl(TextBlock.TextProperty, "WordModel.SelectNetwork", BindingMode.OneWay);
            this.lblSelectNWAdpter.SetBindControl(MarginProperty, "Margin_SelectNWAdapter", BindingMode.OneWay);
            this.lblSelectNWAdpter.SetBindControl(VisibilityProperty, "NicSelectVisible", BindingMode.OneWay);

            this.cdSelectNIC.SetBindControl(MarginProperty, "Margin_CdSelectNic", BindingMode.OneWay);
            this.cdSelectNIC.SetBindControl(VisibilityProperty, "NicSelectVisible", BindingMode.OneWay);
            this.cdSelectNIC.SetBindControl(IsEnabledProperty, "NicSelectEnable", BindingMode.OneWay);
            this.cdSelectNIC.IsVisibleChanged += new DependencyPropertyChangedEventHandler(cdSelectNIC_IsVisibleChanged);
            
            //NIC
            this.cmbNicAdapter.SetBindControl(MarginProperty, "Margin_NicAdapter", BindingMode.OneWay);
            this.cmbNicAdapter.SetBindControl(WidthProperty, "ComboBoxWidth", BindingMode.OneWay);
            this.cmbNicAdapter.SetBindControl(VisibilityProperty, "NicSelectVisible", BindingMode.OneWay);
            // Each selection change reruns the icon choice, so the image follows the currently
            // chosen adapter type.
            this.cmbNicAdapter.SelectionChanged += new SelectionChangedEventHandler(changeNetworkInterfaceCard);
            
            //NIC Image
            this.imgSelectNic.SetBindControl(MarginProperty, "Margin_SelectNicImg", BindingMode.OneWay);
            this.imgSelectNic.SetBindControl(VisibilityProperty, "NicSelectVisible", BindingMode.OneWay);
            // Size is set once here from the scaled value and is not bound, so later ratio changes
            // do not resize the image.
            this.imgSelectNic.Width = IconSize;
            this.imgSelectNic.Height = IconSize;

            //IP取得
            this.chkGetDeviceInfo.SetBindControl(CheckBoxCustom.DispTextProperty, "WordModel.DetectDevice", BindingMode.OneWay);
            // TwoWay writes the user's tick back to DetectFlag, so the view model sees the choice
            // without extra code.
            this.chkGetDeviceInfo.SetBindControl(ToggleButton.IsCheckedProperty, "DetectFlag", BindingMode.TwoWay);
            this.chkGetDeviceInfo.SetBindControl(VisibilityProperty, "ChkGetDeviceInfoVisible", BindingMode.TwoWay);

            //今後表示しない
            this.chkNoDispry.SetBindControl(CheckBoxCustom.DispTextProperty, "WordModel.NotDispry", BindingMode.OneWay);
            // TwoWay stores the "don't show again" choice in NoDispFirstViewFlag.
            this.chkNoDispry.SetBindControl(ToggleButton.IsCheckedProperty, "NoDispFirstViewFlag", BindingMode.TwoWay);

            //next btn
            this.btnNext.SetBindControl(ContentProperty, "WordModel.Next", BindingMode.OneWay);
            // The button runs StartCommand when clicked, while its visibility and enablement come
            // from separate view-model flags.
            this.btnNext.SetBindControl(Button.CommandProperty, "StartCommand", BindingMode.OneWay);
            this.btnNext.SetBindControl(VisibilityProperty, "BtnNextVisible", BindingMode.OneWay);
            this.btnNext.SetBindControl(IsEnabledProperty, "BtnNextEnable", BindingMode.OneWay);
            this.btnNext.SetBindControl(WidthProperty, "ButtonWidth", BindingMode.OneWay);
            this.btnNext.SetBindControl(ToolTipProperty, "WordModel.NextTooltip", BindingMode.OneWay);

            //アイコン取得
            System.Windows.Media.SolidColorBrush ibase = (SolidColorBrush)Application.Current.FindResource("CardBaseBrush");
            new IconItemData("navigation_IpSetting", ibase);
            new IconItemData("navigation_AdminUser", ibase);
            new IconItemData("navigation_Download", ibase);
            new IconItemData("navigation_Upload", ibase);
            new IconItemData("navigation_FirmVerUp", ibase);
            new IconItemData("navigation_Initialize", ibase);

            // Adapter icons use the IconColorBase brush, while the first group of navigation icons
            // uses CardBaseBrush.
            System.Windows.Media.SolidColorBrush wb = (SolidColorBrush)Application.Current.FindResource("IconColorBase");
            // These two are kept in fields because the selection handler swaps the image content
            // between them.
            _wiredIcon = new IconItemData("wiredNetworkAdapter", wb);
            _wiressIcon = new IconItemData("wiressNetworkAdapter", wb);

            new IconItemData("navigation_IpSetting", wb);
            new IconItemData("navigation_AdminUser", wb);
            new IconItemData("navigation_Download", wb);
            new IconItemData("navigation_Upload", wb);
            new IconItemData("navigation_FirmVerUp", wb);
            new IconItemData("navigation_Initialize", wb);
            new IconItemData("navigation_CamSetting", wb);
            new IconItemData("navigation_CgiListSend", wb);
            new IconItemData("navigation_RecSetting", wb);
            new IconItemData("navigation_CaCertificate", wb);
            new IconItemData("navigation_Initialize", wb);
            new IconItemData("navigation_ExtSoftware", wb);
        }

        /// <summary>
        /// NIC選択変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void changeNetworkInterfaceCard(object sender, RoutedEventArgs e)
        {
            // DataContext must be a FirstViewModel or null, since a direct cast is used here.
            var vm = (FirstViewModel)DataContext;
            // With no view model attached yet, the image is left unchanged.
            if (vm == null)
            {
                return;
            }

            // WiredFlg true shows the wired icon, and false shows the wireless one.
            if (vm.WiredFlg)
            {
                this.imgSelectNic.Content = this._wiredIcon.Icon;
            }
            else
            {
                this.imgSelectNic.Content = this._wiressIcon.Icon;
            }
        }

        /// <summary>
        /// ToggleBtn.Checkedイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToggleBtn_Checked(object sender, RoutedEventArgs e)
        {
            // The cast requires the sender to be a ToggleButton, so the null check only covers a
            // null sender.
            ToggleButton btn = (ToggleButton)sender;
            if (btn != null)
            {
                // The button's direct parent must be a DockPanel for this cast to succeed.
                DockPanel item = (DockPanel)btn.Parent;
                // IsChecked is a nullable bool, so both false and null fall through to the
                // unselected background.
                if (btn.IsChecked == true)
                {
                    item.Background = (SolidColorBrush)Application.Current.FindResource("SelectionBackGroundBase");
                }
                else
                {
                    item.Background = (SolidColorBrush)Application.Current.FindResource("CardBackground");
                }
            }
        }

        /// <summary>
        /// TextBlock.Clickイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BasicMode_TextBlockClick(object sender, MouseButtonEventArgs e)
        {
            // The `as` cast lets events from non-DockPanel senders return quietly.
            DockPanel panel = sender as DockPanel;
            if (panel == null)
            {
                return;
            }

            int id = 0;
            // The panel's Tag must be set, because ToString is called on it. If parsing fails, id
            // becomes 0 and is still looked up.
            int.TryParse(panel.Tag.ToString(), out id);
            if (this.btnDic.ContainsKey(id))
            {
                // Negating a nullable bool flips true and false, and leaves null as null.
                this.btnDic[id].IsChecked = !this.btnDic[id].IsChecked;
            }
        }

        /// <summary>
        /// NIC設定パネルvisibilityイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cdSelectNIC_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The new value of IsVisible arrives boxed, so it is unboxed to a bool here.
            bool b = (bool)e.NewValue;
        }

        /// <summary>
        /// 設定領域のposition変更ハンドラ
        /// </summary>
        private void IconPositionChange(Object sender, DependencyPropertyChangedEventArgs e)
        {
            Panel p = (Panel)sender;
        }

        /// <summary>
        /// Panelの左端原点とする場所をGridに指定する
        /// </summary>
        /// <param name="panel">対象パネル</param>
        /// <param name="row">行</param>
        /// <param name="column">列</param>
        private void SetPanelGrid(Panel panel, int row, int column)
        {
            // Row and column are attached properties, so they only take effect when the panel sits
            // inside a Grid. For example, Column2 places it in grid column 2.
            Grid.SetRow(panel, row);
            Grid.SetColumn(panel, column);
        }
    }
}
