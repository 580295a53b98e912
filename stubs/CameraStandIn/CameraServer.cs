// Camera/recorder stand-in for trying the receiving service on this machine (not part of the product).
// Serves GET /cgi-bin/camera (a 640x480 JPEG, Basic credentials required) on 127.0.0.1 over HTTP, and
// over HTTPS too when given a PFX file; sends alarms in the PSALARM32 replacement's wire format.
// It also answers the CGIs that the admin console's device jobs send (text answers, one KEY=VALUE or
// KEY,VALUE line each, as HttpHelper parses them), keeping what is written:
//   getinfo?FILE=1     MAC=<Mac>, PRODUCT_NAME=<ProductName>        (camera and recorder)
//   setdata            ORGUSE,ORGPORT,ORGADD1..8,ORGALM1..8 lines   (the alarm target settings)
//   pana_alm           pana_alm / pana_port -> ORGUSE / ORGPORT
//   reg_addr           notice<n>_addr / notice<n>_onoff -> ORGADD<n> / ORGALM<n>
//   start.cgi, ulogin.cgi   UID=<session>                           (recorder)
//   hdrinfo.cgi        CAM_MODEL/ADD/HPORT/USER/PWD_<nn>CH of RecorderCameras (recorder)
//   userauth_configuration   USERAUTH=1                            (user authentication is on)
//   req_secactivate.cgi, logout.cgi   empty answers
// and the device detection request of AcProtocol.BootpCamera (UDP, wire format at the top of BootpCamera.cs):
// a responder on 127.0.0.1:<DetectPort> (10670, ProtocolBootP.DETECT_PORT, from the command line) answers
// "LBDETECT 1" + XID with MAC (Mac, dashed), IP=127.0.0.1, SUBNET, HTTP_PORT, HTTPS=0, MODEL, USERAUTH=1.
// It receives requests sent to 127.0.0.1 and, on a second socket bound to the loopback broadcast address
// 127.255.255.255, the broadcasts of BootpCamera on the loopback card; it replies from 127.0.0.1.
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
        private UdpClient _detect;
        private UdpClient _detectBroadcast;
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string> { { "ORGUSE", "0" }, { "ORGPORT", "0" } };

        /// <summary>MAC text of getinfo (and of this device's alarms), e.g. "008045112233".</summary>
        public string Mac { get; set; } = "008045112233";

        /// <summary>Model name of getinfo.</summary>
        public string ProductName { get; set; } = "CAM-STANDIN";

        /// <summary>hdrinfo.cgi channels (recorder): "address:port:user:password" per channel, from 01CH.</summary>
        public List<string> RecorderCameras { get; } = new List<string>();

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

        /// <summary>UDP port of the detection responder, started with the HTTP server (0: none; the command line uses 10670).</summary>
        public int DetectPort { get; set; }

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
            if (DetectPort != 0)
            {
                _detect = new UdpClient(new IPEndPoint(IPAddress.Loopback, DetectPort));
                _detectBroadcast = new UdpClient(new IPEndPoint(IPAddress.Parse("127.255.255.255"), DetectPort));
                UdpClient detect = _detect, detectBroadcast = _detectBroadcast;
                new Thread(() => AnswerDetection(detect)) { IsBackground = true, Name = "CameraStandIn detect" }.Start();
                new Thread(() => AnswerDetection(detectBroadcast)) { IsBackground = true, Name = "CameraStandIn detect broadcast" }.Start();
            }
        }

        /// <summary>Stops listening.</summary>
        public void Stop()
        {
            TcpListener http = _http, https = _https;
            UdpClient detect = _detect, detectBroadcast = _detectBroadcast;
            _http = _https = null;
            _detect = _detectBroadcast = null;
            http?.Stop();
            https?.Stop();
            detect?.Close();
            detectBroadcast?.Close();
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

        /// <summary>
        /// Detection responder: answers each "LBDETECT 1" request received on udp once, unicast from 127.0.0.1
        /// to its sender, with the same XID.
        /// </summary>
        private void AnswerDetection(UdpClient udp)
        {
            try
            {
                while (true)
                {
                    IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    string[] lines = Encoding.UTF8.GetString(udp.Receive(ref from)).Replace("\r", "").Split('\n');
                    if (lines[0].Trim() != "LBDETECT 1" || lines.Length < 2 || !lines[1].StartsWith("XID="))
                    {
                        continue;
                    }
                    string mac = Mac.Replace("-", "").Replace(":", "");
                    var text = new StringBuilder();
                    text.Append("LBDETECT 1 REPLY\n").Append(lines[1].Trim()).Append('\n');
                    text.Append("MAC=");
                    for (int i = 0; i + 2 <= mac.Length; i += 2)
                    {
                        text.Append(i == 0 ? string.Empty : "-").Append(mac, i, 2);
                    }
                    text.Append('\n');
                    text.Append("IP=127.0.0.1\nSUBNET=255.0.0.0\n");
                    text.Append("HTTP_PORT=").Append(HttpPort).Append("\nHTTPS=0\n");
                    text.Append("MODEL=").Append(ProductName).Append('\n');
                    text.Append("USERAUTH=1\n");
                    byte[] bytes = Encoding.UTF8.GetBytes(text.ToString());
                    _detect.Send(bytes, bytes.Length, from);
                }
            }
            catch (Exception ex)
            {
                if (_detect == udp || _detectBroadcast == udp)
                {
                    Console.Error.WriteLine("CameraStandIn: " + ex.Message);
                }
            }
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
                    string cgiAnswer = parts.Length == 3 ? AnswerCgi(parts[1]) : null;
                    if (cgiAnswer != null && authorization == "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(_user + ":" + _password)))
                    {
                        Reply(stream, "200 OK", "text/plain", Encoding.ASCII.GetBytes(cgiAnswer), null);
                    }
                    else if (cgiAnswer != null)
                    {
                        Reply(stream, "401 Unauthorized", "text/plain", Encoding.ASCII.GetBytes("unauthorized\n"), "WWW-Authenticate: Basic realm=\"camera\"\r\n");
                    }
                    else if (parts.Length != 3 || parts[1].Split('?')[0] != "/cgi-bin/camera")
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

        /// <summary>
        /// The answer of a device-job CGI (null for any other path); writes are kept in the settings.
        /// </summary>
        private string AnswerCgi(string target)
        {
            string[] pathQuery = target.Split(new[] { '?' }, 2);
            var query = new Dictionary<string, string>();
            foreach (string pair in (pathQuery.Length > 1 ? pathQuery[1] : string.Empty).Split('&'))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                query[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty;
            }
            var text = new StringBuilder();
            lock (_settings)
            {
                switch (pathQuery[0])
                {
                    case "/cgi-bin/getinfo":
                        text.Append("MAC=").Append(Mac).Append('\n').Append("PRODUCT_NAME=").Append(ProductName).Append('\n');
                        break;
                    case "/cgi-bin/setdata":
                        for (int n = 1; n <= 8; n++)
                        {
                            string addr, alm;
                            _settings.TryGetValue("ORGADD" + n, out addr);
                            _settings.TryGetValue("ORGALM" + n, out alm);
                            text.Append("ORGADD").Append(n).Append(',').Append(addr).Append('\n');
                            text.Append("ORGALM").Append(n).Append(',').Append(alm ?? "0").Append('\n');
                        }
                        text.Append("ORGUSE,").Append(_settings["ORGUSE"]).Append('\n').Append("ORGPORT,").Append(_settings["ORGPORT"]).Append('\n');
                        break;
                    case "/cgi-bin/pana_alm":
                        _settings["ORGUSE"] = query.ContainsKey("pana_alm") ? query["pana_alm"] : _settings["ORGUSE"];
                        _settings["ORGPORT"] = query.ContainsKey("pana_port") ? query["pana_port"] : _settings["ORGPORT"];
                        break;
                    case "/cgi-bin/reg_addr":
                        for (int n = 1; n <= 8; n++)
                        {
                            if (query.ContainsKey("notice" + n + "_addr"))
                            {
                                _settings["ORGADD" + n] = query["notice" + n + "_addr"];
                                _settings["ORGALM" + n] = query.ContainsKey("notice" + n + "_onoff") ? query["notice" + n + "_onoff"] : "0";
                            }
                        }
                        break;
                    case "/cgi-bin/start.cgi":
                    case "/cgi-bin/ulogin.cgi":
                        text.Append("UID=").Append(Mac).Append('\n');
                        break;
                    case "/cgi-bin/hdrinfo.cgi":
                        for (int ch = 1; ch <= RecorderCameras.Count; ch++)
                        {
                            string[] cam = RecorderCameras[ch - 1].Split(':');
                            string nn = ch.ToString("D2") + "CH";
                            text.Append("CAM_MODEL_").Append(nn).Append('=').Append(ProductName).Append('\n');
                            text.Append("CAM_ADD_").Append(nn).Append('=').Append(cam[0]).Append('\n');
                            text.Append("CAM_HPORT_").Append(nn).Append('=').Append(cam[1]).Append('\n');
                            text.Append("CAM_USER_").Append(nn).Append('=').Append(cam[2]).Append('\n');
                            text.Append("CAM_PWD_").Append(nn).Append('=').Append(cam[3]).Append('\n');
                        }
                        break;
                    case "/cgi-bin/userauth_configuration":
                        text.Append("USERAUTH=1\n");
                        break;
                    case "/cgi-bin/req_secactivate.cgi":
                    case "/cgi-bin/logout.cgi":
                        break;
                    default:
                        return null;
                }
            }
            return text.ToString();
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
