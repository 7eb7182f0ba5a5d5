/*
 * Edits a video wall presentation's settings: wall type, view mode, whether layout screens are
 * shown, audio output routing and mixing, and which configuration file the wall uses. Most public
 * properties read and write dialog controls directly, so a caller sets them before ShowDialog and
 * reads them back after OK. A configuration is chosen in one of three ways: browse for a file,
 * edit the current one, or create a new one. Each way reads the old configuration from
 * ConfigurationPath before replacing it. CheckConfigurationChanges then reshapes the
 * presentation's Screens list to fit the new grid or scales it to the new video size. These layout
 * changes go straight into the passed presentation object while the dialog is still open, not when
 * OK is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.IO;
using System.Diagnostics;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for VideoWallPresentationPropertiesDlg.xaml
    /// </summary>
    public partial class VideoWallPresentationPropertiesDlg : Window
    {
        /// <summary>
        /// Read only in Window_Loaded, where it decides whether the configuration tab is made
        /// visible.
        /// </summary>
        private bool                    _showConfiguration;
        /// <summary>
        /// The presentation whose Screens list is edited in place when the configuration changes;
        /// the constructor and ShowConfigurationDlg allow it to be null.
        /// </summary>
        private VideoWallPresentation   _videoWallPresentation;

        private ObservableCollection<string> _allConnectors                     = new ObservableCollection<string>();
        private ObservableCollection<string> _hdmiConnectors                    = new ObservableCollection<string>();

        private ObservableCollection<string> _pantherVGAResolutions             = new ObservableCollection<string>();
        private ObservableCollection<string> _pantherHDMIResolutions            = new ObservableCollection<string>();
        private ObservableCollection<string> _pantherComponentResolutions       = new ObservableCollection<string>();

        private ObservableCollection<string> _cheetahVGAResolutions              = new ObservableCollection<string>();
        private ObservableCollection<string> _cheetahHDMIResolutions             = new ObservableCollection<string>();
        private ObservableCollection<string> _cheetahComponentResolutions       = new ObservableCollection<string>();

        private ObservableCollection<string> _tigerHDMIResolutions               = new ObservableCollection<string>();

        /// <summary>
        /// Starts at -1 so the first tab selection always counts as a change.
        /// </summary>
        private int _lastSelectedTabIndex = -1;

        /// <summary>
        /// Full path behind ConfigurationPath; the text box only ever shows a shortened form of it.
        /// </summary>
        private string _videoWallConfigurationFilePath = string.Empty;

        public VideoWallPresentationPropertiesDlg(bool showConfiguration, VideoWallPresentation videoWallPresentation)
        {
            _showConfiguration = showConfiguration;
            _videoWallPresentation = videoWallPresentation;

            this.InitializeComponent();

            this.Title = BrightAuthorUtils.GetLocalizedString("BrightWallProperties");

            // Default selection; the ViewMode setter replaces it when the caller assigns a value.
            cbViewMode.SelectedIndex = 0;

            // The audio mixing label and control are hidden on models that support three on-board
            // analog channels, and shown on all others.
            Visibility showAudioMixingControls = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels) ? Visibility.Collapsed : Visibility.Visible;

            lblAudioMixing.Visibility = showAudioMixingControls;
            audioMixing.Visibility = showAudioMixingControls;

            // Only a stretched wall with at least one screen is checked, and only the items of its
            // first screen. One live video, video stream or RF input item is enough to lock the
            // wall type, so the loop stops at the first match.
            if (_videoWallPresentation != null
            && _videoWallPresentation.Type == VideoWallType.Stretched
            && _videoWallPresentation.Screens.Count > 0)
            {
                foreach (PlaylistItem playlistItem in _videoWallPresentation.Screens[0].Items)
                {
                    if (playlistItem is LiveVideoPlaylistItem
                    || playlistItem is VideoStreamPlaylistItem
                    || playlistItem is RFInputPlaylistItem)
                    {
                        DisableTypeUI();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the text into its binding source so that validation rules run now. On error the
        /// box gets focus and false is returned.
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
        /// If the user earlier chose not to be asked again, the dialog closes with true at once.
        /// Otherwise SavePropertiesDlg asks, starting from the stored "all future" choice, and both
        /// choices are stored only if it is confirmed. Cancelling there sets no DialogResult, so
        /// this dialog stays open.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool saveSettings = false;

            if (UserPreferences.SavePropertiesDontAskAgain)
            {
                saveSettings = true;
            }
            else
            {
                SavePropertiesDlg savePropertiesDlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFutureVideoWalls"), BrightAuthorUtils.GetLocalizedString("ThisVideoWall"));
                savePropertiesDlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFuture;

                if (savePropertiesDlg.ShowDialog() == true)
                {
                    UserPreferences.SavePropertiesForAllFuture = savePropertiesDlg.SaveAllFuture;
                    UserPreferences.SavePropertiesDontAskAgain = savePropertiesDlg.DontAskAgain;
                    saveSettings = true;
                }
            }

            if (saveSettings == true)
                this.DialogResult = true;
        }

        private void tcVideoWallProperties_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int newTabSelectedIndex = tcVideoWallProperties.SelectedIndex;

            // Only the index is recorded; no other state depends on the tab change here.
            if (newTabSelectedIndex != _lastSelectedTabIndex)
            {
                _lastSelectedTabIndex = newTabSelectedIndex;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // When the flag is false the tab keeps the visibility it was given in the XAML.
            if (_showConfiguration)
            {
                tiConfiguration.Visibility = Visibility.Visible;
            }
        }

        public bool ShowLayoutScreens
        {
            // Reading .Value assumes the check box is never left indeterminate, because Value on a
            // null IsChecked throws.
            get { return cbShowLayoutInfo.IsChecked.Value; }
            set { cbShowLayoutInfo.IsChecked = value; }
        }

        /// <summary>
        /// This and the audio properties below pass straight through to the audioOutput and
        /// audioMixing controls and keep no copy of their own.
        /// </summary>
        public AudioZone.AudioOutputType AnalogOutput
        {
            get { return audioOutput.AnalogOutput; }
            set { audioOutput.AnalogOutput = value; }
        }

        public AudioZone.AudioOutputType Analog2Output
        {
            get { return audioOutput.Analog2Output; }
            set { audioOutput.Analog2Output = value; }
        }

        public AudioZone.AudioOutputType Analog3Output
        {
            get { return audioOutput.Analog3Output; }
            set { audioOutput.Analog3Output = value; }
        }

        public AudioZone.AudioOutputType HDMIOutput
        {
            get { return audioOutput.HDMIOutput; }
            set { audioOutput.HDMIOutput = value; }
        }

        public AudioZone.AudioOutputType SPDIFOutput
        {
            get { return audioOutput.SPDIFOutput; }
            set { audioOutput.SPDIFOutput = value; }
        }

        public AudioZone.AudioOutputType USBOutput
        {
            get { return audioOutput.USBOutput; }
            set { audioOutput.USBOutput = value; }
        }

        public AudioZone.AudioMixMode AudioMixMode
        {
            get { return audioMixing.AudioMixMode; }
            set { audioMixing.AudioMixMode = value; }
        }

        /// <summary>
        /// Public so that a caller can also lock the type; the constructor calls it for walls that
        /// carry live or streamed sources.
        /// </summary>
        public void DisableTypeUI()
        {
            rbRegular.IsEnabled = false;
            rbStretched.IsEnabled = false;
        }

        public VideoWallType Type
        {
            get
            {
                // Any state other than rbRegular checked, including null, reads as Stretched.
                if (rbRegular.IsChecked == true)
                {
                    return VideoWallType.Regular;
                }
                else
                {
                    return VideoWallType.Stretched;
                }
            }

            set
            {
                // Both buttons are set so that exactly one of them ends up checked.
                rbRegular.IsChecked = value == VideoWallType.Regular;
                rbStretched.IsChecked = value != VideoWallType.Regular;
            }
        }

        public string ViewMode
        {
            get
            {
                // A selection of -1 (nothing chosen) falls back to the first item, so the getter
                // always returns some item's Tag.
                int index = cbViewMode.SelectedIndex;

                if (index < 0)
                    index = 0;

                ComboBoxItem item = (ComboBoxItem)cbViewMode.Items[index];
                return (string)item.Tag;
            }

            set
            {
                int index = 0;
                // Chooses the first item whose Tag equals the value. An unknown or null value
                // falls through to index 0.
                foreach (ComboBoxItem item in cbViewMode.Items)
                {
                    if ((string)item.Tag == value)
                    {
                        cbViewMode.SelectedIndex = index;
                        return;
                    }

                    index++;
                }

                cbViewMode.SelectedIndex = 0;
            }
        }

        public string ConfigurationPath
        {
            get { return _videoWallConfigurationFilePath; }

            set
            {
                _videoWallConfigurationFilePath = value;

                // The displayed name is shortened using a limit of 31, while the getter still
                // returns the full path.
                txtBoxConfigurationName.Text = BrightAuthorUtils.GetShortenedFileName(_videoWallConfigurationFilePath, 31);
            }
        }

        private void btnBrowseFor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();

            openFileDlg.Filter = "BrightWall Configuration Files (*.bwc)|*.bwc|All files (*.*)|*.*";
            openFileDlg.InitialDirectory = Path.GetDirectoryName(ConfigurationPath);
            openFileDlg.Title = BrightAuthorUtils.GetLocalizedString("OpenVideoWallConfiguration");

            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // a file that isn't a configuration is refused
                if (VideoWallConfiguration.ReadVideoWallConfigurationFile(openFileDlg.FileName) == null)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VideoWallConfigurationFileRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
                // Must be read before ConfigurationPath is reassigned on the next line. Reading it
                // afterwards would compare the new file with itself, and no layout change would
                // ever be found.
                VideoWallConfiguration existingVideoWallConfiguration = VideoWallConfiguration.ReadVideoWallConfigurationFile(ConfigurationPath);

                ConfigurationPath = openFileDlg.FileName;

                // Reads the chosen file through the new ConfigurationPath, which now holds
                // openFileDlg.FileName.
                VideoWallConfiguration newVideoWallConfiguration = VideoWallConfiguration.ReadVideoWallConfigurationFile(ConfigurationPath);

                // Remembers the folder so later browses for video wall files start there.
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, Path.GetDirectoryName(ConfigurationPath));
                CheckConfigurationChanges(existingVideoWallConfiguration, newVideoWallConfiguration);
            }
        }

        private void btnEditConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // Serves both as the source for every prefilled field and as the baseline that
            // ShowConfigurationDlg compares the edited result against.
            VideoWallConfiguration existingVideoWallConfiguration = VideoWallConfiguration.ReadVideoWallConfigurationFile(ConfigurationPath);

            VideoWallConfigurationDlg videoWallConfigureDlg = new VideoWallConfigurationDlg(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls), true);
            videoWallConfigureDlg.Owner = this;
            videoWallConfigureDlg.ConfigurationFilePath = ConfigurationPath;
            videoWallConfigureDlg.FenmeTecModel = existingVideoWallConfiguration.Model;
            videoWallConfigureDlg.VideoConnector = existingVideoWallConfiguration.VideoConnector;
            videoWallConfigureDlg.VideoMode = existingVideoWallConfiguration.VideoMode;
            videoWallConfigureDlg.MonitorOrientation = existingVideoWallConfiguration.MonitorOrientation;
            videoWallConfigureDlg.MonitorOverscan = existingVideoWallConfiguration.MonitorOverscan;
            videoWallConfigureDlg.PTPDomain = existingVideoWallConfiguration.PTPDomain;
            videoWallConfigureDlg.VideoWallRows = existingVideoWallConfiguration.NumRows;
            videoWallConfigureDlg.VideoWallColumns = existingVideoWallConfiguration.NumColumns;
            videoWallConfigureDlg.MeasureBezelByPercent = existingVideoWallConfiguration.MeasureBezelByPercent;
            videoWallConfigureDlg.BezelWidthPercentage = existingVideoWallConfiguration.BezelWidthPercent;
            videoWallConfigureDlg.BezelHeightPercentage = existingVideoWallConfiguration.BezelHeightPercent;
            videoWallConfigureDlg.BezelWidthMeasurement = existingVideoWallConfiguration.BezelWidthMeasurement;
            videoWallConfigureDlg.BezelHeightMeasurement = existingVideoWallConfiguration.BezelHeightMeasurement;
            videoWallConfigureDlg.ScreenWidthMeasurement = existingVideoWallConfiguration.ScreenWidthMeasurement;
            videoWallConfigureDlg.ScreenHeightMeasurement = existingVideoWallConfiguration.ScreenHeightMeasurement;
            // In this edit flow the dialog receives the current model and grid but is told they
            // are not editable.
            videoWallConfigureDlg.ModelAndGeometryEditable = false;

            ShowConfigurationDlg(videoWallConfigureDlg, existingVideoWallConfiguration);
        }

        /// <summary>
        /// This and the edit button's MouseLeave handler swap the image of imgAddConfiguration, the
        /// same image the add button's handlers use. A failure, such as a missing resource that
        /// leaves TryFindResource returning null, is traced and asserted rather than thrown.
        /// </summary>
        private void btnEditConfiguration_MouseEnter(object sender, MouseEventArgs e)
        {
            try {
                System.Windows.Controls.Image mouseOverImage = (System.Windows.Controls.Image)App.Current.TryFindResource("btn_addNew_over");
                imgAddConfiguration.Source = mouseOverImage.Source;
            } catch (System.Exception ex) {
                System.Diagnostics.Trace.WriteLine("Exception in btnEditConfiguration_MouseEnter");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        private void btnEditConfiguration_MouseLeave(object sender, MouseEventArgs e)
        {
            try {
                System.Windows.Controls.Image normalImage = (System.Windows.Controls.Image)App.Current.TryFindResource("btn_addNew_normal");
                imgAddConfiguration.Source = normalImage.Source;
            } catch (System.Exception ex) {
                System.Diagnostics.Trace.WriteLine("Exception in btnEditUserConfiguration_MouseLeave");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// If the row or column count changed, the screens are rebuilt for the new grid. If only
        /// the video mode changed, they are scaled. If neither changed, nothing happens. The grid
        /// branch takes precedence and already uses the new video size, so a combined change is
        /// covered by it.
        /// </summary>
        private void CheckConfigurationChanges(VideoWallConfiguration existingVideoWallConfiguration, VideoWallConfiguration newVideoWallConfiguration)
        {
            // Update screen layout if we need to
            if (   newVideoWallConfiguration.NumRows != existingVideoWallConfiguration.NumRows
                || newVideoWallConfiguration.NumColumns != existingVideoWallConfiguration.NumColumns)
            {
                // Example: an old 2x2 wall (4 screens) changed to 1x3 gives numScreens 3, so the
                // fourth screen is removed.
                int numScreens = newVideoWallConfiguration.NumRows * newVideoWallConfiguration.NumColumns;

                // Removing from the end keeps the first screens, and their playlist items, in
                // place.
                while (_videoWallPresentation.Screens.Count > numScreens)
                {
                    _videoWallPresentation.Screens.RemoveAt(_videoWallPresentation.Screens.Count - 1);
                }

                // Integer division drops any remainder. For example, 1920 wide over 3 columns
                // gives 640 per screen, while 1920 over 7 gives 274 and leaves 2 pixels unused.
                int screenWidth  = newVideoWallConfiguration.VideoWidth/newVideoWallConfiguration.NumColumns;
                int screenHeight = newVideoWallConfiguration.VideoHeight/newVideoWallConfiguration.NumRows;

                // After trimming, this is at most numScreens, so the loop below both repositions
                // the existing screens and appends any missing ones.
                int numOldScreens = _videoWallPresentation.Screens.Count;

                int cnt = 0;

                // Screens are laid out row by row. With 1080 high and 3 columns on a 1920-wide
                // mode, screens 0 to 2 get X = 0, 640 and 1280, Y = 0, and size 640x1080.
                for (int rowPosition=0;rowPosition<newVideoWallConfiguration.NumRows;rowPosition++)
                {
                    for (int colPosition=0;colPosition < newVideoWallConfiguration.NumColumns;colPosition++)
                    {
                        // Existing screen objects are reused and only their geometry is rewritten,
                        // so their content survives the new grid.
                        if (cnt < numOldScreens)
                        {
                            _videoWallPresentation.Screens[cnt].RowPosition = rowPosition;
                            _videoWallPresentation.Screens[cnt].ColumnPosition = colPosition;
                            _videoWallPresentation.Screens[cnt].X           = screenWidth*colPosition;
                            _videoWallPresentation.Screens[cnt].Y           = screenHeight*rowPosition;
                            _videoWallPresentation.Screens[cnt].Width       = screenWidth;
                            _videoWallPresentation.Screens[cnt].Height      = screenHeight;
                        }
                        else
                        {
                            // A new screen is named with its 1-based position. Going from 4
                            // screens to a 3x2 grid creates screens "5" and "6".
                            VideoWallScreen newScreen = new VideoWallScreen(
                                            string.Format(BrightAuthorUtils.GetLocalizedString("VideoWallScreen"), (cnt+1).ToString()),
                                            (cnt+1).ToString(),
                                            rowPosition,
                                            colPosition,
                                            screenWidth*colPosition,
                                            screenHeight*rowPosition,
                                            screenWidth,
                                            screenHeight
                                        );

                            _videoWallPresentation.Screens.Add(newScreen);
                        }

                        cnt++;
                    }
                }
            }
            else if (newVideoWallConfiguration.VideoMode != existingVideoWallConfiguration.VideoMode)
            {
                // Scale the screen layout for the new video geometry
                double oldVideoWidth  = existingVideoWallConfiguration.VideoWidth;
                double oldVideoHeight = existingVideoWallConfiguration.VideoHeight;

                double newVideoWidth  = newVideoWallConfiguration.VideoWidth;
                double newVideoHeight = newVideoWallConfiguration.VideoHeight;

                // Example: a mode change from 1920x1080 to 3840x2160 gives a scale of 2 on each
                // axis, so a screen at X 960 with width 960 becomes X 1920 with width 1920. The
                // int casts truncate any fraction.
                double scaleX = newVideoWidth/oldVideoWidth;
                double scaleY = newVideoHeight/oldVideoHeight;

                foreach (VideoWallScreen videoWallScreen in _videoWallPresentation.Screens)
                {
                    videoWallScreen.X = (int)(scaleX*videoWallScreen.X);
                    videoWallScreen.Y = (int)(scaleY*videoWallScreen.Y);
                    videoWallScreen.Width = (int)(scaleX*videoWallScreen.Width);
                    videoWallScreen.Height = (int)(scaleY*videoWallScreen.Height);
                }
            }
        }

        /// <summary>
        /// Returns true only when the configuration dialog is confirmed. In that case the path is
        /// taken from the dialog, and if a presentation exists its screens are adjusted and it
        /// receives the new configuration.
        /// </summary>
        private bool ShowConfigurationDlg(VideoWallConfigurationDlg videoWallConfigurationDlg, VideoWallConfiguration existingVideoWallConfiguration)
        {
            if (videoWallConfigurationDlg.ShowDialog() == true)
            {
                ConfigurationPath = videoWallConfigurationDlg.ConfigurationFilePath;

                // Update the screen layout if necessary
                if (_videoWallPresentation != null)
                {
                    VideoWallConfiguration newVideoWallConfiguration = videoWallConfigurationDlg.VideoWallConfiguration;

                    // The layout is compared against the baseline before the presentation's
                    // configuration is replaced on the next line.
                    CheckConfigurationChanges(existingVideoWallConfiguration, newVideoWallConfiguration);

                    _videoWallPresentation.VideoWallConfiguration = newVideoWallConfiguration;
                }

                return true;
            }

            return false;
        }

        private void btnAddConfiguration_Click(object sender, RoutedEventArgs e)
        {
            // Baseline for the layout comparison after the new configuration is created.
            VideoWallConfiguration existingVideoWallConfiguration = VideoWallConfiguration.ReadVideoWallConfigurationFile(ConfigurationPath);
            VideoWallConfigurationDlg videoWallConfigureDlg = new VideoWallConfigurationDlg(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls), false);
            videoWallConfigureDlg.Owner = this;

            // Start with the preferences we have typically seen in this dialog
            videoWallConfigureDlg.FenmeTecModel = UserPreferences.FenmeTecModel;
            videoWallConfigureDlg.VideoConnector = UserPreferences.VideoConnector;
            videoWallConfigureDlg.VideoMode = UserPreferences.VideoMode;
            videoWallConfigureDlg.MonitorOrientation = VideoWallConfiguration.GetMonitorOrientation(UserPreferences.MonitorOrientation);
            videoWallConfigureDlg.MonitorOverscan = UserPreferences.MonitorOverscan;
            // The PTP domain always starts at "0" for a new configuration.
            videoWallConfigureDlg.PTPDomain = "0";
            videoWallConfigureDlg.VideoWallRows = UserPreferences.VideoWallNumRows;
            videoWallConfigureDlg.VideoWallColumns = UserPreferences.VideoWallNumColumns;
            videoWallConfigureDlg.MeasureBezelByPercent = UserPreferences.MeasureBezelByPercent;
            videoWallConfigureDlg.BezelWidthPercentage = UserPreferences.BezelWidthPercentage;
            videoWallConfigureDlg.BezelHeightPercentage = UserPreferences.BezelHeightPercentage;
            videoWallConfigureDlg.BezelWidthMeasurement = UserPreferences.BezelWidthMeasurement;
            videoWallConfigureDlg.BezelHeightMeasurement = UserPreferences.BezelHeightMeasurement;
            videoWallConfigureDlg.ScreenWidthMeasurement = UserPreferences.ScreenWidthMeasurement;
            videoWallConfigureDlg.ScreenHeightMeasurement = UserPreferences.ScreenHeightMeasurement;

            ShowConfigurationDlg(videoWallConfigureDlg, existingVideoWallConfiguration);
        }

        /// <summary>
        /// Same image swap and error handling as the edit button's handlers.
        /// </summary>
        private void btnAddConfiguration_MouseEnter(object sender, MouseEventArgs e)
        {
            try {
                System.Windows.Controls.Image mouseOverImage = (System.Windows.Controls.Image)App.Current.TryFindResource("btn_addNew_over");
                imgAddConfiguration.Source = mouseOverImage.Source;
            } catch (System.Exception ex) {
                System.Diagnostics.Trace.WriteLine("Exception in btnAddConfiguration_MouseEnter");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        private void btnAddConfiguration_MouseLeave(object sender, MouseEventArgs e)
        {
            try {
                System.Windows.Controls.Image normalImage = (System.Windows.Controls.Image)App.Current.TryFindResource("btn_addNew_normal");
                imgAddConfiguration.Source = normalImage.Source;
            } catch (System.Exception ex) {
                System.Diagnostics.Trace.WriteLine("Exception in btnAddUserConfiguration_MouseLeave");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }
    }
}
