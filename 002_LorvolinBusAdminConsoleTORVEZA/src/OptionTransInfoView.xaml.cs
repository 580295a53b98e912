using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// OptionTransInfoView.xaml の相互作用ロジック
    /// オプション画面の通信設定ページ: every binding is in the XAML (DataContext: OptionTransInfoViewModel).
    /// </summary>
    public partial class OptionTransInfoView : UserControl
    {
        /// <summary>
        /// 初期処理
        /// </summary>
        public OptionTransInfoView()
        {
            InitializeComponent();
        }
    }
}
