using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IpAddrRangeSearchView.xaml の相互作用ロジック (the bindings are in the XAML; the DataContext is
    /// IpAddrRangeSearchViewModel, set by AcWpfUtility.OpenSimpleWindowView)
    /// </summary>
    public partial class IpAddrRangeSearchView : UserControl
    {
        /// <summary>
        /// 初期処理
        /// </summary>
        public IpAddrRangeSearchView()
        {
            InitializeComponent();
        }
    }
}
