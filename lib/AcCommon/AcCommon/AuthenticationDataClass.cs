using System;
using System.IO;
using System.Xml.Serialization;

namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 認証情報ファイル (MNT_Auth.xml, root auth_data): the tool user and password, each as
    /// AuthenticateManager.EncodeUserPass gives it.
    /// </summary>
    [XmlRoot("auth_data")]
    public class AuthenticationDataClass
    {
        /// <summary>ファイル名</summary>
        public const string FILENAME = "MNT_Auth.xml";

        /// <summary>ツール (TORVEZA) の認証情報</summary>
        public UserData TORVEZA { get; set; } = new UserData();

        /// <summary>カメラの認証情報</summary>
        public UserData Camera { get; set; } = new UserData();

        /// <summary>レコーダー (NX) の認証情報</summary>
        public UserData RecNX { get; set; } = new UserData();

        /// <summary>その他の機器の認証情報</summary>
        public UserData Others { get; set; } = new UserData();

        /// <summary>
        /// ユーザー名とパスワード (符号化済み)
        /// </summary>
        public class UserData
        {
            public string User { get; set; } = string.Empty;
            public string Password { get; set; } = string.Empty;
        }

        public bool ExistFile(string dir)
        {
            return File.Exists(Path.Combine(dir, FILENAME));
        }

        /// <summary>
        /// 読み込み (false when the file is unreadable or holds no user and password)
        /// </summary>
        public bool Load(string dir)
        {
            try
            {
                AuthenticationDataClass data;
                using (FileStream fs = File.OpenRead(Path.Combine(dir, FILENAME)))
                {
                    data = (AuthenticationDataClass)new XmlSerializer(typeof(AuthenticationDataClass)).Deserialize(fs);
                }
                if (string.IsNullOrEmpty(data.TORVEZA?.User) || string.IsNullOrEmpty(data.TORVEZA.Password))
                {
                    return false;
                }
                TORVEZA = data.TORVEZA;
                Camera = data.Camera ?? new UserData();
                RecNX = data.RecNX ?? new UserData();
                Others = data.Others ?? new UserData();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        public bool Save(string dir)
        {
            try
            {
                Directory.CreateDirectory(dir);
                using (FileStream fs = File.Create(Path.Combine(dir, FILENAME)))
                {
                    new XmlSerializer(typeof(AuthenticationDataClass)).Serialize(fs, this);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 削除 (a missing file is no error)
        /// </summary>
        public void DeleteFile(string dir)
        {
            File.Delete(Path.Combine(dir, FILENAME));
        }
    }
}
