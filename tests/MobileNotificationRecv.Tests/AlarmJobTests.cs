using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Lorvolin.Bus.AdminConsole.AcCommon;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PushServerStandIn;
using Xunit;
using Sample = Lorvolin.Bus.AdminConsole.MakeDataFolder.Program;
using Recv = Lorvolin.Bus.AdminConsole.TORVEZA.MobileNotificationRecv;

namespace MobileNotificationRecv.Tests
{
    /// <summary>Alarms sent to the started service become push messages (sample MNT.db terminals).</summary>
    [Collection("service")]
    public class AlarmJobTests
    {
        /// <summary>
        /// Alarm type codes passed to rig.Alarm. 0x20 is the code that makes the service fetch a
        /// snapshot, and it matches the raw ALMTYPE=20 line in the last test; 0x00 produces a plain
        /// push.
        /// </summary>
        private const int WatchdogReset = 0x00;
        private const int Alarm = 0x20;

        [Fact]
        public void CameraAlarmIsPushedToEveryPermittedTerminal()
        {
            using (var rig = new ServiceRig())
            {
                PushMessage[] sent = rig.Alarm(Sample.CameraMac, WatchdogReset, 2, "01", "02", "Door open");

                // The assertion also fixes the order of the pushes: the plain terminal comes
                // first, then the thumbnail terminal.
                Assert.Equal(new[] { "token-plain", "token-thumbnail" }, sent.Select(m => m.Token));
                var data = sent[0].Data;
                Assert.Equal("TOOL0001", data["tool-id"]);
                Assert.Equal("Information", data["type"]);
                Assert.Equal(Sample.CameraMac, data["mac"]);
                Assert.Equal("1", data["ch"]);
                Assert.Equal("Door open", data["message"]);
                Assert.Equal("127.0.0.1", data["name"]);
                Assert.StartsWith("GMT", data["timezone"]);
                Assert.False(data.ContainsKey("thumbnail"));
                Assert.Empty(rig.Camera.Requests);
            }
        }

        [Fact]
        public void SnapshotAlarmSavesThumbnailAndLinksItForThumbnailTerminals()
        {
            using (var rig = new ServiceRig())
            {
                PushMessage[] sent = rig.Alarm(Sample.CameraMac, Alarm, 2);

                Assert.Equal(new[] { "token-plain", "token-thumbnail" }, sent.Select(m => m.Token));
                // The plain terminal gets no link even when a snapshot exists; only the second
                // push carries it.
                Assert.False(sent[0].Data.ContainsKey("thumbnail"));
                Assert.Equal("ALARM", sent[1].Data["message"]);
                Assert.Equal("Alarm", sent[1].Data["type"]);
                string link = sent[1].Data["thumbnail"];
                string prefix = "https://127.0.0.1:443/MobileNotification/thumbnail/";
                // The link path is made of a date folder in yyyy_MM_dd form, then the sending MAC,
                // then the file name.
                Assert.StartsWith(prefix + DateTime.Now.ToString("yyyy_MM_dd") + "/" + Sample.CameraMac + "/", link);
                Assert.Contains("ch=1&TEMP=", rig.Camera.Requests.Last());
                // The link's tail after the prefix is the relative path of the saved file under
                // the rig's data folder. That lets the test open the stored image directly.
                string file = Path.Combine(rig.Data, "C:", "MobileNotification", "thumbnail", link.Substring(prefix.Length));
                using (var image = Image.FromFile(file))
                {
                    Assert.Equal(320, image.Width);
                    Assert.Equal(240, image.Height);
                }
            }
        }

        [Fact]
        public void RecorderAlarmTakesTheCameraOfItsChannel()
        {
            using (var rig = new ServiceRig())
            {
                PushMessage[] sent = rig.Alarm(Sample.RecorderMac, Alarm, 2);

                Assert.Contains("thumbnail", sent[1].Data.Keys);
                // A recorder alarm still triggers a snapshot, and the request ends with ch=1, the
                // camera assigned to that channel.
                Assert.EndsWith("ch=1 HTTP/1.1", rig.Camera.Requests.Last());
            }
        }

