namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 設定項目定義
    /// </summary>
    public static class SetProperty
    {
        /// <summary>
        /// ビットレート ユーザー設定 (value of a stream bit-rate item meaning "the user's own
        /// value"; -1 NONE, -2 empty and -3 not supported are the model DB's markers, so -4 is chosen)
        /// </summary>
        public const int DATAITEM_BIT_RATE_USER_SETTING = -4;

        /// <summary>
        /// 入力タイプ (t_deviceproperty*_id.itemtype, given back by DevSettingData.GetItemInputType).
        /// Numbers chosen here; the value a DevSettingData item holds follows it: Text string,
        /// ComboSelect int (word list in ItemWordCtrl), Numeric int, CheckBox bool.
        /// </summary>
        public enum InputType
        {
            /// <summary>文字入力</summary>
            Text = 0,
            /// <summary>選択 (ItemWordCtrl word list)</summary>
            ComboSelect = 1,
            /// <summary>数値入力</summary>
            Numeric = 2,
            /// <summary>チェックボックス</summary>
            CheckBox = 3,
        }
    }
}
