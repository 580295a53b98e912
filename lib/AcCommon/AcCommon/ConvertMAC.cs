using System;
using System.Linq;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// MACアドレス変換
    /// Text form: upper-case hex pairs; without a separator ("0011223344AA") as t_machines.machine_mac
    /// stores it, or with the separator given ("00-11-22-33-44-AA").
    /// </summary>
    public static class ConvertMAC
    {
        /// <summary>
        /// byte[] → "0011223344AA" (empty for null)
        /// </summary>
        public static string ToString(byte[] mac)
        {
            return ToString(mac, string.Empty);
        }

        /// <summary>
        /// byte[] → hex pairs joined by the separator, e.g. "00-11-22-33-44-AA" (empty for null)
        /// </summary>
        public static string ToString(byte[] mac, string separator)
        {
            if (mac == null)
            {
                return string.Empty;
            }
            return string.Join(separator ?? string.Empty, mac.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Text → byte[]: the hex digits of the text in pairs, whatever separates them ('-', ':', none).
        /// An empty array when the text is empty or holds a non-hex character other than a separator
        /// or an odd number of digits.
        /// </summary>
        public static byte[] ToByteArry(string mac)
        {
            if (string.IsNullOrEmpty(mac))
            {
                return new byte[0];
            }
            string digits = new string(mac.Where(c => c != '-' && c != ':' && c != '.' && !char.IsWhiteSpace(c)).ToArray());
            if (digits.Length == 0 || digits.Length % 2 != 0 || !digits.All(Uri.IsHexDigit))
            {
                return new byte[0];
            }
            var result = new byte[digits.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = Convert.ToByte(digits.Substring(i * 2, 2), 16);
            }
            return result;
        }

        /// <summary>
        /// MACアドレスの加算: the address read as one unsigned number, plus value (negative values
        /// subtract), carried across the bytes and wrapped within the address length. A new array.
        /// </summary>
        public static byte[] Add(byte[] mac, int value)
        {
            if (mac == null)
            {
                return new byte[0];
            }
            var result = (byte[])mac.Clone();
            long carry = value;
            for (int i = result.Length - 1; i >= 0 && carry != 0; i--)
            {
                long sum = result[i] + carry;
                long low = ((sum % 256) + 256) % 256;
                result[i] = (byte)low;
                carry = (sum - low) / 256;
            }
            return result;
        }
    }
}
