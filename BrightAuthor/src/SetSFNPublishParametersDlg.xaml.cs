/*
 * A modal WPF dialog through which a caller reads and writes network publishing settings: remote
 * snapshots, net connect frequency, content download windows, logging and log upload, and the
 * networking URL and credentials. Most public properties pass straight through to a named control,
 * so they only work after InitializeComponent has run. Times of day travel as minutes past
 * midnight and are split across hour and minute combo boxes whose item Tags hold the numbers as
 * strings. The event handlers keep dependent controls enabled or disabled to match the checkboxes
 * that govern them, and OK sets DialogResult so the caller can read the properties back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SetSFNPublishParametersDlg.xaml
    /// </summary>
    public partial class SetSFNPublishParametersDlg : Window
    {
        public SetSFNPublishParametersDlg()
        {
            InitializeComponent();

            // DataContext is set after InitializeComponent, because the controls exist only from
            // then on. Any bindings on these four controls resolve against this window's snapshot
            // properties, which raise no change notification.
            txtBoxRemoteSnapshotInterval.DataContext = this;
            txtBoxRemoteSnapshotMaxImages.DataContext = this;
            txtBoxRemoteJpegQualityLevel.DataContext = this;
            cbRemoteSnapshotsLandscape.DataContext = this;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult to true closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        public bool EnableRemoteSnapshot
        {
            get { return (bool)cbEnableRemoteSnapshot.IsChecked; }
            set { cbEnableRemoteSnapshot.IsChecked = value; }
        }

        /// <summary>
        /// The snapshot values are kept as strings and start empty. Nothing in this class parses or
        /// checks them.
        /// </summary>
        private string _remoteSnapshotInterval = String.Empty;
        public string RemoteSnapshotInterval
        {
            get { return _remoteSnapshotInterval; }
            set { _remoteSnapshotInterval = value; }
        }

        private string _remoteSnapshotMaxImages = String.Empty;
        public string RemoteSnapshotMaxImages
        {
            get { return _remoteSnapshotMaxImages; }
            set { _remoteSnapshotMaxImages = value; }
        }

        private string _remoteSnapshotJpegQualityLevel = String.Empty;
        public string RemoteSnapshotJpegQualityLevel
        {
            get { return _remoteSnapshotJpegQualityLevel; }
            set { _remoteSnapshotJpegQualityLevel = value; }
        }

        private bool _remoteSnapshotDisplayPortrait;
        public bool RemoteSnapshotDisplayPortrait
        {
            get { return _remoteSnapshotDisplayPortrait; }
            set { _remoteSnapshotDisplayPortrait = value; }
        }

        #region Private Methods for Getting & Setting ComboBox values
        /// <summary>
        /// Each item's Tag holds its numeric value as a string. If nothing is selected (index -1),
        /// the first item is read instead. Convert.ToInt32 turns a null Tag into 0 and throws
        /// FormatException on text that isn't a number.
        /// </summary>
        private int GetCBValue(ComboBox cb)
        {
            int i = cb.SelectedIndex;

            if (i < 0)
                i = 0;

            ComboBoxItem cbItem = (ComboBoxItem)cb.Items[i];
            string s = (string)cbItem.Tag;
            return Convert.ToInt32(s);
        }

        /// <summary>
        /// Compares the decimal text of value with each Tag and selects the first match, so 30
        /// selects the item tagged "30". If no Tag matches, the current selection stays unchanged.
        /// </summary>
        private void SetCBValue(ComboBox cb, int value)
        {
            int i = 0;
            string s = value.ToString();

            foreach(ComboBoxItem cbItem in cb.Items)
            {
                if ((string)cbItem.Tag == s)
                {
                    cb.SelectedIndex = i;
                    break;
                }

                ++i;
            }
        }

        /// <summary>
        /// Uses SelectedIndex as it is, so the combo box must already have a selection when this is
        /// called.
        /// </summary>
        private int GetIntFromRangeCB(ComboBox cb)
        {
            int i = cb.SelectedIndex;

            ComboBoxItem cbItem = (ComboBoxItem)cb.Items[i];
            string s = (string)cbItem.Tag;
            return Convert.ToInt32(s);
        }

        /// <summary>
        /// Matches by plain decimal text, so the Tags must not be zero-padded. Minute 5 finds "5"
        /// but not "05".
        /// </summary>
        private void SetRangeCBFromInt(ComboBox cb, int val)
        {
            string s = val.ToString();
            int i = 0;

            foreach(ComboBoxItem cbItem in cb.Items)
            {
                if ((string)cbItem.Tag == s)
                {
                    cb.SelectedIndex = i;
                    break;
                }

                ++i;
            }
        }
        #endregion

        #region Public Getters & Setters 
        /// <summary>
        /// The value is whatever number the selected item's Tag carries in cbNetConnectFrequency.
        /// </summary>
        public int TimeBetweenNetConnects
        {
            get { return GetCBValue(cbNetConnectFrequency); }
            set { SetCBValue(cbNetConnectFrequency, value); }
        }

        public bool ContentDownloadsRestricted
        {
            get { return (bool)cbLimitContentDownloads.IsChecked; }
            set { cbLimitContentDownloads.IsChecked = value; }
        }

        /// <summary>
        /// Encoded as minutes past midnight. Hour 9 and minute 30 give 9*60+30 = 570, and setting
        /// 570 selects hour 9 (570/60) and minute 30 (570%60).
        /// </summary>
        public int ContentDownloadRangeStart
        {
            get
            {
                int hour = GetIntFromRangeCB(cbStartOfRangeHour);
                int min = GetIntFromRangeCB(cbStartOfRangeMinute);

                return (hour * 60) + min;
            }
            set
            {
                int h = value / 60;
                int m = value % 60;

                SetRangeCBFromInt(cbStartOfRangeHour, h); 
                SetRangeCBFromInt(cbStartOfRangeMinute, m);
            }
        }

        /// <summary>
        /// Uses the same minutes-past-midnight encoding as the start. Nothing here checks that the
        /// end falls after the start.
        /// </summary>
        public int ContentDownloadRangeEnd
        {
            get
            {
                int hour = GetIntFromRangeCB(cbEndOfRangeHour);
                int min = GetIntFromRangeCB(cbEndOfRangeMinute);

                return (hour * 60) + min;
            }
            set
            {
                int h = value / 60;
                int m = value % 60;

                SetRangeCBFromInt(cbEndOfRangeHour, h);
                SetRangeCBFromInt(cbEndOfRangeMinute, m);
            }
        }

        public bool PlaybackLoggingEnabled
        {
            get { return (bool)cbEnablePlaybackLogging.IsChecked; }
            set { cbEnablePlaybackLogging.IsChecked = value; }
        }

        public bool EventLoggingEnabled
        {
            get { return (bool)cbEnableEventLogging.IsChecked; }
            set { cbEnableEventLogging.IsChecked = value; }
        }

        public bool DiagnosticLoggingEnabled
        {
            get { return (bool)cbEnableDiagnosticLogging.IsChecked; }
            set { cbEnableDiagnosticLogging.IsChecked = value; }
        }

        public bool StateLoggingEnabled
        {
            get { return (bool)cbEnableStateLogging.IsChecked; }
            set { cbEnableStateLogging.IsChecked = value; }
        }

        public bool VariableLoggingEnabled
        {
            get { return (bool)cbEnableVariableLogging.IsChecked; }
            set { cbEnableVariableLogging.IsChecked = value; }
        }

        public bool UploadLogFilesAtBoot
        {
            get { return (bool)cbUploadOnBoot.IsChecked; }
            set { cbUploadOnBoot.IsChecked = value; }
        }

        public bool UploadLogFilesAtSpecificTime
        {
            get { return (bool)cbUploadAtSpecificTime.IsChecked; }
            set { cbUploadAtSpecificTime.IsChecked = value; }
        }

        /// <summary>
        /// Same encoding as the download range: 1439 selects hour 23 and minute 59.
        /// </summary>
        public int UploadLogFilesTime
        {
            get
            {
                int hour = GetIntFromRangeCB(cbLogUploadTimeHour);
                int min = GetIntFromRangeCB(cbLogUploadTimeMinute);

                return (hour * 60) + min;
            }
            set
            {
                int h = value / 60;
                int m = value % 60;

                SetRangeCBFromInt(cbLogUploadTimeHour, h);
                SetRangeCBFromInt(cbLogUploadTimeMinute, m);
            }
        }

        public string UploadLogFilesSimpleNetworkingHandler
        {
            get { return txtBoxSimpleNetworkingHandler.Text; }
            set { txtBoxSimpleNetworkingHandler.Text = value; }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Recomputes every dependent enabled state from the current checkbox values, so the result
        /// does not depend on which checkbox raised the event.
        /// </summary>
        private void UpdateLoggingElements(object sender, RoutedEventArgs e)
        {
            // Break out of InitializeComponent
            if (cbEnablePlaybackLogging == null || cbUploadAtSpecificTime == null)
                return;

            // Turning on any one of the five logging kinds is enough to make the upload options
            // available.
            bool loggingEnabled = cbEnablePlaybackLogging.IsChecked.Value ||
                                  cbEnableEventLogging.IsChecked.Value ||
                                  cbEnableDiagnosticLogging.IsChecked.Value ||
                                  cbEnableStateLogging.IsChecked.Value ||
                                  cbEnableVariableLogging.IsChecked.Value;

            lblUploadLogs.IsEnabled = loggingEnabled;
            cbUploadOnBoot.IsEnabled = loggingEnabled;
            cbUploadAtSpecificTime.IsEnabled = loggingEnabled;

            lblLogUploadTime.IsEnabled = loggingEnabled;
            // The upload time pickers need both logging and the "at specific time" checkbox.
            cbLogUploadTimeHour.IsEnabled = loggingEnabled && cbUploadAtSpecificTime.IsChecked.Value;
            cbLogUploadTimeMinute.IsEnabled = loggingEnabled && cbUploadAtSpecificTime.IsChecked.Value;

            // The handler field needs logging plus at least one upload trigger. For example, with
            // logging on, boot upload off and specific-time upload on, it is enabled.
            bool enableSimpleNetworkingHandler = cbUploadOnBoot.IsChecked.Value || cbUploadAtSpecificTime.IsChecked.Value;
            lblSimpleNetworkingHandler.IsEnabled = loggingEnabled && enableSimpleNetworkingHandler;
            txtBoxSimpleNetworkingHandler.IsEnabled = loggingEnabled && enableSimpleNetworkingHandler;
        }
        #endregion

        public string SimpleNetworkingURL
        {
            get { return txtBoxSimpleNetworkingURL.Text; }
            set { txtBoxSimpleNetworkingURL.Text = value; }
        }

        private void cbLimitContentDownloads_Checked(object sender, RoutedEventArgs e)
        {
            // Reads the checkbox's current state rather than assuming it is checked, so the same
            // handler also disables the controls when it runs on uncheck.
            bool check = cbLimitContentDownloads.IsChecked.Value;

            cbStartOfRangeHour.IsEnabled = check;
            cbStartOfRangeMinute.IsEnabled = check;
            cbEndOfRangeHour.IsEnabled = check;
            cbEndOfRangeMinute.IsEnabled = check;
            lblStartOfRange.IsEnabled = check;
            lblEndOfRange.IsEnabled = check;
        }    

        public string SFNUserName
        {
            get { return txtBoxSFNUserName.Text; }
            set { txtBoxSFNUserName.Text = value; }
        }

        /// <summary>
        /// Reads and writes the PasswordBox's Password property, which holds the entered text as a
        /// plain string.
        /// </summary>
        public string SFNPassword
        {
            get { return txtBoxSFNPassword.Password; }
            set { txtBoxSFNPassword.Password = value; }
        }

        /// <summary>
        /// The getter yields bool.ToString(), so "True" or "False". The setter checks the box for
        /// "true" in any letter case and unchecks it for any other text.
        /// </summary>
        public string SFNEnableBasicAuthentication
        {
            get { return cbEnableBasicAuthentication.IsChecked.Value.ToString();} 
            set { cbEnableBasicAuthentication.IsChecked = value.ToString().ToLower() == "true"; }
        }

        private void cbEnableRemoteSnapshot_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
