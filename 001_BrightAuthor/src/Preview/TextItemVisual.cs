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
            _textBlock.FontSize = Math.Max(1, fontSize / scaleFactor);
            if (!string.IsNullOrEmpty(font) && font != "System")
            {
                _textBlock.FontFamily = new FontFamily(font);
            }
            _textBlock.Foreground = new SolidColorBrush(ToColor(foregroundColor));
            _textBlock.TextWrapping = numberOfLines > 1 ? TextWrapping.Wrap : TextWrapping.NoWrap;
            _textBlock.TextTrimming = TextTrimming.CharacterEllipsis;
            switch ((alignment ?? "").ToLower())
            {
                case "center": _textBlock.TextAlignment = TextAlignment.Center; break;
                case "right": _textBlock.TextAlignment = TextAlignment.Right; break;
                default: _textBlock.TextAlignment = TextAlignment.Left; break;
            }

            _border.Background = backgroundColorSpecified ? new SolidColorBrush(ToColor(backgroundColor)) : Brushes.Transparent;
            _border.Width = width / scaleFactor;
            _border.Height = height / scaleFactor;
            double angle;
            _border.RenderTransformOrigin = new Point(0.5, 0.5);
            _border.RenderTransform = double.TryParse(rotation, NumberStyles.Float, CultureInfo.InvariantCulture, out angle)
                ? new RotateTransform(angle) : Transform.Identity;
            Canvas.SetLeft(_border, x / scaleFactor);
            Canvas.SetTop(_border, y / scaleFactor);
        }

        private static Color ToColor(string argb)
        {
            uint value;
            if (string.IsNullOrEmpty(argb) || !uint.TryParse(argb.TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Colors.Transparent;
            }
            return Color.FromArgb((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }
    }
}
