// Push-server stand-in for trying the receiving service on this machine (not part of the product).
// Accepts POST /v1/projects/<project>/messages:send on 127.0.0.1 (what the FcmSharp replacement posts
// when FCMSHARP_SEND_URL is http://127.0.0.1:<port>), prints each message as one line of JSON
// ({"project","token","validate_only","data"}) to stdout, keeps it, and answers
// {"name":"projects/<project>/messages/<n>"}.
//
//   mono PushServerStandIn.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PushServerStandIn
{
    /// <summary>
    /// One message as received.
    /// </summary>
    public class PushMessage
    {
        /// <summary>
        /// Records push requests posted to 127.0.0.1. Start binds the port and starts an accept
        /// thread, and each connection gets its own thread in Serve, which reads the request line,
        /// the headers and then the body. Accept parses the body into a PushMessage, adds it to the
        /// shared list under its lock and answers with the name. Stop clears _listener before
        /// stopping it, so the accept error that follows is not printed.
        /// </summary>
        public string Project { get; set; }

        public string Token { get; set; }

        public bool ValidateOnly { get; set; }

        /// <summary>The "data" payload (empty when absent).</summary>
        public Dictionary<string, string> Data { get; set; }

        /// <summary>The whole request body.</summary>
        public string Body { get; set; }

        /// <summary>The name given in the answer.</summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Push server on a TCP port of 127.0.0.1, with a tiny HTTP/1.1 parser (one request per connection).
    /// </summary>
    public class PushServer : IDisposable
    {
        private static readonly Regex SendPath = new Regex("^/v1/projects/([^/]+)/messages:send$");
        private readonly List<PushMessage> _received = new List<PushMessage>();
        private TcpListener _listener;

        /// <summary>Port 0 picks a free port.</summary>
        public PushServer(int port)
        {
            Port = port;
        }

        /// <summary>The port (the bound one after Start).</summary>
        public int Port { get; private set; }

        /// <summary>Messages received so far, in order (a copy).</summary>
        public PushMessage[] Received
        {
            get { lock (_received) { return _received.ToArray(); } }
        }

        /// <summary>Starts listening (throws when the port cannot be bound).</summary>
        public void Start()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            _listener = listener;
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        new Thread(() => Serve(client)) { IsBackground = true }.Start();
                    }
                }
                catch (Exception ex)
                {
                    if (_listener == listener)
                    {
                        Console.Error.WriteLine("PushServerStandIn: " + ex.Message);
                    }
                }
            }) { IsBackground = true, Name = "PushServerStandIn accept" }.Start();
        }

        /// <summary>Stops listening.</summary>
        public void Stop()
        {
            TcpListener listener = _listener;
            _listener = null;
            listener?.Stop();
        }

        public void Dispose()
        {
            Stop();
        }

        private void Serve(TcpClient client)
        {
            try
            {
                using (client)
                {
                    client.ReceiveTimeout = 10000;
                    NetworkStream stream = client.GetStream();
                    string[] request = ReadLine(stream).Split(' ');
                    int length = 0;
                    string line;
                    while ((line = ReadLine(stream)).Length > 0)
                    {
                        int colon = line.IndexOf(':');
                        string name = colon < 0 ? line : line.Substring(0, colon).Trim();
                        string value = colon < 0 ? string.Empty : line.Substring(colon + 1).Trim();
                        // Only Content-Length and Expect are read, so the Authorization header is
                        // ignored, unlike the FCM HTTP v1 API, which refuses requests without a
                        // valid OAuth 2.0 bearer token.
                        if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                        {
                            length = int.Parse(value);
                        }
                        else if (name.Equals("Expect", StringComparison.OrdinalIgnoreCase) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        {
                            Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                        }
                    }
                    Match path = request.Length == 3 ? SendPath.Match(request[1]) : Match.Empty;
                    if (!path.Success)
                    {
                        Reply(stream, "404 Not Found", "{\"error\":\"not found\"}");
                    }
                    else if (request[0] != "POST")
                    {
                        Reply(stream, "405 Method Not Allowed", "{\"error\":\"POST only\"}");
                    }
                    else
                    {
                        byte[] body = new byte[length];
                        for (int read = 0, n; read < body.Length; read += n)
                        {
                            if ((n = stream.Read(body, read, body.Length - read)) == 0)
                            {
                                throw new EndOfStreamException();
                            }
                        }
                        Accept(stream, path.Groups[1].Value, Encoding.UTF8.GetString(body));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("PushServerStandIn: " + ex.Message);
            }
        }

        private void Accept(Stream stream, string project, string body)
        {
            JObject root = null;
            try
            {
                root = JObject.Parse(body);
            }
            catch (JsonException)
            {
            }
            JObject message = root?["message"] as JObject;
            if (message == null)
            {
                Reply(stream, "400 Bad Request", "{\"error\":\"no message\"}");
                return;
            }
            PushMessage received = new PushMessage
            {
                Project = project,
                Token = (string)message["token"],
                ValidateOnly = (bool?)root["validate_only"] ?? false,
                Data = (message["data"] as JObject)?.ToObject<Dictionary<string, string>>() ?? new Dictionary<string, string>(),
                Body = body,
            };
            lock (_received)
            {
                _received.Add(received);
                // Names are numbered by arrival under the lock (first message 1, second 2), unlike
                // the opaque message IDs that FCM gives.
                received.Name = "projects/" + project + "/messages/" + _received.Count;
                Console.WriteLine(JsonConvert.SerializeObject(new { project, token = received.Token, validate_only = received.ValidateOnly, data = received.Data }));
            }
            Reply(stream, "200 OK", JsonConvert.SerializeObject(new { name = received.Name }));
        }

        private static string ReadLine(Stream stream)
        {
            List<byte> bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) != '\n')
            {
                if (b < 0)
                {
                    throw new EndOfStreamException();
                }
                bytes.Add((byte)b);
            }
            return Encoding.UTF8.GetString(bytes.ToArray()).TrimEnd('\r');
        }

        private static void Reply(Stream stream, string status, string json)
        {
            byte[] body = Encoding.UTF8.GetBytes(json);
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/json; charset=UTF-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
