// Stand-in for the Twitter sign-in service (OAuth 1.0a), which is not rebuilt here: a plain HTTP
// server on 127.0.0.1 answering the three steps TwitterAuth and TwitterAuthentication take.
//   POST {base}request_token  (oauth_callback in the Authorization header): a fresh token and
//        secret, with the callback confirmed.
//   GET  {base}authorize?oauth_token=T: a page that sends the browser on to that token's callback
//        with the token and a fresh verifier.
//   POST {base}access_token  (oauth_token in the header, oauth_verifier in the body): an access
//        token and secret, only for a token and verifier it issued, once.
// Anything else is refused. Signatures are not checked. It reads requests off a TcpListener, as
// HttpListener under Mono refuses a POST without a body (the request token step sends none).
// Run `TwitterSignInStandIn.exe [port]` (8743 by default); the program's App.config setting
// TwitterOAuthBaseAddress points at {base}, http://127.0.0.1:8743/oauth/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace TwitterSignInStandIn
{
    public sealed class SignInService : IDisposable
    {
        const string Root = "/oauth/";
        readonly TcpListener _listener;
        // Request token -> its secret, callback and (once authorized) verifier.
        readonly Dictionary<string, string[]> _requests = new Dictionary<string, string[]>();

        public string BaseAddress { get; }

        public SignInService(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + Root;
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public static void Main(string[] args)
        {
            using (var service = new SignInService(args.Length > 0 ? int.Parse(args[0]) : 8743))
            {
                service.Start();
                Console.WriteLine("Twitter sign-in stand-in at " + service.BaseAddress + "; Enter stops it.");
                Console.ReadLine();
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Stop();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    using (client)
                    {
                        try
                        {
                            Handle(client.GetStream());
                        }
                        catch (Exception)
                        {
                            // the client went away
                        }
                    }
                });
            }
        }

        void Handle(NetworkStream stream)
        {
            // Request line, headers up to the blank line, then Content-Length characters of form data.
            var reader = new StreamReader(stream, Encoding.ASCII);
            string[] requestLine = reader.ReadLine().Split(' ');
            var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (string line = reader.ReadLine(); !string.IsNullOrEmpty(line); line = reader.ReadLine())
            {
                int colon = line.IndexOf(':');
                headers[line.Substring(0, colon)] = line.Substring(colon + 1).Trim();
            }
            string length;
            char[] body = new char[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
            for (int read = 0; read < body.Length; )
            {
                read += reader.Read(body, read, body.Length - read);
            }
            string method = requestLine[0];
            string[] target = requestLine[1].Split(new[] { '?' }, 2);
            string path = target[0];
            NameValueCollection query = HttpUtility.ParseQueryString(target.Length > 1 ? target[1] : "");
            var oauth = new Dictionary<string, string>();
            string authorization;
            headers.TryGetValue("Authorization", out authorization);
            foreach (Match m in Regex.Matches(authorization ?? "", "(\\w+)=\"([^\"]*)\""))
            {
                oauth[m.Groups[1].Value] = Uri.UnescapeDataString(m.Groups[2].Value);
            }

            string[] issued;
            lock (_requests)
            {
                if (path == Root + "request_token" && method == "POST" && oauth.ContainsKey("oauth_callback") && oauth.ContainsKey("oauth_consumer_key"))
                {
                    string token = NewValue();
                    _requests[token] = new[] { NewValue(), oauth["oauth_callback"], null };
                    Send(stream, "200 OK", "text/plain", "oauth_token=" + token + "&oauth_token_secret=" + _requests[token][0] + "&oauth_callback_confirmed=true");
                    return;
                }
                string requestToken = query["oauth_token"];
                if (path == Root + "authorize" && method == "GET" && requestToken != null && _requests.TryGetValue(requestToken, out issued) && issued[2] == null)
                {
                    issued[2] = NewValue();
                    string callback = issued[1] + (issued[1].Contains("?") ? "&" : "?") + "oauth_token=" + Uri.EscapeDataString(requestToken) + "&oauth_verifier=" + issued[2];
                    string link = HttpUtility.HtmlAttributeEncode(callback);
                    Send(stream, "200 OK", "text/html", "<html><head><meta http-equiv=\"refresh\" content=\"0;url=" + link + "\"></head><body>" +
                        HttpUtility.HtmlEncode(query["screen_name"] ?? "") + " authorized: <a href=\"" + link + "\">return to the application</a></body></html>");
                    return;
                }
                string verifier = path == Root + "access_token" && method == "POST" ? HttpUtility.ParseQueryString(new string(body))["oauth_verifier"] : null;
                if (verifier != null && oauth.TryGetValue("oauth_token", out requestToken) && _requests.TryGetValue(requestToken, out issued) && issued[2] == verifier)
                {
                    _requests.Remove(requestToken);
                    Send(stream, "200 OK", "text/plain", "oauth_token=" + NewValue() + "&oauth_token_secret=" + NewValue());
                    return;
                }
            }
            Send(stream, "401 Unauthorized", "text/plain", "Refused: " + method + " " + path);
        }

        static string NewValue()
        {
            byte[] bytes = new byte[16];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }

        static void Send(NetworkStream stream, string status, string contentType, string body)
        {
            byte[] data = Encoding.UTF8.GetBytes(body);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + contentType + "; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
