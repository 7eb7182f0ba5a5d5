/*
 * Edits one plugin message event: which script plugin receives the message, the message text, the
 * commands, the next state, conditional targets, and whether the input or a wildcard match is
 * stored in a user variable. Both constructors go through Initialize, which builds the controls,
 * restores the saved window rectangle, and fills the plugin and user variable lists. A caller then
 * sets the public properties, shows the dialog, and reads them back after OK. The conditional
 * targets live in a private list that the setter fills with clones and the sub-dialog replaces
 * when accepted. The window rectangle is written to settings on every close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for PluginMessageEventDlg.xaml
    /// </summary>
    public partial class PluginMessageEventDlg : Window
    {
        /// <summary>
        /// Fills the next-state combo box and the conditional targets dialog, and its
        /// AllMediaStates is passed on when the next state is set.
        /// </summary>
        private ZonePlaylist _playlist;
        /// <summary>
        /// A connecting line is only possible when both the source and the target state are in this
        /// collection.
        /// </summary>
        private ObservableCollection<MediaState> _allDisplayedMediaStates;
        private MediaState _sourceMediaState;

        /// <summary>
        /// Starts empty so the getter never returns null, even if a caller never sets it.
        /// </summary>
        private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();

        private Dictionary<string, UserVariable> _userVariables;

        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        /// <summary>
        /// Starts at 0, so a selection change that lands on tab 0 before any other tab is chosen is
        /// ignored by tc_SelectionChanged.
        /// </summary>
        int _lastSelectedTabIndex;

        private void Initialize(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            _playlist = playlist;
            _allDisplayedMediaStates = allDisplayedMediaStates;
            _sourceMediaState = sourceMediaState;

            this.InitializeComponent();

            // The saved rectangle is restored before the plugin list is filled, so the window
            // opens where it was last closed.
            _dialogTargetLocation.Initialize(Properties.Settings.Default.PluginMsgDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            // Each plugin's name is both the text and the Tag, and PluginName reads and matches
            // the Tag.
            foreach (ScriptPlugin scriptPlugin in Sign.CurrentSign.ScriptPluginSet.ScriptPlugins)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = scriptPlugin.Name;
                cbi.Tag = scriptPlugin.Name;
                cbPluginNames.Items.Add(cbi);
            }

            // "auto" starts as a line and is refined by NextStateSelectionChanged once a next
            // state is chosen; any other preference, such as "label", starts as a label.
            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
                this.DisplayMode = "displayConnectingLine";
            else
                this.DisplayMode = "displayLabel";

            this.LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

            // NextStateSelectionChanged is the only callback registered; the second delegate slot
            // gets null.
            eventNavigation.SetDelegates(new EventNavigation.NextStateSelectionChanged(this.NextStateSelectionChanged), null);

            eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

            // The button is disabled only when media counter variables are not auto-created and
            // the sign has no user variables; either one keeps it enabled.
            if (Sign.CurrentSign.AutoCreateMediaCounterVariables == false)
            {
                if (Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
                {
                    btnSetConditionalTargets.IsEnabled = false;
                }
            }

            _userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;

            BuildUserVariablesComboBox();
        }

        /// <summary>
        /// Only the first state of the list is used; an empty list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public PluginMessageEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0]);
        }

        public PluginMessageEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaState);
        }

        /// <summary>
        /// The getter needs a selected item, because it indexes Items with SelectedIndex.
        /// </summary>
        public string PluginName
        {
            get
            {
                ComboBoxItem cbi = (ComboBoxItem)cbPluginNames.Items[cbPluginNames.SelectedIndex];
                return (string)cbi.Tag;
            }
            // A name that matches no Tag selects index 0, so an unknown plugin name silently
            // becomes the first plugin in the list.
            set
            {
                int selectedItem = 0;
                int index = 0;

                foreach (ComboBoxItem cbi in cbPluginNames.Items)
                {
                    if ((string)cbi.Tag == value)
                    {
                        selectedItem = index;
                        break;
                    }
                    index++;
                }

                cbPluginNames.SelectedIndex = selectedItem;
            }
        }

        public string PluginMessage
        {
            get
            {
                return txtBoxPluginMessage.Text;
            }
            set
            {
                txtBoxPluginMessage.Text = value;
            }
        }

        public List<FenmeTecCmd> FenmeTecCmds
        {
            get
            {
                return fenmeTecCommands.FenmeTecCmds;
            }
            set
            {
                fenmeTecCommands.FenmeTecCmds = value;
            }
        }

        public string Source
        {
            set
            {
                tbSource.Text = value;
            }
        }

        /// <summary>
        /// The connecting-line radio button is only a request: the getter reports a line only when
        /// the source and the current next-state target are both displayed. For example, a null
        /// target (no next state) gives "displayLabel" even when the line button is checked.
        /// </summary>
        public string DisplayMode
        {
            get
            {
                if (rbDisplayConnectingLine.IsChecked == true)
                {
                    // see if default would use display label
                    if (_allDisplayedMediaStates.Contains(_sourceMediaState))
                    {
                        MediaState targetMediaState;
                        bool targetMediaStateIsPreviousState;
                        TransitionRemainOnCurrentStateActions remainOnCurrentActions;
                        GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);

                        if (targetMediaState != null && _allDisplayedMediaStates.Contains(targetMediaState))
                            return "displayConnectingLine";
                    }

                    return "displayLabel";
                }
                else
                    return "displayLabel";
            }
            // Any value other than "displayConnectingLine" selects the label button, and the two
            // buttons are always set as a pair.
            set
            {
                if (value == "displayConnectingLine")
                {
                    rbDisplayConnectingLine.IsChecked = true;
                    rbDisplayLabel.IsChecked = false;
                }
                else
                {
                    rbDisplayConnectingLine.IsChecked = false;
                    rbDisplayLabel.IsChecked = true;
                }
            }
        }

        public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
        }

        public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            // The playlist's full state list is passed so the navigation control can look the
            // target up among all states, not only the displayed ones.
            eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
        }

        /// <summary>
        /// Only "bottom" selects the bottom button; every other value means right.
        /// </summary>
        public string LabelLocation
        {
            get
            {
                if (rbLabelBottom.IsChecked == true)
                    return "bottom";
                else
                    return "right";
            }
            set
            {
                if (value == "bottom")
                {
                    rbLabelBottom.IsChecked = true;
                    rbLabelRight.IsChecked = false;
                }
                else
                {
                    rbLabelBottom.IsChecked = false;
                    rbLabelRight.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Called by eventNavigation with the newly selected next state. A null state forces a
        /// label. In "auto" mode a label is used unless the target is displayed and a straight line
        /// between the two states overlaps no state. The line runs from the source's bottom centre
        /// to the target's top centre: a source at X=100 with width 50 and bottom 200 starts at
        /// (125, 200.1). The 0.1 offset places each endpoint just outside its state's edge rather
        /// than on it.
        /// </summary>
        private void NextStateSelectionChanged(object o)
        {
            if (o != null)
            {
                if (UserPreferences.TransitionDisplayMode == "auto")
                {
                    MediaState stateB = (MediaState)o;
                    bool displayLabel = true;

                    if (_allDisplayedMediaStates.Contains(stateB))
                    {
                        const double FUDGE_FACTOR = .1;

                        displayLabel = InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates, _sourceMediaState.Rect.X + _sourceMediaState.Rect.Width / 2, _sourceMediaState.Rect.Bottom + FUDGE_FACTOR,
                                                                                                stateB.Rect.X + stateB.Rect.Width / 2, stateB.Rect.Top - FUDGE_FACTOR);
                    }

                    if (displayLabel)
                        DisplayMode = "displayLabel";
                    else
                        DisplayMode = "displayConnectingLine";
                }
                else if (UserPreferences.TransitionDisplayMode == "label")
                    DisplayMode = "displayLabel";
                else    // line
                    DisplayMode = "displayConnectingLine";
            }
            else
                DisplayMode = "displayLabel";

            // The label location is reset to the preference on every change, discarding any choice
            // made in the dialog.
            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
        }

        /// <summary>
        /// When the commands fail validation the dialog stays open; setting DialogResult closes the
        /// modal window.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (fenmeTecCommands.Validate() == false)
                return;

            this.DialogResult = true;
        }

        private void UpdateConditionalTargetsBtnContent()
        {
            // A " **" suffix is added whenever at least one conditional target exists.
            string content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets");

            string extraStuff = String.Empty;
            if (_conditionalTargets.Count > 0)
                extraStuff = " **";

            btnSetConditionalTargets.Content = content + extraStuff;
        }

        /// <summary>
        /// The getter returns the live list, so a caller that changes it changes the dialog's
        /// state. The setter stores clones, so edits made here do not reach the caller's objects
        /// until it reads them back.
        /// </summary>
        public List<ConditionalTarget> ConditionalTargets
        {
            get
            {
                return _conditionalTargets;
            }
            set
            {
                _conditionalTargets = new List<ConditionalTarget>();

                foreach (ConditionalTarget ct in value)
                    _conditionalTargets.Add(ct.Clone());

                this.UpdateConditionalTargetsBtnContent();
            }
        }

        /// <summary>
        /// The sub-dialog gets a new collection holding the same target objects. The list's
        /// contents are replaced only when the sub-dialog returns true.
        /// </summary>
        private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
        {
            ConditionalTargetsDlg ctd = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
            ctd.Owner = this;

            ObservableCollection<ConditionalTarget> cts = new ObservableCollection<ConditionalTarget>();
            foreach(ConditionalTarget ct in _conditionalTargets)
                cts.Add(ct);
            ctd.ConditionalTargets = cts;

            if (ctd.ShowDialog() == true)
            {
                _conditionalTargets.Clear();
                foreach (ConditionalTarget ct in ctd.ConditionalTargets)
                    _conditionalTargets.Add(ct);

                this.UpdateConditionalTargetsBtnContent();
            }
        }

        /// <summary>
        /// A negative index (no selection) is ignored.
        /// </summary>
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0)
                return;

            // In some cases the selection will change to/from the same tab (may have to do with restricting access 
            // to a specific command set). This should not cause the focus to be triggered.
            if (tc.SelectedIndex == _lastSelectedTabIndex)
                return;

            // Entering tab 0 validates the commands first. On failure the method returns before
            // recording the index or moving the window. Reading and writing FenmeTecCmds back
            // reloads the control from its own commands.
            if (tc.SelectedIndex == 0)
            {
                if (fenmeTecCommands.Validate() == false)
                    return;

                List<FenmeTecCmd> fenmeTecCmds = this.FenmeTecCmds;
                this.FenmeTecCmds = fenmeTecCmds;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;

            this.TabItemReceivedFocus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Once the user has resized the window (SizeToContent is Manual), the commands control's
        /// default scroll viewer sizes are cleared, so it stops holding its fixed default height
        /// and width.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (((Window)sender).SizeToContent == SizeToContent.Manual)
            {
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The rectangle is saved on every close, including Cancel.
            Properties.Settings.Default.PluginMsgDlgRect = BrightAuthorUtils.GetDialogPositionAndSize((Window)sender);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Uses the window's current position as the target, so the layout update after a tab
        /// change keeps the window where it is instead of returning it to the rectangle restored at
        /// startup.
        /// </summary>
        private void TabItemReceivedFocus()
        {
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Both combo boxes list the same variables, with the dictionary key as the text and the
        /// UserVariable as the Tag. Each list gets its own ComboBoxItem because a WPF element can
        /// have only one parent.
        /// </summary>
        private void BuildUserVariablesComboBox()
        {
            cbUserVariables.Items.Clear();
            cbWildcardUserVariables.Items.Clear();

            if (_userVariables.Count == 0)
            {
                cbAssignToVariable.IsEnabled = false;
                cbAssignWildcardToVariable.IsEnabled = false;
            }
            else
            {
                foreach (KeyValuePair<string, UserVariable> kvp in _userVariables)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = kvp.Key;
                    cbi.Tag = kvp.Value;
                    cbUserVariables.Items.Add(cbi);

                    cbi = new ComboBoxItem();
                    cbi.Content = kvp.Key;
                    cbi.Tag = kvp.Value;
                    cbWildcardUserVariables.Items.Add(cbi);
                }
            }

            // Everything that depends on the two assignment check boxes starts disabled; the check
            // box handlers and property setters enable the controls later.
            rbVariableInInput.IsEnabled = false;
            rbSpecifyVariable.IsEnabled = false;
            cbUserVariables.IsEnabled = false;

            cbWildcardUserVariables.IsEnabled = false;
        }

        /// <summary>
        /// Checking the box picks "variable in input" by default, so the variable list stays
        /// disabled until the specify option is chosen.
        /// </summary>
        private void cbAssignToVariable_Checked(object sender, RoutedEventArgs e)
        {
            rbVariableInInput.IsEnabled = true;
            rbSpecifyVariable.IsEnabled = true;
            rbVariableInInput.IsChecked = true;
            rbSpecifyVariable.IsChecked = false;
            cbUserVariables.IsEnabled = false;
        }

        private void cbAssignToVariable_Unchecked(object sender, RoutedEventArgs e)
        {
            rbVariableInInput.IsEnabled = false;
            rbSpecifyVariable.IsEnabled = false;
            cbUserVariables.IsEnabled = false;
        }

        private void rbVariableInInput_Checked(object sender, RoutedEventArgs e)
        {
            // Need to guard against this method getting called in the midst of this class's Initialize processing - when the cbUserVariables
            // object has not yet been initialized.
            if (cbUserVariables == null)
                return;

            cbUserVariables.IsEnabled = false;
        }

        /// <summary>
        /// Unchecking "variable in input" means the specify option was chosen, so the list of named
        /// variables becomes usable.
        /// </summary>
        private void rbVariableInInput_Unchecked(object sender, RoutedEventArgs e)
        {
            // Need to guard against this method getting called in the midst of this class's Initialize processing - when the cbUserVariables
            // object has not yet been initialized.
            if (cbUserVariables == null)
                return;

            cbUserVariables.IsEnabled = true;
        }

        private void cbAssignWildcardToVariable_Checked(object sender, RoutedEventArgs e)
        {
            cbWildcardUserVariables.IsEnabled = true;
        }

        private void cbAssignWildcardToVariable_Unchecked(object sender, RoutedEventArgs e)
        {
            cbWildcardUserVariables.IsEnabled = false;
        }

        /// <summary>
        /// The getter casts the nullable IsChecked; an indeterminate (null) state would throw
        /// InvalidOperationException.
        /// </summary>
        public bool AssignWildcardToVariable
        {
            get
            {
                return (bool)cbAssignWildcardToVariable.IsChecked;
            }
            // The setter always disables the wildcard list. Set this before
            // VariableToAssignFromWildcard, whose setter re-enables the list when a name is given.
            set
            {
                cbAssignWildcardToVariable.IsChecked = value;
                cbWildcardUserVariables.IsEnabled = false;
            }
        }

        public bool AssignInputToVariable
        {
            get
            {
                return (bool)cbAssignToVariable.IsChecked;
            }
            // Checking the box runs cbAssignToVariable_Checked, which selects "variable in input".
            // Set this before VariableToAssign; otherwise the list that VariableToAssign enables
            // is disabled again here.
            set
            {
                cbAssignToVariable.IsChecked = value;

                rbSpecifyVariable.IsEnabled = value;
                rbVariableInInput.IsEnabled = value;
                cbUserVariables.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns an empty string unless the wildcard box is checked and an item is selected. The
        /// name returned is UserVariable.Name, taken from the item's Tag.
        /// </summary>
        public string VariableToAssignFromWildcard
        {
            get
            {
                if ((bool)cbAssignWildcardToVariable.IsChecked)
                {
                    string variableName = string.Empty;
                    if (this.AssignWildcardToVariable && cbWildcardUserVariables.SelectedIndex >= 0)
                    {
                        ComboBoxItem cbi = (ComboBoxItem)cbWildcardUserVariables.Items[cbWildcardUserVariables.SelectedIndex];
                        UserVariable uv = (UserVariable)cbi.Tag;
                        variableName = uv.Name;
                    }
                    return variableName;
                }
                else
                {
                    return string.Empty;
                }
            }
            // An empty value only disables the list and leaves the previous selection in place.
            // Matching is on the item text, which is the dictionary key. A name that matches
            // nothing selects index 0, so a missing variable becomes the first one.
            set
            {
                if (value == string.Empty)
                {
                    cbWildcardUserVariables.IsEnabled = false;
                    return;
                }

                cbWildcardUserVariables.IsEnabled = true;

                int selectedIndex = 0;
                int index = 0;
                foreach (ComboBoxItem cbi in cbWildcardUserVariables.Items)
                {
                    if ((string)cbi.Content == value)
                    {
                        selectedIndex = index;
                        break;
                    }

                    index++;
                }

                cbWildcardUserVariables.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// A name is returned only when assigning input is on and the specify option is checked;
        /// the "variable in input" mode yields an empty string.
        /// </summary>
        public string VariableToAssign
        {
            get
            {
                if ((bool)cbAssignToVariable.IsChecked)
                {
                    if ((bool)rbSpecifyVariable.IsChecked)
                    {
                        string variableName = string.Empty;
                        if (this.AssignInputToVariable && cbUserVariables.SelectedIndex >= 0)
                        {
                            ComboBoxItem cbi = (ComboBoxItem)cbUserVariables.Items[cbUserVariables.SelectedIndex];
                            UserVariable uv = (UserVariable)cbi.Tag;
                            variableName = uv.Name;
                        }
                        return variableName;
                    }
                }

                return string.Empty;
            }
            set
            {
                // An empty value selects the "variable in input" mode instead of the
                // named-variable mode.
                if (value == string.Empty)
                {
                    rbVariableInInput.IsChecked = true;
                    rbSpecifyVariable.IsChecked = false;
                    cbUserVariables.IsEnabled = false;
                    return;
                }

                rbVariableInInput.IsChecked = false;
                rbSpecifyVariable.IsChecked = true;
                cbUserVariables.IsEnabled = true;

                // As with the wildcard list, the value is matched against the item text, and a
                // name that matches nothing falls back to the first variable.
                int selectedIndex = 0;
                int index = 0;
                foreach (ComboBoxItem cbi in cbUserVariables.Items)
                {
                    if ((string)cbi.Content == value)
                    {
                        selectedIndex = index;
                        break;
                    }

                    index++;
                }

                cbUserVariables.SelectedIndex = selectedIndex;
            }
        }
    }
}
