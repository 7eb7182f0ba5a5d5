/*
 * Handles the interactive playlist canvas: it checks whether an event may be added to a media
 * state, tracks which media states and which single transition are selected, works out mouse
 * actions and cursors over selected states, and deletes selections. Media state selection is kept
 * in _selections, keyed by index into AllDisplayedMediaStates, so every lookup depends on that
 * collection's current order. Deletion runs from DeleteSelection through DeleteSelectedMediaStates
 * and DeleteMediaState to DeleteTransition, which collect the surviving states whose transitions
 * need redrawing. RefreshGraphics then redraws the connecting lines and resets the initial-state
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        /// <summary>
        /// Checks whether userEventName may be added as a transition out of mediaState. Each
        /// rejection shows a localized error box and returns false. Any event name not tested
        /// below, including "synchronize" when the sign is not an enhanced-sync master, is allowed.
        /// </summary>
        bool IsEventLegal(MediaState mediaState, string userEventName)
        {
            // mediaEnd is allowed only for media that reaches an end: the listed item types,
            // play-file items with MediaType video or audio, and media list items with MediaType
            // allMedia, video or audio. An image play-file item, for example, fails every
            // exclusion and is rejected.
            if (userEventName == "mediaEnd") {
                if ((! (mediaState.MediaPlaylistItem is VideoPlaylistItem)) &&
                    (! (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is AudioPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is SignChannelPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is PlayFilePlaylistItem && (mediaState.MediaPlaylistItem as PlayFilePlaylistItem).MediaType =="video")) &&
                    (!(mediaState.MediaPlaylistItem is PlayFilePlaylistItem && (mediaState.MediaPlaylistItem as PlayFilePlaylistItem).MediaType == "audio")) &&
                    (!(mediaState.MediaPlaylistItem is MediaListPlaylistItem && (mediaState.MediaPlaylistItem as MediaListPlaylistItem).MediaType == "allMedia")) &&
                    (!(mediaState.MediaPlaylistItem is MediaListPlaylistItem && (mediaState.MediaPlaylistItem as MediaListPlaylistItem).MediaType == "video")) &&
                    (!(mediaState.MediaPlaylistItem is MediaListPlaylistItem && (mediaState.MediaPlaylistItem as MediaListPlaylistItem).MediaType == "audio")) &&
                    (!(mediaState.MediaPlaylistItem is MRSSDataFeedPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is LocalizedPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is MjpegPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is RFInputPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is RFScanPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is StreamPlaylistItem)) &&
                    (!(mediaState.MediaPlaylistItem is SuperStatePlaylistItem)) ) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("MediaEndRestriction"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                // A state may have at most one mediaEnd transition, so an existing one blocks
                // adding another.
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.IsEventType("mediaEnd")) {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("OnlyOneMediaEndEvent"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }
            else if (userEventName == "mediaListEnd") {
                // mediaListEnd is meaningful only for media list items, and like mediaEnd it may
                // appear only once per state.
                if (!(mediaState.MediaPlaylistItem is MediaListPlaylistItem)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("MediaListEndRestriction"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;                    
                }
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.IsEventType("mediaListEnd")) {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("OnlyOneMediaListEndEvent"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }
            else if (userEventName == "success" || userEventName == "fail") {
                // success and fail apply only to XModem items. Each may appear once, but a state
                // can hold one success and one fail, because the duplicate check matches
                // userEventName itself.
                if (!(mediaState.MediaPlaylistItem is XModemPlaylistItem)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("SuccessFailRestriction"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.IsEventType(userEventName)) {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("OnlyOneEventThisType"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }                
            }
            else if (userEventName == "timeout") {
                // timeout is allowed for any item type but only once per state.
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.IsEventType(userEventName)) {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("EventAlreadyExists"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }
            else if (userEventName == "audioTimeCodeEvent") {
                // Audio time code events need an audio item.
                if (!(mediaState.MediaPlaylistItem is AudioPlaylistItem)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("AudioTimeCodeRestriction"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }

                // This check uses the content editor's current zone, not the item: even a valid
                // audio item is rejected when that zone's type is "EnhancedAudio".
                if (_contentEditor.CurrentZone.ZoneType == "EnhancedAudio") {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AudioTimeCodeZoneRestriction"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            else if (userEventName == "videoTimeCodeEvent") {
                // Video time code events need a video item and carry no once-per-state limit here.
                if (!(mediaState.MediaPlaylistItem is VideoPlaylistItem)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("VideoTimeCodeRestriction"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            else if (userEventName == "quietUserEvent" || userEventName == "loudUserEvent") {
                // quiet and loud events apply only to TripleUSB items, and each may be added once.
                if (!(mediaState.MediaPlaylistItem is TripleUSBPlaylistItem)) {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("EventOnlyAppliedToTripleUSB"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.IsEventType(userEventName)) {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("OnlyOneEventThisType"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }
            else if (userEventName == "rectangularTouchEvent") {
                // Touch events are allowed everywhere except on event handler and super state
                // items. The switch on the runtime type name picks the message for each case.
                if (mediaState.MediaPlaylistItem is EventHandlerPlaylistItem || mediaState.MediaPlaylistItem is SuperStatePlaylistItem) {
                    string messageString = string.Empty;
                    switch (mediaState.MediaPlaylistItem.GetType().Name) {
                        case "EventHandlerPlaylistItem":
                            messageString = BrightAuthorUtils.GetLocalizedString("TouchEventRestrictionEventHandler");
                            break;
                        case "SuperStatePlaylistItem":
                            messageString = BrightAuthorUtils.GetLocalizedString("TouchEventRestrictionSuperState");
                            break;
                    }
                    MessageBox.Show(string.Format(messageString, mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
            }
            else if (userEventName == "synchronize" && Sign.CurrentSign.EnableEnhancedSynchronization && Sign.CurrentSign.DeviceIsSyncMaster) {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAddSyncEventMaster"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Redraws the connecting lines before the marker pass, so the ID graphics and transition
        /// initial flags are set on the freshly drawn lines.
        /// </summary>
        void RefreshGraphics()
        {
            RedrawConnectingLines();
            RefreshMediaStateIDGraphicsVisibility();
        }

        /// <summary>
        /// Runs in two passes, and their order matters. The first pass marks only InitialMediaState
        /// as initial and hides ID graphics on every other displayed state. The second pass then
        /// shows them again on any displayed state that is the target of a "displayLabel"
        /// transition, so a labelled target keeps its ID graphics.
        /// </summary>
        void RefreshMediaStateIDGraphicsVisibility()
        {
            foreach (MediaState mediaState in AllDisplayedMediaStates) {
                if (mediaState == InitialMediaState) {
                    mediaState.InitialState = true;
                    mediaState.ShowIDGraphics();
                }
                else {
                    mediaState.InitialState = false;
                    mediaState.HideIDGraphics();
                }
            }

            // This pass walks every state in the playlist, not only the displayed ones, so a
            // transition coming from an undisplayed state can still expose the ID graphics of a
            // displayed target.
            foreach (MediaState mediaState in _playlist.AllMediaStates) {
                foreach (Transition transition in mediaState.TransitionsOut) {
                    if (transition.DisplayMode == "displayLabel") {
                        if (transition.TargetMediaState != null && AllDisplayedMediaStates.Contains(transition.TargetMediaState)) {
                            transition.TargetMediaState.ShowIDGraphics();
                        }
                        // The transition's initial flag is updated only when its source is
                        // displayed. It is true only when its target is displayed and is the
                        // initial state.
                        if (AllDisplayedMediaStates.Contains(transition.SourceMediaState)) {
                            if (transition.TargetMediaState != null &&
                                AllDisplayedMediaStates.Contains(transition.TargetMediaState) &&
                                InitialMediaState == transition.TargetMediaState ) {
                                transition.InitialState = true;
                            }
                            else {
                                transition.InitialState = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both kinds of selection, the media states and the single transition.
        /// </summary>
        public void DeselectAll()
        {
            DeselectAllMediaStates();
            DeselectTransition();
        }

        /// <summary>
        /// Decides what a mouse press starts, testing only selected states. A press in a state's
        /// bottom 24-pixel handle starts drawing a transition. A press elsewhere in a state starts
        /// a drag, and a press anywhere else does nothing.
        /// </summary>
        MouseUseType GetMouseUse(double mouseX, double mouseY)
        {
            if (NumberOfMediaStatesSelected() == 0) return MouseUseType.Inactive;

            // first check to see if over the handle of the source media state
            foreach (MediaState mediaState in GetSelectedMediaStates()) {
                Rect rect = mediaState.Rect;
                // Example: a state at X=100, Y=50, 80 wide and 60 high has a handle from Y=86 to
                // Y=110. A transition drawn from it starts at (140,110), the bottom centre of the
                // state.
                Rect handleRect = new Rect(rect.X, rect.Y + rect.Height - 24, rect.Width, 24);
                if (handleRect.Contains(mouseX, mouseY)) {
                    // Drawing a transition has side effects: the source state is stored and the
                    // rubber-band line is added to the canvas. Later mouse handling depends on
                    // both.
                    _sourceMediaState = mediaState;
                    _transitionLine.X1 = rect.X + rect.Width / 2;
                    _transitionLine.Y1 = rect.Y + rect.Height;
                    _transitionLine.X2 = mouseX;
                    _transitionLine.Y2 = mouseY;
                    _transitionLine.Stroke = Brushes.Black;
                    _transitionLine.StrokeThickness = 1;
                    _mainWindow.interactiveCanvas.Children.Add(_transitionLine);
                    return MouseUseType.DrawTransition;
                }
                // Because the handle is tested first and lies inside the state, a press in the
                // bottom strip never counts as a drag.
                if (rect.Contains(mouseX, mouseY)) {
                    return MouseUseType.DragState;
                }
            }

            return MouseUseType.Inactive;
        }


        /// <summary>
        /// Hit-tests every displayed state, selected or not, in collection order and returns the
        /// first state containing the point. The out index matches that state's position, which is
        /// the key _selections uses. With no hit, the index is -1 and the result is null.
        /// </summary>
        MediaState IsMouseOverMediaState(double mouseX, double mouseY, out int mediaStateIndex)
        {
            mediaStateIndex = 0;
            foreach (MediaState mediaState in AllDisplayedMediaStates) {
                if (mediaState.Rect.Contains(mouseX, mouseY)) {
                    return mediaState;
                }
                mediaStateIndex++;
            }
            mediaStateIndex = -1;
            return null;
        }

        /// <summary>
        /// Updates the cursor during mouse movement using the same 24-pixel handle geometry as
        /// GetMouseUse. The cursor is Hand over a handle, SizeAll over a state body, and an arrow
        /// otherwise.
        /// </summary>
        void UpdateMouseUse(double mouseX, double mouseY)
        {
            if (NumberOfMediaStatesSelected() == 0) {
                _mainWindow.interactiveCanvas.Cursor = Cursors.Arrow;
                return;
            }

            // While a transition is being drawn, the cursor is left as it is.
            if (_mouseUse == MouseUseType.DrawTransition) return;

            _mainWindow.interactiveCanvas.Cursor = Cursors.Arrow;
            foreach (MediaState mediaState in GetSelectedMediaStates()) {
                Rect rect = mediaState.Rect;
                Rect handleRect = new Rect(rect.X, rect.Y + rect.Height - 24, rect.Width, 24);
                if (handleRect.Contains(mouseX, mouseY)) {
                    _mainWindow.interactiveCanvas.Cursor = Cursors.Hand;
                    return;
                }
                if (rect.Contains(mouseX, mouseY)) {
                    _mainWindow.interactiveCanvas.Cursor = Cursors.SizeAll;
                    return;
                }
            }
        }

        /// <summary>
        /// Brings every displayed state's highlight into line with _selections. Call it after any
        /// change to the selection.
        /// </summary>
        void UpdateMediaStateSelectionGraphics()
        {
            List<MediaState> selectedMediaStates = GetSelectedMediaStates();

            if (AllDisplayedMediaStates != null) {
                foreach (MediaState mediaState in AllDisplayedMediaStates) {
                    if (selectedMediaStates.Contains(mediaState)) {
                        mediaState.ShowAsSelected(true);
                    }
                    else {
                        mediaState.ShowAsSelected(false);
                    }
                }
            }
        }

        void DeselectAllMediaStates()
        {
            // Clearing by index must happen whenever AllDisplayedMediaStates changes order or
            // size, because stored indices would otherwise point to the wrong states.
            _selections.Clear();

            UpdateMediaStateSelectionGraphics();

            _mainWindow.interactiveCanvas.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Replaces any existing selection with this single index. Its stored value is the
        /// selection count at the time it was added, which is 0 here.
        /// </summary>
        void SelectMediaState(int mediaStateIndex)
        {
            _selections.Clear();
            _selections.Add(mediaStateIndex, _selections.Count);

            UpdateMediaStateSelectionGraphics();
        }

        /// <summary>
        /// Adds an index to the current selection. Callers must not pass an index that is already
        /// selected, because it is used as a key. Highlights are not refreshed here.
        /// </summary>
        void SelectAdditionalMediaState(int mediaStateIndex)
        {
            _selections.Add(mediaStateIndex, _selections.Count);
        }

        /// <summary>
        /// Selects every displayed state. Indices already selected are skipped so no key is added
        /// twice, and the existing entries keep their stored values.
        /// </summary>
        void SelectAllMediaStates()
        {
            int mediaStateIndex = 0;
            foreach (MediaState mediaState in AllDisplayedMediaStates) {
                if (!MediaStateIsSelected(mediaStateIndex)) {
                    _selections.Add(mediaStateIndex, _selections.Count);
                }
                mediaStateIndex++;
            }

            UpdateMediaStateSelectionGraphics();
        }

        public Transition GetSelectedTransition()
        {
            return _selectedTransition;
        }

        public bool TransitionSelected()
        {
            return _selectedTransition != null;
        }

        /// <summary>
        /// Removes the highlight from the selected transition before clearing the reference. It is
        /// safe to call when nothing is selected.
        /// </summary>
        void DeselectTransition()
        {
            if (_selectedTransition != null) {
                _selectedTransition.ShowAsSelected(false);
            }
            _selectedTransition = null;

        }

        /// <summary>
        /// Only one transition can be selected at a time. This method does not clear the previous
        /// highlight, so callers should deselect first.
        /// </summary>
        void SelectTransition(Transition transition)
        {
            _selectedTransition = transition;
            _selectedTransition.ShowAsSelected(true);
        }

        bool MediaStateIsSelected(int mediaStateIndex)
        {
            return _selections.ContainsKey(mediaStateIndex);
        }

        public int NumberOfMediaStatesSelected()
        {
            return _selections.Count;
        }

        public bool SingleMediaStateIsSelected()
        {
            return NumberOfMediaStatesSelected() == 1;
        }

        /// <summary>
        /// Adds the index when it is absent and removes it when it is present, as a modifier-click
        /// would, then refreshes the highlights.
        /// </summary>
        void ToggleSelectionState(int mediaStateIndex)
        {
            if (_selections.ContainsKey(mediaStateIndex)) {
                _selections.Remove(mediaStateIndex);
            }
            else {
                _selections.Add(mediaStateIndex, _selections.Count);
            }

            if (SingleMediaStateIsSelected()) {
                mediaStateIndex = GetSelectedMediaStateIndex();
            }

            UpdateMediaStateSelectionGraphics();
        }

        /// <summary>
        /// Returns the index of the single selected state, or -1 when zero or more than one state
        /// is selected.
        /// </summary>
        int GetSelectedMediaStateIndex()
        {
            if (!SingleMediaStateIsSelected()) return -1;

            foreach (int mediaStateIndex in _selections.Keys) {
                return mediaStateIndex; // should only be 1 in dictionary
            }
            return -1; // shouldn't get here
        }

        /// <summary>
        /// Maps the selected indices to state objects. The returned list is new, so callers can
        /// delete those states while iterating it even though that shifts the indices. With no
        /// displayed states, it is empty.
        /// </summary>
        public List<MediaState> GetSelectedMediaStates()
        {
            List<MediaState> selectedMediaStates = new List<MediaState>();
            if (AllDisplayedMediaStates != null) {
                foreach (int mediaStateIndex in _selections.Keys) {
                    MediaState mediaState = AllDisplayedMediaStates[mediaStateIndex];
                    selectedMediaStates.Add(mediaState);
                }
            }
            return selectedMediaStates;
        }

        /// <summary>
        /// Reports, with a message box, whether adding userDefinedEvent to mediaState would
        /// duplicate an existing transition. It matches first by user-defined event name, then by
        /// each component event checked separately.
        /// </summary>
        bool IsDuplicateUserDefinedEvent(MediaState mediaState, UserDefinedEvent userDefinedEvent)
        {
            foreach (Transition transition in mediaState.TransitionsOut) {
                if (transition.BSEvent is UserDefinedEvent && ((transition.BSEvent as UserDefinedEvent).Name == userDefinedEvent.Name)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("EventAlreadyExists"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return true;
                }
            }

            // Each component is reduced to an event name and two parameter strings, depending on
            // its type. For a BP event, these are the button number and the numeric BP index; for
            // GPIO, the button number and direction. Unrecognised component types compare with
            // empty parameters.
            foreach (UserEvent userEvent in userDefinedEvent.UserEvents) {

                string parameter = string.Empty;
                string parameter2 = string.Empty;

                if (userEvent is BPUserEvent) {
                    BPUserEvent bpUserEvent = userEvent as BPUserEvent;
                    parameter = bpUserEvent.ButtonNumber;
                    parameter2 = ((int)bpUserEvent.BPIndex).ToString();
                }
                else if (userEvent is GPIOUserEvent) {
                    GPIOUserEvent gpioUserEvent = userEvent as GPIOUserEvent;
                    parameter = gpioUserEvent.ButtonNumber;
                    parameter2 = gpioUserEvent.ButtonDirection;
                }
                else if (userEvent is TwoParameterUserEvent) {
                    parameter = (userEvent as TwoParameterUserEvent).Parameter;
                    parameter2 = (userEvent as TwoParameterUserEvent).Parameter2;
                }
                else if (userEvent is SimpleUserEvent) {
                    parameter = (userEvent as SimpleUserEvent).Parameter;
                }
                else if (userEvent is UDPEvent) {
                    parameter = (userEvent as UDPEvent).Parameter;
                }

                // Passing null ignores no transition, so every existing outgoing transition is
                // compared.
                if (IsDuplicateEvent(mediaState, null, userEvent.UserEventName, parameter, parameter2)) return true;
            }

            return false;
        }

        /// <summary>
        /// Finds an outgoing transition of mediaState that carries the same event and parameters.
        /// transitionToIgnore lets a transition being edited skip comparison with itself. The first
        /// match shows an error and returns true.
        /// </summary>
        bool IsDuplicateEvent(MediaState mediaState,  Transition transitionToIgnore, string userEventName, string parameter, string parameter2)
        {
            foreach (Transition transition in mediaState.TransitionsOut) {
                if (transition != transitionToIgnore && transition.IsDuplicateEvent(userEventName, parameter, parameter2)) {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("EventAlreadyExists"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Tests whether the line from (x1,y1) to (x2,y2) passes through any state's top or bottom
        /// edge. It solves y = m·x + b for the x where the line meets each edge's Y, then checks
        /// that this x lies strictly inside the state and that the edge's Y lies within the line's
        /// vertical span.
        /// </summary>
        public static bool DoesTransitionOverlapMediaState(ObservableCollection<MediaState> allMediaStates, double x1, double y1, double x2, double y2)
        {
            bool isHorizontalLine = true;
            double m = 0, b = 0;
            // When x1 equals x2, no slope exists, and the crossing x is x1 for both edges.
            if (x1 != x2) {
                isHorizontalLine = false;
                m = (y2 - y1) / (x2 - x1);
                b = y1 - m * x1;
            }

            // The Y range is ordered so the span test works whichever endpoint is lower.
            double transitionMinY = y1;
            double transitionMaxY = y2;
            if (transitionMinY > transitionMaxY) {
                transitionMinY = y2;
                transitionMaxY = y1;
            }

            foreach (MediaState ms in allMediaStates) {

                double mediaStateYLine1;
                double mediaStateYLine2;

                double msY1 = ms.Rect.Top;
                double msY2 = ms.Rect.Bottom;

                if (!isHorizontalLine) {
                    mediaStateYLine1 = (msY1 - b) / m;
                    mediaStateYLine2 = (msY2 - b) / m;
                }
                else {
                    mediaStateYLine1 = x1;
                    mediaStateYLine2 = x1;
                }

                // Example: the line (0,0)-(100,100) gives m=1, b=0. For a state at X=20, Y=30, 20
                // wide and 10 high, the top edge is crossed at x=30, which lies inside 20..40, and
                // Y=30 lies within 0..100, so the result is true.
                if (mediaStateYLine1 > ms.Rect.X) {
                    if (mediaStateYLine1 < ms.Rect.X + ms.Rect.Width) {
                        if (msY1 >= transitionMinY && msY1 <= transitionMaxY)
                            return true;
                    }
                }
                // The bottom edge is tested the same way, so a line that crosses only the bottom
                // edge is still caught. Crossings of the left and right sides alone are not
                // tested.
                if (mediaStateYLine2 > ms.Rect.X) {
                    if (mediaStateYLine2 < ms.Rect.X + ms.Rect.Width) {
                        if (msY2 >= transitionMinY && msY2 <= transitionMaxY)
                            return true;
                    }
                }

            }

            return false;
        }

        /// <summary>
        /// States are deleted before the transition, and RefreshGraphics runs last so lines and
        /// initial markers reflect the final layout.
        /// </summary>
        void DeleteSelection()
        {
            DeleteSelectedMediaStates();
            DeleteSelectedTransition();
            RefreshGraphics();
        }

        void DeleteSelectedTransition()
        {
            Transition transition = GetSelectedTransition();
            if (transition != null) {
                // Transitions triggered by an interactive menu enter event cannot be deleted here.
                // The user is told, and the transition stays selected.
                if (transition.BSEvent is InteractiveMenuEnterEvent) {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DeleteEnterTransition"), "Delete", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                ExecuteDeleteTransition(transition);
                DeselectTransition();
            }
        }

        /// <summary>
        /// Deletes one transition without touching internal transitions, then redraws the
        /// transitions of the surviving displayed states it was attached to.
        /// </summary>
        public void ExecuteDeleteTransition(Transition transition)
        {
            List<MediaState> mediaStatesToRedraw = new List<MediaState>();
            DeleteTransition(transition, mediaStatesToRedraw, false);

            // redraw the media state affected by the transition removal
            List<MediaState> mediaStatesToShow = new List<MediaState>();

            ObservableCollection<MediaState> allDisplayedMediaStates = AllDisplayedMediaStates;

            foreach (MediaState ms in mediaStatesToRedraw) {
                if (allDisplayedMediaStates.Contains(ms)) {
                    mediaStatesToShow.Add(ms);
                }
            }

            foreach (MediaState mediaState in mediaStatesToShow) {
                RedrawMediaStateTransitions(mediaState);
            }
        }

        /// <summary>
        /// Deletes each selected state with its transitions. If the initial state was among them,
        /// the first remaining state becomes initial. Finally it redraws the affected survivors and
        /// clears the selection, whose indices no longer match the shrunken collection.
        /// </summary>
        void DeleteSelectedMediaStates()
        {
            List<MediaState> mediaStatesToRedraw = new List<MediaState>();

            foreach (MediaState mediaState in GetSelectedMediaStates()) {
                DeleteMediaState(mediaState, mediaStatesToRedraw);
            }

            // if the initial state was deleted, make the first remaining state the initial state
            if (InitialMediaState == null && AllDisplayedMediaStates.Count > 0) {
                InitialMediaState = AllDisplayedMediaStates[0];
                AllDisplayedMediaStates[0].InitialState = true;
            }

            // redraw the media state affected by the transition removal
            List<MediaState> mediaStatesToShow = new List<MediaState>();
            // States gathered for redrawing may themselves have been deleted later in the loop, so
            // only those still displayed are redrawn.
            foreach (MediaState ms in mediaStatesToRedraw) {
                if (AllDisplayedMediaStates.Contains(ms)) {
                    mediaStatesToShow.Add(ms);
                }
            }

            foreach (MediaState mediaState in mediaStatesToShow) {
                RedrawMediaStateTransitions(mediaState);
            }

            DeselectAllMediaStates();
        }

        /// <summary>
        /// Removes a state together with every transition into or out of it. The transitions are
        /// copied to a separate collection first, because DeleteTransition removes them from
        /// TransitionsOut and TransitionsIn, which could not be changed while being enumerated.
        /// </summary>
        void DeleteMediaState(MediaState mediaState, List<MediaState> mediaStatesToRedraw)
        {
            ObservableCollection<Transition> transitionsToRemove = new ObservableCollection<Transition>();
            foreach (Transition transition in mediaState.TransitionsOut) {
                transitionsToRemove.Add(transition);
            }
            foreach (Transition transition in mediaState.TransitionsIn) {
                // A transition from the state back to itself appears in both lists. The Contains
                // check keeps it from being deleted twice.
                if (!transitionsToRemove.Contains(transition))
                    transitionsToRemove.Add(transition);
            }

            foreach (Transition transition in transitionsToRemove) {
                DeleteTransition(transition, mediaStatesToRedraw, true);
            }

            mediaState.RemoveAllGraphics(_mainWindow.interactiveCanvas);


            // Clearing InitialMediaState tells DeleteSelectedMediaStates to choose a new initial
            // state.
            if (mediaState == InitialMediaState) InitialMediaState = null;

            AllDisplayedMediaStates.Remove(mediaState);
            // since multimedia states are removed, we need to get rid of any unused "image buffer" files
            Sign.RemoveImageBufferOrphanedFiles();
        }


        /// <summary>
        /// Removes the transition's graphics, then removes it from the in and out lists of every
        /// displayed state. Each state that held it is recorded once in mediaStatesToRedraw. When
        /// deleteInternalTransitions is true, the source state's internal copy is deleted as well.
        /// </summary>
        void DeleteTransition(Transition transition, List<MediaState> mediaStatesToRedraw, bool deleteInternalTransitions)
        {
            transition.RemoveGraphics(_mainWindow.interactiveCanvas);

            foreach (MediaState mediaState in AllDisplayedMediaStates) {
                if (deleteInternalTransitions && transition.SourceMediaState != null) transition.SourceMediaState.DeleteInternalTransition(transition);

                bool foundOut = mediaState.TransitionsOut.Remove(transition);
                bool foundIn = mediaState.TransitionsIn.Remove(transition);

                if ((foundOut || foundIn) && !mediaStatesToRedraw.Contains(mediaState)) {
                    mediaStatesToRedraw.Add(mediaState);
                }
            }
        }

    }
}
