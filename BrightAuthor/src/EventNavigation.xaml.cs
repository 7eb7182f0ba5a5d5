/*
 * Lets the user pick what an event transition does: go to a state chosen from a combo box, return
 * to the prior state, or stay on the current state, optionally stopping playback or also clearing
 * the screen. PopulateNextStateComboBox fills the combo with the playlist's states as a sorted,
 * depth-first list in which a superstate's children follow it, indented by dashes.
 * GetNextMediaState and SetNextMediaState translate between the radio buttons and combo and a
 * target state, a previous-state flag and a remain action. Host delegates hear of combo selection
 * changes and transition type changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class EventNavigation : UserControl
    {
        public delegate void NextStateSelectionChanged(object o);
        public delegate void CheckTransitionToPlayFile();

        /// <summary>
        /// Tree node for the combo: SubItems is null unless the state is a superstate, and Label is
        /// the name with one dash per nesting level.
        /// </summary>
        private class NavigationMenuItem
        {
            public MediaState MediaState { get; set; }
            public string Label { get; set; }            
            public SortedList<string, NavigationMenuItem> SubItems { get; set; }
        }

        /// <summary>
        /// Each callback is checked for null before use, so the control also works without
        /// SetDelegates.
        /// </summary>
        private NextStateSelectionChanged _nextStateSelectionChanged = null;
        private CheckTransitionToPlayFile _checkTransitionToPlayFile = null;

        public EventNavigation()
        {
            InitializeComponent();
        }

        public void ApplyFocusToComboBox()
        {
            this.cbNextState.Focus();
        }

        public void SetDelegates(NextStateSelectionChanged nextStateSelectionChanged, CheckTransitionToPlayFile checkTransitionToPlayFile)
        {
            _nextStateSelectionChanged = nextStateSelectionChanged;
            _checkTransitionToPlayFile = checkTransitionToPlayFile;
        }

        private void TransitionTypeChanged(object sender, RoutedEventArgs e)
        {
            if (_checkTransitionToPlayFile != null)
            {
                _checkTransitionToPlayFile();
            }
        }

        /// <summary>
        /// Passes the selected item's MediaState to the host; the guards skip a cleared selection
        /// or an empty combo.
        /// </summary>
        private void cbNextState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cbNextState.SelectedIndex == -1)
                return;

            if (this.cbNextState.Items == null || this.cbNextState.Items.Count == 0)
                return;

            if (_nextStateSelectionChanged != null)
            {
                ComboBoxItem item = (ComboBoxItem)this.cbNextState.Items[this.cbNextState.SelectedIndex];
                _nextStateSelectionChanged(item.Tag);
            }
        }
        
        /// <summary>
        /// Keys are state names, so siblings sort by name and two siblings with one name make Add
        /// throw ArgumentException. For a superstate Menu holding Loop, which holds Clip, the
        /// labels are Menu, -Loop and --Clip.
        /// </summary>
        private void GenerateMenuItems(SortedList<string, NavigationMenuItem> menuItems, string prefix, ObservableCollection<MediaState> mediaStates)
        {
            foreach (MediaState mstate in mediaStates)
            {
                NavigationMenuItem item = new NavigationMenuItem();
                item.Label = prefix + mstate.Name;
                item.MediaState = mstate;
                item.SubItems = null;
                menuItems.Add(mstate.Name, item);

                // if this media state is a superstate, recursively add menu items
                if (mstate.MediaPlaylistItem != null && mstate.MediaPlaylistItem is SuperStatePlaylistItem)
                {
                    SuperStatePlaylistItem superState = mstate.MediaPlaylistItem as SuperStatePlaylistItem;

                    SortedList<string, NavigationMenuItem> subItems = new SortedList<string, NavigationMenuItem>();
                    item.SubItems = subItems;

                    // One dash is added for the recursive call and removed after it, so later
                    // siblings keep this level's prefix.
                    prefix += "-";
                    GenerateMenuItems(subItems, prefix, superState.MediaStates);
                    prefix = prefix.Remove(0, 1);
                }
            }
        }

        /// <summary>
        /// Depth first, each node before its children, so a superstate's members sit directly under
        /// it; each item's Tag is its MediaState, which the other members read back.
        /// </summary>
        private void GenerateComboBoxItems(SortedList<string, NavigationMenuItem> menuItems)
        {
            foreach (KeyValuePair<string, NavigationMenuItem> kvp in menuItems)
            {
                NavigationMenuItem item = kvp.Value;
                MediaState mstate = item.MediaState;

                System.Windows.Controls.ComboBoxItem comboItem = new System.Windows.Controls.ComboBoxItem();
                comboItem.Content = item.Label;
                comboItem.Tag = mstate;

                this.cbNextState.Items.Add(comboItem);

                if (item.SubItems != null)
                {
                    GenerateComboBoxItems(item.SubItems);
                }
            }
        }

        private void AddAllMediaStates(string prefix, ObservableCollection<MediaState> mediaStates)
        {
            SortedList<string, NavigationMenuItem> menuItems = new SortedList<string, NavigationMenuItem>();

            GenerateMenuItems(menuItems, String.Empty, mediaStates);

            GenerateComboBoxItems(menuItems);
        }

        /// <summary>
        /// Selects the first entry, the first top-level state by name, when any exist.
        /// </summary>
        public void PopulateNextStateComboBox(ZonePlaylist playlist, MediaState currentMediaState)
        {
            AddAllMediaStates(String.Empty, playlist.AllTopLevelMediaStates);
            this.cbNextState.SelectedIndex = 0;
        }

        /// <summary>
        /// The plain remain radio sets nothing, giving None and false. A target is returned only
        /// when the new-state radio is checked and a combo item is selected; otherwise it stays
        /// null.
        /// </summary>
        public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentStateActions)
        {
            targetMediaState = null;
            targetMediaStateIsPreviousState = false;
            remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            if (this.rbRemainOnCurrentStateStopPlayback.IsChecked.Value)
            {
                remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.Stop;
            }
            else if (this.rbRemainOnCurrentStateStopPlaybackClearScreen.IsChecked.Value)
            {
                remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.StopClear;
            }
            else if (this.rbReturnToPriorState.IsChecked.Value)
            {
                targetMediaStateIsPreviousState = true;
            }

            if (!this.rbTransitionToNewState.IsChecked.Value)
                return;

            if (this.cbNextState.SelectedIndex < 0)
                return;

            // Items.Count is the index SetNextMediaState assigns when its target is not in the
            // list; it is read as no target.
            if (this.cbNextState.SelectedIndex == this.cbNextState.Items.Count)
                return;

            ComboBoxItem item = (ComboBoxItem)this.cbNextState.Items[this.cbNextState.SelectedIndex];
            targetMediaState = item.Tag as MediaState;
        }

        /// <summary>
        /// A null target means no new state: the prior-state radio follows the flag; when the flag
        /// is off the remain action picks which remain radio is checked, and when it is on all
        /// three are cleared. Otherwise the new-state radio is checked and the item whose Tag is
        /// the same object as the target is selected, which can raise cbNextState_SelectionChanged.
        /// </summary>
        public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentStateActions, ObservableCollection<MediaState> allMediaStates)
        {           
            if (targetMediaState == null)
            {
                this.rbTransitionToNewState.IsChecked = false;
                this.rbReturnToPriorState.IsChecked = targetMediaStateIsPreviousState;

                if (!targetMediaStateIsPreviousState)
                {
                    this.rbRemainOnCurrentState.IsChecked = remainOnCurrentStateActions == TransitionRemainOnCurrentStateActions.None;
                    this.rbRemainOnCurrentStateStopPlayback.IsChecked = remainOnCurrentStateActions == TransitionRemainOnCurrentStateActions.Stop;
                    this.rbRemainOnCurrentStateStopPlaybackClearScreen.IsChecked = remainOnCurrentStateActions == TransitionRemainOnCurrentStateActions.StopClear;
                }
                else
                {
                    this.rbRemainOnCurrentState.IsChecked = false;
                    this.rbRemainOnCurrentStateStopPlayback.IsChecked = false;
                    this.rbRemainOnCurrentStateStopPlaybackClearScreen.IsChecked = false;
                }

                return;
            }

            this.rbTransitionToNewState.IsChecked = true;
            this.rbReturnToPriorState.IsChecked = false;
            this.rbRemainOnCurrentState.IsChecked = false;
            this.rbRemainOnCurrentStateStopPlayback.IsChecked = false;
            this.rbRemainOnCurrentStateStopPlaybackClearScreen.IsChecked = false;

            int index = 0;
            foreach (ComboBoxItem item in this.cbNextState.Items)
            {
                if (targetMediaState == (MediaState)item.Tag)
                {
                    cbNextState.SelectedIndex = index;
                    break;
                }

                index++;
            }

            // When nothing matched, index has reached Items.Count.
            this.cbNextState.SelectedIndex = index;
        }

        /// <summary>
        /// Moves the combo to row 2, column 0 of its grid, caps its width at 256 and indents it 18
        /// units.
        /// </summary>
        public void DisplayCompactMode()
        {
            this.cbNextState.SetValue(Grid.RowProperty, 2);
            this.cbNextState.SetValue(Grid.ColumnProperty, 0);
            this.cbNextState.MaxWidth = 256;

            this.cbNextState.Margin = new System.Windows.Thickness(18, 0, 0, 4);
        }

        /// <summary>
        /// Unlike GetNextMediaState, returns the selected state whatever radio is checked.
        /// </summary>
        public MediaState NextMediaState
        {
            get
            {
                if (this.cbNextState.SelectedIndex < 0)
                {
                    return null;
                }

                if (this.cbNextState.SelectedIndex == this.cbNextState.Items.Count)
                {
                    return null;
                }

                ComboBoxItem comboboxItem = (ComboBoxItem)cbNextState.Items[cbNextState.SelectedIndex];
                MediaState mstate = comboboxItem.Tag as MediaState;
                return mstate;
            }
        }
    }
}
