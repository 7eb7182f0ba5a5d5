using System;
using System.Collections.Generic;
using System.ServiceModel;
using BrightAuthor.FileUploadEventArgs;

namespace BrightAuthor
{
	/// <summary>
	/// The client side of the file upload service as NetworkFileUploader sets it up: its endpoints,
	/// credentials, chunk size and the events it reports an upload through.
	/// </summary>
	internal interface IFileUploadService
	{
		event EventHandler<ServiceChannelErrorEventArgs> ServiceChannelError;
		event EventHandler<SessionUploadStartedEventArgs> SessionUploadStarted;
		event EventHandler<SessionUploadErrorEventArgs> SessionUploadError;
		event EventHandler<FileUploadStartingEventArgs> FileUploadStarting;
		event EventHandler<FileUploadStartedEventArgs> FileUploadStarted;
		event EventHandler<FileUploadErrorEventArgs> FileUploadError;
		event EventHandler<ChunkUploadingEventArgs> ChunkUploading;
		event EventHandler<ChunkUploadedEventArgs> ChunkUploaded;
		event EventHandler<ChunkUploadErrorEventArgs> ChunkUploadError;
		event EventHandler<FileUploadCompletedEventArgs> FileUploadCompleted;
		event EventHandler<SessionUploadCompletedEventArgs> SessionUploadCompleted;

		string AccountName { get; set; }
		string UserName { get; set; }
		string Password { get; set; }
		bool EnableTimeTracking { get; set; }
		int ChunkSize { get; set; }
		IEnumerable<EndpointAddress> Endpoints { get; }

		void Initialize(IEnumerable<EndpointAddress> endpoints);
	}
}
