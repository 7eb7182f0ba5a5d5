using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using BrightAuthor.Preview;

namespace BrightAuthor
{
    /// <summary>
    /// The active text item on the live text and template editors' canvas: its outline and sizing
    /// handles (as a touch region has them) and the visual that shows its text.
    /// </summary>
    public class TextItemContainer : RectangularTouchRegion
    {
        public TextItemContainer(Canvas canvas) : base(canvas)
        {
            TextItemVisual = new TextItemVisual(canvas);
        }

        public TextItemVisual TextItemVisual { get; private set; }

        /// <summary>
        /// Draws the outline at the canvas position; the sizing handles show only while the item is
        /// selected.
        /// </summary>
        public void UpdateDisplay(int x, int y, int width, int height, bool itemIsSelected)
        {
            UpdateDisplay(x, y, width, height);
            if (itemIsSelected)
                return;

            foreach (Rectangle handle in new[] { RectangleUpperLeft, RectangleUpperRight, RectangleLowerLeft, RectangleLowerRight,
                RectangleMiddleLeft, RectangleMiddleRight, RectangleMiddleTop, RectangleMiddleBottom })
            {
                handle.Visibility = Visibility.Hidden;
            }
        }
    }
}
