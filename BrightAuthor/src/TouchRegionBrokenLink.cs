/*
 * Lets a broken-link fixer repair one bitmap path of a rectangular touch event, writing any new
 * path to the on or off bitmap chosen by OnBitmap.
 */
namespace BrightAuthor
{
    public class TouchRegionBrokenLink : IBrokenLinkFixer
    {
        public RectangularTouchUserEvent RectangularTouchUserEvent { get; set; }
        public string FilePath { get; set; }
        public bool OnBitmap { get; set; }

        public string ItemFilePath
        {
            get { return FilePath; }
            // RectangularTouchUserEvent must be set before assigning. Only the event's bitmap
            // changes, so FilePath, and with it the getter, keeps its earlier value.
            set
            {
                if (OnBitmap)
                {
                    this.RectangularTouchUserEvent.OnBitmap = value;
                }
                else
                {
                    this.RectangularTouchUserEvent.OffBitmap = value;
                }
            }
        }
    }
}
