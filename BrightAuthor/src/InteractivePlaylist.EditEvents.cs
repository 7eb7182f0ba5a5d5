/*
 * Edits existing transitions of an interactive playlist's state graph, with one editor method per
 * event kind. Each editor opens a modal dialog, fills it from the transition and its event, and on
 * OK takes an undo snapshot before changing anything. It then builds a replacement event from the
 * dialog and, in most editors, checks the commands or the whole transition for legality, returning
 * early when they fail. Some editors replace the transition inline: they compare with IsEqual,
 * call ExecuteDeleteTransition, AddTransitionOut/AddTransitionIn and DrawEvent, then
 * RefreshGraphics. Others hand the replacement to UpdateTransition or UpdateTouchTransitions. All
 * of them share the playlist, the displayed media states and the content editor's current zone.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
	/// <summary>
	/// Returns the view mode spec string for the content editor's current zone. Only the two zone
	/// kinds that carry a ViewMode are converted through BrightAuthorUtils.GetViewModeSpec, and the
	/// first type check that matches wins. Any other zone, including a null zone (for which `is` is
	/// false), yields an empty string.
	/// </summary>
	private string GetViewMode()
	{
		Zone zone = _contentEditor.CurrentZone;

		if (zone is VideoOrImagesZone)
		{
			VideoOrImagesZone playerZone = zone as VideoOrImagesZone;

			return BrightAuthorUtils.GetViewModeSpec(playerZone.ViewMode);
		}
		else if (zone is VideoZone)
		{
			VideoZone videoZone = zone as VideoZone;

			return BrightAuthorUtils.GetViewModeSpec(videoZone.ViewMode);
		}

		return "";
	}

	/// <summary>
	/// Only the timed command list of a time code event can be edited here. The dialog receives the
	/// audio flag, and the rebuilt transition always has no target and no commands of its own.
	/// </summary>
	private void EditTimeCodeEventTransition(bool audio, MediaState mediaState, TimeCodeUserEvent timeCodeUserEvent, Transition transition)
	{
		TimeCodeEventsDlg timeCodeEventsDlg = new TimeCodeEventsDlg(audio);
		timeCodeEventsDlg.Owner = _mainWindow;

		// The dialog edits the event's own command list. On OK the result is written back into the
		// same event object rather than into a new one.
		timeCodeEventsDlg.TimedFenmeTecCmds = timeCodeUserEvent.TimedFenmeTecCmds;

		// ShowDialog returns bool?, and only true (OK) applies changes. False or null leaves the
		// event and the graph untouched.
		bool? result = timeCodeEventsDlg.ShowDialog();

		if (result == true)
		{
			// The snapshot must come before the command list is written back on the next line, so
			// that undo restores the commands as they were before the edit.
			UndoMgr.SnapshotForUndo();

			timeCodeUserEvent.TimedFenmeTecCmds = timeCodeEventsDlg.TimedFenmeTecCmds;

			// The target is null and the commands are null, so no AddTransitionIn is needed below.
			// The label settings are fixed at "displayLabel" and "bottom" whatever the old
			// transition had.
			Transition newTransition = new Transition(mediaState, timeCodeUserEvent, null, null, "displayLabel", "bottom");
            newTransition.TargetMediaStateIsPreviousState = false;

			// if the event hasn't changed, return without updating
			if (!newTransition.IsEqual(transition))
			{
				// The old transition is deleted before the new one is added, so the source state
				// never holds both transitions at once.
				ExecuteDeleteTransition(transition);

				mediaState.AddTransitionOut(newTransition);
				DrawEvent(newTransition, true);
			}

			// Redraws even when IsEqual found no change, so the canvas is refreshed after every
			// accepted dialog.
			RefreshGraphics();
		}
	}	// EditTimeCodeEventTransition

	/// <summary>
	/// Edits a clock-driven event. The dialog opens in the mode that matches the current spec
	/// subtype, and on OK a new TimeClockEvent and Transition are built from its fields. The new
	/// transition replaces the old one only if they differ.
	/// </summary>
	private void EditTimeClockEvent(MediaState mediaState, TimeClockEvent timeClockEvent, Transition transition)
	{
		TimeClockEventDlg timeClockEventDlg = new TimeClockEventDlg(_playlist, AllDisplayedMediaStates, mediaState);
		timeClockEventDlg.Owner = _mainWindow;

		// The common transition fields are copied into the dialog so it opens showing the current
		// source name, commands, destination, label display and conditional targets. The other
		// editors below repeat the same block.
		timeClockEventDlg.Source = transition.SourceMediaState.Name;
		timeClockEventDlg.FenmeTecCmds = transition.FenmeTecCmds;
		timeClockEventDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
		timeClockEventDlg.DisplayMode = transition.DisplayMode;
		timeClockEventDlg.LabelLocation = transition.LabelLocation;
		timeClockEventDlg.ConditionalTargets = transition.ConditionalTargets;

		// The spec subtype picks the dialog mode. TimeClockDateTime selects a specific single
		// date-time, and TimeClockDateTimeByUserVariable selects a single date-time read from a
		// user variable. Any other spec is handled as a daily spec.
		if (timeClockEvent.TimeClockEventSpec is TimeClockDateTime)
		{
			timeClockEventDlg.SingleDateTimeEvent = true;
			timeClockEventDlg.SingleDateTimeSpecific = true;
			timeClockEventDlg.SingleDateTimeEventDateTime = (timeClockEvent.TimeClockEventSpec as TimeClockDateTime).DateTime;
		}
		else if (timeClockEvent.TimeClockEventSpec is TimeClockDateTimeByUserVariable)
		{
			timeClockEventDlg.SingleDateTimeEvent = true;
			timeClockEventDlg.SingleDateTimeEventUserVariable = true;
			timeClockEventDlg.SingleDateTimeUserVariable = (timeClockEvent.TimeClockEventSpec as TimeClockDateTimeByUserVariable).UserVariableName;
		}
		else
		{
			timeClockEventDlg.DailyEvent = true;
			// DaysOfWeek comes from the TimeClockDaily base and applies to both daily forms. The
			// subtype then decides between once and periodic.
			timeClockEventDlg.DailyEventDaysOfWeek = (timeClockEvent.TimeClockEventSpec as TimeClockDaily).DaysOfWeek;

			if (timeClockEvent.TimeClockEventSpec is TimeClockDailyOnce)
			{
				timeClockEventDlg.DailyEventOnce = true;
				timeClockEventDlg.DailyEventOnceTime = (timeClockEvent.TimeClockEventSpec as TimeClockDailyOnce).EventTime;
			}
			else
			{
				timeClockEventDlg.DailyEventPeriodic = true;
				timeClockEventDlg.DailyEventPeriodicStartTime = (timeClockEvent.TimeClockEventSpec as TimeClockDailyPeriodic).StartTime;
				timeClockEventDlg.DailyEventPeriodicEndTime = (timeClockEvent.TimeClockEventSpec as TimeClockDailyPeriodic).EndTime;
				timeClockEventDlg.DailyEventPeriodicInterval = (timeClockEvent.TimeClockEventSpec as TimeClockDailyPeriodic).IntervalTime;
			}
		}

		bool? result = timeClockEventDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the event information
			timeClockEvent = new TimeClockEvent();
			string displayMode;
			MediaState newTargetMediaState;
			bool targetMediaStateIsPreviousState;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;

            // The dialog's flags are read back in a fixed order: single specific, then single by
            // variable, then daily once. Anything else becomes a TimeClockDailyPeriodic built from
            // the start, end and interval fields.
            if (timeClockEventDlg.SingleDateTimeEvent)
			{
				if (timeClockEventDlg.SingleDateTimeSpecific)
				{
					TimeClockDateTime timeClockDateTime = new TimeClockDateTime();

					timeClockDateTime.DateTime = timeClockEventDlg.SingleDateTimeEventDateTime;

					timeClockEvent.TimeClockEventSpec = timeClockDateTime;
				}
				else
				{
					TimeClockDateTimeByUserVariable timeClockDateTimeByUserVariable = new TimeClockDateTimeByUserVariable();
					timeClockDateTimeByUserVariable.UserVariableName = timeClockEventDlg.SingleDateTimeUserVariable;

					timeClockEvent.TimeClockEventSpec = timeClockDateTimeByUserVariable;
				}
			}
			else if (timeClockEventDlg.DailyEventOnce)
			{
				TimeClockDailyOnce timeClockDailyOnce = new TimeClockDailyOnce();

				timeClockDailyOnce.DaysOfWeek = timeClockEventDlg.DailyEventDaysOfWeek;
				timeClockDailyOnce.EventTime = timeClockEventDlg.DailyEventOnceTime;
				timeClockEvent.TimeClockEventSpec = timeClockDailyOnce;
			}
			else
			{
				TimeClockDailyPeriodic timeClockDailyPeriodic = new TimeClockDailyPeriodic();

				timeClockDailyPeriodic.DaysOfWeek = timeClockEventDlg.DailyEventDaysOfWeek;
				timeClockDailyPeriodic.StartTime = timeClockEventDlg.DailyEventPeriodicStartTime;
				timeClockDailyPeriodic.EndTime = timeClockEventDlg.DailyEventPeriodicEndTime;
				timeClockDailyPeriodic.IntervalTime = timeClockEventDlg.DailyEventPeriodicInterval;
				timeClockEvent.TimeClockEventSpec = timeClockDailyPeriodic;
			}

			displayMode = timeClockEventDlg.DisplayMode;

            newTargetMediaState = null;
            targetMediaStateIsPreviousState = false;
            remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            // The dialog reports the chosen destination in three parts: a concrete media state (or
            // null), whether the target is the previous state, and which remain-on-current-state
            // actions apply. These three values overwrite the defaults set above.
            timeClockEventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

            // A transition with no concrete target, or one that returns to the previous state,
            // always gets "displayLabel", whatever mode the dialog chose.
            if (newTargetMediaState == null || targetMediaStateIsPreviousState)
			{
				displayMode = "displayLabel";
			}

			List<FenmeTecCmd> cmds = timeClockEventDlg.FenmeTecCmds;

            // If the commands are not legal, the edit is abandoned. At this point only the undo
            // snapshot has been taken, so the graph is unchanged and RefreshGraphics is not
            // called.
            if (!AreCmdsLegal(cmds))
                return;

			UserDefinedEvent newUserEvent = null;
			// Saving as a user event wraps the time clock event in a named UserDefinedEvent and
			// registers it on the current sign through a one-item list. The transition then
			// references that user-defined event instead of the raw event. Registration happens
			// before the IsEqual comparison below.
			if (timeClockEventDlg.SaveAsUserEvent)
			{
				newUserEvent = new UserDefinedEvent();
				newUserEvent.Name = timeClockEventDlg.UserEventName;
				newUserEvent.UserEvents.Add(timeClockEvent);
				List<UserDefinedEvent> userDefinedEvents = new List<UserDefinedEvent>();
				userDefinedEvents.Add(newUserEvent);
				Sign.CurrentSign.AddUserDefinedEvents(userDefinedEvents);
			}
            Transition newTransition;
            if (newUserEvent != null)
            {
                newTransition = new Transition(mediaState, newUserEvent, newTargetMediaState, timeClockEventDlg.FenmeTecCmds, displayMode, timeClockEventDlg.LabelLocation);
            }
            else
            {
                newTransition = new Transition(mediaState, timeClockEvent, newTargetMediaState, timeClockEventDlg.FenmeTecCmds, displayMode, timeClockEventDlg.LabelLocation);
            }

            // These settings are not taken by the constructor, so they are set afterwards. They
            // still take part in the equality check that follows.
            newTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
            newTransition.RemainOnCurrentStateActions = remainOnCurrentStateActions;
            newTransition.ConditionalTargets = timeClockEventDlg.ConditionalTargets;

			// if the event hasn't changed, return without updating
			if (!newTransition.IsEqual(transition))
			{
				ExecuteDeleteTransition(transition);

				mediaState.AddTransitionOut(newTransition);
				// Only a concrete target gets an incoming link. Stay-in-state and previous-state
				// transitions have a null target and are attached only to their source.
				if (newTargetMediaState != null)
					newTargetMediaState.AddTransitionIn(newTransition);
				DrawEvent(newTransition, true);
			}

			RefreshGraphics();
		}

	}	// EditTimeClockEvent

	/// <summary>
	/// Edits an audio connect or disconnect event. Which of the two it is comes from the runtime
	/// subtype of the event, and only the audio connector and the common transition fields can
	/// change.
	/// </summary>
	private void EditAuxConnectDisconnectEvent(MediaState mediaState, AuxConnectDisconnectUserEvent auxConnectDisconnectUserEvent, Transition transition)
	{
		bool audioConnect = auxConnectDisconnectUserEvent is AuxConnectUserEvent;

		AuxConnectDisconnectDlg auxConnectDisconnectDlg = new AuxConnectDisconnectDlg(audioConnect, _playlist, AllDisplayedMediaStates, mediaState);

		auxConnectDisconnectDlg.Source = transition.SourceMediaState.Name;
		auxConnectDisconnectDlg.FenmeTecCmds = transition.FenmeTecCmds;
        auxConnectDisconnectDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
		auxConnectDisconnectDlg.DisplayMode = transition.DisplayMode;
		auxConnectDisconnectDlg.LabelLocation = transition.LabelLocation;
		auxConnectDisconnectDlg.ConditionalTargets = transition.ConditionalTargets;

		// The connector is copied in separately from the common fields. It is written back to the
		// event only after the duplicate and command checks pass.
		auxConnectDisconnectDlg.AudioConnector = auxConnectDisconnectUserEvent.AudioConnector;

		bool? result = auxConnectDisconnectDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			string displayMode = auxConnectDisconnectDlg.DisplayMode;

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            auxConnectDisconnectDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

            if (newTargetMediaState == null || targetMediaStateIsPreviousState)
			{
				displayMode = "displayLabel";
			}

            // Returns without changes when IsDuplicateEvent reports a match for this state, the
            // transition being edited, the event name and the chosen connector in its string form.
            if (IsDuplicateEvent(mediaState, transition, auxConnectDisconnectUserEvent.UserEventName, auxConnectDisconnectDlg.AudioConnector.ToString(), null))
                return;

            List<FenmeTecCmd> cmds = auxConnectDisconnectDlg.FenmeTecCmds;

            if (!AreCmdsLegal(cmds))
                return;

            // The existing event object is changed in place rather than replaced. Because this
            // comes after both checks, a rejected edit leaves the connector as it was.
            auxConnectDisconnectUserEvent.AudioConnector = auxConnectDisconnectDlg.AudioConnector;

            Transition newTransition = new Transition(mediaState, auxConnectDisconnectUserEvent, newTargetMediaState, auxConnectDisconnectDlg.FenmeTecCmds, displayMode, auxConnectDisconnectDlg.LabelLocation);
            newTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
            newTransition.RemainOnCurrentStateActions = remainOnCurrentStateActions;
            newTransition.ConditionalTargets = auxConnectDisconnectDlg.ConditionalTargets;

			// if the event hasn't changed, return without updating
			if (!newTransition.IsEqual(transition))
			{
				ExecuteDeleteTransition(transition);

				mediaState.AddTransitionOut(newTransition);
				if (newTargetMediaState != null)
					newTargetMediaState.AddTransitionIn(newTransition);
				DrawEvent(newTransition, true);
			}

			RefreshGraphics();
		}
	}

	/// <summary>
	/// Edits a plugin message event: the plugin name, the message text, the common transition
	/// fields, and the variable assignment settings held on the transition.
	/// </summary>
	private void EditPluginMessageEvent(MediaState mediaState, PluginMessageEvent pluginMessageEvent, Transition transition)
	{
		PluginMessageEventDlg pluginMessageEventDlg = new PluginMessageEventDlg(_playlist, AllDisplayedMediaStates, mediaState);
		pluginMessageEventDlg.Owner = _mainWindow;

		pluginMessageEventDlg.Source = transition.SourceMediaState.Name;
		pluginMessageEventDlg.FenmeTecCmds = transition.FenmeTecCmds;
		pluginMessageEventDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
		pluginMessageEventDlg.DisplayMode = transition.DisplayMode;
		pluginMessageEventDlg.LabelLocation = transition.LabelLocation;
		pluginMessageEventDlg.ConditionalTargets = transition.ConditionalTargets;

		// The variable assignment settings live on the transition, not on the event. They are
		// carried through the dialog and set on the new transition after it is built.
		pluginMessageEventDlg.AssignInputToVariable = transition.AssignInputToVariable;
		pluginMessageEventDlg.VariableToAssign = transition.VariableToAssign;
		pluginMessageEventDlg.AssignWildcardToVariable = transition.AssignWildcardToVariable;
		pluginMessageEventDlg.VariableToAssignFromWildcard = transition.VariableToAssignFromWildcard;

		pluginMessageEventDlg.PluginName = pluginMessageEvent.Name;
		pluginMessageEventDlg.PluginMessage = pluginMessageEvent.Message;

		bool? result = pluginMessageEventDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the input and assignment information
			pluginMessageEvent = new PluginMessageEvent();

			// capture the input and assignment information
			pluginMessageEvent.Name = pluginMessageEventDlg.PluginName;
			pluginMessageEvent.Message = pluginMessageEventDlg.PluginMessage;

			string displayMode = pluginMessageEventDlg.DisplayMode;

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            pluginMessageEventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

            if (newTargetMediaState == null || targetMediaStateIsPreviousState)
			{
				displayMode = "displayLabel";
			}

            List<FenmeTecCmd> cmds = pluginMessageEventDlg.FenmeTecCmds;

            if (!AreCmdsLegal(cmds))
                return;

			Transition newTransition = new Transition(mediaState, pluginMessageEvent, newTargetMediaState, pluginMessageEventDlg.FenmeTecCmds, displayMode, pluginMessageEventDlg.LabelLocation);
            newTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
            newTransition.RemainOnCurrentStateActions = remainOnCurrentStateActions;
			newTransition.ConditionalTargets = pluginMessageEventDlg.ConditionalTargets;

			// The constructor does not take the assignment settings, so they are copied onto the
			// new transition here. They must be in place before IsEqual runs, so that a change
			// only to them still counts as an edit.
			bool assignInputToVariable = pluginMessageEventDlg.AssignInputToVariable;
			string variableToAssign = pluginMessageEventDlg.VariableToAssign;
			bool assignWildcardToVariable = pluginMessageEventDlg.AssignWildcardToVariable;
			string variableToAssignFromWildcard = pluginMessageEventDlg.VariableToAssignFromWildcard;

			newTransition.AssignInputToVariable = assignInputToVariable;
			newTransition.VariableToAssign = variableToAssign;
			newTransition.AssignWildcardToVariable = assignWildcardToVariable;
			newTransition.VariableToAssignFromWildcard = variableToAssignFromWildcard;

			// if the event hasn't changed, return without updating
			if (!newTransition.IsEqual(transition))
			{
				ExecuteDeleteTransition(transition);

				mediaState.AddTransitionOut(newTransition);
				if (newTargetMediaState != null)
					newTargetMediaState.AddTransitionIn(newTransition);
				DrawEvent(newTransition, true);
			}

			RefreshGraphics();
		}

	}	// EditPluginMessageEvent

	/// <summary>
	/// Edits a region enter/exit event. Like the time clock editor, it can save the result as a
	/// named user-defined event on the current sign.
	/// </summary>
	private void EditGPSEvent(MediaState mediaState, GPSUserEvent gpsUserEvent, Transition transition)
	{
		GPSEventDlg gpsDialog = new GPSEventDlg(_playlist, AllDisplayedMediaStates, mediaState);
		gpsDialog.Owner = _mainWindow;

		gpsDialog.Source = transition.SourceMediaState.Name;
		gpsDialog.FenmeTecCmds = transition.FenmeTecCmds;
		gpsDialog.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
		gpsDialog.DisplayMode = transition.DisplayMode;
		gpsDialog.LabelLocation = transition.LabelLocation;
		gpsDialog.ConditionalTargets = transition.ConditionalTargets;

		gpsDialog.EnterRegion = gpsUserEvent.EnterRegion;
		// The dialog is handed the old event's region object itself, not a copy.
		gpsDialog.GPSRegion = gpsUserEvent.GPSRegion;

		bool? result = gpsDialog.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the input and assignment information
			gpsUserEvent = new GPSUserEvent();

			gpsUserEvent.EnterRegion = gpsDialog.EnterRegion;
			// Takes a Clone of the dialog's region, so the new event does not share a region
			// object with the dialog or with the old event it was loaded from.
			gpsUserEvent.GPSRegion = gpsDialog.GPSRegion.Clone();

			string displayMode = gpsDialog.DisplayMode;

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            gpsDialog.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

            if (newTargetMediaState == null || targetMediaStateIsPreviousState)
			{
                displayMode = "displayLabel";
            }

            List<FenmeTecCmd> cmds = gpsDialog.FenmeTecCmds;

            if (!AreCmdsLegal(cmds))
                return;

            Transition newTransition;

			// Same save-as-user-event path as in EditTimeClockEvent. Here the transition is built
			// inside each branch, wrapping either the new user-defined event or the raw region
			// event.
			UserDefinedEvent newUserEvent = null;
			if (gpsDialog.SaveAsUserEvent)
			{
				newUserEvent = new UserDefinedEvent();
				newUserEvent.Name = gpsDialog.UserEventName;
				newUserEvent.UserEvents.Add(gpsUserEvent);
				List<UserDefinedEvent> userDefinedEvents = new List<UserDefinedEvent>();
				userDefinedEvents.Add(newUserEvent);
				Sign.CurrentSign.AddUserDefinedEvents(userDefinedEvents);

				newTransition = new Transition(mediaState, newUserEvent, newTargetMediaState, gpsDialog.FenmeTecCmds, displayMode, gpsDialog.LabelLocation);
			}
			else
			{
				newTransition = new Transition(mediaState, gpsUserEvent, newTargetMediaState, gpsDialog.FenmeTecCmds, displayMode, gpsDialog.LabelLocation);
			}

			newTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
			newTransition.RemainOnCurrentStateActions = remainOnCurrentStateActions;
            newTransition.ConditionalTargets = gpsDialog.ConditionalTargets;

			// if the event hasn't changed, return without updating
			if (!newTransition.IsEqual(transition))
			{
				ExecuteDeleteTransition(transition);

				mediaState.AddTransitionOut(newTransition);
				if (newTargetMediaState != null)
					newTargetMediaState.AddTransitionIn(newTransition);
				DrawEvent(newTransition, true);
			}

			RefreshGraphics();
		}

	}	// EditGPSEvent

	/// <summary>
	/// Edits all rectangular touch regions of a state in one dialog. Each region carries its own
	/// transition, and the whole set is either applied together or not at all.
	/// </summary>
	private void EditRectangularTouchEventTransition(MediaState mediaState, Transition transition)
	{
		string viewMode = "";
		// Video-like items (video, live video, stream, RF input) take the zone's view mode from
		// GetViewMode. All other items use GetImageMode, so the dialog lays regions over the right
		// kind of content.
		if ((mediaState.MediaPlaylistItem is VideoPlaylistItem) || (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem) || (mediaState.MediaPlaylistItem is StreamPlaylistItem) || (mediaState.MediaPlaylistItem is RFInputPlaylistItem) )
		{
			viewMode = GetViewMode();
		}
		else
		{
			viewMode = GetImageMode();
		}

		TouchEventDlg touchEventsDlg = new TouchEventDlg(_contentEditor.CurrentZone, _playlist, AllDisplayedMediaStates, mediaState, viewMode, transition);

		touchEventsDlg.Owner = _mainWindow;

		bool? result = touchEventsDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			List<Transition> transitions = new List<Transition>();

			// Every region's transition is checked under the "rectangularTouchEvent" name. The
			// first illegal one abandons the whole edit, so no region is updated.
			foreach (TouchRegion touchRegion in touchEventsDlg.AllTouchRegions)
			{
				if (!IsTransitionLegal(mediaState, "rectangularTouchEvent", touchRegion.Transition.TargetMediaState, touchRegion.Transition, touchRegion.Transition.FenmeTecCmds, false, null))
					return;

				transitions.Add(touchRegion.Transition);
			}

			// All transitions are handed over together only after every one of them has passed the
			// check.
			UpdateTouchTransitions(mediaState, transitions);
		}
	}

	/// <summary>
	/// Edits a GPIO button event through the BP event dialog. The dialog opens with the button
	/// number, the direction and the input configuration.
	/// </summary>
	private void EditGPIOUserEvent(MediaState mediaState, GPIOUserEvent gpioUserEvent, Transition transition)
	{
		BPEventDlg bpEventDlg = new BPEventDlg(_playlist, AllDisplayedMediaStates, mediaState);
		bpEventDlg.Owner = _mainWindow;

		bpEventDlg.Source = transition.SourceMediaState.Name;
		bpEventDlg.FenmeTecCmds = transition.FenmeTecCmds;
		bpEventDlg.ButtonNumber = gpioUserEvent.ButtonNumber;
		bpEventDlg.ButtonDirection = gpioUserEvent.ButtonDirection;
        bpEventDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
		bpEventDlg.DisplayMode = transition.DisplayMode;
		bpEventDlg.LabelLocation = transition.LabelLocation;
		bpEventDlg.ConditionalTargets = transition.ConditionalTargets;

		bpEventDlg.BPConfiguration = gpioUserEvent.InputConfiguration;

		bool? result = bpEventDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the input and assignment information
			GPIOUserEvent newGPIOUserEvent = new GPIOUserEvent();

			// A new event is built with the button number, direction and input configuration from
			// the dialog. The old event object is left as it was.
			newGPIOUserEvent.ButtonNumber = bpEventDlg.ButtonNumber;
			newGPIOUserEvent.ButtonDirection = bpEventDlg.ButtonDirection;
			newGPIOUserEvent.InputConfiguration = bpEventDlg.BPConfiguration;

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            bpEventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

			// Legality is checked using the original event's UserEventName together with the new
			// target and the dialog's commands.
			if ( !IsTransitionLegal(mediaState, gpioUserEvent.UserEventName, newTargetMediaState, transition, bpEventDlg.FenmeTecCmds, false, null))
				return;

            // No variable assignment applies to GPIO events, so false and empty strings are passed
            // for both assignment settings.
            UpdateTransition(mediaState, newTargetMediaState, targetMediaStateIsPreviousState, remainOnCurrentStateActions, transition, newGPIOUserEvent,
                    bpEventDlg.FenmeTecCmds, bpEventDlg.ConditionalTargets, bpEventDlg.DisplayMode, bpEventDlg.LabelLocation, false, string.Empty, false, string.Empty);
        }
	}

	/// <summary>
	/// Edits a BP button event. The dialog is built with the event itself, and only the button
	/// number and configuration can change.
	/// </summary>
	private void EditBPTransition(MediaState mediaState, BPUserEvent bpUserEvent, Transition transition)
	{
		BPEventDlg bpEventDlg = new BPEventDlg(_playlist, AllDisplayedMediaStates, mediaState, bpUserEvent);
		bpEventDlg.Owner = _mainWindow;

		bpEventDlg.Source = transition.SourceMediaState.Name;
		bpEventDlg.FenmeTecCmds = transition.FenmeTecCmds;
		bpEventDlg.ButtonNumber = bpUserEvent.ButtonNumber;
        bpEventDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
        bpEventDlg.DisplayMode = transition.DisplayMode;
		bpEventDlg.LabelLocation = transition.LabelLocation;
		bpEventDlg.ConditionalTargets = transition.ConditionalTargets;

		bpEventDlg.BPConfiguration = bpUserEvent.BPConfiguration;

		bool? result = bpEventDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the input and assignment information
			BPUserEvent newBPUserEvent = new BPUserEvent(bpUserEvent.BPType, bpUserEvent.BPIndex);

			newBPUserEvent.ButtonNumber = bpEventDlg.ButtonNumber;
			newBPUserEvent.BPConfiguration = bpEventDlg.BPConfiguration;

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            bpEventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

			if ( !IsTransitionLegal(mediaState, bpUserEvent.UserEventName, newTargetMediaState, transition, bpEventDlg.FenmeTecCmds, false, null))
				return;

            UpdateTransition(mediaState, newTargetMediaState, targetMediaStateIsPreviousState, remainOnCurrentStateActions, transition, newBPUserEvent,
                bpEventDlg.FenmeTecCmds, bpEventDlg.ConditionalTargets, bpEventDlg.DisplayMode, bpEventDlg.LabelLocation, false, string.Empty, false, string.Empty);
        }
	}

	/// <summary>
	/// Edits a UDP event: its parameter, label and export flag, the common transition fields, and
	/// the variable assignment settings. The source name shown is taken from mediaState, not from
	/// the transition.
	/// </summary>
	private void EditUDPTransition(MediaState mediaState, UDPEvent udpEvent, Transition transition)
	{
		UDPEventDlg udpEventsDlg = new UDPEventDlg(_playlist, AllDisplayedMediaStates, mediaState, udpEvent);
		udpEventsDlg.Owner = _mainWindow;

		udpEventsDlg.ParameterValue = udpEvent.Parameter;
		udpEventsDlg.LabelValue = udpEvent.Label;
		udpEventsDlg.ExportValue = udpEvent.Export;
		udpEventsDlg.Source = mediaState.Name;
		udpEventsDlg.FenmeTecCmds = transition.FenmeTecCmds;
        udpEventsDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
        udpEventsDlg.DisplayMode = transition.DisplayMode;
		udpEventsDlg.LabelLocation = transition.LabelLocation;

		udpEventsDlg.ConditionalTargets = transition.ConditionalTargets;

		udpEventsDlg.AssignInputToVariable = transition.AssignInputToVariable;
		udpEventsDlg.VariableToAssign = transition.VariableToAssign;
		udpEventsDlg.AssignWildcardToVariable = transition.AssignWildcardToVariable;
		udpEventsDlg.VariableToAssignFromWildcard = transition.VariableToAssignFromWildcard;

		bool? result = udpEventsDlg.ShowDialog();

		if (result == true)
		{
			UndoMgr.SnapshotForUndo();

			// capture the input and assignment information
			UDPEvent newUDPEvent = new UDPEvent();
			newUDPEvent.Parameter = udpEventsDlg.ParameterValue;
			newUDPEvent.Label = udpEventsDlg.LabelValue;

			newUDPEvent.Export = udpEventsDlg.ExportValue;
			// When the dialog asks for it, BrightAuthorUtils.UpdateCorrespondingEventsExportValue
			// is called with the new event so that it can update matching events' export values.
			if (udpEventsDlg.UpdateCorrespondingEventsExportValue)
				BrightAuthorUtils.UpdateCorrespondingEventsExportValue(newUDPEvent);

            MediaState newTargetMediaState = null;
            bool targetMediaStateIsPreviousState = false;
            TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

            udpEventsDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

			// Legality is checked using the new event's name, then the assignment settings are
			// passed through UpdateTransition.
			if ( !IsTransitionLegal(mediaState, newUDPEvent.UserEventName, newTargetMediaState, transition, udpEventsDlg.FenmeTecCmds, false, null))
				return;

			bool assignInputToVariable = udpEventsDlg.AssignInputToVariable;
			string variableToAssign = udpEventsDlg.VariableToAssign;
			bool assignWildcardToVariable = udpEventsDlg.AssignWildcardToVariable;
			string variableToAssignFromWildcard = udpEventsDlg.VariableToAssignFromWildcard;

			UpdateTransition(mediaState, newTargetMediaState, targetMediaStateIsPreviousState, remainOnCurrentStateActions, transition, newUDPEvent,
                    udpEventsDlg.FenmeTecCmds, udpEventsDlg.ConditionalTargets, udpEventsDlg.DisplayMode, udpEventsDlg.LabelLocation, assignInputToVariable, variableToAssign,
					assignWildcardToVariable, variableToAssignFromWildcard);
		}
	}

	/// <summary>
	/// Generic editor for simple events and user-defined events. Simple events of the listed kinds
	/// are edited through a clone with a new parameter. A user-defined event keeps its event
	/// object, and only the transition's destination, commands and label settings change.
	/// </summary>
	private void EditTransition(MediaState mediaState, BSEvent bsEvent, Transition transition)
	{
		EventDlg eventDlg = new EventDlg(_playlist, AllDisplayedMediaStates, mediaState);
		eventDlg.Owner = _mainWindow;

		eventDlg.Source = transition.SourceMediaState.Name;
		eventDlg.FenmeTecCmds = transition.FenmeTecCmds;
        eventDlg.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);
        eventDlg.DisplayMode = transition.DisplayMode;
		eventDlg.LabelLocation = transition.LabelLocation;
		eventDlg.ConditionalTargets = transition.ConditionalTargets;

		eventDlg.AssignInputToVariable = transition.AssignInputToVariable;
		eventDlg.VariableToAssign = transition.VariableToAssign;
		eventDlg.AssignWildcardToVariable = transition.AssignWildcardToVariable;
		eventDlg.VariableToAssignFromWildcard = transition.VariableToAssignFromWildcard;

		// The event is passed to the dialog's parameter UI before the type is tested, so both
		// branches open with the parameter controls matching this event.
		eventDlg.UpdateParametersUI(bsEvent);

		if (bsEvent is SimpleUserEvent)
		{
			SimpleUserEvent simpleUserEvent = bsEvent as SimpleUserEvent;

			SimpleUserEvent newSimpleUserEvent = null;

			// For each listed name, the dialog title comes from the event's localized resource.
			// The event edited is a clone of the one registered in TransitionEventMgr, or of the
			// existing event when none is registered, so neither the registered event nor the old
			// event is changed.
			switch (simpleUserEvent.UserEventName)
			{
				case "mediaEnd":
				case "mediaListEnd":
				case "timeout":
				case "serial":
				case "keyboard":
				case "remote":
				case "usb":
				case "synchronize":
				case "zoneMessage":
				case "internalSynchronize":
				case "quietUserEvent":
				case "loudUserEvent":
				case "success":
				case "fail":
					eventDlg.Title = BrightAuthorUtils.GetLocalizedString(simpleUserEvent.DialogTitleI18NResource);
					newSimpleUserEvent = (SimpleUserEvent)(TransitionEventMgr.GetSimpleUserEvent(simpleUserEvent.UserEventName) ?? simpleUserEvent).Clone();
					break;

				default:
					break;
			}

			// Only "serial" offers user variable assignment; the other listed names hide it. Names
			// not listed leave the dialog's default.
			switch (simpleUserEvent.UserEventName)
			{
				case "serial":
					eventDlg.DisplayUserVariableAssignment(true);
					break;

				case "mediaEnd":
				case "mediaListEnd":
				case "timeout":
				case "keyboard":
				case "remote":
				case "usb":
				case "synchronize":
				case "zoneMessage":
				case "internalSynchronize":
				case "quietUserEvent":
				case "loudUserEvent":
				case "success":
				case "fail":
					eventDlg.DisplayUserVariableAssignment(false);
					break;

				default:
					break;
			}

			bool? result = eventDlg.ShowDialog();

			if (result == true)
			{
				UndoMgr.SnapshotForUndo();

				// capture the input and assignment information
				newSimpleUserEvent.Parameter = eventDlg.ParameterValue;
				if (newSimpleUserEvent is TwoParameterUserEvent)
					(newSimpleUserEvent as TwoParameterUserEvent).Parameter2 = eventDlg.ParameterValue2;

                MediaState newTargetMediaState = null;
                bool targetMediaStateIsPreviousState = false;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

                eventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

				// The check uses the clone's event name with the new target and the dialog's
				// commands, and it returns before UpdateTransition runs.
				if (!IsTransitionLegal(mediaState, newSimpleUserEvent.UserEventName, newTargetMediaState, transition, eventDlg.FenmeTecCmds, false, null))
					return;

				bool assignInputToVariable = eventDlg.AssignInputToVariable;
				string variableToAssign = eventDlg.VariableToAssign;
				bool assignWildcardToVariable = eventDlg.AssignWildcardToVariable;
				string variableToAssignFromWildcard = eventDlg.VariableToAssignFromWildcard;

				UpdateTransition(mediaState, newTargetMediaState, targetMediaStateIsPreviousState, remainOnCurrentStateActions, transition, newSimpleUserEvent,
                        eventDlg.FenmeTecCmds, eventDlg.ConditionalTargets, eventDlg.DisplayMode, eventDlg.LabelLocation, assignInputToVariable, variableToAssign,
						assignWildcardToVariable, variableToAssignFromWildcard);
			}
		}
		else
		{
			// Any event that is not a SimpleUserEvent is handled as a UserDefinedEvent. Its name
			// becomes the dialog title, and variable assignment is hidden.
			UserDefinedEvent userDefinedEvent = bsEvent as UserDefinedEvent;

			eventDlg.Title = userDefinedEvent.Name;
			eventDlg.DisplayUserVariableAssignment(false);

			bool? result = eventDlg.ShowDialog();

			if (result == true)
			{
				UndoMgr.SnapshotForUndo();

                MediaState newTargetMediaState = null;
                bool targetMediaStateIsPreviousState = false;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions = TransitionRemainOnCurrentStateActions.None;

                eventDlg.GetNextMediaState(out newTargetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateActions);

				// The user-defined event is checked against the new target with
				// IsUserDefinedEventLegal, and the commands are checked with IllegalSyncCommands.
				// A failure on either returns with only the undo snapshot taken.
				if (!IsUserDefinedEventLegal(mediaState, newTargetMediaState, userDefinedEvent) || IllegalSyncCommands(null, newTargetMediaState, eventDlg.FenmeTecCmds))
					return;

				// The original event object is passed on unchanged, so only the transition's
				// destination, commands, conditional targets and label settings are updated.
				UpdateTransition(mediaState, newTargetMediaState, targetMediaStateIsPreviousState, remainOnCurrentStateActions, transition, bsEvent,
                    eventDlg.FenmeTecCmds, eventDlg.ConditionalTargets, eventDlg.DisplayMode, eventDlg.LabelLocation, false, string.Empty, false, string.Empty);
            }
		}
	}

}	// InteractivePlaylist
}
