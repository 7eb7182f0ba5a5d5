/*
 * Edits the rectangular touch regions of one media state, each tied to its own transition, over a
 * scaled preview of that state's media. Region geometry is kept in zone units while the canvas
 * works in pixels, and scaleFactor, set in Initialize, converts between them: mouse positions are
 * multiplied by it and drawing divides by it. The constructor gathers the state's rectangular
 * touch transitions into _allTouchRegions, and _activeTouchRegionIndex names the one bound to the
 * editing controls (rectangle, text boxes, target selector, commands, display mode, user event
 * fields). Before another region becomes active, CaptureActiveTouchData writes the controls back
 * into the current one, and a failed command validation stops the switch. The edited list is
 * exposed through AllTouchRegions once the OK checks pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Win32;
using System.IO;
using System.ComponentModel;

namespace BrightAuthor
{
    public partial class TouchEventDlg : Window
    {
        /// <summary>
        /// Source of Sign, whose monitor orientation decides how the preview is rotated and whose
        /// video width and height bound the values typed into the text boxes.
        /// </summary>
        private Window1 _mainWindow;
        /// <summary>
        /// Scale mode name compared in Initialize and InitializeGraphics; for video-like items
        /// Initialize may rewrite it to one of the names InitializeGraphics handles.
        /// </summary>
        private string _scaleMode = "";
        private ZonePlaylist _playlist;
        /// <summary>
        /// States shown on the playlist canvas; DisplayMode and NextStateSelectionChanged test
        /// membership in it to choose between a connecting line and a label.
        /// </summary>
        private ObservableCollection<MediaState> _allDisplayedMediaStates;
        private MediaState _sourceMediaState;
        private Zone _zone;
        private Transition _selectedTransition;

        /// <summary>
        /// Preferred canvas width in pixels; scaleFactor starts as the zone width divided by this.
        /// </summary>
        private double canvasWidth = 685;
        /// <summary>
        /// Cap on the canvas height in pixels, replaced in the constructor according to the primary
        /// screen height.
        /// </summary>
        private double maxCanvasHeight = 480;
        /// <summary>
        /// Zone units per canvas pixel. A canvas position times this gives zone units, and zone
        /// units divided by it give canvas pixels.
        /// </summary>
        private double scaleFactor;
        /// <summary>
        /// Region currently being edited, with X, Y, Width and Height in zone units; a new one is
        /// created each time a different region becomes active.
        /// </summary>
        private RectangularTouchRegion rectangularTouchRegion;
        /// <summary>
        /// True while the editing controls are bound to a region. Dragging, text entry and what the
        /// four text boxes show all depend on it.
        /// </summary>
        private bool _regionSelected;

        /// <summary>
        /// One entry per rectangular touch transition of the source state plus any added here; list
        /// order decides which region a click selects where regions overlap.
        /// </summary>
        private List<TouchRegion> _allTouchRegions = new List<TouchRegion>();
        /// <summary>
        /// Index into _allTouchRegions, not into the state's TransitionsOut, of the region bound to
        /// the controls; NO_ITEM_SELECTED when there is none.
        /// </summary>
        private int _activeTouchRegionIndex = EventListBox.NO_ITEM_SELECTED;

        /// <summary>
        /// Drag modes: UpdateMouseUse picks one from where the pointer is, and
        /// canvasTouch_MouseMove applies it while the button is held.
        /// </summary>
        private const int MouseInactive = -1;
        private const int MoveAll = 0;
        private const int ResizeUpperLeft = 1;
        private const int ResizeUpperRight = 2;
        private const int ResizeLowerLeft = 3;
        private const int ResizeLowerRight = 4;
        private const int ResizeLeft = 5;
        private const int ResizeRight = 6;
        private const int ResizeTop = 7;
        private const int ResizeBottom = 8;

        /// <summary>
        /// Current drag mode, one of the constants above.
        /// </summary>
        private int mouseUse = MouseInactive;

        private double hotZoneSize = 5;
        private double scaledHotZoneSize = 5;
        /// <summary>
        /// Smallest width and height, in zone units, a drag can leave; the drag code snaps to them
        /// once a value falls to one below the minimum or less.
        /// </summary>
        private double _minRegionWidth = 15;
        private double _minRegionHeight = 15;

        /// <summary>
        /// True between a mouse down that started a move or resize and the next mouse up.
        /// </summary>
        private bool bUsingMouse;
        private Point ptLast;
        /// <summary>
        /// Mouse position in canvas pixels at mouse down; each move measures its delta from here.
        /// </summary>
        private Point anchorPt;
        /// <summary>
        /// Region geometry at mouse down. Every move computes new geometry from these plus the
        /// total delta, so clamping on one move does not carry into the next.
        /// </summary>
        private double anchorX;
        private double anchorY;
        private double anchorWidth;
        private double anchorHeight;

        /// <summary>
        /// Tab last handled by tcTouchEvent_SelectionChanged, used to ignore repeated notifications
        /// for the same tab.
        /// </summary>
        private int _lastSelectedTabIndex;

        /// <summary>
        /// Holds the saved dialog position and size, restored at construction and refreshed after
        /// tab changes.
        /// </summary>
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();
        
        public TouchEventDlg(Zone zone, ZonePlaylist playlist, ObservableCollection<MediaState> allDisplayedMediaStates, MediaState mediaState, string scaleMode, 
                                Transition selectedTransition)
        {
            _mainWindow = Window1.GetInstance();
            
            this._zone = zone;
            this._playlist = playlist;
            this._allDisplayedMediaStates = allDisplayedMediaStates;
            this._sourceMediaState = mediaState;
            _scaleMode = scaleMode;
            _selectedTransition = selectedTransition;
            
            InitializeComponent();

            // Restores the position and size that Window_Closing stored in settings.
            _dialogTargetLocation.Initialize(BrightAuthor.Properties.Settings.Default.TouchEventDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);
            
            // NextStateSelectionChanged runs when the user picks another target state and
            // recomputes the display mode and label location.
            eventNavigation.DisplayCompactMode();
            eventNavigation.SetDelegates(NextStateSelectionChanged, null);
            
            // Screens under 800 units tall get a 480-pixel canvas cap; all others get 600.
            if (System.Windows.SystemParameters.PrimaryScreenHeight < 800)
            {
                maxCanvasHeight = 480;
            }
            else if (System.Windows.SystemParameters.PrimaryScreenHeight < 800)
            {
                maxCanvasHeight = 512;
            }
            else
            {
                maxCanvasHeight = 600;
            }

            this._lastSelectedTabIndex = 0;

            // Initial display mode from preferences; CompleteInitialization later replaces it with
            // the active transition's own mode.
            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
            {
                this.DisplayMode = "displayConnectingLine";
            }
            else
            {
                this.DisplayMode = "displayLabel";
            }

            _activeTouchRegionIndex = EventListBox.NO_ITEM_SELECTED;
            // Counts only rectangular touch transitions, so the index matches positions in
            // _allTouchRegions. If selectedTransition is not one of them, no region is active and
            // CompleteInitialization adds a region covering the whole zone.
            int eventIndx = 0;
            foreach (Transition transition in this._sourceMediaState.TransitionsOut)
            {
                if (transition.BSEvent is RectangularTouchUserEvent)
                {
                    TouchRegion touchRegion = new TouchRegion();
                    // The region works on the transition returned by CloneSetSourceAndTarget, not
                    // on the entry in TransitionsOut itself.
                    touchRegion.Transition = transition.CloneSetSourceAndTarget();
                    touchRegion.SaveAsUserEvent = false;
                    touchRegion.UserEventName = String.Empty;
                    _allTouchRegions.Add(touchRegion);
                    if (transition == selectedTransition)
                    {
                        _activeTouchRegionIndex = eventIndx;
                    }
                    eventIndx++;
                }
            }
            // Must follow the loop, since Initialize ends in CompleteInitialization, which reads
            // _activeTouchRegionIndex to bind the controls.
            this.Initialize();

            this.txtBoxTouchRegionWidth.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Writes the controls into the active region first; if command validation fails the
            // dialog stays open.
            if (this.CaptureActiveTouchData() == false)
            {
                return;
            }

            // check for a missing user event name
            foreach (TouchRegion touchRegion in AllTouchRegions)
            {
                // Every region marked to be saved as a user event needs a name; the first one
                // without keeps the dialog open after the message.
                if (touchRegion.SaveAsUserEvent == true && touchRegion.UserEventName == String.Empty)
                {
                    System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("YouMustSpecifyName"), "BrightAuthor",
                                                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            // Closes the dialog with a true result; AllTouchRegions then holds every region, the
            // inactive ones as captured when the user last left them.
            this.DialogResult = true;
        }

        /// <summary>
        /// Regions edited in this dialog, in list order, including added ones and without deleted
        /// ones.
        /// </summary>
        public List<TouchRegion> AllTouchRegions
        {
            get { return _allTouchRegions; }
        }

        #region TouchRegion stuff
        /// <summary>
        /// Setters for the active region's geometry in zone units: each stores the value, writes
        /// its text box and repaints, and the repaint then rewrites all four boxes from the region.
        /// </summary>
        private double X
        {
            set
            {
                this.rectangularTouchRegion.X = value;
                this.txtBoxTouchRegionXStart.Text = value.ToString();
                this.touchRegion_Paint();
            }

        }

        /// <summary>
        /// Same pattern as X for the top edge.
        /// </summary>
        private double Y
        {
            set
            {
                this.rectangularTouchRegion.Y = value;
                this.txtBoxTouchRegionYStart.Text = value.ToString();
                this.touchRegion_Paint();
            }
        }

        /// <summary>
        /// Same pattern as X for the width.
        /// </summary>
        private double TouchWidth
        {
            set
            {
                this.rectangularTouchRegion.Width = value;
                this.txtBoxTouchRegionWidth.Text = value.ToString();
                this.touchRegion_Paint();
            }
        }

        /// <summary>
        /// Same pattern as X for the height.
        /// </summary>
        private double TouchHeight
        {
            set
            {
                this.rectangularTouchRegion.Height = value;
                this.txtBoxTouchRegionHeight.Text = value.ToString();
                this.touchRegion_Paint();
            }
        }

        /// <summary>
        /// Draws the active region in canvas pixels by dividing its zone-unit geometry by
        /// scaleFactor and truncating, then refreshes the text boxes. Example: X 480 with
        /// scaleFactor 2.803 is drawn at pixel 171.
        /// </summary>
        private void touchRegion_Paint()
        {
            this.rectangularTouchRegion.UpdateDisplay((int)(this.rectangularTouchRegion.X / scaleFactor), (int)(this.rectangularTouchRegion.Y / scaleFactor),
                                                (int)(this.rectangularTouchRegion.Width / scaleFactor), (int)(this.rectangularTouchRegion.Height / scaleFactor));
            UpdateTouchRegionDimensions();
        }

        /// <summary>
        /// The boxes show the zone-unit values truncated, so 959.7 shows as 959, and are blanked
        /// when no region is selected.
        /// </summary>
        private void UpdateTouchRegionDimensions()
        {
            if (this._regionSelected)
            {
                this.txtBoxTouchRegionXStart.Text = ((int)(this.rectangularTouchRegion.X)).ToString();
                this.txtBoxTouchRegionYStart.Text = ((int)(this.rectangularTouchRegion.Y)).ToString();
                this.txtBoxTouchRegionWidth.Text = ((int)(this.rectangularTouchRegion.Width)).ToString();
                this.txtBoxTouchRegionHeight.Text = ((int)(this.rectangularTouchRegion.Height)).ToString();
            }
            else
            {
                this.txtBoxTouchRegionXStart.Text = "";
                this.txtBoxTouchRegionYStart.Text = "";
                this.txtBoxTouchRegionWidth.Text = "";
                this.txtBoxTouchRegionHeight.Text = "";
            }
        }
        #endregion

        /// <summary>
        /// Writes the controls back into the active region's transition: rectangle, target state,
        /// commands, display mode, label location and user event settings. Returns false only when
        /// command validation fails, and then writes nothing; with no active region it writes
        /// nothing and returns true.
        /// </summary>
        private bool CaptureActiveTouchData()
        {
            if (_activeTouchRegionIndex >= 0)
            {
                // Checked before any field is written, so a failure leaves the transition as it
                // was.
                if (this.fenmeTecCommands.Validate() == false)
                {
                    return false;
                }

                List<FenmeTecCmd> cmds = this.FenmeTecCmds;
                
                TouchRegion touchRegion =  _allTouchRegions[_activeTouchRegionIndex];
                
                Transition activeTransition = touchRegion.Transition;
                // The constructor keeps only transitions with a RectangularTouchUserEvent and the
                // add paths create one, so the cast finds an event here.
                RectangularTouchUserEvent bsEvent = activeTransition.BSEvent as RectangularTouchUserEvent;
                bsEvent.X = this.rectangularTouchRegion.X;
                bsEvent.Y = this.rectangularTouchRegion.Y;
                bsEvent.Width = this.rectangularTouchRegion.Width;
                bsEvent.Height = this.rectangularTouchRegion.Height;

                MediaState targetMediaState;
                bool targetMediaStateIsPreviousState;
                TransitionRemainOnCurrentStateActions remainOnCurrentActions = TransitionRemainOnCurrentStateActions.None;
                // Target state, whether it means the previous state, and remain-on-state actions
                // are read from the navigation control.
                this.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);

                activeTransition.TargetMediaState = targetMediaState;
                activeTransition.TargetMediaStateIsPreviousState = targetMediaStateIsPreviousState;
                activeTransition.RemainOnCurrentStateActions = remainOnCurrentActions;

                activeTransition.FenmeTecCmds = cmds; 

                // The DisplayMode getter can yield a label even with the line option checked, when
                // the source or target state is not displayed.
                activeTransition.DisplayMode = this.DisplayMode;
                activeTransition.LabelLocation = this.LabelLocation;

                // Stored per region so the user event fields follow the selection when regions are
                // switched.
                touchRegion.SaveAsUserEvent = (bool)this.cbSaveAsUserEvent.IsChecked;
                touchRegion.UserEventName = this.txtBoxUserEventName.Text;
            }
            return true;
        }

        /// <summary>
        /// Selects a region or starts a drag. A click outside the selected region captures its
        /// data, picks the first region in list order containing the click, redraws the others and
        /// rebinds the controls; a click on empty space leaves nothing selected. A drag begins only
        /// if UpdateMouseUse leaves a cursor other than the arrow.
        /// </summary>
        private void canvasTouch_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus moves to the canvas so canvasTouch_KeyDown receives the Delete key, and the
            // capture keeps moves and the release coming here when the pointer leaves the canvas.
            this.canvasTouch.Focusable = true;
            this.canvasTouch.Focus();
            System.Windows.Input.Mouse.Capture(this.canvasTouch);

            double mouseX = e.GetPosition(this.canvasTouch).X;
            double mouseY = e.GetPosition(this.canvasTouch).Y;

            // Hit tests run in zone units. Example: with scaleFactor 2.803, a click at canvas
            // point (100, 50) tests zone point (280.3, 140.15).
            double scaledX = mouseX * scaleFactor;
            double scaledY = mouseY * scaleFactor;
            Point ptScaledMouse = new Point(scaledX, scaledY);

            if (this._regionSelected == true)  // implies _activeTouchRegionIndex is valid
            {
                // if we have selected a region, was it a mouse up on the selected region?
                // if not, we will need to deselect the region so that the code path in this
                // function selects a new region below this block of code.
                Rect rectBsEvent = new Rect((int)(this.rectangularTouchRegion.X), (int)(this.rectangularTouchRegion.Y),
                                            (int)(this.rectangularTouchRegion.Width), (int)(this.rectangularTouchRegion.Height));
                // Rect.Contains counts points on the edges as inside, and the geometry was
                // truncated to whole units first.
                if (rectBsEvent.Contains(ptScaledMouse))
                {
                    // make sure the selection remains valid
                    this._regionSelected = true;
                }
                else
                {
                    // a different region was selected, need to first clear the selection in order to select it.
                    this._regionSelected = false;
                }
            }

            if (this._regionSelected == false)
            {
                // not using elses because the block of code is deleting the current region when it clears
                // the selection if the mouse click is not on the active region.
                // we can clear the active region only if with have captured the current values.
                // if the capture fails, we abandon the mouse action.
                bool isRegionSelected = false;
                // The previous region's values must be stored before the selection moves,
                // otherwise its unsaved edits would be lost.
                if (this.CaptureActiveTouchData() == false)
                {
                    return;
                }
                
                int eventIndx = 0;
                // Cleared before the search so a click on empty space ends with no active region.
                this._activeTouchRegionIndex = EventListBox.NO_ITEM_SELECTED;
                foreach (TouchRegion touchRegion in _allTouchRegions)
                {
                    RectangularTouchUserEvent bsEvent = touchRegion.Transition.BSEvent as RectangularTouchUserEvent;
                    // Uses the stored event values; the previously active region's values were
                    // just captured, so it is tested with its current geometry.
                    Rect rectBsEvent = new Rect((int)(bsEvent.X), (int)(bsEvent.Y), (int)(bsEvent.Width), (int)(bsEvent.Height));
                    if (rectBsEvent.Contains(ptScaledMouse))
                    {
                        this._activeTouchRegionIndex = eventIndx;

                        isRegionSelected = true;

                        break;
                    }
                    eventIndx++;
                }
                
                // Rebuilds the canvas, keeping only its first child, and draws every region except
                // the newly active one.
                this.DrawUnselectedTouchRegions();

                if (this._activeTouchRegionIndex >= 0)
                {
                    TouchRegion touchRegion = _allTouchRegions[_activeTouchRegionIndex];
                    Transition transition = touchRegion.Transition;
                    RectangularTouchUserEvent bsEvent = transition.BSEvent as RectangularTouchUserEvent;

                    // New editing rectangle on the canvas; the X, Y, width and height setters
                    // below need it to exist.
                    this.rectangularTouchRegion = new RectangularTouchRegion(this.canvasTouch);

                    this.rectangularTouchRegion.X = bsEvent.X;
                    this.rectangularTouchRegion.Y = bsEvent.Y;
                    this.rectangularTouchRegion.Width = bsEvent.Width;
                    this.rectangularTouchRegion.Height = bsEvent.Height;

                    // need to call thse after we've created an empty rectangular region so this.touchRegion_Paint works as expected
                    this.X = bsEvent.X;
                    this.Y = bsEvent.Y;
                    this.TouchWidth = bsEvent.Width;
                    this.TouchHeight = bsEvent.Height;

                    // Loads the region's transition into the navigation, display, commands, label
                    // and conditional target controls.
                    this.SetNextMediaState(transition.TargetMediaState, transition.TargetMediaStateIsPreviousState, transition.RemainOnCurrentStateActions);

                    this.DisplayMode = transition.DisplayMode;
                    this.FenmeTecCmds = transition.FenmeTecCmds;
                    this.LabelLocation = transition.LabelLocation;
                    UpdateConditionalTargetsBtn(transition.ConditionalTargets);

                    // Per-region user event fields follow the selection.
                    this.cbSaveAsUserEvent.IsChecked = touchRegion.SaveAsUserEvent;
                    this.txtBoxUserEventName.Text = touchRegion.UserEventName;
                }
                else
                {
                    // Null disables the conditional targets button while nothing is selected.
                    UpdateConditionalTargetsBtn(null);
                }
                
                // Set only now, after the setters above repainted with the flag still false and
                // blanked the text boxes; the paint below refills them from the region.
                this._regionSelected = isRegionSelected;

                if (this._regionSelected == false)
                {
                    // used to reset the FenmeTecCommands if nothing was selected
                    List<FenmeTecCmd> cmds = new List<FenmeTecCmd>();
                    // Empties the commands control so no region's commands show while nothing is
                    // selected.
                    this.FenmeTecCmds = cmds;
                }

                touchRegion_Paint();
            }
            
            // Chooses the drag mode and cursor for the click point; with nothing selected the
            // cursor becomes the arrow.
            this.UpdateMouseUse(scaledX, scaledY, mouseX, mouseY);

            // An arrow means the click is outside the region and its handles, so no drag starts.
            if (this.canvasTouch.Cursor == System.Windows.Input.Cursors.Arrow)
            {
                return;
            }

            // ptLast, anchorPt and the anchor geometry capture the starting state the drag is
            // measured from.
            this.bUsingMouse = true;
            this.ptLast.X = e.GetPosition(this.canvasTouch).X;
            this.ptLast.Y = e.GetPosition(this.canvasTouch).Y;
            this.anchorPt.X = e.GetPosition(this.canvasTouch).X;
            this.anchorPt.Y = e.GetPosition(this.canvasTouch).Y;
            this.anchorX = this.rectangularTouchRegion.X;
            this.anchorY = this.rectangularTouchRegion.Y;
            this.anchorWidth = this.rectangularTouchRegion.Width;
            this.anchorHeight = this.rectangularTouchRegion.Height;
        }

        /// <summary>
        /// Sets mouseUse and the cursor for a pointer position. Inside the region, tested in zone
        /// units, means MoveAll; a handle rectangle of rectangularTouchRegion, tested in canvas
        /// pixels, overrides that, corners before edge midpoints. With nothing selected it only
        /// sets the arrow and leaves mouseUse unchanged.
        /// </summary>
        private void UpdateMouseUse(double scaledX, double scaledY, double mouseX, double mouseY)
        {
            if (this._regionSelected == false)
            {
                this.canvasTouch.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }
            else
            {
                this.mouseUse = MouseInactive;
            }

            // Hot zone size in zone units, from the fixed pixel size times scaleFactor.
            this.scaledHotZoneSize = this.hotZoneSize * this.scaleFactor;

            Rect rect = new Rect((int)(this.rectangularTouchRegion.X), (int)(this.rectangularTouchRegion.Y),
                                (int)(this.rectangularTouchRegion.Width), (int)(this.rectangularTouchRegion.Height));
            if (rect.Contains(new Point(scaledX, scaledY)))
            {
                this.mouseUse = MoveAll;
            }

            Point mousePoint = new Point(mouseX, mouseY);

            if (this.rectangularTouchRegion.RectUpperLeft.Contains(mousePoint))
            {
                this.mouseUse = ResizeUpperLeft;
            }
            else if (this.rectangularTouchRegion.RectUpperRight.Contains(mousePoint))
            {
                this.mouseUse = ResizeUpperRight;
            }
            else if (this.rectangularTouchRegion.RectLowerRight.Contains(mousePoint))
            {
                this.mouseUse = ResizeLowerRight;
            }
            else if (this.rectangularTouchRegion.RectLowerLeft.Contains(mousePoint))
            {
                this.mouseUse = ResizeLowerLeft;
            }
            else if (this.rectangularTouchRegion.RectMiddleTop.Contains(mousePoint))
            {
                this.mouseUse = ResizeTop;
            }
            else if (this.rectangularTouchRegion.RectMiddleBottom.Contains(mousePoint))
            {
                this.mouseUse = ResizeBottom;
            }
            else if (this.rectangularTouchRegion.RectMiddleLeft.Contains(mousePoint))
            {
                this.mouseUse = ResizeLeft;
            }
            else if (this.rectangularTouchRegion.RectMiddleRight.Contains(mousePoint))
            {
                this.mouseUse = ResizeRight;
            }

            // Corners get diagonal cursors, top and bottom vertical, left and right horizontal;
            // MouseInactive gets the arrow that canvasTouch_MouseDown treats as no drag.
            switch (this.mouseUse)
            {
                case MouseInactive:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.Arrow;
                    break;
                case MoveAll:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeAll;
                    break;
                case ResizeTop:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNS;
                    break;
                case ResizeBottom:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNS;
                    break;
                case ResizeLeft:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeWE;
                    break;
                case ResizeRight:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeWE;
                    break;
                case ResizeUpperLeft:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                    break;
                case ResizeUpperRight:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNESW;
                    break;
                case ResizeLowerLeft:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNESW;
                    break;
                case ResizeLowerRight:
                    this.canvasTouch.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// While dragging, recomputes the region from the geometry at mouse down plus the scaled
        /// distance moved, clamped to the zone and the minimum size; otherwise only updates the
        /// hover cursor.
        /// </summary>
        private void canvasTouch_MouseMove(object sender, MouseEventArgs e)
        {
            if (this._regionSelected == false)
            {
                this.canvasTouch.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            double mouseX = e.GetPosition(this.canvasTouch).X;
            double mouseY = e.GetPosition(this.canvasTouch).Y;

            double scaledX = mouseX * scaleFactor;
            double scaledY = mouseY * scaleFactor;

            if (bUsingMouse == true)
            {
                // Delta from the mouse-down point, not from the previous move.
                double deltaX = mouseX - this.anchorPt.X;
                double deltaY = mouseY - this.anchorPt.Y;

                double scaledDeltaX = deltaX * scaleFactor;
                double scaledDeltaY = deltaY * scaleFactor;

                double newX = this.rectangularTouchRegion.X;
                double newY = this.rectangularTouchRegion.Y;
                double newWidth = this.rectangularTouchRegion.Width;
                double newHeight = this.rectangularTouchRegion.Height;

                switch (mouseUse)
                {
                    // Moves without resizing, keeping the region inside the zone. Example: zone
                    // width 1920, region width 400, anchorX 1400 and delta +300 give 1700, whose
                    // right edge 2100 passes 1920, so X becomes 1520.
                    case MoveAll:
                        newX = this.anchorX + scaledDeltaX;
                        if (newX < 0)
                        {
                            newX = 0;
                        }
                        else if ((newX + newWidth) >= this._zone.Width)
                        {
                            newX = this._zone.Width - newWidth;
                        }
                            
                        newY = this.anchorY + scaledDeltaY;
                        if (newY < 0)
                        {
                            newY = 0;
                        }
                        else if ((newY + newHeight) >= this._zone.Height)
                        {
                            newY = this._zone.Height - newHeight;
                        }
                        
                        break;

                    // Left and top edges follow the pointer while the right and bottom edges stay
                    // put. Example for X: anchorX 100, anchorWidth 200, delta -150 gives X -50, so
                    // the delta is cut to -100, X becomes 0 and width 300, right edge still 300.
                    // Delta +195 would leave width 5, so X becomes 285 and width 15.
                    case ResizeUpperLeft:
                        newX = this.anchorX + scaledDeltaX;
                        if (newX < 0)
                        {
                            scaledDeltaX = scaledDeltaX - newX;
                            newX = 0;
                        }
                        newWidth = this.anchorWidth - scaledDeltaX;
                        if (newWidth <= _minRegionWidth - 1)
                        {
                            newX = newX + newWidth - _minRegionWidth;
                            newWidth = _minRegionWidth;
                        }
                            
                        newY = this.anchorY + scaledDeltaY;
                        if (newY < 0)
                        {
                            scaledDeltaY = scaledDeltaY - newY;
                            newY = 0;
                        }
                        newHeight = this.anchorHeight - scaledDeltaY;
                        if (newHeight <= _minRegionHeight - 1)
                        {
                            newY = newY + newHeight - _minRegionHeight;
                            newHeight = _minRegionHeight;
                        } 

                        break;

                    // Right edge follows the pointer up to the zone width, measured from the
                    // region's current X; the top edge moves as in the upper-left case.
                    case ResizeUpperRight:
                        newWidth = this.anchorWidth + scaledDeltaX;
                        if ((newX + newWidth) >= this._zone.Width)
                        {
                            newWidth = this._zone.Width - newX;
                        }
                        else if (newWidth <= _minRegionWidth - 1)
                        {
                            newWidth = _minRegionWidth;
                        }

                        newY = this.anchorY + scaledDeltaY;
                        if (newY < 0)
                        {
                            scaledDeltaY = scaledDeltaY - newY;
                            newY = 0;
                        }
                        newHeight = this.anchorHeight - scaledDeltaY;
                        if (newHeight <= _minRegionHeight - 1)
                        {
                            newY = newY + newHeight - _minRegionHeight;
                            newHeight = _minRegionHeight;
                        } 
                        break;

                    // Left edge moves as in the upper-left case; the bottom edge follows the
                    // pointer up to the zone height.
                    case ResizeLowerLeft:   
                        newX = this.anchorX + scaledDeltaX;
                        if (newX < 0)
                        {
                            scaledDeltaX = scaledDeltaX - newX;
                            newX = 0;
                        }
                        newWidth = this.anchorWidth - scaledDeltaX;
                        if (newWidth <= _minRegionWidth - 1)
                        {
                            newX = newX + newWidth - _minRegionWidth;
                            newWidth = _minRegionWidth;
                        }

                        newHeight = this.anchorHeight + scaledDeltaY;
                        if ((newY + newHeight) >= this._zone.Height)
                        {
                            newHeight = this._zone.Height - newY;
                        }
                        else if (newHeight <= _minRegionHeight - 1)
                        {
                            newHeight = _minRegionHeight;
                        } 
                        break;

                    // Only width and height change; the right and bottom edges stop at the zone's
                    // edges and the size stops at the minimum.
                    case ResizeLowerRight:
                        newWidth = this.anchorWidth + scaledDeltaX;
                        if ((newX + newWidth) >= this._zone.Width)
                        {
                            newWidth = this._zone.Width - newX;
                        }
                        else if (newWidth <= _minRegionWidth - 1)
                        {
                            newWidth = _minRegionWidth;
                        }

                        newHeight = this.anchorHeight + scaledDeltaY;
                        if ((newY + newHeight) >= this._zone.Height)
                        {
                            newHeight = this._zone.Height - newY;
                        }
                        else if (newHeight <= _minRegionHeight - 1)
                        {
                            newHeight = _minRegionHeight;
                        } 
                        break;

                    // Left edge only; the right edge stays fixed, as in the upper-left case.
                    case ResizeLeft:   
                        newX = this.anchorX + scaledDeltaX;
                        if (newX < 0)
                        {
                            scaledDeltaX = scaledDeltaX - newX;
                            newX = 0;
                        }
                        newWidth = this.anchorWidth - scaledDeltaX;
                        if (newWidth <= _minRegionWidth - 1)
                        {
                            newX = newX + newWidth - _minRegionWidth;
                            newWidth = _minRegionWidth;
                        }
                        break;

                    // Right edge only, limited by the zone width and the minimum width.
                    case ResizeRight:
                        newWidth = this.anchorWidth + scaledDeltaX;
                        if ((newX + newWidth) >= this._zone.Width)
                        {
                            newWidth = this._zone.Width - newX;
                        }
                        else if (newWidth <= _minRegionWidth - 1)
                        {
                            newWidth = _minRegionWidth;
                        }
                        break;

                    // Top edge only; the bottom edge stays fixed, as in the upper-left case.
                    case ResizeTop:
                        newY = this.anchorY + scaledDeltaY;
                        if (newY < 0)
                        {
                            scaledDeltaY = scaledDeltaY - newY;
                            newY = 0;
                        }
                        newHeight = this.anchorHeight - scaledDeltaY;
                        if (newHeight <= _minRegionHeight - 1)
                        {
                            newY = newY + newHeight - _minRegionHeight;
                            newHeight = _minRegionHeight;
                        } 
                        break;

                    // Bottom edge only, limited by the zone height and the minimum height.
                    case ResizeBottom:
                        newHeight = this.anchorHeight + scaledDeltaY;
                        if ((newY + newHeight) >= this._zone.Height)
                        {
                            newHeight = this._zone.Height - newY;
                        }
                        else if (newHeight <= _minRegionHeight - 1)
                        {
                            newHeight = _minRegionHeight;
                        } 
                        break;

                    default:
                        break;
                }

                // The computed geometry replaces the region's and the repaint also refreshes the
                // text boxes.
                this.rectangularTouchRegion.X = newX;
                this.rectangularTouchRegion.Y = newY;
                this.rectangularTouchRegion.Width = newWidth;
                this.rectangularTouchRegion.Height = newHeight;
                touchRegion_Paint();
            }
            else
            {
                // Not dragging, so only the hover cursor changes.
                this.UpdateMouseUse(scaledX, scaledY, mouseX, mouseY);
            }
        }

        /// <summary>
        /// Ends any drag and releases the capture taken at mouse down.
        /// </summary>
        private void canvasTouch_MouseUp(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Input.Mouse.Capture(null);

            this.bUsingMouse = false;
        }

        #region width updating stuff
        /// <summary>
        /// Return commits the typed width; leaving the box commits it as well.
        /// </summary>
        private void txtBoxTouchRegionWidth_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this._regionSelected == false)
            {
                return;
            }

            if (e.Key == Key.Return)
            {
                this.UpdateTouchRegionWidth();
            }
        }

        private void txtBoxTouchRegionWidth_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Also runs with nothing selected; UpdateTouchRegionWidth then returns at once.
            UpdateTouchRegionWidth();
        }

        /// <summary>
        /// Width must be at least 4 and at most the sign's video width minus the region's X.
        /// Example: video width 1920 and X 480 allow 4 to 1440.
        /// </summary>
        private ValidationResult ValidateTouchRegionWidth()
        {
            PositiveIntegerRule aRule = new PositiveIntegerRule();
            int maxWidth = this._mainWindow.Sign.VideoWidth - (int)this.rectangularTouchRegion.X;
            aRule.Max = maxWidth;
            aRule.Min = 4;
            return aRule.Validate(this.txtBoxTouchRegionWidth.Text, null);
        }

        /// <summary>
        /// Applies the typed width if it validates; otherwise shows the error, puts the current
        /// width back in the box and returns focus to it.
        /// </summary>
        private void UpdateTouchRegionWidth()
        {
            if (this._regionSelected == false)
            {
                return;
            }
            
            ValidationResult validationResult = this.ValidateTouchRegionWidth();
            if (validationResult.ErrorContent != null)
            {
                string errorTitle = BrightAuthorUtils.GetLocalizedString("EntryError");
                MessageBoxResult result = System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), errorTitle, 
                                                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txtBoxTouchRegionWidth.Text = ((int)(this.rectangularTouchRegion.Width)).ToString();
                this.txtBoxTouchRegionWidth.Focus();
            }
            else
            {
                // Only reached when the rule reported no error for the text.
                int width = System.Convert.ToInt32(this.txtBoxTouchRegionWidth.Text);
                // Repaints only on a change, so committing the same value again does nothing.
                if (this.rectangularTouchRegion.Width != width)
                {
                    this.rectangularTouchRegion.Width = width;
                    touchRegion_Paint();
                }
            }
        }
        #endregion

        #region height updating stuff
        /// <summary>
        /// Return commits the typed height; leaving the box commits it as well.
        /// </summary>
        private void txtBoxTouchRegionHeight_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this._regionSelected == false)
            {
                return;
            }

            if (e.Key == Key.Return)
            {
                this.UpdateTouchRegionHeight();
            }
        }

        private void txtBoxTouchRegionHeight_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTouchRegionHeight();
        }

        /// <summary>
        /// Height must be at least 4 and at most the sign's video height minus the region's Y.
        /// Example: video height 1080 and Y 270 allow 4 to 810.
        /// </summary>
        private ValidationResult ValidateTouchRegionHeight()
        {
            PositiveIntegerRule aRule = new PositiveIntegerRule();
            int maxHeight = this._mainWindow.Sign.VideoHeight - (int)this.rectangularTouchRegion.Y;
            aRule.Max = maxHeight;
            aRule.Min = 4;
            return aRule.Validate(this.txtBoxTouchRegionHeight.Text, null);
        }

        /// <summary>
        /// Applies the typed height if it validates; otherwise shows the error, restores the
        /// current height and refocuses the box.
        /// </summary>
        private void UpdateTouchRegionHeight()
        {
            if (this._regionSelected == false)
            {
                return;
            }

            ValidationResult validationResult = this.ValidateTouchRegionHeight();
            if (validationResult.ErrorContent != null)
            {
                MessageBoxResult result = System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), 
                                                                BrightAuthorUtils.GetLocalizedString("EntryError"), 
                                                                MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txtBoxTouchRegionHeight.Text = ((int)(this.rectangularTouchRegion.Height)).ToString();
                this.txtBoxTouchRegionHeight.Focus();
            }
            else
            {
                // Only reached when the rule reported no error for the text.
                int height = System.Convert.ToInt32(this.txtBoxTouchRegionHeight.Text);
                if (this.rectangularTouchRegion.Height != height)
                {
                    this.rectangularTouchRegion.Height = height;
                    touchRegion_Paint();
                }
            }
        }
        #endregion

        #region X start updating stuff
        /// <summary>
        /// Return commits the typed X; leaving the box commits it as well.
        /// </summary>
        private void txtBoxTouchRegionXStart_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this._regionSelected == false)
            {
                return;
            }

            if (e.Key == Key.Return)
            {
                this.UpdateTouchRegionX();
            }
        }

        private void txtBoxTouchRegionXStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTouchRegionX();
        }

        /// <summary>
        /// Upper limit is the sign's video width minus the region's width. Example: video width
        /// 1920 and width 960 allow up to 960.
        /// </summary>
        private ValidationResult ValidateTouchRegionX()
        {
            NonNegativeIntegerRule aRule = new NonNegativeIntegerRule();
            int maxRegionX = this._mainWindow.Sign.VideoWidth - (int)this.rectangularTouchRegion.Width;
            aRule.Max = maxRegionX;
            return aRule.Validate(this.txtBoxTouchRegionXStart.Text, null);
        }

        /// <summary>
        /// Applies the typed X if it validates; otherwise shows the error, restores the current X
        /// and refocuses the box.
        /// </summary>
        private void UpdateTouchRegionX()
        {
            if (this._regionSelected == false)
            {
                return;
            }

            ValidationResult validationResult = this.ValidateTouchRegionX();
            if (validationResult.ErrorContent != null)
            {
                string errorTitle = BrightAuthorUtils.GetLocalizedString("EntryError");
                MessageBoxResult result = System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), errorTitle, 
                                                                MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txtBoxTouchRegionXStart.Text = ((int)(this.rectangularTouchRegion.X)).ToString();
                this.txtBoxTouchRegionXStart.Focus();
            }
            else
            {
                int xStart = System.Convert.ToInt32(this.txtBoxTouchRegionXStart.Text);
                // Compares the truncated X, so a region at 480.6 with 480 typed stays unchanged.
                if ((int)this.rectangularTouchRegion.X != xStart)
                {
                    this.rectangularTouchRegion.X = xStart;
                    touchRegion_Paint();
                }
            }
        }
        #endregion

        #region Y start updating stuff
        /// <summary>
        /// Return commits the typed Y; leaving the box commits it as well.
        /// </summary>
        private void txtBoxTouchRegionYStart_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (this._regionSelected == false)
            {
                return;
            }

            if (e.Key == Key.Return)
            {
                this.UpdateTouchRegionY();
            }
        }

        private void txtBoxTouchRegionYStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTouchRegionY();
        }

        /// <summary>
        /// Upper limit is the sign's video height minus the region's height. Example: video height
        /// 1080 and height 540 allow up to 540.
        /// </summary>
        private ValidationResult ValidateTouchRegionY()
        {
            NonNegativeIntegerRule aRule = new NonNegativeIntegerRule();
            int maxRegionY = this._mainWindow.Sign.VideoHeight - (int)this.rectangularTouchRegion.Height;
            aRule.Max = maxRegionY;
            return aRule.Validate(this.txtBoxTouchRegionYStart.Text, null);
        }

        /// <summary>
        /// Applies the typed Y if it validates; otherwise shows the error, restores the current Y
        /// and refocuses the box.
        /// </summary>
        private void UpdateTouchRegionY()
        {
            if (this._regionSelected == false)
            {
                return;
            }

            ValidationResult validationResult = this.ValidateTouchRegionY();
            if (validationResult.ErrorContent != null)
            {
                string errorTitle = BrightAuthorUtils.GetLocalizedString("EntryError");
                MessageBoxResult result = System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), errorTitle, 
                                                                MessageBoxButton.OK, MessageBoxImage.Hand);
                this.txtBoxTouchRegionYStart.Text = ((int)(this.rectangularTouchRegion.Y)).ToString();
                this.txtBoxTouchRegionYStart.Focus();
            }
            else
            {
                int yStart = System.Convert.ToInt32(this.txtBoxTouchRegionYStart.Text);
                // Compares the truncated Y, matching what the text box shows.
                if ((int)this.rectangularTouchRegion.Y != yStart)
                {
                    this.rectangularTouchRegion.Y = yStart;
                    touchRegion_Paint();
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads the selected target, whether it means the previous state, and the remain-on-state
        /// actions from the navigation control.
        /// </summary>
        private void GetNextMediaState(out MediaState targetMediaState, out bool targetMediaStateIsPreviousState, out TransitionRemainOnCurrentStateActions remainOnCurrentActions)
        {
            eventNavigation.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
        }

        /// <summary>
        /// Shows a transition's target in the navigation control, which also receives every media
        /// state of the playlist.
        /// </summary>
        public void SetNextMediaState(MediaState targetMediaState, bool targetMediaStateIsPreviousState, TransitionRemainOnCurrentStateActions remainOnCurrentActionse)
        {
            eventNavigation.SetNextMediaState(targetMediaState, targetMediaStateIsPreviousState, remainOnCurrentActionse, _playlist.AllMediaStates);
        }

        /// <summary>
        /// Target currently chosen in the navigation control; newly added regions start with it.
        /// </summary>
        private MediaState NextMediaState
        {
            get { return eventNavigation.NextMediaState; }
        }

        /// <summary>
        /// Commands shown in the commands control; setting replaces what it shows, which is how the
        /// active region's commands are loaded.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecCmds
        {
            get { return fenmeTecCommands.FenmeTecCmds; }
            set { fenmeTecCommands.FenmeTecCmds = value; }
        }

        /// <summary>
        /// Getter gives a connecting line only when that option is checked and both the source
        /// state and the selected target are displayed; every other case yields a label. Setter
        /// selects the line option only for "displayConnectingLine" and the label option for any
        /// other value.
        /// </summary>
        public string DisplayMode
        {
            get
            {
                if (this.rbDisplayConnectingLine.IsChecked == true)
                {
                    if (this._allDisplayedMediaStates.Contains(this._sourceMediaState))
                    {
                        MediaState targetMediaState;
                        bool targetMediaStateIsPreviousState;
                        TransitionRemainOnCurrentStateActions remainOnCurrentActions = TransitionRemainOnCurrentStateActions.None;
                        this.GetNextMediaState(out targetMediaState, out targetMediaStateIsPreviousState, out remainOnCurrentActions);
                        if (targetMediaState != null)
                        {
                            if (this._allDisplayedMediaStates.Contains(targetMediaState))
                            {
                                return "displayConnectingLine";
                            }
                        }
                    }
                    return "displayLabel";
                }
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

        /// <summary>
        /// "bottom" when the bottom option is checked, otherwise "right"; setting any value but
        /// "bottom" selects right.
        /// </summary>
        public string LabelLocation
        {
            get
            {
                if (this.rbLabelBottom.IsChecked == true)
                {
                    return "bottom";
                }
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
        /// Runs when the navigation control changes target. No target means a label. In auto mode
        /// it is a line only when the target is displayed and the path from the source's bottom
        /// centre to the target's top centre overlaps no other displayed state; "label" forces a
        /// label and any other preference a line. Label location always comes from preferences.
        /// </summary>
        private void NextStateSelectionChanged(object o)
        {
            if (o == null)
            {
                this.DisplayMode = "displayLabel";
            }
            else
            {
                if (UserPreferences.TransitionDisplayMode == "auto")
                {
                    MediaState ms = (MediaState)o;
                    bool showAsLabel = true;
                    if (this._allDisplayedMediaStates.Contains(ms))
                    {
                        // label the transition if it passes through any other media state (the 0.1 pixel is so that the media state itself
                        // doesn't get considered as an overlap. we just want mediastates that are entirely within the transition.);
                        showAsLabel = InteractivePlaylist.DoesTransitionOverlapMediaState(this._allDisplayedMediaStates,
                            this._sourceMediaState.Rect.X + (this._sourceMediaState.Rect.Width / 2),
                            this._sourceMediaState.Rect.Bottom + 0.1, ms.Rect.X + (ms.Rect.Width / 2),
                            ms.Rect.Top - 0.1);
                    }
                    if (showAsLabel)
                    {
                        this.DisplayMode = "displayLabel";
                    }
                    else
                    {
                        this.DisplayMode = "displayConnectingLine";
                    }
                }
                else if (UserPreferences.TransitionDisplayMode == "label")
                {
                    this.DisplayMode = "displayLabel";
                }
                else
                {
                    this.DisplayMode = "displayConnectingLine";
                }
            }
            this.LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
        }

        /// <summary>
        /// Sizes the canvas and sets scaleFactor, loads a preview for the source state's media,
        /// lays it out, then binds the active region. Example: zone 1920x1080 gives 1920/685 =
        /// 2.803 and a 685x385 canvas; zone 640x480 gives 0.934, below 1, so with a 480 cap the
        /// canvas is 480 high, scaleFactor becomes 1 and width 640.
        /// </summary>
        private void Initialize()
        {
            double zoneWidth = this._zone.Width;
            double zoneHeight = this._zone.Height;
            this.scaleFactor = zoneWidth / canvasWidth;

            // Keeps the width-based scale only when it does not enlarge the zone and the height
            // fits; otherwise height decides. Example: zone 1080x1920 gives 1.577 and a height of
            // 1217, too tall, so with a 600 cap scaleFactor is 3.2 and the canvas 337.5x600.
            if (this.scaleFactor >= 1 && zoneHeight / this.scaleFactor <= maxCanvasHeight)
            {
                this.canvasTouch.Height = zoneHeight / this.scaleFactor;
            }
            else
            {
                this.canvasTouch.Height = maxCanvasHeight;
                this.scaleFactor = zoneHeight / maxCanvasHeight;
                this.canvasTouch.Width = zoneWidth / scaleFactor;
            }
            
            double imageWidth = 0;
            double imageHeight = 0;
            BitmapSource bitmapSource = null;
            
            // Video-like items show their thumbnail, and their two centred scale modes are mapped
            // to names InitializeGraphics handles.
            if (this._sourceMediaState.MediaPlaylistItem is VideoPlaylistItem 
                    || this._sourceMediaState.MediaPlaylistItem is LiveVideoPlaylistItem 
                    || this._sourceMediaState.MediaPlaylistItem is StreamPlaylistItem
                    || this._sourceMediaState.MediaPlaylistItem is RFInputPlaylistItem)
            {
                if (this._scaleMode == "Fill Screen and Centered")
                {
                    this._scaleMode = "Scale to Fill and Crop";
                }
                else if (this._scaleMode == "Letterboxed and Centered")
                {
                    this._scaleMode = "Scale to Fit";
                }

                bitmapSource = (BitmapSource)this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                
                // rotate the thumbail for portrait display
                if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.Portrait)
                {
                    // Portrait rotates the thumbnail by 270 degrees and PortraitBottomOnRight by
                    // 90, so width and height come from the rotated bitmap's pixels.
                    TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapSource, new RotateTransform(270));
                    imgMedia.Source = rotatedBitmap;

                    bitmapSource = rotatedBitmap;
                    imageWidth = rotatedBitmap.PixelWidth;
                    imageHeight = rotatedBitmap.PixelHeight;
                }
                else if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.PortraitBottomOnRight)
                {
                    TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapSource, new RotateTransform(90));
                    imgMedia.Source = rotatedBitmap;

                    bitmapSource = rotatedBitmap;
                    imageWidth = rotatedBitmap.PixelWidth;
                    imageHeight = rotatedBitmap.PixelHeight;
                }
                else
                {
                    // An unrotated thumbnail reports the ImageSource's Width and Height rather
                    // than pixel counts.
                    imgMedia.Source = this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                    bitmapSource = (BitmapSource)this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                    imageWidth = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Width;
                    imageHeight = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Height;
                }

                MediaPlaylistItem item = this._sourceMediaState.MediaPlaylistItem;
                if (item is VideoPlaylistItem)
                {
                    VideoPlaylistItem vItem = item as VideoPlaylistItem;
                    // For a video whose file exists, a thumbnail is generated and
                    // VideoThumbGenerationComplete lays out the preview again with it; until then
                    // the stored thumbnail is shown.
                    if (File.Exists(vItem.FilePath))
                    {
                        VideoThumbGenerator generator = new VideoThumbGenerator(vItem.FilePath, false, this.VideoThumbGenerationComplete);
                    }
                    else
                    {
                        MessageBoxResult result = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaFileNotFound"), "BrightAuthor",
                                                                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }

            }
            else if (this._sourceMediaState.MediaPlaylistItem is ImagePlaylistItem)
            {
                BitmapImage bitmapImage = new BitmapImage();
                ImagePlaylistItem imageItem = (ImagePlaylistItem)this._sourceMediaState.MediaPlaylistItem;
                // A missing image file shows a message and falls back to the stored thumbnail.
                if (!File.Exists(imageItem.FilePath))
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MediaFileNotFound"), "BrightAuthor",
                                                                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    imgMedia.Source = this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                    bitmapSource = (BitmapSource)this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                    imageWidth = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Width;
                    imageHeight = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Height;
                }
                else
                {
                    // Loads the image from its file path, built as an absolute Uri, and rotates it
                    // for portrait orientations like the video thumbnails.
                    bitmapImage.BeginInit();
                    bitmapImage.UriSource = new System.Uri(imageItem.FilePath, UriKind.Absolute);
                    bitmapImage.EndInit();

                    // rotate the image for portrait display
                    if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.Portrait)
                    {
                        TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapImage, new RotateTransform(270));
                        imgMedia.Source = rotatedBitmap;

                        bitmapSource = rotatedBitmap;
                        imageWidth = rotatedBitmap.PixelWidth;
                        imageHeight = rotatedBitmap.PixelHeight;
                    }
                    else if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.PortraitBottomOnRight)
                    {
                        TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapImage, new RotateTransform(90));
                        imgMedia.Source = rotatedBitmap;

                        bitmapSource = rotatedBitmap;
                        imageWidth = rotatedBitmap.PixelWidth;
                        imageHeight = rotatedBitmap.PixelHeight;
                    }
                    else
                    {
                        imgMedia.Source = bitmapImage;
                        bitmapSource = bitmapImage;
                        imageWidth = bitmapImage.PixelWidth;
                        imageHeight = bitmapImage.PixelHeight;
                    }
                }
            }
            else
            {
                // Any other item shows its stored thumbnail without rotation.
                imgMedia.Source = this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                bitmapSource = (BitmapSource)this._sourceMediaState.MediaPlaylistItem.Thumbnail;
                imageWidth = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Width;
                imageHeight = this._sourceMediaState.MediaPlaylistItem.Thumbnail.Height;
            }

            // Layout uses _scaleMode as possibly rewritten above; CompleteInitialization then
            // binds the active region.
            this.InitializeGraphics(imageWidth, imageHeight, bitmapSource);

            this.CompleteInitialization(zoneWidth, zoneHeight);
        }

        /// <summary>
        /// Positions imgMedia on the canvas for _scaleMode, computing in zone units and dividing by
        /// scaleFactor for canvas pixels. A scale mode not named here leaves the image's layout
        /// unchanged. Also called again when a generated video thumbnail arrives.
        /// </summary>
        private void InitializeGraphics(double imageWidth, double imageHeight, BitmapSource bitmapSource)
        {
            double zoneWidth = this._zone.Width;
            double zoneHeight = this._zone.Height;

            double left = 0;
            double top = 0;

            // An image larger than the zone in either direction is cropped around its centre to
            // the zone on that axis and offset on the other; a smaller one is shown at its own
            // size, centred. Example: 960x540 in a 1920x1080 zone at 2.803 goes at left 171.2, top
            // 96.3, sized 342.5x192.6 pixels.
            if (_scaleMode == "Center Image")
            {
                if (imageWidth > zoneWidth || imageHeight > zoneHeight)
                {
                    int cropLeft = 0;
                    int width = (int)imageWidth;
                    double widthDifference = imageWidth - zoneWidth;
                    if (widthDifference > 0)
                    {
                        // Example: an image 2000 wide in a 1920 zone is cropped by 40 on the left
                        // and keeps 1920.
                        cropLeft = (int)widthDifference / 2;
                        width = (int)zoneWidth;
                    }
                    else
                    {
                        // the image is not wider than the zone, so center it horizontally on the canvas
                        left = (zoneWidth - imageWidth) / 2 / scaleFactor;
                    }

                    int cropTop = 0;
                    int height = (int)imageHeight;
                    double heightDifference = imageHeight - zoneHeight;
                    if (heightDifference > 0)
                    {
                        cropTop = (int)heightDifference / 2;
                        height = (int)zoneHeight;
                        top = 0;
                    }
                    else
                    {
                        // the image is not taller than the zone, so center it vertically on the canvas
                        top = (zoneHeight - imageHeight) / 2 / scaleFactor;
                    }

                    imgMedia.Source = new CroppedBitmap(bitmapSource, new Int32Rect(cropLeft, cropTop, width, height));
                    imgMedia.Width = canvasTouch.Width;
                    imgMedia.Height = canvasTouch.Height;
                    this.imgMedia.SetValue(Canvas.TopProperty, top);
                    this.imgMedia.SetValue(Canvas.LeftProperty, left);
                }
                else
                {
                    left = (zoneWidth - imageWidth) / 2 / scaleFactor;
                    top = (zoneHeight - imageHeight) / 2 / scaleFactor;
                    this.imgMedia.Width = imageWidth / scaleFactor;
                    this.imgMedia.Height = imageHeight / scaleFactor;
                    this.imgMedia.SetValue(Canvas.TopProperty, top);
                    this.imgMedia.SetValue(Canvas.LeftProperty, left);
                }
            }
            else if (_scaleMode == "Scale to Fill")
            {
                // Stretch.Fill fills the whole canvas regardless of aspect ratio.
                imgMedia.Stretch = Stretch.Fill;
                imgMedia.Width = canvasTouch.Width;
                imgMedia.Height = canvasTouch.Height;
            }
            else if (_scaleMode == "Scale to Fit")
            {
                // Each ratio compares image to zone on one axis; the larger decides which axis
                // fills the canvas, and the other is centred. Example: image 1920x800 in zone
                // 1920x1080 gives 1 and 0.741, so width fills the canvas, height is 800/2.803 =
                // 285.4 and top (385.3 - 285.4)/2 = 50.
                double zoneAspecRatio = imageWidth / zoneWidth;
                double zoneAspecRatio1 = imageHeight / zoneHeight;

                if (zoneAspecRatio > zoneAspecRatio1)
                {
                    left = 0;
                    double heightFactor = imageHeight / zoneAspecRatio;
                    imgMedia.Width = canvasTouch.Width;
                    imgMedia.Height = heightFactor / scaleFactor;
                    top = (canvasTouch.Height - imgMedia.Height) / 2;
                }
                else
                {
                    top = 0;
                    double widthFactor = imageWidth / zoneAspecRatio1;
                    imgMedia.Height = canvasTouch.Height;
                    imgMedia.Width = widthFactor / scaleFactor;
                    left = (canvasTouch.Width - imgMedia.Width) / 2;
                }
                this.imgMedia.SetValue(Canvas.TopProperty, top);
                this.imgMedia.SetValue(Canvas.LeftProperty, left);
            }
            else if (_scaleMode == "Scale to Fill and Crop")
            {
                double x = 0;
                double y = 0;
                double croppedWidth = 0;
                double croppedHeight = 0;
                // Crops the image around its centre to the zone's shape, then fills the canvas.
                // Example: image 2000x1000 in zone 1920x1080 gives ratios 1.042 and 0.926; s is
                // 2160, cropped width 1920/2160*2000 = 1777 and x 111.5, so 1777x1000 matches the
                // zone's 1920:1080 shape.
                double zoneAspecRatio = imageWidth / zoneWidth;
                double zoneAspecRatio1 = imageHeight / zoneHeight;

                if (zoneAspecRatio > zoneAspecRatio1)
                {
                    double s = imageWidth / zoneAspecRatio1;
                    croppedWidth = (int)(zoneWidth / s * imageWidth);
                    x = (imageWidth - croppedWidth) / 2;
                    croppedHeight = imageHeight;
                }
                else
                {
                    // Same as above with the axes swapped: the height is cut to the zone's shape
                    // and y centres the cut.
                    double s = imageHeight / zoneAspecRatio;
                    croppedHeight = (int)(zoneHeight / s * imageHeight);
                    y = (imageHeight - croppedHeight) / 2;
                    croppedWidth = imageWidth;
                }

                // Int32Rect truncates the crop's origin and size to whole pixels.
                CroppedBitmap croppedBitmap = new CroppedBitmap(bitmapSource, new Int32Rect((int)x, (int)y, (int)croppedWidth, (int)croppedHeight));
                imgMedia.Source = croppedBitmap;
                imgMedia.Width = canvasTouch.Width;
                imgMedia.Height = canvasTouch.Height;
                this.imgMedia.SetValue(Canvas.TopProperty, top);
                this.imgMedia.SetValue(Canvas.LeftProperty, left);
            }
        }

        /// <summary>
        /// Removes every canvas child after the first, then draws each region other than the active
        /// one from its stored event values in canvas pixels. Callers set _activeTouchRegionIndex
        /// first, since it decides which region is skipped.
        /// </summary>
        private void DrawUnselectedTouchRegions()
        {
            canvasTouch.Children.RemoveRange(1, canvasTouch.Children.Count - 1);
            int eventIndx = 0;
            foreach (TouchRegion touchRegion in _allTouchRegions)
            {
                Transition transition = touchRegion.Transition;
                if (this._activeTouchRegionIndex != eventIndx)
                {
                    RectangularTouchUserEvent bsEvent = transition.BSEvent as RectangularTouchUserEvent;
                    // Each unselected region is two rectangles: a half-transparent light grey fill
                    // with a 2-pixel black border, then a half-transparent light grey dashed
                    // border, 4 on and 4 off, on top.
                    Rectangle rect = new Rectangle();
                    rect.Width = bsEvent.Width / scaleFactor;
                    rect.Height = bsEvent.Height / scaleFactor;
                    rect.SetValue(Canvas.LeftProperty, (bsEvent.X / scaleFactor));
                    rect.SetValue(Canvas.TopProperty, (bsEvent.Y / scaleFactor));
                    
                    rect.StrokeThickness = 2;
                    rect.Fill = new SolidColorBrush(Color.FromArgb(128, 211, 211, 211));
                    rect.Stroke = new SolidColorBrush(Colors.Black);
                    
                    canvasTouch.Children.Add(rect);

                    Rectangle rect1 = new Rectangle();
                    rect1.Width = bsEvent.Width / scaleFactor;
                    rect1.Height = bsEvent.Height / scaleFactor;
                    rect1.SetValue(Canvas.LeftProperty, (bsEvent.X / scaleFactor));
                    rect1.SetValue(Canvas.TopProperty, (bsEvent.Y / scaleFactor));
                    
                    rect1.StrokeThickness = 2;
                    rect1.Stroke = new SolidColorBrush(Color.FromArgb(128, 211, 211, 211));
                    rect1.StrokeDashArray = new DoubleCollection(new List<double>() { 4.0, 4.0 });
                   
                    canvasTouch.Children.Add(rect1);
                }
                eventIndx++;
            }
        }

        /// <summary>
        /// Fills the target list, draws the inactive regions and binds the active one to the
        /// controls, leaving it selected. With no active region it first adds one covering the
        /// whole zone, aimed at the target the navigation control shows.
        /// </summary>
        private void CompleteInitialization(double zoneWidth, double zoneHeight)
        {
            Transition activeTransition = null;
            RectangularTouchUserEvent event1 = null;

            this.eventNavigation.PopulateNextStateComboBox(this._playlist, this._sourceMediaState);
            DrawUnselectedTouchRegions();
            // Created after the canvas is rebuilt so the active region's rectangle is drawn on the
            // current canvas.
            this.rectangularTouchRegion = new RectangularTouchRegion(this.canvasTouch);
            if (this._activeTouchRegionIndex < 0)
            {
                activeTransition = new Transition(this._sourceMediaState, null, null, null, null, null);
                activeTransition.TargetMediaState = this.NextMediaState;
                activeTransition.TargetMediaStateIsPreviousState = false;
                activeTransition.DisplayMode = DisplayMode;
                activeTransition.LabelLocation = LabelLocation;

                this.rectangularTouchRegion.X = 0;
                this.rectangularTouchRegion.Y = 0;
                // Example: zone 1920x1080 gives a region at 0,0 sized 1919x1079.
                this.rectangularTouchRegion.Width = zoneWidth - 1;
                this.rectangularTouchRegion.Height = zoneHeight - 1;

                event1 = new RectangularTouchUserEvent();
                event1.UpdateValues(this.rectangularTouchRegion);
                activeTransition.BSEvent = event1;

                TouchRegion touchRegion = new TouchRegion();
                touchRegion.Transition = activeTransition;
                touchRegion.SaveAsUserEvent = false;
                touchRegion.UserEventName = String.Empty;
                this._allTouchRegions.Add(touchRegion);
                // The new region is last and was not drawn as unselected, since drawing ran while
                // no region was active.
                this._activeTouchRegionIndex = this._allTouchRegions.Count - 1;
            }

            // From here the same steps bind either the preselected region or the one just added.
            activeTransition = this._allTouchRegions[_activeTouchRegionIndex].Transition;

            this.SetNextMediaState(activeTransition.TargetMediaState, activeTransition.TargetMediaStateIsPreviousState, 
                                    activeTransition.RemainOnCurrentStateActions);

            this.DisplayMode = activeTransition.DisplayMode;
            this.FenmeTecCmds = activeTransition.FenmeTecCmds;
            this.LabelLocation = activeTransition.LabelLocation;
            UpdateConditionalTargetsBtn(activeTransition.ConditionalTargets);

            event1 = activeTransition.BSEvent as RectangularTouchUserEvent;
            this.rectangularTouchRegion.X = event1.X;
            this.rectangularTouchRegion.Y = event1.Y;
            this.rectangularTouchRegion.Width = event1.Width;
            this.rectangularTouchRegion.Height = event1.Height;
            // The dialog always opens with a region selected, so the text boxes and drag handles
            // work at once.
            this._regionSelected = true;
            touchRegion_Paint();
        }

        /// <summary>
        /// Receives a generated video thumbnail, applies the same rotation as Initialize and lays
        /// out the preview again. A null thumbnail leaves the current preview in place.
        /// </summary>
        private void VideoThumbGenerationComplete(string path, ImageSource thumb)
        {
            if (thumb != null)
            {
                double imageWidth;
                double imageHeight;
                BitmapSource bitmapSource = (BitmapSource)thumb;

                // rotate the thumbail for portrait display
                if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.Portrait)
                {
                    TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapSource, new RotateTransform(270));
                    imgMedia.Source = rotatedBitmap;

                    bitmapSource = rotatedBitmap;
                    imageWidth = rotatedBitmap.PixelWidth;
                    imageHeight = rotatedBitmap.PixelHeight;
                }
                else if (this._mainWindow.Sign.MonitorOrientation == MonitorOrientation.PortraitBottomOnRight)
                {
                    TransformedBitmap rotatedBitmap = new TransformedBitmap(bitmapSource, new RotateTransform(90));
                    imgMedia.Source = rotatedBitmap;

                    bitmapSource = rotatedBitmap;
                    imageWidth = rotatedBitmap.PixelWidth;
                    imageHeight = rotatedBitmap.PixelHeight;
                }
                else
                {
                    imgMedia.Source = bitmapSource;
                    imageWidth = bitmapSource.PixelWidth;
                    imageHeight = bitmapSource.PixelHeight;
                }

                this.InitializeGraphics(imageWidth, imageHeight, bitmapSource);
            }
        }

        /// <summary>
        /// Swaps the add button's image between the hover and normal resources as the pointer
        /// enters and leaves.
        /// </summary>
        private void btnAddTouchRegion_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image image = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
            this.imgAddTouchRegion.Source = image.Source;
        }

        private void btnAddTouchRegion_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image image = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
            this.imgAddTouchRegion.Source = image.Source;
        }

        /// <summary>
        /// Adds a region centred in the zone at half its size and makes it active. Example: zone
        /// 1920x1080 gives X 480, Y 270, 960x540. The current controls are captured first, and a
        /// failed command validation cancels the add.
        /// </summary>
        private void btnAddTouchRegion_Click(object sender, RoutedEventArgs e)
        {
            if (this.CaptureActiveTouchData() == false)
            {
                return;
            }
            
            Transition activeTransition = new Transition(this._sourceMediaState, null, null, null, null, null);

            TouchRegion touchRegion = new TouchRegion();
            touchRegion.Transition = activeTransition;
            touchRegion.SaveAsUserEvent = false;
            touchRegion.UserEventName = String.Empty;
            this._allTouchRegions.Add(touchRegion);
            // Set before drawing, so the new region is skipped and the previously active one is
            // drawn as unselected.
            this._activeTouchRegionIndex = this._allTouchRegions.Count - 1;

            DrawUnselectedTouchRegions();

            // Starts with whatever target the navigation control already shows.
            activeTransition.TargetMediaState = this.NextMediaState;
            activeTransition.TargetMediaStateIsPreviousState = false;
            
            // Display mode comes from preferences here, not from the previously active region.
            if (UserPreferences.TransitionDisplayMode == "auto" || UserPreferences.TransitionDisplayMode == "line")
            {
                activeTransition.DisplayMode = "displayConnectingLine";
            }
            else
            {
                activeTransition.DisplayMode = "displayLabel";
            }

            activeTransition.LabelLocation = UserPreferences.TransitionDisplayLabelLocation;
            UpdateConditionalTargetsBtn(activeTransition.ConditionalTargets);

            // New editing rectangle for the added region on the rebuilt canvas.
            this.rectangularTouchRegion = new RectangularTouchRegion(this.canvasTouch);

            this.rectangularTouchRegion.X = this._zone.Width / 4;
            this.rectangularTouchRegion.Y = this._zone.Height / 4;
            this.rectangularTouchRegion.Width = this._zone.Width / 2;
            this.rectangularTouchRegion.Height = this._zone.Height / 2;

            RectangularTouchUserEvent bsEvent = new RectangularTouchUserEvent();
            // The new event takes its values from the rectangle just positioned.
            bsEvent.UpdateValues(this.rectangularTouchRegion);

            activeTransition.BSEvent = bsEvent;

            this.SetNextMediaState(activeTransition.TargetMediaState, activeTransition.TargetMediaStateIsPreviousState, 
                                    activeTransition.RemainOnCurrentStateActions);

            this.DisplayMode = activeTransition.DisplayMode;
            this.FenmeTecCmds = activeTransition.FenmeTecCmds;
            this.LabelLocation = activeTransition.LabelLocation;

            this.cbSaveAsUserEvent.IsChecked = false;
            this.txtBoxUserEventName.Text = String.Empty;

            // Selected so dragging and text entry apply to the new region straight away.
            this._regionSelected = true;
            touchRegion_Paint();
        }

        /// <summary>
        /// The Delete key removes the active region after confirmation; only Yes deletes, No and
        /// Cancel keep it.
        /// </summary>
        private void canvasTouch_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key))
            {
                if (this._activeTouchRegionIndex >= 0)
                {
                    MessageBoxResult messageResult = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DeleteTouchRegion"), 
                                                            BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel,
                                                            MessageBoxImage.Question);

                    if (messageResult == MessageBoxResult.Yes)
                    {
                        // After removal nothing is selected, so the commands, conditional targets
                        // button and user event fields are reset and the repaint blanks the text
                        // boxes.
                        this._allTouchRegions.RemoveAt(this._activeTouchRegionIndex);
                        this._activeTouchRegionIndex = EventListBox.NO_ITEM_SELECTED;

                        this.DrawUnselectedTouchRegions();

                        this._regionSelected = false;

                        // reset the FenmeTec fields using an empty list
                        List<FenmeTecCmd> cmds = new List<FenmeTecCmd>();
                        this.FenmeTecCmds = cmds;

                        UpdateConditionalTargetsBtn(null);

                        this.cbSaveAsUserEvent.IsChecked = false;
                        this.txtBoxUserEventName.Text = String.Empty;

                        this.touchRegion_Paint();
                    }
                }
            }
        }

        /// <summary>
        /// The button label gains " **" when the list has entries, and the button is enabled for
        /// any non-null list, even an empty one. Example: two targets show the localized label
        /// followed by " **".
        /// </summary>
        private void UpdateConditionalTargetsBtn(List<ConditionalTarget> conditionalTargets)
        {
            string conditionalRequired = string.Empty;
            if (conditionalTargets != null && conditionalTargets.Count != 0)
            {
                conditionalRequired = " **";
            }
            this.btnSetConditionalTargets.Content = BrightAuthorUtils.GetLocalizedString("SetConditionalTargets") + conditionalRequired;
            this.btnSetConditionalTargets.IsEnabled = (conditionalTargets != null);
        }

        /// <summary>
        /// Edits the active region's conditional targets in a separate dialog working on a copy of
        /// the list, so cancelling changes nothing; on OK the transition's own list is cleared and
        /// refilled in place.
        /// </summary>
        private void btnSetConditionalTargets_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTouchRegionIndex >= 0)
            {
                Transition transition = _allTouchRegions[_activeTouchRegionIndex].Transition;
                ConditionalTargetsDlg conditionalTargetsDlg = new ConditionalTargetsDlg(_playlist, _sourceMediaState);
                conditionalTargetsDlg.Owner = this;

                ObservableCollection<ConditionalTarget> conditionalTargets = new ObservableCollection<ConditionalTarget>();
                foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
                {
                    conditionalTargets.Add(conditionalTarget);
                }
                conditionalTargetsDlg.ConditionalTargets = conditionalTargets;

                if (conditionalTargetsDlg.ShowDialog() == true)
                {
                    List<ConditionalTarget> newTargets = transition.ConditionalTargets;
                    newTargets.Clear();
                    foreach (ConditionalTarget conditionalTarget in conditionalTargetsDlg.ConditionalTargets)
                    {
                        newTargets.Add(conditionalTarget);
                    }

                    UpdateConditionalTargetsBtn(newTargets);
                }
            }
        }

        /// <summary>
        /// The commands tab is index 1. Switching to index 0 validates the commands and stores them
        /// on the active region; switching to index 1 reloads them from it. After a handled switch
        /// the index is recorded and the dialog position refreshed.
        /// </summary>
        private void tcTouchEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // no tab is selected
            if (tcTouchEvent.SelectedIndex == -1)
            {
                return;
            }

            // Note: this event gets sent from the child control one or more times with the same value and several times with 
            // different values, so use the last selected tab index to correctly handle this case
            if (tcTouchEvent.SelectedIndex == _lastSelectedTabIndex)
            {
                return;
            }

            // Leaving the commands tab
            if (tcTouchEvent.SelectedIndex == 0)
            {
                // Cache valid BrightScript commands
                if (this._activeTouchRegionIndex >= 0)
                {
                    // return false for invalid entries so the user can fix their mistake or cancel
                    if (this.fenmeTecCommands.Validate() == false)
                    {
                        // don't change tabs
                        return;
                    }

                    // Stored only after validation passes.
                    List<FenmeTecCmd> cmds = this.FenmeTecCmds;
                    this._allTouchRegions[this._activeTouchRegionIndex].Transition.FenmeTecCmds = cmds;
                }
            }
            // Entering the commands tab
            else if (tcTouchEvent.SelectedIndex == 1)
            {
                // Restore cached valid BrightScript commands
                if (this._activeTouchRegionIndex >= 0)
                {
                    Transition activeTransition = this._allTouchRegions[this._activeTouchRegionIndex].Transition;
                    // Reloads the active region's stored commands into the control.
                    this.FenmeTecCmds = activeTransition.FenmeTecCmds;
                }
            }

            // Remember last selected tab index
            _lastSelectedTabIndex = tcTouchEvent.SelectedIndex;

            TabItemReceivedFocus();
        }
        
        /// <summary>
        /// Applies the position and size restored in the constructor once the window has laid out.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        /// <summary>
        /// Once the window is sized by hand, the commands control's default scroll viewer sizes are
        /// cleared so its scroll area follows the window.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if ((sender as Window).SizeToContent == System.Windows.SizeToContent.Manual)
            {
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                fenmeTecCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        /// <summary>
        /// Saves position and size to settings; the constructor restores them the next time the
        /// dialog opens.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            BrightAuthor.Properties.Settings.Default.TouchEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            BrightAuthor.Properties.Settings.Default.Save();
        }
        
        /// <summary>
        /// Called after a handled tab switch; the window's current position becomes the target
        /// before the layout update, so the dialog stays where it is.
        /// </summary>
        private void TabItemReceivedFocus()
        {
            // the Window size is different after the control tab has changed, but the dialog is positioned based on
            // the Window's original size. So fix up the position based on the last selected position.
            _dialogTargetLocation.X = this.Left;
            _dialogTargetLocation.Y = this.Top;
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }
    }
}
