using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Lorvolin.Bus.AdminConsole.TORVEZA;
using Xunit;

namespace MobileNotificationRecv.Tests
{
    /// <summary>The service as its host runs it, on a data folder made by the sample-data script.</summary>
    [Collection("service")]
    public class ServiceStartTests
    {
        private class HostedService : Lorvolin.Bus.AdminConsole.TORVEZA.MobileNotificationRecv
        {
            public void RunStart() { OnStart(new string[0]); }
            public void RunStop() { OnStop(); }
        }

        [Fact]
        public void OnStartListensOnToolPortAndOnStopClosesIt()
        {
            string data = TestData.NewFolder();
            int port = TestData.FreePort();
            Lorvolin.Bus.AdminConsole.MakeDataFolder.Program.Make(data, AppDomain.CurrentDomain.BaseDirectory, port, TestData.FreePort());

            var service = new HostedService();
            service.RunStart();
            try
            {
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    Assert.True(client.Connected);
                }
            }
            finally
            {
                service.RunStop();
            }
            Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
            string log = File.ReadAllText(Path.Combine(data, "MobileNotificationRecv_" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
            Assert.Contains("[OK]", log);
        }
    }
}
