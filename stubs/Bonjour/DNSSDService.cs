// Stand-in for the DNS-SD service's COM objects (DNSSDService, DNSSDEventManager, TXTRecord): the
// browse, resolve and address look-ups are handed on to Makaretu.Dns.Multicast, which sends the
// multicast DNS queries itself, so no DNS-SD service needs to run. Answers are raised through the
// DNSSDEventManager on the thread that started the operation (its SynchronizationContext), as
// the COM events were.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Makaretu.Dns;

namespace Bonjour
{
	public delegate void _IDNSSDEvents_ServiceLostEventHandler(DNSSDService browser, DNSSDFlags flags, uint ifIndex, string serviceName, string regtype, string domain);

	/// <summary>
	/// A resolved service is reported once, after which the operation stops itself. Its interface
	/// index is the caller's own ifIndex echoed back, and its flags are always 0.
	/// </summary>
	public delegate void _IDNSSDEvents_ServiceResolvedEventHandler(DNSSDService service, DNSSDFlags flags, uint ifIndex, string fullname, string hostname, ushort port, TXTRecord record);

	public class DNSSDEventManager
	{
		public event _IDNSSDEvents_ServiceFoundEventHandler ServiceFound;
		public event _IDNSSDEvents_ServiceLostEventHandler ServiceLost;
		public event _IDNSSDEvents_ServiceResolvedEventHandler ServiceResolved;
		public event _IDNSSDEvents_AddressFoundEventHandler AddressFound;
		/// <summary>
		/// No code in this stub raises OperationFailed, so a failed or unanswered operation stays
		/// silent. The DNS-SD service reports errors through this event.
		/// </summary>
		public event _IDNSSDEvents_OperationFailedEventHandler OperationFailed;

		internal void RaiseServiceFound(DNSSDService browser, DNSSDFlags flags, uint ifIndex, string serviceName, string regtype, string domain)
		{
			ServiceFound?.Invoke(browser, flags, ifIndex, serviceName, regtype, domain);
		}

		internal void RaiseServiceLost(DNSSDService browser, DNSSDFlags flags, uint ifIndex, string serviceName, string regtype, string domain)
		{
			ServiceLost?.Invoke(browser, flags, ifIndex, serviceName, regtype, domain);
		}

		internal void RaiseServiceResolved(DNSSDService service, DNSSDFlags flags, uint ifIndex, string fullname, string hostname, ushort port, TXTRecord record)
		{
			ServiceResolved?.Invoke(service, flags, ifIndex, fullname, hostname, port, record);
		}

		internal void RaiseAddressFound(DNSSDService service, DNSSDFlags flags, uint ifIndex, string hostname, DNSSDAddressFamily addressFamily, string address, uint ttl)
		{
			AddressFound?.Invoke(service, flags, ifIndex, hostname, addressFamily, address, ttl);
		}

		internal void RaiseOperationFailed(DNSSDService service, DNSSDError error)
		{
			OperationFailed?.Invoke(service, error);
		}
	}

	/// <summary>
	/// The TXT record of a resolved service: "key=value" strings.
	/// </summary>
	public class TXTRecord
	{
		private readonly List<KeyValuePair<string, byte[]>> _entries = new List<KeyValuePair<string, byte[]>>();

		internal TXTRecord(IEnumerable<string> strings)
		{
			foreach (string entry in strings)
			{
				int equals = entry.IndexOf('=');
				string key = equals < 0 ? entry : entry.Substring(0, equals);
				// A string with no '=' is kept as a key whose value is null.
				byte[] value = equals < 0 ? null : Encoding.UTF8.GetBytes(entry.Substring(equals + 1));
				_entries.Add(new KeyValuePair<string, byte[]>(key, value));
			}
		}

		public uint GetCount()
		{
			return (uint)_entries.Count;
		}

		public string GetKeyAtIndex(uint index)
		{
			return _entries[(int)index].Key;
		}

