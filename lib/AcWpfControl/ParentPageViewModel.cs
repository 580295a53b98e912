namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// 親ページ用ビューモデル (the type of NavigationContentViewModel.SettingMenuBaseVM)
    /// </summary>
    public class ParentPageViewModel : ViewModelBase
    {
    }
}
