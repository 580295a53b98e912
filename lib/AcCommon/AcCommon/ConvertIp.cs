using System;
using System.Net;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// IPアドレス変換
    /// An IPv4 address held as int is in network byte order as the code builds it
    /// (MainModel.DetectIPRange.cs: octet1 | octet2 &lt;&lt; 8 | octet3 &lt;&lt; 16 | octet4 &lt;&lt; 24), i.e. the first octet
    /// is the low byte; IPAddress.NetworkToHostOrder turns it into a comparable number.
    /// </summary>
    public static class ConvertIp
    {
        #region 文字列へ

        /// <summary>
        /// int → "a.b.c.d"
        /// </summary>
        public static string ToString(int ip)
        {
            return ToString(ToByteArray(ip));
        }

        /// <summary>
        /// byte[] (first octet first) → "a.b.c.d"
        /// </summary>
        public static string ToString(byte[] ip)
        {
            if (ip == null)
            {
                return string.Empty;
            }
            return string.Join(".", Array.ConvertAll(ip, b => b.ToString()));
        }

        #endregion

        #region 数値へ

        /// <summary>
        /// "a.b.c.d" → int (0 when the text is not an IPv4 address)
        /// </summary>
        public static int ToInt(string ip)
        {
            return ToInt(ToByteArray(ip));
        }

        /// <summary>
        /// byte[4] (first octet first) → int (0 when the array is not 4 bytes)
        /// </summary>
        public static int ToInt(byte[] ip)
        {
            if (ip == null || ip.Length != 4)
            {
                return 0;
            }
            return ip[0] | (ip[1] << 8) | (ip[2] << 16) | (ip[3] << 24);
        }

        /// <summary>
        /// IPAddress (IPv4) → int (0 for null or a non-IPv4 address)
        /// </summary>
        public static int ToInt(IPAddress ip)
        {
            return ip == null ? 0 : ToInt(ip.GetAddressBytes());
        }

        /// <summary>
        /// サブネットマスク → プレフィックス長 (the number of one bits of the mask)
        /// </summary>
        public static int ToPrefix(int mask)
        {
            uint bits = (uint)mask;
            int count = 0;
            while (bits != 0)
            {
                count += (int)(bits & 1);
                bits >>= 1;
            }
            return count;
        }

        #endregion

        #region バイト配列へ

        /// <summary>
        /// int → byte[4] (first octet first)
        /// </summary>
        public static byte[] ToByteArray(int ip)
        {
            return new byte[]
            {
                (byte)(ip & 0xFF),
                (byte)((ip >> 8) & 0xFF),
                (byte)((ip >> 16) & 0xFF),
                (byte)((ip >> 24) & 0xFF),
            };
        }

        /// <summary>
        /// "a.b.c.d" → byte[4] (0.0.0.0 when the text is not four numbers 0-255 separated by dots)
        /// </summary>
        public static byte[] ToByteArray(string ip)
        {
            var result = new byte[4];
            if (string.IsNullOrEmpty(ip))
            {
                return result;
            }
            string[] parts = ip.Trim().Split('.');
            if (parts.Length != 4)
            {
                return result;
            }
            for (int i = 0; i < 4; i++)
            {
                byte value;
                if (!byte.TryParse(parts[i], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out value))
                {
                    return new byte[4];
                }
                result[i] = value;
            }
            return result;
        }

        #endregion
    }
}
