/*
 * Draws an editable rectangular touch region on a WPF canvas: a solid outline, a dashed outline on
 * top of it, and eight small black handle squares at the corners and edge midpoints. The
 * constructor creates every shape and adds each to the supplied canvas once. The order of adding
 * stacks the dashes over the outline and the handles over both. UpdateDisplay then moves and
 * resizes every shape for a new integer rectangle. It also passes each handle's position and size
 * to its RectHandle, which callers reach through the RectXxx properties, while the RectangleXxx
 * properties expose the drawn shapes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Serialization;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace BrightAuthor
{
    public class RectangularTouchRegion
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }

        /// <summary>
        /// The canvas that receives every shape in the constructor; this class never removes them.
        /// </summary>
        private Canvas _canvasTouch;

        private Rectangle _rectangle;
        private Rectangle _rectangleDashed;

        private Rectangle _rectangleUL;
        private Rectangle _rectangleUR;

        private Rectangle _rectangleLL;
        private Rectangle _rectangleLR;

        private Rectangle _rectangleML;
        private Rectangle _rectangleMR;
        private Rectangle _rectangleMT;
        private Rectangle _rectangleMB;

        /// <summary>
        /// Created when the field is initialised, so these never return null; UpdateDisplay is
        /// their only updater here.
        /// </summary>
        private RectHandle _rectUL = new RectHandle();
        private RectHandle _rectUR = new RectHandle();

        private RectHandle _rectLL = new RectHandle();
        private RectHandle _rectLR = new RectHandle();

        private RectHandle _rectML = new RectHandle();
        private RectHandle _rectMR = new RectHandle();
        private RectHandle _rectMT = new RectHandle();
        private RectHandle _rectMB = new RectHandle();

        /// <summary>
        /// Side length in pixels of each handle square; it sizes both the drawn square and its
        /// RectHandle and sets how far handles are pulled in from the far edges.
        /// </summary>
        private int _miniRectLength = 6;

        public RectangularTouchRegion(Canvas canvasTouch)
        {
            _canvasTouch = canvasTouch;

            _rectangle = new Rectangle();
            _rectangle.StrokeThickness = 2;
            _rectangleDashed = new Rectangle();
            _rectangleDashed.StrokeThickness = 2;
            // WPF dash lengths are multiples of StrokeThickness, so with thickness 2 this draws
            // 2-pixel dashes with 4-pixel gaps over the solid outline below.
            _rectangleDashed.StrokeDashArray = new DoubleCollection { 1, 2 };

            // Each handle is a filled black square with a 1-pixel stroke of the same colour.
            _rectangleUL = new Rectangle();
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

            // Later children draw on top, so the dashed outline covers the solid one and the
            // handles, added last, sit above both.
            _canvasTouch.Children.Add(Rectangle);
            _canvasTouch.Children.Add(RectangleDashed);

            _canvasTouch.Children.Add(RectangleLowerLeft);
            _canvasTouch.Children.Add(RectangleLowerRight);
            _canvasTouch.Children.Add(RectangleMiddleBottom);
            _canvasTouch.Children.Add(RectangleMiddleLeft);
            _canvasTouch.Children.Add(RectangleMiddleRight);
            _canvasTouch.Children.Add(RectangleMiddleTop);
            _canvasTouch.Children.Add(RectangleUpperLeft);
            _canvasTouch.Children.Add(RectangleUpperRight);
        }

        /// <summary>
        /// Positions one shape at (x, y) with the given size; stroke and rect are optional, so the
        /// same helper serves both outlines and handles.
        /// </summary>
        private void DisplayRectangle(Rectangle r, int x, int y, int width, int height, Brush stroke, RectHandle rect)
        {
            r.Width = width;
            r.Height = height;
            // Canvas.Left and Canvas.Top are double-typed dependency properties, and SetValue
            // rejects a boxed int, so the values are converted first.
            r.SetValue(Canvas.LeftProperty, Convert.ToDouble(x));
            r.SetValue(Canvas.TopProperty, Convert.ToDouble(y));
            // A null stroke keeps the shape's existing stroke, which is how handles keep their
            // black style.
            if (stroke != null)
            {
                r.Stroke = stroke;
            }
            // A null handle is passed for the two outlines; handles receive the same origin as
            // their drawn square and a size of _miniRectLength.
            if (rect != null)
            {
                rect.Update(Convert.ToDouble(x), Convert.ToDouble(y), _miniRectLength, _miniRectLength);
            }
        }

        public void UpdateDisplay(int x, int y, int width, int height)
        {
            // Both outlines share the same bounds, so the dashes fall exactly on the solid
            // outline.
            DisplayRectangle(_rectangle, x, y, width, height, new SolidColorBrush(
                Color.FromArgb(255, 211, 211, 211)), null);

            DisplayRectangle(_rectangleDashed, x, y, width, height,
                new SolidColorBrush(Colors.White), null);

            DisplayRectangle(RectangleUpperLeft, x, y, _miniRectLength, _miniRectLength, null, RectUpperLeft);

            // Handles sit inside the region: for x=10, width=100 the right-hand handles start at
            // 10+100-6=104, so their right edge meets the region's edge at 110.
            DisplayRectangle(RectangleUpperRight, (x + width - _miniRectLength), y,
                _miniRectLength, _miniRectLength, null, RectUpperRight);

            DisplayRectangle(RectangleLowerLeft, x, (y + height - _miniRectLength),
                _miniRectLength, _miniRectLength, null, RectLowerLeft);

            DisplayRectangle(RectangleLowerRight, (x + width - _miniRectLength),
                (y + height - _miniRectLength), _miniRectLength, _miniRectLength, null, RectLowerRight);

            // Integer division centres the handle: for x=10, width=100 it starts at 10+(94/2)=57;
            // an odd difference such as 95 rounds down to 47. If width or height is below 6, the
            // far handles shift left of or above the origin.
            DisplayRectangle(RectangleMiddleBottom, (x + ((width - _miniRectLength) / 2)), (y + height - _miniRectLength),
                _miniRectLength, _miniRectLength, null, RectMiddleBottom);

            DisplayRectangle(RectangleMiddleLeft, x, (y + ((height - _miniRectLength) / 2)), _miniRectLength,
                _miniRectLength, null, RectMiddleLeft);

            DisplayRectangle(RectangleMiddleRight, (x + width - _miniRectLength),
                (y + ((height - _miniRectLength) / 2)), _miniRectLength,
                _miniRectLength, null, RectMiddleRight);

            DisplayRectangle(RectangleMiddleTop, (x + ((width - _miniRectLength) / 2)), y, _miniRectLength,
                _miniRectLength, null, RectMiddleTop);

            // These assignments fix the colours that finally show: black for the solid outline and
            // white for the dashes, replacing the brushes passed in above.
            Rectangle.Stroke = new SolidColorBrush(Colors.Black);
            RectangleDashed.Stroke = new SolidColorBrush(Colors.White);

            // Each call to UpdateDisplay makes all eight handle squares visible.
            RectangleLowerLeft.Visibility = Visibility.Visible;
            RectangleLowerRight.Visibility = Visibility.Visible;
            RectangleMiddleBottom.Visibility = Visibility.Visible;
            RectangleMiddleLeft.Visibility = Visibility.Visible;
            RectangleMiddleRight.Visibility = Visibility.Visible;
            RectangleMiddleTop.Visibility = Visibility.Visible;
            RectangleUpperLeft.Visibility = Visibility.Visible;
            RectangleUpperRight.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Exposes the drawn shapes so callers can hit-test them or change their appearance after
        /// they have been placed on the canvas.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
        }

        public Rectangle RectangleDashed
        {
            get { return _rectangleDashed; }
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
        /// The RectHandle objects hold the last positions set by UpdateDisplay, one per drawn
        /// handle square.
        /// </summary>
        public RectHandle RectUpperLeft
        {
            get { return _rectUL; }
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

    }
}
