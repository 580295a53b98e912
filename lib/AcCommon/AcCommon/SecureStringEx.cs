/*
 * Extension methods move text between SecureString and plain strings: ConvertToString copies the
 * protected characters into unmanaged memory, reads them as a managed string and then wipes that
 * memory, and AppendString adds a string's characters one at a time.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// SecureString 拡張メソッド
    /// </summary>
    public static class SecureStringEx
    {
        /// <summary>
        /// 平文に変換 (null gives an empty string)
        /// </summary>
        public static string ConvertToString(this SecureString secure)
        {
            if (secure == null)
            {
                return string.Empty;
            }

            IntPtr ptr = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                // The unmanaged copy is zeroed before it is freed, and this runs even if the read
                // throws; the returned managed string is not cleared.
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        /// <summary>
        /// 文字列を末尾に追加 (null adds nothing)
        /// </summary>
        public static void AppendString(this SecureString secure, string text)
        {
            // Null text leaves the SecureString unchanged.
            if (text == null)
            {
                return;
            }
            foreach (char c in text)
            {
                secure.AppendChar(c);
            }
        }
    }
}
