using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// A started upload for which the service found content with the same hash.
	/// </summary>
	[DataContract(Name = "FileNegotiationStatus", Namespace = FileUploadSession.EntitiesNamespace)]
	public class FileNegotiationStatus : FileUploadStatus
	{
		public FileNegotiationStatus(UploadFileArguments args, List<ContentInfo> matchingFiles)
			: base(args)
		{
			MatchingFiles = matchingFiles;
		}

		[DataMember]
		public List<ContentInfo> MatchingFiles { get; set; }
	}
}
