/*
 * Adds event transitions between the media states of an interactive playlist, checks whether they
 * are allowed, and lays out their graphics on the canvas. Each Add method opens a modal dialog and
 * reads back the chosen target, display mode and commands. When the dialog is accepted and its
 * checks pass, it takes an undo snapshot. It then creates a Transition for each source state,
 * links it into the source's outgoing list and the target's incoming list, and draws it. DrawEvent
 * builds graphics and restacks the source's label boxes, while RedrawConnectingLines spreads line
 * end points along each state's edges. IsTransitionLegal combines IllegalSyncCommands and
 * IllegalTransition, and each of those shows an error message box before it reports a refusal.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Documents;
using Color = System.Windows.Media.Color;
using Orientation = System.Windows.Controls.Orientation;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        #region Graphic UI
        /// <summary>
        /// Creates a GPS region transition from each given source state. sourceMediaStates must
        /// hold at least one state, because a one-state list is read at index 0 for the dialog's
        /// Source label. Nothing changes if the dialog is cancelled or its commands fail
        /// AreCmdsLegal. The undo snapshot is taken only after those checks, so a refusal adds no
        /// undo step.
        /// </summary>
        private void AddGPSEventTransition(List<MediaState> sourceMediaStates, MediaState nextMediaState)
        {
            GPSEventDlg gpsEventDlg = new GPSEventDlg(_playlist, AllDisplayedMediaStates, sourceMediaStates);
            gpsEventDlg.Owner = _mainWindow;

            // if multiple states, add a generic description here
            if (sourceMediaStates.Count > 1)
            {
                gpsEventDlg.Source = "<multiple states>";
            }
            else
            {
                gpsEventDlg.Source = sourceMediaStates[0].Name;
            }

            // The target is preset to nextMediaState, with no previous-state flag and no
            // remain-on-state action. The user can change all of these in the dialog.
            gpsEventDlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
            // The dialog opens preset to an entry trigger and edits a newly constructed GPSRegion.
            gpsEventDlg.EnterRegion = true;

            GPSRegion gpsRegion = new GPSRegion();
            gpsEventDlg.GPSRegion = gpsRegion;

            if (gpsEventDlg.ShowDialog() == true)
            {
                // assign common properties

                GPSUserEvent gpsUserEvent = new GPSUserEvent();

                gpsUserEvent.EnterRegion = gpsEventDlg.EnterRegion;
                // The stored event receives the result of Clone, not the dialog's own region
                // instance.
                gpsUserEvent.GPSRegion = gpsEventDlg.GPSRegion.Clone();

                string displayMode = gpsEventDlg.DisplayMode;

                MediaState targetMediaState = null;
                bool targetMediaStateIsPreviousState = false;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateAction = TransitionRemainOnCurrentStateActions.None;
                // The final target choice comes back through out parameters: the target state,
                // whether to return to the previous state, and the remain-on-current-state action.
                gpsEventDlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateAction);

                // Without a target box (no target, or a return to the previous state) there is
                // nothing to draw a line to, so the transition is shown as a label.
                // RedrawConnectingLines reads TargetMediaState.Rect for every connecting-line
                // transition, so it needs a target.
                if (targetMediaState == null || targetMediaStateIsPreviousState)
                {
                    displayMode = "displayLabel";
                }

                List<FenmeTecCmd> fenmeTecCmds = gpsEventDlg.FenmeTecCmds;
                // The command check runs before anything is registered on the sign, so an illegal
                // command leaves the sign and the playlist untouched.
                if (!AreCmdsLegal(fenmeTecCmds))
                {
                    return;
                }

                UserDefinedEvent userEvent = null;
                // When saved as a user event, the GPS event is wrapped in a new UserDefinedEvent
                // and registered on the current sign. That wrapper, not the bare GPS event,
                // becomes the event of every transition created below.
                if (gpsEventDlg.SaveAsUserEvent)
                {
                    userEvent = new UserDefinedEvent();
                    userEvent.Name = gpsEventDlg.UserEventName;
                    userEvent.UserEvents.Add(gpsUserEvent);

                    List<UserDefinedEvent> allUserDefinedEvents = new List<UserDefinedEvent>();
                    allUserDefinedEvents.Add(userEvent);

                    Sign.CurrentSign.AddUserDefinedEvents(allUserDefinedEvents);
                }

                // snapshot for undo - have to do it here after everything that could have resulted in cancel
                UndoMgr.SnapshotForUndo();

                // Every source state gets its own Transition object. All of them share one event
                // object (the wrapper or gpsUserEvent) and one target, and each is assigned the
                // dialog's command and conditional-target lists straight from its properties.
                foreach (MediaState mediaState in sourceMediaStates)
                {
                    BSEvent bsEvent = null;
                    if (gpsEventDlg.SaveAsUserEvent)
                    {
                        bsEvent = userEvent;
                    }
                    else
                    {
                        bsEvent = gpsUserEvent;
                    }

                    Transition transition = new Transition(mediaState, bsEvent, targetMediaState, gpsEventDlg.FenmeTecCmds,
                        displayMode, gpsEventDlg.LabelLocation);

                    transition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                    transition.RemainOnCurrentStateActions = remainOnCurrentStateAction;

                    transition.ConditionalTargets = gpsEventDlg.ConditionalTargets;

                    // The transition is registered in the source's outgoing list and, when there
                    // is a target, in the target's incoming list, so both ends can find it when
                    // lines are laid out.
                    mediaState.AddTransitionOut(transition);

                    if (targetMediaState != null)
                    {
                        targetMediaState.AddTransitionIn(transition);
                    }

                    // Passing true builds the transition's canvas graphics before the source
                    // state's labels are restacked.
                    DrawEvent(transition, true);
                }
            }
        }

        /// <summary>
        /// Time-code transitions never have a target state or a line. They always show as a bottom
        /// label and carry their commands on the event through TimedFenmeTecCmds. The
        /// nextMediaState argument is not used.
        /// </summary>
        private void AddTimeCodesEventTransition(TimeCodeUserEvent tcue, MediaState mediaState, MediaState nextMediaState)
        {
            // The runtime type of tcue tells the dialog whether it edits audio or video time
            // codes.
            TimeCodeEventsDlg timeCodeEventsDlg = new TimeCodeEventsDlg((tcue is AudioTimeCodeUserEvent));
            timeCodeEventsDlg.Owner = _mainWindow;

            if (timeCodeEventsDlg.ShowDialog() == true)
            {
                UndoMgr.SnapshotForUndo();

                // The timed commands are stored on the event itself, which is why the transition
                // below is built with null commands and no target.
                tcue.TimedFenmeTecCmds = timeCodeEventsDlg.TimedFenmeTecCmds;

                Transition transition = new Transition(mediaState, tcue, null, null,
                    "displayLabel", "bottom");

                transition.TargetMediaStateIsPreviousState = false;

                mediaState.AddTransitionOut(transition);

                DrawEvent(transition, true);
            }
        }

        /// <summary>
        /// Starts a time-code transition with a new audio event and hands it to
        /// AddTimeCodesEventTransition.
        /// </summary>
        private void AddAudioTimeCodesEventTransition(MediaState mediaState, MediaState nextMediaState)
        {
            AudioTimeCodeUserEvent tcue = new AudioTimeCodeUserEvent();
            AddTimeCodesEventTransition(tcue, mediaState, nextMediaState);
        }

        /// <summary>
        /// Same as the audio variant, but with a new video time-code event.
        /// </summary>
        private void AddVideoTimeCodesEventTransition(MediaState mediaState, MediaState nextMediaState)
        {
            VideoTimeCodeUserEvent tcue = new VideoTimeCodeUserEvent();
            AddTimeCodesEventTransition(tcue, mediaState, nextMediaState);
        }

        /// <summary>
        /// Creates one transition per user-defined event for the touch regions that were saved as
        /// user events. The two lists are parallel: allUserDefinedEvents[i] wraps the event of
        /// userEventTouchTransitions[i]. AddRectangularTouchEventTransition fills both in step, so
        /// they have the same length and order. Each new transition copies target, commands, label
        /// location and remain-on-state action from its basic transition, but uses the wrapper as
        /// its event.
        /// </summary>
        private void AddUserEventTouchTransitions(MediaState mediaState, List<UserDefinedEvent> allUserDefinedEvents, List<Transition> userEventTouchTransitions)
        {
            for (int i = 0; i < allUserDefinedEvents.Count; i++)
            {
                UserDefinedEvent userEvent = allUserDefinedEvents[i];
                Transition basicTransition = userEventTouchTransitions[i];

                string displayMode = basicTransition.DisplayMode;

                bool targetMediaStateIsPreviousState = basicTransition.TargetMediaStateIsPreviousState;
                // A missing target, or a return to the previous state, forces label display,
                // because there is no target state to draw a line to.
                if (basicTransition.TargetMediaState == null || targetMediaStateIsPreviousState)
                {
                    displayMode = "displayLabel";
                }

                Transition transition = new Transition(mediaState, userEvent, basicTransition.TargetMediaState,
                    basicTransition.FenmeTecCmds, displayMode, basicTransition.LabelLocation);

                transition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                transition.RemainOnCurrentStateActions = basicTransition.RemainOnCurrentStateActions;

                mediaState.AddTransitionOut(transition);

                // Only a real target state gets the incoming link; label-only transitions stay
                // solely in the source's outgoing list.
                if (transition.TargetMediaState != null)
                {
                    transition.TargetMediaState.AddTransitionIn(transition);
                }

                DrawEvent(transition, true);
            }

            // RefreshGraphics runs once after the whole batch rather than once per transition.
            RefreshGraphics();
        }

        /// <summary>
        /// Replaces every transition leaving mediaState whose event is a RectangularTouchUserEvent
        /// with new ones built from allTouchTransitions. Removing the existing touch transitions
        /// first means edited regions are not added twice and regions dropped in the dialog no
        /// longer appear.
        /// </summary>
        private void UpdateTouchTransitions(MediaState mediaState, List<Transition> allTouchTransitions)
        {
            List<Transition> rectangularTouchTransitions = new List<Transition>();

            // remove existing rectangularTouch transitions

            foreach (Transition transition in mediaState.TransitionsOut)
            {
                if (transition.BSEvent is RectangularTouchUserEvent)
                {
                    rectangularTouchTransitions.Add(transition);
                }
            }

            // The matching transitions are gathered into a separate list first, so
            // ExecuteDeleteTransition never runs while TransitionsOut is being enumerated.
            foreach (Transition transition in rectangularTouchTransitions)
            {
                ExecuteDeleteTransition(transition);
            }

            foreach (Transition basicTransition in allTouchTransitions)
            {
                // The event object from the dialog's transition is reused; only the Transition
                // wrapper is rebuilt with mediaState as its source.
                RectangularTouchUserEvent rectangularTouchUserEvent = basicTransition.BSEvent as RectangularTouchUserEvent;

                string displayMode = basicTransition.DisplayMode;

                bool targetMediaStateIsPreviousState = basicTransition.TargetMediaStateIsPreviousState;
                if (basicTransition.TargetMediaState == null || targetMediaStateIsPreviousState)
                {
                    displayMode = "displayLabel";
                }

                Transition transition = new Transition(mediaState, rectangularTouchUserEvent, basicTransition.TargetMediaState,
                    basicTransition.FenmeTecCmds, displayMode, basicTransition.LabelLocation);
                transition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                transition.RemainOnCurrentStateActions = basicTransition.RemainOnCurrentStateActions;

                // Touch transitions keep the dialog's conditional targets. The user-event path in
                // AddUserEventTouchTransitions does not set them.
                transition.ConditionalTargets = basicTransition.ConditionalTargets;

                mediaState.AddTransitionOut(transition);

                // The incoming link is made on the basic transition's target, which is the same
                // state the new transition points to.
                if (basicTransition.TargetMediaState != null)
                {
                    basicTransition.TargetMediaState.AddTransitionIn(transition);
                }

                DrawEvent(transition, true);
            }

            RefreshGraphics();
        }

        /// <summary>
        /// Opens the touch-region dialog for mediaState and applies the regions the user defines.
        /// Video, live video, stream and RF input items get their mode string from GetViewMode;
        /// every other item type uses GetImageMode. The dialog receives that mode, the current
        /// zone, the playlist and all displayed states.
        /// </summary>
        private void AddRectangularTouchEventTransition(MediaState mediaState, MediaState nextMediaState)
        {
            string mode = "";
            if (mediaState.MediaPlaylistItem is VideoPlaylistItem)
            {
                mode = GetViewMode();
            }
            else if (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem)
            {
                mode = GetViewMode();
            }
            else if (mediaState.MediaPlaylistItem is StreamPlaylistItem)
            {
                mode = GetViewMode();
            }
            else if (mediaState.MediaPlaylistItem is RFInputPlaylistItem)
            {
                mode = GetViewMode();
            }
            else
            {
                mode = GetImageMode();
            }

            TouchEventDlg rectangularTouchEventDialog = new TouchEventDlg(
                _contentEditor.CurrentZone, _playlist,
                AllDisplayedMediaStates,
                mediaState, mode, null);

            rectangularTouchEventDialog.Owner = _mainWindow;

            // A null nextMediaState leaves the dialog's target choice at its own default.
            if (nextMediaState != null)
            {
                rectangularTouchEventDialog.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
            }

            if (rectangularTouchEventDialog.ShowDialog() == true)
            {
                UndoMgr.SnapshotForUndo();

                List<Transition> transitions = new List<Transition>();
                List<UserDefinedEvent> allUserDefinedEvents = new List<UserDefinedEvent>();
                List<Transition> userEventTouchTransitions = new List<Transition>();
                // Regions are split into plain touch transitions and ones saved as user events.
                // The two user-event lists are appended together, so index i in
                // allUserDefinedEvents matches index i in userEventTouchTransitions.
                foreach (TouchRegion touchRegion in rectangularTouchEventDialog.AllTouchRegions)
                {
                    // Each region's transition is checked against its own target with the dialog's
                    // shared command list. The first refusal returns before either list is
                    // applied, so no region from this dialog is added.
                    Transition basicTransition = touchRegion.Transition;

                    // if we are tranistioning to Play_File, validate new and existing transitions
                    if (!IsTransitionLegal(mediaState, "rectangularTouchEvent", touchRegion.Transition.TargetMediaState, touchRegion.Transition,
                        rectangularTouchEventDialog.FenmeTecCmds, false, null))
                    {
                        return;
                    }

                    if (touchRegion.SaveAsUserEvent)
                    {
                        UserDefinedEvent userEvent = new UserDefinedEvent();
                        userEvent.Name = touchRegion.UserEventName;

                        // The wrapper holds the region transition's own event object, cast to
                        // UserEvent.
                        UserEvent transitionUserEvent = basicTransition.BSEvent as UserEvent;
                        userEvent.UserEvents.Add(transitionUserEvent);

                        allUserDefinedEvents.Add(userEvent);
                        userEventTouchTransitions.Add(basicTransition);
                    }
                    else
                    {
                        transitions.Add(basicTransition);
                    }
                }
                // UpdateTouchTransitions runs only when at least one region remains a plain touch
                // transition. With none, the existing touch transitions on mediaState are left as
                // they are.
                if (transitions.Count > 0)
                {
                    UpdateTouchTransitions(mediaState, transitions);
                }

                if (allUserDefinedEvents.Count > 0)
                {
                    // in the case that the same user events have been used on multiple source states
                    // this call does not duplicate events that are being modified on the subsequent source states
                    Sign.CurrentSign.AddUserDefinedEvents(allUserDefinedEvents);

                    // This relies on the two parallel lists built in the loop above.
                    AddUserEventTouchTransitions(mediaState, allUserDefinedEvents, userEventTouchTransitions);
                }
            }
        }

        /// <summary>
        /// Creates a UDP transition from each source state, and all of them share one UDPEvent
        /// object. sourceMediaStates must be non-empty, because index 0 is read for a single
        /// source. A cancelled dialog or illegal commands change no transitions.
        /// </summary>
        private void AddUDPTransition(List<MediaState> sourceMediaStates, MediaState nextMediaState)
        {
            UDPEventDlg eventDlg = new UDPEventDlg(_playlist, AllDisplayedMediaStates, sourceMediaStates);
            eventDlg.Owner = _mainWindow;

            // if multiple states, add a generic description here
            if (sourceMediaStates.Count > 1)
            {
                eventDlg.Source = "<multiple states>";
            }
            else
            {
                eventDlg.Source = sourceMediaStates[0].Name;
            }

            eventDlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);

            if (eventDlg.ShowDialog() == true)
            {
                UndoMgr.SnapshotForUndo();

                UDPEvent udpEvent = new UDPEvent();

                // The dialog's parameter, label and export values fill the new event before any
                // check reads them.
                udpEvent.Parameter = eventDlg.ParameterValue;
                udpEvent.Label = eventDlg.LabelValue;
                udpEvent.Export = eventDlg.ExportValue;

                if (eventDlg.UpdateCorrespondingEventsExportValue)
                {
                    BrightAuthorUtils.UpdateCorrespondingEventsExportValue(udpEvent);
                }

                string displayMode = eventDlg.DisplayMode;

                MediaState targetMediaState = null;
                bool targetMediaStateIsPreviousState = false;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateAction = TransitionRemainOnCurrentStateActions.None;
                eventDlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateAction);

                if (targetMediaState == null || targetMediaStateIsPreviousState)
                {
                    displayMode = "displayLabel";
                }

                List<FenmeTecCmd> fenmeTecCmds = eventDlg.FenmeTecCmds;
                if (!AreCmdsLegal(fenmeTecCmds))
                {
                    return;
                }

                // The checks run for every source before any transition is built, so a duplicate
                // or illegal target on any one source stops the whole batch. IsDuplicateEvent gets
                // only the event name and first parameter, with no transition being edited.
                foreach (MediaState mediaState in sourceMediaStates)
                {
                    // If we are adding a new transition through this dialog then check if we are adding a duplicate event and return if we are
                    if (IsDuplicateEvent(mediaState, null, udpEvent.UserEventName, udpEvent.Parameter, null))
                    {
                        return;
                    }

                    // if we are tranistioning to Play_File, validate new and existing transitions
                    if (!IsTransitionLegal(mediaState, udpEvent.UserEventName, targetMediaState, null, fenmeTecCmds, false, null))
                    {
                        return;
                    }
                }

                // This second loop runs only when every source passed, and builds the transitions
                // with the same target, display mode and label location.
                foreach (MediaState mediaState in sourceMediaStates)
                {
                    Transition transition = new Transition(mediaState, udpEvent, targetMediaState, eventDlg.FenmeTecCmds,
                        displayMode, eventDlg.LabelLocation);

                    transition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                    transition.RemainOnCurrentStateActions = remainOnCurrentStateAction;

                    transition.ConditionalTargets = eventDlg.ConditionalTargets;

                    // Variable-assignment settings from the dialog are copied onto each
                    // transition; the GPS and touch paths do not set them.
                    transition.AssignInputToVariable = eventDlg.AssignInputToVariable;
                    transition.VariableToAssign = eventDlg.VariableToAssign;

                    transition.AssignWildcardToVariable = eventDlg.AssignWildcardToVariable;
                    transition.VariableToAssignFromWildcard = eventDlg.VariableToAssignFromWildcard;

                    mediaState.AddTransitionOut(transition);

                    if (targetMediaState != null)
                    {
                        targetMediaState.AddTransitionIn(transition);
                    }

                    DrawEvent(transition, true);
                }
            }
        }

        /// <summary>
        /// General path for the remaining event types: bsEvent is the event object that all new
        /// transitions share, and dlgTitle titles the dialog. Only when bsEvent is a
        /// SimpleUserEvent are its parameters filled from the dialog and the legality, duplicate
        /// and command checks run. Any other event type goes straight to the snapshot and the
        /// creation loop.
        /// </summary>
        private void AddTransitions(List<MediaState> sourceMediaStates, MediaState nextMediaState, string dlgTitle, BSEvent bsEvent)
        {
            SimpleUserEvent simpleUserEvent = bsEvent as SimpleUserEvent;

            EventDlg eventDlg = new EventDlg(_playlist, AllDisplayedMediaStates, sourceMediaStates);

            eventDlg.Owner = _mainWindow;
            eventDlg.Title = dlgTitle;

            // if multiple states, add a generic description here
            if (sourceMediaStates.Count > 1)
            {
                eventDlg.Source = "<multiple states>";
            }
            else
            {
                eventDlg.Source = sourceMediaStates[0].Name;
            }

            eventDlg.SetNextMediaState(nextMediaState);
            // The dialog is prepared from bsEvent, so it shows the parameter fields that event
            // type uses.
            eventDlg.UpdateParametersUI(bsEvent);

            if (simpleUserEvent != null)
            {
                // Serial events turn input-to-variable assignment on, and the listed names turn it
                // off. Any other name leaves the dialog's default.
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
                }
            }

            if (eventDlg.ShowDialog() == true)
            {
                string displayMode = eventDlg.DisplayMode;

                MediaState targetMediaState;
                bool targetMediaStateIsPreviousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateAction;
                eventDlg.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentStateAction);

                // Any target change made in the dialog is re-read here, so the label fallback uses
                // the final choice rather than nextMediaState.
                if (targetMediaState == null || targetMediaStateIsPreviousState)
                {
                    displayMode = "displayLabel";
                }

                if (simpleUserEvent != null)
                {
                    // Parameters are written into the shared event object before validation,
                    // because the duplicate checks below read them from that object.
                    simpleUserEvent.Parameter = eventDlg.ParameterValue;

                    TwoParameterUserEvent twoParameterUserEvent = simpleUserEvent as TwoParameterUserEvent;
                    if (twoParameterUserEvent != null)
                    {
                        twoParameterUserEvent.Parameter2 = eventDlg.ParameterValue2;
                    }

                    // For each source state the order is legality, then duplicates, then commands.
                    // The first failure returns before the undo snapshot and before any transition
                    // is created.
                    foreach (MediaState mediaState in sourceMediaStates)
                    {
                        // if we are tranistioning to Play_File, validate new and existing transitions
                        if (!IsTransitionLegal(mediaState, simpleUserEvent.UserEventName, targetMediaState, null,
                            eventDlg.FenmeTecCmds, false, simpleUserEvent))
                        {
                            return;
                        }

                        // If we are adding a new transition through this dialog then check if we are adding a duplicate event and return if we are
                        if (simpleUserEvent.UserEventName == "serial")
                        {
                            // serial events are matched based on the UserEventName + Parameter + Parameter2
                            TwoParameterUserEvent twoParamEvent = simpleUserEvent as TwoParameterUserEvent;
                            if (IsDuplicateEvent(mediaState, null, twoParamEvent.UserEventName, twoParamEvent.Parameter, twoParamEvent.Parameter2))
                            {
                                return;
                            }
                        }
                        else if (simpleUserEvent.UserEventName == "keyboard" ||
                                 simpleUserEvent.UserEventName == "remote" || simpleUserEvent.UserEventName == "usb" ||
                                 simpleUserEvent.UserEventName == "synchronize" ||
                                 simpleUserEvent.UserEventName == "zoneMessage" ||
                                 simpleUserEvent.UserEventName == "internalSynchronize")
                        {
                            // These names are checked by name and first parameter only. Names not
                            // listed here, such as mediaEnd or timeout, get no duplicate check.
                            if (IsDuplicateEvent(mediaState, null, simpleUserEvent.UserEventName,
                                simpleUserEvent.Parameter, null))
                            {
                                return;
                            }
                        }

                        // The command list is the same for every source state, so this check gives
                        // the same answer on each pass.
                        List<FenmeTecCmd> fenmeTecCmds = eventDlg.FenmeTecCmds;
                        if (!AreCmdsLegal(fenmeTecCmds))
                        {
                            return;
                        }
                    }
                }

                // snapshot for undo - have to do it here after everything that could have resulted in cancel
                UndoMgr.SnapshotForUndo();

                // Each source gets its own Transition, but all share bsEvent, the target and the
                // dialog's lists.
                foreach (MediaState mediaState in sourceMediaStates)
                {
                    Transition transition = new Transition(mediaState, bsEvent, targetMediaState, eventDlg.FenmeTecCmds,
                        displayMode, eventDlg.LabelLocation);

                    transition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                    transition.RemainOnCurrentStateActions = remainOnCurrentStateAction;

                    transition.ConditionalTargets = eventDlg.ConditionalTargets;

                    transition.AssignInputToVariable = eventDlg.AssignInputToVariable;
                    transition.VariableToAssign = eventDlg.VariableToAssign;

                    transition.AssignWildcardToVariable = eventDlg.AssignWildcardToVariable;
                    transition.VariableToAssignFromWildcard = eventDlg.VariableToAssignFromWildcard;

                    mediaState.AddTransitionOut(transition);

                    if (targetMediaState != null)
                    {
                        targetMediaState.AddTransitionIn(transition);
                    }

                    DrawEvent(transition, true);
                }
            }
        }

        /// <summary>
        /// Delegates to RuleManager and judges the command against the main window's sign.
        /// </summary>
        private bool IsCmdLegal(BSCommand bsCommand)
        {
           return RuleManager.IsBSCmdLegal(bsCommand, this._mainWindow.Sign);
        }

        /// <summary>
        /// A null or empty list is legal. Otherwise every BSCommand inside every FenmeTecCmd is
        /// checked in order, and the first illegal one makes the result false.
        /// </summary>
        private bool AreCmdsLegal(List<FenmeTecCmd> fenmeTecCmds)
        {
            if (fenmeTecCmds != null)
            {
                foreach (FenmeTecCmd fenmeTecCmd in fenmeTecCmds)
                {
                    foreach (BSCommand cmd in fenmeTecCmd.Commands)
                    {
                        if (!IsCmdLegal(cmd))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// With createGraphics false, existing graphics are only repositioned.
        /// </summary>
        private void DrawEvent(Transition transition, bool createGraphics)
        {
            if (createGraphics)
            {
                transition.CreateGraphics(_mainWindow.interactiveCanvas);
            }

            MediaState sourceMediaState = transition.SourceMediaState;
            // Only the source state's labels are restacked here; connecting-line end points are
            // placed by RedrawConnectingLines.
            RedrawTransitionGraphics(sourceMediaState);
        }

        /// <summary>
        /// Lays out connecting-line end points on every displayed state. Outgoing lines are ordered
        /// by their target's left X and incoming lines by their source's left X, so a line to a
        /// state further left starts further left. The lines are then spaced evenly across the
        /// state's width. Only transitions whose DisplayMode is displayConnectingLine take part.
        /// </summary>
        private void RedrawConnectingLines()
        {
            // reorder transitions to be as visually helpful as possible
            foreach (MediaState mediaState in AllDisplayedMediaStates)
            {
                List<Transition> sortedTransitionsOut = new List<Transition>();
                // for displayConnecting lines, sort transitions from left x to right x
                foreach (Transition transition in mediaState.TransitionsOut)
                {
                    if (transition.DisplayMode == "displayConnectingLine")
                    {
                        Rect rect = transition.TargetMediaState.Rect;
                        double newTargetSourceX = rect.X;

                        int count = 0;
                        bool inserted = false;
                        foreach (Transition outTransition in sortedTransitionsOut)
                        {
                            rect = outTransition.TargetMediaState.Rect;
                            double targetSourceX = rect.X;
                            // This is an insertion sort: a transition goes before the first entry
                            // whose X is strictly larger, so ties keep their original order.
                            // Target X values 300, 100, 200 end up ordered 100, 200, 300.
                            if (newTargetSourceX < targetSourceX)
                            {
                                sortedTransitionsOut.Insert(count, transition);
                                inserted = true;
                                break;
                            }
                            count++;
                        }
                        if (!inserted)
                        {
                            sortedTransitionsOut.Add(transition);
                        }
                    }
                }
                int numLines = sortedTransitionsOut.Count;
                // evenly distribute x values of connecting lines on media state
                Rect correctRect = mediaState.Rect;
                // N lines split the width into N+1 gaps. A 200-wide state with 3 lines gives
                // deltaX 50 and source X values Left+50, Left+100 and Left+150. With no lines the
                // width is divided by 1 and nothing is assigned.
                double deltaX = correctRect.Width / (numLines + 1);

                correctRect = mediaState.Rect;
                double sourceX = correctRect.Left + deltaX;

                foreach (Transition transition in sortedTransitionsOut)
                {
                    transition.SetConnectingLineSourceX(sourceX);
                    sourceX += deltaX;
                }
                // now repeat for transitions in
                sortedTransitionsOut.Clear();
                // for displayconnecting lins, sort transitions from left x to right x
                foreach (Transition transition in mediaState.TransitionsIn)
                {
                    if (transition.DisplayMode == "displayConnectingLine")
                    {
                        // The same list is reused for the incoming side and is sorted by each
                        // source state's left X.
                        Rect rect = transition.SourceMediaState.Rect;
                        double newSourceX = rect.X;

                        int count = 0;
                        bool inserted = false;
                        foreach (Transition inTransition in sortedTransitionsOut)
                        {
                            rect = inTransition.SourceMediaState.Rect;
                            double sourceX1 = rect.X;
                            if (newSourceX < sourceX1)
                            {
                                sortedTransitionsOut.Insert(count, transition);
                                inserted = true;
                                break;
                            }
                            count++;
                        }
                        if (!inserted)
                        {
                            sortedTransitionsOut.Add(transition);
                        }
                    }
                }
                numLines = sortedTransitionsOut.Count;
                // evenly distribute x values of connecting lines on media state
                correctRect = mediaState.Rect;
                // Incoming end points use the same even spacing as outgoing ones, computed
                // separately from the incoming count.
                deltaX = correctRect.Width / (numLines + 1);

                correctRect = mediaState.Rect;
                double destinationX = correctRect.Left + deltaX;

                foreach (Transition transition in sortedTransitionsOut)
                {
                    transition.SetConnectingLineDestinationX(destinationX);
                    destinationX += deltaX;
                }
            }
        }

        /// <summary>
        /// Restacks the label-mode transitions leaving mediaState. Right labels are centred
        /// vertically on the state's middle, and bottom labels are centred horizontally on it.
        /// Transitions with any other display mode or label location are neither counted nor moved.
        /// </summary>
        private void RedrawTransitionGraphics(MediaState mediaState)
        {
            Rect sourceRect = mediaState.Rect;
            double centerX = sourceRect.X + sourceRect.Width / 2;

            // This works out to the vertical middle, Y + Height/2.
            double sourceY = (sourceRect.Y + (sourceRect.Y + sourceRect.Height)) / 2;

            int numRightLabels = 0;
            int numBottomLabels = 0;
            foreach (Transition transition in mediaState.TransitionsOut)
            {
                if (transition.DisplayMode == "displayLabel")
                {
                    if (transition.LabelLocation == "right")
                    {
                        numRightLabels++;
                    }
                    else if (transition.LabelLocation == "bottom")
                    {
                        numBottomLabels++;
                    }
                }
            }

            if (numRightLabels > 0)
            {
                // total required length for y boxes
                double totalLength = numRightLabels * miniThumbHeight + (numRightLabels - 1) * spaceBetweenTransitions;
                // n labels of height h with gap s need n·h + (n−1)·s. Three labels need 3h + 2s,
                // the first starts half that distance above the middle, and each next one sits h +
                // s lower.
                double newY = sourceY - (totalLength / 2);

                foreach (Transition transition in mediaState.TransitionsOut)
                {
                    if (transition.DisplayMode == "displayLabel" && transition.LabelLocation == "right")
                    {
                        transition.MoveGraphicsVertically(newY);
                        newY += (miniThumbHeight + spaceBetweenTransitions);
                    }
                }
            }

            if (numBottomLabels > 0)
            {
                // total required length for x boxes
                double totalLength = numBottomLabels * miniThumbWidth + (numBottomLabels - 1) * spaceBetweenTransitions;
                // Bottom labels use the same centring along X with the thumb width: the first
                // starts half the total width to the left of centerX.
                double newX = centerX - (totalLength / 2);

                foreach (Transition transition in mediaState.TransitionsOut)
                {
                    if (transition.DisplayMode == "displayLabel" && transition.LabelLocation == "bottom")
                    {
                        transition.MoveGraphicsHorizontally(newX);
                        newX += (miniThumbWidth + spaceBetweenTransitions);
                    }
                }
            }
        }

        /// <summary>
        /// Only forwards to RedrawTransitionGraphics; connecting lines are not recomputed here.
        /// </summary>
        private void RedrawMediaStateTransitions(MediaState mediaState)
        {
            RedrawTransitionGraphics(mediaState);
        }

        /// <summary>
        /// Returns one more than the largest ID present. IDs 0, 3 and 5 give 6, and an empty
        /// collection gives 0. Gaps below the maximum are not reused.
        /// </summary>
        public static int GetNextMediaStateID(ObservableCollection<MediaState> allMediaStates)
        {
            int maxID = -1;
            foreach (MediaState mediaState in allMediaStates)
            {
                if (mediaState.ID > maxID)
                {
                    maxID = mediaState.ID;
                }
            }
            return maxID + 1;
        }

        /// <summary>
        /// True when any command's Name is exactly Synchronize; a null list counts as containing
        /// none.
        /// </summary>
        private bool CommandsIncludeSynchronize(List<FenmeTecCmd> fenmeTecCmds)
        {
            if (fenmeTecCmds == null)
            {
                return false;
            }
            foreach (FenmeTecCmd brightCommand in fenmeTecCmds)
            {
                if (brightCommand.Name == "Synchronize")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any command's Name is exactly InternalSynchronize; a null list gives false.
        /// </summary>
        private bool CommandsIncludeLinkZones(List<FenmeTecCmd> fenmeTecCmds)
        {
            if (fenmeTecCmds == null)
            {
                return false;
            }

            foreach (FenmeTecCmd brightCommand in fenmeTecCmds)
            {
                if (brightCommand.Name == "InternalSynchronize")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true, after showing an error, when the event or commands can't be used with this
        /// target. The checks run in this order. First, a Synchronize command is refused when
        /// enhanced synchronization is on and the device is not sync master. Then, with no target,
        /// a sync-type event name or command is refused. Finally the target's item type is checked:
        /// Synchronize commands allow image, video, play-file and media-list targets, and
        /// InternalSynchronize commands allow only image and video.
        /// </summary>
        private bool IllegalSyncCommands(string userEventName, MediaState targetMediaState, List<FenmeTecCmd> fenmeTecCmds)
        {
            bool cmdsIncludeSynchronize = CommandsIncludeSynchronize(fenmeTecCmds);
            if (cmdsIncludeSynchronize && Sign.CurrentSign.EnableEnhancedSynchronization && !Sign.CurrentSign.DeviceIsSyncMaster)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAddSyncCommandSlave"),
                    "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                return true;
            }

            bool cmdsIncludeLinkZones = CommandsIncludeLinkZones(fenmeTecCmds);

            // A null target means the transition stays on the current state. Only the sync checks
            // apply then, and none of the item-type checks below are reached.
            if (targetMediaState == null)
            {
                if (userEventName == "synchronize" || userEventName == "internalSynchronize")
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRemainOnCurrentStateTransition"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
                else if (cmdsIncludeSynchronize || cmdsIncludeLinkZones)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoRemainOnCurrentStateCommand"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
                return false;
            }

            MediaPlaylistItem mediaPlaylistItem = targetMediaState.MediaPlaylistItem;
            if (cmdsIncludeSynchronize)
            {
                if (mediaPlaylistItem is ImagePlaylistItem ||
                    mediaPlaylistItem is VideoPlaylistItem ||
                    mediaPlaylistItem is PlayFilePlaylistItem ||
                    mediaPlaylistItem is MediaListPlaylistItem)
                {
                    // no problem
                }
                else
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IllegalSyncCommands"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }

            if (cmdsIncludeLinkZones)
            {
                if (mediaPlaylistItem is ImagePlaylistItem || mediaPlaylistItem is VideoPlaylistItem)
                {
                    // no problem
                }
                else
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IllegalLinkZoneCommands"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true after an error message when a sync-type event may not go to
        /// targetMediaState. A null target passes, and so does a serial event with
        /// bypassCheckIfSerial set. Event names other than synchronize and internalSynchronize
        /// return false before any item-type check.
        /// </summary>
        private bool IllegalTransition(MediaState sourceMediaState, string userEventName, MediaState targetMediaState, Transition editTransition, bool bypassCheckIfSerial, SimpleUserEvent transitionUserEvent)
        {
            if (targetMediaState == null)
            {
                return false;
            }

            // when deleting a zone, default transitions are used
            if (bypassCheckIfSerial && userEventName == "serial")
            {
                return false;
            }

            MediaPlaylistItem mediaPlaylistItem = targetMediaState.MediaPlaylistItem;
            if (userEventName == "synchronize" || userEventName == "internalSynchronize")
            {
                if (mediaPlaylistItem is ImagePlaylistItem ||
                    mediaPlaylistItem is VideoPlaylistItem ||
                    mediaPlaylistItem is PlayFilePlaylistItem ||
                    mediaPlaylistItem is MediaListPlaylistItem)
                {
                    // no problem
                }
                else
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IllegalSyncTransition"),
                        BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }
            else
            {
                return false;
            }

            // Play-file targets are in the allowed list above, but internalSynchronize may not go
            // to them. Synchronize into one needs enhanced synchronization on the current sign.
            if (mediaPlaylistItem is PlayFilePlaylistItem)
            {
                if (userEventName == "internalSynchronize")
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PlayFileIllegalTransition2"),
                        BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
                else if (!Sign.CurrentSign.EnableEnhancedSynchronization)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SyncToPlayFileRequiresEnhanced"),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the command check before the transition check and stops at the first refusal, so
        /// the user sees at most one error message. Returns true only when both pass.
        /// </summary>
        private bool IsTransitionLegal(MediaState sourceMediaState, string userEventName, MediaState targetMediaState, Transition editTransition, List<FenmeTecCmd> fenmeTecCmds, bool bypassCheckIfSerial, SimpleUserEvent transitionUserEvent)
        {
            if (this.IllegalSyncCommands(userEventName, targetMediaState, fenmeTecCmds))
            {
                return false;
            }

            if (this.IllegalTransition(sourceMediaState, userEventName, targetMediaState, editTransition, bypassCheckIfSerial,
                transitionUserEvent))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks whether a user-defined event may be used on mediaState with this target. A
        /// play-file target is refused outright. Otherwise each contained user event must pass
        /// IsEventLegal, and any sync-type event among them needs an image, video or media-list
        /// target. The first failure returns false.
        /// </summary>
        private bool IsUserDefinedEventLegal(MediaState mediaState, MediaState targetMediaState, UserDefinedEvent userDefinedEvent)
        {
            // check to see if  this is a transition to Play_file - we can't lay over a UDE with multiple user events
            if (targetMediaState != null)
            {
                if (targetMediaState.MediaPlaylistItem != null)
                {
                    if (targetMediaState.MediaPlaylistItem is PlayFilePlaylistItem)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UserDefinedToPlayFileIllegal"),
                            BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            // Events are checked in list order, so the first failing event decides which message,
            // if any, the user sees.
            foreach (UserEvent userEvent in userDefinedEvent.UserEvents)
            {
                if (!IsEventLegal(mediaState, userEvent.UserEventName))
                {
                    return false;
                }

                // this is being done here to avoid an additional message to the user with a seperate dialog. not the prettiest but seems effective.
                if (targetMediaState != null)
                {
                    if (userEvent.UserEventName == "synchronize" || userEvent.UserEventName == "internalSynchronize")
                    {
                        MediaPlaylistItem mpli = targetMediaState.MediaPlaylistItem;

                        // A sync event with an allowed target is legal; the events after it are
                        // checked too. This list leaves out PlayFilePlaylistItem, but such targets
                        // have already been rejected above.
                        if (mpli is ImagePlaylistItem ||
                            mpli is VideoPlaylistItem ||
                            mpli is MediaListPlaylistItem)
                        {
                            continue;
                        }
                        else
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IllegalSyncTransition"),
                                BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
