// Stand-in written for this project: a minimal local NTP time server that answers the
// game's NtpClient with this machine's current UTC time (stands in for a public NTP server
// such as time.windows.com).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace NtpServerStub
{
    public class NtpServer : IDisposable
    {
        static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        readonly UdpClient udp;
        readonly Thread thread;
        volatile bool stopping;

        public int Port { get; private set; }

        // Called once per answered request with the client's endpoint.
        public event Action<IPEndPoint> RequestAnswered;

        public NtpServer(IPEndPoint endpoint)
        {
            udp = new UdpClient(endpoint);
            Port = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            thread = new Thread(Loop);
            thread.IsBackground = true;
            thread.Name = "NtpServer";
            thread.Start();
        }

        void Loop()
        {
            while (!stopping)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] request;
                try
                {
                    request = udp.Receive(ref remote);
                }
                catch (SocketException)
                {
                    if (stopping) return;
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                // Any datagram of at least 48 bytes gets an answer, whatever its mode field holds,
                // unlike an NTP server following RFC 5905, which gives a server-mode reply only to
                // client-mode requests.
                if (request.Length < 48) continue;

                byte[] reply = BuildReply(request, DateTime.UtcNow);
                try
                {
                    udp.Send(reply, reply.Length, remote);
                }
                catch (SocketException)
                {
                    continue;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                Action<IPEndPoint> handler = RequestAnswered;
                if (handler != null) handler(remote);
            }
        }

        public static byte[] BuildReply(byte[] request, DateTime utcNow)
        {
            byte[] reply = new byte[48];
            int version = (request[0] >> 3) & 0x07;
            reply[0] = (byte)((0 << 6) | (version << 3) | 4); // LI 0, version, mode 4
            reply[1] = 1;   // stratum 1
            reply[2] = request[2]; // poll interval
            reply[3] = 0xEC; // precision about 2^-20 s
            // Reference id "LOCL".
            reply[12] = (byte)'L'; reply[13] = (byte)'O'; reply[14] = (byte)'C'; reply[15] = (byte)'L';
            WriteTimestamp(reply, 16, utcNow);             // reference
            Array.Copy(request, 40, reply, 24, 8);         // originate = client's transmit
            WriteTimestamp(reply, 32, utcNow);             // receive
            WriteTimestamp(reply, 40, DateTime.UtcNow);    // transmit
            return reply;
        }

        static void WriteTimestamp(byte[] buffer, int offset, DateTime utc)
        {
            long ticks = (utc - Epoch).Ticks;
            ulong seconds = (ulong)(ticks / TimeSpan.TicksPerSecond);
            ulong fraction = (ulong)(ticks % TimeSpan.TicksPerSecond) * 0x100000000UL / TimeSpan.TicksPerSecond;
            for (int i = 0; i < 4; i++)
            {
                buffer[offset + i] = (byte)(seconds >> (24 - 8 * i));
                buffer[offset + 4 + i] = (byte)(fraction >> (24 - 8 * i));
            }
        }

        public void Dispose()
        {
            if (stopping) return;
            stopping = true;
            udp.Close();
            if (Thread.CurrentThread != thread) thread.Join(2000);
        }
    }
}
