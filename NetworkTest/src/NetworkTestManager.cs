/*
 * Runs three groups of network checks on one BackgroundWorker: external servers, a unit on the
 * local network, and the configured proxy. Progress goes out through the three delegate fields,
 * queued onto the main window's dispatcher. Each Run method does nothing while Busy is set;
 * otherwise it hooks its own work and completion handlers, and the matching completion handler
 * clears Busy and unhooks them so the worker can be reused. Single checks fill in a Test's Result,
 * Info and Passed by parsing ping.exe output, downloading a URL, or sending an NTP request over
 * UDP. Proxy state is static: GetWebProxyTest builds and caches the proxy, asks for credentials on
 * the UI thread when the server demands them, and installs the result as
 * WebRequest.DefaultWebProxy.
 */
using System;
using System.Diagnostics;
using System.Windows.Threading;
using System.Net;
using System.Net.Sockets;

using System.Windows;
using System.Windows.Controls;

using System.ComponentModel;
using NetworkTest.Properties;

namespace NetworkTest
{
    class NetworkTestManager
    {
        /// <summary>
        /// A single worker serves all three test groups; each run attaches its handlers here and
        /// removes them when it completes.
        /// </summary>
        private readonly BackgroundWorker worker;
        /// <summary>
        /// Read from settings once, when the type initializes; the proxy check downloads this URL
        /// through the proxy.
        /// </summary>
        private static string BrightAuthorCompatibilityURL = Settings.Default.CompatibilityURL;
        /// <summary>
        /// Set before RunWorkerAsync and cleared only by the completion handlers; while it is true,
        /// the Run methods return without starting anything.
        /// </summary>
        internal bool Busy;
        
        /// <summary>
        /// Looked up on each access; only its Dispatcher is used, to get the callbacks onto the UI
        /// thread.
        /// </summary>
        protected MainWindow TestWindow
        {
            get
            {
                return MainWindow.GetInstance();
            }
        }

        /// <summary>
        /// Cached proxy shared by all instances; null when none has been built yet, or when the
        /// proxy is disabled, failed, or sign-in was cancelled.
        /// </summary>
        private static WebProxy _baWebProxy = null;
        /// <summary>
        /// Captured when the type initializes, so that ResetWebProxy can put the starting default
        /// back.
        /// </summary>
        private static readonly IWebProxy _startWebProxy = WebRequest.DefaultWebProxy;

        public delegate void CompleteTestDelegate(Test test);
        public delegate void OutputLineDelegate(string output);
        public delegate void StartTestDelegate(Test test);
        /// <summary>
        /// Optional callbacks; when set, they are queued to the window's dispatcher with
        /// BeginInvoke, so the worker does not wait for them.
        /// </summary>
        public StartTestDelegate OnStartTest = null;
        public CompleteTestDelegate OnCompleteTest = null;
        public OutputLineDelegate OnOutputLine = null;
        /// <summary>
        /// Written by RunLocalNetworkTests just before the worker starts, and read by
        /// DoRunLocalNetworkTests on the worker thread.
        /// </summary>
        public string LocalNetworkUnitAddress = null;

        public NetworkTestManager()
        {
            Busy = false;
            worker = new BackgroundWorker();
        }

        public void RunExternalNetworkTests()
        {
            if (!Busy)
            {
                Busy = true;
                // ExternalNetworkTestsCompleted removes these two handlers again, so a later run
                // of another group does not also fire them.
                worker.DoWork += new DoWorkEventHandler(DoRunExternalNetworkTests);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ExternalNetworkTestsCompleted);
                worker.RunWorkerAsync();
            }
        }

