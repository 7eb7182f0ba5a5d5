using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace BrightAuthor
{
    /// <summary>
    /// Keeps the list of players on the local network: those found by the DNS-SD browse and those
    /// added by hand by address, each filled in from its own web server. Also keeps the
    /// credentials for players whose web server asks for them, and the default local web server
    /// credentials that unit setup writes.
    /// </summary>
    public static class LocalFenmeTecMgr
    {
        private const string SettingsFileName = "LocalFenmeTecs.json";

        private static readonly ObservableCollection<LocalFenmeTec> _contentLocalFenmeTecs = new ObservableCollection<LocalFenmeTec>();
        private static Dictionary<string, FenmeTecCredentials> _credentials = new Dictionary<string, FenmeTecCredentials>();
        private static List<AddedFenmeTec> _addedFenmeTecs = new List<AddedFenmeTec>();
        private static List<HiddenFenmeTec> _hiddenFenmeTecs = new List<HiddenFenmeTec>();
        private static Discovery _discovery;
        private static Window1 _mainWindow;
        private static bool _settingsRead;
        private static string _lwsUserName = string.Empty;
        private static string _lwsPassword = string.Empty;

        /// <summary>
        /// Written as they are kept: the passwords obfuscated as the program stores passphrases.
        /// </summary>
        private class LocalFenmeTecSettings
        {
            public string LWSUserName { get; set; }
            public string LWSPassword { get; set; }
            public Dictionary<string, FenmeTecCredentials> Credentials { get; set; }
            public List<AddedFenmeTec> AddedFenmeTecs { get; set; }
            public List<HiddenFenmeTec> HiddenFenmeTecs { get; set; }
        }

        public static ObservableCollection<LocalFenmeTec> ContentLocalFenmeTecs
        {
            get { return _contentLocalFenmeTecs; }
        }

        public static string LWSUserName
        {
            get { ReadSettings(); return _lwsUserName; }
            set { ReadSettings(); _lwsUserName = value ?? string.Empty; WriteSettings(); }
        }

        public static string LWSPassword
        {
            get { ReadSettings(); return _lwsPassword; }
            set { ReadSettings(); _lwsPassword = value ?? string.Empty; WriteSettings(); }
        }

        /// <summary>
        /// Drops the list and fills it again: the players added by hand are asked for their
        /// status, and, when discover is set, the local network is browsed for the others.
        /// </summary>
        public static void RebuildLocalFenmeTecList(Window1 mainWindow, bool discover)
        {
            _mainWindow = mainWindow;
            ReadSettings();
            _contentLocalFenmeTecs.Clear();

            foreach (AddedFenmeTec addedFenmeTec in _addedFenmeTecs)
            {
                LocalFenmeTec lbs = NewLocalFenmeTec(addedFenmeTec.IPAddress, LocalFenmeTecType.AddedUnit);
                _contentLocalFenmeTecs.Add(lbs);
                new LocalFenmeTecBackgroundWorker(true).ConnectAndGetDetailedStatus(lbs);
            }

            if (discover && Discovery.BonjourInstalled())
            {
                if (_discovery == null)
                {
                    _discovery = new Discovery();
                }
                _discovery.DiscoverUnits();
            }
        }

        /// <summary>
        /// Adds a player by its address, remembers it, and asks it for its status.
        /// </summary>
        public static LocalFenmeTec AddLocalFenmeTec(string ipAddress)
        {
            ReadSettings();
            if (!_addedFenmeTecs.Any(added => added.IPAddress == ipAddress))
            {
                _addedFenmeTecs.Add(new AddedFenmeTec { IPAddress = ipAddress });
                WriteSettings();
            }

            LocalFenmeTec lbs = _contentLocalFenmeTecs.FirstOrDefault(unit => unit.IPAddress == ipAddress);
            if (lbs == null)
            {
                lbs = NewLocalFenmeTec(ipAddress, LocalFenmeTecType.AddedUnit);
                _contentLocalFenmeTecs.Add(lbs);
            }
            new LocalFenmeTecBackgroundWorker(true).ConnectAndGetDetailedStatus(lbs);
            return lbs;
        }

        /// <summary>
        /// Takes a player off the list: its address is forgotten and its serial number hidden, so
        /// neither the added players nor later browses bring it back.
        /// </summary>
        public static void RemoveLocalFenmeTec(LocalFenmeTec lbs)
        {
            ReadSettings();
            _addedFenmeTecs.RemoveAll(added => added.IPAddress == lbs.IPAddress);
            if (!string.IsNullOrEmpty(lbs.Label))
            {
                _hiddenFenmeTecs.Add(new HiddenFenmeTec { SerialNumber = lbs.Label });
            }
            _contentLocalFenmeTecs.Remove(lbs);
            WriteSettings();
        }

        /// <summary>
        /// A player found by the browse, its address resolved: shown unless hidden, then asked
        /// for its status.
        /// </summary>
        public static void NewDiscoveredFenmeTec(LocalFenmeTec lbs)
        {
            if (_hiddenFenmeTecs.Any(hidden => hidden.SerialNumber == lbs.Label))
            {
                return;
            }

            LocalFenmeTec known = _contentLocalFenmeTecs.FirstOrDefault(unit => unit.IPAddress == lbs.IPAddress ||
                (lbs.Label != string.Empty && unit.Label == lbs.Label));
            if (known != null)
            {
                known.IPAddress = lbs.IPAddress;
                lbs = known;
            }
            else
            {
                _contentLocalFenmeTecs.Add(lbs);
            }

            new LocalFenmeTecBackgroundWorker(true).ConnectAndGetDetailedStatus(lbs);
        }

        /// <summary>
        /// A player's status has come back; one taken off the list meanwhile stays off. A player
        /// whose web server refused the stored credentials gets asked for new ones, which are kept
        /// and tried at once.
        /// </summary>
        public static void FenmeTecDetailsRetrieved(LocalFenmeTec lbs)
        {
            if (!_contentLocalFenmeTecs.Contains(lbs))
            {
                return;
            }

            if (lbs.AccessDenied && _mainWindow != null)
            {
                LocalFenmeTecCredentialsDlg dlg = new LocalFenmeTecCredentialsDlg(lbs.Label != string.Empty ? lbs.Label : lbs.IPAddress);
                dlg.Owner = _mainWindow;
                if (dlg.ShowDialog() == true)
                {
                    _credentials[CredentialsKey(lbs)] = new FenmeTecCredentials { UserName = dlg.UserName, Password = dlg.Password };
                    WriteSettings();
                    new LocalFenmeTecBackgroundWorker(true).ConnectAndGetDetailedStatus(lbs);
                }
            }
        }

        /// <summary>
        /// Gives the player the credentials kept for it, else the default local web server ones.
        /// </summary>
        public static void AssignLocalFenmeTecCredentials(LocalFenmeTec lbs)
        {
            ReadSettings();
            FenmeTecCredentials credentials;
            if (_credentials.TryGetValue(CredentialsKey(lbs), out credentials))
            {
                lbs.UserName = credentials.UserName;
                lbs.Password = credentials.Password;
            }
            else
            {
                lbs.UserName = _lwsUserName;
                lbs.Password = _lwsPassword;
            }
        }

        /// <summary>
        /// The snapshot image with the given id, or null when the player does not give it.
        /// </summary>
        public static byte[] GetRemoteSnapshot(LocalFenmeTec lbs, string snapshotId)
        {
            HTTPGet httpGet = NewRequest(lbs);
            byte[] imageData = httpGet.RequestToMemory(PlayerUrl(lbs, "GetSnapshot?ID=" + Uri.EscapeDataString(snapshotId)));
            return (httpGet.StatusCode == 200) ? imageData : null;
        }

        /// <summary>
        /// The player's snapshot settings and the list of the snapshots it holds.
        /// </summary>
        public static SnapshotData GetAllRemoteSnapshots(LocalFenmeTec lbs, out SnapshotConfig snapshotConfig)
        {
            snapshotConfig = JsonConvert.DeserializeObject<SnapshotConfig>(RequestText(lbs, "GetSnapshotConfiguration"));
            SnapshotData snapshotData = JsonConvert.DeserializeObject<SnapshotData>(RequestText(lbs, "GetSnapshotHistory"));
            if (snapshotData.SnapshotItems == null)
            {
                snapshotData.SnapshotItems = new List<SnapshotItem>();
            }
            return snapshotData;
        }

        private static string RequestText(LocalFenmeTec lbs, string request)
        {
            HTTPGet httpGet = NewRequest(lbs);
            httpGet.Request(PlayerUrl(lbs, request));
            if (httpGet.StatusCode != 200)
            {
                throw new IOException(request + " failed on " + lbs.IPAddress + ": " + httpGet.StatusCode + " " + httpGet.ErrorMessage);
            }
            return httpGet.ResponseBody;
        }

        private static HTTPGet NewRequest(LocalFenmeTec lbs)
        {
            HTTPGet httpGet = new HTTPGet();
            httpGet.Timeout = 10000;
            httpGet.SetUsernamePassword(lbs.UserName, lbs.Password);
            return httpGet;
        }

        private static string PlayerUrl(LocalFenmeTec lbs, string request)
        {
            return "http://" + lbs.IPAddress + ":8080/" + request;
        }

        private static string CredentialsKey(LocalFenmeTec lbs)
        {
            return (lbs.Label != null && lbs.Label != string.Empty) ? lbs.Label : lbs.IPAddress;
        }

        private static LocalFenmeTec NewLocalFenmeTec(string ipAddress, LocalFenmeTecType localFenmeTecType)
        {
            return new LocalFenmeTec
            {
                IPAddress = ipAddress,
                UnitName = ipAddress,
                UnitNamingMethod = "unitNameOnly",
                LocalFenmeTecType = localFenmeTecType
            };
        }

        private static string SettingsPath
        {
            get { return Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, SettingsFileName); }
        }

        private static string Protect(string password)
        {
            return UnitSetupDlg.EncryptPassphrase(password ?? string.Empty);
        }

        private static string Unprotect(string protectedPassword)
        {
            return UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(protectedPassword ?? string.Empty);
        }

        private static void ReadSettings()
        {
            if (_settingsRead)
            {
                return;
            }
            _settingsRead = true;

            try
            {
                if (!File.Exists(SettingsPath))
                {
                    return;
                }
                LocalFenmeTecSettings settings = JsonConvert.DeserializeObject<LocalFenmeTecSettings>(File.ReadAllText(SettingsPath));
                _lwsUserName = settings.LWSUserName ?? string.Empty;
                _lwsPassword = Unprotect(settings.LWSPassword);
                _credentials = settings.Credentials ?? new Dictionary<string, FenmeTecCredentials>();
                foreach (FenmeTecCredentials credentials in _credentials.Values)
                {
                    credentials.Password = Unprotect(credentials.Password);
                }
                _addedFenmeTecs = settings.AddedFenmeTecs ?? new List<AddedFenmeTec>();
                _hiddenFenmeTecs = settings.HiddenFenmeTecs ?? new List<HiddenFenmeTec>();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error reading " + SettingsFileName);
                Trace.WriteLine("Exception is: " + e.ToString());
            }
        }

        private static void WriteSettings()
        {
            try
            {
                LocalFenmeTecSettings settings = new LocalFenmeTecSettings
                {
                    LWSUserName = _lwsUserName,
                    LWSPassword = Protect(_lwsPassword),
                    Credentials = _credentials.ToDictionary(entry => entry.Key,
                        entry => new FenmeTecCredentials { UserName = entry.Value.UserName, Password = Protect(entry.Value.Password) }),
                    AddedFenmeTecs = _addedFenmeTecs,
                    HiddenFenmeTecs = _hiddenFenmeTecs
                };
                File.WriteAllText(SettingsPath, JsonConvert.SerializeObject(settings, Formatting.Indented));
            }
            catch (Exception e)
            {
                Trace.WriteLine("Error writing " + SettingsFileName);
                Trace.WriteLine("Exception is: " + e.ToString());
            }
        }
    }
}
