// Stand-in for the servers the network test program reaches (time server, network services,
// storage, upload service, a player's web servers): answers NTP on UDP 123 with this machine's
// clock and HTTP on the tests' ports with 200 OK, all on 127.0.0.1. Run it, set the host settings
// in NetworkTest.exe.config to 127.0.0.1 and type 127.0.0.1 as the player's address.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NetworkTestServers
{
    static class Program
    {
        private static readonly int[] HttpPorts = { 80, 8080, 8008, 9990, 9991, 9992, 9993, 9994 };

        static void Main()
        {
            foreach (int port in HttpPorts)
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                new Thread(() => ServeHttp(listener)) { IsBackground = true }.Start();
            }
            var ntp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123));
            new Thread(() => ServeNtp(ntp)) { IsBackground = true }.Start();

            Console.WriteLine("NTP on 127.0.0.1:123, HTTP on 127.0.0.1 ports " + string.Join(", ", HttpPorts) + ". Enter stops.");
            Console.ReadLine();
        }

        private static void ServeHttp(TcpListener listener)
        {
            byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: 2\r\nConnection: close\r\n\r\nOK");
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                        // request line and headers up to the blank line
                    }
                    stream.Write(answer, 0, answer.Length);
                }
            }
        }

        private static void ServeNtp(UdpClient udp)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                udp.Receive(ref from);
                // Leap indicator 0, version 3, mode 4 (server); bytes 40-47 the transmit time,
                // big-endian seconds since 1900 and fraction of a second in units of 1/2^32.
                var reply = new byte[48];
                reply[0] = 0x1C;
                TimeSpan now = DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                long fraction = (now.Ticks % TimeSpan.TicksPerSecond) * 0x100000000L / TimeSpan.TicksPerSecond;
                BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)(uint)now.TotalSeconds)).CopyTo(reply, 40);
                BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)fraction)).CopyTo(reply, 44);
                udp.Send(reply, reply.Length, from);
            }
        }
    }
}
