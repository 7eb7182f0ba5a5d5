/*
 * Handles editing of transitions between media states in an interactive playlist, redraws the
 * playlist canvas, and keeps the event toolbar in step with user preferences and the current
 * model's features. UpdateTransition builds a replacement transition from edited settings and does
 * nothing if it equals the old one. Otherwise it rejects the edit if the event duplicates another
 * or a command is not legal; if it passes, it deletes the old transition and puts the new one back
 * at the same list positions, then draws and selects it. EditTransition picks a per-type editor
 * from the event's runtime type name. Checkbox handlers change a button's visibility, save every
 * visibility flag to UserPreferences, then call SetAllTBVisibility to reapply them, which hides
 * buttons for features the model lacks. SetToolbarButtonsEnabled enables or disables buttons and
 * swaps their icons by model feature.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        #region Private member methods
        /// <summary>
        /// Applies an edited transition in place of an existing one. All checks that can abandon
        /// the edit run before ExecuteDeleteTransition, so a rejected edit leaves the graph as it
        /// was. An early return also skips the final RefreshGraphics. transition must be non-null
        /// once the edit differs from it, because its TargetMediaState is read below.
        /// </summary>
        private void UpdateTransition(MediaState mediaState, MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentStateActions, Transition transition, BSEvent bsEvent, List<FenmeTecCmd> fenmeTecCmds, List<ConditionalTarget> conditionalTargets, string displayMode, string labelLocation, bool assignInputToVariable, string variableToAssign, bool assignWildcardToVariable, string variableToAssignFromWildcard)
        {
            // A transition with no target, or one that returns to the previous state, is always
            // given the "displayLabel" mode, whatever the caller passed in displayMode.
            if (targetMediaState == null || targetMediaStateIsPreviousState)
            {
                displayMode = "displayLabel";
            }

            // is new transition different than old transition
            Transition newTransition = new Transition(mediaState, bsEvent, targetMediaState, fenmeTecCmds, displayMode, labelLocation);
            // These settings are not constructor arguments, so they are set here, before the
            // IsEqual comparison. The new object is then complete if it is kept and inserted
            // below.
            newTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
            newTransition.RemainOnCurrentStateActions = remainOnCurrentStateActions;
            newTransition.ConditionalTargets = conditionalTargets;
            newTransition.AssignInputToVariable = assignInputToVariable;
            newTransition.VariableToAssign = variableToAssign;
            newTransition.AssignWildcardToVariable = assignWildcardToVariable;
            newTransition.VariableToAssignFromWildcard = variableToAssignFromWildcard;
            // If the rebuilt transition equals the old one, nothing is deleted or reinserted, and
            // only RefreshGraphics runs.
            if (!newTransition.IsEqual(transition))
            {
                // check for duplicates
                if (bsEvent is UserEvent)
                {
                    UserEvent userEvent = bsEvent as UserEvent;
                    // simpleUserEvent stays null unless the event's runtime type is
                    // SimpleUserEvent. The keyboard, remote, usb, synchronize, zoneMessage and
                    // internalSynchronize branch below reads its parameter from this variable.
                    SimpleUserEvent simpleUserEvent = null;
                    if (userEvent is SimpleUserEvent)
                    {
                        simpleUserEvent = userEvent as SimpleUserEvent;
                    }

                    // The duplicate check chooses its branch by the UserEventName string, not by
                    // type. Each call passes the event name and at most two parameters. An event
                    // whose name matches none of these branches skips the duplicate check
                    // entirely.
                    if (userEvent.UserEventName == "gpioUserEvent")
                    {
                        GPIOUserEvent gpioUserEvent = userEvent as GPIOUserEvent;
                        // GPIO events are compared by button number and button direction. On a
                        // duplicate, the edit is dropped before anything is deleted.
                        if (IsDuplicateEvent(mediaState, transition, "gpioUserEvent", gpioUserEvent.ButtonNumber, gpioUserEvent.ButtonDirection))
                        {
                            return;
                        }
                    }
                    else if (userEvent.UserEventName == "serial")
                    {
                        TwoParameterUserEvent twoParameterUserEvent = userEvent as TwoParameterUserEvent;
                        // Serial events compare both Parameter and Parameter2, so the same first
                        // parameter with a different second one does not count as a duplicate.
                        if (IsDuplicateEvent(mediaState, transition, twoParameterUserEvent.UserEventName, twoParameterUserEvent.Parameter, twoParameterUserEvent.Parameter2))
                        {
                            return;
                        }
                    }
                    else if (userEvent.UserEventName == "keyboard" || userEvent.UserEventName == "remote" || userEvent.UserEventName == "usb" || userEvent.UserEventName == "synchronize" || userEvent.UserEventName == "zoneMessage" || userEvent.UserEventName == "internalSynchronize")
                    {
                        // These event names compare only one parameter. null is passed for the
                        // second.
                        if (IsDuplicateEvent(mediaState, transition, userEvent.UserEventName, simpleUserEvent.Parameter, null))
                        {
                            return;
                        }
                    }
                    else if (userEvent.UserEventName == "udp")
                    {
                        UDPEvent udpEvent = userEvent as UDPEvent;
                        // UDP events compare only their Parameter.
                        if (IsDuplicateEvent(mediaState, transition, userEvent.UserEventName, udpEvent.Parameter, null))
                        {
                            return;
                        }
                    }
                    else if (userEvent.UserEventName == "bpUserEvent")
                    {
                        BPUserEvent bpUserEvent = userEvent as BPUserEvent;
                        // The BP index is cast to int and turned into a string, so it can be compared
                        // as the second parameter.
                        if (IsDuplicateEvent(mediaState, transition, bpUserEvent.UserEventName, bpUserEvent.ButtonNumber, ((int)bpUserEvent.BPIndex).ToString()))
                        {
                            return;
                        }
                    }
                }

                // is the command legal - some of them are device dependant
                if (!AreCmdsLegal(fenmeTecCmds))
                {
                    // Device-dependent commands are checked here, after the duplicate checks but
                    // still before the deletion. An illegal command leaves the old transition
                    // untouched.
                    return;
                }

                // execute the delete command
                int transitionsOutSourceIndex = -1;
                // Finds the old transition's position in the source state's TransitionsOut by
                // reference, before ExecuteDeleteTransition is called, so the replacement can go
                // back into the same slot. For example, if it is third in [A, B, old, C], the
                // index is 2. It stays -1 if the transition is not in the list.
                int index = 0;
                foreach (Transition transitionExisting in mediaState.TransitionsOut)
                {
                    if (transitionExisting == transition)
                    {
                        transitionsOutSourceIndex = index;
                        break;
                    }
                    index++;
                }

                int transitionsInTargetIndex = -1;
                index = 0;
                // The target-side index is searched only when the old and new targets are the same
                // non-null state. If the edit moved the transition to another state, the index
                // stays -1, and the new transition is appended to that state's TransitionsIn.
                if (transition.TargetMediaState != null && targetMediaState != null)
                {
                    if (transition.TargetMediaState == targetMediaState)
                    {
                        foreach (Transition transitionExisting in targetMediaState.TransitionsIn)
                        {
                            if (transitionExisting == transition)
                            {
                                transitionsInTargetIndex = index;
                                break;
                            }
                            index++;
                        }
                    }
                }

                // Runs after both indexes are recorded. The insertions below use those saved
                // positions.
                ExecuteDeleteTransition(transition);

                // With index 2 from the example above, InsertTransitionOut places the new
                // transition at position 2. When the old one was not found, it is appended
                // instead.
                if (transitionsOutSourceIndex >= 0)
                {
                    mediaState.InsertTransitionOut(newTransition, transitionsOutSourceIndex);
                }
                else
                {
                    mediaState.AddTransitionOut(newTransition);
                }

                // A transition with no target state, such as one set to return to the previous
                // state, goes into no TransitionsIn list.
                if (targetMediaState != null)
                {
                    if (transitionsInTargetIndex >= 0)
                    {
                        targetMediaState.InsertTransitionIn(newTransition, transitionsInTargetIndex);
                    }
                    else
                    {
                        targetMediaState.AddTransitionIn(newTransition);
                    }
                }

                // The new transition is drawn with true here, while Display draws with false. It
                // is then selected, so it is the current selection after the edit.
                DrawEvent(newTransition, true);
                SelectTransition(newTransition);
            }

            // Runs whether or not the transition changed, but not after any of the early returns
            // above.
            RefreshGraphics();
        }

        public void EditSelectedMediaState()
        {
            // At least one media state must be selected. When several are selected, only the first
            // is edited.
            var mediaStates = GetSelectedMediaStates();
            EditMediaState(mediaStates[0]);
        }

        /// <summary>
        /// Chooses an editor from the exact runtime type name of the event. A subclass with a
        /// different name, or any type not listed, matches no case and nothing happens.
        /// InteractiveMenuEnterEvent opens the media state editor instead of a transition editor.
        /// The three aux names are all cast to AuxConnectDisconnectUserEvent. The audio and video
        /// time-code events share one editor, with true meaning audio.
        /// </summary>
        private void EditTransition(Transition transition, MediaState mediaState, BSEvent bsEvent)
        {
            switch (bsEvent.GetType().Name)
            {
                case "SimpleUserEvent":
                case "TwoParameterUserEvent":
                case "UserDefinedEvent":
                    // The generic event types go to the EditTransition overload that takes the
                    // state, the event and the transition in that order.
                    EditTransition(mediaState, bsEvent, transition);
                    break;
                case "GPIOUserEvent":
                    EditGPIOUserEvent(mediaState, (GPIOUserEvent)bsEvent, transition);
                    break;
                case "BPUserEvent":
                    EditBPTransition(mediaState, (BPUserEvent)bsEvent, transition);
                    break;
                case "InteractiveMenuEnterEvent":
                    EditMediaState(mediaState);
                    break;
                case "TimeClockEvent":
                    EditTimeClockEvent(mediaState, (TimeClockEvent)bsEvent, transition);
                    break;
                case "GPSUserEvent":
                    EditGPSEvent(mediaState, (GPSUserEvent)bsEvent, transition);
                    break;
                case "PluginMessageEvent":
                    EditPluginMessageEvent(mediaState, (PluginMessageEvent)bsEvent, transition);
                    break;
                case "AudioTimeCodeUserEvent":
                    EditTimeCodeEventTransition(true, mediaState, (AudioTimeCodeUserEvent)bsEvent, transition);
                    break;
                case "VideoTimeCodeUserEvent":
                    EditTimeCodeEventTransition(false, mediaState, (VideoTimeCodeUserEvent)bsEvent, transition);
                    break;
                case "RectangularTouchUserEvent":
                    EditRectangularTouchEventTransition(mediaState, transition);
                    break;
                case "AuxConnectDisconnectUserEvent":
                case "AuxConnectUserEvent":
                case "AuxDisconnectUserEvent":
                    EditAuxConnectDisconnectEvent(mediaState, (AuxConnectDisconnectUserEvent)bsEvent, transition);
                    break;
                case "UDPEvent":
                    EditUDPTransition(mediaState, (UDPEvent)bsEvent, transition);
                    break;
            }
        }

        public void EditSelectedTransition(Transition selectedTransition)
        {
            // The source state and the event are both read from the transition itself, so the
            // caller only has to supply the transition.
            MediaState mediaState = selectedTransition.SourceMediaState;
            var bsEvent = selectedTransition.BSEvent;
            EditTransition(selectedTransition, mediaState, bsEvent);
        }

        /// <summary>
        /// Draws the playlist in three passes over AllDisplayedMediaStates. All state graphics are
        /// added first, then graphics for every outgoing transition, then each transition's event
        /// is drawn. Every transition's graphics therefore exist before any DrawEvent call, and
        /// RefreshGraphics comes last.
        /// </summary>
        public void Display()
        {
            foreach (var state in AllDisplayedMediaStates)
            {
                state.AddGraphicsToCanvas(_mainWindow.interactiveCanvas);

                // When a displayed state equals InitialMediaState, the flag is set on the
                // InitialMediaState object, not on the loop variable.
                if (state.IsEqual(InitialMediaState))
                {
                    InitialMediaState.InitialState = true;
                }
            }

            // Transitions are reached only through TransitionsOut, so each transition is created
            // once, from its source state.
            foreach (var state in AllDisplayedMediaStates)
            {
                foreach (var transition in state.TransitionsOut)
                {
                    transition.CreateGraphics(_mainWindow.interactiveCanvas);
                }
            }

            // Kept as a separate pass so all transition graphics are on the canvas before events
            // are drawn.
            foreach (var state in AllDisplayedMediaStates)
            {
                foreach (var transition in state.TransitionsOut)
                {
                    DrawEvent(transition, false);
                }
            }

            RefreshGraphics();
        }

        /// <summary>
        /// Reverses Display. For each displayed state, it removes the state's graphics and those of
        /// its outgoing transitions, the same transitions Display created graphics for.
        /// </summary>
        public void Erase()
        {
            foreach (var state in AllDisplayedMediaStates)
            {
                state.RemoveAllGraphics(_mainWindow.interactiveCanvas);
                foreach (var transition in state.TransitionsOut)
                {
                    transition.RemoveGraphics(_mainWindow.interactiveCanvas);
                }
            }
        }

        public void CBTBSelection_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox's Tag must hold the RadioButton it controls, or the cast throws.
            CheckBox cb = (CheckBox)sender;
            ToolbarButtonVisibilityChanged((RadioButton)cb.Tag, Visibility.Visible);
        }

        public void CBTBSelection_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same Tag rule as the Checked handler. Unchecking collapses the tagged button.
            CheckBox cb = (CheckBox)sender;
            ToolbarButtonVisibilityChanged((RadioButton)cb.Tag, Visibility.Collapsed);
        }

        /// <summary>
        /// After changing one button, this saves the visibility of every toolbar button, not just
        /// the changed one. Then SetAllTBVisibility reapplies them all.
        /// </summary>
        private void ToolbarButtonVisibilityChanged(RadioButton rb, Visibility visibility)
        {
            rb.Visibility = visibility;

            // Groups tied to a model feature are saved only when the feature is supported.
            // SetAllTBVisibility collapses their buttons otherwise, so saving then would overwrite
            // the stored preference with false.
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
            {
                UserPreferences.TBBBP900AVisible = (_mainWindow.rbBP900AEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP900BVisible = (_mainWindow.rbBP900BEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP900CVisible = (_mainWindow.rbBP900CEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP900DVisible = (_mainWindow.rbBP900DEvent.Visibility == Visibility.Visible);

                UserPreferences.TBBBP200AVisible = (_mainWindow.rbBP200AEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP200BVisible = (_mainWindow.rbBP200BEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP200CVisible = (_mainWindow.rbBP200CEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBBP200DVisible = (_mainWindow.rbBP200DEvent.Visibility == Visibility.Visible);
            }

            // The aux buttons are saved when either audio-detect feature is supported, the same
            // condition under which SetAllTBVisibility shows them.
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioDetect) || FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.ExternalAudioDetect))
            {
                UserPreferences.TBBAuxConnectVisible = (_mainWindow.rbAuxConnectEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBAuxDisconnectVisible = (_mainWindow.rbAuxDisconnectEvent.Visibility == Visibility.Visible);
            }

            // The quiet and loud buttons are saved only when TripleUSBSupported is true, the flag
            // SetAllTBVisibility uses to gate them.
            if (NorvivexMgr.TripleUSBSupported)
            {
                UserPreferences.TBBQuietVisible = (_mainWindow.rbQuietEvent.Visibility == Visibility.Visible);
                UserPreferences.TBBLoudVisible = (_mainWindow.rbLoudEvent.Visibility == Visibility.Visible);
            }

            // The buttons from here down are saved on every call, whatever the model supports.
            UserPreferences.TBBUserDefinedEventsVisible = (_mainWindow.rbUserEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBTimeoutVisible = (_mainWindow.rbTimeoutEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBMediaEndVisible = (_mainWindow.rbMediaEndEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBMediaListEndVisible = (_mainWindow.rbMediaListEndEvent.Visibility == Visibility.Visible);

            UserPreferences.TBBButton0Visible = (_mainWindow.rbButton0Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton1Visible = (_mainWindow.rbButton1Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton2Visible = (_mainWindow.rbButton2Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton3Visible = (_mainWindow.rbButton3Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton4Visible = (_mainWindow.rbButton4Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton5Visible = (_mainWindow.rbButton5Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton6Visible = (_mainWindow.rbButton6Event.Visibility == Visibility.Visible);
            UserPreferences.TBBButton7Visible = (_mainWindow.rbButton7Event.Visibility == Visibility.Visible);

            UserPreferences.TBBTouchVisible = (_mainWindow.rbTouch.Visibility == Visibility.Visible);
            UserPreferences.TBBSyncVisible = (_mainWindow.rbSynchronizeEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBZoneMessageVisible = (_mainWindow.rbZoneMessageEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBInternalSyncVisible = (_mainWindow.rbInternalSynchronizeEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBUDPVisible = (_mainWindow.rbUDPInputEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBSerialVisible = (_mainWindow.rbSerialInputEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBKeyboardVisible = (_mainWindow.rbKeyboardInputEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBRemoteVisible = (_mainWindow.rbRemoteInputEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBUSBVisible = (_mainWindow.rbUSBInputEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBAudioTimeCodeVisible = (_mainWindow.rbAudioTimeCodeEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBVideoTimeCodeVisible = (_mainWindow.rbVideoTimeCodeEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBTimeClockVisible = (_mainWindow.rbTimeClockEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBGPSVisible = (_mainWindow.rbGPSEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBPluginMessageVisible = (_mainWindow.rbPluginMessageEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBSuccessVisible = (_mainWindow.rbSuccessEvent.Visibility == Visibility.Visible);
            UserPreferences.TBBFailVisible = (_mainWindow.rbFailEvent.Visibility == Visibility.Visible);

            // Reapplying from the preferences just written brings checkboxes, buttons and the
            // user-defined-events toolbar back into step.
            SetAllTBVisibility();
        }

        /// <summary>
        /// Sets each toolbar checkbox and button from UserPreferences. Feature-gated groups are
        /// forced hidden when the model or build lacks the feature, and their stored preferences
        /// are left unchanged. ToolbarButtonVisibilityChanged calls this after saving, and the
        /// method can also be called on its own to apply stored preferences.
        /// </summary>
        public void SetAllTBVisibility()
        {
            // Without BP900 support, all eight BP900 and BP200 buttons are hidden and their
            // checkboxes cleared.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
            {
                SetTBItemVisibility(_mainWindow.cbBP900A, _mainWindow.rbBP900AEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP900B, _mainWindow.rbBP900BEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP900C, _mainWindow.rbBP900CEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP900D, _mainWindow.rbBP900DEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP200A, _mainWindow.rbBP200AEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP200B, _mainWindow.rbBP200BEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP200C, _mainWindow.rbBP200CEvent, false);
                SetTBItemVisibility(_mainWindow.cbBP200D, _mainWindow.rbBP200DEvent, false);
            }
            else
            {
                SetTBItemVisibility(_mainWindow.cbBP900A, _mainWindow.rbBP900AEvent, UserPreferences.TBBBP900AVisible);
                SetTBItemVisibility(_mainWindow.cbBP900B, _mainWindow.rbBP900BEvent, UserPreferences.TBBBP900BVisible);
                SetTBItemVisibility(_mainWindow.cbBP900C, _mainWindow.rbBP900CEvent, UserPreferences.TBBBP900CVisible);
                SetTBItemVisibility(_mainWindow.cbBP900D, _mainWindow.rbBP900DEvent, UserPreferences.TBBBP900DVisible);
                SetTBItemVisibility(_mainWindow.cbBP200A, _mainWindow.rbBP200AEvent, UserPreferences.TBBBP200AVisible);
                SetTBItemVisibility(_mainWindow.cbBP200B, _mainWindow.rbBP200BEvent, UserPreferences.TBBBP200BVisible);
                SetTBItemVisibility(_mainWindow.cbBP200C, _mainWindow.rbBP200CEvent, UserPreferences.TBBBP200CVisible);
                SetTBItemVisibility(_mainWindow.cbBP200D, _mainWindow.rbBP200DEvent, UserPreferences.TBBBP200DVisible);
            }

            // The aux buttons are forced hidden only when neither AudioDetect nor
            // ExternalAudioDetect is supported.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioDetect) && !FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.ExternalAudioDetect))
            {
                SetTBItemVisibility(_mainWindow.cbAuxConnect, _mainWindow.rbAuxConnectEvent, false);
                SetTBItemVisibility(_mainWindow.cbAuxDisconnect, _mainWindow.rbAuxDisconnectEvent, false);
            }
            else
            {
                SetTBItemVisibility(_mainWindow.cbAuxConnect, _mainWindow.rbAuxConnectEvent, UserPreferences.TBBAuxConnectVisible);
                SetTBItemVisibility(_mainWindow.cbAuxDisconnect, _mainWindow.rbAuxDisconnectEvent, UserPreferences.TBBAuxDisconnectVisible);
            }

            // Success and Fail follow IsNorvivexBuild here. ToolbarButtonVisibilityChanged saves
            // them unconditionally.
            if (NorvivexMgr.IsNorvivexBuild)
            {
                SetTBItemVisibility(_mainWindow.cbSuccess, _mainWindow.rbSuccessEvent, UserPreferences.TBBSuccessVisible);
                SetTBItemVisibility(_mainWindow.cbFail, _mainWindow.rbFailEvent, UserPreferences.TBBFailVisible);
            }
            else
            {
                SetTBItemVisibility(_mainWindow.cbSuccess, _mainWindow.rbSuccessEvent, false);
                SetTBItemVisibility(_mainWindow.cbFail, _mainWindow.rbFailEvent, false);
            }

            // The quiet and loud buttons follow TripleUSBSupported, the same flag used when they
            // are saved.
            if (!NorvivexMgr.TripleUSBSupported)
            {
                SetTBItemVisibility(_mainWindow.cbQuiet, _mainWindow.rbQuietEvent, false);
                SetTBItemVisibility(_mainWindow.cbLoud, _mainWindow.rbLoudEvent, false);
            }
            else
            {
                SetTBItemVisibility(_mainWindow.cbQuiet, _mainWindow.rbQuietEvent, UserPreferences.TBBQuietVisible);
                SetTBItemVisibility(_mainWindow.cbLoud, _mainWindow.rbLoudEvent, UserPreferences.TBBLoudVisible);
            }

            // The buttons from here down follow their stored preference with no feature check. For
            // rbUserEvent, SetTBItemVisibility also shows or hides the user-defined-events
            // toolbar.
            SetTBItemVisibility(_mainWindow.cbUserDefinedEvents, _mainWindow.rbUserEvent, UserPreferences.TBBUserDefinedEventsVisible);
            SetTBItemVisibility(_mainWindow.cbTimeout, _mainWindow.rbTimeoutEvent, UserPreferences.TBBTimeoutVisible);
            SetTBItemVisibility(_mainWindow.cbMediaEnd, _mainWindow.rbMediaEndEvent, UserPreferences.TBBMediaEndVisible);
            SetTBItemVisibility(_mainWindow.cbMediaListEnd, _mainWindow.rbMediaListEndEvent, UserPreferences.TBBMediaListEndVisible);

            SetTBItemVisibility(_mainWindow.cbButton0, _mainWindow.rbButton0Event, UserPreferences.TBBButton0Visible);
            SetTBItemVisibility(_mainWindow.cbButton1, _mainWindow.rbButton1Event, UserPreferences.TBBButton1Visible);
            SetTBItemVisibility(_mainWindow.cbButton2, _mainWindow.rbButton2Event, UserPreferences.TBBButton2Visible);
            SetTBItemVisibility(_mainWindow.cbButton3, _mainWindow.rbButton3Event, UserPreferences.TBBButton3Visible);
            SetTBItemVisibility(_mainWindow.cbButton4, _mainWindow.rbButton4Event, UserPreferences.TBBButton4Visible);
            SetTBItemVisibility(_mainWindow.cbButton5, _mainWindow.rbButton5Event, UserPreferences.TBBButton5Visible);
            SetTBItemVisibility(_mainWindow.cbButton6, _mainWindow.rbButton6Event, UserPreferences.TBBButton6Visible);
            SetTBItemVisibility(_mainWindow.cbButton7, _mainWindow.rbButton7Event, UserPreferences.TBBButton7Visible);

            SetTBItemVisibility(_mainWindow.cbTouch, _mainWindow.rbTouch, UserPreferences.TBBTouchVisible);
            SetTBItemVisibility(_mainWindow.cbSynchronize, _mainWindow.rbSynchronizeEvent, UserPreferences.TBBSyncVisible);
            SetTBItemVisibility(_mainWindow.cbZoneMessage, _mainWindow.rbZoneMessageEvent, UserPreferences.TBBZoneMessageVisible);
            SetTBItemVisibility(_mainWindow.cbInternalSynchronize, _mainWindow.rbInternalSynchronizeEvent, UserPreferences.TBBInternalSyncVisible);
            SetTBItemVisibility(_mainWindow.cbUDP, _mainWindow.rbUDPInputEvent, UserPreferences.TBBUDPVisible);
            SetTBItemVisibility(_mainWindow.cbSerial, _mainWindow.rbSerialInputEvent, UserPreferences.TBBSerialVisible);
            SetTBItemVisibility(_mainWindow.cbKeyboard, _mainWindow.rbKeyboardInputEvent, UserPreferences.TBBKeyboardVisible);
            SetTBItemVisibility(_mainWindow.cbRemote, _mainWindow.rbRemoteInputEvent, UserPreferences.TBBRemoteVisible);
            SetTBItemVisibility(_mainWindow.cbUSB, _mainWindow.rbUSBInputEvent, UserPreferences.TBBUSBVisible);
            SetTBItemVisibility(_mainWindow.cbAudioTimeCode, _mainWindow.rbAudioTimeCodeEvent, UserPreferences.TBBAudioTimeCodeVisible);
            SetTBItemVisibility(_mainWindow.cbVideoTimeCode, _mainWindow.rbVideoTimeCodeEvent, UserPreferences.TBBVideoTimeCodeVisible);
            SetTBItemVisibility(_mainWindow.cbGPSEvent, _mainWindow.rbGPSEvent, UserPreferences.TBBGPSVisible);
            SetTBItemVisibility(_mainWindow.cbPluginMessage, _mainWindow.rbPluginMessageEvent, UserPreferences.TBBPluginMessageVisible);
        }

        /// <summary>
        /// Keeps a checkbox and its toolbar button consistent: checked means Visible, unchecked
        /// means Collapsed. Example: isChecked false clears the checkbox and collapses the button.
        /// </summary>
        private void SetTBItemVisibility(CheckBox cb, RadioButton rb, bool isChecked)
        {
            cb.IsChecked = isChecked;

            var visibility = isChecked ? Visibility.Visible : Visibility.Collapsed;
            rb.Visibility = visibility;

            // The user-event button is the only one with a secondary toolbar. That toolbar's
            // visibility follows the button.
            if (rb == _mainWindow.rbUserEvent)
            {
                _mainWindow.tbUserDefinedEventsToolbar.Visibility = visibility;
            }
        }

        /// <summary>
        /// rb.Content must be an Image, and the resource key must name an Image resource. Only the
        /// Source of the existing Image is replaced, so the button keeps its own Image element.
        /// </summary>
        private void EnableToolbarButton(RadioButton rb, string enabledIconResourceName)
        {
            // Casting throws if the button's content is anything other than an Image.
            var rbImage = (Image)rb.Content;

            // TryFindResource returns null for a key it cannot find, so the key must exist for the
            // Source read on the next line.
            var enabledImage = (Image)Application.Current.TryFindResource(enabledIconResourceName);
            rbImage.Source = enabledImage.Source;

            rb.IsEnabled = true;
        }

        /// <summary>
        /// Same Image requirements as EnableToolbarButton. The icon is swapped before the button is
        /// disabled.
        /// </summary>
        private void DisableToolbarButton(RadioButton rb, string disabledIconResourceName)
        {
            var rbImage = (Image)rb.Content;

            var disabledImage = (Image)Application.Current.TryFindResource(disabledIconResourceName);
            rbImage.Source = disabledImage.Source;

            // a disabled event can't stay the one chosen: Timeout, chosen at start, takes its place
            if (rb.IsChecked == true) _mainWindow.rbTimeoutEvent.IsChecked = true;
            // Disabling comes after the checked state is moved away, so the checked button is
            // never left disabled.
            rb.IsEnabled = false;
        }

        /// <summary>
        /// Changes only the button's visibility. Its checkbox and UserPreferences are left as they
        /// are.
        /// </summary>
        private void ShowToolbarButton(RadioButton rb)
        {
            rb.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Like ShowToolbarButton, this leaves the checkbox and saved preference unchanged.
        /// </summary>
        private void HideToolbarButton(RadioButton rb)
        {
            rb.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Enables or disables event buttons from the current model's features and swaps in the
        /// matching icons. Nothing happens when no model is set. Disabling a checked button moves
        /// the choice to Timeout.
        /// </summary>
        public void SetToolbarButtonsEnabled()
        {
            if (FenmeTecModelMgr.CurrentFenmeTecModel == null)
            {
                return;
            }

            // Without GPIO, all eight button events are disabled. The icon names end in the button
            // index, 0 to 7. With GPIO, UpdateGPIOToolbarButtons decides per pin instead.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO))
            {
                DisableToolbarButton(_mainWindow.rbButton0Event, "iconButtonDisabled0");
                DisableToolbarButton(_mainWindow.rbButton1Event, "iconButtonDisabled1");
                DisableToolbarButton(_mainWindow.rbButton2Event, "iconButtonDisabled2");
                DisableToolbarButton(_mainWindow.rbButton3Event, "iconButtonDisabled3");
                DisableToolbarButton(_mainWindow.rbButton4Event, "iconButtonDisabled4");
                DisableToolbarButton(_mainWindow.rbButton5Event, "iconButtonDisabled5");
                DisableToolbarButton(_mainWindow.rbButton6Event, "iconButtonDisabled6");
                DisableToolbarButton(_mainWindow.rbButton7Event, "iconButtonDisabled7");
            }
            else
            {
                UpdateGPIOToolbarButtons();
            }

            // Touch, keyboard and USB input all depend on the USB feature.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
            {
                DisableToolbarButton(_mainWindow.rbTouch, "iconTouchDisabled");
                DisableToolbarButton(_mainWindow.rbKeyboardInputEvent, "iconKeyboardDisabled");
                DisableToolbarButton(_mainWindow.rbUSBInputEvent, "iconUsbDisabled");
            }
            else
            {
                EnableToolbarButton(_mainWindow.rbTouch, "iconTouchEnabled");
                EnableToolbarButton(_mainWindow.rbKeyboardInputEvent, "iconKeyboardEnabled");
                EnableToolbarButton(_mainWindow.rbUSBInputEvent, "iconUsbEnabled");
            }

            // The remote button stays enabled if either USB or DedicatedIR is supported. It is
            // disabled only when both are missing.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB) && !FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.DedicatedIR))
            {
                DisableToolbarButton(_mainWindow.rbRemoteInputEvent, "iconRemoteDisabled");
            }
            else
            {
                EnableToolbarButton(_mainWindow.rbRemoteInputEvent, "iconRemoteEnabled");
            }

            // UDP input and synchronize both depend on Networking.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Networking))
            {
                DisableToolbarButton(_mainWindow.rbUDPInputEvent, "iconEthernetDisabled");
                DisableToolbarButton(_mainWindow.rbSynchronizeEvent, "iconSynchronizeDisabled");
            }
            else
            {
                EnableToolbarButton(_mainWindow.rbUDPInputEvent, "iconEthernetEnabled");
                EnableToolbarButton(_mainWindow.rbSynchronizeEvent, "iconSynchronizeEnabled");
            }

            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Serial))
            {
                DisableToolbarButton(_mainWindow.rbSerialInputEvent, "iconSerialDisabled");
            }
            else
            {
                EnableToolbarButton(_mainWindow.rbSerialInputEvent, "iconSerialEnabled");
            }

            // The user-event button is enabled only when the current sign has at least one
            // user-defined event. This check uses Sign.CurrentSign, while UpdateGPIOToolbarButtons
            // reads _mainWindow.Sign.
            if (Sign.CurrentSign.UserDefinedEvents.Count > 0)
            {
                EnableToolbarButton(_mainWindow.rbUserEvent, "iconUserEventEnabled");
            }
            else
            {
                DisableToolbarButton(_mainWindow.rbUserEvent, "iconUserEventDisabled");
            }
        }

        /// <summary>
        /// Enables or disables each GPIO button from the sign's pin configuration and sets its
        /// tooltip. Unlike SetToolbarButtonsEnabled, there is no null check on the current model,
        /// so one must be set. Nothing changes when GPIO is unsupported or the window has no sign.
        /// </summary>
        public void UpdateGPIOToolbarButtons()
        {
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO))
            {
                // The array position matches the pin number, so configuration entry i controls
                // button i. The configuration must have at most eight entries.
                var buttonToolbarButtons = new RadioButton[]
                {
                    _mainWindow.rbButton0Event,
                    _mainWindow.rbButton1Event,
                    _mainWindow.rbButton2Event,
                    _mainWindow.rbButton3Event,
                    _mainWindow.rbButton4Event,
                    _mainWindow.rbButton5Event,
                    _mainWindow.rbButton6Event,
                    _mainWindow.rbButton7Event
                };

                if (_mainWindow.Sign != null)
                {
                    var gpioConfiguration = _mainWindow.Sign.GPIOConfiguration;
                    // Buttons beyond the configuration's length are left as they were.
                    for (var i = 0; i < gpioConfiguration.Length; i++)
                    {
                        // Only the exact string "output" disables a pin. Any other value enables
                        // it.
                        if (gpioConfiguration[i] == "output")
                        {
                            // The icon name is built by appending the index. For i = 1, that is
                            // "iconButtonDisabled1", and the tooltip format string receives 1.
                            DisableToolbarButton(buttonToolbarButtons[i], "iconButtonDisabled" + i);
                            var strMessageFormatString = BrightAuthorUtils.GetLocalizedString("GPIOConfiguredAsOutput");
                            buttonToolbarButtons[i].ToolTip = string.Format(strMessageFormatString, i);
                        }
                        else
                        {
                            // For i = 3, the icon is "iconButtonEnabled3", and the tooltip is the
                            // localized "Button" text followed by " 3".
                            EnableToolbarButton(buttonToolbarButtons[i], "iconButtonEnabled" + i);
                            var str = BrightAuthorUtils.GetLocalizedString("Button");
                            buttonToolbarButtons[i].ToolTip = (str + " " + i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the selection and erases the current canvas graphics before the reset, then
        /// redraws. Display runs after DisplayPlaylist_ResetToTop, so it draws from whatever
        /// AllDisplayedMediaStates holds after the reset.
        /// </summary>
        public void DisplayPlaylist_ShowTopOfPlaylist()
        {
            DeselectAll();
            Erase();
            DisplayPlaylist_ResetToTop();
            Display();
        }
        #endregion
    }
}
