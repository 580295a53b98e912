/*
 * Main starts MobileNotificationRecv as the process's only Windows service, handing control to the
 * service control manager.
 */
namespace Lorvolin.Bus.AdminConsole.TORVEZA
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[]
            {
                new MobileNotificationRecv()
            };
            // Blocks while the service control manager runs the listed services, so Main returns
            // only after they stop.
            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }
    }
}
