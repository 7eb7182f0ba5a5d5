using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// A file uploaded as a new version of existing content.
	/// </summary>
	[DataContract(Name = "UpdateFileArguments", Namespace = FileUploadSession.EntitiesNamespace)]
	public class UpdateFileArguments : UploadFileArguments
	{
		[DataMember]
		public int ContentId { get; set; }

		[DataMember]
		public bool OverwriteExistingFile { get; set; }
	}
}
