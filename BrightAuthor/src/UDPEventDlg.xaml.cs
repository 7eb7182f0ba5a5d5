/*
 * A WPF dialog for editing a UDP input event and the transition it triggers. The caller builds it,
 * sets the public properties to the event's current values, shows it, and reads the same
 * properties back once DialogResult is true. Initialize must run InitializeComponent before any
 * control is touched. It then restores the saved window rectangle, picks the display mode from
 * user preferences, wires the navigation control's callbacks and fills the user-variable lists.
 * The navigation control, the display-mode radios and the parameter/label text boxes all feed
 * CheckTransitionToPlayFile. okButton_Click is the one gate that validates input before closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Collections.ObjectModel;
using BrightAuthor;

namespace BrightAuthor
{
    public partial class UDPEventDlg : Window
    {
        /// <summary>
        /// Playlist whose states fill the next-state list; also passed to the conditional-targets
        /// dialog and to SetNextMediaState.
        /// </summary>
        private ZonePlaylist _playlist;
        /// <summary>
        /// States currently drawn on the canvas, used to decide whether a connecting line can be
        /// shown.
        /// </summary>
        ObservableCollection<MediaState> _allDisplayedMediaStates;
        /// <summary>
        /// Owned copy of the conditional targets; the ConditionalTargets setter clones into it and
        /// the getter hands back this live list.
        /// </summary>
        private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
        private MediaState _sourceMediaState;
        /// <summary>
        /// Passed to the label/parameter lookup in okButton_Click; it stays null when the dialog is
        /// built with the list constructor.
        /// </summary>
        private UDPEvent _eventToIgnore;
        private Dictionary<string, UserVariable> _userVariables;
        /// <summary>
        /// Starts at 0, so tc_SelectionChanged does nothing until a different tab is chosen.
        /// </summary>
        private int _lastSelectedTabIndex;
        DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
        /// <summary>
        /// Stays false while the XAML loads, so Checked events raised during InitializeComponent do
        /// not reach CheckTransitionToPlayFile.
        /// </summary>
        bool initializationComplete = false;

        /// <summary>
        /// Set only when the user accepts the export-flag warning in okButton_Click, telling the
        /// caller to change the export flag of the other events that share this label.
        /// </summary>
        public bool UpdateCorrespondingEventsExportValue = false;

        /// <summary>
        /// Only the first source state is used; an empty list throws when it is indexed.
        /// </summary>
        public UDPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0]);
        }

        public UDPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState, UDPEvent eventToIgnore)
        {
            _eventToIgnore = eventToIgnore;
            Initialize(playlist, allDisplayedMediaStates, sourceMediaState);
        }

        private void Initialize(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            _playlist = playlist;
            _allDisplayedMediaStates = allDisplayedMediaStates;
            _sourceMediaState = sourceMediaState;

            InitializeComponent();

            // Restores the rectangle saved by Window_Closing from the previous use of this dialog.
            _dialogTargetLocation.Initialize(BrightAuthor.Properties.Settings.Default.UDPEventDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);
            initializationComplete = true;

            // Display Mode values

            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
                DisplayMode = "displayConnectingLine";
            else
                DisplayMode = "displayLabel";

            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

            // Both callbacks are registered before the next-state list is filled.
            eventNavigation.SetDelegates(NextStateSelectionChanged, CheckTransitionToPlayFile);
            eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

            // With no user variables and no automatic media-counter variables there is nothing to
            // test, so the conditional-targets button is turned off.
            if (!Sign.CurrentSign.AutoCreateMediaCounterVariables && Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
                btnSetConditionalTargets.IsEnabled = false;

            _userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;
            BuildUserVariablesComboBox();

            txtBoxParameter.Focus();
        }

        /// <summary>
        /// Checks run in order; each failure shows a message, focuses the offending field and
        /// returns, leaving the dialog open.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!fenmeTecCommands.Validate())
                return;

            if (ParameterValue == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UDPInputCantBeBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxParameter.Focus();
                return;
            }

            // A second "<any>" puts LastIndexOf after IndexOf: "a<any>b<any>" gives 1 and 6, so it
            // is rejected. A single wildcard gives equal indices and passes.
            int wildcardCharacterIndex = ParameterValue.IndexOf("<any>");
            if (wildcardCharacterIndex >= 0 && ParameterValue.LastIndexOf("<any>") > wildcardCharacterIndex)
            {
                MessageBox.Show("Only a single wildcard is allowed.", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxParameter.Focus();
                return;
            }

            if (LabelValue == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LabelCantBeBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxLabel.Focus();
                return;
            }

            // Maps each label of the sign's other UDP events to its parameter. A reused label is
            // accepted only when its parameter is the same.
            Dictionary<string, string> udpEventsLabelParameterDictionary = BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(Sign.CurrentSign, _eventToIgnore, null);
            if (udpEventsLabelParameterDictionary.ContainsKey(LabelValue))
            {
                if (udpEventsLabelParameterDictionary[LabelValue] != ParameterValue)
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("UDPEventsLabelIsAlreadyUsed"), LabelValue), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    txtBoxLabel.Focus();
                    return;
                }
                else
                {
                    // Same label and parameter: if any event with that label has a different
                    // export flag, the user must confirm. Cancel keeps the dialog open; OK sets
                    // the flag and stops at the first mismatch.
                    foreach (UDPEventData eventData in BrightAuthorUtils.GetUDPEventData(null))
                    {
                        if (eventData.Label == LabelValue && eventData.Export != ExportValue)
                        {
                            if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("MultipleUDPEventsChangeExportWarning"), LabelValue), BrightAuthorUtils.GetLocalizedString("Warning"), MessageBoxButton.OKCancel, MessageBoxImage.Warning) == MessageBoxResult.Cancel)
                                return;

                            UpdateCorrespondingEventsExportValue = true;
                            break;
                        }
                    }
                }
            }

            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            this.DialogResult = true;
        }

        /// <summary>
        /// When the chosen next state plays a file and no parameter has been typed, fills parameter
        /// and label with the "&lt;any&gt;" wildcard and clears export. A parameter the user
        /// already entered is left alone.
        /// </summary>
        private void CheckTransitionToPlayFile()
        {
            if (!initializationComplete)
                return;

            MediaState targetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            this.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);
            if (targetMediaState != null
                && targetMediaState.MediaPlaylistItem is PlayFilePlaylistItem
                && ParameterValue == string.Empty)
            {
                ParameterValue = "<any>";
                LabelValue = "<any>";
                ExportValue = false;
            }
        }

        public List<FenmeTecCmd> FenmeTecCmds
        {
            get { return fenmeTecCommands.FenmeTecCmds; }
            set { fenmeTecCommands.FenmeTecCmds = value; }
        }

        public string ParameterValue
        {
            get { return txtBoxParameter.Text; }
            set { txtBoxParameter.Text = value; }
        }

        public string LabelValue
        {
            get { return txtBoxLabel.Text; }
            set { txtBoxLabel.Text = value; }
        }

        public bool ExportValue
        {
            get { return cbExport.IsChecked.Value; }
            set { cbExport.IsChecked = value; }
        }

        private void TransitionTypeChanged(object sender, RoutedEventArgs e)
        {
            CheckTransitionToPlayFile();
        }

        /// <summary>
        /// Fills both variable lists with one item per user variable; Tag carries the UserVariable
        /// that the getters read the name from.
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
                    // A separate ComboBoxItem is built for each list, because one WPF element
                    // cannot sit in two items controls.
                    ComboBoxItem cbItem = new ComboBoxItem();
                    cbItem.Content = kvp.Key;
                    cbItem.Tag = kvp.Value;
                    cbUserVariables.Items.Add(cbItem);

                    cbItem = new ComboBoxItem();
                    cbItem.Content = kvp.Key;
                    cbItem.Tag = kvp.Value;
                    cbWildcardUserVariables.Items.Add(cbItem);
                }
            }
            // Every variable selector starts disabled; the checkbox handlers and property setters
            // enable them later.
            rbVariableInInput.IsEnabled = false;
            rbSpecifyVariable.IsEnabled = false;
            cbUserVariables.IsEnabled = false;
            cbWildcardUserVariables.IsEnabled = false;
        }

        /// <summary>
        /// Checking defaults to taking the variable from the input itself, so the explicit variable
        /// list stays disabled.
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
            // The handler can run while the XAML is still loading, before the combo box field has
            // been assigned.
            if (cbUserVariables == null)
                return;

            cbUserVariables.IsEnabled = false;
        }

        /// <summary>
        /// Unchecking this radio means "specify variable" is now chosen, so the list becomes
        /// usable.
        /// </summary>
        private void rbVariableInInput_Unchecked(object sender, RoutedEventArgs e)
        {
            if (cbUserVariables == null)
                return;

            cbUserVariables.IsEnabled = true;
        }

        public bool AssignWildcardToVariable
        {
            get { return cbAssignWildcardToVariable.IsChecked.Value; }
            // Setting this after VariableToAssignFromWildcard disables the list again, so callers
            // should set it first.
            set
            {
                cbAssignWildcardToVariable.IsChecked = value;
                cbWildcardUserVariables.IsEnabled = false;
            }
        }

        public bool AssignInputToVariable
        {
            get { return cbAssignToVariable.IsChecked.Value; }
            // Enables the two radios to match the value; the explicit list stays off until
            // VariableToAssign or the radios turn it on.
            set
            {
                cbAssignToVariable.IsChecked = value;
                rbSpecifyVariable.IsEnabled = value;
                rbVariableInInput.IsEnabled = value;
                cbUserVariables.IsEnabled = false;
            }
        }

        public string VariableToAssignFromWildcard
        {
            // Returns empty unless the checkbox is checked and an item is selected.
            get
            {
                if (cbAssignWildcardToVariable.IsChecked.Value)
                {
                    string textToReturn = string.Empty;
                    if (AssignWildcardToVariable && cbWildcardUserVariables.SelectedIndex >= 0)
                    {
                        textToReturn = ((UserVariable)((ComboBoxItem)cbWildcardUserVariables.Items[cbWildcardUserVariables.SelectedIndex]).Tag).Name;
                    }
                    return textToReturn;
                }
                return string.Empty;
            }
            // Empty leaves the list disabled. Otherwise the list is enabled and the item whose
            // text matches is selected. With no match, index stays 0: for variables "a" and "b",
            // the value "c" selects "a".
            set
            {
                if (value == string.Empty)
                {
                    cbWildcardUserVariables.IsEnabled = false;
                    return;
                }

                cbWildcardUserVariables.IsEnabled = true;
                int index = 0;
                int count = 0;
                foreach (ComboBoxItem cbItem in cbWildcardUserVariables.Items)
                {
                    if ((string)cbItem.Content == value)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }
                cbWildcardUserVariables.SelectedIndex = index;
            }
        }

        public string VariableToAssign
        {
            // Returns empty when the checkbox is off, when the variable comes from the input, or
            // when nothing is selected.
            get
            {
                if (cbAssignToVariable.IsChecked.Value)
                {
                    if (rbSpecifyVariable.IsChecked.Value)
                    {
                        string textToReturn = string.Empty;
                        if (AssignInputToVariable && cbUserVariables.SelectedIndex >= 0)
                        {
                            textToReturn = ((UserVariable)((ComboBoxItem)cbUserVariables.Items[cbUserVariables.SelectedIndex]).Tag).Name;
                        }
                        return textToReturn;
                    }
                }
                return string.Empty;
            }
            // Empty selects "variable in input". A name selects "specify variable" and the
            // matching item, falling back to index 0 like the wildcard setter.
            set
            {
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
                int index = 0;
                int count = 0;
                foreach (ComboBoxItem cbItem in cbUserVariables.Items)
                {
                    if ((string)cbItem.Content == value)
                    {
                        index = count;
                        break;
                    }
                    count++;
                }
                cbUserVariables.SelectedIndex = index;
            }
        }

        /// <summary>
        /// When the label is left empty it defaults to the parameter text once the parameter box
        /// loses focus.
        /// </summary>
        private void txtBoxParameter_LostFocus(object sender, RoutedEventArgs e)
        {
            if (ParameterValue == String.Empty)
                return;

            if (LabelValue == String.Empty)
                LabelValue = ParameterValue;
        }

        private void UpdateConditionalTargetsBtnContent()
        {
            string txtToAdd = string.Empty;
            // The " **" suffix shows that targets are set.
            if (_conditionalTargets.Count > 0)
                txtToAdd = " **";
            btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + txtToAdd;
        }

        public List<ConditionalTarget> ConditionalTargets
        {
            get { return _conditionalTargets; }
            // Each target is cloned, so edits in this dialog do not touch the caller's objects
            // until it reads the getter.
            set
            {
                _conditionalTargets = new List<ConditionalTarget>();
                foreach (ConditionalTarget conditionalTarget in value)
                    _conditionalTargets.Add(conditionalTarget.Clone());
                UpdateConditionalTargetsBtnContent();
            }
        }

        /// <summary>
        /// The sub-dialog gets the same target objects, not clones. The list is replaced from its
        /// result only on OK, so Cancel keeps the current list.
        /// </summary>
        private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
        {
            ConditionalTargetsDlg condTargetsDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
            condTargetsDlg.Owner = this;

            ObservableCollection<ConditionalTarget> oct = new ObservableCollection<ConditionalTarget>();
            foreach (ConditionalTarget target in _conditionalTargets)
                oct.Add(target);
            condTargetsDlg.ConditionalTargets = oct;

            if (condTargetsDlg.ShowDialog() == true)
            {
                _conditionalTargets.Clear();
                foreach (ConditionalTarget conditionalTarget in condTargetsDlg.ConditionalTargets)
                    _conditionalTargets.Add(conditionalTarget);
                UpdateConditionalTargetsBtnContent();
            }
        }

        public string Source
        {
            set
            {
                tbSource.Text = value;
            }
        }

        public string DisplayMode
        {
            // A connecting line is reported only when the line radio is checked and both the
            // source and the selected next state are on the canvas. Otherwise "displayLabel" is
            // returned, even with the line radio checked.
            get
            {
                if (rbDisplayConnectingLine.IsChecked == true)
                {
                    if (_allDisplayedMediaStates.Contains(_sourceMediaState))
                    {
                        MediaState nextState;
                        TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                        bool selectedNextStateIsPreviousState;

                        GetNextMediaState(out nextState, out selectedNextStateIsPreviousState, out remainOnCurrentStateActions);

                        if (nextState != null && _allDisplayedMediaStates.Contains(nextState))
                            return "displayConnectingLine";
                    }

                    return "displayLabel";
                }
                return "displayLabel";
            }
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
            // The playlist's full state list goes with the selection so the navigation control can
            // resolve the target.
            eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
        }

        public string LabelLocation
        {
            // Any value other than "bottom" is treated as "right".
            get
            {
                if (rbLabelBottom.IsChecked == true)
                    return "bottom";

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
        /// Callback from the navigation control with the newly selected target, or null when there
        /// is none.
        /// </summary>
        private void NextStateSelectionChanged(object o)
        {
            if (o != null)
            {
                if (UserPreferences.TransitionDisplayMode == "auto")
                {
                    MediaState targetMediaState = (MediaState)o;

                    // Targets that are not on the canvas are treated as overlapping, so they get a
                    // label.
                    bool doesTransitionOverlap = true; //assume true for auto mode if target is not displayed (is a special target)
                    // Tests a straight path from the source's bottom centre to the target's top
                    // centre against the other drawn states.
                    if (_allDisplayedMediaStates.Contains(targetMediaState))
                        doesTransitionOverlap = InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates, _sourceMediaState.Rect.X + (_sourceMediaState.Rect.Width / 2), _sourceMediaState.Rect.Bottom + 0.1, targetMediaState.Rect.X + (targetMediaState.Rect.Width / 2), targetMediaState.Rect.Top - 0.1);

                    if (doesTransitionOverlap)
                        DisplayMode = "displayLabel";
                    else
                        DisplayMode = "displayConnectingLine";
                }
                else
                {
                    // Non-auto preferences map directly: "label" gives a label, anything else a
                    // line.
                    if (UserPreferences.TransitionDisplayMode == "label")
                        DisplayMode = "displayLabel";
                    else
                        DisplayMode = "displayConnectingLine";
                }
            }
            else
                DisplayMode = "displayLabel";

            // Resets the label position to the preference on every target change, overriding any
            // manual choice.
            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

            CheckTransitionToPlayFile();
        }

        /// <summary>
        /// SelectionChanged also bubbles up from combo boxes inside the tabs; the index check
        /// filters those out.
        /// </summary>
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0)
                return;
            
            if (tc.SelectedIndex == _lastSelectedTabIndex)
                return;
            
            // Moving to the first tab requires the commands to validate. The get/set round trip
            // hands the command list back to the control.
            if (tc.SelectedIndex == 0)
            {
                if (!fenmeTecCommands.Validate())
                    return;

                List<FenmeTecCmd> b = this.FenmeTecCmds;
                this.FenmeTecCmds = b;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;

            TabItemReceivedFocus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Once the user resizes the window (SizeToContent becomes Manual), the default
        /// scroll-viewer sizes are cleared.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if ((sender as Window).SizeToContent == SizeToContent.Manual)
            {
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        /// <summary>
        /// Saves the position and size whether the dialog was accepted or cancelled.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BrightAuthor.Properties.Settings.Default.UDPEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            BrightAuthor.Properties.Settings.Default.Save();
        }

        private void TabItemReceivedFocus()
        {
            // Records the current position before re-layout, so a tab change does not move the
            // window back.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// The wildcard list is enabled only while this checkbox is checked.
        /// </summary>
        private void cbAssignWildcardToVariable_Checked(object sender, RoutedEventArgs e)
        {
            cbWildcardUserVariables.IsEnabled = true;
        }

        private void cbAssignWildcardToVariable_Unchecked(object sender, RoutedEventArgs e)
        {
            cbWildcardUserVariables.IsEnabled = false;
        }
    }
}
