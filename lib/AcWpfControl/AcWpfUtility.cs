using System;
using System.Threading;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Lorvolin.Bus.AdminConsole.AcCommon;
using MaterialDesignThemes.Wpf;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// WPF共通処理
    /// </summary>
    public static class AcWpfUtility
    {
        /// <summary>
        /// 基準画面サイズ (px): the screen size the margins are drawn for; the ratios scale them to the
        /// primary screen.
        /// </summary>
        private const double BASE_SCREEN_WIDTH = 1920;
        private const double BASE_SCREEN_HEIGHT = 1080;

        /// <summary>
        /// UIスレッドへイベント通知: the callback runs on the given context (the UI thread's, taken when the
        /// caller was created); without a context it runs on the calling thread.
        /// </summary>
        /// <param name="context">UIスレッドの同期コンテキスト</param>
        /// <param name="callback">通知処理</param>
        public static void SendEventToUI(SynchronizationContext context, SendOrPostCallback callback)
        {
            if (context == null)
            {
                callback(null);
                return;
            }
            context.Send(callback, null);
        }

        /// <summary>
        /// 画面を開く (モーダル)
        /// The view is the type named as the view model without its trailing "Model" (for example
        /// LoginWindowViewModel → LoginWindowView), in the view model's assembly; its DataContext is the
        /// view model. The view model closes the window through ViewModelBase.CloseWindow.
        /// </summary>
        /// <param name="vm">ビューモデル</param>
        /// <param name="titleWordId">タイトルの語句ID</param>
        /// <param name="icon">画面アイコン</param>
        /// <param name="owner">親画面 (null：なし; one that is not shown is not used: the window opens centred on the screen)</param>
        /// <param name="theme">テーマ (null：ライト)</param>
        /// <param name="isResizable">サイズ変更可否</param>
        /// <param name="isShowInTaskbar">タスクバー表示有無</param>
        /// <returns>true：確定、false：キャンセルまたは閉じた</returns>
        public static bool OpenSimpleWindowView(ViewModelBase vm, int titleWordId, ImageSource icon, Window owner, IBaseTheme theme, bool isResizable, bool isShowInTaskbar)
        {
            Type vmType = vm.GetType();
            string viewName = vmType.FullName.EndsWith("ViewModel") ? vmType.FullName.Substring(0, vmType.FullName.Length - "Model".Length) : null;
            Type viewType = viewName == null ? null : vmType.Assembly.GetType(viewName);
            if (viewType == null || !typeof(FrameworkElement).IsAssignableFrom(viewType))
            {
                throw new InvalidOperationException("No view for " + vmType.FullName);
            }

            var view = (FrameworkElement)Activator.CreateInstance(viewType);
            view.DataContext = vm;
            if (owner != null && !(owner.IsLoaded && owner.IsVisible))
            {
                owner = null;
            }

            var window = new Window
            {
                Title = SharedInstance.Wording?.GetWord(titleWordId),
                Icon = icon,
                Owner = owner,
                Width = vm.WindowWidth,
                Height = vm.WindowHeight,
                ResizeMode = isResizable ? ResizeMode.CanResize : ResizeMode.NoResize,
                ShowInTaskbar = isShowInTaskbar,
                WindowStartupLocation = owner == null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
                Content = view,
            };
            ApplyTheme(window, theme);

            Action<bool> close = result => window.DialogResult = result;
            vm.CloseRequested += close;
            try
            {
                return window.ShowDialog() == true;
            }
            finally
            {
                vm.CloseRequested -= close;
            }
        }

        /// <summary>
        /// 例外画面を開く (the exception is also written to the application log)
        /// </summary>
        public static void OpenExceptionWindowView(Exception e)
        {
            SharedInstance.AppLog?.Write(AppLogCtrl.LogLevel.Critical, nameof(AcWpfUtility), nameof(OpenExceptionWindowView), e.ToString());

            var box = new MessageBoxManager
            {
                WindowTitle = e.GetType().Name,
                TextMessage = e.Message + Environment.NewLine + Environment.NewLine + e.StackTrace,
                MsgBoxButton = MessageBoxButton.OK,
                MsgBoxImage = MessageBoxImage.Error,
            };
            box.OpenMessageBox();
        }

        /// <summary>
        /// コントロールのプロパティを DataContext のパスにバインドする
        /// </summary>
        /// <param name="target">コントロール</param>
        /// <param name="dp">バインドするプロパティ</param>
        /// <param name="path">DataContext 上のパス (例: "WordModel.BtnOk")</param>
        /// <param name="mode">バインドモード</param>
        /// <param name="trigger">ソース更新のタイミング</param>
        public static void SetBindControl(this FrameworkElement target, DependencyProperty dp, string path, BindingMode mode = BindingMode.OneWay, UpdateSourceTrigger trigger = UpdateSourceTrigger.Default)
        {
            var binding = new Binding(path)
            {
                Mode = mode,
                UpdateSourceTrigger = trigger,
            };
            target.SetBinding(dp, binding);
        }

        /// <summary>
        /// 入力制限の作成 (Utility.INPUTLIMIT_ID の値; 15: パスワード)
        /// </summary>
        /// <param name="limitId">入力制限ID</param>
        public static InputLimitSettings CreateInputLimit(int limitId)
        {
            return Utility.CreateInputLimit(limitId);
        }

        /// <summary>
        /// 横倍率 (主画面の幅 / 基準の幅)
        /// </summary>
        public static double CalculationWidthScalingRatio()
        {
            return SystemParameters.PrimaryScreenWidth / BASE_SCREEN_WIDTH;
        }

        /// <summary>
        /// 縦倍率 (主画面の高さ / 基準の高さ)
        /// </summary>
        public static double CalculationHeightScalingRatio()
        {
            return SystemParameters.PrimaryScreenHeight / BASE_SCREEN_HEIGHT;
        }

        /// <summary>
        /// テーマの背景色・文字色とツールのフォントを画面に設定する
        /// </summary>
        internal static void ApplyTheme(Window window, IBaseTheme theme)
        {
            IBaseTheme baseTheme = theme ?? Theme.Light;
            window.Background = new SolidColorBrush(baseTheme.MaterialDesignPaper);
            window.Foreground = new SolidColorBrush(baseTheme.MaterialDesignBody);
            if (!string.IsNullOrEmpty(SharedInstance.StdFontFaceName))
            {
                window.FontFamily = new FontFamily(SharedInstance.StdFontFaceName);
            }
            window.FontSize = SharedInstance.FontSize14px;
        }
    }
}
