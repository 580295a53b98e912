namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    /// <summary>
    /// IPアドレス入力チェックの種別 (the type argument of MainModel.IPAddrCheck and
    /// CheckParam.IpValid): 1 IPアドレス, 2 サブネットマスク, 4 デフォルトゲートウェイ.
    /// </summary>
    public static class IpAddress
    {
        /// <summary>IPアドレス</summary>
        public const int DEF_TYPE_IPADDR = 1;

        /// <summary>サブネットマスク</summary>
        public const int DEF_TYPE_SUBNET = 2;

        /// <summary>デフォルトゲートウェイ</summary>
        public const int DEF_TYPE_GATEWAY = 4;
    }
}
