// Stand-in written for this project: entry point of the local NTP time server stand-in
// (stands in for a public NTP server such as time.windows.com).
using System;
using System.Net;
using System.Threading;

namespace NtpServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 123;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: NtpServer [port]");
                return 2;
            }
            using (NtpServer server = new NtpServer(new IPEndPoint(IPAddress.Loopback, port)))
            {
                server.RequestAnswered += remote =>
                    Console.WriteLine("Answered NTP request from " + remote + " at " + DateTime.UtcNow.ToString("o"));
                Console.WriteLine("NTP stand-in listening on 127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
