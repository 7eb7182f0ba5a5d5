/*
 * A modal WPF dialog that edits a video wall's output settings: the video connector, the screen
 * resolution, a PTP domain, the rows and columns, the bezel sizes, the view mode and the audio
 * routing. The constructor copies the wall's values into the controls. Connector and resolution
 * lists are picked by the wall's model, and resolution lists are swapped again whenever the
 * connector changes. On OK, the fields are checked in a fixed order and the user may be asked how
 * to save. The dialog then closes with DialogResult true, and the caller reads the edited values
 * back through the public properties, which read the controls directly.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using System.Collections.ObjectModel;

namespace BrightAuthor
{
    public partial class VideoWallPropertiesDlg : Window
    {
        /// <summary>
        /// Connector choices given to cbConnectorType. Every model gets all three connectors except
        /// the HDMI-only models, which get _hdmiConnectors.
        /// </summary>
        private ObservableCollection<string> _allConnectors = new ObservableCollection<string>();
        private ObservableCollection<string> _hdmiConnectors = new ObservableCollection<string>();
        
        /// <summary>
        /// Each resolution list is filled once in the constructor by a BrightAuthorUtils helper.
        /// After that the lists are only swapped in and out as cbScreenResolution.ItemsSource and
        /// are never copied.
        /// </summary>
        private ObservableCollection<string> _pantherVGAResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _pantherHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _pantherComponentResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _cheetahVGAResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _cheetahHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _cheetahComponentResolutions = new ObservableCollection<string>();

        /// <summary>
        /// There is a single list for this family, because its models only use HDMI.
        /// </summary>
        private ObservableCollection<string> _tigerHDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _bobcatVGAResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _bobcatHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _bobcatComponentResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _lynxVGAResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _lynxHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _lynxComponentResolutions = new ObservableCollection<string>();

        /// <summary>
        /// Backing store for PTPDomain. txtBoxPTPDomain's DataContext is set to this dialog, so
        /// text the user types reaches this field through that binding.
        /// </summary>
        private string _ptpDomain = "";
        /// <summary>
        /// Starts at -1 so that the first tab selection never matches it and is always recorded.
        /// </summary>
        private int _lastSelectedTabIndex = -1;        
       
        /// <summary>
        /// The wall is only read, to seed the controls. The dialog never writes edits back to it;
        /// callers take them from the public properties.
        /// </summary>
        private VideoWall _videoWall = null;

        public VideoWallPropertiesDlg(VideoWall videoWall)
        {
            _videoWall = videoWall;

            // These strings must match the cases in the connector switches and the wall's stored
            // VideoConnector text exactly, because selection and list choice both compare strings.
            _allConnectors.Add("VGA");
            _allConnectors.Add("HDMI");
            _allConnectors.Add("Component");

            _hdmiConnectors.Add("HDMI");

            // The lists are filled before InitializeComponent, so they already hold their items
            // when they are first assigned as ItemsSource below.
            BrightAuthorUtils.PopulatePantherScreenResolutions(_pantherVGAResolutions, _pantherHDMIResolutions, _pantherComponentResolutions);
            BrightAuthorUtils.PopulateCheetahScreenResolutions(_cheetahVGAResolutions, _cheetahHDMIResolutions, _cheetahComponentResolutions);
            BrightAuthorUtils.PopulateTigerScreenResolutions(_tigerHDMIResolutions);
            BrightAuthorUtils.PopulateBobcatScreenResolutions(_bobcatVGAResolutions, _bobcatHDMIResolutions, _bobcatComponentResolutions);
            BrightAuthorUtils.PopulateLynxScreenResolutions(_lynxVGAResolutions, _lynxHDMIResolutions, _lynxComponentResolutions);

            InitializeComponent();
            // Setting Title needs the window to be initialized, so it comes after
            // InitializeComponent.
            Title = BrightAuthorUtils.GetLocalizedString("BrightWallProperties");

            // The 4K models and LS422 only offer HDMI. Any other model string, including an
            // unrecognized one, gets all three connectors.
            switch (_videoWall.Model)
            {
                case "4K242":
                case "4K1042":
                case "4K1142":
                case "LS422":
                    cbConnectorType.ItemsSource = _hdmiConnectors;
                    break;

                default:
                    cbConnectorType.ItemsSource = _allConnectors;
                    break;
            }

            // The starting resolution list depends on both the saved connector and the model.
            // Under VGA or Component, a model not listed gets no list at all. Under HDMI, any
            // unlisted model falls back to the XD230-family (cheetah) list. For example, an XD1030
            // set to HDMI lands in the default case and gets _cheetahHDMIResolutions.
            switch (_videoWall.VideoConnector)
            {
                case "VGA":

                    switch (_videoWall.Model)
                    {
                        case "HD220":
                        case "HD1020":
                        case "HD920":
                        case "HD970":
                            cbScreenResolution.ItemsSource = _pantherVGAResolutions;
                            break;

                        case "XD230":
                        case "XD1030":
                        case "XD1230":
                            cbScreenResolution.ItemsSource = _cheetahVGAResolutions;
                            break;

                        case "HD222":
                        case "HD1022":
                            cbScreenResolution.ItemsSource = _bobcatVGAResolutions;
                            break;

                        case "XD232":
                        case "XD1032":
                        case "XD1132":
                            cbScreenResolution.ItemsSource = _lynxVGAResolutions;
                            break;

                        default:
                            break;

                    }

                    break;

                case "HDMI":

                    switch (_videoWall.Model)
                    {
                        case "HD222":
                        case "HD1022":
                            cbScreenResolution.ItemsSource = _bobcatHDMIResolutions;
                            break;

                        case "XD232":
                        case "XD1032":
                        case "XD1132":
                            cbScreenResolution.ItemsSource = _lynxHDMIResolutions;
                            break;

                        case "4K242":
                        case "4K1042":
                        case "4K1142":
                            cbScreenResolution.ItemsSource = _tigerHDMIResolutions;
                            break;

                        // LS422 shares the HD220 family's lists for HDMI and Component, but it has
                        // no VGA case above.
                        case "HD220":
                        case "HD1020":
                        case "HD920":
                        case "HD970":
                        case "LS422":
                            cbScreenResolution.ItemsSource = _pantherHDMIResolutions;
                            break;

                        default:
                            cbScreenResolution.ItemsSource = _cheetahHDMIResolutions;
                            break;
                    }

                    break;

                case "Component":

                    switch (_videoWall.Model)
                    {
                        case "HD220":
                        case "HD1020":
                        case "HD920":
                        case "HD970":
                        case "LS422":
                            cbScreenResolution.ItemsSource = _pantherComponentResolutions;
                            break;

                        case "XD230":
                        case "XD1030":
                        case "XD1230":
                            cbScreenResolution.ItemsSource = _cheetahComponentResolutions;
                            break;

                        case "HD222":
                        case "HD1022":
                            cbScreenResolution.ItemsSource = _bobcatComponentResolutions;
                            break;

                        case "XD232":
                        case "XD1032":
                        case "XD1132":
                            cbScreenResolution.ItemsSource = _lynxComponentResolutions;
                            break;

                        default:
                            break;
                    }
                    break;

                default:
                    break;
            }

            // The connector is selected before the resolution is matched. Selecting a connector
            // can raise cbConnectorType_SelectionChanged, which sets the resolution index back to
            // 0, so the saved mode has to be matched afterwards. If no item matches, SelectedIndex
            // is left as it was.
            int i = 0;
            foreach (string connectorType in cbConnectorType.Items)
            {
                if (connectorType == _videoWall.VideoConnector)
                {
                    cbConnectorType.SelectedIndex = i;
                    break;
                }
                i++;
            }

            i = 0;
            // The match is exact and case-sensitive. If the saved VideoMode is not in the current
            // list, the resolution stays at whatever the connector handler chose, which is the
            // first entry.
            foreach (string screenResolution in cbScreenResolution.Items)
            {
                if (screenResolution == _videoWall.VideoMode)
                {
                    cbScreenResolution.SelectedIndex = i;
                    break;
                }
                i++;
            }

            PTPDomain = _videoWall.PTPDomain;
            // Setting the DataContext after PTPDomain has its value lets the binding show the
            // saved domain as soon as it attaches.
            txtBoxPTPDomain.DataContext = this;

            NumRows = _videoWall.NumRows;
            NumColumns = _videoWall.NumColumns;
            
            // Regular walls collapse the bezel group. The bezel validators use that same Collapsed
            // state to skip their checks, so this visibility also turns bezel validation off.
            if (videoWall.Type == VideoWallType.Regular)
            {
                groupBoxBezelInformation.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The two radio buttons are set as complements of each other, so exactly one of
                // them starts checked.
                rbBezelByPercentage.IsChecked = videoWall.MeasureBezelByPercent;
                rbBezelByMeasurement.IsChecked = !videoWall.MeasureBezelByPercent;

                txtBoxBezelWidthPercent.Text = videoWall.BezelWidthPercent.ToString();
                txtBoxBezelHeightPercent.Text = videoWall.BezelHeightPercent.ToString();

                txtBoxBezelWidth.Text = videoWall.BezelWidthMeasurement.ToString();
                txtBoxBezelHeight.Text = videoWall.BezelHeightMeasurement.ToString();

                txtBoxScreenWidth.Text = videoWall.ScreenWidthMeasurement.ToString();
                txtBoxScreenHeight.Text = videoWall.ScreenHeightMeasurement.ToString();
            }

            // The view mode is mapped to a combo index by BrightAuthorUtils.GetViewModeValue. The
            // XAML item order must therefore agree with that mapping.
            cbViewMode.SelectedIndex = BrightAuthorUtils.GetViewModeValue(videoWall.ViewMode);

            // When the current model supports the ThreeOnBoardAnalogChannels feature, the
            // audio-mixing label and control are hidden. AudioMixMode is still set and read below
            // either way.
            Visibility sectionVisibility = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels) ? Visibility.Collapsed : Visibility.Visible;
            lblAudioMixing.Visibility = sectionVisibility;
            audioMixing.Visibility = sectionVisibility;

            // These assignments pass straight through to the audioOutput and audioMixing controls,
            // so those controls hold the audio state from here on.
            AnalogOutput = videoWall.AnalogOutput;
            Analog2Output = videoWall.Analog2Output;
            Analog3Output = videoWall.Analog3Output;
            HDMIOutput = videoWall.HDMIOutput;
            SPDIFOutput = videoWall.SPDIFOutput;
            USBOutput = videoWall.USBOutput;
            AudioMixMode = videoWall.AudioMixMode;
        }

        /// <summary>
        /// Reads the combo's displayed text, not SelectedItem. If nothing is selected, this is the
        /// empty string.
        /// </summary>
        public string VideoConnector
        {
            get
            {
                string retval = cbConnectorType.Text;
                return retval;
            }
        }

        /// <summary>
        /// Like VideoConnector, this is the combo's text, so it is empty when nothing is selected.
        /// </summary>
        public string VideoMode
        {
            get
            {
                string retval = cbScreenResolution.Text;
                return retval;
            }
        }

        public string PTPDomain
        {
            get
            {
                return _ptpDomain;
            }
            set
            {
                _ptpDomain = value;
            }
        }

        /// <summary>
        /// The getter converts on every read and throws on non-numeric text such as "abc".
        /// okButton_Click runs DimensionsValid first, so reading after a true DialogResult is
        /// guarded.
        /// </summary>
        public int NumRows
        {
            get
            {
                return Convert.ToInt32(txtBoxNumRows.Text);
            }
            set
            {
                txtBoxNumRows.Text = value.ToString();
            }
        }

        public int NumColumns
        {
            get
            {
                return Convert.ToInt32(txtBoxNumColumns.Text);
            }
            set
            {
                txtBoxNumColumns.Text = value.ToString();
            }
        }

        /// <summary>
        /// SelectionChanged can fire while InitializeComponent is still building the window, before
        /// the cbConnectorType field is assigned; the null check covers that. A negative index
        /// means the selection was cleared.
        /// </summary>
        private void cbConnectorType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbConnectorType == null)
                return;

            if (cbConnectorType.SelectedIndex < 0)
                return;

            string selectedModel = _videoWall.Model;

            string selectedConnectorType = "";
            // SelectedItem is a plain string when the items come from the ItemsSource lists. It is
            // a ComboBoxItem when the items are declared as elements, and then the text is taken
            // from Content.
            if (cbConnectorType.SelectedItem.GetType().Name == "String")
                selectedConnectorType = (string)cbConnectorType.SelectedItem;
            else
            {
                ComboBoxItem cbi = (ComboBoxItem)cbConnectorType.SelectedItem;
                selectedConnectorType = (string)cbi.Content;
            }

            UpdateScreenResolutionCB(selectedModel, selectedConnectorType);
        }

        /// <summary>
        /// Chooses a list by model first and then by connector. The 4K models get the HDMI list
        /// whatever the connector is. Unlike the constructor, a model or connector not listed here
        /// leaves the current ItemsSource as it is. In every case, the first resolution is then
        /// selected.
        /// </summary>
        private void UpdateScreenResolutionCB(string selectedModel, string selectedConnectorType)
        {
            switch (selectedModel)
            {
                case "4K242":
                case "4K1042":
                case "4K1142":
                    cbScreenResolution.ItemsSource = _tigerHDMIResolutions;
                    break;

                case "HD220":
                case "HD1020":
                case "HD920":
                case "HD970":
                case "LS422":

                    switch (selectedConnectorType)
                    {
                        case "VGA":
                            cbScreenResolution.ItemsSource = _pantherVGAResolutions;
                            break;

                        case "HDMI":
                            cbScreenResolution.ItemsSource = _pantherHDMIResolutions;
                            break;

                        case "Component":
                            cbScreenResolution.ItemsSource = _pantherComponentResolutions;
                            break;
                    }
                    break;

                case "XD230":
                case "XD1030":
                case "XD1230":

                    switch (selectedConnectorType)
                    {
                        case "VGA":
                            cbScreenResolution.ItemsSource = _cheetahVGAResolutions;
                            break;

                        case "HDMI":
                            cbScreenResolution.ItemsSource = _cheetahHDMIResolutions;
                            break;

                        case "Component":
                            cbScreenResolution.ItemsSource = _cheetahComponentResolutions;
                            break;
                    }
                    break;

                case "HD222":
                case "HD1022":

                    switch (selectedConnectorType)
                    {
                        case "VGA":
                            cbScreenResolution.ItemsSource = _bobcatVGAResolutions;
                            break;

                        case "HDMI":
                            cbScreenResolution.ItemsSource = _bobcatHDMIResolutions;
                            break;

                        case "Component":
                            cbScreenResolution.ItemsSource = _bobcatComponentResolutions;
                            break;
                    }
                    break;

                case "XD232":
                case "XD1032":
                case "XD1132":

                    switch (selectedConnectorType)
                    {
                        case "VGA":
                            cbScreenResolution.ItemsSource = _lynxVGAResolutions;
                            break;

                        case "HDMI":
                            cbScreenResolution.ItemsSource = _lynxHDMIResolutions;
                            break;

                        case "Component":
                            cbScreenResolution.ItemsSource = _lynxComponentResolutions;
                            break;
                    }
                    break;
            }

            // Resetting to index 0 keeps the combo from keeping a resolution that belongs to the
            // list it just replaced. For example, switching from VGA to HDMI on an HD222 selects
            // the first bobcat HDMI entry.
            cbScreenResolution.SelectedIndex = 0;
        }

        /// <summary>
        /// UpdateSource pushes the box's text through its TextProperty binding, so any validation
        /// rules on that binding run now. If they flag an error, the box takes focus so the user
        /// lands on the bad value. This relies on the box having a binding on Text.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            BindingExpression b = tb.GetBindingExpression(TextBox.TextProperty);
            b.UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in this order and stop at the first failure. Each failing check shows
            // its own message or focus change, and the dialog stays open.
            if (!ValueIsValid(txtBoxPTPDomain)) return;

            if (!DimensionsValid())
                return;

            if (!BezelWidthHeightPercentagesValid())
                return;

            if (!BezelMeasurementsValid())
                return;

            bool saveProperties = false;
            // Once the user has chosen "don't ask again", the save prompt is skipped and the
            // stored SaveAllFuture choice is kept unchanged.
            if (UserPreferences.SavePropertiesDontAskAgainVideoWalls)
            {
                saveProperties = true;
            }
            else
            {
                SavePropertiesDlg savePropertiesDlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFutureVideoWalls"), BrightAuthorUtils.GetLocalizedString("ThisVideoWall"));
                // The prompt starts from the stored preference, so the user's last choice is
                // preselected.
                savePropertiesDlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFutureVideoWalls;

                // Only confirming the prompt stores both choices. Cancelling leaves saveProperties
                // false, so DialogResult is never set and this dialog stays open for more edits.
                if (savePropertiesDlg.ShowDialog() == true)
                {
                    UserPreferences.SavePropertiesForAllFutureVideoWalls = savePropertiesDlg.SaveAllFuture;
                    UserPreferences.SavePropertiesDontAskAgainVideoWalls = savePropertiesDlg.DontAskAgain;

                    saveProperties = true;
                }
            }

            if (saveProperties)
            {
                // Setting DialogResult on a modal window closes it, and ShowDialog returns true to
                // the caller.
                DialogResult = true;
            }
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so selection changes in combo boxes inside
        /// the tabs can also arrive here. Comparing against the last index makes those repeats
        /// return without doing anything.
        /// </summary>
        private void tcVideoWallProperties_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selectedTabIndex = tcVideoWallProperties.SelectedIndex;
            if (selectedTabIndex == _lastSelectedTabIndex)
                return;

            _lastSelectedTabIndex = selectedTabIndex;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Rows and columns must both parse as integers and be at least 1. For example, 2 rows by 3
        /// columns passes, while 0 or "abc" shows VideoWallRowColumnError. Only FormatException and
        /// OverflowException are caught here.
        /// </summary>
        private bool DimensionsValid()
        {
            try
            {
                int numRows = Convert.ToInt32(txtBoxNumRows.Text);
                int numColumns = Convert.ToInt32(txtBoxNumColumns.Text);

                if (numRows <= 0 || numColumns <= 0)
                {
                    MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallRowColumnError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    return false;
                }

                return true;
            }
            catch (System.OverflowException)
            {
                MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallRowColumnError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                return false;
            }
            catch (System.FormatException)
            {
                MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallRowColumnError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                return false;
            }
        }

        private bool BezelWidthHeightPercentagesValid()
        {
            // The bezel fields only count for non-regular walls. A collapsed group means the wall
            // is regular, so the check passes without parsing anything.
            if (groupBoxBezelInformation.Visibility == Visibility.Collapsed)
                return true;

            // The catch takes any exception, so empty text, a decimal such as "2.5", or an
            // out-of-range number all show the same error. The only bound is zero: "0" and "150"
            // both pass, while "-1" fails.
            try
            {
                int bezelWidthPercent = Convert.ToInt32(txtBoxBezelWidthPercent.Text);
                int bezelHeightPercent = Convert.ToInt32(txtBoxBezelHeightPercent.Text);

                if (bezelWidthPercent < 0 || bezelHeightPercent < 0)
                {
                    MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallBezelWidthHeightError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                    return false;
                }

                return true;
            }
            catch
            {
                MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallBezelWidthHeightError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);
                return false;
            }
        }

        private bool BezelMeasurementsValid()
        {
            // This uses the same collapsed-group shortcut as the percentage check.
            if (groupBoxBezelInformation.Visibility == Visibility.Collapsed)
                return true;

            try
            {
                int bezelWidth = Convert.ToInt32(txtBoxBezelWidth.Text);
                int bezelHeight = Convert.ToInt32(txtBoxBezelHeight.Text);
                int screenWidth = Convert.ToInt32(txtBoxScreenWidth.Text);
                int screenHeight = Convert.ToInt32(txtBoxScreenHeight.Text);

                // Negative values are checked before the bezel-to-screen comparison. So a bezel
                // width of -1 with a screen width of 10 shows the measurement error, not the
                // comparison error.
                if (bezelWidth < 0 || bezelHeight < 0 || screenWidth < 0 || screenHeight < 0)
                {
                    MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallBezelMeasurementError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    return false;
                }

                // A bezel equal to the screen size passes. For example, a bezel width of 10 with a
                // screen width of 8 fails here with the bezel-and-screen message, while 8 and 8
                // pass.
                if (bezelWidth > screenWidth || bezelHeight > screenHeight)
                {
                    MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallBezelAndScreenMeasurementError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    return false;
                }

                return true;
            }
            catch
            {
                MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("VideoWallBezelMeasurementError"),
                        BrightAuthorUtils.GetLocalizedString("Error"),
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                return false;
            }
        }

        /// <summary>
        /// Each audio property reads or writes the audioOutput control with no copy held in the
        /// dialog, so it reflects whatever the user has set in that control.
        /// </summary>
        public AudioZone.AudioOutputType AnalogOutput
        {
            get
            {
                return audioOutput.AnalogOutput;
            }
            set
            {
                audioOutput.AnalogOutput = value;
            }
        }

        public AudioZone.AudioOutputType Analog2Output
        {
            get
            {
                return audioOutput.Analog2Output;
            }
            set
            {
                audioOutput.Analog2Output = value;
            }
        }

        public AudioZone.AudioOutputType Analog3Output
        {
            get
            {
                return audioOutput.Analog3Output;
            }
            set
            {
                audioOutput.Analog3Output = value;
            }
        }

        public AudioZone.AudioOutputType HDMIOutput
        {
            get
            {
                return audioOutput.HDMIOutput;
            }
            set
            {
                audioOutput.HDMIOutput = value;
            }
        }

        public AudioZone.AudioOutputType SPDIFOutput
        {
            get
            {
                return audioOutput.SPDIFOutput;
            }
            set
            {
                audioOutput.SPDIFOutput = value;
            }
        }

        public AudioZone.AudioOutputType USBOutput
        {
            get
            {
                return audioOutput.USBOutput;
            }
            set
            {
                audioOutput.USBOutput = value;
            }
        }

        /// <summary>
        /// This goes through the audioMixing control even when that control is hidden for
        /// three-analog-channel models, so the wall's saved mix mode is handed back unchanged in
        /// that case.
        /// </summary>
        public AudioZone.AudioMixMode AudioMixMode
        {
            get
            {
                return audioMixing.AudioMixMode;
            }
            set
            {
                audioMixing.AudioMixMode = value;
            }
        }
    }
}
