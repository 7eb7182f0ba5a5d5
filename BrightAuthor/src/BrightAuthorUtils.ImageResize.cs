using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BrightAuthor
{
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// For an image larger than the player decodes: asks in ResizeImageFileDlg (or takes the
        /// answer kept when the user chose not to be asked again) whether to use a copy scaled to
        /// the model's maximum size instead; the copy is written beside the file, with "_resized"
        /// added to its name. False when no copy is to be used or it could not be written.
        /// </summary>
        private static bool ResizeImageIfWanted(string filePath, int width, int height, bool videoPlayerAllowed, out string resizedFilePath)
        {
            resizedFilePath = filePath;

            bool resize = UserPreferences.ResizeImages;
            if (UserPreferences.ShowImageFileResizeDialog)
            {
                ResizeImageFileDlg dlg = new ResizeImageFileDlg(filePath, new System.Drawing.Size(width, height));
                dlg.Owner = Window1.GetInstance();
                dlg.ShowDialog();
                resize = dlg.YesPressed;
                if (dlg.DontShowDialogAgain)
                {
                    UserPreferences.ShowImageFileResizeDialog = false;
                    UserPreferences.ResizeImages = resize;
                }
            }
            if (!resize) return false;

            System.Drawing.Size maxSize = videoPlayerAllowed ? FenmeTecModelMgr.CurrentFenmeTecModel.MaximumImageDimensions : new System.Drawing.Size(MaxGraphicsWidth, MaxGraphicsHeight);
            double scale = Math.Min((double)maxSize.Width / width, (double)maxSize.Height / height);
            string outputPath = Path.Combine(Path.GetDirectoryName(filePath),
                Path.GetFileNameWithoutExtension(filePath) + "_resized" + Path.GetExtension(filePath));
            try
            {
                BitmapDecoder decoder;
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                }
                BitmapEncoder encoder = BitmapEncoder.Create(decoder.CodecInfo.ContainerFormat);
                encoder.Frames.Add(BitmapFrame.Create(new TransformedBitmap(decoder.Frames[0], new ScaleTransform(scale, scale))));
                using (FileStream stream = new FileStream(outputPath, FileMode.Create))
                {
                    encoder.Save(stream);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("ResizeImageIfWanted: unable to resize " + filePath + ": " + e.Message);
                return false;
            }

            resizedFilePath = outputPath;
            return true;
        }
    }
}
