namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 共通定義
    /// </summary>
    public static class CommonDefine
    {
        /// <summary>メンテナンス語句ファイル (データフォルダ)</summary>
        public const string PSSMT_MNT_WORDS_FILE = "words_MNT.csv";

        /// <summary>共通語句ファイル (データフォルダ)</summary>
        public const string PSSMT_CMN_WORDS_FILE = "words_Common.csv";

        /// <summary>標準フォントサイズ (語句ファイルにない場合)</summary>
        public const float FONT_SIZE_DEFAULT = SharedInstance.FontSizeDefault;

        /// <summary>文字サイズ: 小 (OptionDataClass.FontSizeType)</summary>
        public const int FONT_SIZE_TYPE_SMALL = 0;

        /// <summary>文字サイズ: 標準</summary>
        public const int FONT_SIZE_TYPE_STANDERD = 1;

        /// <summary>文字サイズ: 大</summary>
        public const int FONT_SIZE_TYPE_LARGE = 2;

        /// <summary>文字サイズ: 既定 (標準)</summary>
        public const int FONT_SIZE_TYPE_DEFAULT = FONT_SIZE_TYPE_STANDERD;

        /// <summary>
        /// ログ出力内容 (AppLogCtrl.Write の項目)
        /// </summary>
        public static class LogContents
        {
            public const string CheckMaintenanceInfo = "メンテナンス情報確認";
            public const string Start = "開始";
            public const string Complete = "完了";
            public const string NoData = "データなし";
        }
    }
}
