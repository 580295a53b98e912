using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CameraStandIn;
using Lorvolin.Bus.AdminConsole.AcCommon;
using Lorvolin.Bus.AdminConsole.dbAccess;
using PushServerStandIn;
using Recv = Lorvolin.Bus.AdminConsole.TORVEZA.MobileNotificationRecv;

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

        /// <summary>Waits until the condition holds (false after 20 s).</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(20))
                {
                    return false;
                }
                Thread.Sleep(50);
            }
            return true;
        }
    }

    /// <summary>The service as its host starts it.</summary>
    internal class HostedService : Recv
    {
        public void RunStart() { OnStart(new string[0]); }
        public void RunStop() { OnStop(); }
    }

    /// <summary>
    /// A sample data folder (made by the sample-data script), the camera and push-server stand-ins
    /// and the started service; the working folder is the data folder, so thumbnails land below it.
    /// </summary>
    internal sealed class ServiceRig : IDisposable
    {
        public const string CameraUser = "admin";
        public const string CameraPassword = "camera123";

        private readonly string _oldDirectory = Environment.CurrentDirectory;
        public readonly string Data = TestData.NewFolder();
        public readonly int ToolPort = TestData.FreePort();
        public readonly CameraServer Camera;
        public readonly PushServer Push = new PushServer(0);
        public readonly HostedService Service = new HostedService();

        /// <param name="pfx">certificate file under certs/: the camera rows then use https</param>
        /// <param name="option">changes to the option file</param>
        public ServiceRig(string pfx = null, Action<OptionDataClass> option = null)
        {
            Camera = pfx == null
                ? new CameraServer(0, CameraUser, CameraPassword)
                : new CameraServer(0, CameraUser, CameraPassword, 0, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs", pfx), "camera");
            Camera.Start();
            Push.Start();
            Lorvolin.Bus.AdminConsole.MakeDataFolder.Program.Make(Data, AppDomain.CurrentDomain.BaseDirectory, ToolPort, Camera.HttpPort);
            if (pfx != null)
            {
                Sql("UPDATE t_machines SET machine_ssl = 1, machine_port = @p0; UPDATE t_recorders SET camera_ssl = 1, camera_port = @p0;", Camera.HttpsPort.ToString());
            }
            var options = new OptionDataClass();
            option?.Invoke(options);
            options.Save(Data);
            Environment.SetEnvironmentVariable("FCMSHARP_SEND_URL", "http://127.0.0.1:" + Push.Port);
            Environment.CurrentDirectory = Data;
            Service.RunStart();
        }

        public string LogFile => Path.Combine(Data, "MobileNotificationRecv_" + DateTime.Now.ToString("yyyyMMdd") + ".log");

        public string Log
        {
            get
            {
                // Shared read; the service may be writing the file at that moment (Mono then
                // reports a sharing violation on one side), so the read is tried again. A line
                // that the service writes while the file is open here can be lost under Mono:
                // to wait for a line, poll the file's size, then read.
                for (int attempt = 1; ; attempt++)
                {
                    try
                    {
                        using (var stream = new FileStream(LogFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (var reader = new StreamReader(stream))
                        {
                            return reader.ReadToEnd();
                        }
                    }
                    catch (IOException) when (attempt < 20)
                    {
                        Thread.Sleep(50);
                    }
                }
            }
        }

        public void Sql(string sql, params object[] values)
        {
            var db = new DBAccess(Path.Combine(Data, Recv.DBFileName), Recv.DBPassWord);
            db.innerDBOpen();
            db.Exec(sql, values);
            db.innerDBClose();
        }

        /// <summary>Sends an alarm and waits for the expected number of push messages.</summary>
        public PushMessage[] Alarm(string mac, int almType, int count, string extend = "00", string category = "00", string text = "")
        {
            CameraServer.SendAlarm("127.0.0.1", ToolPort, mac, 1, almType, extend, category, text);
            return Received(count);
        }

        public PushMessage[] Received(int count)
        {
            TestData.WaitFor(() => Push.Received.Length >= count);
            Thread.Sleep(200);
            return Push.Received.OrderBy(m => m.Token).ToArray();
        }

        public void Dispose()
        {
            Service.RunStop();
            Camera.Stop();
            Push.Stop();
            Environment.CurrentDirectory = _oldDirectory;
        }
    }
}
