using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// AES暗号化管理クラス
    /// Text is encoded as AES-256-CBC (PKCS7) of its UTF-8 bytes, then Base64.
    /// </summary>
    public class AESCryptographyManager
    {
        #region 鍵情報

        /// <summary>
        /// 鍵 (hex, 32 bytes each), chosen once for this program and kept:
        /// the index is the constructor's keyIndex (0 = service.dat, 3 and 4 are used by the admin console).
        /// </summary>
        private static readonly string[] KEYS =
        {
            "7b53ec491288066d23573ee8f3f3b5c29d5e7ad2508cbd4699935fc148dd97c1",
            "eff852497c0181f5806f09508cdd5097c9301447778e302da46ad5f8d07a6dd2",
            "54bfd08470cc30d0773ec2c4d1139a9453b659376e84fb152acbfa4814d14aac",
            "d6da599ab9a9977c2a6e70b3fa08abd27c11a9024597e6427b679c0fd98bb246",
            "2b30251a1ac5833cce744449d2ec33bf8901abf127c753252983980ef293ec3a",
        };

        /// <summary>
        /// 初期化ベクトル (hex, 16 bytes each), same indexes as KEYS.
        /// </summary>
        private static readonly string[] IVS =
        {
            "d48ff7ded2760758eece275b6cb47e00",
            "b8a0afd78ddc2524bb1d3f53088bac2d",
            "36e20c78b96dc2de3b1b1653b93cb0c7",
            "93d0f963ab9cea67cc92e5330f3c8a74",
            "9f3fa85bdc7e6be3ad6c6ad76a259a48",
        };

        /// <summary>
        /// 鍵番号の名前 (indexes into KEYS): user codes (user names in the camera settings list) use 3, camera
        /// shared keys (passwords in the list) use 4, as MainModel.CameraListSave.cs writes them.
        /// </summary>
        public enum eEncryptionKey
        {
            ENC_KEY_USERCODE = 3,
            ENC_KEY_CAMKEY = 4,
        }

        #endregion

        private readonly byte[] _key;
        private readonly byte[] _iv;

        /// <summary>平文モード (EncodeHash/DecodeHash/DecodeHashUnLimit pass the text through unchanged)</summary>
        private readonly bool _isPlainText;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="keyIndex">鍵番号</param>
        public AESCryptographyManager(int keyIndex)
            : this(keyIndex, false)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="keyIndex">鍵番号</param>
        /// <param name="isPlainText">平文で通信する場合は true (the Hash methods then leave the text as it is)</param>
        public AESCryptographyManager(int keyIndex, bool isPlainText)
        {
            _key = FromHex(KEYS[keyIndex]);
            _iv = FromHex(IVS[keyIndex]);
            _isPlainText = isPlainText;
        }

        /// <summary>
        /// 暗号化 (設定ファイル・一覧の値): Encode, or the text itself in plain-text mode.
        /// </summary>
        public string EncodeHash(string plain)
        {
            return _isPlainText ? plain : Encode(plain ?? string.Empty);
        }

        /// <summary>
        /// 復号化 (EncodeHash の逆): Decode, or the text itself in plain-text mode. Throws on text that was not
        /// encoded with this key.
        /// </summary>
        public string DecodeHash(string encoded)
        {
            return _isPlainText ? encoded : Decode(encoded);
        }

        /// <summary>
        /// 復号化 (長さ制限なし: long texts such as notice messages, which may be wrapped over several lines;
        /// the line breaks are dropped before decoding). Plain-text mode gives the text itself.
        /// </summary>
        public string DecodeHashUnLimit(string encoded)
        {
            if (_isPlainText)
            {
                return encoded;
            }
            return Decode(encoded.Replace("\r", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace(" ", string.Empty));
        }

        /// <summary>
        /// KMS テーブルファイル (.edf) の 1 行の復号化 (EncodeHash の逆); the files are always encoded, so the
        /// plain-text mode does not apply.
        /// </summary>
        public string KmsDecodeHash(string encoded)
        {
            return Decode(encoded);
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        public string Encode(string plain)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform enc = aes.CreateEncryptor())
            {
                byte[] src = Encoding.UTF8.GetBytes(plain);
                return Convert.ToBase64String(enc.TransformFinalBlock(src, 0, src.Length));
            }
        }

        /// <summary>
        /// 復号化 (throws on text that was not encoded with this key)
        /// </summary>
        public string Decode(string encoded)
        {
            using (Aes aes = CreateAes())
            using (ICryptoTransform dec = aes.CreateDecryptor())
            {
                byte[] src = Convert.FromBase64String(encoded.Trim());
                return Encoding.UTF8.GetString(dec.TransformFinalBlock(src, 0, src.Length));
            }
        }

        private Aes CreateAes()
        {
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = _key;
            aes.IV = _iv;
            return aes;
        }

        private static byte[] FromHex(string hex)
        {
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return bytes;
        }
    }
}
