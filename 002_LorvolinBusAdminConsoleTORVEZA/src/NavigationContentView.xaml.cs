using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Windows.Media.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// NavigationContentView.xaml の相互作用ロジック
    /// </summary>
    public partial class NavigationContentView : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NavigationContentView()
        {
            // 通常の初期化処理
            InitializeComponent();

            // バインド設定
            AcWpfUtility.SetBindControl(this.crlMenuItemVM, ContentControl.ContentProperty, "TargetVM", System.Windows.Data.BindingMode.TwoWay, System.Windows.Data.UpdateSourceTrigger.Default);
        }

        /// <summary>
        /// Closeボタン Clickイベントハンドラー
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// IsOpen状態が変わったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flyoutPanel_IsOpenChanged(object sender, RoutedEventArgs e)
        {
        }
    }
}
