// Camera/recorder stand-in for trying the receiving service on this machine (not part of the product).
// Serves GET /cgi-bin/camera (a 640x480 JPEG, Basic credentials required) on 127.0.0.1 over HTTP, and
// over HTTPS too when given a PFX file; sends alarms in the PSALARM32 replacement's wire format.
//
//   mono CameraStandIn.exe <httpPort> <user> <password> [<httpsPort> <pfxFile> <pfxPassword>]
//   mono CameraStandIn.exe alarm <receiverHost:port> <MAC> <CAMNO hex> <ALMTYPE hex> [EXTEND=00] [CATEGORY=00] [text]
//
// Mono reads only PFX files with the older encryption, e.g. from OpenSSL 3:
//   openssl pkcs12 -export -in cert.pem -inkey key.pem -out camera.pfx -keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace CameraStandIn
{
    /// <summary>
    /// Snapshot server of the stand-in camera, plus the alarm sender.
    /// </summary>
    public class CameraServer : IDisposable
    {
        private static int _messageId;
        private readonly string _user;
        private readonly string _password;
        private readonly X509Certificate2 _certificate;
        private readonly byte[] _jpeg;
        private readonly List<string> _requests = new List<string>();
        private TcpListener _http;
        private TcpListener _https;

        /// <summary>Port 0 picks a free port; httpsPort and pfxFile are used only when pfxFile is given.</summary>
        public CameraServer(int httpPort, string user, string password, int httpsPort = 0, string pfxFile = null, string pfxPassword = null)
        {
            HttpPort = httpPort;
            HttpsPort = httpsPort;
            _user = user;
            _password = password;
            _certificate = pfxFile == null ? null : new X509Certificate2(pfxFile, pfxPassword);
            _jpeg = MakeJpeg();
        }

        /// <summary>HTTP port (the bound one after Start).</summary>
        public int HttpPort { get; private set; }

        /// <summary>HTTPS port (the bound one after Start; unused without a certificate).</summary>
        public int HttpsPort { get; private set; }

        /// <summary>Request lines received so far ("GET /cgi-bin/camera?..."), in order.</summary>
        public string[] Requests
        {
            get { lock (_requests) { return _requests.ToArray(); } }
        }

        /// <summary>Starts listening on 127.0.0.1 (throws when a port cannot be bound).</summary>
        public void Start()
        {
            _http = Listen(HttpPort, false);
            HttpPort = ((IPEndPoint)_http.LocalEndpoint).Port;
            if (_certificate != null)
            {
                _https = Listen(HttpsPort, true);
                HttpsPort = ((IPEndPoint)_https.LocalEndpoint).Port;
            }
        }

        /// <summary>Stops listening.</summary>
        public void Stop()
        {
            TcpListener http = _http, https = _https;
            _http = _https = null;
            http?.Stop();
            https?.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Sends one alarm to the receiver in its wire format; camNo and almType go into CAMNO/ALMTYPE as hex.
        /// </summary>
        public static void SendAlarm(string host, int port, string mac, int camNo, int almType, string extend = "00", string category = "00", string messageText = "")
        {
            DateTime now = DateTime.Now;
            TimeSpan offset = TimeZoneInfo.Local.GetUtcOffset(now);
            var text = new StringBuilder();
            text.Append("PSALARM\t").Append(now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture)).Append('\t')
                .Append(camNo).Append('\t').Append(almType).Append('\t').Append(Interlocked.Increment(ref _messageId)).Append('\t')
                .Append((messageText ?? string.Empty).Replace('\t', ' ').Replace('\n', ' ')).Append('\n');
            text.Append("MAC=").Append(mac).Append('\n');
            text.Append("CAMNO=").Append(camNo.ToString("X2")).Append('\n');
            text.Append("ALMTYPE=").Append(almType.ToString("X2")).Append('\n');
            text.Append("EXTEND=").Append(extend).Append('\n');
            text.Append("CATEGORY=").Append(category).Append('\n');
            text.Append("TZONE=").Append(offset < TimeSpan.Zero ? "00" : "01").Append('\n');
            text.Append("TZONEHOUR=").Append(Math.Abs(offset.Hours).ToString("D2")).Append('\n');
            text.Append("TZONEMIN=").Append(Math.Abs(offset.Minutes).ToString("D2")).Append('\n');
            text.Append("SUMMERTIME=").Append(TimeZoneInfo.Local.IsDaylightSavingTime(now) ? "01" : "00").Append('\n');
            text.Append("[SENDER]\n\n");
            using (TcpClient client = new TcpClient(host, port))
            {
                byte[] bytes = new UTF8Encoding(false).GetBytes(text.ToString());
                client.GetStream().Write(bytes, 0, bytes.Length);
            }
        }

        private TcpListener Listen(int port, bool tls)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client, tls)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception ex)
                {
                    if (_http == listener || _https == listener)
                    {
                        Console.Error.WriteLine("CameraStandIn: " + ex.Message);
                    }
                }
            }) { IsBackground = true, Name = "CameraStandIn accept" }.Start();
            return listener;
        }

        private void Serve(TcpClient client, bool tls)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 10000;
                    Stream stream = client.GetStream();
                    if (tls)
                    {
                        SslStream ssl = new SslStream(stream, false);
                        ssl.AuthenticateAsServer(_certificate, false, SslProtocols.Tls12, false);
                        stream = ssl;
                    }
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine() ?? string.Empty;
                    string authorization = null;
                    string line;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Authorization:", StringComparison.OrdinalIgnoreCase))
                        {
                            authorization = line.Substring(14).Trim();
                        }
                    }
                    lock (_requests)
                    {
                        _requests.Add(requestLine);
                    }
                    string[] parts = requestLine.Split(' ');
                    if (parts.Length != 3 || parts[1].Split('?')[0] != "/cgi-bin/camera")
                    {
                        Reply(stream, "404 Not Found", "text/plain", Encoding.ASCII.GetBytes("not found\n"), null);
                    }
                    else if (parts[0] != "GET")
                    {
                        Reply(stream, "405 Method Not Allowed", "text/plain", Encoding.ASCII.GetBytes("GET only\n"), "Allow: GET\r\n");
                    }
                    else if (authorization != "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password)))
                    {
                        Reply(stream, "401 Unauthorized", "text/plain", Encoding.ASCII.GetBytes("unauthorized\n"), "WWW-Authenticate: Basic realm=\"camera\"\r\n");
                    }
                    else
                    {
                        Reply(stream, "200 OK", "image/jpeg", _jpeg, null);
                    }
                    stream.Close();
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("CameraStandIn: " + ex.Message);
            }
        }

        private static void Reply(Stream stream, string status, string contentType, byte[] body, string extraHeaders)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "\r\nContent-Length: " + body.Length
                + "\r\n" + extraHeaders + "Connection: close\r\n\r\n";
            byte[] bytes = Encoding.ASCII.GetBytes(head);
            stream.Write(bytes, 0, bytes.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static byte[] MakeJpeg()
        {
            using (Bitmap bitmap = new Bitmap(640, 480))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.SteelBlue);
                g.FillRectangle(Brushes.DarkGreen, 0, 320, 640, 160);
                g.FillEllipse(Brushes.Gold, 480, 40, 100, 100);
                g.FillRectangle(Brushes.Firebrick, 120, 220, 240, 140);
                bitmap.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }
    }
}
