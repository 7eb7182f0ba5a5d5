/*
 * Edits one event-driven transition of a playlist state in a modal window. UpdateParametersUI, the
 * property setters and SetNextMediaState fill the controls, and the getters read them back; OK
 * closes only when the parameter text and the commands validate. Conditional targets are held as
 * clones and edited through a child ConditionalTargetsDlg. The choice between a connecting line
 * and a label follows the user preference, the chosen next state and whether both states are
 * displayed. The window rectangle is restored from the application settings and saved back to
 * them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// The dialog of the simple events (timeout, keyboard, remote, serial...): the event's value(s),
	/// its target, display, commands, variable assignment and conditional targets.
	/// </summary>
	public partial class EventDlg : Window
	{
		private ZonePlaylist _playlist;
		private ObservableCollection<MediaState> _allDisplayedMediaStates;
		private MediaState _sourceMediaState;
		/// <summary>
		/// Holds copies owned by this dialog: the ConditionalTargets setter fills it with clones,
		/// and the child dialog's result replaces it.
		/// </summary>
		private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
		/// <summary>
		/// Rules from the last UpdateParametersUI call, still 0 if it was never called; OK uses
		/// them only while the parameter box is visible.
		/// </summary>
		private int _validationRules;
		private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

		/// <summary>
		/// Only the first source state is used; an empty list makes the indexer throw
		/// ArgumentOutOfRangeException before the dialog is built.
		/// </summary>
		public EventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
			: this(playlist, allDisplayedMediaStates, sourceMediaStates[0])
		{
		}

		public EventDlg(ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
		{
			_playlist = playlist;
			_allDisplayedMediaStates = allDisplayedMediaStates;
			_sourceMediaState = sourceMediaState;

			InitializeComponent();

			// An empty saved rectangle falls back to the default upper left corner with no saved
			// size.
			_dialogTargetLocation.Initialize(Properties.Settings.Default.EventDlgRect);
			_dialogTargetLocation.InitializeDialogPositionAndSize(this);

			// Any preference other than "label", "auto" included, starts with the connecting line;
			// under "auto", NextStateSelectionChanged corrects it when a state is chosen.
			DisplayMode = UserPreferences.TransitionDisplayMode == "label" ? "displayLabel" : "displayConnectingLine";
			LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

			eventNavigation.SetDelegates(NextStateSelectionChanged, null);
			eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

			// Both lists get every user variable name; the names are dictionary keys, so each
			// appears once.
			foreach (KeyValuePair<string, UserVariable> kvp in Sign.CurrentSign.UserVariableSet.UserVariables)
			{
				cbUserVariables.Items.Add(new ComboBoxItem() { Content = kvp.Key });
				cbWildcardUserVariables.Items.Add(new ComboBoxItem() { Content = kvp.Key });
			}
			if (cbUserVariables.Items.Count == 0)
			{
				cbAssignToVariable.IsEnabled = false;
				cbAssignWildcardToVariable.IsEnabled = false;
				// With no user variables, conditional targets can still test media counters, so
				// their button stays enabled when counters are created automatically.
				if (!Sign.CurrentSign.AutoCreateMediaCounterVariables)
				{
					btnSetConditionalTargets.IsEnabled = false;
				}
			}
			UpdateConditionalTargetsBtnContent();
		}

		/// <summary>
		/// Shows the value boxes the event has, with its prompt and its current values, and keeps
		/// its validation rules for OK.
		/// </summary>
		public void UpdateParametersUI(BSEvent bsEvent)
		{
			SimpleUserEvent simpleUserEvent = bsEvent as SimpleUserEvent;
			// The first box needs a SimpleUserEvent with a non-empty prompt resource; the second
			// box shows for any TwoParameterUserEvent, even when the first is hidden.
			bool hasParameter = simpleUserEvent != null && !string.IsNullOrEmpty(simpleUserEvent.PromptI18NResource);
			Visibility visibility = hasParameter ? Visibility.Visible : Visibility.Collapsed;
			tbParameter.Visibility = visibility;
			txtBoxParameter.Visibility = visibility;

			TwoParameterUserEvent twoParameterUserEvent = bsEvent as TwoParameterUserEvent;
			tbParameter2.Visibility = twoParameterUserEvent != null ? Visibility.Visible : Visibility.Collapsed;
			txtBoxParameter2.Visibility = tbParameter2.Visibility;

			// Values and rules are copied whenever the event is a SimpleUserEvent, even when its
			// box stays hidden.
			if (simpleUserEvent != null)
			{
				tbParameter.Text = BrightAuthorUtils.GetLocalizedString(simpleUserEvent.PromptI18NResource);
				ParameterValue = simpleUserEvent.Parameter;
				_validationRules = simpleUserEvent.ValidationRules;
			}
			if (twoParameterUserEvent != null)
			{
				ParameterValue2 = twoParameterUserEvent.Parameter2;
			}
		}

		public void DisplayUserVariableAssignment(bool display)
		{
			spAssignToVariable.Visibility = display ? Visibility.Visible : Visibility.Collapsed;
		}

		/// <summary>
		/// True, after telling the user, when the text breaks one of the rules
		/// (SimpleUserEvent.ValueRequired, SimpleUserEvent.PositiveInteger).
		/// </summary>
		public static bool EventErrorsFound(TextBox textBox, int validationRules)
		{
			// A null error means the text passes; otherwise the error is a resource key, shown
			// localized, and focus goes back to the box.
			string error = SimpleUserEvent.GetParameterError(textBox.Text, validationRules);
			if (error == null)
			{
				return false;
			}
			MessageBox.Show(BrightAuthorUtils.GetLocalizedString(error), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
			textBox.Focus();
			return true;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// A hidden parameter box skips its check, so the rules apply only to events that show
			// a parameter. The commands are validated next, and setting DialogResult closes the
			// window.
			if (txtBoxParameter.Visibility == Visibility.Visible && EventErrorsFound(txtBoxParameter, _validationRules))
			{
				return;
			}
			if (!fenmeTecCommands.Validate())
			{
				return;
			}
			DialogResult = true;
		}

		public string Source
		{
			set { tbSource.Text = value; }
		}

		public string ParameterValue
		{
			get { return txtBoxParameter.Text; }
			set { txtBoxParameter.Text = value; }
		}

		public string ParameterValue2
		{
			get { return txtBoxParameter2.Text; }
			set { txtBoxParameter2.Text = value; }
		}

		public List<FenmeTecCmd> FenmeTecCmds
		{
			get { return fenmeTecCommands.FenmeTecCmds; }
			set { fenmeTecCommands.FenmeTecCmds = value; }
		}

		public bool AssignInputToVariable
		{
			get { return cbAssignToVariable.IsChecked == true; }
			set { cbAssignToVariable.IsChecked = value; }
		}

		public string VariableToAssign
		{
			// Empty when the box is unchecked, even if a variable is still selected in the list.
			get { return AssignInputToVariable ? SelectedName(cbUserVariables) : string.Empty; }
			set { Select(cbUserVariables, value); }
		}

		public bool AssignWildcardToVariable
		{
			get { return cbAssignWildcardToVariable.IsChecked == true; }
			set { cbAssignWildcardToVariable.IsChecked = value; }
		}

		public string VariableToAssignFromWildcard
		{
			get { return AssignWildcardToVariable ? SelectedName(cbWildcardUserVariables) : string.Empty; }
			set { Select(cbWildcardUserVariables, value); }
		}

		private static string SelectedName(ComboBox comboBox)
		{
			return comboBox.SelectedItem != null ? (string)((ComboBoxItem)comboBox.SelectedItem).Content : string.Empty;
		}

		private static void Select(ComboBox comboBox, string name)
		{
			// A name not in the list leaves the selection as it was.
			foreach (ComboBoxItem item in comboBox.Items)
			{
				if ((string)item.Content == name)
				{
					comboBox.SelectedItem = item;
				}
			}
		}

		public List<ConditionalTarget> ConditionalTargets
		{
			get { return _conditionalTargets; }
			set
			{
				// Each target is cloned, so edits made here touch only the dialog's copies, which
				// the getter returns. A null value throws in the foreach.
				_conditionalTargets = new List<ConditionalTarget>();
				foreach (ConditionalTarget conditionalTarget in value)
				{
					_conditionalTargets.Add(conditionalTarget.Clone());
				}
				UpdateConditionalTargetsBtnContent();
			}
		}

		private void UpdateConditionalTargetsBtnContent()
		{
			// Two asterisks after the label show that at least one conditional target is set.
			btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + (_conditionalTargets.Count > 0 ? " **" : string.Empty);
		}

		private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
		{
			ConditionalTargetsDlg conditionalTargetsDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
			conditionalTargetsDlg.Owner = this;
			// The child dialog gets a new collection holding the same objects. The list is
			// replaced only on OK, so Cancel keeps the old list.
			conditionalTargetsDlg.ConditionalTargets = new ObservableCollection<ConditionalTarget>(_conditionalTargets);
			if (conditionalTargetsDlg.ShowDialog() == true)
			{
				_conditionalTargets = new List<ConditionalTarget>(conditionalTargetsDlg.ConditionalTargets);
				UpdateConditionalTargetsBtnContent();
			}
		}

		/// <summary>
		/// A line is drawn only when both ends are shown; otherwise the label.
		/// </summary>
		public string DisplayMode
		{
			get
			{
				MediaState nextMediaState;
				bool isPreviousState;
				TransitionRemainOnCurrentStateActions actions;
				GetNextMediaState(out nextMediaState, out isPreviousState, out actions);
				// A line needs all of these: the user picked it, the source is displayed, and a
				// next state exists and is displayed. For example, a next state missing from
				// _allDisplayedMediaStates gives "displayLabel" even with the line button checked.
				if (rbDisplayConnectingLine.IsChecked == true && _allDisplayedMediaStates.Contains(_sourceMediaState)
					&& nextMediaState != null && _allDisplayedMediaStates.Contains(nextMediaState))
				{
					return "displayConnectingLine";
				}
				return "displayLabel";
			}
			set
			{
				// Any value other than "displayConnectingLine" selects the label; likewise
				// LabelLocation treats anything but "bottom" as right.
				rbDisplayConnectingLine.IsChecked = value == "displayConnectingLine";
				rbDisplayLabel.IsChecked = value != "displayConnectingLine";
			}
		}

		public string LabelLocation
		{
			get { return rbLabelBottom.IsChecked == true ? "bottom" : "right"; }
			set
			{
				rbLabelBottom.IsChecked = value == "bottom";
				rbLabelRight.IsChecked = value != "bottom";
			}
		}

		public void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
		}

		public void SetNextMediaState(MediaState targetMediaState)
		{
			SetNextMediaState(targetMediaState, false, TransitionRemainOnCurrentStateActions.None);
		}

		public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActions, _playlist.AllMediaStates);
		}

		private void NextStateSelectionChanged(object o)
		{
			// Clearing the next state always forces the label, whatever the preference.
			if (o == null)
			{
				DisplayMode = "displayLabel";
			}
			else if (UserPreferences.TransitionDisplayMode == "auto")
			{
				MediaState target = (MediaState)o;
				// The line runs from the source's bottom centre to the target's top centre, each
				// end moved 0.1 outward. For example, a source with X 100, width 40 and bottom 60
				// starts at (120, 60.1). A target that is not displayed counts as overlapping and
				// gets a label. Preferences other than "auto" leave the mode as the user set it.
				bool overlap = !_allDisplayedMediaStates.Contains(target) || InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates,
					_sourceMediaState.Rect.X + _sourceMediaState.Rect.Width / 2, _sourceMediaState.Rect.Bottom + 0.1, target.Rect.X + target.Rect.Width / 2, target.Rect.Top - 0.1);
				DisplayMode = overlap ? "displayLabel" : "displayConnectingLine";
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Saved on every close, Cancel included, and read back by the constructor the next
			// time.
			Properties.Settings.Default.EventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
			Properties.Settings.Default.Save();
		}
	}
}
