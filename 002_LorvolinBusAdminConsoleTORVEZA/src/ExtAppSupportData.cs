/*
 * Holds, for one extension-app kind, its display name, kind number and word ID, plus boolean flags
 * for the operations, destinations, languages and built-in attribute that apply to it. A new
 * instance starts with empty strings, WordId at int.MinValue and every flag false, so each kind of
 * support has to be switched on explicitly. IsDestinationType and IsLanguage map an integer code
 * from the DeviceCtrl or ExtensionAppCtrl enums to the matching flag. Clone builds a separate
 * instance field by field, so a caller can edit the copy without touching the source.
 */
using Lorvolin.Bus.AdminConsole.AcSettingCtrl;
using Lorvolin.Bus.AdminConsole.AcRecCamCtrl;

namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// 拡張アプリ対応情報クラス
    /// </summary>
    public class ExtAppSupportData
    {
        /// <summary>
        /// 拡張アプリ名
        /// </summary>
        public string KindName { get; set; }

        /// <summary>
        /// 拡張アプリA/K No
        /// </summary>
        public string ExtKind { get; set; }
        
        /// <summary>
        /// 拡張アプリ種別名の単語ID
        /// </summary>
        public int WordId { get; set; }

        /// <summary>
        /// インストール/更新
        /// </summary>
        public bool FuncInstallUpdate { get; set; }

        /// <summary>
        /// 鍵マスター作成
        /// </summary>
        public bool FuncKeyMake { get; set; }

        /// <summary>
        /// 鍵インストール
        /// </summary>
        public bool FuncKeyInstall { get; set; }

        /// <summary>
        /// 構成情報取得
        /// </summary>
        public bool FuncConfig { get; set; }

        /// <summary>
        /// アンインストール
        /// </summary>
        public bool FuncUnInstall { get; set; }

        /// <summary>
        /// 鍵削除
        /// </summary>
        public bool FuncKeyDelete { get; set; }

        /// <summary>
        /// ダウンロード
        /// </summary>
        public bool FuncDownload { get; set; }

        /// <summary>
        /// アップロード
        /// </summary>
        public bool FuncUpload { get; set; }

        /// <summary>
        /// 移送先 J
        /// </summary>
        public bool DestJ { get; set; }

        /// <summary>
        /// 移送先 P
        /// </summary>
        public bool DestP { get; set; }

        /// <summary>
        /// 移送先 G
        /// </summary>
        public bool DestG { get; set; }

        /// <summary>
        /// 言語 日本語
        /// </summary>
        public bool LangJP { get; set; }

        /// <summary>
        /// 言語 英語
        /// </summary>
        public bool LangEN { get; set; }

        /// <summary>
        /// 言語 中国語
        /// </summary>
        public bool LangCH { get; set; }

        /// <summary>
        /// 種別 BuiltIn
        /// </summary>
        public bool AttrBuiltIn { get; set; }

        /// <summary>
        /// 言語 イタリア語
        /// </summary>
        public bool LangIT { get; set; }

        /// <summary>
        /// 言語 フランス語
        /// </summary>
        public bool LangFR { get; set; }

        /// <summary>
        /// 言語 ドイツ語
        /// </summary>
        public bool LangDE { get; set; }

        /// <summary>
        /// 言語 スペイン語
        /// </summary>
        public bool LangES { get; set; }

        /// <summary>
        /// 言語 ロシア語
        /// </summary>
        public bool LangRU { get; set; }

        /// <summary>
        /// 言語 ポルトガル語
        /// </summary>
        public bool LangPR { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExtAppSupportData()
        {
            KindName = string.Empty;
            ExtKind = string.Empty;
            // int.MinValue marks that no word ID has been assigned yet; a real ID has to be set
            // afterwards.
            WordId = int.MinValue;

            FuncInstallUpdate = false;
            FuncKeyMake = false;
            FuncKeyInstall = false;
            FuncConfig = false;
            FuncUnInstall = false;
            FuncKeyDelete = false;
            FuncDownload = false;
            FuncUpload = false;

            DestJ = false;
            DestP = false;
            DestG = false;

            LangJP = false;
            LangEN = false;
            LangCH = false;

            AttrBuiltIn = false;

            LangIT = false;
            LangFR = false;
            LangDE = false;
            LangES = false;
            LangRU = false;
            LangPR = false;
        }

        /// <summary>
        /// 対応する移送先であること
        /// </summary>
        /// <param name="dest">移送先</param>
        /// <returns>true:対応する移送先の場合 false:上記以外</returns>
        public bool IsDestinationType(int dest)
        {
            // A code that matches none of the cases below keeps this default, so an unknown
            // destination reports unsupported.
            bool res = false;

            // Each case returns the flag for one destination code; for example, a dest equal to
            // DeviceCtrl.Destination.P returns whatever DestP holds.
            switch (dest)
            {
                // 業務機
                case (int)DeviceCtrl.Destination.J:
                    res = DestJ;
                    break;

                // 民生機
                case (int)DeviceCtrl.Destination.P:
                    res = DestP;
                    break;

                // GOLDEN
                case (int)DeviceCtrl.Destination.G:
                    res = DestG;
                    break;

                // その他
                case (int)DeviceCtrl.eDirectory.OTHER:
                    // The OTHER code is compared as an int alongside the Destination values and
                    // returns false whatever the flags hold.
                    res = false;
                    break;
            }

            return res;
        }

        /// <summary>
        /// 対応する言語であること
        /// </summary>
        /// <param name="lang">言語</param>
        /// <returns>true:対応する言語の場合 false:上記以外</returns>
        public bool IsLanguage(int lang)
        {
            // A code outside the listed cases returns false, including any language that has no
            // flag of its own.
            bool res = false;

            // The first three cases take their codes from ExtensionAppCtrl.LanguageType and the
            // rest from DeviceCtrl.eLanguage. All these integer values must stay distinct, because
            // duplicate case labels will not compile.
            switch (lang)
            {
                // 日本語
                case (int)ExtensionAppCtrl.LanguageType.J:
                    res = LangJP;
                    break;

                // 英語
                case (int)ExtensionAppCtrl.LanguageType.E:
                    res = LangEN;
                    break;

                // 中国語
                case (int)ExtensionAppCtrl.LanguageType.C:
                    res = LangCH;
                    break;

                // IT
                case (int)DeviceCtrl.eLanguage.IT:
                    res = LangIT;
                    break;

                // FR
                case (int)DeviceCtrl.eLanguage.FR:
                    res = LangFR;
                    break;

                // DE
                case (int)DeviceCtrl.eLanguage.DE:
                    res = LangDE;
                    break;

                // ES
                case (int)DeviceCtrl.eLanguage.ES:
                    res = LangES;
                    break;

                // RU
                case (int)DeviceCtrl.eLanguage.RU:
                    res = LangRU;
                    break;

                // PR
                case (int)DeviceCtrl.eLanguage.PR:
                    res = LangPR;
                    break;
            }

            return res;
        }

        /// <summary>
        /// Returns a new instance with every property copied from this one. Strings are immutable,
        /// so assigning a property on the copy leaves the original unchanged.
        /// </summary>
        public ExtAppSupportData Clone()
        {
            return new ExtAppSupportData()
            {
                KindName = KindName,
                ExtKind = ExtKind,
                WordId = WordId,

                FuncInstallUpdate = FuncInstallUpdate,
                FuncKeyMake = FuncKeyMake,
                FuncKeyInstall = FuncKeyInstall,
                FuncConfig = FuncConfig,
                FuncUnInstall = FuncUnInstall,
                FuncKeyDelete = FuncKeyDelete,
                FuncDownload = FuncDownload,
                FuncUpload = FuncUpload,

                DestJ = DestJ,
                DestP = DestP,
                DestG = DestG,

                LangJP = LangJP,
                LangEN = LangEN,
                LangCH = LangCH,

                AttrBuiltIn = AttrBuiltIn,

                LangIT = LangIT,
                LangFR = LangFR,
                LangDE = LangDE,
                LangES = LangES,
                LangRU = LangRU,
                LangPR = LangPR,
            };
        }
    }
}
