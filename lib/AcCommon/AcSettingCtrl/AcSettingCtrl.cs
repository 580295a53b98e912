namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 設定制御定義
    /// Holds the code lists that the model DB (Data\ICT_Insert.sql) names as "Class::Member" words
    /// and MainModel.ConvertWordToEnumValue resolves by simple type name in this assembly
    /// (typeof(AcSettingCtrl) only picks the assembly). The device items themselves are
    /// DevSettingData.DeviceProperty / DevicePropertyCh / DateTimeProperty.
    /// All numbers below are chosen here; the DB refers to the names only.
    /// </summary>
    public class AcSettingCtrl
    {
        #region CGI定義

        /// <summary>
        /// CGI種別 (t_cgi_kinds.cgi_kinds_value, t_cgiparamkinds_id.cgi_param_kinds_value).
        /// The CGI path of each kind is t_cgi_kinds.cgi_kinds_name (CgiCreate.CgiKindTable).
        /// </summary>
        public enum CgiKind
        {
            /// <summary>基本設定</summary>
            SET_BASIC = 1,
            /// <summary>画質設定</summary>
            SET_IMAGE = 2,
            /// <summary>ネットワーク設定</summary>
            SET_NETWORK = 3,
            /// <summary>メンテナンスモード設定</summary>
            SET_MAINTENANCE = 4,
            /// <summary>IEEE802.1X設定</summary>
            SET_IEEE802_1X = 5,
            /// <summary>チャンネル設定</summary>
            SET_CHANNEL = 6,
        }

        /// <summary>
        /// CGIパラメータ項目 (t_item_relevance.cgi_param_value): one relation of a device item to
        /// its camera parameter; key of CgiCreate.CgiParamNameSetTable / CgiParamNameGetTable.
        /// </summary>
        public enum CgiParamItem
        {
            /// <summary>カメラタイトル</summary>
            CP_CAMERA_TITLE = 1,
            /// <summary>時刻表示形式</summary>
            CP_TIME_DISPLAY_FORMAT = 2,
            /// <summary>日付表示形式</summary>
            CP_DATE_DISPLAY_FORMAT = 3,
            /// <summary>スーパーダイナミック</summary>
            CP_SUPER_DYNAMIC = 4,
            /// <summary>ホワイトバランス</summary>
            CP_WHITE_BALANCE = 5,
            /// <summary>IP接続方式</summary>
            CP_IP_MODE = 6,
            /// <summary>DNS</summary>
            CP_DNS_MODE = 7,
            /// <summary>NTPサーバー</summary>
            CP_NTP_SERVER = 8,
            /// <summary>サマータイム</summary>
            CP_SUMMER_TIME_MODE = 9,
            /// <summary>H.264(1) ビットレート</summary>
            CP_H264_1_BITRATE = 10,
            /// <summary>メンテナンスモード LAN1</summary>
            CP_MAINTENANCE_LAN1 = 11,
            /// <summary>メンテナンスモード LAN2</summary>
            CP_MAINTENANCE_LAN2 = 12,
            /// <summary>メンテナンスモード 無線LAN</summary>
            CP_MAINTENANCE_WIFI = 13,
            /// <summary>メンテナンスモード WMA</summary>
            CP_MAINTENANCE_WMA = 14,
            /// <summary>メンテナンスモード ストリーム</summary>
            CP_MAINTENANCE_STREAM = 15,
            /// <summary>メンテナンスモード 簡単設定</summary>
            CP_MAINTENANCE_EASYSETUP = 16,
            /// <summary>メンテナンスモード 映像表示(THETA)</summary>
            CP_MAINTENANCE_THETA = 17,
            /// <summary>チャンネル有効</summary>
            CP_DATA_ENABLE_CH = 18,
        }

        #endregion

        #region 設定値

        /// <summary>入／切</summary>
        public enum OnOffValue
        {
            /// <summary>切</summary>
            OFF = 0,
            /// <summary>入</summary>
            ON = 1,
        }

        /// <summary>時刻表示形式</summary>
        public enum TimeFormatValue
        {
            /// <summary>24時間表示</summary>
            H24 = 0,
            /// <summary>12時間表示</summary>
            H12 = 1,
        }

        /// <summary>日付表示形式</summary>
        public enum DateFormatValue
        {
            /// <summary>年/月/日</summary>
            YMD = 0,
            /// <summary>月/日/年</summary>
            MDY = 1,
            /// <summary>日/月/年</summary>
            DMY = 2,
        }

        /// <summary>ホワイトバランス</summary>
        public enum WhiteBalanceValue
        {
            /// <summary>ATW1</summary>
            ATW1 = 0,
            /// <summary>ATW2</summary>
            ATW2 = 1,
            /// <summary>AWC</summary>
            AWC = 2,
        }

        /// <summary>IP接続方式 (the numbers MainModel.IPSettingUserAuth.cs switches on)</summary>
        public enum IpModeValue
        {
            /// <summary>固定IP</summary>
            STATIC = 0,
            /// <summary>DHCP</summary>
            DHCP = 1,
            /// <summary>Auto(AutoIP)</summary>
            AUTO_IP = 2,
            /// <summary>Auto(Advanced)</summary>
            AUTO_ADVANCED = 3,
        }

        /// <summary>DNS</summary>
        public enum DnsModeValue
        {
            /// <summary>自動</summary>
            AUTO = 0,
            /// <summary>手動</summary>
            MANUAL = 1,
        }

        /// <summary>月 (DayTimeInfo.Month)</summary>
        public enum MonthValue
        {
            JAN = 1, FEB = 2, MAR = 3, APR = 4, MAY = 5, JUN = 6,
            JUL = 7, AUG = 8, SEP = 9, OCT = 10, NOV = 11, DEC = 12,
        }

        /// <summary>週 (DayTimeInfo.Week)</summary>
        public enum WeekValue
        {
            FIRST = 1, SECOND = 2, THIRD = 3, FOURTH = 4, LAST = 5,
        }

        /// <summary>曜日 (DayTimeInfo.Weekday)</summary>
        public enum WeekdayValue
        {
            SUN = 0, MON = 1, TUE = 2, WED = 3, THU = 4, FRI = 5, SAT = 6,
        }

        /// <summary>時 (DayTimeInfo.Hour, 12時間制)</summary>
        public enum HourValue
        {
            H1 = 1, H2 = 2, H3 = 3, H4 = 4, H5 = 5, H6 = 6,
            H7 = 7, H8 = 8, H9 = 9, H10 = 10, H11 = 11, H12 = 12,
        }

        /// <summary>午前／午後 (DayTimeInfo.AmPm)</summary>
        public enum AmPmValue
        {
            AM = 0, PM = 1,
        }

        #endregion
    }
}
