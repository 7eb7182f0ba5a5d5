/*
 * A WPF dialog for editing one button-panel or GPIO input event: which button or input fires it,
 * press direction, single press or continuous repeat, commands, next state, conditional targets,
 * and how the transition is drawn. Every constructor funnels into Initialize, which sets the
 * title, hides the button items the device type lacks, and seeds the display mode and label
 * location from user preferences. The caller then fills the public properties, shows the dialog,
 * and reads the same properties back after OK. OK runs the command control's validation and then
 * ErrorsFound, and the window rectangle is restored from and saved to application settings.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shell;
namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for BPEventDlg.xaml
    /// </summary>
    public partial class BPEventDlg : Window
    {
        /// <summary>
        /// Source of states for the next-state combo and for ConditionalTargetsDlg.
        /// </summary>
        private ZonePlaylist _playlist;
        /// <summary>
        /// States currently drawn on the canvas; a connecting line is only offered when both ends
        /// are among them.
        /// </summary>
        private ObservableCollection<MediaState> _allDisplayedMediaStates;
        private MediaState _sourceMediaState;
        /// <summary>
        /// Owned by the dialog: the ConditionalTargets setter replaces it with a new list of
        /// Clone() results, while the conditional-targets button edits it in place.
        /// </summary>
        private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
        private BPType _bpType;
        /// <summary>
        /// Starts at 0, so a selection change that reports tab 0 before another tab has been chosen
        /// is ignored.
        /// </summary>
        private int _lastSelectedTabIndex;
        /// <summary>
        /// Loaded from the saved rectangle, then updated with the live Left/Top whenever the tab
        /// changes.
        /// </summary>
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        /// <summary>
        /// Shared body of all four constructors; the caller's arguments are stored before
        /// InitializeComponent because later steps read them.
        /// </summary>
        private void Initialize(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState, BPType bpType, BPIndex bpIndex)
        {
            _playlist = playlist;
            _allDisplayedMediaStates = allDisplayedMediaStates;
            _sourceMediaState = sourceMediaState;
            _bpType = bpType;

            // Must run before any named control (cbi items, eventNavigation, radio buttons) is
            // touched, since those fields are assigned here.
            InitializeComponent();

            // Restores the position and size saved by Window_Closing on an earlier use of this
            // dialog.
            _dialogTargetLocation.Initialize(Properties.Settings.Default.BPEventDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);
        
            switch (bpType)
            {
                case BPType.BP200:
                	// A bpIndex outside A to D leaves the title unset.
                	switch (bpIndex)
                	{
                		case BPIndex.A:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP200AEventTT");
        		        	break;
                		                		
                		case BPIndex.B:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP200BEventTT");
        		        	break;
                		                		
        		        case BPIndex.C:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP200CEventTT");
        		        	break;
                		                		
    		            case BPIndex.D:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP200DEventTT");
        		        	break;
                	}
                    
                    // BP200 hides item 0 and items 5 to 11, leaving items 1 to 4 plus Any;
                    // ErrorsFound separately rejects BP200 tags above 3.
                    cbiBtn0.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn5.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn6.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn7.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn8.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn9.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn10.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn11.Visibility = System.Windows.Visibility.Collapsed;
                    break;

                case BPType.BP900:
                    // BP900 hides only item 0, so Any and items 1 to 11 stay available.
                    cbiBtn0.Visibility = System.Windows.Visibility.Collapsed;
                    switch (bpIndex)
                    {
                	    case BPIndex.A:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP900AEventTT");
        		        	break;
                		                		
                		case BPIndex.B:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP900BEventTT");
        		        	break;

        		        case BPIndex.C:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP900CEventTT");
        		        	break;

    		            case BPIndex.D:
        		            this.Title = BrightAuthorUtils.GetLocalizedString("BP900DEventTT");
        		        	break;
                    }
                    break;

                // GPIO shows the direction controls, hides Any and items 8 to 11, then shows items
                // 0 to 7 only where the sign configures that pin as an input.
                case BPType.GPIO:
                    lblButtonDirection.Visibility = System.Windows.Visibility.Visible;
                    cbButtonDirection.Visibility = System.Windows.Visibility.Visible;

                    cbiBtnAny.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn8.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn9.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn10.Visibility = System.Windows.Visibility.Collapsed;
                    cbiBtn11.Visibility = System.Windows.Visibility.Collapsed;

                    string[] gpioConfiguration = Sign.CurrentSign.GPIOConfiguration;
                    // Bounded by the configuration length: entries past index 7 are ignored, and
                    // if the array is shorter than 8 the remaining items keep their XAML
                    // visibility. Example: ["input","output"] shows cbiBtn0 and collapses cbiBtn1.
                    for (int i = 0; i < gpioConfiguration.Length; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                cbiBtn0.Visibility = GetGPIOVisibility(0, gpioConfiguration);
                                break;

                            case 1:
                                cbiBtn1.Visibility = GetGPIOVisibility(1, gpioConfiguration);
                                break;

                            case 2:
                                cbiBtn2.Visibility = GetGPIOVisibility(2, gpioConfiguration);
                                break;

                            case 3:
                                cbiBtn3.Visibility = GetGPIOVisibility(3, gpioConfiguration);
                                break;
                            
                            case 4:
                                cbiBtn4.Visibility = GetGPIOVisibility(4, gpioConfiguration);
                                break;
                            
                            case 5:
                                cbiBtn5.Visibility = GetGPIOVisibility(5, gpioConfiguration);
                                break;

                            case 6:
                                cbiBtn6.Visibility = GetGPIOVisibility(6, gpioConfiguration);
                                break;

                            case 7:
                                cbiBtn7.Visibility = GetGPIOVisibility(7, gpioConfiguration);
                                break;
                        }
			        }                    
                    break;

            }

            // Both "auto" and "line" start with the connecting-line radio checked; any other
            // preference starts with the label. The DisplayMode getter still reports a label
            // unless both states are drawn.
            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
            {
                DisplayMode = "displayConnectingLine";
            }
            else
            {
                DisplayMode = "displayLabel";
            }

            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

            // Registers NextStateSelectionChanged as the callback for next-state changes, so the
            // display mode follows the chosen target.
            eventNavigation.SetDelegates(NextStateSelectionChanged, null);
            eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

            cbButtonNumber.Focus();

            // Conditional targets need variables to test, so the button is disabled when the sign
            // neither auto-creates media counter variables nor has any user variables.
            if (Sign.CurrentSign.AutoCreateMediaCounterVariables == false && Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
            {
                btnSetConditionalTargets.IsEnabled = false;
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison with "input"; any other value collapses the item. The
        /// caller keeps gpioInput inside the array through its loop bound.
        /// </summary>
        private Visibility GetGPIOVisibility(int gpioInput, string[] gpioConfiguration)
        {
            if (gpioConfiguration[gpioInput] == "input")
            {
                return System.Windows.Visibility.Visible;
            }
            else
            {
                return System.Windows.Visibility.Collapsed; 
            }
        }



        /// <summary>
        /// Only the first source state is used; an empty list throws when indexed.
        /// </summary>
        public BPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List <MediaState> sourceMediaStates, BPUserEvent bpUserEvent)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0], bpUserEvent.BPType, bpUserEvent.BPIndex);
        }
        
        public BPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState, BPUserEvent bpUserEvent)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaState, bpUserEvent.BPType, bpUserEvent.BPIndex);
        }

        /// <summary>
        /// GPIO dialogs pass BPIndex.A only to satisfy Initialize; the GPIO branch there sets no
        /// title, so the generic GPIO title is applied afterwards.
        /// </summary>
        public BPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0], BPType.GPIO, BPIndex.A);
            this.Title = BrightAuthorUtils.GetLocalizedString("GPIOEvent");
        }

        public BPEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaState, BPType.GPIO, BPIndex.A);
            this.Title = BrightAuthorUtils.GetLocalizedString("GPIOEvent");
        }

        /// <summary>
        /// Command validation runs first; either check failing returns without setting
        /// DialogResult, so the modal dialog stays open for correction.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!fenmeTecCommands.Validate())
            {
                return;
            }

            if (ErrorsFound())
            {
                return;
            }

            DialogResult = true;
        }


        /// <summary>
        /// Returns true after showing the matching message, which keeps the dialog open.
        /// </summary>
        private bool ErrorsFound()
        {
            string temp = ButtonNumber;
            // The tag is converted numerically; for BP200, a tag of "4" or higher is rejected.
            if ((_bpType == BPType.BP200) && Convert.ToInt16(temp) > 3)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("BPIllegalEntry"),BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK,MessageBoxImage.Error);
                return true;
            }

            // The BPConfiguration getter builds a new object on every call, so the type test below
            // creates a second instance; both read the same repeat-interval text box.
            var CurrentBPConfiguration = BPConfiguration;
            if (BPConfiguration is InputControlPressContinuousConfiguration)
            {
                var temp2 = CurrentBPConfiguration as InputControlPressContinuousConfiguration;
                try
                {
                    // "0" or "-5" parse and trigger the must-be-positive message. "abc", an empty
                    // box, or a value too large for Int32 throws, and the catch shows the
                    // must-be-a-number message instead.
                    if (Int32.Parse(temp2.RepeatInterval) <= 0)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RepeatIntervalPositive"));
                        return true;
                    }
                }
                catch
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RepeatIntervalNumber"));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Write-only: it only fills the tbSource text box, and nothing reads it back.
        /// </summary>
        public string Source
        {
            set
            {
                tbSource.Text = value;
            }
        }

        public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
        }

        public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            // Hands over every playlist state, not just the drawn ones, so a target that is not on
            // the canvas can still be selected.
            eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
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

        /// <summary>
        /// Reports "displayConnectingLine" only when that radio is checked, the source is drawn,
        /// and a non-null target that is also drawn is selected. Any other case reports
        /// "displayLabel", so a checked line radio can still yield a label.
        /// </summary>
        public string DisplayMode 
        {
            get
            {
                if (rbDisplayConnectingLine.IsChecked == true)
                {
                    if (_allDisplayedMediaStates.Contains(_sourceMediaState)) {
                        MediaState targetMediaState = null;
                        bool targetMediaStateIsPreviousState = false;
                        TransitionRemainOnCurrentStateActions actions = TransitionRemainOnCurrentStateActions.None;
                        GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out actions);
                        if (targetMediaState != null && _allDisplayedMediaStates.Contains(targetMediaState))
                        {
                            return "displayConnectingLine";
                        }
                    }
                    return "displayLabel";
                }
                else
                {
                    return "displayLabel";
                }
            }

            // Any value other than "displayConnectingLine" selects the label radio.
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

        /// <summary>
        /// Two-way mapping between the radios and "bottom"/"right"; any string other than "bottom"
        /// selects right.
        /// </summary>
        public string LabelLocation
        {
            get
            {
                if (rbLabelBottom.IsChecked == true)
                {
                    return "bottom";
                }
                else
                {
                    return "right";
                }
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

#region element_display_type

        /// <summary>
        /// Callback from eventNavigation when the next state changes; o is the chosen MediaState,
        /// or null when there is none, which always gives a label.
        /// </summary>
        private void NextStateSelectionChanged(object o)
        {
            if (o != null) {
                // In "auto" mode a line is used only when the target is drawn and a straight
                // segment between the states crosses no drawn state. An undrawn target keeps
                // newLabelDisplayMode true.
                if (UserPreferences.TransitionDisplayMode == "auto") {
                    MediaState targetMediaState = (MediaState)o;
                    bool newLabelDisplayMode = true;
                    if (_allDisplayedMediaStates.Contains(targetMediaState)) {
                        // The segment runs from the source's bottom-centre to the target's
                        // top-centre, each nudged 0.1 outward. Example: a source at X=100,
                        // Width=80, Bottom=200 starts at (140, 200.1). A true result (overlap)
                        // selects the label.
                        newLabelDisplayMode = InteractivePlaylist.DoesTransitionOverlapMediaState
                            (_allDisplayedMediaStates, 
                            _sourceMediaState.Rect.X + (_sourceMediaState.Rect.Width / 2), _sourceMediaState.Rect.Bottom + 0.1,
                            targetMediaState.Rect.X + (targetMediaState.Rect.Width / 2), targetMediaState.Rect.Top - 0.1);                        
                    }
                    if (newLabelDisplayMode)
                    {
                        DisplayMode = "displayLabel";
                    } else {
                        DisplayMode = "displayConnectingLine";
                    }
                } else if (UserPreferences.TransitionDisplayMode == "label") {
                    DisplayMode = "displayLabel";
                } else {
                    DisplayMode = "displayConnectingLine";
                }
            }
            else
            {
                DisplayMode = "displayLabel";
            }

            // Resets the label location from preferences on every next-state change, overriding an
            // earlier manual choice.
            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
        }


#endregion element_display_type

        public string ButtonDirection 
        {
            get
            {
                // Falls back to "down" when nothing is selected; the value returned is the item's
                // Tag, not its text.
                string direction = "down";
                if (cbButtonDirection.SelectedIndex >= 0)
                    direction = (string)(cbButtonDirection.Items[cbButtonDirection.SelectedIndex] as ComboBoxItem).Tag;

                return direction;
            }

            // Selects the first item whose Tag equals the value; an unknown value selects index 0.
            set
            {
                int tagIndex = 0;
                foreach (ComboBoxItem cbi in cbButtonDirection.Items)
                {
                    if ((string)cbi.Tag == value)
                    {
                        cbButtonDirection.SelectedIndex = tagIndex;
                        return;
                    }
                    tagIndex++;
                }
                cbButtonDirection.SelectedIndex = 0;
            }
        }

        public string ButtonNumber 
        {
            get
            {
                // Reads the Tag, not the visible text, of the selected item. For GPIO, tags 0..7
                // are the 0-based input numbers the events store, and "Any" is collapsed, so only
                // the input tags reach this path. For button panels "Any" and button 0 both carry
                // tag "0".
                string strButtonNumber = (string)(cbButtonNumber.Items[cbButtonNumber.SelectedIndex] as ComboBoxItem).Tag;
                return strButtonNumber;
            }

            set
            {
                // GPIO values are 0-based like the combo tags. 0 matches both "Any" (index 0, tag 0)
                // and cbiBtn0 (index 1, tag 0).
                string buttonNumber = value;



                int tagIndex = 0;
                foreach (ComboBoxItem cbi in cbButtonNumber.Items)
                {
                    // Compares numerically, so "05" and "5" match the same item; the first
                    // matching item in list order wins.
                    if (Convert.ToInt32(cbi.Tag) == Convert.ToInt32(buttonNumber))
                    {
                        // If GPIO and 0, then String is Any so set to index 1
                        if (tagIndex == 0 && _bpType == BPType.GPIO)
                        {
                            tagIndex = 1;
                        }
                        cbButtonNumber.SelectedIndex = tagIndex;
                        return;
                    }
                    tagIndex++;
                }
                // No matching tag falls back to index 0.
                cbButtonNumber.SelectedIndex = 0;

            }
        }


        /// <summary>
        /// The getter returns a fresh object each time, and the repeat interval stays raw text
        /// until ErrorsFound checks it.
        /// </summary>
        public InputControlConfiguration BPConfiguration 
        {
            get
            {
                if (rbPress.IsChecked.Value)
                {
                    return new InputControlPressConfiguration();
                }
                else
                {
                    return new InputControlPressContinuousConfiguration() { RepeatInterval = txtBoxBPRepeatInterval.Text };
                }
            }

            // A null value or any other configuration type leaves both radios and the interval box
            // unchanged.
            set
            {
                if ((value is InputControlPressConfiguration))
                {
                    rbPress.IsChecked = true;
                }
                else if ((value is InputControlPressContinuousConfiguration))
                {
                    InputControlPressContinuousConfiguration target = (value as InputControlPressContinuousConfiguration);
                    rbPressContinuous.IsChecked = true;
                    txtBoxBPRepeatInterval.Text = target.RepeatInterval;
                }
            }
        }

        /// <summary>
        /// Appends " **" to the localized button caption when at least one conditional target is
        /// defined.
        /// </summary>
        private void UpdateConditionalTargetsBtnContent()
        {
            string usedMarker = string.Empty;
            if (_conditionalTargets.Count > 0) {
                usedMarker = " **";
            }
            btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + usedMarker;
        }

        /// <summary>
        /// The getter returns the live list, so later edits made through the button are visible
        /// through a reference obtained earlier.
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
                foreach (ConditionalTarget conditionalTarget in value) {
                    _conditionalTargets.Add(conditionalTarget.Clone());
                }
                UpdateConditionalTargetsBtnContent();
            }
        }

        /// <summary>
        /// The child dialog gets a new collection holding the same target objects. On OK the
        /// dialog's list is cleared and refilled in place; on cancel it is left as it was.
        /// </summary>
        private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
        {
            ConditionalTargetsDlg conditionalTargetsDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
            conditionalTargetsDlg.Owner = this;
            ObservableCollection<ConditionalTarget> conditionalTargets = new ObservableCollection<ConditionalTarget>();
            foreach (ConditionalTarget conditionalTarget in _conditionalTargets) {
                conditionalTargets.Add(conditionalTarget);
            }
            conditionalTargetsDlg.ConditionalTargets = conditionalTargets;
            if (conditionalTargetsDlg.ShowDialog() == true)
            {
                _conditionalTargets.Clear();
                foreach (ConditionalTarget conditionalTarget in conditionalTargetsDlg.ConditionalTargets)
                {
                    _conditionalTargets.Add(conditionalTarget);
                }
                UpdateConditionalTargetsBtnContent();
            }
        }

        /// <summary>
        /// Returns early for no selection and for a repeat of the current tab, such as selection
        /// changes raised again for the tab already shown.
        /// </summary>
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0) {
                return;
            }

            if (tc.SelectedIndex == _lastSelectedTabIndex) {
                return;
            }

            // Returning to tab 0 requires valid commands; if validation fails, the last index and
            // layout are left unchanged.
            if (tc.SelectedIndex == 0) {
                if (!fenmeTecCommands.Validate()) {
                    return;
                }

                // Round-trips the list through the FenmeTecCmds setter, so whatever that setter
                // does on assignment runs again with the current commands.
                List<FenmeTecCmd> cmds = FenmeTecCmds;
                FenmeTecCmds = cmds;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;
            TabItemReceivedFocus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Applies the stored target location once the window has been laid out.
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Window dlg = sender as Window;
            // Once the user has resized the window (SizeToContent becomes Manual), the default
            // scroll viewer sizes are cleared, so those dependency properties fall back to their
            // default or style values.
            if (dlg.SizeToContent == SizeToContent.Manual) {
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on every close, including Cancel, so the next dialog opens with this rectangle.
            Properties.Settings.Default.BPEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Copies the current Left/Top into the target location, so the layout update starts from
        /// where the window is now rather than from the restored rectangle.
        /// </summary>
        private void TabItemReceivedFocus()
        {
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
            UpdateRepeatibility();
        }

        private void cbButtonDirection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateRepeatibility();
        }

        /// <summary>
        /// The null checks cover calls that can arrive while the XAML is still loading, before the
        /// later controls are connected. The visibility check limits this logic to GPIO, the only
        /// type that shows the direction combo.
        /// </summary>
        private void UpdateRepeatibility()
        {
            if (cbButtonDirection != null &&
                cbButtonDirection.Visibility == Visibility.Visible &&
                rbPress != null &&
                cbButtonDirection.SelectedIndex >= 0) {

                string direction = (string)(cbButtonDirection.Items[cbButtonDirection.SelectedIndex] as ComboBoxItem).Tag;
                // A release ("up") event forces single press and disables both radios, so
                // continuous repeat cannot be chosen for it; any other direction re-enables them.
                if (direction == "up") {
                    rbPress.IsChecked = true;
                }
                rbPress.IsEnabled = (direction != "up");
                rbPressContinuous.IsEnabled = (direction != "up");
            }

        }
    }




}
