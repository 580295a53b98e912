/*
 * Holds the state behind the navigation content screen: the view model shown as switchable
 * content, the child view models for navigation, command bar, thumbnail, tab page, setting menu
 * and flyout message, and scaled icon sizes and margins. Each of the three selection flags (home,
 * thumbnail settings, area settings) acts only when set to true. It looks up a view model under a
 * fixed key in the static TargetVmList dictionary, assigns it to TargetVM and sets the command
 * bar's flags for that page. SetItemData replaces that dictionary and GetItemData hands it back,
 * so the keys must be supplied before any flag is set true. SetWord refreshes this model's text
 * and then each child view model that is not null.
 */
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcWpfControl;
using System.Collections.Generic;
using System.Timers;
using System.Windows;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// ナビゲーションコンテンツViewModelクラス
    /// </summary>
    public class NavigationContentViewModel : ViewModelBase
    {
        /// <summary>
        /// 画面高さ基本サイズ
        /// </summary>
        private const int VIEWHEIGHTBASE = 800;

        /// <summary>
        /// 結果リストサイズ 
        /// </summary>
        private const int RESULTLISTSIZE = 200;

        /// <summary>
        /// 最小サイズ
        /// </summary>
        private const int MINSIZE = 100;

        /// <summary>
        /// アイコン横サイズ
        /// </summary>
        private const double RECTANGLEWIDTH = 30;

        /// <summary>
        /// アイコン縦サイズ
        /// </summary>
        private const double RECTANGLEHEIGHT = 30;

        /// <summary>
        /// RectAngle横幅
        /// </summary>
        private double _rectAngleWidth;

        /// <summary>
        /// RectAngle縦幅
        /// </summary>
        private double _rectAngleHeight;

        /// <summary>
        /// メイン領域操作可能フラグ
        /// </summary>
        private bool _isEnable_MainView;

        /// <summary>
        /// ナビゲーションビューモデル
        /// </summary>
        private ViewModelBase _navigationVM;

        /// <summary>
        /// コマンドバービューモデル
        /// </summary>
        private CommandBarViewModel _commandBarVM;

        /// <summary>
        /// サムネイルビューモデル
        /// </summary>
        private ViewModelBase _thumbnailVM;

        /// <summary>
        /// メイン画面タブビューモデル
        /// </summary>
        private ViewModelBase _tabPageBaseVM;

        /// <summary>
        /// 設定メニュー基底ビューモデル
        /// </summary>
        private ParentPageViewModel _settingMenuBaseVM;

        /// <summary>
        /// 設定メニュー開閉状態
        /// </summary>
        private bool _settingMenuOpenClose;

        /// <summary>
        /// メッセージ表示ビューモデル
        /// </summary>
        private FlyoutMessageViewModel _flyoutMessageVM;

        /// <summary>
        /// 文言クラス
        /// </summary>
        private WordModel_NavigationContentView _wordModel;

        /// <summary>
        /// 切り替えVM
        /// </summary>
        private ViewModelBase _targetVM;

        /// <summary>
        /// 切り替えVMリスト
        /// </summary>
        private static Dictionary<string, ViewModelBase> _targetVmList;

        /// <summary>
        /// RectAngle横幅
        /// </summary>
        public double RectAngleWidth
        {
            // Set in the constructor from the 30-unit base times CalculationWidthScalingRatio;
            // like the other notifying setters, it raises the change notification even when the
            // value is unchanged.
            set
            {
                _rectAngleWidth = value;
                RaisePropertyChanged("RectAngleWidth");
            }
            get
            {
                return _rectAngleWidth;
            }
        }

        /// <summary>
        /// RectAngle縦幅
        /// </summary>
        public double RectAngleHeight
        {
            // Set in the constructor from the 30-unit base times CalculationHeightScalingRatio.
            set
            {
                _rectAngleHeight = value;
                RaisePropertyChanged("RectAngleHeight");
            }
            get
            {
                return _rectAngleHeight;
            }
        }

        /// <summary>
        /// メイン領域操作可能フラグ
        /// </summary>
        public bool IsEnable_MainView
        {
            set
            {
                _isEnable_MainView = value;
                RaisePropertyChanged("IsEnable_MainView");
            }
            get
            {
                return _isEnable_MainView;
            }
        }

        /// <summary>
        /// ナビゲーションビューモデル
        /// </summary>
        public ViewModelBase NavigationVM
        {
            // The child view models are assigned from outside after construction, which is why
            // SetWord checks each of them for null before calling it.
            set
            {
                _navigationVM = value;
                RaisePropertyChanged("NavigationVM");
            }
            get
            {
                return _navigationVM;
            }
        }

        /// <summary>
        /// コマンドバービューモデル
        /// </summary>
        public CommandBarViewModel CommandBarVM
        {
            // The three selection setters write IsDeviceNotifyPage, OkButtonEnable and
            // UpdateTerminalsEnable on this object, so it must be assigned before any of them is
            // set true.
            set
            {
                _commandBarVM = value;
                RaisePropertyChanged("CommandBarVM");
            }
            get
            {
                return _commandBarVM;
            }
        }

        /// <summary>
        /// サムネイルビューモデル
        /// </summary>
        public ViewModelBase ThumbnailVM
        {
            set
            {
                _thumbnailVM = value;
                RaisePropertyChanged("ThumbnailVM");
            }
            get
            {
                return _thumbnailVM;
            }
        }

        /// <summary>
        /// メイン画面タブビューモデル
        /// </summary>
        public ViewModelBase TabPageBaseVM
        {
            set
            {
                _tabPageBaseVM = value;
                RaisePropertyChanged("TabPageBaseVM");
            }
            get
            {
                return _tabPageBaseVM;
            }
        }

        /// <summary>
        /// 設定メニュー基底ビューモデル
        /// </summary>
        public ParentPageViewModel SettingMenuBaseVM
        {
            set
            {
                _settingMenuBaseVM = value;
                RaisePropertyChanged("SettingMenuBaseVM");
            }
            get
            {
                return _settingMenuBaseVM;
            }
        }

        /// <summary>
        /// 設定メニュー開閉状態
        /// </summary>
        public bool SettingMenuOpenClose
        {
            set
            {
                _settingMenuOpenClose = value;
                RaisePropertyChanged("SettingMenuOpenClose");
            }
            get
            {
                return _settingMenuOpenClose;
            }
        }

        /// <summary>
        /// メッセージ表示ビューモデル
        /// </summary>
        public FlyoutMessageViewModel FlyoutMessageVM
        {
            set
            {
                _flyoutMessageVM = value;
                RaisePropertyChanged("FlyoutMessageVM");
            }
            get
            {
                return _flyoutMessageVM;
            }
        }

        /// <summary>
        /// 文言クラス
        /// </summary>
        public WordModel_NavigationContentView WordModel
        {
            get
            {
                return _wordModel;
            }
            // This setter raises no change notification, so SetWord raises "WordModel" itself
            // after refreshing the text.
            set
            {
                _wordModel = value;
            }
        }

        /// <summary>
        /// 切り替えVM
        /// </summary>
        public ViewModelBase TargetVM
        {
            // The content control in NavigationContentView binds its Content to this property
            // two-way, so assigning a view model here swaps the page that is displayed.
            set
            {
                _targetVM = value;
                RaisePropertyChanged("TargetVM");
            }
            get
            {
                return _targetVM;
            }
        }

        /// <summary>
        /// 切り替えVMリスト
        /// </summary>
        public static Dictionary<string, ViewModelBase> TargetVmList
        {
            // Static, so one dictionary is shared by every instance of this class, and each new
            // instance's constructor replaces it.
            get
            {
                return _targetVmList;
            }
            set
            {
                _targetVmList = value;
            }
        }
        /// <summary>
        /// ホーム選択変更
        /// </summary>
        private bool _isHomeSelect;
        public bool IsHomeSelect
        {
            // Setting false only stores the flag and notifies; it does not clear TargetVM, and
            // setting this flag true does not reset the other two selection flags.
            set
            {
                _isHomeSelect = value;
                // Reads back through the getter, so this tests the value just stored.
                if (IsHomeSelect)
                {
                    // Throws KeyNotFoundException if "HomeVM" is not in the dictionary, which is
                    // the case for the empty dictionary the constructor creates.
                    this.TargetVM = TargetVmList["HomeVM"];
                    // On the home page the command bar is not a device notify page, and the OK and
                    // update-terminals buttons are enabled.
                    this.CommandBarVM.IsDeviceNotifyPage = false;
                    this.CommandBarVM.OkButtonEnable = true;
                    this.CommandBarVM.UpdateTerminalsEnable = true;
                }
                RaisePropertyChanged("IsHomeSelect");
            }
            get
            {
                return _isHomeSelect;
            }
        }

        /// <summary>
        ///  サムネイル適用処理選択変更
        /// </summary>
        private bool _isThumbnailSettingsSelect;
        public bool IsThumbnailSettingsSelect
        {
            set
            {
                _isThumbnailSettingsSelect = value;
                if (IsThumbnailSettingsSelect)
                {
                    // Needs the "ThumbnailSettingsVM" key to be present in TargetVmList.
                    this.TargetVM = TargetVmList["ThumbnailSettingsVM"];
                    // This is the only selection that marks the command bar as a device notify
                    // page, and it disables both buttons.
                    this.CommandBarVM.IsDeviceNotifyPage = true;
                    this.CommandBarVM.OkButtonEnable = false;
                    this.CommandBarVM.UpdateTerminalsEnable = false;
                }
                RaisePropertyChanged("IsThumbnailSettingsSelect");
            }
            get
            {
                return _isThumbnailSettingsSelect;
            }
        }


        /// <summary>
        /// エリア設定選択変更
        /// </summary>
        private bool _isAreaSettingsSelect;
        public bool IsAreaSettingsSelect
        {
            set
            {
                _isAreaSettingsSelect = value;
                if (IsAreaSettingsSelect)
                {
                    // Needs the "AreaSettingsVM" key; all three command bar flags are set false
                    // for this page.
                    this.TargetVM = TargetVmList["AreaSettingsVM"];
                    this.CommandBarVM.IsDeviceNotifyPage = false;
                    this.CommandBarVM.OkButtonEnable = false;
                    this.CommandBarVM.UpdateTerminalsEnable = false;
                }
                RaisePropertyChanged("IsAreaSettingsSelect");
            }
            get
            {
                return _isAreaSettingsSelect;
            }
        }
        /// <summary>
        /// サムネイル部分のMarginプロパティ
        /// </summary>
        public Thickness Margin_ThumbnailVM { get; set; }

        /// <summary>
        /// View部分のMarginプロパティ
        /// </summary>
        public Thickness Margin_TabPageBaseVM { get; set; }

        /// <summary>
        /// btnClose部分のMarginプロパティ
        /// </summary>
        public Thickness Margin_btnClose { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NavigationContentViewModel()
        {
            // 文言クラス
            this.WordModel = new WordModel_NavigationContentView();
            // The word model is filled once here, and again on each later SetWord call.
            this.WordModel.SetWord();

            // メイン領域操作可能フラグ
            _isEnable_MainView = true;

            // 項目選択初期化
            _settingMenuOpenClose = false;

            // サイズ設定
            RectAngleHeight = RECTANGLEHEIGHT * CalculationHeightScalingRatio();
            // Example: if CalculationWidthScalingRatio returns 1.5, the width becomes 30 × 1.5 =
            // 45; height uses its own ratio, so the icon can be non-square.
            RectAngleWidth = RECTANGLEWIDTH * CalculationWidthScalingRatio();

            // Marginの設定
            this.SetMargin();
            // Each construction replaces the shared static list with an empty dictionary and
            // discards any list another instance received, so SetItemData must run after
            // construction.
            TargetVmList = new Dictionary<string, ViewModelBase>();
        }

        /// <summary>
        /// 文言設定
        /// </summary>
        public override void SetWord()
        {
            // 文言クラス更新
            this.WordModel.SetWord();
            // Needed because the WordModel setter does not notify; without it, bound text would
            // keep the old words.
            RaisePropertyChanged("WordModel");

            // ナビビューモデル
            if (this.NavigationVM != null)
            {
                // Each child is refreshed only if it has been assigned.
                this.NavigationVM.SetWord();
            }

            // コマンドバービューモデル
            if (this.CommandBarVM != null)
            {
                this.CommandBarVM.SetWord();
            }
            // サムネイルビューモデル
            if (this.ThumbnailVM != null)
            {
                this.ThumbnailVM.SetWord();
            }

            // メイン画面タブビューモデル
            if (this.TabPageBaseVM != null)
            {
                this.TabPageBaseVM.SetWord();
            }

            // 設定メニュー
            if (this.SettingMenuBaseVM != null)
            {
                this.SettingMenuBaseVM.SetWord();
            }

            // Flyoutメッセージ
            if (this.FlyoutMessageVM != null)
            {
                this.FlyoutMessageVM.SetWord();
            }
        }

        /// <summary>
        /// Marginの設定
        /// </summary>
        public void SetMargin()
        {
            // Thickness takes left, top, right, bottom: the close button gets the scaled 16px on
            // the left, 12px on the right and 14px above and below.
            Margin_btnClose = new Thickness(this.Margin16pxW, this.Margin14pxH, this.Margin12pxW, this.Margin14pxH);
            // These margin auto-properties raise no change notification, so calling SetMargin
            // again later does not by itself update margins already bound.
            Margin_TabPageBaseVM = new Thickness(this.Margin12pxW, 0, this.Margin12pxW, 0);
            Margin_ThumbnailVM = new Thickness(this.Margin12pxW, this.Margin4pxH, this.Margin12pxW, this.Margin8pxH);
        }

        /// <summary>
        /// ViewItemの受渡メソッド
        /// </summary>
        /// <param name="itemDataList">アイテムリスト</param>
        public override void SetItemData(List<ViewItemData> itemDataList)
        {
            // A null list is ignored and leaves the current dictionary in place.
            if (itemDataList == null)
            {
                return;
            }

            foreach (ViewItemData data in itemDataList)
            {
                // Items with any other ItemID are skipped; if several items carry the TargetVmList
                // ID, the last one wins.
                switch (data.ItemID)
                {
                    case (int)ViewItemID.TargetVmList:
                        // The cast throws InvalidCastException if Value is not a
                        // Dictionary<string, ViewModelBase>.
                        TargetVmList = (Dictionary<string, ViewModelBase>)data.Value;
                        break;
                }
            }
        }

        /// <summary>
        /// ViewItemの取得メソッド
        /// </summary>
        /// <returns></returns>
        public override List<ViewItemData> GetItemData()
        {
            // Counterpart of SetItemData: the list always holds exactly one item, the current
            // dictionary under the TargetVmList ID, so passing it back restores the same mapping.
            List<ViewItemData> viewItemList = new List<ViewItemData>();

            // カレントの取得
            ViewItemData currentItem = new ViewItemData();
            currentItem.ItemID = (int)ViewItemID.TargetVmList;
            currentItem.Value = TargetVmList;
            viewItemList.Add(currentItem);

            return viewItemList;
        }

        /// <summary>
        /// 文言クラス
        /// </summary>
        public class WordModel_NavigationContentView
        {
            /// <summary>
            /// 文言の設定を行う
            /// </summary>
            public void SetWord()
            {
            }
        }
    }
}
