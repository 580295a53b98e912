namespace Lorvolin.Bus.ImpCt.ProtocolDefine
{
    /// <summary>
    /// アラーム種別 (ALMTYPE bits 7-5). The numbers were chosen once: 0 to 7 in this order.
    /// </summary>
    public enum T_ID : byte
    {
        EV_WDT_RESET = 0,
        EV_ALARM = 1,
        EV_RCODE = 2,
        EV_FREE = 3,
        EV_EXECUTE = 4,
        EV_RESERVE_1 = 5,
        EV_RESERVE_2 = 6,
        EV_EXTEND = 7,
    }
}
