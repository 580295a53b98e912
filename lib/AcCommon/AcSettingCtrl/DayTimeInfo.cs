namespace Lorvolin.Bus.AdminConsole.AcSettingCtrl
{
    /// <summary>
    /// 日時設定情報
    /// A month/week/weekday/hour/AM-PM setting (e.g. summer time start and end). Each part holds
    /// the value of the matching DevSettingData.DateTimeProperty word list (ItemWordCtrl.DateTimeString).
    /// </summary>
    public class DayTimeInfo
    {
        #region プロパティ

        /// <summary>月</summary>
        public int Month { get; set; }

        /// <summary>週</summary>
        public int Week { get; set; }

        /// <summary>曜日</summary>
        public int Weekday { get; set; }

        /// <summary>時</summary>
        public int Hour { get; set; }

        /// <summary>午前午後</summary>
        public int AmPm { get; set; }

        #endregion
    }
}
