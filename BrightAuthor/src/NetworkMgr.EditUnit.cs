/*
 * Lets the user edit one networked player's settings, then sends the result to the server and
 * saves it in the local unit record. EditUnit builds a group list, fetches the device record while
 * a wait dialog is shown, and copies the stored unit values into EditUnitDlg. If the user accepts
 * the dialog, the edited values are written into that same fetched device object, which is sent
 * back with BSNAPIInterface.UpdateDevice. The values are then copied into unitInfo and, for a
 * BrightWall device, into that device. Stored network values use a primary slot and a secondary
 * (_2) slot, and UseWireless maps them to wired or wireless both when loading and when saving. Any
 * exception along the way ends in a trace entry and one error message.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Threading;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Windows.Forms;
using System.Security.Cryptography.Xml;
using BrightAuthor.CalveTor;
using BrightAuthor.ALROVIKServices;
using DraveTec;

namespace BrightAuthor
{
public partial class NetworkMgr
{
    /// <summary>
    /// Shows the edit dialog for the unit described by unitInfo. baBrightWallDevice is null for an
    /// ordinary player; when set, it chooses the group source and the extra fields updated at the
    /// end. unitInfo is both input and output: when the dialog is accepted, it is overwritten with
    /// the edited values.
    /// </summary>
    public void EditUnit(BAUnitInfo unitInfo, BABrightWallDeviceScreen baBrightWallDevice)
    {
        // The whole method runs inside this try. A failure at any step, from the group fetch to a
        // bad number in the snapshot fields, lands in the catch at the end. Values already copied
        // into unitInfo before the failure stay there.
        try {
        // Id and name pairs offered as choices in the dialog. After the dialog closes, the same
        // list is searched by name to turn the chosen group back into an Id.
        ObservableCollection<EditGroup> groupNames = new ObservableCollection<EditGroup>();

        // With no BrightWall device, the choices are all groups from BNMService, fetched with the
        // stored credentials. Otherwise they are the BrightWall groups from BSNAPIInterface. Both
        // sources are copied into the same EditGroup shape.
        if (baBrightWallDevice == null) {
            foreach (ALROVIKServices.Group group in BNMService.GetAllGroups(BNMCredentials)) {
                EditGroup editGroup = new EditGroup();
                editGroup.Id = group.Id;
                editGroup.Name = group.Name;
                groupNames.Add(editGroup);
            }
        }
        else {
            foreach (CalveTor.BrightWallGroup group in BSNAPIInterface.GetAllBrightWallGroups()) {
                EditGroup editGroup = new EditGroup();
                editGroup.Id = group.Id;
                editGroup.Name = group.Name;
                groupNames.Add(editGroup);
            }
        }

        // The wait dialog is modeless and closes as soon as the device fetch returns or throws.
        PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
        pleaseWaitDlg.Owner = _mainWindow;
        pleaseWaitDlg.Show();

        // The device record fetched here is kept for the whole method. It seeds the proxy fields,
        // and it is later edited in place and sent back. Any field this method doesn't set is sent
        // back with the value read now.
        CalveTor.Device deviceInfo;
        try {
            deviceInfo = BSNAPIInterface.GetDevice(unitInfo.DeviceID);
        }
        finally {
            pleaseWaitDlg.Close();
        }

        bool supportEditingProxy = false;
        // A device with no Autorun is parsed as an empty version string. Proxy editing is offered
        // only when the parsed value is at least 0x070505.
        long autorunVersion = ParseVersion((deviceInfo.Autorun == null) ? string.Empty : deviceInfo.Autorun.Version, 3);
        if (autorunVersion >= 0x070505) {
            supportEditingProxy = true;
        }

        // The dialog receives the same group list that is searched after it closes.
        EditUnitDlg editUnitDlg = new EditUnitDlg(groupNames, true, baBrightWallDevice);
        editUnitDlg.Owner = _mainWindow;
        editUnitDlg.SupportEditingProxy = supportEditingProxy;

        editUnitDlg.UnitName = unitInfo.UnitName;
        editUnitDlg.UnitNamingMethod = unitInfo.UnitNamingMethod;
        editUnitDlg.Description = unitInfo.UnitDescription;
        editUnitDlg.TimeZone = unitInfo.TargetTimeZone;
        editUnitDlg.GroupName = unitInfo.TargetGroupName;

        editUnitDlg.TimeBetweenNetConnects = unitInfo.TimeBetweenNetConnects;
        editUnitDlg.ContentDownloadsRestricted = unitInfo.ContentDownloadsRestricted;
        editUnitDlg.ContentDownloadRangeStart = unitInfo.ContentDownloadRangeStart;
        // The end of the window is start plus length, wrapped past midnight. For example, a start
        // of 1380 (23:00) with a length of 120 gives 1500, which becomes 60 (01:00), and one
        // ending at midnight ends at 0, as in the unit setup.
        int mins = unitInfo.ContentDownloadRangeStart + unitInfo.ContentDownloadRangeLength;
        if (mins >= 1440) mins -= 1440;
        editUnitDlg.ContentDownloadRangeEnd = mins;

        editUnitDlg.TimeBetweenHeartbeats = unitInfo.TimeBetweenHeartbeats;
        editUnitDlg.HeartbeatsRestricted = unitInfo.HeartbeatsRestricted;
        editUnitDlg.HeartbeatsRangeStart = unitInfo.HeartbeatsRangeStart;
        // The heartbeat window end uses the same start-plus-length wrap as the content window.
        mins = unitInfo.HeartbeatsRangeStart + unitInfo.HeartbeatsRangeLength;
        if (mins >= 1440) mins -= 1440;
        editUnitDlg.HeartbeatsRangeEnd = mins;

        // The stored rates are scaled by 1024 before they reach the dialog; for example, a stored
        // 512 is shown as 524288. The save path divides by 1024 again when it writes the device.
        int rateLimitRateOutsideWindow = unitInfo.RateLimitRateOutsideWindow;
        int rateLimitRateInWindow = unitInfo.RateLimitRateInWindow;
        int rateLimitRateOutsideWindow_2 = unitInfo.RateLimitRateOutsideWindow_2;
        int rateLimitRateInWindow_2 = unitInfo.RateLimitRateInWindow_2;

        rateLimitRateOutsideWindow *= 1024;
        rateLimitRateInWindow *= 1024;
        rateLimitRateOutsideWindow_2 *= 1024;
        rateLimitRateInWindow_2 *= 1024;

        // The primary fields describe the interface in use, and the _2 fields describe the other
        // one. With wired in use, the primary set fills the wired page and the _2 set fills the
        // wireless page; the else branch swaps them.
        if (unitInfo.UseWireless == false) {
            AssignWiredParameters(editUnitDlg, unitInfo.UseDHCP, unitInfo.StaticIPAddress, unitInfo.SubnetMask,
                unitInfo.Gateway, unitInfo.DNS1, unitInfo.DNS2, unitInfo.DNS3, unitInfo.RateLimitModeOutsideWindow,
                rateLimitRateOutsideWindow, unitInfo.RateLimitModeInWindow, rateLimitRateInWindow);

            AssignWirelessParameters(editUnitDlg, unitInfo.UseDHCP_2, unitInfo.StaticIPAddress_2, unitInfo.SubnetMask_2,
                unitInfo.Gateway_2, unitInfo.DNS1_2, unitInfo.DNS2_2, unitInfo.DNS3_2, unitInfo.RateLimitModeOutsideWindow_2,
                rateLimitRateOutsideWindow_2, unitInfo.RateLimitModeInWindow_2, rateLimitRateInWindow_2);
        }
        else {
            AssignWirelessParameters(editUnitDlg, unitInfo.UseDHCP, unitInfo.StaticIPAddress, unitInfo.SubnetMask,
                unitInfo.Gateway, unitInfo.DNS1, unitInfo.DNS2, unitInfo.DNS3, unitInfo.RateLimitModeOutsideWindow,
                rateLimitRateOutsideWindow, unitInfo.RateLimitModeInWindow, rateLimitRateInWindow);

            AssignWiredParameters(editUnitDlg, unitInfo.UseDHCP_2, unitInfo.StaticIPAddress_2, unitInfo.SubnetMask_2,
                unitInfo.Gateway_2, unitInfo.DNS1_2, unitInfo.DNS2_2, unitInfo.DNS3_2, unitInfo.RateLimitModeOutsideWindow_2,
                rateLimitRateOutsideWindow_2, unitInfo.RateLimitModeInWindow_2, rateLimitRateInWindow_2);
        }

        // Priority and per-type transfer flags are copied for both interfaces, whichever one is in
        // use.
        editUnitDlg.NetworkConnectionPriorityWired = unitInfo.NetworkConnectionPriorityWired;
        editUnitDlg.ContentDataTypeEnabledWired = unitInfo.ContentXfersEnabledWired;
        editUnitDlg.TextFeedsDataTypeEnabledWired = unitInfo.TextFeedsXfersEnabledWired;
        editUnitDlg.HealthDataTypeEnabledWired = unitInfo.HealthXfersEnabledWired;
        editUnitDlg.MediaFeedsDataTypeEnabledWired = unitInfo.MediaFeedsXfersEnabledWired;
        editUnitDlg.LogUploadsDataTypeEnabledWired = unitInfo.LogUploadsXfersEnabledWired;

        editUnitDlg.NetworkConnectionPriorityWireless = unitInfo.NetworkConnectionPriorityWireless;
        editUnitDlg.ContentDataTypeEnabledWireless = unitInfo.ContentXfersEnabledWireless;
        editUnitDlg.TextFeedsDataTypeEnabledWireless = unitInfo.TextFeedsXfersEnabledWireless;
        editUnitDlg.HealthDataTypeEnabledWireless = unitInfo.HealthXfersEnabledWireless;
        editUnitDlg.MediaFeedsDataTypeEnabledWireless = unitInfo.MediaFeedsXfersEnabledWireless;
        editUnitDlg.LogUploadsDataTypeEnabledWireless = unitInfo.LogUploadsXfersEnabledWireless;

        // A null or empty proxy server means no proxy: the proxy fields are blanked and the bypass
        // list starts empty.
        if (string.IsNullOrEmpty(deviceInfo.NetworkSettings.ProxyServer)) {
            editUnitDlg.UseProxy = false;
            editUnitDlg.ProxyAddress = "";
            editUnitDlg.ProxyPort = "";
            editUnitDlg.NetworkHosts = new ObservableCollection<NetworkHost>();
        }
        else {
            editUnitDlg.UseProxy = true;
            Uri uriResult;
            // A server without a scheme is taken as http, as GetUriString does. When it then parses
            // as an absolute URI, only the scheme and host are shown as the address, and the port
            // goes in its own field. Otherwise the whole string is shown as the address.
            // GetUriString joins the two again when saving.
            if (Uri.TryCreate(GetUriString(deviceInfo.NetworkSettings.ProxyServer, null), UriKind.Absolute, out uriResult)) {
                editUnitDlg.ProxyAddress = uriResult.Scheme + "://" + uriResult.Host;
                editUnitDlg.ProxyPort = Convert.ToString(uriResult.Port);
            }
            else {
                editUnitDlg.ProxyAddress = deviceInfo.NetworkSettings.ProxyServer;
                editUnitDlg.ProxyPort = "";
            }

            // Each bypass entry becomes a row. A null bypass list leaves the rows empty even
            // though a proxy server is set.
            editUnitDlg.NetworkHosts = new ObservableCollection<NetworkHost>();
            if (deviceInfo.NetworkSettings.ProxyBypass != null)
            foreach (string proxyHost in deviceInfo.NetworkSettings.ProxyBypass) {

                // The two service host names are looked up again on every pass of the loop.
                string handlersHostname = AdvancedNetworkSetupDlg.GetALROVIKHostName("HandlersBaseAddress");
                string fwManifestFilesHostname = AdvancedNetworkSetupDlg.GetALROVIKHostName("FWManifestFilesBaseAddress");

                NetworkHost networkHost = null;
                // An entry equal to one of the two service host names gets a fixed label and is
                // marked as not added by hand. Any other entry is labelled with its own name and
                // marked as added by hand. Every row starts with BypassProxy set.
                if (proxyHost == handlersHostname) {
                    networkHost = new NetworkHost { BypassProxy = true, HostName = proxyHost, Label = "FenmeTec Network", ManuallyAdded = false };
                }
                else if (proxyHost == fwManifestFilesHostname) {
                    networkHost = new NetworkHost { BypassProxy = true, HostName = proxyHost, Label = "FenmeTec Network Feeds", ManuallyAdded = false };
                }
                else {
                    networkHost = new NetworkHost { BypassProxy = true, HostName = proxyHost, Label = proxyHost, ManuallyAdded = true };
                }
                editUnitDlg.NetworkHosts.Add(networkHost);
            }
        }

        editUnitDlg.NetworkingUseWireless = unitInfo.UseWireless;
        editUnitDlg.SSID = unitInfo.SSID;
        // The stored passphrase is converted by a UnitSetupDlg helper for display. On save, the
        // edited text goes through UnitSetupDlg.EncryptPassphrase before it is stored.
        editUnitDlg.Passphrase = UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(unitInfo.Passphrase);
        editUnitDlg.TimeServer = unitInfo.TimeServer;

        editUnitDlg.PlaybackLoggingEnabled = unitInfo.PlaybackLoggingEnabled;
        editUnitDlg.EventLoggingEnabled = unitInfo.EventLoggingEnabled;
        editUnitDlg.DiagnosticLoggingEnabled = unitInfo.DiagnosticLoggingEnabled;
        editUnitDlg.StateLoggingEnabled = unitInfo.StateLoggingEnabled;
        editUnitDlg.VariableLoggingEnabled = unitInfo.VariableLoggingEnabled;
        editUnitDlg.UploadLogFilesAtBoot = unitInfo.UploadLogFilesAtBoot;
        editUnitDlg.UploadLogFilesAtSpecificTime = unitInfo.UploadLogFilesAtSpecificTime;
        editUnitDlg.UploadLogFilesTime = unitInfo.UploadLogFilesTime;

        editUnitDlg.DWSEnabled = unitInfo.DWSEnabled;
        // The DWS password takes the same conversion round trip as the Wi-Fi passphrase.
        editUnitDlg.DWSPassword = UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(unitInfo.DWSPassword);

        editUnitDlg.RemoteSnapshotEnabled = unitInfo.EnableRemoteSnapshot;
        // The interval is stored in seconds and shown in whole minutes. Integer division drops any
        // remainder, so 90 seconds shows as 1 and is saved back as 60.
        int rsIntervalMinutes = unitInfo.RemoteSnapshotInterval / 60;
        editUnitDlg.RemoteSnapshotInterval = Convert.ToString(rsIntervalMinutes);
        // The snapshot numbers are shown as text and are parsed back only on save.
        editUnitDlg.RemoteSnapshotMaxImages = Convert.ToString(unitInfo.RemoteSnapshotMaxImages);
        editUnitDlg.RemoteSnapshotJpegQualityLevel = Convert.ToString(unitInfo.RemoteSnapshotJpegQualityLevel);
        editUnitDlg.RemoteSnapshotDisplayPortrait = unitInfo.RemoteSnapshotDisplayPortrait;

        // ShowDialog blocks until the dialog closes. Only an explicit true continues, so cancel or
        // a null result leaves the device and unitInfo unchanged.
        var result = editUnitDlg.ShowDialog();

        if (result == true) {
            // A move into the disabled group is refused before anything is saved. A player already
            // in that group can stay there, because only a change into it is checked.
            if (unitInfo.TargetGroupName != "Disabled Players" && editUnitDlg.GroupName == "Disabled Players") {
                System.Windows.MessageBox.Show("Moving a player into the Disabled Players group is not supported", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // GetRange turns each start and end pair from the dialog into the length stored in
            // unitInfo near the end. The device itself receives the start and end times instead.
            int duration;
            GetRange(editUnitDlg.ContentDownloadRangeStart, editUnitDlg.ContentDownloadRangeEnd, out duration);
            int duration2;
            GetRange(editUnitDlg.HeartbeatsRangeStart, editUnitDlg.HeartbeatsRangeEnd, out duration2);

            // The chosen name is matched against the group list given to the dialog, and the first
            // match wins. If no name matches, the current group Id is kept, so groupChanged stays
            // false.
            int groupID = unitInfo.TargetGroupID;
            foreach (EditGroup group in groupNames)
            {
                if (group.Name == editUnitDlg.GroupName)
                {
                    groupID = group.Id;
                    break;
                }
            }
            // groupChanged decides, at the very end, whether the units list is redrawn.
            bool groupChanged = false;
            if (groupID != unitInfo.TargetGroupID)
                groupChanged = true;

            // Both secrets are converted before anything is written. A null result from
            // EncryptPassphrase stops the save with a localized message, leaving the device and
            // unitInfo as they were.
            string passphraseObfuscated = UnitSetupDlg.EncryptPassphrase(editUnitDlg.Passphrase);
            if (passphraseObfuscated == null)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FailureObfuscateWifiPassphrase"));
                return;
            }

            string DWSPasswordObfuscated = UnitSetupDlg.EncryptPassphrase(editUnitDlg.DWSPassword);
            if (DWSPasswordObfuscated == null)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FailureObfuscateDWSPassword"));
                return;
            }

            // These flags are what the wired interface receives on the device. Either way,
            // unitInfo later stores the dialog's wired flags.
            bool enableContentDataTypeWired, enableTextFeedsDataTypeWired, enableHealthDataTypeWired, enableMediaFeedsDataTypeWired, enableLogUploadsDataTypeWired;
            // The dialog page for the interface in use goes into unitInfo's primary slot, and the
            // other page goes into the _2 slot. This mirrors the mapping used when the dialog was
            // filled.
            if (editUnitDlg.NetworkingUseWireless == false) {
                AssignPrimaryNetworkingParameters(unitInfo, editUnitDlg.UseDHCPWired, editUnitDlg.StaticIPAddressWired, editUnitDlg.SubnetMaskWired,
                    editUnitDlg.GatewayWired, editUnitDlg.DNS1Wired, editUnitDlg.DNS2Wired, editUnitDlg.DNS3Wired,
                    editUnitDlg.RateLimitModeOutsideWindowWired, editUnitDlg.RateLimitRateOutsideWindowWired,
                    editUnitDlg.RateLimitModeInWindowWired, editUnitDlg.RateLimitRateInWindowWired);

                AssignSecondaryNetworkingParameters(unitInfo, editUnitDlg.UseDHCPWireless, editUnitDlg.StaticIPAddressWireless, editUnitDlg.SubnetMaskWireless,
                    editUnitDlg.GatewayWireless, editUnitDlg.DNS1Wireless, editUnitDlg.DNS2Wireless, editUnitDlg.DNS3Wireless,
                    editUnitDlg.RateLimitModeOutsideWindowWireless, editUnitDlg.RateLimitRateOutsideWindowWireless,
                    editUnitDlg.RateLimitModeInWindowWireless, editUnitDlg.RateLimitRateInWindowWireless);
                // With wired as the interface in use, every wired data type is sent as enabled,
                // whatever the dialog shows.
                enableContentDataTypeWired = true;
                enableTextFeedsDataTypeWired = true;
                enableHealthDataTypeWired = true;
                enableMediaFeedsDataTypeWired = true;
                enableLogUploadsDataTypeWired = true;
            }
            else {
                AssignPrimaryNetworkingParameters(unitInfo, editUnitDlg.UseDHCPWireless, editUnitDlg.StaticIPAddressWireless, editUnitDlg.SubnetMaskWireless,
                    editUnitDlg.GatewayWireless, editUnitDlg.DNS1Wireless, editUnitDlg.DNS2Wireless, editUnitDlg.DNS3Wireless,
                    editUnitDlg.RateLimitModeOutsideWindowWireless, editUnitDlg.RateLimitRateOutsideWindowWireless,
                    editUnitDlg.RateLimitModeInWindowWireless, editUnitDlg.RateLimitRateInWindowWireless);

                AssignSecondaryNetworkingParameters(unitInfo, editUnitDlg.UseDHCPWired, editUnitDlg.StaticIPAddressWired, editUnitDlg.SubnetMaskWired,
                    editUnitDlg.GatewayWired, editUnitDlg.DNS1Wired, editUnitDlg.DNS2Wired, editUnitDlg.DNS3Wired,
                    editUnitDlg.RateLimitModeOutsideWindowWired, editUnitDlg.RateLimitRateOutsideWindowWired,
                    editUnitDlg.RateLimitModeInWindowWired, editUnitDlg.RateLimitRateInWindowWired);

                // When wireless is in use, the wired data types follow the dialog.
                enableContentDataTypeWired = editUnitDlg.ContentDataTypeEnabledWired;
                enableTextFeedsDataTypeWired = editUnitDlg.TextFeedsDataTypeEnabledWired;
                enableHealthDataTypeWired = editUnitDlg.HealthDataTypeEnabledWired;
                enableMediaFeedsDataTypeWired = editUnitDlg.MediaFeedsDataTypeEnabledWired;
                enableLogUploadsDataTypeWired = editUnitDlg.LogUploadsDataTypeEnabledWired;
            }

            // From here the fetched device object is edited field by field. Nothing reaches the
            // server until UpdateDevice below.
            deviceInfo.Name = editUnitDlg.UnitName;
            deviceInfo.ConcatUnitNameAndSerial = BSNAPIInterface.UnitNamingMethodToConcatUnitNameAndSerial(editUnitDlg.UnitNamingMethod);
            deviceInfo.Description = editUnitDlg.Description;
            // Only the Id is set on the new target group object.
            deviceInfo.TargetGroup = new CalveTor.GroupInfo { Id = groupID };
            deviceInfo.TargetTimeZone = editUnitDlg.TimeZone;

            // The connection interval from the dialog is converted to the server's period type.
            deviceInfo.ContentCheckPeriod = BSNAPIInterface.BADeviceConnectionStringToALROVIKDeviceConnectionPeriod(editUnitDlg.TimeBetweenNetConnects);
            if (editUnitDlg.ContentDownloadsRestricted) {
                // Minutes past midnight become a time of day; for example, a start of 1380 gives
                // 23:00 and an end of 60 gives 01:00. An unrestricted window clears both times.
                deviceInfo.ContentDownloadsStartTime = new TimeSpan(0, editUnitDlg.ContentDownloadRangeStart, 0);
                deviceInfo.ContentDownloadsEndTime = new TimeSpan(0, editUnitDlg.ContentDownloadRangeEnd, 0);
            }
            else {
                deviceInfo.ContentDownloadsStartTime = null;
                deviceInfo.ContentDownloadsEndTime = null;
            }
            deviceInfo.HealthReportingPeriod = BSNAPIInterface.BADeviceConnectionStringToALROVIKDeviceConnectionPeriod(editUnitDlg.TimeBetweenHeartbeats);
            if (editUnitDlg.HeartbeatsRestricted) {
                deviceInfo.HealthReportingStartTime = new TimeSpan(0, editUnitDlg.HeartbeatsRangeStart, 0);
                deviceInfo.HealthReportingEndTime = new TimeSpan(0, editUnitDlg.HeartbeatsRangeEnd, 0);
            }
            else {
                deviceInfo.HealthReportingStartTime = null;
                deviceInfo.HealthReportingEndTime = null;
            }
            // Wireless settings may be missing on the device, so every wireless write checks for
            // null. The wired settings are written without a check.
            if (deviceInfo.NetworkSettings.Wireless != null) {
                deviceInfo.NetworkSettings.Wireless.Enabled = editUnitDlg.NetworkingUseWireless;
                deviceInfo.NetworkSettings.Wireless.SSID = editUnitDlg.SSID;
                deviceInfo.NetworkSettings.Wireless.Passphrase = passphraseObfuscated;
            }
            deviceInfo.NetworkSettings.TimeServer = editUnitDlg.TimeServer;

            // A device without DWS settings gets none here, so the edited DWS values then reach
            // only unitInfo.
            if (deviceInfo.DiagnosticWebServerSettings != null) {
                deviceInfo.DiagnosticWebServerSettings.Enabled = editUnitDlg.DWSEnabled;
                deviceInfo.DiagnosticWebServerSettings.Password = DWSPasswordObfuscated;
            }

            // The bypass list is refilled only when the device already has one. It is cleared
            // first; when a proxy is chosen, GetUriString rebuilds the server from address and
            // port, and every row's host name is added whatever its BypassProxy flag. With no
            // bypass list on the device, the proxy server is set empty whatever the dialog chose.
            bool useProxy = editUnitDlg.UseProxy;
            if (deviceInfo.NetworkSettings.ProxyBypass != null) {
                deviceInfo.NetworkSettings.ProxyBypass.Clear();
                if (useProxy) {
                    string proxyAddress = editUnitDlg.ProxyAddress;
                    string proxyPort    = editUnitDlg.ProxyPort;
                    ObservableCollection<NetworkHost> networkHosts = editUnitDlg.NetworkHosts;
                    deviceInfo.NetworkSettings.ProxyServer = GetUriString(editUnitDlg.ProxyAddress, editUnitDlg.ProxyPort);
                    foreach (NetworkHost networkHost in networkHosts) {
                        deviceInfo.NetworkSettings.ProxyBypass.Add(networkHost.HostName);
                    }
                }
                else {
                    deviceInfo.NetworkSettings.ProxyServer = string.Empty;
                }
            }
            else {
                deviceInfo.NetworkSettings.ProxyServer = string.Empty;
            }

            deviceInfo.LogsSettings.EnablePlaybackLog = editUnitDlg.PlaybackLoggingEnabled;
            deviceInfo.LogsSettings.EnableEventLog = editUnitDlg.EventLoggingEnabled;
            deviceInfo.LogsSettings.EnableDiagnosticLog = editUnitDlg.DiagnosticLoggingEnabled;
            deviceInfo.LogsSettings.EnableStateLog = editUnitDlg.StateLoggingEnabled;
            deviceInfo.LogsSettings.EnableVariableLog = editUnitDlg.VariableLoggingEnabled;
            deviceInfo.LogsSettings.UploadAtBoot = editUnitDlg.UploadLogFilesAtBoot;
            // A specific upload time is stored as minutes past midnight; otherwise the upload time
            // is cleared.
            if (editUnitDlg.UploadLogFilesAtSpecificTime) {
                deviceInfo.LogsSettings.UploadTime = new TimeSpan(0, editUnitDlg.UploadLogFilesTime, 0);
            }
            else {
                deviceInfo.LogsSettings.UploadTime = null;
            }

            // A wired priority of "1" puts wired first. Any other value, null included, puts
            // wireless first.
            if (editUnitDlg.NetworkConnectionPriorityWired == "1") {
                deviceInfo.NetworkSettings.WiredConnectionPriority = 1;
                deviceInfo.NetworkSettings.WirelessConnectionPriority = 0;
            }
            else {
                deviceInfo.NetworkSettings.WiredConnectionPriority = 0;
                deviceInfo.NetworkSettings.WirelessConnectionPriority = 1;
            }

            deviceInfo.NetworkSettings.Wired.ContentDownloadEnabled = enableContentDataTypeWired;
            deviceInfo.NetworkSettings.Wired.TextFeedsDownloadEnabled = enableTextFeedsDataTypeWired;
            deviceInfo.NetworkSettings.Wired.HealthReportingEnabled = enableHealthDataTypeWired;
            deviceInfo.NetworkSettings.Wired.MediaFeedsDownloadEnabled = enableMediaFeedsDataTypeWired;
            deviceInfo.NetworkSettings.Wired.LogsUploadEnabled = enableLogUploadsDataTypeWired;

            // The wireless per-type flags follow the dialog whenever the device has wireless
            // settings.
            if (deviceInfo.NetworkSettings.Wireless != null) {
                deviceInfo.NetworkSettings.Wireless.ContentDownloadEnabled = editUnitDlg.ContentDataTypeEnabledWireless;
                deviceInfo.NetworkSettings.Wireless.TextFeedsDownloadEnabled = editUnitDlg.TextFeedsDataTypeEnabledWireless;
                deviceInfo.NetworkSettings.Wireless.HealthReportingEnabled = editUnitDlg.HealthDataTypeEnabledWireless;
                deviceInfo.NetworkSettings.Wireless.MediaFeedsDownloadEnabled = editUnitDlg.MediaFeedsDataTypeEnabledWireless;
                deviceInfo.NetworkSettings.Wireless.LogsUploadEnabled = editUnitDlg.LogUploadsDataTypeEnabledWireless;
            }

            // These addresses come from unitInfo, which was passed to
            // AssignPrimaryNetworkingParameters and AssignSecondaryNetworkingParameters above.
            // Here the primary slot goes to the wired settings and the _2 slot to wireless; the
            // else branch swaps them.
            if (editUnitDlg.NetworkingUseWireless == false) {
                deviceInfo.NetworkSettings.Wired.UseDHCP = unitInfo.UseDHCP;
                deviceInfo.NetworkSettings.Wired.IpAddress = unitInfo.StaticIPAddress;
                deviceInfo.NetworkSettings.Wired.SubnetMask = unitInfo.SubnetMask;
                deviceInfo.NetworkSettings.Wired.DefaultGateway = unitInfo.Gateway;
                deviceInfo.NetworkSettings.Wired.DNS1 = unitInfo.DNS1;
                deviceInfo.NetworkSettings.Wired.DNS2 = unitInfo.DNS2;
                deviceInfo.NetworkSettings.Wired.DNS3 = unitInfo.DNS3;

                if (deviceInfo.NetworkSettings.Wireless != null) {
                    deviceInfo.NetworkSettings.Wireless.UseDHCP = unitInfo.UseDHCP_2;
                    deviceInfo.NetworkSettings.Wireless.IpAddress = unitInfo.StaticIPAddress_2;
                    deviceInfo.NetworkSettings.Wireless.SubnetMask = unitInfo.SubnetMask_2;
                    deviceInfo.NetworkSettings.Wireless.DefaultGateway = unitInfo.Gateway_2;
                    deviceInfo.NetworkSettings.Wireless.DNS1 = unitInfo.DNS1_2;
                    deviceInfo.NetworkSettings.Wireless.DNS2 = unitInfo.DNS2_2;
                    deviceInfo.NetworkSettings.Wireless.DNS3 = unitInfo.DNS3_2;
                }

                // Each rate limit follows its mode string: "unlimited" sends null, "specified"
                // sends the stored rate divided by 1024, and any other mode sends 0. For example,
                // a stored 2048 is sent as 2, and 2 is also written back into unitInfo, so the
                // record then holds the divided value.
                if (unitInfo.RateLimitModeOutsideWindow == "unlimited") {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = null;
                }
                else if (unitInfo.RateLimitModeOutsideWindow == "specified") {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateOutsideWindow / 1024);
                    unitInfo.RateLimitRateOutsideWindow = (int)deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow.Value;
                }
                else {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = 0;
                }

                if (unitInfo.RateLimitModeInWindow == "unlimited") {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = null;
                }
                else if (unitInfo.RateLimitModeInWindow == "specified") {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateInWindow / 1024);
                    unitInfo.RateLimitRateInWindow = (int)deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow.Value;
                }
                else {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = 0;
                }

                if (deviceInfo.NetworkSettings.Wireless != null) {
                    // The secondary slot's limits go to the wireless settings by the same
                    // three-way rule.
                    if (unitInfo.RateLimitModeOutsideWindow_2 == "unlimited") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = null;
                    }
                    else if (unitInfo.RateLimitModeOutsideWindow_2 == "specified") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateOutsideWindow_2 / 1024);
                        unitInfo.RateLimitRateOutsideWindow_2 = (int)deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow.Value;
                    }
                    else {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = 0;
                    }

                    if (unitInfo.RateLimitModeInWindow_2 == "unlimited") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = null;
                    }
                    else if (unitInfo.RateLimitModeInWindow_2 == "specified") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateInWindow_2 / 1024);
                        unitInfo.RateLimitRateInWindow_2 = (int)deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow.Value;
                    }
                    else {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = 0;
                    }
                }
            }
            else {
                // With wireless in use, the primary slot goes to the wireless settings and the _2
                // slot goes to wired. Wireless is again skipped when the device has no wireless
                // settings.
                if (deviceInfo.NetworkSettings.Wireless != null) {
                    deviceInfo.NetworkSettings.Wireless.UseDHCP = unitInfo.UseDHCP;
                    deviceInfo.NetworkSettings.Wireless.IpAddress = unitInfo.StaticIPAddress;
                    deviceInfo.NetworkSettings.Wireless.SubnetMask = unitInfo.SubnetMask;
                    deviceInfo.NetworkSettings.Wireless.DefaultGateway = unitInfo.Gateway;
                    deviceInfo.NetworkSettings.Wireless.DNS1 = unitInfo.DNS1;
                    deviceInfo.NetworkSettings.Wireless.DNS2 = unitInfo.DNS2;
                    deviceInfo.NetworkSettings.Wireless.DNS3 = unitInfo.DNS3;
                }

                deviceInfo.NetworkSettings.Wired.UseDHCP = unitInfo.UseDHCP_2;
                deviceInfo.NetworkSettings.Wired.IpAddress = unitInfo.StaticIPAddress_2;
                deviceInfo.NetworkSettings.Wired.SubnetMask = unitInfo.SubnetMask_2;
                deviceInfo.NetworkSettings.Wired.DefaultGateway = unitInfo.Gateway_2;
                deviceInfo.NetworkSettings.Wired.DNS1 = unitInfo.DNS1_2;
                deviceInfo.NetworkSettings.Wired.DNS2 = unitInfo.DNS2_2;
                deviceInfo.NetworkSettings.Wired.DNS3 = unitInfo.DNS3_2;

                if (deviceInfo.NetworkSettings.Wireless != null) {
                    // The primary limits go to the wireless settings by the same rule.
                    if (unitInfo.RateLimitModeOutsideWindow == "unlimited") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = null;
                    }
                    else if (unitInfo.RateLimitModeOutsideWindow == "specified") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateOutsideWindow / 1024);
                        unitInfo.RateLimitRateOutsideWindow = (int)deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow.Value;
                    }
                    else {
                        deviceInfo.NetworkSettings.Wireless.RateLimitOutsideContentDownloadWindow = 0;
                    }

                    if (unitInfo.RateLimitModeInWindow == "unlimited") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = null;
                    }
                    else if (unitInfo.RateLimitModeInWindow == "specified") {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateInWindow / 1024);
                        unitInfo.RateLimitRateInWindow = (int)deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow.Value;
                    }
                    else {
                        deviceInfo.NetworkSettings.Wireless.RateLimitInsideContentDownloadWindow = 0;
                    }
                }

                // The secondary limits go to the wired settings.
                if (unitInfo.RateLimitModeOutsideWindow_2 == "unlimited") {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = null;
                }
                else if (unitInfo.RateLimitModeOutsideWindow_2 == "specified") {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateOutsideWindow_2 / 1024);
                    unitInfo.RateLimitRateOutsideWindow_2 = (int)deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow.Value;
                }
                else {
                    deviceInfo.NetworkSettings.Wired.RateLimitOutsideContentDownloadWindow = 0;
                }

                if (unitInfo.RateLimitModeInWindow_2 == "unlimited") {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = null;
                }
                else if (unitInfo.RateLimitModeInWindow_2 == "specified") {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = (uint)(unitInfo.RateLimitRateInWindow_2 / 1024);
                    unitInfo.RateLimitRateInWindow_2 = (int)deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow.Value;
                }
                else {
                    deviceInfo.NetworkSettings.Wired.RateLimitInsideContentDownloadWindow = 0;
                }
            }

            // The snapshot interval text is clamped to whole minutes. A value below 1 becomes 1,
            // and a value above 1440 becomes 1439, while 1440 itself passes. Text that doesn't
            // parse or overflows an int becomes 10, and a null string converts to 0 and so becomes
            // 1.
            bool enableRemoteSnapshot = editUnitDlg.RemoteSnapshotEnabled;
            string rsInterval = editUnitDlg.RemoteSnapshotInterval;
            try {
                if (Convert.ToInt32(rsInterval) < 1) {
                    rsInterval = "1";
                }
                else if (Convert.ToInt32(rsInterval) > 1440) {
                    rsInterval = 1439.ToString();
                }
            }
            catch {
                rsInterval = "10";
            }
            // Max images and quality are not checked here. Text that won't fit a UInt16 or a byte
            // throws below and ends in the outer catch before UpdateDevice is called.
            string rsMaxImages = editUnitDlg.RemoteSnapshotMaxImages;
            string rsJQLevel = editUnitDlg.RemoteSnapshotJpegQualityLevel;
            bool rsDisplayPortrait = editUnitDlg.RemoteSnapshotDisplayPortrait;

            deviceInfo.RemoteSnapshotSettings.Enabled = enableRemoteSnapshot;
            // The clamped interval is sent to the device as minutes.
            deviceInfo.RemoteSnapshotSettings.CaptureInterval = new TimeSpan(0, Convert.ToInt32(rsInterval), 0);
            deviceInfo.RemoteSnapshotSettings.ImageQuality = Convert.ToByte(rsJQLevel);
            deviceInfo.RemoteSnapshotSettings.ScreenOrientation = rsDisplayPortrait ? CalveTor.ScreenOrientation.Portrait : CalveTor.ScreenOrientation.Landscape;
            deviceInfo.RemoteSnapshotSettings.ScreenShotsCountLimit = Convert.ToUInt16(rsMaxImages);

            // This single call sends every change made to the device object above.
            BSNAPIInterface.UpdateDevice(deviceInfo);

            // For a BrightWall device, only its name, description and content check period are
            // refreshed locally.
            if (baBrightWallDevice != null) {
                baBrightWallDevice.Name = editUnitDlg.UnitName;
                baBrightWallDevice.Description = editUnitDlg.Description;
                baBrightWallDevice.ContentCheckPeriod = BSNAPIInterface.ContentCheckIntToStringConverter(editUnitDlg.TimeBetweenNetConnects);
            }

            // unitInfo is updated only after UpdateDevice returns. A failed update leaves these
            // fields as they were, apart from any rate values written back above.
            unitInfo.UnitName = editUnitDlg.UnitName;
            unitInfo.UnitNamingMethod = editUnitDlg.UnitNamingMethod;
            unitInfo.TargetTimeZone = editUnitDlg.TimeZone;
            unitInfo.UnitDescription = editUnitDlg.Description;
            unitInfo.TimeBetweenNetConnects = editUnitDlg.TimeBetweenNetConnects;
            unitInfo.ContentDownloadsRestricted = editUnitDlg.ContentDownloadsRestricted;
            unitInfo.ContentDownloadRangeStart = editUnitDlg.ContentDownloadRangeStart;
            // The windows are stored as lengths, not end times, matching the start-plus-length
            // form read when the dialog was filled.
            unitInfo.ContentDownloadRangeLength = duration;
            unitInfo.TimeBetweenHeartbeats = editUnitDlg.TimeBetweenHeartbeats;
            unitInfo.HeartbeatsRestricted = editUnitDlg.HeartbeatsRestricted;
            unitInfo.HeartbeatsRangeStart = editUnitDlg.HeartbeatsRangeStart;
            unitInfo.HeartbeatsRangeLength = duration2;

            unitInfo.UseWireless = editUnitDlg.NetworkingUseWireless;
            unitInfo.SSID = editUnitDlg.SSID;
            // The converted secrets are stored, not the dialog text.
            unitInfo.Passphrase = passphraseObfuscated;
            unitInfo.TimeServer = editUnitDlg.TimeServer;

            unitInfo.PlaybackLoggingEnabled = editUnitDlg.PlaybackLoggingEnabled;
            unitInfo.EventLoggingEnabled = editUnitDlg.EventLoggingEnabled;
            unitInfo.DiagnosticLoggingEnabled = editUnitDlg.DiagnosticLoggingEnabled;
            unitInfo.StateLoggingEnabled = editUnitDlg.StateLoggingEnabled;
            unitInfo.VariableLoggingEnabled = editUnitDlg.VariableLoggingEnabled;
            unitInfo.UploadLogFilesAtBoot = editUnitDlg.UploadLogFilesAtBoot;
            unitInfo.UploadLogFilesAtSpecificTime = editUnitDlg.UploadLogFilesAtSpecificTime;
            unitInfo.UploadLogFilesTime = editUnitDlg.UploadLogFilesTime;

            unitInfo.DWSEnabled = editUnitDlg.DWSEnabled;
            unitInfo.DWSPassword = DWSPasswordObfuscated;

            unitInfo.NetworkConnectionPriorityWired = editUnitDlg.NetworkConnectionPriorityWired;
            // The dialog's wired flags are stored even when the device was sent with all wired
            // types enabled.
            unitInfo.ContentXfersEnabledWired = editUnitDlg.ContentDataTypeEnabledWired;
            unitInfo.TextFeedsXfersEnabledWired = editUnitDlg.TextFeedsDataTypeEnabledWired;
            unitInfo.HealthXfersEnabledWired = editUnitDlg.HealthDataTypeEnabledWired;
            unitInfo.MediaFeedsXfersEnabledWired = editUnitDlg.MediaFeedsDataTypeEnabledWired;
            unitInfo.LogUploadsXfersEnabledWired = editUnitDlg.LogUploadsDataTypeEnabledWired;

            unitInfo.NetworkConnectionPriorityWireless = editUnitDlg.NetworkConnectionPriorityWireless;
            unitInfo.ContentXfersEnabledWireless = editUnitDlg.ContentDataTypeEnabledWireless;
            unitInfo.TextFeedsXfersEnabledWireless = editUnitDlg.TextFeedsDataTypeEnabledWireless;
            unitInfo.HealthXfersEnabledWireless = editUnitDlg.HealthDataTypeEnabledWireless;
            unitInfo.MediaFeedsXfersEnabledWireless = editUnitDlg.MediaFeedsDataTypeEnabledWireless;
            unitInfo.LogUploadsXfersEnabledWireless = editUnitDlg.LogUploadsDataTypeEnabledWireless;

            unitInfo.EnableRemoteSnapshot = enableRemoteSnapshot;
            // The interval goes back to seconds; for example, "10" minutes is stored as 600.
            unitInfo.RemoteSnapshotInterval = Convert.ToInt16(rsInterval) * 60;
            unitInfo.RemoteSnapshotMaxImages = Convert.ToInt16(rsMaxImages);
            unitInfo.RemoteSnapshotJpegQualityLevel = Convert.ToInt16(rsJQLevel);
            unitInfo.RemoteSnapshotDisplayPortrait = rsDisplayPortrait;

            // The units list is redrawn only when the group Id changed.
            if (groupChanged) {
                DisplayUnitsList();
            }
        }
        }
        catch (Exception e) {
            // Every failure, including a rejected fetch or update and a bad number, is reported
            // with the same network error message. The exception text goes only to the trace.
            System.Diagnostics.Trace.WriteLine("Exception in EditUnit()");
            System.Diagnostics.Trace.WriteLine(e.ToString());
            System.Windows.MessageBox.Show("Network error attempting to edit unit", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
        }
    }
}
}
