/*
 * Supports editing transitions between media states on the interactive playlist canvas. Given a
 * point, it finds the displayed media state there and decides whether new media may replace that
 * state's media. Before a swap, it warns the user about transitions the new media type cannot
 * keep, then deletes them after taking an undo snapshot. It also turns a selected event identifier
 * into a user event name and default parameters, checks whether that event is allowed on the
 * chosen states, and dispatches to the matching Add…Transition method. A timer handler builds one
 * transition from an interactive menu state to each media-state target of its menu items.
 */
namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        /// <summary>
        /// Scans AllDisplayedMediaStates in order and returns the first state whose Rect contains
        /// the point, so where rectangles overlap the earlier state in that sequence wins; returns
        /// null when no rectangle contains the point.
        /// </summary>
        MediaState GetOverlappedMediaState(System.Windows.Point position)
        {
            foreach (MediaState mediaState in this.AllDisplayedMediaStates)
            {
                if (mediaState.Rect.Contains(position))
                {
                    return mediaState;
                }
            }
            return null;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the test reads Video || Image || (Template
        /// &amp;&amp; new item is not Template). For example, an existing template with a new
        /// template gives false, and an existing video with a new template gives true. A null
        /// existing state, or any other playlist item type, gives false.
        /// </summary>
        bool MediaStateIsSwappable(MediaState existingMediaState, MediaPlaylistItem newMediaPlaylistItem)
        {
            if (existingMediaState != null)
            {
                if (existingMediaState.MediaPlaylistItem is VideoPlaylistItem || existingMediaState.MediaPlaylistItem is ImagePlaylistItem
                    || existingMediaState.MediaPlaylistItem is TemplatePlaylistItem && !(newMediaPlaylistItem is TemplatePlaylistItem))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both out lists are always created, so callers get empty lists rather than null when
        /// nothing conflicts. The return value is true exactly when at least one conflicting
        /// transition was found.
        /// </summary>
        bool MediaSwapCausesErrors(MediaState mediaState, MediaPlaylistItem newMediaPlaylistItem, out System.Collections.Generic.List<string> incompatibleEvents, out System.Collections.Generic.List<Transition> transitionsToDelete)
        {
            incompatibleEvents = new System.Collections.Generic.List<string>();
            transitionsToDelete = new System.Collections.Generic.List<Transition>();

            // Only replacing video with non-video media can conflict; video-to-video swaps and
            // swaps of non-video states leave both lists empty.
            if (mediaState.MediaPlaylistItem is VideoPlaylistItem && !(newMediaPlaylistItem is VideoPlaylistItem))
            {
                foreach (Transition transitionOut in mediaState.TransitionsOut)
                {
                    // The else-if lists each transition at most once. A label is added per
                    // transition, so two media-end transitions put "Media End" into the list
                    // twice.
                    if (transitionOut.IsEventType("mediaEnd"))
                    {
                        incompatibleEvents.Add("Media End");
                        transitionsToDelete.Add(transitionOut);
                    }
                    else if (transitionOut.BSEvent is VideoTimeCodeUserEvent)
                    {
                        incompatibleEvents.Add("Video Time Code");
                        transitionsToDelete.Add(transitionOut);
                    }
                }
            }
            return incompatibleEvents.Count > 0;
        }

        /// <summary>
        /// Returns false only when the user dismisses the warning without choosing OK. Otherwise it
        /// snapshots for undo, deletes every conflicting transition and returns true, including
        /// when nothing conflicted.
        /// </summary>
        bool InformUserMediaSwapErrors(MediaState existingMediaState, MediaPlaylistItem mediaPlaylistItem)
        {
            System.Collections.Generic.List<string> incompatibleEvents;
            // This initial list is discarded, because the out parameter of MediaSwapCausesErrors
            // always replaces it.
            System.Collections.Generic.List<Transition> transitionsToDelete = new System.Collections.Generic.List<Transition>();
            
            if (this.MediaSwapCausesErrors(existingMediaState, mediaPlaylistItem, out incompatibleEvents, out transitionsToDelete))
            {
                // Builds a comma-separated sentence; with ["Media End", "Video Time Code"] the
                // message ends "…type: Media End, Video Time Code.".
                string errorMsg = "The following events will be removed as they are incompatible with the new media type: ";
                foreach (string eventIncompatible in incompatibleEvents)
                {
                    errorMsg = errorMsg + eventIncompatible + ", ";
                }
                // Removes the trailing ", " left by the loop; at least one entry exists here, so
                // the string is long enough.
                errorMsg = errorMsg.Remove(errorMsg.Length - 2);
                errorMsg += ".";
            
                // OK is the default button; Cancel or closing the box returns before any snapshot
                // or deletion, leaving the playlist unchanged.
                if (System.Windows.MessageBox.Show(errorMsg, "BrightAuthor", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Warning, System.Windows.MessageBoxResult.OK) != System.Windows.MessageBoxResult.OK)
                {
                    // User cancelled operation.
                    return false;
                }
            }
        
            // The snapshot is taken before the deletions, so the saved undo state still contains
            // the transitions about to be removed.
            UndoMgr.SnapshotForUndo();

            foreach (Transition transition in transitionsToDelete)
            {
                this.ExecuteDeleteTransition(transition);
            }
            return true;
        }

        /// <summary>
        /// The timer is stopped first, so each start produces exactly one tick. Expects Tag to hold
        /// a MediaState whose MediaPlaylistItem is an InteractiveMenuPlaylistItem, because both
        /// casts are dereferenced directly.
        /// </summary>
        void InteractiveMenuTimer_Tick(object sender, System.EventArgs e)
        {
            _interactiveMenuTimer.Stop();

            MediaState sourceMediaState = _interactiveMenuTimer.Tag as MediaState;

            foreach(InteractiveMenuItem imi in (sourceMediaState.MediaPlaylistItem as InteractiveMenuPlaylistItem).InteractiveMenuItems)
            {
                // Only menu items whose target type is "mediaState" get a transition. Each gets
                // its own InteractiveMenuEnterEvent, is linked out of the menu state and into the
                // target, and is drawn. A single RefreshGraphics follows the loop.
                if (imi.TargetType == "mediaState")
                {
                    InteractiveMenuEnterEvent bse = new InteractiveMenuEnterEvent();

                    string displayMode = "";
                    string labelLocation = "";
                    // Arguments are passed as (menu target, menu state). Inside
                    // GetTransitionDisplayValues, the tested segment therefore runs from the menu
                    // state's bottom centre to the target's top centre.
                    this.GetTransitionDisplayValues(imi.TargetMediaState, sourceMediaState, out displayMode, out labelLocation);
                    
                    Transition t = new Transition(sourceMediaState, bse, imi.TargetMediaState, null, displayMode, labelLocation);  
                    t.TargetMediaStateIsPreviousState = false;
                    sourceMediaState.AddTransitionOut(t);
                    imi.TargetMediaState.AddTransitionIn(t);

                    this.DrawEvent(t, true);
                }
            }

            this.RefreshGraphics();
        }

        /// <summary>
        /// Starts from a connecting line and the user's preferred label location. Mode "label"
        /// always switches to a label. Mode "auto" switches only when the straight segment from the
        /// target's bottom centre to the source's top centre overlaps a displayed state. Any other
        /// mode keeps the line.
        /// </summary>
        void GetTransitionDisplayValues(MediaState sourceMediaState, MediaState targetMediaState, out string displayMode, out string labelLocation)
        {
            displayMode = "displayConnectingLine";
            labelLocation = UserPreferences.TransitionDisplayLabelLocation;
  
            if (UserPreferences.TransitionDisplayMode == "auto")
            {
                // The 0.1 offsets place the endpoints just outside both rectangles. For example, a
                // target at X=100 with width 80 and bottom 200 starts the segment at (140, 200.1).
                if (InteractivePlaylist.DoesTransitionOverlapMediaState(this.AllDisplayedMediaStates, targetMediaState.Rect.X + targetMediaState.Rect.Width / 2, targetMediaState.Rect.Bottom + .1, sourceMediaState.Rect.X + sourceMediaState.Rect.Width / 2, sourceMediaState.Rect.Top - .1)) 
                {
                    displayMode = "displayLabel";
                }
            }
            else if (UserPreferences.TransitionDisplayMode == "label")
            {
                displayMode = "displayLabel";
            }
        }

        /// <summary>
        /// Translates an event identifier into the user event name that AddTransition and
        /// DisallowEvent switch on. It also returns default parameters and whether the event needs
        /// a configuration dialog. Unknown identifiers leave the name and parameters empty and the
        /// flag false, and AddTransition then does nothing for the empty name.
        /// </summary>
        void GetCurrentEventParameters(string selectedEvent, out string userEventName, out string parameterValue, out string parameterValue2, out bool dialogRequired)
        {
            userEventName = "";
            dialogRequired = false;
            parameterValue = "";
            parameterValue2 = "";

            switch (selectedEvent)
            {
                case "timeoutEvent":
                {
                    userEventName = "timeout";
                    // Timeout is one of the non-dialog events given a preset parameter; it uses
                    // the user's default timeout value.
                    parameterValue = UserPreferences.TimeoutEventDefaultValue;
                }
                break;

                case "mediaEndEvent":
                {
                    userEventName = "mediaEnd";
                }
                break;
        
                case "mediaListEndEvent":
                {
                    userEventName = "mediaListEnd";
                }
                break;
                    
                case "quietEvent":
                {
                    userEventName = "quietUserEvent";
                }
                break;

                case "loudEvent":
                {
                    userEventName = "loudUserEvent";
                }
                break;

                case "auxConnectEvent":
                {
                   userEventName = "auxConnectUserEvent";
                   dialogRequired = true;
                }
                break;

                case "auxDisconnectEvent":
                {
                   userEventName = "auxDisconnectUserEvent";
                   dialogRequired = true;
                }
                break;

                // Buttons 0 to 7 all map to gpioUserEvent with the button index and "down".
                // Because the parameter is non-null, AddTransition presets ButtonNumber and passes
                // false to AddGPIOUserEvent.
                case "button0Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "0";
                    parameterValue2 = "down";
                }
                break;

                case "button1Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "1";
                    parameterValue2 = "down";
                }
                break;

                case "button2Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "2";
                    parameterValue2 = "down";
                }
                break;

                case "button3Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "3";
                    parameterValue2 = "down";
                }
                break;

                case "button4Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "4";
                    parameterValue2 = "down";
                }
                break;

                case "button5Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "5";
                    parameterValue2 = "down";
                }
                break;

                case "button6Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "6";
                    parameterValue2 = "down";
                }
                break;

                case "button7Event":
                {
                    userEventName = "gpioUserEvent";
                    parameterValue = "7";
                    parameterValue2 = "down";
                }
                break;

                case "udpInputEvent":
                {
                    userEventName = "udp";
                    dialogRequired = true;
                }
                break;

                case "serialInputEvent":
                {
                    // Serial input is the only dialog event that also gets a preset parameter,
                    // "0".
                    parameterValue = "0";
                    userEventName = "serial";
                    dialogRequired = true;
                }
                break;

                case "keyboardInputEvent":
                {
                    userEventName = "keyboard";
                    dialogRequired = true;
                }
                break;

                case "remoteInputEvent":
                {
                    userEventName = "remote";
                    dialogRequired = true;
                }
                break;

                case "usbInputEvent":
                {
                    userEventName = "usb";
                    dialogRequired = true;
                }
                break;

                case "synchronizeEvent":
                {
                    userEventName = "synchronize";
                    dialogRequired = true;
                }
                break;

                case "zoneMessageEvent":
                {
                    userEventName = "zoneMessage";
                    dialogRequired = true;
                }
                break;

                case "timeClockEvent":
                {
                    userEventName = "timeClockEvent";
                    dialogRequired = true;
                }
                break;

                case "gpsEvent":
                {
                    userEventName = "gpsEvent";
                    dialogRequired = true;
                }
                break;

                case "pluginMessageEvent":
                {
                    userEventName = "pluginMessageEvent";
                    dialogRequired = true;
                }
                break;

                case "internalSynchronizeEvent":
                {
                    userEventName = "internalSynchronize";
                    dialogRequired = true;
                }
                break;

                case "touchEvent":
                {
                    userEventName = "rectangularTouchEvent";
                    dialogRequired = true;
                }
                break;

                case "audioTimeCodeEvent":
                {
                    userEventName = "audioTimeCodeEvent";
                    dialogRequired = true;
                }
                break;

                case "videoTimeCodeEvent":
                {
                    userEventName = "videoTimeCodeEvent";
                    dialogRequired = true;
                }
                break;

                case "bp900AEvent":
                {
                    userEventName = "bp900AUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp900BEvent":
                {
                    userEventName = "bp900BUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp900CEvent":
                {
                    userEventName = "bp900CUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp900DEvent":
                {
                    userEventName = "bp900DUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp200AEvent":
                {
                    userEventName = "bp200AUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp200BEvent":
                {
                    userEventName = "bp200BUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp200CEvent":
                {
                    userEventName = "bp200CUserEvent";
                    dialogRequired = true;
                }
                break;

                case "bp200DEvent":
                {
                    userEventName = "bp200DUserEvent";
                    dialogRequired = true;
                }
                break;

                case "successEvent":
                {
                    userEventName = "success";
                }
                break;

                case "failEvent":
                {
                    userEventName = "fail";
                }
                break;

                default:
                break;
            }
        }

        /// <summary>
        /// Dispatches on the name produced by GetCurrentEventParameters. Most cases act on the
        /// whole mediaStates list, but the audio time code, video time code and rectangular touch
        /// cases use only sourceMediaState. Names with no case, including the empty string, add
        /// nothing.
        /// </summary>
        void AddTransition(string userEventName, string parameterValue, MediaState sourceMediaState, System.Collections.Generic.List<MediaState> mediaStates)
        {
            switch (userEventName)
            {
                case "mediaEnd":
                case "mediaListEnd":
                case "timeout":
                case "quietUserEvent":
                case "loudUserEvent":
                case "serial":
                case "keyboard":
                case "remote":
                case "usb":
                case "synchronize":
                case "zoneMessage":
                case "internalSynchronize":
                case "success":
                case "fail":
                {
                    // Parameter is set on the clone rather than on the object returned by
                    // GetSimpleUserEvent. The dialog title comes from the clone's localized
                    // resource.
                    SimpleUserEvent bse = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent(userEventName).Clone();

                    // Any non-null value, including an empty string, replaces the clone's
                    // parameter. With null, only timeout falls back to the preference default, and
                    // other events keep the clone's own parameter.
                    if (parameterValue != null)
                    {
                        bse.Parameter = parameterValue;
                    }
                    else if (userEventName == "timeout")
                    {
                        bse.Parameter = UserPreferences.TimeoutEventDefaultValue;
                    }

                    this.AddTransitions(mediaStates, null, BrightAuthorUtils.GetLocalizedString(bse.DialogTitleI18NResource), bse);
                }
                break;

                case "timeClockEvent":
                {
                    this.AddTimeClockEventTransition(mediaStates, null);
                }
                break;
        
                case "auxConnectUserEvent":
                {
                    this.AddAuxConnectDisconnectTransition(true, mediaStates, null);
                }
                break;
       
                case "auxDisconnectUserEvent":
                {
                    this.AddAuxConnectDisconnectTransition(false, mediaStates, null);
                }
                break;

                case "gpsEvent":
                {
                    this.AddGPSEventTransition(mediaStates, null);
                }
                break;

                case "udp":
                {
                    this.AddUDPTransition(mediaStates, null);
                }
                break;

                case "pluginMessageEvent":
                {
                    this.AddPluginMessageEventTransition(mediaStates, null);
                }
                break;

                case "audioTimeCodeEvent":
                {
                    this.AddAudioTimeCodesEventTransition(sourceMediaState, null);
                }
                break;

                case "videoTimeCodeEvent":
                {
                    this.AddVideoTimeCodesEventTransition(sourceMediaState, null);
                }
                break;

                case "rectangularTouchEvent":
                {
                    this.AddRectangularTouchEventTransition(sourceMediaState, null);
                }
                break;

                case "gpioUserEvent":
                {
                    // Without GPIO inputs on the current sign, the user sees a stop message and
                    // the break leaves the case without adding anything.
                    if (Sign.CurrentSign.NumberOfGPIOInputs == 0)
                    {
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoGPIOInputs"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Stop);
                        break;
                    }
                    
                    GPIOUserEvent bse = new GPIOUserEvent();
                    // The final flag passed to AddGPIOUserEvent is true only when no button number
                    // was supplied; otherwise ButtonNumber is preset from parameterValue first.
                    if (parameterValue == null)
                    {
                        this.AddGPIOUserEvent(mediaStates, null, bse, true);
                    }
                    else
                    {
                        bse.ButtonNumber = parameterValue;
                        this.AddGPIOUserEvent(mediaStates, null, bse, false);
                    }
                }
                break;
            
                case "bp900AUserEvent":
                {
                    // Each of the eight BP cases differs only in the BPType and BPIndex passed to
                    // the BPUserEvent constructor before AddBPTransition.
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.A);
                    this.AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp900BUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.B);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp900CUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.C);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp900DUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.D);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;
            
                case "bp200AUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.A);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp200BUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.B);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp200CUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.C);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;

                case "bp200DUserEvent":
                {
                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.D);
                    AddBPTransition(mediaStates, null, bpUserEvent);
                }
                break;
            }
        }

        /// <summary>
        /// Returns true, meaning the event is refused, as soon as any state in the list fails a
        /// check; an empty list returns false. For each state, in order, it checks transition
        /// legality toward the state under the mouse, then event legality for the state, then, for
        /// GPIO only, duplication by button and direction.
        /// </summary>
        bool DisallowEvent(MediaState mediaStateUnderMouse, string userEventName, string parameterValue, string parameterValue2, System.Collections.Generic.List<MediaState> mediaStates)
        {
            foreach (MediaState mediaState in mediaStates)
            {
                if (mediaStateUnderMouse != null)
                {
                    // A null playlist item counts as not a superstate, so the legality check still
                    // runs. Superstate targets skip it, and the other two checks still apply.
                    if  ((mediaStateUnderMouse.MediaPlaylistItem == null || !(mediaStateUnderMouse.MediaPlaylistItem is SuperStatePlaylistItem)))
                    {
                        // Checks a transition from each listed state to the state under the mouse
                        // for this event name; the null arguments and the true flag are the same
                        // for every call here.
                        if (!this.IsTransitionLegal(mediaState, userEventName, mediaStateUnderMouse, null, null, true, null))
                        {
                            return true;
                        }
                    }
                }

                if (!this.IsEventLegal(mediaState, userEventName))
                {
                    return true;
                }

                // Only GPIO events are tested for duplicates, using both the button number and the
                // second parameter, such as "down" from GetCurrentEventParameters.
                if (userEventName == "gpioUserEvent")
                {
                    if (this.IsDuplicateEvent(mediaState, null, userEventName, parameterValue, parameterValue2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }   
}
