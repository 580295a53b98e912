using System.Collections.Generic;
using System.Globalization;
using System.Security;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// パラメータチェック (IPアドレス、サブネットマスク、ゲートウェイ、ポート番号)
    /// Addresses are ints in network byte order (see ConvertIp). A check returns DEF_RET_CODE_0 when
    /// the value is fine, otherwise a code: the field in the high byte (0x01 IP address, 0x02 subnet
    /// mask, 0x08 gateway, 0x10 port) and the reason in the low bits. The codes are chosen here,
    /// except those the console names: 0x1000001 and 0x1000800 (an IP address it accepts with a
    /// warning: the network / broadcast address of its class, the mask being unknown) and 0x8000001
    /// (the same network-address case for a gateway); IpFormat 5 and IpClassD 16 are the console's.
    /// </summary>
    public static class CheckParam
    {
        #region 戻り値

        /// <summary>正常</summary>
        public const int DEF_RET_CODE_0 = 0;

        /// <summary>IPアドレス: クラスのネットワークアドレス (host part all zero under the class mask)</summary>
        public const int DEF_RET_CODE_1000001 = 0x1000001;

        /// <summary>サブネットマスク: 1 のビットが連続していない</summary>
        public const int DEF_RET_CODE_2000001 = 0x2000001;
        /// <summary>サブネットマスク: 0.0.0.0</summary>
        public const int DEF_RET_CODE_2000002 = 0x2000002;
        /// <summary>サブネットマスク: 255.255.255.255</summary>
        public const int DEF_RET_CODE_2000004 = 0x2000004;

        /// <summary>ゲートウェイ: 0x1000000 の理由と同じ下位ビット (0x8000001: class network address)</summary>
        public const int DEF_RET_CODE_8000001 = 0x8000001;

        /// <summary>ポート番号: 予約済み</summary>
        public const int DEF_RET_CODE_10000001 = 0x10000001;

        /// <summary>IpFormat: IPv4 形式 (a.b.c.d, each 0-255)</summary>
        public const int DEF_FORMAT_IPV4 = 5;
        /// <summary>IpFormat: 空</summary>
        public const int DEF_FORMAT_ERR_EMPTY = 1;
        /// <summary>IpFormat: 数字とドット以外の文字</summary>
        public const int DEF_FORMAT_ERR_CHAR = 2;
        /// <summary>IpFormat: 4 つの数値でない</summary>
        public const int DEF_FORMAT_ERR_PARTS = 3;
        /// <summary>IpFormat: 0-255 の範囲外</summary>
        public const int DEF_FORMAT_ERR_RANGE = 4;

        /// <summary>IpClassD: クラスD</summary>
        public const int DEF_CLASS_D = 16;

        /// <summary>IpValid の type: IPアドレス</summary>
        private const int TYPE_IPADDR = 1;
        /// <summary>IpValid の type: サブネットマスク</summary>
        private const int TYPE_SUBNET = 2;
        /// <summary>IpValid の type: ゲートウェイ</summary>
        private const int TYPE_GATEWAY = 4;

        private const int FIELD_IPADDR = 0x1000000;
        private const int FIELD_GATEWAY = 0x8000000;

        #endregion

        #region 形式

        /// <summary>
        /// IPアドレス形式チェック
        /// </summary>
        /// <param name="ip">"a.b.c.d"</param>
        /// <returns>DEF_FORMAT_IPV4 (5): IPv4 形式、その他: DEF_FORMAT_ERR_*</returns>
        public static int IpFormat(string ip)
        {
            if (string.IsNullOrEmpty(ip))
            {
                return DEF_FORMAT_ERR_EMPTY;
            }
            foreach (char c in ip)
            {
                if (c != '.' && (c < '0' || c > '9'))
                {
                    return DEF_FORMAT_ERR_CHAR;
                }
            }
            string[] parts = ip.Split('.');
            if (parts.Length != 4)
            {
                return DEF_FORMAT_ERR_PARTS;
            }
            foreach (string part in parts)
            {
                if (part.Length == 0 || part.Length > 3)
                {
                    return DEF_FORMAT_ERR_PARTS;
                }
                if (int.Parse(part, CultureInfo.InvariantCulture) > 255)
                {
                    return DEF_FORMAT_ERR_RANGE;
                }
            }
            return DEF_FORMAT_IPV4;
        }

        #endregion

        #region アドレス

        /// <summary>
        /// IPアドレス / サブネットマスク / ゲートウェイの妥当性チェック
        /// Checks the fields that type selects (1 IP address, 2 subnet mask, 4 gateway; they may be
        /// combined). With a mask given, the address is checked against that mask; without one,
        /// against its class mask, and the class network / broadcast address is reported with the
        /// warning codes 0x1000001 / 0x1000800. A gateway of 0.0.0.0 means none and passes.
        /// </summary>
        /// <returns>DEF_RET_CODE_0: 正常、その他: the first problem found</returns>
        public static int IpValid(int ip, int mask, int gateway, int type)
        {
            int result;
            if ((type & TYPE_IPADDR) != 0)
            {
                result = AddressCheck(ip, mask, FIELD_IPADDR);
                if (result != DEF_RET_CODE_0)
                {
                    return result;
                }
            }
            if ((type & TYPE_SUBNET) != 0)
            {
                result = MaskCheck(mask);
                if (result != DEF_RET_CODE_0)
                {
                    return result;
                }
            }
            if ((type & TYPE_GATEWAY) != 0 && gateway != 0)
            {
                result = AddressCheck(gateway, mask, FIELD_GATEWAY);
                if (result != DEF_RET_CODE_0)
                {
                    return result;
                }
            }
            return DEF_RET_CODE_0;
        }

        /// <summary>
        /// 全ビット 1 チェック
        /// </summary>
        /// <returns>DEF_RET_CODE_0: 255.255.255.255 でない、DEF_RET_CODE_2000004: 255.255.255.255</returns>
        public static int IpAllOne(int mask)
        {
            return mask == -1 ? DEF_RET_CODE_2000004 : DEF_RET_CODE_0;
        }

        /// <summary>
        /// マスクビット連続チェック
        /// </summary>
        /// <returns>DEF_RET_CODE_0: 1 のビットが上位から連続、DEF_RET_CODE_2000001: 連続していない</returns>
        public static int IpMaskBits(int mask)
        {
            uint host = HostOrder(mask);
            uint inverted = ~host;
            // Contiguous from the top exactly when the inverted mask is 2^n - 1.
            return (inverted & (inverted + 1)) == 0 ? DEF_RET_CODE_0 : DEF_RET_CODE_2000001;
        }

        /// <summary>
        /// クラスDチェック
        /// </summary>
        /// <returns>DEF_CLASS_D (16): クラスD (224-239.x.x.x)、DEF_RET_CODE_0: それ以外</returns>
        public static int IpClassD(int ip)
        {
            int first = ip & 0xFF;
            return (first >= 224 && first <= 239) ? DEF_CLASS_D : DEF_RET_CODE_0;
        }

        #endregion

        #region ポート

        /// <summary>
        /// ポート番号チェック (予約ポート; the callers check the range themselves)
        /// </summary>
        /// <param name="port">ポート番号</param>
        /// <param name="reservedPorts">予約ポート (SystemAdmin.SaCommonDefine.GetReservedPort_*)</param>
        /// <returns>DEF_RET_CODE_0: 使用可、DEF_RET_CODE_10000001: 予約済み</returns>
        public static int ProtocolPortNum(int port, List<int> reservedPorts)
        {
            if (reservedPorts != null && reservedPorts.Contains(port))
            {
                return DEF_RET_CODE_10000001;
            }
            return DEF_RET_CODE_0;
        }

        #endregion

        #region 内部処理

        /// <summary>network order int → host order number (first octet most significant)</summary>
        private static uint HostOrder(int ip)
        {
            uint v = (uint)ip;
            return ((v & 0xFF) << 24) | ((v & 0xFF00) << 8) | ((v >> 8) & 0xFF00) | (v >> 24);
        }

        private static int AddressCheck(int address, int mask, int field)
        {
            uint host = HostOrder(address);
            uint first = host >> 24;
            if (host == 0)
            {
                return field | 0x02;
            }
            if (host == uint.MaxValue)
            {
                return field | 0x04;
            }
            if (first == 0)
            {
                return field | 0x08;
            }
            if (first == 127)
            {
                return field | 0x10;
            }
            if (first >= 224 && first <= 239)
            {
                return field | 0x20;
            }
            if (first >= 240)
            {
                return field | 0x40;
            }

            if (mask != 0 && MaskCheck(mask) == DEF_RET_CODE_0)
            {
                uint hostBits = ~HostOrder(mask);
                if ((host & hostBits) == 0)
                {
                    return field | 0x100;
                }
                if ((host & hostBits) == hostBits)
                {
                    return field | 0x200;
                }
                return DEF_RET_CODE_0;
            }

            // Class mask: A /8, B /16, C /24.
            uint classHostBits = first < 128 ? 0x00FFFFFFu : (first < 192 ? 0x0000FFFFu : 0x000000FFu);
            if ((host & classHostBits) == 0)
            {
                return field | 0x001;
            }
            if ((host & classHostBits) == classHostBits)
            {
                return field | 0x800;
            }
            return DEF_RET_CODE_0;
        }

        private static int MaskCheck(int mask)
        {
            if (mask == 0)
            {
                return DEF_RET_CODE_2000002;
            }
            if (mask == -1)
            {
                return DEF_RET_CODE_2000004;
            }
            return IpMaskBits(mask);
        }

        #endregion

        #region パスワード入力チェック

        /// <summary>
        /// パスワードの文字種 (values chosen here)
        /// </summary>
        public enum ePasswordType
        {
            /// <summary>半角英数字記号 (0x21-0x7E)</summary>
            Half = 0,
        }

        /// <summary>
        /// 文字チェックの結果 (InputCheck.CharCheck; values chosen here, 0 = OK)
        /// </summary>
        public enum eFormat_Alphanumeric_Match
        {
            /// <summary>正常</summary>
            OK = 0,
            /// <summary>文字種以外の文字を含む</summary>
            ERROR_Alphanumeric = 1,
            /// <summary>使用できない記号を含む</summary>
            ERROR_Format = 2,
        }

        /// <summary>
        /// 入力チェック (SecureString の値)
        /// </summary>
        public static class InputCheck
        {
            /// <summary>
            /// 文字数チェック
            /// </summary>
            /// <returns>0：範囲内、1：範囲外 (null は 0 文字)</returns>
            public static int LengthCheck(SecureString value, int min, int max)
            {
                int length = value == null ? 0 : value.Length;
                return length < min || length > max ? 1 : 0;
            }

            /// <summary>
            /// 文字種チェック
            /// </summary>
            /// <param name="value">入力値</param>
            /// <param name="invalidChars">使用できない記号 (空：なし)</param>
            /// <param name="type">文字種</param>
            /// <returns>eFormat_Alphanumeric_Match の値</returns>
            public static int CharCheck(SecureString value, string invalidChars, ePasswordType type)
            {
                string text = value == null ? string.Empty : value.ConvertToString();
                foreach (char c in text)
                {
                    if (type == ePasswordType.Half && (c < '\x21' || c > '\x7E'))
                    {
                        return (int)eFormat_Alphanumeric_Match.ERROR_Alphanumeric;
                    }
                }
                foreach (char c in text)
                {
                    if (!string.IsNullOrEmpty(invalidChars) && invalidChars.IndexOf(c) >= 0)
                    {
                        return (int)eFormat_Alphanumeric_Match.ERROR_Format;
                    }
                }
                return (int)eFormat_Alphanumeric_Match.OK;
            }

            /// <summary>
            /// 一致チェック
            /// </summary>
            /// <returns>0：一致、1：不一致</returns>
            public static int MatchCheck(SecureString value1, SecureString value2)
            {
                string text1 = value1 == null ? string.Empty : value1.ConvertToString();
                string text2 = value2 == null ? string.Empty : value2.ConvertToString();
                return string.Equals(text1, text2, System.StringComparison.Ordinal) ? 0 : 1;
            }
        }

        #endregion
    }
}
