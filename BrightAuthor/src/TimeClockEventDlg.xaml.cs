/*
 * Provides a dialog for setting up a time-based event on a media state. The event is either a
 * single date and time (entered directly or taken from a user variable) or a daily event, which
 * fires once at a time of day or repeats at an interval between a start time and an end time.
 * Callers construct the dialog, set its properties, show it, and read the properties back; most
 * getters read the controls directly, so values reflect what is on screen. okButton_Click checks
 * only the active mode's inputs before setting DialogResult. The window's position and size are
 * loaded from settings at start and saved again on closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for TimeClockEventDlg.xaml
	/// </summary>
	public partial class TimeClockEventDlg : Window
	{
		/// <summary>
		/// Passed to the navigation control, the conditional targets dialog and SetNextMediaState
		/// so they can list or resolve the playlist's states.
		/// </summary>
		ZonePlaylist _playlist;
		/// <summary>
		/// The states drawn on the canvas; a connecting line is only possible when both ends of the
		/// transition are in this collection.
		/// </summary>
		ObservableCollection<MediaState> _allDisplayedMediaStates;
		MediaState _sourceMediaState;
		public bool UserVariablesExist { get; set; }
		/// <summary>
		/// Starts at 0, the first tab. tc_SelectionChanged compares against it to ignore repeat
		/// notifications, such as SelectionChanged events bubbling up from combo boxes inside a
		/// tab, which leave the tab index unchanged.
		/// </summary>
		int _lastSelectedTabIndex;

		/// <summary>
		/// Owned by the dialog: the setter fills it with clones, and the sub-dialog's result
		/// replaces its contents.
		/// </summary>
		List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
		/// <summary>
		/// Holds the dialog's target position and size, seeded from the saved settings rectangle
		/// and refreshed on tab changes.
		/// </summary>
		DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

		/// <summary>
		/// Only the first state of the list is used, so the list must contain at least one element.
		/// </summary>
		public TimeClockEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
		{
			Initialize(playlist, allDisplayedMediaStates, sourceMediaStates[0]);
		}

		public TimeClockEventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
		{
			Initialize(playlist, allDisplayedMediaStates, sourceMediaState);
		}

		/// <summary>
		/// The fields are assigned first because later steps such as DisplayMode, the navigation
		/// combo box and the conditional targets button rely on them. InitializeComponent must run
		/// before any named control is touched.
		/// </summary>
		void Initialize(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
		{
			_playlist = playlist;
			_allDisplayedMediaStates = allDisplayedMediaStates;
			_sourceMediaState = sourceMediaState;

			InitializeComponent();

			_dialogTargetLocation.Initialize(BrightAuthor.Properties.Settings.Default.TimeClockEventDlgRect);
			_dialogTargetLocation.InitializeDialogPositionAndSize(this);

			// single date/time
			SingleDateTimeEventDateTime = DateTime.Now;
			// The date box defaults to today and the time to the current hour and minute (seconds
			// are dropped by the setter); the variable list is then filled from the current sign.
			BuildUserVariablesComboBox();

			// Display Mode
			if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
			    DisplayMode = "displayConnectingLine";
			else
			    DisplayMode = "displayLabel";

			// The label position always starts from the user preference, whichever display mode
			// was chosen.
			LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

			// The callback is registered before the next-state combo box is filled, so later
			// selection changes update the display mode and label location.
			eventNavigation.SetDelegates(NextStateSelectionChanged, null);
			eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

			// Conditional targets depend on variables, so the button stays disabled unless media
			// counter variables are created automatically or at least one user variable exists.
			if(!Sign.CurrentSign.AutoCreateMediaCounterVariables && Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
				btnSetConditionalTargets.IsEnabled = false;

			// We use this to databind the 'Select User Variable' radiobutton
			UserVariablesExist = Sign.CurrentSign.UserVariableSet.UserVariables.Count > 0;

			// UserVariablesExist is assigned just before this, so the radio button's binding reads
			// its final value when the DataContext is set.
			rbSingleDateTimeUserVariable.DataContext = this;
		}
		
		/// <summary>
		/// Each failed check shows a message and returns without setting DialogResult, so the
		/// dialog stays open. The user-variable variant of the single event has no checks here.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (SingleDateTimeEvent && SingleDateTimeSpecific)
			{
				DateTime dummyDT;
				if (!ValidateDate(txtBoxDate.Text, out dummyDT))
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DateSpecifiedIncorrectly"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}

				if (timeOfDaySingleEvent.Time == -1)
				{
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
			}
			else if (DailyEvent)
			{
				if (DailyEventOnce)
				{
					if (DailyEventOnceTime == -1)
					{
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}
				}
				else if (DailyEventPeriodic)
				{
					// The rule's error is checked first; an empty box is then reported separately
					// with its own message.
					PositiveIntegerRule valRule = new PositiveIntegerRule();
					ValidationResult rslt = valRule.Validate(txtBoxDailyEventPeriodicInterval.Text, null);
					if (rslt.ErrorContent != null)
					{
						MessageBox.Show(rslt.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
						txtBoxDailyEventPeriodicInterval.Focus();
						return;
					}

					if (string.IsNullOrEmpty(txtBoxDailyEventPeriodicInterval.Text))
					{
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IntervalRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}

					if (DailyEventPeriodicStartTime == -1)
					{
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}

					if (DailyEventPeriodicEndTime == -1)
					{
						MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
						return;
					}
				}
			}

			// Commands are validated in every mode, after the mode-specific checks.
			if (!fenmeTecCommands.Validate())
				return;

			if (SaveAsUserEvent && UserEventName == string.Empty)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("YouMustSpecifyName"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			// Setting DialogResult to true closes the modal window and makes ShowDialog return
			// true.
			DialogResult = true;
		}

		public bool SingleDateTimeEvent
		{
			get
			{
				// This getter and the similar ones below read the live radio button state rather
				// than a stored field.
				return (bool)rbSingleDateTime.IsChecked;
			}

			set
			{
				rbSingleDateTime.IsChecked = value;
			}
		}

		public bool SingleDateTimeSpecific
		{
			get
			{
				return (bool)rbSingleDateTimeSpecific.IsChecked;
			}

			set
			{
				rbSingleDateTimeSpecific.IsChecked = value;
			}
		}

		public bool SingleDateTimeEventUserVariable
		{
			get
			{
				return (bool)rbSingleDateTimeUserVariable.IsChecked;
			}

			set
			{
				rbSingleDateTimeUserVariable.IsChecked = value;
			}
		}

		/// <summary>
		/// Combines the date from the text box with the minutes-since-midnight value of the time
		/// control. For example, 870 gives 870 / 60 = 14 hours and 870 % 60 = 30 minutes, so 14:30.
		/// DateTime.Parse throws on text it cannot read, so the date should be valid before this is
		/// read.
		/// </summary>
		public DateTime SingleDateTimeEventDateTime {
			get {
				DateTime d = DateTime.Parse(txtBoxDate.Text);
				int time = timeOfDaySingleEvent.Time;
				int nHour = time / 60;
				int nMin = time % 60;

				DateTime dt = new DateTime(d.Year, d.Month, d.Day, nHour, nMin, 0);

				return dt;
			}

			set {
				// The short date string uses the current culture, which the getter's
				// DateTime.Parse reads back the same way.
				txtBoxDate.Text = value.ToShortDateString();

				int nHour = value.Hour;
				int nMin = value.Minute;
				int time = nHour * 60 + nMin;
				timeOfDaySingleEvent.Time = time;
			}
		}
		
		/// <summary>
		/// Returns the selected variable's name, or an empty string when nothing is selected.
		/// </summary>
		public string SingleDateTimeUserVariable
		{
			get 
			{
				int index = cbUserVariables.SelectedIndex;

				if (index < 0)
					return String.Empty;

				return (string)(cbUserVariables.Items[index] as ComboBoxItem).Content;
			}

			// A name that is not found leaves toSelect at 0, so the first variable is selected
			// instead.
			set
			{
				int nIndex = 0;
				int toSelect = 0;

				foreach (ComboBoxItem cbi in cbUserVariables.Items)
				{
					string toFind = (string)cbi.Content;

					if (toFind == value)
					{
						toSelect = nIndex;
						break;
					}

					nIndex++;
				}

				cbUserVariables.SelectedIndex = toSelect;
			}
		}

		public bool DailyEvent
		{
			get
			{
				return (bool)rbDaily.IsChecked;
			}

			set
			{
				rbDaily.IsChecked = value;
			}
		}

		/// <summary>
		/// Packs the checked days into a bit mask, from Sunday = 1 up to Saturday = 64. Monday and
		/// Friday checked give 2 + 32 = 34.
		/// </summary>
		public int DailyEventDaysOfWeek
		{
			get
			{
				int day = 0;
				day += cbSunday.IsChecked == true ? 1 : 0;
				day += cbMonday.IsChecked == true ? 2 : 0;
				day += cbTuesday.IsChecked == true ? 4 : 0;
				day += cbWednesday.IsChecked == true ? 8 : 0;
				day += cbThursday.IsChecked == true ? 16 : 0;
				day += cbFriday.IsChecked == true ? 32 : 0;
				day += cbSaturday.IsChecked == true ? 64 : 0;

				return day;
			}

			// Each bit sets or clears exactly one box, so every box is rewritten; bits above 64
			// have no effect.
			set
			{ 
				if ((value & 1) != 0)
					cbSunday.IsChecked = true;
				else
					cbSunday.IsChecked = false;

				if ((value & 2) != 0)
					cbMonday.IsChecked = true;
				else 
					cbMonday.IsChecked = false;
				
				if ((value & 4) != 0)
					cbTuesday.IsChecked = true;
				else
					cbTuesday.IsChecked = false;

				if ((value & 8) != 0)
					cbWednesday.IsChecked = true;
				else
					cbWednesday.IsChecked = false;

				if ((value & 16) != 0)
					cbThursday.IsChecked = true;
				else
					cbThursday.IsChecked = false;

				if ((value & 32) != 0)
					cbFriday.IsChecked = true;
				else
					cbFriday.IsChecked = false;

				if ((value & 64) != 0)
					cbSaturday.IsChecked = true;
				else
					cbSaturday.IsChecked = false;
			}
		}

		public bool DailyEventOnce
		{
			get
			{
				return (bool)rbDailyOnce.IsChecked;
			}

			set
			{
				rbDailyOnce.IsChecked = value;
			}
		}

		/// <summary>
		/// Minutes since midnight as held by the time control; okButton_Click treats -1 as an
		/// unparsed time.
		/// </summary>
		public int DailyEventOnceTime
		{
			get
			{
				return timeOfDayDailyEventOnce.Time;
			}

			set
			{
				timeOfDayDailyEventOnce.Time = value;
			}
		}

		public bool DailyEventPeriodic
		{
			get
			{
				return (bool)rbDailyPeriodic.IsChecked;
			}

			set
			{
				rbDailyPeriodic.IsChecked = value;
			}
		}

		public int DailyEventPeriodicStartTime
		{
			get
			{
				return timeOfDayDailyEventPeriodicStartTime.Time;
			}

			set
			{
				timeOfDayDailyEventPeriodicStartTime.Time = value;
			}
		}

		public int DailyEventPeriodicEndTime
		{
			get
			{
				return timeOfDayDailyEventPeriodicEndTime.Time;
			}

			set
			{
				timeOfDayDailyEventPeriodicEndTime.Time = value;
			}
		}

		/// <summary>
		/// Convert.ToInt16 throws on non-numeric text and on values above 32767, so the text should
		/// pass okButton_Click's checks before this is read.
		/// </summary>
		public int DailyEventPeriodicInterval
		{
			get
			{
				return Convert.ToInt16(txtBoxDailyEventPeriodicInterval.Text);
			}

			set
			{
				txtBoxDailyEventPeriodicInterval.Text = value.ToString();
			}
		}


		/// <summary>
		/// Read-only, like UserEventName: the caller reads it after the dialog closes.
		/// </summary>
		public bool SaveAsUserEvent
		{
			get
			{
				return (bool)cbSaveAsUserEvent.IsChecked;
			}
		}

		public string UserEventName
		{
			get
			{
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

		/// <summary>
		/// Write-only: it fills the text block that shows the event source.
		/// </summary>
		public string Source
		{
			set
			{
				tbSource.Text = value;
			}
		}

		/// <summary>
		/// Reports a connecting line only when the line option is checked and both the source state
		/// and the chosen next state are displayed; every other case falls back to a label.
		/// </summary>
		public string DisplayMode
		{
			get
			{
			    if (rbDisplayConnectingLine.IsChecked == true)
			    {
			        // display a connecting line, but only if there is a preceding state and a following state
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

				// anything else means displayLabel
				return "displayLabel";
			}

			// Both radio buttons are set explicitly, so the pair always stays consistent whatever
			// value comes in.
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
		/// Passes straight through to the navigation control, which holds the chosen target.
		/// </summary>
		public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
		}

		public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			// The playlist's full state list lets the navigation control resolve and select the
			// given target.
			eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
		}

		/// <summary>
		/// Any value other than "bottom" selects the right-hand position.
		/// </summary>
		public string LabelLocation
		{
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
		/// Called by the navigation control when the next state changes. Null forces a label. In
		/// auto mode it tests a line from the bottom centre of the source to the top centre of the
		/// target, nudged by 0.1. For example, a source with X = 100, Width = 80 and Bottom = 200
		/// starts at (140, 200.1). A target that is not displayed counts as overlapping.
		/// </summary>
		void NextStateSelectionChanged(object o)
		{
			if (o == null)
			{
				DisplayMode = "displayLabel";
				LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
			}
			else if (UserPreferences.TransitionDisplayMode == "auto")
			{
				// if it overlaps any media state, use a label
				// otherwise, use a line

				MediaState nextMediaState = (MediaState)o;
				bool overlaps = true;

				if(_allDisplayedMediaStates.Contains(nextMediaState))
					overlaps = InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates, _sourceMediaState.Rect.X + _sourceMediaState.Rect.Width / 2.0, _sourceMediaState.Rect.Bottom + 0.1, nextMediaState.Rect.X + nextMediaState.Rect.Width / 2.0, nextMediaState.Rect.Top - 0.1);

				if (overlaps)
				    DisplayMode = "displayLabel";
				else
				    DisplayMode = "displayConnectingLine";

				LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
			}
			else if (UserPreferences.TransitionDisplayMode == "label")
			{
				DisplayMode = "displayLabel";
				LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
			}
			else
			{
				DisplayMode = "displayConnectingLine";
				LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
			}
		}

		/// <summary>
		/// Adds " **" to the button text while any conditional targets are set, to mark that they
		/// exist.
		/// </summary>
		private void UpdateConditionalTargetsBtnContent()
		{
			string strAddition = string.Empty;

			if (_conditionalTargets.Count > 0)
				strAddition = " **";

			btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + strAddition;
		}

		/// <summary>
		/// The getter returns the internal list; the setter stores clones, so later edits in this
		/// dialog do not change the caller's objects.
		/// </summary>
		public List<ConditionalTarget> ConditionalTargets
		{
			get { return _conditionalTargets; }
			set 
			{ 
				_conditionalTargets = new List<ConditionalTarget>();

				foreach (ConditionalTarget ct in value)
				{
					_conditionalTargets.Add(ct.Clone());
				}

				UpdateConditionalTargetsBtnContent();
			}
		}

		/// <summary>
		/// The sub-dialog gets the same target objects in a new collection. On OK the list contents
		/// are replaced with its result; on cancel the list is left unchanged.
		/// </summary>
		private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
		{
			ConditionalTargetsDlg cDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
			cDlg.Owner = this;

			ObservableCollection<ConditionalTarget> ocTargets = new ObservableCollection<ConditionalTarget>();
			foreach (ConditionalTarget ct in _conditionalTargets)
			{
				ocTargets.Add(ct);
			}

			cDlg.ConditionalTargets = ocTargets;

			if (cDlg.ShowDialog() == true)
			{
				_conditionalTargets.Clear();

				foreach (ConditionalTarget ct in cDlg.ConditionalTargets)
				{
					_conditionalTargets.Add(ct);
				}

				UpdateConditionalTargetsBtnContent();
			}
		}

		private void btnCalendarDate_Click(object sender, RoutedEventArgs e)
		{
			popupCalendarDate.IsOpen = true;
		}

		private void calendarDate_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
		{
			DateTime? selectedDate = calendarDate.SelectedDate;
			popupCalendarDate.IsOpen = false;
			// SelectedDate is null when a date is deselected: the box keeps its date.
			if (!selectedDate.HasValue)
				return;
			DateTime dt = (DateTime)selectedDate;
			txtBoxDate.Text = dt.ToShortDateString();
		}

		/// <summary>
		/// Only warns about text that cannot be parsed as a time; the text is left as it is, and
		/// okButton_Click checks the value again.
		/// </summary>
		private void cbTime_LostFocus(object sender, RoutedEventArgs e)
		{
			ComboBox cb = sender as ComboBox;

			DateTime dt = DateTime.Now;
            
            if (DateTime.TryParse(cb.Text, out dt) == false)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
		}

		/// <summary>
		/// Only warns on a bad date; okButton_Click repeats the check before accepting.
		/// </summary>
		private void txtBoxDate_LostFocus(object sender, RoutedEventArgs e)
		{
			DateTime dt = DateTime.Now;
			if (DateTime.TryParse(txtBoxDate.Text, out dt) == false)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DateSpecifiedIncorrectly"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}
		}

		/// <summary>
		/// Adds one item per variable name, in dictionary order, and selects the first when any
		/// exist.
		/// </summary>
		private void BuildUserVariablesComboBox()
		{
			cbUserVariables.Items.Clear();

			Dictionary<string, UserVariable> userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;

			foreach (KeyValuePair<string, UserVariable> kvp in userVariables)
			{
				ComboBoxItem cbi = new ComboBoxItem();
				cbi.Content = kvp.Key;

				cbUserVariables.Items.Add(cbi);
			}

			if(userVariables.Count > 0)
				cbUserVariables.SelectedIndex = 0;
		}

		/// <summary>
		/// Parses the text with the current culture, like the getter of
		/// SingleDateTimeEventDateTime.
		/// </summary>
		private bool ValidateDate(string timeSpec, out DateTime validatedDT)
		{
			return DateTime.TryParse(timeSpec, out validatedDT);
		}

		/// <summary>
		/// When switching to the first tab, invalid commands stop the handler before
		/// _lastSelectedTabIndex is updated. Otherwise the commands list is read and assigned back
		/// through the property, so the control receives it again through its setter.
		/// </summary>
		private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (tc.SelectedIndex < 0 || tc.SelectedIndex == _lastSelectedTabIndex)
				return;

			if (tc.SelectedIndex == 0)
			{
				if (!fenmeTecCommands.Validate())
					return;

				System.Collections.Generic.List<FenmeTecCmd> FenmeTecCmds = this.FenmeTecCmds;
				this.FenmeTecCmds = FenmeTecCmds;
			}

			_lastSelectedTabIndex = tc.SelectedIndex;
			// Records the window's current position and reapplies the layout for the newly shown
			// tab.
			TabItemReceivedFocus();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			// Applies the saved position and size once the layout exists.
			BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
		}

		private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			Window Sender = sender as Window;

			// The default sizes are cleared only after the window stops sizing to its content.
			if (Sender.SizeToContent == SizeToContent.Manual)
			{
				// This prevents the height and width from increasing as the dialog autosizes
				fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
				fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
			}

		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Stores the final position and size, which Initialize reads back the next time the
			// dialog opens.
			BrightAuthor.Properties.Settings.Default.TimeClockEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
			BrightAuthor.Properties.Settings.Default.Save();
		}

		private void TabItemReceivedFocus()
		{
			// Uses the current position, so a layout update after a tab change does not move the
			// window back to its earlier location.
			_dialogTargetLocation.X = this.Left;
			_dialogTargetLocation.Y = this.Top;

			BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
		}
	}
}
