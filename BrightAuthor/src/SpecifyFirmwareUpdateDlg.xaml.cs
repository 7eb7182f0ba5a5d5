/*
 * Lets the user choose, for each of twelve families, where its firmware update comes from: the
 * production, beta or minimum compatible release, a local .bsfw file, the group's existing
 * firmware, or none, plus the overall update type. The constructor clones the caller's
 * PublishFirmware objects and fills in release data. It may turn sources into "existing" from the
 * current group, then sets each family's buttons and labels from its source string. Browse
 * handlers store a validated path and version at once. OK maps each checked button back to a
 * source string and closes the window. The static FWUpdateNeverOpened flag is shared by all
 * instances.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using BrightAuthor.ALROVIKServices;
using static BrightAuthor.FirmwarePublisher;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SpecifyFirmwareUpdateDlg.xaml
    /// </summary>
    public partial class SpecifyFirmwareUpdateDlg : Window
    {
        /// <summary>
        /// The network group whose firmware assignments the dialog reflects, or null.
        /// CheckUpdateSource reads its per-family content IDs, and CheckExistingAgainstNetworkedFW
        /// uses its Name in the Existing label. When this and the BrightWallGroup are both set,
        /// both methods use this one.
        /// </summary>
        private Group      _currentGroup;
        /// <summary>
        /// The BrightWallGroup, or null. It is consulted only when _currentGroup is null.
        /// CheckUpdateSource then reads its per-model firmware IDs, and
        /// CheckExistingAgainstNetworkedFW takes the Existing label's name from it.
        /// </summary>
        private CalveTor.BrightWallGroup _currentBrightWallGroup;

        /// <summary>
        /// Static, so it is shared by every instance of this dialog. It is read by
        /// CheckUpdateSource and CollapseExistingRbs and cleared by okButton_Click.
        /// </summary>
        public  static bool FWUpdateNeverOpened { get; set; }

        /// <summary>
        /// Each backing field holds the object returned by Clone in the constructor. Everything the
        /// dialog does is written to that object: release data, source adjustment, browsed path and
        /// version, and the source chosen on OK. The getters return that same object, so the caller
        /// reads the results from these properties after ShowDialog returns true. No field is
        /// replaced after construction.
        /// </summary>
        private PublishFirmware _pumaPublishFirmware;     public  PublishFirmware PumaPublishFirmware     { get { return _pumaPublishFirmware; } }
        private PublishFirmware _cheetahPublishFirmware;  public  PublishFirmware CheetahPublishFirmware  { get { return _cheetahPublishFirmware; } }
        private PublishFirmware _tigerPublishFirmware;    public  PublishFirmware TigerPublishFirmware    { get { return _tigerPublishFirmware; } }
        private PublishFirmware _bobcatPublishFirmware;   public  PublishFirmware BobcatPublishFirmware   { get { return _bobcatPublishFirmware; } }
        private PublishFirmware _lynxPublishFirmware;     public  PublishFirmware LynxPublishFirmware     { get { return _lynxPublishFirmware; } }
        private PublishFirmware _paganiPublishFirmware;   public  PublishFirmware PaganiPublishFirmware   { get { return _paganiPublishFirmware; } }
        private PublishFirmware _panteraPublishFirmware;  public  PublishFirmware PanteraPublishFirmware  { get { return _panteraPublishFirmware; } }
        private PublishFirmware _impalaPublishFirmware;   public  PublishFirmware ImpalaPublishFirmware   { get { return _impalaPublishFirmware; } }
        private PublishFirmware _malibuPublishFirmware;   public  PublishFirmware MalibuPublishFirmware   { get { return _malibuPublishFirmware; } }
        private PublishFirmware _pantherPublishFirmware;  public  PublishFirmware PantherPublishFirmware  { get { return _pantherPublishFirmware; } }
        private PublishFirmware _cobraPublishFirmware;    public  PublishFirmware CobraPublishFirmware    { get { return _cobraPublishFirmware; } }
        private PublishFirmware _raptorPublishFirmware;   public  PublishFirmware RaptorPublishFirmware   { get { return _raptorPublishFirmware; } }
        private bool            _supportMultipleIdenticalTargetFiles;

        /// <summary>
        /// Both directions go through the Tag of each ComboBoxItem in cbUpdateType, which holds an
        /// enum member name as a string. The item's displayed text plays no part. Setting and then
        /// getting gives back the same value as long as the value set has a matching Tag.
        /// </summary>
        public PublishFirmware.FirmwareUpdateType FirmwareUpdateType
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected. Falling back to 0 returns the
                // first XAML item, Standard.
                int selectedIndex = this.cbUpdateType.SelectedIndex;
                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }

                // Items are cast to ComboBoxItem, so every entry in cbUpdateType must be a
                // ComboBoxItem, or this throws InvalidCastException. The Tag is cast to string in
                // the same way.
                ComboBoxItem comboBoxItem = (ComboBoxItem)this.cbUpdateType.Items[selectedIndex];
                // Each ComboBoxItem Tag must spell a FirmwareUpdateType name exactly, or
                // Enum.Parse throws.
                return (PublishFirmware.FirmwareUpdateType)Enum.Parse(typeof(PublishFirmware.FirmwareUpdateType), (string)comboBoxItem.Tag);
            }
            // Walks the items in order and selects the first one whose Tag equals the enum name.
            // For example, if the requested value's name is the Tag of the third item, index stops
            // at 2 and the loop breaks there.
            set
            {
                // A value whose name matches no Tag leaves the selection at index 0.
                int currentIndex = 0;
                int index = 0;
                // Enum.GetName returns null when the value is not a defined member. A null name
                // matches no item whose Tag is a non-null string, so such a value also falls back
                // to index 0.
                string firmwareUpdateTypeString = System.Enum.GetName(typeof(PublishFirmware.FirmwareUpdateType), value);

                // The typed foreach casts each item to ComboBoxItem, so the same requirement as in
                // the getter applies.
                foreach (ComboBoxItem comboBoxItem in this.cbUpdateType.Items)
                {
                    if ((string)comboBoxItem.Tag == firmwareUpdateTypeString)
                    {
                        currentIndex = index;
                        break;
                    }
                    index++;
                }

                this.cbUpdateType.SelectedIndex = currentIndex;
            }
        }

        ///////////////////////////////////////////////////////////////////////////////////////////////////

        public SpecifyFirmwareUpdateDlg(bool                    supportNonStandardType,
                                        bool                    supportExisting,
                                        bool                    supportMultipleIdenticalTargetFiles,
                                        PublishFirmware.FirmwareUpdateType firmwareUpdateType,
                                        PublishFirmware         raptorPublishFirmware,
                                        PublishFirmware         cobraPublishFirmware,
                                        PublishFirmware         pumaPublishFirmware,
                                        PublishFirmware         paganiPublishFirmware,
                                        PublishFirmware         panteraPublishFirmware,
                                        PublishFirmware         impalaPublishFirmware,
                                        PublishFirmware         malibuPublishFirmware,
                                        PublishFirmware         pantherPublishFirmware,
                                        PublishFirmware         cheetahPublishFirmware,
                                        PublishFirmware         tigerPublishFirmware,
                                        PublishFirmware         bobcatPublishFirmware,
                                        PublishFirmware         lynxPublishFirmware,
                                        Group                   currentGroup,
                                        CalveTor.BrightWallGroup currentBrightWallGroup)
        {
            // InitializeComponent builds the XAML tree and assigns the named control fields, such
            // as cbUpdateType and the per-family radio buttons. Every step below reads or writes
            // those controls, so it must come first.
            InitializeComponent();

            // With the type row collapsed, the combo box still holds the value set in the
            // constructor and the getter still returns it.
            grFWUpdateType.Visibility = (supportNonStandardType == true) ? Visibility.Visible : Visibility.Collapsed;

            // A null argument leaves the field null, which the Existing logic uses to mean "no
            // group".
            if (currentGroup != null)
            {
                _currentGroup = currentGroup; 
            }

            if (currentBrightWallGroup != null)
            {
                _currentBrightWallGroup = currentBrightWallGroup;
            }

            // This flag is stored but is not read anywhere else in this class.
            _supportMultipleIdenticalTargetFiles = supportMultipleIdenticalTargetFiles;

            // The Puma model text is empty in the XAML and is only filled in here.
            if (!NorvivexMgr.IsNorvivexBuild)
            {
                tbPumaModels.Text = "HD970";
            }

            // The update type is set after InitializeComponent because the setter walks
            // cbUpdateType's items.
            FirmwareUpdateType = firmwareUpdateType;
            // Clone is called on every PublishFirmware argument, so none of the twelve may be
            // null. A null throws NullReferenceException here, before the window is shown. The
            // order of these assignments is free because each touches only its own field. All
            // twelve must be done before GetFWVersionInfo, which writes into them.
            _cobraPublishFirmware = cobraPublishFirmware.Clone();
            _raptorPublishFirmware = raptorPublishFirmware.Clone();
            _pumaPublishFirmware = pumaPublishFirmware.Clone();
            _paganiPublishFirmware = paganiPublishFirmware.Clone();
            _panteraPublishFirmware = panteraPublishFirmware.Clone();
            _impalaPublishFirmware = impalaPublishFirmware.Clone();
            _malibuPublishFirmware = malibuPublishFirmware.Clone();
            _pantherPublishFirmware = pantherPublishFirmware.Clone();
            _cheetahPublishFirmware = cheetahPublishFirmware.Clone();
            _tigerPublishFirmware = tigerPublishFirmware.Clone();
            _bobcatPublishFirmware = bobcatPublishFirmware.Clone();
            _lynxPublishFirmware = lynxPublishFirmware.Clone();
            // Cloud versions must be copied into each PublishFirmware before display, because
            // DisplayAllFWUpdateInfo compares and labels them. If this ran later, the radio
            // buttons would show stale or empty versions.
            GetFWVersionInfo();
            // Sources are adjusted before display so that a group's assigned firmware can turn a
            // family's source into "existing" before the switch in DisplayFirmwareUpdateInfo reads
            // it.
            UpdateFWUpdateSources();
            // This must run last. It reads the sources set above and then, through
            // CollapseExistingRbs, overrides Existing visibility and the None selection.
            DisplayAllFWUpdateInfo(supportExisting);
        }

        /// <summary>
        /// Resolves the "existing" source for one family at display time by picking the radio
        /// button that stands for the group's current firmware. If ExistingVersion equals the
        /// production, beta or minimum version, it checks that release's button. Otherwise it
        /// checks, shows and labels the Existing button. It is reached only from the "existing"
        /// case of DisplayFirmwareUpdateInfo, after GetFWVersionInfo has filled the three release
        /// versions.
        /// </summary>
        private void CheckExistingAgainstNetworkedFW(PublishFirmware publishFirmware,
                                                    RadioButton     rbFirmwareUpdateProduction,
                                                    RadioButton     rbFirmwareUpdateBeta,
                                                    RadioButton     rbFirmwareUpdateCompatible,
                                                    RadioButton     rbFirmwareUpdateSpecific,
                                                    TextBox         txtBoxFirmwareUpdateFile,
                                                    RadioButton     rbFirmwareUpdateNone,
                                                    RadioButton     rbFirmwareUpdateExisting)
        {
            // this is only for coming into the dialog, after already setting the firmware for the group, and
            // then we want to allow the Existing rb button, since it can differ from what is currently in the FW
            // group or primary folder
            if (((publishFirmware.ExistingVersion != string.Empty) && (publishFirmware.ExistingVersion != null)))
            {
                // An existing version equal to a cloud release selects that release's button
                // instead of Existing. Existing is only offered when the group's firmware matches
                // none of the production, beta or minimum versions.
                if (publishFirmware.ExistingVersion == publishFirmware.ProductionVersion)
                {
                    // Example: with ExistingVersion "8.1.2" and ProductionVersion "8.1.2", this
                    // branch checks Production and Existing stays collapsed. Pressing OK then
                    // stores "production" rather than "existing" for the family.
                    rbFirmwareUpdateProduction.IsChecked = true;
                }
                else if (publishFirmware.ExistingVersion == publishFirmware.BetaVersion)
                {
                    rbFirmwareUpdateBeta.IsChecked = true;
                }
                else if (publishFirmware.ExistingVersion == publishFirmware.CompatibleVersion)
                {
                    // These tests compare version strings with ==, not with
                    // NetworkMgr.CompareFirmwareVersions. Versions written differently, such as
                    // "8.1" and "8.1.0", do not count as equal here.
                    rbFirmwareUpdateCompatible.IsChecked = true;
                }
                else if ((_currentGroup != null) || (_currentBrightWallGroup != null))
                {
                    // Reached when the version matches none of the three releases. If no group of
                    // either kind is set, this method checks no button for the family.
                    rbFirmwareUpdateExisting.IsChecked = true;
                    // Visibility is set here because DisplayFirmwareUpdateInfo collapsed the
                    // button just before calling this method. CollapseExistingRbs may collapse it
                    // again afterwards.
                    rbFirmwareUpdateExisting.Visibility = System.Windows.Visibility.Visible;
                    // Example: ExistingVersion "8.0.5", with production "8.2.0", beta "8.3.1" and
                    // minimum "8.1.0", lands here. With a network group the label becomes the XAML
                    // text, a space, the group name, " : ", the localized version word, a space
                    // and "8.0.5".
                    if (_currentGroup != null)
                    {
                        // This appends to the Content from the XAML. Running it twice on the same
                        // button would repeat the group name and version.
                        rbFirmwareUpdateExisting.Content = rbFirmwareUpdateExisting.Content?.ToString() + " " + _currentGroup.Name + " : " +
                                                       BrightAuthor.BrightAuthorUtils.GetLocalizedString("SpecifyFirmwareDlgVersion") + " " + publishFirmware.ExistingVersion;
                    }
                    else
                    {
                        // This branch runs only when _currentGroup is null, so the outer test
                        // guarantees _currentBrightWallGroup is set. The label is built the same
                        // way from its name.
                        rbFirmwareUpdateExisting.Content = rbFirmwareUpdateExisting.Content?.ToString() + " " + _currentBrightWallGroup.Name + " : " +
                                                       BrightAuthor.BrightAuthorUtils.GetLocalizedString("SpecifyFirmwareDlgVersion") + " " + publishFirmware.ExistingVersion;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a file picker for one family. It returns the full path of a chosen file that
        /// ValidateUpgradeFile accepts for that family, or an empty string if the user cancels or
        /// the file is rejected. On success it also writes the shortened path into textBox,
        /// relabels rb with the version and checks it. The version goes back through
        /// upgradeVersion. Each Browse click handler calls it with its own family string and
        /// controls.
        /// </summary>
        string BrowseForFirmwareUpdate(string       family,
                                       string       filter,
                                       RadioButton  rb,
                                       TextBox      textBox,
                                       ref string   upgradeVersion)
        { 
            // Stays empty unless a file passes validation, so every failure path returns an empty
            // path.
            string           firmwareUpdateFilePath = String.Empty;
            // This is cleared first so that a cancelled or rejected pick hands back an empty
            // version. Callers assign the returned path and version directly, so cancelling the
            // dialog clears any previous file for that family.
            upgradeVersion = String.Empty;
            // A Windows Forms dialog is used from this WPF window. Its ShowDialog returns
            // DialogResult.OK only when the user confirms a file.
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

            // The filter string is made of label and pattern pairs separated by '|'. There is one
            // pair here, so only .bsfw files are listed by default.
            ofd.Filter = filter;
            // Starts in the folder stored for the Firmware category, which is updated below
            // whenever a file is picked. The next browse for any family therefore opens where the
            // last one ended.
            ofd.InitialDirectory = BrightAuthor.BrightAuthorUtils.RetrieveDirectory(BrightAuthor.BrightAuthorUtils.DirectoryCategories.Firmware);

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The folder is remembered as soon as a file is chosen, even if the file later
                // fails validation.
                BrightAuthor.BrightAuthorUtils.SetDirectory(BrightAuthor.BrightAuthorUtils.DirectoryCategories.Firmware, Path.GetDirectoryName(ofd.FileName));

                // ValidateUpgradeFile signals an invalid file for this family with an empty
                // string. Any other value is taken as the file's version.
                upgradeVersion = BrightAuthor.BrightAuthorUtils.ValidateUpgradeFile(family, ofd.FileName);

                if (upgradeVersion != String.Empty)
                {
                    firmwareUpdateFilePath = ofd.FileName;
                    // The box shows at most a 35-character form of the path. The full path is
                    // returned and kept on the PublishFirmware.
                    textBox.Text = BrightAuthor.BrightAuthorUtils.GetShortenedFileName(firmwareUpdateFilePath, 35);

                    // String.Format puts the version into the localized template's first
                    // placeholder. For example, a validated version "8.2.3" replaces {0} in that
                    // template.
                    String rbContent = String.Format(BrightAuthor.BrightAuthorUtils.GetLocalizedString("SelectSpecificFile"), upgradeVersion);
                    // The Specific button's label is replaced with the localized text carrying the
                    // validated version, and the button is selected.
                    rb.Content = rbContent;
                    // Checking this radio button unchecks the family's other buttons, so a later
                    // OK reads "specific" for this family.
                    rb.IsChecked = true;
                }
                else
                {
                    // On an invalid file the radio button, text box and previous label are left as
                    // they were, but the caller still receives an empty path and version.
                    MessageBox.Show(BrightAuthor.BrightAuthorUtils.GetLocalizedString("InvalidUpgrade"),
                                    BrightAuthor.BrightAuthorUtils.GetLocalizedString("UpgradeFile"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                }
            }

            // Empty unless validation passed. The caller stores this value as the family's
            // FirmwareUpdateSourceFilePath either way.
            return firmwareUpdateFilePath;
        }

        /// <summary>
        /// Each Browse handler follows this pattern. It passes its family name, the .bsfw filter,
        /// and its own Specific radio button and text box, then stores the returned path and
        /// version on its own PublishFirmware. The source string is not set here. OK derives it
        /// later from whichever radio button is checked, and the helper has checked Specific on
        /// success.
        /// </summary>
        private void btnBrowseForPaganiFirmwareUpdate_Click ( object sender, RoutedEventArgs e )
        {
            string           upgradeVersion = String.Empty;
            // The family string passed here tells ValidateUpgradeFile which hardware family the
            // file must be for. It must match the family of the PublishFirmware being assigned.
            _paganiPublishFirmware.FirmwareUpdateSourceFilePath =  BrowseForFirmwareUpdate("pagani", "Firmware Update Files (*.bsfw)|*.bsfw", rbPaganiFirmwareUpdateSpecific, txtBoxPaganiFirmwareUpdateFile, ref upgradeVersion);
            // Read after the call because BrowseForFirmwareUpdate fills upgradeVersion through the
            // ref argument during that call, clearing it first.
            _paganiPublishFirmware.FirmwareUpdateVersion    = upgradeVersion;
        }

        /// <summary>
        /// Pantera passes its own controls. Handing the helper another family's radio button or
        /// text box would relabel that other row while storing the path here.
        /// </summary>
        private void btnBrowseForPanteraFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _panteraPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("pantera", "Firmware Update Files (*.bsfw)|*.bsfw", rbPanteraFirmwareUpdateSpecific, txtBoxPanteraFirmwareUpdateFile, ref upgradeVersion);
            _panteraPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForImpalaFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _impalaPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("impala", "Firmware Update Files (*.bsfw)|*.bsfw", rbImpalaFirmwareUpdateSpecific, txtBoxImpalaFirmwareUpdateFile, ref upgradeVersion);
            _impalaPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForMalibuFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _malibuPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("malibu", "Firmware Update Files (*.bsfw)|*.bsfw", rbMalibuFirmwareUpdateSpecific, txtBoxMalibuFirmwareUpdateFile, ref upgradeVersion);
            _malibuPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForPantherFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _pantherPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("panther", "Firmware Update Files (*.bsfw)|*.bsfw", rbPantherFirmwareUpdateSpecific, txtBoxPantherFirmwareUpdateFile, ref upgradeVersion);
            _pantherPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }
        private void btnBrowseForCheetahFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _cheetahPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("cheetah", "Firmware Update Files (*.bsfw)|*.bsfw", rbCheetahFirmwareUpdateSpecific, txtBoxCheetahFirmwareUpdateFile, ref upgradeVersion);
            _cheetahPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForTigerFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _tigerPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("tiger", "Firmware Update Files (*.bsfw)|*.bsfw", rbTigerFirmwareUpdateSpecific, txtBoxTigerFirmwareUpdateFile, ref upgradeVersion);
            _tigerPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForBobcatFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _bobcatPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("bobcat", "Firmware Update Files (*.bsfw)|*.bsfw", rbBobcatFirmwareUpdateSpecific, txtBoxBobcatFirmwareUpdateFile, ref upgradeVersion);
            _bobcatPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForLynxFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _lynxPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("lynx", "Firmware Update Files (*.bsfw)|*.bsfw", rbLynxFirmwareUpdateSpecific, txtBoxLynxFirmwareUpdateFile, ref upgradeVersion);
            _lynxPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        /// <summary>
        /// Puma passes "puma", the same text UpdateFWUpdateSources gives CheckUpdateSource for this
        /// family. Here it only tells ValidateUpgradeFile which family's files to accept.
        /// </summary>
        private void btnBrowseForPumaFirmwareUpdate_Click ( object sender, RoutedEventArgs e )
        {
            string           upgradeVersion = String.Empty;
            _pumaPublishFirmware.FirmwareUpdateSourceFilePath =  BrowseForFirmwareUpdate("puma", "Firmware Update Files (*.bsfw)|*.bsfw", rbPumaFirmwareUpdateSpecific, txtBoxPumaFirmwareUpdateFile, ref upgradeVersion);
            _pumaPublishFirmware.FirmwareUpdateVersion    = upgradeVersion;
        }

        private void btnBrowseForCobraFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _cobraPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("cobra", "Firmware Update Files (*.bsfw)|*.bsfw", rbCobraFirmwareUpdateSpecific, txtBoxCobraFirmwareUpdateFile, ref upgradeVersion);
            _cobraPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        private void btnBrowseForRaptorFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            string upgradeVersion = String.Empty;
            _raptorPublishFirmware.FirmwareUpdateSourceFilePath = BrowseForFirmwareUpdate("raptor", "Firmware Update Files (*.bsfw)|*.bsfw", rbRaptorFirmwareUpdateSpecific, txtBoxRaptorFirmwareUpdateFile, ref upgradeVersion);
            _raptorPublishFirmware.FirmwareUpdateVersion = upgradeVersion;
        }

        /// <summary>
        /// Puts one family's stored state onto its row of controls. It first selects a radio button
        /// from the FirmwareUpdateSource string. It then relabels the production, beta and minimum
        /// buttons with the versions GetFWVersionInfo copied in, and disables any that are missing
        /// or below the minimum. DisplayAllFWUpdateInfo calls it once per family with that family's
        /// controls.
        /// </summary>
        private void DisplayFirmwareUpdateInfo (PublishFirmware publishFirmware,
                                                RadioButton     rbFirmwareUpdateProduction,
                                                RadioButton     rbFirmwareUpdateBeta,
                                                RadioButton     rbFirmwareUpdateCompatible,
                                                RadioButton     rbFirmwareUpdateSpecific,
                                                TextBox         txtBoxFirmwareUpdateFile,
                                                RadioButton     rbFirmwareUpdateNone,
                                                RadioButton     rbFirmwareUpdateExisting)
        {
            // Existing starts collapsed for every family. Only CheckExistingAgainstNetworkedFW can
            // make it visible again, and only when the group's version differs from all three
            // cloud versions.
            rbFirmwareUpdateExisting.Visibility = Visibility.Collapsed;

            // The string values must match those returned by GetFWUpdateSourceFromDlg. Any
            // unrecognised source, including "none", falls to the default and selects No firmware
            // update.
            switch (publishFirmware.FirmwareUpdateSource)
            {
                case "production":
                    rbFirmwareUpdateProduction.IsChecked = true;
                    break;

                case "beta":
                    rbFirmwareUpdateBeta.IsChecked = true;
                    break;

                case "compatible":
                    rbFirmwareUpdateCompatible.IsChecked = true;
                    break;

                case "specific":
                    rbFirmwareUpdateSpecific.IsChecked = true;
                    // The text box only displays the path. EmptySpecificFirmwareSelected later
                    // treats an empty box as no file chosen.
                    txtBoxFirmwareUpdateFile.Text = BrightAuthor.BrightAuthorUtils.GetShortenedFileName(publishFirmware.FirmwareUpdateSourceFilePath, 35);
                    break;

                case "existing":
                    // If ExistingVersion is null or empty, this case leaves every button in the
                    // family as it was.
                    CheckExistingAgainstNetworkedFW(publishFirmware, rbFirmwareUpdateProduction, rbFirmwareUpdateBeta, rbFirmwareUpdateCompatible,
                                                    rbFirmwareUpdateSpecific, txtBoxFirmwareUpdateFile, rbFirmwareUpdateNone, rbFirmwareUpdateExisting);
                    break;
 
                default:
                    // A null source also lands here, because a C# switch on a null string takes
                    // the default branch.
                    rbFirmwareUpdateNone.IsChecked = true;
                    break;
            }

            // Only an exactly empty version counts as unavailable. GetFamilyFWVersionInfo copies
            // the release's Version string as it is.
            if (publishFirmware.ProductionVersion == string.Empty)
            {
                rbFirmwareUpdateProduction.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("ProductionReleaseUnavailable");
                // Disabling does not clear IsChecked. If the switch above checked this button, it
                // stays checked, and OK still stores "production" for the family.
                rbFirmwareUpdateProduction.IsEnabled = false;
            }
            else
            {
                rbFirmwareUpdateProduction.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("ProductionReleaseVersion") + " " + publishFirmware.ProductionVersion;
                // A production release older than the minimum compatible release is shown but
                // disabled. For example, with production "8.0.1" and minimum "8.2.0" the
                // comparison is negative. The button may still have been checked by the switch
                // above.
                if (NetworkMgr.CompareFirmwareVersions(publishFirmware.ProductionVersion, publishFirmware.CompatibleVersion) < 0)
                {
                    rbFirmwareUpdateProduction.IsEnabled = false;
                }
            }

            if (publishFirmware.BetaVersion == string.Empty)
            {
                rbFirmwareUpdateBeta.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("BetaReleaseUnavailable");
                // As with production, a Beta button checked by the switch stays checked after it
                // is disabled.
                rbFirmwareUpdateBeta.IsEnabled = false;
            }
            else
            {
                rbFirmwareUpdateBeta.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("BetaReleaseVersion") + " " + publishFirmware.BetaVersion;
                // The same rule applies to beta. A beta below the minimum compatible version
                // cannot be picked.
                if (NetworkMgr.CompareFirmwareVersions(publishFirmware.BetaVersion, publishFirmware.CompatibleVersion) < 0)
                {
                    rbFirmwareUpdateBeta.IsEnabled = false;
                }
            }

            // The minimum release is never compared against anything and is disabled only when no
            // version is known.
            if (publishFirmware.CompatibleVersion == string.Empty)
            {
                rbFirmwareUpdateCompatible.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("MinimumReleaseUnavailable");
                rbFirmwareUpdateCompatible.IsEnabled = false;
            }
            else
            {
                rbFirmwareUpdateCompatible.Content = BrightAuthor.BrightAuthorUtils.GetLocalizedString("MinimumReleaseVersion") + " " + publishFirmware.CompatibleVersion;
            }
        }

        /// <summary>
        /// Turns one family's checked radio button back into the source string that
        /// DisplayFirmwareUpdateInfo's switch understands, so a value stored on OK selects the same
        /// button the next time the dialog opens. The None button is not passed in: "none" is what
        /// remains when none of the five others is checked. IsChecked is a bool?, and .Value throws
        /// InvalidOperationException when it is null, so no button here may be left indeterminate.
        /// </summary>
        private string GetFWUpdateSourceFromDlg(RadioButton     rbFirmwareUpdateProduction,
                                                RadioButton     rbFirmwareUpdateBeta,
                                                RadioButton     rbFirmwareUpdateCompatible,
                                                RadioButton     rbFirmwareUpdateSpecific,
                                                RadioButton     rbFirmwareUpdateExisting)
        {
            // Only one button in a GroupName can be checked, so the order of these tests only
            // decides which source wins if several were somehow checked. With none checked the
            // result is "none".
            if (rbFirmwareUpdateProduction.IsChecked.Value == true)
            {
                return "production";
            }
            else if (rbFirmwareUpdateBeta.IsChecked.Value == true)
            {
                return "beta";
            }
            else if (rbFirmwareUpdateCompatible.IsChecked.Value == true)
            {
                return "compatible";
            }
            else if (rbFirmwareUpdateSpecific.IsChecked.Value == true)
            {
                return "specific";
            }
            else if (rbFirmwareUpdateExisting.IsChecked.Value == true)
            {
                return "existing";
            }
            else
            {
                return "none";
            }
        }

        /// <summary>
        /// Returns true when the family's source is "specific" but its text box is empty, after
        /// warning the user and focusing that family's Browse button. okButton_Click then returns
        /// without closing. Any other source, or a non-empty box, returns false.
        /// </summary>
        private bool EmptySpecificFirmwareSelected(string   firmwareUpdateSource,
                                                   TextBox  txtBox,
                                                   Button   btn)
        {
            // The check uses the display text, not FirmwareUpdateSourceFilePath. Text set by
            // DisplayFirmwareUpdateInfo from a stored path counts as a chosen file.
            if ((firmwareUpdateSource == "specific") && (txtBox.Text == string.Empty))
            {
                // The message box is modal, so focus moves to the Browse button only after the
                // user dismisses the warning. The caption is a fixed literal, while the message
                // text is localized.
                MessageBox.Show(BrightAuthor.BrightAuthorUtils.GetLocalizedString("EmptySpecificFile"),
                                "BrightAuthor",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                // Focus goes to that family's Browse button so the user can pick the missing file
                // directly.
                btn.Focus();
                // okButton_Click stops at the first family that returns true, so at most one
                // warning appears per OK click.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Families are read and validated in a fixed order. The first family with Specific chosen
        /// but no file stops the OK and keeps the dialog open. Sources already written for earlier
        /// families in that pass stay written.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Cobra is checked first, then raptor, puma, pagani, pantera, impala, malibu, panther,
            // cheetah, tiger, bobcat and lynx. Each source is written before its check, so the
            // failing family's own source is already "specific" too. Example: if Puma has Specific
            // checked and an empty box, Cobra, Raptor and Puma get new sources. The nine later
            // families keep their old ones, and the window stays open.
            _cobraPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbCobraFirmwareUpdateProduction, rbCobraFirmwareUpdateBeta, rbCobraFirmwareUpdateCompatible, rbCobraFirmwareUpdateSpecific, rbCobraFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_cobraPublishFirmware.FirmwareUpdateSource, txtBoxCobraFirmwareUpdateFile, btnBrowseForCobraFirmwareUpdate))
            {
                return;
            }
            _raptorPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbRaptorFirmwareUpdateProduction, rbRaptorFirmwareUpdateBeta, rbRaptorFirmwareUpdateCompatible, rbRaptorFirmwareUpdateSpecific, rbRaptorFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_raptorPublishFirmware.FirmwareUpdateSource, txtBoxRaptorFirmwareUpdateFile, btnBrowseForRaptorFirmwareUpdate))
            {
                return;
            }
            _pumaPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbPumaFirmwareUpdateProduction, rbPumaFirmwareUpdateBeta, rbPumaFirmwareUpdateCompatible, rbPumaFirmwareUpdateSpecific, rbPumaFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_pumaPublishFirmware.FirmwareUpdateSource, txtBoxPumaFirmwareUpdateFile, btnBrowseForPumaFirmwareUpdate))
            {
                return;
            }
            _paganiPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbPaganiFirmwareUpdateProduction, rbPaganiFirmwareUpdateBeta, rbPaganiFirmwareUpdateCompatible, rbPaganiFirmwareUpdateSpecific, rbPaganiFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_paganiPublishFirmware.FirmwareUpdateSource, txtBoxPaganiFirmwareUpdateFile, btnBrowseForPaganiFirmwareUpdate))
            {
                return;
            }
            _panteraPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbPanteraFirmwareUpdateProduction, rbPanteraFirmwareUpdateBeta, rbPanteraFirmwareUpdateCompatible, rbPanteraFirmwareUpdateSpecific, rbPanteraFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_panteraPublishFirmware.FirmwareUpdateSource, txtBoxPanteraFirmwareUpdateFile, btnBrowseForPanteraFirmwareUpdate))
            {
                return;
            }
            _impalaPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbImpalaFirmwareUpdateProduction, rbImpalaFirmwareUpdateBeta, rbImpalaFirmwareUpdateCompatible, rbImpalaFirmwareUpdateSpecific, rbImpalaFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_impalaPublishFirmware.FirmwareUpdateSource, txtBoxImpalaFirmwareUpdateFile, btnBrowseForImpalaFirmwareUpdate))
            {
                return;
            }
            _malibuPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbMalibuFirmwareUpdateProduction, rbMalibuFirmwareUpdateBeta, rbMalibuFirmwareUpdateCompatible, rbMalibuFirmwareUpdateSpecific, rbMalibuFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_malibuPublishFirmware.FirmwareUpdateSource, txtBoxMalibuFirmwareUpdateFile, btnBrowseForMalibuFirmwareUpdate))
            {
                return;
            }
            _pantherPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbPantherFirmwareUpdateProduction, rbPantherFirmwareUpdateBeta, rbPantherFirmwareUpdateCompatible, rbPantherFirmwareUpdateSpecific, rbPantherFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_pantherPublishFirmware.FirmwareUpdateSource, txtBoxPantherFirmwareUpdateFile, btnBrowseForPantherFirmwareUpdate))
            {
                return;
            }
            _cheetahPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbCheetahFirmwareUpdateProduction, rbCheetahFirmwareUpdateBeta, rbCheetahFirmwareUpdateCompatible, rbCheetahFirmwareUpdateSpecific, rbCheetahFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_cheetahPublishFirmware.FirmwareUpdateSource, txtBoxCheetahFirmwareUpdateFile, btnBrowseForCheetahFirmwareUpdate))
            {
                return;
            }
            _tigerPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbTigerFirmwareUpdateProduction, rbTigerFirmwareUpdateBeta, rbTigerFirmwareUpdateCompatible, rbTigerFirmwareUpdateSpecific, rbTigerFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_tigerPublishFirmware.FirmwareUpdateSource, txtBoxTigerFirmwareUpdateFile, btnBrowseForTigerFirmwareUpdate))
            {
                return;
            }
            _bobcatPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbBobcatFirmwareUpdateProduction, rbBobcatFirmwareUpdateBeta, rbBobcatFirmwareUpdateCompatible, rbBobcatFirmwareUpdateSpecific, rbBobcatFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_bobcatPublishFirmware.FirmwareUpdateSource, txtBoxBobcatFirmwareUpdateFile, btnBrowseForBobcatFirmwareUpdate))
            {
                return;
            }
            // Lynx is the last family, so the steps below run only when all twelve have passed.
            _lynxPublishFirmware.FirmwareUpdateSource = GetFWUpdateSourceFromDlg(rbLynxFirmwareUpdateProduction, rbLynxFirmwareUpdateBeta, rbLynxFirmwareUpdateCompatible, rbLynxFirmwareUpdateSpecific, rbLynxFirmwareUpdateExisting);
            if (EmptySpecificFirmwareSelected(_lynxPublishFirmware.FirmwareUpdateSource, txtBoxLynxFirmwareUpdateFile, btnBrowseForLynxFirmwareUpdate))
            {
                return;
            }

            // The static flag is cleared only on a confirmed OK. Until then, each new dialog keeps
            // re-applying the group's existing firmware and the all-None defaults.
            FWUpdateNeverOpened = false;
            // Setting DialogResult on a WPF window opened with ShowDialog closes it and makes
            // ShowDialog return true. The caller then reads the twelve PublishFirmware properties
            // and FirmwareUpdateType. Setting it on a window not shown as a dialog throws
            // InvalidOperationException.
            this.DialogResult = true;
        }

        /// <summary>
        /// Copies version, URL, SHA1 and length for all three cloud releases, overwriting whatever
        /// the PublishFirmware held. It relies on all three release objects being present.
        /// </summary>
        private void GetFamilyFWVersionInfo(FamilyCloudFirmwareRelease fcfr, PublishFirmware publishFirmware)
        {
            // An empty Version here is what later makes DisplayFirmwareUpdateInfo label that
            // release as unavailable and disable its button.
            publishFirmware.ProductionVersion       = fcfr.ProductionRelease.Version;
            publishFirmware.BetaVersion             = fcfr.BetaRelease.Version;
            publishFirmware.CompatibleVersion       = fcfr.CompatibleRelease.Version;
            publishFirmware.ProductionReleaseURL    = fcfr.ProductionRelease.URL;
            publishFirmware.BetaReleaseURL          = fcfr.BetaRelease.URL;
            publishFirmware.CompatibleReleaseURL    = fcfr.CompatibleRelease.URL;
            // Nothing in this class reads the URL, SHA1 or length. They are carried on the
            // PublishFirmware for whoever reads the dialog's result.
            publishFirmware.ProductionReleaseSHA1   = fcfr.ProductionRelease.SHA1;
            publishFirmware.BetaReleaseSHA1         = fcfr.BetaRelease.SHA1;
            publishFirmware.CompatibleReleaseSHA1   = fcfr.CompatibleRelease.SHA1;
            publishFirmware.ProductionReleaseFileLength = fcfr.ProductionRelease.Length;
            publishFirmware.BetaReleaseFileLength = fcfr.BetaRelease.Length;
            publishFirmware.CompatibleReleaseFileLength = fcfr.CompatibleRelease.Length;
        }

        /// <summary>
        /// Fills the release fields of all twelve cloned PublishFirmware objects from the matching
        /// per-family entries of FirmwarePublisherInfo, reached through the using static directive
        /// for FirmwarePublisher. Each call writes only its own object, so the order is free. Every
        /// family's entry must hold all three releases, because GetFamilyFWVersionInfo reads them
        /// without checks.
        /// </summary>
        private void GetFWVersionInfo()
        {
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.CobraCloudFirmwareRelease,   _cobraPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.RaptorCloudFirmwareRelease,  _raptorPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.PumaCloudFirmwareRelease,    _pumaPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.PaganiCloudFirmwareRelease,  _paganiPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.PanteraCloudFirmwareRelease, _panteraPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.ImpalaCloudFirmwareRelease,  _impalaPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.MalibuCloudFirmwareRelease,  _malibuPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.PantherCloudFirmwareRelease, _pantherPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.CheetahCloudFirmwareRelease, _cheetahPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.TigerCloudFirmwareRelease,   _tigerPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.BobcatCloudFirmwareRelease,  _bobcatPublishFirmware);
            GetFamilyFWVersionInfo(FirmwarePublisherInfo.LynxCloudFirmwareRelease,    _lynxPublishFirmware);
        }

        /// <summary>
        /// Passes each family's current source through CheckUpdateSource and stores the result. The
        /// family strings must be spelled exactly as CheckUpdateSource compares them. A misspelt
        /// name matches no branch and just gets the incoming source back.
        /// </summary>
        private void UpdateFWUpdateSources()
        {
            _cobraPublishFirmware.FirmwareUpdateSource   = CheckUpdateSource(_cobraPublishFirmware.FirmwareUpdateSource, "cobra");
            _raptorPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_raptorPublishFirmware.FirmwareUpdateSource, "raptor");
            _pumaPublishFirmware.FirmwareUpdateSource   = CheckUpdateSource(_pumaPublishFirmware.FirmwareUpdateSource, "puma");
            _paganiPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_paganiPublishFirmware.FirmwareUpdateSource, "pagani");
            _panteraPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_panteraPublishFirmware.FirmwareUpdateSource, "pantera");
            _impalaPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_impalaPublishFirmware.FirmwareUpdateSource, "impala");
            _malibuPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_malibuPublishFirmware.FirmwareUpdateSource, "malibu");
            _pantherPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_pantherPublishFirmware.FirmwareUpdateSource, "panther");
            _cheetahPublishFirmware.FirmwareUpdateSource = CheckUpdateSource(_cheetahPublishFirmware.FirmwareUpdateSource, "cheetah");
            _tigerPublishFirmware.FirmwareUpdateSource  = CheckUpdateSource(_tigerPublishFirmware.FirmwareUpdateSource, "tiger");
            _bobcatPublishFirmware.FirmwareUpdateSource  = CheckUpdateSource(_bobcatPublishFirmware.FirmwareUpdateSource, "bobcat");
            _lynxPublishFirmware.FirmwareUpdateSource    = CheckUpdateSource(_lynxPublishFirmware.FirmwareUpdateSource, "lynx");
        }

        /// <summary>
        /// When Existing is not supported, all twelve families hide that option, whatever
        /// CheckExistingAgainstNetworkedFW decided.
        /// </summary>
        private void CollapseExistingRbs(bool supportExisting)
        {
            // With supportExisting true this method does nothing, and each Existing button keeps
            // the visibility CheckExistingAgainstNetworkedFW gave it.
            if (supportExisting == false)
            {
                rbCobraFirmwareUpdateExisting.Visibility   = Visibility.Collapsed;
                rbRaptorFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbPumaFirmwareUpdateExisting.Visibility   = Visibility.Collapsed;
                rbPaganiFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbPanteraFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbImpalaFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbMalibuFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbPantherFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbCheetahFirmwareUpdateExisting.Visibility = Visibility.Collapsed;
                rbTigerFirmwareUpdateExisting.Visibility   = Visibility.Collapsed;
                rbBobcatFirmwareUpdateExisting.Visibility   = Visibility.Collapsed;
                rbLynxFirmwareUpdateExisting.Visibility     = Visibility.Collapsed;
            
                // On a first open without Existing support, every family is forced to None,
                // overriding the selection made from each PublishFirmware's source.
                if (FWUpdateNeverOpened)
                {
                    // Checking a None button unchecks the other buttons of its radio group. Any
                    // Production, Beta, Compatible, Specific or Existing choice made during
                    // display is therefore dropped for that family.
                    rbCobraFirmwareUpdateNone.IsChecked = true;
                    rbRaptorFirmwareUpdateNone.IsChecked = true;
                    rbPumaFirmwareUpdateNone.IsChecked = true;
                    rbPaganiFirmwareUpdateNone.IsChecked = true;
                    rbPanteraFirmwareUpdateNone.IsChecked = true;
                    rbImpalaFirmwareUpdateNone.IsChecked = true;
                    rbMalibuFirmwareUpdateNone.IsChecked = true;
                    rbPantherFirmwareUpdateNone.IsChecked = true;
                    rbCheetahFirmwareUpdateNone.IsChecked = true;
                    rbTigerFirmwareUpdateNone.IsChecked = true;
                    rbBobcatFirmwareUpdateNone.IsChecked = true;
                    rbLynxFirmwareUpdateNone.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Applies DisplayFirmwareUpdateInfo to all twelve families, each with its own radio
        /// buttons and text box, then lets CollapseExistingRbs override the result. It is called
        /// from the constructor after the sources have been adjusted.
        /// </summary>
        private void DisplayAllFWUpdateInfo(bool supportExisting)
        {
            // The seven controls passed must all belong to the same family as the PublishFirmware.
            // A control from another row would show or select this family's state there.
            DisplayFirmwareUpdateInfo(_cobraPublishFirmware,
                                      rbCobraFirmwareUpdateProduction,
                                      rbCobraFirmwareUpdateBeta,
                                      rbCobraFirmwareUpdateCompatible,
                                      rbCobraFirmwareUpdateSpecific,
                                      txtBoxCobraFirmwareUpdateFile,
                                      rbCobraFirmwareUpdateNone,
                                      rbCobraFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_raptorPublishFirmware,
                                      rbRaptorFirmwareUpdateProduction,
                                      rbRaptorFirmwareUpdateBeta,
                                      rbRaptorFirmwareUpdateCompatible,
                                      rbRaptorFirmwareUpdateSpecific,
                                      txtBoxRaptorFirmwareUpdateFile,
                                      rbRaptorFirmwareUpdateNone,
                                      rbRaptorFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_pumaPublishFirmware,
                                      rbPumaFirmwareUpdateProduction,
                                      rbPumaFirmwareUpdateBeta,
                                      rbPumaFirmwareUpdateCompatible,
                                      rbPumaFirmwareUpdateSpecific,
                                      txtBoxPumaFirmwareUpdateFile,
                                      rbPumaFirmwareUpdateNone,
                                      rbPumaFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_paganiPublishFirmware,
                                      rbPaganiFirmwareUpdateProduction,
                                      rbPaganiFirmwareUpdateBeta,
                                      rbPaganiFirmwareUpdateCompatible,
                                      rbPaganiFirmwareUpdateSpecific,
                                      txtBoxPaganiFirmwareUpdateFile,
                                      rbPaganiFirmwareUpdateNone,
                                      rbPaganiFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_panteraPublishFirmware,
                                      rbPanteraFirmwareUpdateProduction,
                                      rbPanteraFirmwareUpdateBeta,
                                      rbPanteraFirmwareUpdateCompatible,
                                      rbPanteraFirmwareUpdateSpecific,
                                      txtBoxPanteraFirmwareUpdateFile,
                                      rbPanteraFirmwareUpdateNone,
                                      rbPanteraFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_impalaPublishFirmware,
                                      rbImpalaFirmwareUpdateProduction,
                                      rbImpalaFirmwareUpdateBeta,
                                      rbImpalaFirmwareUpdateCompatible,
                                      rbImpalaFirmwareUpdateSpecific,
                                      txtBoxImpalaFirmwareUpdateFile,
                                      rbImpalaFirmwareUpdateNone,
                                      rbImpalaFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_malibuPublishFirmware,
                                      rbMalibuFirmwareUpdateProduction,
                                      rbMalibuFirmwareUpdateBeta,
                                      rbMalibuFirmwareUpdateCompatible,
                                      rbMalibuFirmwareUpdateSpecific,
                                      txtBoxMalibuFirmwareUpdateFile,
                                      rbMalibuFirmwareUpdateNone,
                                      rbMalibuFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_pantherPublishFirmware,
                                      rbPantherFirmwareUpdateProduction,
                                      rbPantherFirmwareUpdateBeta,
                                      rbPantherFirmwareUpdateCompatible,
                                      rbPantherFirmwareUpdateSpecific,
                                      txtBoxPantherFirmwareUpdateFile,
                                      rbPantherFirmwareUpdateNone,
                                      rbPantherFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_cheetahPublishFirmware,
                                      rbCheetahFirmwareUpdateProduction,
                                      rbCheetahFirmwareUpdateBeta,
                                      rbCheetahFirmwareUpdateCompatible,
                                      rbCheetahFirmwareUpdateSpecific,
                                      txtBoxCheetahFirmwareUpdateFile,
                                      rbCheetahFirmwareUpdateNone,
                                      rbCheetahFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_tigerPublishFirmware,
                                      rbTigerFirmwareUpdateProduction,
                                      rbTigerFirmwareUpdateBeta,
                                      rbTigerFirmwareUpdateCompatible,
                                      rbTigerFirmwareUpdateSpecific,
                                      txtBoxTigerFirmwareUpdateFile,
                                      rbTigerFirmwareUpdateNone,
                                      rbTigerFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_bobcatPublishFirmware,
                                      rbBobcatFirmwareUpdateProduction,
                                      rbBobcatFirmwareUpdateBeta,
                                      rbBobcatFirmwareUpdateCompatible,
                                      rbBobcatFirmwareUpdateSpecific,
                                      txtBoxBobcatFirmwareUpdateFile,
                                      rbBobcatFirmwareUpdateNone,
                                      rbBobcatFirmwareUpdateExisting);
            DisplayFirmwareUpdateInfo(_lynxPublishFirmware,
                                      rbLynxFirmwareUpdateProduction,
                                      rbLynxFirmwareUpdateBeta,
                                      rbLynxFirmwareUpdateCompatible,
                                      rbLynxFirmwareUpdateSpecific,
                                      txtBoxLynxFirmwareUpdateFile,
                                      rbLynxFirmwareUpdateNone,
                                      rbLynxFirmwareUpdateExisting);
            // CollapseExistingRbs runs after every family is displayed so its Collapsed and None
            // settings win over what DisplayFirmwareUpdateInfo just set.
            CollapseExistingRbs(supportExisting);
        }

        /// <summary>
        /// Decides whether a family's source becomes "existing" on a first open. It returns
        /// "existing" when FWUpdateNeverOpened is true and the relevant group has something
        /// assigned for that family, and currentSetting otherwise. Example: with
        /// FWUpdateNeverOpened true, a network group whose PumaFirmwareUpdateContentID is 12, and
        /// currentSetting "none", family "puma" returns "existing". The same call with that ID at
        /// -1 returns "none".
        /// </summary>
        private string CheckUpdateSource(string currentSetting, string family)
        {
            // A network group takes priority over a BrightWall group. The BrightWall branch is
            // only tried when _currentGroup is null. A content ID or firmware ID of -1 means
            // nothing is assigned for that family, so the incoming setting is kept.
            if (FWUpdateNeverOpened && ( _currentGroup != null))
            {
                // Each family reads its own content ID property on the network group, so an
                // assignment for one family never marks another as existing.
                if (family == "cobra" && _currentGroup.CobraFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "raptor" && _currentGroup.RaptorFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "pagani" && _currentGroup.PaganiFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "pantera" && _currentGroup.PanteraFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "impala" && _currentGroup.ImpalaFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "malibu" && _currentGroup.MalibuFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "panther" && _currentGroup.PantherFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "cheetah" && _currentGroup.CheetahFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "tiger" && _currentGroup.TigerFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "bobcat" && _currentGroup.BobcatFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "lynx" && _currentGroup.LynxFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
                else if (family == "puma" && _currentGroup.PumaFirmwareUpdateContentID != -1)
                {
                    return "existing";
                }
            }
            else if (FWUpdateNeverOpened && (_currentBrightWallGroup != null))
            {
                // BrightWall groups hold one firmware ID per model class, not per family. Pagani,
                // pantera, impala and panther all read HDX20FirmwareId, so one assignment marks
                // all four as "existing".
                if (family == "pagani" && _currentBrightWallGroup.HDX20FirmwareId != -1)
                {
                    // Cobra, raptor and malibu have no test in this branch, so with a
                    // BrightWallGroup they keep currentSetting. Example: HDX20FirmwareId 7 makes
                    // pagani, pantera, impala and panther all return "existing". Cheetah, tiger,
                    // bobcat, lynx and puma each read their own ID.
                    return "existing";
                }
                else if (family == "pantera" && _currentBrightWallGroup.HDX20FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "impala" && _currentBrightWallGroup.HDX20FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "panther" && _currentBrightWallGroup.HDX20FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "cheetah" && _currentBrightWallGroup.XDX30FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "tiger" && _currentBrightWallGroup._4KX42FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "bobcat" && _currentBrightWallGroup.HDX22FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "lynx" && _currentBrightWallGroup.XDX32FirmwareId != -1)
                {
                    return "existing";
                }
                else if (family == "puma" && _currentBrightWallGroup.HD920_970FirmwareId != -1)
                {
                    return "existing";
                }
            }
            // This is reached when the dialog has been confirmed before, when no group is given,
            // or when the family has nothing assigned. In each case the caller's source is
            // returned unchanged.
            return currentSetting;
        }
    }
}
