/*
 * Data contract for one new file in an upload session, serialized under the session's entities
 * namespace; UpdateFileArguments extends it with the content to replace.
 */
using System;
using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// A new file to upload. LocalPath stays on this machine; the rest is sent.
	/// </summary>
	[DataContract(Name = "UploadFileArguments", Namespace = FileUploadSession.EntitiesNamespace)]
	public class UploadFileArguments : BaseArguments
	{
		/// <summary>
		/// Has no [DataMember], so DataContractSerializer leaves it out of every message.
		/// </summary>
		public string LocalPath { get; set; }

		[DataMember]
		public string FileName { get; set; }

		[DataMember]
		public string VirtualPath { get; set; }

		[DataMember]
		public string ContentType { get; set; }

		[DataMember]
		public long FileLength { get; set; }

		[DataMember]
		public int ChunksCount { get; set; }

		[DataMember]
		public string FileHash { get; set; }

		[DataMember]
		public byte[] FileThumb { get; set; }

		[DataMember]
		public DateTime FileLastModifiedDate { get; set; }

		[DataMember]
		public string ProbeData { get; set; }
	}
}
