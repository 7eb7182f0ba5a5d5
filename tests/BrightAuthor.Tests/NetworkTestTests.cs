/*
 * Runs NetworkTestManager's single network checks through reflection against servers started on
 * loopback: an NTP responder, an HTTP server that answers two requests, and a name lookup. RunTest
 * adds a new Test to the arguments, invokes the named static method and returns that Test, whose
 * Passed, Result and Info the asserts read. Each check runs once while its server answers and
 * again after the server is gone, so the passing and the failing path are both covered.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using NetworkTest;
using Xunit;

namespace BrightAuthor.Tests
{
    /// <summary>
    /// NetworkTestManager's single tests against servers on 127.0.0.1. The runs that report to the
    /// window go through its WPF Dispatcher, and the proxy test names WPF's Application, so under
    /// Mono the tests call the test methods that name no WPF type.
    /// </summary>
    public class NetworkTestTests
    {
        /// <summary>
        /// Resolved by name from the assembly that holds Test; if the name is not found, GetType
        /// returns null and every Call then fails.
        /// </summary>
        private static readonly Type Manager = typeof(Test).Assembly.GetType("NetworkTest.NetworkTestManager");

        private static object Call(string method, params object[] args)
        {
            // Static methods of any visibility are found, and Invoke gets a null target because
            // they are static; a missing method makes GetMethod return null and this line throw.
            return Manager.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
        }

        private static Test RunTest(string method, params object[] args)
        {
            var test = new Test("AccessTest");
            var all = new object[args.Length + 1];
            args.CopyTo(all, 0);
            all[args.Length] = test;
            Call(method, all);
            return test;
        }

        [Fact]
        public async Task NtpTestReadsTheServersTransmitTimeAndFailsOnceNoServerAnswers()
        {
            // The expected Info uses the "G" format, which shows whole seconds only, so the 500 ms
            // does not appear in it.
            var sent = new DateTime(2026, 3, 4, 5, 6, 7, 500, DateTimeKind.Utc);
            // NtpTest is given only a host, so the responder binds the fixed port 123 on loopback;
            // it is disposed before the second run, which then finds nothing answering.
            using (var server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123)))
            {
                var reply = Task.Run(() =>
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    byte[] request = server.Receive(ref from);
                    var answer = new byte[48];
                    answer[0] = 0x1C;
                    // Whole seconds since the 1900 start of NTP time, with the cast dropping the
                    // 0.5 s; written big-endian at offset 40, while the fraction goes at offset
                    // 44.
                    uint seconds = (uint)(sent - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder((int)seconds)).CopyTo(answer, 40);
                    BitConverter.GetBytes(IPAddress.HostToNetworkOrder(int.MinValue)).CopyTo(answer, 44); // half a second
                    server.Send(answer, answer.Length, from);
                    return request;
                });

                Test test = RunTest("NtpTest", "127.0.0.1");

                byte[] request = await reply;
                // Info is passed as the failure message, so a failing run shows why it failed.
                Assert.True(test.Passed, test.Info);
                Assert.Equal(0x1B, request[0]);
                Assert.Equal(48, request.Length);
                Assert.Equal("Passed", test.Result);
                Assert.Equal("Time: " + sent.ToLocalTime().ToString("G"), test.Info);
            }

            Test closed = RunTest("NtpTest", "127.0.0.1");
            Assert.False(closed.Passed);
            Assert.Equal("Failed", closed.Result);
            Assert.False(string.IsNullOrEmpty(closed.Info));
        }

        [Fact]
        public async Task WebCheckPassesOnAnAnswerAndFailsOnAnErrorStatusOrAClosedPort()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task server = Task.Run(() =>
            {
                // Two connections are accepted and answered in this order, so the first
                // TestWebResponse call gets 200 and the second gets 404.
                foreach (string status in new[] { "200 OK", "404 Not Found" })
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    {
                        var buffer = new byte[4096];
                        int read = 0;
                        // Reads until the blank line that ends the request headers.
                        while (!Encoding.ASCII.GetString(buffer, 0, read).Contains("\r\n\r\n"))
                            read += stream.Read(buffer, read, buffer.Length - read);
                        byte[] answer = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        stream.Write(answer, 0, answer.Length);
                    }
                }
            });

            Test passed = RunTest("TestWebResponse", "http", "127.0.0.1", port, "GetID");
            Test notFound = RunTest("TestWebResponse", "http", "127.0.0.1", port, "");
            // The server ends after its second answer, and stopping the listener closes the port,
            // so the third call cannot connect.
            await server;
            listener.Stop();
            Test closed = RunTest("TestWebResponse", "http", "127.0.0.1", port, "");

            Assert.True(passed.Passed);
            Assert.Equal("Passed", passed.Result);
            Assert.False(notFound.Passed);
            Assert.Equal("Failed", notFound.Result);
            Assert.EndsWith(": (404) NotFound", notFound.Info);
            Assert.False(closed.Passed);
            Assert.Equal("Failed", closed.Result);
            Assert.False(string.IsNullOrEmpty(closed.Info));
        }

        [Fact]
        public void NetworkAddressIsRefusedWhenEmptyAndAcceptedWhenItResolves()
        {
            Assert.False((bool)Call("TestNetworkAddress", ""));
            Assert.True((bool)Call("TestNetworkAddress", "localhost"));
        }
    }
}
