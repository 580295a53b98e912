namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// システム定義 (コンボボックスの選択値). Values not given by the code are numbered from 0 in declaration
    /// order (chosen here); those stored in MNT_Option.xml follow OptionDataClass.
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>OSD 言語</summary>
        public enum OSD_LANGUAGE_TYPE
        {
            JAPANESE,
            ENGLISH,
            CHINESE,
            CHINESE_S,
            KOREAN,
            ARABIA,
            FRANCE,
            RUSSIA,
            INDIA,
        }

        /// <summary>HTTP メソッド</summary>
        public enum HttpMethodMode
        {
            GET,
            POST,
        }

        /// <summary>カメラ状態の表示順</summary>
        public enum CameraStatusDisp
        {
            AscendingOrder,
            DescendingOrder,
        }

        /// <summary>契約種別</summary>
        public enum CstContract
        {
            None,
            Eco,
            SD,
            HD,
            FHD,
            QHD,
        }

        /// <summary>
        /// 全体設定 (OptionDataClass の値)
        /// </summary>
        public static class GlobalSetting
        {
            /// <summary>文字サイズ (OptionDataClass.FontSizeType)</summary>
            public enum FontSize
            {
                Small = 0,
                Standard = 1,
                Large = 2,
            }

            /// <summary>連携ブラウザ (OptionDataClass.CoopBrowser: 1 = Internet Explorer, otherwise the default)</summary>
            public enum BrowserSelect
            {
                Edge = 0,
                InternetExplorer = 1,
            }

            /// <summary>テーマ (OptionDataClass.ThemeColor: 1 = dark)</summary>
            public enum ThemeColor
            {
                Light = 0,
                Dark = 1,
            }
        }

        /// <summary>
        /// 有線 LAN 設定
        /// </summary>
        public static class EthernetSetting
        {
            /// <summary>IEEE802.1X</summary>
            public enum IEEE8021
            {
                DISABLE = 0,
                ENABLE = 1,
            }

            /// <summary>IEEE802.1X EAP 方式</summary>
            public enum IEEE8021xEAP
            {
                PEAP,
                EAP_FAST,
            }
        }

        /// <summary>
        /// HTTP POST 設定
        /// </summary>
        public static class HttpPostSetting
        {
            /// <summary>ファイル種別</summary>
            public enum FILENAME_CATEGORY
            {
                TXT,
                CSV,
                XML,
                JSON,
                JPG,
                CLIP,
                VIDEO,
                CSV_RECGRP,
            }
        }

        /// <summary>
        /// ナビゲーター設定
        /// </summary>
        public static class NavigatorSetting
        {
            /// <summary>接続モード</summary>
            public enum ConnectedMode
            {
                Auto,
                Camera,
                ClosedCamera,
                OtherQrdr,
            }

            /// <summary>DNS アドレス設定</summary>
            public enum DNSAddressMode
            {
                None,
                Input,
            }
        }

        /// <summary>
        /// 確認設定
        /// </summary>
        public static class ConfirmSetting
        {
            /// <summary>日付表示</summary>
            public enum DayDisp
            {
                OFF = 0,
                ON = 1,
            }
        }
    }
}
