/*
 * Code-behind for the device list control that wires its menus and fields to the device list view
 * model. The constructor builds two context menus, binds every label, button and text box to the
 * view model by property path, and binds the grid's check count two-way. The grid handlers cast
 * DataContext to DeviceListViewModel and skip their work when it is null. A right-click sets
 * _isRightClick and clears the selection, and the selection handler then picks the error or normal
 * menu from IsErrDeviceRow. While the model's ThumbnailSelectFlg is set, a selection change only
 * scrolls and highlights the row and sends nothing back to the model.
 */
using System;
using System.Windows;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Data;
using System.Net.Http;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using System.Web;
using System.Media;
using System.Windows.Media;
using System.Windows.Data;
using Lorvolin.Bus.AdminConsole.AcCommon;
using MahApps.Metro.Controls;
using Lorvolin.Bus.AdminConsole.AcForms;
using System.Data.SqlClient;
using System.Data.Sql;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.ComponentModel;

using System.Collections.Concurrent;

using Newtonsoft.Json;



namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// DeviceListView.xamlの操作を行う。
    /// </summary>
    public partial class DeviceListView : UserControl
    {
        /// <summary>
        /// Menu shown for rows that are not error devices; it holds only the browser item.
        /// </summary>
        private ContextMenu _cntxNormal = new ContextMenu();
        /// <summary>
        /// Menu shown for error-device rows: a browser item plus the error-correction submenu.
        /// </summary>
        private ContextMenu _cntxErr = new ContextMenu();
        /// <summary>
        /// A MenuItem can sit in only one menu at a time, so each context menu needs its own
        /// browser item bound to the same header and command.
        /// </summary>
        private MenuItem _menuBrowser1 = new MenuItem();
        private MenuItem _menuBrowser2 = new MenuItem();
        private MenuItem _menuErrModify = new MenuItem();
        private MenuItem _menuErrSelect = new MenuItem();
        private MenuItem _menuErrSameAll = new MenuItem();
        /// <summary>
        /// Set by the right-button-up handler, read by the selection handler, and cleared at the
        /// end of every selection pass.
        /// </summary>
        private bool _isRightClick;

        /// <summary>
        /// DeviceListViewのコンストラクタ
        /// </summary>
        public DeviceListView()
        {
            InitializeComponent();

            _isRightClick = false;
            // 色の生成
            var brushRed = Brushes.Blue;       // 青(正常)
            var brushBlue = Brushes.Blue;    // 青(正常)
            var brushOrange = Brushes.Red;   // 赤(異常)
            var brushOrangeLight = Brushes.DarkOrange;  // 橙(異常)
            var brushOrangeDark = Brushes.Orange; // 橙濃い(異常)

            // 丸の生成
            var ellipseRed = new Ellipse { Width = 15, Height = 15, Fill = brushRed };   
            var ellipseBlue = new Ellipse { Width = 15, Height = 15, Fill = brushBlue };
            var ellipseOrangeDark = new Ellipse { Width = 15, Height = 15, Fill = brushOrangeDark };
            var ellipseOrangeLight = new Ellipse { Width = 15, Height = 15, Fill = brushOrangeLight };
            var ellipseOrange = new Ellipse { Width = 15, Height = 15, Fill = brushOrange };

            // メニューの追加
            this._menuBrowser1.SetBindControl(HeaderedItemsControl.HeaderProperty, "WordModel.Browser");
            // Each path names a DeviceListViewModel member; OpenBrowser is the command that raises
            // admin console event 1021.
            this._menuBrowser1.SetBindControl(MenuItem.CommandProperty, "OpenBrowser");
            // 以下は上とバインド方法が違う
            this._menuBrowser1.SetBindControl(FrameworkElement.MarginProperty, "ControlMargin");
            this._cntxNormal.Items.Add(this._menuBrowser1);

            this._menuBrowser2.SetBindControl(HeaderedItemsControl.HeaderProperty, "WordModel.Browser");
            this._menuBrowser2.SetBindControl(MenuItem.CommandProperty, "OpenBrowser");
            // 以下は上とバインド方法が違う
            this._menuBrowser2.SetBindControl(FrameworkElement.MarginProperty, "ControlMargin");
            this._cntxErr.Items.Add(this._menuBrowser2);

            this._menuErrSelect.SetBindControl(HeaderedItemsControl.HeaderProperty, "WordModel.SelectErrDev");
            this._menuErrSelect.SetBindControl(MenuItem.CommandProperty, "ErrModifySelect");
            // 以下は上とバインド方法が違う
            this._menuErrSelect.SetBindControl(FrameworkElement.MarginProperty, "ControlMargin");

            this._menuErrSameAll.SetBindControl(HeaderedItemsControl.HeaderProperty, "WordModel.AllErrDev");
            this._menuErrSameAll.SetBindControl(MenuItem.CommandProperty, "ErrModifyAll");
            // 以下は上とバインド方法が違う
            this._menuErrSameAll.SetBindControl(FrameworkElement.MarginProperty, "ControlMargin");

            // This parent item has no command of its own; the work is done by its two child items,
            // bound to ErrModifySelect (event 1023) and ErrModifyAll (event 1024).
            this._menuErrModify.SetBindControl(HeaderedItemsControl.HeaderProperty, "WordModel.ErrCorrection");
            // 以下は上とバインド方法が違う
            this._menuErrModify.SetBindControl(FrameworkElement.MarginProperty, "ControlMargin");
            this._menuErrModify.Items.Add(this._menuErrSelect);
            this._menuErrModify.Items.Add(this._menuErrSameAll);
            this._cntxErr.Items.Add(this._menuErrModify);

            // Two-way, so a check-count change in the grid writes the model's CheckNum, whose
            // setter rebuilds DevCount and raises event 1025.
            this.dgDeviceList.SetBindControl(DataGridCustom.CheckCountProperty, "CheckNum", BindingMode.TwoWay);

            // 該当件数
            this.pnl_SelectCount.SetBindControl(FrameworkElement.MarginProperty, "Margin_SelectDeviceCnt");            

            this.lbl_SelectOrRegist.SetBindControl(TextBlock.TextProperty, "WordModel.SelectOrRegist");
            // DevCount is the "selected/total" text built by the model's SetDeviceCount, for
            // example "3/30".
            this.lbl_DevCount.SetBindControl(TextBlock.TextProperty, "DevCount");

            // 注意書き・OKボタン
            this.lblNote.SetBindControl(TextBlock.TextProperty, "WordModel.Note");
            this.btnOKM.SetBindControl(ContentControl.ContentProperty, "WordModel.BtnOk");
            this.btnOKM.SetBindControl(ButtonBase.CommandProperty, "OkCommandM");

            // サムネイル設定
            this.lblGroupTitle.SetBindControl(HeaderedContentControl.HeaderProperty, "WordModel.GroupTitle");
            this.chkUseThumbnail.SetBindControl(CheckBoxCustom.DispTextProperty, "WordModel.UseThumbnailTitle");
            this.chkUseThumbnail.SetBindControl(ButtonBase.CommandProperty, "UseThumbnailCheckedCommand");
            this.lblThumbnailHostTitle.SetBindControl(TextBlock.TextProperty, "WordModel.ThumbnailHostTitle");
            // PropertyChanged pushes every keystroke to the model instead of waiting for focus
            // loss; the InputLimit argument is passed to Utility.CreateInputLimit as it stands.
            this.txtThumbnailHost.SetBindControl(TextBox.TextProperty, "ThumbnailHost", BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
            this.txtThumbnailHost.InputLimit = Utility.CreateInputLimit(10330);
            this.lblThumbnailPortTitle.SetBindControl(TextBlock.TextProperty, "WordModel.ThumbnailPortTitle");
            this.txtThumbnailPort.SetBindControl(TextBox.TextProperty, "ThumbnailPort", BindingMode.TwoWay, UpdateSourceTrigger.PropertyChanged);
            this.txtThumbnailPort.InputLimit = Utility.CreateInputLimit(10289);
            this.lblNoteThumbnail.SetBindControl(TextBlock.TextProperty, "WordModel.NoteThumbnail");
            this.btnOK.SetBindControl(ContentControl.ContentProperty, "WordModel.BtnOk");
            this.btnOK.SetBindControl(ButtonBase.CommandProperty, "OkCommand");
        }

        //
        // Function:dgDeviceList_SelectedCellsChanged
        // 
        // Description:グリッド行選択変更時の処理。
        //
        //
        private void dgDeviceList_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            // ビューモデルを取得
            DeviceListViewModel model = (DeviceListViewModel)DataContext;


            // Events can fire before a DataContext is assigned, so a null model skips all work,
            // but the flag is still cleared below.
            if (model != null)
            {
                // The model sets this only around its RowSelectedIndex write in
                // InputSelectIdAutoScroll. This branch moves the grid to the row and does not
                // write SelectModelListID or raise event 1020, so the selection is not reported
                // back to the model.
                if (model.ThumbnailSelectFlg)
                {
                    // サムネイル画像クリックによる選択時
                    if (this.dgDeviceList.Items.Count > 0)
                    {

                        //要素数ゼロとかだと SelectedIndex が -1 になってしまい、
                        //未選択状態と混合してしまうので、0,1…、最大値になるよう調整。
                        var maxCount = this.dgDeviceList.Items.Count - 1;
                        // The index is clamped into range. With 5 items, -1 becomes 0 and 7
                        // becomes 4.
                        var setIndex = this.dgDeviceList.SelectedIndex;

                        if (setIndex > maxCount)
                        {
                            setIndex = maxCount;
                        }

                        if (setIndex < 0)
                        {
                            setIndex = 0;
                        }

                        //レイアウト処理を先に実行後、フォーカスを合わせて、
                        //スクロール位置を合わせる順番で無いと正常に動かない。
                        this.dgDeviceList.UpdateLayout();
                        this.dgDeviceList.Focus();
                        this.dgDeviceList.ScrollIntoView(this.dgDeviceList.Items[setIndex]);

                        // セルの選択状態をハイライトする
                        var setCell = new DataGridCellInfo(this.dgDeviceList.Items[setIndex], dgDeviceList.Columns[0]);
                        // Setting the current cell to column 0 of that row gives the row its
                        // visible highlight.
                        this.dgDeviceList.CurrentCell = setCell;
                    }

                    // Cleared on this early return too, so an earlier right-click cannot swap the
                    // menu on a later selection.
                    _isRightClick = false;
                    return;
                }


                // 表示中データテーブルから現在選択しているデータを検索し、ビューモデルに保存。
                DataRowView data = (DataRowView)dgDeviceList.CurrentItem;
                if (data != null)
                {
                    // The hidden Index column holds the row's model ID and is unboxed as int; the
                    // model reads this value in IsErrDeviceRow.
                    model.SelectModelListID = (int)data[Define.DataGridColumnName.Index];

                    // Only non-negative IDs are reported to the model or given a context menu.
                    if (model.SelectModelListID >= 0)
                    {
                        // デバイスリストから選択時
                        model.OutputSelectIdAutoScroll();

                        // The menu is swapped only for right-click selections; a left-click leaves
                        // whichever menu was assigned last.
                        if (_isRightClick)
                        {
                            // 右クリック時エラーコンテキスト済理操作
                            if (model.IsErrDeviceRow())
                            {
                                // エラーデバイス
                                this.dgDeviceList.ContextMenu = this._cntxErr;
                            }
                            else
                            {
                                // エラーデバイス以外
                                this.dgDeviceList.ContextMenu = this._cntxNormal;
                            }
                        }
                    }
                }
            }
            // Reset on every path, so each right-click affects at most one selection pass.
            _isRightClick = false;
        }

        private void dgDeviceList_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The flag is consumed by the next SelectedCellsChanged pass, which may be the one
            // raised by clearing SelectedIndex below.
            _isRightClick = true; //SelectedCellsChanged のフラグ判定

            // 右クリック時に行選択状態をリセットする。
            // サムネイルから機器選択した後に、右クリックしても、薄黄色に塗りつぶした行が表に出ないので
            // 右クリック時に行選択状態を無くしておく。
            this.dgDeviceList.SelectedIndex = -1; 
        }

        //
        // Function:dgDeviceList_Sorting
        // 
        // Description:機器一覧のソート実施後呼び出し
        //
        //
        private void dgDeviceList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // ビューモデルを取得
            DeviceListViewModel model = (DeviceListViewModel)DataContext;

            if (model != null)
            {
                // The live ItemCollection is handed to the model, so the model reads the grid's
                // current row order. DataGrid raises Sorting before it applies the new sort.
                model.DrawDataTable = this.dgDeviceList.Items;
                // Raises event 1029, but only if the grid shows at least one row.
                model.DataTableUpdateFromView();
            }
        }

    }
}
