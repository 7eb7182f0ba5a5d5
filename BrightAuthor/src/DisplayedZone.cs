/*
 * Draws one layout zone on a WPF canvas as a bordered rectangle with eight small square handles
 * and a centred label: a colour chip showing the zone ID beside a text block bound to the zone
 * name. The constructor builds every shape once and adds it to the canvas. UpdateDisplay then
 * repositions the shapes from integer coordinates and switches between a selected look and an
 * unselected one, and Erase takes the shapes off the canvas. Each handle shape has a matching
 * RectHandle that keeps its square for point hit-testing. The properties read and write the
 * wrapped Zone directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BrightAuthor;
using System.Windows.Media;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Implements INotifyPropertyChanged because the constructor binds the label text to this
    /// object's Name, so renaming through Name refreshes the label without a redraw.
    /// </summary>
    public class DisplayedZone : INotifyPropertyChanged
    {
        /// <summary>
        /// The model this view wraps; X, Y, Width, Height and Name write straight into it, so edits
        /// made here change the zone itself.
        /// </summary>
        private Zone _zone;
        /// <summary>
        /// The canvas the constructor adds every shape to and that Erase removes them from; the
        /// same canvas must be kept for Erase to find them.
        /// </summary>
        private Canvas _zoneCanvas;
        private Rectangle _rectangle;
        private StackPanel _zoneLabelStackPanel;
        private Border _zoneLabelColorChip;
        private TextBlock _zoneLabelColorChipLbl;
        private TextBlock _zoneLabelTextBox;
        /// <summary>
        /// Handle squares, named by position: corners upper/lower left/right, and middles of the
        /// left, right, top and bottom edges.
        /// </summary>
        private Rectangle _rectangleUL, _rectangleUR, _rectangleLL, _rectangleLR;
        private Rectangle _rectangleML, _rectangleMR, _rectangleMT, _rectangleMB;
        /// <summary>
        /// Type colours looked up once per instance; the same brush serves as the label chip
        /// background and as the main rectangle fill when the zone is selected.
        /// </summary>
        private SolidColorBrush _videoOrImagesBrush;
        private SolidColorBrush _imagesBrush;
        private SolidColorBrush _tickerBrush;
        private SolidColorBrush _clockBrush;
        private SolidColorBrush _backgroundImageBrush;
        private SolidColorBrush _videoOnlyBrush;
        private SolidColorBrush _audioOnlyBrush;
        private SolidColorBrush _enhancedAudioBrush;
        
        /// <summary>
        /// Hit-test areas paired one-to-one with the handle shapes above; UpdateDisplay refreshes
        /// each one when it places its shape.
        /// </summary>
        private RectHandle _rectUL = new RectHandle();
        private RectHandle _rectUR = new RectHandle();
        private RectHandle _rectLL = new RectHandle();
        private RectHandle _rectLR = new RectHandle();
        private RectHandle _rectML = new RectHandle();
        private RectHandle _rectMR = new RectHandle();
        private RectHandle _rectMT = new RectHandle();
        private RectHandle _rectMB = new RectHandle();

        // mini rect dimensions
        private int _miniRectLength = 6;

        public DisplayedZone(Zone zone, Canvas zoneCanvas)
        {
            // TryFindResource yields null for a missing key, which casts to a null brush; a
            // resource of another Brush type would make the cast throw InvalidCastException.
            _videoOrImagesBrush = (SolidColorBrush)Application.Current.TryFindResource("VideoOrImagesBrush");
            _imagesBrush = (SolidColorBrush)Application.Current.TryFindResource("ImagesBrush");
            _tickerBrush = (SolidColorBrush)Application.Current.TryFindResource("TickerBrush");
            _clockBrush = (SolidColorBrush)Application.Current.TryFindResource("ClockBrush");
            _backgroundImageBrush = (SolidColorBrush)Application.Current.TryFindResource("BackgroundImageBrush");
            _videoOnlyBrush = (SolidColorBrush)Application.Current.TryFindResource("VideoOnlyBrush");
            _audioOnlyBrush = (SolidColorBrush)Application.Current.TryFindResource("AudioOnlyBrush");
            _enhancedAudioBrush = (SolidColorBrush)Application.Current.TryFindResource("EnhancedAudioBrush");

            // Initialize rectangle and zone label
            _zone = zone;
            _zoneCanvas = zoneCanvas;            
            _rectangle = new Rectangle();
            // This thickness of 2 is also the offset DisplayRectangle adds to Canvas.Left and
            // Canvas.Top, so the border is shifted 2 units right and down from the zone origin.
            _rectangle.StrokeThickness = 2;
            _rectangle.SnapsToDevicePixels = true;
            
            _rectangleUL = new Rectangle();
            // The handles use thickness 1, so DisplayRectangle shifts each one by 1 unit rather
            // than 2.
            _rectangleUL.StrokeThickness = 1;
            _rectangleUL.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleUL.Fill = new SolidColorBrush(Colors.Black);

            _rectangleUR = new Rectangle();
            _rectangleUR.StrokeThickness = 1;
            _rectangleUR.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleUR.Fill = new SolidColorBrush(Colors.Black);

            _rectangleLL = new Rectangle();
            _rectangleLL.StrokeThickness = 1;
            _rectangleLL.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleLL.Fill = new SolidColorBrush(Colors.Black);

            _rectangleLR = new Rectangle();
            _rectangleLR.StrokeThickness = 1;
            _rectangleLR.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleLR.Fill = new SolidColorBrush(Colors.Black);

            _rectangleML = new Rectangle();
            _rectangleML.StrokeThickness = 1;
            _rectangleML.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleML.Fill = new SolidColorBrush(Colors.Black);

            _rectangleMR = new Rectangle();
            _rectangleMR.StrokeThickness = 1;
            _rectangleMR.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleMR.Fill = new SolidColorBrush(Colors.Black);

            _rectangleMT = new Rectangle();
            _rectangleMT.StrokeThickness = 1;
            _rectangleMT.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleMT.Fill = new SolidColorBrush(Colors.Black);

            _rectangleMB = new Rectangle();
            _rectangleMB.StrokeThickness = 1;
            _rectangleMB.Stroke = new SolidColorBrush(Colors.Black);
            _rectangleMB.Fill = new SolidColorBrush(Colors.Black);

            _zoneLabelStackPanel = new StackPanel();
            _zoneLabelStackPanel.Orientation = Orientation.Horizontal;
            _zoneLabelColorChip = new Border();
            _zoneLabelColorChip.Width = 15;
            _zoneLabelColorChip.Height = 15;
            _zoneLabelColorChip.BorderThickness = new Thickness(1);
            _zoneLabelColorChip.BorderBrush = new SolidColorBrush(Color.FromArgb(255, (byte)112, (byte)112, (byte)112));
            _zoneLabelColorChip.CornerRadius = new CornerRadius(2);

            // There is no default case, so a zone type outside these eight leaves the chip without
            // a background.
            switch (zone.ZoneType)
            {
                case "VideoOrImages":
                    _zoneLabelColorChip.Background = _videoOrImagesBrush;
                    break;
                case "Images":
                    _zoneLabelColorChip.Background = _imagesBrush;
                    break;
                case "Ticker":
                    _zoneLabelColorChip.Background = _tickerBrush;
                    break;
                case "Clock":
                    _zoneLabelColorChip.Background = _clockBrush;
                    break;
                case "BackgroundImage":
                    _zoneLabelColorChip.Background = _backgroundImageBrush;
                    break;
                case "VideoOnly":
                    _zoneLabelColorChip.Background = _videoOnlyBrush;
                    break;
                case "AudioOnly":
                    _zoneLabelColorChip.Background = _audioOnlyBrush;
                    break;
                case "EnhancedAudio":
                    _zoneLabelColorChip.Background = _enhancedAudioBrush;
                    break;
            }

            _zoneLabelColorChip.Margin = new Thickness(0, 0, 8, 0);

            _zoneLabelColorChipLbl = new TextBlock();
            _zoneLabelColorChipLbl.Text = zone.ZoneID.ToString();
            _zoneLabelColorChipLbl.VerticalAlignment = VerticalAlignment.Center;
            _zoneLabelColorChipLbl.HorizontalAlignment = HorizontalAlignment.Center;

            _zoneLabelColorChip.Child = _zoneLabelColorChipLbl;

            _zoneLabelTextBox = new TextBlock();
            _zoneLabelTextBox.Margin = new Thickness(0, -1, 0, 0);
            
            _zoneLabelStackPanel.Children.Add(_zoneLabelColorChip);
            _zoneLabelStackPanel.Children.Add(_zoneLabelTextBox);

            // All shapes go onto the canvas now but keep no position until UpdateDisplay is
            // called; stacking order is later set through ZIndex rather than by the order added
            // here.
            zoneCanvas.Children.Add(this.Rectangle);
            zoneCanvas.Children.Add(this.RectangleLowerLeft);
            zoneCanvas.Children.Add(this.RectangleLowerRight);
            zoneCanvas.Children.Add(this.RectangleMiddleBottom);
            zoneCanvas.Children.Add(this.RectangleMiddleLeft);
            zoneCanvas.Children.Add(this.RectangleMiddleRight);
            zoneCanvas.Children.Add(this.RectangleMiddleTop);
            zoneCanvas.Children.Add(this.RectangleUpperLeft);
            zoneCanvas.Children.Add(this.RectangleUpperRight);
            // The binding reads this object's Name property, not the Zone's, so only renames made
            // through DisplayedZone.Name raise the change that updates the label.
            Binding binding = new Binding("Name");
            binding.Source = this;
            this.ZoneLabelTextBox.SetBinding(TextBlock.TextProperty, binding);
            zoneCanvas.Children.Add(this.ZoneLabelStackPanel);
        }

        /// <summary>
        /// Sizes and places one shape, offsetting it by its own stroke thickness. A null stroke
        /// keeps the shape's current stroke, and a null rect skips hit-area tracking; UpdateDisplay
        /// uses both nulls for the main rectangle's hit area.
        /// </summary>
        private void DisplayRectangle(Rectangle r, int x, int y, int width, int height, 
            System.Windows.Media.Brush stroke, RectHandle rect)
        {
                        
            r.Width = width;
            r.Height = height;

            // adjust for rectangle line thickness
            r.SetValue(Canvas.LeftProperty, Convert.ToDouble(x) + r.StrokeThickness);
            r.SetValue(Canvas.TopProperty, Convert.ToDouble(y) + r.StrokeThickness);

            if (stroke != null)
            {
                r.Stroke = stroke;    
            }

            // The hit area is recorded at the unshifted x and y, so a handle's hit square sits one
            // unit up and left of the drawn square, which is shifted by its stroke thickness of 1.
            if (rect!=null)
            {
                rect.Update(Convert.ToDouble(x), Convert.ToDouble(y), _miniRectLength, _miniRectLength);
            }

        }

        /// <summary>
        /// Lays out the zone and applies the selected or unselected look. With x=100, y=50,
        /// width=200, height=100 and handles of 6, the upper-right handle is computed at (294, 50)
        /// and the lower-left at (100, 144); each is then drawn one unit further right and down.
        /// </summary>
        public void UpdateDisplay(int x, int y, int width, int height, bool zoneIsSelected)
        {
            // Resets the border to light grey on every call; the selected branch below then
            // replaces it with black.
            DisplayRectangle(_rectangle, x, y, width, height, new SolidColorBrush(Color.FromArgb(255, (byte)211, (byte)211, (byte)211)), null);
            DisplayRectangle(RectangleUpperLeft, x, y, _miniRectLength, _miniRectLength, null, RectUpperLeft);
            DisplayRectangle(RectangleUpperRight, x + width - _miniRectLength, y, _miniRectLength, _miniRectLength, null, RectUpperRight);
            DisplayRectangle(RectangleLowerLeft, x, y + height - _miniRectLength, _miniRectLength, _miniRectLength, null, RectLowerLeft);
            DisplayRectangle(RectangleLowerRight, x + width - _miniRectLength, y + height - _miniRectLength, _miniRectLength, _miniRectLength, null, RectLowerRight);
            // Middle handles centre with integer division. For x=100 and width=200 that is 100 +
            // 194/2 = 197; an odd width of 201 gives 195/2 = 97, which rounds the handle half a
            // unit toward the left.
            DisplayRectangle(RectangleMiddleBottom, x + (width - _miniRectLength) / 2, y + height - _miniRectLength, _miniRectLength, _miniRectLength, null, RectMiddleBottom);
            DisplayRectangle(RectangleMiddleLeft, x, y + (height - _miniRectLength) / 2, _miniRectLength, _miniRectLength, null, RectMiddleLeft);
            DisplayRectangle(RectangleMiddleRight, x + width - _miniRectLength, y + (height - _miniRectLength) / 2, _miniRectLength, _miniRectLength, null, RectMiddleRight);
            DisplayRectangle(RectangleMiddleTop, x + (width - _miniRectLength) / 2, y, _miniRectLength, _miniRectLength, null, RectMiddleTop);

            // ActualWidth and ActualHeight stay zero until WPF has laid the panel out, so on a
            // call before layout the label's top-left corner, not its centre, lands on the zone's
            // centre.
            var zl = ZoneLabelStackPanel;
            // position the zone label in middle of the zone
            double xDbl = x + (width - zl.ActualWidth) / 2.0;
            double yDbl = y + (height - zl.ActualHeight) / 2.0;
            zl.SetValue(Canvas.LeftProperty, xDbl);
            zl.SetValue(Canvas.TopProperty, yDbl);

            // Selection only changes fill, stroke, handle visibility and z-order; the geometry
            // above is applied either way.
            if (zoneIsSelected)
            {
                // set the fill based on the zone type
                switch (this.Zone.ZoneType)
                {
                    // No default case: for an unknown type the fill keeps whatever it held before,
                    // such as the white from the last unselected call.
                    case "VideoOrImages":
                        Rectangle.Fill = _videoOrImagesBrush;
                        break;
                    case "Images":
                        Rectangle.Fill = _imagesBrush;
                        break;
                    case "Ticker":
                        Rectangle.Fill = _tickerBrush;
                        break;
                    case "Clock":
                        Rectangle.Fill = _clockBrush;
                        break;
                    case "BackgroundImage":
                        Rectangle.Fill = _backgroundImageBrush;
                        break;
                    case "VideoOnly":
                        Rectangle.Fill = _videoOnlyBrush;
                        break;
                    case "AudioOnly":
                        Rectangle.Fill = _audioOnlyBrush;
                        break;
                    case "EnhancedAudio":
                        Rectangle.Fill = _enhancedAudioBrush;
                        break;
                }
                Rectangle.Stroke = new SolidColorBrush(Colors.Black);

                this.RectangleLowerLeft.Visibility = Visibility.Visible;
                this.RectangleLowerRight.Visibility = Visibility.Visible;
                this.RectangleMiddleBottom.Visibility = Visibility.Visible;
                this.RectangleMiddleLeft.Visibility = Visibility.Visible;
                this.RectangleMiddleRight.Visibility = Visibility.Visible;
                this.RectangleMiddleTop.Visibility = Visibility.Visible;
                this.RectangleUpperLeft.Visibility = Visibility.Visible;
                this.RectangleUpperRight.Visibility = Visibility.Visible;
                
                // Handles at 18 sit above the selected rectangle at 10, which sits above
                // unselected rectangles at 5, so on a shared canvas a selected zone and its
                // handles cover the others.
                Panel.SetZIndex(this.RectangleLowerLeft, 18);
                Panel.SetZIndex(this.RectangleLowerRight, 18);
                Panel.SetZIndex(this.RectangleMiddleBottom, 18);
                Panel.SetZIndex(this.RectangleMiddleLeft, 18);
                Panel.SetZIndex(this.RectangleMiddleRight, 18);
                Panel.SetZIndex(this.RectangleMiddleTop, 18);
                Panel.SetZIndex(this.RectangleUpperLeft, 18);
                Panel.SetZIndex(this.RectangleUpperRight, 18);
                Panel.SetZIndex(this.Rectangle, 10);

                // move the zone label to the top
                Panel.SetZIndex(zl, 25);
            }
            else
            {
                // since we aren't selected, clear out our fill
                Rectangle.Fill = new SolidColorBrush(Colors.White);

                // Hidden handles keep their z-index of 18 from an earlier selection; their hit
                // areas in RectHandle are still updated above.
                this.RectangleLowerLeft.Visibility = Visibility.Hidden;
                this.RectangleLowerRight.Visibility = Visibility.Hidden;
                this.RectangleMiddleBottom.Visibility = Visibility.Hidden;
                this.RectangleMiddleLeft.Visibility = Visibility.Hidden;
                this.RectangleMiddleRight.Visibility = Visibility.Hidden;
                this.RectangleMiddleTop.Visibility = Visibility.Hidden;
                this.RectangleUpperLeft.Visibility = Visibility.Hidden;
                this.RectangleUpperRight.Visibility = Visibility.Hidden;

                Panel.SetZIndex(this.Rectangle, 5);

                // move the zone label to the top
                Panel.SetZIndex(zl, 20);
            }            
        }

        /// <summary>
        /// Detaches the shapes from the canvas so this zone disappears; the Zone model is untouched
        /// and the object is not meant to be drawn again afterwards, since UpdateDisplay does not
        /// re-add anything.
        /// </summary>
        public void Erase()
        {
            _zoneCanvas.Children.Remove(Rectangle);
            _zoneCanvas.Children.Remove(RectangleUpperLeft);
            _zoneCanvas.Children.Remove(RectangleUpperRight);
            _zoneCanvas.Children.Remove(RectangleLowerLeft);
            _zoneCanvas.Children.Remove(RectangleLowerRight);
            _zoneCanvas.Children.Remove(RectangleMiddleLeft);
            _zoneCanvas.Children.Remove(RectangleMiddleRight);
            _zoneCanvas.Children.Remove(RectangleMiddleTop);
            _zoneCanvas.Children.Remove(RectangleMiddleBottom);

            _zoneCanvas.Children.Remove(ZoneLabelTextBox);
            _zoneCanvas.Children.Remove(_zoneLabelColorChip);
            _zoneCanvas.Children.Remove(_zoneLabelColorChipLbl);
            _zoneCanvas.Children.Remove(_zoneLabelTextBox);

            // Removing the stack panel also takes the colour chip and name text off the canvas,
            // because they are its children.
            _zoneCanvas.Children.Remove(ZoneLabelStackPanel);
        }

        public Zone Zone 
        {
            get {return _zone; }
        }

        /// <summary>
        /// The setter writes the name into the Zone and raises change events for Name and for both
        /// derived names that include it.
        /// </summary>
        public string Name 
        {
            get
            {
                return _zone.Name;
            }
            set 
            {
                _zone.Name = value;                
                OnPropertyChanged("Name");
                OnPropertyChanged("FullName");                
                OnPropertyChanged("FullNameAndType");
            }
        }

        /// <summary>
        /// Prefixes the name with the zone ID. For example, ID "3" and name "Main" give "3: Main",
        /// and an empty name gives just "3"; a null name passes the check and gives "3: ".
        /// </summary>
        public string FullName
        {
            get
            {
                string name = _zone.ZoneID;
                if (this.Name != "")
                {
                    name += ": ";
                    name += this.Name;
                }

                return name;
            }
        }

        /// <summary>
        /// FullName and the zone type on two lines, for example "3: Main" then "Ticker".
        /// </summary>
        public string FullNameAndType
        {
            get
            {
                return this.FullName + "\n" + this.ZoneType;
            }
        }
        /// <summary>
        /// The geometry setters raise no change event and do not move any shape; the canvas
        /// reflects a new value only after UpdateDisplay is called with it.
        /// </summary>
        public int X
        {
            get { return _zone.X; }
            set { _zone.X = value; }
        }
        public int Y
        {
            get { return _zone.Y; }
            set {  _zone.Y = value; }
        }

        public int Width
        {
            get { return _zone.Width; }
            set { _zone.Width = value; }
        }
        public int Height
        {
            get { return _zone.Height; }
            set { _zone.Height = value; }
        }
        public string ZoneType
        {
            get { return _zone.ZoneType;  }
        }
        public string ZoneID
        {
           get { return _zone.ZoneID;  }
        }       
        /// <summary>
        /// The zone's main outline, which also carries the type-coloured fill when the zone is
        /// selected.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
        }

        public Rectangle RectangleUpperLeft
        {
            get { return _rectangleUL; }
        }

        public Rectangle RectangleUpperRight
        {
            get { return _rectangleUR; }
        }

        public Rectangle RectangleLowerLeft
        {
            get { return _rectangleLL; }
        }

        public Rectangle RectangleLowerRight
        {
            get { return _rectangleLR; }
        }

        public Rectangle RectangleMiddleLeft
        {
            get { return _rectangleML; }
        }

        public Rectangle RectangleMiddleRight
        {
            get { return _rectangleMR; }
        }

        public Rectangle RectangleMiddleTop
        {
            get { return _rectangleMT; }
        }

        public Rectangle RectangleMiddleBottom
        {
            get { return _rectangleMB; }
        }

        /// <summary>
        /// The handle hit areas, positioned to match the handle shapes as of the last
        /// UpdateDisplay.
        /// </summary>
        public RectHandle RectUpperLeft
        {
            get { return _rectUL;  }
        }

        public RectHandle RectUpperRight
        {
            get { return _rectUR; }
        }

        public RectHandle RectLowerLeft
        {
            get { return _rectLL; }
        }

        public RectHandle RectLowerRight
        {
            get { return _rectLR; }
        }

        public RectHandle RectMiddleLeft
        {
            get { return _rectML; }
        }

        public RectHandle RectMiddleRight
        {
            get { return _rectMR; }
        }

        public RectHandle RectMiddleTop
        {
            get { return _rectMT; }
        }

        public RectHandle RectMiddleBottom
        {
            get { return _rectMB; }
        }

        public StackPanel ZoneLabelStackPanel
        {
            get { return _zoneLabelStackPanel; }
        }

        public TextBlock ZoneLabelTextBox
        {
            get { return _zoneLabelTextBox; }
        }
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing while there are no subscribers, for example before the label binding has
        /// attached.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }

    /// <summary>
    /// Holds one handle's last square so a point, such as a mouse position in canvas units, can be
    /// tested against it.
    /// </summary>
    public class RectHandle
    {
        /// <summary>
        /// Rect is a value type that starts as all zeroes, and Update changes this field in place;
        /// until Update is first called, Contains tests against a zero-size square at the origin.
        /// </summary>
        Rect rect;

		// update the coordinates and dimensions of the rect
        public void Update(double x, double y, double width, double height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;
        }
        /// <summary>
        /// Tests the point against the square stored by the last Update, edges included, and
        /// ignores whether the matching handle shape is visible.
        /// </summary>
        public bool Contains(Point p)
        {
            return rect.Contains(p);
        }

        public RectHandle()
        { }
    }
}
