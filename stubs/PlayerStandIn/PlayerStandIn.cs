// Stand-in for a player (a device) on the local network: the web server the program talks to on
// port 8080. It answers GetID, GetCurrentStatus, the snapshot requests, SpecifyCardSizeLimits and
// the local publish (PrepareForTransfer, UploadFile, UploadSyncSpec) from what the calls stored
// in its data folder: uploaded files in pool/, the last sync spec, the card limits, and the
// snapshots it takes of what it would show. Its address, port, identity and credentials are
// settings (command line: --address 127.0.0.1 --port 8080 --datafolder DIR --serialnumber ... --password ...,
// any property of Player); with --advertise true it announces itself by multicast DNS, so the
// program's Find Players finds it.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace PlayerStandIn
{
    public class Player
    {
        private HttpListener _listener;
        private Thread _thread;
        private readonly DateTime _started = DateTime.UtcNow;

        public string Address { get; set; } = "127.0.0.1";
        public int Port { get; set; } = 8080;
        public string DataFolder { get; set; } = Path.Combine(Path.GetTempPath(), "PlayerStandIn");
        public string SerialNumber { get; set; } = "SI0000000001";
        public string UnitName { get; set; } = "Stand-in player";
        public string UnitNamingMethod { get; set; } = "unitNameOnly";
        public string UnitDescription { get; set; } = string.Empty;
        public string Model { get; set; } = "XT1144";
        public string Family { get; set; } = "Impala";
        public string FirmwareVersion { get; set; } = "8.0.69";
        public string FirmwareVersionNumber { get; set; } = string.Empty;
        public string AutorunVersion { get; set; } = "10.0.98";
        public string Functionality { get; set; } = "full";
        /// <summary>
        /// When set, every request but GetID must bring these (Basic authentication).
        /// </summary>
        public string UserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public bool SnapshotDisplayPortrait { get; set; }
        /// <summary>
        /// Announces the player by multicast DNS as a web service at Address, as players do.
        /// </summary>
        public bool Advertise { get; set; }

        private Makaretu.Dns.ServiceDiscovery _serviceDiscovery;

        public static void Main(string[] args)
        {
            Player player = new Player();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string name = args[i].TrimStart('-');
                var property = typeof(Player).GetProperties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                if (property == null)
                {
                    Console.Error.WriteLine("Unknown setting " + args[i]);
                    return;
                }
                property.SetValue(player, Convert.ChangeType(args[i + 1], property.PropertyType, CultureInfo.InvariantCulture));
            }
            player.Start();
            Console.WriteLine("Player stand-in on http://" + player.Address + ":" + player.Port + "/, data in " + player.DataFolder + ". Enter ends it.");
            Console.ReadLine();
            player.Stop();
        }

        private string PoolFolder { get { return Path.Combine(DataFolder, "pool"); } }
        private string SnapshotFolder { get { return Path.Combine(DataFolder, "snapshots"); } }
        private string SyncSpecPath { get { return Path.Combine(DataFolder, "local-sync.xml"); } }
        private string LimitsPath { get { return Path.Combine(DataFolder, "card-limits.txt"); } }

        public void Start()
        {
            Directory.CreateDirectory(PoolFolder);
            Directory.CreateDirectory(SnapshotFolder);
            TakeSnapshot();

            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + Address + ":" + Port + "/");
            if (Password != string.Empty)
            {
                // Like a player, it tells who it is to anyone; everything else needs the password.
                _listener.AuthenticationSchemeSelectorDelegate = request =>
                    request.Url.AbsolutePath.Trim('/') == "GetID" ? AuthenticationSchemes.Anonymous : AuthenticationSchemes.Basic;
            }
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();

            if (Advertise)
            {
                StartAdvertising();
            }
        }

        public void Stop()
        {
            if (_serviceDiscovery != null)
            {
                _serviceDiscovery.Dispose();
            }
            _listener.Close();
        }

        private void StartAdvertising()
        {
            // The multicast package was built against an older, differently signed
            // System.Net.IPNetwork; the one shipped beside it is handed over instead.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                new System.Reflection.AssemblyName(args.Name).Name == "System.Net.IPNetwork"
                    ? System.Reflection.Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(Player).Assembly.Location), "System.Net.IPNetwork.dll"))
                    : null;

            Makaretu.Dns.ServiceProfile profile = new Makaretu.Dns.ServiceProfile("FenmeTec Web Service " + SerialNumber, "_http._tcp", (ushort)Port, new[] { IPAddress.Parse(Address) });
            profile.AddProperty("serialnumber", SerialNumber);
            profile.AddProperty("unitname", UnitName);
            profile.AddProperty("unitnamingmethod", UnitNamingMethod);
            profile.AddProperty("unitdescription", UnitDescription);
            profile.AddProperty("functionality", Functionality);
            _serviceDiscovery = new Makaretu.Dns.ServiceDiscovery();
            _serviceDiscovery.Advertise(profile);
            _serviceDiscovery.Mdns.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (Password != string.Empty && context.Request.Url.AbsolutePath.Trim('/') != "GetID")
            {
                HttpListenerBasicIdentity identity = context.User == null ? null : context.User.Identity as HttpListenerBasicIdentity;
                if (identity == null || identity.Name != UserName || identity.Password != Password)
                {
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"player\"");
                    Reply(context, 401, "text/plain", Encoding.UTF8.GetBytes("Access denied"));
                    return;
                }
            }

            NameValueCollection query = context.Request.QueryString;
            switch (context.Request.Url.AbsolutePath.Trim('/'))
            {
                case "GetID":
                    ReplyXml(context, GetID());
                    break;
                case "GetCurrentStatus":
                    ReplyXml(context, GetCurrentStatus());
                    break;
                case "GetSnapshot":
                    string path = Path.Combine(SnapshotFolder, Path.GetFileName(query["ID"] ?? string.Empty) + ".jpg");
                    if (File.Exists(path))
                    {
                        Reply(context, 200, "image/jpeg", File.ReadAllBytes(path));
                    }
                    else
                    {
                        Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("No such snapshot"));
                    }
                    break;
                case "GetSnapshotHistory":
                    string items = string.Join(",", Snapshots().Select(file => "{\"DateTime\":\"" + File.GetLastWriteTimeUtc(file).ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture) + "\",\"Id\":\"" + Path.GetFileNameWithoutExtension(file) + "\"}"));
                    ReplyJson(context, "{\"DisplayPortraitMode\":" + (SnapshotDisplayPortrait ? "true" : "false") + ",\"SnapshotItems\":[" + items + "]}");
                    break;
                case "GetSnapshotConfiguration":
                    ReplyJson(context, "{\"Enabled\":true,\"Interval\":5,\"MaxImages\":" + Snapshots().Count + ",\"Quality\":50,\"ResX\":640,\"ResY\":360}");
                    break;
                case "SpecifyCardSizeLimits":
                    File.WriteAllText(LimitsPath, context.Request.Url.Query);
                    Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
                    break;
                case "PrepareForTransfer":
                    ReplyXml(context, PrepareForTransfer(ReadForm(context.Request)));
                    break;
                case "UploadFile":
                    Dictionary<string, byte[]> upload = ReadForm(context.Request);
                    string destination = Encoding.UTF8.GetString(upload["Destination-Filename"]);
                    string target = Path.GetFullPath(Path.Combine(DataFolder, destination));
                    if (!target.StartsWith(Path.GetFullPath(PoolFolder) + Path.DirectorySeparatorChar))
                    {
                        Reply(context, 400, "text/plain", Encoding.UTF8.GetBytes("Destination outside the pool"));
                        return;
                    }
                    File.WriteAllBytes(target, upload["file"]);
                    Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
                    break;
                case "UploadSyncSpec":
                    File.WriteAllBytes(SyncSpecPath, ReadForm(context.Request)["file"]);
                    TakeSnapshot();
                    Reply(context, 200, "text/plain", Encoding.UTF8.GetBytes("OK"));
                    break;
                default:
                    Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("Unknown request"));
                    break;
            }
        }

        private string GetID()
        {
            return "<FenmeTecID><unitName>" + Escape(UnitName) + "</unitName><unitNamingMethod>" + Escape(UnitNamingMethod) +
                "</unitNamingMethod><unitDescription>" + Escape(UnitDescription) + "</unitDescription><serialNumber>" + Escape(SerialNumber) +
                "</serialNumber><functionality>" + Escape(Functionality) + "</functionality></FenmeTecID>";
        }

        private string GetCurrentStatus()
        {
            List<string> snapshots = Snapshots();
            TimeSpan uptime = DateTime.UtcNow - _started;
            var status = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("Unit Name", UnitName),
                new KeyValuePair<string, string>("Unit Naming Method", UnitNamingMethod),
                new KeyValuePair<string, string>("Unit Description", UnitDescription),
                new KeyValuePair<string, string>("Serial Number", SerialNumber),
                new KeyValuePair<string, string>("Model", Model),
                new KeyValuePair<string, string>("Firmware", FirmwareVersion),
                new KeyValuePair<string, string>("Autorun", AutorunVersion),
                new KeyValuePair<string, string>("Device Uptime", string.Format("{0} days {1} hours {2} minutes", uptime.Days, uptime.Hours, uptime.Minutes)),
                new KeyValuePair<string, string>("Active Presentation", ActivePresentation()),
                new KeyValuePair<string, string>("Functionality", Functionality),
                new KeyValuePair<string, string>("Snapshot ID", snapshots.Count > 0 ? Path.GetFileNameWithoutExtension(snapshots[0]) : string.Empty),
                new KeyValuePair<string, string>("Snapshot Display Portrait", SnapshotDisplayPortrait.ToString())
            };
            return "<FenmeTecStatus>" + string.Concat(status.Select(entry => "<status label=\"" + Escape(entry.Key) + "\">" + Escape(entry.Value) + "</status>")) + "</FenmeTecStatus>";
        }

        /// <summary>
        /// The name of the last sync spec uploaded, empty before any.
        /// </summary>
        private string ActivePresentation()
        {
            if (!File.Exists(SyncSpecPath))
            {
                return string.Empty;
            }
            XmlDocument doc = new XmlDocument { XmlResolver = null };
            doc.Load(SyncSpecPath);
            return doc.DocumentElement.GetAttribute("name");
        }

        /// <summary>
        /// Answers the list of offered files with those the pool does not hold yet.
        /// </summary>
        private string PrepareForTransfer(Dictionary<string, byte[]> form)
        {
            XmlDocument offered = new XmlDocument { XmlResolver = null };
            using (MemoryStream stream = new MemoryStream(form["file"]))
            {
                offered.Load(stream);
            }

            StringBuilder reply = new StringBuilder();
            reply.Append("<files Family=\"" + Escape(Family) + "\" Model=\"" + Escape(Model) + "\" FWVersion=\"" + Escape(FirmwareVersion) + "\"");
            if (FirmwareVersionNumber != string.Empty)
            {
                reply.Append(" FWVersionNumber=\"" + Escape(FirmwareVersionNumber) + "\"");
            }
            reply.Append(">");
            foreach (XmlElement file in offered.GetElementsByTagName("file"))
            {
                string poolName = Path.GetFileName(Text(file, "fullFileName"));
                string poolPath = Path.Combine(PoolFolder, poolName);
                long size;
                long.TryParse(Text(file, "fileSize"), out size);
                if (File.Exists(poolPath) && new FileInfo(poolPath).Length == size)
                {
                    continue;
                }
                reply.Append("<file><fileName>" + Escape(Text(file, "fileName")) + "</fileName><filePath>" + Escape(Text(file, "filePath")) +
                    "</filePath><hashValue>" + Escape(Text(file, "hashValue")) + "</hashValue><fileSize>" + size + "</fileSize></file>");
            }
            reply.Append("</files>");
            return reply.ToString();
        }

        private static string Text(XmlElement element, string name)
        {
            XmlNodeList nodes = element.GetElementsByTagName(name);
            return nodes.Count == 1 ? nodes[0].InnerText.Trim() : string.Empty;
        }

        /// <summary>
        /// Newest first.
        /// </summary>
        private List<string> Snapshots()
        {
            return Directory.GetFiles(SnapshotFolder, "*.jpg").OrderByDescending(File.GetLastWriteTimeUtc).ThenByDescending(file => file).ToList();
        }

        /// <summary>
        /// Draws what the player would show: its name, its presentation and the time.
        /// </summary>
        private void TakeSnapshot()
        {
            try
            {
                using (Bitmap bitmap = new Bitmap(640, 360))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (Font font = new Font(FontFamily.GenericSansSerif, 20))
                {
                    graphics.Clear(Color.Navy);
                    graphics.DrawString(UnitName + "\n" + ActivePresentation() + "\n" + DateTime.Now.ToString("G", CultureInfo.InvariantCulture), font, Brushes.White, 20, 20);
                    bitmap.Save(Path.Combine(SnapshotFolder, DateTime.UtcNow.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture) + ".jpg"), ImageFormat.Jpeg);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("No snapshot taken: " + e.Message);
            }
        }

        /// <summary>
        /// The fields and the file of a multipart/form-data body, by field name.
        /// </summary>
        private static Dictionary<string, byte[]> ReadForm(HttpListenerRequest request)
        {
            byte[] body;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                request.InputStream.CopyTo(memoryStream);
                body = memoryStream.ToArray();
            }

            string boundary = request.ContentType.Split(';').Select(part => part.Trim())
                .First(part => part.StartsWith("boundary=")).Substring("boundary=".Length).Trim('"');
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");

            Dictionary<string, byte[]> form = new Dictionary<string, byte[]>();
            int start = IndexOf(body, delimiter, 0);
            while (start >= 0)
            {
                int partStart = start + delimiter.Length + 2;
                int next = IndexOf(body, delimiter, partStart);
                if (next < 0)
                {
                    break;
                }
                int headersEnd = IndexOf(body, headerEnd, partStart);
                string headers = Encoding.UTF8.GetString(body, partStart, headersEnd - partStart);
                int contentStart = headersEnd + headerEnd.Length;
                int contentEnd = next - 2;
                byte[] content = new byte[Math.Max(0, contentEnd - contentStart)];
                Array.Copy(body, contentStart, content, 0, content.Length);

                int nameAt = headers.IndexOf("name=\"", StringComparison.Ordinal) + "name=\"".Length;
                form[headers.Substring(nameAt, headers.IndexOf('"', nameAt) - nameAt)] = content;
                start = next;
            }
            return form;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                {
                    j++;
                }
                if (j == pattern.Length)
                {
                    return i;
                }
            }
            return -1;
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        private static void ReplyXml(HttpListenerContext context, string xml)
        {
            Reply(context, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml));
        }

        private static void ReplyJson(HttpListenerContext context, string json)
        {
            Reply(context, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(json));
        }

        private static void Reply(HttpListenerContext context, int statusCode, string contentType, byte[] body)
        {
            context.Response.StatusCode = statusCode;
            context.Response.ContentType = contentType;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
