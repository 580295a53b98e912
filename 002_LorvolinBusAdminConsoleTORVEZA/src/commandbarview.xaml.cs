/*
 * Wires a command bar's title, filter box and action buttons to view-model paths, and fills the
 * button icons with the theme foreground brush. The constructor first builds the named controls
 * through InitializeComponent, then links each control property to a source path through
 * SetBindControl, and finally draws the icons once. The ColorChanged dependency property is itself
 * bound to IsColorChange, so whenever that value flips, the change callback redraws every icon
 * with the current ForeColorBase resource. Icon redraws after construction therefore depend on the
 * view model toggling IsColorChange.
 */
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Windows;
using System.Windows.Media;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    public partial class CommandBarView
    {
        /// <summary>
        /// Registered with a default of false and with CtrlColorChanged as its change callback. The
        /// callback runs only when the effective value actually changes: going from false to true
        /// redraws the icons, but setting true again while already true does not.
        /// </summary>
        public static readonly DependencyProperty ColorChangedProperty
            = DependencyProperty.Register("ColorChanged", typeof(bool), typeof(CommandBarView)
                                        , new PropertyMetadata(false, CtrlColorChanged));
        /// <summary>
        /// Plain wrapper over GetValue and SetValue. Bindings set the value without passing through
        /// it, so any extra logic belongs in CtrlColorChanged rather than here.
        /// </summary>
        public bool ColorChanged
        {
            get { return (bool)GetValue(ColorChangedProperty); }
            set { SetValue(ColorChangedProperty, value); }
        }
        public CommandBarView()
        {
            // Must come first, because it creates the named fields such as txtTitleWord and
            // btnDetect that every binding call below uses.
            this.InitializeComponent();

            // Only the title text and the filter's selected column and filter text request TwoWay,
            // so those are the values the controls can hand back to the source. The rest are
            // passed without a mode.
            this.txtTitleWord.SetBindControl(System.Windows.Controls.TextBlock.TextProperty, "SelectTitleWord", System.Windows.Data.BindingMode.TwoWay);
            this.txtTitleWord.SetBindControl(System.Windows.Controls.TextBlock.FontSizeProperty, "FontSize20px");
            this.txtTitleWord.SetBindControl(System.Windows.Controls.TextBlock.FontFamilyProperty, "FontName");
            this.txtTitleWord.SetBindControl(System.Windows.Controls.TextBlock.MarginProperty, "Margin_TitleWord");

            this.filterCtrl.SetBindControl(FilterCtrl.ItemListProperty, "FilterColItems");
            this.filterCtrl.SetBindControl(FilterCtrl.SelectItemIDProperty, "FilterColId", System.Windows.Data.BindingMode.TwoWay);
            this.filterCtrl.SetBindControl(FilterCtrl.FilterTextProperty, "FilterString", System.Windows.Data.BindingMode.TwoWay);
            this.filterCtrl.SetBindControl(FilterCtrl.HintTextProperty, "WordModel.SearchFilter");
            this.filterCtrl.SetBindControl(FilterCtrl.MarginProperty, "Margin_FilterCtrl");
            // The filter, like the detect, update, user and delete buttons, is enabled by
            // IsDeviceNotifyPage, so one source value switches that whole group on or off.
            this.filterCtrl.SetBindControl(IsEnabledProperty, "IsDeviceNotifyPage");
            
            // The detect button has no command bound here, unlike the other action buttons: its
            // drop-down lists detection on the same network, on another network, and manual add.
            this.btnDetect   .SetBindControl(MahApps.Metro.Controls.DropDownButton.ItemsSourceProperty, "SelectListItemDetectDevice");
            // ToolTipProperty, WidthProperty, HeightProperty and IsEnabledProperty are static
            // fields inherited from FrameworkElement and UIElement, so naming them through
            // TextBlock still sets those properties on the button. Width and height both come from
            // BtnSize, giving a square button whose inner content is sized by IconSize.
            this.btnDetect   .SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.DetectTip");
            this.btnDetect   .SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "BtnSize");
            this.btnDetect   .SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "BtnSize");
            this.btnDetect   .SetBindControl(System.Windows.Controls.TextBlock.IsEnabledProperty, "IsDeviceNotifyPage");
            this.contentDetect.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "IconSize");
            this.contentDetect.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "IconSize");

            this.btnUpdate   .SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.UpdateTip");
            this.btnUpdate   .SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "BtnSize");
            this.btnUpdate   .SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "BtnSize");
            // Its drop-down lists the device data and snapshot updates.
            this.btnUpdate   .SetBindControl(MahApps.Metro.Controls.DropDownButton.ItemsSourceProperty, "SelectListItemUpdate");
            this.btnUpdate   .SetBindControl(System.Windows.Controls.TextBlock.IsEnabledProperty, "IsDeviceNotifyPage");
            this.contentUpdate.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "IconSize");
            this.contentUpdate.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "IconSize");

            this.btnCert     .SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.UserTip");
            this.btnCert     .SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "BtnSize");
            this.btnCert     .SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "BtnSize");
            this.btnCert     .SetBindControl(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, "UserMngCommand");
            this.btnCert     .SetBindControl(System.Windows.Controls.TextBlock.IsEnabledProperty, "IsDeviceNotifyPage");
            this.contentUser .SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "IconSize");
            this.contentUser .SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "IconSize");

            this.btnDelete   .SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.DeleteTip");
            this.btnDelete   .SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "BtnSize");
            this.btnDelete   .SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "BtnSize");
            this.btnDelete   .SetBindControl(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, "DeleteDataCommand");
            this.btnDelete   .SetBindControl(System.Windows.Controls.TextBlock.IsEnabledProperty, "IsDeviceNotifyPage");
            this.contentDelete.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "IconSize");
            this.contentDelete.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,  "IconSize");

            this.btnUpdateTerminals.SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.UpdateTerminalsTip");
            this.btnUpdateTerminals.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty,   "BtnSize");
            this.btnUpdateTerminals.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty,  "BtnSize");
            this.btnUpdateTerminals.SetBindControl(System.Windows.Controls.Primitives.ButtonBase.CommandProperty,  "UpdateManualCommand");
            // Unlike the other action buttons, this one is enabled by its own
            // UpdateTerminalsEnable value, and IconItemSet sets no icon content for it.
            this.btnUpdateTerminals.SetBindControl(System.Windows.Controls.TextBlock.IsEnabledProperty, "UpdateTerminalsEnable");

            this.btnNotificate.SetBindControl(System.Windows.Controls.TextBlock.ToolTipProperty, "WordModel.NotifyTip");
            this.btnNotificate.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty, "BtnSize");
            this.btnNotificate.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "BtnSize");
            this.btnNotificate.SetBindControl(System.Windows.Controls.TextBlock.MarginProperty, "Margin_Notificate");
            // The notification button gets no IsEnabled binding, so it stays usable whatever
            // IsDeviceNotifyPage holds.
            this.btnNotificate.SetBindControl(System.Windows.Controls.Primitives.ButtonBase.CommandProperty, "NotificateCommand");

            this.vbBadge.SetBindControl(System.Windows.Controls.TextBlock.WidthProperty, "IconSize");
            this.vbBadge.SetBindControl(System.Windows.Controls.TextBlock.HeightProperty, "IconSize");

            this.badgeNotificate.SetBindControl(ControlzEx.BadgedEx.BadgeProperty, "NotificateNum");
            // Binds this view's own ColorChanged to IsColorChange, which is how colour changes in
            // the source reach CtrlColorChanged.
            this.SetBindControl(ColorChangedProperty, "IsColorChange");

            // Draws the icons once at construction, since a bound value that stays at the default
            // false never fires the change callback.
            IconItemSet();
        }

        private static void CtrlColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it recovers the instance from d. The null
            // check skips any object that is not a CommandBarView.
            CommandBarView view = d as CommandBarView;
            if(view != null)
            {
                view.IconItemSet();
            }
        }

        private void IconItemSet()
        {
            // The brush is looked up anew on every call, so a redraw picks up whatever
            // ForeColorBase holds at that moment. FindResource throws if the key is missing, and
            // the cast throws if the resource is not a SolidColorBrush.
            SolidColorBrush bshFore = (SolidColorBrush)Application.Current.FindResource("ForeColorBase");

            // Each redraw builds new IconItemData objects from an icon key and the brush, and only
            // their Icon is kept as button content.
            IconItemData itemAutoDetect = new IconItemData("autoDetect", bshFore);
            IconItemData itemUpdateDevice = new IconItemData("updateDevice", bshFore);
            IconItemData itemUserModification = new IconItemData("userModification", bshFore);
            IconItemData itemDelete = new IconItemData("delete", bshFore);
            IconItemData itemDisplayInfo = new IconItemData("displayInfo", bshFore);

            this.contentDetect.Content = itemAutoDetect.Icon;
            this.contentUpdate.Content = itemUpdateDevice.Icon;
            this.contentUser.Content = itemUserModification.Icon;
            this.contentDelete.Content = itemDelete.Icon;

            // The notification icon goes into the badge control itself rather than into a separate
            // content holder, so the icon and the NotificateNum badge sit on the same control.
            this.badgeNotificate.Content = itemDisplayInfo.Icon;
        }
    }
}
