using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// What every file operation sent to the file upload service carries: its session and upload
	/// tokens and the metadata stored with the content.
	/// </summary>
	[DataContract(Name = "BaseArguments", Namespace = FileUploadSession.EntitiesNamespace)]
	[KnownType(typeof(UploadFileArguments))]
	[KnownType(typeof(UpdateFileArguments))]
	[KnownType(typeof(ApplyFileArguments))]
	public class BaseArguments
	{
		public BaseArguments()
		{
			Metadata = new Dictionary<string, string>();
		}

		[DataMember]
		public string SessionToken { get; set; }

		[DataMember]
		public string UploadToken { get; set; }

		[DataMember]
		public Dictionary<string, string> Metadata { get; set; }
	}
}
