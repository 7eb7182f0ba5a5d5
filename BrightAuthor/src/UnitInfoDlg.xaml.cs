/*
 * Fills a read-only window with the status of one networked unit, all inside the constructor, and
 * then waits for the OK button. The constructor copies fields from the passed `BAUnitInfo` into
 * text boxes. For one model it also loads battery charger history from the network service. It
 * then computes the unit's health status and, when that is Red or Yellow, fetches recent device
 * errors into a list. The service calls are synchronous and run before the window is shown.
 */
using System;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Windows;
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for UnitInfoDlg.xaml
    /// </summary>

    public partial class UnitInfoDlg : Window
    {
        /// <summary>
        /// One row of the error list bound to `lbErrorMessages`, built either from a service error
        /// record or from a message made up here.
        /// </summary>
        private class DeviceErrorMessage
        {
            public System.DateTime Timestamp { get; set; }
            public string ErrorMessage { get; set; }
        };

        /// <summary>
        /// One row of the battery charger list. Its three text columns hold different things
        /// depending on the event type.
        /// </summary>
        private class DisplayedBatteryChargerStatusItem
        {
            public System.DateTime Timestamp { get; set; }
            public string Parameter1 { get; set; }
            public string Parameter2 { get; set; }
            public string Parameter3 { get; set; }
        };

        /// <summary>
        /// Every field, list and service result is set up here, so the dialog cannot open until all
        /// service calls have returned or failed.
        /// </summary>
        public UnitInfoDlg(BAUnitInfo unitInfo)
        {
            InitializeComponent();

            var networkMgr = NetworkMgr.GetInstance();

            // set window title
            string title = BrightAuthorUtils.GetLocalizedString("UnitInfoTitle");
            // The localized title is a format string, and the display name from
            // `NetworkMgr.GetUnitName` fills its placeholder.
            this.Title = string.Format(title, NetworkMgr.GetUnitName(unitInfo.UnitName, unitInfo.Label, unitInfo.UnitNamingMethod));

            txtBoxUnitID.Text = unitInfo.Label;
            txtBoxReportedGroup.Text = unitInfo.ReportedGroupName;
            txtBoxReportedTimeZone.Text = unitInfo.ReportedTargetTimeZone;
            txtBoxModel.Text = unitInfo.Model;
            txtBoxFirmwareVersion.Text = unitInfo.FirmwareVersion;
            txtBoxAutorunVersion.Text = unitInfo.AutorunVersion;
            txtBoxCustomAutorunVersion.Text = unitInfo.CustomAutorunVersion;
            txtBoxIPAddress.Text = unitInfo.IPAddress;
            txtBoxCardSize.Text = unitInfo.CardSizeInMB.ToString() + " MB";
            txtBoxSubscriptionType.Text = BrightAuthorUtils.GetExistingLocalizedString(unitInfo.SubscriptionTypeLabel);

            // There is no default branch, so any status other than these three leaves the text box
            // as it was. The two non-active states are prefixed with "* " so they stand out.
            switch (unitInfo.SuspensionStatus)
            {
                case SuspensionStatus.Active:
                    txtBoxSubscriptionStatus.Text = BrightAuthorUtils.GetLocalizedString("Active");
                    break;
                case SuspensionStatus.PendingSuspension:
                    txtBoxSubscriptionStatus.Text = "* " + BrightAuthorUtils.GetLocalizedString("PendingSuspension");
                    break;
                case SuspensionStatus.Suspended:
                    txtBoxSubscriptionStatus.Text = "* " + BrightAuthorUtils.GetLocalizedString("Suspended");
                    break;
            }

            DateTime lastConnectTime = DateTime.Now;

            string lastConnectTimeStr = unitInfo.LastConnectTime;

            // When parsing fails, `TryParse` sets `lastConnectTime` to `DateTime.MinValue`, so the
            // `Now` value set above is replaced either way.
            bool successful = DateTime.TryParse(lastConnectTimeStr, out lastConnectTime);
            Trace.WriteLine("UnitInfoDlg - lastConnectTimeStr = " + lastConnectTimeStr + ", success from DateTime.TryParse = " + successful.ToString());
            Trace.WriteLine("UnitInfoDlg - lastConnectTime = " + lastConnectTime.ToString());

            // The battery section is shown only for this exact model string. These two controls
            // are made visible only inside this block.
            if (unitInfo.Model == "TD1012")
            {
                BatteryChargerStatusItem[] batteryChargerStatusItems = networkMgr.BNMService.GetBatteryChargerStatusItems(networkMgr.BNMCredentials, unitInfo.DeviceID, 15);

                ObservableCollection<DisplayedBatteryChargerStatusItem> batteryStatusItems = new ObservableCollection<DisplayedBatteryChargerStatusItem>();

                foreach (var batteryChargerStatusItem in batteryChargerStatusItems)
                {
                    DisplayedBatteryChargerStatusItem displayedBatteryChargerStatusItem = new DisplayedBatteryChargerStatusItem();

                    displayedBatteryChargerStatusItem.Timestamp = batteryChargerStatusItem.Timestamp;

                    // A power-down event fills only `Parameter1`, so `Parameter2` and `Parameter3`
                    // stay null for that row.
                    if (batteryChargerStatusItem.EventStatus == "power down")
                    {
                        displayedBatteryChargerStatusItem.Parameter1 = "Power down";
                    }
                    else
                    {
                        displayedBatteryChargerStatusItem.Parameter1 = batteryChargerStatusItem.PowerSource;
                        displayedBatteryChargerStatusItem.Parameter2 = batteryChargerStatusItem.BatteryState;

                        // A negative range means no charge value, so the column is left blank.
                        if (batteryChargerStatusItem.SocPercentRange < 0)
                        {
                            displayedBatteryChargerStatusItem.Parameter3 = string.Empty;
                        }
                        else
                        {
                            // The range is read as a tenth of the charge, so a value of 3 becomes
                            // 30 here and 40 below, shown as "30% - 40% charge remaining".
                            int chargeLowerBound = batteryChargerStatusItem.SocPercentRange * 10;
                            int chargeUpperBound = chargeLowerBound + 10;
                            displayedBatteryChargerStatusItem.Parameter3 = chargeLowerBound.ToString() + "% - " + chargeUpperBound.ToString() + "% charge remaining";
                        }
                    }

                    batteryStatusItems.Add(displayedBatteryChargerStatusItem);
                }

                lbBatteryChargerStatus.ItemsSource = batteryStatusItems;

                tbBatteryChargerStatus.Visibility = Visibility.Visible;
                lbBatteryChargerStatus.Visibility = Visibility.Visible;
            }

            var deviceErrorMessages = new ObservableCollection<DeviceErrorMessage>();

            int timeBetweenNetConnects = unitInfo.TimeBetweenNetConnects;
            int timeBetweenHeartbeats = unitInfo.TimeBetweenHeartbeats;

            // Health is judged against the server's clock rather than the local one. The number of
            // missed connections that turns the status Red comes from the user preferences.
            var nextHeartbeatHealthStatus = NetworkMgr.GetUnitHealthStatus(networkMgr.BNMService.GetServerDateTime(), lastConnectTime, timeBetweenNetConnects, timeBetweenHeartbeats, Convert.ToInt32(UserPreferences.NumberOfConnectionsMissedThatResultInRedStatus), unitInfo.LastHeartbeatTime, unitInfo.LastReportedError, unitInfo.LastReportedDownload, unitInfo.LastSyncSpecProcessed, unitInfo.SuspensionStatus, unitInfo.ReportedGroupName);

            // Errors are fetched only for Red or Yellow units. For any other status the error list
            // is bound empty.
            if ((nextHeartbeatHealthStatus== "Red") || (nextHeartbeatHealthStatus == "Yellow"))
            {
                try
                {
                    // `LastSyncSpecProcessed` is nullable. When it is null, errors are requested
                    // from a fixed early date so that none are cut off.
                    DateTime sinceTime = unitInfo.LastSyncSpecProcessed == null ? new DateTime(2010, 1, 1) : (DateTime)unitInfo.LastSyncSpecProcessed;

                    DeviceErrorInfo[] deviceErrors = networkMgr.BNMService.GetDeviceErrors(networkMgr.BNMCredentials, unitInfo.DeviceID, sinceTime, 5);

                    // When the service returns no errors, one explanatory message is added, so a
                    // troubled unit never shows an empty list.
                    if (deviceErrors.Length == 0)
                    {
                        DeviceErrorMessage errorMessage = null;

                        System.DateTime currentTimeUTC = TimeZoneInfo.ConvertTimeToUtc(DateTime.Now);

                        if (unitInfo.LastSyncSpecProcessed != null && unitInfo.LastSyncSpecProcessed is DateTime)
                        {
                            // The latest of the four activity times is converted from UTC to local
                            // time for display in the "no connection since" message.
                            var mostRecentDateTime = TimeZoneInfo.ConvertTimeFromUtc(NetworkMgr.GetMaxDateTime(lastConnectTime, unitInfo.LastSyncSpecProcessed, unitInfo.LastReportedDownload, unitInfo.LastHeartbeatTime), TimeZoneInfo.Local);

                            string message = string.Format(BrightAuthorUtils.GetLocalizedString("NoConnectionSince"), mostRecentDateTime.ToString());

                           errorMessage = new DeviceErrorMessage() { Timestamp = currentTimeUTC, ErrorMessage = message };
                        }
                        else
                        {
                            // With no processed sync spec on record, the message says that no
                            // presentation was retrieved instead of giving a last-contact time.
                            errorMessage = new DeviceErrorMessage() { Timestamp = currentTimeUTC, ErrorMessage = BrightAuthorUtils.GetLocalizedString("NoPresentationRetrieved") };
                        }

                        deviceErrorMessages.Add(errorMessage);
                    }
                    else
                    {
                        foreach (var deviceError in deviceErrors)
                        {
                            string cardFullMessage = string.Format(BrightAuthorUtils.GetLocalizedString("CardFull"), deviceError.ErrorName);

                            string message = "";

                            // Each error becomes a single line. Response code -10004 uses the
                            // localized `CardFull` text, script runtime errors keep their error
                            // name, and anything else shows its failure reason.
                            if (deviceError.ResponseCode == -10004)
                            {
                                message = cardFullMessage;
                            }
                            else if (deviceError.ErrorEvent == "ScriptRuntimeError")
                            {
                                message = "ScriptRuntimeError " + deviceError.ErrorName;
                            }
                            else
                            {
                                message = deviceError.FailureReason;
                            }

                            deviceErrorMessages.Add(new DeviceErrorMessage() { Timestamp = deviceError.Timestamp, ErrorMessage = message });
                        }
                    }

                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Exception in UnitInfoDlg()");
                    System.Diagnostics.Trace.WriteLine(ex.ToString());

                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UnableToConnectToALROVIK"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

            // The error list is bound on every path, so it may be empty, hold one made-up message,
            // or hold the fetched errors.
            lbErrorMessages.ItemsSource = deviceErrorMessages;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting `DialogResult` closes the window when it was opened with `ShowDialog`.
            this.DialogResult = true;
        }
    }
}
