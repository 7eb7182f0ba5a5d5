/*
 * Finds units on the local network over Bonjour (DNS-SD), fills in their details and hands each
 * finished unit to LocalFenmeTecMgr. The static BonjourInstalled creates the shared event manager
 * that the constructor subscribes to, so it has to run before any Discovery is built.
 * DiscoverUnits clears the dictionary and browses for _http._tcp services. ServiceFound records
 * services whose name has the expected prefix and, once no more results are queued, starts
 * resolving one of them. ServiceResolved copies TXT record fields into the unit and starts an IPv4
 * address lookup; AddressFound stores the address, marks the unit resolved, publishes it and
 * starts the next unresolved one, with _du holding the unit the chain is working on.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Diagnostics;
using Bonjour;
using Microsoft.Win32;
using System.ServiceProcess;
using System.Text.RegularExpressions;

namespace BrightAuthor
{
    internal class Discovery
    {
        /// <summary>
        /// Result of the last BonjourInstalled call, read by BonjourIsInstalled and DiscoverUnits;
        /// it stays false until BonjourInstalled has run.
        /// </summary>
        private static bool _bonjourInstalled;
        private static DNSSDEventManager eventManager; // Created once for both BonjourInstalled and Discovery
        private DNSSDService service;   // Created once, just shared around
        private DNSSDService browser;   // Created once, just shared around
        /// <summary>
        /// A non-null value means a resolve is in progress, which ServiceFound checks before
        /// starting another one.
        /// </summary>
        private DNSSDService resolver;  // Created for each resolve
        private DNSSDService addrLookup; // Created for each address lookup

        /// <summary>
        /// Unit that the running resolve and address lookup fill in; it is set just before each
        /// Resolve call and read in ServiceResolved and AddressFound.
        /// </summary>
        private DiscoveredUnit _du;
        /// <summary>
        /// BrowseData compares by Name only, so the same service name reported on two interfaces
        /// shares one entry, and the later report replaces the unit stored under it.
        /// </summary>
        private Dictionary<BrowseData, DiscoveredUnit> _discoveredUnits;

        /// <summary>
        /// BonjourInstalled must have succeeded first: the browse and resolve answers come through
        /// its event manager.
        /// </summary>
        public Discovery()
        {
            _discoveredUnits = new Dictionary<BrowseData, DiscoveredUnit>();
            service = new DNSSDService();
            // The handlers are attached per instance to the one static manager, so every Discovery
            // instance created receives every event.
            eventManager.ServiceFound += ServiceFound;
            eventManager.ServiceLost += ServiceLost;
            eventManager.ServiceResolved += ServiceResolved;
            eventManager.AddressFound += AddressFound;
            eventManager.OperationFailed += OperationFailed;
        }

        /// <summary>
        /// Returns the cached flag without probing Bonjour again.
        /// </summary>
        public static bool BonjourIsInstalled()
        {
            return Discovery._bonjourInstalled;
        }
        /// <summary>
        /// The first successful call creates the shared event manager, and later calls reuse it and
        /// report true. The flag is reset first, so a failed creation leaves it false.
        /// </summary>
        public static bool BonjourInstalled()
        {
            Discovery._bonjourInstalled = false;

            if (eventManager == null)
            {
                try
                {
                    // If the DNS-SD event manager cannot be created, Bonjour is treated as not
                    // installed.
                    eventManager = new DNSSDEventManager();
                    Discovery._bonjourInstalled = true;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception in BonjourInstalled - indicate Bonjour not installed");
                    Trace.WriteLine("Exception is: " + ex.ToString());
                }
            }
            else
            {
                Discovery._bonjourInstalled = true;
            }

            return Discovery._bonjourInstalled;
        }

        /// <summary>
        /// Reads the installed Bonjour service executable's file version and accepts anything above
        /// 2.0.2: major above 2, or major 2 with minor above 0 or build above 2. For example 2.0.2
        /// gives false, while 2.0.3 and 2.1.0 give true. A missing service key gives false.
        /// </summary>
        public static bool BonjourSupported()
        {
            string fullPath = GetExecutablePathForService("Bonjour Service", RegistryView.Default);
            if (fullPath == null)
            {
                return false;
            }

            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(fullPath);
            
            return (fileVersionInfo.FileMajorPart > 2) || ((fileVersionInfo.FileMajorPart == 2) && ((fileVersionInfo.FileMinorPart > 0) || (fileVersionInfo.FileBuildPart > 2)));
        }

        /// <summary>
        /// Returns null when the service key is absent under HKLM. A quoted ImagePath is cut down
        /// to the text inside the first pair of quotes, so "\"C:\\Svc\\svc.exe\" -arg" becomes
        /// C:\Svc\svc.exe. An unquoted path is kept whole, and environment variables such as
        /// %SystemRoot% are then expanded.
        /// </summary>
        static string GetExecutablePathForService(string serviceName, Microsoft.Win32.RegistryView registryView)
        {
            string keyPath = "SYSTEM\\CurrentControlSet\\Services\\" + serviceName;
            RegistryKey baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView);
            RegistryKey key = baseKey.OpenSubKey(keyPath);
            if (key == null)
            {
                return null;
            }

            string path = key.GetValue("ImagePath").ToString();
            key.Close();

            if (path.StartsWith("\""))
            {
                path = Regex.Match(path, "\"([^\"]+)\"").Groups[1].Value;
            }

            path = Environment.ExpandEnvironmentVariables(path);
            return path;
        }

        /// <summary>
        /// Returns without browsing, and without any message, when Bonjour was not found or the
        /// user preference turns it off.
        /// </summary>
        public void DiscoverUnits()
        {
            if (_bonjourInstalled == false)
            {
                Trace.WriteLine("### Bonjour not installed - can't DiscoverUnits");
                return;
            }
            if (UserPreferences.EnableBonjour == false)
            {
                return;
            }

            Trace.WriteLine("### DiscoverUnits");
            // Units from an earlier browse are dropped, so every service has to be found and
            // resolved again.
            _discoveredUnits.Clear();
            // A resolve or look-up still running was for a dropped unit; it is stopped so the new
            // browse starts its own resolve chain.
            if (resolver != null)
            {
                resolver.Stop();
                resolver = null;
            }
            if (addrLookup != null)
            {
                addrLookup.Stop();
                addrLookup = null;
            }

            DNSSDFlags flags = 0;
            uint ifIndex = 0;       // 0 => all interfaces
            // All HTTP services are browsed, and ServiceFound keeps only those whose name has the
            // expected prefix.
            string regType = "_http._tcp";
            string domain = null;  // Will use default domain (e.g., .local)
            
            try
            {
                browser = service.Browse(flags, ifIndex, regType, domain, eventManager);
            }
            catch
            {
                // A failed browse is only reported to the user and is not retried.
                MessageBox.Show("Browse Failed", "Error");
            }
        }

        /// <summary>
        /// Starts a resolve for the given service and keeps its handle in resolver, with failures
        /// only traced. Unlike the resolve calls in ServiceFound and AddressFound, it does not
        /// point _du at the unit.
        /// </summary>
        void ResolveForAddress(BrowseData data)
        {
            try
            {
                resolver = service.Resolve(0, data.InterfaceIndex, data.Name, data.Type, data.Domain, eventManager);
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception in Discover::ResolveForAddress");
                Trace.WriteLine("Exception is: " + exception.ToString());
            }
        }

        /// <summary>
        /// Last step of the chain for one unit.
        /// </summary>
        public void AddressFound(DNSSDService sref, DNSSDFlags flags, uint ifIndex, string hostName, DNSSDAddressFamily addressFamily, string address, uint ttl)
        {
            // Ending the lookup clears addrLookup, which ServiceFound needs to see as null before
            // it starts a new resolve.
            if (addrLookup != null)
            {
                addrLookup.Stop();
                addrLookup = null;
            }
            LocalFenmeTec du = _du.LocalFenmeTec;
            du.IPAddress = address;
            // A resolved unit is no longer returned by GetServiceToResolve, which lets the chain
            // move on to the next unit.
            _du.Resolved = true;

            LocalFenmeTecMgr.NewDiscoveredFenmeTec(du);

            // If there are any unresolved services, use the next one
            BrowseData data = GetServiceToResolve();
            if (data != null)
            {
                try
                {
                    // _du has to point at the next unit before its resolve starts, because
                    // ServiceResolved writes into whatever _du holds.
                    _du = _discoveredUnits[data];
                    resolver = service.Resolve(0, data.InterfaceIndex, data.Name, data.Type, data.Domain, eventManager);
                }
                catch (Exception exception)
                {
                    Trace.WriteLine("Exception in Discover::AddressFound");
                    Trace.WriteLine("Exception is: " + exception.ToString());
                }
            }
        }

        /// <summary>
        /// The daemon sets the MoreComing flag while it still has results queued, so resolving is
        /// put off until a batch ends.
        /// </summary>
        public void ServiceFound(DNSSDService sref, DNSSDFlags flags, uint ifIndex, string serviceName, string regType, string domain)
        {
            BrowseData data = new BrowseData();
            data.InterfaceIndex = ifIndex;
            data.Name = serviceName;
            data.Type = regType;
            data.Domain = domain;

            Trace.WriteLine("Service found: data = " + data.ToString());
            bool moreComing = ((flags & DNSSDFlags.kDNSSDFlagsMoreComing) != 0);

            if (serviceName.StartsWith("FenmeTec Web Service"))
            {
                // All text fields start empty. ServiceResolved fills some of them from the TXT
                // record, and AddressFound fills IPAddress.
                DiscoveredUnit du = new DiscoveredUnit
                {
                    Resolved = false,
                    LocalFenmeTec = new LocalFenmeTec
                    {
                        IPAddress = string.Empty,
                        Label = string.Empty,
                        UnitName = string.Empty,
                        UnitNamingMethod = string.Empty,
                        UnitDescription = string.Empty,
                        FirmwareVersion = string.Empty,
                        AutorunVersion = string.Empty,
                        ActivePresentation = string.Empty,
                        DeviceUptime = string.Empty,
                        Model = string.Empty,
                        LocalFenmeTecType = LocalFenmeTecType.DiscoveredUnit,
                        Functionality = string.Empty,
                        IsConnected = false,
                        SnapshotId = string.Empty,
                        Thumbnail = null,
                        ThumbnailImageData = null
                    }
                };

                _discoveredUnits[data] = du;
            }

            // if there are more services, just wait to resolve. otherwise, if there are any unresolved services, use the next one
            if (!moreComing && resolver == null && addrLookup == null)
            {
                // This branch is skipped while a resolve or lookup is running; AddressFound then
                // picks up entries added in the meantime when it finishes.
                BrowseData unResolvedData = GetServiceToResolve();
                if (unResolvedData != null)
                {
                    try
                    {
                        _du = _discoveredUnits[unResolvedData];
                        resolver = service.Resolve(0, unResolvedData.InterfaceIndex, unResolvedData.Name, unResolvedData.Type, unResolvedData.Domain, eventManager);
                    }
                    catch (Exception exception)
                    {
                        Trace.WriteLine("Exception in Discover::ServiceFound");
                        Trace.WriteLine("Exception is: " + exception.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Entries stay in _discoveredUnits after a loss, and only DiscoverUnits clears them.
        /// </summary>
        public void ServiceLost(DNSSDService sref, DNSSDFlags flags, uint ifIndex, string serviceName, string regType, string domain)
        {
            BrowseData data = new BrowseData();
            data.InterfaceIndex = ifIndex;
            data.Name = serviceName;
            data.Type = regType;
            data.Domain = domain;
            // We ignore "ServiceLost" callbacks.  Why?
            // If we get a "Service Lost" indication, it may mean that the service deregistered,
            // but the host is still on the network with the service still available.
            // After a short delay you'll get a "Service Resolved" callback, giving you the service
            // information again (this is because the DNSServiceResolve function is implicitly
            // watching for further updates to the record, and reporting them as necessary.)
            // If we really want to respond to "Service Lost" events we would have to implement
            // a delay, using a timer so that if we get a "Service Resolved" callback within, say,
            // 60 seconds we cancel the timer, and if the timer does finally fire, that tells us
            // that the service really is gone
            // i.e. we get serivce found, then service lost, then 60 seconds later an event saying
            // the service is still there
        }

        /// <summary>
        /// Identity of a browsed service used as the dictionary key. Equals and GetHashCode both
        /// use only Name, so InterfaceIndex, Type and Domain play no part in lookups.
        /// </summary>
        public class BrowseData
        {
            public uint InterfaceIndex;
            public string Name;
            public string Type;
            public string Domain;

            public override string ToString()
            {
                return Name;
            }

            public override bool Equals(object other)
            {
                bool result = false;

                if (other != null)
                {
                    // BrowseData does not overload ==, so this is a reference comparison.
                    if (this == other)
                    {
                        result = true;
                    }
                    else if (other is BrowseData)
                    {
                        BrowseData otherData = (BrowseData)other;
                        result = (Name == otherData.Name);
                    }
                }
                return result;
            }

            public override int GetHashCode()
            {
                return Name.GetHashCode();
            }
        }

        /// <summary>
        /// Holds the arguments of one resolve callback, and ToString shows the full service name.
        /// </summary>
        public class ResolveData
        {
            public uint InterfaceIndex;
            public string FullName;
            public string HostName;
            public int Port;

            public TXTRecord TxtRecord;

            public override string ToString()
            {
                return FullName;
            }
        }

        /// <summary>
        /// Second step of the chain: copies TXT record fields into the current unit, then asks for
        /// the host's address.
        /// </summary>
        public void ServiceResolved(DNSSDService sref, DNSSDFlags flags, uint ifIndex, string fullName, string hostName, ushort port, TXTRecord txtRecord)
        {
            ResolveData data = new ResolveData();
            data.InterfaceIndex = ifIndex;
            data.FullName = fullName;
            data.HostName = hostName;
            data.Port = port;
            data.TxtRecord = txtRecord;

            // Stopping the resolve ends the watch on the record, so no more resolve callbacks
            // arrive for it, and clears resolver for the check in ServiceFound.
            if (resolver != null)
            {
                resolver.Stop();
                resolver = null;
            }

            LocalFenmeTec du = _du.LocalFenmeTec;

            if (data.TxtRecord != null)
            {
                // Each TXT value is decoded as ASCII, and a key with no value gives an empty
                // string. Empty keys are skipped. Keys are matched ignoring case, so "UnitName"
                // and "unitname" both set UnitName, and keys not listed leave the unit unchanged.
                for (uint i = 0; i < data.TxtRecord.GetCount(); i++)
                {
                    string key = data.TxtRecord.GetKeyAtIndex(i);

                    // assign directly for debugging
                    byte[] bytes = (byte[])data.TxtRecord.GetValueAtIndex(i);
                    if (key.Length > 0)
                    {
                        string value = "";
                        if (bytes != null)
                        {
                            value = System.Text.Encoding.ASCII.GetString(bytes, 0, bytes.Length);
                        }

                        switch (key.ToLower())
                        {
                            // The serial number is stored as the unit's label.
                            case "serialnumber":
                                du.Label = value;
                                break;
                            case "unitname":
                                du.UnitName = value;
                                break;
                            case "unitnamingmethod":
                                du.UnitNamingMethod = value;
                                break;
                            case "unitdescription":
                                du.UnitDescription = value;
                                break;
                            case "functionality":
                                du.Functionality = value;
                                break;
                        }
                    }
                }
            }

            // Only IPv4 addresses are requested, and the answer arrives through AddressFound.
            addrLookup = service.GetAddrInfo(0, data.InterfaceIndex, DNSSDAddressFamily.kDNSSDAddressFamily_IPv4, hostName, eventManager);
        }

        /// <summary>
        /// Shows the DNS-SD error code in a message box for any failed operation reported by the
        /// event manager.
        /// </summary>
        public void OperationFailed(DNSSDService sref, DNSSDError error)
        {
            MessageBox.Show("Operation failed: error code: " + error.ToString(), "Error");
        }

        /// <summary>
        /// Returns the first entry not yet marked resolved, in dictionary enumeration order, or
        /// null when the dictionary is empty or every unit is resolved.
        /// </summary>
        private BrowseData GetServiceToResolve()
        {
            foreach (KeyValuePair<BrowseData, DiscoveredUnit> entry in _discoveredUnits)
            {
                BrowseData browseData = entry.Key;
                bool resolved = entry.Value.Resolved;

                if (resolved == false)
                {
                    return browseData;
                }
            }

            return null;
        }
    }
}