		public object GetValueAtIndex(uint index)
		{
			return _entries[(int)index].Value;
		}
	}

	/// <summary>
	/// One DNS-SD operation (browse, resolve or address look-up), or, made with new, the service
	/// that starts them.
	/// </summary>
	public class DNSSDService
	{
		private static MulticastService _mdns;
		private static ServiceDiscovery _serviceDiscovery;
		private static readonly object _lock = new object();

		private SynchronizationContext _context;
		private DNSSDEventManager _eventManager;
		private Action _unsubscribe;

		static DNSSDService()
		{
			// The multicast package was built against an older, differently signed
			// System.Net.IPNetwork; the one shipped beside it is handed over instead.
			AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
			{
				if (new AssemblyName(args.Name).Name != "System.Net.IPNetwork")
				{
					return null;
				}
				string path = Path.Combine(Path.GetDirectoryName(typeof(DNSSDService).Assembly.Location), "System.Net.IPNetwork.dll");
				return File.Exists(path) ? Assembly.LoadFrom(path) : null;
			};
		}

		private static MulticastService Mdns
		{
			get
			{
				lock (_lock)
				{
					if (_mdns == null)
					{
						_mdns = new MulticastService();
						_serviceDiscovery = new ServiceDiscovery(_mdns);
						// Queries go out only once the network interfaces are found.
						ManualResetEvent interfacesFound = new ManualResetEvent(false);
						_mdns.NetworkInterfaceDiscovered += (sender, e) => interfacesFound.Set();
						_mdns.Start();
						// Each first use of the service can block for up to two seconds while the
						// network interfaces are found. This wait is in the stub only.
						interfacesFound.WaitOne(2000);
					}
					return _mdns;
				}
			}
		}

		private static string Domain(string domain)
		{
			return string.IsNullOrEmpty(domain) ? "local" : domain.TrimEnd('.');
		}

		private DNSSDService StartOperation(DNSSDEventManager eventManager)
		{
			return new DNSSDService { _context = SynchronizationContext.Current, _eventManager = eventManager };
		}

		private void Raise(Action<DNSSDEventManager> raise)
		{
			if (_context != null)
			{
				_context.Post(state => raise(_eventManager), null);
			}
			else
			{
				raise(_eventManager);
			}
		}

		/// <summary>
		/// The flags and ifIndex arguments are ignored. The query only looks in the .local domain,
		/// so browsing any other domain finds nothing here, whereas the DNS-SD service can also
		/// browse wide-area domains.
		/// </summary>
		public DNSSDService Browse(DNSSDFlags flags, uint ifIndex, string regtype, string domain, DNSSDEventManager eventManager)
		{
			DNSSDService browser = StartOperation(eventManager);
			DomainName serviceName = new DomainName(regtype.TrimEnd('.') + "." + Domain(domain));
			MulticastService mdns = Mdns;

			EventHandler<ServiceInstanceDiscoveryEventArgs> found = (sender, e) => browser.OnInstance(e.ServiceInstanceName, serviceName, false);
			EventHandler<ServiceInstanceShutdownEventArgs> lost = (sender, e) => browser.OnInstance(e.ServiceInstanceName, serviceName, true);
			_serviceDiscovery.ServiceInstanceDiscovered += found;
			_serviceDiscovery.ServiceInstanceShutdown += lost;
			browser._unsubscribe = () =>
			{
				_serviceDiscovery.ServiceInstanceDiscovered -= found;
				_serviceDiscovery.ServiceInstanceShutdown -= lost;
			};

			// The query adds the ".local" domain itself.
			_serviceDiscovery.QueryServiceInstances(regtype.TrimEnd('.'));
			return browser;
		}

