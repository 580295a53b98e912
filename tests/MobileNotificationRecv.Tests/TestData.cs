using System.IO;
using System.Net;
using System.Net.Sockets;

namespace MobileNotificationRecv.Tests
{
    internal static class TestData
    {
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mnt-test-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
