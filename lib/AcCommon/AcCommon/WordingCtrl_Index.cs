namespace Lorvolin.Bus.AdminConsole.AcCommon
{
    /// <summary>
    /// 語句ID: each name is CODE_ID_ + the word id with a leading zero, and its value is that id.
    /// </summary>
    public enum WordingCtrl_Index
    {
        CODE_ID_011150022 = 11150022,
        CODE_ID_011150065 = 11150065,
        CODE_ID_011150099 = 11150099,
        CODE_ID_011150100 = 11150100,
        CODE_ID_013150009 = 13150009,
        CODE_ID_013160004 = 13160004,
        CODE_ID_013160014 = 13160014,
        CODE_ID_013160019 = 13160019,
    }
}
