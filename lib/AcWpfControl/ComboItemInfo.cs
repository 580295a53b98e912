using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// コンボボックス項目情報 (値と表示文字列)
    /// Kept XmlSerializer-friendly (public parameterless ctor, public settable members): lists of it
    /// are stored in ItemInitValueDataClass. The font members are not serialized.
    /// </summary>
    public class ComboItemInfo
    {
        #region プロパティ

        /// <summary>値</summary>
        public int Value { get; set; }

        /// <summary>表示文字列 (never null by default: views call ValueString.Contains on a new item)</summary>
        public string ValueString { get; set; } = string.Empty;

        /// <summary>表示フォント名 (a font family name: WPF converts it where it is bound; a plain string keeps the type loadable without WPF)</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string FontFamily { get; set; }

        /// <summary>表示フォントサイズ</summary>
        [System.Xml.Serialization.XmlIgnore]
        public double FontSize { get; set; }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ComboItemInfo()
        {
            InitializeFont();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="value">値</param>
        /// <param name="valueString">表示文字列</param>
        public ComboItemInfo(int value, string valueString) : this()
        {
            Value = value;
            ValueString = valueString;
        }

        #endregion

        #region メソッド

        /// <summary>
        /// フォント初期化 (ツールの標準フォントとサイズに戻す)
        /// </summary>
        public void InitializeFont()
        {
            FontFamily = string.IsNullOrEmpty(SharedInstance.StdFontFaceName) ? null : SharedInstance.StdFontFaceName;
            FontSize = SharedInstance.FontSize14px;
        }

        /// <summary>
        /// 表示文字列 (a ComboBox without a template shows this)
        /// </summary>
        public override string ToString()
        {
            return ValueString;
        }

        #endregion
    }
}