        [Fact]
        public void FailedSnapshotSendsThePlainMessageToAll()
        {
            // Wrong credentials: the camera answers 401.
            using (var rig = new ServiceRig())
            {
                rig.Sql("UPDATE t_machines SET machine_password = 'wrong';");
                PushMessage[] sent = rig.Alarm(Sample.CameraMac, Alarm, 2);
                Assert.All(sent, m => Assert.False(m.Data.ContainsKey("thumbnail")));
            }
            // A snapshot that is no image.
            using (var rig = new ServiceRig())
            {
                // Port 0 lets the OS pick a free port. The thread serves one connection with a
                // valid 200 reply whose 8-byte body is not an image, so the download succeeds but
                // decoding fails.
                var broken = new TcpListener(IPAddress.Loopback, 0);
                broken.Start();
                new Thread(() =>
                {
                    using (TcpClient client = broken.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        stream.Read(new byte[4096], 0, 4096);
                        byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 8\r\nConnection: close\r\n\r\nnot jpeg");
                        stream.Write(reply, 0, reply.Length);
                    }
                }) { IsBackground = true }.Start();
                // Points the machines at the broken listener so the snapshot request reaches it.
                rig.Sql("UPDATE t_machines SET machine_port = @p0;", ((IPEndPoint)broken.LocalEndpoint).Port.ToString());
                PushMessage[] sent = rig.Alarm(Sample.CameraMac, Alarm, 2);
                Assert.All(sent, m => Assert.False(m.Data.ContainsKey("thumbnail")));
                broken.Stop();
            }
        }

        [Fact]
        public void HttpsSnapshotFollowsTheCertificateChecks()
        {
            // With CertificateValid off, the self-signed camera certificate passes the chain check
            // and the thumbnail is produced.
            using (var rig = new ServiceRig("selfsigned.pfx", o => o.CertificateValid = false))
            {
                Assert.Contains("thumbnail", rig.Alarm(Sample.CameraMac, Alarm, 2)[1].Data.Keys);
            }
            // With default options, the chain check rejects the certificate, no thumbnail is sent,
            // and the reason is logged.
            using (var rig = new ServiceRig("selfsigned.pfx"))
            {
                Assert.All(rig.Alarm(Sample.CameraMac, Alarm, 2), m => Assert.False(m.Data.ContainsKey("thumbnail")));
                Assert.Contains("ChainStatus", rig.Log);

                // Mono's TLS reports an expired self-signed certificate as an untrusted root only, so
                // the date rule is checked on the service's own callback with a chain that passed.
                var expired = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "certs", "expired.pfx"), "camera");
                MethodInfo callback = typeof(Recv).GetMethod("RemoteCertificateValidationCallback", BindingFlags.NonPublic | BindingFlags.Instance);
                // Calls the private callback by reflection with no sender, an empty chain and no
                // policy errors, so only the validity-date rule can make it return false.
                Func<bool> check = () => (bool)callback.Invoke(rig.Service, new object[] { null, expired, new X509Chain(), SslPolicyErrors.None });
                Assert.False(check());
                Assert.Contains("証明書の有効期限外です", rig.Log);
                // The saved option file takes effect on the next callback without restarting the
                // service, so the expired certificate passes.
                new OptionDataClass { CertificateValidTime = false }.Save(rig.Data);
                Assert.True(check());
                // Without an option file both checks are on, as the options' defaults.
                File.Delete(Path.Combine(rig.Data, OptionDataClass.FILENAME));
                Assert.False(check());
            }
        }

        [Fact]
        public void InformationTextLastKeyWinsAndSenderLinesCount()
        {
            using (var rig = new ServiceRig())
            using (var client = new TcpClient("127.0.0.1", rig.ToolPort))
            {
                // The header fields are tab-separated, then key=value lines follow with either
                // CRLF or LF endings. MAC appears twice and the second value must be the one used;
                // CAMNO=03 becomes ch 3.
                string message = "PSALARM\t2026/12/13 10:00:00\t3\t32\t1\t\n" +
                    "MAC=unknown\r\nMAC=" + Sample.CameraMac + "\r\nCAMNO=03\nALMTYPE=20\nEXTEND=00\nCATEGORY=00\n" +
                    "TZONE=01\nTZONEHOUR=09\nTZONEMIN=00\nSUMMERTIME=00\n[SENDER]\n[SENDER]\n\n";
                byte[] bytes = Encoding.UTF8.GetBytes(message);
                client.GetStream().Write(bytes, 0, bytes.Length);

                PushMessage[] sent = rig.Received(2);
                Assert.Equal("3", sent[1].Data["ch"]);
                // The timezone fields TZONEHOUR=09 and TZONEMIN=00 come out as GMT+09 with a
                // full-width colon, not an ASCII one.
                Assert.Equal("GMT+09：00", sent[1].Data["timezone"]);
                Assert.Contains("thumbnail", sent[1].Data.Keys);
            }
        }
    }
}
