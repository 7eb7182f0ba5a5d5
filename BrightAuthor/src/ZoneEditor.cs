/*
 * Lets the user lay out a sign's zones on a canvas that shows the sign's screen scaled to fit.
 * Zones are stored in sign pixels in the sign's ZoneList, and _displayedZones mirrors that list
 * entry for entry in the same order. _selections holds indices into both lists. Mouse, keyboard,
 * menu and text-box handlers change DisplayedZone geometry, most of them after an undo snapshot,
 * and then call zonesCanvas_Paint. Paint converts sign pixels to canvas pixels through
 * GetScaleFactor and refreshes the side panels. InitializeLayoutEditor has to run first, and
 * RevisitLayoutEditor rebuilds the canvas each time the editor is shown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Documents;

namespace BrightAuthor
{
	/// <summary>
	/// One instance serves the main window; the widget fields below are copied from it in
	/// InitializeLayoutEditor, so they are null until that method runs.
	/// </summary>
	public class ZoneEditor
	{
		private Window1 _mainWindow;

		private Canvas zonesCanvas;
		private MenuItem menuItemAlign;
		private MenuItem menuItemMakeSameSize;
		private MenuItem menuItemCenterInForm;
		private TextBox txtBoxZoneName;
		private TextBox txtBoxZoneXStart;
		private TextBox txtBoxZoneYStart;
		private TextBox txtBoxZoneWidth;
		private TextBox txtBoxZoneHeight;

		/// <summary>
		/// Size of the resize-handle hit area in canvas pixels; UpdateMouseUse turns it into
		/// scaledHotZoneSize in sign pixels, e.g. 5 at scale factor 2.0 gives 10.
		/// </summary>
		private int hotZoneSize = 5;
		private int scaledHotZoneSize = 5;

		private const int DisplayMargin = 0;

		/// <summary>
		/// True from a mouse-down that starts a move or resize until mouse-up; MouseMove edits
		/// zones only while it is set and otherwise just updates the hover cursor.
		/// </summary>
		private bool bUsingMouse = false;
		/// <summary>
		/// Both points are canvas coordinates; anchorPt is where the current drag is measured from,
		/// and it is moved when a zone is stopped by a screen edge.
		/// </summary>
		private Point ptLast;
		private Point anchorPt;

		/// <summary>
		/// Start positions in sign pixels of every selected zone at mouse-down, in the order
		/// GetSelectedZones returns them; the MoveAll case indexes them in that same order, so the
		/// selection must not change during a drag.
		/// </summary>
		private List<int> zoneAnchorsX;
		private List<int> zoneAnchorsY;
		/// <summary>
		/// Geometry of the clicked zone at mouse-down in sign pixels; the resize cases add the
		/// mouse delta to these, and BoundLowerX/BoundLowerY rebase them when an edge is clamped.
		/// </summary>
		private int anchorX;
		private int anchorY;
		private int anchorWidth;
		private int anchorHeight;

		/// <summary>
		/// Values for mouseUse: the drag action a mouse-down would start, chosen by UpdateMouseUse
		/// from where the pointer is over the selected zone or zones.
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

		private int mouseUse = MouseInactive; 

		/// <summary>
		/// Width and height of one overscan band in sign pixels, set by MonitorOverscanChanged and
		/// divided by the scale factor when zonesCanvas_Paint sizes the shaded bands.
		/// </summary>
		private double _overscanBorderWidth;
		private double _overscanBorderHeight;

		/// <summary>
		/// Sign size in canvas pixels, recomputed on every GetScaleFactor call; MouseMove uses it
		/// to keep anchorPt inside the drawn screen when a zone hits the right or bottom edge.
		/// </summary>
		private int screenWidthInPixels;
		private int screenHeightInPixels;

		/// <summary>
		/// Decoration shapes are built once in the constructor and added back to the canvas on each
		/// RevisitLayoutEditor, because that method clears all canvas children.
		/// </summary>
		Rectangle _monitorRectangle = new Rectangle();
		Rectangle _monitorBackgroundRectangle = new Rectangle();
		Rectangle _monitorOverlay = new Rectangle();

		Rectangle _monitorSafeAreaTop = new Rectangle();
		Rectangle _monitorSafeAreaLeft = new Rectangle();
		Rectangle _monitorSafeAreaRight = new Rectangle();
		Rectangle _monitorSafeAreaBottom = new Rectangle();
		
		/// <summary>
		/// Maps a selected zone index (valid for both _displayedZones and the sign's ZoneList) to
		/// the selection count at the moment it was added; the lowest number marks the reference
		/// zone for the align and same-size commands.
		/// </summary>
		Dictionary<int, int> _selections = new Dictionary<int, int>();
		
		/// <summary>
		/// Add-zone prompt, centered on the screen area only while the sign has no zones.
		/// </summary>
		private Border _borderHint;
		
		/// <summary>
		/// Set by the first undo snapshot of a drag so that one drag makes one undo step;
		/// mouse-down clears it.
		/// </summary>
		private bool _savedZoneChangedCommand;
		
		/// <summary>
		/// False only while InitializeLayoutEditor copies widget references, so a combo selection
		/// change raised during that time is ignored.
		/// </summary>
		bool initializationComplete = true;
		/// <summary>
		/// One entry per zone of the sign's ZoneList, in the same order; it is the zone combo's
		/// ItemsSource, so adding or removing entries also updates that list.
		/// </summary>
		private ObservableCollection<DisplayedZone> _displayedZones = new ObservableCollection<DisplayedZone>();
		
		/// <summary>
		/// Smallest zone size in sign pixels for every type except Clock and Ticker, which use the
		/// larger pair below; applied while resizing by mouse and when checking typed width or
		/// height.
		/// </summary>
		private int _minContentZoneWidth = 25;
		private int _minContentZoneHeight = 25;

		private int _minClockTickerZoneWidth = 100;
		private int _minClockTickerZoneHeight = 50;
		
		/// <summary>
		/// Chip colors per zone type, looked up from window resources in InitializeLayoutEditor and
		/// shown by UpdateZoneLabel.
		/// </summary>
		SolidColorBrush _videoOrImagesBrush;
		SolidColorBrush _imagesBrush;
		SolidColorBrush _tickerBrush;
		SolidColorBrush _clockBrush;
		SolidColorBrush _backgroundImageBrush;
		SolidColorBrush _videoOnlyBrush;
		SolidColorBrush _audioOnlyBrush;
		SolidColorBrush _enhancedAudioBrush;

		/// <summary>
		/// Whether the sign is a mosaic layout; it is read again on init and on each tab visit, and
		/// it turns off video z-order controls, changes the default video zone size and limits
		/// which zone types can be added.
		/// </summary>
		bool _isMosaic;
		
		/// <summary>
		/// Styles the fixed monitor shapes: a grey outline, one shared grey fill for the four
		/// overscan bands, and a translucent gradient with a drop shadow for the overlay drawn over
		/// the zones. Their sizes and positions are set later by zonesCanvas_Paint.
		/// </summary>
		public ZoneEditor()
		{
			_monitorRectangle.StrokeThickness = 2;
			_monitorRectangle.Stroke = new SolidColorBrush(Color.FromArgb(255, 146, 146, 146));

			SolidColorBrush s3 = new SolidColorBrush(Color.FromArgb(255, 180, 180, 180));
			
			_monitorSafeAreaTop.StrokeThickness = 0;
			_monitorSafeAreaTop.Fill = s3;

			_monitorSafeAreaLeft.StrokeThickness = 0;
			_monitorSafeAreaLeft.Fill = s3;
			
			_monitorSafeAreaRight.StrokeThickness = 0;
			_monitorSafeAreaRight.Fill = s3;
			
			_monitorSafeAreaBottom.StrokeThickness = 0;
			_monitorSafeAreaBottom.Fill = s3;
			
			_monitorOverlay.StrokeThickness = 0;
			LinearGradientBrush hgb = new LinearGradientBrush();
			hgb.StartPoint = new Point(0, 0);  
			hgb.EndPoint = new Point(0, 1);

			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(30, 255, 255, 255), 0.0));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(15, 255, 255, 255), 0.33));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(0, 255, 255, 255), 0.5));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(0, 242, 242, 242), 0.505));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(0, 229, 229, 229), 0.51));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(28, 191, 191, 191), 0.755));
			hgb.GradientStops.Add(new GradientStop(Color.FromArgb(56, 154, 154, 154), 1.0));
				
			_monitorOverlay.Fill = hgb;

			DropShadowEffect dse = new DropShadowEffect();
			dse.ShadowDepth = 5;
			dse.Direction = 300;
			dse.Opacity = .2;
			dse.BlurRadius = 5;
			_monitorOverlay.Effect = dse;
		}

		// sub must be called before InitializeComponent, because InitializeComponent may trigger calls into this code
		
		public void InitializeLayoutEditor()
		{
			// initialize anything that doesn't depend on the widgets being fully constructed here

			_mainWindow = Window1.GetInstance();
			// Brushes are fetched by resource key with TryFindResource, which yields null for a
			// missing key rather than throwing; the cast expects each resource to be a
			// SolidColorBrush.
			_isMosaic = _mainWindow.Sign.IsMosaic;
			
			_videoOrImagesBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("VideoOrImagesBrush");
			_imagesBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("ImagesBrush");
			_tickerBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("TickerBrush");
			_clockBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("ClockBrush");
			_backgroundImageBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("BackgroundImageBrush");
			_videoOnlyBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("VideoOnlyBrush");
			_audioOnlyBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("AudioOnlyBrush");
			_enhancedAudioBrush = (SolidColorBrush)_mainWindow.Window.TryFindResource("EnhancedAudioBrush");

			SolidColorBrush brush = (SolidColorBrush)_mainWindow.Window.TryFindResource("LayoutGridBackground");
			_monitorBackgroundRectangle.Fill = brush;			
			
			// Makes cbSignLayoutZoneSelection_SelectionChanged ignore events while the widget
			// fields below are still being filled.
			initializationComplete = false;
			
			zonesCanvas = _mainWindow.zonesCanvas;
			menuItemAlign = _mainWindow.menuItemAlign;
			menuItemMakeSameSize = _mainWindow.menuItemMakeSameSize;
			menuItemCenterInForm = _mainWindow.menuItemCenterInForm;
			txtBoxZoneName = _mainWindow.txtBoxZoneName;
			txtBoxZoneXStart = _mainWindow.txtBoxZoneXStart;
			txtBoxZoneYStart = _mainWindow.txtBoxZoneYStart;
			txtBoxZoneWidth = _mainWindow.txtBoxZoneWidth;
			txtBoxZoneHeight = _mainWindow.txtBoxZoneHeight;

			initializationComplete = true;

			// don't think it's necessary to wait until after full
			// initialization to set focus
			
			zonesCanvas.Focusable = true;
			zonesCanvas.Focus();
		}

		/// <summary>
		/// Wraps a sign zone for drawing on zonesCanvas and appends it, so callers must add zones
		/// in ZoneList order to keep the two lists index-matched.
		/// </summary>
		public DisplayedZone CreateDisplayedZone(Zone zone)
		{
			DisplayedZone displayedZone = new DisplayedZone(zone, zonesCanvas);
			_displayedZones.Add(displayedZone);
			return displayedZone;
		}
		
		// _displayedZones is rebuilt from the sign's zone list each time.
		// The main problem with recreating it is that the new object doesn't maintain the opaque screen
		// effect while resizing etc.
		private void RebuildDisplayedZones() {
			// Without a sign there is nothing to mirror, and the existing displayed zones are
			// kept.
			if (_mainWindow.Sign == null) {
				return;
			}
			// Clearing first and then adding again in ZoneList order restores the one-to-one index
			// match that selection, delete and the zone lookups depend on.
			_displayedZones.Clear();
			foreach (Zone zone in _mainWindow.Sign.ZoneList) {
				CreateDisplayedZone(zone);
			}
		}

		// this is called each time the zone editor tab is selected
		
		public void RevisitLayoutEditor()
		{
			// Mosaic state is read again because the sign may have changed while another tab was
			// shown.
			_isMosaic = _mainWindow.Sign.IsMosaic;

			// Rebinding makes the combo list the current displayed zones; a combo index equals the
			// zone index used in _selections.
			_mainWindow.cbSignLayoutZoneSelection.ItemsSource = _displayedZones;

			// Every child is removed and then added back below in a fixed order; zonesCanvas_Paint
			// then sets explicit z-indexes for the monitor shapes.
			zonesCanvas.Children.Clear();

			Label label = new Label();
			label.Content = BrightAuthorUtils.GetLocalizedString("AddZone");
			label.VerticalAlignment = VerticalAlignment.Center;
			label.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;

			// The hint starts hidden at 0,0; zonesCanvas_Paint centers it and shows it when the
			// zone list is empty, using its measured size.
			_borderHint = new Border();
			_borderHint.BorderBrush = new SolidColorBrush(Colors.DarkGray);
			_borderHint.BorderThickness = new Thickness(2);
			_borderHint.CornerRadius = new CornerRadius(2);
			_borderHint.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
			_borderHint.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
			_borderHint.Width = 128;
			_borderHint.Height = 118;
			_borderHint.Child = label;
			_borderHint.Visibility = Visibility.Hidden;
			zonesCanvas.Children.Add(_borderHint);
			
			zonesCanvas.Children.Add(_monitorRectangle);
			
			zonesCanvas.Children.Add(_monitorBackgroundRectangle);
			
			zonesCanvas.Children.Add(_monitorSafeAreaTop);
			zonesCanvas.Children.Add(_monitorSafeAreaLeft);
			zonesCanvas.Children.Add(_monitorSafeAreaRight);
			zonesCanvas.Children.Add(_monitorSafeAreaBottom);
			
			// Zone visuals are recreated here, after the background and bands and before the
			// overlay that is added next.
			RebuildDisplayedZones();

			zonesCanvas.Children.Add(_monitorOverlay);
			
			// a sign may have no zones left
			if (_displayedZones.Count > 0) SelectZone(0); else DeselectAllZones();
			// The overscan radio buttons follow the sign's stored overscan value.
			SetMonitorScanRadioButtons();

		}

		private void SetMonitorScanRadioButtons()
		{
			if (_mainWindow.Sign == null) {
				return;
			}
			
			// Only the two named values select a safe-area button; any other value, including
			// null, checks the no-overscan button.
			switch(_mainWindow.Sign.MonitorOverscan) {
				case "overscanActionSafe":
					_mainWindow.rbNoOverscan.IsChecked = false;
					_mainWindow.rbOverscanActionSafe.IsChecked = true;
					_mainWindow.rbOverscanTitleSafe.IsChecked = false;
					break;
					
				case "overscanTitleSafe":
					_mainWindow.rbNoOverscan.IsChecked = false;
					_mainWindow.rbOverscanActionSafe.IsChecked = false;
					_mainWindow.rbOverscanTitleSafe.IsChecked = true;
					break;
					
				default:
					_mainWindow.rbNoOverscan.IsChecked = true;
					_mainWindow.rbOverscanActionSafe.IsChecked = false;
					_mainWindow.rbOverscanTitleSafe.IsChecked = false;
					break;
			}
		}
		
		/// <summary>
		/// The canvas can resize before InitializeLayoutEditor sets zonesCanvas, so a null field
		/// means there is nothing to repaint yet.
		/// </summary>
		public void zonesCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if (zonesCanvas == null) {
				return;
			}
			zonesCanvas_Paint();
		}
		
		/// <summary>
		/// Finds the zone under the click and updates the selection by the Control-key rules. When
		/// the pointer is over a move area or a resize handle, it also records the start state that
		/// MouseMove needs for dragging. Capturing the mouse keeps move events coming when the
		/// pointer leaves the canvas.
		/// </summary>
		public void zonesCanvas_MouseDown(object sender, MouseButtonEventArgs e)
		{
			zonesCanvas.Focusable = true;
			zonesCanvas.Focus();
			Mouse.Capture(zonesCanvas);

			int clickX = (int)e.GetPosition(zonesCanvas).X;
			int clickY = (int)e.GetPosition(zonesCanvas).Y;
			
			// The click is converted to sign pixels so it can be compared with zone geometry:
			// canvas (100, 50) at scale factor 2.0 is sign (200, 100).
			float scaleFactor = GetScaleFactor();
			int deviceX = (int)((float)clickX * scaleFactor);
			int deviceY = (int)((float)clickY * scaleFactor);

			int zoneIndex = 0;
			int emphasizedZoneIndex = -1;
			DisplayedZone emphasizedZone = null;
			bool clickIsInAZone = false;
			
			// A later zone in the list that contains the click replaces an earlier one, so
			// overlapping unselected zones resolve to the last one listed. A containing zone that
			// is already selected wins at once and ends the search.
			foreach (DisplayedZone displayedZone in _displayedZones) {

				Rect rect = new Rect(displayedZone.X, displayedZone.Y, displayedZone.Width, displayedZone.Height);
				if (rect.Contains(new Point(deviceX, deviceY))) {
					clickIsInAZone = true;
					if (ZoneIsSelected(zoneIndex)) {
						emphasizedZoneIndex = zoneIndex;
						emphasizedZone = displayedZone;
						break;
					}
					
					emphasizedZoneIndex = zoneIndex;
					emphasizedZone= displayedZone;
				}
				zoneIndex++;
			}
			
			if (clickIsInAZone) {
				// Control toggles the hit zone in or out of the selection. A plain click on a zone
				// that is already selected keeps a multiple selection so the group can be dragged;
				// a plain click on an unselected zone makes it the only selection.
				if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
					ToggleSelectionState(emphasizedZoneIndex);
				}
				else if (!ZoneIsSelected(emphasizedZoneIndex)) {
					SelectZone(emphasizedZoneIndex);
				}
			}
			else {
				// A click on empty screen clears the selection unless Control is held.
				if ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control) {
					DeselectAllZones();
				}
			}
			
			// Sets mouseUse and the cursor from the new selection; a drag starts only when that
			// leaves a non-arrow cursor and the click hit a zone.
			UpdateMouseUse(clickX, clickY);

			// initialize for dragging
			if (zonesCanvas.Cursor != Cursors.Arrow && emphasizedZone != null) {
				bUsingMouse = true;
				// Lets the first MouseMove of this drag take the undo snapshot.
				_savedZoneChangedCommand = false;
				ptLast.X = (int)e.GetPosition(zonesCanvas).X;
				ptLast.Y = (int)e.GetPosition(zonesCanvas).Y;
				anchorPt.X = (int)e.GetPosition(zonesCanvas).X;
				anchorPt.Y = (int)e.GetPosition(zonesCanvas).Y;

				// selected zone gets anchors with a single selection
				zoneAnchorsX = new List<int>();
				zoneAnchorsY = new List<int>();

				// Anchors are stored in GetSelectedZones order, the same order MoveAll walks, so
				// index i here matches the i-th selected zone there.
				foreach (DisplayedZone displayedZone in GetSelectedZones()) {
					zoneAnchorsX.Add(displayedZone.X);
					zoneAnchorsY.Add(displayedZone.Y);
				}

				// The clicked zone's geometry is the base for the resize cases, which occur only
				// when it is the single selected zone.
				anchorX = emphasizedZone.X;
				anchorY = emphasizedZone.Y;
				anchorWidth = emphasizedZone.Width;
				anchorHeight = emphasizedZone.Height;
			}

			// The repaint shows the new selection even when no drag starts.
			zonesCanvas_Paint();
		}

		public void zonesCanvas_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Releasing capture and clearing bUsingMouse ends the drag; MouseMove has already
			// stored the geometry, so nothing else is committed here.
			Mouse.Capture(null);
			bUsingMouse = false;
		}

		/// <summary>
		/// Arrow keys nudge every selected zone in sign pixels: 4 with no modifier, 8 with Shift,
		/// and to the screen edge with Control. Shift is tested first, so Shift+Control gives the
		/// 8-pixel step. Handled keys are marked so the event stops here.
		/// </summary>
		public void zonesCanvas_KeyDown(object sender, KeyEventArgs e)
		{
			const int normalMovement = 4;
			const int controlMovement = 8;
			
			// Delete removes all selected zones under one undo snapshot.
			if (BrightAuthorUtils.IsDeleteKey(e.Key)) {
				DeleteSelectedZones();
				e.Handled = true;
			}
			
			else if (e.Key == Key.Right) {
				if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
					MoveSelectedZonesHorizontal(controlMovement);
				}
				else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
					MoveSelectedZonesAllTheWayToTheRight();
				}
				else {
					MoveSelectedZonesHorizontal(normalMovement);
				}
				e.Handled = true;
			}
			
			else if (e.Key == Key.Left) {

				if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
					MoveSelectedZonesHorizontal(-1 * controlMovement);
				}
				else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
					MoveSelectedZonesAllTheWayToTheLeft();
				}
				else {
					MoveSelectedZonesHorizontal(-1 * normalMovement);
				}
				e.Handled = true;
			}
			
			else if (e.Key == Key.Down) {
				if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
					MoveSelectedZonesVertical(controlMovement);
				}
				else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
					MoveSelectedZonesAllTheWayToTheBottom();
				}
				else {
					MoveSelectedZonesVertical(normalMovement);
				}
				e.Handled = true;
			}
			
			else if (e.Key == Key.Up) {
				if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift) {
					MoveSelectedZonesVertical(-1 * controlMovement);
				}
				else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) {
					MoveSelectedZonesAllTheWayToTheTop();
				}
				else {
					MoveSelectedZonesVertical(-1 * normalMovement);
				}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Converts each zone from sign pixels to canvas pixels and redraws it, then sizes the
		/// monitor shapes, safe-area bands and add-zone hint, and refreshes the side panels for the
		/// current selection. Each edit path in this class ends with a call to it.
		/// </summary>
		public void zonesCanvas_Paint()
		{
			if (_mainWindow.Sign != null) {

				try {
		
					float scaleFactor = GetScaleFactor();
					// GetScaleFactor returns -1 while the canvas has no size yet, so nothing can
					// be placed.
					if (scaleFactor < 0.0f) {
						return;
					}
					
					int zoneIndex = 0;
				
					foreach (DisplayedZone displayedZone in _displayedZones) {
						// Dividing maps sign pixels to canvas pixels and truncates: at scale 2.0 a
						// zone at X 481 is drawn at 240.
						int xScaled = (int)(displayedZone.X / scaleFactor);
						int yScaled = (int)(displayedZone.Y / scaleFactor);
						int widthScaled = (int)(displayedZone.Width / scaleFactor);
						int heightScaled = (int)(displayedZone.Height / scaleFactor);

						displayedZone.UpdateDisplay(xScaled, yScaled, widthScaled, heightScaled, ZoneIsSelected(zoneIndex));
						
						Panel zoneLabelStackPanel = displayedZone.ZoneLabelStackPanel;
						zoneIndex++;
					}
				
					// Explicit layers are background 2, overscan bands 9, gradient overlay 15 and
					// monitor outline 30, whatever order the children were added in.
					Canvas.SetZIndex(_monitorBackgroundRectangle, 2);
					Canvas.SetZIndex(_monitorOverlay, 15);
					Canvas.SetZIndex(_monitorSafeAreaTop, 9);
					Canvas.SetZIndex(_monitorSafeAreaBottom, 9);
					Canvas.SetZIndex(_monitorSafeAreaLeft, 9);
					Canvas.SetZIndex(_monitorSafeAreaRight, 9);
					Canvas.SetZIndex(_monitorRectangle, 30);
			
					// Adding 0.5 before the int cast rounds to the nearest pixel: a sign 1080
					// pixels high gives 540 at scale 2.0 and 514 at scale 2.1 (514.3 rounded).
					int scaledMonitorWidth = (int)(_mainWindow.Sign.VideoWidth / scaleFactor + 0.5);
					int scaledMonitorHeight = (int)(_mainWindow.Sign.VideoHeight / scaleFactor + 0.5);
			
					_monitorRectangle.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
					_monitorRectangle.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
					// The outline is the screen size plus its stroke thickness.
					_monitorRectangle.Width = scaledMonitorWidth + _monitorRectangle.StrokeThickness;
					_monitorRectangle.Height = scaledMonitorHeight + _monitorRectangle.StrokeThickness;

					// Bands are shown only for the two safe-area settings. Their thickness is the
					// overscan border in canvas pixels; for example, a 96-pixel border at scale
					// 2.0 is 48 canvas pixels, and on a screen drawn 960 wide the right band then
					// starts at 960 - 48 = 912.
					if (_mainWindow.Sign.MonitorOverscan == "overscanActionSafe" ||
						_mainWindow.Sign.MonitorOverscan == "overscanTitleSafe") {
						_monitorSafeAreaTop.Visibility = Visibility.Visible;
						_monitorSafeAreaLeft.Visibility = Visibility.Visible;
						_monitorSafeAreaRight.Visibility = Visibility.Visible;
						_monitorSafeAreaBottom.Visibility = Visibility.Visible;

						double borderWidth = _overscanBorderWidth / scaleFactor;
						double height = _overscanBorderHeight / scaleFactor;

						_monitorSafeAreaTop.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
						_monitorSafeAreaTop.SetValue(Canvas.TopProperty, Convert.ToDouble(2));
						_monitorSafeAreaTop.Width = scaledMonitorWidth;
						_monitorSafeAreaTop.Height = height;
				
						_monitorSafeAreaLeft.SetValue(Canvas.LeftProperty, Convert.ToDouble(2));
						_monitorSafeAreaLeft.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
						_monitorSafeAreaLeft.Width = borderWidth;
						_monitorSafeAreaLeft.Height = scaledMonitorHeight;
				
						_monitorSafeAreaRight.SetValue(Canvas.LeftProperty, Convert.ToDouble(scaledMonitorWidth - borderWidth));
						_monitorSafeAreaRight.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
						_monitorSafeAreaRight.Width = borderWidth;
						_monitorSafeAreaRight.Height = scaledMonitorHeight;
				
						
						_monitorSafeAreaBottom.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
						_monitorSafeAreaBottom.SetValue(Canvas.TopProperty, Convert.ToDouble(scaledMonitorHeight - height));
						_monitorSafeAreaBottom.Width = scaledMonitorWidth;
						_monitorSafeAreaBottom.Height = height;
				
		
					}
					else {
						_monitorSafeAreaTop.Visibility = Visibility.Hidden;
						_monitorSafeAreaLeft.Visibility = Visibility.Hidden;
						_monitorSafeAreaRight.Visibility = Visibility.Hidden;
						_monitorSafeAreaBottom.Visibility = Visibility.Hidden;
					}
			
					_monitorBackgroundRectangle.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
					_monitorBackgroundRectangle.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
					_monitorBackgroundRectangle.Width = scaledMonitorWidth;
					_monitorBackgroundRectangle.Height = scaledMonitorHeight;
			
					_monitorOverlay.SetValue(Canvas.LeftProperty, Convert.ToDouble(0));
					_monitorOverlay.SetValue(Canvas.TopProperty, Convert.ToDouble(0));
					_monitorOverlay.Width = scaledMonitorWidth;
					_monitorOverlay.Height = scaledMonitorHeight;

					// With zones present the hint is hidden; otherwise it is centered using
					// ActualWidth and ActualHeight, which stay zero until the hint has been laid
					// out once.
					if (_displayedZones.Count > 0) {
						_borderHint.Visibility = Visibility.Hidden;
					}
					else {
						// scaledMonitorWidth / 2 is integer division done before the double
						// subtraction: a screen drawn 961 wide gives 480, and a 128-wide hint
						// lands at 416.
						double left = scaledMonitorWidth / 2 - _borderHint.ActualWidth / 2;
						double top = scaledMonitorHeight / 2 - _borderHint.ActualHeight / 2;
						_borderHint.SetValue(Canvas.LeftProperty, left);
						_borderHint.SetValue(Canvas.TopProperty, top);
						_borderHint.Visibility = Visibility.Visible;
					}
			
					// These calls refresh the thumbnail, the type label, the position text boxes,
					// the z-order controls and the mosaic resolution text from the selection, so
					// they match what was just drawn.
					UpdateSignLayoutThumb();
					
					UpdateZoneLabel();
					UpdateZoneDimensions();
					UpdateZoneZOrderUI();
					UpdateMaxContentResolution();
					
					// The divider and the color chips share a fixed left margin, and the divider
					// also takes the drawn screen width; both steps are skipped when that width is
					// zero.
					double leftaMargin = 8.0 + 21.0;
					double width = scaledMonitorWidth;
					
					if (width > 0.0) {
						double leftMargin = leftaMargin;
						_mainWindow.pnlLayout_divider.Width = width;
						_mainWindow.pnlLayout_divider.Margin = new Thickness(leftMargin, 0, 0, 10.0);
				
						double chipLeftMargin = leftaMargin;

						_mainWindow.pnlLayout_colorChips.Margin = new Thickness(chipLeftMargin, 0, 0, 10.0);
					}
				}
				catch (Exception e) {
					// Any failure while drawing is traced and passed to the app's trace-listener
					// assertion instead of escaping to the event that triggered the repaint.
					Trace.WriteLine("Exception in zonesCanvas_Paint");
					App.myTraceListener.Assert(false, e.ToString());
				}
				
			}
		}
		
		/// <summary>
		/// While dragging, turns the pointer travel since anchorPt into a sign-pixel delta and
		/// applies it as a group move or a single-zone resize, according to mouseUse. Without a
		/// drag it only updates the hover cursor. Nothing happens when no zone is selected.
		/// </summary>
		public void zonesCanvas_MouseMove(object sender, MouseEventArgs e)
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}

			float scaleFactor = GetScaleFactor();

			int mouseX = (int)e.GetPosition(zonesCanvas).X;
			int mouseY = (int)e.GetPosition(zonesCanvas).Y;

			if (bUsingMouse) {
				
				// The snapshot is taken before the first change of the drag, so undo returns to
				// the geometry at mouse-down.
				if (!_savedZoneChangedCommand) {
					UndoMgr.SnapshotForUndo();
					_savedZoneChangedCommand = true;
				}
				
				// The delta is measured from the anchor point, not from the previous event, and
				// then scaled into sign pixels: 30 canvas pixels at scale 2.0 is 60.
				int deltaX = (int)((mouseX - anchorPt.X) * scaleFactor);
				int deltaY = (int)((mouseY - anchorPt.Y) * scaleFactor);
				
				int x = -1;
				int y = -1;
				int width = -1;
				int height = -1;

				// although first selected zone gets anchored at start, member variabls
				// for x, y, width, and height are updated to the last single selected zone
				DisplayedZone selectedZone = null;
				// Resize cases start from the single selected zone's current values; with several
				// zones selected these stay -1 and are not written back.
				if (SingleZoneIsSelected()) {
					selectedZone = GetSelectedZone();
				}
				if (selectedZone != null) {
					x = selectedZone.X;
					y = selectedZone.Y;
					width = selectedZone.Width;
					height = selectedZone.Height;
				}

				// Position before this event; EnforceMinimumZoneDimensions puts x or y back here
				// when a resize would go below the minimum size.
				int savedX = x;
				int savedY = y;

				switch (mouseUse) {
					
					case MoveAll:
						
						{ 
							// First pass: for each selected zone, shrink deltaX and deltaY just
							// enough to keep that zone inside the screen, and track the tightest
							// limit from the left/top and from the right/bottom. For example,
							// anchor X 100 and deltaX -150 give x -50, so deltaX becomes -100 and
							// the lower limit is set. Every selected zone then moves by -100,
							// which puts that zone at 0.
							int index = 0;
							int lowestDeltaXLowerLimit = deltaX;
							int highestDeltaXUpperLimit = deltaX;
							int lowestDeltaYLowerLimit = deltaY;
							int highestDeltaYUpperLimit = deltaY;
					
							bool setLowestDeltaX = false;
							bool setHighestDeltaX = false;
							bool setLowestDeltaY = false;
							bool setHighestDeltaY = false;

							List<DisplayedZone> displayedZones = GetSelectedZones();

							foreach (DisplayedZone displayedZone in displayedZones) {
						
								x = zoneAnchorsX[index] + deltaX;
								if (x < 0) {
									deltaX -= x;
									if (deltaX > lowestDeltaXLowerLimit) {
										lowestDeltaXLowerLimit = deltaX;
										setLowestDeltaX = true;
									}												
								}

								if (x + displayedZone.Width > _mainWindow.Sign.VideoWidth) {
									int delta = x + displayedZone.Width - _mainWindow.Sign.VideoWidth;
									deltaX -= delta;
									if (deltaX < highestDeltaXUpperLimit) {
										highestDeltaXUpperLimit = deltaX;
										setHighestDeltaX = true;
									}												
								}							

								y = zoneAnchorsY[index] + deltaY;
								if (y < 0) {
									deltaY -= y;
									if (deltaY > lowestDeltaYLowerLimit) {
										lowestDeltaYLowerLimit = deltaY;
										setLowestDeltaY = true;
									}												
								}								

								if (y + displayedZone.Height > _mainWindow.Sign.VideoHeight) {
									int delta = y + displayedZone.Height - _mainWindow.Sign.VideoHeight;
									deltaY -= delta;
									if (deltaY < highestDeltaYUpperLimit) {
										highestDeltaYUpperLimit = deltaY;
										setHighestDeltaY = true;
									}												
								}	
								
								index++;							}

							// Second pass applies one common delta to all selected zones, so their
							// spacing is kept; the lower limit takes precedence when both were
							// set. With no limit hit, highestDeltaXUpperLimit still equals the raw
							// delta. When a limit was hit, the anchors become the clamped
							// positions so the next event measures from there.
							index = 0;

							foreach (DisplayedZone displayZone in displayedZones) {
								if (setLowestDeltaX) {
									x = zoneAnchorsX[index] + lowestDeltaXLowerLimit;
								}
								else {
									x = zoneAnchorsX[index] + highestDeltaXUpperLimit;
								}

								if (setLowestDeltaY) {
									y = zoneAnchorsY[index] + lowestDeltaYLowerLimit;
								}
								else {
									y = zoneAnchorsY[index] + highestDeltaYUpperLimit;
								}

								displayZone.X = x;
								if (setLowestDeltaX || setHighestDeltaX) {
									zoneAnchorsX[index] = x;
								}

								displayZone.Y = y;
								if (setLowestDeltaY || setHighestDeltaY) {
									zoneAnchorsY[index] = y;
								}

								index++; 
							}
				
							// After a clamp the anchor point moves to the cursor, so turning the
							// pointer back moves the zones at once instead of first making up the
							// distance dragged past the edge. Left/top rebasing happens only while
							// the cursor coordinate is not negative, and right/bottom rebasing
							// keeps the point on the last drawn screen pixel.
							if (setLowestDeltaX && mouseX >= 0) {
								anchorPt.X = mouseX;	// take for cursor
							}

							if (setHighestDeltaX) {
								anchorPt.X = mouseX;
								if (mouseX >= screenWidthInPixels) {
									anchorPt.X = screenWidthInPixels - 1;
								}
							}

							if (setLowestDeltaY && mouseY >= 0) {
								anchorPt.Y = mouseY;	// take for cursor
							}

							if (setHighestDeltaY) {
								anchorPt.Y = mouseY;
								if (mouseY >= screenHeightInPixels) {
									anchorPt.Y = screenHeightInPixels - 1;
								}
							}
						}
						break;					
			
				
					// Left and top edges follow the pointer while the right and bottom edges stay
					// in place, because width and height drop by the same delta the corner moved:
					// anchorX 200, anchorWidth 400 and deltaX 50 give x 250 and width 350.
					case ResizeUpperLeft:
						x = anchorX + deltaX;
						BoundLowerX(ref x, ref deltaX, mouseX, width);
						width = anchorWidth - deltaX;

						y = anchorY + deltaY;
						BoundLowerY(ref y, ref deltaY, mouseY, height);
						height = anchorHeight - deltaY;

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
						
					// The right edge follows deltaX through width, which BoundWidth clamps at the
					// current x; the top edge moves as in the upper-left case.
					case ResizeUpperRight:
						width = anchorWidth + deltaX;
						BoundWidth(x, ref width);
						
						y = anchorY + deltaY;
						BoundLowerY(ref y, ref deltaY, mouseY, height);
						height = anchorHeight - deltaY;

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
						
					// Mirror of the upper-right case: the left edge moves while the bottom grows
					// or shrinks by deltaY.
					case ResizeLowerLeft:
						x = anchorX + deltaX;
						BoundLowerX(ref x, ref deltaX, mouseX, width);
						width = anchorWidth - deltaX;
						
						height = anchorHeight + deltaY;
						BoundHeight(y, ref height);

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;


					// Only width and height change; x and y stay at the zone's current position.
					case ResizeLowerRight:
						int tempX = x;
						
						width = anchorWidth + deltaX;
						BoundWidth(tempX, ref width);

						height = anchorHeight + deltaY;
						BoundHeight(y, ref height);

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);
						break;

					// The single-edge cases change one dimension; the other values keep the zone's
					// current geometry loaded above.
					case ResizeLeft:
						x = anchorX + deltaX;
						BoundLowerX(ref x, ref deltaX, mouseX, width);
						width = anchorWidth - deltaX;

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
						
					case ResizeRight:
						width = anchorWidth + deltaX;
						BoundWidth(x, ref width);
						
						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
						
					case ResizeTop:
						y = anchorY + deltaY;
						BoundLowerY(ref y, ref deltaY, mouseY, height);
						height = anchorHeight - deltaY;

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
						
					case ResizeBottom:
						height = anchorHeight + deltaY;
						BoundHeight(y, ref height);

						EnforceMinimumZoneDimensions(ref x, ref y, ref width, ref height, savedX, savedY);

						break;
				}
				
				// ptLast keeps the last pointer position in canvas pixels.
				ptLast.X = mouseX;
				ptLast.Y = mouseY; 

				// Results are written back only for a single selection; MoveAll has already set
				// each zone directly.
				if (SingleZoneIsSelected()) {
					selectedZone.X = x;
					selectedZone.Y = y; 
					selectedZone.Width = width;
					selectedZone.Height = height; 
				}

				zonesCanvas_Paint();
			}
			else {
				// With no drag under way, only mouseUse and the cursor shape follow the pointer.
				UpdateMouseUse(mouseX, mouseY);
			}
		}
		
		/// <summary>
		/// Needs exactly one selected zone, since GetSelectedZone returns null otherwise. Clock and
		/// Ticker zones get 100 x 50 and all other types 25 x 25.
		/// </summary>
		private void GetMinZoneDimensions(out int minZoneWidth, out int minZoneHeight)
		{
			string zoneType = GetSelectedZone().ZoneType;

			if (zoneType == "Clock" || zoneType == "Ticker") {
				minZoneWidth = _minClockTickerZoneWidth;
				minZoneHeight = _minClockTickerZoneHeight;
			}
			else {
				minZoneWidth = _minContentZoneWidth;
				minZoneHeight = _minContentZoneHeight;
			}
		}
		
		/// <summary>
		/// A dimension below the minimum is set to the minimum and its position goes back to the
		/// start value, so the zone stops shrinking instead of sliding. For example, a content zone
		/// dragged to width 10 becomes 25 wide at its previous X.
		/// </summary>
		private void EnforceMinimumZoneDimensions(ref int x, ref int y, ref int width, ref int height, int xStart,
			int yStart)
		{
			int minZoneWidth;
			int minZoneHeight;
			GetMinZoneDimensions(out minZoneWidth, out minZoneHeight);

			if (width < minZoneWidth) {
				x = xStart;
				width = minZoneWidth;
			}

			if (height < minZoneHeight) {
				y = yStart;
				height = minZoneHeight;
			}
		}

		/// <summary>
		/// Returns sign pixels per canvas pixel and takes the larger of the two ratios so the whole
		/// sign fits; it returns -1 when the canvas has zero width or height. Example: a 1920 x
		/// 1080 sign on a 960 x 600 canvas gives ratios 2.0 and 1.8, factor 2.0, and a drawn screen
		/// of 960 x 540. Canvas sizes are truncated to int first.
		/// </summary>
		private float GetScaleFactor()
		{
			if (zonesCanvas.ActualWidth == 0 || zonesCanvas.ActualHeight == 0) {
				return -1.0f;
			}
			
			double destWidth = zonesCanvas.ActualWidth;
			double destHeight = zonesCanvas.ActualHeight;
			
			double srcWidth = _mainWindow.Sign.VideoWidth;
			double srcHeight = _mainWindow.Sign.VideoHeight;

			int iDestWidth = (int)destWidth;
			int iDestHeight = (int)destHeight;
			
			float wRatio = (float)srcWidth/(float)iDestWidth;
			float hRatio = (float)srcHeight/(float)iDestHeight;
			
			float scaleFactor = wRatio;
			if (hRatio > wRatio) {
				scaleFactor = hRatio;
			}
			
			// this info is needed to calculate the anchor for zone moving
			screenWidthInPixels = (int)((float)srcWidth/scaleFactor + .5);
			screenHeightInPixels = (int)((float)srcHeight/scaleFactor + .5);
			
			return scaleFactor;
		}

		/// <summary>
		/// Picks mouseUse from the pointer: MoveAll inside any selected zone, with a resize handle
		/// taking over when a single zone is selected. It then sets the matching cursor;
		/// MouseInactive with the arrow cursor means a mouse-down won't start a drag.
		/// </summary>
		private void UpdateMouseUse(int mouseX, int mouseY)
		{
			if (NumberOfZonesSelected() == 0) {
				zonesCanvas.Cursor = Cursors.Arrow;
				return;
			}
			
			float scaleFactor = GetScaleFactor();
			
			mouseUse = MouseInactive;
			int mouseXScaled = (int)((float)mouseX * scaleFactor);
			int mouseYScaled = (int)((float)mouseY * scaleFactor);
			
			// The scaled handle size is kept for UpdateCornerCursor.
			scaledHotZoneSize = (int)((float)hotZoneSize * scaleFactor);
			
			foreach (DisplayedZone displayedZone in GetSelectedZones()) {
			
				// mouse coordinates are shifted by 1 to avoid region overlaps
				// zero valued coordinates are always shifted to 1
				if (mouseXScaled > displayedZone.X && mouseXScaled < displayedZone.X + displayedZone.Width - 1 &&
					mouseYScaled > displayedZone.Y && mouseYScaled < displayedZone.Y + displayedZone.Height - 1) {
					mouseUse = MoveAll;
					break;
				}
			}
			
			// Handle rectangles are compared with the unscaled canvas point. Corners are tested
			// before edge midpoints, so a corner wins where the two overlap.
			if (SingleZoneIsSelected()) {
				DisplayedZone zone = GetSelectedZone();
				Point mousePoint = new Point(mouseX,  mouseY);
				
				if (zone.RectUpperLeft.Contains(mousePoint)) {
					mouseUse = ResizeUpperLeft;
				}
				else if (zone.RectUpperRight.Contains(mousePoint)) {
					mouseUse = ResizeUpperRight;
				}
				else if (zone.RectLowerRight.Contains(mousePoint)) {
					mouseUse = ResizeLowerRight;
				}
				else if (zone.RectLowerLeft.Contains(mousePoint)) {
					mouseUse = ResizeLowerLeft;
				}

				else if (zone.RectMiddleTop.Contains(mousePoint)) {
					mouseUse = ResizeTop;
				}
				else if (zone.RectMiddleBottom.Contains(mousePoint)) {
					mouseUse = ResizeBottom;
				}
				else if (zone.RectMiddleLeft.Contains(mousePoint)) {
					mouseUse = ResizeLeft;
				}
				else if (zone.RectMiddleRight.Contains(mousePoint)) {
					mouseUse = ResizeRight;
				}

			}
				
			// Corners on the same diagonal share a cursor: upper-left and lower-right use NWSE,
			// and the other two use NESW.
			switch (mouseUse) {
				
				case MouseInactive:
					zonesCanvas.Cursor = Cursors.Arrow;
					break;
				
				case MoveAll :
					zonesCanvas.Cursor = Cursors.SizeAll;
					break;
				
				case ResizeTop :
					zonesCanvas.Cursor = Cursors.SizeNS;
					break;
					
				case ResizeBottom :
					zonesCanvas.Cursor = Cursors.SizeNS;
					break;
					
				case ResizeLeft :
					zonesCanvas.Cursor = Cursors.SizeWE;
					break;
					
				case ResizeRight :
					zonesCanvas.Cursor = Cursors.SizeWE;
					break;
					
				case ResizeUpperLeft :
					zonesCanvas.Cursor = Cursors.SizeNWSE;
					break;
				
				case ResizeUpperRight :
					zonesCanvas.Cursor = Cursors.SizeNESW;
					break;

				case ResizeLowerLeft :
					zonesCanvas.Cursor = Cursors.SizeNESW;
					break;

				case ResizeLowerRight :
					zonesCanvas.Cursor = Cursors.SizeNWSE;
					break;
			}
		}

		/// <summary>
		/// Switches mouseUse to mouseNext when both offsets fall in [0, scaledHotZoneSize), e.g. 0
		/// through 9 with a scaled handle size of 10.
		/// </summary>
		private void UpdateCornerCursor(int deltaX, int deltaY, int mouseNext)
		{
			if (deltaX < scaledHotZoneSize && deltaX >= 0 && deltaY < scaledHotZoneSize && deltaY >= 0) {
				mouseUse = mouseNext;
			}
		}

		/// <summary>
		/// Keeps a left-edge resize from going past X 0 while holding the right edge fixed.
		/// Example: anchorX 10, width 100 and deltaX -30 give x -20; x becomes 0 and the caller's
		/// width = anchorWidth - deltaX becomes 110, reaching the same right edge. With the cursor
		/// inside the canvas the anchors are rebased to the screen's edge (anchorWidth 110, deltaX 0).
		/// </summary>
		private void BoundLowerX(ref int x, ref int deltaX, int mouseX, int zoneWidth)
		{
			if (x < 0) {
				if (mouseX >= 0) {
					anchorWidth += anchorX;
					anchorX = 0;
					anchorPt.X = mouseX;
					deltaX = x;
				}
				deltaX = deltaX - x;
				x = 0;
			}
		}		


		/// <summary>
		/// Top-edge counterpart of BoundLowerX. Example with the pointer above the canvas: anchorY
		/// 40, anchorHeight 60 and deltaY -50 give y -10. deltaY becomes -40, so height 60 + 40 =
		/// 100 keeps the bottom at 100 while y becomes 0.
		/// </summary>
		private void BoundLowerY(ref int y, ref int deltaY, int mouseY, int zoneHeight)
		{
			if (y < 0) {
				if (mouseY >= 0) {
					anchorHeight += anchorY;
					anchorY = 0;
					anchorPt.Y = mouseY;
					deltaY = y;
				}
				deltaY = deltaY - y;
				y = 0;
			}
		}

		

		/// <summary>
		/// Pushes x back so the zone ends one pixel before the screen's right edge, and rebases
		/// anchorX and anchorPt there, keeping anchorPt inside the drawn width. For example, a
		/// 1920-wide screen, zone width 300 and x 1700 give x 1619.
		/// </summary>
		private void BoundUpperX(ref int x, int width, int mouseX)
		{
			if (x + width >= _mainWindow.Sign.VideoWidth) {
				x = _mainWindow.Sign.VideoWidth - width - 1;
				anchorX = x;
				anchorPt.X = mouseX;
				if (mouseX >= screenWidthInPixels) {
					anchorPt.X = screenWidthInPixels - 1;
				}
			}
		}
		
		/// <summary>
		/// Vertical counterpart of BoundUpperX: a 1080-high screen, zone height 200 and y 950 give
		/// y 879.
		/// </summary>
		private void BoundUpperY(ref int y, int height, int mouseY)
		{
			if (y + height >= _mainWindow.Sign.VideoHeight) {
				y = _mainWindow.Sign.VideoHeight - height - 1;
				anchorY = y;
				anchorPt.Y = mouseY;
				if (mouseY >= screenHeightInPixels) {
					anchorPt.Y = screenHeightInPixels - 1;
				}
		}
		}		

		/// <summary>
		/// Caps width so x + width ends at VideoWidth - 1: x 1000 and width 1000 on a 1920-wide
		/// screen give 919. Keyboard moves and the EnsureZoneIsOnScreen methods allow x + width up
		/// to VideoWidth.
		/// </summary>
		private void BoundWidth(int x, ref int width)
		{
			if (x + width >= _mainWindow.Sign.VideoWidth) {
				width = _mainWindow.Sign.VideoWidth - x - 1;	
			}
		}
		
		/// <summary>
		/// Same rule for height: y 500 and height 700 on a 1080-high screen give 579.
		/// </summary>
		private void BoundHeight(int y, ref int height)
		{
			if (y + height >= _mainWindow.Sign.VideoHeight) {
				height = _mainWindow.Sign.VideoHeight - y - 1;	
			}
		}
		
		private bool ZoneIsSelected(int zoneIndex)
		{
			return _selections.ContainsKey(zoneIndex);
		}
		
		/// <summary>
		/// Adds or removes one index, and an added zone gets the current count as its order number.
		/// The combo shows the zone only when exactly one is selected and is blanked otherwise.
		/// </summary>
		private void ToggleSelectionState(int zoneIndex)
		{
			if (_selections.ContainsKey(zoneIndex)) {
				_selections.Remove(zoneIndex);
			}
			else {
				_selections.Add(zoneIndex, _selections.Count);
			}
			
			if (! SingleZoneIsSelected()) {
				_mainWindow.cbSignLayoutZoneSelection.Text = "";
			}
			else {
				zoneIndex = GetSelectedZoneIndex();
			
				_mainWindow.cbSignLayoutZoneSelection.SelectedIndex = zoneIndex;
			}			
		}
		
		/// <summary>
		/// Replaces the whole selection with one zone, with order number 0, and shows it in the
		/// combo.
		/// </summary>
		private void SelectZone(int zoneIndex)
		{
			_selections.Clear();
			_selections.Add(zoneIndex, _selections.Count);
			
			_mainWindow.cbSignLayoutZoneSelection.SelectedIndex = zoneIndex;
		}

		/// <summary>
		/// Empties the selection and blanks the combo text.
		/// </summary>
		private void DeselectAllZones()
		{
			_selections.Clear();
			_mainWindow.cbSignLayoutZoneSelection.Text = "";
		}
		
		/// <summary>
		/// Returns the index only when exactly one zone is selected, and -1 otherwise, including
		/// when several are selected.
		/// </summary>
		private int GetSelectedZoneIndex()
		{
			if (!SingleZoneIsSelected()) {
				return -1;
			}
			
			foreach (int selection in _selections.Keys) {
				return selection;
			}
			
			return -1;
		}
		
		/// <summary>
		/// Indices come in dictionary enumeration order, not sorted; DeleteSelectedZones sorts them
		/// itself.
		/// </summary>
		private List<int> GetSelectedZoneIndices()
		{
			List<int> arrayList = new List<int>();

			foreach (int selection in _selections.Keys) {
				arrayList.Add(selection);
			}

			return arrayList;
		}
		
		/// <summary>
		/// Null unless exactly one zone is selected; callers use the null check as their
		/// single-selection test.
		/// </summary>
		private DisplayedZone GetSelectedZone()
		{
			int selectedIndex = GetSelectedZoneIndex();
			if (selectedIndex == -1) {
				return null;
			}
			
			return _displayedZones[selectedIndex];
		}
		
		/// <summary>
		/// The model zones of the selection, handed to the main window's thumbnail update.
		/// </summary>
		private List<Zone> GetSelectedZoneObjects()
		{
			List<Zone> arrayList = new List<Zone>();
			
			foreach (int selection in _selections.Keys) {
				DisplayedZone displayedZone = _displayedZones[selection]; 
				arrayList.Add(displayedZone.Zone);
			}
			
			return arrayList;
		}

		private List<DisplayedZone> GetSelectedZones()
		{
			List<DisplayedZone> displayedZones = new List<DisplayedZone>();

			foreach (int selection in _selections.Keys) {
				DisplayedZone displayedZone = _displayedZones[selection]; 
				displayedZones.Add(displayedZone);
			}
			
			return displayedZones;
		}

		/// <summary>
		/// Also returns through firstSelectedZone the zone with the lowest order number, which is
		/// the one selected first; it stays as passed in when nothing is selected. 9999 only needs
		/// to exceed every order number.
		/// </summary>
		private List<DisplayedZone> GetSelectedZones(ref DisplayedZone firstSelectedZone)
		{
			int firstSelectedZoneOrderNumber = 9999;
			
			List<DisplayedZone> displayedZones = new List<DisplayedZone>();

			foreach (int selection in _selections.Keys) {
				DisplayedZone displayedZone = _displayedZones[selection]; 
				displayedZones.Add(displayedZone);
				
				int orderNumber = _selections[selection];
				if (orderNumber < firstSelectedZoneOrderNumber) {
					firstSelectedZone = displayedZone;
					firstSelectedZoneOrderNumber = orderNumber;
				}
			}
			
			return displayedZones;
		}

		private int NumberOfZonesSelected()
		{
			return _selections.Count;
		}
		
		private bool SingleZoneIsSelected()
		{
			return NumberOfZonesSelected() == 1;
		}

		// FYI Delete is captured as a keydown event and not sent to the text fields that way
		
		private void DeleteSelectedZones()
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			// One snapshot covers the whole delete.
			UndoMgr.SnapshotForUndo();
			
			// adjusting the indices means that we should go bottom to top

			List<int> selectedZoneIndices = GetSelectedZoneIndices();
			// Indices are sorted ascending and removed from the end, so each removal leaves the
			// lower indices valid: with {1, 3} selected, 3 goes first, whereas removing 1 first
			// would shift zone 3 to index 2.
			selectedZoneIndices.Sort();
			
			for(int i = selectedZoneIndices.Count - 1; i >= 0; i--) {
				// erase removes the display aspect of the zone
				_displayedZones[selectedZoneIndices[i]].Erase();

				// The sign's list and _displayedZones are cut at the same index to keep them
				// matched.
				_mainWindow.Sign.ZoneList.RemoveAt(selectedZoneIndices[i]);
				_displayedZones.RemoveAt(selectedZoneIndices[i]);
			}
			
			// The old indices are no longer valid, so the selection is cleared and, if zones
			// remain, the first one is selected.
			DeselectAllZones();
				
			if (_displayedZones.Count > 0) {
				SelectZone(0);
			}
			
			zonesCanvas_Paint();
		}
		
		/// <summary>
		/// Sets X to 0 for every selected zone and keeps Y and size.
		/// </summary>
		private void MoveSelectedZonesAllTheWayToTheLeft()
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.X = 0;
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Right edges land on the screen edge through X = VideoWidth - Width, e.g. 1920 - 400 =
		/// 1520.
		/// </summary>
		private void MoveSelectedZonesAllTheWayToTheRight()
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.X = _mainWindow.Sign.VideoWidth - displayedZone.Width;
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Sets Y to 0 for every selected zone and keeps X and size.
		/// </summary>
		private void MoveSelectedZonesAllTheWayToTheTop()
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Y = 0;
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Bottom edges land on the screen edge through Y = VideoHeight - Height, e.g. 1080 - 300 =
		/// 780.
		/// </summary>
		private void MoveSelectedZonesAllTheWayToTheBottom()
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Y = _mainWindow.Sign.VideoHeight - displayedZone.Height;
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Shifts each selected zone by deltaX sign pixels and clamps it into [0, VideoWidth -
		/// Width]. Each zone is clamped on its own, so a zone stopped by an edge stays there while
		/// the others still move: X 2 with delta -4 gives 0.
		/// </summary>
		private void MoveSelectedZonesHorizontal(int deltaX)
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}

			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.X = displayedZone.X + deltaX;
				if (displayedZone.X < 0) {
					displayedZone.X = 0;
				}
				if (displayedZone.X + displayedZone.Width > _mainWindow.Sign.VideoWidth) {
					displayedZone.X = _mainWindow.Sign.VideoWidth - displayedZone.Width;
				}
			
				zonesCanvas_Paint();
			}
			
		}

		/// <summary>
		/// Vertical counterpart: each selected zone moves by deltaY and is clamped into [0,
		/// VideoHeight - Height].
		/// </summary>
		private void MoveSelectedZonesVertical(int deltaY)
		{
			if (NumberOfZonesSelected() == 0) {
				return;
			}
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Y = displayedZone.Y + deltaY;
				if (displayedZone.Y < 0) {
					displayedZone.Y = 0;
				}
				if (displayedZone.Y + displayedZone.Height > _mainWindow.Sign.VideoHeight) {
					displayedZone.Y = _mainWindow.Sign.VideoHeight - displayedZone.Height;
				}
				zonesCanvas_Paint();
			}
			
		}

		/// <summary>
		/// Align and same-size need at least two zones so one can serve as the reference; centering
		/// needs one.
		/// </summary>
		public void FormatZones_SubmenuOpened(Object sender, RoutedEventArgs e)
		{
			int numberSelected = NumberOfZonesSelected();
			if (numberSelected < 2) {
				menuItemAlign.IsEnabled = false;
				menuItemMakeSameSize.IsEnabled = false;
			}
			else {
				menuItemAlign.IsEnabled = true;
				menuItemMakeSameSize.IsEnabled = true;
			}
			
			if (numberSelected < 1) {
				menuItemCenterInForm.IsEnabled = false;
			}
			else {
				menuItemCenterInForm.IsEnabled = true;
			}
		}			

		/// <summary>
		/// Every selected zone takes the X of the reference, which is the zone selected first, and
		/// is then pushed left if it would pass the right edge.
		/// </summary>
		public void AlignLefts_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}

			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			int xStart = firstSelectedZone.X;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.X = xStart;
				EnsureZoneIsOnScreenRight(displayedZone);
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Centers each other zone on the reference's middle column using integer halves: a
		/// reference at X 100 with width 301 gives center 250, and a 100-wide zone then goes to X
		/// 200. Each zone is then kept on screen on both sides.
		/// </summary>
		public void AlignCenters_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int centerX = firstSelectedZone.X + firstSelectedZone.Width / 2;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone != firstSelectedZone) {
					displayedZone.X = centerX - displayedZone.Width / 2;
					EnsureZoneIsOnScreenLeft(displayedZone);
					EnsureZoneIsOnScreenRight(displayedZone);
				}
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// rightX is the reference's last column, and X = rightX - Width + 1 makes each zone's last
		/// column match it. For example, X 100 and width 200 give 299, and a 50-wide zone moves to
		/// 250. Only the left side is checked afterward.
		/// </summary>
		public void AlignRights_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int rightX = firstSelectedZone.X + firstSelectedZone.Width - 1;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone != firstSelectedZone) {
					displayedZone.X = rightX - displayedZone.Width + 1;
					EnsureZoneIsOnScreenLeft(displayedZone);
				}
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Every selected zone takes the reference's Y and is then pushed up if it would pass the
		/// bottom edge.
		/// </summary>
		public void AlignTops_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int yStart = firstSelectedZone.Y;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Y = yStart;
				EnsureZoneIsOnScreenBottom(displayedZone);
			}
			
			zonesCanvas_Paint();
		}
		
		/// <summary>
		/// Centers each other zone on the reference's middle row using integer halves, then keeps
		/// it on screen at the top and bottom.
		/// </summary>
		public void AlignMiddles_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}

			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int centerY = firstSelectedZone.Y + firstSelectedZone.Height / 2;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone != firstSelectedZone) {
					displayedZone.Y = centerY - displayedZone.Height / 2;
					EnsureZoneIsOnScreenTop(displayedZone);
					EnsureZoneIsOnScreenBottom(displayedZone);
				}
			}
			
			zonesCanvas_Paint();
		}
		
		/// <summary>
		/// bottomY is the reference's last row, and each other zone's last row is moved to match;
		/// only the top is checked afterward.
		/// </summary>
		public void AlignBottoms_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}

			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int bottomY = firstSelectedZone.Y + firstSelectedZone.Height - 1;
			
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone != firstSelectedZone) {
					displayedZone.Y = bottomY - displayedZone.Height + 1;
					EnsureZoneIsOnScreenTop(displayedZone);
				}
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Copies the reference width to all selected zones, keeps X, and shifts a zone only if it
		/// then leaves the screen.
		/// </summary>
		public void MakeSameSizeWidth_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int width = firstSelectedZone.Width;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Width = width;
				EnsureZoneIsOnScreenLeft(displayedZone);
				EnsureZoneIsOnScreenRight(displayedZone);
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Copies the reference height to all selected zones, keeps Y, and shifts a zone only if it
		/// then leaves the screen.
		/// </summary>
		public void MakeSameSizeHeight_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int height = firstSelectedZone.Height;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Height = height;
				EnsureZoneIsOnScreenTop(displayedZone);
				EnsureZoneIsOnScreenBottom(displayedZone);
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Copies both reference dimensions, then keeps each zone inside the screen on all four
		/// sides.
		/// </summary>
		public void MakeSameSizeBoth_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 2) {
				return;
			}
			
			DisplayedZone firstSelectedZone = null;
			List<DisplayedZone> displayedZones = GetSelectedZones(ref firstSelectedZone);
			
			int width = firstSelectedZone.Width;
			int height = firstSelectedZone.Height;

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Width = width;
				displayedZone.Height = height;
				EnsureZoneIsOnScreenLeft(displayedZone);
				EnsureZoneIsOnScreenRight(displayedZone);
				EnsureZoneIsOnScreenTop(displayedZone);
				EnsureZoneIsOnScreenBottom(displayedZone);
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Moves the group as a unit. It finds the selection's bounding box and shifts every zone
		/// by the offset that puts the box's center at VideoWidth / 2, then clamps each zone. For
		/// example, zones spanning 100 to 500 center at 300; on a 1920-wide screen the delta is
		/// 660, so they move to span 760 to 1160.
		/// </summary>
		public void CenterInFormHorizontally_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 1) {
				return;
			}
			
			// Sentinels: minX 9999 lies above any expected X and maxX -1 below any right edge, so
			// the first zone sets both.
			int minX = 9999;
			int maxX = -1;
			
			List<DisplayedZone> displayedZones = GetSelectedZones();

			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone.X < minX) {
					minX = displayedZone.X;
				}
				if (displayedZone.X + displayedZone.Width > maxX) {
					maxX = displayedZone.X + displayedZone.Width;
				}
			}

			int centerX = (minX + maxX) / 2;
			int centerDelta = _mainWindow.Sign.VideoWidth / 2 - centerX;

			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.X = displayedZone.X + centerDelta;
				EnsureZoneIsOnScreenLeft(displayedZone);
				EnsureZoneIsOnScreenRight(displayedZone);
			}
			
			zonesCanvas_Paint();
		}
		
		/// <summary>
		/// Vertical counterpart: zones spanning rows 100 to 300 center at 200, and on a 1080-high
		/// screen they move down by 340.
		/// </summary>
		public void CenterInFormVertically_Click(Object sender, RoutedEventArgs e)
		{
			if (NumberOfZonesSelected() < 1) {
				return;
			}

			int minY = 9999;
			int maxY = -1;
			
			List<DisplayedZone> displayedZones = GetSelectedZones();
			if (displayedZones.Count > 0) {
				UndoMgr.SnapshotForUndo();
			}
			foreach (DisplayedZone displayedZone in displayedZones) {
				if (displayedZone.Y < minY) {
					minY = displayedZone.Y;
				}
				if (displayedZone.Y + displayedZone.Height > maxY) {
					maxY = displayedZone.Y + displayedZone.Height;
				}
			}

			int centerY = (minY + maxY) / 2;
			int centerDelta = _mainWindow.Sign.VideoHeight / 2 - centerY;

			foreach (DisplayedZone displayedZone in displayedZones) {
				displayedZone.Y = displayedZone.Y + centerDelta;
				EnsureZoneIsOnScreenTop(displayedZone);
				EnsureZoneIsOnScreenBottom(displayedZone);
			}
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// Clamp helpers used by the align, size and center commands; they move a zone without
		/// changing its size.
		/// </summary>
		private void EnsureZoneIsOnScreenLeft(DisplayedZone zone)
		{
			if (zone.X < 0) {
				zone.X = 0;
			}
		}		
		
		private void EnsureZoneIsOnScreenRight(DisplayedZone zone)
		{
			if (zone.X + zone.Width > _mainWindow.Sign.VideoWidth) {
				zone.X = _mainWindow.Sign.VideoWidth - zone.Width;
			}
		}		
		
		private void EnsureZoneIsOnScreenTop(DisplayedZone zone)
		{
			if (zone.Y < 0) {
				zone.Y = 0;
			}
		}		
		
		private void EnsureZoneIsOnScreenBottom(DisplayedZone zone)
		{
			if (zone.Y + zone.Height > _mainWindow.Sign.VideoHeight) {
				zone.Y = _mainWindow.Sign.VideoHeight - zone.Height;
			}
		}		

		/// <summary>
		/// For a single selection, shows its type label and a color chip for its type; a type not
		/// listed in the switch keeps the chip's previous color but still shows it. Otherwise the
		/// label is blanked and the chip hidden.
		/// </summary>
		private void UpdateZoneLabel()
		{
			TextBlock targetTextBlock = _mainWindow.SignLayoutZoneTypeLabel;
			int zoneIndex = 0;
			
			if (SingleZoneIsSelected()) {
				foreach (DisplayedZone displayedZone in _displayedZones) {
					if (ZoneIsSelected(zoneIndex)) {
						targetTextBlock.Text = displayedZone.Zone.ZoneTypeLabel;
						
						switch (displayedZone.ZoneType) {
							
							case "VideoOrImages":
								_mainWindow.selectedZoneColorChip.Background = _videoOrImagesBrush;
								break;

							case "Images":
								_mainWindow.selectedZoneColorChip.Background = _imagesBrush;
								break;

							case "Ticker":
								_mainWindow.selectedZoneColorChip.Background = _tickerBrush;
								break;

							case "Clock":
								_mainWindow.selectedZoneColorChip.Background = _clockBrush;
								break;

							case "BackgroundImage":
								_mainWindow.selectedZoneColorChip.Background = _backgroundImageBrush;
								break;

							case "VideoOnly":
								_mainWindow.selectedZoneColorChip.Background = _videoOnlyBrush;
								break;

							case "AudioOnly":
								_mainWindow.selectedZoneColorChip.Background = _audioOnlyBrush;
								break;

							case "EnhancedAudio":
								_mainWindow.selectedZoneColorChip.Background = _enhancedAudioBrush;
								break;

						}
						_mainWindow.selectedZoneColorChip.Visibility = Visibility.Visible;
						return;
					}
					zoneIndex++;
				}
			}
				
			targetTextBlock.Text = "";
			_mainWindow.selectedZoneColorChip.Visibility = Visibility.Hidden;
		}
		
		/// <summary>
		/// Fills the name, X, Y, width and height boxes from the single selected zone; any other
		/// selection leaves them empty, so typed values apply to one zone only.
		/// </summary>
		private void UpdateZoneDimensions()
		{
			int zoneIndex = 0;

			foreach (DisplayedZone displayedZone in _displayedZones) {
				if (SingleZoneIsSelected() && ZoneIsSelected(zoneIndex)) {
					txtBoxZoneName.Text = displayedZone.Name;
					txtBoxZoneXStart.Text = displayedZone.X.ToString();
					txtBoxZoneYStart.Text = displayedZone.Y.ToString();
					txtBoxZoneWidth.Text = displayedZone.Width.ToString();
					txtBoxZoneHeight.Text = displayedZone.Height.ToString();
					return;
				}
				zoneIndex++;
			}
			
			txtBoxZoneName.Text = "";
			txtBoxZoneXStart.Text = "";
			txtBoxZoneYStart.Text = "";
			txtBoxZoneWidth.Text = "";
			txtBoxZoneHeight.Text = "";
		}

		/// <summary>
		/// Hides the video z-order controls and the graphics z-order panel, then shows each one
		/// again only when the sign's model supports that feature and the selection qualifies.
		/// </summary>
		private void UpdateZoneZOrderUI()
		{
			// set defaults
			
			_mainWindow.tbLayoutPositionZ.Visibility = Visibility.Collapsed;
			_mainWindow.rbFront.Visibility = Visibility.Collapsed;
			_mainWindow.rbBack.Visibility = Visibility.Collapsed;
			_mainWindow.spGraphicsZOrder.Visibility = Visibility.Collapsed;

			if (_mainWindow.Sign != null) {
				
				FenmeTecModel model = FenmeTecModelMgr.GetFenmeTecModel(_mainWindow.Sign.Model);
				
				// graphics Z-ordering
				
				if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.GraphicsZOrdering)) {
					// GetSelectedZone is non-null only for a single selection; graphics ordering
					// is offered for VideoOrImages, Images, Ticker and Clock zones.
					DisplayedZone selectedZone = GetSelectedZone();
					if (selectedZone != null) {
						string selectedZoneType = selectedZone.ZoneType;
						if (selectedZoneType == "VideoOrImages" || selectedZoneType == "Images" ||
							selectedZoneType == "Ticker" || selectedZoneType == "Clock") {
							// When the model supports one video player (counted for landscape with
							// no video mode), the middle choice and its label are hidden and the
							// other label is shown instead.
							if (FenmeTecModelMgr.GetNumberOfSupportedVideoPlayers(_mainWindow.Sign.Model, null, MonitorOrientation.Landscape) == 1) {
								_mainWindow.tbGraphicsLayoutPositionZ1.Visibility = Visibility.Collapsed;
								_mainWindow.rbGraphicsMiddle.Visibility = Visibility.Collapsed;
								_mainWindow.tbGraphicsLayoutPositionZ2.Visibility = Visibility.Visible;
							}
							else {
								_mainWindow.tbGraphicsLayoutPositionZ1.Visibility = Visibility.Visible;
								_mainWindow.rbGraphicsMiddle.Visibility = Visibility.Visible;
								_mainWindow.tbGraphicsLayoutPositionZ2.Visibility = Visibility.Collapsed;
							}

							_mainWindow.spGraphicsZOrder.Visibility = Visibility.Visible;
							// Exactly one radio button matches the sign's GraphicsZOrder.
							_mainWindow.rbGraphicsFront.IsChecked = _mainWindow.Sign.GraphicsZOrder == Sign.GraphicsZOrderPosition.Front;
							_mainWindow.rbGraphicsMiddle.IsChecked = _mainWindow.Sign.GraphicsZOrder == Sign.GraphicsZOrderPosition.Middle;
							_mainWindow.rbGraphicsBack.IsChecked = _mainWindow.Sign.GraphicsZOrder == Sign.GraphicsZOrderPosition.Back;
						}
					}
				}
			
				// Video Z-Ordering

				if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.VideoZOrdering)) {
					// Video z-order needs a non-mosaic sign and a single VideoOnly or
					// VideoOrImages zone.
					if (!_isMosaic && SingleZoneIsSelected()) {
						DisplayedZone selectedZone = GetSelectedZone();

						if (selectedZone.ZoneType == "VideoOnly" || selectedZone.ZoneType == "VideoOrImages") {
						
							_mainWindow.tbLayoutPositionZ.Visibility = Visibility.Visible;
							_mainWindow.rbFront.Visibility = Visibility.Visible;
							_mainWindow.rbBack.Visibility = Visibility.Visible;

							BackgroundImageZone backgroundImageZone = _mainWindow.Sign.GetBackgroundImageZone();

							// Without a background image zone, the buttons show the zone's
							// ZOrderFront; with one, front is shown and the controls are disabled.
							// The cast relies on these zone types being VideoZone objects.
							if (backgroundImageZone == null) {
								VideoZone videoZone = (VideoZone)selectedZone.Zone;
								_mainWindow.rbFront.IsChecked = videoZone.ZOrderFront;
								_mainWindow.rbBack.IsChecked = !videoZone.ZOrderFront;
							}
							else {
								_mainWindow.rbFront.IsChecked = true;
								_mainWindow.rbBack.IsChecked = false;
							}

							bool zOrderIsEnabled = backgroundImageZone == null;
							
							_mainWindow.tbLayoutPositionZ.IsEnabled = zOrderIsEnabled;
							_mainWindow.rbFront.IsEnabled = zOrderIsEnabled;
							_mainWindow.rbBack.IsEnabled = zOrderIsEnabled;
						}
					}
				}

			}
		}
		
		/// <summary>
		/// Puts the selected video zone in front and the sign's other video zone, if any, behind,
		/// so the pair keeps opposite settings. Like UpdateZoneZOrderUI, it expects the selected
		/// zone to be a VideoZone.
		/// </summary>
		public void rbFront_Checked(Object sender, RoutedEventArgs e)
		{
			DisplayedZone displayedZone = GetSelectedZone();
			if (displayedZone == null) {
				return;
			}
			
			VideoZone videoZone = (VideoZone)displayedZone.Zone;
			videoZone.ZOrderFront = true;

			VideoZone otherVideoZone = _mainWindow.Sign.GetOtherVideoZone(videoZone);
			if (otherVideoZone != null) {
				otherVideoZone.ZOrderFront = false;
			}
		}

		/// <summary>
		/// Puts the selected video zone behind and the other video zone, if any, in front.
		/// </summary>
		public void rbBack_Checked(Object sender, RoutedEventArgs e)
		{
			DisplayedZone displayedZone = GetSelectedZone();
			if (displayedZone == null) {
				return;
			}
			
			VideoZone videoZone = (VideoZone)displayedZone.Zone;
			videoZone.ZOrderFront = false;

			VideoZone otherVideoZone = _mainWindow.Sign.GetOtherVideoZone(videoZone);
			if (otherVideoZone != null) {
				otherVideoZone.ZOrderFront = true;
			}
		}

		/// <summary>
		/// Stores the choice on the sign and in user preferences; it does nothing before
		/// InitializeLayoutEditor has set _mainWindow.
		/// </summary>
		public void GraphicsZOrderChecked(Sign.GraphicsZOrderPosition graphicsZOrderPosition)
		{
			if (_mainWindow != null) {
				_mainWindow.Sign.GraphicsZOrder = graphicsZOrderPosition;
				UserPreferences.GraphicsZOrder = graphicsZOrderPosition;
			}
		}
			
		/// <summary>
		/// Passes the selection's model zones to the main window's thumbnail update.
		/// </summary>
		private void UpdateSignLayoutThumb()
		{
			// the zone editor doesn't deal with ZOrderThumbLabel

			_mainWindow.UpdateSignLayoutThumb(_mainWindow.SignLayoutThumbLayoutView, _mainWindow.SignLayoutThumbRectangle,
				GetSelectedZoneObjects());
		}
		
		/// <summary>
		/// Shows the resolution label only for a single selected VideoOnly or VideoOrImages zone on
		/// a mosaic sign. The text names the zone's MaxResolution and is blank for a value not
		/// listed.
		/// </summary>
		private void UpdateMaxContentResolution()
		{
			bool visible = false;

			if (GetSelectedZone() != null && GetSelectedZone().Zone != null) {
				Zone zone = GetSelectedZone().Zone;
				
				string zoneType = zone.ZoneType;
				visible = _mainWindow.Sign.IsMosaic && (zoneType == "VideoOnly" || zoneType == "VideoOrImages");
				if (visible) {
					switch (((VideoZone)zone).MaxResolution) {
						case MosaicDecoder.MaxContentResolution._4K:
							_mainWindow.tbMaxContentResolution.Text = "4K (3840 x 2160)";
							break;
						case MosaicDecoder.MaxContentResolution._HD:
							_mainWindow.tbMaxContentResolution.Text = "HD (1920 x 1080)";
							break;
						case MosaicDecoder.MaxContentResolution._SD:
							_mainWindow.tbMaxContentResolution.Text = "SD (720 x 480)";
							break;
						case MosaicDecoder.MaxContentResolution._CIF:
							_mainWindow.tbMaxContentResolution.Text = "CIF (352 x 288)";
							break;
						case MosaicDecoder.MaxContentResolution._QCIF:
							_mainWindow.tbMaxContentResolution.Text = "QCIF (176 x 144)";
							break;
						default:
							_mainWindow.tbMaxContentResolution.Text = "";
							break;
					}
				}
			}

			_mainWindow.tbLayoutZoneResolution.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
			_mainWindow.tbMaxContentResolution.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
		}
		
		/// <summary>
		/// Return commits the name only when a single zone is selected; leaving the box also
		/// commits it, and UpdateZoneName itself returns when no single zone is selected.
		/// </summary>
		public void txtBoxZoneName_PreviewKeyUp(Object sender, KeyEventArgs e)
		{
			if (SingleZoneIsSelected()) {
				if (e.Key == Key.Return) {
					UpdateZoneName();
				}
			}
		}
		
		public void txtBoxZoneName_LostKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateZoneName();
		}

		/// <summary>
		/// An empty name is refused with a message, and the box gets the current name back and
		/// keeps focus. An unchanged name does nothing, so no undo step is recorded.
		/// </summary>
		private void UpdateZoneName()
		{
			string name = txtBoxZoneName.Text;
			
			DisplayedZone selectedZone = GetSelectedZone();
			if (selectedZone == null) {
				return;
			}
			
			if (name == "") {
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ZoneNameRequired"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK,
					MessageBoxImage.Hand);
				txtBoxZoneName.Text = selectedZone.Name;
				txtBoxZoneName.Focus();
				return;
			}
			
			if (selectedZone.Name != name) {
				UndoMgr.SnapshotForUndo();
				selectedZone.Name = name;
				zonesCanvas_Paint();
			}
		}
		
		public void txtBoxZoneXStart_PreviewKeyUp(Object sender, KeyEventArgs e)
		{
			if (SingleZoneIsSelected()) {
				if (e.Key == Key.Return) {
					UpdateZoneX();
				}
			}
		}
		
		public void txtBoxZoneXStart_LostKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateZoneX();
		}
		
		/// <summary>
		/// Accepts X from 0 to VideoWidth minus the minimum width, leaving room for a zone of
		/// minimum size. If the new X pushes the right edge past the screen, the width shrinks: on
		/// a 1920-wide screen, width 500 at X 1600 becomes 320. Invalid text is reported, reverted
		/// and refocused.
		/// </summary>
		private void UpdateZoneX()
		{
			DisplayedZone selectedZone = GetSelectedZone();
			if (selectedZone == null) {
				return;
			}
			
			string xStart= txtBoxZoneXStart.Text;

			NonNegativeIntegerRule nonNegativeIntegerRule = new NonNegativeIntegerRule();
			
			int minZoneWidth, minZoneHeight;
			GetMinZoneDimensions(out minZoneWidth, out minZoneHeight);
			int maxX = _mainWindow.Sign.VideoWidth - minZoneWidth;
			nonNegativeIntegerRule.Max = maxX;

			ValidationResult result = nonNegativeIntegerRule.Validate(xStart, null);
			if (result.ErrorContent != null) {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxZoneXStart.Text = selectedZone.X.ToString();
				txtBoxZoneXStart.Focus();
				return;
			}
			
			// Convert.ToInt32 runs only after the rule has reported no error.
			int x = Convert.ToInt32(xStart);
			
			if (selectedZone.X != x) {
				UndoMgr.SnapshotForUndo();
				
				if (x + selectedZone.Width > _mainWindow.Sign.VideoWidth) {
					selectedZone.Width = _mainWindow.Sign.VideoWidth - x;
				}

				selectedZone.X = x;
				zonesCanvas_Paint();
			}
		}

		public void txtBoxZoneYStart_PreviewKeyUp(Object sender, KeyEventArgs e)
		{
			if (SingleZoneIsSelected()) {
				if (e.Key == Key.Return) {
					UpdateZoneY();
				}
			}
		}
		
		public void txtBoxZoneYStart_LostKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateZoneY();
		}
		
		/// <summary>
		/// Accepts Y from 0 to VideoHeight minus the minimum height, e.g. up to 1055 for a content
		/// zone on a 1080-high screen. If the bottom then passes the screen, the height shrinks:
		/// height 400 at Y 900 becomes 180.
		/// </summary>
		private void UpdateZoneY()
		{
			DisplayedZone selectedZone = GetSelectedZone();
			if (selectedZone == null) {
				return;
			}
			
			string yStart= txtBoxZoneYStart.Text;

			NonNegativeIntegerRule nonNegativeIntegerRule = new NonNegativeIntegerRule();
			
			int minZoneWidth, minZoneHeight;
			GetMinZoneDimensions(out minZoneWidth, out minZoneHeight);
			int maxY = _mainWindow.Sign.VideoHeight - minZoneHeight;
			nonNegativeIntegerRule.Max = maxY;
			
			ValidationResult result = nonNegativeIntegerRule.Validate(yStart, null);
			if (result.ErrorContent != null) {
				MessageBox.Show(result.ErrorContent.ToString(), "Entry error", MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxZoneYStart.Text = selectedZone.Y.ToString();
				txtBoxZoneYStart.Focus();
				return;
			}
			
			int y = Convert.ToInt32(yStart);
			
			if (selectedZone.Y != y) {
				UndoMgr.SnapshotForUndo();
				
				if (y + selectedZone.Height > _mainWindow.Sign.VideoHeight) {
					selectedZone.Height = _mainWindow.Sign.VideoHeight - y;
				}

				selectedZone.Y = y;
				zonesCanvas_Paint();
			}
		}

		public void txtBoxZoneWidth_PreviewKeyUp(Object sender, KeyEventArgs e)
		{
			if (SingleZoneIsSelected()) {
				if (e.Key == Key.Return) {
					UpdateZoneWidth();
				}
			}
		}
		
		public void txtBoxZoneWidth_LostKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateZoneWidth();
		}

		/// <summary>
		/// Accepts widths from the type's minimum up to VideoWidth. A width that no longer fits at
		/// the current X moves X left instead of being cut: X 1500 with width 600 on a 1920-wide
		/// screen moves X to 1320.
		/// </summary>
		private void UpdateZoneWidth()
		{
			DisplayedZone selectedZone = GetSelectedZone();
			if (selectedZone == null) {
				return;
			}
			
			string widthString = txtBoxZoneWidth.Text;

			PositiveIntegerRule positiveIntegerRule = new PositiveIntegerRule();

			int maxWidth = _mainWindow.Sign.VideoWidth;
			positiveIntegerRule.Max = maxWidth;
			
			if (selectedZone.ZoneType == "Ticker" || selectedZone.ZoneType == "Clock") {
				positiveIntegerRule.Min = _minClockTickerZoneWidth;
			}
			else {
				positiveIntegerRule.Min = _minContentZoneWidth;
			}
			
			ValidationResult result = positiveIntegerRule.Validate(widthString, null);
			if (result.ErrorContent != null) {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxZoneWidth.Text = selectedZone.Width.ToString();
				txtBoxZoneWidth.Focus();
				return;
			}
			
			int width = Convert.ToInt32(widthString);
			
			if (selectedZone.Width != width) {
				UndoMgr.SnapshotForUndo();
				if (selectedZone.X + width > _mainWindow.Sign.VideoWidth) {
					selectedZone.X = _mainWindow.Sign.VideoWidth - width;
				}

				selectedZone.Width = width;
				zonesCanvas_Paint();
			}
		}

		public void txtBoxZoneHeight_PreviewKeyUp(Object sender, KeyEventArgs e)
		{
			if (SingleZoneIsSelected()) {
				if (e.Key == Key.Return) {
					UpdateZoneHeight();
				}
			}
		}
		
		public void txtBoxZoneHeight_LostKeyboardFocus(Object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateZoneHeight();
		}

		/// <summary>
		/// Accepts heights from the type's minimum up to VideoHeight. A height that no longer fits
		/// moves Y up: Y 700 with height 500 on a 1080-high screen moves Y to 580.
		/// </summary>
		private void UpdateZoneHeight()
		{
			DisplayedZone selectedZone = GetSelectedZone();
			if (selectedZone == null) {
				return;
			}
			
			string heightString = txtBoxZoneHeight.Text;

			PositiveIntegerRule positiveIntegerRule = new PositiveIntegerRule();
			
			int maxHeight = _mainWindow.Sign.VideoHeight;
			positiveIntegerRule.Max = maxHeight;
			
			if (selectedZone.ZoneType == "Ticker" || selectedZone.ZoneType == "Clock") {
				positiveIntegerRule.Min = _minClockTickerZoneHeight;
			}
			else {
				positiveIntegerRule.Min = _minContentZoneHeight;
			}
			
			ValidationResult result = positiveIntegerRule.Validate(heightString, null);
			if (result.ErrorContent != null) {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxZoneHeight.Text = selectedZone.Height.ToString();
				txtBoxZoneHeight.Focus();
				return;
			}
			
			int height = Convert.ToInt32(heightString);
			
			if (selectedZone.Height != height) {
				UndoMgr.SnapshotForUndo();
				if (selectedZone.Y + height > _mainWindow.Sign.VideoHeight) {
					selectedZone.Y = _mainWindow.Sign.VideoHeight - height;
				}

				selectedZone.Height = height;
				zonesCanvas_Paint();
			}
		}
		
		/// <summary>
		/// Ignored during InitializeLayoutEditor's widget copy; a negative index, meaning no item
		/// is chosen, changes nothing.
		/// </summary>
		public void cbSignLayoutZoneSelection_SelectionChanged(Object sender, SelectionChangedEventArgs e) 
		{
			if (!initializationComplete) {
				return;
			}

			int selectedIndex = ((ComboBox)sender).SelectedIndex;
			if (selectedIndex >= 0) {
				SelectZone(selectedIndex);
				zonesCanvas_Paint();
			}
		}

		/// <summary>
		/// Offers only the zone types that the sign's model supports and still has capacity for,
		/// then adds the chosen zone after one undo snapshot. Cancelling the dialog changes
		/// nothing.
		/// </summary>
		public void btnAddZone_Click(Object sender, RoutedEventArgs e)
		{
			AddZoneDlg addZoneDlg = new AddZoneDlg(_mainWindow.Sign);
			addZoneDlg.Owner = _mainWindow;
			
			FenmeTecModel model = FenmeTecModelMgr.GetFenmeTecModel(_mainWindow.Sign.Model);
			
			bool enableVideoOrImagesZoneType = model.ZoneTypeSupported("VideoOrImages");
			bool enableVideoOnlyZoneType = model.ZoneTypeSupported("VideoOnly");
			bool enableImagesZoneType = model.ZoneTypeSupported("Images");
			bool enableTickerZoneType = model.ZoneTypeSupported("Ticker");
			bool enableClockZoneType = model.ZoneTypeSupported("Clock");
			bool enableBackgroundZoneType = model.ZoneTypeSupported("BackgroundImage");
			bool enableEnhancedAudioZoneType = model.ZoneTypeSupported("EnhancedAudio");
			bool enableAudioOnlyZoneType = model.ZoneTypeSupported("AudioOnly");

			int videoPlayers = 0;
			int audioDecoders = 0;

			// Each VideoOrImages, VideoOnly and BackgroundImage zone takes one video player, and
			// audio decoder use is summed over every zone.
			foreach (Zone zone in _mainWindow.Sign.ZoneList) {
				if (zone.ZoneType == "VideoOrImages" || zone.ZoneType == "VideoOnly" ||
					zone.ZoneType == "BackgroundImage")
				{
					videoPlayers++;
				}

				audioDecoders += zone.UsedAudioDecoders();
			}
			
			if (_isMosaic) {
				// Mosaic capacity depends on the resolutions already given to video zones, so
				// every VideoZone is collected for the check.
				List<VideoZone> videoZones = new List<VideoZone>();
				foreach (Zone zone in _mainWindow.Sign.ZoneList) {
					if (zone is VideoZone) {
						videoZones.Add(zone as VideoZone);
					}
				}
				MosaicDecoder.MaxContentResolution maxResolution =
					MosaicDecoderMgr.GetMaxAvailableResolution(
						FenmeTecModelMgr.GetFenmeTecModel(_mainWindow.Sign.Model),
						videoZones);
				// When only QCIF resolution is still available for the mosaic, or none is (the
				// decoders are full), no more video zones can be added.
				if (maxResolution == MosaicDecoder.MaxContentResolution._QCIF || maxResolution == MosaicDecoder.MaxContentResolution._NotApplicable) {
					enableVideoOrImagesZoneType = false;
					enableVideoOnlyZoneType = false;
				}
				
				// a background image is not allowed together with video in a mosaic
				enableBackgroundZoneType = false;
			}
			else {
				// Outside mosaic mode, once video-player zones reach the count the model supports
				// for this video mode and orientation, no video or background zone can be added.
				int videoTilesAvailable = FenmeTecModelMgr.GetNumberOfSupportedVideoPlayers(
					_mainWindow.Sign.Model, _mainWindow.Sign.VideoMode, _mainWindow.Sign.MonitorOrientation);
				
				if (videoPlayers >= videoTilesAvailable) {
					enableVideoOrImagesZoneType = false;
					enableVideoOnlyZoneType = false;
					enableBackgroundZoneType = false;
				}
			}

			int audioDecodersAvailable = FenmeTecModelMgr.GetNumberOfSupportedAudioDecoders(_mainWindow.Sign.Model);
			
			// An audio-only zone needs one free decoder and an enhanced-audio zone needs two: with
			// 4 available and 3 used, audio-only stays enabled (3 < 4) and enhanced audio is
			// disabled (3 + 2 > 4).
			if (audioDecoders >= audioDecodersAvailable) {
				enableAudioOnlyZoneType = false;
			}
			
			if (audioDecoders + 2 > audioDecodersAvailable) {
				enableEnhancedAudioZoneType = false;
			}

			// When the sign property tested here is set, an existing video-player zone blocks any
			// further video or background zone.
			if (videoPlayers > 0 && _mainWindow.Sign.DolbyVision) {
				enableBackgroundZoneType = false;
				enableVideoOnlyZoneType = false;
				enableVideoOrImagesZoneType = false;
			}
			
			addZoneDlg.EnableZoneTypes(enableVideoOrImagesZoneType, enableVideoOnlyZoneType,
				 enableImagesZoneType, enableTickerZoneType, enableClockZoneType,
				 enableBackgroundZoneType, enableEnhancedAudioZoneType, enableAudioOnlyZoneType);

			if (addZoneDlg.ShowDialog() == true) {
				UndoMgr.SnapshotForUndo();
				// Current decoder use is passed along so AddZone can decide whether a video zone
				// gets the default audio outputs.
				AddZone(addZoneDlg.ZoneName, addZoneDlg.GetSelectedZoneType(), addZoneDlg.MaxContentResolution, audioDecoders);
			}
		}

		/// <summary>
		/// Makes a zone of the type with the default settings, adds it to the sign and selects it;
		/// audioDecoders are those the sign's zones already use.
		/// </summary>
		public Zone AddZone(string zoneName, string zoneType, MosaicDecoder.MaxContentResolution maxContentResolution, int audioDecoders)
		{
				Widget widget = null;
				Zone zone = null;

				AudioZone.AudioOutputSelection audioOutput;
				AudioZone.AudioModeSelection audioMode;
				AudioZone.AudioMappingSelection audioMapping;

				string zoneID = BrightAuthorUtils.GetDefaultZoneID(_mainWindow.Sign);
				
				bool zOrderFront = true;
				
				// A new video zone takes the opposite front/back setting of an existing video
				// zone, so the pair keeps opposite settings; with no video zone it starts in
				// front.
				VideoZone existingVideoZone = _mainWindow.Sign.GetExistingVideoZone();
				if (existingVideoZone != null) { 
					zOrderFront = !existingVideoZone.ZOrderFront;
				}

				// Adding a background image puts an existing video zone in front.
				if (zoneType == "BackgroundImage") {
					existingVideoZone = _mainWindow.Sign.GetExistingVideoZone();
					if (existingVideoZone != null) {
						existingVideoZone.ZOrderFront = true;
					}
				}

				// Every routing slot starts as None; only the first five source slots and the
				// first destination are filled below, and only when the condition holds.
				AudioZone.AudioOutputType sourceAudioOut1 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType sourceAudioOut2 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType sourceAudioOut3 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType sourceAudioOut4 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType sourceAudioOut5 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType sourceAudioOut6 = AudioZone.AudioOutputType.None;

				AudioZone.AudioOutputType destAudioOut1 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType destAudioOut2 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType destAudioOut3 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType destAudioOut4 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType destAudioOut5 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType destAudioOut6 = AudioZone.AudioOutputType.None;

				AudioZone.AudioOutputType auxAudioOut1 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut2 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut3 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut4 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut5 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut6 = AudioZone.AudioOutputType.None;
				AudioZone.AudioOutputType auxAudioOut7 = AudioZone.AudioOutputType.None;


				// Non-video zones, and any zone added while no audio decoder is in use, get the
				// model's valid outputs and the HDMIOutput preference. A video zone added while
				// decoders are in use keeps every slot at None.
				if ((zoneType != "VideoOnly" && zoneType != "VideoOrImages") || audioDecoders == 0) {
					BrightAuthorUtils.GetValidAudioOutputs(_mainWindow.Sign.Model,
						out sourceAudioOut1,
						out sourceAudioOut2,
						out sourceAudioOut3,
						out sourceAudioOut4,
						out sourceAudioOut5,
						Sign.CurrentSign.USBDevicesInPresentation);
					destAudioOut1 = UserPreferences.HDMIOutput;
				}
					
				// The default frame is centered at half the screen size: 1920 x 1080 gives X 480,
				// Y 270 and size 960 x 540. The Images, Ticker and Clock cases compute the same
				// values themselves, while audio and background zones cover the whole screen.
				int x = _mainWindow.Sign.VideoWidth / 4;
				int y = _mainWindow.Sign.VideoHeight / 4;
				int width = _mainWindow.Sign.VideoWidth / 2;
				int height = _mainWindow.Sign.VideoHeight / 2;
				// Mosaic video zones are sized to their decoder resolution, centered, and start
				// behind with zOrderFront false. HD on a 3840 x 2160 sign gives 1920 x 1080 at
				// 960, 540, and an unlisted resolution falls through to the QCIF size.
				if (_isMosaic) {
					zOrderFront = false;
					
					switch (maxContentResolution) {
						case MosaicDecoder.MaxContentResolution._4K:
						case MosaicDecoder.MaxContentResolution._HD:
							width = 1920;
							height = 1080;
							break;
						case MosaicDecoder.MaxContentResolution._SD:
							width = 720;
							height = 480;
							break;
						case MosaicDecoder.MaxContentResolution._CIF:
							width = 352;
							height = 288;
							break;
						case MosaicDecoder.MaxContentResolution._QCIF:
						default:
							width = 176;
							height = 144;
							break;
					}
							
					x = (_mainWindow.Sign.VideoWidth - width) / 2;
					y = (_mainWindow.Sign.VideoHeight - height) / 2;
				}

				switch (zoneType) {
					
					case "VideoOrImages":

						// Audio output, mode and mapping come from user preferences, passed
						// through Sign.GetAudioSettings together with the model.
						Sign.GetAudioSettings(_mainWindow.Sign.Model,
							UserPreferences.AudioOutput,
							UserPreferences.AudioMode,
							UserPreferences.AudioMapping,
							out audioOutput,
							out audioMode,
							out audioMapping);
				
						zone = new VideoOrImagesZone(zoneName, x, y, width, height, "VideoOrImages", zoneID,
							BrightAuthorUtils.GetViewModeValue(UserPreferences.ViewMode),
							audioOutput,
							audioMode,
							audioMapping,
							sourceAudioOut1,
							sourceAudioOut2,
							sourceAudioOut3,
							destAudioOut1,
							sourceAudioOut4,
							sourceAudioOut5,
							sourceAudioOut6,
							destAudioOut2,
							destAudioOut3,
							destAudioOut4,
							destAudioOut5,
							destAudioOut6, 
							auxAudioOut1,
							auxAudioOut2,
							auxAudioOut3,
							auxAudioOut4,
							auxAudioOut5, 
							auxAudioOut6,
							auxAudioOut7,
							UserPreferences.AudioMixMode,
							BrightAuthorUtils.GetImageModeValue(UserPreferences.ImageMode),
							UserPreferences.InitialVideoVolume,
							UserPreferences.InitialAudioVolume,
							"0",
							"100",
							UserPreferences.LiveVideoInput,
							UserPreferences.LiveVideoStandard,
							UserPreferences.Brightness,
							UserPreferences.Contrast,
							UserPreferences.Saturation,
							UserPreferences.Hue,
							zOrderFront,
							_isMosaic,
							maxContentResolution);

						break;
					
					case "VideoOnly":

						Sign.GetAudioSettings(_mainWindow.Sign.Model,
							UserPreferences.AudioOutput,
							UserPreferences.AudioMode,
							UserPreferences.AudioMapping,
							out audioOutput,
							out audioMode,
							out audioMapping);

						zone = new VideoZone(zoneName, x, y, width, height, "VideoOnly", zoneID,
							BrightAuthorUtils.GetViewModeValue(UserPreferences.ViewMode),
							audioOutput,
							audioMode,
							audioMapping,
							sourceAudioOut1,
							sourceAudioOut2,
							sourceAudioOut3,
							destAudioOut1,
							sourceAudioOut4,
							sourceAudioOut5,
							sourceAudioOut6,
							destAudioOut2,
							destAudioOut3,
							destAudioOut4,
							destAudioOut5,
							destAudioOut6, 
							auxAudioOut1,
							auxAudioOut2,
							auxAudioOut3,
							auxAudioOut4,
							auxAudioOut5,
							auxAudioOut6,
							auxAudioOut7,
							UserPreferences.AudioMixMode,
							UserPreferences.InitialVideoVolume,
							UserPreferences.InitialAudioVolume,
							"0",
							"100",
							UserPreferences.LiveVideoInput,
							UserPreferences.LiveVideoStandard,
							UserPreferences.Brightness,
							UserPreferences.Contrast,
							UserPreferences.Saturation,
							UserPreferences.Hue,
							zOrderFront,
							_isMosaic,
							maxContentResolution);

						break;
					
					case "Images":

						zone = new ImageZone(zoneName, _mainWindow.Sign.VideoWidth / 4, _mainWindow.Sign.VideoHeight / 4,
							_mainWindow.Sign.VideoWidth / 2, _mainWindow.Sign.VideoHeight / 2, "Images", zoneID,
							BrightAuthorUtils.GetImageModeValue(UserPreferences.ImageMode));

						break;

					case "AudioOnly":

						Sign.GetAudioSettings(_mainWindow.Sign.Model,
							UserPreferences.AudioOutput,
							UserPreferences.AudioMode,
							UserPreferences.AudioMapping,
							out audioOutput,
							out audioMode,
							out audioMapping);

						zone = new AudioZone(zoneName, 0, 0, _mainWindow.Sign.VideoWidth, _mainWindow.Sign.VideoHeight,
							"AudioOnly", zoneID,
							audioOutput,
							audioMode,
							audioMapping,
							sourceAudioOut1,
							sourceAudioOut2,
							sourceAudioOut3,
							destAudioOut1,
							sourceAudioOut4,
							sourceAudioOut5,
							sourceAudioOut6,
							destAudioOut2,
							destAudioOut3,
							destAudioOut4,
							destAudioOut5,
							destAudioOut6, 
							auxAudioOut1,
							auxAudioOut2,
							auxAudioOut3,
							auxAudioOut4,
							auxAudioOut5,
							auxAudioOut6,
							auxAudioOut7,
							UserPreferences.AudioMixMode,
							UserPreferences.InitialAudioVolume,
							"0",
							"100");

						break;
					
					case "EnhancedAudio":
						Sign.GetAudioSettings(_mainWindow.Sign.Model,
							UserPreferences.AudioOutput,
							UserPreferences.AudioMode,
							UserPreferences.AudioMapping,
							out audioOutput,
							out audioMode,
							out audioMapping);
						zone = new EnhancedAudioZone(zoneName, 0, 0, _mainWindow.Sign.VideoWidth,
							_mainWindow.Sign.VideoHeight,
							"EnhancedAudio", zoneID,
							audioOutput,
							audioMode,
							audioMapping,
							sourceAudioOut1,
							sourceAudioOut2,
							sourceAudioOut3,
							destAudioOut1,
							sourceAudioOut4,
							sourceAudioOut5,
							sourceAudioOut6,
							destAudioOut2,
							destAudioOut3,
							destAudioOut4,
							destAudioOut5,
							destAudioOut6, 
							auxAudioOut1,
							auxAudioOut2,
							auxAudioOut3,
							auxAudioOut4,
							auxAudioOut5,
							auxAudioOut6,
							auxAudioOut7,
							UserPreferences.AudioMixMode,
							UserPreferences.InitialAudioVolume,
							"0",
							"100",
							UserPreferences.FadeLength);

						break;

				
					case "Ticker":

						TextWidget textWidget = new TextWidget(
							UserPreferences.TickerNumberOfLines,
							UserPreferences.TickerDisplayTime,
							UserPreferences.TickerRotation,
							UserPreferences.TickerAlignment,
							Sign.GetLegalTickerTextAppearance(UserPreferences.TickerTextAppearance)
						);
						
						widget = new Widget(
							UserPreferences.TickerForegroundTextColor,
							UserPreferences.TickerBackgroundTextColor,
							UserPreferences.TickerFont
						);
						
						zone = new TickerZone(
							zoneName, _mainWindow.Sign.VideoWidth / 4, _mainWindow.Sign.VideoHeight / 4,
							_mainWindow.Sign.VideoWidth / 2, _mainWindow.Sign.VideoHeight / 2, "Ticker",
							zoneID,
							widget
						);
						// The ticker's text widget and scroll speed are set after construction.
						TickerZone tickerZone = (TickerZone)zone;
						tickerZone.TextWidget = textWidget;
						tickerZone.ScrollSpeed = UserPreferences.TickerScrollSpeed;

						break;

					case "Clock":

						widget = new Widget(
							UserPreferences.ClockForegroundTextColor,
							UserPreferences.ClockBackgroundTextColor,
							UserPreferences.ClockFont
						);
						
						// The clock shows time when the ClockDisplayTime preference is "time"; any
						// other value passes false.
						zone = new ClockZone(zoneName, _mainWindow.Sign.VideoWidth / 4, _mainWindow.Sign.VideoHeight / 4,
							_mainWindow.Sign.VideoWidth / 2, _mainWindow.Sign.VideoHeight / 2,
							"Clock", zoneID,
							(UserPreferences.ClockDisplayTime == "time"),
							widget,
							UserPreferences.ClockRotation);

						break;

					case "BackgroundImage":

						zone = new BackgroundImageZone(zoneName, 0, 0, _mainWindow.Sign.VideoWidth,
							_mainWindow.Sign.VideoHeight,
							"BackgroundImage", zoneID);

						break;
				}

				// Appending to both lists keeps them matched, and the new zone is selected as the
				// last index.
				_mainWindow.Sign.ZoneList.Add(zone);
				CreateDisplayedZone(zone);
				SelectZone(_displayedZones.Count - 1);
				zonesCanvas_Paint();
				return zone;
		}

		/// <summary>
		/// Saves the current layout as a named user template, storing each zone's position and size
		/// as whole percentages of the sign size. An existing template with the same name is
		/// removed first, so saving replaces it.
		/// </summary>
		public void SaveTemplate()
		{
			AddUserTemplateDlg addUserTemplateDlg = new AddUserTemplateDlg();
			addUserTemplateDlg.Owner = _mainWindow;

			if (addUserTemplateDlg.ShowDialog() == true) {
				string templateName = addUserTemplateDlg.TemplateName;

				// don't save templates with the same name

				ZoneTemplateData.RemoveUserZoneTemplate(templateName, _isMosaic);

				List<ZoneTemplateItem> zoneTemplates = new List<ZoneTemplateItem>();

				foreach (DisplayedZone displayedZone in _displayedZones) {
					// Values are rounded to the nearest percent and capped at 100: X 480 on a
					// 1920-wide sign is 25, and X 500 is 26 (26.04 rounded).
					int xPercent = (int)((double)displayedZone.X * 100.0 / (double)_mainWindow.Sign.VideoWidth + .5);
					if (xPercent > 100) {
						xPercent = 100;
					}

					int yPercent = (int)((double)displayedZone.Y * 100.0 / (double)_mainWindow.Sign.VideoHeight + .5);
					if (yPercent > 100) {
						yPercent = 100;
					}

					int widthPercent = (int)((double)displayedZone.Width * 100.0 / (double)_mainWindow.Sign.VideoWidth + .5);
					if (widthPercent > 100) {
						widthPercent = 100;
					}

					int heightPercent = (int)((double)displayedZone.Height * 100.0 / (double)_mainWindow.Sign.VideoHeight + .5);
					if (heightPercent > 100) {
						heightPercent = 100;
					}
					
					ZoneTemplateItem zoneTemplateItem = null;
					// On a mosaic sign, video zones keep their MaxResolution in the template.
					if (_isMosaic && (displayedZone.ZoneType == "VideoOnly" || displayedZone.ZoneType == "VideoOrImages")) {
						VideoZone zone = displayedZone.Zone as VideoZone;
						zoneTemplateItem = new MosaicZoneTemplateItem() {
							Name = displayedZone.Name, 
							XStart = xPercent,
							YStart = yPercent,
							Width = widthPercent,
							Height = heightPercent,
							ZoneType = displayedZone.ZoneType,
							MaxResolution = zone.MaxResolution
						};
					}
					else {
						zoneTemplateItem = new ZoneTemplateItem(){
							Name = displayedZone.Name, 
							XStart = xPercent,
							YStart = yPercent,
							Width = widthPercent,
							Height = heightPercent,
							ZoneType = displayedZone.ZoneType
						};
					}
					zoneTemplates.Add(zoneTemplateItem);
				}

				ZoneTemplate newZoneTemplate = new ZoneTemplate(templateName, _mainWindow.Sign.MonitorOverscan,
					_mainWindow.Sign.MonitorOrientation, zoneTemplates);

				// Mosaic templates go to their own list; the others are sorted by orientation,
				// with either portrait setting counting as portrait.
				if (_isMosaic) {
					ZoneTemplateData.UserMosaicZoneLandscapeTemplates.Add(newZoneTemplate);
				}
				else if (_mainWindow.Sign.MonitorOrientation == MonitorOrientation.Portrait ||
					_mainWindow.Sign.MonitorOrientation == MonitorOrientation.PortraitBottomOnRight) {
					ZoneTemplateData.UserZonePortraitTemplates.Add(newZoneTemplate);
				}
				else {
					ZoneTemplateData.UserZoneLandscapeTemplates.Add(newZoneTemplate);
				}
				
				// The list for this mode is written out. A write failure is reported, and the
				// in-memory list still holds the new template.
				if (!ZoneTemplateData.WriteUserZoneTemplates(_isMosaic)) {
					MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorSavingTemplateFile"), "Save error", MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
		}

		public void DisplayZoneEditor(Window1 parent)
		{
		}

		/// <summary>
		/// Maps a click on the layout thumbnail to a model zone and selects the matching displayed
		/// zone in the combo, from where the selection follows through the combo's SelectionChanged
		/// handling. A click on no zone does nothing.
		/// </summary>
		public void SignLayoutThumbLayoutView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			IInputElement signLayoutThumbLayoutView = (IInputElement)sender;
			Zone zone = _mainWindow.GetSelectedZoneInSignLayoutThumb(e.GetPosition(signLayoutThumbLayoutView).X,
				e.GetPosition(signLayoutThumbLayoutView).Y);
			if (zone != null) {
				foreach (DisplayedZone displayedZone in _displayedZones) {
					
					// if the UI code works right none of these should ever be null
					
					if (displayedZone.Zone == zone) {
						_mainWindow.cbSignLayoutZoneSelection.SelectedItem = displayedZone;
					}
				}
			}
		}
			
		/// <summary>
		/// The panel gets the root height minus the heights of the menu, the function line and the
		/// tab line.
		/// </summary>
		public void pnlLayout_SizeChanged(Object sender, SizeChangedEventArgs e)
		{
			double height = _mainWindow.LayoutRoot.ActualHeight - _mainWindow.mainMenu.ActualHeight -
							_mainWindow.functionLine.ActualHeight - _mainWindow.tabLine.ActualHeight;
			_mainWindow.pnlLayout.Height = height;
		}
		
		/// <summary>
		/// Moves every zone from the old safe area into the new one, keeping its position and size
		/// as fractions of the safe area. It then stores the new setting and border size and
		/// repaints.
		/// </summary>
		public void MonitorOverscanChanged(string newMonitorOverscan)
		{
			double oldHorizontalScaleFactor = 1.0;
			double oldVerticalScaleFactor = 1.0;
			
			GetMonitorScaling(_mainWindow.Sign.MonitorOverscan, _mainWindow.Sign.VideoMode, 
				ref oldHorizontalScaleFactor, ref oldVerticalScaleFactor);

			double newHorizontalScaleFactor = 1.0;
			double newVerticalScaleFactor = 1.0;

			GetMonitorScaling(newMonitorOverscan, _mainWindow.Sign.VideoMode, 
					ref newHorizontalScaleFactor, ref newVerticalScaleFactor);
			
			// Example for a 1920-wide sign going from no overscan (factor 1.0, border 0) to a
			// factor of 0.9: the new area is 1728 wide with a 96-pixel border, so a zone at X 0
			// with width 1920 becomes X 96 with width 1728.
			double newVideoWidth = _mainWindow.Sign.VideoWidth * newHorizontalScaleFactor;
			double newVideoHeight = _mainWindow.Sign.VideoHeight * newVerticalScaleFactor;

			double newOverscanBorderWidth = _mainWindow.Sign.VideoWidth * (1 - newHorizontalScaleFactor) / 2.0;
			double newOverscanBorderHeight = _mainWindow.Sign.VideoHeight * (1 - newVerticalScaleFactor) / 2.0;
			
			double oldVideoWidth = _mainWindow.Sign.VideoWidth * oldHorizontalScaleFactor;
			double oldVideoHeight = _mainWindow.Sign.VideoHeight * oldVerticalScaleFactor;
			
			double oldOverscanBorderWidth = (_mainWindow.Sign.VideoWidth - oldVideoWidth) / 2.0;
			double oldOverscanBorderHeight = (_mainWindow.Sign.VideoHeight - oldVideoHeight) / 2.0;

			foreach (Zone zone in _mainWindow.Sign.ZoneList) {
				// the same overscan again only sets the border (a presentation shown)
				if (newMonitorOverscan == _mainWindow.Sign.MonitorOverscan) break;

				double xPercent = (zone.X - oldOverscanBorderWidth) / oldVideoWidth * 100.0;
				double yPercent = (zone.Y - oldOverscanBorderHeight) / oldVideoHeight * 100.0;
				double widthPercent = (double)zone.Width / oldVideoWidth * 100.0;
				double heightPercent = (double)zone.Height / oldVideoHeight * 100.0;

				// Rounded to the nearest pixel and kept off negative coordinates.
				zone.X = (int)(xPercent * newVideoWidth / 100.0 + newOverscanBorderWidth + .5);
				if (zone.X < 0) {
					zone.X = 0;
				}

				zone.Y = (int)(yPercent * newVideoHeight / 100.0 + newOverscanBorderHeight + .5);
				if (zone.Y < 0) {
					zone.Y = 0;
				}

				zone.Width = (int)(widthPercent * newVideoWidth / 100.0 + .5);
				
				// This could happen due to rounding
				// (not all combinations would meet the new minimums, and resizing looses some information)
				if (zone.X + zone.Width > _mainWindow.Sign.VideoWidth) {
					zone.Width = _mainWindow.Sign.VideoWidth - zone.X;
				}
				
				zone.Height = (int)(heightPercent * newVideoHeight / 100.0 + .5);
				
				// This could happen due to rounding
				// (not all combinations would meet the new minimums, and resizing looses some information)
				if (zone.Y + zone.Height > _mainWindow.Sign.VideoHeight) {
					zone.Height = _mainWindow.Sign.VideoHeight - zone.Y;
				}
			}

			// The setting is stored only after the loop, because the loop reads the old value from
			// the sign.
			_mainWindow.Sign.MonitorOverscan = newMonitorOverscan;

			// zonesCanvas_Paint uses these values to size the shaded bands.
			_overscanBorderWidth = newOverscanBorderWidth;
			_overscanBorderHeight = newOverscanBorderHeight;
			
			zonesCanvas_Paint();
		}

		/// <summary>
		/// The listed video modes count as not wide; every other string, including an unknown one,
		/// counts as wide.
		/// </summary>
		private static bool WideScreenResolution(string videoMode)
		{
			bool wideScreenResolution = true;
			
			switch (videoMode) {
				case "1024x768x75p":
				case "800x600x75p":
				case "640x480x60p":
				case "720x576x50p":
					wideScreenResolution = false;
					break;
				case "720x480x60p":
					wideScreenResolution = false;
					break;
			}

			return wideScreenResolution;
		}
		
		/// <summary>
		/// Returns per axis the fraction of the screen kept inside the safe area: 1.0 for any value
		/// other than the two safe-area names, otherwise a pair chosen by the overscan setting and
		/// WideScreenResolution. For example, title safe on a mode not listed as narrow gives 0.9
		/// by 0.95.
		/// </summary>
		public static void GetMonitorScaling(string monitorOverscan, string videoMode, ref double horizontalScaleFactor,
			ref double verticalScaleFactor)
		{
			horizontalScaleFactor = 1.0;
			verticalScaleFactor = 1.0;
			
			if (monitorOverscan == "overscanActionSafe") {
				if (WideScreenResolution(videoMode)) {
					horizontalScaleFactor = .965;
					verticalScaleFactor = .965;
				}
				else {
					horizontalScaleFactor = .967;
					verticalScaleFactor = .965;
				}
			}
			else if (monitorOverscan == "overscanTitleSafe") {
				if (WideScreenResolution(videoMode)) {
					horizontalScaleFactor = .9;
					verticalScaleFactor = .95;
				}
				else {
					horizontalScaleFactor = .933;
					verticalScaleFactor = .95;
				}
			}
		}	
		
	}		
}
