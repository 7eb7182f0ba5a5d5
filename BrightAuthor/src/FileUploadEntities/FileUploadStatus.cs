/*
 * Reports on one file upload. It is built from the arguments of that upload and serialized through
 * the data contract, with FileNegotiationStatus as a known subtype.
 */
using System;
using System.Runtime.Serialization;
using BrightAuthor.Enums;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// The service's report on one file upload.
	/// </summary>
	[DataContract(Name = "FileUploadStatus", Namespace = FileUploadSession.EntitiesNamespace)]
	[KnownType(typeof(FileNegotiationStatus))]
	public class FileUploadStatus
	{
		public FileUploadStatus(UploadFileArguments args)
		{
			SessionToken = args.SessionToken;
			UploadToken = args.UploadToken;
			FileName = args.FileName;
			FileLength = args.FileLength;
			FileHash = args.FileHash;
			ChunksTotal = args.ChunksCount;
			// Only update arguments carry an existing content id; any other arguments give -1.
			ContentId = (args is UpdateFileArguments) ? ((UpdateFileArguments)args).ContentId : -1;
			// Both times start as the same UTC creation time.
			StartTime = EndTime = DateTimeOffset.UtcNow;
		}

		[DataMember]
		public string SessionToken { get; set; }

		[DataMember]
		public string UploadToken { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public int ContentId { get; set; }

		[DataMember]
		public long FileLength { get; set; }

		[DataMember]
		public string FileHash { get; set; }

		[DataMember]
		public int ChunksTotal { get; set; }

		[DataMember]
		public UploadState State { get; set; }

		[DataMember]
		public DateTimeOffset StartTime { get; set; }

		[DataMember]
		public DateTimeOffset EndTime { get; set; }
	}
}
