using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ManualAddView.xaml の相互作用ロジック (the bindings are in the XAML; the DataContext is
    /// ManualAddViewModel, set by AcWpfUtility.OpenSimpleWindowView)
    /// </summary>
    public partial class ManualAddView : UserControl
    {
        /// <summary>
        /// 初期処理
        /// </summary>
        public ManualAddView()
        {
            InitializeComponent();
        }
    }
}
