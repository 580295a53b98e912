using System.Windows;
using MaterialDesignThemes.Wpf;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// メッセージボックス (in the tool's theme colors and font)
    /// </summary>
    public class MessageBoxManager
    {
        /// <summary>テーマ (null：ライト)</summary>
        public IBaseTheme ThemeType { get; set; }

        /// <summary>タイトル</summary>
        public string WindowTitle { get; set; }

        /// <summary>メッセージ</summary>
        public string TextMessage { get; set; }

        /// <summary>ボタン</summary>
        public MessageBoxButton MsgBoxButton { get; set; } = MessageBoxButton.OK;

        /// <summary>アイコン</summary>
        public MessageBoxImage MsgBoxImage { get; set; } = MessageBoxImage.None;

        /// <summary>親画面 (null：なし、画面中央に表示)</summary>
        public Window OwnerWin { get; set; }

        /// <summary>
        /// 親画面をロックするか (true: modal, OpenMessageBox waits for a button; false: the box stays open
        /// beside the other windows and OpenMessageBox returns None at once)
        /// </summary>
        public bool IsLockParentWin { get; set; } = true;

        /// <summary>画面の識別文字列 (MessageBoxViewModel.MsgWindowFlag)</summary>
        public string MsgWindowFlag { get; set; }

        /// <summary>
        /// メッセージボックス表示 (closing it without a button gives MessageBoxResult.None)
        /// </summary>
        public MessageBoxResult OpenMessageBox()
        {
            var vm = new MessageBoxViewModel
            {
                WindowTitle = WindowTitle,
                TextMessage = TextMessage,
                MsgBoxButton = MsgBoxButton,
                MsgBoxImage = MsgBoxImage,
                MsgWindowFlag = MsgWindowFlag,
            };
            var window = new MessageBoxView(vm, ThemeType);
            if (OwnerWin != null && OwnerWin.IsLoaded && OwnerWin.IsVisible)
            {
                window.Owner = OwnerWin;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            if (!IsLockParentWin)
            {
                window.Show();
                return MessageBoxResult.None;
            }
            window.ShowDialog();
            return vm.Result;
        }
    }
}
