/*
 * Reads an image file's pixel size and pixel format, and writes a downscaled copy whose pixel area
 * is capped by the current model's maximum image size. GetImageData decodes only the first frame's
 * metadata through WPF. ResizeFile redraws the image with GDI+ next to the original under a
 * "_resized" name, in its source format. GetEncoder supplies the codec for the JPEG save.
 */
using System.IO;
using System.Windows.Media.Imaging;
using System.Diagnostics;
using System;

namespace BrightAuthor
{
	public static class ImageHelper
	{
		public static void GetImageData(string path, out System.Drawing.Size dimensions, out System.Windows.Media.PixelFormat pixelFormat)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open))
			{
				// DelayCreation with no caching reads the frame header without decoding pixels;
				// the stream is closed when the using block ends.
				BitmapDecoder bd = BitmapDecoder.Create(fs, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
				
				if (bd.Frames.Count == 0)
				{
					// (-1, -1) with the default format tells callers that the file holds no frame.
					dimensions = new System.Drawing.Size(-1, -1);
					pixelFormat = System.Windows.Media.PixelFormats.Default;
					return;
				}

				// Width is in 1/96-inch units, so dividing by 96 gives inches and multiplying by
				// DPI gives pixels: at 300 DPI, a width of 96 becomes 300.
				double dWidth = (double)bd.Frames[0].Width / 96 * (double)(bd.Frames[0].DpiX);
				double dHeight = (double)bd.Frames[0].Height / 96 * (double)(bd.Frames[0].DpiY);

				dimensions = new System.Drawing.Size((int)dWidth, (int)dHeight);
				pixelFormat = bd.Frames[0].Format;
			}
		}		

		public static string ResizeFile(string path, System.Drawing.Size sz)
		{
			// The target path is set before drawing or saving, so it is returned even when a later
			// step throws.
			string resizedPath = String.Empty;

			try
			{
				string fileNoExt = Path.GetFileNameWithoutExtension(path);
				string ext = Path.GetExtension(path);
				string fileName = fileNoExt + "_resized";
				resizedPath = Path.Combine(Path.GetDirectoryName(path), fileName + ext);

				double aspectRatio = (double)sz.Width / (double)sz.Height;

				// Width = aspect × factor and height = factor, so their product is close to the
				// maximum: a 2000×1000 source with a maximum of 1,000,000 gives factor ≈ 707.1, so
				// 1414×707.
				double factor = Math.Sqrt((double)FenmeTecModelMgr.CurrentFenmeTecModel.MaximumImageSize / aspectRatio);
				int newWidth = (int)Math.Truncate((double)aspectRatio * factor);
				int newHeight = (int)Math.Truncate(factor);

				// Load the bitmap 
				using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(path))

				// Resize the Bitmap 
				using (System.Drawing.Image img = new System.Drawing.Bitmap(newWidth, newHeight))
				{

				using (System.Drawing.Graphics graphicsWrapper = System.Drawing.Graphics.FromImage(img))
				{
				    graphicsWrapper.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
					graphicsWrapper.DrawImage(bmp, 0, 0, newWidth, newHeight);
				}

				// Save image
				if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
				{
					System.Drawing.Imaging.ImageCodecInfo ici = GetEncoder(System.Drawing.Imaging.ImageFormat.Jpeg);
					System.Drawing.Imaging.Encoder encoder = System.Drawing.Imaging.Encoder.Quality;
					System.Drawing.Imaging.EncoderParameters jpegParams = new System.Drawing.Imaging.EncoderParameters(1);
					// JPEG output is re-encoded at quality 80.
					System.Drawing.Imaging.EncoderParameter qualityParam = new System.Drawing.Imaging.EncoderParameter(encoder, 80L);
					jpegParams.Param[0] = qualityParam;
					img.Save(resizedPath, ici, jpegParams);
				}				
                else if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
					{ img.Save(resizedPath, System.Drawing.Imaging.ImageFormat.Png); }
				else if (bmp.RawFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
					{ img.Save(resizedPath, System.Drawing.Imaging.ImageFormat.Bmp); }
				}
			}
			catch (System.Exception e)
			{
				System.Diagnostics.Trace.WriteLine("Exception resizing " + path);
				System.Diagnostics.Trace.WriteLine(e.ToString());
			}

			return resizedPath;
		}		

		private static System.Drawing.Imaging.ImageCodecInfo GetEncoder(System.Drawing.Imaging.ImageFormat format)
		{
			// Matches the codec by the format's GUID and returns null when none matches.
			System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders();

			foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
			{
				if (codec.FormatID == format.Guid)
					return codec;
			}
			return null;
		}
	}			
}