		private void OnInstance(DomainName instanceName, DomainName serviceName, bool lost)
		{
			if (instanceName.Labels.Count <= serviceName.Labels.Count || !instanceName.Parent().Equals(serviceName))
			{
				return;
			}

			string name = instanceName.Labels[0];
			string regtype = string.Join(".", serviceName.Labels.Take(2)) + ".";
			string domain = string.Join(".", serviceName.Labels.Skip(2)) + ".";
			if (lost)
			{
				// Found and lost services are raised with flags 0 and interface index 0, where the
				// DNS-SD service reports the real values.
				Raise(m => m.RaiseServiceLost(this, 0, 0, name, regtype, domain));
			}
			else
			{
				Raise(m => m.RaiseServiceFound(this, 0, 0, name, regtype, domain));
			}
		}

		public DNSSDService Resolve(DNSSDFlags flags, uint ifIndex, string serviceName, string regtype, string domain, DNSSDEventManager eventManager)
		{
			DNSSDService resolver = StartOperation(eventManager);
			DomainName instanceName = DomainName.Join(new DomainName(new[] { serviceName }), new DomainName(regtype.TrimEnd('.') + "." + Domain(domain)));

			resolver.OnAnswer(Mdns, records =>
			{
				SRVRecord srv = records.OfType<SRVRecord>().FirstOrDefault(r => r.Name.Equals(instanceName));
				if (srv == null)
				{
					return false;
				}
				Makaretu.Dns.TXTRecord txt = records.OfType<Makaretu.Dns.TXTRecord>().FirstOrDefault(r => r.Name.Equals(instanceName));
				TXTRecord record = new TXTRecord(txt == null ? new List<string>() : txt.Strings);
				resolver.Raise(m => m.RaiseServiceResolved(resolver, 0, ifIndex, instanceName.ToString() + ".", srv.Target.ToString(), srv.Port, record));
				return true;
			});

			Message query = new Message();
			query.Questions.Add(new Question { Name = instanceName, Type = DnsType.SRV });
			query.Questions.Add(new Question { Name = instanceName, Type = DnsType.TXT });
			Mdns.SendQuery(query);
			return resolver;
		}

		public DNSSDService GetAddrInfo(DNSSDFlags flags, uint ifIndex, DNSSDAddressFamily addressFamily, string hostName, DNSSDEventManager eventManager)
		{
			DNSSDService lookup = StartOperation(eventManager);
			DomainName host = new DomainName(hostName.TrimEnd('.'));
			DnsType type = addressFamily == DNSSDAddressFamily.kDNSSDAddressFamily_IPv6 ? DnsType.AAAA : DnsType.A;

			lookup.OnAnswer(Mdns, records =>
			{
				// Only the first matching address is reported, and the look-up then stops, so a
				// host with several addresses yields just one here.
				AddressRecord address = records.OfType<AddressRecord>().FirstOrDefault(r => r.Name.Equals(host) && r.Type == type);
				if (address == null)
				{
					return false;
				}
				lookup.Raise(m => m.RaiseAddressFound(lookup, 0, ifIndex, hostName, addressFamily, address.Address.ToString(), (uint)address.TTL.TotalSeconds));
				return true;
			});

			Mdns.SendQuery(host, DnsClass.IN, type);
			return lookup;
		}

		/// <summary>
		/// Watches the answers until handle takes one; the operation then ends.
		/// </summary>
		private void OnAnswer(MulticastService mdns, Func<List<ResourceRecord>, bool> handle)
		{
			EventHandler<MessageEventArgs> answer = null;
			answer = (sender, e) =>
			{
				List<ResourceRecord> records = e.Message.Answers.Concat(e.Message.AdditionalRecords).ToList();
				if (_unsubscribe != null && handle(records))
				{
					Stop();
				}
			};
			mdns.AnswerReceived += answer;
			_unsubscribe = () => mdns.AnswerReceived -= answer;
		}

		public void Stop()
		{
			Action unsubscribe = Interlocked.Exchange(ref _unsubscribe, null);
			unsubscribe?.Invoke();
		}
	}
}
