using System.Windows.Controls;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// カスタムコンボボックス
    /// A ComboBox for ComboItemInfo lists: an item shows its ValueString (ComboItemInfo.ToString) and its
    /// value is ComboItemInfo.Value (SelectedValue).
    /// </summary>
    public class ComboBoxCustom : ComboBox
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboBoxCustom()
        {
            SelectedValuePath = nameof(ComboItemInfo.Value);
        }
    }
}
