using System.Windows;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// メッセージボックス用ビューモデル (MessageBoxView's DataContext)
    /// </summary>
    public class MessageBoxViewModel : ViewModelBase
    {
        /// <summary>タイトル</summary>
        public string WindowTitle { get; set; }

        /// <summary>メッセージ</summary>
        public string TextMessage { get; set; }

        /// <summary>ボタン</summary>
        public MessageBoxButton MsgBoxButton { get; set; } = MessageBoxButton.OK;

        /// <summary>アイコン</summary>
        public MessageBoxImage MsgBoxImage { get; set; } = MessageBoxImage.None;

        /// <summary>
        /// 画面の識別文字列 (open message boxes are found by it, e.g. "PSV_VER_UPGRADE_NOTICE")
        /// </summary>
        public string MsgWindowFlag { get; set; }

        /// <summary>押されたボタン (None: closed without a button)</summary>
        public MessageBoxResult Result { get; set; } = MessageBoxResult.None;
    }
}
