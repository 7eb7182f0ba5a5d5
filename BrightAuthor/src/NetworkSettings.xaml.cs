/*
 * WPF user control code-behind that holds one device's network settings: DHCP or static
 * addressing, DNS servers, WPA Enterprise credentials, which data types may use the network, and
 * rate limits for three download situations. Some properties are backed by private fields that the
 * constructor exposes to the named text boxes and buttons by making the control their own
 * DataContext. Others read and write control state directly, so their value is whatever the UI
 * shows at that moment. A host configures the control through the Set/Display methods and
 * properties, and calls ValidateValues before reading the results. ValidateValues stops at the
 * first failing field and moves focus there.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;

namespace BrightAuthor
{
    public partial class NetworkSettings : UserControl
    {
        /// <summary>
        /// Field-backed string settings start as empty strings, so their getters return "" rather
        /// than null until something assigns them.
        /// </summary>
        private string    _staticIPAddress        = "";
        private string    _subnetMask             = "";
        private string    _gateway                = "";
        private string    _dns1                   = "";
        private string    _dns2                   = "";
        private string    _dns3                   = "";
        private bool      _enableWpaEnterpriseAuthentication;
        private string    _eapCertificateFilepath = "";
        private string    _eapCertificatePassphrase = "";
        private string    _eapPemOrDerKeyFilePath = "";
        private string    _caCertificateFilepath  = "";
        private string    _peapUsername           = "";
        private string    _peapPassphrase         = "";
        private WPAEnterpriseType _wpaEnterpriseVariant = WPAEnterpriseType.WPAEnterpriseEapTls;
        private WPAEapTlsCertType _wpaEapTlsCertificateType;
        /// <summary>
        /// Upper bound passed to the positive-integer rule for every "specified" rate box. It stays
        /// 2000 until SetThrottlingRange replaces it.
        /// </summary>
        private int        _maxThrottleValue = 2000;

        public NetworkSettings()
        {
            // Must run first: the named controls used below are only created by
            // InitializeComponent.
            this.InitializeComponent();    
    
            // With DataContext set to this control, any binding on these elements that has no
            // explicit source resolves against this object's properties.
            this.rbEAP_TLS.DataContext                        = this;
            this.rbPEAP.DataContext                           = this;
            this.cbEnableWPA.DataContext                      = this;
            this.txtBoxCACertificateFilePath.DataContext      = this;
            this.txtBoxEapCertificateFilePath.DataContext     = this;
            this.txtBoxEapCertificatePassphrase.DataContext   = this;
            this.rbPKCS.DataContext                           = this;
            this.rbPEM.DataContext                            = this;
            this.txtBoxEapPemOrDerKeyFilePath.DataContext     = this;
            this.txtBoxPeapUsername.DataContext               = this;
            this.txtBoxPeapPassphrase.DataContext             = this;
            this.txtBoxStaticIPAddress.DataContext            = this;
            this.txtBoxSubnetMask.DataContext                 = this;
            this.txtBoxGateway.DataContext                    = this;
            this.txtBoxDNS1.DataContext                       = this;
            this.txtBoxDNS2.DataContext                       = this;
            this.txtBoxDNS3.DataContext                       = this;

            // group names must be unique for each networksettings instance
            string radioButtonGroupNamePostFix = Guid.NewGuid().ToString("N");
            // The name assigned in markup is kept as a prefix, so the DHCP, outside-window,
            // in-window and initial-download groups stay separate from each other. The suffix, 32
            // hex digits from the "N" format, only separates instances.
            this.rbDHCP.GroupName                             += radioButtonGroupNamePostFix;
            this.rbStaticIP.GroupName                         += radioButtonGroupNamePostFix;
            this.rbOutsideWindowUnlimited.GroupName           += radioButtonGroupNamePostFix;
            this.rbOutsideWindowDefault.GroupName             += radioButtonGroupNamePostFix;
            this.rbOutsideWindowSpecify.GroupName             += radioButtonGroupNamePostFix;
            this.rbInWindowUnlimited.GroupName                += radioButtonGroupNamePostFix;
            this.rbInWindowDefault.GroupName                  += radioButtonGroupNamePostFix;
            this.rbInWindowSpecify.GroupName                  += radioButtonGroupNamePostFix;
            this.rbInitialDownloadsUnlimited.GroupName        += radioButtonGroupNamePostFix;
            this.rbInitialDownloadsDefault.GroupName          += radioButtonGroupNamePostFix;
            this.rbInitialDownloadsSpecify.GroupName          += radioButtonGroupNamePostFix;
        }

        public bool EnableWPAEnterpriseAuthentication {
            get { return _enableWpaEnterpriseAuthentication; }
            set { _enableWpaEnterpriseAuthentication = value; }
        }
        // The variant and the certificate type are the radio buttons' choice.
        public WPAEnterpriseType WPAEnterpriseVariant
        {
            // Reads the buttons rather than a field, so the result always matches the UI. Reading
            // IsChecked.Value requires the button to hold true or false, not null.
            get { return rbPEAP.IsChecked.Value ? WPAEnterpriseType.WPAEnterprisePeap : WPAEnterpriseType.WPAEnterpriseEapTls; }
            // Both buttons are set explicitly, so exactly one of the pair ends up checked whatever
            // value is assigned.
            set { rbPEAP.IsChecked = value == WPAEnterpriseType.WPAEnterprisePeap; rbEAP_TLS.IsChecked = value != WPAEnterpriseType.WPAEnterprisePeap; }
        }

        public WPAEapTlsCertType EapCertificate
        {
            get { return rbPEM.IsChecked.Value ? WPAEapTlsCertType.WPAEapTlsPEMorDER : WPAEapTlsCertType.WPAEapTlsPKCS; }
            // Any value other than PEM/DER selects PKCS, mirroring the getter's fallback.
            set { rbPEM.IsChecked = value == WPAEapTlsCertType.WPAEapTlsPEMorDER; rbPKCS.IsChecked = value != WPAEapTlsCertType.WPAEapTlsPEMorDER; }
        }

        public string EapCertificateFilePath
        {
            get { return _eapCertificateFilepath;}
            set { _eapCertificateFilepath = value;}
        }

        public string EapCertificatePassphrase
        {
            get { return _eapCertificatePassphrase; }
            set { _eapCertificatePassphrase = value; }
        }

        public string EapPemOrDerKeyFilePath
        {
            get { return _eapPemOrDerKeyFilePath; }
            set { _eapPemOrDerKeyFilePath = value; }
        }

        public string PeapUsername
        {
            get { return _peapUsername; }
            set { _peapUsername = value; }
        }

        public string PeapPassphrase
        {
            get { return _peapPassphrase; }
            set { _peapPassphrase = value; }
        }

        public string CaCertificateFilePath
        {
            get { return _caCertificateFilepath; }
            set { _caCertificateFilepath = value; }
        }


        /// <summary>
        /// The Enable… properties control whether a checkbox can be changed (IsEnabled). The
        /// matching …DataTypeEnabled properties carry its checked state.
        /// </summary>
        public bool EnableContentDataTypeEnabled
        {
            get { return cbContent.IsEnabled; }
            set { cbContent.IsEnabled = value; ; }
        }

        public bool ContentDataTypeEnabled
        {
            get { return cbContent.IsChecked.Value; }
            set { cbContent.IsChecked = value; }
        }

        public bool EnableTextFeedsDataTypeEnabled
        {
            get { return cbTextFeeds.IsEnabled; }
            set { cbTextFeeds.IsEnabled = value; }
        }

        public bool TextFeedsDataTypeEnabled
        {
            get { return cbTextFeeds.IsChecked.Value; }
            set { cbTextFeeds.IsChecked = value; }
        }

        public bool EnableHealthDataTypeEnabled
        {
            get { return cbHealth.IsEnabled; }
            set { cbHealth.IsEnabled = value; ; }
        }

        public bool HealthDataTypeEnabled
        {
            get { return cbHealth.IsChecked.Value; }
            set { cbHealth.IsChecked = value; }
        }

        public bool EnableMediaFeedsDataTypeEnabled
        {
            get { return cbMediaFeeds.IsEnabled; }
            set { cbMediaFeeds.IsEnabled = value; ; }
        }

        public bool MediaFeedsDataTypeEnabled
        {
            get { return cbMediaFeeds.IsChecked.Value; }
            set { cbMediaFeeds.IsChecked = value; }
        }

        public bool EnableLogUploadsDataTypeEnabled
        {
            get { return cbLogUploads.IsEnabled; }
            set { cbLogUploads.IsEnabled = value; ; }
        }


        public bool LogUploadsDataTypeEnabled
        {
            get { return cbLogUploads.IsChecked.Value; }
            set { cbLogUploads.IsChecked = value; }
        }

        /// <summary>
        /// The getter looks only at rbDHCP. The setter checks one button of the pair and unchecks
        /// the other.
        /// </summary>
        public bool UseDHCP
        {
            get { return rbDHCP.IsChecked.Value; }
            set { rbDHCP.IsChecked = value; rbStaticIP.IsChecked = !value; }
        }

        /// <summary>
        /// Field-backed: the value reflects the text box only after its text has been pushed to
        /// this property, for example by ValueIsValid calling UpdateSource.
        /// </summary>
        public string StaticIPAddress
        {
            get { return _staticIPAddress; }
            set { _staticIPAddress = value; }
        }

        public string SubnetMask
        {
            get { return _subnetMask; }
            set { _subnetMask = value; }
        }

        public string Gateway
        {
            get { return _gateway; }
            set { _gateway = value; }
        }

        public string DNS1
        {
            get { return _dns1; }
            set { _dns1 = value; }
        }

        public string DNS2
        {
            get { return _dns2; }
            set { _dns2 = value; }
        }

        public string DNS3
        {
            get { return _dns3; }
            set { _dns3 = value; }
        }


        /// <summary>
        /// The mode is one of the strings "unlimited", "specified" or "default", mapped to the
        /// three radio buttons of that group.
        /// </summary>
        public string RateLimitModeOutsideWindow
        {
            get { return GetRateLimitMode(rbOutsideWindowUnlimited, rbOutsideWindowSpecify); }
            set { SetRateLimitMode(value, rbOutsideWindowUnlimited, rbOutsideWindowSpecify, rbOutsideWindowDefault); }

        }

        public string RateLimitModeInWindow
        {
            get { return GetRateLimitMode(rbInWindowUnlimited, rbInWindowSpecify); }
            set { SetRateLimitMode(value, rbInWindowUnlimited, rbInWindowSpecify, rbInWindowDefault); }
        }

        public string RateLimitModeInitialDownloads
        {
            get { return GetRateLimitMode(rbInitialDownloadsUnlimited, rbInitialDownloadsSpecify); }
            set { SetRateLimitMode(value, rbInitialDownloadsUnlimited, rbInitialDownloadsSpecify, rbInitialDownloadsDefault); }
        }

        /// <summary>
        /// Converts the typed count into the stored rate by multiplying by 1048576. Empty or
        /// non-numeric text gives 0, because TryParse leaves 0 on failure. Example: "5" gives 5 ×
        /// 1048576 = 5242880. Counts above 2047 no longer fit in an int after the multiplication;
        /// the default limit of 2000 stays below that.
        /// </summary>
        private int GetRateLimitRate(TextBox textBox)
        {
            if (textBox.Text == string.Empty)
                return 0;

            int rate = 0;
            int.TryParse(textBox.Text, out rate);

            return (rate * 1048576);
        }

        /// <summary>
        /// Inverse of GetRateLimitRate, using integer division. 5242880 shows "5", 1500000 shows
        /// "1", and any non-zero rate below 1048576 shows "0". Zero clears the box, so reading it
        /// back gives 0 again.
        /// </summary>
        private void SetRateLimitRate(TextBox textBox, int rate)
        {
            if (rate == 0)
                textBox.Text = string.Empty;
            else
                textBox.Text = (rate / 1048576).ToString();
        }

        /// <summary>
        /// Replaces the caption of the WPA checkbox, so the host can change the label's wording.
        /// </summary>
        public void setEnableWPAOr802Label(string label)
        {
            cbEnableWPA.Content = label;
        }

        public int RateLimitRateOutsideWindow
        {
            get { return GetRateLimitRate(txtBoxRateLimitRateOutsideWindow); }
            set { SetRateLimitRate(txtBoxRateLimitRateOutsideWindow, value); }
        }

        public int RateLimitRateInWindow
        {
            get { return GetRateLimitRate(txtBoxRateLimitRateInWindow); }
            set { SetRateLimitRate(txtBoxRateLimitRateInWindow, value); }
        }

        public int RateLimitRateInitialDownloads
        {
            get { return GetRateLimitRate(txtBoxRateLimitRateInitialDownloads); }
            set { SetRateLimitRate(txtBoxRateLimitRateInitialDownloads, value); }
        }

        /// <summary>
        /// The match ignores case because of ToLower. "default" and every unrecognised string both
        /// select the default button. Checking one button unchecks the others in the same group,
        /// which the per-instance group names keep local to this control. A null mode throws at
        /// ToLower.
        /// </summary>
        private void SetRateLimitMode(string rateLimitMode, RadioButton rbUnlimited, RadioButton rbSpecified, RadioButton rbDefault)
        {
            switch (rateLimitMode.ToLower())
            {
                case "unlimited":
                    rbUnlimited.IsChecked = true;
                    break;
                case "specified":
                    rbSpecified.IsChecked = true;
                    break;
                case "default":
                default:
                    rbDefault.IsChecked = true;
                    break;
            }
        }

        /// <summary>
        /// Unlimited is checked first, then specified. Anything else, including no button checked,
        /// reads back as "default", so a set/get round trip returns the lower-case form.
        /// </summary>
        private string GetRateLimitMode(RadioButton rbUnlimited, RadioButton rbSpecified)
        {
            if (rbUnlimited.IsChecked.Value)
                return "unlimited";
            if (rbSpecified.IsChecked.Value)
                return "specified";

            return "default";
        }

        /// <summary>
        /// The maximum feeds ValidateValues for all three "specified" rate boxes. The same range
        /// label is shown beside each box.
        /// </summary>
        public void SetThrottlingRange(int maxValue, string label)
        {
            _maxThrottleValue = maxValue;

            lblOutsideWindowRange.Content = label;
            lblInWindowRange.Content = label;
            lblInitialDownloadsRange.Content = label;
        }

        /// <summary>
        /// Collapsed, unlike Hidden, also removes the divider, heading and panel from layout, so
        /// the remaining content closes up.
        /// </summary>
        public void DisplayRateLimiting(bool displayRateLimiting)
        {
            rectUnitSetupDivider2.Visibility = displayRateLimiting ? Visibility.Visible : Visibility.Collapsed;

            tbRateLimiting.Visibility = displayRateLimiting ? Visibility.Visible : Visibility.Collapsed;
            spRateLimiting.Visibility = displayRateLimiting ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Unlike the other Display methods, this one toggles IsEnabled rather than visibility. In
        /// WPF, a disabled element also reports its child elements as disabled.
        /// </summary>
        public void DisplayDuringContentDownloadWindow(bool enableDuringContentDownloadWindow)
        {
            spDuringContentDownloadWindow.IsEnabled = enableDuringContentDownloadWindow;
        }

        public void DisplayDuringInitialDownloads(bool displayDuringInitialDownloads)
        {
            spDuringInitialDownloads.Visibility = displayDuringInitialDownloads ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Builds a fresh rule for each call with the given maximum and passes a null culture.
        /// Callers treat a non-null ErrorContent as failure.
        /// </summary>
        private ValidationResult ValidateRange(object value, int maxValue)
        {
            PositiveIntegerRule numberRule = new PositiveIntegerRule();
            numberRule.Max = maxValue;
            return numberRule.Validate(value, null);
        }

        /// <summary>
        /// UpdateSource pushes the current text through the Text binding, which runs that binding's
        /// validation rules. GetHasError then reports the outcome. The text box must have a binding
        /// on Text, because GetBindingExpression returns null without one. On failure focus moves
        /// to the box so the user lands on the bad field.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order — static addressing, the three rate limits, then WPA
        /// Enterprise — and the first failure returns false. Static-IP failures show no message box
        /// here; they rely on the binding's own validation state. Fields of modes that are not
        /// selected are never checked.
        /// </summary>
        public bool ValidateValues()
        {
            if (rbStaticIP.IsChecked.Value)
            {
                if (ValueIsValid(txtBoxStaticIPAddress) == false) return false;
                if (ValueIsValid(txtBoxSubnetMask)      == false) return false;
                if (ValueIsValid(txtBoxGateway)         == false) return false;
                if (ValueIsValid(txtBoxDNS1)            == false) return false;
                if (ValueIsValid(txtBoxDNS2)            == false) return false;
                if (ValueIsValid(txtBoxDNS3)            == false) return false;
            }

            if (rbOutsideWindowSpecify.IsChecked.Value)
            {
               // Validates the raw text, not the converted rate, so the limit applies to the
               // number the user typed.
               ValidationResult vr = ValidateRange(txtBoxRateLimitRateOutsideWindow.Text, _maxThrottleValue);
               if (vr.ErrorContent != null)
               {
                   System.Windows.MessageBox.Show(vr.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                   txtBoxRateLimitRateOutsideWindow.Focus();
                   return false;
               }
            }

            // Also requires the button to be enabled, so an in-window rate left "specified" is
            // skipped when DisplayDuringContentDownloadWindow(false) has disabled that area.
            if (rbInWindowSpecify.IsChecked.Value && rbInWindowSpecify.IsEnabled)
            {
                ValidationResult vr = ValidateRange(txtBoxRateLimitRateInWindow.Text, _maxThrottleValue);
                if (vr.ErrorContent != null)
                {
                    System.Windows.MessageBox.Show(vr.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    txtBoxRateLimitRateInWindow.Focus();
                    return false;
                }
            }

            if (rbInitialDownloadsSpecify.IsChecked.Value)
            {
                ValidationResult vr = ValidateRange(txtBoxRateLimitRateInitialDownloads.Text, _maxThrottleValue);
                if (vr.ErrorContent != null)
                {
                    System.Windows.MessageBox.Show(vr.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    txtBoxRateLimitRateInitialDownloads.Focus();
                    return false;
                }
            }
                        
            // Credentials are checked only for the selected variant. A variant with neither button
            // checked passes.
            if (cbEnableWPA.IsChecked.Value)
            {
                if (rbEAP_TLS.IsChecked.Value)
                { 
                    // With neither certificate type checked, the certificate path is not checked
                    // at all. The passphrase, key file and CA certificate are never validated
                    // here.
                    if (rbPKCS.IsChecked.Value || rbPEM.IsChecked.Value)
                    {
                        if (ValueIsValid(txtBoxEapCertificateFilePath)  == false)
                        {
                            System.Windows.MessageBox.Show("Error: EAP-TLS Certificate missing!", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                            return false;
                        }
                    }
                }

                else if (rbPEAP.IsChecked.Value)
                {
                    // The || short-circuits: if the username fails, the passphrase is not pushed
                    // or validated, and focus stays on the username box.
                    if (ValueIsValid(txtBoxPeapUsername) == false || ValueIsValid(txtBoxPeapPassphrase) == false)
                    {
                        System.Windows.MessageBox.Show("Error: username or password missing!", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }

            return true;
        }
      
        /// <summary>
        /// One handler serves several browse buttons. The sender's Uid chooses both the file-type
        /// filter and which text box receives the chosen path. Filters use the WinForms
        /// "description|pattern;pattern" format. Only the three known Uids write the selection
        /// back; any other button gets the broadest filter and its selection is discarded.
        /// </summary>
        private void btnBrowseToGetCertificate_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            string selectedFile = "";

            // Determine what certificate(s) the user needs to browser for
            var senderAsButton = (Button)sender;
            if(senderAsButton.Uid == "NetworkSettingsCACertBrowse")
            {
                fileDialog.Filter = "Certificate files|*.pem;*.cer;*.crt;*.der;*.cert;*.ca";
            }
            else if (senderAsButton.Uid == "NetworkSettingsEapTlsCertificateBrowse")
            {
                // The "is bool x && x" pattern treats a null IsChecked as unchecked, unlike the
                // .Value reads elsewhere in this class.
                if (this.rbPKCS.IsChecked is bool pkcsChecked && pkcsChecked)
                    fileDialog.Filter = "Certificate files|*.p12;*.pfx";
                else if (this.rbPEM.IsChecked is bool pemChecked && pemChecked)
                    fileDialog.Filter = "Certificate files|*.pem;*.cer;*.crt;*.der;*.cert";
                else
                    fileDialog.Filter = "Certificate files|*.p12;*.pfx;*.pem;*.cer;*.crt;*.der;*.key;*.ca;*.cert";
            }
            else if (senderAsButton.Uid == "NetworkSettingsEapPemOrDerKeyBrowse")
            {
                fileDialog.Filter = "Certificate files|*.pem;*.der;*.key";
            }
            else
            {
                fileDialog.Filter = "Certificate files|*.p12;*.pfx;*.pem;*.cer;*.crt;*.der;*.key;*.ca;*.cert";
            }

            // Cancelling the dialog leaves every text box unchanged.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) 
            {
                selectedFile = fileDialog.FileName;

                var directoryPath = System.IO.Path.GetDirectoryName(fileDialog.FileName);
                if (senderAsButton.Uid == "NetworkSettingsCACertBrowse")
                {
                    // Only the text box is written here. The matching property changes only if and
                    // when that box's binding pushes the text to it.
                    this.txtBoxCACertificateFilePath.Text = selectedFile;
                }
                else if (senderAsButton.Uid == "NetworkSettingsEapTlsCertificateBrowse")
                {
                    this.txtBoxEapCertificateFilePath.Text = selectedFile;
                }
                else if (senderAsButton.Uid == "NetworkSettingsEapPemOrDerKeyBrowse")
                {
                    this.txtBoxEapPemOrDerKeyFilePath.Text = selectedFile;
                }
            }
        }

        /// <summary>
        /// Collapsing a checkbox only hides it. Its checked state stays readable through the
        /// …DataTypeEnabled properties.
        /// </summary>
        private void SetDataTypeVisibility(CheckBox cb, bool visible)
        {
            cb.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void SetContentDataTypeVisibility(bool visible)
        {
            SetDataTypeVisibility(cbContent, visible);
        }

        public void SetTextFeedsDataTypeVisibility(bool visible)
        {
            SetDataTypeVisibility(cbTextFeeds, visible);
        }

        public void SetMediaFeedsDataTypeVisibility(bool visible)
        {
            SetDataTypeVisibility(cbMediaFeeds, visible);
        }

        public void SetHealthDataTypeVisibility(bool visible)
        {
            SetDataTypeVisibility(cbHealth, visible);
        }

        public void SetLogsDataTypeVisibility(bool visible)
        {
            SetDataTypeVisibility(cbLogUploads, visible);
        }

        /// <summary>
        /// Event-handler signature, so markup can wire it to a control event. Each text box and its
        /// backing property are both cleared, so they agree even if the binding has not yet pushed
        /// the empty text to the property. The radio-button choices and the enable checkbox are
        /// left as they were.
        /// </summary>
        private void ClearAllWPAEnterpriseSettings(object sender, RoutedEventArgs e)
        {
            txtBoxCACertificateFilePath.Text                 = "";
            this.CaCertificateFilePath                       = "";
            txtBoxPeapUsername.Text                          = "";
            this.PeapUsername                                = "";
            txtBoxPeapPassphrase.Text                        = "";
            this.PeapPassphrase                              = "";
            txtBoxEapCertificateFilePath.Text                = "";
            this.EapCertificateFilePath                      = "";
            txtBoxEapCertificatePassphrase.Text              = "";
            this.EapCertificatePassphrase                    = "";
            txtBoxEapPemOrDerKeyFilePath.Text                = "";
            this.EapPemOrDerKeyFilePath                      = "";
        }
    }
}
