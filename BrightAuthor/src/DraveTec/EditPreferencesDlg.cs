/*
 * A WPF preferences dialog: the caller sets its public properties, shows it modally, and reads
 * them back once DialogResult is true. Some properties read and write checkbox, radio button and
 * combo box state directly, while the string-backed ones are reached through XAML bindings because
 * the constructor points those text boxes' DataContext at the dialog itself. okButton_Click
 * validates bound text boxes, the fixed point size, backup fields and storage percentages before
 * setting DialogResult. Picking a localization language swaps the window DataContext to that
 * language's resources, and the live text tab keeps a preview box in step with the chosen font and
 * colors.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Drawing;
using BrightAuthor;

namespace DraveTec
{
    public partial class EditPreferencesDlg : Window
    {
        /// <summary>
        /// Backing stores for text boxes bound through DataContext = this; the bindings write these
        /// values when ValueIsValid forces UpdateSource.
        /// </summary>
        private string _volume;
        private string _timeOnScreen;
        private string _transitionDuration = string.Empty;
        private string _slideInterval = string.Empty;
        private string _defaultTimeoutValue = "";
        private string _proxyServerAddress = "";
        private string _proxyServerPort = "";

        public EditPreferencesDlg()
        {
            InitializeComponent();
            // Each bound control gets its own DataContext so it keeps binding to this dialog after
            // cbLocalizationLanguages_SelectionChanged replaces the window DataContext with a
            // LocalizationResources object.
            this.textBoxTransitionDuration.DataContext = this;
            this.textBoxSlideDelayInterval.DataContext = this;
            this.textBoxDefaultTimeoutValue.DataContext = this;

            // The live text tab item also binds to the dialog, so its child controls inherit this
            // DataContext instead of the language resources.
            this.tiLiveText.DataContext = this;

            // The language list follows the dictionary's key order, and the key strings are the
            // exact values that SignLanguage matches and that the selection handler uses for
            // lookup.
            foreach (string language in UserPreferences.LocalizationResourcesDictionary.Keys)
            {
                this.cbLocalizationLanguages.Items.Add(language);
            }

            this.txtBoxVolume.DataContext = this;
            this.txtBoxTimeOnScreen.DataContext = this;
            this.textBoxProxyAddress.DataContext = this;
            this.textBoxProxyPort.DataContext = this;
            this.txtBoxBackupFrequencyInMinutes.DataContext = this;
            this.txtBoxBackupMaximumNumberOfFiles.DataContext = this;
        }

        /// <summary>
        /// Forces the Text binding to write back now so its validation rules run on the current
        /// text, then checks the WPF error flag. The box must have a Text binding, or
        /// GetBindingExpression returns null.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(tb))
            {
                // Focus moves to the failing box so the user sees which field was rejected while
                // the dialog stays open.
                tb.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure returns without setting DialogResult,
        /// so the window stays open with focus on that field. Only when every check passes is
        /// DialogResult set to true, which closes the modal dialog.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValueIsValid(this.textBoxTransitionDuration))
                return;

            if (!ValueIsValid(this.textBoxSlideDelayInterval))
                return;

            if (!ValueIsValid(this.textBoxDefaultTimeoutValue))
                return;

            if (!ValueIsValid(this.txtBoxVolume))
                return;

            if (!ValueIsValid(this.txtBoxTimeOnScreen))
                return;

            // Check fixed point size
            if ((bool)rbFontSizeFixed.IsChecked)
            {
                int size;
                // Non-numeric text such as "12pt" or an empty box fails TryParse and is reported
                // before the range check.
                if (!Int32.TryParse(this.txtBoxPointSize.Text, out size))
                {
                    MessageBox.Show(DraveTecUtils.GetLocalizedString("FontSizeInvalid"), "DraveTec", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.txtBoxPointSize.Focus();
                    return;
                }
				else
				{
					// Accepts 1 through 500 inclusive, so 500 passes and 0 or 501 are rejected.
					// The FontSize getter relies on this check having passed.
					if (size < 1 || size > 500)
					{
						MessageBox.Show(DraveTecUtils.GetLocalizedString("FontSizeOutOfRange"), "DraveTec", MessageBoxButton.OK, MessageBoxImage.Error);
						this.txtBoxPointSize.Focus();
						return;
					}
				}
            }

            // Backup fields are validated only while automatic backups are enabled, so invalid
            // text in a disabled backup box does not block OK.
            if ((bool)cbEnableAutomaticBackups.IsChecked)
            {
                if (!ValueIsValid(this.txtBoxBackupFrequencyInMinutes))
                    return;

                if (!ValueIsValid(this.txtBoxBackupMaximumNumberOfFiles))
                    return;
            }

            // The two Bonjour checks only show a message and do not return, so execution continues
            // to the storage check and can still close the dialog.
            if (this.EnableLWS && this.EnableBonjour)
            {
                if (!Discovery.BonjourSupported())
                {
                    System.Windows.MessageBox.Show(DraveTecUtils.GetLocalizedString("BonjourForWindowsIsRequired"), "DraveTec", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                }
                else
                {
                    if (!Discovery.BonjourInstalled())
                    {
                        System.Windows.MessageBox.Show(DraveTecUtils.GetLocalizedString("BonjourForWindowsMustBeInstalled"), "DraveTec", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                    }
                }
            }

			// The percentage total matters only in percentage mode; absolute-size mode skips this
			// check.
			if (this.LimitStorageSpace && !this.SpaceLimitedByAbsoluteSize)
			{
				// The five combo values must sum to exactly 100, for example 50+20+10+10+10; a
				// total of 90 or 110 shows the error and keeps the dialog open.
				if (this.PublishedDataSizeLimitPercentage + this.DynamicDataSizeLimitPercentage + this.HTMLDataSizeLimitPercentage + this.HTMLLocalStorageSizeLimitPercentage
					+ this.HTMLIndexedDBSizeLimitPercentage != 100)
				{
					System.Windows.MessageBox.Show("Storage space percentages must add up to 100.", "DraveTec", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
					return;
				}
			}

			this.DialogResult = true;
        }

        public string Volume
        {
            get {return _volume;}
            set {_volume = value;}
        }

        public string TimeOnScreen
        {
            get {return _timeOnScreen;}
            set {_timeOnScreen = value;}
        }
        
        /// <summary>
        /// Returns the Tag string of the selected ComboBoxItem, falling back to the first item when
        /// nothing is selected (index -1). The items must be ComboBoxItems with string Tags, and an
        /// empty combo box throws.
        /// </summary>
        private string GetCBValue(ComboBox cb)
        {
            int index = cb.SelectedIndex;

            if (index < 0)
            {
                index = 0;
            }
            
            return (string)((ComboBoxItem)cb.Items[index]).Tag;
        }

        /// <summary>
        /// Selects the item whose Tag equals value and falls back to the first item when none
        /// matches, so an unknown value never leaves the selection empty.
        /// </summary>
        private void SetCBValue(ComboBox cb, string value)
        {
            int index = 0;

            int i = 0;
            foreach (ComboBoxItem cbi in cb.Items)
            {
                if ((string)cbi.Tag == value)
                {
                    index = i;
                    break;
                }

                i++;
            }

            cb.SelectedIndex = index;
        }

        public string Transition
        {
            get
            {
                return this.GetCBValue(this.cbSlideTransition);
            }

            set {
                this.SetCBValue(this.cbSlideTransition, value);
            }
        }

        public string TransitionDuration
        {
            get { return _transitionDuration; }
            set { _transitionDuration = value; }
        }

        public string SlideInterval
        {
            get { return _slideInterval; }
            set { _slideInterval = value; }
        }
        
        /// <summary>
        /// The getter returns the combo box's displayed text. The setter first selects index 0, so
        /// a language missing from the list leaves the first language selected rather than the
        /// previous one.
        /// </summary>
        public string SignLanguage
        {
            get { return this.cbLocalizationLanguages.Text; }

            set
            {
                this.cbLocalizationLanguages.SelectedIndex = 0;
                int nLanguages = this.cbLocalizationLanguages.Items.Count;
                for (int i = 0; i < nLanguages; i++)
                {
                    if ((string)this.cbLocalizationLanguages.Items[i] == value)
                    {
                        this.cbLocalizationLanguages.SelectedIndex = i;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Runs whenever the language selection changes, including when SignLanguage sets it, and
        /// rebinds every control without its own DataContext to that language's
        /// LocalizationResources.
        /// </summary>
        private void cbLocalizationLanguages_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selectedIndex = this.cbLocalizationLanguages.SelectedIndex;
            string language = (string)this.cbLocalizationLanguages.Items[selectedIndex];
            LocalizationResources localizationResources = UserPreferences.LocalizationResourcesDictionary[language];
            this.DataContext = localizationResources;
        }

        /// <summary>
        /// Opens the customization dialog on the selected language's resource object, owned by this
        /// dialog's owner. SetBindings is called before ShowDialog so the bindings are in place
        /// when the dialog appears.
        /// </summary>
        private void btnCustomizeLanguage_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = this.cbLocalizationLanguages.SelectedIndex;
            string language = (string)this.cbLocalizationLanguages.Items[selectedIndex];
            if (UserPreferences.LocalizationResourcesDictionary.ContainsKey(language))
            {
                ClockLocalizationDlg dlg = new ClockLocalizationDlg(UserPreferences.LocalizationResourcesDictionary[language]);
                dlg.Owner = this.Owner;
                // Setup bindings
                dlg.SetBindings();    
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    LocalizationResources newLocalization = dlg.LocalizationResources;
                }
            }
        }

        public string DefaultTimeoutValue
        {
            get { return _defaultTimeoutValue; }
            set { _defaultTimeoutValue = value; }
        }

        /// <summary>
        /// These boolean properties cast IsChecked, a nullable bool, straight to bool, so they
        /// assume the checkboxes are never left in the indeterminate state.
        /// </summary>
        public bool EnableALROVIK
        {
            get { return (bool)this.cbEnableALROVIK.IsChecked; }
            set { this.cbEnableALROVIK.IsChecked = value; }
        }

        public bool EnableLWS
        {
            get { return (bool)this.cbEnableBLN.IsChecked; }
            set { this.cbEnableBLN.IsChecked = value; }
        }

        public bool EnableBonjour
        {
            get { return (bool)this.cbEnableBonjour.IsChecked; }
            set { this.cbEnableBonjour.IsChecked = value; }
        }

        public bool EnableSimpleFileNetworking
        {
            get {return (bool)this.cbEnableSimpleNetworking.IsChecked;}
            set {this.cbEnableSimpleNetworking.IsChecked = value;}
        }

        public bool UseBAProxyServer
        {
            get { return (bool)this.cbUseProxyServer.IsChecked; }
            set { this.cbUseProxyServer.IsChecked = value; }
        }

        public string BAProxyServerAddress
        {
            get { return _proxyServerAddress; }
            set { _proxyServerAddress = value; }
        }

        public string BAProxyServerPort
        {
            get { return _proxyServerPort; }
            set { _proxyServerPort = value; }
        }

        /// <summary>
        /// Maps three radio buttons to "line", "label" or "auto". Automatic is both the getter's
        /// fallback and the setter's default, so unknown strings round-trip as "auto".
        /// </summary>
        public string TransitionDisplayMode
        {
            get 
            { 
                if ((bool)rbDisplayModeLine.IsChecked)
                    return "line";
                else if ((bool)rbDisplayModeLabel.IsChecked)
                    return "label";
                else
                    return "auto";
            }

            set
            {
                switch (value)
                {
                    case "auto":
                    default:
                        this.rbDisplayModeAutomatic.IsChecked = true;
                        break;
                    case "line":
                        this.rbDisplayModeLine.IsChecked = true;
                        break;
                    case "label":
                        this.rbDisplayModeLabel.IsChecked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Only "right" selects the right radio button; any other value, including null, selects
        /// bottom, which is also what the getter reports when right is unchecked.
        /// </summary>
        public string TransitionLabelLocation
        {
            get 
            {
                if ((bool)this.rbDisplayLabelLocationRight.IsChecked)
                    return "right";   
                else
                    return "bottom";
            }
            
            set 
            {
                if (value == "right")
                    this.rbDisplayLabelLocationRight.IsChecked = true;
                else
                    this.rbDisplayLabelLocationBottom.IsChecked = true;
            }
        }

        /// <summary>
        /// Only "LastFolderUsed" selects that option; every other value maps to "MyDocuments".
        /// </summary>
        public string ExecuteNewSignInitialFolder
        {
            get 
            {
                if ((bool)this.rbLastFolderUsed.IsChecked)
                    return "LastFolderUsed";
                else
                    return "MyDocuments";
            }

            set
            {
                if (value == "LastFolderUsed")
                    this.rbLastFolderUsed.IsChecked = true;
                else
                    this.rbMyDocuments.IsChecked = true;
            }
        }

        public bool ShowSavePropertiesDialog
        {
            get { return (bool)this.cbShowSavePropertiesDialog.IsChecked; }
            set { this.cbShowSavePropertiesDialog.IsChecked = value; }
        }

		public bool ShowContentUpdatePasswordClearedDialog
		{
			get { return (bool)this.cbShowContentUpdatePasswordClearedDialog.IsChecked; }
			set { this.cbShowContentUpdatePasswordClearedDialog.IsChecked = value; }
		}
        public bool ShowImageFileResizeDialog
        {
            get { return (bool)this.cbShowImageFileResizeDialog.IsChecked; }
            set { this.cbShowImageFileResizeDialog.IsChecked = value; }
        }

        public bool ResizeImageFiles
        {
            get { return (bool)this.cbResizeImageFiles.IsChecked; }
            set { this.cbResizeImageFiles.IsChecked = value; }
        }


        public bool ShowFileOverwriteDialog
        {
            get { return (bool)this.cbShowFileOverwriteDialog.IsChecked; }
            set { this.cbShowFileOverwriteDialog.IsChecked = value; }
        }

        public bool CopyReplaceDuplicateFiles
        {
            get { return (bool)this.cbCopyReplaceDuplicateFiles.IsChecked; }
            set { this.cbCopyReplaceDuplicateFiles.IsChecked = value; }
        }

        
        public bool ShowSaveScheduleDialog
        {
            get { return (bool)this.cbShowSaveScheduleDialog.IsChecked; }
            set { this.cbShowSaveScheduleDialog.IsChecked = value; }
        }

        public bool ShowFileSystemReadWriteWarningsDialog
        {
            get { return (bool)this.cbShowFileSystemReadWriteWarningsDialog.IsChecked; }
            set { this.cbShowFileSystemReadWriteWarningsDialog.IsChecked = value; }
        }

        public bool ShowFileSystemReadOnlyWarningsDialog
        {
            get { return (bool)this.cbShowFileSystemReadOnlyWarningsDialog.IsChecked; }
            set { this.cbShowFileSystemReadOnlyWarningsDialog.IsChecked = value; }
        }



        /// <summary>
        /// The getter casts SelectedItem, so it expects an item to be selected. Unlike SetCBValue,
        /// the setter leaves the current selection unchanged when no Tag matches value.
        /// </summary>
        public string Alignment
        {
            get { return (string)((System.Windows.Controls.ComboBoxItem)this.cbAlignment.SelectedItem).Tag; }
            set
            {
                foreach (System.Windows.Controls.ComboBoxItem item in this.cbAlignment.Items)
                {
                    if ((string)item.Tag == value)
                    {
                        this.cbAlignment.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The full path of the chosen font file, where an empty string means the system font; the
        /// text box shows only the file name.
        /// </summary>
        private string fontPath = "";
        public string FontPath
        {
            get { return fontPath; }
            set
            {
                // An empty path shows "System" in the font box, and
                // liveTextBtnResetToSystemFont_Click uses this branch to reset.
                if (value == "")
                {
                    this.fontPath = "";
                    this.liveTextTextBoxFont.Text = "System";
                }
                else
                {
                    this.fontPath = value;
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.fontPath);
                    this.liveTextTextBoxFont.Text = fileInfo.Name;
                }
            }
        }

        /// <summary>
        /// Zero stands for automatic sizing in both directions: the getter returns 0 when the
        /// automatic radio button is on, and setting 0 selects it. Any other value selects fixed
        /// mode and writes the number into the point size box.
        /// </summary>
        public new int FontSize
        {
            get 
            {
                if ((bool)rbFontSizeAutomatic.IsChecked)
                    return 0;
                else
                    return System.Convert.ToInt16(this.txtBoxPointSize.Text);       
            }
            set 
            {
                if (value == 0)
                    this.rbFontSizeAutomatic.IsChecked = true;
                else
                {
                    this.rbFontSizeFixed.IsChecked = true;
                    this.txtBoxPointSize.Text = value.ToString();
                }
            }
        }

        private void liveTextBtnBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // Starts browsing from a folder derived from the current font path and the stored
            // Fonts directory; after a successful pick, the chosen folder is saved back to that
            // category.
            dlg.InitialDirectory = DraveTecUtils.FindInitialDirectory(this.fontPath, DraveTecUtils.RetrieveDirectory(DraveTecUtils.DirectoryCategories.Fonts));

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                DraveTecUtils.SetDirectory(DraveTecUtils.DirectoryCategories.Fonts, System.IO.Path.GetDirectoryName(dlg.FileName));
                // Assigns the field directly instead of going through FontPath, with the same
                // effect of storing the path and showing only its file name.
                this.fontPath = dlg.FileName;                
                System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.fontPath);
                string fileName = fileInfo.Name;
                this.liveTextTextBoxFont.Text = fileName;
            }
        }

        private void liveTextBtnResetToSystemFont_Click(object sender, EventArgs e)
        {
            this.FontPath = "";
        }

        /// <summary>
        /// Opens a color picker seeded from the stored hex string and shares the application's
        /// custom color slots both ways. On OK it stores the new color as hex and repaints the
        /// preview foreground.
        /// </summary>
        private void liveTextBtnForegroundTextColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();

            // The stored string is parsed as hexadecimal ARGB, so it must already hold a valid hex
            // value before this button is used.
            Color c = System.Drawing.Color.FromArgb(Int32.Parse(this.foregroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier));
            dlg.Color = c;
            dlg.CustomColors = UserPreferences.CustomColors;
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserPreferences.CustomColors = dlg.CustomColors;
                int nColor = dlg.Color.ToArgb();
                // ToArgb with full alpha produces eight hex digits, such as "FF3366CC"; the
                // substrings below then take RR at 2, GG at 4 and BB at 6.
                this.foregroundTextColor = nColor.ToString("X");

                byte r = byte.Parse(this.foregroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte g = byte.Parse(this.foregroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte b = byte.Parse(this.foregroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                // The preview brush is always opaque; alpha is ignored here.
                System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
                this.liveTextTextBoxExample.Foreground = brush;
            }
        }

        /// <summary>
        /// Same flow as the foreground picker but for the background. It keeps the "FF"+RRGGBB form
        /// written by the BackgroundTextColor setter, while transparency comes separately from the
        /// slider.
        /// </summary>
        private void liveTextBtnBackgroundTextColor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();

            Color c = System.Drawing.Color.FromArgb(Int32.Parse(this.backgroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier));
            dlg.Color = c;
            dlg.CustomColors = UserPreferences.CustomColors;
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserPreferences.CustomColors = dlg.CustomColors;
                int nColor = dlg.Color.ToArgb();
                this.backgroundTextColor = nColor.ToString("X");

                byte r = byte.Parse(this.backgroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte g = byte.Parse(this.backgroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte b = byte.Parse(this.backgroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
                this.liveTextTextBoxExample.Background = brush;
            }
        }

        /// <summary>
        /// Hex ARGB string of the preview text color; the setter needs at least eight hex digits
        /// because it reads RGB from positions 2 through 7.
        /// </summary>
        private string foregroundTextColor = "";
        public string ForegroundTextColor
        {
            get { return this.foregroundTextColor; }
            set
            {
                this.foregroundTextColor = value;
                // The full string is parsed as a whole hex number before the RGB bytes are taken
                // from it; the parsed value itself is not used afterwards.
                int nColor = Int32.Parse(this.foregroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier);
                byte r = byte.Parse(this.foregroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte g = byte.Parse(this.foregroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte b = byte.Parse(this.foregroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
                this.liveTextTextBoxExample.Foreground = brush;
                // Setting the foreground also resets the preview background to black, so a caller
                // that needs both should set BackgroundTextColor after this property.
                this.liveTextTextBoxExample.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }

        /// <summary>
        /// Stored as "FF"+RRGGBB; the real alpha lives in the transparency slider and is merged
        /// back in by the getter.
        /// </summary>
        private string backgroundTextColor = "";
        public string BackgroundTextColor
        {
            get 
            {
                double alpha = this.sliderTickerAlpha.Value;
                // The slider is read as percent transparency and turned into alpha. For example,
                // 25 gives 255 - Math.Round(63.75) = 255 - 64 = 191 = "BF", returning "BF" plus
                // RRGGBB. Alpha values below 16 format as one hex digit, so slider 100 yields "0"
                // plus six digits, a 7-character string.
                string s = ((int)(255 - Math.Round((alpha / 100d) * 255))).ToString("X") + this.backgroundTextColor.Substring(2, 6);
                return s;
            }
            set
            {
                // A 7-character value, as the getter produces for alpha under 16, has a one-digit
                // alpha, so only one character is read for it.
                int nAlphaChannelSize = 2;
                if (value.Length == 7)
                    nAlphaChannelSize--;

                int nBackgroundAlpha = int.Parse(value.Substring(0, nAlphaChannelSize), System.Globalization.NumberStyles.AllowHexSpecifier);
                // Integer arithmetic inverts the getter: alpha 191 gives (64*100)/255 = 25, and
                // alpha 255 gives 0. The result is truncated, so a round trip can drift by one
                // slider step.
                double sliderValue = ((255 - nBackgroundAlpha) * 100) / 255;
                this.sliderTickerAlpha.Value = sliderValue;

                // The last six characters are always the RGB part whatever the alpha width, and
                // they are stored with an opaque "FF" prefix to match the format the background
                // color picker parses.
                this.backgroundTextColor = value.Substring(value.Length - 6, 6);
                this.backgroundTextColor = "FF" + this.backgroundTextColor;
                byte r = byte.Parse(this.backgroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte g = byte.Parse(this.backgroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                byte b = byte.Parse(this.backgroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
                System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
                this.liveTextTextBoxExample.Background = brush;
            }
        }

        /// <summary>
        /// Enables the background color button and the transparency controls together, following
        /// the background checkbox.
        /// </summary>
        private void UpdateBackgroundTextColorUI()
        {
            if ((bool)this.cbBackgroundTextColor.IsChecked)
            {
                this.liveTextBtnBackgroundTextColor.IsEnabled = true;
                EnableTransparency();
            }
            else
            {
                this.liveTextBtnBackgroundTextColor.IsEnabled = false;
                DisableTransparency();
            }
        }

        private void EnableTransparency()
        {
            this.sliderTickerAlpha.IsEnabled = true;
            this.spTransparency.IsEnabled = true;
        }

        private void DisableTransparency()
        {
            this.sliderTickerAlpha.IsEnabled = false;
            this.spTransparency.IsEnabled = false;
        }

        /// <summary>
        /// The setter calls UpdateBackgroundTextColorUI explicitly so the enabled state is right
        /// even if the Checked or Unchecked events do not fire, for example when the value is
        /// unchanged.
        /// </summary>
        public bool BackgroundColorSpecified
        {
            get { return (bool)this.cbBackgroundTextColor.IsChecked; }
            set
            {
                this.cbBackgroundTextColor.IsChecked = value;
                UpdateBackgroundTextColorUI();
            }
        }

        private void cbBackgroundTextColor_Checked(object sender, RoutedEventArgs e)
        {
            UpdateBackgroundTextColorUI();
        }

        /// <summary>
        /// Unchecking resets the background to opaque black: "FF000000" gives alpha 255, so the
        /// slider goes to 0 and the preview turns black.
        /// </summary>
        private void cbBackgroundTextColor_Unchecked(object sender, RoutedEventArgs e)
        {
            this.BackgroundTextColor = "FF000000";
            UpdateBackgroundTextColorUI();
        }

        /// <summary>
        /// Holds the dialog's screen position across loading and tab changes.
        /// </summary>
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
        /// <summary>
        /// Runs once the window is loaded: it initializes the target location, moves the window
        /// there, and passes both to DialogLayoutUpdated.
        /// </summary>
        private void windowEditPreferencesDlg_Loaded(object sender, RoutedEventArgs e)
        {
            _dialogTargetLocation.Initialize();
            Left = _dialogTargetLocation.X;
            Top = _dialogTargetLocation.Y;
            DraveTecUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Records where the window currently is before calling DialogLayoutUpdated, because
        /// switching tabs can change the content the layout is based on.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _dialogTargetLocation.X = Left;
            _dialogTargetLocation.Y = Top;
            DraveTecUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

      
        public bool EnableBackups
        {
            get { return (bool)this.cbEnableAutomaticBackups.IsChecked; }
            set { this.cbEnableAutomaticBackups.IsChecked = value; }
        }

        /// <summary>
        /// Backup fields start at "5" until the caller sets them, and okButton_Click validates
        /// their bound text boxes only while backups are enabled.
        /// </summary>
        private string _backupFrequency = "5";
        public string BackupFrequency
        {
            get { return _backupFrequency; }
            set { _backupFrequency = value; }
        }

		private string _backupMaximumNumberOfFiles = "5";
		public string BackupMaximumNumberOfFiles
        {
			get { return _backupMaximumNumberOfFiles; }
			set { _backupMaximumNumberOfFiles = value; }
        }


		public bool LimitStorageSpace
		{
			get { return (bool)this.cbLimitStorageSpace.IsChecked; }
			set { this.cbLimitStorageSpace.IsChecked = value; }
		}

		/// <summary>
		/// The setter writes both radio buttons so exactly one storage mode is checked even if they
		/// are not grouped.
		/// </summary>
		public bool SpaceLimitedByAbsoluteSize
		{
			get { return (bool)this.rbSpecifyAbsoluteSize.IsChecked; }
			set 
			{ 
				this.rbSpecifyAbsoluteSize.IsChecked = value;
				this.rbSpecifyPercentages.IsChecked = !value;
			}
		}

		/// <summary>
		/// The MB properties parse text box content with Convert.ToInt32, so non-numeric text
		/// throws a FormatException.
		/// </summary>
		public int PublishedDataSizeLimitMB
		{
			get 
			{
				return Convert.ToInt32(this.tbPublishedDataMB.Text);
			}
			set 
			{
				this.tbPublishedDataMB.Text = Convert.ToString(value);
			}
		}

		public int DynamicDataSizeLimitMB
		{
			get 
			{
				return Convert.ToInt32(this.tbDynamicDataMB.Text);
			}
			set 
			{
				this.tbDynamicDataMB.Text = Convert.ToString(value);
			}
		}

		public int HTMLDataSizeLimitMB
		{
			get 
			{
				return Convert.ToInt32(this.tbHTMLDataMB.Text);
			}
			set 
			{
				this.tbHTMLDataMB.Text = Convert.ToString(value);
			}
		}

		public int HTMLLocalStorageSizeLimitMB
		{
			get 
			{
				return Convert.ToInt32(this.tbHTMLLocalStorageMB.Text);
			}
			set 
			{
				this.tbHTMLLocalStorageMB.Text = Convert.ToString(value);
			}
		}

		public int HTMLIndexedDBSizeLimitMB
		{
			get 
			{
				return Convert.ToInt32(this.tbHTMLIndexedDBMB.Text);
			}
			set 
			{
				this.tbHTMLIndexedDBMB.Text = Convert.ToString(value);
			}
		}

		/// <summary>
		/// Each percentage combo keeps its number in the item Tag. The getter converts the selected
		/// Tag to an int, and the setter looks up value.ToString() through SetCBValue, so a value
		/// with no matching Tag selects the first item.
		/// </summary>
		public int PublishedDataSizeLimitPercentage
		{
			get 
			{
				return Convert.ToInt32(this.GetCBValue(this.cbPublishedDataPercentage));
			}

			set 
			{
				this.SetCBValue(this.cbPublishedDataPercentage, value.ToString());
			}
		}

		public int DynamicDataSizeLimitPercentage
		{
			get 
			{
				return Convert.ToInt32(this.GetCBValue(this.cbDynamicDataPercentage));
			}

			set 
			{
				this.SetCBValue(this.cbDynamicDataPercentage, value.ToString());
			}
		}

		public int HTMLDataSizeLimitPercentage
		{
			get 
			{
				return Convert.ToInt32(this.GetCBValue(this.cbHTMLDataPercentage));
			}

			set 
			{
				this.SetCBValue(this.cbHTMLDataPercentage, value.ToString());
			}
		}

		public int HTMLLocalStorageSizeLimitPercentage
		{
			get 
			{
				return Convert.ToInt32(this.GetCBValue(this.cbHTMLLocalStoragePercentage));
			}

			set 
			{
				this.SetCBValue(this.cbHTMLLocalStoragePercentage, value.ToString());
			}
		}

		public int HTMLIndexedDBSizeLimitPercentage
		{
			get 
			{
				return Convert.ToInt32(this.GetCBValue(this.cbHTMLIndexedDBPercentage));
			}

			set 
			{
				this.SetCBValue(this.cbHTMLIndexedDBPercentage, value.ToString());
			}
		}

		/// <summary>
		/// Shared SelectionChanged handler for the five percentage combos; it refreshes the running
		/// total shown beside them so the user can reach the 100 required by okButton_Click.
		/// </summary>
		private void cbPercentage_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			int total = 0;

			// Each combo is null-checked because the handler can run while InitializeComponent is
			// still assigning fields, before later combos exist.
			if (this.cbPublishedDataPercentage != null)
				total += this.PublishedDataSizeLimitPercentage;
			if (this.cbDynamicDataPercentage != null)
				total += this.DynamicDataSizeLimitPercentage;
			if (this.cbHTMLDataPercentage != null)
				total += this.HTMLDataSizeLimitPercentage;
			if (this.cbHTMLLocalStoragePercentage != null)
				total += this.HTMLLocalStorageSizeLimitPercentage;
			if (this.cbHTMLIndexedDBPercentage != null)
				total += this.HTMLIndexedDBSizeLimitPercentage;

			// Shows the sum with a percent sign, for example "90%", whether or not it equals 100.
			this.tbTotal.Text = total.ToString() + "%";
		}
    }
}
