/*
 * Runs a WPF dialog for editing an ordered list of user-defined events on working copies, then
 * reports through DialogResult whether those edits should be kept. The UserDefinedEvents setter
 * clones each incoming event into an editable list bound to the list box and into a separate
 * baseline list. Add, insert and edit go through UserDefinedEventDlg, which is handed the current
 * list. Move buttons reorder entries, and delete is blocked for events whose name at opening is a
 * key of the used-events map. On close, the working list is compared with the baseline to decide
 * whether to prompt and what DialogResult to set.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pict = System.Drawing;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ManageUserDefinedEventsDlg.xaml
    /// </summary>
    public partial class ManageUserDefinedEventsDlg : Window
    {
        /// <summary>
        /// Working list bound to the list box; every add, edit, reorder and delete acts here, and
        /// the UserDefinedEvents getter hands out this live collection.
        /// </summary>
        private ObservableCollection<UserDefinedEvent> _userDefinedEvents = new ObservableCollection<UserDefinedEvent>();
        /// <summary>
        /// Baseline taken when UserDefinedEvents is set; only UserDefinedEventsDirty reads it,
        /// comparing position by position.
        /// </summary>
        private ObservableCollection<UserDefinedEvent> _startingUserDefinedEvents = new ObservableCollection<UserDefinedEvent>();
        /// <summary>
        /// Keyed by event name; a Delete link is disabled, and Delete All skips an event, when the
        /// name it had when the dialog opened is a key here.
        /// </summary>
        private Dictionary<string, UserDefinedEvent> _usedUserDefinedEvents;
        /// <summary>
        /// Move-up button of each row, keyed by the event's Name when the button loaded; a later
        /// Loaded for the same name replaces the earlier entry.
        /// </summary>
        private Dictionary<string, Button> _moveButtonsUp = new Dictionary<string, Button>();
        private Dictionary<string, Button> _moveButtonsDown = new Dictionary<string, Button>();

        /// <summary>
        /// Set by OK and Cancel before DialogResult is assigned, because that assignment closes the
        /// window and raises Closing; without the flag the dirty prompt would run a second time.
        /// </summary>
        private bool _cancelOrOkInvoked;

        public ManageUserDefinedEventsDlg(Dictionary<string, UserDefinedEvent> usedUserDefinedEvents)
        {
            // The map is stored as given and consulted whenever a delete link loads and when
            // Delete All runs.
            _usedUserDefinedEvents = usedUserDefinedEvents;
            
            // Must run before ItemsSource is set, since it creates lbUserDefinedEvents.
            InitializeComponent();

            lbUserDefinedEvents.ItemsSource = _userDefinedEvents;
        }

        public ObservableCollection<UserDefinedEvent> UserDefinedEvents
        {
            get
            {
                return _userDefinedEvents;
            }
            // Both lists are cleared and refilled with separate Clone results, so edits to working
            // entries do not alter the baseline used for the dirty check.
            set
            {
                _userDefinedEvents.Clear();
                _startingUserDefinedEvents.Clear();

                foreach (UserDefinedEvent udEvent in value)
                {
                    // populate starting user defined event list
                    _userDefinedEvents.Add((UserDefinedEvent)udEvent.Clone());
                    _startingUserDefinedEvents.Add((UserDefinedEvent)udEvent.Clone());
                }

                if (_userDefinedEvents.Count == 0)
                {
                    btnDeleteAll.IsEnabled = false;
                }
            }
        }

        private void btnAddUserDefinedEvent_Click(object sender, RoutedEventArgs e)
        {
            // show UserDefinedEvent dialog
            UserDefinedEventDlg udeDlg = new UserDefinedEventDlg(_userDefinedEvents);
            udeDlg.Owner = this;

            // ShowDialog returns bool?; only an explicit true adds the event, while false or null
            // leaves the list unchanged.
            bool? dialogResult = udeDlg.ShowDialog();
            if ((dialogResult != null) && ((bool)dialogResult == true))
            {
                // add user defined event
                UserDefinedEvent newUDEvent = udeDlg.UserDefinedEvent;
                // Appended at the end; the new row's move buttons register themselves once they
                // raise Loaded.
                _userDefinedEvents.Add(newUDEvent);

                UpdateMoveUpIconsEnabled();
                UpdateMoveDownIconsEnabled();

                btnDeleteAll.IsEnabled = true;
            }
        }

        private void btnAddUserDefinedEvent_MouseEnter(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Image imgAdd = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_addNew_over");
            this.imgAddUserDefinedEvent.Source = imgAdd.Source;
        }

        private void btnAddUserDefinedEvent_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Image imgAdd = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_addNew_normal");
            this.imgAddUserDefinedEvent.Source = imgAdd.Source;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            _cancelOrOkInvoked = true;

            DialogResult = true;
        }

        /// <summary>
        /// The index is looked up before the editor is shown, so an event no longer in the list is
        /// never edited.
        /// </summary>
        private void hlEditUserEvent_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Hyperlink)
            {
                UserDefinedEvent udEvent = (sender as Hyperlink).Tag as UserDefinedEvent;

                // show UserDefinedEvent dialog
                UserDefinedEventDlg udeDlg = new UserDefinedEventDlg(_userDefinedEvents);
                udeDlg.Owner = this;
                // The existing object is passed in; after OK the dialog's UserDefinedEvent
                // replaces the list entry.
                udeDlg.UserDefinedEvent = udEvent;

                // replace user defined event
                int udEventIndex = _userDefinedEvents.IndexOf(udEvent);
                if (udEventIndex >= 0)
                {
                    bool? dialogResult = udeDlg.ShowDialog();
                    if ((dialogResult != null) && ((bool)dialogResult == true))
                    {
                        // The name it had when this dialog opened is kept, so the edited event can
                        // still be matched to its entry in the used-events map after renames.
                        string oldUDEventName = udEvent.OriginalName ?? udEvent.Name;

                        udEvent = udeDlg.UserDefinedEvent;
                        _userDefinedEvents[udEventIndex] = udEvent;

                        // update original name for used events map
                        udEvent.OriginalName = oldUDEventName;
                    }
                }
            }
        }

        private void btnMoveCommandUp_Click(object sender, RoutedEventArgs e)
        {
            // With zero or one event there is nothing to swap with.
            if (_userDefinedEvents.Count <= 1)
            {
                return;
            }

            UserDefinedEvent udEvent = (sender as Button).Tag as UserDefinedEvent;
            int udEventIndex = _userDefinedEvents.IndexOf(udEvent);
            // Index 0 is already at the top, and -1 means the event is not in the list.
            if (udEventIndex <= 0)
            {
                return;
            }

            _userDefinedEvents.RemoveAt(udEventIndex);
            // Remove then insert moves the event one place up: an event at index 2 is removed and
            // reinserted at index 1, pushing the former index 1 to 2.
            _userDefinedEvents.Insert(udEventIndex - 1, udEvent);
        }

        private void btnMoveCommandDown_Click(object sender, RoutedEventArgs e)
        {
            if (_userDefinedEvents.Count <= 1)
            {
                return;
            }

            UserDefinedEvent udEvent = (sender as Button).Tag as UserDefinedEvent;
            int udEventIndex = _userDefinedEvents.IndexOf(udEvent);
            if (udEventIndex < 0)
            {
                return;
            }

            // The last event cannot move further down; for three events, index 2 returns here.
            if (udEventIndex + 1 >= _userDefinedEvents.Count)
            {
                return;
            }

            _userDefinedEvents.RemoveAt(udEventIndex);
            // Reinserting at index + 1 after removal swaps with the following event: index 0 in a
            // three-event list ends up at index 1.
            _userDefinedEvents.Insert(udEventIndex + 1, udEvent);
        }

        private void btnMoveCommandUp_Loaded(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            UserDefinedEvent udEvent = btn.Tag as UserDefinedEvent;
            // Registers under the current Name, then recomputes every up button so the first row's
            // stays disabled.
            AddToButtonsDictionary(udEvent.Name, btn, _moveButtonsUp);

            UpdateMoveUpIconsEnabled();
        }

        private void btnMoveCommandDown_Loaded(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            UserDefinedEvent udEvent = btn.Tag as UserDefinedEvent;
            // Same as the up case, but for the down buttons, so the last row's button ends up
            // disabled.
            AddToButtonsDictionary(udEvent.Name, btn, _moveButtonsDown);

            UpdateMoveDownIconsEnabled();
        }

        /// <summary>
        /// Adds or overwrites, so a row that reloads replaces the stale button for its name.
        /// </summary>
        private void AddToButtonsDictionary(string userDefinedEventName, Button btn, Dictionary<string, Button> btnDictionary)
        {
            if (!btnDictionary.ContainsKey(userDefinedEventName))
            {
                btnDictionary.Add(userDefinedEventName, btn);
            }
            else
            {
                btnDictionary[userDefinedEventName] = btn;
            }
        }

        /// <summary>
        /// Walks the list by position and looks each button up by the event's Name; events without
        /// a registered button are skipped. For three events, the up button is disabled at index 0
        /// and enabled at 1 and 2.
        /// </summary>
        private void UpdateMoveUpIconsEnabled()
        {
            for (int i = 0; i < _userDefinedEvents.Count; i++)
            {
                string udEventName = _userDefinedEvents[i].Name;

                if (_moveButtonsUp.ContainsKey(udEventName))
                {
                    Button btnUp = _moveButtonsUp[udEventName];
                    if (i == 0)
                    {
                        btnUp.IsEnabled = false;
                    }
                    else
                    {
                        btnUp.IsEnabled = true;
                    }
                }
            }
        }

        private void UpdateMoveDownIconsEnabled()
        {
            for (int i = 0; i < _userDefinedEvents.Count; i++)
            {
                string udEventName = _userDefinedEvents[i].Name;

                if (_moveButtonsDown.ContainsKey(udEventName))
                {
                    Button btnDown = _moveButtonsDown[udEventName];
                    // For three events only index 2 matches Count - 1, so its down button is
                    // disabled and those at 0 and 1 are enabled.
                    if (i == (_userDefinedEvents.Count - 1))
                    {
                        btnDown.IsEnabled = false;
                    }
                    else
                    {
                        btnDown.IsEnabled = true;
                    }
                }
            }
        }

        private void btnDeleteUserEvent_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Hyperlink)
            {
                UserDefinedEvent udEvent = (sender as Hyperlink).Tag as UserDefinedEvent;

                // Removal is by object reference; the button dictionaries keep the entry for the
                // removed name.
                _userDefinedEvents.Remove(udEvent);

                UpdateMoveUpIconsEnabled();
                UpdateMoveDownIconsEnabled();

                if (_userDefinedEvents.Count == 0)
                {
                    btnDeleteAll.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// The enabled state is set only when the link loads, using the name the event had when the
        /// dialog opened, so renaming a used event does not unblock its deletion.
        /// </summary>
        private void btnDeleteUserEvent_Loaded(object sender, RoutedEventArgs e)
        {
            Hyperlink hlDelete = sender as Hyperlink;
            UserDefinedEvent udEvent = hlDelete.Tag as UserDefinedEvent;

            // cannot delete used user defined events
            hlDelete.IsEnabled = !_usedUserDefinedEvents.ContainsKey(udEvent.OriginalName ?? udEvent.Name);
        }

        private void btnDeleteAll_Click(object sender, RoutedEventArgs e)
        {
            string strMessage = BrightAuthorUtils.GetLocalizedString("ConfirmDeleteAllUserDefinedEvents");
            MessageBoxResult result = MessageBox.Show(strMessage, BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

            // No and Cancel both leave the list unchanged.
            if (result == MessageBoxResult.Yes)
            {
                // remove only user events that aren't being used
                List<UserDefinedEvent> udEvents = new List<UserDefinedEvent>();
                // Events to remove are collected first, because removing from an
                // ObservableCollection while enumerating it would throw.
                foreach (UserDefinedEvent udEvent in _userDefinedEvents)
                {
                    if (!_usedUserDefinedEvents.ContainsKey(udEvent.OriginalName ?? udEvent.Name))
                    {
                        udEvents.Add(udEvent);
                    }
                }

                foreach (UserDefinedEvent udEvent in udEvents)
                {
                    _userDefinedEvents.Remove(udEvent);
                }

                // The count reaches zero only when no event is in the used map; otherwise Delete
                // All stays enabled.
                if (_userDefinedEvents.Count == 0)
                {
                    btnDeleteAll.IsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Cancel runs the same dirty check, so it can still end with DialogResult true if the user
        /// chooses to save the changes.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            _cancelOrOkInvoked = true;

            ProceedWithClose();
        }

        /// <summary>
        /// Covers closing by the window's close button; OK and Cancel set the flag first and skip
        /// this path.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // if Cancel or OK button was NOT pressed, then proceed with close
            if (!_cancelOrOkInvoked)
            {
                ProceedWithClose();
            }
        }

        /// <summary>
        /// This method will display a message box if the user defined events were changed
        /// When the user defined events are changed and saved the whole project is considered dirty
        /// </summary>
        private void ProceedWithClose()
        {
            if (UserDefinedEventsDirty())
            {
                MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SaveUserEventChanges"), "BrightAuthor", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                // Yes keeps the changes (true) and No discards them (false); either assignment
                // closes the window.
                DialogResult = result == MessageBoxResult.Yes ? true : false;
            }
            else
            {
                DialogResult = false;
            }
        }

        /// <summary>
        /// Can happen that some user defined events were added, edited or removed
        /// </summary>
        private bool UserDefinedEventsDirty()
        {
            // A changed count alone proves that events were added or removed.
            if (_userDefinedEvents.Count != _startingUserDefinedEvents.Count)
            {
                return true;
            }

            for (int i = 0; i < _userDefinedEvents.Count; i++)
            {
                // Comparison is positional, so a pure reorder counts as dirty, while deleting an
                // event and re-adding an equal one at the same position does not.
                if (!(_userDefinedEvents[i].IsEqual(_startingUserDefinedEvents[i])))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Inserts the new event before the row whose button was clicked: clicking on index 2 puts
        /// the new event at 2 and moves the old one to 3.
        /// </summary>
        private void btnInsertCommand_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                UserDefinedEvent udEvent = (sender as Button).Tag as UserDefinedEvent;

                // get the index of selected user defined event
                int udEventIndex = _userDefinedEvents.IndexOf(udEvent);
                if (udEventIndex >= 0)
                {
                    // show UserDefinedEvent dialog
                    UserDefinedEventDlg udeDlg = new UserDefinedEventDlg(_userDefinedEvents);
                    udeDlg.Owner = this;

                    bool? dialogResult = udeDlg.ShowDialog();
                    if ((dialogResult != null) && ((bool)dialogResult == true))
                    {
                        // add user defined event
                        UserDefinedEvent newUDEvent = udeDlg.UserDefinedEvent;
                        // Unlike Add, this places the event at the clicked row's index rather than
                        // at the end; the refresh calls that follow update the move buttons for
                        // the shifted rows.
                        _userDefinedEvents.Insert(udEventIndex, newUDEvent);

                        UpdateMoveUpIconsEnabled();
                        UpdateMoveDownIconsEnabled();

                        btnDeleteAll.IsEnabled = true;
                    }
                }
            }
        }
    }
}
