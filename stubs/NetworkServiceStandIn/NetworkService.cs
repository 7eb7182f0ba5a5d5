// Stand-in for the network service, a server that commands players and is not rebuilt here.
// A plain HTTP listener on 127.0.0.1 that answers the SOAP 1.1 envelopes the program's clients
// send: the WCF clients of MainService and ApplicationService (user "account/user" and password
// by HTTP Basic authentication) and the SOAP client BNMServices (credentials in each request).
// It answers sign-in, groups, presentations, walls, tagged and dynamic playlists, content, schedules
// and devices from what earlier calls stored; lists come back in pages (see Page). A live text
// feed's values are served as RSS at the address given to the feed (see SendFeed). The account's
// presentations (sync lists) and players come from earlier publishes and from the players, not from
// the program: they are given when the stand-in starts (AddPresentation, AddPlayer).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace NetworkServiceStandIn
{
    /// <summary>
    /// Keeps accounts, groups, devices, content, feeds, playlists and schedules as XML elements in
    /// memory, all guarded by one lock, and gives every stored entity an id from one counter shared
    /// across kinds. After Start, a background thread accepts requests and hands each to the thread
    /// pool until Dispose closes the listener. A GET is answered as a live text feed's RSS. A POST
    /// whose path names the SOAP service is checked against the credentials in its body, and any
    /// other POST against the Basic authorization header. The operation's name then picks a
    /// handler, either by name patterns such as Create…, Get…ById and Get…s, or by exact name, and
    /// the handler's value is wrapped into a SOAP response envelope; any exception is sent back as
    /// a SOAP fault.
    /// </summary>
    public class NetworkService : IDisposable
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Dto = "ALROVIK.WebServices.DTO.2022.06";
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";
        static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";

        readonly HttpListener _listener = new HttpListener();
        readonly Dictionary<string, string> _passwords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, List<XElement>> _store = new Dictionary<string, List<XElement>>();
        readonly Dictionary<int, List<XElement>> _schedules = new Dictionary<int, List<XElement>>();
        readonly object _lock = new object();
        int _nextId = 1;

        /// <summary>Largest page a list call gets; a page size of zero or less asks for this.</summary>
        public int MaxPageSize { get; set; } = 100;

        public string BaseAddress { get; }

        public NetworkService(int port)
        {
            BaseAddress = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseAddress);
        }

        /// <summary>
        /// Opens an account user; the clients sign in as account/user with this password. The
        /// account (the stand-in keeps one store) starts with one group, as every account has.
        /// </summary>
        public void AddAccount(string accountName, string userName, string password)
        {
            lock (_lock)
            {
                _passwords[accountName + "/" + userName] = password;
                GroupNamed("Default");
            }
        }

        /// <summary>A presentation (sync list) the account holds from an earlier publish.</summary>
        public void AddPresentation(string name)
        {
            lock (_lock)
            {
                Kind("Presentation").Add(new XElement(Dto + "Presentation", new XElement(Dto + "Id", _nextId++), new XElement(Dto + "Name", name),
                    new XElement(Dto + "LastModifiedDate", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc))));
            }
        }

        /// <summary>
        /// A player that reported itself to the account: its serial, name, model and family (as the
        /// data contract names them) and its group, added when the account has none of that name.
        /// It is kept as the device the MainService clients read and update, members in name order.
        /// </summary>
        public void AddPlayer(string serial, string name, string model, string family, string groupName)
        {
            lock (_lock)
            {
                XElement group = GroupNamed(groupName);
                Kind("Device").Add(new XElement(Dto + "Device", new XAttribute(XNamespace.Xmlns + "b", Arrays),
                    new XElement(Dto + "Family", family),
                    new XElement(Dto + "Id", _nextId++),
                    new XElement(Dto + "LogsSettings"),
                    new XElement(Dto + "Model", model),
                    new XElement(Dto + "Name", name),
                    new XElement(Dto + "NetworkSettings", new XElement(Dto + "ProxyBypass"), new XElement(Dto + "Wired")),
                    new XElement(Dto + "RemoteSnapshotSettings"),
                    new XElement(Dto + "ReportedGroup", group.Element(Dto + "Id"), group.Element(Dto + "Name")),
                    new XElement(Dto + "Serial", serial),
                    new XElement(Dto + "Tags"),
                    new XElement(Dto + "TargetGroup", group.Element(Dto + "Id"), group.Element(Dto + "Name"))));
            }
        }

        /// <summary>
        /// Stores a file the file upload stand-in received as library content and returns its id;
        /// a file replacing content (its id given) gives that content its hash, size and date.
        /// </summary>
        public int AddUploadedContent(int contentId, string fileName, string hash, long length)
        {
            lock (_lock)
            {
                XElement replaced = Find("Content", "Id", contentId.ToString());
                if (replaced == null)
                {
                    return AddContent(fileName, null, hash, length.ToString());
                }
                SetChild(replaced, "FileHash", hash);
                SetChild(replaced, "FileSize", length);
                SetChild(replaced, "LastModifiedDate", DateTime.UtcNow);
                SetChild(replaced, "FileLastModifiedDate", DateTime.UtcNow);
                return contentId;
            }
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        void Serve()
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
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        void Handle(HttpListenerContext context)
        {
            try
            {
                if (context.Request.HttpMethod == "GET")
                {
                    SendFeed(context);
                    return;
                }
                bool soapService = context.Request.Url.AbsolutePath.IndexOf("BNMServices", StringComparison.OrdinalIgnoreCase) >= 0;
                if (!soapService && !BasicSignedIn(context.Request))
                {
                    context.Response.StatusCode = 401;
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"network\"");
                    context.Response.Close();
                    return;
                }
                XDocument request;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request = XDocument.Parse(reader.ReadToEnd());
                }
                XElement operation = request.Root.Element(Soap + "Body").Elements().First();
                XElement credentials = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "bnmCredentials");
                if (soapService && credentials != null && !SignedIn(Value(credentials, "AccountName") + "/" + Value(credentials, "UserName"), Value(credentials, "Password")))
                {
                    Send(context, 500, Fault("The account name, user name or password is not right."));
                    return;
                }
                XElement reply;
                lock (_lock)
                {
                    reply = soapService ? AnswerSoapService(operation) : AnswerWcfService(operation);
                }
                Send(context, 200, reply);
            }
            catch (Exception ex)
            {
                try
                {
                    Send(context, 500, Fault(ex.Message));
                }
                catch (Exception)
                {
                }
            }
        }

        bool SignedIn(string user, string password)
        {
            lock (_lock)
            {
                string expected;
                return _passwords.TryGetValue(user, out expected) && expected == password;
            }
        }

        bool BasicSignedIn(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            int colon = pair.IndexOf(':');
            return colon > 0 && SignedIn(pair.Substring(0, colon), pair.Substring(colon + 1));
        }

        static void Send(HttpListenerContext context, int status, XElement bodyContent)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", bodyContent));
            byte[] bytes = new UTF8Encoding(false).GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static XElement Fault(string message)
        {
            return new XElement(Soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", message));
        }

        // ---- the WCF services (data contracts) ----

        XElement AnswerWcfService(XElement operation)
        {
            string name = operation.Name.LocalName;
            XNamespace ns = operation.Name.Namespace;
            var result = new XElement(ns + (name + "Result"), new XAttribute(XNamespace.Xmlns + "a", Dto), new XAttribute(XNamespace.Xmlns + "i", Xsi));
            object value = Answer(name, operation);
            var list = value as List<XElement>;
            if (value == null)
            {
                result.Add(new XAttribute(Xsi + "nil", "true"));
            }
            else if (value is XElement)
            {
                var entity = (XElement)value;
                result.Add(entity.Attributes().Where(a => a.IsNamespaceDeclaration && result.Attribute(a.Name) == null), entity.Elements());
            }
            else if (list != null)
            {
                result.Add(list.Select(e => new XElement(e)));
            }
            else if (value is IEnumerable<string>)
            {
                result.Add(new XAttribute(XNamespace.Xmlns + "b", Arrays), ((IEnumerable<string>)value).Select(s => new XElement(Arrays + "string", s)));
            }
            else
            {
                result.Add(Text(value));
            }
            return new XElement(ns + (name + "Response"), result);
        }

        object Answer(string name, XElement operation)
        {
            Match m;
            if ((m = Regex.Match(name, "^Create(\\w+)$")).Success)
            {
                XElement entity = Entity(m.Groups[1].Value, operation.Elements().First());
                SetChild(entity, "Id", _nextId++);
                Kind(m.Groups[1].Value).Add(entity);
                return entity;
            }
            if ((m = Regex.Match(name, "^Get(\\w+)ById$")).Success)
            {
                XElement found = Find(m.Groups[1].Value, "Id", Arg(operation, 0));
                return found == null || Arg(operation, 1) != "true" ? found : Loaded(found);
            }
            if ((m = Regex.Match(name, "^Get(\\w+)ByName$")).Success)
            {
                XElement found = Find(m.Groups[1].Value, "Name", Arg(operation, 0));
                return found == null || Arg(operation, 1) != "true" ? found : Loaded(found);
            }
            if ((m = Regex.Match(name, "^Check(\\w+)Name$")).Success)
            {
                return Find(m.Groups[1].Value, "Name", Arg(operation, 0)) != null;
            }
            if ((m = Regex.Match(name, "^Update(\\w+)$")).Success && Kinds.Contains(m.Groups[1].Value))
            {
                XElement entity = Entity(m.Groups[1].Value, operation.Elements().First());
                XElement stored = Find(m.Groups[1].Value, "Id", Value(entity, "Id"));
                if (stored == null)
                {
                    return false;
                }
                stored.ReplaceNodes(entity.Elements());
                return true;
            }
            if ((m = Regex.Match(name, "^Delete(\\w+?)s?$")).Success && Kinds.Contains(m.Groups[1].Value))
            {
                var ids = new HashSet<string>(Ints(operation.Elements().First()));
                return Kind(m.Groups[1].Value).RemoveAll(e => ids.Contains(Value(e, "Id"))) > 0;
            }
            if ((m = Regex.Match(name, "^GetSpecified(\\w+?)s?$")).Success)
            {
                var ids = Ints(operation.Elements().First()).ToList();
                return Kind(m.Groups[1].Value).Where(e => ids.Contains(Value(e, "Id"))).Select(e => Item(m.Groups[1].Value, e)).ToList();
            }
            switch (name)
            {
                case "OverwriteSchedule":
                    _schedules[int.Parse(Arg(operation, 0))] = operation.Elements().ElementAt(1).Elements().Select(e => new XElement(e)).ToList();
                    return true;
                case "GetGroupSchedule":
                    List<XElement> schedule;
                    _schedules.TryGetValue(int.Parse(Arg(operation, 0)), out schedule);
                    return Page(schedule ?? new List<XElement>(), operation);
                case "ReassignBrightWalls":
                    foreach (string id in Ints(operation.Elements().First()))
                    {
                        XElement wall = Find("BrightWall", "Id", id);
                        if (wall != null)
                        {
                            SetChild(wall, "BrightWallGroupId", Arg(operation, 1));
                        }
                    }
                    return true;
                case "ApproveTaggedPlaylists":
                    foreach (string id in Ints(operation.Elements().First()))
                    {
                        XElement playlist = Find("TaggedPlaylist", "Id", id);
                        if (playlist != null)
                        {
                            SetChild(playlist, "WaitingForApprove", false);
                        }
                    }
                    return true;
                case "OverwriteContentTags":
                case "OverwriteDeviceTags":
                    string kind = name == "OverwriteContentTags" ? "Content" : "Device";
                    foreach (string id in Ints(operation.Elements().First()))
                    {
                        XElement tagged = Find(kind, "Id", id);
                        if (tagged != null)
                        {
                            tagged.Element(Dto + "Tags").ReplaceNodes(operation.Elements().ElementAt(1).Elements());
                            // A key sent without a type is kept as a string tag ("string:<name>").
                            foreach (XElement key in tagged.Element(Dto + "Tags").Elements().Elements(Arrays + "Key").Where(k => !k.Value.Contains(":")))
                            {
                                key.Value = "string:" + key.Value;
                            }
                        }
                    }
                    return true;
                case "FindTagNames":
                    // "[Content].*" asks for the content's tag names, "[Device].*" for the devices'.
                    string pattern = Arg(operation, 0) ?? "";
                    IEnumerable<XElement> owners = pattern.StartsWith("[Content]") ? Kind("Content") : pattern.StartsWith("[Device]") ? Kind("Device") : Kind("Content").Concat(Kind("Device"));
                    return owners.SelectMany(e => e.Elements(Dto + "Tags").Elements().Elements(Arrays + "Key")).Select(k => k.Value).Distinct().ToList();
                case "GetContent":
                    var types = Regex.Match(Arg(operation, 0) ?? "", "\\[Type\\] IS IN \\(([^)]*)\\)");
                    var fileName = Regex.Match(Arg(operation, 0) ?? "", "^\\[FileName\\] IS '(.*)'$");
                    IEnumerable<XElement> content = Kind("Content");
                    if (fileName.Success)
                    {
                        content = content.Where(e => Value(e, "FileName") == fileName.Groups[1].Value.Replace("''", "'"));
                    }
                    var rules = Regex.Matches(Arg(operation, 0) ?? "", "<([^>]+)> IS '((?:[^']|'')*)'");
                    if (rules.Count > 0)
                    {
                        // A tagged playlist's rule: content whose tag of that name has the value, all rules or any.
                        Func<XElement, Match, bool> holds = (e, r) => e.Elements(Dto + "Tags").Elements().Any(t => t.Element(Arrays + "Key").Value.EndsWith("<" + r.Groups[1].Value + ">") && t.Element(Arrays + "Value").Value == r.Groups[2].Value.Replace("''", "'"));
                        bool all = Arg(operation, 0).Contains(" AND ");
                        content = content.Where(e => all ? rules.Cast<Match>().All(r => holds(e, r)) : rules.Cast<Match>().Any(r => holds(e, r)));
                    }
                    if (types.Success)
                    {
                        var allowed = types.Groups[1].Value.Split(',').Select(t => t.Trim(' ', '\'')).ToList();
                        content = content.Where(e => allowed.Contains(Value(e, "Type")));
                    }
                    return Page(content.Select(e => Item("Content", e)).ToList(), operation);
            }
            if ((m = Regex.Match(name, "^Get(?:All)?(\\w+?)s$")).Success)
            {
                string kind = m.Groups[1].Value == "DeviceScreenShot" ? "DeviceScreenShot" : m.Groups[1].Value;
                IEnumerable<XElement> items = Kind(kind);
                XElement configuration = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "configurationId");
                if (configuration != null)
                {
                    items = items.Where(e => ConfigurationOf(e) == configuration.Value);
                }
                return Page(items.Select(e => InUse(Item(kind, e))).ToList(), operation);
            }
            throw new NotSupportedException("The stand-in does not answer " + name + ".");
        }

        /// <summary>
        /// One page of a list. The marker is where the page starts (none: the first item); a page
        /// size of zero or less, or above MaxPageSize, gives MaxPageSize items. IsTruncated tells
        /// that more items follow, and NextMarker then asks for them.
        /// </summary>
        XElement Page(List<XElement> items, XElement operation)
        {
            string marker = operation.Elements().Where(e => e.Name.LocalName == "marker").Select(e => e.Value).FirstOrDefault();
            int pageSize = operation.Elements().Where(e => e.Name.LocalName == "pageSize").Select(e => int.Parse(e.Value)).FirstOrDefault();
            int start = string.IsNullOrEmpty(marker) ? 0 : int.Parse(marker);
            int size = pageSize <= 0 || pageSize > MaxPageSize ? MaxPageSize : pageSize;
            bool truncated = start + size < items.Count;
            return new XElement("Page",
                new XElement(Dto + "FilterExpression", Arg(operation, "filter")),
                new XElement(Dto + "IsTruncated", Text(truncated)),
                new XElement(Dto + "Items", items.Skip(start).Take(size).Select(e => new XElement(e))),
                new XElement(Dto + "MatchingItemCount", items.Count),
                new XElement(Dto + "NextMarker", truncated ? (start + size).ToString() : null),
                new XElement(Dto + "PageSize", size),
                new XElement(Dto + "SortExpression", Arg(operation, "sort")),
                new XElement(Dto + "TotalItemCount", items.Count));
        }

        static readonly HashSet<string> Kinds = new HashSet<string> { "BrightWall", "BrightWallConfiguration", "BrightWallGroup", "BrightWallPresentation", "Content", "Device", "Group", "LiveMediaFeed", "TaggedPlaylist" };

        List<XElement> Kind(string kind)
        {
            List<XElement> list;
            if (!_store.TryGetValue(kind, out list))
            {
                _store[kind] = list = new List<XElement>();
            }
            return list;
        }

        XElement Find(string kind, string child, string value)
        {
            return Kind(kind).FirstOrDefault(e => string.Equals(Value(e, child), value, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A copy of a sent entity under its kind's name, its members in the contract's namespace.</summary>
        static XElement Entity(string kind, XElement sent)
        {
            return new XElement(Dto + kind, sent.Attributes().Where(a => a.IsNamespaceDeclaration), sent.Elements());
        }

        /// <summary>A stored entity as a list item; content is listed as a library item of type Content.</summary>
        static XElement Item(string kind, XElement entity)
        {
            if (kind != "Content")
            {
                return new XElement(entity);
            }
            return new XElement(Dto + "LibraryItem", new XAttribute(Xsi + "type", "a:Content"), entity.Elements());
        }

        /// <summary>
        /// A listed entity with what uses it, as the service tells: a BrightWall group's scheduled
        /// presentations and its walls' count, a configuration's groups and presentations.
        /// </summary>
        XElement InUse(XElement item)
        {
            string id = Value(item, "Id");
            if (item.Name == Dto + "BrightWallGroup")
            {
                List<XElement> schedule;
                _schedules.TryGetValue(int.Parse(id), out schedule);
                SetChild(item, "BrightWallsCount", Kind("BrightWall").Count(w => Value(w, "BrightWallGroupId") == id));
                SetList(item, "Presentations", (schedule ?? new List<XElement>()).Select(s => Info("BrightWallPresentationInfo", Value(s, "PresentationId"), Value(s, "PresentationName"))));
            }
            else if (item.Name == Dto + "BrightWallConfiguration")
            {
                SetList(item, "BrightWallGroups", Kind("BrightWallGroup").Where(g => ConfigurationOf(g) == id).Select(g => Info("BrightWallGroupInfo", Value(g, "Id"), Value(g, "Name"))));
                SetList(item, "BrightWallPresentations", Kind("BrightWallPresentation").Where(p => ConfigurationOf(p) == id).Select(p => Info("BrightWallPresentationInfo", Value(p, "Id"), Value(p, "Name"))));
            }
            return item;
        }

        static XElement Info(string name, string id, string text)
        {
            return new XElement(Dto + name, new XElement(Dto + "Id", id), new XElement(Dto + "Name", text));
        }

        static void SetList(XElement parent, string child, IEnumerable<XElement> items)
        {
            XElement list = parent.Element(Dto + child);
            if (list != null)
            {
                list.Attributes(Xsi + "nil").Remove();
                list.ReplaceNodes(items);
            }
        }

        /// <summary>
        /// An entity with the list its call asked to load: a BrightWall group's walls (those stored
        /// with its id), a wall's screens and a tagged playlist's content as stored (none when none
        /// were sent).
        /// </summary>
        XElement Loaded(XElement entity)
        {
            var copy = new XElement(entity);
            XElement walls = copy.Element(Dto + "BrightWalls");
            if (walls != null)
            {
                walls.ReplaceAll(Kind("BrightWall").Where(w => Value(w, "BrightWallGroupId") == Value(entity, "Id"))
                    .Select(w => new XElement(Dto + "BrightWallInfo", new XElement(Dto + "Id", Value(w, "Id")), new XElement(Dto + "Name", Value(w, "Name")))));
            }
            foreach (XElement list in copy.Elements(Dto + "Screens").Concat(copy.Elements(Dto + "Content")))
            {
                list.Attributes(Xsi + "nil").Remove();
            }
            return copy;
        }

        string ConfigurationOf(XElement entity)
        {
            XElement configuration = entity.Element(Dto + "Configuration");
            if (configuration != null)
            {
                return Value(configuration, "Id");
            }
            XElement group = Find("BrightWallGroup", "Id", Value(entity, "BrightWallGroupId"));
            return group == null ? null : ConfigurationOf(group);
        }

        // ---- the SOAP service BNMServices (XML serialization) ----

        XElement AnswerSoapService(XElement operation)
        {
            string name = operation.Name.LocalName;
            XNamespace ns = operation.Name.Namespace;
            object value;
            switch (name)
            {
                case "GetServerDateTime":
                    value = DateTime.Now;
                    break;
                case "AddGroup":
                    var group = new XElement(Dto + "Group", new XElement(Dto + "Id", _nextId++), new XElement(Dto + "Name", Arg(operation, "groupName")));
                    Kind("Group").Add(group);
                    value = int.Parse(Value(group, "Id"));
                    break;
                case "GetSyncLists":
                case "GetActiveSyncLists":
                    // The account's presentations; none expires here.
                    value = Kind("Presentation").Select(p => new XElement(ns + "SyncListInfo", new XElement(ns + "SyncListID", Value(p, "Id")), new XElement(ns + "SyncListName", Value(p, "Name")),
                        new XElement(ns + "SyncListUnpublished", false), new XElement(ns + "LastModifiedDate", Value(p, "LastModifiedDate")))).ToList();
                    break;
                case "GetDevices":
                    value = Kind("Device").Select(d => UnitInfo(ns, d)).ToList();
                    break;
                case "GetDeviceList":
                    value = Kind("Device").Where(d => TargetGroupId(d) == Arg(operation, "groupID")).Select(d => new XElement(ns + "Device",
                        new XElement(ns + "DeviceId", Value(d, "Id")), new XElement(ns + "UnitName", Value(d, "Name")), new XElement(ns + "TargetGroupId", TargetGroupId(d)),
                        new XElement(ns + "Label", Value(d, "Serial")), new XElement(ns + "FirmwareVersion", Value(d, "FirmwareVersion")), new XElement(ns + "Model", Value(d, "Model")), new XElement(ns + "Family", Value(d, "Family")))).ToList();
                    break;
                case "GetAllGroups":
                    // Each group with the settings and schedule it was last published with (none before).
                    value = Kind("Group").Select(e => new XElement(ns + "Group",
                        e.Elements().Where(m => !m.HasElements && m.Value.Length > 0).Select(m => new XElement(ns + m.Name.LocalName, m.Value)),
                        new XElement(ns + "ScheduledSyncLists", e.Elements(Dto + "ScheduledSyncLists").Elements().Select(l => new XElement(l))))).ToList();
                    break;
                case "UploadSchedule12":
                    // The group keeps each setting under its member's name (the argument's, capitalised),
                    // the uploaded schedule file as its ScheduleId, and answers that id.
                    XElement scheduled = Find("Group", "Id", Arg(operation, "groupID"));
                    if (scheduled == null)
                    {
                        throw new ArgumentException("There is no group " + Arg(operation, "groupID") + ".");
                    }
                    foreach (XElement argument in operation.Elements().Where(a => a.Name.LocalName != "bnmCredentials" && a.Name.LocalName != "groupID"))
                    {
                        string member = argument.Name.LocalName == "autoScheduleID" ? "ScheduleId" : char.ToUpperInvariant(argument.Name.LocalName[0]) + argument.Name.LocalName.Substring(1);
                        scheduled.Elements(Dto + member).Remove();
                        scheduled.Add(new XElement(Dto + member, argument.Nodes()));
                    }
                    value = int.Parse(Value(scheduled, "ScheduleId"));
                    break;
                case "DeleteGroupV2":
                    // The group's players move to the first group left, as the program tells the user.
                    value = Kind("Group").RemoveAll(e => Value(e, "Id") == Arg(operation, "groupID")) > 0;
                    XElement remaining = Kind("Group").FirstOrDefault();
                    foreach (XElement moved in Kind("Device").Where(d => remaining != null && TargetGroupId(d) == Arg(operation, "groupID")))
                    {
                        moved.Element(Dto + "TargetGroup").ReplaceNodes(remaining.Element(Dto + "Id"), remaining.Element(Dto + "Name"));
                    }
                    break;
                case "DeleteDevice":
                    value = Kind("Device").RemoveAll(e => Value(e, "Id") == Arg(operation, "deviceID")) > 0;
                    break;
                case "GetActiveGroupUnitStatus":
                    // Each group with the players it is their target group of.
                    value = Kind("Group").Select(e =>
                    {
                        var units = Kind("Device").Where(d => TargetGroupId(d) == Value(e, "Id")).Select(d => UnitInfo(ns, d)).ToList();
                        return new XElement(ns + "GroupInfo", new XElement(ns + "GroupID", Value(e, "Id")), new XElement(ns + "GroupName", Value(e, "Name")), new XElement(ns + "DeviceCount", units.Count), new XElement(ns + "UnitList", units));
                    }).ToList();
                    break;
                case "AddRemoteFile":
                    value = AddContent(Arg(operation, "fileName"), Arg(operation, "url"), Arg(operation, "sha1"), Arg(operation, "fileLength"));
                    break;
                case "DeleteFiles":
                    var ids = new HashSet<string>(Ints(operation.Elements().First(e => e.Name.LocalName == "contentIDs")));
                    Kind("Content").RemoveAll(e => ids.Contains(Value(e, "Id")));
                    value = null;
                    break;
                case "CreateLiveTextFeed":
                    int feedId = _nextId++;
                    var feed = new XElement(Dto + "LiveTextFeed", new XElement(Dto + "Id", feedId), new XElement(Dto + "Name", Arg(operation, "name")),
                        new XElement(Dto + "FilePath", BaseAddress + "LiveTextFeeds/" + feedId), new XElement(Dto + "FeedValues"));
                    Kind("LiveTextFeed").Add(feed);
                    SetFeedValues(feed, operation);
                    value = Soapy(ns, "LiveTextFeed", feed, "Id", "Name", "FilePath");
                    break;
                case "GetLiveTextFeeds":
                    value = Kind("LiveTextFeed").Select(e => { XElement f = Soapy(ns, "LiveTextFeed", e, "Id", "Name", "FilePath"); f.Add(new XElement(ns + "Presentations")); return f; }).ToList();
                    break;
                case "UpdateLiveTextFeed":
                    XElement stored = Find("LiveTextFeed", "Id", Arg(operation, "liveTextFeedID"));
                    if (stored != null)
                    {
                        SetChild(stored, "Name", Arg(operation, "name"));
                        SetFeedValues(stored, operation);
                    }
                    value = stored != null;
                    break;
                case "CloneLiveTextFeed":
                    // A copy, under a new id and address, of the feed at that address; none when no feed is there.
                    XElement source = Find("LiveTextFeed", "FilePath", Arg(operation, "feedUrl"));
                    value = null;
                    if (source != null)
                    {
                        int cloneId = _nextId++;
                        var clone = new XElement(source);
                        SetChild(clone, "Id", cloneId);
                        SetChild(clone, "FilePath", BaseAddress + "LiveTextFeeds/" + cloneId);
                        Kind("LiveTextFeed").Add(clone);
                        value = Soapy(ns, "LiveTextFeed", clone, "Id", "Name", "FilePath");
                    }
                    break;
                case "DeleteLiveTextFeed":
                    value = Kind("LiveTextFeed").RemoveAll(e => Value(e, "Id") == Arg(operation, "liveTextFeedID")) > 0;
                    break;
                case "CreateDynamicPlaylist3":
                    int playlistId = _nextId++;
                    var dynamicPlaylist = new XElement(Dto + "DynamicPlaylist", new XElement(Dto + "Id", playlistId), new XElement(Dto + "Name", Arg(operation, "name")), new XElement(Dto + "FilePath", BaseAddress + "DynamicPlaylists/" + playlistId), new XElement(Dto + "LastModifiedDate"), new XElement(Dto + "Contents"), new XElement(Dto + "SupportsAudio", Arg(operation, "supportsAudio")));
                    Kind("DynamicPlaylist").Add(dynamicPlaylist);
                    SetDynamicPlaylistContents(dynamicPlaylist, operation);
                    value = SoapyDynamicPlaylist(ns, dynamicPlaylist);
                    break;
                case "UpdateDynamicPlaylist":
                    XElement updated = Find("DynamicPlaylist", "Id", Arg(operation, "dynamicPlaylistID"));
                    if (updated != null)
                    {
                        SetChild(updated, "Name", Arg(operation, "name"));
                        SetDynamicPlaylistContents(updated, operation);
                    }
                    value = updated != null;
                    break;
                case "GetExistingDynamicPlaylist":
                    XElement existing = Find("DynamicPlaylist", "Name", Arg(operation, "name"));
                    value = existing == null ? null : SoapyDynamicPlaylist(ns, existing);
                    break;
                case "GetDynamicPlaylists":
                case "GetDynamicPlaylists2":
                    value = Kind("DynamicPlaylist").Select(e => SoapyDynamicPlaylist(ns, e)).ToList();
                    break;
                case "DeleteDynamicPlaylist":
                    string deletedId = Value(operation.Elements().First(e => e.Name.LocalName == "dynamicPlaylist"), "Id");
                    value = Kind("DynamicPlaylist").RemoveAll(e => Value(e, "Id") == deletedId) > 0;
                    break;
                case "GetUnitInfo":
                    XElement device = Find("Device", "Id", Arg(operation, "deviceID"));
                    value = device == null ? null : UnitInfo(ns, device);
                    break;
                default:
                    // Lists of what no call here stores (web pages, device errors...) are empty.
                    if (!name.StartsWith("Get") || !(name.EndsWith("s") || name.EndsWith("List")))
                    {
                        throw new NotSupportedException("The stand-in does not answer " + name + ".");
                    }
                    value = new List<XElement>();
                    break;
            }
            var response = new XElement(ns + (name + "Response"));
            var list = value as List<XElement>;
            if (list != null)
            {
                response.Add(new XElement(ns + (name + "Result"), list));
            }
            else if (value is XElement)
            {
                response.Add(new XElement(ns + (name + "Result"), ((XElement)value).Elements()));
            }
            else if (value != null)
            {
                response.Add(new XElement(ns + (name + "Result"), Text(value)));
            }
            return response;
        }

        /// <summary>Stores a content file as the library lists it and returns its id.</summary>
        int AddContent(string fileName, string path, string hash, string length)
        {
            int id = _nextId++;
            string extension = Path.GetExtension(fileName ?? "").ToLowerInvariant();
            string type = new[] { ".jpg", ".jpeg", ".png", ".bmp" }.Contains(extension) ? "Image"
                : new[] { ".mp4", ".mov", ".ts", ".mpg", ".vob", ".mkv" }.Contains(extension) ? "Video"
                : new[] { ".mp3", ".wav", ".aac" }.Contains(extension) ? "Audio" : "Other";
            string now = XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc);
            // Base (library item) members first, then the content's, each in name order as the
            // data contract reads them.
            Kind("Content").Add(new XElement(Dto + "Content",
                new XElement(Dto + "Id", id),
                new XElement(Dto + "LastModifiedDate", now),
                new XElement(Dto + "Name", fileName),
                new XElement(Dto + "Type", type),
                new XElement(Dto + "VirtualPath", "\\Shared\\Incoming\\"),
                new XElement(Dto + "DynamicPlaylists"),
                new XElement(Dto + "FileHash", hash),
                new XElement(Dto + "FileLastModifiedDate", now),
                new XElement(Dto + "FileName", fileName),
                new XElement(Dto + "FileSize", length ?? "0"),
                new XElement(Dto + "LiveMediaFeeds"),
                new XElement(Dto + "MediaType", type == "Other" ? "Other" : type),
                new XElement(Dto + "Permissions"),
                new XElement(Dto + "PhysicalPath", path),
                new XElement(Dto + "Presentations"),
                new XElement(Dto + "TaggedPlaylists"),
                new XElement(Dto + "Tags", new XAttribute(XNamespace.Xmlns + "b", Arrays)),
                new XElement(Dto + "UploadDate", now)));
            return id;
        }

        /// <summary>
        /// A player as BNMServices lists it, from its stored device as given at the start and
        /// changed by UpdateDevice; its target group's name is the group's of that id. It has not
        /// connected (the service's year 1000). The settings Edit Unit shows and writes back come
        /// from the device as the program maps them: periods and the snapshot interval in seconds,
        /// windows and the log upload time in minutes, the wireless interface first when enabled.
        /// </summary>
        XElement UnitInfo(XNamespace ns, XElement device)
        {
            XElement reported = device.Element(Dto + "ReportedGroup");
            XElement network = device.Element(Dto + "NetworkSettings"), logs = device.Element(Dto + "LogsSettings"), snapshots = device.Element(Dto + "RemoteSnapshotSettings"), dws = device.Element(Dto + "DiagnosticWebServerSettings");
            XElement wired = network.Element(Dto + "Wired"), wireless = network.Element(Dto + "Wireless");
            bool useWireless = Value(wireless, "Enabled") == "true";
            return new XElement(ns + "UnitInfo",
                new XElement(ns + "DeviceID", Value(device, "Id")),
                new XElement(ns + "UnitName", Value(device, "Name")),
                new XElement(ns + "Label", Value(device, "Serial")),
                new XElement(ns + "TargetGroupID", TargetGroupId(device)),
                new XElement(ns + "TargetGroupName", Find("Group", "Id", TargetGroupId(device))?.Element(Dto + "Name")?.Value),
                new XElement(ns + "ReportedGroupID", Value(reported, "Id")),
                new XElement(ns + "ReportedGroupName", Value(reported, "Name")),
                new XElement(ns + "LastConnectTime", "1000-01-01T00:00:00"),
                new XElement(ns + "TargetTimeZone", Value(device, "TargetTimeZone")),
                new XElement(ns + "UnitDescription", Value(device, "Description")),
                new XElement(ns + "UnitNamingMethod", Value(device, "ConcatUnitNameAndSerial") == "true" ? "appendUnitIDToUnitName" : "unitNameOnly"),
                new XElement(ns + "TimeBetweenNetConnects", PeriodSeconds(Value(device, "ContentCheckPeriod"))),
                Window(ns, device, "ContentDownloads", "ContentDownloadsRestricted", "ContentDownloadRange"),
                new XElement(ns + "TimeBetweenHeartbeats", PeriodSeconds(Value(device, "HealthReportingPeriod"))),
                Window(ns, device, "HealthReporting", "HeartbeatsRestricted", "HeartbeatsRange"),
                new XElement(ns + "UseWireless", useWireless),
                new XElement(ns + "SSID", Value(wireless, "SSID")),
                new XElement(ns + "Passphrase", Value(wireless, "Passphrase")),
                new XElement(ns + "TimeServer", Value(network, "TimeServer")),
                new XElement(ns + "FirmwareVersion", Value(device, "FirmwareVersion")),
                new XElement(ns + "Model", Value(device, "Model")),
                new XElement(ns + "Family", Value(device, "Family")),
                new[] { "Playback", "Event", "Diagnostic", "Variable", "State" }.Select(log => new XElement(ns + (log + "LoggingEnabled"), Value(logs, "Enable" + log + "Log") == "true")),
                new XElement(ns + "UploadLogFilesAtBoot", Value(logs, "UploadAtBoot") == "true"),
                new XElement(ns + "UploadLogFilesAtSpecificTime", !string.IsNullOrEmpty(Value(logs, "UploadTime"))),
                new XElement(ns + "UploadLogFilesTime", Minutes(Value(logs, "UploadTime"))),
                new XElement(ns + "DWSEnabled", Value(dws, "Enabled") == "true"),
                new XElement(ns + "DWSPassword", Value(dws, "Password")),
                Interface(ns, network, "Wired", useWireless ? wireless : wired, ""),
                Interface(ns, network, "Wireless", useWireless ? wired : wireless, "_2"),
                new XElement(ns + "RemoteSnapshotEnabled", Value(snapshots, "Enabled") == "true"),
                new XElement(ns + "RemoteSnapshotInterval", Minutes(Value(snapshots, "CaptureInterval")) * 60),
                new XElement(ns + "RemoteSnapshotCountLimit", Value(snapshots, "ScreenShotsCountLimit") ?? "0"),
                new XElement(ns + "RemoteSnapshotQuality", Value(snapshots, "ImageQuality") ?? "0"),
                new XElement(ns + "RemoteSnapshotDisplayPortrait", Value(snapshots, "ScreenOrientation") == "Portrait"));
        }

        /// <summary>
        /// A DeviceConnectionsPeriod in seconds, as BSNAPIInterface converts it; a device read
        /// without one has the contract's first, thirty seconds.
        /// </summary>
        static int PeriodSeconds(string period)
        {
            int index = Array.IndexOf(new[] { "ThirtySeconds", "OneMinute", "FiveMinutes", "FifteenMinutes", "ThirtyMinutes", "OneHour", "SixHours", "TwelveHours", "OneDay" }, period);
            return new[] { 30, 60, 300, 900, 1800, 3600, 21600, 43200, 86400 }[Math.Max(index, 0)];
        }

        /// <summary>A duration as the data contract sends it, in whole minutes; none (nil) is 0.</summary>
        static int Minutes(string duration)
        {
            return string.IsNullOrEmpty(duration) ? 0 : (int)XmlConvert.ToTimeSpan(duration).TotalMinutes;
        }

        /// <summary>A device's daily window (a start and end time, none when unrestricted) as a start and length in minutes.</summary>
        static IEnumerable<XElement> Window(XNamespace ns, XElement device, string times, string restricted, string range)
        {
            string start = Value(device, times + "StartTime");
            int length = Minutes(Value(device, times + "EndTime")) - Minutes(start);
            return new[] { new XElement(ns + restricted, !string.IsNullOrEmpty(start)), new XElement(ns + (range + "Start"), Minutes(start)), new XElement(ns + (range + "Length"), length < 0 ? length + 1440 : length) };
        }

        /// <summary>
        /// An interface's priority and the data it carries (kind Wired or Wireless), with the
        /// addressing and rate limits of the primary interface (suffix "") or the secondary ("_2").
        /// A rate limit of none is unlimited, of 0 the default, else the rate specified.
        /// </summary>
        static IEnumerable<XElement> Interface(XNamespace ns, XElement network, string kind, XElement addressing, string suffix)
        {
            yield return new XElement(ns + ("NetworkConnectionPriority" + kind), Value(network, kind + "ConnectionPriority") ?? "0");
            yield return new XElement(ns + ("UseDHCP" + suffix), Value(addressing, "UseDHCP") == "true");
            foreach (string[] member in new[] { new[] { "StaticIPAddress", "IpAddress" }, new[] { "SubnetMask", "SubnetMask" }, new[] { "Gateway", "DefaultGateway" }, new[] { "DNS1", "DNS1" }, new[] { "DNS2", "DNS2" }, new[] { "DNS3", "DNS3" } })
            {
                yield return new XElement(ns + (member[0] + suffix), Value(addressing, member[1]));
            }
            foreach (string window in new[] { "Outside", "In" })
            {
                string rate = Value(addressing, "RateLimit" + (window == "In" ? "Inside" : window) + "ContentDownloadWindow");
                yield return new XElement(ns + ("RateLimitMode" + window + "Window" + suffix), string.IsNullOrEmpty(rate) ? "unlimited" : rate == "0" ? "default" : "specified");
                yield return new XElement(ns + ("RateLimitRate" + window + "Window" + suffix), string.IsNullOrEmpty(rate) ? "0" : rate);
            }
            foreach (string[] member in new[] { new[] { "Content", "ContentDownloadEnabled" }, new[] { "TextFeeds", "TextFeedsDownloadEnabled" }, new[] { "Health", "HealthReportingEnabled" }, new[] { "MediaFeeds", "MediaFeedsDownloadEnabled" }, new[] { "LogUploads", "LogsUploadEnabled" } })
            {
                yield return new XElement(ns + (member[0] + "XfersEnabled" + kind), Value(network.Element(Dto + kind), member[1]) == "true");
            }
        }

        static string TargetGroupId(XElement device)
        {
            return Value(device.Element(Dto + "TargetGroup"), "Id");
        }

        /// <summary>The group of that name, added when there is none.</summary>
        XElement GroupNamed(string name)
        {
            XElement group = Find("Group", "Name", name);
            if (group == null)
            {
                group = new XElement(Dto + "Group", new XElement(Dto + "Id", _nextId++), new XElement(Dto + "Name", name));
                Kind("Group").Add(group);
            }
            return group;
        }

        /// <summary>A dynamic playlist takes the content sent with it; no presentation uses one here.</summary>
        static void SetDynamicPlaylistContents(XElement dynamicPlaylist, XElement operation)
        {
            XElement contents = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "contents");
            SetChild(dynamicPlaylist, "LastModifiedDate", DateTime.UtcNow);
            dynamicPlaylist.Element(Dto + "Contents").ReplaceNodes(contents == null ? null : contents.Elements().Select(c => new XElement(Dto + "DynamicPlaylistContent", c.Elements().Select(m => new XElement(Dto + m.Name.LocalName, m.Value)))));
        }

        /// <summary>A live text feed keeps the title/value pairs sent with it.</summary>
        static void SetFeedValues(XElement feed, XElement operation)
        {
            XElement values = operation.Elements().FirstOrDefault(e => e.Name.LocalName == "feedValues");
            feed.Element(Dto + "FeedValues").ReplaceNodes(values == null ? null : values.Elements().Select(p => new XElement(p)));
        }

        /// <summary>A live text feed read at its FilePath, as the RSS the players and DataFeed read.</summary>
        void SendFeed(HttpListenerContext context)
        {
            XElement feed;
            lock (_lock)
            {
                feed = Find("LiveTextFeed", "FilePath", BaseAddress.TrimEnd('/') + context.Request.Url.AbsolutePath);
            }
            if (feed == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }
            var rss = new XElement("rss", new XAttribute("version", "2.0"), new XElement("channel", new XElement("title", Value(feed, "Name")),
                feed.Element(Dto + "FeedValues").Elements().Select(p => new XElement("item", new XElement("title", Value(p, "Key")), new XElement("description", Value(p, "Value"))))));
            byte[] bytes = new UTF8Encoding(false).GetBytes(rss.ToString());
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        static XElement SoapyDynamicPlaylist(XNamespace ns, XElement entity)
        {
            return new XElement(ns + "DynamicPlaylist", new XElement(ns + "Id", Value(entity, "Id")), new XElement(ns + "Name", Value(entity, "Name")), new XElement(ns + "FilePath", Value(entity, "FilePath")), new XElement(ns + "LastModifiedDate", Value(entity, "LastModifiedDate")),
                new XElement(ns + "Contents", entity.Element(Dto + "Contents").Elements().Select(c => new XElement(ns + "DynamicPlaylistContent", c.Elements().Select(m => new XElement(ns + m.Name.LocalName, m.Value))))),
                new XElement(ns + "SyncListsUsingContent"), new XElement(ns + "SupportsAudio", Value(entity, "SupportsAudio")));
        }

        static XElement Soapy(XNamespace ns, string name, XElement entity, params string[] members)
        {
            return new XElement(ns + name, members.Select(m => new XElement(ns + m, Value(entity, m))));
        }

        // ---- helpers ----

        static string Value(XElement parent, string child)
        {
            XElement element = parent?.Elements().FirstOrDefault(e => e.Name.LocalName == child);
            return element == null ? null : element.Value;
        }

        static void SetChild(XElement parent, string child, object value)
        {
            XElement element = parent.Elements().FirstOrDefault(e => e.Name.LocalName == child);
            if (element != null)
            {
                element.Value = Text(value);
            }
        }

        static string Arg(XElement operation, int index)
        {
            XElement element = operation.Elements().ElementAtOrDefault(index);
            return element == null || element.Attribute(Xsi + "nil") != null ? null : element.Value;
        }

        static string Arg(XElement operation, string name)
        {
            return Value(operation, name);
        }

        static IEnumerable<string> Ints(XElement list)
        {
            return list.HasElements ? list.Elements().Select(e => e.Value) : new[] { list.Value };
        }

        static string Text(object value)
        {
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is DateTime)
            {
                return XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.RoundtripKind);
            }
            return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
