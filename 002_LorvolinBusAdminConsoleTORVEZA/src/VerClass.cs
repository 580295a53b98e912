using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// バージョン情報クラス
    /// </summary>
    public class VerClass
    {
        /// <summary>
        /// メジャーバージョン
        /// </summary>
        public int Major { get; set; }

        /// <summary>
        /// マイナーバージョン
        /// </summary>
        public int Minor { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public VerClass()
        {
            // An unset or unparsed version reads as 0.0, so it compares lower than any real
            // version.
            Major = 0;
            Minor = 0;
        }

        /// <summary>
        /// 文字列からメジャー、マイナーバージョンをセットする
        /// </summary>
        /// <param name="verStr">バージョン</param>
        /// <returns>true:成功 false:失敗</returns>
        public bool SetVerStr(string verStr)
        {
            int tmpMajor = 0;
            int tmpMinor = 0;

            // On failure Major and Minor keep their previous values, which matters when one
            // instance is reused across calls.
            bool ret = DeviceCtrl.SplitVersion(verStr, ref tmpMajor, ref tmpMinor);
            if (ret)
            {
                Major = tmpMajor;
                Minor = tmpMinor;
            }

            return ret;
        }

        /// <summary>
        /// ver1 が ver2 より小さい
        /// </summary>
        /// <param name="ver1">バージョンクラス</param>
        /// <param name="ver2">バージョンクラス</param>
        /// <returns>true:小さい false:大きい</returns>
        public static bool operator <(VerClass ver1, VerClass ver2)
        {
            // Compares Major first and Minor only on a tie. For example, 2.0 is greater than 1.99.
            // Null operands throw.
            if (ver1.Major < ver2.Major)
                return true;

            if ((ver1.Major == ver2.Major) && (ver1.Minor < ver2.Minor))
                return true;

            return false;
        }

        /// <summary>
        /// ver1 が ver2 より大きい
        /// </summary>
        /// <param name="ver1">バージョンクラス</param>
        /// <param name="ver2">バージョンクラス</param>
        /// <returns>true:大きい false:小さい</returns>
        public static bool operator >(VerClass ver1, VerClass ver2)
        {
            if (ver1.Major > ver2.Major)
                return true;

            if ((ver1.Major == ver2.Major) && (ver1.Minor > ver2.Minor))
                return true;

            return false;
        }

        /// <summary>
        /// ver1 が ver2 と同じ
        /// </summary>
        /// <param name="ver1">バージョンクラス</param>
        /// <param name="ver2">バージョンクラス</param>
        /// <returns>true:同じ false:違う</returns>
        public static bool operator ==(VerClass ver1, VerClass ver2)
        {
            if ((ver1.Major == ver2.Major) && (ver1.Minor == ver2.Minor))
                return true;

            return false;
        }

        /// <summary>
        /// ver1 が ver2 と違う
        /// </summary>
        /// <param name="ver1">バージョンクラス</param>
        /// <param name="ver2">バージョンクラス</param>
        /// <returns>true:違う false:同じ</returns>
        public static bool operator !=(VerClass ver1, VerClass ver2)
        {
            if ((ver1.Major == ver2.Major) && (ver1.Minor == ver2.Minor))
                return false;

            return true;
        }

        public override bool Equals(object obj)
        {
            // A cast that throws for a non-VerClass argument.
            var target = (VerClass)obj;

            if (this.Major == target.Major && this.Minor == target.Minor)
            {
                return true;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // The hash is based on identity, so two equal versions usually hash differently; do
            // not use VerClass as a dictionary key.
            return base.GetHashCode();
        }

        /// <summary>
        /// クローンを作成する
        /// </summary>
        /// <returns>クローン</returns>
        public VerClass Clone()
        {
            return new VerClass()
            {
                Major = this.Major,
                Minor = this.Minor
            };
        }
    }
}
