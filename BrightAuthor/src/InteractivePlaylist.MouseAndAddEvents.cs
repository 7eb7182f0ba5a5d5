/*
 * Turns mouse and keyboard input on the interactive canvas into selection, dragging and new
 * transitions between media states. ExecuteMouseLeftButtonDown hit-tests states and transitions,
 * updates the selection, sets _mouseUse and records anchor points. ExecuteMouseMove then stretches
 * the marquee rectangle, moves the selected states with their transition lines, or extends
 * _transitionLine, and ExecuteMouseUp finishes whichever gesture _mouseUse names. When a line is
 * dropped, the currently chosen event type picks a handler. Most Add…Transition helpers show a
 * dialog, validate every source state, take one undo snapshot and then create and draw one
 * Transition per source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        /// <summary>
        /// Finishes the gesture that ExecuteMouseLeftButtonDown started, branching on _mouseUse:
        /// marquee selection, drawing a transition, or dragging states. Paths that reach the end
        /// set _mouseUse back to Inactive. The early returns, taken when an event is rejected,
        /// leave it unchanged. ExecuteDoubleClick also calls this first, so the second click of a
        /// double click ends any gesture before editing starts.
        /// </summary>
        public void ExecuteMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Releases the capture taken on button down, so the canvas stops getting mouse events
            // from outside its bounds.
            Mouse.Capture(null);

            // The position is taken relative to interactiveCanvas, which is the coordinate space
            // of MediaState.Rect, the rubber band and the transition line.
            Point pt = e.GetPosition(_mainWindow.interactiveCanvas);
            double xMouse = pt.X;
            double yMouse = pt.Y;

            if (this._mouseUse == InteractivePlaylist.MouseUseType.MarqueeSelection)
            {
                if (_rubberBand != null)
                {
                    // The marquee is rebuilt from the Canvas.Left/Top and Width/Height that
                    // ExecuteMouseMove set. _rubberBand is null when the mouse never moved after
                    // the down click, so a plain click on empty canvas changes no selection here.
                    Rect r = new Rect(Canvas.GetLeft(_rubberBand), Canvas.GetTop(_rubberBand), _rubberBand.Width, _rubberBand.Height);
                    _mainWindow.interactiveCanvas.Children.Remove(_rubberBand);
                    // i follows the position of ms in AllDisplayedMediaStates, because the
                    // selection helpers address states by that index rather than by reference.
                    int i = 0;
                    foreach(MediaState ms in this.AllDisplayedMediaStates)
                    {
                        // IntersectsWith counts partial overlap, and the state is toggled rather
                        // than selected. For example, a marquee (0,0,50,50) touches a state at
                        // (40,40) of size 100x60, so that state flips: it becomes selected if it
                        // was not, and deselected if it was.
                        if (r.IntersectsWith(ms.Rect))
                        {
                            ToggleSelectionState(i);
                        }
                        ++i;
                    }
                }

                // Cleared so that the next marquee drag creates a new rectangle in
                // ExecuteMouseMove.
                _rubberBand = null;
            }
            else if (this._mouseUse == MouseUseType.DrawTransition)
            {
                //  remove the event drawing line
                _mainWindow.interactiveCanvas.Children.Remove(_transitionLine);

                //  has a new event been drawn
                int notUsed;
                // The index returned through the out parameter by this hit test is the one later
                // passed to MediaStateIsSelected when the selected states are counted.
                MediaState mediaStateUnderMouse = IsMouseOverMediaState(xMouse, yMouse, out notUsed);
                if (mediaStateUnderMouse != null)
                {
                    bool addTransition = false;
                    // Releasing the line on the state it started from adds nothing, so a drag
                    // never creates a transition from a state to itself.
                    if (this._sourceMediaState == mediaStateUnderMouse)
                    {
                        addTransition = false;
                    }
                    else
                    { 
                        addTransition = true;
                    }

                    if (addTransition)
                    { 
                        //  multiple states may be selected - count how many, if more than one choose to square up transitions
                        int numStatesSelected = NumberOfMediaStatesSelected();

                        //  unless the source state is the one selected - don't count it
                        if (MediaStateIsSelected(notUsed))
                            numStatesSelected--;

                        // Chooses the states that get the new transition. Example: three states
                        // are selected and the hit-tested index is one of them, so the count drops
                        // to 2 and every selected state except the drop target becomes a source.
                        // If the count ends at exactly 1, only _sourceMediaState is used. A count
                        // of 0 also falls to the else branch.
                        List<MediaState> sourceMediaStates = new List<MediaState>();
                        if (numStatesSelected == 1)
                        {
                            //  source state selected was not selected - just add the one transition
                            sourceMediaStates.Add(this._sourceMediaState);
                        }
                        else
                        {
                            //  if the mediaStateUnderMouse is selected, don't add it to the list
                            foreach (MediaState ms in GetSelectedMediaStates())
                            {
                                // The drop target is excluded even when it is selected, so no
                                // source ends up with a transition back into itself.
                                if (ms != mediaStateUnderMouse)
                                    sourceMediaStates.Add(ms);
                            }
                        }

                        //  if the next state is the currently selected playlist item,
                        //  create the event and add it to the playlist item

                        if (_mainWindow.CurrentSelectedUserDefinedEvent == null)
                        {
                            // The event type picked in the main window is split into a name, a
                            // parameter, a plugin name and a flag. The flag sends the name to one
                            // of the dedicated handlers below instead of the simple or GPIO path.
                            string tempEventName = "";
                            bool requiresPluginUserEvent;
                            string tempEventParameter = "";
                            string tempPluginName = "";
                            GetCurrentEventParameters(_mainWindow.CurrentSelectedEvent, 
                                                        out tempEventName, out tempEventParameter, 
                                                        out tempPluginName, out requiresPluginUserEvent);
                          
                            // DisallowEvent sees the target and every source before anything is
                            // created. A true result abandons the drop without a transition, a
                            // RefreshGraphics call or a reset of _mouseUse.
                            if (DisallowEvent(mediaStateUnderMouse, tempEventName, tempEventParameter, tempPluginName, sourceMediaStates))
                                return;

                            //  create a user event filled in with the current event parameters
                            UserEvent userEvent = null;

                            // A name registered with TransitionEventMgr yields a simple user
                            // event. The instance it returns is cloned, and Parameter is set on
                            // the clone, not on the instance TransitionEventMgr handed back. If
                            // the name is neither registered nor "gpioUserEvent", userEvent stays
                            // null.
                            SimpleUserEvent previouslySelectedSimpleUserEvent = TransitionEventMgr.GetSimpleUserEvent( tempEventName);
                            if (previouslySelectedSimpleUserEvent != null)
                            {
                                SimpleUserEvent tempUserEvent = (SimpleUserEvent)previouslySelectedSimpleUserEvent.Clone();
                                tempUserEvent.Parameter = tempEventParameter;
                                userEvent = tempUserEvent;
                            }
                            else if (tempEventName == "gpioUserEvent")
                            {
                                // For GPIO the parameter holds the button number. AddGPIOUserEvent
                                // later prefills its dialog with this number, because it is called
                                // with useFirstGPIOInput set to false.
                                GPIOUserEvent gpioUserEvent = new GPIOUserEvent();
                                gpioUserEvent.ButtonNumber = tempEventParameter;
                                userEvent = gpioUserEvent;
                            }

                            // Event types flagged this way each have their own handler, chosen by
                            // exact name. The rectangular touch and time code handlers get only
                            // _sourceMediaState. The BP, time clock, aux, GPS, plugin message and
                            // UDP handlers get the whole sourceMediaStates list, so they can add
                            // the same event to several selected states at once.
                            if (requiresPluginUserEvent == true)
                            {
                                if (tempEventName == "rectangularTouchEvent")
                                {
                                    AddRectangularTouchEventTransition(_sourceMediaState, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "audioTimeCodeEvent")
                                {
                                    AddAudioTimeCodesEventTransition(_sourceMediaState, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "videoTimeCodeEvent")
                                {
                                    AddVideoTimeCodesEventTransition(_sourceMediaState, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "bp900AUserEvent")
                                {
                                    // The event name encodes both the button panel type (BP900 or
                                    // BP200) and its index A to D. Each drop builds a new
                                    // BPUserEvent, and AddBPTransition fills in its button number
                                    // and configuration from the dialog.
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.A);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp900BUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.B);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp900CUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.C);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp900DUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP900, BPIndex.D);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp200AUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.A);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp200BUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.B);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp200CUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.C);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "bp200DUserEvent")
                                {
                                    BPUserEvent bpUserEvent = new BPUserEvent(BPType.BP200, BPIndex.D);
                                    AddBPTransition(sourceMediaStates, mediaStateUnderMouse, bpUserEvent);
                                }
                                else if (tempEventName == "timeClockEvent")
                                {
                                    // Time clock events have no ready event object here.
                                    // AddTimeClockEventTransition builds the TimeClockEvent itself
                                    // from the dialog choices.
                                    AddTimeClockEventTransition(sourceMediaStates, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "auxConnectUserEvent")
                                {
                                    // One handler serves both aux events. The first argument is
                                    // true for connect and false for disconnect, and it picks the
                                    // event subclass the handler creates.
                                    AddAuxConnectDisconnectTransition(true, sourceMediaStates, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "auxDisconnectUserEvent")
                                {
                                    AddAuxConnectDisconnectTransition(false, sourceMediaStates, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "gpsEvent")
                                {
                                    AddGPSEventTransition(sourceMediaStates, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "pluginMessageEvent")
                                {
                                    AddPluginMessageEventTransition(sourceMediaStates, mediaStateUnderMouse);
                                }
                                else if (tempEventName == "udp")
                                {
                                    AddUDPTransition(sourceMediaStates, mediaStateUnderMouse);
                                }
                                else
                                {
                                    // Any other flagged name goes through AddTransitions, with the
                                    // title read from the event's DialogTitleI18NResource and
                                    // localized. It uses the simple user event cloned above.
                                    AddTransitions(sourceMediaStates,
                                                   mediaStateUnderMouse, 
                                                   BrightAuthorUtils.GetLocalizedString(
                                                        ((SimpleUserEvent)userEvent).DialogTitleI18NResource), 
                                                   (SimpleUserEvent)userEvent);
                                }
                            }
                            else
                            {
                                // Without the flag, the target decides the route. A super state
                                // target goes through AddTransitions or AddGPIOUserEvent, while
                                // any other target gets AddDraggedTransitions, which builds the
                                // transitions straight away with default display values.
                                if (mediaStateUnderMouse.MediaPlaylistItem != null && mediaStateUnderMouse.MediaPlaylistItem is SuperStatePlaylistItem)
                                {
                                    if (userEvent is SimpleUserEvent)
                                    {
                                        AddTransitions(sourceMediaStates,
                                                        mediaStateUnderMouse,
                                                        BrightAuthorUtils.GetLocalizedString(
                                                            ((SimpleUserEvent)userEvent).DialogTitleI18NResource),
                                                        (SimpleUserEvent)userEvent);
                                    }
                                    else if (userEvent is GPIOUserEvent)
                                    {
                                        // Passing false keeps the button number taken from the
                                        // event parameter instead of replacing it with the sign's
                                        // first GPIO input.
                                        AddGPIOUserEvent(sourceMediaStates, 
                                                         mediaStateUnderMouse,
                                                         userEvent as GPIOUserEvent,
                                                         false);
                                    }
                                }
                                else
                                {
                                    // userEvent is passed as it is. It is the cloned simple event,
                                    // the new GPIO event, or null when the name matched neither.
                                    AddDraggedTransitions(sourceMediaStates,
                                                          mediaStateUnderMouse, 
                                                          userEvent);
                                }
                            }

                        }
                        else
                        {
                            //make sure it's legal
                            foreach (MediaState ms in sourceMediaStates)
                            {
                                // Each source state is checked against the user-defined event. The
                                // first illegal pair or duplicate returns before any transition
                                // exists, so no source gets the transition unless all of them
                                // pass.
                                if (!IsUserDefinedEventLegal(ms, mediaStateUnderMouse, _mainWindow.CurrentSelectedUserDefinedEvent))
                                {
                                    return;
                                }
                                if (IsDuplicateUserDefinedEvent(ms, _mainWindow.CurrentSelectedUserDefinedEvent))
                                {
                                    return;
                                }
                            }
                            // As with built-in events, a super state target goes through
                            // AddTransitions, here titled with the user-defined event's name.
                            // Other targets are linked directly.
                            if (mediaStateUnderMouse.MediaPlaylistItem != null && mediaStateUnderMouse.MediaPlaylistItem is SuperStatePlaylistItem)
                            {
                                AddTransitions(sourceMediaStates, 
                                               mediaStateUnderMouse, 
                                               _mainWindow.CurrentSelectedUserDefinedEvent.Name,
                                               _mainWindow.CurrentSelectedUserDefinedEvent);
                            }
                            else
                            {
                                AddDraggedTransitions(sourceMediaStates, 
                                                      mediaStateUnderMouse, 
                                                      _mainWindow.CurrentSelectedUserDefinedEvent);
                            }
                        }

                        // Redraws the canvas after an add that was not rejected by one of the
                        // checks above.
                        RefreshGraphics();
                    }
                }
                else
                {
                    // Released over empty canvas, so there is no target state. The sources are
                    // found as above, except that no drop target needs excluding. Example: two
                    // states are selected and the hit-tested index is not one of them, so both
                    // selected states become sources.
                    int numStatesSelected = NumberOfMediaStatesSelected();

                    //  unless the source state is the one selected - don't count it
                    if (MediaStateIsSelected(notUsed))
                        numStatesSelected--;

                    List<MediaState> sourceMediaStates = new List<MediaState>();
                    if (numStatesSelected == 1)
                    {
                        //  source state selected was not selected - just add the one transition
                        sourceMediaStates.Add(this._sourceMediaState);
                    }
                    else
                    {
                        foreach (MediaState ms in GetSelectedMediaStates())
                        {
                            sourceMediaStates.Add(ms);
                        }
                    }


                    // A built-in event is checked with DisallowEvent using a null target, then
                    // handed to AddTransition with both _sourceMediaState and the full source
                    // list.
                    if (_mainWindow.CurrentSelectedUserDefinedEvent == null)
                    {
                        string tempEventName = "";
                        bool requiresPluginUserEvent;
                        string tempEventParameter = "";
                        string tempPluginName = "";
                        GetCurrentEventParameters(_mainWindow.CurrentSelectedEvent,
                                                    out tempEventName, out tempEventParameter,
                                                    out tempPluginName, out requiresPluginUserEvent);
                          
                        if (DisallowEvent(null, tempEventName, tempEventParameter, tempPluginName, sourceMediaStates))
                            return;

                        //  add transition
                        AddTransition(tempEventName, 
                                      tempEventParameter, 
                                      _sourceMediaState, 
                                      sourceMediaStates);
                    }
                    else
                    {
                        // A user-defined event dropped on empty canvas is checked only against
                        // _sourceMediaState. The list is rebuilt with that state alone, so other
                        // selected states get no transition in this case.
                        UserDefinedEvent userDefinedEvent = _mainWindow.CurrentSelectedUserDefinedEvent;
                        //make sure it's legal
                        if (! IsUserDefinedEventLegal(_sourceMediaState, null, userDefinedEvent))
                            return;
                        if (IsDuplicateUserDefinedEvent(_sourceMediaState, userDefinedEvent))
                            return;

                        sourceMediaStates = new List<MediaState>();
                        sourceMediaStates.Add(this._sourceMediaState);
                        AddTransitions(sourceMediaStates, 
                                       null, 
                                       userDefinedEvent.Name, 
                                       userDefinedEvent);
                    }
                }
            }
            else if (_mouseUse == MouseUseType.DragState)
            {
                // On release after a drag, any selected state whose rect now lies left of or above
                // the canvas origin is moved back to 0 on that axis. States that ended at
                // non-negative coordinates are left where ExecuteMouseMove put them.
                foreach (MediaState ms in GetSelectedMediaStates())
                {
                    Rect ri = ms.Rect;
                    if (ri.Left < 0 || ri.Top < 0)
                    {
                        //  adjust the amount dragged so mediastate rect positions are returned as >= 0
                        //  this also translates the graphics, updates the transition source positions
                        //  and updates the transition graphics
                        double xDragged = xMouse - this.anchorPt.X;
                        // Both offsets are measured from anchorPt, the mouse-down point, to match
                        // the anchors that SetSourceAnchors and SetDestinationAnchors recorded
                        // then.
                        double yDragged = yMouse - this.anchorPt.Y;

                        //  shift to the right if needed
                        ri = ms.Rect;
                        double x = ri.Left;
                        if (x < 0)
                        {
                            // The offset shrinks by the overshoot, so transition ends move with
                            // the state. Example: anchorPt.X is 100 and the mouse is released at
                            // 20, giving -80. If the rect's left is -30, the offset becomes -50
                            // and x becomes 0.
                            xDragged -= x;
                            x = 0;
                        }

                        ri = ms.Rect;
                        double y = ri.Top;
                        if (y < 0)
                        {
                            yDragged -= y;
                            y = 0;
                        }

                        // Moves the state to the corrected position. When only one axis was
                        // negative, the other keeps its current Top or Left.
                        ms.MoveGraphics(_mainWindow.interactiveCanvas, x, y);

                        // ClearRect follows MoveGraphics here and in ExecuteMouseMove, before the
                        // transition lines are updated.
                        ms.ClearRect();
                        // Outgoing transitions update both their source positions and their line.
                        // Incoming transitions update only their line end. Both take the total
                        // offset since mouse-down.
                        foreach (Transition t in ms.TransitionsOut)
                        {
                            t.UpdateSourcePositions(xDragged, yDragged);
                            t.UpdateConnectingLineOut(xDragged, yDragged);
                        }
                        foreach (Transition t in ms.TransitionsIn)
                        {
                            t.UpdateConnectingLineIn(xDragged, yDragged);
                        }
                    }
                }
            }

            // Returns the canvas to the idle mode, so later mouse moves only update the cursor
            // through UpdateMouseUse.
            this._mouseUse = MouseUseType.Inactive;
        }

        /// <summary>
        /// Links each source state to mediaStateUnderMouse with the given event and no command
        /// list, then draws the new transition. It makes no legality or duplicate checks of its
        /// own: ExecuteMouseUp calls DisallowEvent or the user-defined checks first.
        /// </summary>
        private void AddDraggedTransitions(List<MediaState> mediaStates, MediaState mediaStateUnderMouse, BSEvent bsEvent)
        {
            // One snapshot covers the whole batch, so a single undo removes the transitions added
            // to all sources. An empty list creates no undo entry.
            if (mediaStates.Count > 0)
                UndoMgr.SnapshotForUndo();

            foreach (MediaState ms in mediaStates)
            {
                string eventDisplayMode, eventDisplayValue;
                // GetTransitionDisplayValues supplies the display mode and value for each source
                // and target pair. They are the last two arguments of the Transition constructor.
                GetTransitionDisplayValues(mediaStateUnderMouse, ms, out eventDisplayMode, out eventDisplayValue);

                // Registering the transition on both states keeps TransitionsOut and TransitionsIn
                // consistent. Dragging and deleting states rely on those lists to move or remove
                // the attached lines.
                Transition t = new Transition(ms, bsEvent, mediaStateUnderMouse, null, eventDisplayMode, eventDisplayValue);
                ms.AddTransitionOut(t);
                mediaStateUnderMouse.AddTransitionIn(t);
                DrawEvent(t, true);
            }
        }

        /// <summary>
        /// Opens the editor for whatever lies under a double click: a super state is expanded in
        /// the main window, other states open EditMediaState, and a transition line opens
        /// EditTransition.
        /// </summary>
        public void ExecuteDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ExecuteMouseUp(e);

            Point pt = e.GetPosition(_mainWindow.interactiveCanvas);
            // States are tried in display order, and each state's rect is tested before its
            // outgoing transitions. A state hit ends the search. After a transition hit, the loop
            // goes on to the remaining states.
            foreach (MediaState ms in this.AllDisplayedMediaStates)
            {
                Rect r = ms.Rect;
                if (r.Contains(pt))
                {
                    if (ms.MediaPlaylistItem != null && ms.MediaPlaylistItem is SuperStatePlaylistItem)
                        _mainWindow.DisplayPlaylist_ExpandSuperState(ms.MediaPlaylistItem);
                    else
                        EditMediaState(ms);
                    break;
                }
                //  if not over a state, check over the events leaving the state
                ObservableCollection<Transition> oc = ms.TransitionsOut;
                Transition tSelected = null;
                foreach (Transition t in oc)
                {
                    if (t.IsSelected(pt))
                    {
                        tSelected = t;
                        break;
                    }
                }
                // The first outgoing transition of this state whose line contains the point is
                // edited, together with its source state and its event.
                if (tSelected != null)
                {
                    EditTransition(tSelected, ms, tSelected.BSEvent);
                }
            }
        }

        /// <summary>
        /// Makes the right-clicked state part of the selection. If it is already selected, the
        /// current multi-selection is kept, so a context command can apply to the whole group.
        /// </summary>
        public void SelectMediaStateViaRightClick(MediaState mediaStateToSelect)
        {
            //  remove any stale selections made for editing
            DeselectTransition();

            //  make sure the one that has been right clicked is selected
            //  lookup the index in the list of states
            int currentIndex = 0;
            int indexToSelect = -1;
            foreach (MediaState ms in AllDisplayedMediaStates)
            {
                // States are matched by Name rather than by reference, so the index found is that
                // of the first displayed state with the same name.
                if (ms.Name == mediaStateToSelect.Name)
                {
                    indexToSelect = currentIndex;
                    if (MediaStateIsSelected(indexToSelect))
                        return;
                    break;
                }
                ++currentIndex;
            }
            // When no displayed state has that name, indexToSelect stays -1 and is passed to
            // SelectMediaState as it is.
            SelectMediaState(indexToSelect);
        }

        /// <summary>
        /// Starts a gesture. It hit-tests states, updates the selection, sets _mouseUse and the
        /// cursor, records drag anchors, selects a transition, or starts a marquee when nothing was
        /// hit. ExecuteMouseMove and ExecuteMouseUp read the state set here.
        /// </summary>
        public void ExecuteMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //  remove any stale selections made for editing
            DeselectTransition();

            // Capturing the mouse keeps move and up events coming to the canvas while a drag or
            // marquee goes past its edges.
            Mouse.Capture(_mainWindow.interactiveCanvas);

            //  find out if a state has been hit
            Point ptMouse = e.GetPosition(_mainWindow.interactiveCanvas);
            double xMouse = ptMouse.X;
            double yMouse = ptMouse.Y;

            // Of the states that contain the point, the last one in the list wins, which the
            // existing comment calls the top-most. A selected state wins over all of them and
            // stops the search. Example: states 0 and 2 both contain the point; with neither
            // selected, index 2 is used, but if state 0 is selected, index 0 is used.
            int index = 0;
            int mediaStateIndexUnderMouse = -1;
            bool mediaStateHit = false;
            if (AllDisplayedMediaStates != null)
            {
                foreach (MediaState ms in this.AllDisplayedMediaStates)
                {
                    Rect r = ms.Rect;
                    if (r.Contains(xMouse, yMouse))
                    {
                        mediaStateHit = true;
                        if (MediaStateIsSelected(index))
                        {
                            mediaStateIndexUnderMouse = index;
                            break;  //  once you find a selected one to drag, always choose it over a non-selected one
                                    //  if over two of the same states, drag top most one
                        }
                        mediaStateIndexUnderMouse = index;
                    }
                    ++index;
                }
            }

            if (mediaStateHit)
            {
                // Ctrl+click toggles the hit state. A plain click on an unselected state selects
                // only that state, and a plain click on a selected state keeps the current
                // selection, so a group can be dragged together.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    //  toggle selection if control key pressed
                    ToggleSelectionState(mediaStateIndexUnderMouse);

                }
                else
                {
                    //  if not over selected mediaState, deselect everything and select it
                    if (MediaStateIsSelected(mediaStateIndexUnderMouse) == false)
                        SelectMediaState(mediaStateIndexUnderMouse);
                }
            }
            else
            {
                //  deselect all unless someone pressed the control key
                if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
                    DeselectAllMediaStates();
            }

            // The mode is decided after the selection has been updated. Inactive shows the arrow,
            // DrawTransition shows the hand, and any other mode shows the move cursor.
            _mouseUse = GetMouseUse(xMouse, yMouse);

            if (_mouseUse == MouseUseType.Inactive)
                _mainWindow.interactiveCanvas.Cursor = System.Windows.Input.Cursors.Arrow;
            else
            {
                if (_mouseUse == MouseUseType.DrawTransition)
                    _mainWindow.interactiveCanvas.Cursor = System.Windows.Input.Cursors.Hand;
                else
                    _mainWindow.interactiveCanvas.Cursor = System.Windows.Input.Cursors.SizeAll;
            }

            //  initialize "anchor" and "drag from" points for dragging states
            if (_mainWindow.interactiveCanvas.Cursor == System.Windows.Input.Cursors.SizeAll)
            {
                // Drag set-up depends on the cursor being SizeAll, meaning any mode other than
                // Inactive and DrawTransition. anchorPt is the point that ExecuteMouseMove and
                // ExecuteMouseUp subtract from to get the total drag offset.
                this.ptLast.X = xMouse;
                this.ptLast.Y = yMouse;
                this.anchorPt.X = xMouse;
                this.anchorPt.Y = yMouse;

                //  anchor all the mediaStates, set starting points for the two ends of attached transitions
                foreach (MediaState ms in GetSelectedMediaStates())
                {
                    // Each selected state keeps its own start position. Moves are then placed at
                    // start plus total offset rather than built up step by step.
                    Rect r = ms.Rect;
                    ms.AnchorPosition = new Point(r.X, r.Y);

                    foreach (Transition t in ms.TransitionsOut)
                    {
                        t.SetSourceAnchors();
                    }
                    foreach (Transition t in ms.TransitionsIn)
                    {
                        t.SetDestinationAnchors();
                    }
                }
            }

            //  check for selected transitions
            Transition tSelected = null;
            // Transitions are hit-tested only when the click missed every state. A hit makes the
            // transition the only selection and clears all selected states.
            if (mediaStateHit == false)
            {
                foreach (MediaState ms in this.AllDisplayedMediaStates)
                {
                    foreach (Transition t in ms.TransitionsOut)
                    {
                        if (t.IsSelected(ptMouse))
                        {
                            tSelected = t;
                            break;
                        }
                    }

                    if (tSelected != null)
                    {
                        //  the only thing selected is the event
                        DeselectAllMediaStates();
                        SelectTransition(tSelected);
                    }
                }
            }

            //  initialize marquee selection variables if mouse is not over a mediaState or transition (on an up click)
            if (!mediaStateHit && tSelected == null)
            {
                // With no state or transition under the point, the mode set by GetMouseUse is
                // replaced by marquee selection. The down point becomes one corner of the rubber
                // band.
                _marqueeDownPoint = ptMouse;
                this._mouseUse = MouseUseType.MarqueeSelection;
            }
        }

        /// <summary>
        /// Updates the gesture in progress as the mouse moves. With no state selected and no
        /// marquee active, it only resets the cursor to the arrow and returns, so no drag or line
        /// update happens.
        /// </summary>
        public void ExecuteMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (NumberOfMediaStatesSelected() == 0 && _mouseUse != MouseUseType.MarqueeSelection)
            {
                _mainWindow.interactiveCanvas.Cursor = Cursors.Arrow;
                return;
            }

            Point pt = e.GetPosition(_mainWindow.interactiveCanvas);
            double xMouse = pt.X;
            double yMouse = pt.Y;

            if (_mouseUse == MouseUseType.MarqueeSelection)
            {
                //  if actively selecting, draw rubber band rectangle
                if (_rubberBand == null)
                {
                    // The rubber band is created on the first move of a marquee, not on button
                    // down. A click that does not move therefore never adds a rectangle to the
                    // canvas.
                    _rubberBand = new System.Windows.Shapes.Rectangle();
                    _rubberBand.Stroke = new SolidColorBrush(Colors.LightGray);
                    // The alpha value of 128 makes the light gray fill about half transparent, so
                    // the states under the marquee stay visible.
                    _rubberBand.Fill = new SolidColorBrush(Color.FromArgb(128, 211, 211, 211));
                    _mainWindow.interactiveCanvas.Children.Add(_rubberBand);
                }
                // Normalizes the marquee so its width and height are never negative. Example: down
                // at (100,80) and now at (40,120) gives width 60, height 40, left 40 and top 80.
                double width = Math.Abs(_marqueeDownPoint.X - pt.X);
                double height = Math.Abs(_marqueeDownPoint.Y - pt.Y);
                double xVal = Math.Min(_marqueeDownPoint.X, pt.X);
                double yVal = Math.Min(_marqueeDownPoint.Y, pt.Y);
                _rubberBand.Width = width;
                _rubberBand.Height = height;
                Canvas.SetLeft(_rubberBand, xVal);
                Canvas.SetTop(_rubberBand, yVal);
                return;
            }

            else if (_mouseUse == MouseUseType.DragState)
            {
                //  if actively dragging, draw state and attached transitions
                double xChange = xMouse - this.anchorPt.X;
                double yChange = yMouse - this.anchorPt.Y;

                //  move all the selected states in the same amount
                int i = 0;
                // Every selected state moves by the same total offset from anchorPt. Example:
                // anchor (200,150) and mouse (230,140) give an offset of (30,-10), so a state that
                // started at (50,60) is drawn at (80,50). Negative positions are allowed here and
                // are corrected in ExecuteMouseUp.
                foreach (MediaState ms in GetSelectedMediaStates())
                {
                    //  get where the state started
                    Point anchorPosition = ms.AnchorPosition;

                    //  move the mediaState right and down to account for the mouse move
                    double x = anchorPosition.X + xChange;
                    double y = anchorPosition.Y + yChange;
                    ms.MoveGraphics(_mainWindow.interactiveCanvas, x, y);
                    ms.ClearRect();

                    // Both ends of the attached lines are given the same total offset as the
                    // state, so lines stay joined to states that move together.
                    foreach (Transition t in ms.TransitionsOut)
                    {
                        t.UpdateSourcePositions(xChange, yChange);
                        t.UpdateConnectingLineOut(xChange, yChange);
                    }
                    foreach (Transition t in ms.TransitionsIn)
                    {
                        t.UpdateConnectingLineIn(xChange, yChange);
                    }

                    ++i;
                }
                return;
            }

            //  if actively drawing, draw new transition line to the mouse location
            if (_mouseUse == MouseUseType.DrawTransition)
            {
                // Only the free end of the line follows the mouse. This branch does not return, so
                // UpdateMouseUse still runs, unlike the marquee and drag branches above.
                _transitionLine.X2 = xMouse;
                _transitionLine.Y2 = yMouse;
            }

            //  update cursor based on the location of the mouse, i.e. draw event arrow, position mediaState arrow...
            UpdateMouseUse(xMouse, yMouse);
        }

        /// <summary>
        /// Handles the canvas keys. Delete removes the selection, and Ctrl+A selects all states.
        /// </summary>
        public void ExecuteKeyDown(object sender, KeyEventArgs e)
        {
            // A snapshot is taken only when something is selected, so pressing Delete on an empty
            // selection adds no undo entry. The key is marked handled either way.
            if (BrightAuthorUtils.IsDeleteKey(e.Key))
            {
                if ((NumberOfMediaStatesSelected() > 0) || TransitionSelected())
                {
                    //  snapshot infrastructure to get back to before delete
                    UndoMgr.SnapshotForUndo();
                    DeleteSelection();
                }
                e.Handled = true;
            }
            else if (e.Key == Key.A)
            {
                // Plain A is also marked handled, so the key does not pass beyond the canvas even
                // without Ctrl.
                if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                {
                    SelectAllMediaStates();
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the button dialog for a GPIO event, then adds one transition per source state. The
        /// list must hold at least one state, since its first name is read for the label. The
        /// dialog's values are written back into gpioUserEvent, and that same reference goes to
        /// every new transition.
        /// </summary>
        private void AddGPIOUserEvent(List<MediaState> sourceMediaStates, 
                                      MediaState nextMediaState,
                                      GPIOUserEvent gpioUserEvent,
                                      bool useFirstGPIOInput)
        {
            BPEventDlg dlg = new BPEventDlg(_playlist,
                                            AllDisplayedMediaStates,
                                            sourceMediaStates);
            dlg.Owner = this._mainWindow;

            // The dialog's source label shows either the single state's name or a placeholder when
            // the event is added to several states.
            if (sourceMediaStates.Count > 1)
            {
                dlg.Source = "<multiple states>";
            }
            else
            {
                dlg.Source = sourceMediaStates[0].Name;
            }

            if (useFirstGPIOInput)
            {
                // When asked, the sign's first GPIO input replaces the event's own button number
                // as the dialog's starting value.
                int firstGPIOInput =  Sign.CurrentSign.FirstGPIOInput;
                dlg.ButtonNumber = firstGPIOInput.ToString();
            }
            else
            {
                dlg.ButtonNumber = gpioUserEvent.ButtonNumber;
            }
            dlg.ButtonDirection = gpioUserEvent.ButtonDirection;
           
            dlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);

            dlg.BPConfiguration = gpioUserEvent.InputConfiguration;
           
            bool? result = dlg.ShowDialog();

            // Only an OK result (true) adds anything. Cancel or close returns null or false, and
            // nothing changes.
            if (result == true)
            {
                gpioUserEvent.ButtonNumber = dlg.ButtonNumber;
                gpioUserEvent.ButtonDirection = dlg.ButtonDirection;
                gpioUserEvent.InputConfiguration = dlg.BPConfiguration;

                string zoneEventType = dlg.DisplayMode;
                MediaState m = null;
                bool previousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out m, out previousState, out remainOnCurrentStateActions);
                // With no target state, or with the previous state chosen as the target, the
                // dialog's display mode is replaced by "displayLabel".
                if (m == null || previousState == true)
                    zoneEventType = "displayLabel";

                // Every source is checked for legality, duplicates and command validity before
                // anything is added. The first failure returns before the undo snapshot, so the
                // sources are never partly updated and no empty undo entry is left.
                foreach (MediaState ms in sourceMediaStates)
                {
                    if (!IsTransitionLegal(ms, 
                                           gpioUserEvent.UserEventName, 
                                           m, 
                                           null, 
                                           dlg.FenmeTecCmds,
                                           true,
                                           null))
                    {
                        return;
                    }

                    // Duplicates are found by event name, button number and button direction. The
                    // same button with a different direction is not a duplicate.
                    if (IsDuplicateEvent(ms,
                                           null,
                                           gpioUserEvent.UserEventName,
                                           gpioUserEvent.ButtonNumber,
                                           gpioUserEvent.ButtonDirection))
                    {
                        return;
                    }

                    List<FenmeTecCmd> lstBScmds = dlg.FenmeTecCmds;
                    if (!AreCmdsLegal(lstBScmds))
                    {
                        return;
                    }
                
                }

                // One snapshot, taken after every check has passed, lets a single undo remove the
                // transitions for all sources.
                UndoMgr.SnapshotForUndo();
                foreach (MediaState ms in sourceMediaStates)
                {
                    // All transitions get the same command list, display mode, label location and
                    // conditional targets from the dialog.
                    Transition t = new Transition(ms, 
                                                  gpioUserEvent, 
                                                  m, 
                                                  dlg.FenmeTecCmds, 
                                                  zoneEventType, 
                                                  dlg.LabelLocation);

                    t.TargetMediaStateIsPreviousState = previousState;
                    t.RemainOnCurrentStateActions = remainOnCurrentStateActions;

                    t.ConditionalTargets = dlg.ConditionalTargets;
                    ms.AddTransitionOut(t);
                    // With no target state, only the outgoing side is registered. The transition
                    // exists on the source alone.
                    if (m != null)
                    {
                        m.AddTransitionIn(t);
                    }
                    DrawEvent(t, true);
                }
            }

        }  //  AddGPIOUserEvent

        /// <summary>
        /// Same flow as AddGPIOUserEvent, with a button panel event. The dialog is also given
        /// bpUserEvent, and the chosen button number and configuration are copied back into it on
        /// OK.
        /// </summary>
        private void AddBPTransition(List<MediaState> sourceMediaStates, 
                                     MediaState nextMediaState,
                                     BPUserEvent bpUserEvent)
        {
            BPEventDlg dlg = new BPEventDlg(_playlist,
                                            AllDisplayedMediaStates,
                                            sourceMediaStates,
                                            bpUserEvent);
            dlg.Owner = this._mainWindow;

            if (sourceMediaStates.Count > 1)
            {
                dlg.Source = "<multiple states>";
            }
            else
            {
                dlg.Source = sourceMediaStates[0].Name;
            }

            dlg.ButtonNumber = bpUserEvent.ButtonNumber;

            dlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
            dlg.BPConfiguration = bpUserEvent.BPConfiguration;
           
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                bpUserEvent.ButtonNumber = dlg.ButtonNumber;
                bpUserEvent.BPConfiguration = dlg.BPConfiguration;

                string zoneEventType = dlg.DisplayMode;
                MediaState m = null;
                bool previousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out m, out previousState, out remainOnCurrentStateActions);
                if (m == null || previousState == true)
                    zoneEventType = "displayLabel";

                foreach (MediaState ms in sourceMediaStates)
                {
                    if (!IsTransitionLegal(ms, 
                                           bpUserEvent.UserEventName, 
                                           m, 
                                           null, 
                                           dlg.FenmeTecCmds,
                                           true,
                                           null))
                    {
                        return;
                    }

                    // The duplicate key uses the integer value of BPIndex in place of a direction.
                    // The same button number on panels with different indexes counts as a
                    // different event.
                    if (IsDuplicateEvent(ms,
                                           null,
                                           bpUserEvent.UserEventName,
                                           bpUserEvent.ButtonNumber,
                                           ((int)bpUserEvent.BPIndex).ToString()))
                    {
                        return;
                    }

                    List<FenmeTecCmd> lstBScmds = dlg.FenmeTecCmds;
                    if (!AreCmdsLegal(lstBScmds))
                    {
                        return;
                    }
                
                }

                // Reached only when every source passed all three checks, so the single undo entry
                // covers all the new transitions.
                UndoMgr.SnapshotForUndo();
                foreach (MediaState ms in sourceMediaStates)
                {
                    Transition t = new Transition(ms, 
                                                  bpUserEvent, 
                                                  m, 
                                                  dlg.FenmeTecCmds, 
                                                  zoneEventType, 
                                                  dlg.LabelLocation);

                    t.TargetMediaStateIsPreviousState = previousState;
                    t.RemainOnCurrentStateActions = remainOnCurrentStateActions;

                    t.ConditionalTargets = dlg.ConditionalTargets;
                    ms.AddTransitionOut(t);
                    if (m != null)
                    {
                        m.AddTransitionIn(t);
                    }
                    DrawEvent(t, true);
                }
            }

        }  //  AddBPTransition

        /// <summary>
        /// Shows the time clock dialog and builds a TimeClockEvent from it. Unlike the button
        /// handlers, it checks only the command list, not per-state legality or duplicates. The
        /// list of source states must not be empty.
        /// </summary>
        private void AddTimeClockEventTransition(List<MediaState> sourceMediaStates, 
                                                 MediaState nextMediaState)
        {
            TimeClockEventDlg dlg = new TimeClockEventDlg(_playlist,
                                                        AllDisplayedMediaStates,
                                                        sourceMediaStates);
            dlg.Owner = this._mainWindow;

            if (sourceMediaStates.Count > 1)
            {
                dlg.Source = "<multiple states>";
            }
            else
            {
                dlg.Source = sourceMediaStates[0].Name;
            }

            dlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
           
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                // Exactly one schedule spec is set. A single date/time is given either directly or
                // by user variable; otherwise it is daily once, or, when neither flag is set,
                // daily periodic with start, end and interval.
                TimeClockEvent timeClockEvent = new TimeClockEvent();
                if (dlg.SingleDateTimeEvent)
                {
                    if (dlg.SingleDateTimeSpecific)
                    {
                        TimeClockDateTime singleDateTimeEvent = new TimeClockDateTime();
                        singleDateTimeEvent.DateTime = dlg.SingleDateTimeEventDateTime;
                        timeClockEvent.TimeClockEventSpec = singleDateTimeEvent;
                    }
                    else
                    {
                        TimeClockDateTimeByUserVariable singleDateTimeEvent = new TimeClockDateTimeByUserVariable();
                        singleDateTimeEvent.UserVariableName = dlg.SingleDateTimeUserVariable;
                        timeClockEvent.TimeClockEventSpec = singleDateTimeEvent;
                    }
                }
                else if (dlg.DailyEventOnce)
                {
                    TimeClockDailyOnce dailyOnceEvent = new TimeClockDailyOnce();
                    dailyOnceEvent.DaysOfWeek = dlg.DailyEventDaysOfWeek;
                    dailyOnceEvent.EventTime = dlg.DailyEventOnceTime;
                    timeClockEvent.TimeClockEventSpec = dailyOnceEvent;
                }
                else
                {
                    TimeClockDailyPeriodic dailyPeriodicEvent = new TimeClockDailyPeriodic();
                    dailyPeriodicEvent.DaysOfWeek = dlg.DailyEventDaysOfWeek;
                    dailyPeriodicEvent.StartTime = dlg.DailyEventPeriodicStartTime;
                    dailyPeriodicEvent.EndTime = dlg.DailyEventPeriodicEndTime;
                    dailyPeriodicEvent.IntervalTime = dlg.DailyEventPeriodicInterval;
                    timeClockEvent.TimeClockEventSpec = dailyPeriodicEvent;
                }

                string zoneEventType = dlg.DisplayMode;
                MediaState m = null;
                bool previousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out m, out previousState, out remainOnCurrentStateActions);
                // Same rule as the other handlers: no target, or a previous-state target, forces
                // "displayLabel".
                if (m == null || previousState == true)
                    zoneEventType = "displayLabel";

                // A failing command list returns before the user event is registered and before
                // the snapshot, so nothing is recorded.
                List<FenmeTecCmd> lstBScmds = dlg.FenmeTecCmds;
                if (!AreCmdsLegal(lstBScmds))
                {
                    return;
                }

                // save as user event?
                UserDefinedEvent userEvent = null;
                // When saved as a user event, the time clock event is wrapped in a named
                // UserDefinedEvent and added to the current sign. This happens before
                // UndoMgr.SnapshotForUndo is called.
                if (dlg.SaveAsUserEvent)
                {
                    userEvent = new UserDefinedEvent();
                    userEvent.Name = dlg.UserEventName;
                    userEvent.UserEvents.Add(timeClockEvent);

                    List<UserDefinedEvent> lstUserEvents = new List<UserDefinedEvent>();
                    lstUserEvents.Add(userEvent);
                    Sign.CurrentSign.AddUserDefinedEvents(lstUserEvents);
                }

                UndoMgr.SnapshotForUndo();
                foreach (MediaState ms in sourceMediaStates)
                {
                    // The saved user event, when there is one, is used in place of the bare time
                    // clock event, so every transition refers to the named event.
                    BSEvent eventToUse = null;
                    if (dlg.SaveAsUserEvent)
                        eventToUse = userEvent;
                    else
                        eventToUse = timeClockEvent;
   
                    Transition t = new Transition(ms, 
                                                  eventToUse, 
                                                  m, 
                                                  dlg.FenmeTecCmds, 
                                                  zoneEventType, 
                                                  dlg.LabelLocation);

                    t.TargetMediaStateIsPreviousState = previousState;
                    t.RemainOnCurrentStateActions = remainOnCurrentStateActions;

                    t.ConditionalTargets = dlg.ConditionalTargets;
                    ms.AddTransitionOut(t);
                    if (m != null)
                    {
                        m.AddTransitionIn(t);
                    }
                    DrawEvent(t, true);
                }
            }

        }  //  AddTimeClockEventTransition
 
        /// <summary>
        /// Shows the aux dialog for connect or disconnect, and on OK adds one transition per source
        /// with a new event of the matching subclass. Only the first source state is passed to the
        /// dialog's constructor, so the list must hold at least one state.
        /// </summary>
        private void AddAuxConnectDisconnectTransition(bool connect, 
                                                       List<MediaState> sourceMediaStates, 
                                                       MediaState nextMediaState)
        {
            AuxConnectDisconnectDlg dlg = new AuxConnectDisconnectDlg(connect, 
                                                                      _playlist,
                                                                      AllDisplayedMediaStates,
                                                                      sourceMediaStates[0]);
            dlg.Owner = this._mainWindow;
            // The dialog opens with the first audio connector preset, and the chosen connector is
            // copied into the new event on OK.
            dlg.AudioConnector = AuxConnectDisconnectUserEvent.AudioConnectorType.Aux300Audio1;

            if (sourceMediaStates.Count > 1)
            {
                dlg.Source = "<multiple states>";
            }
            else
            {
                dlg.Source = sourceMediaStates[0].Name;
            }

            dlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
           
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                AuxConnectDisconnectUserEvent auxConnectionChangeEvent = null;
                if (connect)
                {
                    auxConnectionChangeEvent = new AuxConnectUserEvent();
                }
                else
                {
                    auxConnectionChangeEvent = new AuxDisconnectUserEvent();
                }
                auxConnectionChangeEvent.AudioConnector = dlg.AudioConnector;

                string zoneEventType = dlg.DisplayMode;
                MediaState m = null;
                bool previousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out m, out previousState, out remainOnCurrentStateActions);
                if (m == null || previousState == true)
                    zoneEventType = "displayLabel";

                // The name matches the strings ExecuteMouseUp dispatches on, so duplicates are
                // found against aux events of the same kind only.
                string eventName = (connect) ? "auxConnectUserEvent" : "auxDisconnectUserEvent";

                // make sure transition is not a duplicate for any of the selected states
                foreach (MediaState ms in sourceMediaStates)
                {
                    // The duplicate key is the connector's enum name. Connect and disconnect on
                    // the same connector are different events, because their names differ.
                    if (IsDuplicateEvent(ms,
                                           null,
                                           eventName,
                                           auxConnectionChangeEvent.AudioConnector.ToString(),
                                           null))
                    {
                        return;
                    }
                }

                List<FenmeTecCmd> lstBScmds = dlg.FenmeTecCmds;
                if (!AreCmdsLegal(lstBScmds))
                {
                    return;
                }

                UndoMgr.SnapshotForUndo();
                foreach (MediaState ms in sourceMediaStates)
                {
                    Transition t = new Transition(ms, 
                                                  auxConnectionChangeEvent, 
                                                  m, 
                                                  dlg.FenmeTecCmds, 
                                                  zoneEventType, 
                                                  dlg.LabelLocation);

                    t.TargetMediaStateIsPreviousState = previousState;
                    t.RemainOnCurrentStateActions = remainOnCurrentStateActions;

                    t.ConditionalTargets = dlg.ConditionalTargets;
                    ms.AddTransitionOut(t);
                    if (m != null)
                    {
                        m.AddTransitionIn(t);
                    }
                    DrawEvent(t, true);
                }
            }

        }  //  AddAuxConnectDisconnectTransition

        /// <summary>
        /// Adds a plugin message transition for each source state. It stops with a message box
        /// before any dialog opens when the current sign has no script plugins.
        /// </summary>
        private void AddPluginMessageEventTransition(List<MediaState> sourceMediaStates, 
                                                     MediaState nextMediaState)
        {
            if (Sign.CurrentSign.ScriptPluginSet.ScriptPlugins.Count == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AddScriptPlugin"), "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            PluginMessageEventDlg dlg = new PluginMessageEventDlg(_playlist,
                                                                  AllDisplayedMediaStates,
                                                                  sourceMediaStates);
            dlg.Owner = this._mainWindow;

            if (sourceMediaStates.Count > 1)
            {
                dlg.Source = "<multiple states>";
            }
            else
            {
                dlg.Source = sourceMediaStates[0].Name;
            }

            dlg.SetNextMediaState(nextMediaState, false, TransitionRemainOnCurrentStateActions.None);
           
            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                // The event records which plugin and which message the dialog chose. One instance
                // is shared by all the transitions created below.
                PluginMessageEvent pluginMessageEvent = new PluginMessageEvent();
                pluginMessageEvent.Name = dlg.PluginName;
                pluginMessageEvent.Message = dlg.PluginMessage;

                string zoneEventType = dlg.DisplayMode;
                MediaState m = null;
                bool previousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentStateActions;
                dlg.GetNextMediaState(out m, out previousState, out remainOnCurrentStateActions);
                if (m == null || previousState == true)
                    zoneEventType = "displayLabel";

                List<FenmeTecCmd> lstBScmds = dlg.FenmeTecCmds;
                if (!AreCmdsLegal(lstBScmds))
                {
                    return;
                }

                UndoMgr.SnapshotForUndo();
                foreach (MediaState ms in sourceMediaStates)
                {
                    Transition t = new Transition(ms, 
                                                  pluginMessageEvent, 
                                                  m, 
                                                  dlg.FenmeTecCmds, 
                                                  zoneEventType, 
                                                  dlg.LabelLocation);

                    t.TargetMediaStateIsPreviousState = previousState;
                    t.RemainOnCurrentStateActions = remainOnCurrentStateActions;
                    t.ConditionalTargets = dlg.ConditionalTargets;
                    // Plugin message transitions also carry the dialog's settings for storing the
                    // incoming message, or its wildcard part, in user variables.
                    t.AssignInputToVariable = dlg.AssignInputToVariable;
                    t.VariableToAssign = dlg.VariableToAssign;
                    t.AssignWildcardToVariable = dlg.AssignWildcardToVariable;
                    t.VariableToAssignFromWildcard = dlg.VariableToAssignFromWildcard;
                    ms.AddTransitionOut(t);
                    if (m != null)
                    {
                        m.AddTransitionIn(t);
                    }
                    DrawEvent(t, true);
                }
            }

        }  //  AddPluginMessageEventTransition

    } // class InteractivePlaylist

}  // namespace BrightAuthor
