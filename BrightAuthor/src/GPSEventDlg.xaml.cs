/*
 * Edits a GPS region event attached to one source media state in a zone playlist: the radius and
 * its units, latitude, longitude, whether entering or exiting the region fires, the next state,
 * how the transition is drawn, conditional targets, command lists and an optional user-event name.
 * Callers construct the dialog, set its properties, call ShowDialog and read the properties back
 * after OK. The text boxes are checked when Return is pressed or focus leaves them, and bad input
 * is replaced from `_gpsRegion`, which holds the last accepted values. The eventNavigation control
 * calls back into NextStateSelectionChanged whenever the target changes, so the display mode is
 * chosen again. The window's position and size are read from application settings at start and
 * saved when the window closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32;
using System.ComponentModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for GPSEventDlg.xaml
    /// </summary>
    public partial class GPSEventDlg : Window
    {
        /// <summary>
        /// Used to fill the next-state combo box, to open the conditional targets dialog, and to
        /// supply AllMediaStates when setting the next state.
        /// </summary>
        private ZonePlaylist _playlist;
        /// <summary>
        /// The states currently shown on the canvas; a connecting line is offered only when both
        /// ends are among them.
        /// </summary>
        private ObservableCollection<MediaState> _allDisplayedMediaStates;
        private MediaState _sourceMediaState;
        /// <summary>
        /// Last accepted region values, used to restore a text box after failed validation; the
        /// GPSRegion getter does not read from it.
        /// </summary>
        private GPSRegion _gpsRegion = new GPSRegion();
        private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
        /// <summary>
        /// Remembers the current tab so tc_SelectionChanged can ignore events that reselect the
        /// same tab.
        /// </summary>
        private int _lastSelectedTabIndex = 0;
        DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        /// <summary>
        /// The fields are assigned before the layout is built so the DisplayMode getter and the
        /// navigation callback find them set.
        /// </summary>
        private void Initialize(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            _playlist = playlist;
            _allDisplayedMediaStates = allDisplayedMediaStates;
            _sourceMediaState = sourceMediaState;

            this.InitializeComponent();

            _dialogTargetLocation.Initialize(Properties.Settings.Default.GPSEventDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            // "auto" and "line" both start with a connecting line; any other preference starts
            // with a label, and NextStateSelectionChanged refines this once a target is chosen.
            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
            {
                DisplayMode = "displayConnectingLine";
            }
            else
            {
                DisplayMode = "displayLabel";
            }
            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

            // Registers the callback that chooses the display mode again whenever the user picks a
            // different next state; no second delegate is given.
            eventNavigation.SetDelegates(NextStateSelectionChanged, null);

            eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

            // The button is disabled only when both conditions hold, meaning neither counter
            // variables nor user variables exist.
            if (Sign.CurrentSign.AutoCreateMediaCounterVariables == false && Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
            {
                // Media Counter Variables are not used and user variables don't exist, so
                // disable "Set Conditional Targets" button
                btnSetConditionalTargets.IsEnabled = false;
            }
        }

        public GPSEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
        {
            // Only the first source state is used; an empty list throws
            // ArgumentOutOfRangeException.
            Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0]);
        }

        public GPSEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
        {
            Initialize(playlist, allDisplayedMediaStates, sourceMediaState);
        }

        public bool EnterRegion
        {
            // Reads IsChecked.Value, so the radio button must hold true or false rather than null.
            get { return rbEnterRegion.IsChecked.Value; }
            set 
            { 
                // Both radio buttons are set together so they always hold opposite values.
                rbEnterRegion.IsChecked = value;
                rbExitRegion.IsChecked = !value;
            }
        }

        public GPSRegion GPSRegion 
        {
            get
            {
                // A new region is built from the current text on every read, so text that was
                // never validated still passes through the Set...FromString parsers.
                GPSRegion gpsRegion = new GPSRegion();

                gpsRegion.SetRadiusFromString(txtBoxRadius.Text);
                // Miles is the default; units switch only when a unit item is selected and its Tag
                // is "kilometers", so SelectedIndex -1 yields miles.
                gpsRegion.RadiusUnitsInMiles = true;
                if (cbRadiusUnits.SelectedIndex >= 0 && ((string)(((ComboBoxItem)(cbRadiusUnits.Items[cbRadiusUnits.SelectedIndex])).Tag) == "kilometers"))
                {
                    gpsRegion.RadiusUnitsInMiles = false;
                }
                gpsRegion.SetLatitudeFromString(txtBoxLatitude.Text);
                gpsRegion.SetLongitudeFromString(txtBoxLongitude.Text);

                return gpsRegion;
            }
            set
            {
                txtBoxRadius.Text = value.GetRadiusAsString();

                // Relies on the miles item being at index 0 and kilometers at index 1, matching
                // the Tag check in the getter.
                if (value.RadiusUnitsInMiles)
                {
                    cbRadiusUnits.SelectedIndex = 0;
                }
                else
                {
                    cbRadiusUnits.SelectedIndex = 1;
                }

                txtBoxLatitude.Text = value.GetLatitudeAsString();
                txtBoxLongitude.Text = value.GetLongitudeAsString();

                // A clone is kept so the fallback values used by validation are separate from the
                // caller's object.
                _gpsRegion = value.Clone();
            }
        }

        public bool SaveAsUserEvent
        {
            // Casting a nullable bool throws if the check box holds null.
            get { return (bool)cbSaveAsUserEvent.IsChecked; }
        }

        public string UserEventName
        {
            get {
                return txtBoxUserEventName.Text;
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

        public string DisplayMode
        {
            get
            {
                // Returns "displayConnectingLine" only when the line radio is checked and both the
                // source and the chosen target are displayed; for example, a target that is not on
                // the canvas yields "displayLabel" even with the line option checked.
                if (rbDisplayConnectingLine.IsChecked == true)
                {
                    if (_allDisplayedMediaStates.Contains(_sourceMediaState))
                    {
                        MediaState targetMediaState;
                        bool targetMediaStateIsPreviousState;
                        TransitionRemainOnCurrentStateActions remainOnCurrentActions;
                        GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);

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
            // Passes every media state in the playlist so the navigation control can resolve the
            // target among them.
            eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
        }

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
                    // Any state other than the bottom radio being checked counts as "right".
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

        /// <summary>
        /// The argument is the newly selected target state, or null when there is none; null always
        /// yields a label.
        /// </summary>
        private void NextStateSelectionChanged(object o)
        {
            if (o != null)
            {
                if (UserPreferences.TransitionDisplayMode == "auto")
                {
                    MediaState targetMediaState = (MediaState)o;
                    bool createLabelTransition = true;
                    if (_allDisplayedMediaStates.Contains(targetMediaState))
                    {
                        // Tests a straight segment from the bottom centre of the source to the top
                        // centre of the target; for a source at X=100 with Width=50 and
                        // Bottom=200, the start point is (125, 200.1). The 0.1 offsets place each
                        // endpoint just outside its state's edge, and any overlap forces a label.
                        createLabelTransition = InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates,
                                                                                                    _sourceMediaState.Rect.X + (_sourceMediaState.Rect.Width / 2),
                                                                                                    _sourceMediaState.Rect.Bottom + .1,
                                                                                                    targetMediaState.Rect.X + (targetMediaState.Rect.Width / 2),
                                                                                                    targetMediaState.Rect.Top - .1);
                    }
                    if (createLabelTransition)
                    {
                        DisplayMode = "displayLabel";
                    }
                    else
                    {
                        DisplayMode = "displayConnectingLine";
                    }
                }
                else if (UserPreferences.TransitionDisplayMode == "label")
                {
                    DisplayMode = "displayLabel";
                }
                else
                {
                    DisplayMode = "displayConnectingLine";
                }
            }
            else
            {
                DisplayMode = "displayLabel";
            }

            // Label location is reset from preferences after each target change, replacing
            // whatever radio the user had chosen.
            LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
        }

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Command validation runs first, so its errors take priority over the missing-name
            // check.
            if (!fenmeTecCommands.Validate())
            {
                return;
            }

            if (SaveAsUserEvent)
            {
                // Only an exactly empty name is rejected; a name made of spaces passes. Setting
                // DialogResult to true closes the dialog.
                if (UserEventName == String.Empty)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("YouMustSpecifyName"),
                                    "BrightAuthor",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                    return;
                }
            }

            DialogResult = true;
        }

        void txtBoxLatitude_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Return runs the same validation that losing focus does.
            if (e.Key == Key.Return)
            {
                ValidateLatitude();
            }
        }

        void txtBoxLatitude_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateLatitude();
        }

        private void ValidateLatitude()
        {
            // On an error, the message is shown, the last accepted latitude is restored and focus
            // returns to the box; the text is then stored either way, so a restored value is
            // stored again unchanged.
            ValidationResult result = ValidateNumber(txtBoxLatitude.Text);
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxLatitude.Text = _gpsRegion.GetLatitudeAsString();
                txtBoxLatitude.Focus();
            }

            _gpsRegion.SetLatitudeFromString(txtBoxLatitude.Text);
        }

        void txtBoxLongitude_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ValidateLongitude();
            }
        }

        void txtBoxLongitude_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateLongitude();
        }

        private void ValidateLongitude()
        {
            // Uses the same restore-then-store sequence as the latitude check.
            ValidationResult result = ValidateNumber(txtBoxLongitude.Text);
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxLongitude.Text = _gpsRegion.GetLongitudeAsString();
                txtBoxLongitude.Focus();
            }

            _gpsRegion.SetLongitudeFromString(txtBoxLongitude.Text);
        }

        void txtBoxRadius_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ValidateRadius();
            }
        }

        void txtBoxRadius_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateRadius();
        }

        private void ValidateRadius()
        {
            // The radius uses the positive-number rule, unlike latitude and longitude, which
            // accept any number.
            ValidationResult result = ValidatePositiveNumber(txtBoxRadius.Text);
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxRadius.Text = _gpsRegion.GetRadiusAsString();
                txtBoxRadius.Focus();
            }

            _gpsRegion.SetRadiusFromString(txtBoxRadius.Text);
        }

        private ValidationResult ValidateNumber(string text)
        {
            // A fresh rule is created for each check, and a null culture is passed to Validate.
            NumberRule rule = new NumberRule();
            return rule.Validate(text, null);
        }

        private ValidationResult ValidatePositiveNumber(string text)
        {
            PositiveNumberRule rule = new PositiveNumberRule();
            return rule.Validate(text, null);
        }

        private void UpdateConditionalTargetsBtnContent()
        {
            string ending = string.Empty;
            // " **" is appended to the button label whenever at least one conditional target
            // exists.
            if (_conditionalTargets.Count > 0) {
                ending = " **";
            }
            
            btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + ending;
        }

        public List<ConditionalTarget> ConditionalTargets
        {
            get
            {
                return _conditionalTargets;
            }
            set
            {
                // Setup "_conditionalTargets" as a "deep"-copy (need actual value copy)
                _conditionalTargets = new List<ConditionalTarget>();
                foreach (ConditionalTarget conditionalTarget in value)
                {
                    _conditionalTargets.Add(conditionalTarget.Clone());
                }

                UpdateConditionalTargetsBtnContent();
            }
        }

        void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
        {
            ConditionalTargetsDlg conditionalTargetDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
            conditionalTargetDlg.Owner = this;
            // The child dialog receives the same target objects in a new collection; they are not
            // cloned.
            ObservableCollection<ConditionalTarget> initConditionalTargets = new ObservableCollection<ConditionalTarget>();
            foreach (ConditionalTarget conditionalTarget in _conditionalTargets)
            {
                initConditionalTargets.Add(conditionalTarget);
            }
            conditionalTargetDlg.ConditionalTargets = initConditionalTargets;
            // The list is replaced only when the child dialog returns true, so Cancel leaves the
            // current targets unchanged.
            if (conditionalTargetDlg.ShowDialog() == true)
            {
                _conditionalTargets.Clear();
                foreach (ConditionalTarget conditionalTarget in conditionalTargetDlg.ConditionalTargets)
                {
                    _conditionalTargets.Add(conditionalTarget);
                }

                UpdateConditionalTargetsBtnContent();
            }
        }

        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0)
            {
                return;
            }

            if (tc.SelectedIndex == _lastSelectedTabIndex) {
                return;
            }

            // Leaving for tab 0 requires valid commands; if they fail, the method returns before
            // recording the new index, so the same tab is checked again on the next change.
            if (tc.SelectedIndex == 0)
            {
                if (!fenmeTecCommands.Validate())
                {
                    return;
                }

                // Reading the commands and assigning them back pushes the current list into the
                // control again.
                List<FenmeTecCmd> fenmeTecCmds = FenmeTecCmds;
                FenmeTecCmds = fenmeTecCmds;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;

            TabItemReceivedFocus();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Window window = sender as Window;
            // When SizeToContent is Manual, the two default scroll-viewer size properties on the
            // command control are reverted to their unset values.
            if (window.SizeToContent == SizeToContent.Manual)
            {
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Position and size are saved on every close, whether the user chose OK or Cancel.
            Properties.Settings.Default.GPSEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            Properties.Settings.Default.Save();
        }

        private void TabItemReceivedFocus()
        {
            // The window's current position is copied in before the layout update, so it works
            // from where the window is now rather than from the saved position.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }
    }
}
