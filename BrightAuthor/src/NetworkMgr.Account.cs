using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
	/// <summary>
	/// The network account: signing in (with the proxy's own sign-in when a proxy asks for it), the
	/// credentials kept between runs, the web proxy the network calls go through, file downloads
	/// from the network and the helpers EditUnit and the publishers share.
	/// </summary>
	public partial class NetworkMgr
	{
		private static NetworkMgr _instance;
		private static BABNMCredentials _bnmBACredentials = new BABNMCredentials();
		private static NetworkCredential _proxyCredentials;
		private static WebProxy _baWebProxy;
		private readonly List<Content> _contentsToDownload = new List<Content>();

		/// <summary>
		/// Where credentials are kept between runs when the user asks to be remembered; the
		/// passwords are stored obfuscated.
		/// </summary>
		private static string CredentialsFilePath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "BrightAuthor", "BNMCredentials.xml"); }
		}

		/// <summary>
		/// Signs in once per run. Remembered credentials with automatic sign-in are tried without a
		/// prompt; otherwise, or when they are refused, the sign-in dialog asks until the service
		/// accepts or the user cancels.
		/// </summary>
		public bool SignInToBNM()
		{
			if (SignedInToBNM)
				return true;

			BABNMCredentials credentials = LoadBNMCredentials();
			bool prompt = !(UserPreferences.BNMAutoSignIn && credentials != null);

			while (true)
			{
				if (prompt)
				{
					BNMSignin signinDlg = new BNMSignin();
					signinDlg.Owner = _mainWindow;
					signinDlg.AccountName = (credentials == null) ? string.Empty : credentials.AccountName;
					signinDlg.UserName = (credentials == null) ? string.Empty : credentials.UserName;
					signinDlg.Password = (credentials == null) ? string.Empty : credentials.BNMPassword;
					signinDlg.RememberCredentials = UserPreferences.BNMRememberCredentials;
					signinDlg.AutoSignIn = UserPreferences.BNMAutoSignIn;

					if (signinDlg.ShowDialog() != true)
						return false;

					credentials = new BABNMCredentials
					{
						AccountName = signinDlg.AccountName,
						UserName = signinDlg.UserName,
						BNMPassword = signinDlg.Password,
						BSNAPIPassword = UnitSetupDlg.EncryptPassphrase(signinDlg.Password)
					};
					UserPreferences.BNMRememberCredentials = signinDlg.RememberCredentials;
					UserPreferences.BNMAutoSignIn = signinDlg.AutoSignIn;
				}

				BNMServices service = SignIn(credentials);
				if (service != null)
				{
					BNMService = service;
					_bnmBACredentials = credentials;
					SignedInToBNM = true;
					HTMLSiteDlg.OnALROVIKLoginLogout();
					UserALROVIKPermissions = ALROVIKPermissions.Setup;
					SaveBNMCredentials(UserPreferences.BNMRememberCredentials ? credentials : null);
					return true;
				}

				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SignInFailed"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
				prompt = true;
			}
		}

		/// <summary>
		/// Returns a service client once the service has accepted the credentials, or null. A proxy
		/// that asks for credentials gets them from the proxy sign-in dialog, and the call is tried
		/// again.
		/// </summary>
		private BNMServices SignIn(BABNMCredentials credentials)
		{
			while (true)
			{
				BNMServices service = new BNMServices();
				service.Proxy = GetBAWebProxy();
				try
				{
					service.GetAllGroups(credentials.BNMCredentials);
					return service;
				}
				catch (WebException e) when ((e.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
				{
					BAProxySignin proxySigninDlg = new BAProxySignin();
					proxySigninDlg.Owner = _mainWindow;
					proxySigninDlg.UserName = UserPreferences.BAProxyServerUserName;
					proxySigninDlg.Domain = UserPreferences.BAProxyServerDomain;
					proxySigninDlg.RememberCredentials = UserPreferences.BAProxyRememberUserName;
					if (proxySigninDlg.ShowDialog() != true)
						return null;

					_proxyCredentials = new NetworkCredential(proxySigninDlg.UserName, proxySigninDlg.Password, proxySigninDlg.Domain);
					UserPreferences.BAProxyRememberUserName = proxySigninDlg.RememberCredentials;
					UserPreferences.BAProxyServerUserName = proxySigninDlg.RememberCredentials ? proxySigninDlg.UserName : string.Empty;
					UserPreferences.BAProxyServerDomain = proxySigninDlg.RememberCredentials ? proxySigninDlg.Domain : string.Empty;
				}
				catch (Exception e)
				{
					Trace.WriteLine("Exception in SignIn");
					Trace.WriteLine(e.ToString());
					return null;
				}
			}
		}

		private static BABNMCredentials LoadBNMCredentials()
		{
			try
			{
				if (!UserPreferences.BNMRememberCredentials || !File.Exists(CredentialsFilePath))
					return null;

				using (FileStream stream = File.OpenRead(CredentialsFilePath))
				{
					BABNMCredentials credentials = (BABNMCredentials)new XmlSerializer(typeof(BABNMCredentials)).Deserialize(stream);
					credentials.BNMPassword = UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(credentials.BNMPassword ?? string.Empty);
					return credentials;
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in LoadBNMCredentials");
				Trace.WriteLine(e.ToString());
				return null;
			}
		}

		/// <summary>
		/// Keeps the credentials for the next run, or forgets them when given null.
		/// </summary>
		private static void SaveBNMCredentials(BABNMCredentials credentials)
		{
			try
			{
				if (credentials == null)
				{
					File.Delete(CredentialsFilePath);
					return;
				}

				Directory.CreateDirectory(Path.GetDirectoryName(CredentialsFilePath));
				BABNMCredentials stored = new BABNMCredentials
				{
					AccountName = credentials.AccountName,
					UserName = credentials.UserName,
					BNMPassword = UnitSetupDlg.EncryptPassphrase(credentials.BNMPassword),
					BSNAPIPassword = credentials.BSNAPIPassword
				};
				using (FileStream stream = File.Create(CredentialsFilePath))
				{
					new XmlSerializer(typeof(BABNMCredentials)).Serialize(stream, stored);
				}
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in SaveBNMCredentials");
				Trace.WriteLine(e.ToString());
			}
		}

		/// <summary>
		/// The proxy set in the preferences, with its bypass list and the proxy credentials once
		/// given, made the default proxy so that local players can be added to its bypass list; the
		/// system's proxy, with those credentials, when none is set.
		/// </summary>
		public static IWebProxy GetBAWebProxy()
		{
			if (!UserPreferences.UseBAProxyServer || string.IsNullOrEmpty(UserPreferences.BAProxyServerAddress))
			{
				if (_proxyCredentials != null && WebRequest.DefaultWebProxy != null)
					WebRequest.DefaultWebProxy.Credentials = _proxyCredentials;
				return WebRequest.DefaultWebProxy;
			}

			Uri address = new Uri(GetUriString(UserPreferences.BAProxyServerAddress, UserPreferences.BAProxyServerPort));
			if (_baWebProxy == null || _baWebProxy.Address != address)
			{
				string[] bypass = (UserPreferences.BypassProxyHosts ?? new List<string>()).Select(host => Regex.Escape(host)).ToArray();
				_baWebProxy = new WebProxy(address, true, bypass);
				WebRequest.DefaultWebProxy = _baWebProxy;
			}

			if (_proxyCredentials != null)
			{
				_baWebProxy.Credentials = _proxyCredentials;
			}
			return _baWebProxy;
		}

		/// <summary>
		/// Loads an XML document from the web through the program's proxy.
		/// </summary>
		public static void LoadXml(string url, XmlDocument xmlDocument)
		{
			using (WebClient webClient = new WebClient())
			{
				webClient.Proxy = GetBAWebProxy();
				using (MemoryStream stream = new MemoryStream(webClient.DownloadData(url)))
				{
					xmlDocument.Load(stream);
				}
			}
		}

		/// <summary>
		/// Compares two dotted firmware versions part by part as numbers ("6.10.2" is above
		/// "6.9.40"); a missing part counts as 0 and text after a part's digits is ignored. Returns
		/// less than, equal to or more than 0 as the first is lower, the same or higher.
		/// </summary>
		public static int CompareFirmwareVersions(string version1, string version2)
		{
			long[] parts1 = VersionParts(version1);
			long[] parts2 = VersionParts(version2);

			for (int i = 0; i < Math.Max(parts1.Length, parts2.Length); i++)
			{
				long part1 = (i < parts1.Length) ? parts1[i] : 0;
				long part2 = (i < parts2.Length) ? parts2[i] : 0;
				if (part1 != part2)
					return (part1 < part2) ? -1 : 1;
			}

			return 0;
		}

		/// <summary>
		/// Packs the first numberOfParts parts of a dotted version into one number, a byte each:
		/// "7.5.5" with 3 parts gives 0x070505. An empty version gives 0.
		/// </summary>
		private static long ParseVersion(string version, int numberOfParts)
		{
			long[] parts = VersionParts(version);
			long result = 0;

			for (int i = 0; i < numberOfParts; i++)
			{
				result = (result << 8) | Math.Min((i < parts.Length) ? parts[i] : 0, 0xFF);
			}

			return result;
		}

		private static long[] VersionParts(string version)
		{
			return (version ?? string.Empty).Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(part => new string(part.Trim().TakeWhile(char.IsDigit).ToArray()))
				.Select(digits => (digits.Length == 0) ? 0 : long.Parse(digits))
				.ToArray();
		}

		/// <summary>
		/// The length in minutes of a daily window from start to end, across midnight when the end
		/// comes first: 1380 (23:00) to 60 (01:00) lasts 120.
		/// </summary>
		private static void GetRange(int start, int end, out int duration)
		{
			duration = end - start;
			if (duration < 0)
			{
				duration += 1440;
			}
		}

		private static void AssignWiredParameters(EditUnitDlg editUnitDlg, bool useDHCP, string staticIPAddress, string subnetMask, string gateway,
			string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow)
		{
			editUnitDlg.UseDHCPWired = useDHCP;
			editUnitDlg.StaticIPAddressWired = staticIPAddress;
			editUnitDlg.SubnetMaskWired = subnetMask;
			editUnitDlg.GatewayWired = gateway;
			editUnitDlg.DNS1Wired = dns1;
			editUnitDlg.DNS2Wired = dns2;
			editUnitDlg.DNS3Wired = dns3;
			editUnitDlg.RateLimitModeOutsideWindowWired = rateLimitModeOutsideWindow;
			editUnitDlg.RateLimitRateOutsideWindowWired = rateLimitRateOutsideWindow;
			editUnitDlg.RateLimitModeInWindowWired = rateLimitModeInWindow;
			editUnitDlg.RateLimitRateInWindowWired = rateLimitRateInWindow;
		}

		private static void AssignWirelessParameters(EditUnitDlg editUnitDlg, bool useDHCP, string staticIPAddress, string subnetMask, string gateway,
			string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow)
		{
			editUnitDlg.UseDHCPWireless = useDHCP;
			editUnitDlg.StaticIPAddressWireless = staticIPAddress;
			editUnitDlg.SubnetMaskWireless = subnetMask;
			editUnitDlg.GatewayWireless = gateway;
			editUnitDlg.DNS1Wireless = dns1;
			editUnitDlg.DNS2Wireless = dns2;
			editUnitDlg.DNS3Wireless = dns3;
			editUnitDlg.RateLimitModeOutsideWindowWireless = rateLimitModeOutsideWindow;
			editUnitDlg.RateLimitRateOutsideWindowWireless = rateLimitRateOutsideWindow;
			editUnitDlg.RateLimitModeInWindowWireless = rateLimitModeInWindow;
			editUnitDlg.RateLimitRateInWindowWireless = rateLimitRateInWindow;
		}

		private static void AssignPrimaryNetworkingParameters(BAUnitInfo unitInfo, bool useDHCP, string staticIPAddress, string subnetMask, string gateway,
			string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow)
		{
			unitInfo.UseDHCP = useDHCP;
			unitInfo.StaticIPAddress = staticIPAddress;
			unitInfo.SubnetMask = subnetMask;
			unitInfo.Gateway = gateway;
			unitInfo.DNS1 = dns1;
			unitInfo.DNS2 = dns2;
			unitInfo.DNS3 = dns3;
			unitInfo.RateLimitModeOutsideWindow = rateLimitModeOutsideWindow;
			unitInfo.RateLimitRateOutsideWindow = rateLimitRateOutsideWindow;
			unitInfo.RateLimitModeInWindow = rateLimitModeInWindow;
			unitInfo.RateLimitRateInWindow = rateLimitRateInWindow;
		}

		private static void AssignSecondaryNetworkingParameters(BAUnitInfo unitInfo, bool useDHCP, string staticIPAddress, string subnetMask, string gateway,
			string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow, string rateLimitModeInWindow, int rateLimitRateInWindow)
		{
			unitInfo.UseDHCP_2 = useDHCP;
			unitInfo.StaticIPAddress_2 = staticIPAddress;
			unitInfo.SubnetMask_2 = subnetMask;
			unitInfo.Gateway_2 = gateway;
			unitInfo.DNS1_2 = dns1;
			unitInfo.DNS2_2 = dns2;
			unitInfo.DNS3_2 = dns3;
			unitInfo.RateLimitModeOutsideWindow_2 = rateLimitModeOutsideWindow;
			unitInfo.RateLimitRateOutsideWindow_2 = rateLimitRateOutsideWindow;
			unitInfo.RateLimitModeInWindow_2 = rateLimitModeInWindow;
			unitInfo.RateLimitRateInWindow_2 = rateLimitRateInWindow;
		}

		/// <summary>
		/// Downloads the queued content into a folder the user picks, then writes the BrightWall
		/// presentation there to use it.
		/// </summary>
		private void DownloadFilesFromALROVIK(string descriptionKey, VideoWallPresentation videoWallPresentation)
		{
			System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			folderBrowserDialog.SelectedPath = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Downloads);
			folderBrowserDialog.ShowNewFolderButton = true;
			folderBrowserDialog.Description = BrightAuthorUtils.GetLocalizedString(descriptionKey);
			if (folderBrowserDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;

			string folder = folderBrowserDialog.SelectedPath;
			BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Downloads, folder);

			using (WebClient webClient = new WebClient())
			{
				webClient.Proxy = GetBAWebProxy();
				// a file already in the folder is replaced only if the user says so (FileExistsDlg)
				bool? replaceAll = null;
				for (int i = 0; i < _contentsToDownload.Count; i++)
				{
					Content content = _contentsToDownload[i];
					string filePath = Path.Combine(folder, content.FileName);
					if (File.Exists(filePath))
					{
						bool replace = replaceAll ?? false;
						if (replaceAll == null)
						{
							DraveTec.FileExistsDlg dlg = new DraveTec.FileExistsDlg
							{
								Owner = _mainWindow, FileName = content.FileName,
								NetworkFileLength = content.FileLength / 1024, NetworkLastModifiedDate = content.LastModifiedDate ?? DateTime.Now,
								ExistingFileLength = new FileInfo(filePath).Length / 1024, ExistingFileLastModifiedDate = File.GetLastWriteTime(filePath),
								NumRemainingFiles = _contentsToDownload.Count - i - 1
							};
							if (dlg.ShowDialog() != true) return;
							replace = dlg.CopyAndReplace;
							if (dlg.SameActionForRemainingConflicts) replaceAll = replace;
						}
						if (!replace) continue;
					}
					webClient.DownloadFile(content.FilePath, filePath);
					if (content.LastModifiedDate.HasValue)
					{
						File.SetLastWriteTime(filePath, content.LastModifiedDate.Value);
					}
				}
			}

			foreach (VideoPlaylistItem videoPlaylistItem in videoWallPresentation.Screens.SelectMany(screen => screen.Items).OfType<VideoPlaylistItem>())
			{
				videoPlaylistItem.FilePath = Path.Combine(folder, videoPlaylistItem.FileName);
			}

			string presentationPath = Path.Combine(folder, videoWallPresentation.Name + ".bvw");
			if (!videoWallPresentation.WriteToXml(presentationPath))
			{
				throw new Exception("DownloadFilesFromALROVIK: failure writing " + presentationPath);
			}
		}

		/// <summary>
		/// Fills the network library list again from the service.
		/// </summary>
		private void GetRemoteFiles()
		{
			DisplayLibrary();
		}

		/// <summary>
		/// What DownloadThumbData hands to its response callback.
		/// </summary>
		private class RequestState
		{
			public BSNAPIContentData ContentData { get; set; }
			public HttpWebRequest WebRequest { get; set; }
		}
	}
}
