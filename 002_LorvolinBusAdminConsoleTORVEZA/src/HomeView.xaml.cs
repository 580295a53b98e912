/*
 * Code-behind for a WPF view that shows a grid of devices with alarm and thumbnail permission
 * flags, and binds its labels, auto-update check box and OK button to properties of a
 * HomeViewModel DataContext. When check boxes in the grid change, DeviceList_CheckBoxStateChanged
 * keeps the edited row's two flags consistent, recounts both flags over all rows into the view
 * model, and turns a per-row text cell red with a formatted message for devices the view model
 * reports as old. Finding that cell goes through TryToFindGridCell and FindVisualChild, which walk
 * row containers and the visual tree and return null instead of throwing. One context menu is
 * built in the constructor and is attached to or removed from the grid by the selection and
 * right-click handlers, with _isRightClick carrying state from the mouse-up handler to the next
 * selection change.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using MobileNotification.Model;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Interaction logic for HomeView.xaml
    /// </summary>
    public partial class HomeView : UserControl
    {
        #region private members

        /// <summary>
        /// Built once in the constructor and reused; handlers only attach or detach this same
        /// instance and never rebuild it.
        /// </summary>
        private ContextMenu _contextMenu;
        /// <summary>
        /// Set by a right-button release on the grid, and cleared on every selected-cells change,
        /// so it only affects the next such change.
        /// </summary>
        private Boolean _isRightClick;

        #endregion
        #region constructor

        public HomeView()
        {
            // Initialize all XAML components
            this.InitializeComponent();

            // Binding setup below runs after InitializeComponent because the named controls exist
            // only after that call.
            _isRightClick = false;

            #region Page Controls Bind

            // ラベル「「通知パソコンID」表示欄　のバインド」
            // 基本情報
            // Notification PC ID
            AcWpfUtility.SetBindControl(lblNotificationToolIdTitle, TextBlock.TextProperty, "WordModel.NotificationToolIdTitle");
            //通知ツールID値
            AcWpfUtility.SetBindControl(lblNotificationToolIdValue, TextBlock.TextProperty, "NotificationToolIdValue");

            // 親機ｰ通知スレーブ端末間アラーム許可注記欄　のバインド
            // [Note] The master unit-khi notification slave terminal cha Alarm permit annotation field is bind
            AcWpfUtility.SetBindControl(lblNote, TextBlock.TextProperty, "WordModel.Note");
            // 親機ｰ通知スレーブ端末サムネイル表示許可注記欄　のバインド
            // [Note] The master unit-khi notification slave terminal cha Thumbnail display permit annotation field is bind
            AcWpfUtility.SetBindControl(lblNoteThumbnail, TextBlock.TextProperty, "WordModel.NoteThumbnail");
            
            // ラベル「「設備一覧」表示欄　のバインド」
            // Show the list of facilities
            AcWpfUtility.SetBindControl(lblTerminalListTitle, TextBlock.TextProperty, "WordModel.TerminalListTitle");
            
            // ラベル「「アラーム取得許可」表示欄　のバインド」
            // Alarm acquisition permission
            AcWpfUtility.SetBindControl(lblPermitAlarmTitle, TextBlock.TextProperty, "WordModel.PermitAlarmTitle");
            // Paths without the WordModel prefix carry live values such as counts; paths with it
            // carry display text.
            AcWpfUtility.SetBindControl(lblAlarmCount, TextBlock.TextProperty, "AlarmCount");

            // ラベル「「配下管理端末台数」表示欄　のバインド」
            AcWpfUtility.SetBindControl(lblTerminalsCount, TextBlock.TextProperty, "TerminalsCount");
            
            // ラベル「「サムネイル取得許可」表示欄　のバインド」
            // Acquisition permission thumbnails
            AcWpfUtility.SetBindControl(lblPermitThumbnailTitle, TextBlock.TextProperty, "WordModel.PermitThumbnailTitle");
            // サムネイル取得中端末台数 取得
            AcWpfUtility.SetBindControl(lblThumbnailCount, TextBlock.TextProperty, "ThumbnailCount");

            // ラベル「「アラーム更新時間」表示欄　のバインド」
            // Alarm update time
            AcWpfUtility.SetBindControl(lblUpdateTimeTitle, TextBlock.TextProperty, "WordModel.UpdateTimeTitle");
            // アラーム更新時間　の　値
            // Value of time of alarm update
            AcWpfUtility.SetBindControl(lblUpdateTimeValue, TextBlock.TextProperty, "UpdateTimeValue");
            // アラーム自動更新
            // Alarm automatic update
            AcWpfUtility.SetBindControl(chkAutoUpdate, CheckBoxCustom.DispTextProperty, "WordModel.AutoUpdate");
            // アラーム自動更新
            // Alarm automatic update
            AcWpfUtility.SetBindControl(chkAutoUpdate, CheckBoxCustom.IsCheckedProperty, "IsAutoUpdate", BindingMode.TwoWay, UpdateSourceTrigger.Default);
            // アラーム更新エラーメッセージ
            // Alarm update error message
            AcWpfUtility.SetBindControl(lblUpdateErrorMsg, TextBlock.TextProperty, "UpdateErrorMsg");
            
            // 「編集」ボタン　のバインド
            // Edit button containing Binding
            AcWpfUtility.SetBindControl(btnOK, Button.ContentProperty, "WordModel.BtnOk");
            // The OK button takes both its caption and its command from the view model, so whether
            // it is enabled follows the bound command.
            AcWpfUtility.SetBindControl(btnOK, Button.CommandProperty, "OkCommand");            
            // リサイズ追加
            // Resize add
            this.SizeChanged += MainWindow_Resize;
            
            #endregion
            // Each item below gets its header, command and margin from paths given to
            // SetBindControl; the thumbnail item also gets a visibility path, so it can hide along
            // with the thumbnail column.
            _contextMenu = new ContextMenu();

            var item = new MenuItem();
            AcWpfUtility.SetBindControl(item, HeaderedItemsControl.HeaderProperty, "WordModel.PermitAlarmMenu");
            AcWpfUtility.SetBindControl(item, MenuItem.CommandProperty, "PermitAlarmMenuCommand");
            AcWpfUtility.SetBindControl(item, FrameworkElement.MarginProperty, "ControlMargin");
            _contextMenu.Items.Add(item);

            item = new MenuItem();
            AcWpfUtility.SetBindControl(item, HeaderedItemsControl.HeaderProperty, "WordModel.PermitThumbnailMenu");
            AcWpfUtility.SetBindControl(item, MenuItem.CommandProperty, "PermitThumbnailMenuCommand");
            AcWpfUtility.SetBindControl(item, MenuItem.VisibilityProperty, "PermitThumbnailVisibility");
            AcWpfUtility.SetBindControl(item, FrameworkElement.MarginProperty, "ControlMargin");
            _contextMenu.Items.Add(item);

            item = new MenuItem();
            AcWpfUtility.SetBindControl(item, HeaderedItemsControl.HeaderProperty, "WordModel.PermitNotMenu");
            AcWpfUtility.SetBindControl(item, MenuItem.CommandProperty, "PermitNotMenuCommand");
            AcWpfUtility.SetBindControl(item, FrameworkElement.MarginProperty, "ControlMargin");
            _contextMenu.Items.Add(item);

            item = new MenuItem();
            AcWpfUtility.SetBindControl(item, HeaderedItemsControl.HeaderProperty, "WordModel.DeleteMenu");
            AcWpfUtility.SetBindControl(item, MenuItem.CommandProperty, "DeleteMenuCommand");
            AcWpfUtility.SetBindControl(item, FrameworkElement.MarginProperty, "ControlMargin");
            _contextMenu.Items.Add(item);
            // The menu is attached at once, so right-clicks work before any handler has run.
            dgDeviceList.ContextMenu = _contextMenu;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Recomputes grid column widths on every size change of this control.
        /// </summary>
        private void MainWindow_Resize(object sender, EventArgs e)
        {
            dgDeviceList.ChangeColWidth();
        }

        /// <summary>
        /// Runs after a check box in the grid changes; it requires DataContext to be a
        /// HomeViewModel, because the hard cast throws for any other type.
        /// </summary>
        private void DeviceList_CheckBoxStateChanged(object sender, EventArgs e)
        {
            var isCheckAll = true;//All CheckBox Check flag

            // Only a DataGridCustom sender is handled; any other sender returns before the view
            // model is touched.
            if (!(sender is DataGridCustom dataGrid)) return;
            var deviceView = (HomeViewModel) DataContext;
            // The current row identifies which terminal was just edited; it can be null, and then
            // neither flag rule below fires.
            var cell = (DataRowView) dataGrid.CurrentItem;
            var isLoaded = deviceView.IsLoaded;
            // The view model shows zero while rows are scanned; the final totals are written once
            // after the loop.
            deviceView.AlarmCount = 0;
            deviceView.ThumbnailCount = 0;
            var alarmCount = 0;
            var thumbnailCount = 0;
            // Example: three rows with permit_flg true, true, false and thumbnail_flg true, false,
            // false give AlarmCount 2 and ThumbnailCount 1.
            foreach (var items in dataGrid.Items.Cast<DataRowView>())
            {
                //サムネイル許可をクリック時、通知許可フラグＯＮする
                //When you click Thumbnail permission allows notification, turn flag ON
                if ((dataGrid.CurrentColumn != null) && (dataGrid.CurrentColumn.DisplayIndex == 1) && (cell != null)
                    && (items.Row["terminal_id"].ToString().Equals(cell.Row["terminal_id"].ToString()))
                    && (Convert.ToBoolean(items.Row["thumbnail_flg"])))
                {
                    // Display index 1 is the thumbnail column; turning it on for the edited row
                    // forces the permit flag on, so a thumbnail is never allowed without alarm
                    // permission. Flags are stored as strings and read back with
                    // Convert.ToBoolean.
                    items.Row["permit_flg"] = "true";
                }

                //通知許可フラグをオフにした場合、サムネイル許可もオフ
                //If you turn off the notification permission flag, thumbnail permit also off
                if ((dataGrid.CurrentColumn != null) && (dataGrid.CurrentColumn.DisplayIndex == 0) && (cell != null)
                    && (items.Row["terminal_id"].ToString().Equals(cell.Row["terminal_id"].ToString()))
                    && (!Convert.ToBoolean(items.Row["permit_flg"])))
                {
                    // Display index 0 is the permit column; clearing it for the edited row also
                    // clears the thumbnail flag, keeping the same rule from the other side.
                    items.Row["thumbnail_flg"] = "false";
                }

                //チェックされたアラーム許可数をカウントする
                //Count the number of checked alarm permit
                Boolean alarmPermit = Convert.ToBoolean(items.Row["permit_flg"]);
                if (isCheckAll && alarmPermit)
                {
                    alarmCount++;
                }

                //チェックされたサムネイル許可数をカウントする
                //Count the number of checked thumbnail permit
                Boolean thumbnailPermit = Convert.ToBoolean(items.Row["thumbnail_flg"]);
                if (isCheckAll && thumbnailPermit)
                {
                    thumbnailCount++;
                }

                // The target column shifts by one: index 4 when the thumbnail column is visible,
                // index 3 when it is hidden.
                var cellInfo = new DataGridCellInfo(items, (deviceView.PermitThumbnailVisibility == Visibility.Visible ?
                    dataGrid.Columns[4]: dataGrid.Columns[3]));
                // The empty name makes FindVisualChild return the first TextBlock in the cell;
                // when no cell or TextBlock is found, cell2 is null and recoloring is skipped for
                // this row.
                var cell2 = FindVisualChild<TextBlock>(TryToFindGridCell(dgDeviceList, cellInfo), "");

                //リセットしてサーバーバージョンが低い装置は赤字
                //Reset the server version is lower device red
                if (cell2 != null)
                {
                    // The color is reset to black first, so a row that no longer qualifies loses
                    // an earlier red.
                    cell2.Foreground = new SolidColorBrush(Colors.Black);
                    
                    String terminalId = items.Row["terminal_id"].ToString();
                    // Rows are matched to device data by terminal_id; if the id appears more than
                    // once, the first match is used, and rows with no match keep the black text.
                    var deviceInfo = deviceView.DeviceDataList.FirstOrDefault(r => r.terminal_id == terminalId);
                    if (deviceInfo != null)
                    {
                        String deviceType = items.Row["device_type"].ToString();
                        String deviceVersion = deviceInfo.version;

                        // The decision comes from the view model's check, using the row's
                        // device_type and the matched device's version.
                        if (deviceView.PsvVersionOldCheck(deviceType, deviceVersion))
                        {
                            // The message is a format string fetched by numeric id from the
                            // wording table, filled with the device version and a fixed version
                            // string.
                            cell2.Text = String.Format(SharedInstance.Wording.GetWord(140000404),
                                deviceVersion,
                                deviceType == "ios"? "6.1.0": "6.1.0");
                            cell2.Foreground = new SolidColorBrush(Colors.Red);
                        }
                    }   
                }
            }

            deviceView.AlarmCount = alarmCount;
            deviceView.ThumbnailCount = thumbnailCount;

            //Check for changes state with visible window
            if (SingletonHelper.Instance.MainWindow.Visibility == Visibility.Visible && dataGrid.CurrentColumn != null)
            {
                deviceView.CheckOkBtnEnable();
            }

        }

        /// <summary>
        /// Called when [loaded] event on the home page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The sender is cast to HomeView; a disabled view returns early and leaves the view
            // model's IsLoaded flag unchanged.
            var window = (HomeView)sender;
            if ((window == null) || (!window.IsEnabled))
            {
                return;
            }

            var viewModel = window.DataContext as HomeViewModel;
            if (viewModel != null)
            {
                // Copies the loaded state into the view model, which
                // DeviceList_CheckBoxStateChanged reads from it.
                viewModel.IsLoaded = window.IsLoaded;
            }
        }
        /// <summary>
        /// Event Datagrid right mouse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDeviceList_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Create a context menu
        /// </summary>
        private void CreateContextMenu(object control)
        {
            // The menu is attached only when a control is given and the view model's terminal
            // table has at least one row; otherwise it is removed.
            if ((control != null))
            {
                var control1 = (HomeViewModel)DataContext;
                if ((control1 != null) && control1.TerminalsDataTable.Rows.Count > 0)
                {
                    dgDeviceList.ContextMenu = _contextMenu;
                }
                else
                {
                    dgDeviceList.ContextMenu = null;
                }
            }
            else
            {
                dgDeviceList.ContextMenu = null;
            }
            
        }

        private void dgDeviceList_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only marks the gesture; the menu decision happens in the selected-cells handler.
            _isRightClick = true;
        }

        private void dgDeviceList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            var deviceModel = ((HomeViewModel)DataContext);
            // The menu is attached only after a right-click and only while the grid has items;
            // otherwise it is removed. A selection change without a preceding right-click leaves
            // the menu as it is.
            if (deviceModel != null && _isRightClick)
            {
                if (deviceModel != null && dgDeviceList.Items.Count > 0)
                {
                    dgDeviceList.ContextMenu = _contextMenu;
                }
                else
                {
                    dgDeviceList.ContextMenu = null;
                }
            }
            _isRightClick = false;
        }

        /// <summary>
        /// Try to find a cell in the data grid; returns null on failure
        /// </summary>
        /// <param name="dataGrid">データグリッドを渡して下さい</param>
        /// <param name="cellInfo"></param>
        /// <returns>OutPut data gird cell</returns>
        private DataGridCell TryToFindGridCell(DataGrid dataGrid, DataGridCellInfo cellInfo, int cellIndex = -1)
        {
            // Any exception while finding containers yields null, so callers must handle a missing
            // cell.
            try
            {
                DataGridRow rowContainer;
                DataGridCell cell = null;

                if (dataGrid != null)
                {
                    // A negative cellIndex finds the row by its item. A zero or larger value is
                    // passed to the grid's ContainerFromIndex, so it picks a row by position. WPF
                    // returns no container for a row that has not been generated, for example one
                    // scrolled out of view.
                    if (cellIndex < 0)
                    {
                        rowContainer = (DataGridRow) dataGrid.ItemContainerGenerator.ContainerFromItem(cellInfo.Item);
                    }
                    else
                    {
                        rowContainer = (DataGridRow) dataGrid.ItemContainerGenerator.ContainerFromIndex(cellIndex);
                    }

                    if (rowContainer != null)
                    {
                        // The column is located by its position in the Columns collection; a
                        // column not in the grid gives -1 and the result stays null.
                        int columnIndex = dataGrid.Columns.IndexOf(cellInfo.Column);

                        if (columnIndex > -1)
                        {
                            // The cells presenter inside the row container holds one generated
                            // container per column, in column order.
                            DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer, "");
                            if (presenter != null)
                            {
                                cell = presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex) as DataGridCell;
                            }
                            else
                            {
                                cell = null;
                            }
                        }
                    }
                }
                return cell;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Find visual child
        /// </summary>
        /// <typeparam name="T">Any visual object</typeparam>
        /// <param name="obj">Loop visual parent object</param>
        /// <param name="name">Search name to return the object </param>
        /// <returns>Out put T object</returns>
        public static T FindVisualChild<T>(DependencyObject obj, string name) where T : DependencyObject
        {
            // Depth-first search that returns the first descendant of type T in child order; any
            // exception returns null.
            try
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    var child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is T)
                    {
                        var visualControl = (T) child;

                        // An empty or null name matches the first T found.
                        if (string.IsNullOrEmpty(name))
                        {
                            return visualControl;
                        }
                        // The name is compared only for ComboBox children. A ComboBox whose name
                        // does not match is skipped without searching inside it, and any other T
                        // is returned whatever its name.
                        if(child is ComboBox)
                        {
                            if (((ComboBox)child).Name == name)
                            {
                                return visualControl;
                            }

                        }
                        else
                        {
                            return visualControl;
                        }

                    }
                    else
                    {
                        // Children that are not of type T are searched recursively before the loop
                        // moves on to their next sibling.
                        var visualControl = FindVisualChild<T>(child, name);

                        if (visualControl != null)
                        {
                            return visualControl;
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        #endregion

    }

}
