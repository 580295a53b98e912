namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 認証管理クラス
    /// The user name and password are stored and passed on (Login.exe → MobileNotification.exe
    /// command line) only as EncodeUserPass gives them.
    /// </summary>
    public class AuthenticateManager
    {
        /// <summary>
        /// 鍵番号 (AESCryptographyManager): 1 is the user and password key. 0 is service.dat's, 3 and 4 are
        /// the admin console's other keys.
        /// </summary>
        private const int USER_PASS_KEY_INDEX = 1;

        private readonly AESCryptographyManager _crypt = new AESCryptographyManager(USER_PASS_KEY_INDEX);

        /// <summary>登録済みツールユーザー (符号化済み)</summary>
        public string ToolUser { get; set; }

        /// <summary>登録済みツールパスワード (符号化済み)</summary>
        public string ToolPass { get; set; }

        /// <summary>
        /// 符号化 (AES-256-CBC, Base64: no spaces, so it can stand as one command-line argument)
        /// </summary>
        public string EncodeUserPass(string plain)
        {
            return _crypt.Encode(plain ?? string.Empty);
        }

        /// <summary>
        /// 復号化 (throws on text that EncodeUserPass did not give; a value never set, null or empty, gives an
        /// empty string)
        /// </summary>
        public string DecodeUserPass(string encoded)
        {
            if (string.IsNullOrEmpty(encoded))
            {
                return string.Empty;
            }
            return _crypt.Decode(encoded);
        }

        /// <summary>
        /// 起動時の認証状態: false when the registered user or password is not set or cannot be decoded
        /// (not given by EncodeUserPass).
        /// </summary>
        public bool IsAuthenticate()
        {
            if (string.IsNullOrEmpty(ToolUser) || string.IsNullOrEmpty(ToolPass))
            {
                return false;
            }
            try
            {
                DecodeUserPass(ToolUser);
                DecodeUserPass(ToolPass);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 認証: true only when a user is registered and both the user and the plain password match it.
        /// </summary>
        public bool CheckAuthentication(string user, string plainPass)
        {
            if (string.IsNullOrEmpty(ToolUser) || string.IsNullOrEmpty(ToolPass))
            {
                return false;
            }
            return EncodeUserPass(user) == ToolUser && EncodeUserPass(plainPass) == ToolPass;
        }
    }
}
