using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using BrightAuthor.Enums;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// The service's report on an upload session, one status per file in the session's order.
	/// </summary>
	[DataContract(Name = "FileUploadSessionStatus", Namespace = FileUploadSession.EntitiesNamespace)]
	public class FileUploadSessionStatus
	{
		public FileUploadSessionStatus()
		{
			Files = new List<FileUploadStatus>();
		}

		[DataMember]
		public string SessionToken { get; set; }

		[DataMember]
		public List<FileUploadStatus> Files { get; set; }

		[DataMember]
		public UploadState State { get; set; }

		[DataMember]
		public DateTimeOffset StartTime { get; set; }

		[DataMember]
		public DateTimeOffset EndTime { get; set; }
	}
}
