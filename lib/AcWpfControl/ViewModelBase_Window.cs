using System;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// ウィンドウ用ビューモデル基底クラス (the window that shows it subscribes to the sub-window events)
    /// </summary>
    public class ViewModelBase_Window : ViewModelBase
    {
        /// <summary>
        /// サブ画面を開くイベントハンドラ
        /// </summary>
        public delegate void OpenSubWindowEventHandler(object sender, EventArgs e);

        /// <summary>
        /// サブ画面を閉じるイベントハンドラ
        /// </summary>
        public delegate void CloseSubWindowEventHandler(object sender, EventArgs e);

        /// <summary>サブ画面を開く (表示する) イベント</summary>
        public event OpenSubWindowEventHandler OpenSubWindowEvent;

        /// <summary>サブ画面を閉じるイベント</summary>
        public event CloseSubWindowEventHandler CloseSubWindowEvent;
    }
}
