// Command line of the camera/recorder stand-in (not part of the product).
//
//   mono CameraStandIn.exe <httpPort> <user> <password> [<httpsPort> <pfxFile> <pfxPassword>]
//   mono CameraStandIn.exe alarm <receiverHost:port> <MAC> <CAMNO hex> <ALMTYPE hex> [EXTEND=00] [CATEGORY=00] [text]
//
// The server also answers device detection (UDP 127.0.0.1:10670 and broadcasts to 127.255.255.255:10670, see CameraServer).
// The server runs until it reads "quit" on stdin, or until it is stopped (Ctrl+C, kill).
using System;
using System.Globalization;
using System.Threading;

namespace CameraStandIn
{
    public static class Program
    {
        /// <summary>UDP port of device detection (ProtocolBootP.DETECT_PORT).</summary>
        private const int DetectPort = 10670;

        public static int Main(string[] args)
        {
            if (args.Length >= 5 && args[0] == "alarm")
            {
                string[] target = args[1].Split(':');
                CameraServer.SendAlarm(target[0], int.Parse(target[1]), args[2], int.Parse(args[3], NumberStyles.HexNumber),
                    int.Parse(args[4], NumberStyles.HexNumber), args.Length > 5 ? args[5] : "00", args.Length > 6 ? args[6] : "00",
                    args.Length > 7 ? args[7] : string.Empty);
                Console.WriteLine("alarm sent to " + args[1]);
                return 0;
            }
            if (args.Length != 3 && args.Length != 6)
            {
                Console.Error.WriteLine("usage: CameraStandIn <httpPort> <user> <password> [<httpsPort> <pfxFile> <pfxPassword>]");
                Console.Error.WriteLine("       CameraStandIn alarm <receiverHost:port> <MAC> <CAMNO hex> <ALMTYPE hex> [EXTEND] [CATEGORY] [text]");
                return 2;
            }
            using (CameraServer server = args.Length == 6
                ? new CameraServer(int.Parse(args[0]), args[1], args[2], int.Parse(args[3]), args[4], args[5])
                : new CameraServer(int.Parse(args[0]), args[1], args[2]))
            {
                server.DetectPort = DetectPort;
                server.Start();
                Console.WriteLine("camera on http://127.0.0.1:" + server.HttpPort + "/cgi-bin/camera"
                    + (args.Length == 6 ? " and https://127.0.0.1:" + server.HttpsPort + "/cgi-bin/camera" : string.Empty)
                    + ", detection on udp 127.0.0.1:" + server.DetectPort);
                string line;
                while ((line = Console.ReadLine())?.Trim() != "quit")
                {
                    if (line == null)
                    {
                        Thread.Sleep(Timeout.Infinite);
                    }
                }
                server.Stop();
            }
            return 0;
        }
    }
}
