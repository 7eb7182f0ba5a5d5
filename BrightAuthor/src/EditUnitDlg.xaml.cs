/*
 * Presents a modal WPF window for editing a player unit's settings in one of two layouts. The
 * alrovik layout shows the unit name, group and diagnostic web server fields; the other layout
 * shows the web folder URL and log upload handler fields. A caller sets the public properties
 * after construction, shows the window, and reads the properties back once okButton_Click has set
 * DialogResult to true. That happens only after the name, the description and, when wireless is
 * on, the SSID pass their checks. Many properties read and write controls directly, while the
 * network, rate-limit, download window, proxy and host settings live only in auto-properties and
 * fields. btnAdvancedNetworkSetup_Click copies those into an AdvancedNetworkSetupDlg and back.
 * Timezone selection is deferred: TimeZone stores a tag that SetCurrentTimezone applies once the
 * shared timezone XML resource has loaded.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using System.Linq;
using DraveTec;

namespace BrightAuthor
{
    public partial class EditUnitDlg : Window
    {
        /// <summary>
        /// Whole-string match of zero or more word characters, whitespace, and the punctuation #
        /// &amp; ( ) , ' . " / -; an empty name also matches. For example "Lobby #2 (east)" passes,
        /// while "Lobby@2" fails because @ is not in the set.
        /// </summary>
        private const string REGEX_UNIT_NAME = @"^[\w\s#&(),'.""\/\-]*$";
        /// <summary>
        /// Same character set as REGEX_UNIT_NAME plus @ and ?, so "Ask @ desk?" is a valid
        /// description but not a valid unit name.
        /// </summary>
        private const string REGEX_UNIT_DESCRIPTION = @"^[\w\s#&(),'.""\/@\?\-]*$";

        /// <summary>
        /// Timezone tag waiting to be selected; while it is empty, SetCurrentTimezone leaves the
        /// combo box unchanged.
        /// </summary>
        private string _timeZone = "";
        /// <summary>
        /// Backing store for SSID, which txtBoxSSID writes through its binding because its
        /// DataContext is this window.
        /// </summary>
        private string _ssid = "";

        /// <summary>
        /// Layout switch from the constructor, kept so btnAdvancedNetworkSetup_Click can pass it on
        /// and hide the health data type option when it is false.
        /// </summary>
        private bool _alrovik;
        private bool _remoteSnapshotEnabled;

        /// <summary>
        /// Snapshot settings are held as strings, exactly as the bound text boxes supply them; this
        /// class does no conversion or range check on them.
        /// </summary>
        private string _remoteSnapshotInterval = string.Empty;
        private string _remoteSnapshotMaxImages = string.Empty;
        private string _remoteSnapshotJpegQualityLevel = string.Empty;

        private bool _remoteSnapshotDisplayPortrait;

        /// <summary>
        /// Proxy settings and the host list are only stored here and handed to
        /// AdvancedNetworkSetupDlg; SupportEditingProxy is passed to that dialog but never copied
        /// back from it.
        /// </summary>
        private bool _supportEditingProxy = false;
        private bool _useProxy = false;
        private string _proxyAddress = "";
        private string _proxyPort = "";
        private ObservableCollection<NetworkHost> _networkHosts = new ObservableCollection<NetworkHost>();

        /// <summary>
        /// Connection type names in first and second priority; both start as "Wired" until a
        /// priority setter or a swap button assigns "Wireless" to one of them.
        /// </summary>
        private string _networkConnectionPriority0 = "Wired";
        private string _networkConnectionPriority1 = "Wired";

        /// <summary>
        /// Wired network settings with no control in this window; they pass between the caller and
        /// AdvancedNetworkSetupDlg and change only when that dialog returns true.
        /// </summary>
        public bool UseDHCPWired { get; set; }
        public string StaticIPAddressWired { get; set; }
        public string SubnetMaskWired { get; set; }
        public string GatewayWired { get; set; }
        public string DNS1Wired { get; set; }
        public string DNS2Wired { get; set; }
        public string DNS3Wired { get; set; }
        public string RateLimitModeOutsideWindowWired { get; set; }
        public int RateLimitRateOutsideWindowWired { get; set; }
        public string RateLimitModeInWindowWired { get; set; }
        public int RateLimitRateInWindowWired { get; set; }
        public string RateLimitModeInitialDownloadsWired { get; set; }
        public int RateLimitRateInitialDownloadsWired { get; set; }
        public bool ContentDataTypeEnabledWired { get; set; }
        public bool TextFeedsDataTypeEnabledWired { get; set; }
        public bool HealthDataTypeEnabledWired { get; set; }
        public bool MediaFeedsDataTypeEnabledWired { get; set; }
        public bool LogUploadsDataTypeEnabledWired { get; set; }

        /// <summary>
        /// Wireless counterparts of the wired settings, handled the same way. The InitialDownloads
        /// rate-limit pairs, wired and wireless, are not passed to the advanced dialog, so they
        /// keep whatever the caller sets.
        /// </summary>
        public bool UseDHCPWireless { get; set; }
        public string StaticIPAddressWireless { get; set; }
        public string SubnetMaskWireless { get; set; }
        public string GatewayWireless { get; set; }
        public string DNS1Wireless { get; set; }
        public string DNS2Wireless { get; set; }
        public string DNS3Wireless { get; set; }
        public string RateLimitModeOutsideWindowWireless { get; set; }
        public int RateLimitRateOutsideWindowWireless { get; set; }
        public string RateLimitModeInWindowWireless { get; set; }
        public int RateLimitRateInWindowWireless { get; set; }
        public string RateLimitModeInitialDownloadsWireless { get; set; }
        public int RateLimitRateInitialDownloadsWireless { get; set; }
        public bool ContentDataTypeEnabledWireless { get; set; }
        public bool TextFeedsDataTypeEnabledWireless { get; set; }
        public bool HealthDataTypeEnabledWireless { get; set; }
        public bool MediaFeedsDataTypeEnabledWireless { get; set; }
        public bool LogUploadsDataTypeEnabledWireless { get; set; }

        /// <summary>
        /// Order matters here: InitializeComponent must run before any control is touched. The
        /// timezone provider's DataChanged handler is attached before InitialLoad, so a TimeZone
        /// set by the caller is applied once the data arrives. baBrightWallDevice may be null; when
        /// it is given, its group, wall and screen number are shown in place of the group combo
        /// box.
        /// </summary>
        public EditUnitDlg(ObservableCollection<EditGroup> groupList, bool alrovik, BABrightWallDeviceScreen baBrightWallDevice)
        {
            _alrovik = alrovik;

            InitializeComponent();

            // GroupName and GroupID read the selected EditGroup back from this list by index.
            cbGroups.ItemsSource = groupList;

            XmlDataProvider dataProviderLocalTimeZones = (XmlDataProvider)Application.Current.TryFindResource("xmlTimezoneData");
            // If the data has already loaded when TimeZone is set, its setter applies the tag
            // directly; otherwise this handler does it after loading.
            dataProviderLocalTimeZones.DataChanged += Timezone_DataChanged;
            dataProviderLocalTimeZones.InitialLoad();

            // Wireless state and credentials are seeded from user preferences here, so a caller
            // who sets these properties afterwards overrides them. Setting NetworkingUseWireless
            // also enables or disables the wireless controls.
            NetworkingUseWireless = UserPreferences.NetworkingUseWireless;
            SSID = UserPreferences.SSID;
            Passphrase = UnitSetupDlg.DecryptStringFromObfuscatedPassphrase(UserPreferences.Passphrase);

            // The SSID box binds to this window so ValueIsValid can push its text into SSID and
            // run the binding's validation.
            txtBoxSSID.DataContext = this;

            // These snapshot controls bind to the RemoteSnapshot* properties of this window.
            cbEnableRemoteSnapshot.DataContext = this;
            txtBoxRemoteSnapshotInterval.DataContext = this;
            txtBoxRemoteSnapshotMaxImages.DataContext = this;
            txtBoxRemoteJpegQualityLevel.DataContext = this;
            cbRemoteSnapshotsLandscape.DataContext = this;

            // alrovik switches the layout. When true, it shows unit name, group and diagnostic web
            // server fields. When false, it shows the web folder URL and log handler fields.
            if (alrovik)
            {
                this.Title = BrightAuthorUtils.GetLocalizedString("EditUnitEditUnit");

                gridUnitSpec.Visibility = Visibility.Visible;
                rectUnitSetupDivider.Visibility = Visibility.Visible;
                gridEnableDWS.Visibility = Visibility.Visible;
                lblGroups.Visibility = Visibility.Visible;
                cbGroups.Visibility = Visibility.Visible;
                lblURLForWebFolder.Visibility = Visibility.Hidden;
                txtBoxSimpleNetworkingURL.Visibility = Visibility.Hidden;
                spSFN.Visibility = Visibility.Hidden;
            }
            else
            {
                this.Title = BrightAuthorUtils.GetLocalizedString("EditUnitSimpleFileNetworkingParameters");

                gridUnitSpec.Visibility = Visibility.Hidden;
                rectUnitSetupDivider.Visibility = Visibility.Hidden;
                gridUpdateHealthFrequency.Visibility = Visibility.Hidden;
                gridEnableDWS.Visibility = Visibility.Hidden;
                lblGroups.Visibility = Visibility.Hidden;
                cbGroups.Visibility = Visibility.Hidden;

                lblURLForWebFolder.Visibility = Visibility.Visible;
                txtBoxSimpleNetworkingURL.Visibility = Visibility.Visible;
                spSFN.Visibility = Visibility.Visible;
            }

            // A BrightWall device swaps the group picker for read-only labels. lblGroups keeps the
            // visibility set by the layout branch above, so outside the alrovik layout the group
            // label stays hidden.
            if (baBrightWallDevice != null)
            {
                cbGroups.Visibility = Visibility.Hidden;
                lblGroups.Content = "BrightWall Group:";

                // BrightWallGroup, BrightWall and BrightWallScreen are dereferenced without
                // checks, so each must be set on the device.
                lblBrightWallGroup.Content = baBrightWallDevice.BrightWallGroup.Name;
                lblBrightWallGroup.Visibility = Visibility.Visible;

                lblBrightWall.Visibility = Visibility.Visible;
                lblBrightWallValue.Visibility = Visibility.Visible;
                lblBrightWallScreen.Visibility = Visibility.Visible;
                lblBrightWallScreenValue.Visibility = Visibility.Visible;

                lblBrightWallValue.Content = baBrightWallDevice.BrightWall.Name;
                lblBrightWallScreenValue.Content = baBrightWallDevice.BrightWallScreen.Number.ToString();

            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: name, then description, then the SSID
        /// only when wireless is enabled. Only when all pass is DialogResult set, which closes the
        /// window and makes ShowDialog return true; any failure leaves the window open. For
        /// example, the name "Kiosk@1" shows InvalidUnitName and the description is never checked.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!Regex.IsMatch(UnitName, REGEX_UNIT_NAME))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidUnitName"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (!Regex.IsMatch(Description, REGEX_UNIT_DESCRIPTION))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidUnitDescription"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (NetworkingUseWireless && !ValueIsValid(txtBoxSSID))
            {
                // do not exit from the dialog
            }
            else
            {
                DialogResult = true;
            }
         }

        /// <summary>
        /// Applies any tag that was stored before the timezone data was ready.
        /// </summary>
        private void Timezone_DataChanged(System.Object sender, EventArgs e)
        {
            SetCurrentTimezone();
        }

        /// <summary>
        /// Searches the children of each top-level "timezones" node for the element whose tag
        /// attribute equals _timeZone, then selects that position in cbTimezones. This relies on
        /// the combo box listing the same child elements in the same order. If no tag matches, the
        /// current selection is left as it was.
        /// </summary>
        private void SetCurrentTimezone()
        {
            if (_timeZone != "")
            {
                XmlDataProvider xmlDataTimezones = (XmlDataProvider)Application.Current.TryFindResource("xmlTimezoneData");
                IQueryable xmlTimezoneNode = ((ICollection)xmlDataTimezones.Data).AsQueryable();

                foreach (XmlNode topNode in xmlTimezoneNode)
                {
                    if (topNode.Name == "timezones")
                    {
                        int numberTimeZones = topNode.ChildNodes.Count;

                        // timezoneNum doubles as the combo box index, so the child position and
                        // the item position must line up.
                        for (int timezoneNum = 0; timezoneNum < numberTimeZones; timezoneNum++)
                        {
                            XmlElement nextTimeZone = (XmlElement)topNode.ChildNodes[timezoneNum];

                            if (nextTimeZone.GetAttribute("tag") == _timeZone)
                            {
                                cbTimezones.SelectedIndex = timezoneNum;
                                break;
                            }
                        }
                    }
                }
            }
        }


     #region Public Properties

        public string UnitName
        {
            get { return txtBoxUnitName.Text; }
            set { txtBoxUnitName.Text = value; }
        }

        /// <summary>
        /// Maps the two radio buttons to "unitNameOnly" and "appendUnitIDToUnitName". The setter
        /// treats any other value, null included, as appending the unit ID.
        /// </summary>
        public string UnitNamingMethod
        {
            get { return (rbUnitNameOnly.IsChecked.Value ? "unitNameOnly" : "appendUnitIDToUnitName"); }
            set 
            {
                if (value == "unitNameOnly")
                {
                    rbUnitNameOnly.IsChecked = true;
                    rbAppendUnitID.IsChecked = false;
                }
                else
                {
                    rbUnitNameOnly.IsChecked = false;
                    rbAppendUnitID.IsChecked = true;
                }
                    
            }
        }

        /// <summary>
        /// Returns "" when nothing is selected. The setter selects the first group whose Name
        /// equals value and falls back to index 0 when none match.
        /// </summary>
        public string GroupName
        {
            get
            {
                int index = cbGroups.SelectedIndex;

                if (index < 0)
                {
                    return "";
                }

                EditGroup selectedGroup = (EditGroup)cbGroups.Items[index];

                return selectedGroup.Name;
            }

            set 
            {
                int groupIndex = 0;

                foreach (EditGroup nextEditGroup in cbGroups.Items)
                {
                    if (nextEditGroup.Name == value)
                    {
                        cbGroups.SelectedIndex = groupIndex;
                        return;
                    }

                    groupIndex++;
                }

                cbGroups.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Read-only: -1 when no group is selected, otherwise the Id of the selected EditGroup.
        /// </summary>
        public int GroupID
        {
            get
            {
                int index = cbGroups.SelectedIndex;

                if (index < 0)
                {
                    return -1;
                }

                EditGroup selectedGroup = (EditGroup)cbGroups.Items[index];

                return selectedGroup.Id;
            }

        }

        /// <summary>
        /// The getter falls back to the first timezone when none is selected, so it returns a tag
        /// whenever the list has items. The setter stores the tag and applies it at once only if
        /// the list is already loaded; otherwise Timezone_DataChanged applies it later.
        /// </summary>
        public string TimeZone
        {
            get
            {
                int index = cbTimezones.SelectedIndex;

                if (index < 0)
                {
                    index = 0;
                }

                XmlElement timeZoneElement = (XmlElement)cbTimezones.Items[index];

                return timeZoneElement.GetAttribute("tag"); 
            }
            set          
            { 
                _timeZone = value;

                if (cbTimezones.Items.Count > 0)
                {
                    SetCurrentTimezone();
                }
            }
        }

        public string Description
        {
            get { return txtBoxUnitDescription.Text; }
            set { txtBoxUnitDescription.Text = value; }
        }

        #region ComboBox functions

        /// <summary>
        /// Returns the integer held in the Tag of the selected ComboBoxItem, using the first item
        /// when nothing is selected. Tags are strings, so an item tagged "60" yields 60.
        /// </summary>
        private int GetCBValue(ComboBox cb)
        {
            int index = cb.SelectedIndex;

            if (index < 0)
            {
                index = 0;
            }

            return Convert.ToInt32(((ComboBoxItem)cb.Items[index]).Tag);
        }

        /// <summary>
        /// Selects the item whose Tag string equals value written in decimal; for example, 30
        /// matches Tag "30". If nothing matches, the current selection is left unchanged.
        /// </summary>
        private void SetCBValue(ComboBox cb, int value)
        {
            int selectedIndex = 0;
            string strValue = value.ToString();

            foreach (ComboBoxItem nextItem in cb.Items)
            {
                if ((string)nextItem.Tag == strValue)
                {
                    cb.SelectedIndex = selectedIndex;
                    break;
                }

                selectedIndex++;
            }
        }

        #endregion

        /// <summary>
        /// Reads and writes the Tag value of the chosen frequency item, not its position in the
        /// list.
        /// </summary>
        public int TimeBetweenNetConnects
        {
            get { return GetCBValue(cbNetConnectFrequency); }
            set { SetCBValue(cbNetConnectFrequency, value); }
        }

        /// <summary>
        /// The download and heartbeat windows have no control here; they round-trip through
        /// AdvancedNetworkSetupDlg, where the heartbeat pair maps to UploadHealthRangeStart and
        /// UploadHealthRangeEnd.
        /// </summary>
        public bool ContentDownloadsRestricted { get; set; }
        public int ContentDownloadRangeStart { get; set; }
        public int ContentDownloadRangeEnd { get; set; }

        public int TimeBetweenHeartbeats
        {
            get { return GetCBValue(cbUpdateHealthFrequency); }
            set { SetCBValue(cbUpdateHealthFrequency, value); }
        }

        public bool HeartbeatsRestricted { get; set; }
        public int HeartbeatsRangeStart { get; set; }
        public int HeartbeatsRangeEnd { get; set; }

        public string TimeServer
        {
            get { return txtBoxTimeServer.Text; }
            set { txtBoxTimeServer.Text = value; }
        }

        /// <summary>
        /// Returns the wired connection's priority as "0" (first) or "1", derived from which type
        /// sits in slot 0. The setter puts Wired first for "0" and Wireless first for any other
        /// value. For example, with "Wireless" in slot 0 this returns "1" and
        /// NetworkConnectionPriorityWireless returns "0".
        /// </summary>
        public string NetworkConnectionPriorityWired
        {
            get
            {
                string connectionPriority = "0";

                if (NetworkConnectionPriority0 == "Wireless")
                {
                    connectionPriority = "1";
                }

                return connectionPriority;
            }

            set
            {
                if (value == "0")
                {
                    NetworkConnectionPriority0 = "Wired";
                    NetworkConnectionPriority1 = "Wireless";
                }
                else
                {
                    NetworkConnectionPriority0 = "Wireless";
                    NetworkConnectionPriority1 = "Wired";
                }
            }
        }

        /// <summary>
        /// Mirror of NetworkConnectionPriorityWired. Setting either property rewrites both slots,
        /// so a caller needs to set only one of the two.
        /// </summary>
        public string NetworkConnectionPriorityWireless
        {
            get
            {
                string connectionPriority = "0";

                if (NetworkConnectionPriority0 == "Wired")
                {
                    connectionPriority = "1";
                }

                return connectionPriority;
            }

            set
            {
                if (value == "0")
                {
                    NetworkConnectionPriority0 = "Wireless";
                    NetworkConnectionPriority1 = "Wired";
                }
                else
                {
                    NetworkConnectionPriority0 = "Wired";
                    NetworkConnectionPriority1 = "Wireless";
                }
            }
        }

        /// <summary>
        /// The setter updates the wireless controls itself because assigning IsChecked its current
        /// value raises no Checked or Unchecked event.
        /// </summary>
        public bool NetworkingUseWireless
        {
            get { return cbEnableWireless.IsChecked.Value;}

            set
            {
                cbEnableWireless.IsChecked = value;

                if (value)
                {
                    UpdateWirelessUIElements(false);
                }
                else
                {
                    UpdateWirelessUIElements(true);
                }
            }
        }

        /// <summary>
        /// Plain backing property; the SSID text box updates it through its binding, at the latest
        /// when ValueIsValid calls UpdateSource.
        /// </summary>
        public string SSID  
        { 
            get { return _ssid; }
            set { _ssid = value; } 
        }

        /// <summary>
        /// Reads and writes the PasswordBox directly, because PasswordBox.Password is not a
        /// bindable dependency property.
        /// </summary>
        public string Passphrase
        {
            get
            {
                return txtBoxPassphrase.Password;
            }
            set
            {
                txtBoxPassphrase.Password = value;
            }
        }

        #region Validation
        /// <summary>
        /// Pushes the box's current text to its bound source so validation rules run now rather
        /// than on the binding's usual trigger. If the binding is then in error, it moves focus to
        /// the box and returns false. The text box must have a binding on TextProperty.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            if (Validation.GetHasError(tb) == true)
            {
                tb.Focus();
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// wired is true when wireless is off: the SSID, the passphrase and both priority buttons
        /// are disabled, and the labels are reset to show Wired first. Only the label text changes;
        /// the two priority fields keep their values, so NetworkConnectionPriorityWired still
        /// reports the stored order.
        /// </summary>
        private void UpdateWirelessUIElements(bool wired)
        {
            lblSSID.IsEnabled = !wired;
            lblPassphrase.IsEnabled = !wired;
            txtBoxSSID.IsEnabled = !wired;
            txtBoxPassphrase.IsEnabled = !wired;

            btnP0MoveNetworkConnectionDown.IsEnabled = !wired;
            btnP1MoveNetworkConnectionUp.IsEnabled = !wired;

            if (wired)
            {
                tbNetworkConnectionPriority0.Text = BrightAuthorUtils.GetLocalizedString("Wired");
                tbNetworkConnectionPriority1.Text = BrightAuthorUtils.GetLocalizedString("Wireless");
            }
        }

        public bool PlaybackLoggingEnabled
        {
            get
            {
                return cbEnablePlaybackLogging.IsChecked.Value;
            }

            set
            {
                cbEnablePlaybackLogging.IsChecked = value;
            }
        }

        public bool EventLoggingEnabled
        {
            get
            {
                return cbEnableEventLogging.IsChecked.Value;
            }

            set
            {
                cbEnableEventLogging.IsChecked = value;
            }
        }

        public bool DiagnosticLoggingEnabled
        {
            get
            {
                return cbEnableDiagnosticLogging.IsChecked.Value;
            }

            set
            {
                cbEnableDiagnosticLogging.IsChecked = value;
            }
        }

        public bool StateLoggingEnabled
        {
            get
            {
                return cbEnableStateLogging.IsChecked.Value;
            }

            set
            {
                cbEnableStateLogging.IsChecked = value;
            }
        }

        public bool VariableLoggingEnabled
        {
            get
            {
                return cbEnableVariableLogging.IsChecked.Value;
            }

            set
            {
                cbEnableVariableLogging.IsChecked = value;
            }
        }


        public bool UploadLogFilesAtBoot
        {
            get
            {
                return cbUploadOnBoot.IsChecked.Value;
            }

            set
            {
                cbUploadOnBoot.IsChecked = value;
            }
        }

        public bool UploadLogFilesAtSpecificTime
        {
            get
            {
                return cbUploadAtSpecificTime.IsChecked.Value;
            }

            set
            {
                cbUploadAtSpecificTime.IsChecked = value;
            }
        }

        /// <summary>
        /// Unlike GetCBValue, this has no fallback for an unselected combo box, so both time boxes
        /// need a selection before UploadLogFilesTime is read.
        /// </summary>
        private int GetIntFromRangeCB(ComboBox cb)
        {
            int index = cb.SelectedIndex;

            return Convert.ToInt32(((ComboBoxItem)cb.Items[index]).Tag);
        }

        /// <summary>
        /// Same matching as SetCBValue: selects the item whose Tag string equals val, and leaves
        /// the selection as it was when nothing matches.
        /// </summary>
        private void SetRangeCBFromInt(ComboBox cb, int val)
        {
            string strValue = val.ToString();
            int selectedIndex = 0;

            foreach (ComboBoxItem nextItem in cb.Items)
            {
                if ((string)nextItem.Tag == strValue)
                {
                    cb.SelectedIndex = selectedIndex;
                    break;
                }

                selectedIndex++;
            }
        }

        /// <summary>
        /// Time of day in minutes after midnight, split across the hour and minute combo boxes
        /// whose Tags hold the numbers. For example, hour 14 and minute 30 give 870, and setting
        /// 870 selects 870 / 60 = 14 and 870 % 60 = 30. A value whose hour or minute has no
        /// matching Tag leaves that box unchanged.
        /// </summary>
        public int UploadLogFilesTime
        {
            get
            {
                int hour = GetIntFromRangeCB(cbLogUploadTimeHour);
                int minute = GetIntFromRangeCB(cbLogUploadTimeMinute);

                int uploadTimeInMinutes = (hour * 60) + minute;

                return uploadTimeInMinutes;

            }

            set
            {
                int hours = value / 60;
                int minutes = value % 60;

                SetRangeCBFromInt(cbLogUploadTimeHour, hours);
                SetRangeCBFromInt(cbLogUploadTimeMinute, minutes);
            }
        }

        public string UploadLogFilesSimpleNetworkingHandler
        {
            get
            {
                return txtBoxSimpleNetworkingHandler.Text;
            }
            set
            {
                txtBoxSimpleNetworkingHandler.Text = value; 
            }
        }

        /// <summary>
        /// Enables the upload controls when at least one of the five logging types is checked, and
        /// the time pickers only when upload at a specific time is also checked. The handler field
        /// is enabled only when logging is on and at least one upload option is checked. For
        /// example, with only event logging and upload on boot checked, the handler field is
        /// enabled but the hour and minute boxes are not.
        /// </summary>
        private void UpdateLoggingElements(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Returns early if a Checked event fires before these controls exist, as can happen
            // while InitializeComponent is still building the window.
            if ((cbEnablePlaybackLogging == null) || (cbUploadAtSpecificTime == null))
            {
                return;
            }

            bool contentLoggingEnabled = (cbEnablePlaybackLogging.IsChecked.Value == true ||
                                          cbEnableEventLogging.IsChecked.Value == true ||
                                          cbEnableDiagnosticLogging.IsChecked.Value == true ||
                                          cbEnableStateLogging.IsChecked.Value == true ||
                                          cbEnableVariableLogging.IsChecked.Value == true);

            bool loggingEnabled = contentLoggingEnabled;  


            lblUploadLogs.IsEnabled = loggingEnabled;
            cbUploadOnBoot.IsEnabled = loggingEnabled;
            cbUploadAtSpecificTime.IsEnabled = loggingEnabled;
            lblLogUploadTime.IsEnabled = loggingEnabled;

            cbLogUploadTimeHour.IsEnabled = (loggingEnabled && (cbUploadAtSpecificTime.IsChecked.Value == true));
            cbLogUploadTimeMinute.IsEnabled = (loggingEnabled && (cbUploadAtSpecificTime.IsChecked.Value == true));

            bool anyTypeOfUploadEnabled = (cbUploadOnBoot.IsChecked.Value == true || cbUploadAtSpecificTime.IsChecked.Value == true);

            lblSimpleNetworkingHandler.IsEnabled = loggingEnabled && anyTypeOfUploadEnabled;
            txtBoxSimpleNetworkingHandler.IsEnabled = loggingEnabled && anyTypeOfUploadEnabled;
        }

        /// <summary>
        /// Shown only outside the alrovik layout, but still readable and writable in either layout.
        /// </summary>
        public string SimpleNetworkingURL
        {
            get { return txtBoxSimpleNetworkingURL.Text; }
            set { txtBoxSimpleNetworkingURL.Text = value; }
        }

        public bool DWSEnabled
        {
            get
            {
                return cbEnableDWS.IsChecked.Value;
            }
            set
            {
                cbEnableDWS.IsChecked = value;
            }
        }

        public string DWSPassword
        {
            get
            {
                return txtBoxDWSPassword.Password;
            }
            set
            {
                txtBoxDWSPassword.Password = value;
            }
        }

        /// <summary>
        /// Setting a slot also refreshes its label with the localized text for the value, so the
        /// value must be a localized string key such as "Wired" or "Wireless".
        /// </summary>
        public string NetworkConnectionPriority0 
        { 
            get { return _networkConnectionPriority0; } 
            set
            {
                _networkConnectionPriority0 = value;
                tbNetworkConnectionPriority0.Text = BrightAuthorUtils.GetLocalizedString(value);
            }
        }

        public string NetworkConnectionPriority1
        {
            get { return _networkConnectionPriority1; }
            set
            {
                _networkConnectionPriority1 = value;
                tbNetworkConnectionPriority1.Text = BrightAuthorUtils.GetLocalizedString(value);
            }
        }

        #region Button Handlers

        /// <summary>
        /// Swaps the two slots. The move-up handler below does the same swap, because with two
        /// entries, moving the first down and moving the second up give the same order.
        /// </summary>
        private void btnP0MoveNetworkConnectionDown_Click(object sender, RoutedEventArgs e)
        {
            string tempValue = NetworkConnectionPriority0;

            NetworkConnectionPriority0 = NetworkConnectionPriority1;
            NetworkConnectionPriority1 = tempValue;
        }

        private void btnP1MoveNetworkConnectionUp_Click(object sender, RoutedEventArgs e)
        {
            string tempValue = NetworkConnectionPriority0;

            NetworkConnectionPriority0 = NetworkConnectionPriority1;
            NetworkConnectionPriority1 = tempValue;
        }

        /// <summary>
        /// Copies every advanced setting into a new AdvancedNetworkSetupDlg owned by this window
        /// and copies the values back only when it returns true. Cancelling therefore leaves this
        /// window's values as they were.
        /// </summary>
        private void btnAdvancedNetworkSetup_Click(object sender, RoutedEventArgs e)
        {
            AdvancedNetworkSetupDlg advancedNetworkSetupDlg = new AdvancedNetworkSetupDlg(false, true, _alrovik, NetworkingUseWireless, true, false);
            advancedNetworkSetupDlg.Owner = this;

            // The health data type option is hidden outside the alrovik layout.
            if (_alrovik == false)
            {
                advancedNetworkSetupDlg.SetHealthDataTypeVisibility(false);
            }

            advancedNetworkSetupDlg.ContentDataTypeEnabledWired = ContentDataTypeEnabledWired;
            advancedNetworkSetupDlg.TextFeedsDataTypeEnabledWired = TextFeedsDataTypeEnabledWired;
            advancedNetworkSetupDlg.HealthDataTypeEnabledWired = HealthDataTypeEnabledWired;
            advancedNetworkSetupDlg.MediaFeedsDataTypeEnabledWired = MediaFeedsDataTypeEnabledWired;
            advancedNetworkSetupDlg.LogUploadsDataTypeEnabledWired = LogUploadsDataTypeEnabledWired;

            advancedNetworkSetupDlg.ContentDataTypeEnabledWireless = ContentDataTypeEnabledWireless;
            advancedNetworkSetupDlg.TextFeedsDataTypeEnabledWireless = TextFeedsDataTypeEnabledWireless;
            advancedNetworkSetupDlg.HealthDataTypeEnabledWireless = HealthDataTypeEnabledWireless;
            advancedNetworkSetupDlg.MediaFeedsDataTypeEnabledWireless = MediaFeedsDataTypeEnabledWireless;
            advancedNetworkSetupDlg.LogUploadsDataTypeEnabledWireless = LogUploadsDataTypeEnabledWireless;

            advancedNetworkSetupDlg.UseDHCPWired = UseDHCPWired;
            advancedNetworkSetupDlg.StaticIPAddressWired = StaticIPAddressWired;
            advancedNetworkSetupDlg.SubnetMaskWired = SubnetMaskWired;
            advancedNetworkSetupDlg.GatewayWired = GatewayWired;
            advancedNetworkSetupDlg.DNS1Wired = DNS1Wired;
            advancedNetworkSetupDlg.DNS2Wired = DNS2Wired;
            advancedNetworkSetupDlg.DNS3Wired = DNS3Wired;

            advancedNetworkSetupDlg.UseDHCPWireless = UseDHCPWireless;
            advancedNetworkSetupDlg.StaticIPAddressWireless = StaticIPAddressWireless;
            advancedNetworkSetupDlg.SubnetMaskWireless = SubnetMaskWireless;
            advancedNetworkSetupDlg.GatewayWireless = GatewayWireless;
            advancedNetworkSetupDlg.DNS1Wireless = DNS1Wireless;
            advancedNetworkSetupDlg.DNS2Wireless = DNS2Wireless;
            advancedNetworkSetupDlg.DNS3Wireless = DNS3Wireless;

            advancedNetworkSetupDlg.RateLimitModeOutsideWindowWired = RateLimitModeOutsideWindowWired;
            advancedNetworkSetupDlg.RateLimitRateOutsideWindowWired = RateLimitRateOutsideWindowWired;
            advancedNetworkSetupDlg.RateLimitModeInWindowWired = RateLimitModeInWindowWired;
            advancedNetworkSetupDlg.RateLimitRateInWindowWired = RateLimitRateInWindowWired;

            advancedNetworkSetupDlg.RateLimitModeOutsideWindowWireless = RateLimitModeOutsideWindowWireless;
            advancedNetworkSetupDlg.RateLimitRateOutsideWindowWireless = RateLimitRateOutsideWindowWireless;
            advancedNetworkSetupDlg.RateLimitModeInWindowWireless = RateLimitModeInWindowWireless;
            advancedNetworkSetupDlg.RateLimitRateInWindowWireless = RateLimitRateInWindowWireless;

            advancedNetworkSetupDlg.ContentDownloadsRestricted = ContentDownloadsRestricted;
            advancedNetworkSetupDlg.ContentDownloadRangeStart = ContentDownloadRangeStart;
            advancedNetworkSetupDlg.ContentDownloadRangeEnd = ContentDownloadRangeEnd;

            advancedNetworkSetupDlg.HeartbeatsRestricted = HeartbeatsRestricted;
            advancedNetworkSetupDlg.UploadHealthRangeStart = HeartbeatsRangeStart;
            advancedNetworkSetupDlg.UploadHealthRangeEnd = HeartbeatsRangeEnd;

            advancedNetworkSetupDlg.SupportEditingProxy = SupportEditingProxy;
            advancedNetworkSetupDlg.UseProxy = UseProxy;
            advancedNetworkSetupDlg.ProxyAddress = ProxyAddress;
            advancedNetworkSetupDlg.ProxyPort = ProxyPort;
            advancedNetworkSetupDlg.NetworkHosts = NetworkHosts;

            // Only an OK result writes values back here. SupportEditingProxy is not read back, and
            // the heartbeat window comes back through UploadHealthRangeStart and
            // UploadHealthRangeEnd.
            if (advancedNetworkSetupDlg.ShowDialog() == true)
            {
                ContentDataTypeEnabledWired = advancedNetworkSetupDlg.ContentDataTypeEnabledWired;
                TextFeedsDataTypeEnabledWired = advancedNetworkSetupDlg.TextFeedsDataTypeEnabledWired;
                HealthDataTypeEnabledWired = advancedNetworkSetupDlg.HealthDataTypeEnabledWired;
                MediaFeedsDataTypeEnabledWired = advancedNetworkSetupDlg.MediaFeedsDataTypeEnabledWired;
                LogUploadsDataTypeEnabledWired = advancedNetworkSetupDlg.LogUploadsDataTypeEnabledWired;

                ContentDataTypeEnabledWireless = advancedNetworkSetupDlg.ContentDataTypeEnabledWireless;
                TextFeedsDataTypeEnabledWireless = advancedNetworkSetupDlg.TextFeedsDataTypeEnabledWireless;
                HealthDataTypeEnabledWireless = advancedNetworkSetupDlg.HealthDataTypeEnabledWireless;
                MediaFeedsDataTypeEnabledWireless = advancedNetworkSetupDlg.MediaFeedsDataTypeEnabledWireless;
                LogUploadsDataTypeEnabledWireless = advancedNetworkSetupDlg.LogUploadsDataTypeEnabledWireless;

                UseDHCPWired = advancedNetworkSetupDlg.UseDHCPWired;
                StaticIPAddressWired = advancedNetworkSetupDlg.StaticIPAddressWired;
                SubnetMaskWired = advancedNetworkSetupDlg.SubnetMaskWired;
                GatewayWired = advancedNetworkSetupDlg.GatewayWired;
                DNS1Wired = advancedNetworkSetupDlg.DNS1Wired;
                DNS2Wired = advancedNetworkSetupDlg.DNS2Wired;
                DNS3Wired = advancedNetworkSetupDlg.DNS3Wired;

                UseDHCPWireless = advancedNetworkSetupDlg.UseDHCPWireless;
                StaticIPAddressWireless = advancedNetworkSetupDlg.StaticIPAddressWireless;
                SubnetMaskWireless = advancedNetworkSetupDlg.SubnetMaskWireless;
                GatewayWireless = advancedNetworkSetupDlg.GatewayWireless;
                DNS1Wireless = advancedNetworkSetupDlg.DNS1Wireless;
                DNS2Wireless = advancedNetworkSetupDlg.DNS2Wireless;
                DNS3Wireless = advancedNetworkSetupDlg.DNS3Wireless;

                RateLimitModeOutsideWindowWired = advancedNetworkSetupDlg.RateLimitModeOutsideWindowWired;
                RateLimitRateOutsideWindowWired = advancedNetworkSetupDlg.RateLimitRateOutsideWindowWired;
                RateLimitModeInWindowWired = advancedNetworkSetupDlg.RateLimitModeInWindowWired;
                RateLimitRateInWindowWired = advancedNetworkSetupDlg.RateLimitRateInWindowWired;

                RateLimitModeOutsideWindowWireless = advancedNetworkSetupDlg.RateLimitModeOutsideWindowWireless;
                RateLimitRateOutsideWindowWireless = advancedNetworkSetupDlg.RateLimitRateOutsideWindowWireless;
                RateLimitModeInWindowWireless = advancedNetworkSetupDlg.RateLimitModeInWindowWireless;
                RateLimitRateInWindowWireless = advancedNetworkSetupDlg.RateLimitRateInWindowWireless;

                ContentDownloadsRestricted = advancedNetworkSetupDlg.ContentDownloadsRestricted;
                ContentDownloadRangeStart = advancedNetworkSetupDlg.ContentDownloadRangeStart;
                ContentDownloadRangeEnd = advancedNetworkSetupDlg.ContentDownloadRangeEnd;

                HeartbeatsRestricted = advancedNetworkSetupDlg.HeartbeatsRestricted;
                HeartbeatsRangeStart = advancedNetworkSetupDlg.UploadHealthRangeStart;
                HeartbeatsRangeEnd = advancedNetworkSetupDlg.UploadHealthRangeEnd;

                UseProxy = advancedNetworkSetupDlg.UseProxy;
                ProxyAddress = advancedNetworkSetupDlg.ProxyAddress;
                ProxyPort = advancedNetworkSetupDlg.ProxyPort;
                NetworkHosts = advancedNetworkSetupDlg.NetworkHosts;
            }
        }

        #endregion

        /// <summary>
        /// Set by the caller and only forwarded to the advanced dialog.
        /// </summary>
        public bool SupportEditingProxy
        {
            get { return _supportEditingProxy; }
            set { _supportEditingProxy = value; }
        }

        public bool UseProxy
        {
            get { return _useProxy; }
            set { _useProxy = value; }
        }

        public string ProxyAddress
        {
            get { return _proxyAddress; }
            set { _proxyAddress = value; }
        }

        public string ProxyPort
        {
            get { return _proxyPort; }
            set { _proxyPort = value; }
        }

        public ObservableCollection<NetworkHost> NetworkHosts
        {
            get { return _networkHosts; }
            set { _networkHosts = value; }
        }

        #region event handlers
        /// <summary>
        /// Keeps the wireless controls in step when the user toggles the check box; the
        /// NetworkingUseWireless setter covers changes made from code.
        /// </summary>
        private void cbEnableWireless_Checked(object sender, RoutedEventArgs e)
        {
            UpdateWirelessUIElements(false);
        }

        private void cbEnableWireless_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateWirelessUIElements(true);
        }
        #endregion

        /// <summary>
        /// Plain storage for the snapshot settings bound in the constructor; nothing here checks or
        /// converts the values.
        /// </summary>
        public bool RemoteSnapshotEnabled
        {
            get { return _remoteSnapshotEnabled; }
            set { _remoteSnapshotEnabled = value; }
        }

        public string RemoteSnapshotInterval
        {
            get { return _remoteSnapshotInterval; }
            set { _remoteSnapshotInterval = value; }
        }

        public string RemoteSnapshotMaxImages
        {
            get { return _remoteSnapshotMaxImages; }
            set { _remoteSnapshotMaxImages = value; }
        }

        public string RemoteSnapshotJpegQualityLevel
        {
            get { return _remoteSnapshotJpegQualityLevel; }
            set { _remoteSnapshotJpegQualityLevel = value; }
        }

        public bool RemoteSnapshotDisplayPortrait
        {
            get { return _remoteSnapshotDisplayPortrait; }
            set { _remoteSnapshotDisplayPortrait = value; }
        }

        #endregion
    }

}
