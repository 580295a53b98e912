/*
 * A view model for the navigation pane. It keeps which menu item is selected, and it warns the
 * user before leaving a screen that has unsaved changes. Changing the selected index records the
 * previous and new menu IDs and sets a change flag. NaviSelectedEvent then reads that flag, asks
 * the user to confirm, either rolls back or rebinds the current target view model, and raises a
 * navigation event. Pane widths, heights and margins start from fixed base sizes that the
 * constructor scales. Opening or closing the pane, or changing either pane length, recalculates
 * the published ViewWidth.
 */
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.AcProtocol;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// Open状態:300px
    /// Compact状態:47px(メニューのアイコン30+左右36/2)
    /// </summary>
    public class NavigationViewModel : ViewModelBase
    {
        #region 定数
        /// <summary>
        /// Base sizes before scaling. The constructor multiplies each one by a height or width
        /// scaling ratio before storing it.
        /// </summary>
        private const double HAM_HEIGHT = 75d;
        private const int ICON_SIZE = 30;
        private const double COMPACT_PANELENGTH = 47d;
        private const double OPEN_PANELENGTH = 300d;
        private const double OPTION_HEIGHT = 40d;
        private const double RECTANGLEWIDTH = 24d;
        private const double RECTANGLEHEIGHT = 24d;
        private const double MENUINDENT = 10d;
        #endregion
        #region Name2枝番
        private NavigationContentViewModel _navigationContentVM;
        public NavigationContentViewModel NavigationContentVM
        {
            get
            {
                return _navigationContentVM;
            }
            set
            {
                // Assigned before NaviSelectedEvent runs, because that method reads TargetVM from
                // this object without a null check.
                _navigationContentVM = value;
                RaisePropertyChanged("NavigationContentVM");
            }
        }

        /// <summary>
        /// Word用プロパティ
        /// </summary>
        private WordModel_NavigationView _wordModel;
        public WordModel_NavigationView WordModel
        {
            get
            {
                return _wordModel;
            }
            set
            {
                // Raises no change notification itself; SetWord raises "WordModel" after
                // refreshing the text.
                _wordModel = value;
            }
        }
        #endregion

        #region 内部用プロパティ
        /// <summary>
        /// 選択されているインデックス
        /// </summary>
        private int _naviSelectedIndex;
        
        /// <summary>
        /// 選択されているインデックス
        /// </summary>
        public int NaviSelectedIndex
        {
            get { return _naviSelectedIndex; }
            set
            {
                _naviSelectedIndex = value;
                // The previous ID has to be read before NaviSelectedMenuID is overwritten on the
                // next line, otherwise the rollback in NaviSelectedEvent would have nothing to
                // restore.
                BeforeNaviMenuID = NaviSelectedMenuID;
                // An index outside MenuItemCollection maps to menu ID 0, as ConvertIndexToMenuID
                // shows.
                NaviSelectedMenuID = ConvertIndexToMenuID( _naviSelectedIndex );
                // Every write sets this flag, including the rollback write made inside
                // NaviSelectedEvent. NaviSelectedEvent is what clears it.
                _isMenuChange = true;
                RaisePropertyChanged( "NaviSelectedIndex" );
            }
        }

        /// <summary>
        /// カメラ設定再起動可能
        /// </summary>
        public bool _isCamSettingRestEnable;
        /// <summary>
        /// カメラ設定再起動不可可能
        /// </summary>
        public bool IsCamSettingRestEnable
        {
            get { return _isCamSettingRestEnable; }
            set
            {
                // Writing the public field _isCamSettingRestEnable directly skips this
                // notification; only the property raises it.
                _isCamSettingRestEnable = value;
                RaisePropertyChanged( "IsCamSettingRestEnable" );
            }
        }
        /// <summary>
        /// True from an index change until the next NaviSelectedEvent. It decides whether the
        /// unsaved-data prompt can appear, and whether BeforeNaviMenuID is refreshed.
        /// </summary>
        private bool _isMenuChange;
        /// <summary>
        /// ナビゲーション選択されたメニューID
        /// </summary>
        public int NaviSelectedMenuID { get; set; }

        /// <summary>
        /// ナビゲーション前に選択されていたメニューID
        /// これ以前のIDを格納しているプロパティを消さないように！！
        /// </summary>
        public int BeforeNaviMenuID { get; set; }

        /// <summary>
        /// マウスが左クリックを押されたとき
        /// </summary>
        public bool IsMouseDown;


        /// <summary>
        /// 表示するメニューアイテムの順番
        /// </summary>
        public ObservableCollection<int> _menuItemCollection;
        /// <summary>
        /// 表示するメニューアイテムの順番
        /// </summary>
        public ObservableCollection<int> MenuItemCollection
        {
            get { return _menuItemCollection; }
            set
            {
                // SetItemData replaces the whole collection here. The stored index and menu ID are
                // not recomputed against the new order.
                _menuItemCollection = value;

                RaisePropertyChanged("MenuItemCollection");
            }
        }
        /// <summary>
        /// メニューがOpenしているかどうか
        /// </summary>
        private bool _isPanelOpen;
        /// <summary>
        /// メニューがOpenしているかどうか
        /// </summary>
        public bool IsPanelOpen
        {
            get { return _isPanelOpen; }
            set
            {
                _isPanelOpen = value;
                // Content is collapsed on every open or close, whatever the new value is.
                IsContentHideVisible = Visibility.Collapsed;
                // Recomputes ViewWidth from whichever pane length matches the new state.
                SetNavigationViewViewWidth();
                RaisePropertyChanged("IsPanelOpen");
            }
        }
        /// <summary>
        /// コンテンツの表示非表示（余白調整できていないので、調整するまで常に)
        /// </summary>
        private Visibility _isContentHideVisible;
        /// <summary>
        /// コンテンツの表示非表示（余白調整できていないので、調整するまで常に)
        /// </summary>
        public Visibility IsContentHideVisible
        {
            get { return _isContentHideVisible; }
            set
            {
                _isContentHideVisible = value;
                RaisePropertyChanged("IsContentHideVisible");
            }
        }
        /// <summary>
        /// ハンバーガーボタンの高さ
        /// </summary>
        private double _hamHeight;
        /// <summary>
        /// ハンバーガーボタンの高さ
        /// </summary>
        public double HamHeight
        {
            get { return _hamHeight; }
            set
            {
                _hamHeight = value;
                RaisePropertyChanged("HamHeight");
            }
        }

        /// <summary>
        /// ペイン矩形：Close状態の時
        /// </summary>
        private double _compactPaneLength;
        /// <summary>
        /// ペイン矩形：Close状態の時
        /// </summary>
        public double CompactPaneLength
        {
            get { return _compactPaneLength; }
            set
            {
                _compactPaneLength = value;
                // Raises no "CompactPaneLength" notification. Only ViewWidth is republished.
                SetNavigationViewViewWidth();
            }
        }

        /// <summary>
        /// ペイン矩形：Open状態の時
        /// </summary>
        private double _openPaneLength;
        /// <summary>
        /// ペイン矩形：Open状態の時
        /// </summary>
        public double OpenPaneLength
        {
            get { return _openPaneLength; }
            set
            {
                _openPaneLength = value;
                // With the pane open, this setter is what finally gives ViewWidth its real value
                // during construction.
                SetNavigationViewViewWidth();

            }
        }
        private double _blankLineCloseLength;
        public double BlankLineCloseLength
        {
            get { return _blankLineCloseLength; }
            set
            {
                _blankLineCloseLength = value;
                RaisePropertyChanged("BlankLineCloseLength");
            }
        }
        private double _blankLineOpenLength;
        public double BlankLineOpenLength
        {
            get { return _blankLineOpenLength; }
            set
            {
                _blankLineOpenLength = value;
                RaisePropertyChanged("BlankLineOpenLength");
            }
        }

        /// <summary>
        /// オプションボタンの高さ
        /// </summary>
        private double _optionHeight;
        /// <summary>
        /// オプションボタンの高さ
        /// </summary>
        public double OptionHeight
        {
            get { return _optionHeight; }
            set
            {
                _optionHeight = value;
                RaisePropertyChanged("OptionHeight");
            }
        }

        /// <summary>
        /// 結果一覧ボタンチェック状態
        /// </summary>
        private bool _resultListButtonChecked;
        /// <summary>
        /// 結果一覧ボタンチェック状態
        /// </summary>
        public bool ResultListButtonChecked
        {
            get { return _resultListButtonChecked; }
            set
            {
                // Raises both the property change and ResultListChanged on every assignment, even
                // when the value is unchanged.
                _resultListButtonChecked = value;
                RaisePropertyChanged( "ResultListButtonChecked" );
                base.GenerateAdminConsoleEvent( AdminConsoleEvents.ResultListChanged );
            }
        }

        /// <summary>
        /// メニュー項目名称
        /// </summary>
        public NaviMenuDataClass NaviMenuData { get; private set; }

        #region 矩形縦横のサイズ
        private double _rectAngleWidth;
        /// <summary>
        /// 左の黒い矩形の横サイズ
        /// </summary>
        public double RectAngleWidth
        {
            get { return _rectAngleWidth; }
            set
            {
                _rectAngleWidth = value;
                RaisePropertyChanged( "RectAngleWidth" );
            }
        }

        private double _rectAngleHeight;
        /// <summary>
        /// 左の黒い矩形の縦サイズ
        /// </summary>
        public double RectAngleHeight
        {
            get { return _rectAngleHeight; }
            set
            {
                _rectAngleHeight = value;
                RaisePropertyChanged( "RectAngleHeight" );
            }
        }
        #endregion

        private double _menuIndent;
        /// <summary>
        /// メニューアイコンのマージン
        /// </summary>
        public double MenuIndent
        {
            get { return _menuIndent; }
            set
            {
                _menuIndent = value;
                RaisePropertyChanged( "MenuIndent" );
            }
        }
        #endregion


        #region コンストラクタ 
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NavigationViewModel()
        {
           
            // Created before anything else, because SetWord later relies on NaviMenuData existing.
            this.NaviMenuData = new NaviMenuDataClass();

            // The field is set directly, so no notification is sent. It must exist before any
            // index-to-ID conversion runs.
            _menuItemCollection = new ObservableCollection<int>();

            IsCamSettingRestEnable = true;
            NaviSelectedMenuID = 0;

            BeforeNaviMenuID = 0;

            _isMenuChange = false;
            // At this point both pane lengths are still 0, so ViewWidth is published as 0. The
            // OpenPaneLength assignment below corrects it.
            IsPanelOpen = true;

            //各サイズを画面解像度に従い、スケーリングしてからセットしていく
            HamHeight = HAM_HEIGHT * CalculationHeightScalingRatio();
            // For example, with a width ratio of 1.5 the compact length is 47 × 1.5 = 70.5 and the
            // open length is 300 × 1.5 = 450. Because the pane is open, only the open length ends
            // up in ViewWidth.
            CompactPaneLength = COMPACT_PANELENGTH * CalculationWidthScalingRatio();
            OptionHeight = OPTION_HEIGHT * CalculationWidthScalingRatio();
            OpenPaneLength = OPEN_PANELENGTH * CalculationWidthScalingRatio();
            IconSize = ICON_SIZE * CalculationWidthScalingRatio();//アイコンサイズ
            RectAngleHeight = RECTANGLEHEIGHT * CalculationHeightScalingRatio();
            RectAngleWidth = RECTANGLEWIDTH * CalculationWidthScalingRatio();
            MenuIndent = MENUINDENT * CalculationWidthScalingRatio();
            IsMouseDown = false;

            var tempWordModel = new WordModel_NavigationView();
            tempWordModel.SetWord();
            WordModel = tempWordModel;
            // Reads the fields after scaling. At a ratio of 1 this gives 300 − 30 = 270 when open
            // and 47 − 30 = 17 when closed. The 30 is subtracted unscaled.
            BlankLineOpenLength = _openPaneLength - 30;
            BlankLineCloseLength = _compactPaneLength - 30;
        }
        #endregion

        #region Word
        public override void SetWord()
        {
            // Reloads the dialog title and message before announcing that WordModel has changed.
            WordModel.SetWord();
            RaisePropertyChanged( "WordModel" );
           
            NaviMenuData.SetWord();
            // Menu labels live in NaviMenuData, and the list bound to MenuItemCollection is told
            // to refresh so it picks up the new names.
            RaisePropertyChanged( "MenuItemCollection" );
        }
        #endregion

        #region View間の情報やり取り
        public override void SetItemData( List<ViewItemData> itemDataList )
        {
            // Only NamiMenuOrder items are used. If there are several, the last one wins. The
            // value must actually be an ObservableCollection<int>, or the cast throws.
            foreach ( var item in itemDataList )
            {
                if ( item.ItemID == (int)ViewDataId.NamiMenuOrder )
                {
                    MenuItemCollection = (ObservableCollection<int>)item.Value;
                }
            }
        }
        public override List<ViewItemData> GetItemData()
        {
            // Nothing is sent back to other views; the list is always empty.
            List<ViewItemData> viewItemList = new List<ViewItemData>();
            return viewItemList;
        }
        #endregion

        #region メニューが選択されたときに走るメソッド
        /// <summary>
        /// メニューが選択されたときに呼び出される
        /// </summary>
        public void NaviSelectedEvent()
        {
            // Works only for a selection that the mouse-down flag marked. Any other call returns
            // with no event and no state change.
            if ( !IsMouseDown )
                return;

            // 他のViewにボタンが使用可能な場合はmessageを出す
            bool temp = NavigationContentVM.TargetVM.OkButtonEnable;
            // The check is an exact type match, so subclasses of these view models do not take the
            // special branches.
            if ( NavigationContentVM.TargetVM.GetType().Equals( typeof( ThumbnailSettingsViewModel ) ) )
            {
                // On the thumbnail settings screen, a pending device update also counts as unsaved
                // data, alongside the OK button.
                temp = ( NavigationContentVM.TargetVM.OkButtonEnable || ( (ThumbnailSettingsViewModel)NavigationContentVM.TargetVM ).UpdateDevicebuttonEnable );

            }
            // The prompt appears only when the selection actually changed and the current screen
            // still has an enabled save action.
            if ( temp && _isMenuChange )
            {
                MessageBoxResult result = new MessageBoxManager
                {
                    WindowTitle = WordModel.SaveTitle,
                    TextMessage = WordModel.DataNotSave,
                    MsgBoxButton = MessageBoxButton.OKCancel,
                    MsgBoxImage = MessageBoxImage.Exclamation,
                    OwnerWin = (Window)SingletonHelper.Instance.MainWindow
                }.OpenMessageBox();

                if ( result != MessageBoxResult.OK )
                {
                    //メニュー選択が確定する前に変更操作してボタンが押されていたら戻す
                    NaviSelectedMenuID = BeforeNaviMenuID;
                    // Writing the index puts the old selection back. Through the setter this also
                    // sets BeforeNaviMenuID to the restored ID and raises _isMenuChange again,
                    // which the block below clears. Example: previous = 2, chosen = 5, Cancel →
                    // selected = 2, before = 2.
                    NaviSelectedIndex = ConvertMenuIDToIndex( BeforeNaviMenuID );
                }
                else
                {
                    //ボタン制御
                    if ( NavigationContentVM.TargetVM.GetType().Equals( typeof( AreaSettingViewModel ) ) )
                    {
                        ( (AreaSettingViewModel)NavigationContentVM.TargetVM ).DataBind();
                    }
                    else if ( NavigationContentVM.TargetVM.GetType().Equals( typeof( HomeViewModel ) ) )
                    {
                        ( (HomeViewModel)NavigationContentVM.TargetVM ).DataBind();

                    }
                    else if ( NavigationContentVM.TargetVM.GetType().Equals( typeof( ThumbnailSettingsViewModel ) ) )
                    {
                        ( (ThumbnailSettingsViewModel)NavigationContentVM.TargetVM ).DataBind();
                        ( (ThumbnailSettingsViewModel)NavigationContentVM.TargetVM ).ResetMachineInfos();

                    }
                }

            }

            // If the index setter ran, the flag is only cleared, so BeforeNaviMenuID keeps the
            // previous ID. If no index change happened, the current ID becomes the baseline.
            if ( _isMenuChange )
            {
                _isMenuChange = false;
            }
            else
            {
                BeforeNaviMenuID = NaviSelectedMenuID;
            }

            // Raised in every path that gets past the mouse check, including after a cancelled
            // change.
            base.GenerateAdminConsoleEvent( AdminConsoleEvents.NaviMenuChange );
            // Cleared so that a later call without a new mouse-down does nothing.
            IsMouseDown = false;
        }
        /// <summary>
        /// ペーンを閉じた状態のとき、ペインの持つWidthを”閉じる前のペインの持つWidth"に戻す
        /// ペーンを開いた状態のとき、ペインの持つWidthを”開いた後のペインの持つWidth"に戻す
        /// NavigationViewCtrl初期配置関係
        /// </summary>
        protected void SetNavigationViewViewWidth()
        {
            // ペイン状態が開いているとき
            if ( _isPanelOpen )
            {
                // The view width field has no setter of its own, so the change is announced by
                // hand just below.
                _viewWidth = _openPaneLength;
            }
            else
            {
                _viewWidth = _compactPaneLength;
            }

            RaisePropertyChanged( "ViewWidth" );
        }

        private int ConvertIndexToMenuID( int index )
        {
            int menuID = 0;
            // Out-of-range indexes, such as −1 for "nothing selected", fall back to ID 0. With an
            // order of [3, 1, 5], index 1 gives 1 and index 3 gives 0.
            if ( ( 0 <= index ) && ( index < _menuItemCollection.Count ) )
            {
                menuID = _menuItemCollection[index];
            }
            return menuID;
        }

        private int ConvertMenuIDToIndex( int menuID )
        {
            int index = 0;
            // The loop does not stop at the first hit, so if an ID appears twice the last position
            // wins. An ID that is not found gives index 0. With [3, 1, 5], ID 5 gives 2 and ID 9
            // gives 0.
            for ( int i = 0; i < _menuItemCollection.Count; i++ )
            {
                if ( _menuItemCollection[i] == menuID )
                {
                    index = i;
                }
            }
            return index;
        }
        #endregion

        #region Wordモデル
        /// <summary>
        /// Word用のメッセージクラス
        /// </summary>
        public class WordModel_NavigationView
        {
            #region プロパティ

            /// <summary>
            /// 「保存」
            /// </summary>
            public string SaveTitle
            {
                get;
                set;
            }

            /// <summary>
            /// 保存メッセージ
            /// </summary>
            public string DataNotSave
            {
                get;
                set;
            }
            #endregion

            /// <summary>
            /// メッセージのセット
            /// </summary>
            public void SetWord()
            {
                // Both the dialog title and the message come from the shared wording table by
                // numeric ID. Calling this again picks up a language change.
                SaveTitle = SharedInstance.Wording.GetWord( 11140022 );//・	11140022:保存メッセージ
                DataNotSave = SharedInstance.Wording.GetWord( 139000020 );
            }
        }
        #endregion
    }
}
