// Stand-in written for this project: entry point of the local web server stand-in (stands in
// for the promo-code host, google.com via http_proxy, and the Google Forms feedback endpoint).
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace WebServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8080;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: WebServer [port]");
                return 2;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "promoCodes.json");
            using (WebServer server = new WebServer(new IPEndPoint(IPAddress.Loopback, port), file))
            {
                server.Log += Console.WriteLine;
                Console.WriteLine("Web stand-in listening on 127.0.0.1:" + server.Port);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
