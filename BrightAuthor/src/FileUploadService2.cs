/*
 * Uploads local files to a remote WCF upload service by splitting each file into chunks and
 * sending them in parallel over a set of client channels, one per endpoint, with a channel picked
 * at random for every call. Initialize opens the channels and creates the worker pool. The
 * single-file Upload starts the upload on the server, queues one pool work item per chunk, polls
 * the server status, and then completes or cancels it. The session Upload starts a server session,
 * sends its files one by one through the single-file path and completes the session. Progress and
 * failures are reported through events whose arguments let handlers cancel or ask for a retry. The
 * instance state, the remaining chunk count and the channel map are shared between the calling
 * thread and pool threads, and after Close or Dispose both Upload overloads throw
 * ObjectDisposedException.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using Amib.Threading;
using Amib.Threading.Internal;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;
using BrightAuthor.FileUploadEventArgs;
using BrightAuthor.FileUploadFaults;

namespace BrightAuthor
{
	/// <summary>
	/// Provides the client implementation for the file upload service.
	/// </summary>
	internal class FileUploadService2 : IFileUploadService, IDisposable
	{
		/// <summary>
		/// Represents an enumeration of possible states of <see cref="FileUploadService2"/>.
		/// </summary>
		public enum ClientState
		{
			/// <summary>
			/// Client is idle.
			/// </summary>
			Idle = 0,
			
			/// <summary>
			/// Client is in the processing state.
			/// </summary>
			Processing = 1,
			
			/// <summary>
			/// Client is in the cancelling state.
			/// </summary>
			Cancelling = 2,
			
			/// <summary>
			/// Client is in the faulted state.
			/// </summary>
			Faulted = 3
		};

		#region Constants
		/// <summary>
		/// The default maximum count of threads in the threads pool.
		/// </summary>
		private const int DEFAULT_MAX_THREADS_COUNT = 5;
		
		/// <summary>
		/// The default size of a file chunk (bytes).
		/// </summary>
		private const int DEFAULT_CHUNK_SIZE = 131072;
		
		/// <summary>
		/// The default timeout between attempts to complete an upload.
		/// </summary>
		private const int DEFAULT_COMPLETE_TIMEOUT = 1000;
		
		/// <summary>
		/// The default maximum attempts count to complete an upload.
		/// </summary>
		private const int MAX_COMPLETE_UPLOAD_ATTEMPTS = 10;
		#endregion

		#region Local Variables
		/// <summary>
		/// The flag that indicates whether this instance has been initialized.
		/// </summary>
		private bool initialized;
		
		/// <summary>
		/// The flag that indicates whether this instance has been disposed.
		/// </summary>
		private bool disposed;

		/// <summary>
		/// The size of a file chunk.
		/// </summary>
		private int chunkSize;
		
		/// <summary>
		/// The threads pool of this instance.
		/// </summary>
		private SmartThreadPool threadPool;
		
		/// <summary>
		/// The random number generator of this instacne.
		/// </summary>
		private Random generator;
		
		/// <summary>
		/// Host and channels of this instance.
		/// </summary>
		private readonly Dictionary<EndpointAddress, IUploadFileService> channels;
		
		/// <summary>
		/// The left chunks count.
		/// </summary>
		private int chunksLeft;
		
		/// <summary>
		/// The flag that indicates whether time tracking is enabled.
		/// </summary>
		private bool enableTimeTracking;
		
		/// <summary>
		/// An object for synchronization operations.
		/// </summary>
		private readonly object syncRoot1 = new object();
		#endregion

		#region Events
		/// <summary>
		/// Occurs when a connection via one of the endpoints of the service has failed.
		/// </summary>
		private event EventHandler<ServiceChannelErrorEventArgs> serviceChannelError;
		
		/// <summary>
		/// Occurs when a file upload session begins.
		/// </summary>
		private event EventHandler<SessionUploadStartedEventArgs> sessionUploadStarted;
		
		/// <summary>
		/// Occurs when a file upload session fails.
		/// </summary>
		private event EventHandler<SessionUploadErrorEventArgs> sessionUploadError;
		
		/// <summary>
		/// Occurs when a file upload starts.
		/// </summary>
		private event EventHandler<FileUploadStartingEventArgs> fileUploadStarting;
		
		/// <summary>
		/// Occurs when a file upload starts.
		/// </summary>
		private event EventHandler<FileUploadStartedEventArgs> fileUploadStarted;
		
		/// <summary>
		/// Occurs when a file upload fails.
		/// </summary>
		private event EventHandler<FileUploadErrorEventArgs> fileUploadError;
		
		/// <summary>
		/// Occurs before a file chunk will be uploaded.
		/// </summary>
		private event EventHandler<ChunkUploadingEventArgs> chunkUploading;
		
		/// <summary>
		/// Occurs after a file chunk was successfully uploaded.
		/// </summary>
		private event EventHandler<ChunkUploadedEventArgs> chunkUploaded;
		
		/// <summary>
		/// Occurs when a file chunk upload fails.
		/// </summary>
		private event EventHandler<ChunkUploadErrorEventArgs> chunkUploadError;
		
		/// <summary>
		/// Occurs when a file upload completes.
		/// </summary>
		private event EventHandler<FileUploadCompletedEventArgs> fileUploadCompleted;
		
		/// <summary>
		/// Occurs when a file upload session completes.
		/// </summary>
		private event EventHandler<SessionUploadCompletedEventArgs> sessionUploadCompleted;
		#endregion

		#region Public Events
		/// <summary>
		/// Occurs when a connection via one of the endpoints of the service has failed.
		/// </summary>
		public event EventHandler<ServiceChannelErrorEventArgs> ServiceChannelError
		{
			// Every public event only forwards subscriptions to its private backing delegate; the
			// matching On... method further down raises it with this instance as sender, and
			// nothing happens when no handler is attached.
			add { serviceChannelError += value; }
			remove { serviceChannelError -= value; }
		}

		/// <summary>
		/// Occurs when a file upload session begins.
		/// </summary>
		public event EventHandler<SessionUploadStartedEventArgs> SessionUploadStarted
		{
			// Raised by the session Upload after the server accepted every file; setting
			// CancelSession in a handler makes Upload return the started session status without
			// uploading any file.
			add { sessionUploadStarted += value; }
			remove { sessionUploadStarted -= value; }
		}
		
		/// <summary>
		/// Occurs when a file upload session fails.
		/// </summary>
		public event EventHandler<SessionUploadErrorEventArgs> SessionUploadError
		{
			// Raised both for local session problems and for service faults; in
			// StartFileUploadSession a handler can set Repeat to retry the start call on a freshly
			// picked channel.
			add { sessionUploadError += value; }
			remove { sessionUploadError -= value; }
		}

		/// <summary>
		/// Occurs when a file upload starts.
		/// </summary>
		public event EventHandler<FileUploadStartingEventArgs> FileUploadStarting
		{
			// Raised before anything is sent to the server; the handler's changes to the arguments
			// are copied back by Upload, and CancelUpload ends the upload with a Cancelled status.
			add { fileUploadStarting += value; }
			remove { fileUploadStarting -= value; }
		}

		/// <summary>
		/// Occurs when a file upload starts.
		/// </summary>
		public event EventHandler<FileUploadStartedEventArgs> FileUploadStarted
		{
			// Raised once the server returned an upload token; a handler may cancel, or supply
			// MatchingFile so that no chunk is sent and the existing content is applied or the new
			// upload is cancelled.
			add { fileUploadStarted += value; }
			remove { fileUploadStarted -= value; }
		}

		/// <summary>
		/// Occurs when a file upload fails.
		/// </summary>
		public event EventHandler<FileUploadErrorEventArgs> FileUploadError
		{
			// In StartFileUpload a handler can set Repeat to retry the start call on another
			// random channel; the other raisers of this event do not read Repeat.
			add { fileUploadError += value; }
			remove { fileUploadError -= value; }
		}

		/// <summary>
		/// Occurs before a file chunk will be uploaded.
		/// </summary>
		public event EventHandler<ChunkUploadingEventArgs> ChunkUploading
		{
			// Raised on a pool worker thread before each chunk is sent, so handlers can run
			// concurrently; Cancel skips only this chunk, which then stays counted in chunksLeft,
			// while CancelUpload cancels the whole upload.
			add { chunkUploading += value; }
			remove { chunkUploading -= value; }
		}
		
		/// <summary>
		/// Occurs after a file chunk was successfully uploaded.
		/// </summary>
		public event EventHandler<ChunkUploadedEventArgs> ChunkUploaded
		{
			// Raised on a pool worker thread after chunksLeft was decremented for the chunk;
			// setting CancelUpload cancels the remaining work items.
			add { chunkUploaded += value; }
			remove { chunkUploaded -= value; }
		}
		
		/// <summary>
		/// Occurs when a file chunk upload fails.
		/// </summary>
		public event EventHandler<ChunkUploadErrorEventArgs> ChunkUploadError
		{
			// Raised on a pool worker thread for each failed attempt; leaving CancelUpload false
			// makes UploadChunk retry the chunk as long as State is still Processing.
			add { chunkUploadError += value; }
			remove { chunkUploadError -= value; }
		}

		/// <summary>
		/// Occurs when a file upload completes.
		/// </summary>
		public event EventHandler<FileUploadCompletedEventArgs> FileUploadCompleted
		{
			// Raised at the end of a single-file Upload with a completion flag computed from the
			// final status and an elapsed time that stays zero unless EnableTimeTracking is set.
			add { fileUploadCompleted += value; }
			remove { fileUploadCompleted -= value; }
		}
		
		/// <summary>
		/// Occurs when a file upload session completes.
		/// </summary>
		public event EventHandler<SessionUploadCompletedEventArgs> SessionUploadCompleted
		{
			// Raised at the end of a session Upload; its completion flag needs the session and
			// every returned file to be completed with a content id, or cancelled.
			add { sessionUploadCompleted += value; }
			remove { sessionUploadCompleted -= value; }
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the FileUploadService2 class.
		/// </summary>
		public FileUploadService2()
		{
			// The instance is unusable until Initialize succeeds; both Upload overloads check
			// these two flags before doing anything.
			initialized = false;
			disposed = false;
			chunksLeft = 0;

			// Credentials start empty; with an empty UserName, InitializeServiceChannel sets no
			// credentials on the channel factories.
			AccountName = String.Empty;
			UserName = String.Empty;
			Password = String.Empty;

			// 131072 bytes per chunk by default, so a 300000-byte file is sent as three chunks:
			// two full ones and a last one of 37856 bytes.
			chunkSize = DEFAULT_CHUNK_SIZE;
			// One second by default, which with MAX_COMPLETE_UPLOAD_ATTEMPTS polls gives at most
			// about ten seconds of waiting for the server status.
			CompleteTimeout = TimeSpan.FromMilliseconds(1000);

			enableTimeTracking = false;

			State = ClientState.Idle;

			// Filled in Initialize with only the channels that opened; its keys back the Endpoints
			// property and GetRandomChannel picks from its values.
			channels = new Dictionary<EndpointAddress, IUploadFileService>();
		}

		#region Public Properties
		/// <summary>
		/// These credentials are sent with each service call, and InitializeServiceChannel also
		/// copies UserName and Password to every channel factory, so they must be set before
		/// Initialize for the channels to carry them.
		/// </summary>
		public String AccountName { get; set; }
		public String UserName { get; set; }
		public String Password { get; set; }
		
		/// <summary>
		/// Gets or sets the value that indicates whether time tracking is enabled.
		/// </summary>
		public Boolean EnableTimeTracking
		{
			// When enabled, Upload and UploadChunk start and stop stopwatches around service calls
			// only, so reported durations leave out local file reading and the polling sleeps.
			get { return enableTimeTracking; }
			set { enableTimeTracking = value; }
		}

		/// <summary>
		/// Read before each status poll in the single-file Upload; since the poll runs up to ten
		/// times, the total wait grows tenfold with this value.
		/// </summary>
		public TimeSpan CompleteTimeout { get; set; }
		
		/// <summary>
		/// Gets or sets the size of a file chunk (bytes).
		/// </summary>
		/// <exception cref="ArgumentException">Value is less than 1.</exception>
		public Int32 ChunkSize
		{
			get { return chunkSize; }
			set
			{
				// Zero or negative sizes are rejected because Upload divides the file length by
				// this value to count chunks and UploadFile reads this many bytes per chunk.
				if (value < 1)
					throw new ArgumentException("Value must be positive.");

				chunkSize = value;
			}
		}

		public IEnumerable<EndpointAddress> Endpoints
		{
			// Exposes the dictionary's live key collection, holding only endpoints whose channel
			// opened during Initialize; RecreateChannel later replaces values under the same keys.
			get { return channels.Keys; }
		}

		/// <summary>
		/// Written by the calling thread, by UploadChunk and the cancel methods on pool threads,
		/// and by the pool's thread start and exit handlers, which set Processing and Idle.
		/// </summary>
		public ClientState State { get; private set; }
		#endregion
		
		#region Public Methods
		public void Initialize(IEnumerable<EndpointAddress> endpoints)
		{
			// Initialize succeeds at most once; a run where no channel opens leaves initialized
			// false and channels empty, so it may be called again.
			if (disposed)
				throw new ObjectDisposedException("Object is disposed.");

			if (initialized)
				throw new InvalidOperationException("Service is already initialized.");

			// Any() enumerates the sequence once here and the foreach enumerates it again, so a
			// lazily built sequence is evaluated twice.
			if (endpoints == null || !endpoints.Any())
			{
				throw new ArgumentException("Service's endpoints are not specified.");
			}
			
			// Each endpoint gets its own factory and channel; endpoints whose channel cannot be
			// created or opened are skipped, OpenChannel having already raised ServiceChannelError
			// for an open failure. Two equal addresses in the input make Dictionary.Add throw
			// ArgumentException.
			foreach (EndpointAddress endpoint in endpoints)
			{
				IUploadFileService channel = InitializeServiceChannel(endpoint);

				if (channel == null)
					continue;

				if (OpenChannel((IClientChannel)channel))
					channels.Add(endpoint, channel);
			}
			
			// With no open channel the failure is raised as a channel error with a null address
			// and the last flag set, instead of an exception, and the method returns without
			// creating the pool.
			if (channels.Count == 0)
			{
				OnServiceChannelError(new ServiceChannelErrorEventArgs(null,
				                                                       new InvalidOperationException("Initialization failed: can not connect to any of the provided endpoints."),
				                                                       "Initialization failed: can not connect to any of the provided endpoints.",
				                                                       true));

				return;
			}

			STPStartInfo startInfo = new STPStartInfo();
			
			// MinWorkerThreads of zero lets idle workers exit after the idle timeout, and each
			// exit may set State to Idle through SmartThreadPool_OnThreadTermination.
			startInfo.IdleTimeout = 60;
			startInfo.MinWorkerThreads = 0;
			// At least five workers, or one per channel when there are more: three endpoints give
			// five workers, eight endpoints give eight.
			startInfo.MaxWorkerThreads = Math.Max(DEFAULT_MAX_THREADS_COUNT, channels.Count);
			// UploadFile throttles its reading on PerformanceCountersReader.WorkItemsQueued, which
			// these local counters supply.
			startInfo.EnableLocalPerformanceCounters = true;

			threadPool = new SmartThreadPool(startInfo);
			// These handlers tie State to the pool's threads: a starting worker sets Processing
			// and the last exiting worker sets Idle.
			threadPool.OnThreadInitialization += new ThreadInitializationHandler(SmartThreadPool_OnThreadInitialization);
			threadPool.OnThreadTermination += new ThreadTerminationHandler(SmartThreadPool_OnThreadTermination);

			// Shared by every GetRandomChannel call, including those made from pool threads.
			generator = new Random();

			// Set last, so every failure above leaves the instance uninitialized.
			initialized = true;
		}

		/// <summary>
		/// Uploads a file.
		/// </summary>
		/// <param name="args">File Upload Arguments.</param>
		/// <returns>File Upload Status.</returns>
		public FileUploadStatus Upload(UploadFileArguments args)
		{
			if (disposed)
				throw new ObjectDisposedException("Object is disposed.");

			if (!initialized)
				throw new InvalidOperationException("Service is not initialized.");

			if (args == null)
				throw new ArgumentNullException("args");

			// Processing is set before any check; several early exits below set it back to Idle,
			// and from here on pool threads may change it too.
			State = ClientState.Processing;

			// A missing or empty FileName falls back to the local file's name, which is then used
			// in events and sent to the server.
			FileInfo file = new FileInfo(args.LocalPath);
			if (String.IsNullOrEmpty(args.FileName))
				args.FileName = file.Name;

			if (!file.Exists)
			{
				// A length of -1 marks the arguments as having no local file; the method returns
				// null rather than a status.
				args.FileLength = -1;

				String message = String.Format("File '{0}' was not found.", args.LocalPath);
				
				// The last flag is false, so handlers see a missing file as an ordinary failure.
				OnFileUploadError(new FileUploadErrorEventArgs(args, -1, new FileNotFoundException(message), message, false));

				State = ClientState.Idle;

				return null;
			}

			// The count rounds up so a partial last chunk is counted: 300000 bytes at 131072 per
			// chunk gives 2.29, rounded to 3; an empty file gives 0, so UploadFile sends nothing
			// and reports success. chunksLeft is a single field that UploadChunk decrements on
			// pool threads, and UploadFile succeeds only when it reaches zero.
			chunksLeft = (Int32)Math.Ceiling((Double)file.Length / ChunkSize);
			
			args.FileLength = file.Length;
			args.ChunksCount = chunksLeft;
			// Size, chunk count and UTC modification time travel with the arguments to the
			// server's start call.
			args.FileLastModifiedDate = file.LastWriteTimeUtc;

			// A whitespace-only hash becomes null, which also selects the hash-less rule in the
			// completion flag at the end of this method.
			if (String.IsNullOrWhiteSpace(args.FileHash))
				args.FileHash = null;
			
			FileUploadStartingEventArgs startingArgs = new FileUploadStartingEventArgs(args);
			
			OnFileUploadStarting(startingArgs);
			
			// Copying back happens before the cancel check, so a handler's edits are kept even
			// when it cancels.
			startingArgs.CopyTo(args);

			if (startingArgs.CancelUpload)
			{
				State = ClientState.Idle;
				
				// Cancelled before the server is contacted, so no upload token exists yet and the
				// status is built locally from the arguments.
				return new FileUploadStatus(args) { State = UploadState.Cancelled };
			}

			// One stopwatch accumulates over every Start and Stop pair below, so Elapsed sums only
			// the timed service calls.
			Stopwatch watch = new Stopwatch();

			if (enableTimeTracking)
				watch.Start();

			FileUploadStatus status = StartFileUpload(args);

			if (enableTimeTracking)
				watch.Stop();

			// A null status means StartFileUpload already raised its error; a status without an
			// upload token cannot address chunks, so either is returned as it is.
			if (status == null || String.IsNullOrEmpty(status.UploadToken))
			{
				State = ClientState.Idle;
				
				return status;
			}

			FileUploadStartedEventArgs startedArgs = new FileUploadStartedEventArgs(status);

			OnFileUploadStarted(startedArgs);

			// Cancelling at this point returns the start status without any further server call.
			if (startedArgs.CancelUpload)
			{
				State = ClientState.Idle;
				
				return status;
			}

			// Chunk and completion calls read the tokens and the server's chosen file name from
			// args, so they are copied from the start status first.
			args.SessionToken = status.SessionToken;
			args.UploadToken = status.UploadToken;
			args.FileName = status.FileName;

			// Without matching content the file's bytes are sent; a matching file skips every
			// chunk and takes the else branch.
			if (startedArgs.MatchingFile == null)
			{
				if (enableTimeTracking)
					watch.Start();
				
				Boolean uploaded = UploadFile(args, file);

				if (enableTimeTracking)
					watch.Stop();

				// A chunk handler's cancel, or a chunk that was refused or failed without retry,
				// leaves State at Cancelling, and the upload then ends here with the start status
				// and no FileUploadError.
				if (State == ClientState.Cancelling)
				{
					return status;
				}
				
				// UploadFile returns false when chunks remain uncounted or State became Faulted;
				// only the faulted case sets the error's last flag.
				if (!uploaded)
				{
					String message = String.Format("An error occured during the upload of '{0}' file.", status.FileName);
					
					// UpdateFileArguments are reported as ActionType.UpdateFile and other upload
					// arguments as UploadFile, together with the number of chunks still not
					// counted as sent.
					OnFileUploadError(new FileUploadErrorEventArgs(status,
					                                               (args is UpdateFileArguments) ? ActionType.UpdateFile : ActionType.UploadFile,
					                                               chunksLeft,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               State == ClientState.Faulted));
					return status;
				}

				// Status is polled through the public overload up to MAX_COMPLETE_UPLOAD_ATTEMPTS
				// times, sleeping CompleteTimeout before each poll (about ten seconds in all with
				// the defaults), and polling stops at the first state in this list; a null status
				// from a failed poll just leads to another try.
				for (Int32 t = 0; t < MAX_COMPLETE_UPLOAD_ATTEMPTS; t++)
				{
					System.Threading.Thread.Sleep(CompleteTimeout);

					status = GetFileUploadStatus(args.UploadToken);

					if (status != null && (status.State == UploadState.Uploaded ||
					    status.State == UploadState.Verified ||
					    status.State == UploadState.Cancelled ||
					    status.State == UploadState.Corrupted ||
					    status.State == UploadState.Terminated ||
					    status.State == UploadState.Completed ||
					    status.State == UploadState.Collected))
						break;
				}

				// Null here means the last poll failed; results of earlier successful polls are
				// not kept.
				if (status == null)
				{
					String message = String.Format("An error occured during the upload of '{0}' file. Unable to get a connection.", args.FileName);

					OnFileUploadError(new FileUploadErrorEventArgs(args,
					                                               -1,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               false));
				
					return status;
				}
				
				// Still Uploading after every poll is reported as an overloaded server and the
				// upload is left without a completion call.
				if (status.State == UploadState.Uploading)
				{
					String message = String.Format("An error occured during the upload of '{0}' file. Server is overloaded.", args.FileName);

					OnFileUploadError(new FileUploadErrorEventArgs(args,
					                                               -1,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               false));
				
					return status;
				}
				
				// Corrupted, Terminated and Collected each end the upload with their own message;
				// Uploaded, Verified, Cancelled, Completed and any other state go on to the
				// completion call.
				if (status.State == UploadState.Corrupted)
				{
					String message = String.Format("An error occured during the upload of '{0}' file. Uploading is corrupted.", args.FileName);

					OnFileUploadError(new FileUploadErrorEventArgs(args,
					                                               -1,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               false));
				
					return status;
				}
				
				if (status.State == UploadState.Terminated)
				{
					String message = String.Format("An error occured during the upload of '{0}' file. Uploading is terminated.", args.FileName);

					OnFileUploadError(new FileUploadErrorEventArgs(args,
					                                               -1,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               false));
				
					return status;
				}
				
				if (status.State == UploadState.Collected)
				{
					String message = String.Format("An error occured during the upload of '{0}' file. Uploading is terminated by timeout.", args.FileName);

					OnFileUploadError(new FileUploadErrorEventArgs(args,
					                                               -1,
					                                               new InvalidOperationException(message),
					                                               message,
					                                               false));
				
					return status;
				}
				
				// The completion call replaces the polled status with the server's final answer,
				// which is null if the call failed.
				if (enableTimeTracking)
					watch.Start();
				
				status = CompleteFileUpload(args);

				if (enableTimeTracking)
					watch.Stop();
			}
			else
			{
				// args.SessionToken was just copied from the start status, so this tests whether
				// the server placed the upload in a session; without one the new upload is
				// cancelled on the server and the matching content's id is attached to the result.
				if (String.IsNullOrEmpty(args.SessionToken))
				{
					if (enableTimeTracking)
						watch.Start();
					
					// This overload also sets State to Cancelling and cancels the pool's pending
					// items, though no chunk was queued on this path.
					status = CancelFileUpload(args);

					if (enableTimeTracking)
						watch.Stop();
				
					if (status != null)
						status.ContentId = startedArgs.MatchingFile.Id;
				}
				else
				{
					// Inside a session, the upload is completed by pointing it at the matching
					// content, carrying over both tokens and the caller's metadata.
					ApplyFileArguments applyArgs = new ApplyFileArguments(startedArgs.MatchingFile);

					applyArgs.SessionToken = status.SessionToken;
					applyArgs.UploadToken = status.UploadToken;

					applyArgs.Metadata = args.Metadata;

					if (enableTimeTracking)
						watch.Start();
				
					status = CompleteFileUpload(applyArgs);

					if (enableTimeTracking)
						watch.Stop();
				
					if (status != null)
						status.ContentId = startedArgs.MatchingFile.Id;
				}
			}

			// Reached when the completion or cancel call failed and already raised its own error;
			// this adds a file-level error and returns null.
			if (status == null)
			{
				String message = String.Format("An error occured during the upload of '{0}' file.", args.FileName);

				OnFileUploadError(new FileUploadErrorEventArgs(args,
				                                               chunksLeft,
				                                               new InvalidOperationException(message),
				                                               message,
				                                               State == ClientState.Faulted));
				return null;
			}
			
			// Completed when, in a session, the server Verified the file or reports Uploaded while
			// no hash was given; when, outside a session, the state is Completed with a positive
			// content id; or when the upload was Cancelled. Example: session token set, FileHash
			// null and state Uploaded gives true, while the same status with a FileHash gives
			// false.
			Boolean completed = (!String.IsNullOrEmpty(status.SessionToken) &&
			                     (status.State == UploadState.Verified ||
			                      (String.IsNullOrEmpty(args.FileHash) && status.State == UploadState.Uploaded))) ||
				(String.IsNullOrEmpty(status.SessionToken) && status.State == UploadState.Completed && status.ContentId > 0) ||
				status.State == UploadState.Cancelled;
			
			// Elapsed is the summed service time when tracking is enabled, otherwise zero.
			OnFileUploadCompleted(new FileUploadCompletedEventArgs(status, completed, watch.Elapsed));

			return status;
		}

		/// <summary>
		/// Uploads a file upload session.
		/// </summary>
		/// <param name="session">File Upload Session.</param>
		/// <returns>File Upload Session Status.</returns>
		public FileUploadSessionStatus Upload(FileUploadSession session)
		{
			if (disposed)
				throw new ObjectDisposedException("Object is disposed.");

			if (!initialized)
				throw new InvalidOperationException("Service is not initialized.");

			if (session == null)
				throw new ArgumentNullException("session");

			// An empty session is rejected before State changes.
			if (session.Files.Count == 0)
				throw new ArgumentException("Specified File Upload Session is empty.", "session");

			State = ClientState.Processing;

			// Tokens left from an earlier run are cleared on the session and on every file before
			// the session is started.
			session.SessionToken = null;
			session.Files.ForEach(fu => fu.SessionToken = null);

			for (Int32 i = 0; i < session.Files.Count; i++)
			{
				BaseArguments file = session.Files[i];

				file.SessionToken = null;

				// Only upload arguments carry a local path; other argument kinds keep whatever
				// name they have.
				if (file is UploadFileArguments)
				{
					UploadFileArguments uploadFile = (UploadFileArguments)file;
				
					if (String.IsNullOrEmpty(uploadFile.FileName))
					{
						// The name falls back to the file part of the local path; if that is empty
						// too, the file is reported with length -1 but stays in the session, which
						// is still started with it.
						uploadFile.FileName = Path.GetFileName(uploadFile.LocalPath);
						
						if (String.IsNullOrEmpty(uploadFile.FileName))
						{
							uploadFile.FileLength = -1;
							
							String message = String.Format("The Local Path ({0}) to file #{1} is invalid.", uploadFile.LocalPath, i);

							OnFileUploadError(new FileUploadErrorEventArgs(uploadFile,
							                                               -1,
							                                               new FileNotFoundException(message),
							                                               message,
							                                               false));
						}
					}
				}
			}

			Stopwatch watch = new Stopwatch();

			if (enableTimeTracking)
				watch.Start();
			
			// The server receives the whole file list in one start call and answers with one
			// status per file.
			FileUploadSessionStatus sessionStatus = StartFileUploadSession(session);

			if (enableTimeTracking)
				watch.Stop();

			// A null or tokenless session status was already reported by StartFileUploadSession.
			if (sessionStatus == null || String.IsNullOrEmpty(sessionStatus.SessionToken))
			{
				State = ClientState.Idle;
				
				return sessionStatus;
			}
			
			// Every file must have come back with an upload token and the counts must match, since
			// the loop below pairs arguments and statuses by position.
			if (session.Files.Count != sessionStatus.Files.Count ||
			    sessionStatus.Files.Any(fus => String.IsNullOrEmpty(fus.UploadToken)))
			{
				OnSessionUploadError(new SessionUploadErrorEventArgs(sessionStatus.SessionToken,
				                                                     session.Files,
				                                                     new InvalidOperationException("Some files were not added to the session`s queue on the server."),
				                                                     "Some files were not added to the session`s queue on the server.",
				                                                     State == ClientState.Faulted));
				return sessionStatus;
			}
			
			SessionUploadStartedEventArgs startedArgs = new SessionUploadStartedEventArgs(sessionStatus);
			
			OnSessionUploadStarted(startedArgs);

			// A handler's CancelSession returns the started session status without uploading
			// anything or calling the server again.
			if (startedArgs.CancelSession)
			{
				State = ClientState.Idle;
				
				return sessionStatus;
			}

			session.SessionToken = sessionStatus.SessionToken;

			// i walks session.Files and j walks sessionStatus.Files in step; when a cancelled file
			// is removed, i is stepped back but j is not, so the pairs stay aligned. Example with
			// A, B, C where B is cancelled: B is removed at i=1, then i comes back to 1 for C
			// while j moves to 2, C's status.
			for (Int32 i = 0, j = 0; i < session.Files.Count; i++, j++)
			{
				BaseArguments args = session.Files[i];
				FileUploadStatus status = sessionStatus.Files[j];

				args.SessionToken = sessionStatus.SessionToken;
				args.UploadToken = status.UploadToken;

				// Only upload arguments go through the single-file path; other kinds only receive
				// the session and upload tokens.
				if (args is UploadFileArguments)
				{
					UploadFileArguments uploadArgs = (UploadFileArguments)args;

					// The server-assigned name replaces the local one before uploading.
					uploadArgs.FileName = status.FileName;
					
					if (enableTimeTracking)
						watch.Start();
					
					// The nested call runs the whole single-file flow with the session token
					// already in the arguments, raising its own starting, started and completed
					// events; this watch therefore times the whole file, polling sleeps included.
					status = Upload(uploadArgs);

					if (enableTimeTracking)
						watch.Stop();

					if (status != null)
					{
						// Uploaded or Verified replaces the start-time entry with the file's final
						// status.
						if (status.State == UploadState.Uploaded || status.State == UploadState.Verified)
						{
							sessionStatus.Files[j] = status;
						
							continue;
						}
						
						// A cancelled file leaves the session's argument list, while its entry
						// stays in sessionStatus.
						if (status.State == UploadState.Cancelled)
						{
							session.Files.RemoveAt(i);
							i--;
							continue;
						}
					}

					// Any other outcome, a null status included, stops the session at this file
					// and returns the session status without a completion call.
					String message = String.Format("File '{0}' upload failure. File Upload Session '{1}' will be cancelled.", uploadArgs.FileName, session.SessionToken);

					OnSessionUploadError(new SessionUploadErrorEventArgs(sessionStatus.SessionToken,
					                                                     session.Files,
					                                                     new InvalidOperationException(message),
					                                                     message,
					                                                     State == ClientState.Faulted));
					return sessionStatus;
				}
			}

			if (enableTimeTracking)
				watch.Start();
			
			// Completion sends the session arguments, without the files removed as cancelled, and
			// the server's answer replaces the session status collected so far.
			sessionStatus = CompleteFileUploadSession(session);

			if (enableTimeTracking)
				watch.Stop();

			if (sessionStatus == null)
			{
				String message = String.Format("An error occured during the completion of File Upload Session '{0}' - returned Status is empty.", session.SessionToken);

				OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
				                                                     session.Files,
				                                                     new InvalidOperationException(message),
				                                                     message,
				                                                     State == ClientState.Faulted));
			
				return null;
			}
			
			// Completed only when the session is Completed and every returned file is either
			// Completed with a positive content id or Cancelled; an empty file list satisfies All.
			Boolean completed = (sessionStatus.State == UploadState.Completed &&
			                     sessionStatus.Files.All(fus => (fus.State == UploadState.Completed && fus.ContentId > 0) ||
			                                                    fus.State == UploadState.Cancelled));
			
			OnSessionUploadCompleted(new SessionUploadCompletedEventArgs(sessionStatus,
			                                                             completed,
			                                                             watch.Elapsed));

			return sessionStatus;
		}

		public FileUploadStatus GetFileUploadStatus(String token)
		{
			// Public overload that uses the instance credentials.
			return GetFileUploadStatus(token, AccountName, UserName, Password);
		}
		
		private FileUploadStatus GetFileUploadStatus(String token, String account, String user, String password)
		{
			// One attempt on a random channel with no retry; any caught communication failure
			// leaves the result null, which callers treat as a failed query.
			FileUploadStatus result = null;
			IUploadFileService channel = GetRandomChannel();
        
			try
			{
				result = channel.GetFileUploadStatus(token, account, user, password);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				// RecreateChannel returns true when it replaced the faulted channel, found it no
				// longer faulted, or the instance was already Faulted; in each of these cases the
				// failure is raised with the last flag set and the instance is closed.
				if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
				{
					OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
					                                                       ex,
					                                                       ex.Message,
					                                                       true));
					
					Close();
				}
			}
			catch (CommunicationException ex)
			{
				// Other communication failures and timeouts are raised without the last flag, and
				// the channel stays in place for later calls.
				OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                       ex,
				                                                       ex.Message,
				                                                       false));
			}
			catch (TimeoutException ex)
			{
				OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                       ex,
				                                                       ex.Message,
				                                                       false));
			}

			return result;
		}
		
		public FileUploadSessionStatus GetFileUploadSessionStatus(String token)
		{
			// Same single-attempt pattern as GetFileUploadStatus, but the status request carries
			// no credentials.
			FileUploadSessionStatus result = null;
			IUploadFileService channel = GetRandomChannel();

			try
			{
				result = channel.GetFileUploadSessionStatus(token);
			}
			catch (CommunicationObjectFaultedException ex)
			{
				if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
				{
					OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
					                                                       ex,
					                                                       ex.Message,
					                                                       true));
					
					Close();
				}
			}
			catch (CommunicationException ex)
			{
				OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                       ex,
				                                                       ex.Message,
				                                                       false));
			}
			catch (TimeoutException ex)
			{
				OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                       ex,
				                                                       ex.Message,
				                                                       false));
			}

			return result;
		}
		
		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			// Runs its body at most once: it marks the instance disposed, so later calls do
			// nothing and both Upload overloads throw ObjectDisposedException. Without a
			// successful Initialize there is no pool or channel to release.
			if (initialized && !disposed)
			{
				// The pool is told to shut down without a wait timeout, then WaitForIdle blocks
				// until its work items are finished.
				threadPool.Shutdown(false, 0);
				threadPool.WaitForIdle();

				foreach (KeyValuePair<EndpointAddress, IUploadFileService> channel in channels)
				{
					// CloseChannel falls back to Abort, so a channel that fails to close does not
					// keep the others from being closed.
					CloseChannel((IClientChannel)channel.Value);
				}
				
				disposed = true;
			}
		}
		#endregion

        #region Private Methods
        private IUploadFileService GetRandomChannel()
        {
        	// Picks an open channel with equal chance, so successive calls, and retries of one
        	// call, may go to different endpoints. Random.Next(0, n) excludes n, so the index runs
        	// from 0 to Count - 1.
        	return channels.ElementAt(generator.Next(0, channels.Count)).Value;
        }

        private Boolean OpenChannel(IClientChannel channel)
        {
	        // Only a freshly created channel is opened; a channel in any other state is reported
	        // usable without being touched. An open failure is raised as a channel error with the
	        // last flag set and returns false so the caller skips the endpoint.
	        if (channel.State == CommunicationState.Created)
	        {
		        try
		        {
			        channel.Open();
		        }
		        catch (Exception ex)
		        {
					OnServiceChannelError(new ServiceChannelErrorEventArgs(channel.RemoteAddress,
					                                                       ex,
					                                                       ex.Message,
					                                                       true));
					
					return false;
		        }
	        }

	        return true;
        }

        private static void CloseChannel(IClientChannel channel)
        {
	        try
	        {
		        // Close throws on a faulted channel, and Abort then releases it without a graceful
		        // shutdown.
		        channel.Close();
	        }
	        catch
	        {
		        channel.Abort();
	        }
        }
        
        private Boolean RecreateChannel(EndpointAddress endpoint)
        {
        	// Endpoints not in the dictionary cannot be recreated and return false.
        	if (!channels.ContainsKey(endpoint))
		        return false;

	        IClientChannel channel = (IClientChannel)channels[endpoint];

	        // Double-checked: the unlocked test avoids the lock when nothing is faulted, and the
	        // test is repeated under syncRoot1 so that only one of several pool threads hitting
	        // the same fault replaces the channel.
	        if (channel.State == CommunicationState.Faulted && State != ClientState.Faulted)
	        {
		        lock (syncRoot1)
		        {
			        if (channel.State == CommunicationState.Faulted && State != ClientState.Faulted)
			        {
				        // The faulted channel is closed or aborted before a new factory and
				        // channel for the same endpoint are built; if the new channel cannot be
				        // created or opened, false is returned.
				        CloseChannel(channel);
				        
				        channel = (IClientChannel)InitializeServiceChannel(endpoint);

				        if (channel == null || !OpenChannel(channel))
					   		return false;
				        
				        channels[endpoint] = (IUploadFileService)channel;
			        }
		        }
	        }

	        return true;
        }

        #region Start & Complete Upload
        /// <summary>
        /// Starts a file upload session.
        /// </summary>
        /// <param name="session">File Upload Session.</param>
        /// <returns>Status of a file upload session.</returns>
		private FileUploadSessionStatus StartFileUploadSession(FileUploadSession session)
        {
			FileUploadSessionStatus result = null;
			
			Boolean recovery;
			// Each pass picks a new random channel; the loop repeats only when an error handler
			// sets Repeat, so with no handler a failure ends the method after one try with a null
			// result.
			do
			{
				recovery = false;
				
				IUploadFileService channel = GetRandomChannel();
	            
	            try
	            {
					result = channel.StartSession(session, AccountName, UserName, Password);
	            }
	            catch (FaultException<SessionUploadFault> ex)
	            {
	            	// Typed faults come before the plain FaultException because every
	            	// FaultException<T> is also a FaultException; each typed case passes on the
	            	// server's detail message.
	            	SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           ex.Detail.Message,
			                                                                           false);					
					OnSessionUploadError(args);

					recovery = args.Repeat;
	            }
	            catch (FaultException<FileNameFault> ex)
	            {
	            	SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           ex.Detail.Message,
			                                                                           false);
					OnSessionUploadError(args);

					recovery = args.Repeat;
	            }
	            catch (FaultException<ContentOverwriteFault> ex)
	            {
	            	SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           ex.Detail.Message,
			                                                                           false);
					OnSessionUploadError(args);

					recovery = args.Repeat;
	            }
	            catch (FaultException<PermissionFault> ex)
	            {
	            	SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           ex.Detail.Message,
			                                                                           false);
					OnSessionUploadError(args);

					recovery = args.Repeat;
	            }
	            catch (FaultException ex)
	            {
	            	// Untyped service faults get a fixed message instead of the server's text.
	            	SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           "An unexpected error occured on the server.",
			                                                                           false);
					OnSessionUploadError(args);

					recovery = args.Repeat;
	            }
	            catch (CommunicationObjectFaultedException ex)
	            {
		            // A faulted channel ends the retry loop, since recovery stays false whatever
		            // happens; when RecreateChannel returns true, both errors are raised with the
		            // last flag set and the instance is closed.
		            if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
		            {
				        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                               ex,
				                                                               ex.Message,
				                                                               true));
				        
                        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
                                                                             session.Files,
                                                                             ex,
                                                                             ex.Message,
                                                                             true));
				        
				        Close();
		            }
	            }
	            catch (CommunicationException ex)
	            {
	            	// Other transport failures and timeouts are raised once as channel errors and
	            	// once as session errors, and the session handler decides whether to retry.
	            	OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               false));

		            SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
		                                                                               session.Files,
		                                                                               ex,
		                                                                               ex.Message,
		                                                                               false);
		            OnSessionUploadError(args);
			        
		            recovery = args.Repeat;
	            }
	            catch (TimeoutException ex)
	            {
	            	OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress, ex, ex.Message, false));

			        SessionUploadErrorEventArgs args = new SessionUploadErrorEventArgs(session.SessionToken,
			                                                                           session.Files,
			                                                                           ex,
			                                                                           ex.Message,
			                                                                           false);
			        OnSessionUploadError(args);
			        
			        recovery = args.Repeat;
	            }
			} while (recovery);

			return result;
        }
		
        /// <summary>
        /// Starts a file upload.
        /// </summary>
        /// <param name="args">File upload arguments.</param>
        /// <returns>Status of a file upload.</returns>
        private FileUploadStatus StartFileUpload(UploadFileArguments args)
        {
			FileUploadStatus status = null;

			Boolean recovery;
			do
			{
				recovery = false;
				
				// Same retry scheme as StartFileUploadSession: a new random channel per pass and
				// another pass only when a FileUploadError handler sets Repeat.
				IUploadFileService channel = GetRandomChannel();
	            
	            try
	            {
	            	// The extended start call sends the arguments with length, chunk count, hash
	            	// and modification time already filled in by Upload.
	            	status = channel.StartFileUploadEx(args, AccountName, UserName, Password);
	            }
                catch (FaultException<SessionTokenFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<SessionUploadFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
                catch (FaultException<FileTokenFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<FileNameFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<FileLengthFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<FileUploadFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<InsufficientDiskSpaceFault> ex)
	            {
		            // Disk-space faults carry a fixed message asking to retry later instead of the
		            // server's detail.
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          "Insufficient disk space on the server. Please, try again later.",
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<ContentOverwriteFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException<PermissionFault> ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Detail.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (FaultException ex)
	            {
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          "An unexpected error occured on the server.",
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (CommunicationObjectFaultedException ex)
	            {
		            // A faulted channel never retries here; when RecreateChannel returns true the
		            // error is raised with the last flag set and Close disposes the instance.
		            if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
		            {
				        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
				                                                               ex,
				                                                               ex.Message,
				                                                               true));
				        
				        OnFileUploadError(new FileUploadErrorEventArgs(args,
				                                                       args.ChunksCount,
				                                                       ex,
				                                                       ex.Message,
				                                                       true));

				        Close();
		            }
	            }
	            catch (CommunicationException ex)
	            {
	            	OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               false));
	            	
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
	            catch (TimeoutException ex)
	            {
	            	OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               false));
		            
		            FileUploadErrorEventArgs faultArgs = new FileUploadErrorEventArgs(args,
			                                                                          args.ChunksCount,
			                                                                          ex,
			                                                                          ex.Message,
			                                                                          false);
			        OnFileUploadError(faultArgs);
			        
			        recovery = faultArgs.Repeat;
	            }
			} while (recovery);
			
			return status;
        }
		
        /// <summary>
        /// Uploads a file, dividing it into chunks.
        /// </summary>
        /// <param name="args">File Upload Arguments.</param>
        /// <param name="file">File to be uploaded.</param>
        private Boolean UploadFile(UploadFileArguments args, FileInfo file)
        {
	        if (args == null)
		        throw new ArgumentNullException("args");

	        // Chunks are addressed by the upload token, so it must already have been copied from
	        // the start status.
	        if (String.IsNullOrWhiteSpace(args.UploadToken))
		        throw new ArgumentException("File Upload Token is empty or not specified.", "args");

	        if (file == null)
		        throw new ArgumentNullException("file");

	        // pos is the byte offset of the next chunk and n its zero-based number; both are sent
	        // with the chunk.
	        Int64 pos = 0;
	        Int32 n = 0;

	        using (FileStream fs = file.OpenRead())
	        {
		        // Reads the file in order on the calling thread and queues one pool work item per
		        // chunk, so reading overlaps with sending.
		        while (pos < file.Length)
		        {
			        // Checked before each chunk so that a cancel, a fault or Close stops further
			        // reading and returns false.
			        if (disposed || State == ClientState.Cancelling || State == ClientState.Faulted)
				        return false;

			        // With more than 25 items waiting in the pool, the loop sleeps
			        // DEFAULT_COMPLETE_TIMEOUT milliseconds and checks again without reading,
			        // which limits how many chunk buffers wait in memory.
			        if (threadPool.PerformanceCountersReader.WorkItemsQueued > 25)
			        {
				        System.Threading.Thread.Sleep(DEFAULT_COMPLETE_TIMEOUT);
				        continue;
			        }

			        // A new buffer for every chunk, because each queued work item keeps its own
			        // array until it is sent; a shared buffer would be overwritten while chunks
			        // still wait.
			        Byte[] data = new Byte[chunkSize];

			        // Seeking to pos each time keeps the read aligned with the offset sent to the
			        // server.
			        fs.Position = pos;
			        Int32 readBytes = fs.Read(data, 0, chunkSize);

			        // Only the last chunk, or a short read, comes back smaller; it is trimmed so
			        // exactly readBytes are sent. In the 300000-byte example the third read
			        // returns 37856 bytes.
			        if (chunkSize > readBytes)
			        {
				        Byte[] sprt = data;
				        data = new Byte[readBytes];

				        Array.Copy(sprt, data, readBytes);
			        }

			        // n++ numbers chunks 0, 1, 2 and so on in read order, and pos advances by the
			        // bytes actually read, so offsets stay exact even after a short read.
			        threadPool.QueueWorkItem<UploadChunkArguments>(UploadChunk, new UploadChunkArguments(args, n++, data, pos), WorkItemPriority.Normal);
			        pos += readBytes;
		        }
	        }

	        // Blocks until every queued chunk has finished, successfully or not, before the result
	        // is judged.
	        threadPool.WaitForIdle();

	        if (State == ClientState.Faulted)
		        return false;

	        // Success needs every counted chunk to have been decremented by UploadChunk; a skipped
	        // or failed chunk leaves the count above zero.
	        return (chunksLeft == 0);
        }
        
        /// <summary>
        /// Completes a file upload.
        /// </summary>
        /// <param name="args">File Upload Arguments.</param>
        /// <returns>Status of a file upload.</returns>
        private FileUploadStatus CompleteFileUpload(BaseArguments args)
        {
			// One attempt with no retry; taking BaseArguments lets it finish both a sent file and
			// an ApplyFileArguments pointing at existing content. Every caught failure is raised
			// with the current chunksLeft and leaves the result null.
			FileUploadStatus result = null;
			IUploadFileService channel = GetRandomChannel();

	        try
	        {
		        result = channel.CompleteFileUploadEx(args, AccountName, UserName, Password);
	        }
	        catch (FaultException<SessionTokenFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<SessionUploadFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<FileTokenFault> ex)
	        {
				// A token fault at this stage is reported as the session having been cancelled on
				// the server.
				OnFileUploadError(new FileUploadErrorEventArgs(args,
				                                               chunksLeft,
				                                               ex,
				                                               "Upload session was cancelled on the server.",
				                                               false));
	        }
	        catch (FaultException<FileUploadFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<FileVerificationFault> ex)
	        {
		        // Verification faults get a fixed message asking for a new upload.
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       "File verification failed. Please, try to upload file again.",
		                                                       false));
	        }
	        catch (FaultException<FileTransferFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<ContentOverwriteFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<PermissionFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       "An unexpected error occured on the server.",
		                                                       false));
	        }
	        catch (CommunicationObjectFaultedException ex)
	        {
		        // On a true result from RecreateChannel both errors carry the last flag and the
		        // instance is closed; on false nothing is raised and null is returned.
		        if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
		        {
			        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               true));
			        
			        OnFileUploadError(new FileUploadErrorEventArgs(args,
			                                                       chunksLeft,
			                                                       ex,
			                                                       ex.Message,
			                                                       true));
			        
			        Close();
		        }
	        }
	        catch (CommunicationException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
		                                                               ex,
		                                                               ex.Message,
		                                                               false));
		        
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Message,
		                                                       false));
	        }
	        catch (TimeoutException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
		                                                               ex,
		                                                               ex.Message,
		                                                               false));
		        
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Message,
		                                                       false));
	        }

			return result;
        }
		
        /// <summary>
        /// Completes a file upload session.
        /// </summary>
        /// <param name="session">File Upload Session.</param>
        /// <returns>Status of a file upload session.</returns>
        private FileUploadSessionStatus CompleteFileUploadSession(FileUploadSession session)
        {
			// Single attempt on a random channel with the same fault mapping as the start call;
			// any failure is raised as a SessionUploadError and returns null, which the session
			// Upload then reports once more.
			FileUploadSessionStatus result = null;
			IUploadFileService channel = GetRandomChannel();

	        try
	        {
		        result = channel.CompleteSession(session, AccountName, UserName, Password);
	        }
	        catch (FaultException<SessionTokenFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException<SessionUploadFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException<FileTokenFault> ex)
	        {
				OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
				                                                     session.Files,
				                                                     ex,
				                                                     "Upload session was cancelled on the server.",
				                                                     false));
	        }
	        catch (FaultException<FileNameFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException<FileUploadFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException<ContentOverwriteFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException<PermissionFault> ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Detail.Message,
		                                                             false));
	        }
	        catch (FaultException ex)
	        {
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             "An unexpected error occured on the server.",
		                                                             false));
	        }
	        catch (CommunicationObjectFaultedException ex)
	        {
		        if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
		        {
			        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               true));
			        
			        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
			                                                             session.Files,
			                                                             ex,
			                                                             ex.Message,
			                                                             true));
			        
			        Close();
		        }
	        }
	        catch (CommunicationException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
                                                                       ex,
                                                                       ex.Message,
                                                                       false));
		        
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Message,
		                                                             false));
	        }
	        catch (TimeoutException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
		                                                               ex,
		                                                               ex.Message,
		                                                               false));
		        
		        OnSessionUploadError(new SessionUploadErrorEventArgs(session.SessionToken,
		                                                             session.Files,
		                                                             ex,
		                                                             ex.Message,
		                                                             false));
	        }

	        return result;
        }
        #endregion

        #region Upload
        private void CancelFileUpload()
        {
	        // Called from pool threads; Cancelling stops UploadChunk's retry loop and UploadFile's
	        // reading loop, and Cancel drops the pool's pending work items.
	        State = ClientState.Cancelling;

	        threadPool.Cancel();
        }
		
        private FileUploadStatus CancelFileUpload(UploadFileArguments args)
        {
	        // Cancels locally the same way, then asks the server to cancel the upload named by the
	        // token; failures are raised as events and leave the result null.
	        State = ClientState.Cancelling;

			threadPool.Cancel();

			FileUploadStatus result = null;
			IUploadFileService channel = GetRandomChannel();

	        try
	        {
		        result = channel.CancelFileUpload(args.UploadToken, AccountName, UserName, Password);
	        }
	        catch (FaultException<FileTokenFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException<FileUploadFault> ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       ex.Detail.Message,
		                                                       false));
	        }
	        catch (FaultException ex)
	        {
		        OnFileUploadError(new FileUploadErrorEventArgs(args,
		                                                       chunksLeft,
		                                                       ex,
		                                                       "An unexpected error was occured on the server.",
		                                                       false));
	        }
	        catch (CommunicationObjectFaultedException ex)
	        {
		        if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
		        {
			        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
			                                                               ex,
			                                                               ex.Message,
			                                                               true));
			        
			        Close();
		        }
	        }
	        catch (CommunicationException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
		                                                               ex,
		                                                               ex.Message,
		                                                               false));
	        }
	        catch (TimeoutException ex)
	        {
		        OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
		                                                               ex,
		                                                               ex.Message,
		                                                               false));
	        }

			return result;
        }
		
        private void UploadChunk(Object state)
        {
			// Pool work item for one chunk; it returns at once after Close.
			if (disposed)
				return;

			// The pool passes the argument as object; anything other than UploadChunkArguments is
			// ignored.
			UploadChunkArguments args = state as UploadChunkArguments;

			if (args == null)
				return;
			
			ChunkUploadingEventArgs uploadingArgs = new ChunkUploadingEventArgs(args.File, args.ChunkNumber, args.Offset, args.Data);
			
			OnChunkUploading(uploadingArgs);

			// CancelUpload stops the whole file, while Cancel is checked separately and skips only
			// this chunk, which is then never counted as done. With CancelUpload alone the chunk
			// is still sent once, since the do-while runs its first pass whatever the State.
			if (uploadingArgs.CancelUpload)
				CancelFileUpload();

			if (uploadingArgs.Cancel)
				return;

			Boolean repeat;
			Boolean done;
			// One stopwatch over all attempts, so the reported time includes failed tries.
			Stopwatch watch = new Stopwatch();

			do
			{
				// Both flags are reset each pass; done comes from the service and repeat from the
				// error handler.
				repeat = done = false;

				IUploadFileService channel = GetRandomChannel();

				try
				{
					if (enableTimeTracking)
						watch.Start();

					// AppendChunkEx returns whether the server accepted the chunk; false ends the
					// loop without a retry and cancels the upload further down.
					done = channel.AppendChunkEx(args.File.SessionToken, args.File.UploadToken, args.ChunkNumber, args.Data, args.Offset, AccountName, UserName, Password);
					
					if (enableTimeTracking)
						watch.Stop();
				}
				catch (FaultException<SessionTokenFault> ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Detail.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					// Leaving CancelUpload false retries the same chunk on a newly picked channel,
					// but only while State is still Processing, so another thread's cancel or
					// fault ends the retries.
					repeat = !errorArgs.CancelUpload;
				}
				catch (FaultException<SessionUploadFault> ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Detail.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (FaultException<FileTokenFault> ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Detail.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (FaultException<FileUploadFault> ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Detail.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (FaultException<InsufficientDiskSpaceFault> ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    "Insufficient disk space on the server. Please, try again later.",
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (FaultException ex)
				{
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    "An unexpected error occured on the server.",
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (CommunicationObjectFaultedException ex)
				{
					// A faulted channel ends the loop without retry; if RecreateChannel returns
					// true the chunk error is raised with the last flag set and the instance is
					// closed.
					if (RecreateChannel(((IClientChannel)channel).RemoteAddress))
					{
						OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
						                                                       ex,
						                                                       ex.Message,
						                                                       true));
						
				        OnChunkUploadError(new ChunkUploadErrorEventArgs(args.File.SessionToken,
				                                                         args.File.UploadToken,
				                                                         args.File.FileName,
				                                                         args.File.FileLength,
				                                                         args.ChunkNumber,
				                                                         args.Offset,
				                                                         ex,
				                                                         ex.Message,
				                                                         true));
						
						Close();
					}
				}
				catch (CommunicationException ex)
				{
					OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
					                                                       ex,
					                                                       ex.Message,
					                                                       false));

					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (TimeoutException ex)
				{
					OnServiceChannelError(new ServiceChannelErrorEventArgs(((IClientChannel)channel).RemoteAddress,
					                                                       ex,
					                                                       ex.Message,
					                                                       false));
					
					ChunkUploadErrorEventArgs errorArgs = new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                                    args.File.UploadToken,
					                                                                    args.File.FileName,
					                                                                    args.File.FileLength,
					                                                                    args.ChunkNumber,
					                                                                    args.Offset,
					                                                                    ex,
					                                                                    ex.Message,
					                                                                    false);
					OnChunkUploadError(errorArgs);

					repeat = !errorArgs.CancelUpload;
				}
				catch (Exception ex)
				{
					// Any other exception is raised with the last flag set and closes the
					// instance, with no retry.
					OnChunkUploadError(new ChunkUploadErrorEventArgs(args.File.SessionToken,
					                                                 args.File.UploadToken,
					                                                 args.File.FileName,
					                                                 args.File.FileLength,
					                                                 args.ChunkNumber,
					                                                 args.Offset,
					                                                 ex,
					                                                 ex.Message,
					                                                 true));

					Close();
				}
			} while (repeat && State == ClientState.Processing);

			if (done)
			{
				// Interlocked because several pool threads finish chunks at the same time;
				// UploadFile reads the final count after WaitForIdle.
				System.Threading.Interlocked.Decrement(ref chunksLeft);
			
				ChunkUploadedEventArgs uploadedArgs = new ChunkUploadedEventArgs(args.File, args.ChunkNumber, args.Offset, args.Data.Length, watch.Elapsed);

				OnChunkUploaded(uploadedArgs);

				if (uploadedArgs.CancelUpload)
					CancelFileUpload();
			}
			else
	        {
		        // A chunk refused by the server or failed without retry cancels the whole upload,
		        // which Upload then sees as State Cancelling.
		        CancelFileUpload();
	        }
        }
        #endregion

        private IUploadFileService InitializeServiceChannel(EndpointAddress endpoint)
        {
	        // Each channel gets its own factory and a WSHttpBinding with security mode None, MTOM
	        // encoding for the binary chunk data and the system proxy. Timeouts are one minute to
	        // open or close, ten minutes to receive and fifteen to send. Messages up to 10485760
	        // bytes are accepted and arrays up to 524288 bytes can be read, against a default
	        // chunk of 131072 bytes.
	        ChannelFactory<IUploadFileService> channelFactory =
				new ChannelFactory<IUploadFileService>(
					new WSHttpBinding(SecurityMode.None)
					{
						OpenTimeout = new TimeSpan(0, 1, 0),
						CloseTimeout = new TimeSpan(0, 1, 0),
						ReceiveTimeout = new TimeSpan(0, 10, 0),
						SendTimeout = new TimeSpan(0, 15, 0),

						MaxReceivedMessageSize = 10 * 1024 * 1024,
						MaxBufferPoolSize = 10 * 1024 * 1024,

						MessageEncoding = WSMessageEncoding.Mtom,
						UseDefaultWebProxy = true,

						ReaderQuotas =
						{
							MaxArrayLength = 512 * 1024,
							MaxNameTableCharCount = 512 * 1024
						},

						Security =
						{
							Message =
							{
								ClientCredentialType = MessageCredentialType.UserName,
								NegotiateServiceCredential = false,
								EstablishSecurityContext = false
							},
							Transport =
							{
								ClientCredentialType = HttpClientCredentialType.None,
								ProxyCredentialType = HttpProxyCredentialType.None,
								Realm = String.Empty
							}
						}
					},
					endpoint);

	        // Factory credentials are set only when a user name exists at channel creation time;
	        // the same values are also passed explicitly to each service call.
	        if (!String.IsNullOrEmpty(UserName))
	        {
		        channelFactory.Credentials.UserName.UserName = UserName;
		        channelFactory.Credentials.UserName.Password = Password;
	        }

	        // The returned proxy is also an IClientChannel, which the rest of the class casts to
	        // for opening, closing and state checks.
	        return channelFactory.CreateChannel();
        }

        #region Event Handlers
        private void SmartThreadPool_OnThreadInitialization()
        {
	        // Runs as each pool worker starts, setting State to Processing whatever its current
	        // value.
	        State = ClientState.Processing;
        }

        private void SmartThreadPool_OnThreadTermination()
        {
	        // Runs as a worker exits, for instance after the idle timeout; State returns to Idle
	        // only when no pool thread is still in use.
	        if (threadPool.InUseThreads == 0)
	        	State = ClientState.Idle;
        }
        #endregion

        #region RaiseEvents
        private void OnServiceChannelError(ServiceChannelErrorEventArgs e)
        {
			// Each raiser calls handlers synchronously on the current thread, so chunk events run
			// on pool workers and the others on the thread that called Upload or Initialize; an
			// exception thrown by a handler propagates into the raising method.
			if (serviceChannelError != null)
				serviceChannelError(this, e);
        }
        
        private void OnSessionUploadStarted(SessionUploadStartedEventArgs e)
        {
			if (sessionUploadStarted != null)
				sessionUploadStarted(this, e);
        }

        private void OnSessionUploadError(SessionUploadErrorEventArgs e)
        {
			// Because handlers run synchronously, flags they set on the arguments, such as Repeat,
			// are visible to the raiser as soon as this returns.
			if (sessionUploadError != null)
				sessionUploadError(this, e);
        }

        private void OnFileUploadStarting(FileUploadStartingEventArgs e)
        {
			if (fileUploadStarting != null)
				fileUploadStarting(this, e);
        }

        private void OnFileUploadStarted(FileUploadStartedEventArgs e)
        {
			if (fileUploadStarted != null)
				fileUploadStarted(this, e);
        }

        private void OnFileUploadError(FileUploadErrorEventArgs e)
        {
			if (fileUploadError != null)
				fileUploadError(this, e);
        }

        private void OnChunkUploading(ChunkUploadingEventArgs e)
        {
			if (chunkUploading != null)
				chunkUploading(this, e);
        }

        private void OnChunkUploaded(ChunkUploadedEventArgs e)
        {
			if (chunkUploaded != null)
				chunkUploaded(this, e);
        }

        private void OnChunkUploadError(ChunkUploadErrorEventArgs e)
        {
			if (chunkUploadError != null)
				chunkUploadError(this, e);
        }

        private void OnFileUploadCompleted(FileUploadCompletedEventArgs e)
        {
			if (fileUploadCompleted != null)
				fileUploadCompleted(this, e);
        }
        
        private void OnSessionUploadCompleted(SessionUploadCompletedEventArgs e)
        {
			if (sessionUploadCompleted != null)
				sessionUploadCompleted(this, e);
        }
        #endregion

        #endregion

        #region Nested Classes
        /// <summary>
        /// Represents the container for the chunk upload arguments.
        /// </summary>
        private class UploadChunkArguments
        {
	        /// <summary>
	        /// Initializes a new instance of the UploadChunkArguments class.
	        /// </summary>
	        /// <param name="file">File Upload Arguments.</param>
	        /// <param name="part">Number of a chunk.</param>
	        /// <param name="data">Chunk data.</param>
	        /// <param name="offset">Chunk offset.</param>
	        public UploadChunkArguments(UploadFileArguments file, Int32 part, Byte[] data, Int64 offset)
	        {
		        // Values are fixed at construction: the file arguments shared by every chunk of
		        // one upload, the zero-based chunk number, the chunk's own byte array, shorter for
		        // the last chunk, and its offset in the file.
		        File = file;
		        ChunkNumber = part;
		        Data = data;
		        Offset = offset;
	        }

	        #region Public Properties
	        
	        /// <summary>
	        /// Gets File Upload Arguments.
	        /// </summary>
	        public UploadFileArguments File { get; private set; }
	        
	        /// <summary>
	        /// Gets the chunk number.
	        /// </summary>
	        public Int32 ChunkNumber { get; private set; }
	        
	        /// <summary>
	        /// Gets the chunk data.
	        /// </summary>
	        public Byte[] Data { get; private set; }
	        
	        /// <summary>
	        /// Gets the chuck offset.
	        /// </summary>
	        public Int64 Offset { get; private set; }
	        #endregion
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
	        // Dispose and Close do the same work, so either may be called and a second call does
	        // nothing.
	        Close();
        }
        #endregion
    }
}
