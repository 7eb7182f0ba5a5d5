/*
 * Edits a playlist state whose content can differ per player: a name, a default live data feed
 * and, optionally, a separate dynamic-playlist feed for each networked device, plus notes, entry
 * and exit commands and an initial-state flag. The constructor indexes the caller's saved device
 * assignments by device name. Window_Loaded then collects the feeds that suit the zone type,
 * fetches devices from the network service and fills the default combo box. Each device row's
 * combo box registers itself when it loads and builds its own choices, and the DevicePlaylists
 * property later reads those registered combo boxes back. The search buttons refilter the bound
 * device list in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Diagnostics;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LocalizedPlaylistDlg.xaml
    /// </summary>
    public partial class LocalizedPlaylistDlg : Window
    {
        /// <summary>
        /// devicePlaylists holds earlier assignments, keyed here by DeviceName so each row's combo
        /// box can find its feed when it loads; a repeated device name makes Dictionary.Add throw
        /// out of the constructor.
        /// </summary>
        public LocalizedPlaylistDlg( bool interactive, string playlistName, string defaultPlaylistDataFeed, List<DevicePlaylist> devicePlaylists, String zoneType )
        {
            _zoneType = zoneType;
            _networkMgr = NetworkMgr.GetInstance();

            // A null default feed becomes the empty string, which cbDefaultPlaylist_Loaded treats
            // as a request to select the None item.
            if (defaultPlaylistDataFeed != null)
                _defaultPlaylistDataFeed = defaultPlaylistDataFeed;
            else
                _defaultPlaylistDataFeed = string.Empty;

            if (devicePlaylists != null)
            {
                foreach(DevicePlaylist devicePlaylist in devicePlaylists)
                {
                    _mapDeviceNameToDevicePlaylist.Add( devicePlaylist.DeviceName, devicePlaylist );
                }
            }
            InitializeComponent();

            // Restores the saved position and size, which Window_Closing writes back to the same
            // setting.
            _dialogTargetLocation.Initialize(Properties.Settings.Default.PlaylistDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            // Non-interactive states have no initial-state choice, so both the label and the check
            // box are hidden.
            if (!interactive)
            {
                tbSetInitialState.Visibility = Visibility.Collapsed;
                cbInitialState.Visibility = Visibility.Collapsed;
            }

            txtBoxPlaylistName.Text = playlistName;
            // The ItemsControl shows _devicePlaylists; searches change that collection's contents
            // rather than replacing it, so this binding stays in effect.
            icDevices.ItemsSource = _devicePlaylists;

            txtBoxPlaylistName.Focus();
        }

        #region properties
        public string PlaylistName
        {
            // Trimmed, so a name made only of spaces counts as blank in okButton_Click.
            get {  return txtBoxPlaylistName.Text.Trim(); }
        }

        public string DefaultPlaylistDataFeedName
        {
            get 
            {
                // Index 0 is the None item, whose Tag is a string; only later items carry a
                // LiveDataFeed. So index 0, or -1 when nothing is selected, yields the empty
                // string.
                if ( cbDefaultPlaylist.SelectedIndex > 0 )
                    return ((LiveDataFeed)((ComboBoxItem)cbDefaultPlaylist.Items[cbDefaultPlaylist.SelectedIndex]).Tag).Name;

                return string.Empty;
            }
        }

        public List<DevicePlaylist> DevicePlaylists
        {
            // Builds entries only for devices whose combo box has a real feed chosen, because
            // index 0 means use the default playlist. For example, with three device rows where
            // only one picks feed A, the list holds one entry naming that device and A.
            get 
            {
                List<DevicePlaylist> devicePlaylists = new List<DevicePlaylist>();

                // Only combo boxes registered in cbDynamicPlaylists_Loaded are read, so a row that
                // never loaded contributes nothing, even if the caller supplied an assignment for
                // it.
                foreach (KeyValuePair<string, System.Windows.Controls.ComboBox> kvp in _deviceDynamicPlaylistCB)
                {
                    string deviceName = kvp.Key;
                    System.Windows.Controls.ComboBox cb = kvp.Value;
                    if (cb.SelectedIndex > 0)
                    {
                        LiveDataFeed liveDataFeed = ((LiveDataFeed)((ComboBoxItem)cb.Items[cb.SelectedIndex]).Tag);

                        DevicePlaylist devicePlaylist = new DevicePlaylist();
                        devicePlaylist.DeviceName = deviceName;
                        devicePlaylist.DynamicPlaylistDataFeedName = liveDataFeed.Name;

                        devicePlaylists.Add(devicePlaylist);
                    }
                }

                return devicePlaylists;
            }
        }
        #endregion

        #region event handlers
        private void okButton_Click( object sender, RoutedEventArgs e )
        {
            // Both checks return without setting DialogResult, so the dialog stays open with focus
            // on the field to correct.
            if (PlaylistName == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"),BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxPlaylistName.Focus();
                return;
            }

            if ( DefaultPlaylistDataFeedName == String.Empty )
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DefaultPlaylistRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                cbDefaultPlaylist.Focus();
                return;
            }

            DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor covers the network call below; the catch block also clears it,
                // so a failure does not leave it set.
                Mouse.OverrideCursor = Cursors.Wait;

                _liveDataFeeds.Clear();
                _allLiveDataFeeds.Clear();
                _devicePlaylists.Clear();
                _allDevicePlaylists.Clear();

                // Audio zones list only feeds whose live dynamic playlist supports audio, and
                // every other zone lists only those that do not. Feeds without a live dynamic
                // playlist are never listed.
                bool prerollMode = false;
                if (_zoneType == "AudioOnly" || _zoneType == "EnhancedAudio")
                {
                    prerollMode = true;
                }
                foreach (KeyValuePair<string, LiveDataFeed> kvp in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
                {
                    LiveDataFeed ds = kvp.Value;
                    if (ds.LiveDynamicPlaylist != null && prerollMode == ds.LiveDynamicPlaylist.SupportsAudio)
                    {
                        _liveDataFeeds.Add(kvp.Value);
                        _allLiveDataFeeds.Add(kvp.Value);
                    }
                }

                // Each fetched unit becomes a row with an empty feed name; the feed it actually
                // gets is chosen by the row's combo box, which is seeded from the saved map.
                BrightAuthor.ALROVIKServices.UnitInfo[] alrovikDevices = this._networkMgr.BNMService.GetDevices(this._networkMgr.BNMCredentials);
                if (alrovikDevices != null)
                {
                    foreach (BrightAuthor.ALROVIKServices.UnitInfo unitInfo in alrovikDevices )
                    {
                        DevicePlaylist devicePlaylist = new DevicePlaylist();
                        devicePlaylist.DeviceName = unitInfo.Label;
                        devicePlaylist.BSUnitInfo = unitInfo;
                        devicePlaylist.DynamicPlaylistDataFeedName = string.Empty;
                        _devicePlaylists.Add(devicePlaylist);
                        _allDevicePlaylists.Add(devicePlaylist);
                    }
                }

                // The default combo box gets None at index 0 with a string Tag, then one item per
                // feed in list order, so feed i sits at index i+1. DefaultPlaylistDataFeedName and
                // cbDefaultPlaylist_Loaded both rely on that layout.
                ComboBoxItem item = new ComboBoxItem();
                item.Content = BrightAuthorUtils.GetLocalizedString("None");
                item.Tag = "None";
                cbDefaultPlaylist.Items.Add(item);

                foreach (LiveDataFeed liveDataFeed in _allLiveDataFeeds )
                {
                    item = new ComboBoxItem();
                    item.Content = liveDataFeed.Name;
                    item.Tag = liveDataFeed;
                    cbDefaultPlaylist.Items.Add(item);
                }

                Mouse.OverrideCursor = null;

                BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
            }
            catch
            {
                // Any failure above, including the device fetch, lands here: the cursor is
                // restored and a message is shown, and whatever was filled before the failure
                // stays.
                Mouse.OverrideCursor = null;
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UnableToLoadPlaylists"));
            }
        }
        #endregion
        
        #region window layout logic
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Once SizeToContent is Manual, as WPF sets it after the user resizes the window,
            // removing these local default sizes lets the command lists and notes box follow the
            // window instead of keeping their preset dimensions.
            if ((sender as Window).SizeToContent == SizeToContent.Manual)
            {
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecEntryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecExitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                txtBoxNotes.ClearValue(FrameworkElement.MinHeightProperty);
                txtBoxNotes.ClearValue(FrameworkElement.MinWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // save win state to prefs when closing
            BrightAuthor.Properties.Settings.Default.PlaylistDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            BrightAuthor.Properties.Settings.Default.Save();
        }
        #endregion

        /// <summary>
        /// Runs for each device row's combo box, whose Tag is that row's DevicePlaylist. The
        /// dictionary keeps the latest combo box per device name, and an earlier box for the same
        /// device is kept aside here so its selection can be carried over.
        /// </summary>
        private void cbDynamicPlaylists_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbDynamicPlaylist = (ComboBox)sender;
            String deviceName = (cbDynamicPlaylist.Tag as DevicePlaylist).DeviceName;

            try
            {
                ComboBox previousCB = null;
                _deviceDynamicPlaylistCB.TryGetValue(deviceName, out previousCB);
                _deviceDynamicPlaylistCB[deviceName] = cbDynamicPlaylist;

                // A combo box that loads again keeps its items and selection.
                if (cbDynamicPlaylist.Items.Count > 0)
                    return;

                // Item 0 means use the default playlist, and each feed follows at its list
                // position plus one.
                ComboBoxItem item = new ComboBoxItem();
                item.Content = BrightAuthorUtils.GetLocalizedString("UseDefaultPlaylist");
                item.Tag = "useDefaultPlaylist";
                cbDynamicPlaylist.Items.Add(item);

                string dynamicPlaylistDataFeedName = string.Empty;
                // Chooses the selection source. A different combo box previously registered for
                // this device comes first, and its chosen feed name is copied (empty when it was
                // on the default). Otherwise the caller's saved assignment is used, and otherwise
                // item 0 stays selected.
                if (previousCB != null && previousCB != cbDynamicPlaylist)
                {
                    if (previousCB.SelectedIndex > 0)
                        dynamicPlaylistDataFeedName = ((LiveDataFeed)((ComboBoxItem)previousCB.Items[previousCB.SelectedIndex]).Tag).Name;
                }
                else if (_mapDeviceNameToDevicePlaylist.ContainsKey(deviceName))
                {
                    dynamicPlaylistDataFeedName = _mapDeviceNameToDevicePlaylist[deviceName].DynamicPlaylistDataFeedName;
                }

                // Example: feeds [A, B] with the name B give the items [default, A, B] and select
                // index 2, while a name that matches no feed leaves index 0. If two feeds share
                // the name, the later one is selected.
                int index = 1;
                int selectedItemIndex = 0;
                foreach (LiveDataFeed liveDataFeed in _liveDataFeeds)
                {
                    item = new ComboBoxItem();
                    item.Content = liveDataFeed.Name;
                    item.Tag = liveDataFeed;

                    cbDynamicPlaylist.Items.Add(item);
                    if (liveDataFeed.Name == dynamicPlaylistDataFeedName)
                        selectedItemIndex = index;

                    index++;
                }

                cbDynamicPlaylist.SelectedIndex = selectedItemIndex;
            }
            catch (System.ArgumentException e1)
            {
                // Errors are only traced, and the combo box keeps whatever items were added before
                // the failure.
                System.Diagnostics.Trace.WriteLine("ArgumentException in LocalizedPlaylistDlg.cs::cbDynamicPlaylists_Loaded: " + e1.Message);
            }
            catch (Exception e2)
            {
                System.Diagnostics.Trace.WriteLine("unexpected exception in LocalizedPlaylistDlg.cs::cbDynamicPlaylists_Loaded: " + e2.Message);
            }
        }

        private void cbDefaultPlaylist_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty name selects None at index 0.
            if (_defaultPlaylistDataFeed == string.Empty)
            {
                cbDefaultPlaylist.SelectedIndex = 0;
                return;
            }

            // index starts at 1 and counts only items tagged with a LiveDataFeed, skipping the
            // string-tagged None entry, so it equals the matching item's position. A name that
            // matches no item leaves the selection unchanged.
            int index = 1;
            foreach (ComboBoxItem item in cbDefaultPlaylist.Items)
            {
                if (!(item.Tag is LiveDataFeed))
                    continue;

                if ((item.Tag as LiveDataFeed).Name == _defaultPlaylistDataFeed)
                {
                    cbDefaultPlaylist.SelectedIndex = index;
                    return;
                }

                index++;
            }
        }

        public string Notes
        {
            get {return txtBoxNotes.Text;}
            set {txtBoxNotes.Text = value;}
        }

        /// <summary>
        /// Passes straight through to the entry-commands control; the tab handler assigns the value
        /// back to itself after validation.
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

        public bool InitialState
        {
            get { return (bool)cbInitialState.IsChecked; }

            set
            {
                cbInitialState.IsChecked = value;
            }
        }

        /// <summary>
        /// Remembers the last tab so the handler below can ignore SelectionChanged events that
        /// bubble up from combo boxes and other selectors inside the tabs, because those leave
        /// tc.SelectedIndex unchanged.
        /// </summary>
        int _lastSelectedTabIndex = 0;
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0)
                return;

            // if the selected tab has not changed, do nothing
            if (tc.SelectedIndex == _lastSelectedTabIndex)
                return;

            // Moving to tab 0 or 2 validates both command lists and writes each one back through
            // its property. If either check fails, the handler returns before recording the new
            // index, so that change is neither remembered nor followed by a relayout.
            if ( tc.SelectedIndex == 0 || tc.SelectedIndex == 2 )
            {
                if ( !fenmeTecEntryCommands.Validate() )
                {
                    return;
                }

                FenmeTecEntryCmds = FenmeTecEntryCmds;

                if ( !fenmeTecExitCommands.Validate() )
                {
                    return;
                }

                FenmeTecExitCmds = FenmeTecExitCmds;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;

            TabItemReceivedFocus();
        }

        private void TabItemReceivedFocus()
        {
            // Records the window's current position first, so the relayout keeps the dialog where
            // it is now.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }
        private void btnSearchByPlayerName_Click(object sender, RoutedEventArgs e)
        {
            // Filters the full device list by UnitName using string.Contains, which is ordinal and
            // case-sensitive; an empty term matches every device. _devicePlaylists is then
            // refilled in place so the bound rows update.
            string searchTerm = this.txtBoxPlayerNameSearchTerm.Text;

            List<DevicePlaylist> matchedDevicePlaylists = new List<DevicePlaylist>();

            IEnumerable<DevicePlaylist> query = _allDevicePlaylists.Where(devicePlaylist => devicePlaylist.UnitName.Contains(searchTerm));
            foreach (DevicePlaylist d in query)
            {
                matchedDevicePlaylists.Add( d );
            }

            _devicePlaylists.Clear();
            foreach(DevicePlaylist devicePlaylist in matchedDevicePlaylists)
            {
                _devicePlaylists.Add(devicePlaylist);
            }


        }

        /// <summary>
        /// Matches against the caller's saved assignments, not the current combo selections. A
        /// fetched device is listed only when its name is in the saved map and that saved entry's
        /// feed name contains the term. The listed object is the saved entry, which first receives
        /// the fetched device's BSUnitInfo. An empty term shows every fetched device.
        /// </summary>
        private void btnSearchByPlaylistName_Click(object sender, RoutedEventArgs e)
        {
            // get the search term
            string searchTerm = this.txtBoxPlaylistSearchTerm.Text;

            ObservableCollection<DevicePlaylist> matchedDevicePlaylists = new ObservableCollection<DevicePlaylist>();
            if ( searchTerm != string.Empty )
            {
                foreach( DevicePlaylist devicePlaylist in _allDevicePlaylists)
                {
                    string deviceName = devicePlaylist.DeviceName;
                    if ( _mapDeviceNameToDevicePlaylist.ContainsKey(deviceName))
                    {
                        DevicePlaylist d = _mapDeviceNameToDevicePlaylist[deviceName];
                        if ( d.DynamicPlaylistDataFeedName.Contains(searchTerm) )
                        {
                            d.BSUnitInfo = devicePlaylist.BSUnitInfo;
                            matchedDevicePlaylists.Add(d);
                        }
                    }
                }
            }
            else
            {
                // This refers to the full list itself, which is only read below, while
                // _devicePlaylists, a separate collection, is cleared and refilled.
                matchedDevicePlaylists = _allDevicePlaylists;
            }
            _devicePlaylists.Clear();
            foreach (DevicePlaylist devicePlaylist in matchedDevicePlaylists)
            {
                _devicePlaylists.Add(devicePlaylist);
            }
        }

        /// <summary>
        /// Clearing a term does not refilter anything; the rows stay as last searched until a
        /// search button is clicked again.
        /// </summary>
        private void btnClearPlaylistSearchNames_Click(object sender, RoutedEventArgs e)
        {
            this.txtBoxPlaylistSearchTerm.Text = string.Empty;
        }

        private void btnClearPlayerSearchNames_Click(object sender, RoutedEventArgs e)
        {
            this.txtBoxPlayerNameSearchTerm.Text = string.Empty;
        }


        #region data members
        private NetworkMgr _networkMgr;
        private string _zoneType = String.Empty;
        private string _defaultPlaylistDataFeed;
        /// <summary>
        /// _liveDataFeeds supplies each device row's choices and _allLiveDataFeeds supplies the
        /// default combo box; Window_Loaded fills both with the same feeds.
        /// </summary>
        private ObservableCollection<LiveDataFeed> _liveDataFeeds = new ObservableCollection<LiveDataFeed>();
        private ObservableCollection<LiveDataFeed> _allLiveDataFeeds = new ObservableCollection<LiveDataFeed>();
        /// <summary>
        /// _devicePlaylists is the bound and possibly filtered view, while _allDevicePlaylists
        /// holds every device fetched in Window_Loaded.
        /// </summary>
        private ObservableCollection<DevicePlaylist> _devicePlaylists = new ObservableCollection<DevicePlaylist>();
        private ObservableCollection<DevicePlaylist> _allDevicePlaylists = new ObservableCollection<DevicePlaylist>();
        /// <summary>
        /// The latest combo box loaded for each device name, read back by the DevicePlaylists
        /// property.
        /// </summary>
        private Dictionary<string, System.Windows.Controls.ComboBox> _deviceDynamicPlaylistCB = new Dictionary<string, System.Windows.Controls.ComboBox>();
        /// <summary>
        /// Assignments passed to the constructor, keyed by device name. After construction they are
        /// only read, except for the BSUnitInfo that the playlist search sets.
        /// </summary>
        private Dictionary<string, DevicePlaylist> _mapDeviceNameToDevicePlaylist = new Dictionary<string, DevicePlaylist>();
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
        #endregion
    }
}
