/*
 * Code-behind for the thumbnail settings control. The constructor builds two context menus in code
 * and binds labels, buttons, text boxes and the device grid to view-model property paths through
 * AcWpfUtility.SetBindControl. Grid event handlers then cast DataContext to
 * ThumbnailSettingsViewModel and pass it the selection, sort and check-state changes. The checkbox
 * handler and the edit handler apply the same per-model rules to columns 2 and 3: a TV/TV_EX rule
 * and an HD-recorder rule. They read cells through TryToFindGridCell and FindVisualChild. The
 * checkbox handler does nothing until UserControl_Loaded has copied IsLoaded into the view model.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Shapes;
using System.Windows.Media;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcWpfControl;



namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ThumbnailSettingsView.xaml の相互作用ロジック
    /// </summary>
    public partial class ThumbnailSettingsView : UserControl
    {
        /// <summary>
        /// _cntxNormal is the menu shown on ordinary device rows and holds only the browser item;
        /// _cntxErr adds the error-correction submenu. ContextMenu_ContextMenuOpening chooses
        /// between them each time the grid's menu opens.
        /// </summary>
        private ContextMenu _cntxNormal = null;
        private ContextMenu _cntxErr = null;
        private MenuItem _menuBrowser1 = null;
        private MenuItem _menuBrowser2 = null;
        private MenuItem _menuErrModify = null;
        private MenuItem _menuErrSelect = null;
        private MenuItem _menuErrSameAll = null;

        private Style _cellStyle;

        /// <summary>
        /// サムネイル表示設定用の生成処理
        /// </summary>
        public ThumbnailSettingsView()
        {
            InitializeComponent();

            // コンテキストメニュー表示の各項目を生成
            Ellipse ellipse1 = new Ellipse();
            ellipse1.Width = 15;
            ellipse1.Height = 15;
            ellipse1.Fill = Brushes.Blue;
            Ellipse ellipse2 = new Ellipse();
            ellipse2.Width = 15;
            ellipse2.Height = 15;
            ellipse2.Fill = Brushes.Blue;
            Ellipse ellipse3 = new Ellipse();
            ellipse3.Width = 15;
            ellipse3.Height = 15;
            ellipse3.Fill = Brushes.Red;
            Ellipse ellipse4 = new Ellipse();
            ellipse4.Width = 15;
            ellipse4.Height = 15;
            ellipse4.Fill = Brushes.DarkOrange;
            Ellipse ellipse5 = new Ellipse();
            ellipse5.Width = 15;
            ellipse5.Height = 15;
            ellipse5.Fill = Brushes.Orange;
            // Header, command and margin all come from the DataContext, so the menu item's text
            // and action follow the view model's WordModel and OpenBrowser command.
            this._menuBrowser1 = new MenuItem();
            AcWpfUtility.SetBindControl(this._menuBrowser1, MenuItem.HeaderProperty, "WordModel.Browser", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuBrowser1, MenuItem.CommandProperty, "OpenBrowser", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuBrowser1, MenuItem.MarginProperty, "ControlMargin", BindingMode.OneWay);

            this._cntxNormal = new ContextMenu();
            this._cntxNormal.Items.Add(this._menuBrowser1);

            // This is a second MenuItem with the same bindings as _menuBrowser1. A WPF element can
            // have only one logical parent, so one item cannot sit in both _cntxNormal and
            // _cntxErr.
            this._menuBrowser2 = new MenuItem();
            AcWpfUtility.SetBindControl(this._menuBrowser2, MenuItem.HeaderProperty, "WordModel.Browser", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuBrowser2, MenuItem.CommandProperty, "OpenBrowser", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuBrowser2, MenuItem.MarginProperty, "ControlMargin", BindingMode.OneWay);

            this._menuErrSelect = new MenuItem();
            AcWpfUtility.SetBindControl(this._menuErrSelect, MenuItem.HeaderProperty, "WordModel.SelectErrDev", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuErrSelect, MenuItem.CommandProperty, "ErrModifySelect", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuErrSelect, MenuItem.MarginProperty, "ControlMargin", BindingMode.OneWay);

            this._menuErrSameAll = new MenuItem();
            AcWpfUtility.SetBindControl(this._menuErrSameAll, MenuItem.HeaderProperty, "WordModel.AllErrDev", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuErrSameAll, MenuItem.CommandProperty, "ErrModifyAll", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuErrSameAll, MenuItem.MarginProperty, "ControlMargin", BindingMode.OneWay);

            // The error-correction item has no command binding. It only acts as the parent of the
            // two sub-items added below, which carry the ErrModifySelect and ErrModifyAll
            // commands.
            this._menuErrModify = new MenuItem();
            AcWpfUtility.SetBindControl(this._menuErrModify, MenuItem.HeaderProperty, "WordModel.ErrCorrection", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this._menuErrModify, MenuItem.MarginProperty, "ControlMargin", BindingMode.OneWay);
            this._menuErrModify.Items.Add(this._menuErrSelect);
            this._menuErrModify.Items.Add(this._menuErrSameAll);

            // サムネイルのデバイスリスト
            // コントロールにバインドを指定する
            AcWpfUtility.SetBindControl(this.dgDeviceList, DataGridCustom.CheckCountProperty, "CheckNum", BindingMode.TwoWay);
            AcWpfUtility.SetBindControl(this.pnl_SelectCount, MarginProperty, "Margin_SelectDeviceCnt", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.lbl_SelectOrRegist, TextBlock.TextProperty, "WordModel.SelectOrRegist", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.lbl_DevCount, TextBlock.TextProperty, "DevCount", BindingMode.OneWay);
            // The opening handler runs before the menu is shown and may replace the ContextMenu
            // set on the next line. _cntxNormal is therefore only the starting value.
            this.dgDeviceList.ContextMenuOpening += ContextMenu_ContextMenuOpening;
            this.dgDeviceList.ContextMenu = this._cntxNormal;

            // _cntxErr is never assigned here; it reaches the grid only through
            // ContextMenu_ContextMenuOpening.
            this._cntxErr = new ContextMenu();
            this._cntxErr.Items.Add(this._menuBrowser2);
            this._cntxErr.Items.Add(this._menuErrModify);


            //値の設定
            AcWpfUtility.SetBindControl(this.lblNote, TextBlock.TextProperty, "WordModel.Note", BindingMode.OneWay);
            // btnOKM shares its caption with btnOK below but runs UpdateDeviceCommand, while btnOK
            // runs OkCommand.
            AcWpfUtility.SetBindControl(this.btnOKM, ContentControl.ContentProperty, "WordModel.BtnOk", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.btnOKM, ButtonBase.CommandProperty, "UpdateDeviceCommand", BindingMode.OneWay);


            // サムネイル設定
            // グループタイトル
            AcWpfUtility.SetBindControl(this.lblGroupTitle, HeaderedContentControl.HeaderProperty, "WordModel.GroupTitle", BindingMode.OneWay);

            // サムネイル設定
            AcWpfUtility.SetBindControl(this.chkUseThumbnail, CheckBoxCustom.DispTextProperty, "WordModel.UseThumbnailTitle", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.chkUseThumbnail, ButtonBase.CommandProperty, "UseThumbnailCheckedCommand", BindingMode.OneWay);

            AcWpfUtility.SetBindControl(this.lblThumbnailHostTitle, TextBlock.TextProperty, "WordModel.ThumbnailHostTitle", BindingMode.OneWay);
            // PropertyChanged pushes every keystroke to ThumbnailHost at once. A TextBox binding
            // otherwise updates its source only when focus is lost.
            AcWpfUtility.SetBindControl(this.txtThumbnailHost, TextBox.TextProperty, "ThumbnailHost", BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
            this.txtThumbnailHost.InputLimit = Utility.CreateInputLimit(Define.InputLimitIndex.HostName);

            AcWpfUtility.SetBindControl(this.lblThumbnailPortTitle, TextBlock.TextProperty, "WordModel.ThumbnailPortTitle", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.txtThumbnailPort, TextBox.TextProperty, "ThumbnailPort", BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
            this.txtThumbnailPort.InputLimit = Utility.CreateInputLimit(Define.InputLimitIndex.IptPort);

            AcWpfUtility.SetBindControl(this.lblNoteThumbnail, TextBlock.TextProperty, "WordModel.NoteThumbnail", BindingMode.OneWay);

            //値の設定
            AcWpfUtility.SetBindControl(this.btnOK, ContentControl.ContentProperty, "WordModel.BtnOk", BindingMode.OneWay);
            AcWpfUtility.SetBindControl(this.btnOK, ButtonBase.CommandProperty, "OkCommand", BindingMode.OneWay);

            // リサイズ処理
            this.SizeChanged += MainWindow_Resize;

        }

        /// <summary>
        /// リサイズ処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindow_Resize(object sender, EventArgs e)
        {

            // The direct cast assumes this handler is attached only to SizeChanged, as the
            // constructor does.
            SizeChangedEventArgs param = (SizeChangedEventArgs)e;

            /////////////////////////////////////////////////////////////
            //幅と高さ変更なしは判定しない
            if (param.PreviousSize.Width == 0 &&
                param.PreviousSize.Height == 0)
            {
                // A PreviousSize of 0×0 means the control had no size before, which is its first
                // layout. Column widths are left alone then and recalculated only on later real
                // resizes.
                return;
            }

            this.dgDeviceList.ChangeColWidth();
        }

        /// <summary>
        /// UserControlのLoadイベント。
        /// 表示中かどうかを開始情報に設定する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model's IsLoaded is set only when the control is enabled and its
            // DataContext is a ThumbnailSettingsViewModel. dgDeviceList_CheckBoxStateChanged
            // returns early until this has run.
            ThumbnailSettingsView view = (ThumbnailSettingsView)sender;
            if (view != null && view.IsEnabled)
            {
                ThumbnailSettingsViewModel viewmodel = view.DataContext as ThumbnailSettingsViewModel;
                if (viewmodel != null)
                {
                    viewmodel.IsLoaded = view.IsLoaded;
                }
            }
        }
        /// <summary>
        /// デバイス一覧の上下のカーソルキーで機種を選択した紐付けのViewModel側のメソッドの実行処理をここから呼び出す
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDeviceList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // The hard cast means DataContext must be a ThumbnailSettingsViewModel or null; the
            // null check covers only the latter.
            ThumbnailSettingsViewModel thumbnailSettingsViewModel = (ThumbnailSettingsViewModel)this.DataContext;
            if (thumbnailSettingsViewModel != null)
            {
                // With ThumbnailSelectFlg set, the selection is not reported to the view model.
                // Instead the grid's current cell is moved back onto the selected row.
                if (thumbnailSettingsViewModel.ThumbnailSelectFlg)
                {
                    /////////////////////////////////////////
                    //カレントセルを先頭に設定
                    if (this.dgDeviceList.Items.Count > 0)
                    {
                        // SelectedIndex is clamped into the item range. With 5 items, -1 (nothing
                        // selected) becomes 0 and 7 becomes 4, so Items[index] below is always
                        // valid.
                        int index = this.dgDeviceList.SelectedIndex;
                        if (index > this.dgDeviceList.Items.Count - 1)
                        {
                            index = this.dgDeviceList.Items.Count - 1;
                        }
                        if (index < 0)
                        {
                            index = 0;
                        }
                        // The layout pass and focus come before ScrollIntoView and setting
                        // CurrentCell, so the grid scrolls and marks the cell using its current
                        // rows.
                        this.dgDeviceList.UpdateLayout();
                        this.dgDeviceList.Focus();
                        DataGrid grid = this.dgDeviceList as DataGrid;
                        grid.ScrollIntoView(this.dgDeviceList.Items[index]);
                        // The current cell is always placed in the first column of the chosen row.
                        DataGridCellInfo cell = new DataGridCellInfo(this.dgDeviceList.Items[index], this.dgDeviceList.Columns[0]);
                        grid.CurrentCell = cell;
                    }
                    /////////////////////////////////////////
                }
                else
                {
                    // Otherwise the Index column of the current row becomes SelectModelListID. The
                    // (int) cast needs that column to hold a boxed int. Auto-scrolling in the view
                    // model is requested only for IDs of 0 or more.
                    DataRowView view = (DataRowView)this.dgDeviceList.CurrentItem;
                    if (view != null)
                    {
                        thumbnailSettingsViewModel.SelectModelListID = (int)view[Define.DataGridColumnName.Index];
                        if (thumbnailSettingsViewModel.SelectModelListID >= 0)
                        {
                            thumbnailSettingsViewModel.OutputSelectIdAutoScroll();
                        }
                    }
                }


            }
        }
        private void ContextMenu_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            ThumbnailSettingsViewModel thumbnailSettingsViewModel = (ThumbnailSettingsViewModel)this.DataContext;
            if (thumbnailSettingsViewModel != null)
            {
                // The menu is swapped on the grid itself just before it opens. If DataContext is
                // null, whichever menu was last assigned is shown.
                if (thumbnailSettingsViewModel.IsErrDeviceRow())
                {
                    this.dgDeviceList.ContextMenu = this._cntxErr;
                }
                else
                {
                    this.dgDeviceList.ContextMenu = this._cntxNormal;
                }
            }
        }

        /// <summary>
        /// ヘッダーをクリックしてソートしたときに、IP Addressが正しくソートされないので
        /// ヘッダーをクリックしたら、DataTableを再ロードしてソートする。
        /// 同じ箇所をクリックしたら同じくDataTableを再ロードしてソートする。（DataTableのデフォルトだとクリックしても再ソートされない。）
        /// @param sender
        /// @param e
        /// </summary>
        private void dgDeviceList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            ThumbnailSettingsViewModel thumbnailSettingsViewModel = (ThumbnailSettingsViewModel)this.DataContext;
            if (thumbnailSettingsViewModel != null)
            {
                // The grid's live ItemCollection is passed to the view model before it reloads and
                // sorts the table. e.Handled is not set, so the DataGrid's built-in sort still
                // runs after this handler.
                thumbnailSettingsViewModel.DrawDataTable = this.dgDeviceList.Items;
                thumbnailSettingsViewModel.DataTableUpdateFromView();
            }
        }

        /// <summary>
        /// CheckBoxCustomのCheckChangedイベントでUpdateDeviceのボタンのEnableをチェックする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgDeviceList_CheckBoxStateChanged(object sender, EventArgs e)
        {
            DataGridCustom customGrid = (DataGridCustom)sender;
            ThumbnailSettingsViewModel thumbnailSettingsViewModel = (ThumbnailSettingsViewModel)this.DataContext;
            // Check-state events raised before the control has loaded are ignored.
            // UserControl_Loaded sets IsLoaded.
            if (thumbnailSettingsViewModel.IsLoaded == false)
                return;

            // Button enablement is re-evaluated only while the main window is visible and the grid
            // has a current column. The row-by-row checkbox enabling below runs regardless.
            if ((SingletonHelper.Instance.MainWindow.Visibility == Visibility.Visible) &&
                (customGrid.CurrentColumn != null))
            {
                thumbnailSettingsViewModel.CheckUpdateDeviceBtnEnable();
            }            

            int deviceType = -1;
            int modelNo = -1;
            // Every item must be a DataRowView for this foreach cast. deviceType and modelNo are
            // filled from each row's ModelName text by DeviceInfoBasic.ChangeModelNo.
            foreach (DataRowView drview in this.dgDeviceList.Items)
            {
                DeviceInfoBasic.ChangeModelNo((string)drview[Define.DataGridColumnName.ModelName], ref deviceType, ref modelNo);

                // コントロールの取得
                DataGridCellInfo gridCell1 = new DataGridCellInfo(drview, customGrid.Columns[2]);
                // Rows without a generated container, such as rows scrolled out of a virtualized
                // view, give a null cell. FindVisualChild then returns null through its catch, and
                // those rows are skipped.
                CheckBox chkCnvDevice = FindVisualChild<CheckBox>(TryToFindGridCell(dgDeviceList, gridCell1), "");
                if (chkCnvDevice != null)
                {
                    // 機種としてのチェック制御
                    if (deviceType == (int)Define.DEVICE_TYPE.TV ||
                        deviceType == (int)Define.DEVICE_TYPE.TV_EX)
                    {
                        chkCnvDevice.IsEnabled = true;
                    }
                    else
                    {
                        chkCnvDevice.IsEnabled = false;
                    }
                }
                // コントロールの取得
                DataGridCellInfo gridCell2 = new DataGridCellInfo(drview, customGrid.Columns[3]);
                // The column-3 checkbox is disabled for the HD recorder models that IsHDRecorder
                // recognises and enabled for every other row.
                CheckBox chkInpThumbnail = FindVisualChild<CheckBox>(TryToFindGridCell(dgDeviceList, gridCell2), "");
                if (chkInpThumbnail != null)
                {
                    // 機種としてのチェック制御
                    if (IsHDRecorder(deviceType, modelNo) == true)
                    {
                        chkInpThumbnail.IsEnabled = false;
                    }
                    else
                    {
                        chkInpThumbnail.IsEnabled = true;
                    }
                }
            }

        }
        /// <summary>
        /// セルが編集モードになったときに呼び出されるイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント発生元オブジェクト</param>
        /// <param name="e">イベントに必要とされるデータを格納したオブジェクト</param>
        private void dgDeviceList_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // The edit handler enforces the same rules as the checkbox handler, but through the
            // grid-wide IsReadOnlyCheckBox flag and for the current row only. Editing a column
            // other than 2 or 3 leaves the flag as it was.
            DataGridCustom dg = (DataGridCustom)sender;

            DataRowView view = (DataRowView)this.dgDeviceList.CurrentItem;
            if (view != null)
            {
                int deviceType = -1;
                int modelNo = -1;
                DeviceInfoBasic.ChangeModelNo((string)view[Define.DataGridColumnName.ModelName], ref deviceType, ref modelNo);

                // The DisplayIndex values 2 and 3 line up with Columns[2] and Columns[3] in
                // dgDeviceList_CheckBoxStateChanged only while the columns keep their original
                // order.
                if (e.Column.DisplayIndex == 2)
                {
                    if (deviceType == (int)Define.DEVICE_TYPE.TV ||
                        deviceType == (int)Define.DEVICE_TYPE.TV_EX)
                    {
                        dg.IsReadOnlyCheckBox = false;
                    }
                    else
                    {
                        dg.IsReadOnlyCheckBox = true;
                    }
                }
                else if (e.Column.DisplayIndex == 3)
                {
                    if (IsHDRecorder(deviceType, modelNo) == true)
                    {
                        dg.IsReadOnlyCheckBox = true;
                    }
                    else
                    {
                        dg.IsReadOnlyCheckBox = false;
                    }

                }
            }
        }
        /// <summary>
        /// Returns true only when the device type is HDR and modelNo equals one of the nine listed
        /// recorder types. Any other device type gives false, whatever modelNo is.
        /// </summary>
        public bool IsHDRecorder(int nDeviceType, int modelNo)
        {
            bool judgeFlag = false;
            if (nDeviceType == (int)Define.DEVICE_TYPE.HDR)
            {
                if (Define.RecorderDeviceType.TYPE_PMR2_HD == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR3_HD == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR2_HD_M == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR3_HD_M == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR3_HD_RMAC == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR3_HD_R508U == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR5_HD == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR5_HD_M == modelNo ||
                    Define.RecorderDeviceType.TYPE_PMR5_HD_R11MH == modelNo)
                {
                    judgeFlag = true;
                }
            }
            return judgeFlag;
        }
        /// <summary>
        /// チェックボックスのIsEnableを調べる為に、セルの取得
        /// </summary>
        /// <param name="dataGrid">データグリッド</param>
        /// <param name="cellInfo">取得したい範囲</param>
        /// <param name="cellIndex">項目から取得するなら -1 それ以外は行番指定</param>
        /// <returns>見つかったオブジェクト</returns>
        private DataGridCell TryToFindGridCell(DataGrid dataGrid, DataGridCellInfo cellInfo, int cellIndex = -1)
        {
            // Any exception during the lookup is turned into a null result, just like a missing
            // row, column or presenter.
            try
            {
                if (dataGrid != null)
                {

                    DataGridRow row_container;

                    // With the default cellIndex of -1 the row is found from cellInfo.Item;
                    // otherwise by row index. Either lookup returns null when the row has no
                    // generated container.
                    if (cellIndex < 0)
                    {
                        row_container = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromItem(cellInfo.Item);
                    }
                    else
                    {
                        // 行を選択時に ViewPort の座標にあり有効な行があれば、オブジェクト取得可能
                        row_container = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(cellIndex);
                    }

                    if (row_container != null)
                    {
                        // The column's position in dataGrid.Columns is used as the index into the
                        // row's cell presenter. A column that does not belong to this grid gives
                        // -1 and a null result.
                        int presenterIndex = dataGrid.Columns.IndexOf(cellInfo.Column);
                        if (presenterIndex > -1)
                        {
                            DataGridCellsPresenter presenter =
                                FindVisualChild<DataGridCellsPresenter>(row_container, "");

                            if (presenter != null)
                            {
                                return
                                    presenter.ItemContainerGenerator.ContainerFromIndex(presenterIndex)
                                        as DataGridCell;

                            }
                            else
                            {
                                return null;
                            }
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

        /// <summary>
        /// ビジュアルツリーから指定型の子要素を検索する
        /// </summary>
        /// <param name="obj">検索元の要素</param>
        /// <param name="name">ComboBoxの場合に一致させる名前（空なら最初に見つかった要素）</param>
        /// <returns>見つかった要素（なければnull）</returns>
        public static T FindVisualChild<T>(DependencyObject obj, string name) where T : DependencyObject
        {
            // The search is depth-first and pre-order. Each child is tested, then searched into
            // before its next sibling, so the first match in that order wins.
            try
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                    if (child != null && child is T)
                    {
                        // An empty name returns the first element of type T. A non-empty name is
                        // compared only against ComboBox elements; a match of any other type T is
                        // returned whatever its name.
                        if (string.IsNullOrEmpty(name))
                        {
                            return (T)child;
                        }
                        if (child is ComboBox)
                        {
                            if (((ComboBox)child).Name != name)
                            {
                                // A ComboBox with a different name is skipped, and so are its
                                // descendants, because continue also bypasses the recursive call
                                // below.
                                continue;
                            }
                            return (T)child;
                        }
                        return (T)child;
                    }

                    T found = FindVisualChild<T>(child, name);
                    if (found != null)
                    {
                        return found;
                    }
                }
                return default(T);
            }
            catch (Exception)
            {
                // Exceptions, such as a null obj passed in from TryToFindGridCell, give
                // default(T), which is null for the reference types used here.
                return default(T);
            }
        }
    }
}
