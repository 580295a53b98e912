namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 表示用語句情報
    /// One selectable value of a setting item and the word shown for it (built from the model DB
    /// by MainModel.DBfromWordsTableCreate).
    /// </summary>
    public class LanguageItemInfo
    {
        #region プロパティ

        /// <summary>表示文字列 (display word)</summary>
        public string ValueStr { get; set; }

        /// <summary>値 (the value stored in DevSettingData)</summary>
        public int Value { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="valueStr">表示文字列</param>
        /// <param name="value">値</param>
        public LanguageItemInfo(string valueStr, int value)
        {
            ValueStr = valueStr;
            Value = value;
        }

        #endregion
    }
}
