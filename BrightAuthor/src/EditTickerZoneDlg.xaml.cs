/*
 * Runs a modal WPF window that edits a ticker zone's settings: text appearance, alignment,
 * rotation, font, colours, background bitmap, safe text region and scroll speed. The caller sets
 * the public properties, which push values into the controls, optionally calls the Hide/Show
 * methods to tailor the form, shows the window, and reads the properties back once DialogResult is
 * true. Colours are kept as hex ARGB strings, while the background's alpha lives only in the
 * transparency slider and is merged back in when BackgroundTextColor is read. The Checked and
 * SelectionChanged handlers keep the appearance radio buttons, the alignment box and the line and
 * time fields consistent with each other. OK validates the visible fields and may ask through
 * SavePropertiesDlg whether to keep the settings for future presentations before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Globalization;
using System.IO;
using BrightAuthor;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for EditTickerZoneDlg.xaml
    /// </summary>
    public partial class EditTickerZoneDlg : Window
    {
        /// <summary>
        /// Width and height are returned from these fields, which their setters keep in step with
        /// the text boxes, whereas X and Y are read straight from their boxes.
        /// </summary>
        private string _safeTextRegionWidth = string.Empty;
        private string _safeTextRegionHeight = string.Empty;
        /// <summary>
        /// Foreground is expected as an eight-digit hex ARGB string; the colour button parses it,
        /// so ForegroundTextColor must be set before that button is used.
        /// </summary>
        private string foregroundTextColor = "";
        /// <summary>
        /// Always "FF" followed by RRGGBB once BackgroundTextColor has been set; the real alpha is
        /// held by sliderTickerAlpha, not here.
        /// </summary>
        private string backgroundTextColor = "";
        private string fontPath = "";
        private string backgroundBitmapFilePath = "";
        private string _numberOfLines = "";
        private string _displayTime = "";

        #region ctor

        /// <summary>
        /// Builds the controls, hides the scrolling option on models without that feature, and
        /// makes this dialog the DataContext so the XAML bindings resolve against its own
        /// properties. The final call sets the colour button and transparency controls to match the
        /// initial checkbox and label state.
        /// </summary>
        public EditTickerZoneDlg()
        {
            InitializeComponent();
           
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.ScrollingTicker))
            {
                rbScrolling.Visibility = Visibility.Collapsed;
            }
            this.windowEditTickerZoneDlg.DataContext = this;
            UpdateBackgroundTextColorUI();
        }
        #endregion
        #region members
        /// <summary>
        /// Slider units are scaled by 10000: slider 5 gives 50000. The setter divides as integers,
        /// so 55000 becomes 5 and reads back as 50000.
        /// </summary>
        public int ScrollSpeed
        {
            get { return (int)(this.sliderScrollSpeed.Value) * 10000; }
            set { this.sliderScrollSpeed.Value = (value / 10000); }
       }

        public void HideNumberOfLines()
        {
            lblNumberOfLines.Visibility = Visibility.Collapsed;
            textBoxNumberOfLines.Visibility = Visibility.Collapsed;
        }

        public void HideTimeToDisplayEachLine()
        {
            lblTimeToDisplayEachLine.Visibility = Visibility.Collapsed;
            textBoxDisplayTime.Visibility = Visibility.Collapsed;
        }

        public void HideTextAppearance()
        {
            lblTextAppearance.Visibility = Visibility.Collapsed;
            spTextAppearance.Visibility = Visibility.Collapsed;
        }
        
        /// <summary>
        /// Swaps the fixed label for the optional checkbox, so the background colour becomes
        /// something the user opts into; the UI is re-evaluated because the enable rule depends on
        /// which of the two is visible.
        /// </summary>
        public void HideBackgroundTextColor()
        {
            lblBackgroundTextColor.Visibility = Visibility.Collapsed;
            cbBackgroundTextColor.Visibility = Visibility.Visible;
            UpdateBackgroundTextColorUI();
        }


        /// <summary>
        /// The colour button and transparency controls are usable when the label is shown, meaning
        /// a background colour always applies, or when the checkbox is ticked; otherwise both are
        /// disabled.
        /// </summary>
        private void UpdateBackgroundTextColorUI()
        {
            if (lblBackgroundTextColor.Visibility == Visibility.Visible ||
                cbBackgroundTextColor.IsChecked.Value)
            {
                this.btnBackgroundTextColor.IsEnabled = true;
                EnableTransparency();
            }
            else
            {
                this.btnBackgroundTextColor.IsEnabled = false;
                DisableTransparency();
            }
            return;
        }


        private void EnableTransparency()
        {
           this.sliderTickerAlpha.IsEnabled = true;
            this.spTransparency.IsEnabled = true;
            return;
        }


        private void DisableTransparency()
        {
            this.sliderTickerAlpha.IsEnabled = false;
           this.spTransparency.IsEnabled = false;
            return;
        }

        public void ShowFontSize()
        {
            lblFontSize.Visibility = Visibility.Visible;
            spFontSize.Visibility = Visibility.Visible;
        }

        public void HideAdvancedFields()
        {
            this.expAdvanced.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Validates each field that is currently shown and stops at the first failure with focus
        /// on the bad box, so hidden fields never block closing. Only after every check passes does
        /// it decide whether to close.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if(this.textBoxNumberOfLines.IsVisible == true)
            {
                // Pushes the box's text through its binding now so any validation rules run and
                // GetHasError reflects what is typed.
                textBoxNumberOfLines.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            
                if (Validation.GetHasError(textBoxNumberOfLines))
                {
                    textBoxNumberOfLines.Focus();
                    return;
                }
            }
            
            if(this.textBoxDisplayTime.IsVisible == true)
            {
                textBoxDisplayTime.GetBindingExpression(TextBox.TextProperty).UpdateSource();

                if (Validation.GetHasError(textBoxDisplayTime))
                {
                    textBoxDisplayTime.Focus();
                    return;
                }
            }
            
            // A fixed size must parse as an integer in 1..500; for example "0" or "501" gives the
            // out-of-range message, while "12pt" fails the parse. The automatic setting skips this
            // check.
            if(this.txtBoxPointSize.IsVisible == true && rbFontSizeFixed.IsChecked == true)
            {
                int pointSize;

                if (!Int32.TryParse(txtBoxPointSize.Text, out pointSize))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FontSizeInvalid"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtBoxPointSize.Focus();
                    return;
                }

                if (pointSize < 1 || pointSize > 500)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FontSizeOutOfRange"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtBoxPointSize.Focus();
                    return;
                }
            }

            // The safe text region is all or nothing: if any of the four values is filled in, all
            // four must be.
            if (SafeTextRegionX != string.Empty
                || SafeTextRegionY != string.Empty
                || SafeTextRegionWidth != string.Empty
                || SafeTextRegionHeight != string.Empty)
            {
                if (SafeTextRegionX == string.Empty
                    || SafeTextRegionY == string.Empty
                    || SafeTextRegionWidth == string.Empty
                    || SafeTextRegionHeight == string.Empty)
                {
                    MessageBox.Show("If you enter a value for any of the Safe Text Region parameters, you must enter values for all of the Safe Text Region parameters.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // When the user has chosen not to be asked again, the dialog closes at once; otherwise
            // cancelling SavePropertiesDlg leaves this window open.
            bool goodToClose = false;

            if (UserPreferences.SavePropertiesDontAskAgain)
            {
                goodToClose = true;
            }
            else
            {
                SavePropertiesDlg savePropertiesDlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFuturePresentations"), BrightAuthorUtils.GetLocalizedString("ThisPresentation"));
                savePropertiesDlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFuture;
                bool? result = savePropertiesDlg.ShowDialog();
                if (result == true)
                {
                    // Both preferences are stored only when the user confirms, so a cancelled
                    // prompt changes neither of them.
                    UserPreferences.SavePropertiesForAllFuture = savePropertiesDlg.SaveAllFuture;
                    UserPreferences.SavePropertiesDontAskAgain = savePropertiesDlg.DontAskAgain;
                    goodToClose = true;
                }
            }

            if (goodToClose == true)
            {
                // Setting DialogResult on a window shown with ShowDialog closes it and returns
                // true to the caller.
                this.DialogResult = true;
            }
        }

        public string NumberOfLines
        {
            get { return _numberOfLines; }
            // the box read the property when the DataContext was set, before this value came
            set { _numberOfLines = value; textBoxNumberOfLines.Text = value; }
        }

        public string DisplayTime
        {
            get { return _displayTime; }
            // Written to the box as well as the field for the same reason as NumberOfLines.
            set { _displayTime = value; textBoxDisplayTime.Text = value; }
        }

        public string Rotation
        {
            // Returns the Tag of the selected item, so a selection must exist when this is read;
            // the setter selects the first item whose Tag equals the value and leaves the
            // selection unchanged when nothing matches.
            get { return (string)((ComboBoxItem)this.cbRotation.SelectedItem).Tag; }
            set 
            {
                foreach (ComboBoxItem comboRotationItem in this.cbRotation.Items)
                {
                    if ((string)comboRotationItem.Tag == value)
                    {
                        this.cbRotation.SelectedItem = comboRotationItem;
                        break;
                    }
                }
            }
        }

        public string Alignment
        {
            // Alignment is stored as the selected item's Tag string; setting it changes
            // SelectedItem and so raises cbAlignment_SelectionChanged.
            get { return (string)((ComboBoxItem)this.cbAlignment.SelectedItem).Tag; }
            set
            {
                foreach (ComboBoxItem comboAlignmentItem in this.cbAlignment.Items)
                {
                    if ((string)comboAlignmentItem.Tag == value)
                    {
                        this.cbAlignment.SelectedItem = comboAlignmentItem;
                        break;
                    }
                }
            }
            
        }
        /// <summary>
        /// Maps the radio buttons to codes: animated gives "0", static gives "1", and anything
        /// else, including no button checked, gives "3", which is the scrolling code. The setter
        /// ignores any other value and leaves the buttons as they are.
        /// </summary>
        public string TextAppearance
        {
            get 
            {
                if (rbAnimated.IsChecked.Value)
                {
                    return "0";
                }
                else if (rbStaticText.IsChecked.Value)
                {
                    return "1";
                }
                else
                {
                    return "3";
                }

            }
            set 
            {
                if (value == "0")
                {
                    rbAnimated.IsChecked = true;
                    rbStaticText.IsChecked = false;
                    rbScrolling.IsChecked = false;
                }
                else if (value == "1")
                {
                    rbAnimated.IsChecked = false;
                    rbStaticText.IsChecked = true;
                    rbScrolling.IsChecked = false;
                }
                else if (value == "3")
                {
                    rbAnimated.IsChecked = false;
                    rbStaticText.IsChecked = false;
                    rbScrolling.IsChecked = true;
                }
            }
        }
        /// <summary>
        /// An empty path means the system font and shows "System"; any other path is kept in full,
        /// while the box shows only its file name.
        /// </summary>
        public String FontPath 
        {
            get { return fontPath; }
            set 
            {
                if (value == "")
                {
                    fontPath = "";
                    this.tickerTextBoxFont.Text = "System";
                    return;
                }
                fontPath = value;
                FileInfo fileInfo = new System.IO.FileInfo(fontPath);

                this.tickerTextBoxFont.Text = fileInfo.Name;
                return;
            }
        }
        /// <summary>
        /// Offers no file filter, starts in the last font folder or the current font's folder, and
        /// remembers the chosen folder for the next browse. It writes the field directly, which has
        /// the same effect as the FontPath setter for a non-empty path.
        /// </summary>
        private void tickerBtnBrowse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(this.fontPath,
                    BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Fonts));
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Fonts, 
                    System.IO.Path.GetDirectoryName(openFileDialog.FileName));

                this.fontPath = openFileDialog.FileName;
                FileInfo fileInfo = new System.IO.FileInfo(this.fontPath);
                this.tickerTextBoxFont.Text = fileInfo.Name;
            }
        }

        private void tickerBtnResetToSystemFont_Click(object sender, EventArgs e)
        {
            FontPath = "";
        }

        /// <summary>
        /// Same pattern as FontPath, except an empty path leaves the box blank.
        /// </summary>
        public string BackgroundBitmapFile
        {
            get { return this.backgroundBitmapFilePath; }
            set 
            {
                if (value == "")
                {
                    this.backgroundBitmapFilePath = "";
                    this.tickerTextBoxBackgroundBitmapFile.Text = "";
                    return ;
                }
                this.backgroundBitmapFilePath = value;
                FileInfo fileInfo = new System.IO.FileInfo(this.backgroundBitmapFilePath);

                this.tickerTextBoxBackgroundBitmapFile.Text = fileInfo.Name;
            }
        }

        /// <summary>
        /// Encodes three states: 1 for stretch, 0 for no stretch, and -1 when neither button is
        /// checked. Setting any value other than 0 or 1 clears both buttons.
        /// </summary>
        public int StretchBackgroundBitmap
        {
            get 
            {
                if (this.tickerRBStretchYes.IsChecked.Value)
                {
                    return 1;
                }
                else if (this.tickerRBStretchNo.IsChecked.Value)
                {
                    return 0;
                }

                // none selected
                return -1;
            }
            set
            {
                if(value == 1)
                {
                    this.tickerRBStretchYes.IsChecked = true;
                    this.tickerRBStretchNo.IsChecked = false;
                }
                else if (value == 0)
                {
                    this.tickerRBStretchYes.IsChecked = false;
                    this.tickerRBStretchNo.IsChecked = true;
                }
                else
                {
                    this.tickerRBStretchYes.IsChecked = false;
                    this.tickerRBStretchNo.IsChecked = false;
                }
            }
        }

        public string SafeTextRegionX
        {
            get { return this.tickerTextBoxSafeTextRegionX.Text; }
            set { this.tickerTextBoxSafeTextRegionX.Text = value; }
        }

        public string SafeTextRegionY
        {
            get { return this.tickerTextBoxSafeTextRegionY.Text; }
            set { this.tickerTextBoxSafeTextRegionY.Text = value; }
        }

        public string SafeTextRegionWidth
        {
            get { return _safeTextRegionWidth; }
            set { _safeTextRegionWidth = value; tickerTextBoxSafeTextRegionWidth.Text = value; }
        }

        public string SafeTextRegionHeight
        {
            get { return _safeTextRegionHeight; }
            set { _safeTextRegionHeight = value; tickerTextBoxSafeTextRegionHeight.Text = value; }
        }

        /// <summary>
        /// Limits the choice to bmp, jpg and png files and remembers the folder, then has
        /// ImageLegal vet the file. A rejected file is reported only when ImageLegal flags an
        /// error; otherwise it is dropped silently and the current bitmap is kept.
        /// </summary>
        private void tickerBtnBrowseBackgroundBitmapFile_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            openFileDialog.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(this.backgroundBitmapFilePath,
                BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, 
                    System.IO.Path.GetDirectoryName(openFileDialog.FileName));

                bool error;
                string errorMessage;
                bool originalImageFileUsed;
                string newFullPath;
                bool originalImageUnsupportedBitDepth;

                if (BrightAuthorUtils.ImageLegal(openFileDialog.FileName, out error, out errorMessage, out originalImageFileUsed, out newFullPath, false, out originalImageUnsupportedBitDepth) == false)
                {
                    if (error)
                    {
                        MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    return;
                }

                if (originalImageFileUsed)
                {
                    // this is a file that we own that is not inside the presentation files directory
                    // so do not  add it to our collection of files.
                    backgroundBitmapFilePath = newFullPath;
                }
                else
                {
                    backgroundBitmapFilePath = openFileDialog.FileName;
                }

                FileInfo fileInfo = new System.IO.FileInfo(this.backgroundBitmapFilePath);
                this.tickerTextBoxBackgroundBitmapFile.Text = fileInfo.Name;
            }
        }

        /// <summary>
        /// Seeds the colour dialog by parsing the current hex string, so foregroundTextColor must
        /// already hold one. The shared custom-colour palette is read from and saved back to user
        /// preferences.
        /// </summary>
        private void tickerBtnForegroundTextColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();   
            System.Drawing.Color selectedColor = System.Drawing.Color.FromArgb(Int32.Parse(foregroundTextColor, NumberStyles.AllowHexSpecifier));
            colorDialog.Color = selectedColor;
            colorDialog.CustomColors = UserPreferences.CustomColors;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserPreferences.CustomColors = colorDialog.CustomColors;

                int argb = colorDialog.Color.ToArgb();

                // Converting a fully opaque colour to hex gives eight digits, AARRGGBB. For red,
                // ToArgb is 0xFFFF0000, giving "FFFF0000", so the substrings at 2, 4 and 6 yield
                // red FF, green 00 and blue 00.
                foregroundTextColor = argb.ToString("X");

                byte red = Byte.Parse(foregroundTextColor.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                byte green = Byte.Parse(foregroundTextColor.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                byte blue = Byte.Parse(foregroundTextColor.Substring(6, 2), NumberStyles.AllowHexSpecifier);

                // The preview is always drawn opaque; any alpha is not shown here.
                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(0xff, red, green, blue));
                this.tickerTextBoxExample.Foreground = brush;
            }
        }

        /// <summary>
        /// Same flow as the foreground button. The picked colour is stored with an FF alpha, and
        /// the transparency chosen on the slider is applied only when BackgroundTextColor is read.
        /// </summary>
        private void tickerBtnBackgroundTextColor_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.ColorDialog colorDialog = new System.Windows.Forms.ColorDialog();
            System.Drawing.Color selectedColor = System.Drawing.Color.FromArgb(Int32.Parse(backgroundTextColor, NumberStyles.AllowHexSpecifier));
            colorDialog.Color = selectedColor;
            colorDialog.CustomColors = UserPreferences.CustomColors;
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserPreferences.CustomColors = colorDialog.CustomColors;

                int argb = colorDialog.Color.ToArgb();

                backgroundTextColor = argb.ToString("X");

                byte red = Byte.Parse(backgroundTextColor.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                byte green = Byte.Parse(backgroundTextColor.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                byte blue = Byte.Parse(backgroundTextColor.Substring(6, 2), NumberStyles.AllowHexSpecifier);

                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(0xff, red, green, blue));
                this.tickerTextBoxExample.Background = brush;
            }
        }

        /// <summary>
        /// Expects eight hex digits with alpha first. Parsing throws on malformed text before the
        /// preview brush is changed, although the field has already been updated by then.
        /// </summary>
        public string ForegroundTextColor
        {
            get { return this.foregroundTextColor; }
            set 
            {
                this.foregroundTextColor = value;

                // validate it
                int valid = Int32.Parse(this.foregroundTextColor, NumberStyles.AllowHexSpecifier);
                byte red = Byte.Parse(this.foregroundTextColor.Substring(2,2), NumberStyles.AllowHexSpecifier);
                byte green = Byte.Parse(this.foregroundTextColor.Substring(4,2), NumberStyles.AllowHexSpecifier);
                byte blue = Byte.Parse(this.foregroundTextColor.Substring(6,2), NumberStyles.AllowHexSpecifier);

                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(0xff,red,green,blue));
                this.tickerTextBoxExample.Foreground = brush;
            }
        }

        public string BackgroundTextColor
        {
            get 
            {
                // The slider is a transparency percentage that is turned into an alpha byte and
                // prefixed to RRGGBB. For slider 40: 40/100*255 = 102, and 255-102 = 153, giving
                // "99" plus the colour. At slider 100 the alpha is 0, which formats as a single
                // "0", so the string has seven characters.
                double alpha = this.sliderTickerAlpha.Value;
                int alphaValue = 255 - (int)Math.Round(alpha / 100 * 255.0d);
                return alphaValue.ToString("X") +  this.backgroundTextColor.Substring(2, 6);
            }
            set 
            {
                // Accepts both eight-character strings and seven-character strings with a
                // one-digit alpha, the form the getter produces when alpha is below 16.
                int checkIndex = 2;
                if (value.Length == 7)
                    checkIndex = 1;
                int alpha = Int32.Parse(value.Substring(0, checkIndex), NumberStyles.AllowHexSpecifier);
                // Integer arithmetic truncates before the slider is set: alpha 0x99 (153) gives
                // 102*100/255 = 40, while alpha 0x80 (128) gives 12700/255 = 49, not 49.8.
                double alphaPercentage = ((255 - alpha) * 100 ) / 255;
                this.sliderTickerAlpha.Value = alphaPercentage;
                // Only the last six digits are kept as the colour, and they are stored with an
                // opaque FF prefix.
                this.backgroundTextColor = value.Substring(value.Length - 6, 6);
                this.backgroundTextColor = "FF" + backgroundTextColor;
                byte red = Byte.Parse(this.backgroundTextColor.Substring(2, 2), NumberStyles.AllowHexSpecifier);
                byte green = Byte.Parse(this.backgroundTextColor.Substring(4, 2), NumberStyles.AllowHexSpecifier);
                byte blue = Byte.Parse(this.backgroundTextColor.Substring(6, 2), NumberStyles.AllowHexSpecifier);

                SolidColorBrush brush = new SolidColorBrush(Color.FromArgb(0xff, red, green, blue));
                this.tickerTextBoxExample.Background = brush;
            }
        }

        /// <summary>
        /// Can run while InitializeComponent is still building the window, before the radio buttons
        /// exist, which is why those nulls are checked. Any alignment other than "left" forces
        /// static text and locks all three appearance choices; "left" unlocks them again.
        /// </summary>
        private void cbAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbAlignment.SelectedIndex < 0)
                return;

            if(rbAnimated == null || rbStaticText == null) return;

            bool staticTextAllowed = (Alignment == "left") ? true : false;

            if (staticTextAllowed == false)
            {
                rbStaticText.IsChecked = true;
            }
            rbAnimated.IsEnabled = staticTextAllowed;
            rbStaticText.IsEnabled = staticTextAllowed;
            rbScrolling.IsEnabled = staticTextAllowed;
            return;
        }

        /// <summary>
        /// Animated text is tied to left alignment. Setting Alignment raises the SelectionChanged
        /// handler, which keeps the appearance buttons enabled for "left".
        /// </summary>
        private void rbAnimated_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            Alignment = "left";
            cbAlignment.IsEnabled = false;
            textBoxNumberOfLines.IsEnabled = true;
            textBoxDisplayTime.IsEnabled = true;
        }

        private void rbStaticText_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            cbAlignment.IsEnabled = true;
            textBoxNumberOfLines.IsEnabled = true;
            textBoxDisplayTime.IsEnabled = true;
        }
        /// <summary>
        /// Scrolling always uses a single line with left alignment, so the line count is pinned to
        /// "1" and the line, time and alignment inputs are locked.
        /// </summary>
        private void rbScrolling_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            NumberOfLines = "1";
            textBoxNumberOfLines.Text = "1";
            textBoxNumberOfLines.IsEnabled = false;
            textBoxDisplayTime.IsEnabled = false;
            Alignment = "left";
            cbAlignment.IsEnabled = false;
        }

        /// <summary>
        /// Font size property.  Zero means "automatic" font sizing.
        /// </summary>
        public int FontSize
        {
            // Zero means automatic. A fixed size is read with Convert.ToInt16, so the box must
            // hold a number; OK keeps it within 1..500. Setting 0 selects automatic and leaves the
            // point-size box unchanged.
            get
            {
                if (rbFontSizeAutomatic.IsChecked.Value)
                    return 0;
                else
                    return Convert.ToInt16(txtBoxPointSize.Text);
            }
            set
            {
                if (value == 0)
                {
                    rbFontSizeAutomatic.IsChecked = true;
                }
                else
                {
                    rbFontSizeFixed.IsChecked = true;
                    txtBoxPointSize.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Directly mirrors the checkbox state. The colour itself is still read through
        /// BackgroundTextColor.
        /// </summary>
        public bool BackgroundColorSpecified
        {
            get { return cbBackgroundTextColor.IsChecked.Value; }
            set { cbBackgroundTextColor.IsChecked = value; }
        }

        private void cbBackgroundTextColor_Checked(object sender, RoutedEventArgs e)
        {
            UpdateBackgroundTextColorUI();
        }


        /// <summary>
        /// Unticking resets the colour to "FF000000": alpha 255 puts the slider at
        /// (255-255)*100/255 = 0, which is opaque black. The button and transparency controls are
        /// then disabled.
        /// </summary>
        private void cbBackgroundTextColor_Unchecked(object sender, RoutedEventArgs e)
        {
            BackgroundTextColor = "FF000000";    
            UpdateBackgroundTextColorUI();
        }

        /// <summary>
        /// Has the same effect as setting BackgroundBitmapFile to an empty string.
        /// </summary>
        private void tickerBtnClearBackgroundBitmapFile_Click(object sender, RoutedEventArgs e)
        {
            this.backgroundBitmapFilePath = string.Empty;
            this.tickerTextBoxBackgroundBitmapFile.Text = string.Empty;
        }

        #endregion

    }
}
