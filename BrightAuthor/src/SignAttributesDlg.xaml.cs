/*
 * Runs a WPF dialog that collects the settings for a new project: a name, a destination folder, a
 * player model, and the connector, resolution, orientation, overscan and feature options that
 * depend on that model. The constructor fills fixed string collections once. It then restores the
 * last-used choices from UserPreferences. Choosing a model swaps the connector and orientation
 * lists, the connector then picks the resolution list, and each resolution change shows or hides
 * the full-resolution graphics and 10-bit options. The combo boxes only point at the shared
 * collections, so swapping a source never copies or rebuilds a list. After OK, the caller reads
 * the results through the public properties; OK is refused for an invalid name or for a name whose
 * .bpf file already exists in the chosen folder.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SignAttributesDlg.xaml
    /// </summary>
    public partial class SignAttributesDlg : Window
    {
        /// <summary>
        /// Connector choices that cbModels_SelectionChanged swaps in as cbConnectorType's source:
        /// all three types for models with a choice, HDMI alone, or a single not-applicable entry.
        /// </summary>
        private ObservableCollection<string> _allConnectors = new ObservableCollection<string>();
          private ObservableCollection<string> _noConnectors = new ObservableCollection<string>();
          private ObservableCollection<string> _vgaConnectors = new ObservableCollection<string>();
          private ObservableCollection<string> _hdmiConnectors = new ObservableCollection<string>();

          /// <summary>
          /// Per-model resolution lists, each filled once in the constructor by a BrightAuthorUtils
          /// helper; UpdateScreenResolutionCB only points cbScreenResolution at one of them, so
          /// every model mapped to a list shares the same instance.
          /// </summary>
          private ObservableCollection<string> _xc4055HDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _all8kHDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _all2kAnd4kHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _ls425hs125HDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _paganiNo4KHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _paganiHDMIResolutions = new ObservableCollection<string>();

          private ObservableCollection<string> _panteraHDMIResolutions = new ObservableCollection<string>();

          private ObservableCollection<string> _impalaHDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _malibuHDMIResolutions = new ObservableCollection<string>();

          /// <summary>
          /// All three compact lists are filled, but only _compactVGAResolutions is ever shown, as
          /// the resolution source before any model is selected.
          /// </summary>
          private ObservableCollection<string> _compactVGAResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _compactHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _compactComponentResolutions = new ObservableCollection<string>();
          /// <summary>
          /// Holds only the not-applicable entry, for models that take no resolution choice.
          /// </summary>
          private ObservableCollection<string> _noResolutions = new ObservableCollection<string>();

          /// <summary>
          /// Models that offer all three connectors use these VGA, HDMI and Component triples, and
          /// the selected connector string decides which list of the triple is shown.
          /// </summary>
          private ObservableCollection<string> _pantherVGAResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _pantherHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _pantherComponentResolutions = new ObservableCollection<string>();

          private ObservableCollection<string> _cheetahVGAResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _cheetahHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _cheetahComponentResolutions = new ObservableCollection<string>();

          private ObservableCollection<string> _tigerHDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _bengalHDMIResolutions = new ObservableCollection<string>();

        private ObservableCollection<string> _bobcatVGAResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _bobcatHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _bobcatComponentResolutions = new ObservableCollection<string>();

          private ObservableCollection<string> _lynxVGAResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _lynxHDMIResolutions = new ObservableCollection<string>();
          private ObservableCollection<string> _lynxComponentResolutions = new ObservableCollection<string>();

        /// <summary>
        /// Landscape is added first, so index 0 means landscape wherever the code resets the
        /// orientation combo while this list is its source.
        /// </summary>
        private ObservableCollection<string> _allMonitorOrientations = new ObservableCollection<string>();
        private ObservableCollection<string> _noMonitorOrientations = new ObservableCollection<string>();

        /// <summary>
        /// Model names in display order; filled by the constructor and the fixed source of
        /// cbModels.
        /// </summary>
        private ObservableCollection<string> _models = new ObservableCollection<string>();

          /// <summary>
          /// Localized not-applicable text, read once in the constructor and used as the lone entry
          /// of the no-connector, no-resolution and no-orientation lists. It matches no portrait
          /// string, so MonitorOrientation reports it as landscape.
          /// </summary>
          private string _notApplicable = string.Empty;

          private string _signName = "";
        /// <summary>
        /// Folder the project file is created in; set by the constructor, the WorkingDirectory
        /// setter or the browse dialog, and used by okButton_Click to test for an existing file.
        /// </summary>
        private string _workingDirectory = "";

        /// <summary>
        /// Fills every list before InitializeComponent so the combo boxes can be given their
        /// sources right after it. It then restores preferences in dependency order: model first,
        /// connector second, resolution last, because each selection rebuilds the list that the
        /// next search walks.
        /// </summary>
        public SignAttributesDlg(string workingDirectory)
        {
            _workingDirectory = workingDirectory;

            _notApplicable = BrightAuthorUtils.GetLocalizedString("NotApplicable");

            _allConnectors.Add("VGA");
            _allConnectors.Add("HDMI");
            _allConnectors.Add("Component");

            // The placeholder lists use the localized text, but connector names stay literal
            // because the switch statements compare against "VGA", "HDMI" and "Component".
            _noConnectors.Add(_notApplicable);
            _vgaConnectors.Add("VGA");
            _hdmiConnectors.Add("HDMI");

            _noResolutions.Add(_notApplicable);

            BrightAuthorUtils.PopulateLS425AndHS125ScreenResolutions(_ls425hs125HDMIResolutions);
            BrightAuthorUtils.PopulateAll2kAnd4kScreenResolutions(_all2kAnd4kHDMIResolutions);
            BrightAuthorUtils.PopulateAll8kScreenResolutions(_all8kHDMIResolutions);
            BrightAuthorUtils.PopulateXC4055ScreenResolutions(_xc4055HDMIResolutions);
            BrightAuthorUtils.PopulatePaganiNo4KScreenResolutions(_paganiNo4KHDMIResolutions);
            BrightAuthorUtils.PopulatePaganiScreenResolutions(_paganiHDMIResolutions);
            BrightAuthorUtils.PopulatePanteraScreenResolutions(_panteraHDMIResolutions);
            BrightAuthorUtils.PopulateImpalaScreenResolutions(_impalaHDMIResolutions);
            BrightAuthorUtils.PopulateMalibuScreenResolutions(_malibuHDMIResolutions);

            // The three-argument helpers receive the VGA, HDMI and Component lists in that order.
            BrightAuthorUtils.PopulateCompactScreenResolutions(_compactVGAResolutions, 
                    _compactHDMIResolutions, _compactComponentResolutions);

            BrightAuthorUtils.PopulatePantherScreenResolutions(_pantherVGAResolutions, 
                _pantherHDMIResolutions, _pantherComponentResolutions);

            BrightAuthorUtils.PopulateCheetahScreenResolutions(_cheetahVGAResolutions,
                _cheetahHDMIResolutions, _cheetahComponentResolutions);

            BrightAuthorUtils.PopulateTigerScreenResolutions(_tigerHDMIResolutions);

            BrightAuthorUtils.PopulateBengalScreenResolutions(_bengalHDMIResolutions);

            BrightAuthorUtils.PopulateBobcatScreenResolutions(_bobcatVGAResolutions, 
                _bobcatHDMIResolutions, _bobcatComponentResolutions);

            BrightAuthorUtils.PopulateLynxScreenResolutions(_lynxVGAResolutions,
                _lynxHDMIResolutions, _lynxComponentResolutions);

            // Orientation entries are localized text, so the preference search and the
            // MonitorOrientation getter compare against GetLocalizedString results, apart from the
            // two English literals in the search loop.
            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationLandscape"));
            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnLeft"));
            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnRight"));

            _noMonitorOrientations.Add(_notApplicable);

            _models.Add("XC4055");
            _models.Add("XC2055");
            _models.Add("XT2145");
            _models.Add("XT1145");
            _models.Add("XT245");
            _models.Add("XD1035");
            _models.Add("XD235");
            _models.Add("HD1025");
            _models.Add("HD225");
            _models.Add("LS445");
            _models.Add("LS425");
            _models.Add("HS145");
            _models.Add("HS125");
            _models.Add("XD234");
            _models.Add("XD1034");
            _models.Add("XT244");
            _models.Add("XT1144");
            _models.Add("HD1423");
            _models.Add("HD1024");
            _models.Add("HD224");
            _models.Add("LS424");
            _models.Add("HS124");
            _models.Add("HS144");
            _models.Add("HD1023");
            _models.Add("HS123");
            _models.Add("HD223");
            _models.Add("XD1033");
            _models.Add("XD233");
            _models.Add("XT1143");
            _models.Add("XT243");
            _models.Add("LS423");
            _models.Add("HO523");
            _models.Add("HD222");
            _models.Add("HD1022");
            _models.Add("XD232");
            _models.Add("XD1032");
            _models.Add("XD1132");
            _models.Add("4K242");
            _models.Add("4K1042");
            _models.Add("4K1142");
            _models.Add("HD120");
            _models.Add("HD220");
            _models.Add("LS322");
            _models.Add("LS422");
            _models.Add("HD1020");
            _models.Add("XD230");
            _models.Add("XD1030");
            _models.Add("XD1230");
            
            _models.Add("HD922");
            // The three models in this block are listed only when NorvivexMgr.IsNorvivexBuild is
            // true, although the switch statements handle them either way.
            if (NorvivexMgr.IsNorvivexBuild)
            {
                _models.Add("HD920");
                _models.Add("A915");
                _models.Add("HD917");
            }
            _models.Add("HD972");
            _models.Add("HD970");

            _models.Add("AU320");

            // The named controls are null until InitializeComponent assigns them, which is why the
            // selection handlers test them first.
            InitializeComponent();

            this.txtBoxSignName.DataContext = this;
            // These are the starting sources before a model is chosen; selecting a saved model
            // below replaces the connector and resolution sources.
            cbConnectorType.ItemsSource = _hdmiConnectors;
            cbScreenResolution.ItemsSource = _compactVGAResolutions;
            cbModels.ItemsSource = _models;
            cbMonitorOrientation.ItemsSource = _allMonitorOrientations;

            // The default name is worked out from the starting folder only; choosing another
            // folder later does not recompute it.
            string name = Window1.GetDefaultProjectName(_workingDirectory);

            SignName = name;

            this.txtBoxFolderPath.Text = BrightAuthorUtils.GetShortenedFileName(_workingDirectory, 42);

            // Selecting the saved model raises cbModels_SelectionChanged, which replaces the
            // connector, orientation and resolution sources, so the searches that follow walk the
            // lists for that model. If the saved model is not listed, no index is set and the
            // starting sources stay.
            int i = 0;
            foreach (string model in cbModels.Items)
            {
                if (model == UserPreferences.FenmeTecModel)
                {
                    cbModels.SelectedIndex = i;
                    break;
                }

                i++;
            }

            // Finding the saved connector raises cbConnectorType_SelectionChanged, which reloads
            // the resolution list for this model and connector and selects its first entry, so the
            // resolution search has to come after this one. Example: a saved XD232 with VGA
            // switches the resolutions to the lynx VGA list.
            i = 0;
            foreach (string connector in cbConnectorType.Items)
            {
                if (connector == UserPreferences.VideoConnector)
                {
                    cbConnectorType.SelectedIndex = i;
                    break;
                }

                i++;
            }

            // If the saved mode is not in the current list, the first entry chosen by
            // UpdateScreenResolutionCB stays selected.
            i = 0;
            foreach (string resolution in cbScreenResolution.Items)
            {
                if (resolution == UserPreferences.VideoMode)
                {
                    cbScreenResolution.SelectedIndex = i;
                    break;
                }

                i++;
            }

            i = 0;
            // A direct match works only when the stored value equals the displayed text. The two
            // extra branches also accept stored enum-style names when the entry's text is the
            // English literal. Example: a stored "Portrait" selects the "Portrait - bottom on
            // left" entry.
            foreach (string orientation in cbMonitorOrientation.Items)
            {
                if (orientation == UserPreferences.MonitorOrientation)
                {
                    cbMonitorOrientation.SelectedIndex = i;
                    break;
                }
                else if (orientation == "Portrait - bottom on left")
                {
                    if (UserPreferences.MonitorOrientation == "Portrait" || UserPreferences.MonitorOrientation == "PortraitBottomOnLeft")
                    {
                        cbMonitorOrientation.SelectedIndex = i;
                        break;
                    }
                }
                else if (orientation == "Portrait - bottom on right")
                {
                    if (UserPreferences.MonitorOrientation == "PortraitBottomOnRight")
                    {
                        cbMonitorOrientation.SelectedIndex = i;
                        break;
                    }
                }

                i++;
            }

            this.txtBoxSignName.Focus();

            string createNewProject = BrightAuthorUtils.GetLocalizedString("CreateNewProject");
            tbCreateProject.Text = createNewProject;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // we need to update the binding manually since we don't want to wait
            // for the focus to switch
            this.txtBoxSignName.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // On a validation error the dialog stays open and focus returns to the name box.
            if (Validation.GetHasError(this.txtBoxSignName))
            {
                this.txtBoxSignName.Focus();
                return;
            }

            // need to check for whether the file already exists
            string filePath = Path.Combine(_workingDirectory, this.txtBoxSignName.Text + ".bpf");
            // Example: the name Lobby tests for Lobby.bpf in the working directory; if that file
            // exists an error is shown and the dialog stays open, so the user can rename or pick
            // another folder.
            if (File.Exists(filePath))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProjectAlreadyExists"),
                   BrightAuthorUtils.GetLocalizedString("ProjectExists"), MessageBoxButton.OK, MessageBoxImage.Error);

                return;
            }

            // Setting DialogResult closes the modal dialog with true, after which the caller reads
            // the properties below.
            this.DialogResult = true;
        }

        /// <summary>
        /// Plain field wrapper with no change notification; the constructor sets the default name
        /// through it.
        /// </summary>
        public string SignName
        {
            get {
                return _signName;
            }

            set {
                _signName = value;
            }
        }

        public string WorkingDirectory
        {
            get {
                return _workingDirectory;
            }

            set {
                _workingDirectory = value;
            }
        }

        /// <summary>
        /// Model, connector and mode come from the combo boxes' current Text when read, which can
        /// be the not-applicable text for models without a choice.
        /// </summary>
        public string FenmeTecModel
        {
            get { return this.cbModels.Text; }
        }

        public string VideoConnector
        {
            get { return this.cbConnectorType.Text; }
        }

        public string VideoMode
        {
            get { return this.cbScreenResolution.Text; }
        }

        public bool ForceResolution
        {
            // Reads and writes the check box directly; unchecking it also clears full-res graphics
            // through cbForceResolution_Unchecked.
            get { return ((bool)this.cbForceResolution.IsChecked); }

            set
            {
                cbForceResolution.IsChecked = value;
            }
        }

        public bool DolbyVision
        {
            // The box is hidden for models without the DolbyVision feature, and
            // UpdateDolbyVisionVisibility clears it on every model change.
            get { return ((bool)cbDolbyVision.IsChecked); }
            set { cbDolbyVision.IsChecked = value; }
        }

        public bool FullResGraphicsEnabled
        {
            get
            {
                // The box can still be checked while hidden, so returning false when
                // FenmeTecModelMgr reports no support for the current model and mode keeps a stale
                // tick from reaching the caller.
                if (FenmeTecModelMgr.FullResGraphicsSupported(FenmeTecModel, VideoMode))
                {
                    return ((bool)this.cbEnableFullResGraphics.IsChecked);
                }

                return false;
            }

            set
            {
                this.cbEnableFullResGraphics.IsChecked = value;
            }
        }

        public bool TenBitColorEnabled
        {
            get {
                if (FenmeTecModelMgr.TenBitColorSupported(FenmeTecModel, VideoMode))
                {
                    return ((bool)this.cb10BitOutput.IsChecked);
                }

                return false;
            }
            set
            {
                // The setter also enforces support, so restoring true for an unsupported model and
                // mode leaves the box unchecked.
                if (FenmeTecModelMgr.TenBitColorSupported(FenmeTecModel, VideoMode))
                {
                    cb10BitOutput.IsChecked = value;
                }
                else
                {
                    cb10BitOutput.IsChecked = false;
                }
            }
        }

        public bool IsMosaic
        {
            get
            {
                // Mosaic must be visible as well as checked: Window_Loaded can check it from
                // preferences for a model without MosaicMode support, and that case reports false.
                return (bool)this.rbMosaicZones.IsChecked && this.rbMosaicZones.Visibility==Visibility.Visible;
            }
            set
            {
                this.rbMosaicZones.IsChecked = value;
            }
        }

        public MonitorOrientation MonitorOrientation
        {
            get
            {
                // Starts from landscape and changes only on a portrait match, so both the
                // landscape entry and the not-applicable entry give Landscape. The plain portrait
                // text and the bottom-on-left text both map to Portrait.
                MonitorOrientation orientation = BrightAuthor.MonitorOrientation.Landscape;

                if (cbMonitorOrientation.Text == BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortrait") ||
                    cbMonitorOrientation.Text == BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnLeft"))
                {
                    orientation = BrightAuthor.MonitorOrientation.Portrait;
                }
                else if (cbMonitorOrientation.Text == BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnRight"))
                {
                    orientation = BrightAuthor.MonitorOrientation.PortraitBottomOnRight;
                }

                return orientation;
            }
        }

        /// <summary>
        /// Handles a model change. It enables or disables the controls that AU320 does not use,
        /// picks the connector list and then the orientation list, then rebuilds the resolutions
        /// and refreshes the options that depend on model and mode. The order matters: the
        /// resolution list depends on the connector chosen first, and the visibility checks read
        /// the resolution just selected.
        /// </summary>
        private void cbModels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbModels == null || cbConnectorType == null) {
                return;
            }

            if (cbModels.SelectedIndex < 0)
            {
                return;
            }

            string selectedModel = (string)cbModels.SelectedItem;

            // AU320 takes no connector, resolution, orientation or overscan input, so those
            // controls are disabled for it and re-enabled for every other model.
            bool isAUModel = selectedModel == "AU320";
            cbConnectorType.IsEnabled = !isAUModel;
            cbScreenResolution.IsEnabled = !isAUModel;
            cbMonitorOrientation.IsEnabled = !isAUModel;
            this.rbNoOverscan.IsEnabled = !isAUModel;
            this.rbOverscanActionSafe.IsEnabled = !isAUModel;
            this.rbOverscanTitleSafe.IsEnabled = !isAUModel;

            // The three-connector group sets no index, so a connector selected earlier may remain.
            // The HDMI-only and no-connector groups always select their single entry. A name
            // matching no case keeps the previous connector source.
            switch (selectedModel)
            {
                case ("HD120"):
                case ("HD220"):
                case ("HD1020"):
                case ("XD230"):
                case ("XD1030"):
                case ("XD1230"):
                case ("HD920"):
                case ("HD970"):
                case ("HD922"):
                case ("HD972"):
                case ("HD222"):
                case ("HD1022"):
                case ("XD232"):
                case ("XD1032"):
                case ("XD1132"):
                    cbConnectorType.ItemsSource = _allConnectors;
                    break;
                case ("HD1024"):
                case ("HD224"):
                case ("LS424"):
                case ("HS124"):
                case ("HS144"):
                case ("HO523"):
                case ("HD1023"):
                case ("HS123"):
                case ("HD1423"):
                case ("HD223"):
                case ("XD1133"):
                case ("XD1033"):
                case ("XD1034"):
                case ("XD233"):
                case ("XD234"):
                case ("XT1143"):
                case ("XT1144"):
                case ("XT1043"):
                case ("XT243"):
                case ("XT244"):
                case ("LS423"):
                case ("A915"):
                case ("HD917"):
                case ("4K242"):
                case ("4K1042"):
                case ("4K1142"):
                case ("2K1042"):
                case ("LS422"):
                case ("LS425"):
                case ("LS445"):
                case ("HS125"):
                case ("HS145"):
                case ("HD225"):
                case ("HD1025"):
                case ("XD235"):
                case ("XD1035"):
                case ("XT245"):
                case ("XT1145"):
                case ("XT2145"):
                case ("XC2055"):
                case ("XC4055"):
                    cbConnectorType.ItemsSource = _hdmiConnectors;
                    cbConnectorType.SelectedIndex = 0;
                    break;
                case ("AU320"):
                case ("LS322"):
                    cbConnectorType.ItemsSource = _noConnectors;
                    cbConnectorType.SelectedIndex = 0;
                    break;

                default:
                    break;
            }

            // Makes sure a connector is selected when the new source left none, so the resolution
            // lookup below has one to switch on. Example: moving to XD232 with nothing selected
            // picks index 0, which is VGA.
            if (cbConnectorType.SelectedIndex < 0)
            {
                cbConnectorType.SelectedIndex = 0;
            }

            // AU320 gets only the not-applicable orientation; every other model gets the full list
            // back.
            if (selectedModel == "AU320")
            {
                cbMonitorOrientation.ItemsSource = _noMonitorOrientations;
                cbMonitorOrientation.SelectedIndex = 0;
            }
            else 
            {
                cbMonitorOrientation.ItemsSource = _allMonitorOrientations;
            }

            if (cbMonitorOrientation.SelectedIndex < 0)
            {
                cbMonitorOrientation.SelectedIndex = 0;
            }

            string selectedConnectorType = "";
            // Items from the collections above are strings, but an item can also be a
            // ComboBoxItem, so both forms are read. With no selection the not-applicable text is
            // used, and it matches no connector case in UpdateScreenResolutionCB.
            if (cbConnectorType.SelectedItem == null)
            {
                selectedConnectorType = _notApplicable;
            }
            else if (cbConnectorType.SelectedItem.GetType().Name == "String")
            {
                selectedConnectorType = (string)cbConnectorType.SelectedItem;
            }
            else
            {
                selectedConnectorType = (string)((ComboBoxItem)cbConnectorType.SelectedItem).Content;
            }

            // This call runs even though a connector change also reloads the resolutions, because
            // setting an index to its current value raises no SelectionChanged. Example: going
            // from HD224 to LS424 keeps the HDMI list at index 0, and only this call switches the
            // resolution list to the one for LS424.
            UpdateScreenResolutionCB(selectedModel, selectedConnectorType);
            UpdateDolbyVisionVisibility(selectedModel);

            this.UpdateFullResGraphicsVisibility();
            this.Update10BitColorUIVisibility();
            this.UpdateVideoZoneConfigurationVisiblity(selectedModel);
        }

        private void UpdateDolbyVisionVisibility(string selectedModel)
        {
            // Clearing first means a tick made for a previous model never survives a model change,
            // whether the box ends up shown or hidden.
            DolbyVision = false;

            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel(selectedModel);

            Visibility visibility = fenmeTecModel.FeatureIsSupported(BrightAuthor.FenmeTecModel.ModelFeature.DolbyVision) ?
                 Visibility.Visible : Visibility.Collapsed;

            this.tbDolbyVision.Visibility = visibility;
            this.cbDolbyVision.Visibility = visibility;
        }

        /// <summary>
        /// Reloads the resolutions when another connector is picked for the current model; both
        /// indexes are checked because the handler also fires while sources are being swapped.
        /// </summary>
        private void cbConnectorType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbModels == null || cbConnectorType == null) {
                return;
            }

            if (cbModels.SelectedIndex < 0 || cbConnectorType.SelectedIndex < 0)
            {
                return;
            }

            string selectedModel = (string)cbModels.SelectedItem;

            string selectedConnectorType = "";
            // The index check above guarantees a selected item, so only the string-or-ComboBoxItem
            // choice remains.
            if (cbConnectorType.SelectedItem.GetType().Name == "String")
            {
                selectedConnectorType = (string)cbConnectorType.SelectedItem;
            }
            else
            {
                selectedConnectorType = (string)((ComboBoxItem)cbConnectorType.SelectedItem).Content;
            }

            UpdateScreenResolutionCB(selectedModel, selectedConnectorType);
        }

        /// <summary>
        /// Maps a model, and for some models also a connector, to one of the prebuilt lists. A
        /// connector other than VGA, HDMI or Component in the nested switches, or a model with no
        /// case, keeps the previous source; in every case index 0 is then selected.
        /// </summary>
        private void UpdateScreenResolutionCB(string selectedModel, string selectedConnectorType)
        {
            int newIndex = 0;

            switch (selectedModel)
            {
                case "HS125":
                case ("LS425"):
                    cbScreenResolution.ItemsSource = _ls425hs125HDMIResolutions;
                    break;
                case "HS145":
                case "LS445":
                case "HD225":
                case "HD1025":
                case "XD235":
                case "XD1035":
                    cbScreenResolution.ItemsSource = _all2kAnd4kHDMIResolutions;
                    break;

                case ("XT245"):
                case ("XT1145"):
                case ("XT2145"):
                case ("XC2055"):
                    cbScreenResolution.ItemsSource = _all8kHDMIResolutions;
                    break;

                case ("XC4055"):
                    cbScreenResolution.ItemsSource = _xc4055HDMIResolutions;
                    break;

                case ("A915"):
                case ("HD917"):
                case "LS422":
                    cbScreenResolution.ItemsSource = _pantherHDMIResolutions;
                    break;
                case ("LS424"):
                case ("HS124"):
                    cbScreenResolution.ItemsSource = _paganiNo4KHDMIResolutions;
                    break;
                case ("HD1024"):
                case ("HD224"):
                case ("HS144"):
                    cbScreenResolution.ItemsSource = _paganiHDMIResolutions;
                    break;
                case ("LS423"):
                case ("HD223"):
                case ("HO523"):
                case ("HD1023"):
                case ("HS123"):
                case ("HD1423"):
                    cbScreenResolution.ItemsSource = _panteraHDMIResolutions;
                    break;
                case ("XD233"):
                case ("XD1033"):
                case ("XD1133"):
                case ("XT243"):
                case ("XT1043"):
                case ("XT1143"):
                    cbScreenResolution.ItemsSource = _impalaHDMIResolutions;
                    break;
                case ("XD234"):
                case ("XD1034"):
                case ("XT244"):
                case ("XT1144"):
                    cbScreenResolution.ItemsSource = _malibuHDMIResolutions;
                    break;

                case ("AU320"):
                case ("LS322"):
                    cbScreenResolution.ItemsSource = _noResolutions;
                    break;

                // These models accept three connectors, so the connector string picks the list.
                // Example: HD220 with Component shows the panther Component list.
                case ("HD120"):
                case ("HD220"):
                case ("HD1020"):
                case ("HD920"):
                case ("HD970"):
                    switch (selectedConnectorType)
                    {
                        case ("VGA"):
                            cbScreenResolution.ItemsSource = _pantherVGAResolutions;
                            break;
                        case ("HDMI"):
                            cbScreenResolution.ItemsSource = _pantherHDMIResolutions;
                            break;
                        case ("Component"):
                            cbScreenResolution.ItemsSource = _pantherComponentResolutions;
                            break;
                        default:
                            break;
                    }
                    break;

                case ("XD230"):
                case ("XD1030"):
                case ("XD1230"):
                    switch (selectedConnectorType)
                    {
                        case ("VGA"):
                            cbScreenResolution.ItemsSource = _cheetahVGAResolutions;
                            break;
                        case ("HDMI"):
                            cbScreenResolution.ItemsSource = _cheetahHDMIResolutions;
                            break;
                        case ("Component"):
                            cbScreenResolution.ItemsSource = _cheetahComponentResolutions;
                            break;
                        default:
                            break;
                    }
                    break;

                case ("2K1042"):
                    cbScreenResolution.ItemsSource = _bengalHDMIResolutions;
                    break;

                case ("4K242"):
                case ("4K1042"):
                case ("4K1142"):
                    cbScreenResolution.ItemsSource = _tigerHDMIResolutions;
                    break;

                case ("HD222"):
                case ("HD1022"):
                case ("HD922"):
                case ("HD972"):
                    switch (selectedConnectorType)
                    {
                        case ("VGA"):
                            cbScreenResolution.ItemsSource = _bobcatVGAResolutions;
                            break;
                        case ("HDMI"):
                            cbScreenResolution.ItemsSource = _bobcatHDMIResolutions;
                            break;
                        case ("Component"):
                            cbScreenResolution.ItemsSource = _bobcatComponentResolutions;
                            break;
                        default:
                            break;
                    }
                    break;

                case ("XD232"):
                case ("XD1032"):
                case ("XD1132"):
                    switch (selectedConnectorType)
                    {
                        case ("VGA"):
                            cbScreenResolution.ItemsSource = _lynxVGAResolutions;
                            break;
                        case ("HDMI"):
                            cbScreenResolution.ItemsSource = _lynxHDMIResolutions;
                            break;
                        case ("Component"):
                            cbScreenResolution.ItemsSource = _lynxComponentResolutions;
                            break;
                        default:
                            break;
                    }
                    break;


                default:
                    break;
            }


            // Resetting to the first entry keeps an old resolution from carrying over to a new
            // list; the index change raises cbScreenResolution_SelectionChanged.
            cbScreenResolution.SelectedIndex = newIndex;
        }

        private void UpdateVideoZoneConfigurationVisiblity(string selectedModel)
        {
            // Hiding the zone controls does not uncheck mosaic, which is why IsMosaic also tests
            // visibility.
            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel(selectedModel);

            Visibility visibility = fenmeTecModel.FeatureIsSupported(BrightAuthor.FenmeTecModel.ModelFeature.MosaicMode) ? 
                Visibility.Visible : Visibility.Collapsed;

            this.tbVideoZoneConfiguration.Visibility = visibility;
            this.rbClassicZones.Visibility = visibility;
            this.rbMosaicZones.Visibility = visibility;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog ofd = new System.Windows.Forms.FolderBrowserDialog();

            ofd.SelectedPath = _workingDirectory;
            ofd.ShowNewFolderButton = true;
            ofd.Description = BrightAuthorUtils.GetLocalizedString("SelectFolderProject");
            System.Windows.Forms.DialogResult result = ofd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                _workingDirectory = ofd.SelectedPath;

                // The chosen folder is also stored under the Presentations directory category;
                // cancelling leaves both the working directory and the stored directory unchanged.
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, _workingDirectory);
                // Uses the same shortening length as the constructor, so the folder label looks
                // the same after browsing.
                this.txtBoxFolderPath.Text = BrightAuthorUtils.GetShortenedFileName(_workingDirectory, 42);
            }
        }

        public string MonitorOverscan
        {
            get {
                // Action-safe is tested first, so it wins if both overscan buttons were checked;
                // with neither checked the result is noOverscan.
                if (rbOverscanActionSafe.IsChecked == true) {
                    return ("overscanActionSafe");
                }
                if (rbOverscanTitleSafe.IsChecked == true) {
                    return ("overscanTitleSafe");
                }
                return ("noOverscan");
            }
            set {
                // Any value other than the two recognised strings, including null, selects no
                // overscan.
                if (value == "overscanActionSafe") {
                    rbNoOverscan.IsChecked = false;
                    rbOverscanActionSafe.IsChecked = true;
                    rbOverscanTitleSafe.IsChecked = false;
                }
                else if (value == "overscanTitleSafe") {
                    rbNoOverscan.IsChecked = false;
                    rbOverscanActionSafe.IsChecked = false;
                    rbOverscanTitleSafe.IsChecked = true;
                }
                else {
                    rbNoOverscan.IsChecked = true;
                    rbOverscanActionSafe.IsChecked = false;
                    rbOverscanTitleSafe.IsChecked = false;
                }
            }
        }

        private void txtBoxSignName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The name becomes the .bpf file name, so characters that are illegal in Windows file
            // names are rejected. The message appends the list of characters, and each listed
            // character is then removed from the text.
            if (this.txtBoxSignName.Text.IndexOfAny(new char[] { '/', '\\', ':', '*', '?', '\"', '<', '>', '|' }) >= 0)
            {
                string message = BrightAuthorUtils.GetLocalizedString("PresentationIllegalCharacters") + "\\/:*?\"<>|";
                System.Windows.MessageBox.Show(message, BrightAuthorUtils.GetLocalizedString("IllegalTextEntry"), MessageBoxButton.OK, MessageBoxImage.Error);
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("/", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("\\", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace(":", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("*", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("?", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("\"", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("<", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace(">", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("|", "");
                this.txtBoxSignName.Text = this.txtBoxSignName.Text.Replace("\"", "");
            }
        }

        /// <summary>
        /// Decides whether full-resolution graphics can be offered. The option is shown for XC5,
        /// XT5 and XT4 models, shown for XT3 only when the selected mode parses and
        /// XT3FullResGraphicsSupported accepts its width, height and refresh rate, and hidden
        /// otherwise. An XT3 mode that fails to parse leaves it hidden. Hiding does not uncheck the
        /// box; the FullResGraphicsEnabled getter covers that.
        /// </summary>
        private void UpdateFullResGraphicsVisibility()
        {
            if (cbModels == null || cbScreenResolution == null) {
                return;
            }

            int modelIndex = this.cbModels.SelectedIndex;
            int resolutionIndex = this.cbScreenResolution.SelectedIndex;

            // Either index can be -1 while a source is being swapped; returning keeps the current
            // visibility until a real selection exists.
            if (modelIndex < 0 || resolutionIndex < 0)
            {
                return;
            }

            Visibility visibility = Visibility.Collapsed;

            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel((string)cbModels.Items[modelIndex]);
            if (fenmeTecModel.IsXC5() ||
                fenmeTecModel.IsXT5() ||
                fenmeTecModel.IsXT4()
                )
            {
                visibility = Visibility.Visible;
            }
            else if (fenmeTecModel.IsXT3())
            {
                int w;
                int h;
                double refreshRate;
                if (BrightAuthorUtils.ParseXT3VideoMode((string)cbScreenResolution.Items[resolutionIndex], out w, out h, out refreshRate))
                {
                    visibility = BrightAuthorUtils.XT3FullResGraphicsSupported(w, h, refreshRate) ? Visibility.Visible : Visibility.Collapsed;
                }
            }

            this.tbFullResGraphics.Visibility = visibility;
            this.cbEnableFullResGraphics.Visibility = visibility;
        }


        private void Update10BitColorUIVisibility()
        {
            if (cbModels == null || cbScreenResolution == null) {
                return;
            }

            int modelIndex = this.cbModels.SelectedIndex;
            int resolutionIndex = this.cbScreenResolution.SelectedIndex;

            if (modelIndex < 0 || resolutionIndex < 0)
            {
                return;
            }

            // Reads the model and mode as items by index and hides both controls unless
            // TenBitColorSupported accepts that pair.
            string selectedModel = (string)this.cbModels.Items[modelIndex];
            string selectedResolution = (string)this.cbScreenResolution.Items[resolutionIndex];
            bool isXT6 = FenmeTecModelMgr.TenBitColorSupported(selectedModel, selectedResolution);
            this.tb10BitOutput.Visibility = isXT6 ? Visibility.Visible : Visibility.Collapsed;
            this.cb10BitOutput.Visibility = isXT6 ? Visibility.Visible : Visibility.Collapsed;
        }


        private void cbScreenResolution_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both option checks depend on the resolution, so they run on every resolution change,
            // including the reset made by UpdateScreenResolutionCB.
            UpdateFullResGraphicsVisibility();
            Update10BitColorUIVisibility();
        }

        private void rbClassicZones_Checked(object sender, RoutedEventArgs e)
        {
            if (cbMonitorOrientation != null) {
                cbMonitorOrientation.IsEnabled = true;
            }
        }

        private void rbMosaicZones_Checked(object sender, RoutedEventArgs e)
        {
            if (cbMonitorOrientation != null) {
                // Mosaic fixes the orientation: the combo is disabled and set to index 0, which is
                // landscape in _allMonitorOrientations.
                cbMonitorOrientation.IsEnabled = false;
                cbMonitorOrientation.SelectedIndex = 0;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs after the constructor has restored the orientation, so checking mosaic
            // here resets that orientation to the first entry through rbMosaicZones_Checked.
            this.rbMosaicZones.IsChecked = UserPreferences.UseMosaicMode;
            this.rbClassicZones.IsChecked = !UserPreferences.UseMosaicMode;
        }

        private void cbForceResolution_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking force resolution also clears the full-resolution graphics box through the
            // property setter.
            FullResGraphicsEnabled = false;
        }

        private void cbDolbyVision_Unchecked(object sender, RoutedEventArgs e)
        {
            // Keeps the property in step with the box; the setter writes back the same value, and
            // a box already in that state raises no further event.
            DolbyVision = false;
        }

        private void cbDolbyVision_Checked(object sender, RoutedEventArgs e)
        {
            DolbyVision = true;
        }
    }
}
