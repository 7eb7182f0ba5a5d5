/*
 * Edits one media list state: its name, an ordered set of media files chosen from a folder or a
 * live data feed used instead, playback options, and next and previous navigation events with
 * their parameters. The constructor picks the folder for the media type, builds the event choices
 * that the current model and sign allow, scans the folder and fills the combo boxes. Each file row
 * is a StackPanel loaded from a XAML template, and every row's combo box shares
 * _allMediaPlaylistItems, which UpdateFileList rebuilds from _mediaListDictionary and
 * _mediaLibraryPlaylistItems. Properties read and write the control values. okButton_Click runs
 * ErrorsFound, which also fills the verifiedFiles collection that Files returns. The window's
 * position and size come from settings at construction and are saved back when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

namespace BrightAuthor
{
    public partial class MediaListDlg : Window
    {
        /// <summary>
        /// Shared ItemsSource of every row's file combo box. Files already in the list come first,
        /// followed by folder files that are not in the list. UpdateFileList refills this same
        /// instance, so the bound rows see the change.
        /// </summary>
        private ObservableCollection<FilePlaylistItem> _allMediaPlaylistItems = new ObservableCollection<FilePlaylistItem>();
        /// <summary>
        /// Files in _mediaDirectory that match _mediaType. UpdateMediaLibraryFileList rebuilds it
        /// on each folder scan.
        /// </summary>
        private ObservableCollection<FilePlaylistItem> _mediaLibraryPlaylistItems = new ObservableCollection<FilePlaylistItem>();
        /// <summary>
        /// Items selected in the rows, in row order. The Files setter and
        /// btnBrowseContentFolder_Click capture them so selections can be restored after the shared
        /// source is rebuilt.
        /// </summary>
        private ObservableCollection<FilePlaylistItem> _mediaListPlaylistItems = new ObservableCollection<FilePlaylistItem>();
        /// <summary>
        /// Keyed by FilePath, and the first item stored for a path is kept. Entries outlive folder
        /// changes, so files from an earlier folder stay selectable. Only btnDeleteAll_Click
        /// empties it.
        /// </summary>
        private Dictionary<string, FilePlaylistItem> _mediaListDictionary = new Dictionary<string, FilePlaylistItem>();
        /// <summary>
        /// Device and simple events offered in both navigation combo boxes, after "None" and the
        /// sign's user-defined events. The order here is the order shown to the user.
        /// </summary>
        private List<UserEvent> _eventList = new List<UserEvent>();

        /// <summary>
        /// One of "allMedia", "video", "image" or "audio". The folder switches treat any other
        /// value as video, while SetEmbeddedPlaylistElementVisibility treats it as image.
        /// </summary>
        private string _mediaType;
        private string _mediaDirectory;

        /// <summary>
        /// Validation flags for the selected event's parameter, written through a ref by
        /// NavigationEventChanged. Zero means ErrorsFound skips the parameter check.
        /// </summary>
        private int _nextNavigationValidationRules;
        private int _previousNavigationValidationRules;
        /// <summary>
        /// Tab index last accepted by tc_SelectionChanged. It starts at 0, so selecting the first
        /// tab again is ignored.
        /// </summary>
        private int _lastSelectedTabIndex;

        /// <summary>
        /// Items that passed the legality checks in the last ErrorsFound run, with resized images
        /// in place of oversized originals. The Files getter returns this collection.
        /// </summary>
        ObservableCollection<FilePlaylistItem> verifiedFiles = new ObservableCollection<FilePlaylistItem>();

        /// <summary>
        /// Holds the dialog rectangle restored from settings. TabItemReceivedFocus overwrites its X
        /// and Y with the current position.
        /// </summary>
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        private Zone _zone;

        /// <summary>
        /// Backing fields for the transition duration and start index boxes, which reach them
        /// through bindings on this dialog. The start index starts at "1", and ErrorsFound rejects
        /// values above the file count.
        /// </summary>
        private string _transitionDuration = string.Empty;
        private string _startIndex = "1";

        public MediaListDlg(Zone zone, string mediaType, ObservableCollection<PlaylistItem> mediaLibraryPlaylistItems)
        {
            // The zone is kept only for the MediaLegal checks in ErrorsFound.
            _zone = zone;
            _mediaType = mediaType;

            // "video" and any unrecognised type share the video folder category. The same grouping
            // is repeated in btnBrowseContentFolder_Click when the folder changes.
            switch (_mediaType)
            {
                case "allMedia":
                    _mediaDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.AllFiles);
                    break;

                case "video":
                default:
                    _mediaDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Video);
                    break;
                case "image":
                    _mediaDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image);
                    break;
                case "audio":
                    _mediaDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Audio);
                    break;
            }

            // Eight button-panel events are added, covering both BPType values with indices A to
            // D. The model's BP900 feature gates all of them, BP200 entries included.
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
            {
                BPUserEvent bp900AEvent = new BPUserEvent(BPType.BP900, BPIndex.A);
                _eventList.Add(bp900AEvent);

                BPUserEvent bp900BEvent = new BPUserEvent(BPType.BP900, BPIndex.B);
                _eventList.Add(bp900BEvent);

                BPUserEvent bp900CEvent = new BPUserEvent(BPType.BP900, BPIndex.C);
                _eventList.Add(bp900CEvent);

                BPUserEvent bp900DEvent = new BPUserEvent(BPType.BP900, BPIndex.D);
                _eventList.Add(bp900DEvent);

                BPUserEvent bp200AEvent = new BPUserEvent(BPType.BP200, BPIndex.A);
                _eventList.Add(bp200AEvent);

                BPUserEvent bp200BEvent = new BPUserEvent(BPType.BP200, BPIndex.B);
                _eventList.Add(bp200BEvent);

                BPUserEvent bp200CEvent = new BPUserEvent(BPType.BP200, BPIndex.C);
                _eventList.Add(bp200CEvent);

                BPUserEvent bp200DEvent = new BPUserEvent(BPType.BP200, BPIndex.D);
                _eventList.Add(bp200DEvent);
            }

            Sign sign = Sign.CurrentSign;

            int numberofGPIOInputs = sign.NumberOfGPIOInputs;

            if (sign != null)
            {
                // The GPIO event is offered only if the model supports GPIO and the sign has at
                // least one GPIO input.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO) && numberofGPIOInputs > 0)
                {
                    GPIOUserEvent gpioEvent = new GPIOUserEvent();
                    _eventList.Add(gpioEvent);
                }

                // Serial and keyboard events depend only on model features. GetSimpleUserEvent
                // supplies their shared instances by name.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Serial))
                {
                    _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("serial"));
                }

                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
                {
                    _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("keyboard"));
                }
            }

            // Zone message and synchronize events are added whatever the model supports, so every
            // dialog offers at least these two.
            _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("zoneMessage"));

            _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("synchronize"));

            // Builds the named controls. Everything below that touches a control must run after
            // this call. The event list above needs no controls, so it is built first.
            InitializeComponent();

            // Restores the saved rectangle from settings and applies it to this window before the
            // first layout.
            _dialogTargetLocation.Initialize(BrightAuthor.Properties.Settings.Default.MediaListDlgRect);

            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            // The folder path is shortened for display only. _mediaDirectory keeps the full path.
            txtBoxContentFolder.Text = BrightAuthorUtils.GetShortenedFileName(_mediaDirectory, 60);
            // The folder scan must come before UpdateFileList, because UpdateFileList merges the
            // scanned library items into the shared drop-down source.
            UpdateMediaLibraryFileList();

            UpdateFileList();

            // These controls bind against the dialog's own properties. TextBoxEntryValid relies on
            // the duration and start index boxes having a Text binding to push.
            tbInactivityRestartAfterInactivity.DataContext = this;
            cbInactivityTimeout.DataContext = this;
            tbInactivityTimeout.DataContext = this;
            txtBoxActivityTimeout.DataContext = this;
            txtBoxTransitionDuration.DataContext = this;
            txtBoxStartIndex.DataContext = this;

            Image icon = null;
            try
            {
                // Picks the header icon and title by media type. The "allMedia" title is a fixed
                // string, and the other titles are localized. A failed resource lookup shows an
                // error box and is logged.
                switch (mediaType)
                {
                    case "allMedia":
                        icon = (Image)Application.Current.FindResource("icon_mediaLarge_mediaList");
                        Title = "All Media List";
                        break;
                    case "video":
                    default:

                        icon = (Image)Application.Current.FindResource("icon_mediaLarge_videoList");
                        Title = BrightAuthorUtils.GetLocalizedString("VideoList");
                        break;
                    case "image":
                        icon = (Image)Application.Current.FindResource("icon_mediaLarge_imageList");
                        Title = BrightAuthorUtils.GetLocalizedString("ImageList");
                        break;
                    case "audio":
                        icon = (Image)Application.Current.FindResource("icon_mediaLarge_audioList");
                        Title = BrightAuthorUtils.GetLocalizedString("AudioList");
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in MediaListDlg.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }

            // Shows the option rows that fit the media type. The image timeout starts disabled
            // until cbAdvanceOnImageTimeout_Checked enables it.
            SetEmbeddedPlaylistElementVisibility();
            SetImageTimeoutEnabling(false);

            imgMedia.Source = icon.Source;

            // Each box gets its own "None" item with a null Tag at index 0. A ComboBoxItem element
            // can belong to only one ItemsControl. GetNavigationEvent treats index 0 as no event,
            // so this item must stay first.
            ComboBoxItem noEvent = new ComboBoxItem();
            noEvent.Content = BrightAuthorUtils.GetLocalizedString("None");
            noEvent.Tag = null;
            cbNextEvent.Items.Add(noEvent);

            noEvent = new ComboBoxItem();
            noEvent.Content = BrightAuthorUtils.GetLocalizedString("None");
            noEvent.Tag = null;
            cbPreviousEvent.Items.Add(noEvent);

            // User-defined events follow "None". Both boxes receive the same Tag objects at the
            // same positions, and NavigationEventsNotDuplicates depends on that.
            foreach (UserDefinedEvent userDefinedEvent in Sign.CurrentSign.UserDefinedEvents)
            {
                ComboBoxItem userDefinedEventItem = new ComboBoxItem();
                userDefinedEventItem.Content = userDefinedEvent.Name;
                userDefinedEventItem.Tag = userDefinedEvent;
                cbNextEvent.Items.Add(userDefinedEventItem);

                userDefinedEventItem = new ComboBoxItem();
                userDefinedEventItem.Content = userDefinedEvent.Name;
                userDefinedEventItem.Tag = userDefinedEvent;
                cbPreviousEvent.Items.Add(userDefinedEventItem);
            }

            // Labels come from each event's localized value resource. The Tag keeps the shared
            // event object, which GetNavigationEvent clones before filling in parameters.
            foreach (UserEvent e in _eventList)
            {
                ComboBoxItem nextEventItem = new ComboBoxItem();
                nextEventItem.Content = BrightAuthorUtils.GetLocalizedString(e.ValueI18NResource);
                nextEventItem.Tag = e;
                cbNextEvent.Items.Add(nextEventItem);

                ComboBoxItem prevEventItem = new ComboBoxItem();
                prevEventItem.Content = BrightAuthorUtils.GetLocalizedString(e.ValueI18NResource);
                prevEventItem.Tag = e;
                cbPreviousEvent.Items.Add(prevEventItem);
            }

            // Fills the feed names and enables the data feed option only when at least one content
            // feed exists.
            BuildLiveDataFeedNamesComboBox();

            // For each GPIO position in the sign configuration, the matching item in both button
            // combo boxes is hidden unless that position is an input. Each of those boxes needs at
            // least gpios.Length items.
            if (numberofGPIOInputs > 0)
            {
                string[] gpios = sign.GPIOConfiguration;
                for (int gpioInput = 0; gpioInput < gpios.Length; gpioInput++)
                {
                    Visibility gpioVisibility = GetGPIOVisibility(gpioInput, gpios);
                    ((ComboBoxItem)cbNextGPIOButtonNumber.Items[gpioInput]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbPreviousGPIOButtonNumber.Items[gpioInput]).Visibility = gpioVisibility;
                }

                //Get first available gpio input if existent
                int firstGpio = sign.FirstGPIOInput;
                // Both sides start on the sign's first GPIO input, so a GPIO event defaults to a
                // usable button.
                cbNextGPIOButtonNumber.SelectedIndex = firstGpio;
                cbPreviousGPIOButtonNumber.SelectedIndex = firstGpio;
            }
        }

        // gpio Input values are 0-7
        private Visibility GetGPIOVisibility(int gpioInput, string[] gpioConfiguration)
        {
            // Index into the sign's configuration strings. For example, with ["input", "output"],
            // position 0 is Visible and position 1 is Collapsed.
            return gpioConfiguration[gpioInput] == "input" ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The getter trims, so a name of only spaces reads as empty and ErrorsFound rejects it.
        /// </summary>
        public string MediaListName
        {
            get { return txtBoxMediaListName.Text.Trim(); }
            set { txtBoxMediaListName.Text = value; }
        }

        public bool InitialState
        {
            // The bool casts on IsChecked in these properties require the checkbox to hold true or
            // false, not null.
            get { return (bool)cbInitialState.IsChecked; }
            set { cbInitialState.IsChecked = value; }
        }

        public bool AdvanceOnMediaEnd
        {
            get { return (bool)cbAdvanceOnMediaEnd.IsChecked; }
            set { cbAdvanceOnMediaEnd.IsChecked = value; }
        }

        public bool AdvanceOnImageTimeout
        {
            get { return (bool)cbAdvanceOnImageTimeout.IsChecked; }
            set { cbAdvanceOnImageTimeout.IsChecked = value; }
        }

        public bool PlayFromBeginning
        {
            get { return (bool)cbPlayFromBeginning.IsChecked; }
            set { cbPlayFromBeginning.IsChecked = value; }
        }

        public string ImageTimeout
        {
            get { return txtImageTimeout.Text; }
            set { txtImageTimeout.Text = value; }
        }

        public bool Support4KImages
        {
            get { return (bool)cbSupport4K.IsChecked; }
            set { cbSupport4K.IsChecked = value; }
        }

        public bool Shuffle
        {
            get { return (bool)cbShuffle.IsChecked; }
            set { cbShuffle.IsChecked = value; }
        }

        private string GetCBValue(ComboBox cb)
        {
            // With no selection, the first item is used. The result is the item's Tag string, not
            // its displayed text.
            int index = cb.SelectedIndex;
            if (index < 0)
            {
                index = 0;
            }

            return (string)((ComboBoxItem)cb.Items[index]).Tag;
        }

        private void SetCBValue(ComboBox cb, string value)
        {
            // Searches the items by Tag string. If nothing matches, index 0 is selected, so the
            // Transition getter then returns the first item's tag.
            int i = 0;
            int selectedIndex = 0;
            foreach (ComboBoxItem item in cb.Items)
            {
                if ((string)item.Tag == value)
                {
                    selectedIndex = i;
                    break;
                }
                i++;
            }

            cb.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Reads and writes the slide transition through its combo box Tag, using the fallback
        /// rules above.
        /// </summary>
        public string Transition
        {
            get { return GetCBValue(cbSlideTransition); }
            set { SetCBValue(cbSlideTransition, value); }
        }


        public string TransitionDuration
        {
            // Held in a field rather than read from the text box. The box's binding writes the
            // value here when TextBoxEntryValid updates the source.
            get { return _transitionDuration; }
            set { _transitionDuration = value; }
        }

        public string StartIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }

        public bool SendZoneMessage
        {
            get { return (bool)cbSendZoneMessage.IsChecked; }
            set { cbSendZoneMessage.IsChecked = value; }
        }

        public bool StateMediaListInactivity
        {
            // True when the sign keeps media list inactivity timeouts per state rather than
            // globally. This property has no setter.
            get { return !Sign.CurrentSign.MediaListInactivityTimeoutIsGlobal; }
        }

        public bool InactivityTimeout
        {
            get { return (bool)cbInactivityTimeout.IsChecked; }
            set { cbInactivityTimeout.IsChecked = value; }
        }

        public string InactivityTime
        {
            get { return txtBoxActivityTimeout.Text; }
            set { txtBoxActivityTimeout.Text = value; }
        }

        private BSEvent GetNavigationEvent(ComboBox cbEvent, TextBox txtBoxParameter, TextBox txtBoxParameter2, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber)
        {
            // Index 0 is the "None" item and -1 means no selection, so both return null.
            int index = cbEvent.SelectedIndex;
            if (index <= 0)         // none is selected
            {
                return null;
            }

            // Builds a clone of the selected event filled with this side's UI values. The shared
            // object in the combo box is never modified.
            BSEvent bsEvent = ((ComboBoxItem)cbEvent.Items[index]).Tag as BSEvent;

            // Simple events take the first text box. An event that is also a TwoParameterUserEvent
            // takes the second box as Parameter2 as well.
            if (bsEvent is SimpleUserEvent)
            {
                SimpleUserEvent u = (SimpleUserEvent)((bsEvent as SimpleUserEvent).Clone());
                u.Parameter = txtBoxParameter.Text;
                if (bsEvent is TwoParameterUserEvent)
                {
                    (u as TwoParameterUserEvent).Parameter2 = txtBoxParameter2.Text;
                    return u as TwoParameterUserEvent;
                }
                else
                {
                    return u;
                }
            }
            else if (bsEvent is BPUserEvent)
            {
                // The button number is the Tag string of the selected button item, so the button
                // combo box needs a selection. Each call attaches a new press configuration.
                BPUserEvent u = (BPUserEvent)((bsEvent as BPUserEvent).Clone());
                ComboBoxItem item = (ComboBoxItem)cbBPButtonNumber.Items[cbBPButtonNumber.SelectedIndex];
                u.ButtonNumber = (string)((cbBPButtonNumber.Items[cbBPButtonNumber.SelectedIndex]) as ComboBoxItem).Tag;
                InputControlConfiguration config = new InputControlPressConfiguration();
                u.BPConfiguration = config;
                return u;
            }
            else if (bsEvent is GPIOUserEvent)
            {
                // Same pattern for GPIO: the clone takes the selected GPIO button's Tag string and
                // a new press configuration.
                GPIOUserEvent u = (GPIOUserEvent)((bsEvent as GPIOUserEvent).Clone());
                ComboBoxItem item = (ComboBoxItem)cbGPIOButtonNumber.Items[cbGPIOButtonNumber.SelectedIndex];
                u.ButtonNumber = (string)((cbGPIOButtonNumber.Items[cbGPIOButtonNumber.SelectedIndex]) as ComboBoxItem).Tag;
                InputControlConfiguration config = new InputControlPressConfiguration();
                u.InputConfiguration = config;
                return u;
            }
            else if (bsEvent is UserDefinedEvent)
            {
                // User-defined events carry no parameters, so a plain clone is enough.
                return (UserDefinedEvent)((bsEvent as UserDefinedEvent).Clone());
            }

            return null;
        }

        private void SetNavigationEvent(BSEvent bsEvent, ComboBox cbEvent, TextBlock tbParameter, TextBox txtBoxParameter, TextBox txtBoxParameter2, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber)
        {
            // A null event selects "None" and hides the parameter prompt and box.
            if (bsEvent == null)
            {
                cbEvent.SelectedIndex = 0;
                tbParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                return;
            }

            // Finds the first item whose event Value equals the given event's Value. "None" is
            // skipped because its Tag is null. If nothing matches, the counter ends at the item
            // count.
            int i = 0;
            foreach (ComboBoxItem e in cbEvent.Items)
            {
                if (e.Tag != null)
                {
                    object item = e.Tag;
                    if (item is BSEvent)
                    {
                        if (bsEvent.Value == (item as BSEvent).Value)
                        {
                            break;
                        }
                    }
                }
                i++;
            }

            // The selection is set before the parameter texts. NavigationEventChanged, which
            // handles this selection change, clears the parameter box, so setting the texts first
            // would lose them.
            cbEvent.SelectedIndex = i;

            // Restores the prompt and parameter texts from the stored event, including Parameter2
            // for two-parameter events.
            if (bsEvent is SimpleUserEvent)
            {
                SimpleUserEvent evt = bsEvent as SimpleUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString(evt.PromptI18NResource);
                txtBoxParameter.Text = evt.Parameter;

                if (bsEvent is TwoParameterUserEvent)
                {
                    TwoParameterUserEvent twoParamEvt = evt as TwoParameterUserEvent;
                    txtBoxParameter2.Text = twoParamEvt.Parameter2;
                }
            }
            else if (bsEvent is BPUserEvent)
            {
                BPUserEvent evt = bsEvent as BPUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");

                // Selects the button item whose Tag equals the stored button number.
                i = 0;
                foreach (ComboBoxItem e in cbBPButtonNumber.Items)
                {
                    if ((string)e.Tag == evt.ButtonNumber)
                    {
                        break;
                    }
                    i++;
                }

                cbBPButtonNumber.SelectedIndex = i;
            }
            else if (bsEvent is GPIOUserEvent)
            {
                GPIOUserEvent evt = bsEvent as GPIOUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");

                // Same lookup on the GPIO button list.
                i = 0;
                foreach (ComboBoxItem e in cbGPIOButtonNumber.Items)
                {
                    if ((string)e.Tag == evt.ButtonNumber)
                    {
                        break;
                    }
                    i++;
                }

                cbGPIOButtonNumber.SelectedIndex = i;
            }
        }

        public BSEvent NextNavigation
        {
            // Next and previous use the same helpers, and each passes its own set of controls.
            get { return GetNavigationEvent(cbNextEvent, txtBoxNextParameter, txtBoxNextSerialParameter, cbNextBPButtonNumber, cbNextGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbNextEvent, tbNextParameter, txtBoxNextParameter, txtBoxNextSerialParameter, cbNextBPButtonNumber, cbNextGPIOButtonNumber); }
        }

        public BSEvent PreviousNavigation
        {
            get { return GetNavigationEvent(cbPreviousEvent, txtBoxPreviousParameter, txtBoxPrevSerialParameter, cbPreviousBPButtonNumber, cbPreviousGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbPreviousEvent, tbPreviousParameter, txtBoxPreviousParameter, txtBoxPrevSerialParameter, cbPreviousBPButtonNumber, cbPreviousGPIOButtonNumber); }
        }

        private ObservableCollection<FilePlaylistItem> GetFilesFromUI()
        {
            // In library mode, returns the row selections in panel order. Blank rows are skipped,
            // and a file chosen in two rows appears twice. In data feed mode the result is empty.
            ObservableCollection<FilePlaylistItem> newFiles = new ObservableCollection<FilePlaylistItem>();

            if (PopulateFromMediaLibrary)
            {
                foreach (StackPanel panel in spFiles.Children)
                {
                    // Every row has a control named "cbFileNames". FindLogicalNode searches only
                    // this row's tree, so the repeated name is fine.
                    ComboBox cb = (ComboBox)LogicalTreeHelper.FindLogicalNode(panel, "cbFileNames");
                    if (cb.SelectedIndex >= 0)
                    {
                        FilePlaylistItem item = (FilePlaylistItem)cb.Items[cb.SelectedIndex];
                        newFiles.Add(item);
                    }
                }
            }

            return newFiles;
        }

        public ObservableCollection<FilePlaylistItem> Files
        {
            // Returns verifiedFiles as the last ErrorsFound run left it. In data feed mode it is
            // cleared first, so callers get an empty list.
            get {
                if (!PopulateFromMediaLibrary)
                {
                    verifiedFiles.Clear();
                }

                return verifiedFiles; 
            }
            // Records the items and their paths, rebuilds the drop-down source, then appends one
            // row per item and selects its path. Rows are added to any rows already shown, which
            // is why btnAddAllContentFromMediaLibrary_Click clears spFiles first.
            set {
                ObservableCollection<FilePlaylistItem> mediaListFiles = value;

                _mediaListPlaylistItems.Clear();

                foreach (FilePlaylistItem item in mediaListFiles)
                {
                    _mediaListPlaylistItems.Add(item);

                    // A path already in the dictionary keeps its earlier item, so two entries with
                    // the same path share one drop-down entry.
                    if (!_mediaListDictionary.ContainsKey(item.FilePath))
                    {
                        _mediaListDictionary.Add(item.FilePath, item);
                    }
                }

                // Must run before the rows are added, so each new row's source already contains
                // every assigned file.
                UpdateFileList();

                foreach (FilePlaylistItem item in mediaListFiles)
                {
                    // Creates one row per item in the given order, so row order matches list
                    // order.
                    ComboBox cb = AddFile();

                    // Starts each row blank before searching for its file.
                    cb.SelectedIndex = -1;

                    // Matches by FilePath. For example, with library [a, b, c] and Files set to
                    // [c], the source becomes [c, a, b] and the row selects index 0.
                    int i = 0;
                    int selectedIndex = -1;
                    foreach (FilePlaylistItem fi in cb.Items)
                    {
                        if (fi.FilePath == item.FilePath)
                        {
                            selectedIndex = i;
                            break;
                        }
                        i++;
                    }

                    if (selectedIndex < 0)
                    {
                        selectedIndex = 0;
                        cb.SelectedIndex = selectedIndex;
                    }

                    else
                    {
                        cb.SelectedIndex = selectedIndex;
                    }
                }

                // Fixes the up and down arrows after all rows exist, because each AddFile call
                // leaves them unset.
                UpdateFileMoveIcons();
            }
        }

        private void UpdateFileList()
        {
            // Clears and refills the same collection instance that every row is bound to. Removing
            // the items also removes each row's selected item, so callers that need the selections
            // back reselect afterwards, as the Files setter and btnBrowseContentFolder_Click do.
            _allMediaPlaylistItems.Clear();

            // Display the playlist items first
            foreach (KeyValuePair<string, FilePlaylistItem> kvp in _mediaListDictionary)
            {
                _allMediaPlaylistItems.Add(kvp.Value);
            }

            // Add the remaining media
            foreach (var playlistItem in _mediaLibraryPlaylistItems)
            {
                if (!_mediaListDictionary.ContainsKey(playlistItem.FilePath))
                {
                    _allMediaPlaylistItems.Add(playlistItem);
                }
            }
        }

        private bool TextBoxEntryValid(TextBox txtBox)
        {
            // Pushes the text through the binding now, so its validation rules run even if the box
            // still has focus. The box must have a binding on Text.
            BindingExpression bindingExpression = txtBox.GetBindingExpression(TextBox.TextProperty);
            bindingExpression.UpdateSource();

            // On a validation error, focus moves to the box so the user sees the marked field, and
            // false is returned.
            if (Validation.GetHasError(txtBox) == true)
            {
                txtBox.Focus();
                return false;
            }

            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Checks run in a fixed order, and the first failure returns with the dialog still
            // open. ErrorsFound comes first because it also fills verifiedFiles.
            if (ErrorsFound())
            {
                return;
            }

            // A hidden duration box is skipped, for example for video and audio lists.
            if (txtBoxTransitionDuration.IsVisible)
            {
                if (!TextBoxEntryValid(txtBoxTransitionDuration))
                {
                    return;
                }
            }

            // The start index is checked only when its box is both visible and enabled.
            if (txtBoxStartIndex.IsVisible)
            {
                if (txtBoxStartIndex.IsEnabled)
                {
                    if (!TextBoxEntryValid(txtBoxStartIndex))
                    {
                        return;
                    }
                }
            }

            // The entry, exit, next and previous command panels each validate their own rows.
            if (!fenmeTecEntryCommands.Validate())
            {
                return;
            }

            if (!fenmeTecExitCommands.Validate())
            {
                return;
            }

            if (!fenmeTecTransitionNextCommands.Validate())
            {
                return;
            }

            if (!fenmeTecTransitionPreviousCommands.Validate())
            {
                return;
            }

            // Setting DialogResult to true closes the dialog. This happens only after every check
            // above has passed.
            DialogResult = true;
        }

        private bool ErrorsFound()
        {
            // A missing name is checked first and moves focus to the name box.
            if (MediaListName.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaStateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                txtBoxMediaListName.Focus();
                return true;
            }

            // This scan runs in both modes, but its result matters only in library mode. The data
            // feed mode needs no file rows.
            bool somethingSelected = false;   // at least one of the drop down lists must have a file selected
            foreach (StackPanel panel in spFiles.Children)
            {
                ComboBox cb = (ComboBox)LogicalTreeHelper.FindLogicalNode(panel, "cbFileNames");
                if (cb.SelectedIndex >= 0)
                {
                    somethingSelected = true;
                    break;
                }
            }

            if (PopulateFromMediaLibrary)
            {
                if (!somethingSelected)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaListMustHaveFiles"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }

            // Checked only while the field is shown and enabled. For example, "2.5" passes, while
            // "0", "-1" and "abc" fail. Double.TryParse uses the current culture.
            if (txtImageTimeout.Visibility == Visibility.Visible && txtImageTimeout.IsEnabled == true)
            {
                double duration = 0;
                if (!Double.TryParse(txtImageTimeout.Text, out duration) || duration <= 0)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ImageTimeoutMustBePositiveNumber"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);

                    return true;
                }
            }

            // Parameter rules apply only to events whose rules are non-zero.
            // EventDlg.EventErrorsFound reports the problem itself.
            if ( _nextNavigationValidationRules != 0)
            {
                if (EventDlg.EventErrorsFound(txtBoxNextParameter, _nextNavigationValidationRules))
                {
                    return true;
                }
            }

            if (_previousNavigationValidationRules != 0)
            {
                if (EventDlg.EventErrorsFound(txtBoxPreviousParameter, _previousNavigationValidationRules))
                {
                    return true;
                }
            }

            // The next and previous events must differ. See NavigationEventsNotDuplicates for what
            // counts as the same event.
            if (!NavigationEventsNotDuplicates())
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaListEventsMustBeDifferent"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            // verifiedFiles is rebuilt from scratch on each attempt, so pressing OK again does not
            // stack up items.
            verifiedFiles.Clear();

            ObservableCollection<FilePlaylistItem> newFiles = GetFilesFromUI();
            foreach (FilePlaylistItem item in newFiles)
            {
                // Images go through ImageLegal with the 4K option. A failed image ends the check,
                // and a message is shown only if ImageLegal asks for one.
                if (BrightAuthorUtils.IsImageFile(item.FilePath))
                {
                    bool display;
                    string messageText;

                    bool fileTooBig;
                    string newFilePath;
                    bool is4KImage;

                    if (!BrightAuthorUtils.ImageLegal(item.FilePath, out display, out messageText, out fileTooBig, out newFilePath, Support4KImages, out is4KImage))
                    {
                        if (display)
                        {
                            MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        return true;
                    }
                    else if (fileTooBig)
                    {
                        // resize image and replace the file in files with the resized image
                        ImagePlaylistItem ii = new ImagePlaylistItem(Path.GetFileName(newFilePath), newFilePath, UserPreferences.SlideDelayInterval, UserPreferences.SlideTransition, UserPreferences.TransitionDuration, true);

                        verifiedFiles.Add(ii);
                    }
                    else
                    {
                        // An image that is legal as is stays in the list, flagged as needing the
                        // video player when ImageLegal reports it as 4K.
                        if (item is ImagePlaylistItem)
                        {
                            (item as ImagePlaylistItem).VideoPlayerRequired = is4KImage;
                        }

                        verifiedFiles.Add(item);
                    }
                }
                else
                {
                    bool display;
                    string messageText;

                    bool fileTooBig;
                    string newFilePath;
                    bool is4KImage;
                    // Other media go through MediaLegal for this zone, with the 4K option off.
                    if (!BrightAuthorUtils.MediaLegal(_zone, item.FilePath, out display, out messageText, out fileTooBig, out newFilePath, false, out is4KImage))
                    {
                        if (display)
                        {
                            MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        }

                        return true;
                    }

                    // messageText is a warning message
                    if (display)
                    {
                        MessageBox.Show(messageText, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }

                    verifiedFiles.Add(item);
                }
            }

            // Display an entry error if the start index is greater than the total number of media items.
            if(PopulateFromMediaLibrary)
            {
                if ((Convert.ToInt64(StartIndex) > Files.Count))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaListStartIndex"), BrightAuthorUtils.GetLocalizedString("Entry Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }

            return false;
        }

        private bool NavigationEventsNotDuplicates()
        {
            // Returns true when the two events are different enough to allow, and false when they
            // are the same event.
            object nextTag = null;
            object previousTag = null;

            // With no selection on either side there is nothing to compare.
            if (cbNextEvent.SelectedIndex < 0 || cbPreviousEvent.SelectedIndex < 0)
            {
                return true;
            }

            int index = cbNextEvent.SelectedIndex;
            nextTag = ((ComboBoxItem)cbNextEvent.Items[index]).Tag;

            // The previous tag is read by cbPreviousEvent's index. Both boxes hold the same Tag
            // objects at the same positions.
            index = cbPreviousEvent.SelectedIndex;
            previousTag = ((ComboBoxItem)cbNextEvent.Items[index]).Tag;

            // "None" on either side never clashes, and neither do events of different types.
            if (nextTag == null || previousTag == null)
            {
                return true;
            }

            if (nextTag.GetType() != previousTag.GetType())
            {
                return true;
            }

            // Simple events clash only when they have the same event name and either need no
            // parameter or have equal parameter texts. For example, keyboard "a" on both sides
            // clashes, while "a" and "b" do not. Two-parameter events must also match in their
            // second boxes.
            if (nextTag is SimpleUserEvent)
            {
                SimpleUserEvent simpleNext = nextTag as SimpleUserEvent;
                SimpleUserEvent simplePrevious = previousTag as SimpleUserEvent;

                if (simpleNext.UserEventName != simplePrevious.UserEventName)
                {
                    return true;
                }

                if (simpleNext.ParameterRequired)
                {
                    if (nextTag is TwoParameterUserEvent)
                    {
                        if (txtBoxNextSerialParameter.Text != txtBoxPrevSerialParameter.Text)
                        {
                            return true;
                        }
                    }

                    if (txtBoxNextParameter.Text != txtBoxPreviousParameter.Text)
                    {
                        return true;
                    }

                    return false;
                }

                return false;
            }

            else if (nextTag is BPUserEvent)
            {
                BPUserEvent bpNext = nextTag as BPUserEvent;
                BPUserEvent bpPrevious = previousTag as BPUserEvent;

                if (bpNext.BPType != bpPrevious.BPType)
                {
                    return true;
                }
                if (bpNext.BPIndex != bpPrevious.BPIndex)
                {
                    return true;
                }
                if (cbNextBPButtonNumber.SelectedIndex != cbPreviousBPButtonNumber.SelectedIndex)
                {
                    return true;
                }

                return false;
            }

            else if (nextTag is GPIOUserEvent)
            {
                if (cbNextGPIOButtonNumber.SelectedIndex != cbPreviousGPIOButtonNumber.SelectedIndex)
                {
                    return true;
                }

                return false;
            }

            // Any other type, such as a user-defined event, is not compared and is allowed.
            return true;
        }

        private ComboBox AddFile()
        {
            // The row template is read and parsed again on each call, so every row gets its own
            // element tree. The stream is closed once parsing is done.
            var stream = Application.GetResourceStream(new Uri("pack://application:,,,/BrightAuthor;component/Templates/MediaListFileLine.xml")).Stream;

            DependencyObject panel = (DependencyObject)XamlReader.Load(stream);
            stream.Close();

            StackPanel stackPanel = (StackPanel)panel;
            // The row is attached first, and its controls are wired after.
            spFiles.Children.Add(stackPanel);

            // Each button's Tag holds its row panel. The click handlers use it to find which row
            // to remove or move.
            Hyperlink btn = (Hyperlink)LogicalTreeHelper.FindLogicalNode(stackPanel, "btnRemoveFile");
            btn.Tag = stackPanel;
            btn.Click += new System.Windows.RoutedEventHandler(btnRemoveFile_Click);

            Button mfb = (Button)LogicalTreeHelper.FindLogicalNode(stackPanel, "btnMoveFileUp");
            mfb.Tag = stackPanel;
            mfb.Click += new System.Windows.RoutedEventHandler(btnMoveFileUp_Click);

            Button mfd = (Button)LogicalTreeHelper.FindLogicalNode(stackPanel, "btnMoveFileDown");
            mfd.Tag = stackPanel;
            mfd.Click += new System.Windows.RoutedEventHandler(btnMoveFileDown_Click);

            ComboBox cb = (ComboBox)LogicalTreeHelper.FindLogicalNode(stackPanel, "cbFileNames");

            // All rows share this one source, so changes from UpdateFileList reach every row.
            cb.ItemsSource = _allMediaPlaylistItems;

            // Returned so the caller can set the new row's selection.
            return cb;
        }

        private void btnAddFile_Click(object sender, RoutedEventArgs e)
        {
            // Adds a blank row and refreshes the arrows so the previous last row can now move
            // down.
            AddFile();
            UpdateFileMoveIcons();
        }

        private void btnAddFile_MouseEnter(object sender, MouseEventArgs e)
        {
            // Swaps the add button image on hover. TryFindResource needs both images to exist in
            // application resources.
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddFile.Source = img.Source;
        }

        private void btnAddFile_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddFile.Source = img.Source;
        }

        private void btnRemoveFile_Click(object sender, RoutedEventArgs e)
        {
            // Removes only the row. The file stays in _mediaListDictionary, so it is still listed
            // first in the other drop-downs.
            StackPanel stackPanel = (sender as Hyperlink).Tag as StackPanel;
            spFiles.Children.Remove(stackPanel);
            UpdateFileMoveIcons();
        }

        private void btnAddAllContentFromMediaLibrary_MouseEnter(object sender, MouseEventArgs e)
        {
            // Same hover swap for the add-all button image.
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddAllContentFromMediaLibrary.Source = img.Source;
        }

        private void btnAddAllContentFromMediaLibrary_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddAllContentFromMediaLibrary.Source = img.Source;
        }

        private void btnAddAllContentFromMediaLibrary_Click(object sender, RoutedEventArgs e)
        {
            // Build a new observable collection.
            ObservableCollection<FilePlaylistItem> newMediaListItems = new ObservableCollection<FilePlaylistItem>();
        
            // Current row selections are kept first, then every library file is appended,
            // including ones already selected. For example, rows [b] with library [a, b] become b,
            // a, b.
            foreach (var existingMediaListItem in GetFilesFromUI())
            {
                newMediaListItems.Add(existingMediaListItem);
            }

            // Add remaining media.
            foreach (var mediaItem in _mediaLibraryPlaylistItems)
            {
                newMediaListItems.Add(mediaItem);
            }

            // The old rows are removed because the Files setter appends rows instead of replacing
            // them.
            spFiles.Children.Clear();

            Files = newMediaListItems;
        }

        private void btnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            // Files.Clear empties verifiedFiles. The rows, the selected list and the path
            // dictionary are then emptied as well.
            Files.Clear();
            spFiles.Children.Clear();
            _mediaListPlaylistItems.Clear();
            _mediaListDictionary.Clear();
            // Rescans the folder and rebuilds the source, so the drop-downs list only the current
            // folder's files.
            UpdateMediaLibraryFileList();
            UpdateFileList();
        }

        private void UpdateFileMoveIcons()
        {
            // This can be called before the spFiles field is set, as the guard in
            // UpdateMediaFilesUIElementsEnabled notes.
            if (spFiles == null)
            {
                return;
            }

            // The first row cannot move up and the last cannot move down. With 3 rows, row 0 has
            // up disabled, row 2 has down disabled, and row 1 has both enabled. A single row has
            // both disabled.
            int i = 0;
            foreach (StackPanel panel in spFiles.Children)
            {
                Button mfu = (Button)LogicalTreeHelper.FindLogicalNode(panel, "btnMoveFileUp");
                Button mfd = (Button)LogicalTreeHelper.FindLogicalNode(panel, "btnMoveFileDown");

                mfu.IsEnabled = (i == 0) ? false : true;
                mfd.IsEnabled = (i == spFiles.Children.Count - 1) ? false : true;

                i++;
            }
        }

        private int GetFileToMove(object sender)
        {
            // Finds the clicked button's row through its Tag. Returns -1 if that row is no longer
            // in the panel.
            StackPanel stackPanel = (sender as Button).Tag as StackPanel;

            int index = -1;
            int i = 0;
            foreach (StackPanel panel in spFiles.Children)
            {
                if (panel == stackPanel)
                {
                    index = i;
                    break;
                }
                i++;
            }

            return index;
        }

        private void btnMoveFileUp_Click(object sender, RoutedEventArgs e)
        {
            // With one row or none, there is nothing to swap.
            if (spFiles.Children.Count <= 1)
            {
                return;
            }

            int index = GetFileToMove(sender);
            if (index < 0)
            {
                return;
            }

            if (index == 0)     // already at the top
            {
                return;
            }

            // Removing and then inserting at index - 1 swaps the row with the one above. For
            // example, index 2 moves to 1.
            StackPanel stackPanel = spFiles.Children[index] as System.Windows.Controls.StackPanel;
            spFiles.Children.Remove(stackPanel);
            spFiles.Children.Insert(index - 1, stackPanel);
            UpdateFileMoveIcons();
        }

        private void btnMoveFileDown_Click(object sender, RoutedEventArgs e)
        {
            if (spFiles.Children.Count <= 1)
            {
                return;
            }

            int index = GetFileToMove(sender);
            if (index < 0)
            {
                return;
            }

            // The last row cannot go lower, and index + 1 would fall outside the list.
            if (index + 1 >= spFiles.Children.Count)     // already at the bottom
            {
                return;
            }

            // After the removal, inserting at index + 1 places the row after its former next
            // neighbour. For example, [a, b, c] moving a gives [b, a, c].
            StackPanel stackPanel = spFiles.Children[index] as System.Windows.Controls.StackPanel;
            spFiles.Children.Remove(stackPanel);
            spFiles.Children.Insert(index + 1, stackPanel);
            UpdateFileMoveIcons();
        }

        public string Notes
        {
            get { return txtBoxNotes.Text; }
            set { txtBoxNotes.Text = value; }
        }

        /// <summary>
        /// The four command lists pass straight through to their command panels. The panels'
        /// Validate methods run from okButton_Click and tc_SelectionChanged.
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

        public List<FenmeTecCmd> FenmeTecCmdsTransitionNextItem
        {
            get { return fenmeTecTransitionNextCommands.FenmeTecCmds; }
            set { fenmeTecTransitionNextCommands.FenmeTecCmds = value; }
        }

        public List<FenmeTecCmd> FenmeTecCmdsTransitionPrevItem
        {
            get { return fenmeTecTransitionPreviousCommands.FenmeTecCmds; }
            set { fenmeTecTransitionPreviousCommands.FenmeTecCmds = value; }
        }

        private string BrowseForMediaLibraryFolder(string initialDirectory)
        {
            // Uses the Windows Forms folder picker, starting at the current folder. Creating new
            // folders is not offered.
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();

            folderBrowser.SelectedPath = initialDirectory;
            folderBrowser.ShowNewFolderButton = false;
            folderBrowser.Description = BrightAuthorUtils.GetLocalizedString("SelectMediaFilesFolder");
            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return folderBrowser.SelectedPath;
            }

            // Cancel returns an empty string, which the caller treats as no change.
            return string.Empty;
        }

        private void btnBrowseContentFolder_Click(object sender, RoutedEventArgs e)
        {
            string newDirectory = BrowseForMediaLibraryFolder(_mediaDirectory);
            if (newDirectory != string.Empty)
            {
                // Attempt to preserve what auto fill items have currently been chosen.
                _mediaDirectory = newDirectory;

                switch (_mediaType)
                {
                    case "allMedia":
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.AllFiles, _mediaDirectory);
                        break;

                    case "video":
                    default:
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Video, _mediaDirectory);
                        break;
                    case "image":
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, _mediaDirectory);
                        break;
                    case "audio":
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Audio, _mediaDirectory);
                        break;
                }

                txtBoxContentFolder.Text = BrightAuthorUtils.GetShortenedFileName(_mediaDirectory, 60);

                // Captures the current row selections before rescanning. UpdateFileList clears the
                // shared source, which would drop those selections.
                _mediaListPlaylistItems.Clear();

                // Save the existing media now, prior to clearing it.
                foreach (StackPanel panel in spFiles.Children)
                {
                    ComboBox cb = (ComboBox)LogicalTreeHelper.FindLogicalNode(panel, "cbFileNames");
                    
                    if (cb.SelectedIndex >= 0)
                    {
                        FilePlaylistItem item = (FilePlaylistItem)cb.Items[cb.SelectedIndex];

                        _mediaListPlaylistItems.Add(item);

                        // Also create a media list dictionary.
                        if (!_mediaListDictionary.ContainsKey(item.FilePath))
                        {
                            _mediaListDictionary.Add(item.FilePath, item);
                        }
                    }
                }

                UpdateMediaLibraryFileList();

                UpdateFileList();

                // Reset any previously chosen media items.
                int i = 0;
                foreach (StackPanel panel in spFiles.Children)
                {
                    ComboBox cb = (ComboBox)LogicalTreeHelper.FindLogicalNode(panel, "cbFileNames");

                    // Each row is pointed at the shared source again before its selection is
                    // restored.
                    cb.ItemsSource = _allMediaPlaylistItems;

                    if (i < _mediaListPlaylistItems.Count)
                    {
                        FilePlaylistItem item = _mediaListPlaylistItems[i];

                        int j = 0;
                        int selectedIndex = -1;
                        // Looks up the captured file by path in the rebuilt source. The lookup
                        // succeeds because captured paths are in the dictionary.
                        foreach (FilePlaylistItem filePlaylistItem in _allMediaPlaylistItems)
                        {
                            if (filePlaylistItem.FilePath == item.FilePath)
                            {
                                selectedIndex = j;
                                break;
                            }
                            j++;
                        }

                        if (selectedIndex < 0)
                        {
                            selectedIndex = 0;
                            cb.SelectedIndex = selectedIndex;
                        }

                        else
                        {
                            cb.SelectedIndex = selectedIndex;
                        }
                    }
                    else
                    {
                        // Rows beyond the captured count are left blank.
                        cb.SelectedIndex = -1;
                    }

                    i++;
                }
            }
        }

        private void UpdateMediaLibraryFileList()
        {
            _mediaLibraryPlaylistItems.Clear();

            // Lists only files directly in the folder, not in subfolders.
            foreach (string filePath in System.IO.Directory.GetFiles(_mediaDirectory))
            {
                FilePlaylistItem mediaItem = null;

                string fileName = new System.IO.FileInfo(filePath).Name;

                // A file is tried as video, then image, then audio. After a match that the media
                // type accepts, continue skips the later checks, so each file is added at most
                // once. A video file in an image list falls through and is not added.
                if (BrightAuthorUtils.IsVideoFile(filePath))
                {
                    if (_mediaType == "video" || _mediaType == "allMedia")
                    {
                        mediaItem = new VideoPlaylistItem(fileName, filePath, "", UserPreferences.VideoDisplayMode, true, false);
                        _mediaLibraryPlaylistItems.Add(mediaItem);
                        continue;
                    }
                }
                if (BrightAuthorUtils.IsImageFile(filePath))
                {
                    if (_mediaType == "image" || _mediaType == "allMedia")
                    {
                        // Library image items get empty timing strings. ErrorsFound gives resized
                        // images the user defaults instead.
                        mediaItem = new ImagePlaylistItem(fileName, filePath, "", "", "", false);
                        _mediaLibraryPlaylistItems.Add(mediaItem);
                        continue;
                    }
                }
                if (BrightAuthorUtils.IsAudioFile(filePath))
                {
                    if (_mediaType == "audio" || _mediaType== "allMedia")
                    {
                        mediaItem = new AudioPlaylistItem(fileName, filePath, "", false);
                        _mediaLibraryPlaylistItems.Add(mediaItem);
                    }
                }
            }
        }

        private void NavigationEventChanged(ComboBox cb, TextBlock tbParameter, TextBox txtBoxParameter, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber, TextBlock tbParameter2, TextBox txtBoxParameter2, ref int validationRules)
        {
            // Shows the controls this side's selected event needs and sets that side's validation
            // rules through the ref. A selection of -1 changes nothing.
            int index = cb.SelectedIndex;
            if (index >= 0)   // Index of -1 means nothing is selected.
            {
                object e = ((ComboBoxItem)cb.Items[index]).Tag;
                // "None" and user-defined events hide every parameter control, clear the rules and
                // return early, so the prompt is not shown again at the end.
                if (e == null || e is UserDefinedEvent)
                {
                    tbParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    tbParameter2.Visibility = Visibility.Collapsed;
                    txtBoxParameter2.Visibility = Visibility.Collapsed;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    validationRules = 0;
                    return;
                }
                else if (e is BPUserEvent)
                {
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                    validationRules = 0;
                    cbBPButtonNumber.Visibility = Visibility.Visible;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    // Switching to a button event clears any typed parameter.
                    txtBoxParameter.Text = string.Empty;
                    tbParameter2.Visibility = Visibility.Collapsed;
                    txtBoxParameter2.Visibility = Visibility.Collapsed;
                    // The buttons 4 to 10 on both the next and previous sides are shown or hidden
                    // here, whichever side changed. The other side's choice does not affect this.
                    if ((e as BPUserEvent).BPType == BPType.BP200)
                    {
                        // BP200 can't use 4-10
                        btnNextBtn4.Visibility = Visibility.Collapsed;
                        btnNextBtn5.Visibility = Visibility.Collapsed;
                        btnNextBtn6.Visibility = Visibility.Collapsed;
                        btnNextBtn7.Visibility = Visibility.Collapsed;
                        btnNextBtn8.Visibility = Visibility.Collapsed;
                        btnNextBtn9.Visibility = Visibility.Collapsed;
                        btnNextBtn10.Visibility = Visibility.Collapsed;
                        btnPrevBtn4.Visibility = Visibility.Collapsed;
                        btnPrevBtn5.Visibility = Visibility.Collapsed;
                        btnPrevBtn6.Visibility = Visibility.Collapsed;
                        btnPrevBtn7.Visibility = Visibility.Collapsed;
                        btnPrevBtn8.Visibility = Visibility.Collapsed;
                        btnPrevBtn9.Visibility = Visibility.Collapsed;
                        btnPrevBtn10.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        btnNextBtn4.Visibility = Visibility.Visible;
                        btnNextBtn5.Visibility = Visibility.Visible;
                        btnNextBtn6.Visibility = Visibility.Visible;
                        btnNextBtn7.Visibility = Visibility.Visible;
                        btnNextBtn8.Visibility = Visibility.Visible;
                        btnNextBtn9.Visibility = Visibility.Visible;
                        btnNextBtn10.Visibility = Visibility.Visible;
                        btnPrevBtn4.Visibility = Visibility.Visible;
                        btnPrevBtn5.Visibility = Visibility.Visible;
                        btnPrevBtn6.Visibility = Visibility.Visible;
                        btnPrevBtn7.Visibility = Visibility.Visible;
                        btnPrevBtn8.Visibility = Visibility.Visible;
                        btnPrevBtn9.Visibility = Visibility.Visible;
                        btnPrevBtn10.Visibility = Visibility.Visible;
                    }
                }
                else if (e is GPIOUserEvent)
                {
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                    validationRules = 0;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Visible;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Text = string.Empty;
                    tbParameter2.Visibility = Visibility.Collapsed;
                    txtBoxParameter2.Visibility = Visibility.Collapsed;
                }
                else if (e is TwoParameterUserEvent)
                {
                    TwoParameterUserEvent twoParameterEvent = e as TwoParameterUserEvent;
                    tbParameter.Visibility = Visibility.Visible;
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString(twoParameterEvent.PromptI18NResource);
                    validationRules = twoParameterEvent.ValidationRules;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Visible;
                    txtBoxParameter.Text = string.Empty;
                    tbParameter2.Visibility = Visibility.Visible;
                    txtBoxParameter2.Visibility = Visibility.Visible;
                    txtBoxParameter2.Text = string.Empty;
                }
                else if (e is SimpleUserEvent)
                {
                    SimpleUserEvent simpleEvent = e as SimpleUserEvent;
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString(simpleEvent.PromptI18NResource);
                    validationRules = simpleEvent.ValidationRules;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Visible;
                    txtBoxParameter.Text = string.Empty;
                    tbParameter2.Visibility = Visibility.Collapsed;
                    txtBoxParameter2.Visibility = Visibility.Collapsed;
                }

                // Reached by every branch except the early return, so the prompt stays visible for
                // button, GPIO and text parameter events.
                tbParameter.Visibility = Visibility.Visible;
            }
        }

        private void cbNextEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Next and previous each pass their own controls and their own rules field.
            NavigationEventChanged(cbNextEvent, tbNextParameter, txtBoxNextParameter, cbNextBPButtonNumber, cbNextGPIOButtonNumber, tbNextSerialLabel, txtBoxNextSerialParameter, ref _nextNavigationValidationRules);
        }

        private void cbPreviousEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbPreviousEvent, tbPreviousParameter, txtBoxPreviousParameter, cbPreviousBPButtonNumber, cbPreviousGPIOButtonNumber, tbPrevSerialLabel, txtBoxPrevSerialParameter, ref _previousNavigationValidationRules);
        }

        private void SetEmbeddedPlaylistElementVisibility()
        {
            // Video and audio show "advance on media end" and hide the image timeout, transition
            // and duration. Image and unknown types show the reverse. "allMedia" shows all of
            // them.
            switch (_mediaType)
            {
                case "video":
                        tbAdvanceOnMediaEnd.Visibility = Visibility.Visible;
                        cbAdvanceOnMediaEnd.Visibility = Visibility.Visible;
                        tbAdvanceOnImageTimeout.Visibility = Visibility.Collapsed;
                        cbAdvanceOnImageTimeout.Visibility = Visibility.Collapsed;
                        tbImageTimeout.Visibility = Visibility.Collapsed;
                        txtImageTimeout.Visibility = Visibility.Collapsed;
                        tbSupport4K.Visibility = Visibility.Collapsed;
                        cbSupport4K.Visibility = Visibility.Collapsed;
                        txtBlockTransition.Visibility = Visibility.Collapsed;
                        cbSlideTransition.Visibility = Visibility.Collapsed;
                        txtBlockTransitionDuration.Visibility = Visibility.Collapsed;
                        txtBoxTransitionDuration.Visibility = Visibility.Collapsed;
                        break;
                    case "allMedia":
                        tbAdvanceOnMediaEnd.Visibility = Visibility.Visible;
                        cbAdvanceOnMediaEnd.Visibility = Visibility.Visible;
                        tbAdvanceOnImageTimeout.Visibility = Visibility.Visible;
                        cbAdvanceOnImageTimeout.Visibility = Visibility.Visible;
                        tbImageTimeout.Visibility = Visibility.Visible;
                        txtImageTimeout.Visibility = Visibility.Visible;
                        tbSupport4K.Visibility = Visibility.Visible;
                        cbSupport4K.Visibility = Visibility.Visible;
                        txtBlockTransition.Visibility = Visibility.Visible;
                        cbSlideTransition.Visibility = Visibility.Visible;
                        txtBlockTransitionDuration.Visibility = Visibility.Visible;
                        txtBoxTransitionDuration.Visibility = Visibility.Visible;
                        break;
                    case "image":
                    default:
                        tbAdvanceOnMediaEnd.Visibility = Visibility.Collapsed;
                        cbAdvanceOnMediaEnd.Visibility = Visibility.Collapsed;
                        tbAdvanceOnImageTimeout.Visibility = Visibility.Visible;
                        cbAdvanceOnImageTimeout.Visibility = Visibility.Visible;
                        tbImageTimeout.Visibility = Visibility.Visible;
                        txtImageTimeout.Visibility = Visibility.Visible;
                        tbSupport4K.Visibility = Visibility.Collapsed;
                        cbSupport4K.Visibility = Visibility.Collapsed;
                        txtBlockTransition.Visibility = Visibility.Visible;
                        cbSlideTransition.Visibility = Visibility.Visible;
                        txtBlockTransitionDuration.Visibility = Visibility.Visible;
                        txtBoxTransitionDuration.Visibility = Visibility.Visible;
                        break;
                    case "audio":
                        tbAdvanceOnMediaEnd.Visibility = Visibility.Visible;
                        cbAdvanceOnMediaEnd.Visibility = Visibility.Visible;

                        tbAdvanceOnImageTimeout.Visibility = Visibility.Collapsed;
                        cbAdvanceOnImageTimeout.Visibility = Visibility.Collapsed;

                        tbImageTimeout.Visibility = Visibility.Collapsed;
                        txtImageTimeout.Visibility = Visibility.Collapsed;

                        tbSupport4K.Visibility = Visibility.Collapsed;
                        cbSupport4K.Visibility = Visibility.Collapsed;

                        txtBlockTransition.Visibility = Visibility.Collapsed;
                        cbSlideTransition.Visibility = Visibility.Collapsed;
                        txtBlockTransitionDuration.Visibility = Visibility.Collapsed;
                        txtBoxTransitionDuration.Visibility = Visibility.Collapsed;
                        break;
                }

            // Only "allMedia" shows the 4K option, and it is hidden again when the model lacks 4K
            // image support.
            if(!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.FourKImages))
            {
                tbSupport4K.Visibility = Visibility.Collapsed;
                cbSupport4K.Visibility = Visibility.Collapsed;
            }
        }

        // Make the 'Advance on Media End' item invisible.

        public void UndisplayAdvanceOnMediaEnd()
        {
            // SetEmbeddedPlaylistElementVisibility runs only in the constructor, so nothing shows
            // these again for the life of the dialog.
            tbAdvanceOnMediaEnd.Visibility = Visibility.Collapsed;
            cbAdvanceOnMediaEnd.Visibility = Visibility.Collapsed;
        }

        private void cbAdvanceOnImageTimeout_Checked(object sender, RoutedEventArgs e)
        {
            // only do this if type is either image or allmedia
            if (_mediaType == "image" || _mediaType == "allMedia")
            {
                SetImageTimeoutEnabling(true);
            }
        }

        private void cbAdvanceOnImageTimeout_Unchecked(object sender, RoutedEventArgs e)
        {
            // only do this if type is either image or allmedia
            if (_mediaType == "image" || _mediaType == "allMedia")
            {
                SetImageTimeoutEnabling(false);
            }
        }

        private void SetImageTimeoutEnabling(bool enable)
        {
            // The label and the field are enabled together. ErrorsFound checks the timeout only
            // while the field is enabled.
            tbImageTimeout.IsEnabled = enable;
            txtImageTimeout.IsEnabled = enable;
        }

        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes from combo boxes inside the tabs also reach this handler. An
            // unchanged tab index is ignored, which filters those out.
            if (tc.SelectedIndex < 0)
            {
                return;
            }

            if (tc.SelectedIndex == _lastSelectedTabIndex)
            {
                return;
            }

            // Moving to tab 0 or 2 validates the entry, exit, next and previous command panels in
            // that order. After each panel passes, its list is read and assigned back through its
            // property.
            if (tc.SelectedIndex == 0 || tc.SelectedIndex == 2)
            {
                // If a panel fails, this returns before _lastSelectedTabIndex is updated and
                // before the dialog position is recorded.
                if (!fenmeTecEntryCommands.Validate())
                {
                    return;
                }
                List<FenmeTecCmd> bscl = FenmeTecEntryCmds;
                FenmeTecEntryCmds = bscl;

                if (!fenmeTecExitCommands.Validate())
                {
                    return;
                }
                bscl = FenmeTecExitCmds;
                FenmeTecExitCmds = bscl;

                if (!fenmeTecTransitionNextCommands.Validate())
                {
                    return;
                }
                bscl = FenmeTecCmdsTransitionNextItem;
                FenmeTecCmdsTransitionNextItem = bscl;

                if (!fenmeTecTransitionPreviousCommands.Validate())
                {
                    return;
                }
                bscl = FenmeTecCmdsTransitionPrevItem;
                FenmeTecCmdsTransitionPrevItem = bscl;
            }

            // Records the accepted tab, then keeps the window at its current place through
            // TabItemReceivedFocus.
            _lastSelectedTabIndex = tc.SelectedIndex;

            TabItemReceivedFocus();
        }

        private void BuildLiveDataFeedNamesComboBox()
        {
            // Lists only feeds marked for content use. Tag and text are both the feed name.
            cbLiveDataFeedNames.Items.Clear();

            foreach (KeyValuePair<string, LiveDataFeed> kvp in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
            {
                LiveDataFeed liveDataFeed = kvp.Value;
                if (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.Content)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = liveDataFeed.Name;
                    item.Tag = liveDataFeed.Name;

                    cbLiveDataFeedNames.Items.Add(item);
                }
            }

            // The data feed option can be chosen only when at least one content feed exists.
            rbPopulateFromDataFeed.IsEnabled = cbLiveDataFeedNames.Items.Count > 0;
        }

        public bool PopulateFromMediaLibrary
        {
            // Both radio buttons are set explicitly, so the getter reflects the last value
            // assigned.
            get { return (bool)rbPopulateFromMediaLibrary.IsChecked; }
            set
            {
                rbPopulateFromMediaLibrary.IsChecked = value;
                rbPopulateFromDataFeed.IsChecked = !value;
            }
        }

        public string LiveDataFeedName
        {
            get
            {
                // Empty in library mode or when no feed is selected.
                string liveDataName = string.Empty;

                if (!PopulateFromMediaLibrary)
                {
                    int index = cbLiveDataFeedNames.SelectedIndex;
                    if (index >= 0)     // index of -1 means nothing was selected.
                    {
                        liveDataName = (string)((ComboBoxItem)cbLiveDataFeedNames.Items[index]).Tag;
                    }
                }

                return liveDataName;
            }
            set
            {
                // Selects the feed whose name matches. If none matches, the counter ends at the
                // item count.
                int i = 0;
                foreach (ComboBoxItem item in cbLiveDataFeedNames.Items)
                {
                    string liveDataName = (string)item.Tag;
                    if (liveDataName == value)
                    {
                        break;
                    }
                    i++;
                }

                cbLiveDataFeedNames.SelectedIndex = i;
            }
        }

        private void rbPopulateFromMediaLibrary_Checked(object sender, RoutedEventArgs e)
        {
            // Re-enabling the rows turns on every arrow, so the arrows are recomputed to disable
            // the first row's up and the last row's down.
            UpdateMediaFilesUIElementsEnabled(true);
            UpdateFileMoveIcons();
        }

        private void rbPopulateFromMediaLibrary_Unchecked(object sender, RoutedEventArgs e)
        {
            // Disables every row's combo box and buttons while the data feed mode is chosen.
            UpdateMediaFilesUIElementsEnabled(false);
        }

        private void UpdateMediaFilesUIElementsEnabled(bool enable)
        {
            if (spFiles == null)
            {
                // very first call is before the panel has been created, so just return
                return;
            }

            foreach (StackPanel panel in spFiles.Children)
            {
                // These names come from the row template.
                UpdateMediaFilesUIElementEnabled(panel, "cbFileNames", enable);
                UpdateMediaFilesUIElementEnabled(panel, "btnRemoveFile", enable);
                UpdateMediaFilesUIElementEnabled(panel, "btnMoveFileUp", enable);
                UpdateMediaFilesUIElementEnabled(panel, "btnMoveFileDown", enable);
            }
        }

        private void UpdateMediaFilesUIElementEnabled(StackPanel sp, string uiElementName, bool enable)
        {
            // FindLogicalNode returns null when the row has no element with that name, and that
            // case is skipped.
            DependencyObject ui = LogicalTreeHelper.FindLogicalNode(sp, uiElementName);
            if (ui != null && ui is UIElement)
            {
                (ui as UIElement).IsEnabled = enable;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies the stored target location once the window has loaded.
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        // This event causes the ScrollViewers Default dimensions to be cleared causing the content to set them after the layout pass

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Runs only when the window no longer sizes to its content, for example once it has a
            // fixed size.
            if ((sender as Window).SizeToContent == SizeToContent.Manual)
            {
                // Clear property value causes the value to be chosen after the layout pass
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                fenmeTecTransitionNextCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecTransitionNextCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                fenmeTecTransitionPreviousCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecTransitionPreviousCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                
                txtBoxNotes.ClearValue(TextBox.MinHeightProperty);
                txtBoxNotes.ClearValue(TextBox.MinWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Saves the current rectangle whenever the window closes, whether through OK or
            // Cancel, so the next dialog opens in the same place.
            BrightAuthor.Properties.Settings.Default.MediaListDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            BrightAuthor.Properties.Settings.Default.Save();
        }

        private void TabItemReceivedFocus()
        {
            // Copies the current position into the target, so the layout update keeps the window
            // where it is instead of moving it back to the saved spot.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }
    }
}