        public void RunLocalNetworkTests(string localUnitAddress)
        {
            if (!Busy)
            {
                // Assigned before RunWorkerAsync so that the background method sees the new
                // address.
                this.LocalNetworkUnitAddress = localUnitAddress;
                Busy = true;
                worker.DoWork += new DoWorkEventHandler(DoRunLocalNetworkTests);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LocalNetworkTestsCompleted);
                worker.RunWorkerAsync();
            }
        }

        public void RunProxyServerTests()
        {
            if (!Busy)
            {
                Busy = true;
                worker.DoWork += new DoWorkEventHandler(DoRunProxyServerTests);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ProxyServerTestsCompleted);
                worker.RunWorkerAsync();
            }
        }

        private void StartTest(Test test)
        {
            // BeginInvoke queues the callback without blocking the worker thread.
            if (this.OnStartTest != null)
                TestWindow.Dispatcher.BeginInvoke(this.OnStartTest, test);
        }

        private void CompleteTest(Test test)
        {
            if (this.OnCompleteTest != null)
                TestWindow.Dispatcher.BeginInvoke(this.OnCompleteTest, test);
        }

        private void OutputLine(string output)
        {
            if (this.OnOutputLine != null)
                TestWindow.Dispatcher.BeginInvoke(this.OnOutputLine, output);
        }

        private void DoRunExternalNetworkTests(object sender, DoWorkEventArgs e)
        {
            this.OutputLine(Test.LocalizedString("ExternalTestHeader"));
            // Called before any request: it builds or reuses the proxy, may show the sign-in
            // dialog, and installs the result as the default proxy that the WebClient requests
            // below pick up.
            WebProxy BAWebProxy = GetWebProxy();

            Test test = new Test("PingTestTimeServer");
            StartTest(test);
            PingTest(Settings.Default.TimeServerAddress, ref test);
            CompleteTest(test);

            // The NTP check runs only if the time server answered the ping; its result does not
            // affect the tests that follow.
            if (test.Passed)  // Ping time server succeeded so we can run the NTP test
            {
                test = new Test("NTPTestTimeServer");
                StartTest(test);
                NtpTest(Settings.Default.TimeServerAddress, ref test);
                CompleteTest(test);
            }
            else
                this.OutputLine(Test.LocalizedString("SkippingNtpTest"));

            test = new Test("PingTestALROVIKServices");
            StartTest(test);
            PingTest(Settings.Default.ServicesServerAddress, ref test);
            CompleteTest(test);

            // The services ping gates all the web tests in this block, including the storage and
            // upload checks on other hosts.
            if (test.Passed)  // Ping services server succeeded so we can run the Network Diagnostics test
            {
                // Only reports whether a proxy is in effect; the requests get it through
                // WebRequest.DefaultWebProxy.
                if (BAWebProxy == null)
                    this.OutputLine(Test.LocalizedString("NotUsingProxy"));
                else
                    this.OutputLine(Test.LocalizedString("UsingProxy"));
                
                test = new Test("ALROVIKServiceTest");
                StartTest(test);
                TestWebResponse("http", Settings.Default.ServicesServerAddress, 80,
                    "/bs/networkdiagnostic.ashx", ref test);
                CompleteTest(test);

                test = new Test("ALROVIKStorageTest");
                StartTest(test);
                TestWebResponse("http", Settings.Default.StorageServerAddress, 80,
                    "/public/BrightAuthorCompatibility.xml", ref test);
                CompleteTest(test);
                // Check local block of V5 upload service ports
                for (int port = 9990; port < 9995; port++)
                {
                    // The second argument appends the port to the test's label, e.g. " 9990"; the
                    // loop makes five tests, for ports 9990 through 9994.
                    test = new Test("UploadServiceTest", " " + port.ToString());
                    StartTest(test);
                    TestWebResponse("http", Settings.Default.FileServicesServerAddress,
                        port, "UploadFileService.svc", ref test);
                    CompleteTest(test);
                }
            }
            else
                this.OutputLine(Test.LocalizedString("SkippingALROVIKTests"));

            this.OutputLine(Test.LocalizedString("CompletedExternalTestHeader"));
        }

        private void ExternalNetworkTestsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Clearing Busy here lets the next Run call start; the handlers are removed so each
            // run keeps exactly its own pair attached.
            Busy = false;
            worker.DoWork -= new DoWorkEventHandler(this.DoRunExternalNetworkTests);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.ExternalNetworkTestsCompleted);
        }

        private static void NtpTest(string address, ref Test test)
        {
            // First byte of the 48-byte NTP request: leap indicator 0, version 3, mode 3 (client),
            // giving 27 (0x1B); the other 47 bytes stay zero.
            const byte leapVersionMode = (0 << 6) + (3 << 3) + (3 << 0);
            var data = new byte[48];
            data[0] = leapVersionMode;

            Socket socket = null;
            try
            {
                // A failed name lookup throws, and the catch below records it as a failed test.
                var endPoints = Dns.GetHostAddresses(address);
                // the socket is IPv4
                var endPoint = new IPEndPoint(Array.Find(endPoints, a => a.AddressFamily == AddressFamily.InterNetwork) ?? endPoints[0], 123);

                socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                socket.Connect(endPoint);
                // Receive blocks for at most 3000 ms; a timeout throws a SocketException, which is
                // reported as a failure.
                socket.ReceiveTimeout = 3000;

                socket.Send(data);
                // The reply overwrites the request buffer, so afterwards bytes 40 to 47 hold the
                // server's transmit timestamp.
                socket.Receive(data);
                test.Result = Test.LocalizedString("Passed");
                test.Passed = true;
            }
            catch (Exception ex)
            {
                test.Result = Test.LocalizedString("Failed");
                test.Info = ex.Message;
                // Returning skips the time decoding; the finally block still closes the socket.
                return;
            }
            finally
            {
                if (socket != null)
                {
                    socket.Close();
                }
            }

            // The transmit timestamp holds seconds since 1900 at offset 40 and a 1/2^32 fraction
            // at offset 44, both big-endian; BitConverter reads machine order, so the swap gives
            // the true values on a little-endian machine.
            ulong intPart = BitConverter.ToUInt32(data, 40);
            ulong fracPart = BitConverter.ToUInt32(data, 44);
            intPart = SwapEndianness(intPart);
            fracPart = SwapEndianness(fracPart);

            // Seconds become milliseconds, and the fraction is scaled by 1000/2^32; e.g. a
            // fraction of 0x80000000 adds 500 ms.
            var milliseconds = (intPart * 1000) + ((fracPart * 1000) / 0x100000000L);
            var networkDateTime = (new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).AddMilliseconds((long)milliseconds);
            // Passed is already set; Info now shows the server's time, converted to local time in
            // general format.
            test.Info = Test.LocalizedString("TimeLabel") + " " + networkDateTime.ToLocalTime().ToString("G");
        }

        private void DoRunLocalNetworkTests(object sender, DoWorkEventArgs e)
        {
            this.OutputLine(Test.LocalizedString("LocalTestHeader"));
            Test test = new Test("PingTest");
            StartTest(test);
            PingTest(this.LocalNetworkUnitAddress, ref test);
            CompleteTest(test);

            // All three web checks on the unit run only if it answered the ping.
            if (test.Passed)  // Ping local unit succeeded
            {
                test = new Test("DWSTest");
                StartTest(test);
                // Only a completed download passes; an HTTP error status throws a WebException and
                // is recorded as a failure.
                TestWebResponse("http", this.LocalNetworkUnitAddress, 80, "", ref test);
                CompleteTest(test);
                
                test = new Test("LWSTest", " 8080");
                StartTest(test);
                TestWebResponse("http", this.LocalNetworkUnitAddress, 8080, "GetID", ref test);
                CompleteTest(test);
                
                test = new Test("LWSTest", " 8008");
                StartTest(test);
                TestWebResponse("http", this.LocalNetworkUnitAddress, 8008, "", ref test);
                CompleteTest(test);

            }
            else
                this.OutputLine(Test.LocalizedString("SkippingLocalTests"));

            this.OutputLine(Test.LocalizedString("CompletedLocalTestHeader"));
        }

        private void LocalNetworkTestsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Busy = false;
            worker.DoWork -= new DoWorkEventHandler(this.DoRunLocalNetworkTests);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.LocalNetworkTestsCompleted);
        }

        private void DoRunProxyServerTests(object sender, DoWorkEventArgs e)
        {
            this.OutputLine(Test.LocalizedString("ProxyServerTestHeader"));
            Test test = new Test("AccessTest");
            StartTest(test);
            // Clearing the cache first makes GetWebProxyTest repeat the full check and set a
            // result, instead of reusing the cached proxy and leaving the result empty.
            ResetWebProxy();
            GetWebProxyTest(ref test);
            CompleteTest(test);
            this.OutputLine(Test.LocalizedString("CompletedProxyServerTestHeader"));
        }

        private void ProxyServerTestsCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Busy = false;
            worker.DoWork -= new DoWorkEventHandler(this.DoRunProxyServerTests);
            worker.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.ProxyServerTestsCompleted);
        }

        /// <summary>
        /// Returns true when the name resolves; null, blank, or any lookup exception gives false.
        /// E.g. "localhost" resolves, so it is true.
        /// </summary>
        public static bool TestNetworkAddress(string address)
        {
            if (string.IsNullOrWhiteSpace(address))
            {
                return false;
            }
            else
            {
                try
                {
                    Dns.GetHostAddresses(address);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }

        private static void TestWebResponse(string scheme, string host, int port, string path, ref Test test)
        {
            WebClient webClient = new WebClient();
            // Bypassing the cache makes every check actually reach the server.
            webClient.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.BypassCache);

            UriBuilder urib = new UriBuilder(scheme, host, port, path);

            try
            {
                string reply = webClient.DownloadString(urib.Uri);
                Trace.WriteLine("Received response from " + urib.ToString());
                test.Result = Test.LocalizedString("Passed");
                test.Passed = true;
            }
            catch (WebException wex)
            {
                // Only WebException is caught here; exceptions of any other type pass out of this
                // method.
                test.Result = Test.LocalizedString("Failed");
                test.Info = GetWebExceptionInfoMsg(wex);
            }
        }

        private static void PingTest(string address, ref Test test)
        {
            // The address becomes ping.exe's whole argument string, so values that could read as
            // switches or split into several arguments fail without running ping.
            if (string.IsNullOrWhiteSpace(address) || address.StartsWith("-") || address.StartsWith("/")
                || address.IndexOfAny(new[] { ' ', '\t', '"' }) >= 0)
            {
                test.Result = Test.LocalizedString("Failed");
                return;
            }

            // Runs ping with its default options and blocks until it exits, returning everything
            // it wrote to standard output.
            var pingPayload = RunProc("ping.exe", address);

            
            // Split output into array of lines
            var pingResult = pingPayload.Split(new[] { Environment.NewLine, "\0" }, StringSplitOptions.RemoveEmptyEntries);

            // trials counts every "Reply" line; passes counts only the replies that carry echo
            // data or a time.
            int passes = 0;
            int trials = 0;
            string avgResult = string.Empty;
 
            foreach (string line in pingResult)
            {
                var lineTrim = line.Trim();
                if (lineTrim.StartsWith("Reply"))
                {
                    trials ++; //EXP: "Reply from 10.30.11.100: bytes=32 time=1ms TTL=128" 
                    // split after the address, whose IPv6 form has colons of its own ("Reply from ::1: time<1ms")
                    var lineElements = lineTrim.Split(new[] { ": " }, StringSplitOptions.RemoveEmptyEntries);
                    // Only replies carrying the 32-byte echo (IPv6 replies give only the time) count as
                    // passes; the first other reply (such as an unreachable message) is kept to explain
                    // a total failure.
                    if (lineElements.Length > 1 && (lineElements[1].TrimStart().StartsWith("bytes=32") || lineElements[1].TrimStart().StartsWith("time"))) // Replys will report 0ms to XXXms
                    {
                        passes++;
                    }
                    else if (string.IsNullOrEmpty(avgResult))
                    {
                        avgResult = lineElements[1].Trim();
                    }
                }
                // The summary line "Minimum = 1ms, Maximum = 3ms, Average = 2ms" splits on commas,
                // and its third part, "Average = 2ms", becomes Info.
                if (lineTrim.StartsWith("Minimum"))
                {
                    var lineElements = lineTrim.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (lineElements.Length > 2 && lineElements[2].TrimStart().StartsWith("Average"))
                    {
                        test.Info = lineElements[2].Trim();
                    }
                }
            }

            // With no reply lines at all, e.g. when the host cannot be found, the first output
            // line is the explanation.
            if (trials == 0)
            {
                test.Result = Test.LocalizedString("Failed");
                test.Info = pingResult[0];
            }
            else
            {
                // The pass and trial counts fill the localized format, e.g. 3 of 4; a single
                // successful reply is enough for the test to pass.
                test.Result = string.Format(Test.LocalizedString("PingResult"), passes, trials);
                if (passes == 0)
                {
                    test.Info = avgResult;
                }
                else
                {
                    test.Passed = true;
                }
            }
        }

        private static string GetWebExceptionInfoMsg(WebException ex)
        {
            // ProtocolError means the server sent an HTTP error response, so it carries a status
            // code; e.g. a 404 gives "message: (404) NotFound".
            if (ex.Status == WebExceptionStatus.ProtocolError)
            {
                var errorResponse = (HttpWebResponse)ex.Response;
                return string.Format("{0}: ({1}) {2}", ex.Message ,(int)errorResponse.StatusCode, errorResponse.StatusCode);
            }

            return ex.Message;
        }

        private static string RunProc(string processName, string args)
        {
            var webPing = new Process();
            // Shell execution has to be off for standard output to be redirected.
            webPing.StartInfo.UseShellExecute = false;
            webPing.StartInfo.RedirectStandardOutput = true;
            webPing.StartInfo.CreateNoWindow = true;

            webPing.StartInfo.FileName = processName;
            webPing.StartInfo.Arguments = args;
            webPing.Start();

            // The output is read to the end before waiting, so the child never blocks on a full
            // output pipe.
            var pingOutput = webPing.StandardOutput.ReadToEnd();

            webPing.WaitForExit();

            return pingOutput;
        }

        static uint SwapEndianness(ulong x)
        {
            // Reverses the byte order of the low 32 bits, e.g. 0x11223344 becomes 0x44332211; the
            // upper bits are dropped.
            return (uint)(((x & 0x000000ff) << 24) +
                           ((x & 0x0000ff00) << 8) +
                           ((x & 0x00ff0000) >> 8) +
                           ((x & 0xff000000) >> 24));
        }

        public static void ResetWebProxy()
        {
            _baWebProxy = null;
            // until a proxy is built again, requests go as they did at the start
            WebRequest.DefaultWebProxy = _startWebProxy;
        }

        public static WebProxy GetWebProxyTest(ref Test test)
        {
            if (!Settings.Default.UseProxyServer)
            {
                // A disabled proxy counts as a pass and returns null before DefaultWebProxy is
                // touched.
                test.Result = "Proxy server is not enabled";
                test.Passed = true;
                return null;
            }

            // With a cached proxy the check is skipped: the test's fields stay unset, and the
            // cached proxy is simply installed again.
            if (_baWebProxy == null)
            {
                // Address and port from settings are joined into a single "host:port" string.
                _baWebProxy = new WebProxy(Settings.Default.ProxyServerAddress + ":" + Settings.Default.ProxyServerPort);
                _baWebProxy.BypassProxyOnLocal = true;

                bool proxyDemandsAuthentication = false;
                bool proxyAuthorized = false;

                WebClient webClient = new WebClient();
                // Retries the download until it succeeds, fails with something other than 407, or
                // sign-in is cancelled; after each 407 the user is asked for credentials again.
                while (true)
                {
                    webClient.Proxy = _baWebProxy;
                    try
                    {
                        string reply = webClient.DownloadString(BrightAuthorCompatibilityURL);
                        if (proxyDemandsAuthentication)
                        {
                            proxyAuthorized = true;
                        }
                    }
                    catch (WebException ex)
                    {
                        var errorResponse = (HttpWebResponse)ex.Response;
                        // Only 407 Proxy Authentication Required leads to sign-in; any other error
                        // ends the check and drops the proxy.
                        if (ex.Status == WebExceptionStatus.ProtocolError && errorResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                        {
                            // Credentials that were rejected are cleared before the user is asked
                            // again.
                            _baWebProxy.Credentials = null;
                            proxyDemandsAuthentication = true;
                        }
                        else
                        {
                            test.Result = "Error accessing proxy server";
                            test.Info = GetWebExceptionInfoMsg(ex);
                            _baWebProxy = null;
                            break;
                        }
                    }

                    if (proxyDemandsAuthentication)
                    {
                        if (proxyAuthorized)
                        {
                            test.Result = "Proxy authorization succeeded";
                            test.Passed = true;
                            break;
                        }
                        else
                        {
                            // Invoke shows the dialog on the UI thread and blocks the worker until
                            // it closes, so the retry uses the credentials just entered.
                            System.Windows.Application.Current.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ProxySignin));
                            // ProxySignin sets the cached proxy to null when the dialog is
                            // cancelled.
                            if (_baWebProxy == null)
                            {
                                test.Result = "Proxy Sign In was cancelled";
                                break;
                            }
                        }
                    }
                    else
                    {
                        test.Result = "Proxy server functioning - no authorization required";
                        test.Passed = true;
                        break;
                    }
                }
            }

            // After a failure or cancellation this is null, so later requests go out without a
            // proxy.
            WebRequest.DefaultWebProxy = _baWebProxy;
            return _baWebProxy;
        }

        public static void ProxySignin()
        {
            // There is no proxy to attach credentials to, so no dialog is shown.
            if (_baWebProxy == null)
            {
                return;
            }

            ProxySignin proxyCreds = new ProxySignin();

            proxyCreds.Owner = MainWindow.GetInstance();
            // User name and domain are pre-filled from settings; the password is never stored.
            proxyCreds.UserName = Settings.Default.ProxyServerUserName;
            proxyCreds.Domain = Settings.Default.ProxyServerDomain;

            if (proxyCreds.ShowDialog() == true)
            {
                _baWebProxy.Credentials = new NetworkCredential(proxyCreds.UserName, proxyCreds.Password, proxyCreds.Domain);
                Settings.Default.ProxyServerUserName = proxyCreds.UserName;
                Settings.Default.ProxyServerDomain = proxyCreds.Domain;
                // Only the user name and domain are saved to settings.
                Settings.Default.Save();
            }
            else
            {
                _baWebProxy = null;
            }
        }

        public static WebProxy GetWebProxy()
        {
            // The placeholder test's result is thrown away; callers get only the proxy, built or
            // reused and installed as the default.
            Test test = new Test("dummy");
            return GetWebProxyTest(ref test);
        }
    }
}
