using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// データグリッドの選択行をビューモデルへ渡すビヘイビア
    /// SelectedItems always holds the rows selected in the grid (a new list on each selection change), so
    /// the context menu commands act on them. When the XAML gives SelectedItems no binding, the behavior
    /// binds it to the grid's DataContext.SelectedItems (HomeViewModel.SelectedItems) itself.
    /// </summary>
    public class SelectedItemsBehavior : Behavior<DataGrid>
    {
        #region 依存関係プロパティ

        /// <summary>
        /// 選択行 (DataGrid.SelectedItems の写し)
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IEnumerable<object>), typeof(SelectedItemsBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 選択行
        /// </summary>
        public IEnumerable<object> SelectedItems
        {
            get { return (IEnumerable<object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        #endregion

        #region Behavior

        /// <summary>
        /// グリッドに付いたとき: selection changes are followed from now on
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            if (BindingOperations.GetBindingExpressionBase(this, SelectedItemsProperty) == null)
            {
                BindingOperations.SetBinding(this, SelectedItemsProperty, new Binding("DataContext.SelectedItems")
                {
                    Source = AssociatedObject,
                    Mode = BindingMode.OneWayToSource,
                });
            }

            AssociatedObject.SelectionChanged += DataGrid_SelectionChanged;
            UpdateSelectedItems();
        }

        /// <summary>
        /// グリッドから外れるとき
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.SelectionChanged -= DataGrid_SelectionChanged;
            base.OnDetaching();
        }

        #endregion

        #region Private Method

        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged bubbles up from selectors inside the cells too: only the grid's own counts.
            if (e.OriginalSource != AssociatedObject)
            {
                return;
            }
            UpdateSelectedItems();
        }

        /// <summary>
        /// 選択行を写す
        /// </summary>
        private void UpdateSelectedItems()
        {
            SelectedItems = AssociatedObject.SelectedItems.Cast<object>().ToList();
        }

        #endregion
    }
}
