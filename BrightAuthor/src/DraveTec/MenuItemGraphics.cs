/*
 * Draws one numbered menu-item region on a shared WPF canvas as a solid outline, a dashed outline,
 * a green one-based label and an optional bitmap. The constructor adds the outlines and label to
 * the canvas, and SetImage adds the image the first time it is called. UpdateDisplay places
 * everything for a given region and shows the outlines only while the region is selected. Erase
 * takes the outlines and image back off the canvas.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using BrightAuthor;

namespace DraveTec
{
    public class MenuItemGraphics
    {
        public int X
        {
            get; set;
        }
        public int Y
        {
            get; set;
        }
        public int Width
        {
            get; set;
        }
        public int Height
        {
            get; set;
        }

        public Image Image
        {
            get { return this._image; }
        }

        private Canvas _canvasMenuItems;
        private int _index = 0;
        private TextBlock _textBlock = null;
        private Rectangle _rectangle = null;
        private Rectangle _rectangleDashed = null;
        private Image _image = null;
        /// <summary>
        /// Side length passed as both width and height to a RectHandle's Update when
        /// DisplayRectangle is given a handle.
        /// </summary>
        private int _miniRectLength = 6;

        public MenuItemGraphics(Canvas canvasMenuItems, int index)
        {
            this._canvasMenuItems = canvasMenuItems;

            // Stored one-based, so index 0 shows as 1 in the label.
            this._index = index + 1;
            this._textBlock = new TextBlock();
            this._textBlock.Text = this._index.ToString();
            this._textBlock.Foreground = new SolidColorBrush(Colors.Green);

            this._rectangle = new Rectangle();
            this._rectangle.StrokeThickness = 2;

            this._rectangleDashed = new Rectangle();
            this._rectangleDashed.StrokeThickness = 2;
            // The dash is 1 stroke-width on and 2 off, so with thickness 2 it draws 2 units of
            // dash and leaves a 4-unit gap.
            this._rectangleDashed.StrokeDashArray = new DoubleCollection() { 1, 2 };

            // Insertion order sets drawing order: the dashed outline draws above the solid one,
            // and the label draws above both.
            this._canvasMenuItems.Children.Add(this.Rectangle);
            this._canvasMenuItems.Children.Add(this.RectangleDashed);
            this._canvasMenuItems.Children.Add(this._textBlock);
        }

        /// <summary>
        /// Loads the bitmap from an absolute URI, so a relative path throws UriFormatException.
        /// Records the pixel size in Width and Height. Repeated calls reuse one Image element.
        /// </summary>
        public void SetImage(string imagePath)
        {
            var image = new BitmapImage(new Uri(imagePath, UriKind.Absolute));
            if (this._image == null)
            {
                this._image = new Image();
                // Added after the outlines, so the image draws on top of them.
                this._canvasMenuItems.Children.Add(this._image);
            }

            this._image.Source = image;
            this.Width = image.PixelWidth;
            this.Height = image.PixelHeight;
        }

        private void DisplayImage(int x, int y, int width, int height)
        {
            if (this._image != null)
            {
                // Inset by 1 on each side: a region at (10, 20) sized 100x50 puts the image at
                // (11, 21) sized 98x48. A width or height below 2 gives a negative size, which WPF
                // rejects.
                this._image.Width = width - 2;
                this._image.Height = height - 2;
                this._image.SetValue(Canvas.LeftProperty, x + 1.0);
                this._image.SetValue(Canvas.TopProperty, y + 1.0);
            }
        }

        private void DisplayRectangle(Rectangle rectangle, int x, int y, int width, int height, Brush stroke, RectHandle rectangleHandle)
        {
            rectangle.Width = width;
            rectangle.Height = height;
            rectangle.SetValue(Canvas.LeftProperty, Convert.ToDouble(x));
            rectangle.SetValue(Canvas.TopProperty, Convert.ToDouble(y));

            // A null stroke keeps whatever brush the rectangle already has.
            if (stroke != null)
            {
                rectangle.Stroke = stroke;
            }

            if (rectangleHandle != null)
            {
                rectangleHandle.Update(Convert.ToDouble(x), Convert.ToDouble(y), this._miniRectLength, this._miniRectLength);
            }
        }

        private void DisplayIndex(int x, int y, int height)
        {
            // The label sits 10 units left of the region's left edge, level with its top.
            this._textBlock.SetValue(Canvas.LeftProperty, x - 10.0);
            this._textBlock.SetValue(Canvas.TopProperty, Convert.ToDouble(y));
        }

        public void UpdateDisplay(int x, int y, int width, int height, bool regionIsSelected)
        {
            this.DisplayImage(x, y, width, height);
            this.DisplayRectangle(this._rectangle, x, y, width, height, new SolidColorBrush(Color.FromArgb(255, 211, 211, 211)),
                null);
            this.DisplayRectangle(this._rectangleDashed, x, y, width, height, new SolidColorBrush(Colors.White), null);

            // When selected, the black solid outline under white dashes gives a black-and-white
            // dashed border. When not selected, both outlines are hidden while the image and label
            // stay visible.
            if (regionIsSelected)
            {
                this.Rectangle.Stroke = new SolidColorBrush(Colors.Black);
                this.RectangleDashed.Stroke = new SolidColorBrush(Colors.White);
                this.Rectangle.Visibility = Visibility.Visible;
                this.RectangleDashed.Visibility = Visibility.Visible;
            }
            else
            {
                this.Rectangle.Visibility = Visibility.Hidden;
                this.RectangleDashed.Visibility = Visibility.Hidden;
            }

            this.DisplayIndex(x, y, height);
        }

        public Rectangle Rectangle
        {
            get { return this._rectangle; }
        }
        public Rectangle RectangleDashed
        {
            get { return this._rectangleDashed; }
        }

        public void Erase()
        {
            this._canvasMenuItems.Children.Remove(this.Rectangle);
            this._canvasMenuItems.Children.Remove(this.RectangleDashed);

            if (this._image != null)
            {
                this._canvasMenuItems.Children.Remove(this._image);
            }
        }
    }
}
