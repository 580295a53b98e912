/*
 * Code-behind for the home view; its constructor only loads the layout defined in XAML.
 */
using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// HomeView.xaml に対する相互作用ロジック
    /// </summary>
    public partial class HomeView: UserControl
    {
        public HomeView()
        {
            InitializeComponent();
        }
    }
}
