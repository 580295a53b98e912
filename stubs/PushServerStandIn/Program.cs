// Command line of the push-server stand-in (not part of the product).
//
//   mono PushServerStandIn.exe <port>
//
// Runs until it reads "quit" on stdin, or until it is stopped (Ctrl+C, kill).
using System;
using System.Threading;

namespace PushServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: PushServerStandIn <port>");
                return 2;
            }
            using (PushServer server = new PushServer(port))
            {
                server.Start();
                Console.WriteLine("push server on http://127.0.0.1:" + server.Port + "/v1/projects/<project>/messages:send");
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
