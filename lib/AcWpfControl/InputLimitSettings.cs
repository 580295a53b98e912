using System.Text.RegularExpressions;
using Lorvolin.Bus.AdminConsole.AcCommon;

namespace Lorvolin.Bus.AdminConsole.AcWpfControl
{
    /// <summary>
    /// 入力制限設定 (an input box keeps its text within MaxLength characters, each matching AllowedChar)
    /// The rules come from Utility.CreateInputLimit (AcCommon), which this class takes by an implicit
    /// conversion.
    /// </summary>
    public class InputLimitSettings
    {
        /// <summary>最大文字数 (0：制限なし)</summary>
        public int MaxLength { get; set; }

        /// <summary>入力できる 1 文字の正規表現 (空：制限なし)</summary>
        public string AllowedChar { get; set; } = string.Empty;

        /// <summary>
        /// 1 文字が入力できるか
        /// </summary>
        public bool IsAllowedChar(char c)
        {
            return string.IsNullOrEmpty(AllowedChar) || Regex.IsMatch(c.ToString(), "^" + AllowedChar + "$");
        }

        /// <summary>
        /// 文字列が制限内か (長さと各文字)
        /// </summary>
        public bool IsAllowed(string text)
        {
            if (text == null)
            {
                return true;
            }
            if (MaxLength > 0 && text.Length > MaxLength)
            {
                return false;
            }
            foreach (char c in text)
            {
                if (!IsAllowedChar(c))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 制限に合わせた文字列 (characters not allowed are dropped, then the text is cut at MaxLength)
        /// </summary>
        public string Limit(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            var sb = new System.Text.StringBuilder();
            foreach (char c in text)
            {
                if (IsAllowedChar(c))
                {
                    sb.Append(c);
                }
            }
            string result = sb.ToString();
            return MaxLength > 0 && result.Length > MaxLength ? result.Substring(0, MaxLength) : result;
        }

        /// <summary>
        /// AcCommon の入力制限から作成
        /// </summary>
        public static implicit operator InputLimitSettings(Utility.InputLimitRule rule)
        {
            if (rule == null)
            {
                return null;
            }
            return new InputLimitSettings { MaxLength = rule.MaxLength, AllowedChar = rule.AllowedChar };
        }
    }
}
