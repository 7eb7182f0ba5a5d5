/*
 * Runs a modal WPF dialog that edits one media state: its name, notes, entry and exit command
 * lists, and the settings for whichever kind of playlist item the state wraps. The constructor
 * copies the state's values into the controls. It then picks which control groups to show by
 * testing the item's runtime type and passing thirteen visibility flags to SetVisibility. The
 * public properties read and write those controls directly, so they return what the user entered.
 * OK only sets DialogResult after every validation step passes. Image-buffer pool changes are only
 * previewed while the dialog is open; FinalizeImageBufferUsage applies them to the pool.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;

using Path = System.IO.Path;

namespace BrightAuthor
{
    public partial class MediaStatePropertiesDlg
    {
        /// <summary>
        /// When true, choosing an HTML site copies its name into the state-name box; the first key
        /// pressed in that box clears it.
        /// </summary>
        public bool AutoUpdateHTML5StateName { get; set; }

        /// <summary>
        /// The media state being edited; ErrorsFound uses its item type to decide whether to
        /// validate the RF input control.
        /// </summary>
        MediaState _mediaState;

        /// <summary>
        /// Starts as the state's own item, but btnUpdateFile_Click can replace it with the newly
        /// chosen file's item; the image-buffer methods always read this field.
        /// </summary>
        private MediaPlaylistItem _mediaPlaylistItem;
        /// <summary>
        /// Holds only MediaPlaylistItem entries filtered from the list passed in, and serves as the
        /// media-file combo's item source.
        /// </summary>
        private ObservableCollection<PlaylistItem> _mediaPlaylistItems = new ObservableCollection<PlaylistItem>();
        /// <summary>
        /// Every media state on offer, assigned to each transition-target combo when that combo
        /// loads.
        /// </summary>
        private ObservableCollection<MediaState> _allMediaStates;
        private ObservableCollection<RFInputChannel> _rfInputChannels = new ObservableCollection<RFInputChannel>();
        /// <summary>
        /// Only MRSS-type feeds from the current sign are added, and only when the item is an MRSS
        /// data-feed item.
        /// </summary>
        private ObservableCollection<LiveDataFeed> _liveDataFeeds = new ObservableCollection<LiveDataFeed>();
        private ObservableCollection<HTMLSite> _htmlSites = new ObservableCollection<HTMLSite>();
        /// <summary>
        /// Font file paths shown in the font list; the add and delete handlers edit this collection
        /// in place.
        /// </summary>
        private ObservableCollection<string> _customFonts = new ObservableCollection<string>();
        /// <summary>
        /// Restores the dialog's saved position and size, and later re-applies the layout when the
        /// window loads or the tab changes.
        /// </summary>
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        /// <summary>
        /// Size of the image considered for the buffer pool, in bytes, since DisplayImageBufferInfo
        /// divides it by 1024 to show KB.
        /// </summary>
        private int _imageFileSize = 0;
        /// <summary>
        /// Starts at 0, so choosing tab 0 first counts as no change and skips the command
        /// validation in tc_SelectionChanged.
        /// </summary>
        private int _lastSelectedTabIndex;
        /// <summary>
        /// Backing store for TransitionDuration; its setter only stores the value and raises no
        /// change notification.
        /// </summary>
        private string _transitionDuration;

        public MediaStatePropertiesDlg(
            ObservableCollection<MediaState> allMediaStates,
            MediaState mediaState,
            ObservableCollection<PlaylistItem> mediaPlaylistItems)
        {
            // Fields are set before InitializeComponent because the MediaStateFileName setter and
            // later steps read _mediaPlaylistItem.
            _allMediaStates = allMediaStates;
            _mediaState = mediaState;
            _mediaPlaylistItem = mediaState.MediaPlaylistItem;

            // Must run before any named control is touched; every line below depends on the
            // controls it creates.
            InitializeComponent();

            // Reads the rectangle that Window_Closing saves, so the dialog reopens where it was
            // last closed.
            _dialogTargetLocation.Initialize(BrightAuthor.Properties.Settings.Default.MediaPropertiesDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            // Must come before MediaStateFileName, because that setter searches the combo items
            // that this assignment fills.
            MediaPlaylistItems = mediaPlaylistItems;
            MediaStateName = _mediaState.Name;
            MediaStateFileName = _mediaState.FileName;

            // For an audio-in item the combo and file box show its image file, so the file name
            // set just above is replaced by the image name.
            if (_mediaPlaylistItem is AudioInPlaylistItem)
            {
                AudioInPlaylistItem audioInPlaylistItem = _mediaPlaylistItem as AudioInPlaylistItem;
                MediaStateFileName = audioInPlaylistItem.ImageFileName;
            }

            FenmeTecEntryCmds = mediaState.FenmeTecEntryCmds;
            FenmeTecExitCmds = mediaState.FenmeTecExitCmds;

            // Set after the file-name setter, so the state's own thumbnail overrides any thumbnail
            // that setter chose from the combo.
            imgMedia.Source = _mediaPlaylistItem.Thumbnail;

            // These two boxes are validated by TextBoxEntryValid through their Text bindings, so
            // their bindings must resolve against this dialog.
            txtBoxTransitionDuration.DataContext = this;
            txtBoxNumberOfRetries.DataContext = this;

            // This chain and the one starting at the SignChannel test are separate if statements,
            // so a type that matches a branch in each gets both calls, and the later SetVisibility
            // call decides the result.
            if (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is AudioInPlaylistItem)
            {
                // Audio-in items only show the file picker and image-buffer controls when the
                // current zone's type is "VideoOrImages"; otherwise every group stays collapsed.
                Visibility mediaFilesVisibility = Visibility.Collapsed;
                Visibility useImageBufferVisibility = Visibility.Collapsed;

                ContentEditor contentEditor = Window1.GetInstance().GetContentEditor();

                if (contentEditor.CurrentZone.ZoneType == "VideoOrImages")
                {
                    mediaFilesVisibility = Visibility.Visible;
                    useImageBufferVisibility = Visibility.Visible;
                }

                SetVisibility(mediaFilesVisibility,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    useImageBufferVisibility,
                    Visibility.Collapsed);

                AudioInPlaylistItem audioInPlaylistItem = mediaState.MediaPlaylistItem as AudioInPlaylistItem;

                // An empty image path leaves _imageFileSize at 0, and SetImageBufferControls then
                // finds no file to look up in the pool.
                if (audioInPlaylistItem.ImageFilePath != string.Empty)
                {
                    _imageFileSize = BrightAuthorUtils.GetImageFileSize(audioInPlaylistItem.ImageFilePath);
                }

                // Needs _imageFileSize to be set first, since it compares that size with the free
                // buffer space.
                SetImageBufferControls();
            }

            // Sign-channel and super-state items hide every optional group, leaving only the
            // common controls such as name and notes.
            if (mediaState.MediaPlaylistItem is SignChannelPlaylistItem ||
                mediaState.MediaPlaylistItem is SuperStatePlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is MRSSDataFeedPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible);

                // Filters the sign's feeds by usage, so only MRSS and MRSS-with-4K feeds can be
                // chosen here.
                foreach (KeyValuePair<string, LiveDataFeed> kvPair in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
                {
                    LiveDataFeed ldf = kvPair.Value;

                    if (ldf.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS || ldf.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K)
                    {
                        _liveDataFeeds.Add(ldf);
                    }
                }
                cbLiveDataFeeds.ItemsSource = _liveDataFeeds;
            }
            else if (mediaState.MediaPlaylistItem is AudioPlaylistItem)
            {
                SetVisibility(Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is VideoPlaylistItem)
            {
                // Video items show the file picker plus the loop, hold-last-frame and display-mode
                // controls.
                SetVisibility(Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is ImagePlaylistItem)
            {
                // Images show the file picker, the transition controls and the image-buffer panel,
                // and the file size is read at once so the buffer figures can be shown.
                SetVisibility(Visibility.Visible,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed);

                string filePath = (_mediaPlaylistItem as ImagePlaylistItem).FilePath;
                _imageFileSize = BrightAuthorUtils.GetImageFileSize(filePath);

                SetImageBufferControls();
            }

            else if (mediaState.MediaPlaylistItem is StreamPlaylistItem)
            {
                // Among stream items, only MJPEG streams show the rotation controls; every stream
                // shows the URL box, which ErrorsFound then requires to be filled.
                Visibility vsbleRotation = _mediaState.MediaPlaylistItem is MjpegPlaylistItem ? Visibility.Visible : Visibility.Collapsed;     
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    vsbleRotation,            
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is HTML5PlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);

                // Lists every site of the current sign, in the order the dictionary enumerates
                // them.
                foreach (KeyValuePair<string, HTMLSite> kvPair in Sign.CurrentSign.HTMLSiteSet.HTMLSites)
                {
                    HTMLSite htmlSite = kvPair.Value;
                    _htmlSites.Add(htmlSite);
                }
                cbHtmlSiteNames.ItemsSource = _htmlSites;
                // The font list is bound here to the live collection, so CustomFonts assignments
                // and the add and delete buttons show up immediately.
                lvFonts.ItemsSource = _customFonts;
            }
            else if (mediaState.MediaPlaylistItem is RFScanPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is EventHandlerPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }
            else if (mediaState.MediaPlaylistItem is RFInputPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed);

                // The embedded RF input control hides its volume and time parts in this dialog
                // before loading the channel scan file.
                rfInputItem.ShowVolume(false);
                rfInputItem.ShowTime(false);

                rfInputItem.LoadRFChannelScanFile();
            }
            else if (mediaState.MediaPlaylistItem is XModemPlaylistItem)
            {
                SetVisibility(Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Collapsed,
                    Visibility.Visible,
                    Visibility.Collapsed,
                    Visibility.Collapsed);
            }

            // Focus goes to the name box last, after all visibility changes, so it is the field
            // active when the dialog opens.
            Notes = mediaState.Notes;

            txtBoxStateName.Focus();
        }

        /// <summary>
        /// Each argument drives one group of controls; callers pass all thirteen on every call, so
        /// a group not named Visible is hidden again, except overscan.
        /// </summary>
        private void SetVisibility(Visibility mediaFilesVisibility,
            Visibility imageItemVisibility,
            Visibility videoItemVisibility,
            Visibility urlVisibility,
            Visibility rotationVisibility,
            Visibility channelsVisibility,
            Visibility html5Visibility,
            Visibility eventHandlerVisibility,
            Visibility tunerScanVisibility,
            Visibility overscanVisibility,
            Visibility xModemVisibility,
            Visibility useImageBufferVisibility,
            Visibility mrssVisibility)
        {
            // The current-file name, the update button and the media-file combo form one group, so
            // they always show or hide together.
            txtBlockCurrentFileName.Visibility = mediaFilesVisibility;
            txtBoxCurrentFileName.Visibility = mediaFilesVisibility;

            btnUpdateFile.Visibility = mediaFilesVisibility;

            txtBlockMediaFiles.Visibility = mediaFilesVisibility;
            cbMediaFiles.Visibility = mediaFilesVisibility;

            txtBlockTransition.Visibility = imageItemVisibility;
            cbSlideTransition.Visibility = imageItemVisibility;
            txtBlockTransitionDuration.Visibility = imageItemVisibility;
            txtBoxTransitionDuration.Visibility = imageItemVisibility;

            txtBlockAutomaticallyLoop.Visibility = videoItemVisibility;
            rbAutomaticallyLoop.Visibility = videoItemVisibility;
            txtBlockHoldLastFrame.Visibility = videoItemVisibility;
            rbHoldLastFrame.Visibility = videoItemVisibility;
            spVideoDisplayMode.Visibility = videoItemVisibility;

            spVideoDisplayMode.Visibility = videoItemVisibility;

            tbStreamUrl.Visibility = urlVisibility;
            txtBoxStreamUrl.Visibility = urlVisibility;

            tbRotation.Visibility = rotationVisibility;
            cbRotation.Visibility = rotationVisibility;

            rfInputItem.Visibility = channelsVisibility;

            //////////////////////////////////////////////////////////////////////////////////
            // HTML ITEM
            //////////////////////////////////////////////////////////////////////////////////

            tbHtml5SiteName.Visibility = html5Visibility;
            cbHtmlSiteNames.Visibility = html5Visibility;
            tbHtml5EnableExternalData.Visibility = html5Visibility;
            cbHtml5EnableExternalData.Visibility = html5Visibility;
            tbHtml5EnableCamera.Visibility = html5Visibility;
            cbHtml5EnableCamera.Visibility = html5Visibility;
            tbHtml5EnableMouseEvents.Visibility = html5Visibility;
            cbHtml5EnableMouseEvents.Visibility = html5Visibility;
            tbHtml5DisplayCursor.Visibility = html5Visibility;
            cbHtml5DisplayCursor.Visibility = html5Visibility;
            spHtml5Fonts.Visibility = html5Visibility;

            tbHtml5HWZOn.Visibility = html5Visibility;
            cbHtml5HWZOn.Visibility = html5Visibility;
            tbHtml5EnableScrollBars.Visibility = html5Visibility;
            cbHtml5EnableScrollBars.Visibility = html5Visibility;

            tbUseUserStylesheet.Visibility = html5Visibility;
            cbUseUserStylesheet.Visibility = html5Visibility;
            txtBlockUserStylesheet.Visibility = html5Visibility;
            spUserStylesheet.Visibility = html5Visibility;

            //////////////////////////////////////////////////////////////////////////////////
            // event handler item
            //////////////////////////////////////////////////////////////////////////////////

            tbStopPlayback.Visibility = eventHandlerVisibility;
            cbStopPlayback.Visibility = eventHandlerVisibility;

            //////////////////////////////////////////////////////////////////////////////////
            // tuner scan item
            //////////////////////////////////////////////////////////////////////////////////

            rfScan.Visibility = tunerScanVisibility;

            //////////////////////////////////////////////////////////////////////////////////
            // overscan
            //////////////////////////////////////////////////////////////////////////////////
            if (overscanVisibility == Visibility.Visible)
            {
                // Overscan controls only become visible when the current model supports HDMI
                // input; this method never hides them, so a non-Visible flag leaves them as they
                // were.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.HDMIIn))
                {
                    tbOverscan.Visibility = overscanVisibility;
                    cbOverscan.Visibility = overscanVisibility;
                }
            }

            //////////////////////////////////////////////////////////////////////////////////
            // XModem
            //////////////////////////////////////////////////////////////////////////////////

            tbXModemFile.Visibility = xModemVisibility;
            // XModem needs the file, serial port and retry-count controls together; the retry
            // box's visibility also decides whether OK validates it.
            grXModem.Visibility = xModemVisibility;
            tbXModemSerialPort.Visibility = xModemVisibility;
            cbXModemPort.Visibility = xModemVisibility;
            tbXModemNumberOfRetries.Visibility = xModemVisibility;
            txtBoxNumberOfRetries.Visibility = xModemVisibility;

            //////////////////////////////////////////////////////////////////////////////////
            // USE IMAGE BUFFER
            //////////////////////////////////////////////////////////////////////////////////

            spUseImageBuffer.Visibility = useImageBufferVisibility;

            // MRSS data-feed items show only the feed selector from this group.
            tbDataFeed.Visibility = mrssVisibility;
            cbLiveDataFeeds.Visibility = mrssVisibility;
        }

        /// <summary>
        /// Checks run in order and the first failure returns with the dialog still open; setting
        /// DialogResult to true closes the modal dialog.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // IsVisible is false for collapsed boxes, so hidden fields that don't apply to this
            // item type are never validated.
            if (txtBoxTransitionDuration.IsVisible)
            {
                if (!TextBoxEntryValid(txtBoxTransitionDuration))
                {
                    return;
                }
            }

            if (txtBoxNumberOfRetries.IsVisible)
            {
                if (!TextBoxEntryValid(txtBoxNumberOfRetries))
                {
                    return;
                }
            }

            // The command editors run their own checks and report their own errors; a false result
            // just keeps the dialog open.
            if (!fenmeTecEntryCommands.Validate())
            {
                return;
            }
            if (!fenmeTecExitCommands.Validate())
            {
                return;
            }

            if (ErrorsFound())
            {
                return;
            }

            DialogResult = true;
        }

        //////////////////////////////////////////////////////
        // MEDIA NAME
        //////////////////////////////////////////////////////

        public string MediaStateName
        {
            // Trimmed on read, so a name of only spaces counts as empty in ErrorsFound.
            get { return txtBoxStateName.Text.Trim(); }
            set { txtBoxStateName.Text = value; }
        }

        //////////////////////////////////////////////////////
        // NOTES
        //////////////////////////////////////////////////////

        public string Notes
        {
            get { return txtBoxNotes.Text; }
            set { txtBoxNotes.Text = value; }
        }

        //////////////////////////////////////////////////////
        // MEDIA FILES
        //////////////////////////////////////////////////////

        public ObservableCollection<PlaylistItem> MediaPlaylistItems
        {
            // Write-only: it rebuilds the filtered list each time, dropping every entry that is
            // not a MediaPlaylistItem before it reaches the combo.
            set
            {
                // only include media files in this list
                _mediaPlaylistItems.Clear();

                foreach(PlaylistItem playlistItem in value)
                {
                    if (playlistItem is MediaPlaylistItem)
                    {
                        _mediaPlaylistItems.Add(playlistItem);
                    }
                }
                cbMediaFiles.ItemsSource = _mediaPlaylistItems;
            }
        }

        /// <summary>
        /// Reading returns the text box contents; writing also selects the matching entry in the
        /// media-file combo.
        /// </summary>
        public string MediaStateFileName
        {
            get { return txtBoxCurrentFileName.Text; }

            set
            {
                txtBoxCurrentFileName.Text = value;

                string useMediaStateFileName = value;

                // The loop has no break, so with duplicate file names the last match is the one
                // selected; if nothing matches, the selection is left unchanged.
                Int32 index = 0;
                foreach (PlaylistItem playlistItem in cbMediaFiles.Items)
                {
                    // The cast is safe because the combo only ever holds items that the
                    // MediaPlaylistItems setter let through.
                    if (((MediaPlaylistItem)playlistItem).FileName == useMediaStateFileName)
                    {
                        cbMediaFiles.SelectedIndex = index;

						// Select Thumbnail Image
                        if(!(_mediaPlaylistItem is AudioInPlaylistItem))
                        {
                            // Audio-in states keep their own thumbnail; other states show the
                            // chosen file's thumbnail.
                            imgMedia.Source = playlistItem.Thumbnail;
                        }
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Returns the Tag string of the selected item, using item 0 when nothing is selected, so
        /// the combo must hold at least one ComboBoxItem.
        /// </summary>
        private string GetCBValue(ComboBox cb)
        {
            int selectedIndex = cb.SelectedIndex;
            if (selectedIndex < 0)
            {
                selectedIndex = 0;
            }

            return (string)((ComboBoxItem)cb.Items[selectedIndex]).Tag;
        }

        /// <summary>
        /// Selects the first item whose Tag equals the value; a value with no match, null included,
        /// selects item 0.
        /// </summary>
        private void SetCBValue(ComboBox cb, string value)
        {
            int selectiedIndex = 0;
            int itemIndex = 0;
            foreach (ComboBoxItem itemItemBoxItem in cb.Items)
            {
                if ((string)itemItemBoxItem.Tag == value)
                {
                    selectiedIndex = itemIndex;
                    break;
                }
                itemIndex++;
            }
            cb.SelectedIndex = selectiedIndex;
        }

        public string SlideTransition
        {
            get { return GetCBValue(cbSlideTransition); }

            set
            {
                SetCBValue(cbSlideTransition, value);
            }
        }

        /// <summary>
        /// The transition-duration box binds through this property, so the value is only up to date
        /// after TextBoxEntryValid pushes the text to it.
        /// </summary>
        public string TransitionDuration
        {
            get { return _transitionDuration; }

            set
            {
                _transitionDuration = value;
            }
        }

        /// <summary>
        /// Reads only the loop button; the setter sets both radio buttons so exactly one is
        /// checked.
        /// </summary>
        public bool AutomaticallyLoopVideo
        {
            get { return rbAutomaticallyLoop.IsChecked.Value; }

            set
            {
                rbAutomaticallyLoop.IsChecked = value;
                rbHoldLastFrame.IsChecked = !value;
            }
        }

        /// <summary>
        /// Same lookup as GetCBValue and SetCBValue, written out for the display-mode combo; an
        /// unmatched value selects item 0.
        /// </summary>
        public string VideoDisplayMode
        {
            get
            {
                int selectedIndex = cbVideoDisplayModes.SelectedIndex;

                if (selectedIndex < 0)
                {
                    selectedIndex = 0;
                }

                return (string)((ComboBoxItem)cbVideoDisplayModes.Items[selectedIndex]).Tag;
            }

            set
            {
                int itemIndex = 0;
                foreach (ComboBoxItem displayModesItem in cbVideoDisplayModes.Items)
                {
                    string itemValue = (string)displayModesItem.Tag;
                    if (itemValue == value)
                    {
                        cbVideoDisplayModes.SelectedIndex = itemIndex;
                        return;
                    }
                    itemIndex++;
                }
                cbVideoDisplayModes.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// ErrorsFound requires this to be non-empty and parsed by BSParameterValue when the URL
        /// box is visible.
        /// </summary>
        public string StreamUrl
        {
            get { return txtBoxStreamUrl.Text; }

            set { txtBoxStreamUrl.Text = value; }
        }

        /// <summary>
        /// Uses the Tag lookup, so a rotation value with no matching tag is shown as the first
        /// option.
        /// </summary>
        public string Rotation
        {
            get { return GetCBValue(cbRotation); }

            set
            {
                SetCBValue(cbRotation, value);
            }
        }

        public bool InitialState
        {
            get { return cbInitialState.IsChecked.Value; }

            set
            {
                cbInitialState.IsChecked = value;
            }
        }

        ///////////////////////////////////////////////////////////////////
        // Live Data Feed
        ///////////////////////////////////////////////////////////////////

        public string LiveDataFeedName
        {
            // Returns null when the list is empty or nothing is selected, so callers get null
            // rather than an exception for items without MRSS feeds.
            get
            {
                if (cbLiveDataFeeds.Items.Count == 0 || cbLiveDataFeeds.SelectedIndex < 0)
                {
                    return null;
                }

                LiveDataFeed ldf = (LiveDataFeed)cbLiveDataFeeds.Items[cbLiveDataFeeds.SelectedIndex];
                return ldf.Name;
            }
            // A name with no match selects the first feed instead of clearing the selection;
            // setting SelectedIndex 0 on an empty list selects nothing.
            set
            {
                int itemIndex = 0;
                int selectedIndex = 0;

                foreach (LiveDataFeed ic in cbLiveDataFeeds.Items)
                {
                    if (ic.Name == value)
                    {
                        selectedIndex = itemIndex;
                        break;
                    }

                    itemIndex++;
                }

                cbLiveDataFeeds.SelectedIndex = selectedIndex;
            }
        }

        ///////////////////////////////////////////////////////////////////
        // HTML5 Site Name
        ///////////////////////////////////////////////////////////////////

        public string HTMLSiteName
        {
            // Same null rule as LiveDataFeedName: no sites or no selection gives null.
            get
            {
                if (cbHtmlSiteNames.Items.Count == 0 || cbHtmlSiteNames.SelectedIndex < 0)
                {
                    return null;
                }

                HTMLSite htmlSite = (HTMLSite)cbHtmlSiteNames.Items[cbHtmlSiteNames.SelectedIndex];
                return htmlSite.Name;
            }
            // Setting this also raises the combo's selection change, which overwrites the state
            // name while AutoUpdateHTML5StateName is still true.
            set
            {
                int itemIndex = 0;
                int selectedIndex = 0;

                foreach(HTMLSite ic in cbHtmlSiteNames.Items)
                {
                    if (ic.Name == value)
                    {
                        selectedIndex = itemIndex;
                        break;
                    }

                    itemIndex++;
                }

                cbHtmlSiteNames.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// Like the other HTML5 checkbox properties, the getter uses IsChecked.Value, so it needs
        /// the checkbox to be two-state and never null.
        /// </summary>
        public bool EnableExternalData
        {
            get { return cbHtml5EnableExternalData.IsChecked.Value; }

            set
            {
                cbHtml5EnableExternalData.IsChecked = value;
            }
        }

        public bool EnableCamera
        {
            get { return cbHtml5EnableCamera.IsChecked.Value; }

            set
            {
                cbHtml5EnableCamera.IsChecked = value;
            }
        }

        public bool EnableMouseEvents
        {
            get { return cbHtml5EnableMouseEvents.IsChecked.Value; }

            set
            {
                cbHtml5EnableMouseEvents.IsChecked = value;
            }
        }

        public bool DisplayCursor
        {
            get { return cbHtml5DisplayCursor.IsChecked.Value; }

            set
            {
                cbHtml5DisplayCursor.IsChecked = value;
            }
        }

        public bool HWZOn
        {
            get { return cbHtml5HWZOn.IsChecked.Value; }

            set
            {
                cbHtml5HWZOn.IsChecked = value;
            }
        }

        public bool EnableScrollBars
        {
            get { return cbHtml5EnableScrollBars.IsChecked.Value; }

            set
            {
                cbHtml5EnableScrollBars.IsChecked = value;
            }
        }

        /// <summary>
        /// Only a flag; the stylesheet path itself is the UserStylesheet text, which the browse
        /// button fills.
        /// </summary>
        public bool UseUserStylesheet
        {
            get { return cbUseUserStylesheet.IsChecked.Value; }
            set
            {
                cbUseUserStylesheet.IsChecked = value;
            }
        }

        public string UserStylesheet
        {
            get { return txtBoxUserStylesheet.Text; }
            set { txtBoxUserStylesheet.Text = value; }
        }

        /// <summary>
        /// Unchecking mouse events also unchecks display-cursor; nothing re-checks it when mouse
        /// events are turned back on.
        /// </summary>
        void cbHtml5EnableMouseEvents_Unchecked(object sender, RoutedEventArgs e)
        {
            this.DisplayCursor = false;
        }

        /////////////////////////////////////////////////////
        // FONTS
        /////////////////////////////////////////////////////

        public ObservableCollection<string> CustomFonts
        {
            // Returns the live collection, so a caller reading it after OK sees every add and
            // delete made in the dialog.
            get { return _customFonts; }

            // Appends without clearing first, so assigning the same list twice lists each font
            // twice.
            set
            {
                foreach(string customFont in value)
                {
                    _customFonts.Add(customFont);
                }
            }
        }

        /////////////////////////////////////////////////////
        // Stop Playback Event Handler
        /////////////////////////////////////////////////////

        public bool StopPlayback
        {
            get
            {
                return this.cbStopPlayback.IsChecked.Value;
            }

            set
            {
                this.cbStopPlayback.IsChecked = value;
            }
        }
        /// <summary>
        /// This and the following RF properties pass straight through to the embedded RF input or
        /// RF scan control, which holds the values.
        /// </summary>
        public RFInChannel RFInChannel
        {
            get { return rfInputItem.RFInChannel; }
            set { rfInputItem.RFInChannel = value; }
        }

        public RFInputPlaylistItem.RFStateRentryAction RFStateReentryAction
        {
            get { return rfInputItem.RFStateReentryAction; }
            set { rfInputItem.RFStateReentryAction = value; }
        }

        public BSEvent ChannelUpEvent
        {
            get { return rfInputItem.ChannelUpEvent; }
            set { rfInputItem.ChannelUpEvent = value; }
        }

        public BSEvent ChannelDownEvent
        {
            get { return rfInputItem.ChannelDownEvent; }
            set { rfInputItem.ChannelDownEvent = value; }
        }

        public bool RFOverscan
        {
            get { return rfInputItem.Overscan; }
            set { rfInputItem.Overscan = value; }
        }

        public RFScanPlaylistItem.RFChannelMap ChannelMap
        {
            get { return rfScan.ChannelMap; }
            set { rfScan.ChannelMap = value; }
        }

        public RFScanPlaylistItem.RFModulationType ModulationType
        {
            get { return rfScan.ModulationType; }
            set { rfScan.ModulationType = value; }
        }

        public string FirstRFChannel
        {
            get { return rfScan.FirstRFChannel; }
            set { rfScan.FirstRFChannel = value; }
        }

        public string LastRFChannel
        {
            get { return rfScan.LastRFChannel; }
            set { rfScan.LastRFChannel = value; }
        }

        /// <summary>
        /// HDMI-input overscan checkbox for live video; separate from RFOverscan, which belongs to
        /// the RF input control.
        /// </summary>
        public bool Overscan
        {
            get { return cbOverscan.IsChecked.Value; }
            set { cbOverscan.IsChecked = value; }
        }

        /// <summary>
        /// Each transition row's combo carries its Transition in Tag; on load it gets the full
        /// state list and selects the entry whose name equals the current target's name.
        /// </summary>
        private void cbTargetMediaState_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            cb.ItemsSource = _allMediaStates;

            int index = 0;
            Transition transition = (Transition)cb.Tag;
            foreach (MediaState ms in cb.Items)
            {
                // Matched by name, not by reference, so any state with the same name is selected;
                // with no match the combo stays unselected.
                if (ms.Name == transition.TargetMediaState.Name)
                {
                    cb.SelectedIndex = index;
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Writes the choice straight into the Transition object, so the change takes effect at
        /// once and cancelling the dialog does not undo it.
        /// </summary>
        private void cbTargetMediaState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            MediaState ms = (MediaState)cb.SelectedItem;
            Transition transition = (Transition)cb.Tag;
            transition.TargetMediaState = ms;
        }

        /// <summary>
        /// The command lists live in the two command editor controls; the getters return whatever
        /// those controls currently hold.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecEntryCmds
        {
            get { return fenmeTecEntryCommands.FenmeTecCmds; }
            set { fenmeTecEntryCommands.FenmeTecCmds = value; }
        }

        public List<FenmeTecCmd> FenmeTecExitCmds
        {
            get { return fenmeTecExitCommands.FenmeTecCmds; }
            set { fenmeTecExitCommands.FenmeTecCmds = value; }
        }

        /// <summary>
        /// Returns true after showing a message and focusing the field that failed; checks stop at
        /// the first error.
        /// </summary>
        private bool ErrorsFound()
        {
            if (MediaStateName.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaStateNameNotBlank"),
                    BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);

                this.txtBoxStateName.Focus();
                return true;
            }

            // The URL is only checked when its box is visible, which happens only for stream
            // items.
            if (this.txtBoxStreamUrl.IsVisible)
            {
                if (string.IsNullOrEmpty(this.txtBoxStreamUrl.Text))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StreamingURLRequired"),
                        BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);

                    this.txtBoxStreamUrl.Focus();
                    return true;
                }

                // SetValue returns an error message, and an empty string means the URL was
                // accepted.
                BSParameterValue parameterValue = new BSParameterValue();
                string errMsg = parameterValue.SetValue(this.txtBoxStreamUrl.Text);

                if (errMsg != string.Empty)
                {
                    MessageBox.Show(errMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.txtBoxStreamUrl.Focus();
                    return true;
                }
            }

            // The RF input control's Validate reports its own errors, so no message is shown here.
            if (_mediaState.MediaPlaylistItem is RFInputPlaylistItem)
            {
                if (!rfInputItem.Validate())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies the file picked in the media-file combo: checks it is legal for the current
        /// zone, swaps in a copy if one was made, and then updates either the audio-in image or the
        /// item being edited.
        /// </summary>
        private void btnUpdateFile_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (cbMediaFiles.SelectedIndex >= 0)
            {
                PlaylistItem playlistItem = (PlaylistItem)cbMediaFiles.Items[cbMediaFiles.SelectedIndex];

                if (playlistItem is MediaPlaylistItem)
                {
                    bool warningWasDisplayed;
                    string warning;
                    bool useCopy;
                    string copyFilePath;
                    bool playFilesWithVideoPlayer;

                    ContentEditor contentEditor = Window1.GetInstance().GetContentEditor();
                    // Both this flag and the audio-in visibility test use the same "VideoOrImages"
                    // zone-type check.
                    bool useUpdatedZoneLogic = contentEditor.CurrentZone.ZoneType == "VideoOrImages";

                    // The cast assumes every media item here is a FilePlaylistItem; MediaLegal
                    // reports through its out parameters whether a warning exists, whether a copy
                    // should be used, and whether a video player is needed.
                    if (!BrightAuthorUtils.MediaLegal(contentEditor.CurrentZone,
                                                      (playlistItem as FilePlaylistItem).FilePath,
                                                      out warningWasDisplayed,
                                                      out warning,
                                                      out useCopy,
                                                      out copyFilePath,
                                                      useUpdatedZoneLogic,
                                                      out playFilesWithVideoPlayer))
                    {
                        // When the file is rejected, any warning is shown as an error and nothing
                        // in the dialog changes.
                        if (warningWasDisplayed)
                        {
                            MessageBox.Show(warning, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        return;
                    }

                    // Done before a possible copy replaces the item, so this flag is set on the
                    // original image item, not on the new one built from the copy.
                    if (playlistItem is ImagePlaylistItem)
                    {
                        (playlistItem as ImagePlaylistItem).VideoPlayerRequired = playFilesWithVideoPlayer;
                    }

                    // Accepted files can still carry a warning, which is shown as a warning and
                    // does not stop the update.
                    if (warningWasDisplayed)
                    {
                        MessageBox.Show(warning, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    // Only image and background-image items are rebuilt around the copy's path;
                    // other types keep the original item even when useCopy is set.
                    if (useCopy)
                    {
                        string filename = System.IO.Path.GetFileName(copyFilePath);

                        if (playlistItem is ImagePlaylistItem)
                        {
                            ImagePlaylistItem imagePlaylistItem = playlistItem as ImagePlaylistItem;
                            // The copy keeps the original's slide delay, transition and duration,
                            // so only the file changes.
                            playlistItem = new ImagePlaylistItem(filename,
                                                                 copyFilePath,
                                                                 imagePlaylistItem.SlideDelayInterval,
                                                                 imagePlaylistItem.SlideTransition,
                                                                 imagePlaylistItem.TransitionDuration,
                                                                 true);
                        }
                        else if (playlistItem is BackgroundImagePlaylistItem)
                        {
                            playlistItem = new BackgroundImagePlaylistItem(filename,
                                                                           copyFilePath,
                                                                           true);
                        }

                        // The media directory is refreshed after a copy so the content editor can
                        // see the new file.
                        contentEditor.UpdateCurrentMediaDirectory();
                    }

                    MediaPlaylistItem mediaPlaylistItem = (MediaPlaylistItem)playlistItem;

                    // Picking the file already shown does nothing at all, not even a refresh of
                    // the buffer figures.
                    if (mediaPlaylistItem.FileName != MediaStateFileName)
                    {
                        // changing type
                        bool playlistItemTypeChanged = mediaPlaylistItem.GetType() != _mediaPlaylistItem.GetType();
                        // The type comparison must be made before this line, because the setter
                        // does not touch _mediaPlaylistItem but everything below reads it.
                        MediaStateFileName = mediaPlaylistItem.FileName;

                        // For audio-in states the chosen file only becomes the background image;
                        // the edited item keeps its type, so the method returns before the
                        // type-change handling.
                        if (_mediaPlaylistItem is AudioInPlaylistItem)
                        {
                            AudioInPlaylistItem audioInPlaylistItem = _mediaPlaylistItem as AudioInPlaylistItem;

                            if (mediaPlaylistItem is FilePlaylistItem)
                            {
                                FilePlaylistItem filePlaylistItem = mediaPlaylistItem as FilePlaylistItem;

                                audioInPlaylistItem.ImageFileName = filePlaylistItem.FileName;
                                audioInPlaylistItem.ImageFilePath = filePlaylistItem.FilePath;

                                if (audioInPlaylistItem.ImageFilePath != string.Empty)
                                {
                                    _imageFileSize = BrightAuthorUtils.GetImageFileSize(audioInPlaylistItem.ImageFilePath);
                                }

                                SetImageBufferControls();
                            }
                            return;
                        }

                        // From here on the dialog edits the new item, and the image-buffer methods
                        // read sizes and pool entries for the new file.
                        _mediaPlaylistItem = mediaPlaylistItem;

                        // Controls are reshown only for audio, video and image items; a type
                        // change to any other kind keeps the current layout.
                        if (playlistItemTypeChanged)
                        {
                            if (_mediaPlaylistItem is AudioPlaylistItem)
                            {
                                SetVisibility(Visibility.Visible,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed);
                            }
                            else if (_mediaPlaylistItem is VideoPlaylistItem)
                            {
                                SetVisibility(Visibility.Visible,
                                    Visibility.Collapsed,
                                    Visibility.Visible,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed);
                            }
                            else if (_mediaPlaylistItem is ImagePlaylistItem)
                            {
                                SetVisibility(Visibility.Visible,
                                    Visibility.Visible,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Collapsed,
                                    Visibility.Visible,
                                    Visibility.Collapsed);

                                // A new image item starts with the user's preferred transition
                                // settings instead of values from the previous item.
                                SlideTransition = UserPreferences.SlideTransition;
                                TransitionDuration = UserPreferences.TransitionDuration;
                                // Written directly because the TransitionDuration setter does not
                                // update the bound box.
                                txtBoxTransitionDuration.Text = UserPreferences.TransitionDuration;
                            }
                        }

                        // Runs for any change of image file, type change or not, so the size and
                        // buffer figures always describe the current image.
                        if (_mediaPlaylistItem is ImagePlaylistItem)
                        {
                            string filePath = (_mediaPlaylistItem as ImagePlaylistItem).FilePath;
                            _imageFileSize = BrightAuthorUtils.GetImageFileSize(filePath);

                            SetImageBufferControls();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the buffer checkbox from the real pool state and shows the unchanged pool figures;
        /// an item with no image path shows as not buffered.
        /// </summary>
        private void SetImageBufferControls()
        {
            string bufferItemFilePath = String.Empty;

            if (_mediaPlaylistItem is ImagePlaylistItem)
            {
                bufferItemFilePath = (_mediaPlaylistItem as ImagePlaylistItem).FilePath;

            }
            else if (_mediaPlaylistItem is AudioInPlaylistItem)
            {
                AudioInPlaylistItem audioInPlaylistItem = _mediaPlaylistItem as AudioInPlaylistItem;

                if (audioInPlaylistItem.ImageFilePath != string.Empty)
                {
                    bufferItemFilePath = audioInPlaylistItem.ImageFilePath;
                }
            }

            bool useImageBuffer = false;

            if (bufferItemFilePath != string.Empty)
            {
                useImageBuffer = Sign.IsInImageBufferPool(bufferItemFilePath);
            }
            // Shows actual pool membership; the user's choice is only applied to the pool in
            // FinalizeImageBufferUsage.
            cbUseImageBuffer.IsChecked = useImageBuffer;

            // If the file is not in the cache and its size is larger than the amount of free space in the cache,
            // disable the image buffer checkbox
            if (!useImageBuffer && _imageFileSize > Sign.GetImageBufferSpaceFree())
            {
                cbUseImageBuffer.IsEnabled = false;
            }
            else
            {
                cbUseImageBuffer.IsEnabled = true;
            }

            // Shows the pool as it is, not the effect of the checkbox, since the checkbox was just
            // set to match the pool.
            DisplayImageBufferInfo(_imageFileSize,
                Sign.GetImageBufferSpaceUsed(),
                Sign.GetImageBufferSpaceFree());
        }

        /// <summary>
        /// The pool is only changed here: it adds or removes the current image so that membership
        /// matches the checkbox, and does nothing when they already agree or there is no image
        /// path.
        /// </summary>
        public void FinalizeImageBufferUsage()
        {
            string filePath = String.Empty;
            string fileName = String.Empty;

            if (_mediaPlaylistItem is ImagePlaylistItem)
            {
                ImagePlaylistItem imagePlaylistItem = _mediaPlaylistItem as ImagePlaylistItem;
                fileName = imagePlaylistItem.FileName;
                filePath = imagePlaylistItem.FilePath;
            }
            else if (_mediaPlaylistItem is AudioInPlaylistItem)
            {
                AudioInPlaylistItem audioInPlaylistItem = _mediaPlaylistItem as AudioInPlaylistItem;

                if (audioInPlaylistItem.ImageFilePath != string.Empty)
                {
                    fileName = audioInPlaylistItem.ImageFileName;
                    filePath = audioInPlaylistItem.ImageFilePath;
                }
            }

            // Items that are neither images nor audio-in with an image leave the path empty, so
            // the pool is never changed for them.
            if (filePath != String.Empty)
            {
                bool inBufferPool = Sign.IsInImageBufferPool(filePath);
                bool useImageBuffer = cbUseImageBuffer.IsChecked.Value;

                if (inBufferPool != useImageBuffer)
                {
                    if (inBufferPool)
                    {
                        Sign.RemoveImageBufferPoolItem(filePath);
                    }
                    else
                    {
                        // Adds the image with the size measured when the file was chosen, which is
                        // the same size the dialog displayed.
                        Sign.AddImageBufferPoolItem(filePath, fileName, _imageFileSize);
                    }
                }
            }
        }

        private void cbUseImageBuffer_Checked(object sender, RoutedEventArgs e)
        {
            UpdateImageBufferInfo(true);
        }

        private void cbUseImageBuffer_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateImageBufferInfo(false);
        }

        /// <summary>
        /// Shows the pool as it would be after the checkbox change, without changing it. For
        /// example, 200000 bytes used, 800000 free and a 100000-byte image not yet in the pool:
        /// checking gives 300000 and 700000, shown as 292 KB and 683 KB.
        /// </summary>
        private void UpdateImageBufferInfo(bool isChecked)
        {
            string bufferItemFilePath = String.Empty;

            if (_mediaPlaylistItem is ImagePlaylistItem)
            {
                bufferItemFilePath = (_mediaPlaylistItem as ImagePlaylistItem).FilePath;
            }
            else if (_mediaPlaylistItem is AudioInPlaylistItem)
            {
                AudioInPlaylistItem audioInPlaylistItem = _mediaPlaylistItem as AudioInPlaylistItem;

                if (audioInPlaylistItem.ImageFilePath != string.Empty)
                {
                    bufferItemFilePath = audioInPlaylistItem.ImageFilePath;
                }
            }

            if (bufferItemFilePath != string.Empty)
            {
                bool inBufferPool = Sign.IsInImageBufferPool(bufferItemFilePath);
                int cacheSpaceUsed = Sign.GetImageBufferSpaceUsed();
                int cacheSpaceFree = Sign.GetImageBufferSpaceFree();

                // Numbers only move when the checkbox differs from actual membership; checking an
                // image already in the pool leaves the figures unchanged.
                if (isChecked)
                {
                    // If this file is not already in the buffer pool the cache used size will increase
                    if (!inBufferPool)
                    {
                        cacheSpaceUsed += _imageFileSize;
                        cacheSpaceFree -= _imageFileSize;
                    }
                }
                else
                {
                    // If this file is currently in the buffer pool the cache used size will decrease
                    if (inBufferPool)
                    {
                        cacheSpaceUsed -= _imageFileSize;
                        cacheSpaceFree += _imageFileSize;
                    }
                }

                DisplayImageBufferInfo(_imageFileSize,
                    cacheSpaceUsed,
                    cacheSpaceFree);
            }
        }

        /// <summary>
        /// Integer division rounds down to whole KB, so 1536000 bytes shows as 1500 KB and anything
        /// under 1024 bytes shows as 0 KB.
        /// </summary>
        private void DisplayImageBufferInfo(int imageFileSize, int cacheSpaceUsed, int cacheSpaceFree)
        {
            int imageFileSizeKB = imageFileSize / 1024;
            int cacheSpaceUsedKB = cacheSpaceUsed / 1024;
            int cacheSpaceFreeKB = cacheSpaceFree / 1024;

            tbImageFileSize.Text = imageFileSizeKB.ToString() + " KB";
            tbCacheUsedSpace.Text = cacheSpaceUsedKB.ToString() + " KB";
            tbCacheFreeSpace.Text = cacheSpaceFreeKB.ToString() + " KB";
        }

        /// <summary>
        /// While auto-update is on, each new site selection replaces the state name with the site's
        /// name; a cleared selection (index -1) leaves the name alone.
        /// </summary>
        private void cbHtmlSiteNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.AutoUpdateHTML5StateName)
            {
                int selectedIndex = cbHtmlSiteNames.SelectedIndex;

                if (selectedIndex >= 0)
                {
                    HTMLSite htmlSite = (HTMLSite)cbHtmlSiteNames.Items[selectedIndex];
                    txtBoxStateName.Text = htmlSite.Name;
                }
            }
        }

        /// <summary>
        /// Any key in the name box, even one that doesn't change the text, stops further
        /// auto-naming for this dialog.
        /// </summary>
        private void txtBoxStateName_KeyDown(object sender, KeyEventArgs e)
        {
            this.AutoUpdateHTML5StateName = false;
        }

        /////////////////////////////////////////////////////
        // TAB CONTROL
        /////////////////////////////////////////////////////

        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var localVarTabIndex = tc.SelectedIndex;

            if (localVarTabIndex < 0)
            {
                return;
            }

            // Reselecting the tab already recorded skips validation and the layout update.
            if (localVarTabIndex == _lastSelectedTabIndex)
            {
                return;
            }

            // Moving to tab 0 or 2 validates both command editors; on failure the method returns
            // before recording the index, so the check runs again on the next change.
            if (localVarTabIndex == 0 || localVarTabIndex == 2)
            {
                if (!fenmeTecEntryCommands.Validate())
                {
                    return;
                }
                List<FenmeTecCmd> cmds = this.FenmeTecEntryCmds;
                // Reads the list and writes it back through the editor's setter, so the control
                // re-applies its own list.
                this.FenmeTecEntryCmds = cmds;        // make sure properties are right

                if (!fenmeTecExitCommands.Validate())
                {
                    return;
                }
                cmds = this.FenmeTecExitCmds;
                this.FenmeTecExitCmds = cmds;
            }

            // The index is only recorded once validation passes or isn't needed.
            _lastSelectedTabIndex = localVarTabIndex;

            TabItemReceivedFocus();
        }

        //////////////////////////////////////////////////////////////////////
        // XMODEM 
        //////////////////////////////////////////////////////////////////////

        private string _numberOfRetries;

        /// <summary>
        /// The XModem file path is whatever the text box holds; it is not checked for existence
        /// here.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.txtBoxFilePath.Text;
            }

            set
            {
                this.txtBoxFilePath.Text = value;
            }
        }

        public string SerialPort
        {
            get
            {
                // Both no selection (-1) and the first item resolve to item 0, so the getter
                // always returns a port tag when the combo has items.
                int selectedIndex = this.cbXModemPort.SelectedIndex > 0 ? this.cbXModemPort.SelectedIndex : 0;
                return (string)((ComboBoxItem)this.cbXModemPort.Items[selectedIndex]).Tag;
            }

            set
            {
                // An unmatched port value selects the first port.
                if (this.cbXModemPort != null)
                {
                    int selectedIndex = 0;
                    int itemIndex = 0;
                    foreach (ComboBoxItem itemComboBoxItem in this.cbXModemPort.Items)
                    {
                        if ((string)itemComboBoxItem.Tag == value)
                        {
                            selectedIndex = itemIndex;
                            break;
                        }
                        itemIndex++;
                    }
                    this.cbXModemPort.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Backing property for the retry-count box; TextBoxEntryValid pushes the typed text into
        /// it when OK is pressed.
        /// </summary>
        public string NumberOfRetries
        {
            get { return _numberOfRetries; }

            set
            {
                _numberOfRetries = value;
            }
        }

        /// <summary>
        /// Pushes the box's text to its bound source so binding validation runs, then reports any
        /// error and focuses the box; the box must have a Text binding.
        /// </summary>
        private bool TextBoxEntryValid(TextBox txtBox)
        {
            BindingExpression be = txtBox.GetBindingExpression(TextBox.TextProperty);
            be.UpdateSource();

            if (Validation.GetHasError(txtBox))
            {
                txtBox.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// The starting folder is worked out from the current path text and the last folder used
        /// for XModem files.
        /// </summary>
        private void btnBrowseForXModemFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
            ofd.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(this.txtBoxFilePath.Text, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.XModemFiles));

            System.Windows.Forms.DialogResult result = ofd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Only a confirmed choice updates the stored folder and the path box; cancelling
                // changes nothing.
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.XModemFiles, Path.GetDirectoryName(ofd.FileName));
                this.txtBoxFilePath.Text = ofd.FileName;
            }
        }

        private void btnAddFont_Click(object sender, RoutedEventArgs e)
        {
            var message = BrightAuthorUtils.GetLocalizedString("HTML5ItemSelectFont");
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Title = message;
            ofd.Filter = "Font files (*.ttf)|*.ttf|All files (*.*)|*.*";
            ofd.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Fonts);
            // With multiselect, FileName is the first chosen file, so its folder is the one
            // remembered; every chosen file is added, even if it is already listed.
            ofd.Multiselect = true;
            System.Windows.Forms.DialogResult result = ofd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Save the path for next time
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Fonts, Path.GetDirectoryName(ofd.FileName));

                foreach (String file in ofd.FileNames)
                {
                    _customFonts.Add(file);
                }
            }
        }

        /// <summary>
        /// Swaps the add-font image to its hover version from application resources, and MouseLeave
        /// swaps it back.
        /// </summary>
        private void btnAddFont_MouseEnter(object sender, MouseEventArgs e)
        {
            Image image = (Image)Application.Current.TryFindResource("btn_addNew_over");
            this.imgAddFont.Source = image.Source;
        }

        private void btnAddFont_MouseLeave(object sender, MouseEventArgs e)
        {
            Image image = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            this.imgAddFont.Source = image.Source;
        }

        /// <summary>
        /// Selected paths are copied out first, because removing them from the source changes
        /// SelectedItems during the loop.
        /// </summary>
        private void lvFonts_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key))
            {
                List<string> fontForRemoving = new List<string>();
                foreach (var path in (sender as ListView).SelectedItems)
                    fontForRemoving.Add((String)path);

                foreach (var path in fontForRemoving)
                    _customFonts.Remove(path);
            }
        }

        /// <summary>
        /// Each delete link carries its font path in Tag, and Remove deletes the first equal entry.
        /// </summary>
        private void btnDeleteFont_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            string file = (sender as Hyperlink).Tag as string;
            _customFonts.Remove(file);
        }

        /// <summary>
        /// Re-applies the saved layout after loading, when the window's real size is known.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Once the user resizes the window by hand, the preset size values on the command lists
        /// and notes box are cleared so the content follows the window.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Window window = sender as Window;
            if (window.SizeToContent == SizeToContent.Manual)
            {
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                txtBoxNotes.ClearValue(FrameworkElement.MinHeightProperty);
                txtBoxNotes.ClearValue(FrameworkElement.MinWidthProperty);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saved on every close, OK or cancel, and read back by the constructor the next time
            // the dialog opens.
            BrightAuthor.Properties.Settings.Default.MediaPropertiesDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            BrightAuthor.Properties.Settings.Default.Save();
        }

        private void TabItemReceivedFocus()
        {
            // Update the dialog's last position data as the user may have moved the dialog if
            // they move the properties dlg to see almost-hidden controls.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            // Uses the same layout update as Window_Loaded, with the position just recorded.
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Only .css files are offered; the chosen full path goes into the stylesheet box, and the
        /// folder is remembered under the HTML category.
        /// </summary>
        private void btnBrowserUserStylesheet_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Filter = "CSS Files(*.css)|*.css";
            ofd.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.HTML);
            System.Windows.Forms.DialogResult result = ofd.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // Save the path for next time
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.HTML, Path.GetDirectoryName(ofd.FileName));
                txtBoxUserStylesheet.Text = ofd.FileName;
            }
        }
    }
}
