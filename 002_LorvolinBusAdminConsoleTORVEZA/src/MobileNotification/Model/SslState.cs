namespace MobileNotification.Model
{
    /// <summary>
    /// 機器との通信のSSL状態 (t_machines.machine_ssl: 0 http, 1 https)
    /// </summary>
    public enum SslState
    {
        /// <summary>http</summary>
        SslOff = 0,

        /// <summary>https</summary>
        SslOn = 1,
    }
}
