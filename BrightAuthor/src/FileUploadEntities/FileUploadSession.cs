/*
 * One upload session for the file upload service: a token and each file's argument object,
 * serialized as any known BaseArguments type, with WebPageUploadSession accepted in its place.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// Files uploaded together under one session token.
	/// </summary>
	[DataContract(Name = "FileUploadSession", Namespace = EntitiesNamespace)]
	[KnownType(typeof(WebPageUploadSession))]
	public class FileUploadSession
	{
		internal const string EntitiesNamespace = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Entities";

		public FileUploadSession()
		{
			Files = new List<BaseArguments>();
		}

		[DataMember]
		public string SessionToken { get; set; }

		[DataMember]
		public List<BaseArguments> Files { get; set; }
	}
}
