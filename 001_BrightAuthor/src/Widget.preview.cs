namespace BrightAuthor
{
    public partial class Widget
    {
        /// <summary>
        /// Bitmap shown behind the widget's text, if any.
        /// </summary>
        public string BackroundBitmapFile { get; set; }
    }
}
