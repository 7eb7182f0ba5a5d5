/*
 * Keeps a TextBlock inside a Border, and the Border is the element placed on a canvas, sized,
 * rotated and positioned. UpdateTextProperties sets text, font, colours, wrapping and alignment,
 * then calls UpdateFontSize, UpdateDimensions and UpdateLocation in that order. The order matters:
 * UpdateLocation reads the quarter-turn flag and offset that UpdateDimensions stores. Called
 * alone, UpdateLocation uses whatever the last UpdateDimensions call left.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// A line (or lines) of text the preview draws on a zone's canvas. Positions and sizes come in
    /// sign pixels and are divided by the scale factor; colours are ARGB hex strings.
    /// </summary>
    public class TextItemVisual
    {
        private TextBlock _textBlock = new TextBlock();
        private Border _border = new Border();
        /// <summary>
        /// Set by UpdateDimensions and read by UpdateLocation. Both stay false and 0 until
        /// UpdateDimensions first runs.
        /// </summary>
        private bool _quarterTurn;
        private double _offset;

        public TextItemVisual()
        {
            _border.Child = _textBlock;
        }

        public TextItemVisual(Canvas canvas)
            : this()
        {
            Add(canvas);
        }

        public void Add(Canvas canvas)
        {
            // Adding to a canvas that already holds the border does nothing, so Add can be called
            // repeatedly.
            if (!canvas.Children.Contains(_border))
            {
                canvas.Children.Add(_border);
            }
        }

        public void Remove(Canvas canvas)
        {
            canvas.Children.Remove(_border);
        }

        public void UpdateText(string text)
        {
            _textBlock.Text = text;
        }

        public void UpdateTextProperties(string text, int numberOfLines, double x, double y, double width, double height,
                                         double scaleFactor, string font, int fontSize, string alignment, string rotation,
                                         string foregroundColor, bool backgroundColorSpecified, string backgroundColor)
        {
            _textBlock.Text = text;
            // Empty or "System" leaves the font family as it was: the TextBlock default on the
            // first call, the earlier font after that.
            if (!string.IsNullOrEmpty(font) && font != "System")
            {
                _textBlock.FontFamily = new FontFamily(font);
            }
            _textBlock.Foreground = new SolidColorBrush(ToColor(foregroundColor));
            // With one line the text does not wrap, so overflow is cut off with an ellipsis. A
            // numberOfLines of 0 also takes this branch.
            _textBlock.TextWrapping = numberOfLines > 1 ? TextWrapping.Wrap : TextWrapping.NoWrap;
            _textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            // The match ignores case. Null or any unknown value gives left alignment.
            switch ((alignment ?? "").ToLower())
            {
                case "center": _textBlock.TextAlignment = TextAlignment.Center; break;
                case "right": _textBlock.TextAlignment = TextAlignment.Right; break;
                default: _textBlock.TextAlignment = TextAlignment.Left; break;
            }
            _border.Background = backgroundColorSpecified ? new SolidColorBrush(ToColor(backgroundColor)) : Brushes.Transparent;
            UpdateFontSize(fontSize, width, height, scaleFactor, rotation, numberOfLines);
            UpdateDimensions(width, height, scaleFactor, rotation);
            UpdateLocation(x, y, scaleFactor);
        }

        /// <summary>
        /// A font size of 0 is automatic: the lines fill the box across the text's height (the box
        /// width when the text is turned a quarter).
        /// </summary>
        public void UpdateFontSize(int fontSize, double width, double height, double scaleFactor, string rotation, int numberOfLines)
        {
            // A numberOfLines below 1 counts as 1. For example, with height 100, 2 lines, scale 2
            // and font size 0: lineSpace is 50, 50 × 0.75 = 37.5, and 37.5 / 2 gives 18.75. The
            // result is never below 1.
            double lineSpace = (IsQuarterTurn(rotation) ? width : height) / Math.Max(1, numberOfLines);
            _textBlock.FontSize = Math.Max(1, (fontSize > 0 ? fontSize : lineSpace * 0.75) / scaleFactor);
        }

        /// <summary>
        /// Sizes the text to the box, turned about its centre; a quarter turn swaps the text's width
        /// and height so the turned text fills the box.
        /// </summary>
        public void UpdateDimensions(double width, double height, double scaleFactor, string rotation)
        {
            bool quarterTurn = IsQuarterTurn(rotation);
            // For a quarter turn the border is laid out with width and height swapped, then
            // rotated back. Example at 90°, box 200×50, scale 1: the border is 50 wide and 200
            // tall, and the offset is (200 − 50) / 2 = 75.
            _border.Width = (quarterTurn ? height : width) / scaleFactor;
            _border.Height = (quarterTurn ? width : height) / scaleFactor;
            _offset = (width - height) / 2 / scaleFactor;
            _quarterTurn = quarterTurn;
            // Rotating about the border's centre keeps that centre fixed. UpdateLocation moves it
            // to the box's centre.
            _border.RenderTransformOrigin = new Point(0.5, 0.5);
            _border.RenderTransform = new RotateTransform(Angle(rotation));
        }

        public void UpdateLocation(double x, double y, double scaleFactor)
        {
            // Continuing the 90° example: Left becomes x + 75 and Top y − 75, so the border's
            // centre lands at (x + 100, y + 25), the box's centre. After turning, it covers the
            // 200×50 box. Other angles get no offset.
            Canvas.SetLeft(_border, x / scaleFactor + (_quarterTurn ? _offset : 0));
            Canvas.SetTop(_border, y / scaleFactor - (_quarterTurn ? _offset : 0));
        }

        private static double Angle(string rotation)
        {
            double angle;
            // A null or non-numeric rotation counts as 0°.
            return double.TryParse(rotation, NumberStyles.Float, CultureInfo.InvariantCulture, out angle) ? angle : 0;
        }

        private static bool IsQuarterTurn(string rotation)
        {
            // True for 90, −90, 270 and −270, because the absolute value is taken before the
            // modulo. The test is exact, so 89.9 is false.
            return Math.Abs(Angle(rotation)) % 180 == 90;
        }

        private static Color ToColor(string argb)
        {
            uint value;
            // A leading '#' is stripped and the rest is parsed as hex. Empty or unparsable input
            // gives transparent.
            if (string.IsNullOrEmpty(argb) || !uint.TryParse(argb.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Colors.Transparent;
            }
            // The value is read as AARRGGBB. For example, FF00FF00 is opaque green. A six-digit
            // value such as FF0000 parses as 00FF0000, so its alpha is 0.
            return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
