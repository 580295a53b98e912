/*
 * Builds the version-info view's bindings in code, each by a property path matching a member of
 * OptionVersionInfoViewModel. It also opens any hyperlink in this view as a separate process.
 */
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Navigation;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// OptionVersionInfoView.xaml の相互作用ロジック
    /// </summary>
    public partial class OptionVersionInfoView : UserControl
    {
        /// <summary>
        /// 初期処理
        /// </summary>
        public OptionVersionInfoView()
        {
            // This must run first, because it creates the named controls used by every binding
            // below.
            InitializeComponent();

            /// 依存関係を登録
            (cdVersionInfoArea).SetBindControl(MarginProperty, "Margin_cdVersionInfoArea", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfoTitle).SetBindControl(TextBlock.TextProperty, "WordModel.LvlVersionInfoTitle", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfoTitle).SetBindControl(TextBlock.FontSizeProperty, "MiddleTitleFontSize", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfoTitle).SetBindControl(MarginProperty, "Margin_lvlVersionInfoTitle", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfoHeader).SetBindControl(TextBlock.TextProperty, "WordModel.LvlVersionInfoHeader", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfoHeader).SetBindControl(MarginProperty, "Margin_lvlVersionInfoHeader", BindingMode.OneWay, UpdateSourceTrigger.Default);
            (lvlVersionInfo).SetBindControl(MarginProperty, "Margin_lvlVersionInfo", BindingMode.OneWay, UpdateSourceTrigger.Default);
        }

        /// <summary>
        /// ブラウザを起動する
        /// </summary>
        /// <param name="sender">Hyperlink</param>
        /// <param name="e"></param>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Starts a process for the link's URI text, which hands it to the system's registered
            // handler.
            Process.Start(new ProcessStartInfo(e.Uri.OriginalString));
            // Marking the event handled stops WPF from also trying to navigate to the URI itself.
            e.Handled = true;
        }
    }
}
