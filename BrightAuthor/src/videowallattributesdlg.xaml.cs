/*
 * Runs a modal window where the user either opens an existing video wall presentation (.bvw) or
 * creates a new one. An existing presentation can be chosen by browsing or from up to five
 * recent-file links. A new one needs a name, a target folder and a configuration (.bwc) file. The
 * constructor fills the choice lists, shows a default name and the starting folder, and loads the
 * recent-file links. The browse handlers keep full paths in fields and show shortened paths in
 * text boxes; all three overwrite the shared working folder and remember it for the VideoWalls
 * category. The Open, recent-file and Create handlers each set both button flags and then set
 * DialogResult to true; the caller then reads ButtonOpenClicked or ButtonCreateClicked together
 * with VideoWallPresentationFilePath.
 */
namespace BrightAuthor
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for VideowallattributesDlg.xaml
    /// </summary>
    public partial class VideoWallAttributesDlg : System.Windows.Window
    {
        /// <summary>
        /// Choice lists filled once in the constructor: connector names, per-model resolution sets
        /// from the shared helpers, monitor orientations and player models.
        /// </summary>
        private ObservableCollection<string> _allConnectors = new ObservableCollection<string>();
        private ObservableCollection<string> _hdmiConnectors = new ObservableCollection<string>();
        private ObservableCollection<string> _all8kHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _all2kAnd4kHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _ls425hs125HDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _paganiNo4KHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _paganiHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _panteraHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _impalaHDMIResolutions = new ObservableCollection<string>();
        private ObservableCollection<string> _malibuHDMIResolutions = new ObservableCollection<string>();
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
        private ObservableCollection<string> _allMonitorOrientations = new ObservableCollection<string>();
        private ObservableCollection<string> _models = new ObservableCollection<string>();
        /// <summary>
        /// Records which action closed the dialog; each closing handler sets one flag true and the
        /// other false, so both stay false if the window closes any other way.
        /// </summary>
        bool _btnOpenClicked;
        bool _btnCreateClicked;
        private ObservableCollection<VideoWallConfiguration> _videoWallConfigurations = new ObservableCollection<VideoWallConfiguration>();
        /// <summary>
        /// Full paths of recent presentations; entry N-1 backs recent-file link N.
        /// </summary>
        private List<string> _recentFiles = new List<string>();
        private string _notApplicable = string.Empty;
        /// <summary>
        /// Folder for new presentations and starting folder for every browse dialog; whichever
        /// browse dialog last succeeded replaces it.
        /// </summary>
        private string _workingDirectory = "";
        private string _videoWallPresentationDirectory = "";
        private string _videoWallPresentationName = "";
        /// <summary>
        /// Full path handed to the caller: an existing file after Open or a recent-file click, or
        /// the .bvw path to be created after Create.
        /// </summary>
        private string _videoWallPresentationFilePath = "";
        private string _videoWallConfigurationDirectory = string.Empty;
        /// <summary>
        /// Configuration chosen by browsing or by the add-configuration dialog; empty until one of
        /// them succeeds, and Create reads it before accepting.
        /// </summary>
        private string _videoWallConfigurationFilePath = string.Empty;

        /// <summary>
        /// Fills the choice lists before InitializeComponent, then points the name box's bindings
        /// at this window, sets a default name for workingDirectory, shows the folder and loads the
        /// recent-file links.
        /// </summary>
        public VideoWallAttributesDlg(string workingDirectory)
        {
            // Localized NotApplicable text, looked up once per dialog.
            _notApplicable = BrightAuthorUtils.GetLocalizedString("NotApplicable");

            // all possible connectors
            _allConnectors.Add("VGA");
            _allConnectors.Add("HDMI");
            _allConnectors.Add("Component");

            _hdmiConnectors.Add("HDMI");

            // Each helper fills the collection it is given; the three-argument helpers fill the
            // VGA, HDMI and Component lists of one model family in that argument order.
            BrightAuthorUtils.PopulateLS425AndHS125ScreenResolutions(_ls425hs125HDMIResolutions);
            BrightAuthorUtils.PopulateAll2kAnd4kScreenResolutions(_all2kAnd4kHDMIResolutions);
            BrightAuthorUtils.PopulateAll8kScreenResolutions(_all8kHDMIResolutions);
            BrightAuthorUtils.PopulatePaganiNo4KScreenResolutions(_paganiNo4KHDMIResolutions);
            BrightAuthorUtils.PopulatePaganiScreenResolutions(_paganiHDMIResolutions);
            BrightAuthorUtils.PopulatePanteraScreenResolutions(_panteraHDMIResolutions);
            BrightAuthorUtils.PopulateImpalaScreenResolutions(_impalaHDMIResolutions);
            BrightAuthorUtils.PopulateMalibuScreenResolutions(_malibuHDMIResolutions);

            BrightAuthorUtils.PopulatePantherScreenResolutions(
                _pantherVGAResolutions,
                _pantherHDMIResolutions,
                _pantherComponentResolutions);

            BrightAuthorUtils.PopulateCheetahScreenResolutions(
                _cheetahVGAResolutions,
                _cheetahHDMIResolutions,
                _cheetahComponentResolutions);

            BrightAuthorUtils.PopulateTigerScreenResolutions(_tigerHDMIResolutions);
            BrightAuthorUtils.PopulateBengalScreenResolutions(_bengalHDMIResolutions);

            BrightAuthorUtils.PopulateBobcatScreenResolutions(
                _bobcatVGAResolutions,
                _bobcatHDMIResolutions,
                _bobcatComponentResolutions);

            BrightAuthorUtils.PopulateLynxScreenResolutions(
                _lynxVGAResolutions,
                _lynxHDMIResolutions,
                _lynxComponentResolutions);

            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationLandscape"));
            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnLeft"));
            _allMonitorOrientations.Add(BrightAuthorUtils.GetLocalizedString("MonitorOrientationPortraitBottomOnRight"));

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
            _models.Add("HD1024");
            _models.Add("HD1023");
            _models.Add("HS123");
            _models.Add("HD224");
            _models.Add("LS424");
            _models.Add("HS124");
            _models.Add("HS144");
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
            _models.Add("HD220");
            _models.Add("LS422");
            _models.Add("HD1020");
            _models.Add("XD230");
            _models.Add("XD1030");
            _models.Add("XD1230");
            _models.Add("HD922");
            _models.Add("HD972");
            // These two models are offered only in the Norvivex build.
            if (NorvivexMgr.IsNorvivexBuild)
            {
                _models.Add("HD920");
                _models.Add("HD970");
            }

            InitializeComponent();
            // Bindings declared on the name box resolve against this window; ValueIsValid relies
            // on that box having a Text binding.
            txtBoxVideoWallPresentationName.DataContext = this;

            _workingDirectory = workingDirectory;
            // The default name comes from the main window helper for this folder and is stored
            // through the property, not written into the text box here.
            VideoWallPresentationName = Window1.GetDefaultVideoWallPresentationName(workingDirectory);

            // The box shows a shortened form of the folder; the full path stays in
            // _workingDirectory.
            txtBoxPresentationFolderPath.Text = BrightAuthorUtils.GetShortenedFileName(workingDirectory, 74);

            txtBoxVideoWallPresentationName.Focus();

            tbVideoWall.Text = "BrightWall™";

            // Runs after InitializeComponent because it sets named controls from the markup.
            PopulateRecentFileList();
        }

        public string VideoWallConfigurationFilePath
        {
            get
            {
                return _videoWallConfigurationFilePath;
            }
        }

        /// <summary>
        /// Asks for at most five recent files. With none, the whole recent-files area is collapsed.
        /// Otherwise the links are filled in order, and reading past the end of a shorter list
        /// throws ArgumentOutOfRangeException, which is caught. For example, with three files,
        /// links 1 to 3 get text and are made visible, while links 4 and 5 keep their markup state.
        /// </summary>
        private void PopulateRecentFileList()
        {
            try
            {
                _recentFiles = VideoWallEditor.RecentFiles.RecentFiles(5);
                if (_recentFiles.Count == 0)
                {
                    borderRecentFiles.Visibility = Visibility.Collapsed;
                    spRecentFiles.Visibility = Visibility.Collapsed;
                    return;
                }

                tbRecentFile1.Text = BrightAuthorUtils.GetShortenedFileName(_recentFiles[0], 46);
                recentFile1.Visibility = Visibility.Visible;

                tbRecentFile2.Text = BrightAuthorUtils.GetShortenedFileName(_recentFiles[1], 46);
                recentFile2.Visibility = Visibility.Visible;

                tbRecentFile3.Text = BrightAuthorUtils.GetShortenedFileName(_recentFiles[2], 46);
                recentFile3.Visibility = Visibility.Visible;

                tbRecentFile4.Text = BrightAuthorUtils.GetShortenedFileName(_recentFiles[3], 46);
                recentFile4.Visibility = Visibility.Visible;

                tbRecentFile5.Text = BrightAuthorUtils.GetShortenedFileName(_recentFiles[4], 46);
                recentFile5.Visibility = Visibility.Visible;
            }
            catch (System.ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Lets the user pick a .bvw file for Open; the folder is remembered even if the picked
        /// file does not exist, but only an existing file is stored as the path.
        /// </summary>
        private void btnOpenFileBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "BrightWall Files (*.bvw)|*.bvw|All files (*.*)|*.*";
            dlg.InitialDirectory = _workingDirectory;
            dlg.Title = BrightAuthorUtils.GetLocalizedString("OpenVideoWall");

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = dlg.FileName;
                txtBoxOpenFilePath.Text = BrightAuthorUtils.GetShortenedFileName(filename, 31);
                // Picking a file also moves the working folder, so a later Create saves next to
                // this file.
                _workingDirectory = Path.GetDirectoryName(filename);

                // remember the directory
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, _workingDirectory);

                // Before even calling OK, check for file existing
                if (System.IO.File.Exists(filename) == false)
                {
                    string message = BrightAuthorUtils.GetLocalizedString("VideoWallFileDoesNotExist");
                    MessageBox.Show(message, message, MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    // Set only when the file exists; a failed pick leaves any earlier path in
                    // place.
                    _videoWallPresentationFilePath = filename;
                }
            }
        }

        /// <summary>
        /// Confirms the browsed file. An empty path means nothing was picked, and the existence
        /// check repeats because the file can vanish after browsing. The name comes from the file,
        /// so a path ending in Lobby.bvw gives Lobby.
        /// </summary>
        private void btnOpenFileOpen_Click(object sender, RoutedEventArgs e)
        {
            if (_videoWallPresentationFilePath == string.Empty)
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("SpecifyFile"),
                    BrightAuthorUtils.GetLocalizedString("Error"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            if (System.IO.File.Exists(_videoWallPresentationFilePath) == false)
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("VideoWallFileDoesNotExist"),
                    BrightAuthorUtils.GetLocalizedString("VideoWallDoesNotExist"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);

                return;
            }

            _videoWallPresentationName = Path.GetFileNameWithoutExtension(_videoWallPresentationFilePath);

            _btnOpenClicked = true;
            _btnCreateClicked = false;
            // Setting DialogResult on a window shown with ShowDialog closes it and returns true to
            // the caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// All five links share this handler and are told apart by their markup names, so
        /// hlRecentFile3 maps to _recentFiles[2]. No existence check happens here; the caller
        /// receives the stored path as is.
        /// </summary>
        private void RecentFile_Click(object sender, RoutedEventArgs e)
        {
            switch ((sender as System.Windows.Documents.Hyperlink).Name)
            {
                case "hlRecentFile1":
                    _videoWallPresentationFilePath = _recentFiles[0];
                    break;
                case "hlRecentFile2":
                    _videoWallPresentationFilePath = _recentFiles[1];
                    break;
                case "hlRecentFile3":
                    _videoWallPresentationFilePath = _recentFiles[2];
                    break;
                case "hlRecentFile4":
                    _videoWallPresentationFilePath = _recentFiles[3];
                    break;
                case "hlRecentFile5":
                    _videoWallPresentationFilePath = _recentFiles[4];
                    break;
            }

            _btnOpenClicked = true;
            _btnCreateClicked = false;
            this.DialogResult = true;
        }

        /// <summary>
        /// Pushes the box's text into its binding source now, so validation rules run even though a
        /// TextBox normally updates its source on losing focus. It then reports any validation
        /// error and focuses the box so the user sees it. The box must have a binding on Text.
        /// </summary>
        private bool ValueIsValid(System.Windows.Controls.TextBox tb)
        {
            tb.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks in order that the name passes validation, that the configuration file reads, and
        /// that the target file does not exist yet. Any failure shows a message or focuses the name
        /// box and leaves the dialog open.
        /// </summary>
        private void createButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValueIsValid(txtBoxVideoWallPresentationName) == false)
            {
                return;
            }

            // a wall is made on a configuration: none chosen, or a file that isn't one, keeps the dialog open
            if (VideoWallConfiguration.ReadVideoWallConfigurationFile(_videoWallConfigurationFilePath) == null)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VideoWallConfigurationFileRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            // The target is the current working folder plus the typed name and .bvw, so folder D
            // and name Lobby give D\Lobby.bvw. The folder is whichever browse dialog set it last,
            // not only the presentation-folder browser.
            string presentationToSaveFullPath = System.IO.Path.Combine(
                _workingDirectory,
                txtBoxVideoWallPresentationName.Text + ".bvw");

            // An existing presentation is never overwritten from here; the user must choose
            // another name or folder.
            if (System.IO.File.Exists(presentationToSaveFullPath) == true)
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("VideoWallAlreadyExists"),
                    BrightAuthorUtils.GetLocalizedString("VideoWallExists"),
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return;

            }

            // No file is written here; the caller receives only the path and the Create flag.
            _videoWallPresentationFilePath = presentationToSaveFullPath;
            _btnCreateClicked = true;
            _btnOpenClicked = false;
            this.DialogResult = true;
        }

        /// <summary>
        /// Read after the dialog returns true to tell Open, which recent-file clicks also report,
        /// apart from Create.
        /// </summary>
        public bool ButtonOpenClicked
        {
            get
            {
                return _btnOpenClicked;
            }
        }

        public bool ButtonCreateClicked
        {
            get
            {
                return _btnCreateClicked;
            }
        }

        /// <summary>
        /// Besides the constructor default, Open sets this from the chosen file's name.
        /// </summary>
        public string VideoWallPresentationName
        {
            get
            {
                return _videoWallPresentationName;
            }

            set
            {
                _videoWallPresentationName = value;
            }
        }

        public string VideoWallPresentationFilePath
        {
            get
            {
                return _videoWallPresentationFilePath;
            }

            set
            {
                _videoWallPresentationFilePath = value;
            }
        }

        /// <summary>
        /// Reflects the last folder picked in any browse dialog, so the caller can remember it
        /// after the dialog closes.
        /// </summary>
        public string WorkingDirectory
        {
            get
            {
                return _workingDirectory;
            }
        }

        /// <summary>
        /// Blocks the characters Windows forbids in file names. On a match it warns and then strips
        /// each of them, so a:b becomes ab. Each assignment to Text raises this handler again, and
        /// the check at the top makes that call do nothing once the text holds none of the
        /// characters.
        /// </summary>
        private void txtBoxVideoWallPresentationName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (txtBoxVideoWallPresentationName.Text.IndexOfAny(new char[] { '/', '\\', ':', '*', '?', '\"', '<', '>', '|' }) >= 0)
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("VideoWallIllegalCharacters") + "\\/:*?\"<>|", 
                    BrightAuthorUtils.GetLocalizedString("IllegalTextEntry"), 
                    MessageBoxButton.OK, 
                    MessageBoxImage.Error);
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("/", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("\\", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace(":", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("*", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("?", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("\"", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("<", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace(">", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("|", "");
                txtBoxVideoWallPresentationName.Text = txtBoxVideoWallPresentationName.Text.Replace("\"", "");
            }
        }

        /// <summary>
        /// Lets the user pick a .bwc configuration without checking it here, because Create reads
        /// the file before accepting. The working folder moves to the configuration's folder too.
        /// </summary>
        private void btnBrowseFor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "BrightWall Configuration Files (*.bwc)|*.bwc|All files (*.*)|*.*";
            dlg.InitialDirectory = _workingDirectory;
            dlg.Title = BrightAuthorUtils.GetLocalizedString("OpenVideoWallConfiguration");

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string filename = dlg.FileName;
                txtBoxConfigurationName.Text = BrightAuthorUtils.GetShortenedFileName(filename, 31);
                _workingDirectory = Path.GetDirectoryName(filename);

                // remember the directory
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, _workingDirectory);

                _videoWallConfigurationFilePath = filename;
            }
        }

        public string VideoWallConfigurationDirectory
        {
            get
            {
                return _videoWallConfigurationDirectory;
            }
        }

        /// <summary>
        /// Sets the folder a new presentation is saved into; the new-folder button lets the user
        /// create one from the dialog.
        /// </summary>
        private void btnBrowseForPresentationFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog();
            dlg.SelectedPath = _workingDirectory;
            dlg.ShowNewFolderButton = true;
            dlg.Description = BrightAuthorUtils.GetLocalizedString("VideoWallSelectFolder");
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _workingDirectory = dlg.SelectedPath;

                // remember the directory
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, _workingDirectory);

                _videoWallPresentationDirectory = dlg.SelectedPath;

                txtBoxPresentationFolderPath.Text = BrightAuthorUtils.GetShortenedFileName(_videoWallPresentationDirectory, 74);
            }
        }

        /// <summary>
        /// Opens the configuration dialog as a child of this window. On success its file becomes
        /// the configuration for Create, and the box shows its full path rather than a shortened
        /// one. The working folder is not changed here.
        /// </summary>
        private void btnAddConfiguration_Click(object sender, RoutedEventArgs e)
        {
            VideoWallConfigurationDlg dlg = new VideoWallConfigurationDlg(
                      _workingDirectory, false);
            dlg.Owner = this;
            bool? result = dlg.ShowDialog();
            if (result == true)
            { 
                    txtBoxConfigurationName.Text = dlg.ConfigurationFilePath;
                    _videoWallConfigurationFilePath = dlg.ConfigurationFilePath;
            }
        }

        /// <summary>
        /// Swaps the add button's image to the hover picture from application resources. A missing
        /// resource gives null, so reading Source throws. That exception and any other are traced
        /// and asserted, and the image stays as it was.
        /// </summary>
        private void btnAddConfiguration_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                Image imgOver = (Image)Application.Current.TryFindResource("btn_addNew_over");
                imgAddConfiguration.Source = imgOver.Source;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception in btnAddConfiguration_MouseEnter");

                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// Restores the normal picture, with the same exception handling as the MouseEnter handler.
        /// </summary>
        private void btnAddConfiguration_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                Image imgOver = (Image)Application.Current.TryFindResource("btn_addNew_normal");
                imgAddConfiguration.Source = imgOver.Source;
            }
            catch (System.Exception ex)
            {
                Trace.WriteLine("Exception in btnAddUserConfiguration_MouseLeave");

                App.myTraceListener.Assert(false, ex.ToString());
            }
        }
    }
}
