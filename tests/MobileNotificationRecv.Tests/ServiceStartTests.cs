using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MobileNotificationRecv.Tests
{
    /// <summary>The service as its host runs it, on a data folder made by the sample-data script.</summary>
    [Collection("service")]
    public class ServiceStartTests
    {
        [Fact]
        public void OnStartListensOnToolPortAndOnStopClosesIt()
        {
            int port;
            using (var rig = new ServiceRig())
            {
                port = rig.ToolPort;
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, port);
                    Assert.True(client.Connected);
                }
                Assert.Contains("[OK]", rig.Log);
            }
            Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
        }

        [Fact]
        public void ReceiverErrorClosesAndReopensTheListener()
        {
            using (var rig = new ServiceRig())
            {
                // An idle connection to the receiver: its Close drops it, and only then
                // does the service open the new receiver on the same port.
                var probe = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                probe.Connect(IPAddress.Loopback, rig.ToolPort);
                // A connection reset by the sender.
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Loopback, rig.ToolPort);
                socket.Send(new byte[] { 80, 83 });
                Thread.Sleep(300);
                socket.LingerState = new LingerOption(true, 0);
                socket.Close();
                // The old receiver is closed (the probe is dropped); the error was logged before.
                Assert.True(TestData.WaitFor(() =>
                {
                    try
                    {
                        return probe.Poll(0, SelectMode.SelectRead) && probe.Receive(new byte[1]) == 0;
                    }
                    catch (SocketException)
                    {
                        return true;
                    }
                }));
                probe.Close();
                Assert.Contains("onError[errorCode]", rig.Log);
                Assert.True(TestData.WaitFor(() =>
                {
                    try
                    {
                        new TcpClient().Connect(IPAddress.Loopback, rig.ToolPort);
                        return true;
                    }
                    catch (SocketException)
                    {
                        return false;
                    }
                }));
                Assert.Single(rig.Alarm(Lorvolin.Bus.AdminConsole.MakeDataFolder.Program.CameraMac, 0x00, 2), m => m.Token == "token-plain");
            }
        }
    }
}
