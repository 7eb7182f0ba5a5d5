/*
 * Uploads a single local file, or a web page together with its HTML assets, through a
 * FileUploadService2 instance, and reports progress and cancellation to a Publisher. Each public
 * method creates a service and wires it through InitializeService to the static event handlers. It
 * then calls Upload, disposes the service, and turns the flags the handlers set during that call
 * into a return value. Every counter, flag and the publisher are static fields, shared by every
 * instance and every call. Cancellation is polled from the publisher at session start, file start
 * and after each chunk. Repeated chunk failures also cancel the upload.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.ServiceModel;
using BrightAuthor.ALROVIKServices;
using BrightAuthor.FileUploadEntities;
using BrightAuthor.FileUploadEventArgs;
using Enums = BrightAuthor.Enums;

namespace BrightAuthor
{

	public class NetworkFileUploader
	{
		/// <summary>
		/// Chunk size in bytes handed to each service; set only by the constructor, so the static
		/// UploadWebPageSession uses whatever value is current.
		/// </summary>
		private static int _chunkSize = 0;
		/// <summary>
		/// Chunks reported to the publisher so far; reset at the start of each public upload call
		/// and advanced only while _updateProgress is set.
		/// </summary>
		private static int _chunkNumber = 0;
		/// <summary>
		/// Chunk total of the file most recently started, taken from FileUploadStarted and used as
		/// the progress denominator.
		/// </summary>
		private static int _chunksCount = 0;
		private static bool _updateProgress = false;
		/// <summary>
		/// Maps a chunk number to its non-terminating failures that have not yet been followed by a
		/// success; the chunk handlers read and change it only under a lock on the dictionary
		/// itself.
		/// </summary>
		private static readonly Dictionary<int, int> failures = new Dictionary<int, int>();
		/// <summary>
		/// Handlers call this without a null check, so it must be assigned before the service
		/// raises any event.
		/// </summary>
		private static Publisher _publisher = null;
		/// <summary>
		/// Local path of the file being uploaded, used as the label in progress updates.
		/// </summary>
		private static string _publishFileName = String.Empty;

		public NetworkFileUploader()
		{
			// 256 * 1024 = 262144 bytes per chunk.
			_chunkSize = (256 * 1024);
		}

		/// <summary>
		/// Outstanding non-terminating chunk failures across the current file or session; a failed
		/// chunk that later succeeds subtracts its failures again.
		/// </summary>
		private static int totalFailuresCount = 0;

		/// <summary>
		/// Set by any handler that cancels and reset at the start of each public call; it is
		/// checked before success so a cancelled upload never reports as a plain failure.
		/// </summary>
		private static bool _uploadCancelled = false;

		/// <summary>
		/// Builds the endpoint list from configuration, attaches every static handler to the given
		/// service, initializes it and applies credentials and chunk size. A fresh service is
		/// passed on every call, so each handler is attached once per instance.
		/// </summary>
		private static void InitializeService(IFileUploadService service, BNMCredentials credentials)
		{
			// Drops failure counts left over from a previous upload.
			failures.Clear();

			var serviceUrls = new List<string>();
			int i = 1;
			// Reads UploadFileService1, UploadFileService2, … in order and stops at the first
			// missing or empty key or on any exception, so keys 1, 2 and 4 yield only two
			// endpoints.
			while (true)
			{
				string uploadFileServiceKey = String.Format("UploadFileService{0}", i);
				try
				{
					string uploadFileServiceEndpoint = ConfigurationManager.AppSettings[uploadFileServiceKey];
					if (string.IsNullOrEmpty(uploadFileServiceEndpoint)) break;
					serviceUrls.Add(uploadFileServiceEndpoint);
					++i;
				}
				catch { break; }
			}

			var endpoints = new EndpointAddress[serviceUrls.Count];
			int e = 0;
			foreach (var url in serviceUrls)
			{
				endpoints[e++] = new EndpointAddress(url);
			}

			// Subscribe on events and configure the service
			service.ServiceChannelError += FileUploadService2_ServiceChannelError;
			service.SessionUploadStarted += FileUploadService2_SessionUploadStarted;
			service.SessionUploadError += FileUploadService2_SessionUploadError;
			service.FileUploadStarting += FileUploadService2_FileUploadStarting;
			service.FileUploadStarted += FileUploadService2_FileUploadStarted;
			service.FileUploadError += FileUploadService2_FileUploadError;
			service.ChunkUploading += FileUploadService2_ChunkUploading;
			service.ChunkUploaded += FileUploadService2_ChunkUploaded;
			service.ChunkUploadError += FileUploadService2_ChunkUploadError;
			service.FileUploadCompleted += FileUploadService2_FileUploadCompleted;
			service.SessionUploadCompleted += FileUploadService2_SessionUploadCompleted;

			Trace.WriteLine("Service initialization...");
			service.Initialize(endpoints);
			Trace.WriteLine("Service initialization complete.");
			Trace.WriteLine("Used endpoints:");
			foreach (var endpoint in service.Endpoints)
			{
				Trace.WriteLine(endpoint.Uri);
			}

			service.AccountName = credentials.AccountName;
			service.UserName = credentials.UserName;
			service.Password = credentials.Password;

			service.EnableTimeTracking = true;
			// Uses the static value from the constructor.
			service.ChunkSize = _chunkSize;
		}

		/// <summary>
		/// Both are written only by FileUploadCompleted; when several files complete, the last one
		/// wins.
		/// </summary>
		private static bool _fileUploadSuccessful = false;
		private static int _fileUploadContentId = 0;

		/// <summary>
		/// Returns the uploaded content id on success, -2 if cancelled and -1 on failure or
		/// exception. The content id is reported only when _fileUploadSuccessful was set during
		/// this call, so a stale _fileUploadContentId is never returned.
		/// </summary>
		public int UploadFile(BNMCredentials credentials, string fileName, string path, int contentId, byte[] thumb, bool updateProgress, bool overwriteExistingFile, string contentType, string probeData, Publisher publisher)
		{
			_fileUploadSuccessful = false;
			_uploadCancelled = false;

			_publisher = publisher;

			FileUploadStatus uploadStatus = null;
			var service = new FileUploadService2();
			try
			{
				InitializeService(service, credentials);

				_updateProgress = updateProgress;
				_chunkNumber = 0;

				UploadFileArguments arguments;
				// A contentId below 1 uploads new content with the given file name and thumbnail.
				// Otherwise it updates that content id, sends no thumbnail and honours
				// overwriteExistingFile.
				if (contentId < 1)
				{
					arguments = new UploadFileArguments
					{
						LocalPath = path,
						FileName = fileName,
						VirtualPath = null,
						ContentType = contentType,
						FileHash = null,
						FileThumb = thumb,
						ProbeData = probeData
					};
				}
				else
				{
					arguments = new UpdateFileArguments
					{
						LocalPath = path,
						VirtualPath = null,
						ContentType = contentType,
						FileHash = null,
						FileThumb = null,
						ProbeData = probeData,
						ContentId = contentId,
						OverwriteExistingFile = overwriteExistingFile
					};
				}

				// The handlers fire during this call and set the outcome flags. An exception is
				// logged and swallowed, leaving uploadStatus null so the result becomes -1 unless
				// the upload was cancelled.
				uploadStatus = service.Upload(arguments);
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in NetworkFileUploader::UploadFile - " + DateTime.Now.ToString());
				Trace.WriteLine(e.ToString());
			}
			finally
			{
				// Runs on success and on exception alike.
				service.Dispose();
			}

			if (_uploadCancelled)
				return -2;

			if (!_fileUploadSuccessful || uploadStatus == null)
				return -1;

			return _fileUploadContentId;
		}


		/// <summary>
		/// Uploads the main HTML page and its other HTML assets as one session and returns a
		/// SyncListContent holding the main page's content id. statusCode is -1 when cancelled and
		/// -2 on failure, the reverse of UploadFile's codes. An exception is logged and yields null
		/// with statusCode left at 0.
		/// </summary>
		public static SyncListContent UploadWebPageSession(BNMCredentials credentials, HTMLPublishSite htmlSite, int existingWebPageId, Dictionary<string, FileToPublish> assetsToCopy, bool updateProgress, Publisher publisher, out int statusCode)
		{
			statusCode = 0;
			_uploadCancelled = false;

			_publisher = publisher;

			FileUploadSessionStatus sessionUploadStatus = null;
			var service = new FileUploadService2();
			var session = new WebPageUploadSession();

			try
			{
				// Device web page sites get the DeviceWebPage content type; every other site gets
				// WebPage.
				string contentType = Enums.ContentType.WebPage.ToString();
				if (htmlSite is HTMLCustomDeviceWebPagePublishSite)
				{
					contentType = Enums.ContentType.DeviceWebPage.ToString();
				}

				InitializeService(service, credentials);

				_updateProgress = updateProgress;
				_chunkNumber = 0;
				_sessionUploadSuccessful = false;

				// Here only a negative id means new content, so an id of 0 is sent as an update,
				// unlike UploadFile where 0 means new.
				if (existingWebPageId < 0)
				{
					session.WebPage = new UploadFileArguments
					{
						LocalPath = htmlSite.FilePath,
						VirtualPath = null,
						ContentType = contentType,
						FileHash = null,
						FileThumb = null,
						ProbeData = null
					};
				}
				else
				{
					session.WebPage = new UpdateFileArguments
					{
						LocalPath = htmlSite.FilePath,
						VirtualPath = null,
						ContentType = contentType,
						FileHash = null,
						FileThumb = null,
						ProbeData = null,
						ContentId = existingWebPageId,
						OverwriteExistingFile = false
					};
				}

				// Only HtmlFileToPublish entries are used. The main page names the session and
				// supplies the web page's file name, and every other entry becomes a separate
				// session file.
				foreach (var asset in assetsToCopy)
				{
					FileToPublish fileToPublish = asset.Value;

					if (fileToPublish is HtmlFileToPublish)
					{
						HtmlFileToPublish htmlFileToPublish = fileToPublish as HtmlFileToPublish;

						if (htmlFileToPublish.IsMainWebPage)
						{
							session.WebPageName = htmlSite.SiteName;

							if (session.WebPage is UploadFileArguments)
							{
								(session.WebPage as UploadFileArguments).FileName = htmlFileToPublish.FileName;
							}
							else if (session.WebPage is UpdateFileArguments)
							{
								(session.WebPage as UpdateFileArguments).FileName = htmlFileToPublish.FileName;
							}
						}
						else
						{
							// Assets are sent with the Unknown content type, and their file name
							// is taken from the local path.
							UploadFileArguments uploadFileArguments = new UploadFileArguments();

							uploadFileArguments.VirtualPath = null;
							uploadFileArguments.ContentType = Enums.ContentType.Unknown.ToString();
							uploadFileArguments.FileHash = null;
							uploadFileArguments.FileThumb = null;
							uploadFileArguments.ProbeData = null;
							uploadFileArguments.LocalPath = htmlFileToPublish.FilePath;
							uploadFileArguments.FileName = System.IO.Path.GetFileName(htmlFileToPublish.FilePath);

							string webPageRelativePath = htmlFileToPublish.RelativeUrl;
							// Strips the asset's file name from its relative URL to keep the
							// folder part, e.g. "assets/img/logo.png" with "logo.png" gives
							// "assets/img/". If the name is not found, the asset is left out of
							// the session entirely.
							int index = webPageRelativePath.LastIndexOf(htmlFileToPublish.FileName);
							if (index >= 0)
							{
								webPageRelativePath = webPageRelativePath.Substring(0, index);
								uploadFileArguments.Metadata.Add("WebPage-Asset-Relative-Path", webPageRelativePath);

								session.Files.Add(uploadFileArguments);
							}
						}
					}
				}

				// Handlers set _sessionUploadSuccessful and _uploadCancelled while this runs.
				sessionUploadStatus = service.Upload(session);

				if (_uploadCancelled)
				{
					statusCode = -1;
					return null;
				}

				if (!_sessionUploadSuccessful || sessionUploadStatus == null)
				{
					statusCode = -2;
					return null;
				}

				SyncListContent content = new SyncListContent();

				content.ContentId = -1;
				content.StateName = htmlSite.SiteName;

				// WebPageIndex selects the main page's status among the session files; a negative
				// content id there is treated as failure.
				var webPageStatus = sessionUploadStatus.Files[session.WebPageIndex];

				content.ContentId = webPageStatus.ContentId;
				if (content.ContentId < 0)
				{
					statusCode = -2;
					return null;
				}

				return content;
			}
			catch (Exception e)
			{
				Trace.WriteLine("Exception in NetworkFileUploader::UploadWebPageSession - " + DateTime.Now);
				Trace.WriteLine(e.ToString());
			}
			finally
			{
				service.Dispose();
			}

			return null;
		}

		//////////////////////////////////////
		/// FileUploadService2
		/// /////////////////////////////////

		private static void FileUploadService2_ServiceChannelError(object sender, ServiceChannelErrorEventArgs e)
		{
			// Only logs; service channel errors change no upload state here.
			if (e.IsTerminating)
			{
				Trace.WriteLine("A critical (terminating) error occurred with " + e.Endpoint.Uri.ToString() + " service, operation is terminated.");
			}
			else Trace.WriteLine("An error (non-terminating) occurred with " + e.Endpoint.Uri.ToString() + " service.");
			// Converts the local clock reading to UTC for the log.
			Trace.WriteLine("Error timestamp (UTC): " + System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now));
			Trace.WriteLine("Error message: " + e.ErrorMessage);
			if (e.Exception != null)
			{
				Trace.WriteLine("Exception: " + e.Exception.ToString());
				if (e.Exception.InnerException != null)
				{
					Trace.WriteLine("Exception inner message: " + e.Exception.InnerException.ToString());
				}
			}
			if (sender is FileUploadService2)
			{
				Trace.WriteLine("FileUploadService2 state = " + ((FileUploadService2)sender).State.ToString());
			}
		}

		private static void FileUploadService2_SessionUploadStarted(object sender, SessionUploadStartedEventArgs e)
		{
			Trace.WriteLine("File Upload Session for '" + e.Files.Count.ToString() + "' files started at '" + e.StartTime.ToString());
			Trace.WriteLine("The Session Token is: " + e.SessionToken);
			Trace.WriteLine("State is: " + e.State.ToString());
			Trace.WriteLine("CancelSession is: " + e.CancelSession.ToString());

			// Failure counters are reset per session, so retries carry over between files within
			// the same session.
			totalFailuresCount = 0;
			failures.Clear();

			// Lets the user cancel before any file in the session is sent.
			if (_publisher.CancelFileUpload())
			{
				e.CancelSession = true;
				_uploadCancelled = true;
				Trace.WriteLine("Set CancelSession to true.");
			}
		}

		private static void FileUploadService2_SessionUploadError(object sender, SessionUploadErrorEventArgs e)
		{
			// Only logs; the outcome comes from SessionUploadCompleted.
			if (e.IsTerminating)
			{
				Trace.WriteLine(String.Format("Session '{0}' upload critical error, operation aborted.", e.SessionToken));
			}
			else
			{
				Trace.WriteLine("Session '" + e.SessionToken + "' upload error: " + e.ErrorMessage);
			}
			Trace.WriteLine("Error timestamp (UTC): " + System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now));
			Trace.WriteLine("Error message: " + e.ErrorMessage);
			if (e.Exception != null)
			{
				Trace.WriteLine("Exception: " + e.Exception.ToString());
				if (e.Exception.InnerException != null)
				{
					Trace.WriteLine("Exception inner message: " + e.Exception.InnerException.ToString());
				}
			}
		}

		private static void FileUploadService2_FileUploadStarting(object sender, FileUploadStartingEventArgs e)
		{
			// Becomes the progress label for every chunk of this file.
			_publishFileName = e.LocalPath;

			// An empty session token means a standalone file upload, which gets its own failure
			// counters; inside a session the reset happens in SessionUploadStarted.
			if (string.IsNullOrEmpty(e.SessionToken))
			{
				totalFailuresCount = 0;
				failures.Clear();
			}

			Stopwatch sw = new Stopwatch();
			sw.Start();
			// The arguments leave FileHash null, and the hash is supplied here as each file
			// starts.
			e.FileHash = BrightAuthorUtils.GetSHA1Hash(e.LocalPath);
			sw.Stop();
			TimeSpan ts = sw.Elapsed;
			// Formats the hashing time as hh:mm:ss plus hundredths; 1234 ms gives "00:00:01.23".
			string elapsedTime = String.Format("{0:00}:{1:00}:{2:00}.{3:00}",
				ts.Hours, ts.Minutes,
				ts.Seconds, ts.Milliseconds / 10);

			Trace.WriteLine("Time to calculate the SHA1 for " + e.LocalPath + " was " + elapsedTime);

			// Checked after hashing, so a cancelled file still pays the hash cost.
			if (_publisher.CancelFileUpload())
			{
				e.CancelUpload = true;
				_uploadCancelled = true;
				Trace.WriteLine("Cancel upload in FileUploadService2_FileUploadStarting: state = " + ((FileUploadService2)sender).State.ToString());
			}
			Trace.WriteLine("Starting upload of file " + e.FileName);
			Trace.WriteLine("Session token: " + e.SessionToken);
			Trace.WriteLine("Upload token: " + e.UploadToken);
			Trace.WriteLine("Local path: " + e.LocalPath);
			Trace.WriteLine("File hash: " + e.FileHash);
		}

		private static void FileUploadService2_FileUploadStarted(object sender, FileUploadStartedEventArgs e)
		{
			// Progress for this file is scaled against this count.
			_chunksCount = e.ChunksCount;

			Trace.WriteLine("Uploading file " + e.FileName + "(" + e.FileLength.ToString() + " bytes, " + e.ChunksCount.ToString() + " chunks)...");
			Trace.WriteLine("The Upload Token is: " + e.UploadToken);
			Trace.WriteLine("Session token: " + e.SessionToken);
			// When the server reports matching content, the first match is chosen as
			// e.MatchingFile and the rest are only logged.
			if (e.MatchingFiles.Count > 0)
			{
				Trace.WriteLine("The following matching content has been found:");
				foreach (var content in e.MatchingFiles)
				{
					Trace.WriteLine("Content id = " + content.Id.ToString() + ", file name = " + content.FileName + ", hash = " + content.Hash);
				}
				e.MatchingFile = e.MatchingFiles[0];
			}

			if (_publisher.CancelFileUpload())
			{
				e.CancelUpload = true;
				_uploadCancelled = true;
				Trace.WriteLine("Cancel upload in FileUploadService2_FileUploadStarted: state = " + ((FileUploadService2)sender).State.ToString());
			}

		}

		private static void FileUploadService2_FileUploadError(object sender, FileUploadErrorEventArgs e)
		{
			// Only logs; success or failure is decided in FileUploadCompleted.
			if (e.IsTerminating)
			{
				Trace.WriteLine("File " + e.FileName + " upload critical error (terminating), operation is terminated.");
			}
			else
			{
				Trace.WriteLine("File " + e.FileName + " upload error (non-terminating): " + e.ErrorMessage);
				Trace.WriteLine("Trying to continue...");
			}
			Trace.WriteLine("Error timestamp (UTC): " + System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now));
			Trace.WriteLine("Upload token: " + e.UploadToken);
			Trace.WriteLine("Chunks left: " + e.ChunksLeft.ToString());
			Trace.WriteLine("Error message: " + e.ErrorMessage);
			if (e.Exception != null)
			{
				Trace.WriteLine("Exception: " + e.Exception.ToString());
				if (e.Exception.InnerException != null)
				{
					Trace.WriteLine("Exception inner message: " + e.Exception.InnerException.ToString());
				}
			}
			if (sender is FileUploadService2)
			{
				Trace.WriteLine("FileUploadService2 state = " + ((FileUploadService2)sender).State.ToString());
			}
		}

		private static void FileUploadService2_ChunkUploading(object sender, ChunkUploadingEventArgs e)
		{
		}

		private static void FileUploadService2_ChunkUploaded(object sender, ChunkUploadedEventArgs e)
		{
			Trace.WriteLine("Chunk #" + e.ChunkNumber.ToString() + " was uploaded successfully in " + e.TimeTaken.ToString() + ". ThreadID = " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());

			// Without progress updates the chunk counter is not advanced.
			if (_updateProgress)
			{
				_chunkNumber++;
				_publisher.UpdateProgressPercentage(_publishFileName, _chunkNumber, _chunksCount);
			}

			// If this chunk had failed before, its failures are removed from the total and its
			// entry deleted. For example, chunk 5 failing twice adds 2 to the total, and its
			// success here subtracts failuresCount - 1 = 2.
			int failuresCount = 1;
			lock (failures)
			{
				if (failures.ContainsKey(e.ChunkNumber))
				{
					failuresCount += failures[e.ChunkNumber];
					totalFailuresCount -= (failuresCount - 1);
					failures.Remove(e.ChunkNumber);
				}
			}
			if (_publisher.CancelFileUpload())
			{
				e.CancelUpload = true;
				_uploadCancelled = true;
				Trace.WriteLine("Cancel upload in FileUploadService2_ChunkUploaded: state = " + ((FileUploadService2)sender).State.ToString());
			}
		}

		private static void FileUploadService2_ChunkUploadError(object sender, ChunkUploadErrorEventArgs e)
		{
			// Terminating errors are only logged and are not counted.
			if (e.IsTerminating)
			{
				Trace.WriteLine("Chunk #" + e.ChunkNumber.ToString() + " (Offset = " + e.ChunkOffset.ToString() + ") upload failed (terminating). ThreadID = " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
			}
			else
			{
				Trace.WriteLine("Chunk #" + e.ChunkNumber.ToString() + " (Offset = " + e.ChunkOffset.ToString() + ") upload error (non-terminating). ThreadID = " + System.Threading.Thread.CurrentThread.ManagedThreadId.ToString());
				// Each non-terminating failure raises both the total and this chunk's own count.
				int failuresCount = 1;
				lock (failures)
				{
					++totalFailuresCount;
					if (failures.ContainsKey(e.ChunkNumber))
					{
						failures[e.ChunkNumber] += 1;
						failuresCount = failures[e.ChunkNumber];
					}
					else
					{
						failures.Add(e.ChunkNumber, 1);
					}
				}
				// Cancels on a chunk's third failure or on the 21st outstanding failure overall.
				// If the publisher is already cancelling, nothing is set here, and the next
				// handler that polls the publisher applies the cancellation.
				if (failuresCount > 2 || totalFailuresCount > 20)
				{
					if (!_publisher.CancelFileUpload())
					{
						Trace.WriteLine("\nCancelling the upload due to network issues...");
						e.CancelUpload = true;
						_uploadCancelled = true;
					}
				}
			}
			Trace.WriteLine("Error timestamp (UTC): " + System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now));
			Trace.WriteLine("Upload token: " + e.UploadToken);
			Trace.WriteLine("Error message: " + e.ErrorMessage);
			if (e.Exception != null)
			{
				Trace.WriteLine("Exception: " + e.Exception.ToString());
				if (e.Exception.InnerException != null)
				{
					Trace.WriteLine("Exception inner message: " + e.Exception.InnerException.ToString());
				}
			}
			if (sender is FileUploadService2)
			{
				Trace.WriteLine("FileUploadService2 state = " + ((FileUploadService2)sender).State.ToString());
			}

		}

		private static void FileUploadService2_FileUploadCompleted(object sender, FileUploadCompletedEventArgs e)
		{
			// Counts as success for the Uploaded, Verified and Completed states, or when the state
			// is Cancelled but a positive content id was returned, for example from matching
			// existing content.
			if (e.IsSuccessful)
			{
				if (e.State == Enums.UploadState.Uploaded || e.State == Enums.UploadState.Verified || e.State == Enums.UploadState.Completed)
				{
					_fileUploadSuccessful = true;
					_fileUploadContentId = e.ContentId;
					Trace.WriteLine("File " + e.FileName + " upload complete. ContentId = " + e.ContentId.ToString());
					Trace.WriteLine(e.FileLength.ToString() + " bytes were transferred in " + e.TimeTaken.ToString());
					Trace.WriteLine("File upload complete timestamp (UTC): " + System.TimeZoneInfo.ConvertTimeToUtc(DateTime.Now));
				}
				else if (e.State == Enums.UploadState.Cancelled)
				{
					if (e.ContentId > 0)
					{
						_fileUploadSuccessful = true;
						_fileUploadContentId = e.ContentId;
						Trace.WriteLine("File Upload " + e.UploadToken + " cancelled, matching Content " + e.ContentId.ToString() + " found.");
					}
					else
					{
						_fileUploadSuccessful = false;
						Trace.WriteLine("File Upload " + e.UploadToken + " cancelled.");
					}
				}
				else
				{
					_fileUploadSuccessful = false;
					Trace.WriteLine("File Upload " + e.UploadToken + " + is in an unexpected State: " + e.State.ToString());
				}
			}
			else
			{
				_fileUploadSuccessful = false;
				Trace.WriteLine("File " + e.FileName + " upload failure.");
				Trace.WriteLine("Content Id: " + e.ContentId.ToString());
				Trace.WriteLine("Time taken: " + e.TimeTaken.ToString());
			}
			Trace.WriteLine("Upload token: " + e.UploadToken);
		}

		/// <summary>
		/// Set only by the session completion handler, reset per session call and read after Upload
		/// returns.
		/// </summary>
		private static bool _sessionUploadSuccessful = false;
		private static void FileUploadService2_SessionUploadCompleted(object sender, SessionUploadCompletedEventArgs e)
		{
			// The whole session's result depends on this event alone; per-file completions do not
			// change it.
			if (e.IsSuccessful)
			{
				Trace.WriteLine("Session " + e.SessionToken + " upload complete.");
				Trace.WriteLine(e.Files.Count.ToString() + " files were uploaded in " + e.TimeTaken.ToString());

				_sessionUploadSuccessful = true;
			}
			else
			{
				Trace.WriteLine("Session " + e.SessionToken + " upload failure");
				_sessionUploadSuccessful = false;
			}
			Trace.WriteLine("Upload state is " + e.State.ToString());
			Trace.WriteLine("Start time: " + e.StartTime);
			Trace.WriteLine("End time: " + e.EndTime);
		}
	}
}
