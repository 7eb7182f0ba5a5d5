using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// Content on the service that matches a file being uploaded.
	/// </summary>
	[DataContract(Name = "ContentInfo", Namespace = FileUploadSession.EntitiesNamespace)]
	public class ContentInfo
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public long FileSize { get; set; }

		[DataMember]
		public string Hash { get; set; }
	}
}
