using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// AdminInitialSetView.xaml の相互作用ロジック (the bindings are in the XAML; the DataContext is
    /// AdminInitialSetViewModel, set by AcWpfUtility.OpenSimpleWindowView)
    /// </summary>
    public partial class AdminInitialSetView : UserControl
    {
        /// <summary>
        /// 初期処理
        /// </summary>
        public AdminInitialSetView()
        {
            InitializeComponent();
        }
    }
}
