using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// Content already on the service, applied in place of a file that would be sent again.
	/// </summary>
	[DataContract(Name = "ApplyFileArguments", Namespace = FileUploadSession.EntitiesNamespace)]
	public class ApplyFileArguments : BaseArguments
	{
		public ApplyFileArguments(ContentInfo content)
		{
			ContentId = content.Id;
			FileName = content.FileName;
			FileLength = content.FileSize;
		}

		[DataMember]
		public int ContentId { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public long FileLength { get; set; }
	}
}
