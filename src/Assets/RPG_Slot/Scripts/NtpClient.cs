using System;
using System.Net;
using System.Net.Sockets;

namespace Assets.RPG_Slot.Scripts
{
    /// <summary>
    /// Queries an NTP server over UDP and returns the server's transmit time in local time.
    /// </summary>
    class NtpClient
    {
        /// <summary>
        /// Gets the current DateTime from time.windows.com
        /// </summary>
        /// <returns>The current DateTime</returns>
        public static DateTime GetNetworkTime()
        {
            return GetNetworkTime("time.windows.com");
        }

        /// <summary>
        /// Gets the current DateTime from the specified ntpServer
        /// </summary>
        /// <param name="ntpServer">The IP or domain name of the NTP Server</param>
        /// <returns>The curent DateTime</returns>
        public static DateTime GetNetworkTime(string ntpServer)
        {
            // see if we can resolve the dns name
            IPAddress[] addresslist = Dns.GetHostEntry(ntpServer).AddressList;
            if (addresslist == null || addresslist.Length == 0)
            {
                throw new ArgumentException("Could not resolve ip address from '" + ntpServer + "'.", "ntpServer");
            }
            // endpoint where server is listening
            IPEndPoint ep = new IPEndPoint(addresslist[0], 123);
            return GetNetworkTime(ep);
        }

        /// <summary>
        /// Gets the current DateTime from the IPEndPoint
        /// </summary>
        /// <param name="ep">The remotely ip address which is hosting the ntp service</param>
        /// <returns>The current DateTime</returns>
        public static DateTime GetNetworkTime(IPEndPoint ep)
        {
            //Create Socket; it is released on every way out, an error too
            using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Connect on a UDP socket only fixes the peer for Send and Receive; no handshake
            // happens.
            socket.Connect(ep);
            // A lost request or reply ends in a SocketException after 3 s instead of a wait forever.
            socket.ReceiveTimeout = 3000;

            //Create the NTP Connection Request Packet
            byte[] ntpData = new byte[48];
            ntpData[0] = 0x1B; // LeapIndicator = 0 (no warning), 
            // VersionNum = 3 (IPv4 only), 
            // Mode = 3 (Client Mode)
            for (int i = 1; i < 48; i++)
            {
                // Bytes 1 to 47 stay zero; a new byte array is already zeroed.
                ntpData[i] = 0;
            }
            //send NTP Connection Request Packet
            socket.Send(ntpData);
            //get UTC NTP Acceptance Reply Packet
            socket.Receive(ntpData);

            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."
            const byte serverReplyTime = 40;

            //Get the seconds part
            ulong intPart = 0;
            //Get the seconds fraction
            ulong fractPart = 0;

            //part 1 of 2, get the seconds section, 4 bytes
            for (int i = 0; i <= 3; i++)
            {
                // Reads big-endian: bytes 00 00 01 00 give 256 seconds since 1900.
                intPart = 256 * intPart + ntpData[serverReplyTime + i];
            }

            //part 2 of 2, get the seconds fraction, 4 bytes
            for (int i = 4; i <= 7; i++)
            {
                fractPart = 256 * fractPart + ntpData[serverReplyTime + i];
            }

            // number of milliseconds = (seconds * 1000) + fraction of second/4294967296 (convert to milliseconds)
            ulong milliseconds = (intPart * 1000 + (fractPart * 1000) / 0x100000000L);

            //Close the socket
            socket.Close();

            //Timespan from 01/01/1900 to current time
            TimeSpan ts = TimeSpan.FromTicks((long)milliseconds * 10000);

            //utcTime: current time = 01/01/1900 + TimeSpan
            DateTime dateTime = new DateTime(1900, 1, 1);
            dateTime += ts;

            // get local time zone difference
            TimeSpan offset = TimeZone.CurrentTimeZone.GetUtcOffset(dateTime);

            //Add timezoneOffset to get current time-zone - adjusted time
            DateTime localTime = dateTime + offset;

            // The result has Kind Unspecified, though it holds local wall-clock time.
            return localTime;
        }
    }
}
