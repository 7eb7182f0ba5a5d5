using System.Runtime.Serialization;

namespace BrightAuthor.Enums
{
	/// <summary>
	/// The state of a file upload or an upload session on the file upload service.
	/// </summary>
	[DataContract(Name = "UploadState", Namespace = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Enums")]
	public enum UploadState
	{
		[EnumMember] Uploading,
		[EnumMember] Uploaded,
		[EnumMember] Verified,
		[EnumMember] Completed,
		[EnumMember] Cancelled,
		[EnumMember] Corrupted,
		[EnumMember] Terminated,
		[EnumMember] Collected
	}
}
