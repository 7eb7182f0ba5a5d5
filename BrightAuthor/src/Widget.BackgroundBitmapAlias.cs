namespace BrightAuthor
{
    public partial class Widget
    {
        /// <summary>
        /// Bitmap shown behind the widget's text, if any: BackgroundBitmapFile, under the name the
        /// clock's preview reads.
        /// </summary>
        public string BackroundBitmapFile
        {
            get { return BackgroundBitmapFile; }
            set { BackgroundBitmapFile = value; }
        }
    }
}
