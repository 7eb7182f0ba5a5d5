using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace BrightAuthor
{
    /// <summary>
    /// Static thumbnail cache for the whole app. The dictionaries are meant to be touched only on
    /// the UI thread: video frames are grabbed on the thread pool, but their results are applied
    /// back through the window's dispatcher. Only one image generator and one video worker are
    /// active at a time, and each completion handler starts the next pending path.
    /// </summary>
    public class ThumbMgr
	{
		private static Window1 _window1 = null;

		// list of processed thumbnails that back dynamic playlists created from Assets
		// screen and its child windows
		private static Dictionary<string, System.Windows.Media.ImageSource> _allThumbs =
						new Dictionary<string, System.Windows.Media.ImageSource>();
		// used to identify video thumbnails that are currently being built
		private static Dictionary<string, bool> _videoThumbsBuilding =
						new Dictionary<string, bool>();
		// used to identify image thumbnails that are currently being built
		private static Dictionary<string, List<FilePlaylistItem>> _imageThumbsBuilding =
						new Dictionary<string, List<FilePlaylistItem>>();
		/// <summary>
		/// Set when the first video worker is queued and cleared only when the pending set empties.
		/// While it is set, new paths are just added to _videoThumbsBuilding and get picked up
		/// later by VideoThumbGenerationComplete.
		/// </summary>
		private static bool _videoThumbBuildInProcess = false;

		// this is the raw image and metadata stored to disk; images are restored in the UI;
		// images in rams are removed so this data base can be saved between sessions
		private static Dictionary<string, ThumbData> _allThumbData =
						new Dictionary<string,ThumbData>();

		private static string	_tmpVideoThumbPath = "images/icon_mediaLarge_video.png";
		private static string	_tmpImageThumbPath = "images/icon_mediaSmall_images.png";
		
		private static ImageThumbGenerator	_imageThumbGenerator = null;

		// used to detect possible memory drain problems
		private static PerformanceCounter ramCounter = null;

		/// <summary>
		/// The frame is tried at three seconds first. A clip shorter than that yields no frame, so
		/// GenerateVideoThumbnail retries at one second.
		/// </summary>
		static string FFMPEGThumbnailFrameTimeLong = "00:00:03";
		static string FFMPEGThumbnailFrameTimeShort = "00:00:01";

		// if true, BitmapImage thumbs are built from Uri's in BuildImageThumb. If false, file streams are used.
		// This can be used if files on USB connected devices are not available due to windows lock apparently caused
		//   by anti-virus software
		private static bool _buildImageThumbsFromURI = true;
		public static bool BuildImageThumbsFromURI
		{
			set { _buildImageThumbsFromURI = value; }
		}
		
		/// <summary>
		/// Must run before any video thumb is requested, because BuildVideoThumb marshals its
		/// result through _window1.Dispatcher.
		/// </summary>
		public static void Initialize( Window1 window1 )
		{
			_window1 = window1;
			ramCounter = new PerformanceCounter( "Memory", "Available MBytes" );
		}

		/// <summary>
		/// thumbCreated comes back false when only a placeholder was returned and the real thumb is
		/// still being built or has failed before. Image results reach filePlaylistItem later
		/// through ImageThumbGenerationComplete; video results are fetched with VideoThumbReady.
		/// </summary>
		public static ImageSource GenerateThumb( string path, bool existingResource, ref bool thumbCreated, FilePlaylistItem filePlaylistItem )
		{
			ImageSource thumb = null;

			thumbCreated = true;

			// This has to run before the cache lookups below. It can remove the path from both
			// _allThumbs and _allThumbData when the file has vanished or changed, which forces a
			// rebuild.
			bool thumbCurrent = IsThumbCurrent(path);

			// unless thumb has been updated after original creation
			if ( _allThumbs.ContainsKey(path) && thumbCurrent == true )
			{
				thumb = _allThumbs[path];
			}
			// create image that already exists as a resource ( e.g. icon_mediaSmall_image.png)
			else if ( existingResource == true )
			{
				thumb = new BitmapImage( new Uri( path, UriKind.Relative ) );
				_allThumbs[ path ] = thumb;
			}
			// can get to thumbs that were built in previous runnung of BA
			else if ( IsThumbAvailable(path) && thumbCurrent == true )
			{
				// This branch is reached only when path is not yet in _allThumbs, because a
				// current cached thumb is caught by the first branch, so Add cannot hit a
				// duplicate. On a decode failure a placeholder is returned but nothing is cached,
				// so the decode is retried on the next call.
				try
				{
					// create a jpegBitmapDecoder with the given bits
				
					thumb = new JpegBitmapDecoder(
								new MemoryStream(_allThumbData[path].ThumbBits),
								BitmapCreateOptions.PreservePixelFormat,
								BitmapCacheOption.Default).Frames[0];
					_allThumbs.Add( path, thumb );
				}
				catch ( System.Exception e1 )
				{
					Trace.WriteLine("Exception in ImageSource.GenerateThumb generating thumb for " + path );
					Trace.WriteLine(e1.ToString() );
					thumb = GetPlaceholderThumb( path ); // image or video placeholder

				}
			}
			
			// at this point, we are building a thumb for the first time (or we will have timed
			//   out and removed the existing resolution)
			else
			{
				ThumbData thumbData = null;
				if ( _allThumbData.ContainsKey(path) )
				{
					thumbData = _allThumbData[ path ];
				}
				// thumb creation failed earlier, so don't try again, waste time and possibly fail again (out of memory)
				if ( thumbData != null && thumbData.ThumbCreationFailed == true )
				{
					thumb = GetPlaceholderThumb( path ); // image or video placeholder
					// A recorded failure blocks retries until IsThumbCurrent drops the record,
					// which happens when the file's write time moves forward or the file
					// disappears.
					thumbCreated = false;
				}
				// start building image thumb
				else if ( BrightAuthorUtils.IsImageFile(path) == true )
				{
					thumb = GenerateImageThumb(path, filePlaylistItem );
					thumbCreated = false;
				}
				// start building video thumb
				else if ( BrightAuthorUtils.IsVideoFile(path) == true )
				{
					thumb = GenerateVideoThumb(path, ref thumbCreated );
				}
			}
			
			if ( ramCounter != null )
			{
				Trace.WriteLine("GenerateThumb with path = " + path + ", available RAM is " + ramCounter.NextValue() + "Mb");
			}
			else
			{
				Trace.WriteLine("GenerateThumb with path = " + path );
			}

			return thumb;
		}
		
		/// <summary>
		/// Polled after GenerateVideoThumb. It returns null with thumbCreated false until
		/// VideoThumbGenerationComplete has stored the thumb.
		/// </summary>
		public static ImageSource VideoThumbReady( string path, ref bool thumbCreated )
		{
			ImageSource thumb = null;
			thumbCreated = false;
			
			if ( _allThumbs.ContainsKey(path) )
			{
				thumb = _allThumbs[path];
				thumbCreated = true;
			}
			
			return thumb;

		}
		
		public static ThumbData GetThumbData( string path )
		{
			if ( IsThumbAvailable(path) == true )
			{
				return _allThumbData[ path ];
			}
			
			return null;
		}

		// for a given fileName (may be one of several referred to by the absolute paths passed in)
		// return a dictionary of images with (path) => (image) 
		public static Dictionary<string,ImageSource> GetThumbsForFile( string fileName )
		{
			ImageSource			thumb = null;
			Dictionary<string,ImageSource> thumbs = new Dictionary<string,ImageSource>();
			
			// Matches on file name only, so files with the same name in different folders all come
			// back together.
			foreach(string nextPath in _allThumbs.Keys )
			{
				if ( Path.GetFileName( nextPath ) == fileName )
				{
					thumbs.Add( nextPath, _allThumbs[nextPath] );
				}
			}
			
			// if all thumbs have been freed, try to build thumb from the data base
			if ( thumbs.Count == 0 )
			{
				// Fallback for when the decoded images have been dropped but the JPEG bits are
				// still held. Records with no bits, such as failure or hash-only entries, are
				// skipped.
				foreach( string nextPath in _allThumbData.Keys )
				{
					ThumbData thumbData = _allThumbData[nextPath];
					if ( thumbData.ThumbBits != null &&  Path.GetFileName( nextPath ) == fileName )
					{
						try
						{
							thumb = new JpegBitmapDecoder(
										new MemoryStream(thumbData.ThumbBits),
										BitmapCreateOptions.PreservePixelFormat,
										BitmapCacheOption.Default).Frames[0];
							_allThumbs.Add( nextPath, thumb );
							thumbs.Add( nextPath, thumb );
						}
						catch ( System.Exception e1 )
						{
							Trace.WriteLine("Exception in ImageSource.GenerateThumb generating thumb for " + nextPath );
							Trace.WriteLine(e1.ToString() );
							thumb = GetPlaceholderThumb( nextPath ); // image or video placeholder
						}
					}
				}
			}
			
			
			return thumbs;
		}

		// based on the current working directory, working folder, and passed in path,
		// build a good thumb and return it to AssetItemList thumb property to be displayed
		private static ImageSource GenerateImageThumb( string path, FilePlaylistItem filePlaylistItem )
		{
			Trace.WriteLine("GenerateImageThumb - " + path );

			List<FilePlaylistItem> filePlaylistItems = null;

			ImageSource thumb = GetImagePlaceholderThumb();
			
			// if we've already begun thumbnail generation, add this FilePlaylistItem to the list
			if ( _imageThumbsBuilding.ContainsKey( path ) )
			{
				filePlaylistItems = _imageThumbsBuilding[ path ];
				if ( filePlaylistItems.Contains(filePlaylistItem) == false )
				{
					filePlaylistItems.Add( filePlaylistItem );
				}
			}
			// else, generate the thumb
			else
			{
				filePlaylistItems = new List<FilePlaylistItem>();
				filePlaylistItems.Add( filePlaylistItem );
				_imageThumbsBuilding.Add( path, filePlaylistItems );
			}
			
			// Only one ImageThumbGenerator runs at a time. Other pending paths are started one by
			// one from ImageThumbGenerationComplete.
			if ( _imageThumbGenerator == null )
			{
				_imageThumbGenerator = new ImageThumbGenerator(path);
			}

			return thumb;
		}
		
		// in the event that image thumbnail could not be built, thumb will be null
		// in either case, store thumb in _allThumbs so there is nothing to keep trying
		// to build images that are not available (e.g. too large for memory)
		public static void ImageThumbGenerationComplete( string path, ImageSource thumb, int sourceFileWidth, int sourceFileHeight, PixelFormat pixelFormat )
		{
			Trace.WriteLine("ImageThumbGenerationComplete - " + path );

			bool thumbCreated = thumb != null;

			// if thumb available, add to thumb store
			if ( thumbCreated == true )
			{
				// An existing record keeps its data, including any cached SHA1, and bits that
				// are already stored are not re-encoded.
				if ( IsThumbAvailable( path ) == false )
				{
					BitmapSource bs = (BitmapSource) thumb;
					SaveThumbData( path, bs, sourceFileWidth, sourceFileHeight, pixelFormat );
				}
				_allThumbs.Add( path, thumb );
				Trace.WriteLine("ImageThumbGenerationComplete - thumb created - " + path );
			}
			else // indicate thumb unavailable
			{
				Trace.WriteLine("ImageThumbGenerationComplete - unable to create thumb - " + path );

				thumb = GetImagePlaceholderThumb();

				SetThumbCreationFailed( path );
			}
			
			if ( _imageThumbsBuilding.ContainsKey( path ) == true )
			{
				List<FilePlaylistItem> filePlaylistItems = _imageThumbsBuilding[ path ];
				foreach( FilePlaylistItem filePlaylistItem in filePlaylistItems )
				{
					filePlaylistItem.Thumbnail = thumb;
					if ( thumbCreated )
					{
						filePlaylistItem.ThumbCreated = true;
					}
				}

				_imageThumbsBuilding.Remove( path );

				_imageThumbGenerator = null;

				if ( _imageThumbsBuilding.Count > 0 )
				{
					foreach( KeyValuePair<string,List<FilePlaylistItem>> pair in _imageThumbsBuilding )
					{
						Trace.WriteLine("ImageThumbGenerationComplete - launch imageThumbGenerator with " + pair.Key );
						_imageThumbGenerator = new ImageThumbGenerator(pair.Key);
						break;
					}
				}
			}
			
			if ( ramCounter != null )
			{
				Trace.WriteLine("ImageThumbGenerationComplete with path = " + path + ", available RAM is " + ramCounter.NextValue() + "Mb");
			}
			else
			{
				Trace.WriteLine("ImageThumbGenerationComplete with path = " + path );
			}
		}

		public static BitmapImage BuildImageThumb( string path )
		{
			BitmapImage thumb = null;
			
			try
			{
				thumb = new BitmapImage();
				thumb.BeginInit();
				// Decodes straight to 100 pixels wide, with the height scaled to keep the aspect
				// ratio, so large sources are never held at full size. OnLoad reads everything
				// during EndInit, which lets the caller delete the source right away, as
				// GenerateVideoThumbnail does with the temporary frame.
				thumb.DecodePixelWidth = 100;
				thumb.CacheOption = BitmapCacheOption.OnLoad;
				
				if ( _buildImageThumbsFromURI )
				{
					thumb.UriSource = new Uri( path );
				}
				else
				{
					// pbuilding images from stream source is sometimes necessary for USB connected
					// file paths where security software is reserving the right to open files for write
					MemoryStream ms = new MemoryStream(File.ReadAllBytes(path));
					thumb.StreamSource = ms;
				}
				
				thumb.EndInit();
			}
			catch ( Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.BuildImageThumb generating thumb for " + path );
				Trace.WriteLine(e1.ToString() );
				thumb = null;
			}
			
			return thumb;
		}

		private static ImageSource GetPlaceholderThumb( string path )
		{
			if ( BrightAuthorUtils.IsImageFile(path) == true )
			{
				return GetImagePlaceholderThumb();
			}
	
			return GetVideoPlaceholderThumb();
		}

		private static ImageSource GetVideoPlaceholderThumb()
		{
			ImageSource thumb = null;

			// generate placeholder image for videos
			if ( _allThumbs.ContainsKey(_tmpVideoThumbPath) )
			{
				thumb = _allThumbs[ _tmpVideoThumbPath ];
			}
			else
			{
				thumb = new BitmapImage( new Uri( _tmpVideoThumbPath, UriKind.Relative ) );
				_allThumbs.Add( _tmpVideoThumbPath, thumb );
			}
			
			return thumb;
		}

		private static ImageSource GetImagePlaceholderThumb()
		{
			ImageSource thumb = null;
		
			// generate place holder image for image thumb bits unavailable on expedite ( or unavailable )
			if ( _allThumbs.ContainsKey(_tmpImageThumbPath) )
			{
				thumb = _allThumbs[ _tmpImageThumbPath ];
			}
			else
			{
				thumb = new BitmapImage( new Uri( _tmpImageThumbPath, UriKind.Relative ) );
				_allThumbs.Add( _tmpImageThumbPath, thumb );
			}
			
			return thumb;
		}
		
		private static ImageSource GenerateVideoThumb( string path, ref bool thumbCreated )
		{
			Trace.WriteLine("GenerateVideoThumb - " + path );

			ImageSource thumb = GetVideoPlaceholderThumb();
			thumbCreated = false;

			if ( _videoThumbsBuilding.ContainsKey( path ) == false )
			{
				_videoThumbsBuilding.Add( path, true );

				if ( _videoThumbBuildInProcess == false )
				{
					_videoThumbBuildInProcess = true;

					// for FFMpeg processes triggered from ThreadPool
					System.Threading.ThreadPool.SetMaxThreads( 2, 2 );
				
					ThreadPool.QueueUserWorkItem( BuildVideoThumb, path );
				}
			}

			return thumb;
		}
		
		private static void BuildVideoThumb( Object arg )
		{
			string path = arg as string;

			if ( path != null )
			{
				ImageSource thumb = GenerateVideoThumbnail( path );
		
				// Invoke blocks the worker until the UI thread has run the completion, so the
				// dictionaries are updated only on the UI thread.
				_window1.Dispatcher.Invoke( DispatcherPriority.Normal, new Action(
					delegate
					{
						VideoThumbGenerationComplete( path, thumb );
					}
					));
			}
		}

		// GenerateVideoThumb may return null if video thumbnail generation is slow
		private static ImageSource GenerateVideoThumbnail( string path )
		{
			if ( File.Exists(path) == false )
			{
				return null;
			}
			
			ImageSource	thumb = null;
				
			// attempt to get dimensions from first frame of video. If video is less
			// than thumbnailFrameTime, then null will be returned
			string thumbPath = GetFrame( path, FFMPEGThumbnailFrameTimeLong );

			// if long thumbnail generation has failed, try the short time frame frame
			if ( File.Exists(thumbPath) != true )
			{
				thumbPath = GetFrame( path, FFMPEGThumbnailFrameTimeShort );
			}

			try
			{
				if ( File.Exists(thumbPath) == true )
				{
					BitmapImage thumbImage = BuildImageThumb( thumbPath );
					if ( thumbImage != null )
					{
						// Freezing lets the bitmap created on the pool thread be used by the UI
						// thread.
						thumbImage.Freeze();
					}
					thumb = thumbImage;
				}
			}
			catch ( System.Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.GenerateVideoThumbnail");
				Trace.WriteLine( e1.ToString() );
			}
			finally
			{
				// The temporary frame is always deleted. With OnLoad the pixels are already in
				// memory at this point.
				if ( File.Exists(thumbPath) == true )
				{
					File.Delete(thumbPath);
				}
			}
			
			return thumb;
		}
		
		private static string GetFrame( string source, string thumbnailFrameTime )
		{
			string tmpFilePath = BrightAuthorUtils.CreateTmpFolder();
			string thumbBase = Path.GetFileNameWithoutExtension( source );
			// The tick suffix keeps frames from same-named sources in different folders from
			// colliding in the shared temporary folder.
			thumbBase += DateTime.Now.Ticks.ToString();

			//Build resulting thumb path
			string thumbPath = Path.Combine( tmpFilePath, string.Format ( "{0}_Thumb.jpg", thumbBase ) );
			
			// "-i source -vframes 1", says to extract 1 frame at thumbnailFrameTime
			string processArguments = String.Format("-i \"{0}\" -vframes 1 -ss {1} \"{2}\"", source, thumbnailFrameTime, thumbPath);
			
			Process cmd = new Process();
			try
			{
				//Build process info
				cmd.StartInfo.FileName = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "ffmpeg.exe" );
				cmd.StartInfo.Arguments = processArguments;
				cmd.StartInfo.UseShellExecute = false;
				cmd.StartInfo.RedirectStandardError = false;
				cmd.StartInfo.CreateNoWindow = true;

				//Start the process and lower it's priority to belowNormal
				cmd.Start();
				cmd.PriorityClass = ProcessPriorityClass.BelowNormal;

				//Wait for process to exit
				cmd.WaitForExit( 60000 );
			}
			catch ( System.Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.GetFrame: source = " + source + ", path = " + thumbPath );
				Trace.WriteLine("Exception in ThumbMgr.GetFrame: AppDomain.CurrentDomain.BaseDirectory = " + AppDomain.CurrentDomain.BaseDirectory );
				Trace.WriteLine( e1.ToString() );
			}
			finally
			{
				cmd.Dispose();
			}

			//Let's verify that thumbnail exists
			if ( !File.Exists( thumbPath ) )
				return null;

			return thumbPath;
		}
		
		private static void VideoThumbGenerationComplete( string path, System.Windows.Media.ImageSource thumb )
		{
			Trace.WriteLine("VideoThumbGenerationComplete - " + path );

			// if thumb available, add to thumb store
			if ( thumb != null )
			{
				if ( IsThumbAvailable( path ) == false )
				{
					BitmapSource bs = (BitmapSource) thumb;
					// The source dimensions are stored as -1 because they are unknown for videos.
					SaveThumbData( path, bs, -1, -1, null );
				}
				_allThumbs.Add( path, thumb );
				Trace.WriteLine("VideoThumbGenerationComplete - thumb created - " + path );
			}
			// indicate thumb unavailable
			else
			{
				Trace.WriteLine("VideoThumbGenerationComplete - unable to create thumb - " + path );
				SetThumbCreationFailed( path );
			}

			if ( _videoThumbsBuilding.ContainsKey( path ) == true )
			{
				_videoThumbsBuilding.Remove( path );
			
				// if videos were queued up, start on the next one
				if ( _videoThumbsBuilding.Count > 0 )
				{
					foreach( string key in _videoThumbsBuilding.Keys )
					{
						Trace.WriteLine("VideoThumbGenerationComplete - build new thumb for " + key );
						System.Threading.ThreadPool.SetMaxThreads( 2, 2 );
				
						ThreadPool.QueueUserWorkItem( BuildVideoThumb, key );
						break;
					}
				}
				else
				{
					_videoThumbBuildInProcess = false;
				}
			}

			if ( ramCounter != null )
			{
				Trace.WriteLine("VideoThumbGenerationComplete with path = " + path + ", available RAM is " + ramCounter.NextValue() + "Mb");
			}
			else
			{
				Trace.WriteLine("VideoThumbGenerationComplete with path = " + path );
			}
		}
		
		/// <summary>
		/// Writes a failure marker with no bits and 0x0 thumb size, so IsThumbAvailable stays false
		/// and GenerateThumb stops retrying.
		/// </summary>
		private static void SetThumbCreationFailed( string path )
		{
			ThumbData thumbData = null;

			// if a thumb data record already exists, set flag
			if ( _allThumbData.ContainsKey( path ) == true )
			{
				thumbData = _allThumbData[ path ];
				thumbData.ThumbCreationFailed = true;
			}
			else
			{
				try
				{
					FileInfo fileInfo = new FileInfo( path );
					thumbData = new ThumbData( 0, 0, null, fileInfo.LastWriteTime, "", -1, -1, null );
				}
				catch ( System.Exception e1 )
				{
					Trace.WriteLine("Exception in ThumbMgr.SetThumbCreationFailed");
					Trace.WriteLine( e1.ToString() );
					
					// set LastWriteTime to a date that will never match a valid file date so that
					// if a thumb is ever created, it's stored with the correct date
					DateTime lastWriteTime = new DateTime(1980, 1, 1 );
					thumbData = new ThumbData( 0, 0, null, lastWriteTime, "", -1, -1, null );
				}
				
				thumbData.ThumbCreationFailed = true;
				_allThumbData.Add( path, thumbData );
			}
		}
		
		// true of ThumbData record exists, has the same writeTime, and is a valid file
		public static bool IsThumbCurrent( string path )
		{
			if ( _allThumbData.ContainsKey( path ) == false )
			{
				return false;
			}

			// remove data from data base if file has vanished
			if ( File.Exists(path) != true )
			{
				if ( _allThumbs.ContainsKey(path) == true )
				{
					_allThumbs.Remove( path );
				}

				_allThumbData.Remove( path );
				return false;
			}

			ThumbData thumbData = _allThumbData[ path ];

			// remove thumb if file has changed
			try
			{
				FileInfo fileInfo = new FileInfo( path );
				
				// fileInfo has newer data, delete existing data
				if ( fileInfo.LastWriteTime > thumbData.LastWriteTime )
				{
					if ( _allThumbs.ContainsKey(path) == true )
					{
						_allThumbs.Remove( path );
					}

					_allThumbData.Remove( path );
					return false;
				}
			}
			catch ( System.Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.IsThumbCurrent");
				Trace.WriteLine( e1.ToString() );

				if ( _allThumbs.ContainsKey(path) == true )
				{
					_allThumbs.Remove( path );
				}
				_allThumbData.Remove( path );
				return false;
			}

			return true;
		}

		// determines if thumb data exists and thumb has been built
		// which indicates whether raw thumb bits need to be restored for
		// low resolution render
		private static bool IsThumbAvailable( string path )
		{
			if ( _allThumbData.ContainsKey(path) == true && _allThumbData[path].ThumbBits != null )
			{
				return true;
			}

			return false;
		}
		
		private static void SaveThumbData( string path, BitmapSource bs, int sourceImageWidth, int sourceImageHeight, PixelFormat? pixelFormat )
		{
			BitmapFrame	bf = BitmapFrame.Create( bs );

			JpegBitmapEncoder encoder = new JpegBitmapEncoder();
			encoder.Frames.Add( bf );
			// JPEG quality is 80 on a 0 to 100 scale, trading some fidelity for smaller stored
			// bits.
			encoder.QualityLevel = 80;
						
			// Save jpeg encoded bits to ThumbData object
			MemoryStream ms = new MemoryStream();
			encoder.Save( ms );
			ms.Close();

			byte[] encodedBits = ms.GetBuffer();

			ThumbData thumbData = null;

			// if a thumb data record already exists, set bits
			if ( _allThumbData.ContainsKey( path ) == true )
			{
				// When a record already exists, for example one made only for a hash, it keeps its
				// write time, hash and source dimensions; only the thumb size and bits are set.
				thumbData = _allThumbData[ path ];
				thumbData.Width = bs.PixelWidth;
				thumbData.Height = bs.PixelHeight;
				thumbData.ThumbBits = encodedBits;
			}
			// else create it and insert in the collection
			else
			{
				FileInfo fileInfo = new FileInfo( path );

				string pixelFormatString = null;
				if ( pixelFormat is PixelFormat )
				{
					pixelFormatString = pixelFormat.ToString();
				}

				thumbData = new ThumbData( bs.PixelWidth, bs.PixelHeight,
											encodedBits, fileInfo.LastWriteTime, "",
											sourceImageWidth, sourceImageHeight, pixelFormatString );
				_allThumbData.Add( path, thumbData );
			}
		}

		public static void SaveToDisk()
		{
			try
			{
				// FileMode.Create overwrites the previous store entirely with the current records.
				string destPath = Path.Combine( System.Windows.Forms.Application.LocalUserAppDataPath, "BAThumbs.db" );

				DataContractSerializer serializer = new DataContractSerializer( typeof(Dictionary<string,ThumbData>) );
				Stream stream = new FileStream( destPath, FileMode.Create, FileAccess.Write, FileShare.None );
				serializer.WriteObject( stream, _allThumbData );
				stream.Close();
			}
			catch ( System.Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.SaveToDisk");
				Trace.WriteLine( e1.ToString() );
			}
		}

		public static void ReadFromDisk()
		{
			string sourcePath = Path.Combine( System.Windows.Forms.Application.LocalUserAppDataPath, "BAThumbs.db" );

			// if no record at current version, go look for data at old data store locations
			if ( File.Exists(sourcePath) == false )
			{
				// get file path before 5.2 migration to LocalUserAppDataPath
				sourcePath = BrightAuthorUtils.GetPriorFileVersion( "BAThumbs.db" );
				
				// An empty string from GetPriorFileVersion means no older store exists either.
				if ( sourcePath == "" )
				{
					Trace.WriteLine("Compatible BAThumbs.db not found in ThumbMgr.ReadFromDisk" );
					return;
				}
			}

			try
			{
				DataContractSerializer serializer = new DataContractSerializer( typeof(Dictionary<string,ThumbData>) );
				Stream stream = new FileStream( sourcePath, FileMode.Open, FileAccess.Read, FileShare.Read );
				// This replaces the whole record set. Decoded images in _allThumbs are not touched
				// and are rebuilt from bits on demand.
				_allThumbData = (Dictionary<string,ThumbData>) serializer.ReadObject( stream );
				stream.Close();
			}
			catch ( System.Exception e1 )
			{
				Trace.WriteLine("Exception in ThumbMgr.ReadFromDisk");
				Trace.WriteLine( e1.ToString() );
				return;
			}
			
			// iterate through keyed values, removing invalid tmb data cached paths
			List<string> thumbPathsToRemove = new List<string>();
			foreach( string path in _allThumbData.Keys )
			{
				bool removeTmpData = false;
				
				if ( File.Exists(path) == false )
				{
					removeTmpData = true;
				}
				else
				{
					ThumbData thumbData = _allThumbData[ path ];

					// remove thumb if file has changed
					try
					{
						FileInfo fileInfo = new FileInfo( path );

						// fileInfo has newer data, delete existing data
						if ( fileInfo.LastWriteTime > thumbData.LastWriteTime )
						{
							removeTmpData = true;
						}
						// if ffmpeg returned 0x0 for image download, remove tmp file to regenerate
						else if ( BrightAuthorUtils.IsImageFile(path) && thumbData.SourceFileHeight == 0 && thumbData.SourceFileWidth == 0 )
						{
							removeTmpData = true;
						}
					}
					catch ( System.Exception e1 )
					{
						Trace.WriteLine("Exception in ThumbMgr.ReadFromDisk - 2");
						Trace.WriteLine( e1.ToString() );
						removeTmpData = true;
						
					}
				}
				
				if ( removeTmpData == true )
				{
					thumbPathsToRemove.Add( path );
				}
			}
			
			foreach( string path in thumbPathsToRemove )
			{
				_allThumbData.Remove( path );
			}
		}

		/// <summary>
		/// The hash is cached in the thumb record, and an empty SHA1 means it has not been computed
		/// yet. A new record has no bits, so a thumb for the same path is still built later.
		/// </summary>
		public static string GetSHA1Hash( string pathName )
		{
			ThumbData thumbData = null;

			// calls to ComputeHash can be very expensive, so if we have it already, use it
			if ( IsThumbCurrent( pathName ) == true )
			{
				thumbData = _allThumbData[ pathName ];
				if ( thumbData.SHA1 != "" )
				{
					return thumbData.SHA1.ToLower();
				}
			}

			string hash = BrightAuthorUtils.GetSHA1Hash( pathName );
				
			if ( thumbData == null )
			{
				FileInfo fileInfo = new FileInfo( pathName );
				thumbData = new ThumbData( 0, 0, null, fileInfo.LastWriteTime, hash, -1, -1, null );
				_allThumbData.Add( pathName, thumbData );
			}
			else
			{
				thumbData.SHA1 = hash.ToLower();
			}

            return hash.ToLower();
		}
	}
}
