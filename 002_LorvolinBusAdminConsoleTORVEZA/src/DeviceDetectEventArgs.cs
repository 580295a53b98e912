using System;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// デバイス検出イベント
    /// </summary>
    class DeviceDetectEventArgs : EventArgs
    {
        /// <summary>
        /// プログレスウインドウを閉じるフラグ
        /// </summary>
        public bool isCloseProgressWindow { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DeviceDetectEventArgs()
        {
            // With no argument the progress window stays open by default.
            this.isCloseProgressWindow = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isClose"></param>
        public DeviceDetectEventArgs(bool isClose)
        {
            this.isCloseProgressWindow = isClose;
        }
    }
}
