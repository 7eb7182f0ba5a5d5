/*
 * A dialog whose public properties read and write its controls directly. For a new configuration
 * the constructor fills them from UserPreferences; for an edit it leaves them for the caller to
 * set. OK checks the model, the size of the video mode and every number. It then picks the target
 * file, asking with a save dialog unless an existing file is being edited. It builds a
 * VideoWallConfiguration and writes it. Only after the write succeeds does it store the
 * preferences, remember the folder, keep the configuration and close with DialogResult true.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Creates a BrightWall configuration (.bwc) or edits one: the player model and video output
    /// shared by every screen, the rows and columns of screens and the bezels. OK writes the file.
    /// </summary>
    public partial class VideoWallConfigurationDlg : Window
    {
        /// <summary>
        /// The folder the save dialog opens in when OK has to ask for a file name.
        /// </summary>
        private string _workingDirectory;
        /// <summary>
        /// Decides whether OK may write straight to ConfigurationFilePath and whether a successful
        /// OK updates UserPreferences.
        /// </summary>
        private bool _editExisting;
        /// <summary>
        /// Stays null until OK has written a file, so a cancelled or failed dialog exposes no
        /// configuration.
        /// </summary>
        private VideoWallConfiguration _videoWallConfiguration;

        /// <summary>
        /// Filled once in the constructor and bound as the resolution combo's list; VideoMode still
        /// reads the combo's text, so an edited or typed mode is what gets checked.
        /// </summary>
        private ObservableCollection<string> _videoModes = new ObservableCollection<string>();

        /// <summary>
        /// With editExisting the configuration is written back to ConfigurationFilePath; otherwise
        /// the user names a new file in workingDirectory.
        /// </summary>
        public VideoWallConfigurationDlg(string workingDirectory, bool editExisting)
        {
            _workingDirectory = workingDirectory;
            _editExisting = editExisting;

            InitializeComponent();
            Title = BrightAuthorUtils.GetLocalizedString("BrightWallProperties");

            BrightAuthorUtils.PopulateAll2kAnd4kScreenResolutions(_videoModes);
            cbScreenResolution.ItemsSource = _videoModes;
            cbConnectorType.ItemsSource = new string[] { "HDMI", "VGA", "Component" };
            cbMonitorOrientation.ItemsSource = Enum.GetValues(typeof(MonitorOrientation));
            cbMonitorOverscan.ItemsSource = new string[] { "noOverscan", "overscanActionSafe", "overscanTitleSafe" };
            // With an empty path OK opens the save dialog even when editExisting is true, so an
            // edit only writes silently once the caller has set a path.
            ConfigurationFilePath = string.Empty;

            // A new configuration starts from the last model, connector, mode and orientation chosen
            // here or for a new presentation.
            if (!editExisting)
            {
                FenmeTecModel = UserPreferences.FenmeTecModel;
                VideoConnector = UserPreferences.VideoConnector;
                VideoMode = UserPreferences.VideoMode;
                MonitorOrientation = VideoWallConfiguration.GetMonitorOrientation(UserPreferences.MonitorOrientation);
                MonitorOverscan = UserPreferences.MonitorOverscan;
                // The PTP domain starts at "0" rather than a stored preference, and it is not
                // saved back on OK either.
                PTPDomain = "0";
                VideoWallRows = UserPreferences.VideoWallNumRows;
                VideoWallColumns = UserPreferences.VideoWallNumColumns;
                MeasureBezelByPercent = UserPreferences.MeasureBezelByPercent;
                BezelWidthPercentage = UserPreferences.BezelWidthPercentage;
                BezelHeightPercentage = UserPreferences.BezelHeightPercentage;
                BezelWidthMeasurement = UserPreferences.BezelWidthMeasurement;
                BezelHeightMeasurement = UserPreferences.BezelHeightMeasurement;
                ScreenWidthMeasurement = UserPreferences.ScreenWidthMeasurement;
                ScreenHeightMeasurement = UserPreferences.ScreenHeightMeasurement;
            }
        }

        /// <summary>
        /// Replaced by the written path after a successful OK, so the caller can learn where a new
        /// configuration was saved.
        /// </summary>
        public string ConfigurationFilePath { get; set; }

        /// <summary>
        /// The configuration written when OK closed the dialog.
        /// </summary>
        public VideoWallConfiguration VideoWallConfiguration
        {
            get { return _videoWallConfiguration; }
        }

        public string FenmeTecModel
        {
            get { return cbModel.Text; }
            set { cbModel.Text = value; }
        }

        public string VideoConnector
        {
            // With nothing selected the getter reports HDMI, which is also what gets written and
            // stored.
            get { return (string)cbConnectorType.SelectedItem ?? "HDMI"; }
            set { cbConnectorType.SelectedItem = value; }
        }

        public string VideoMode
        {
            get { return cbScreenResolution.Text; }
            set { cbScreenResolution.Text = value; }
        }

        public MonitorOrientation MonitorOrientation
        {
            // An empty orientation selection reads as Landscape.
            get { return cbMonitorOrientation.SelectedItem == null ? MonitorOrientation.Landscape : (MonitorOrientation)cbMonitorOrientation.SelectedItem; }
            set { cbMonitorOrientation.SelectedItem = value; }
        }

        public string MonitorOverscan
        {
            get { return (string)cbMonitorOverscan.SelectedItem ?? "noOverscan"; }
            set { cbMonitorOverscan.SelectedItem = value; }
        }

        public string PTPDomain
        {
            // Raw text with no number check here; OK turns an empty value into "0" when it builds
            // the configuration.
            get { return txtBoxPTPDomain.Text; }
            set { txtBoxPTPDomain.Text = value; }
        }

        public int VideoWallRows
        {
            get { return ReadInt(txtBoxNumRows); }
            set { txtBoxNumRows.Text = value.ToString(); }
        }

        public int VideoWallColumns
        {
            get { return ReadInt(txtBoxNumColumns); }
            set { txtBoxNumColumns.Text = value.ToString(); }
        }

        public bool MeasureBezelByPercent
        {
            // IsChecked is a nullable bool, so an unset button counts as measuring by size.
            get { return rbBezelByPercentage.IsChecked == true; }
            set
            {
                rbBezelByPercentage.IsChecked = value;
                // Both buttons are set so exactly one of the two bezel modes shows as chosen.
                rbBezelByMeasurement.IsChecked = !value;
            }
        }

        public int BezelWidthPercentage
        {
            get { return ReadInt(txtBoxBezelWidthPercent); }
            set { txtBoxBezelWidthPercent.Text = value.ToString(); }
        }

        public int BezelHeightPercentage
        {
            get { return ReadInt(txtBoxBezelHeightPercent); }
            set { txtBoxBezelHeightPercent.Text = value.ToString(); }
        }

        public int BezelWidthMeasurement
        {
            get { return ReadInt(txtBoxBezelWidth); }
            set { txtBoxBezelWidth.Text = value.ToString(); }
        }

        public int BezelHeightMeasurement
        {
            get { return ReadInt(txtBoxBezelHeight); }
            set { txtBoxBezelHeight.Text = value.ToString(); }
        }

        public int ScreenWidthMeasurement
        {
            get { return ReadInt(txtBoxScreenWidth); }
            set { txtBoxScreenWidth.Text = value.ToString(); }
        }

        public int ScreenHeightMeasurement
        {
            get { return ReadInt(txtBoxScreenHeight); }
            set { txtBoxScreenHeight.Text = value.ToString(); }
        }

        /// <summary>
        /// When false the model, video mode, orientation and the rows and columns are shown but
        /// can't change.
        /// </summary>
        public bool ModelAndGeometryEditable
        {
            // Write-only: it disables the controls but does not change their values.
            set
            {
                cbModel.IsEnabled = value;
                cbScreenResolution.IsEnabled = value;
                cbMonitorOrientation.IsEnabled = value;
                gridRowsAndColumns.IsEnabled = value;
            }
        }

        /// <summary>
        /// -1 for text that is not a whole number, so the OK check rejects it.
        /// </summary>
        private static int ReadInt(System.Windows.Controls.TextBox textBox)
        {
            int value;
            // For example "12" gives 12, while "", "abc" or "1.5" give -1, and OK then rejects the
            // value because every count and size must be 0 or more.
            return Int32.TryParse(textBox.Text, out value) ? value : -1;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            int videoWidth;
            int videoHeight;
            // A width or height of 0 from this lookup is treated below as a video mode that can't
            // be used.
            Sign.GetVideoModeSize(VideoMode, out videoWidth, out videoHeight);

            // A model name not known to FenmeTecModelMgr, or an unusable mode, stops OK with the
            // dialog still open.
            if (FenmeTecModelMgr.GetFenmeTecModel(FenmeTecModel) == null || videoWidth == 0 || videoHeight == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VideoWallConfigurationInvalid"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Rows and columns must be at least 1, and bezel and screen sizes at least 0. A field
            // holding text that isn't a number reads as -1 and fails here.
            if (VideoWallRows < 1 || VideoWallColumns < 1 || BezelWidthPercentage < 0 || BezelHeightPercentage < 0
                || BezelWidthMeasurement < 0 || BezelHeightMeasurement < 0 || ScreenWidthMeasurement < 0 || ScreenHeightMeasurement < 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VideoWallConfigurationInvalid"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            string filePath = ConfigurationFilePath;
            // Only an edit with a known path skips the save dialog; a new configuration always
            // asks for a file.
            if (!_editExisting || string.IsNullOrEmpty(filePath))
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "BrightWall Configuration Files (*.bwc)|*.bwc|All files (*.*)|*.*";
                saveFileDialog.InitialDirectory = _workingDirectory;
                // Cancelling the save dialog writes nothing and leaves this dialog open.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                filePath = saveFileDialog.FileName;
            }

            // The configuration takes its name from the file name. For example, C:\walls\Lobby.bwc
            // gives the name Lobby.
            VideoWallConfiguration configuration = new VideoWallConfiguration(0, Path.GetFileNameWithoutExtension(filePath), FenmeTecModel, VideoConnector, VideoMode,
                MonitorOrientation, MonitorOverscan, PTPDomain == string.Empty ? "0" : PTPDomain, VideoWallRows, VideoWallColumns, MeasureBezelByPercent,
                BezelWidthPercentage, BezelHeightPercentage, BezelWidthMeasurement, BezelHeightMeasurement, ScreenWidthMeasurement, ScreenHeightMeasurement);

            // On a failed write the dialog stays open, and neither the preferences nor
            // ConfigurationFilePath change.
            if (!configuration.WriteToXml(filePath))
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UnableToSave"), filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // Only a new configuration updates the defaults, so the next new one starts from what
            // was last created rather than from what was edited.
            if (!_editExisting)
            {
                UserPreferences.FenmeTecModel = FenmeTecModel;
                UserPreferences.VideoConnector = VideoConnector;
                UserPreferences.VideoMode = VideoMode;
                // Stored as the enum name; the constructor turns it back with
                // VideoWallConfiguration.GetMonitorOrientation.
                UserPreferences.MonitorOrientation = MonitorOrientation.ToString();
                UserPreferences.MonitorOverscan = MonitorOverscan;
                UserPreferences.VideoWallNumRows = VideoWallRows;
                UserPreferences.VideoWallNumColumns = VideoWallColumns;
                UserPreferences.MeasureBezelByPercent = MeasureBezelByPercent;
                UserPreferences.BezelWidthPercentage = BezelWidthPercentage;
                UserPreferences.BezelHeightPercentage = BezelHeightPercentage;
                UserPreferences.BezelWidthMeasurement = BezelWidthMeasurement;
                UserPreferences.BezelHeightMeasurement = BezelHeightMeasurement;
                UserPreferences.ScreenWidthMeasurement = ScreenWidthMeasurement;
                UserPreferences.ScreenHeightMeasurement = ScreenHeightMeasurement;
            }

            ConfigurationFilePath = filePath;
            // Remembers the folder under the VideoWalls category.
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, Path.GetDirectoryName(filePath));
            _videoWallConfiguration = configuration;
            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            DialogResult = true;
        }
    }
}
