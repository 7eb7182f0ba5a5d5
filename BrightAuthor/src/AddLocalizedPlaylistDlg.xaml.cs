/*
 * Collects a playlist name, an optional default dynamic playlist and per-device dynamic playlist
 * overrides for the units in the network's active groups. The constructor copies the caller's
 * default and indexes the caller's device assignments by device name. Window_Loaded fetches the
 * dynamic playlists and the group units from the network service and fills the default combo box.
 * Each per-device combo box, generated by icDevices over _devicePlaylists, fills itself in its own
 * Loaded handler from _dynamicPlaylistList, so that list has to be filled before those boxes load.
 * After the dialog closes, DefaultPlaylist and DevicePlaylists turn the combo box selections back
 * into MediaRSSSpec values, treating index 0 as "no playlist chosen".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;

using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddLocalizedPlaylistDlg.xaml
	/// </summary>
	public partial class AddLocalizedPlaylistDlg : Window
	{
        /// <summary>
        /// Supplies both the service proxy and the credentials for every service call in
        /// Window_Loaded.
        /// </summary>
        private NetworkMgr _networkMgr = null;
        /// <summary>
        /// A Clone of the caller's spec, or one with empty Name and Url when none was given;
        /// cbDefaultPlaylist_Loaded matches its Url to preselect an entry.
        /// </summary>
        private MediaRSSSpec _defaultPlaylist = null;
        /// <summary>
        /// Playlists from the service, added to every combo box in this same order after one
        /// leading entry, so combo index i greater than 0 maps to element i - 1.
        /// </summary>
        private ObservableCollection<ALROVIKServices.DynamicPlaylist> _dynamicPlaylistList = new ObservableCollection<ALROVIKServices.DynamicPlaylist>();
        /// <summary>
        /// Bound to icDevices; one entry per unit, rebuilt from the service on each Window_Loaded.
        /// </summary>
        private ObservableCollection<DevicePlaylist> _devicePlaylists = new ObservableCollection<DevicePlaylist>();

        /// <summary>
        /// Per-device combo boxes, registered as each one loads; DevicePlaylists reads the
        /// selections from here, so a device whose box never loaded is not reported.
        /// </summary>
        private Dictionary<string, ComboBox> _deviceDynamicPlaylistCB = new Dictionary<string,ComboBox>();

        /// <summary>
        /// Used only to preselect each device's combo box; Add throws ArgumentException if the
        /// caller passes two entries with the same DeviceName.
        /// </summary>
        private Dictionary<string, DevicePlaylist> _mapDeviceNameToDevicePlaylist = new Dictionary<string,DevicePlaylist>();

        public AddLocalizedPlaylistDlg(bool interactive, string playlistName, MediaRSSSpec defaultPlaylist, List<DevicePlaylist> devicePlaylists)
		{
			_networkMgr = NetworkMgr.GetInstance();

            if (defaultPlaylist != null)
            {
                _defaultPlaylist = defaultPlaylist.Clone();
            }
            else
            {
                _defaultPlaylist = new MediaRSSSpec()
                {
                    Name = string.Empty,
                    Url = string.Empty
                };
            }

            // A null list is allowed and simply leaves every device on "Use default playlist".
            if (devicePlaylists != null)
            {
                foreach (DevicePlaylist devicePlaylist in devicePlaylists)
                {
                    _mapDeviceNameToDevicePlaylist.Add(devicePlaylist.DeviceName, devicePlaylist);                
                }
            }
            
            InitializeComponent();

            // In non-interactive mode the initial-state check box and the advanced expander are
            // hidden but still exist, so InitialState and FenmeTecCmds keep working.
            if (interactive == false)
            {
                tbSetInitialState.Visibility =  Visibility.Hidden;
                cbInitialState.Visibility = Visibility.Hidden;
                expanderAdvanced.Visibility = Visibility.Hidden;
            }

            txtBoxPlaylistName.Text = playlistName;

            // Bound while still empty; the ObservableCollection notifies the items control when
            // Window_Loaded adds the devices later.
            icDevices.ItemsSource = _devicePlaylists;

			txtBoxPlaylistName.Focus();
		}


		public string PlaylistName
		{
			get
			{
				return txtBoxPlaylistName.Text;
			}
		}

		public MediaRSSSpec DefaultPlaylist
		{
			get
			{
				// Index 0 is the "None" entry and -1 means nothing selected; both give an empty
				// spec. Selecting index 2 returns the second fetched playlist, with its FilePath
				// as Url.
				if (cbDefaultPlaylist.SelectedIndex > 0)
				{
					ALROVIKServices.DynamicPlaylist dynamicPlaylist = (ALROVIKServices.DynamicPlaylist) ((ComboBoxItem)cbDefaultPlaylist.Items[cbDefaultPlaylist.SelectedIndex]).Tag;
					return new MediaRSSSpec()
					{
						Name = dynamicPlaylist.Name,
						Url = dynamicPlaylist.FilePath
					};
				}
				else
				{
                    return new MediaRSSSpec()
                    {
                        Name = string.Empty,
                        Url = string.Empty
                    };
				}
			}
		}

        /// <summary>
        /// Only devices moved off "Use default playlist" are returned, so an empty list means every
        /// device uses the default; order follows the dictionary's enumeration.
        /// </summary>
        public List<DevicePlaylist> DevicePlaylists
        {
            get
            {
                List<DevicePlaylist> devicePlaylists = new List<DevicePlaylist>();
                
                foreach (var kv in _deviceDynamicPlaylistCB)
                {
                    string deviceName = kv.Key;
                    ComboBox comboBoxDynamicPlaylist = kv.Value;
                    if (comboBoxDynamicPlaylist.SelectedIndex > 0)
                    {
                        ALROVIKServices.DynamicPlaylist dynamicPlaylist = (ALROVIKServices.DynamicPlaylist) ((ComboBoxItem)comboBoxDynamicPlaylist.Items[comboBoxDynamicPlaylist.SelectedIndex]).Tag;
                        devicePlaylists.Add(new DevicePlaylist()
                        {
                            DeviceName = deviceName,
                            DynamicPlaylistSpec = new MediaRSSSpec()
                            {
                                Name = dynamicPlaylist.Name,
                                Url = dynamicPlaylist.FilePath
                            }
                        });
                    }
                }

                return devicePlaylists;
            }
        }

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Only an exactly empty name is rejected; a name of spaces passes.
			if (txtBoxPlaylistName.Text == string.Empty)
			{
				System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxPlaylistName.Focus();
				return;
			}
			this.DialogResult = true;
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// load a list of all the dynamic Playlists that are available
				Mouse.OverrideCursor = Cursors.Wait;
				// Both collections are cleared so a repeated load does not duplicate playlists or
				// devices.
				_dynamicPlaylistList.Clear();
                _devicePlaylists.Clear();
                 
				// Any exception from here to the end of the try block, including a null array from
				// the service, lands in the catch, which resets the cursor and shows one message;
				// entries added before the failure stay in place.
				ALROVIKServices.DynamicPlaylist[] dynamicPlaylistArray = _networkMgr.BNMService.GetDynamicPlaylists(_networkMgr.BNMCredentials);
				foreach (ALROVIKServices.DynamicPlaylist dynamicPlaylist in dynamicPlaylistArray)
				{
					ALROVIKServices.DynamicPlaylist dynamicPlaylistCopy = dynamicPlaylist;
					_dynamicPlaylistList.Add(dynamicPlaylistCopy);
				}

                // load a list of devices in the current group
                GroupInfo[] groupInfo_list = _networkMgr.BNMService.GetActiveGroupUnitStatus(_networkMgr.BNMCredentials, DateTime.Now.AddDays(-1));
                foreach (GroupInfo groupInfo in groupInfo_list)
                {
                    foreach (ALROVIKServices.UnitInfo unitInfo in groupInfo.UnitList)
                    {
                        // Each device starts with an empty spec here; its actual assignment is
                        // shown by cbDynamicPlaylists_Loaded from _mapDeviceNameToDevicePlaylist.
                        _devicePlaylists.Add(new DevicePlaylist()
                        {
                            DeviceName = unitInfo.Label,
                            BSUnitInfo = unitInfo,
                            DynamicPlaylistSpec = new MediaRSSSpec() { Name = string.Empty, Url = string.Empty }
                        }
                        );
                    }
                }


				// set the items for the default playlist combo box
				ComboBoxItem cbItem = new ComboBoxItem();
				// Tagged with a string instead of a playlist, so cbDefaultPlaylist_Loaded's type
				// test skips it and DefaultPlaylist never reads it.
				cbItem.Content = "None";
                cbItem.Tag = "None";
				cbDefaultPlaylist.Items.Add(cbItem);

				foreach (ALROVIKServices.DynamicPlaylist dynamicPlaylist in _dynamicPlaylistList)
				{
					cbItem = new ComboBoxItem();
					cbItem.Content = dynamicPlaylist.Name;
					cbItem.Tag = dynamicPlaylist;
					cbDefaultPlaylist.Items.Add(cbItem);
				}

				// Reset on the success path as well, since Mouse.OverrideCursor stays in force
				// until cleared.
				Mouse.OverrideCursor = null;
			}
			catch
			{
				Mouse.OverrideCursor = null;
                string txt = BrightAuthorUtils.GetLocalizedString("UnableToLoadPlaylists");
                MessageBox.Show( txt );
			}
		}

        /// <summary>
        /// Relies on the combo box's Tag holding the device's DevicePlaylist; a box with another
        /// Tag makes devicePlaylist null and the next line throws.
        /// </summary>
        private void cbDynamicPlaylists_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBoxDynamicPlaylist = (ComboBox)sender;
            DevicePlaylist devicePlaylist = comboBoxDynamicPlaylist.Tag as DevicePlaylist;
            string deviceName = devicePlaylist.DeviceName;

            // Registered before the items are added, so DevicePlaylists can read this box under
            // the device name it shows.
            _deviceDynamicPlaylistCB.Add(deviceName, comboBoxDynamicPlaylist);

            // set the items for the device playlist combo box
            ComboBoxItem cbItem = new ComboBoxItem();
            cbItem.Content = "Use default playlist";
            cbItem.Tag = "useDefaultPlaylist";
            comboBoxDynamicPlaylist.Items.Add(cbItem);

            // Per-device preselection matches by playlist Name, while the default combo box
            // matches by FilePath.
            string deviceDynamicPlaylistName = string.Empty;
            if (_mapDeviceNameToDevicePlaylist.ContainsKey(deviceName))
            {
                deviceDynamicPlaylistName = _mapDeviceNameToDevicePlaylist[deviceName].DynamicPlaylistSpec.Name;
            }

            // Starts at 1 to skip the "Use default playlist" entry. With playlists [A, B, C] and a
            // saved assignment of B, the items are default, A, B, C and index 2 is selected; with
            // no match the box stays on 0, and if names repeat the last match wins.
            int index = 1;
            int selectedIndex = 0;
            foreach (ALROVIKServices.DynamicPlaylist dynamicPlaylist in _dynamicPlaylistList)
            {
                cbItem = new ComboBoxItem();
                cbItem.Content = dynamicPlaylist.Name;
                cbItem.Tag = dynamicPlaylist;
                comboBoxDynamicPlaylist.Items.Add(cbItem);

                if (dynamicPlaylist.Name == deviceDynamicPlaylistName)
                {
                    selectedIndex = index;
                }
                index++;
            }

            comboBoxDynamicPlaylist.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// An empty Name selects "None"; otherwise the first playlist whose FilePath equals the
        /// saved Url is selected, and with no match the selection is left unchanged.
        /// </summary>
        private void cbDefaultPlaylist_Loaded(object sender, RoutedEventArgs e)
        {
            if (_defaultPlaylist.Name == string.Empty)
            {
                cbDefaultPlaylist.SelectedIndex = 0;
            }
            else
            {
                // Counts only playlist items, starting at 1 to account for the "None" entry the
                // type test skips; with items None, A, B and a saved Url equal to B's FilePath, B
                // gets index 2.
                int index = 1;
                foreach (ComboBoxItem cbItem in cbDefaultPlaylist.Items)
                {
                    if (cbItem.Tag is ALROVIKServices.DynamicPlaylist)
                    {
                        ALROVIKServices.DynamicPlaylist dynamicPlaylist = cbItem.Tag as ALROVIKServices.DynamicPlaylist;
                        if (dynamicPlaylist.FilePath == _defaultPlaylist.Url)
                        {
                            cbDefaultPlaylist.SelectedIndex = index;
                            break;
                        }
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Passes straight through to the fenmeTecCommands control; a non-empty list opens the
        /// advanced expander so the user sees the commands, and the setter reads value.Count, so it
        /// expects a non-null list.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecCmds
        {
            get { return this.fenmeTecCommands.FenmeTecCmds; }
            set 
            { 
                this.fenmeTecCommands.FenmeTecCmds = value;
                if (value.Count > 0)
                {
                    expanderAdvanced.IsExpanded = true;
                }
            }
        }

        public bool InitialState
        {
            // Reading .Value of the nullable IsChecked throws if the check box is ever in its
            // indeterminate (null) state.
            get { return cbInitialState.IsChecked.Value; }
            set { 
                cbInitialState.IsChecked = value; 
            }
        }
    }
}
