/*
 * Edits an aux connect or aux disconnect event: which audio connector it uses, its FenmeTec
 * commands, its conditional targets, the next media state, and how the transition is drawn. Both
 * constructors go through Initialize, which stores the playlist, the displayed states and the
 * source state, restores the saved window rectangle, and sets the display mode and label location
 * from user preferences. When the next-state selection changes in the eventNavigation control, it
 * calls back into NextStateSelectionChanged, which recomputes the display mode. The OK button and
 * a switch back to tab 0 both run fenmeTecCommands.Validate first. Closing saves the window
 * rectangle to settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AuxConnectDisconnectDlg.xaml
	/// </summary>
	public partial class AuxConnectDisconnectDlg : Window
	{
		/// <summary>
		/// Only the first source state is used, so the list must hold at least one element; an
		/// empty list makes the indexer throw.
		/// </summary>
		public AuxConnectDisconnectDlg(bool connect, ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, List<MediaState> sourceMediaStates)
		{
			Initialize(connect, playlist, allDisplayedMediaStates, sourceMediaStates[0]);
		}

		public AuxConnectDisconnectDlg(bool connect, ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState sourceMediaState)
		{
			Initialize(connect, playlist, allDisplayedMediaStates, sourceMediaState);
		}

		public AuxConnectDisconnectUserEvent.AudioConnectorType AudioConnector
		{
			get
			{
				// The radio buttons are checked in a fixed order, and the first checked one wins.
				// If none of the first three is checked, the result is Aux300Audio3.
				if ((bool)rbFenmeTecAuxIn.IsChecked)
					return AuxConnectDisconnectUserEvent.AudioConnectorType.FenmeTecAuxIn;

				if ((bool)rbAux300Audio1.IsChecked)
					return AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio1;

				if ((bool)rbAux300Audio2.IsChecked)
					return AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio2;
				
				return AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio3;
			}
			set
			{
				switch (value)
				{
					case AuxConnectDisconnectUserEvent.AudioConnectorType.FenmeTecAuxIn:
						rbFenmeTecAuxIn.IsChecked = true;
						break;
					case AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio1:
						rbAux300Audio1.IsChecked = true;
						break;
					case AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio2:
						rbAux300Audio2.IsChecked = true;
						break;
					// Any value not listed above selects Aux300Audio3, which matches the getter's
					// fallback.
					default:
						rbAux300Audio3.IsChecked = true;
						break;
				}
			}
		}
		
		/// <summary>
		/// Holds the targets currently chosen for this event. It starts empty, and its count
		/// decides the " **" marker on the button.
		/// </summary>
		List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();

		void UpdateConditionalTargetsBtnContent()
		{
			string addition = string.Empty;
			// For example, with two targets the button reads as the localized
			// "SetConditionalTargets" text followed by " **"; with none it shows the plain text.
			if (_conditionalTargets.Count > 0)
				addition = " **";
			btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + addition;
		}
		
		public List<ConditionalTarget> ConditionalTargets
		{
			get
			{
				return _conditionalTargets;
			}

			set
			{
				// Builds a new list from each target's Clone result, so later Clear and Add calls
				// here act on this dialog's list object, not on the caller's list.
				_conditionalTargets = new List<ConditionalTarget>();
				foreach (ConditionalTarget target in value)
					_conditionalTargets.Add(target.Clone());
				UpdateConditionalTargetsBtnContent();
			}
		}

		void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
		{
			ConditionalTargetsDlg dlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
			dlg.Owner = this;

			// The sub-dialog gets its own ObservableCollection. If it is cancelled,
			// _conditionalTargets is left exactly as it was.
			ObservableCollection<ConditionalTarget> targets = new ObservableCollection<ConditionalTarget>();
			foreach (ConditionalTarget target in _conditionalTargets)
				targets.Add(target);

			dlg.ConditionalTargets = targets;

			bool? result = dlg.ShowDialog();

			if (result == true)
			{
				// Only an OK result replaces the contents, with the instances the sub-dialog
				// returns.
				_conditionalTargets.Clear();
				foreach (ConditionalTarget target in dlg.ConditionalTargets)
					_conditionalTargets.Add(target);

				UpdateConditionalTargetsBtnContent();
			}
		}

		void okButton_Click(object sender, RoutedEventArgs e)
		{
			// If validation fails, DialogResult stays unset and the window stays open.
			if (!fenmeTecCommands.Validate())
				return;

			DialogResult = true;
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
				// The connecting line is reported only when its radio button is checked and both
				// the source and the target are among the displayed states. A null target, or one
				// that is not displayed, falls back to "displayLabel" even though the line option
				// was checked.
				if (rbDisplayConnectingLine.IsChecked == true)
				{
					if (_allDisplayedMediaStates.Contains(_sourceMediaState))
					{
						MediaState targetMediaState;
						bool targetMediaStateIsPreviousState;
						TransitionRemainOnCurrentStateActions remainOnCurrentActions;
						
						GetNextMediaState(out targetMediaState,
											   out targetMediaStateIsPreviousState,
											   out remainOnCurrentActions);

						if (targetMediaState != null)
						{
							if (_allDisplayedMediaStates.Contains(targetMediaState))
								return "displayConnectingLine";
						}
					}

					return "displayLabel";
				}
				else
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

		public void GetNextMediaState(out MediaState targetMediaState,
												out bool targetMediaStateIsPreviousState,
												out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			eventNavigation.GetNextMediaState(out targetMediaState,
														 out targetMediaStateIsPreviousState,
														 out remainOnCurrentActions);
		}

		public void SetNextMediaState(MediaState targetMediaState,
												bool targetMediaStateIsPreviousState,
												TransitionRemainOnCurrentStateActions remainOnCurrentActions)
		{
			// The playlist's full state list goes with the call, so the navigation control can
			// resolve the target among all states, not just the displayed ones.
			eventNavigation.SetNextMediaState(targetMediaState,
														 targetMediaStateIsPreviousState,
														 remainOnCurrentActions,
														 _playlist.AllMediaStates);
		}

		public string LabelLocation
		{
			get
			{
				if (rbLabelBottom.IsChecked == true)
					return "bottom";

				// Any value other than "bottom" is treated as "right", both here and in the
				// setter.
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

		void NextStateSelectionChanged(object o)
		{
			// A null selection always means a label, whatever the preference is.
			if (o != null)
			{
				if (UserPreferences.TransitionDisplayMode == "auto")
				{
					MediaState targetMediaState = (MediaState)o;
					
					// will the target state be visible?
					bool displayLabel = true;
					// In auto mode, a target that is not displayed keeps displayLabel true.
					// Otherwise the line runs from the bottom centre of the source to the top
					// centre of the target, each pushed 0.1 outside its rectangle. For example, a
					// source at X 100 with Width 50 starts the line at x 125.
					if (_allDisplayedMediaStates.Contains(targetMediaState))
					{
						// will the transition line overlap any states?
						displayLabel = InteractivePlaylist.DoesTransitionOverlapMediaState(_allDisplayedMediaStates,
																									  _sourceMediaState.Rect.X + _sourceMediaState.Rect.Width/2, 
																									  _sourceMediaState.Rect.Bottom + .1,
																									  targetMediaState.Rect.X + targetMediaState.Rect.Width/2, 
																									  targetMediaState.Rect.Top - .1);
					}

					if (displayLabel)
						DisplayMode = "displayLabel";
					else
						DisplayMode = "displayConnectingLine";
				}
				else if (UserPreferences.TransitionDisplayMode == "label")
					DisplayMode = "displayLabel";
				else
					DisplayMode = "displayConnectingLine";
			}
			else
				DisplayMode = "displayLabel";

			// Every selection change resets the label location from the preferences, so a manual
			// choice made before it is lost.
			LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
		}
		
		void Initialize(bool connect, 
								ZonePlaylist playlist, 
								ObservableCollection<MediaState> allDisplayedMediaStates, 
								MediaState sourceMediaState)
		{
			// These fields are assigned before the delegate is registered and the combo box is
			// filled, because NextStateSelectionChanged reads _sourceMediaState and
			// _allDisplayedMediaStates.
			_playlist = playlist;
			_allDisplayedMediaStates = allDisplayedMediaStates;
			_sourceMediaState = sourceMediaState;

			InitializeComponent();

			// load saved dialog postion and size
			_dialogTargetLocation.Initialize(Properties.Settings.Default.AuxConnectDialogRect);
			_dialogTargetLocation.InitializeDialogPositionAndSize(this);

			Title = connect ? "Aux Connect" : "Aux Disconnect";

			// hide the aux in option on models that cannot detect audio
			if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioDetect))
				rbFenmeTecAuxIn.Visibility = System.Windows.Visibility.Collapsed;

			// "auto" and "line" both start with the connecting line; any other preference starts
			// with the label. In auto mode this may later be overridden per selection by
			// NextStateSelectionChanged.
			if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
				DisplayMode = "displayConnectingLine";
			else
				DisplayMode = "displayLabel";

			LabelLocation = UserPreferences.TransitionDisplayLabelLocation;

			// The callback is set before the combo box is filled, so a selection made while it is
			// populated can reach NextStateSelectionChanged.
			eventNavigation.SetDelegates(NextStateSelectionChanged, null);
			eventNavigation.PopulateNextStateComboBox(_playlist, _sourceMediaState);

			// if there are no variables to evaluate, disable set conditional targets button
			if (!Sign.CurrentSign.AutoCreateMediaCounterVariables && Sign.CurrentSign.UserVariableSet.UserVariables.Count == 0)
				btnSetConditionalTargets.IsEnabled = false;
		}
		
		void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (tc.SelectedIndex < 0)
				return;
			
			// _lastSelectedTabIndex starts at 0, so reselecting the current tab does nothing.
			if (tc.SelectedIndex == _lastSelectedTabIndex)
				return;
			
			// if leaving advanced tab, validate commands and refresh editor
			if (tc.SelectedIndex == 0)
			{
				// When validation fails, the handler returns before recording the new index.
				if (!fenmeTecCommands.Validate())
					return;

				// Reading the commands and assigning them back pushes them through the
				// FenmeTecCmds setter again, which refreshes the editor with the validated list.
				List<FenmeTecCmd> cmds = FenmeTecCmds;
				FenmeTecCmds = cmds;
			}

			_lastSelectedTabIndex = tc.SelectedIndex;
		}

		void Window_Loaded(object sender, RoutedEventArgs e)
		{
			BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
		}
		
		void Window_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			Window dialog = sender as Window;

			// The default scroll-viewer sizes are cleared only once the window is in manual
			// sizing, so that the user's size takes over.
			if (dialog.SizeToContent == SizeToContent.Manual)
			{
				fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
				fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
			}
		}
		
		void Window_Closing(object sender, CancelEventArgs e)
		{
			// This runs on every close, whether OK or cancel, so the last position and size are
			// always saved.
			Properties.Settings.Default.AuxConnectDialogRect = 
				BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);

			Properties.Settings.Default.Save();
		}
		
		ZonePlaylist _playlist;
		ObservableCollection<MediaState> _allDisplayedMediaStates;
		MediaState _sourceMediaState;
		int _lastSelectedTabIndex;
		DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
	}
}
