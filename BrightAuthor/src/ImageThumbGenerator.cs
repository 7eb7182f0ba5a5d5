/*
 * Builds a thumbnail and reads an image's pixel size and format on a background worker, then hands
 * the results to ThumbMgr. The constructor starts the work at once. DoWork gathers the data into a
 * GeneratedImageThumbData. The completion handler unpacks it and passes it to
 * ThumbMgr.ImageThumbGenerationComplete with the path stored at construction.
 */
using System;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BrightAuthor
{
    internal class ImageThumbGenerator
    {
        private BackgroundWorker _tcBackgroundWorker = null;

        private string _path = "";

        /// <summary>
        /// Creating an instance is enough to start generation; there is no separate start call.
        /// </summary>
        public ImageThumbGenerator(string path)
        {
            _tcBackgroundWorker = new BackgroundWorker();
            _tcBackgroundWorker.DoWork += new DoWorkEventHandler(bw_DoWork);
            _tcBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            _path = path;

            _tcBackgroundWorker.RunWorkerAsync(path);
        }

        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            string path = (string)e.Argument;
			System.Drawing.Size sz = new System.Drawing.Size(-1,-1);
			System.Windows.Media.PixelFormat pf = System.Windows.Media.PixelFormats.Default;

			// If reading fails, the defaults of (-1, -1) and the default format are kept and the
			// thumbnail is still built.
			try
			{
				ImageHelper.GetImageData(path, out sz, out pf);
			}
			catch (Exception e1)
			{
				System.Diagnostics.Trace.WriteLine("ImageThumbGenerator: unable to get dimensions for " + path);
				System.Diagnostics.Trace.WriteLine("Exception: " + e1.ToString());
			}

            BitmapImage frozenBitmapImage = ThumbMgr.BuildImageThumb(path);
            // Freezing makes the bitmap usable from threads other than this worker's, including
            // the one that runs the completion handler.
            if (frozenBitmapImage != null)
                frozenBitmapImage.Freeze();

            GeneratedImageThumbData genData = new GeneratedImageThumbData();
			genData.BitmapImage = frozenBitmapImage;
			genData.Size = sz;
			genData.PixelFormat = pf;

            e.Result = genData;
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // If DoWork threw, nothing is reported to ThumbMgr.
            if (e.Error == null)
            {
                GeneratedImageThumbData genData = (GeneratedImageThumbData)e.Result;
                BitmapImage bmp = genData.BitmapImage;
                System.Drawing.Size sz = genData.Size;
				System.Windows.Media.PixelFormat pf = genData.PixelFormat;
                // The bitmap may be null when no thumbnail was built, and it is passed on
                // unchanged.
                ImageSource imgSrc = bmp;
                ThumbMgr.ImageThumbGenerationComplete(_path, imgSrc, sz.Width, sz.Height, pf);
            }
        }
    }

	internal class GeneratedImageThumbData
	{
		public BitmapImage BitmapImage { get; set; }
		public System.Drawing.Size Size { get; set; }
		public System.Windows.Media.PixelFormat PixelFormat { get; set; }
	}
}
