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
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }
    }
}
