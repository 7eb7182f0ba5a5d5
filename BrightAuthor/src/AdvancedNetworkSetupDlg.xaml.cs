/*
 * Runs a modal WPF dialog for advanced network options. It fronts two network settings panels, one
 * wired and one wireless, and adds its own controls for hostname, proxy, proxy-bypass hosts,
 * download and health-update time windows, and diagnostics. The caller builds it with feature
 * flags and fills its properties before showing it. Those properties pass straight through to the
 * panels or checkboxes. The OK handler validates the tabs in order and switches to the tab holding
 * the failing input. Only when every check passes does it set DialogResult, after which the caller
 * reads the same properties back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using DraveTec;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AdvancedNetworkSetupDlg.xaml
    /// </summary>
    public partial class AdvancedNetworkSetupDlg : Window
    {
        /// <summary>
        /// The flags are fixed for the dialog's lifetime. setup and alrovik together decide whether
        /// the copy-content checkbox shows, networkingEnabled and alrovik each show one time-window
        /// group, and the two display flags are forwarded to both settings panels.
        /// </summary>
        public AdvancedNetworkSetupDlg(bool setup, bool networkingEnabled, bool alrovik, bool wirelessEnabled, bool displayRateLimiting, bool displayDuringInitialDownloads)
        {
            // Assigned before InitializeComponent so that any handler raised while the XAML loads
            // already sees the final value.
            _wirelessEnabled = wirelessEnabled;
            InitializeComponent();

            // Disabling the wireless tab goes with the other uses of _wirelessEnabled, which skip
            // wireless validation and wireless data-type checks.
            this.tiWireless.IsEnabled = wirelessEnabled;

            // The limits must match the text in ethernetRangeString and wirelessRangeString; a
            // rate is kept in an int as rate * 1048576, so 2000 is the most either can hold.
            if (displayRateLimiting)
            {
                this.wiredNetworkSettings.SetThrottlingRange(2000, this.ethernetRangeString);
                this.wirelessNetworkSettings.SetThrottlingRange(2000, this.wirelessRangeString);
            }
            // Forwarded whether or not the range was set above, so a panel hides its rate controls
            // when rate limiting is off.
            this.wiredNetworkSettings.DisplayRateLimiting(displayRateLimiting);
            this.wirelessNetworkSettings.DisplayRateLimiting(displayRateLimiting);

            this.wiredNetworkSettings.DisplayDuringInitialDownloads(displayDuringInitialDownloads);
            this.wirelessNetworkSettings.DisplayDuringInitialDownloads(displayDuringInitialDownloads);

            this.gbLimitContentDownloads.Visibility = (networkingEnabled) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.gbLimitHealthUpdates.Visibility = (alrovik) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.cbALROVIKCopyContent.Visibility = (alrovik && setup) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // Pointing the data context at the dialog itself makes these text boxes' bindings
            // resolve against the dialog's Hostname, ProxyAddress and ProxyPort properties.
            // ValueIsValid relies on a binding being present on each of them.
            txtBoxHostname.DataContext = this;

            txtBoxProxyAddress.DataContext = this;
            txtBoxProxyPort.DataContext = this;

            // The list shows the live _networkHosts collection. Because it is observable, adds and
            // removes from the add and delete handlers appear at once. The NetworkHosts setter
            // refills this same instance rather than replacing it, so the list keeps working.
            lvHostNames.ItemsSource = _networkHosts;
        }

        /// <summary>
        /// Range labels passed to SetThrottlingRange beside the 2000 limit; the two must be changed
        /// together.
        /// </summary>
        private string ethernetRangeString = "(1 - 2000)";
        private string wirelessRangeString = "(1 - 2000)";
        /// <summary>
        /// Captured once in the constructor and never changed. It gates the wireless tab, wireless
        /// validation, whether wireless settings count in the data-type check, the wired-only
        /// defaults in UpdateDataTypesEnabled, and the wireless diagnostics test.
        /// </summary>
        private bool _wirelessEnabled;

        /// <summary>
        /// Each ...Wired and ...Wireless property from here on reads and writes the matching member
        /// of its panel directly, with no local copy. Values the caller sets before showing the
        /// dialog appear in the panel, and values read afterwards are whatever the panel then
        /// holds.
        /// </summary>
        public bool ContentDataTypeEnabledWired
        {
            get { return this.wiredNetworkSettings.ContentDataTypeEnabled; }
            set { this.wiredNetworkSettings.ContentDataTypeEnabled = value; }
        }

        public bool TextFeedsDataTypeEnabledWired
        {
            get { return this.wiredNetworkSettings.TextFeedsDataTypeEnabled; }
            set { this.wiredNetworkSettings.TextFeedsDataTypeEnabled = value; }
        }

        public bool HealthDataTypeEnabledWired
        {
            get { return this.wiredNetworkSettings.HealthDataTypeEnabled; }
            set { this.wiredNetworkSettings.HealthDataTypeEnabled = value; }
        }

        public bool MediaFeedsDataTypeEnabledWired
        {
            get { return this.wiredNetworkSettings.MediaFeedsDataTypeEnabled; }
            set { this.wiredNetworkSettings.MediaFeedsDataTypeEnabled = value; }
        }

        public bool LogUploadsDataTypeEnabledWired
        {
            get { return this.wiredNetworkSettings.LogUploadsDataTypeEnabled; }
            set { this.wiredNetworkSettings.LogUploadsDataTypeEnabled = value; }
        }

        public bool ContentDataTypeEnabledWireless
        {
            get { return this.wirelessNetworkSettings.ContentDataTypeEnabled; }
            set { this.wirelessNetworkSettings.ContentDataTypeEnabled = value; }
        }

        public bool TextFeedsDataTypeEnabledWireless
        {
            get { return this.wirelessNetworkSettings.TextFeedsDataTypeEnabled; }
            set { this.wirelessNetworkSettings.TextFeedsDataTypeEnabled = value; }
        }

        public bool HealthDataTypeEnabledWireless
        {
            get { return this.wirelessNetworkSettings.HealthDataTypeEnabled; }
            set { this.wirelessNetworkSettings.HealthDataTypeEnabled = value; }
        }

        public bool MediaFeedsDataTypeEnabledWireless
        {
            get { return this.wirelessNetworkSettings.MediaFeedsDataTypeEnabled; }
            set { this.wirelessNetworkSettings.MediaFeedsDataTypeEnabled = value; }
        }

        public bool LogUploadsDataTypeEnabledWireless
        {
            get { return this.wirelessNetworkSettings.LogUploadsDataTypeEnabled; }
            set { this.wirelessNetworkSettings.LogUploadsDataTypeEnabled = value; }
        }

        public bool UseDHCPWired
        {
            get { return this.wiredNetworkSettings.UseDHCP; }
            set { this.wiredNetworkSettings.UseDHCP = value; }
        }

        public string StaticIPAddressWired
        {
            get { return this.wiredNetworkSettings.StaticIPAddress; }
            set { this.wiredNetworkSettings.StaticIPAddress = value; }
        }

        public string SubnetMaskWired
        {
            get { return this.wiredNetworkSettings.SubnetMask; }
            set { this.wiredNetworkSettings.SubnetMask = value; }
        }

        public string GatewayWired
        {
            get { return this.wiredNetworkSettings.Gateway; }
            set { this.wiredNetworkSettings.Gateway = value; }
        }

        public string DNS1Wired
        {
            get { return this.wiredNetworkSettings.DNS1; }
            set { this.wiredNetworkSettings.DNS1 = value; }
        }

        public string DNS2Wired
        {
            get { return this.wiredNetworkSettings.DNS2; }
            set { this.wiredNetworkSettings.DNS2 = value; }
        }

        public string DNS3Wired
        {
            get { return this.wiredNetworkSettings.DNS3; }
            set { this.wiredNetworkSettings.DNS3 = value; }
        }

        public string RateLimitModeOutsideWindowWired
        {
            get { return this.wiredNetworkSettings.RateLimitModeOutsideWindow; }
            set { this.wiredNetworkSettings.RateLimitModeOutsideWindow = value; }
        }

        /// <summary>
        /// Only when displayRateLimiting was true does the constructor give the panels their 1 to
        /// 2000 range. Any limits on this value beyond that come from the panel itself.
        /// </summary>
        public int RateLimitRateOutsideWindowWired
        {
            get { return this.wiredNetworkSettings.RateLimitRateOutsideWindow; }
            set { this.wiredNetworkSettings.RateLimitRateOutsideWindow = value; }
        }

        public string RateLimitModeInWindowWired
        {
            get { return this.wiredNetworkSettings.RateLimitModeInWindow; }
            set { this.wiredNetworkSettings.RateLimitModeInWindow = value; }
        }

        public int RateLimitRateInWindowWired
        {
            get { return this.wiredNetworkSettings.RateLimitRateInWindow; }
            set { this.wiredNetworkSettings.RateLimitRateInWindow = value; }
        }

        public string RateLimitModeInitialDownloadsWired
        {
            get { return this.wiredNetworkSettings.RateLimitModeInitialDownloads; }
            set { this.wiredNetworkSettings.RateLimitModeInitialDownloads = value; }
        }

        public int RateLimitRateInitialDownloadsWired
        {
            get { return this.wiredNetworkSettings.RateLimitRateInitialDownloads; }
            set { this.wiredNetworkSettings.RateLimitRateInitialDownloads = value; }
        }

        public bool EnableWPAEnterpriseAuthenticationWired
        {
            get { return this.wiredNetworkSettings.EnableWPAEnterpriseAuthentication; }
            set { this.wiredNetworkSettings.EnableWPAEnterpriseAuthentication = value; }
        }

        public WPAEapTlsCertType EapCertificateWired
        {
            get { return this.wiredNetworkSettings.EapCertificate; }
            set { this.wiredNetworkSettings.EapCertificate = value; }
        }

        public WPAEnterpriseType WPAEnterpriseVariantWired
        {
            get { return this.wiredNetworkSettings.WPAEnterpriseVariant; }
            set { this.wiredNetworkSettings.WPAEnterpriseVariant = value; }
        }

        public string EapCertificateFilePathWired
        {
            get { return this.wiredNetworkSettings.EapCertificateFilePath; }
            set { this.wiredNetworkSettings.EapCertificateFilePath = value; }
        }

        /// <summary>
        /// Held as plain text in the panel and passed through unchanged.
        /// </summary>
        public string EapCertificatePassphraseWired
        {
            get { return this.wiredNetworkSettings.EapCertificatePassphrase; }
            set { this.wiredNetworkSettings.EapCertificatePassphrase = value; }
        }

        public string EapPemOrDerKeyFilePathWired
        {
            get { return this.wiredNetworkSettings.EapPemOrDerKeyFilePath; }
            set { this.wiredNetworkSettings.EapPemOrDerKeyFilePath = value; }
        }

        public string CaCertificateFilePathWired
        {
            get { return this.wiredNetworkSettings.CaCertificateFilePath; }
            set { this.wiredNetworkSettings.CaCertificateFilePath = value; }
        }

        public string PeapUsernameWired
        {
            get { return this.wiredNetworkSettings.PeapUsername; }
            set { this.wiredNetworkSettings.PeapUsername = value; }
        }

        public string PeapPassphraseWired
        {
            get { return this.wiredNetworkSettings.PeapPassphrase; }
            set { this.wiredNetworkSettings.PeapPassphrase = value; }
        }

        public bool EnableWPAEnterpriseAuthenticationWireless
        {
            get { return this.wirelessNetworkSettings.EnableWPAEnterpriseAuthentication; }
            set { this.wirelessNetworkSettings.EnableWPAEnterpriseAuthentication = value; }
        }

        public WPAEnterpriseType WPAEnterpriseVariantWireless
        {
            get { return this.wirelessNetworkSettings.WPAEnterpriseVariant; }
            set { this.wirelessNetworkSettings.WPAEnterpriseVariant = value; }
        }

        public WPAEapTlsCertType EapCertificateWireless
        {
            get { return this.wirelessNetworkSettings.EapCertificate; }
            set { this.wirelessNetworkSettings.EapCertificate = value; }
        }

        public string EapCertificateFilePathWireless
        {
            get { return this.wirelessNetworkSettings.EapCertificateFilePath; }
            set { this.wirelessNetworkSettings.EapCertificateFilePath = value; }
        }

        public string EapCertificatePassphraseWireless
        {
            get { return this.wirelessNetworkSettings.EapCertificatePassphrase; }
            set { this.wirelessNetworkSettings.EapCertificatePassphrase = value; }
        }

        public string EapPemOrDerKeyFilePathWireless
        {
            get { return this.wirelessNetworkSettings.EapPemOrDerKeyFilePath; }
            set { this.wirelessNetworkSettings.EapPemOrDerKeyFilePath = value; }
        }

        public string CaCertificateFilePathWireless
        {
            get { return this.wirelessNetworkSettings.CaCertificateFilePath; }
            set { this.wirelessNetworkSettings.CaCertificateFilePath = value; }
        }

        public string PeapUsernameWireless
        {
            get { return this.wirelessNetworkSettings.PeapUsername; }
            set { this.wirelessNetworkSettings.PeapUsername = value; }
        }

        public string PeapPassphraseWireless
        {
            get { return this.wirelessNetworkSettings.PeapPassphrase; }
            set { this.wirelessNetworkSettings.PeapPassphrase = value; }
        }

        public bool UseDHCPWireless
        {
            get { return this.wirelessNetworkSettings.UseDHCP; }
            set { this.wirelessNetworkSettings.UseDHCP = value; }
        }

        public string StaticIPAddressWireless
        {
            get { return this.wirelessNetworkSettings.StaticIPAddress; }
            set { this.wirelessNetworkSettings.StaticIPAddress = value; }
        }

        public string SubnetMaskWireless
        {
            get { return this.wirelessNetworkSettings.SubnetMask; }
            set { this.wirelessNetworkSettings.SubnetMask = value; }
        }

        public string GatewayWireless
        {
            get { return this.wirelessNetworkSettings.Gateway; }
            set { this.wirelessNetworkSettings.Gateway = value; }
        }

        public string DNS1Wireless
        {
            get { return this.wirelessNetworkSettings.DNS1; }
            set { this.wirelessNetworkSettings.DNS1 = value; }
        }

        public string DNS2Wireless
        {
            get { return this.wirelessNetworkSettings.DNS2; }
            set { this.wirelessNetworkSettings.DNS2 = value; }
        }

        public string DNS3Wireless
        {
            get { return this.wirelessNetworkSettings.DNS3; }
            set { this.wirelessNetworkSettings.DNS3 = value; }
        }

        public string RateLimitModeOutsideWindowWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitModeOutsideWindow; }
            set { this.wirelessNetworkSettings.RateLimitModeOutsideWindow = value; }
        }

        public int RateLimitRateOutsideWindowWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitRateOutsideWindow; }
            set { this.wirelessNetworkSettings.RateLimitRateOutsideWindow = value; }
        }

        public string RateLimitModeInWindowWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitModeInWindow; }
            set { this.wirelessNetworkSettings.RateLimitModeInWindow = value; }
        }

        public int RateLimitRateInWindowWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitRateInWindow; }
            set { this.wirelessNetworkSettings.RateLimitRateInWindow = value; }
        }

        public string RateLimitModeInitialDownloadsWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitModeInitialDownloads; }
            set { this.wirelessNetworkSettings.RateLimitModeInitialDownloads = value; }
        }

        public int RateLimitRateInitialDownloadsWireless
        {
            get { return this.wirelessNetworkSettings.RateLimitRateInitialDownloads; }
            set { this.wirelessNetworkSettings.RateLimitRateInitialDownloads = value; }
        }

        /// <summary>
        /// The address and port are combined by NetworkMgr.GetUriString. The result must parse as
        /// an absolute URI, or the user sees an error box and the method returns false. Only
        /// parsing is tested; nothing is contacted.
        /// </summary>
        private bool ValidateProxySettings(string proxyAddress, string proxyPort)
        {
            string syncSpecUrlString = NetworkMgr.GetUriString(proxyAddress, proxyPort);
            Uri syncSpecUrl;
            if (!Uri.TryCreate(syncSpecUrlString, UriKind.Absolute, out syncSpecUrl))
            {
                MessageBox.Show("Proxy specification is invalid", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validation runs in a fixed order and returns at the first failure, leaving the dialog
        /// open. The order is hostname, proxy fields, proxy URI, bypass hosts, the wired tab, the
        /// wireless tab, then the data-type coverage. DialogResult is set only after every step
        /// passes, which closes the window for a caller using ShowDialog.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool. The cast throws if the checkbox is ever in its
            // indeterminate state, so these checkboxes must stay two-state.
            if ((bool)cbSpecifyHostname.IsChecked)
            {
                if (!ValueIsValid(txtBoxHostname))
                {
                    return;
                }
            }

            // Proxy fields and bypass hosts are validated only when a proxy is in use, so invalid
            // leftovers in the disabled fields do not block OK.
            if ((bool)cbUseProxy.IsChecked)
            {
                if (!ValueIsValid(txtBoxProxyAddress))
                {
                    return;
                }

                if (!ValueIsValid(txtBoxProxyPort))
                {
                    return;
                }

                if (!ValidateProxySettings(txtBoxProxyAddress.Text, txtBoxProxyPort.Text))
                {
                    return;
                }

                // Besides checking, this may rewrite host names and rebuilds _networkHosts through
                // the NetworkHosts setter.
                if (!ValidateNetworkHosts())
                {
                    return;
                }
            }

            // The wired tab is selected before its panel validates, so any control the panel flags
            // is visible to the user.
            tcAdvancedNetworkSetup.SelectedIndex = 1;
            if (!this.wiredNetworkSettings.ValidateValues())
            {
                return;
            }

            if (this._wirelessEnabled)
            {
                tcAdvancedNetworkSetup.SelectedIndex = 2;
                if (!this.wirelessNetworkSettings.ValidateValues())
                {
                    return;
                }

                // When wireless is disabled this reset is skipped, and the dialog stays on the
                // wired tab after a passing wired check.
                tcAdvancedNetworkSetup.SelectedIndex = 0;
            }

            if (!ValidateDataTypesEnabled())
            {
                // A data-type failure involves the wired panel's checkboxes, so the wired tab is
                // brought forward again before returning.
                tcAdvancedNetworkSetup.SelectedIndex = 1;
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// UpdateSource pushes the box's current text through its binding, which runs the binding's
        /// validation rules. Validation.GetHasError then reports the outcome. On error the box
        /// takes focus so the user lands on it. The box must have a binding on TextProperty, since
        /// st is used without a null check.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            BindingExpression st = tb.GetBindingExpression(TextBox.TextProperty);
            st.UpdateSource();
            if (Validation.GetHasError(tb) == true)
            {
                tb.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// The wireless flag counts only when wireless is enabled. For example, wired false and
        /// wireless true passes with wireless on but fails with it off, because enabled stays false
        /// and the error box is shown.
        /// </summary>
        private bool ValidateRequiredDataTypeEnabled(bool wiredDataTypeEnabled, bool wirelessDataTypeEnabled, string dataTypeLabel)
        {
            bool enabled = wiredDataTypeEnabled;
            if (this._wirelessEnabled)
            {
                enabled = enabled || wirelessDataTypeEnabled;
            }

            if (!enabled)
            {
                MessageBox.Show("You must enable the " + dataTypeLabel + " data type for either wired or wireless",
                    "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks the five data types in a fixed order and stops at the first missing one, so the
        /// user sees at most one message per OK press.
        /// </summary>
        private bool ValidateDataTypesEnabled()
        {
            if (!this.ValidateRequiredDataTypeEnabled(this.wiredNetworkSettings.ContentDataTypeEnabled, this.wirelessNetworkSettings.ContentDataTypeEnabled, "Content"))
            {
                return false;
            }

            if (!this.ValidateRequiredDataTypeEnabled(this.wiredNetworkSettings.TextFeedsDataTypeEnabled, this.wirelessNetworkSettings.TextFeedsDataTypeEnabled, "Text Feeds"))
            {
                return false;
            }

            if (!this.ValidateRequiredDataTypeEnabled(this.wiredNetworkSettings.MediaFeedsDataTypeEnabled, this.wirelessNetworkSettings.MediaFeedsDataTypeEnabled, "Media Feeds"))
            {
                return false;
            }

            if (!this.ValidateRequiredDataTypeEnabled(this.wiredNetworkSettings.HealthDataTypeEnabled, this.wirelessNetworkSettings.HealthDataTypeEnabled, "Health"))
            {
                return false;
            }

            if (!this.ValidateRequiredDataTypeEnabled(this.wiredNetworkSettings.LogUploadsDataTypeEnabled, this.wirelessNetworkSettings.LogUploadsDataTypeEnabled, "Log Uploads"))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The label null check covers the handler being raised while InitializeComponent is still
        /// assigning the named fields. In that case nothing is touched, and the constructor or the
        /// ContentDownloadsRestricted setter brings the controls up to date later.
        /// </summary>
        private void cbLimitContentDownloads_Checked(object sender, RoutedEventArgs e)
        {
            if (this.lblStartOfRange != null)
            {
                Boolean val = (Boolean)cbLimitContentDownloads.IsChecked;
                this.cbStartOfRangeHour.IsEnabled = val;
                this.cbStartOfRangeMinute.IsEnabled = val;
                this.cbEndOfRangeHour.IsEnabled = val;
                this.cbEndOfRangeMinute.IsEnabled = val;
                this.lblStartOfRange.IsEnabled = val;
                this.lblEndOfRange.IsEnabled = val;

                // Shows or hides the panels' in-window rate settings so that they follow the
                // restriction checkbox.
                this.UpdateContentDownloadWindowUI();
            }
        }

        /// <summary>
        /// Enables the four health-update time combo boxes and their labels to match the checkbox.
        /// Unlike the content handler, it has no guard for fields not yet assigned.
        /// </summary>
        private void cbLimitHealthUpdates_Checked(object sender, RoutedEventArgs e)
        {
            Boolean val = (Boolean)cbLimitHealthUpdates.IsChecked;
            this.cbStartOfRangeHourHealthUpdates.IsEnabled = val;
            this.cbStartOfRangeMinuteHealthUpdates.IsEnabled = val;
            this.cbEndOfRangeHourHealthUpdates.IsEnabled = val;
            this.cbEndOfRangeMinuteHealthUpdates.IsEnabled = val;

            this.lblStartOfRangeHealthUpdates.IsEnabled = val;
            this.lblEndOfRangeHealthUpdates.IsEnabled = val;
        }

        /// <summary>
        /// One checkbox drives both panels, so the wired and wireless in-window settings always
        /// show or hide together.
        /// </summary>
        private void UpdateContentDownloadWindowUI()
        {
            this.wiredNetworkSettings.DisplayDuringContentDownloadWindow((bool)cbLimitContentDownloads.IsChecked);
            this.wirelessNetworkSettings.DisplayDuringContentDownloadWindow((bool)cbLimitContentDownloads.IsChecked);
        }

        /// <summary>
        /// Each range combo item carries its numeric value as a string Tag, which is parsed here.
        /// An item must be selected, because a SelectedIndex of -1 makes Items[-1] throw. A
        /// non-numeric Tag makes Convert.ToInt32 throw.
        /// </summary>
        private int GetIntFromRangeCB(ComboBox cb)
        {
            int i = cb.SelectedIndex;
            ComboBoxItem cbi = (ComboBoxItem)cb.Items[i];
            string val = (string)cbi.Tag;
            int time = Convert.ToInt32(val);
            return time;
        }

        /// <summary>
        /// Selects the first item whose Tag equals the decimal text of val, for example "7" for 7.
        /// If no item matches, the current selection is left as it was and no error is raised.
        /// </summary>
        private void SetRangeCBFromInt(ComboBox cb, int val)
        {
            string valString = val.ToString();

            int i = 0;
            foreach (ComboBoxItem cbi in cb.Items)
            {
                string tag = (string)cbi.Tag;
                if (tag == valString)
                {
                    cb.SelectedIndex = i;
                    return;
                }

                i++;
            }
        }

        public bool ContentDownloadsRestricted
        {
            get { return (bool)cbLimitContentDownloads.IsChecked; }
            // The panels are refreshed directly so that they follow the value even when no Checked
            // event runs, such as on unchecking or when the value is unchanged.
            set
            {
                cbLimitContentDownloads.IsChecked = value;
                UpdateContentDownloadWindowUI();
            }
        }

        /// <summary>
        /// Both results are minutes. startOfRange is minutes after midnight, and rangeLength is the
        /// window length, wrapping past midnight. For 22:30 to 02:00, the start is 1350 and the end
        /// is 120, so the duration is -1230; adding 1440 gives 210. Equal start and end give a
        /// duration of 0, not a full day.
        /// </summary>
        private void GetDownloadRange(int startHour, int startMinute, int endHour, int endMinute, ref string startOfRange, ref string rangeLength)
        {
            int totalStartingMinutes = (startHour * 60) + startMinute;
            int totalEndingMinutes = (endHour * 60) + endMinute;
            int maxValidMinute = 24 * 60 - 1;

            int duration = totalEndingMinutes - totalStartingMinutes;
            if (duration < 0)
            {
                duration += maxValidMinute + 1;
            }

            startOfRange = totalStartingMinutes.ToString();
            rangeLength = duration.ToString();
        }

        /// <summary>
        /// The caller receives the values as decimal strings through the ref parameters. All four
        /// content-window combo boxes must have a selection.
        /// </summary>
        public void GetContentDownloadRange(ref string startOfRange, ref string rangeLength)
        {
            GetDownloadRange(GetIntFromRangeCB(this.cbStartOfRangeHour),
                GetIntFromRangeCB(this.cbStartOfRangeMinute),
                GetIntFromRangeCB(this.cbEndOfRangeHour),
                GetIntFromRangeCB(this.cbEndOfRangeMinute),
                ref startOfRange,
                ref rangeLength);
        }

        /// <summary>
        /// Same computation as the content window, read from the health-update combo boxes.
        /// </summary>
        public void GetHealthUpdateRange(ref string startOfRange, ref string rangeLength)
        {
            GetDownloadRange(GetIntFromRangeCB(this.cbStartOfRangeHourHealthUpdates),
                GetIntFromRangeCB(this.cbStartOfRangeMinuteHealthUpdates),
                GetIntFromRangeCB(this.cbEndOfRangeHourHealthUpdates),
                GetIntFromRangeCB(this.cbEndOfRangeMinuteHealthUpdates),
                ref startOfRange,
                ref rangeLength);
        }

        /// <summary>
        /// Minutes after midnight, built from the hour and minute combos. For example, hour 22 and
        /// minute 30 give 1350.
        /// </summary>
        public int ContentDownloadRangeStart
        {
            get
            {
                int hours = GetIntFromRangeCB(this.cbStartOfRangeHour);
                int minutes = GetIntFromRangeCB(this.cbStartOfRangeMinute);

                return (hours * 60) + minutes;
            }

            set
            {
                // Splits minutes back into combo values: 1350 gives hours 22 and minutes 30. If
                // either part has no matching Tag, SetRangeCBFromInt leaves that combo unchanged.
                int hours = value / 60;
                int minutes = value % 60;

                SetRangeCBFromInt(this.cbStartOfRangeHour, hours);
                SetRangeCBFromInt(this.cbStartOfRangeMinute, minutes);
            }
        }

        public int ContentDownloadRangeEnd
        {
            get
            {
                int hours = GetIntFromRangeCB(this.cbEndOfRangeHour);
                int minutes = GetIntFromRangeCB(this.cbEndOfRangeMinute);

                return (hours * 60) + minutes;
            }

            set
            {
                int hours = value / 60;
                int minutes = value % 60;

                SetRangeCBFromInt(this.cbEndOfRangeHour, hours);
                SetRangeCBFromInt(this.cbEndOfRangeMinute, minutes);
            }
        }

        /// <summary>
        /// Only the checkbox is set here. Enabling the health time combo boxes is left to the
        /// checkbox's Checked handler.
        /// </summary>
        public bool HeartbeatsRestricted
        {
            get { return (bool)cbLimitHealthUpdates.IsChecked; }
            set { cbLimitHealthUpdates.IsChecked = value; }
        }

        public int UploadHealthRangeStart
        {
            get
            {
                int hours = GetIntFromRangeCB(this.cbStartOfRangeHourHealthUpdates);
                int minutes = GetIntFromRangeCB(this.cbStartOfRangeMinuteHealthUpdates);

                return (hours * 60) + minutes;
            }

            set
            {
                int hours = value / 60;
                int minutes = value % 60;

                SetRangeCBFromInt(this.cbStartOfRangeHourHealthUpdates, hours);
                SetRangeCBFromInt(this.cbStartOfRangeMinuteHealthUpdates, minutes);
            }
        }

        public int UploadHealthRangeEnd
        {
            get
            {
                int hours = GetIntFromRangeCB(this.cbEndOfRangeHourHealthUpdates);
                int minutes = GetIntFromRangeCB(this.cbEndOfRangeMinuteHealthUpdates);

                return (hours * 60) + minutes;
            }

            set
            {
                int hours = value / 60;
                int minutes = value % 60;

                SetRangeCBFromInt(this.cbEndOfRangeHourHealthUpdates, hours);
                SetRangeCBFromInt(this.cbEndOfRangeMinuteHealthUpdates, minutes);
            }
        }

        /// <summary>
        /// Read-only. It is meaningful only when the constructor made the checkbox visible, which
        /// needs both alrovik and setup.
        /// </summary>
        public bool ALROVIKCopyContent
        {
            get { return (bool)cbALROVIKCopyContent.IsChecked; }
        }

        /// <summary>
        /// Each of these visibility setters applies the same value to both panels, so a data type
        /// is never shown on one link and hidden on the other.
        /// </summary>
        public void SetContentDataTypeVisibility(bool visible)
        {
            this.wiredNetworkSettings.SetContentDataTypeVisibility(visible);
            this.wirelessNetworkSettings.SetContentDataTypeVisibility(visible);
        }

        public void SetTextFeedsDataTypeVisibility(bool visible)
        {
            this.wiredNetworkSettings.SetTextFeedsDataTypeVisibility(visible);
            this.wirelessNetworkSettings.SetTextFeedsDataTypeVisibility(visible);
        }

        public void SetMediaFeedsDataTypeVisibility(bool visible)
        {
            this.wiredNetworkSettings.SetMediaFeedsDataTypeVisibility(visible);
            this.wirelessNetworkSettings.SetMediaFeedsDataTypeVisibility(visible);
        }

        public void SetHealthDataTypeVisibility(bool visible)
        {
            this.wiredNetworkSettings.SetHealthDataTypeVisibility(visible);
            this.wirelessNetworkSettings.SetHealthDataTypeVisibility(visible);
        }

        public void SetLogsDataTypeVisibility(bool visible)
        {
            this.wiredNetworkSettings.SetLogsDataTypeVisibility(visible);
            this.wirelessNetworkSettings.SetLogsDataTypeVisibility(visible);
        }

        public bool SpecifyHostname
        {
            get { return (bool)cbSpecifyHostname.IsChecked; }
            set { cbSpecifyHostname.IsChecked = value; } 
        }

        private string _hostName = string.Empty;
        /// <summary>
        /// A plain field with no change notification. The hostname text box writes into it through
        /// its binding when ValueIsValid calls UpdateSource.
        /// </summary>
        public string Hostname
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        /// <summary>
        /// Set-only. It collapses the whole proxy group when proxy editing is not supported.
        /// </summary>
        public bool SupportEditingProxy
        {
            set { this.gbSpecifyProxy.Visibility = value ? System.Windows.Visibility.Visible : Visibility.Collapsed; }
        }

        public bool UseProxy
        {
            get { return (bool)cbUseProxy.IsChecked; }
            // UpdateUseProxyEnabled is called directly because setting IsChecked to its current
            // value raises no Checked event.
            set { cbUseProxy.IsChecked = value; UpdateUseProxyEnabled(); }
        }

        private string _proxyAddress = string.Empty;
        /// <summary>
        /// Filled by the proxy address text box's binding. okButton_Click validates it only while
        /// UseProxy is checked.
        /// </summary>
        public string ProxyAddress
        {
            get { return _proxyAddress; }
            set { _proxyAddress = value; }
        }

        private string _proxyPort = string.Empty;
        public string ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }

        private void cbUseProxy_Checked(object sender, RoutedEventArgs e)
        {
            UpdateUseProxyEnabled();
        }

        /// <summary>
        /// Enables or disables the proxy fields and the bypass-host list together with the Use
        /// Proxy checkbox. The host list is validated only when the proxy is used, so it is
        /// inactive otherwise.
        /// </summary>
        private void UpdateUseProxyEnabled()
        {
            // some operations might cause Checked event fired before initialization
            if (this.lblProxyAddress != null)
            {
                bool bChecked = (bool)cbUseProxy.IsChecked;
                this.lblProxyAddress.IsEnabled = bChecked;
                this.txtBoxProxyAddress.IsEnabled = bChecked;
                this.lblProxyPort.IsEnabled = bChecked;
                this.txtBoxProxyPort.IsEnabled = bChecked;
                this.btnAddHost.IsEnabled = bChecked;
                this.lvHostNames.IsEnabled = bChecked;
            }
        }

        /// <summary>
        /// With wireless disabled, the wired link is the only one, so every data type is forced on
        /// for it. Setting the panel's Enable... members to false stops the user turning them off,
        /// which keeps ValidateDataTypesEnabled passing. With wireless enabled, nothing changes.
        /// </summary>
        public void UpdateDataTypesEnabled()
        {
            if (!_wirelessEnabled)
            {
                this.ContentDataTypeEnabledWired = true;
                this.TextFeedsDataTypeEnabledWired = true;
                this.HealthDataTypeEnabledWired = true;
                this.MediaFeedsDataTypeEnabledWired = true;
                this.LogUploadsDataTypeEnabledWired = true;
                this.wiredNetworkSettings.EnableContentDataTypeEnabled = false;
                this.wiredNetworkSettings.EnableTextFeedsDataTypeEnabled = false;
                this.wiredNetworkSettings.EnableHealthDataTypeEnabled = false;
                this.wiredNetworkSettings.EnableMediaFeedsDataTypeEnabled = false;
                this.wiredNetworkSettings.EnableLogUploadsDataTypeEnabled = false;
            }
        }

        public bool NetworkDiagnosticsEnabled
        {
            get { return (bool)cbEnableNetworkDiagnostics.IsChecked; }
            set { cbEnableNetworkDiagnostics.IsChecked = value; }
        }

        public bool TestEthernetEnabled
        {
            get { return (bool)cbTestEthernet.IsChecked; }
            set { cbTestEthernet.IsChecked = value; }
        }

        public bool TestWirelessEnabled
        {
            get { return (bool)cbTestWireless.IsChecked; }
            set { cbTestWireless.IsChecked = value; }
        }

        public bool TestInternetEnabled
        {
            get { return (bool)cbTestInternet.IsChecked; }
            set { cbTestInternet.IsChecked = value; }
        }

        private void tiDiagnostics_GotFocus(object sender, RoutedEventArgs e)
        {
            UpdateTestWirelessEnabled();
        }

        private void cbEnableNetworkDiagnostics_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTestWirelessEnabled();
        }

        private void cbEnableNetworkDiagnostics_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTestWirelessEnabled();
        }

        /// <summary>
        /// The wireless test can be ticked only when diagnostics are on and wireless is enabled. It
        /// is re-evaluated on each diagnostics toggle and whenever the diagnostics tab gains focus.
        /// </summary>
        private void UpdateTestWirelessEnabled()
        {
            this.cbTestWireless.IsEnabled = (bool)this.cbEnableNetworkDiagnostics.IsChecked && this._wirelessEnabled == true;
        }

        /// <summary>
        /// Splits a host list into the caller's three outputs. An entry whose label matches one of
        /// the two built-in labels and has BypassProxy set raises only the matching flag. Every
        /// other entry adds its HostName to bypassProxyHosts. The outputs are reset first, so an
        /// empty list gives two false flags and an empty host list.
        /// </summary>
        public static void SetBypassProxyValues(ObservableCollection<NetworkHost> networkHosts, out bool bypassProxyFenmeTecNetwork, out bool bypassProxyFenmeTecNetworkFeeds, out List<string> bypassProxyHosts)
        {
            bypassProxyFenmeTecNetwork = false;
            bypassProxyFenmeTecNetworkFeeds = false;

            bypassProxyHosts = new List<string>();

            foreach (NetworkHost nh in networkHosts)
            {
                if (nh.Label == "FenmeTec Network" && nh.BypassProxy == true)
                {
                    bypassProxyFenmeTecNetwork = true;
                }
                else if (nh.Label == "FenmeTec Network Feeds" && nh.BypassProxy == true)
                {
                    bypassProxyFenmeTecNetworkFeeds = true;
                }
                else
                {
                    bypassProxyHosts.Add(nh.HostName);
                }
            }
        }

        /// <summary>
        /// Backing list shown in lvHostNames. The setter keeps the two built-in entries first,
        /// followed by the manually added hosts.
        /// </summary>
        private ObservableCollection<NetworkHost> _networkHosts = new ObservableCollection<NetworkHost>();
        public ObservableCollection<NetworkHost> NetworkHosts
        {
            get
            {
                // Returns a new collection holding only entries marked to bypass the proxy. The
                // entries themselves are the same objects as in _networkHosts, not copies.
                ObservableCollection<NetworkHost> networkHosts = new ObservableCollection<NetworkHost>();

                foreach (NetworkHost nh in _networkHosts)
                {
                    if (nh.BypassProxy == true)
                    {
                        if (nh.ManuallyAdded == true)
                        {
                            // For a manually added entry the label is what the user edits, so it
                            // is copied over HostName on the shared object before the entry is
                            // handed out. An entry labelled with some name leaves with that name
                            // as its host name too.
                            nh.HostName = nh.Label;
                        }
                        networkHosts.Add(nh);
                    }
                }

                return networkHosts;
            }
            set
            {
                // Cleared in place rather than replaced, so lvHostNames stays bound to the same
                // collection.
                _networkHosts.Clear();
                bool bypassProxyFenmeTecNetwork = false;
                bool bypassProxyFenmeTecNetworkFeeds = false;
                List<string> bypassProxyHosts = new List<string>();

                AdvancedNetworkSetupDlg.SetBypassProxyValues(value, out bypassProxyFenmeTecNetwork, out bypassProxyFenmeTecNetworkFeeds, out bypassProxyHosts);

                // The two built-in entries are always recreated, with host names from
                // configuration and bypass flags taken from the incoming list. A round trip
                // through the getter, which drops them when not bypassing, therefore brings them
                // back with BypassProxy false.
                NetworkHost alrovik = AddBSNetworkHost("HandlersBaseAddress", "FenmeTec Network", bypassProxyFenmeTecNetwork);
                _networkHosts.Add(alrovik);

                NetworkHost alrovikFeeds = AddBSNetworkHost("FWManifestFilesBaseAddress", "FenmeTec Network Feeds", bypassProxyFenmeTecNetworkFeeds);
                _networkHosts.Add(alrovikFeeds);

                foreach (string hostName in bypassProxyHosts)
                {
                    // Every remaining host comes back as an editable manual entry, with label and
                    // host name both set to the host string and bypass on.
                    NetworkHost nh = new NetworkHost() { Label = hostName, HostName = hostName, BypassProxy = true, ManuallyAdded = true };
                    _networkHosts.Add(nh);
                }
            }
        }

        /// <summary>
        /// Builds a non-manual entry. Built-in entries are read-only in the list and cannot be
        /// deleted, because of the Loaded handlers below.
        /// </summary>
        public static NetworkHost AddBSNetworkHost(string configManagerKey, string hostLabel, bool bypassProxy)
        {
            string handlersHostName = GetALROVIKHostName(configManagerKey);

            NetworkHost nh = new NetworkHost() { Label = hostLabel, HostName = handlersHostName, BypassProxy = bypassProxy, ManuallyAdded = false };
            return nh;
        }

        /// <summary>
        /// The app setting under the given key must hold an absolute URI, and only its host part is
        /// kept. A missing key passes null to the Uri constructor, which throws
        /// ArgumentNullException, and a malformed value throws UriFormatException.
        /// </summary>
        public static string GetALROVIKHostName(string configManagerKey)
        {
            Uri uriHost = new Uri(System.Configuration.ConfigurationManager.AppSettings[configManagerKey]);
            return uriHost.Host;
        }

        /// <summary>
        /// Each row's text box carries its NetworkHost in Tag. Only manually added hosts can be
        /// edited; built-in ones are read-only.
        /// </summary>
        private void txtBoxHostName_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            NetworkHost nh = tb.Tag as NetworkHost;
            if (nh.ManuallyAdded == true)
            {
                tb.IsReadOnly = false;
            }
            else
            {
                tb.IsReadOnly = true;
            }
        }

        private void cbBypassProxy_Loaded(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            NetworkHost nh = cb.Tag as NetworkHost; 
        }

        /// <summary>
        /// Deleting follows the same rule: only manually added hosts can be removed, so the two
        /// built-ins stay in the list.
        /// </summary>
        private void btnDeleteHost_Loaded(object sender, RoutedEventArgs e)
        {
            Hyperlink btn = sender as Hyperlink;
            NetworkHost nh = btn.Tag as NetworkHost;
            if (nh.ManuallyAdded == true)
            {
                btn.IsEnabled = true;
            }
            else
            {
                btn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Adds a blank, bypassing, manual entry. The observable collection puts a new row in the
        /// list for the user to fill in.
        /// </summary>
        private void btnAddHost_Click(object sender, RoutedEventArgs e)
        {
            NetworkHost nh = new NetworkHost() { Label = string.Empty, HostName = string.Empty, BypassProxy = true, ManuallyAdded = true };
            _networkHosts.Add(nh);
        }

        private void btnAddHost_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Swaps the add button image from an application resource. The resource must exist,
            // since a null result from TryFindResource would fail at img.Source.
            Image img = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
            this.imgAddHost.Source = img.Source;
        }

        private void btnAddHost_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image img = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
            this.imgAddHost.Source = img.Source;
        }

        /// <summary>
        /// Removes the row's entry by reference from the backing collection, which also removes the
        /// row from the list.
        /// </summary>
        private void btnDeleteHost_Click(object sender, RoutedEventArgs e)
        {
            Hyperlink btn = sender as Hyperlink;
            NetworkHost nh = btn.Tag as NetworkHost;
            _networkHosts.Remove(nh);
        }

        /// <summary>
        /// Walks the bypassing entries, with manual host names already synced from their labels,
        /// and collects them into networkHosts. On success the NetworkHosts setter rebuilds
        /// _networkHosts from that list. Entries whose bypass was cleared then disappear, apart
        /// from the two built-ins, which the setter always recreates.
        /// </summary>
        private bool ValidateNetworkHosts()
        {
            ObservableCollection<NetworkHost> networkHosts = new ObservableCollection<NetworkHost>();
            try
            {
                foreach(NetworkHost nh in this.NetworkHosts)
                {
                    UriHostNameType hostNameType = Uri.CheckHostName(nh.HostName);
                    Trace.WriteLine("hostNameType for " + nh.HostName + " is " + hostNameType.ToString());
                    // Comparing the enum name against "dns" is the same as testing for
                    // UriHostNameType.Dns. Names of any other kind go on to be tried as a full
                    // URL.
                    if (hostNameType.ToString().ToLower() != "dns")
                    {
                        // In case they did the silly thing of using PAC format (http://blah) here
                        try
                        {
                            // If the value is a full URL with a scheme, its Host is extracted.
                            // Text that does not parse as an absolute URI throws here and is
                            // handled by the inner catch.
                            Uri testUri = new Uri(nh.HostName);
                            String hostString = testUri.Host;

                            UriHostNameType hostStringType = Uri.CheckHostName(hostString);
                            Trace.WriteLine("hostNameType for " + hostString + " is " + hostStringType.ToString());
                            if (hostStringType.ToString().ToLower() == "dns")
                            {
                                // Yes replaces the entry's host name with the extracted host. No
                                // and Cancel both return false and leave the dialog open for
                                // editing.
                                if (MessageBox.Show(nh.HostName + " is not a host name. Use " + hostString + " as the host name?", "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Yes)
                                {
                                    nh.HostName = hostString;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                MessageBox.Show(nh.HostName + " is neither a valid host name nor a valid URL.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                                Trace.WriteLine(nh.HostName + " is not a valid specifier for a Uri");
                            }
                        }
                        catch
                        {
                            MessageBox.Show(nh.HostName + " is neither a valid host name nor a valid URL.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                            Trace.WriteLine(nh.HostName + " is not a valid specifier for a Uri");
                            return false;
                        }
                    }
                    networkHosts.Add(nh);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error validating host names.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                Trace.WriteLine("Error validating host names: " + e.Message);
            }

            // The setter keeps only non-built-in host names as manual entries and recreates the
            // built-ins. Any host name corrected above becomes that entry's label as well.
            this.NetworkHosts = networkHosts;
            return true;
        }

        /// <summary>
        /// Sets the authentication checkbox caption to suit the link type: WPA Enterprise wording
        /// on the wireless tab, 802.1X wording on the wired tab. GotFocus is a bubbling routed
        /// event, so it also runs when a control inside the tab gains focus.
        /// </summary>
        private void ti_GotFocus(object sender, RoutedEventArgs e)
        {
            TabItem ti = (TabItem)sender;
            if (ti.Name == "tiWireless")
            {
                this.wirelessNetworkSettings.setEnableWPAOr802Label("Enable WPA Enterprise Authentication");
            }
            else if (ti.Name == "tiWired")
            {
                this.wiredNetworkSettings.setEnableWPAOr802Label("Enable 802.1X Authentication");
            }
        }
    }
}
