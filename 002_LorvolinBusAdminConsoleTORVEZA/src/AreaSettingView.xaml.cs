/*
 * Builds the area settings screen by binding each named XAML control to view-model properties in
 * the constructor. Caption labels read one way from WordModel paths, editable values flow both
 * ways on each text change, and the OK button runs OkCommand. Two password boxes share one input
 * limit and one show-password checkbox, whose Checked and Unchecked events switch masking in code
 * rather than through a binding. When the control loads while enabled, it hands its loaded state
 * to an AreaSettingViewModel found in DataContext.
 */
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using Lorvolin.Bus.AdminConsole.AcCommon;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// [Interaction logic for AreaSettingView.xaml](http://stackoverflow.com/questions/3597236/interaction-logic-for-window-xaml)
    /// </summary>
    public partial class AreaSettingView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// All bindings use paths only, so they resolve against whatever DataContext the control
        /// receives later; nothing here sets the view model itself.
        /// </summary>
        public AreaSettingView()
        {
            // Must run first, because the named controls used below are created by the XAML load;
            // binding before it would hit null fields.
            InitializeComponent();

            #region Bind control with ViewModel

            // <--------------------------------  T E X T   B L O C K  ----------------------------------> 
            lblNotificationToolIdTitle.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.NotificationToolIdTitle", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // Values use TwoWay with PropertyChanged so the view model sees each change at once,
            // while the captions around them use OneWay because they only display WordModel text.
            lblNotificationToolIdValue.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "NotificationToolIdValue", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);

            lblNotificationToolNameTitle.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.NotificationToolNameTitle", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            txtNotificationToolNameValue.SetBindControl(System.Windows.Controls.TextBox.TextProperty,
                "NotificationToolNameValue", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);
            // The tool name box takes its input limit from Utility under the NMAN_TOOL_NAME id,
            // set directly rather than bound, so it is fixed at construction.
            this.txtNotificationToolNameValue.InputLimit = Utility.CreateInputLimit(Utility.INPUTLIMIT_ID.NMAN_TOOL_NAME);


            lblRecvMsgPortTitle.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.RecvMsgPortTitle", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            txtRecvMsgPortValue.SetBindControl(System.Windows.Controls.TextBox.TextProperty,
                "RecvMsgPortValue", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);
            // The port box gets its own limit under the RECV_MSG_PORT id, separate from the tool
            // name limit.
            this.txtRecvMsgPortValue.InputLimit = Utility.CreateInputLimit(Utility.INPUTLIMIT_ID.RECV_MSG_PORT);

            #region ----- Password -----

            lblNotePasswordStateTitle1.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.NotePasswordStateTitle1", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            lblNotePasswordStateTitle2.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.NotePasswordStateTitle2", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // The password state text is display-only, so the user cannot push a value back into
            // NotePasswordStateValue.
            lblNotePasswordStateValue.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "NotePasswordStateValue", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // SecureText is bound TwoWay on PropertyChanged, so Password in the view model tracks
            // each edit of the first box.
            txtPasswd.SetBindControl(PasswordBoxCustom.SecureTextProperty,
                "Password", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);

            // Both password boxes bind to the same InputLimitPassword, so a change to that one
            // property updates the limit of both.
            txtPasswd.SetBindControl(PasswordBoxCustom.InputLimitExProperty,
                "InputLimitPassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            txtPasswd.SetBindControl(MaterialDesignThemes.Wpf.HintAssist.HintProperty,
                "WordModel.Password", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            txtRePasswd.SetBindControl(PasswordBoxCustom.SecureTextProperty,
                "RePassword", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.PropertyChanged);

            txtRePasswd.SetBindControl(PasswordBoxCustom.InputLimitExProperty,
                "InputLimitPassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            txtRePasswd.SetBindControl(MaterialDesignThemes.Wpf.HintAssist.HintProperty,
                "WordModel.RePassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // Only the confirm box has its enabled state bound, letting the view model lock
            // re-entry through IsEnableRePassword while the first box stays editable.
            txtRePasswd.SetBindControl(IsEnabledProperty,
                "IsEnableRePassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // The checkbox state is mirrored into DispPasswdChecked, but the masking itself is
            // applied by the event handler below, not by the view model.
            chkVisiblePasswd.SetBindControl(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty,
                "DispPasswdChecked", System.Windows.Data.BindingMode.TwoWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            chkVisiblePasswd.SetBindControl(CheckBoxCustom.DispTextProperty,
                "WordModel.VisiblePassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // Các dòng chỉ dùng để xử lý chức năng hiển thị Password ở ô textbox (new password và confirm password)
            chkVisiblePasswd.Checked += chkVisiblePasswd_Checked;
            // One handler serves both events because it reads IsChecked again instead of relying
            // on which event fired.
            chkVisiblePasswd.Unchecked += chkVisiblePasswd_Checked;

            lblNotePassword.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.NotePassword", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            #endregion ----- Password -----

            lblNote.SetBindControl(System.Windows.Controls.TextBlock.TextProperty,
                "WordModel.Note", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);


            // <--------------------------------  B U T T O N  ----------------------------------> 
            // Button OK
            btnOK.SetBindControl(System.Windows.Controls.ContentControl.ContentProperty,
                "WordModel.BtnOk", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            // The button's enabled state follows whatever CanExecute OkCommand reports, since no
            // IsEnabled binding is set here.
            btnOK.SetBindControl(System.Windows.Controls.Primitives.ButtonBase.CommandProperty,
                "OkCommand", System.Windows.Data.BindingMode.OneWay,
                System.Windows.Data.UpdateSourceTrigger.Default);

            #endregion Bind control with ViewModel
        }

        // Các event xử lý check show password
        #region Visible Password event

        private void chkVisiblePasswd_Checked(object sender, RoutedEventArgs e)
        {
            // Nếu check mode = TRUE thì hiển thị nội dung password
            if (this.chkVisiblePasswd.IsChecked == true)
            {
                this.txtPasswd.IsMasked = false;
                this.txtRePasswd.IsMasked = false;
            }
            else // Nếu check mode = FALSE thì che giấu do password
            {
                // Also reached when IsChecked is null, so an indeterminate checkbox keeps both
                // boxes masked.
                this.txtPasswd.IsMasked = true;
                this.txtRePasswd.IsMasked = true;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender is cast directly, so this handler expects to be attached to an
            // AreaSettingView itself.
            AreaSettingView view = (AreaSettingView)sender;
            // A disabled view skips the update, leaving the view model's IsLoaded unchanged.
            if (view != null && view.IsEnabled)
            {
                // The as cast yields null when DataContext is unset or of another type, and then
                // nothing is written.
                var viewModel = view.DataContext as AreaSettingViewModel;
                if (viewModel != null)
                    viewModel.IsLoaded = view.IsLoaded;
            }
        }

        #endregion Visible Password event
    }
}
