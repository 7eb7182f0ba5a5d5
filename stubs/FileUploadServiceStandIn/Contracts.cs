// Stand-in for the file upload service: its contract as the program's IUploadFileService and its
// data contracts (BrightAuthor.FileUploadEntities, .Enums, .FileUploadFaults) put them on the wire.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FileUploadServiceStandIn
{
	internal static class Ns
	{
		public const string Entities = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Entities";
		public const string Enums = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Enums";
		public const string Faults = "http://schemas.datacontract.org/2004/07/BNM.FileServices.Faults";
	}

	[ServiceContract(Name = "UploadFileService")]
	public interface IUploadFileService
	{
		[OperationContract]
		[FaultContract(typeof(PermissionFault))]
		FileUploadSessionStatus StartSession(FileUploadSession session, string accountName, string userName, string password);

		[OperationContract]
		[FaultContract(typeof(SessionTokenFault))]
		FileUploadSessionStatus CompleteSession(FileUploadSession session, string accountName, string userName, string password);

		[OperationContract]
		FileUploadSessionStatus GetFileUploadSessionStatus(string sessionToken);

		[OperationContract]
		[FaultContract(typeof(FileNameFault))]
		[FaultContract(typeof(PermissionFault))]
		FileUploadStatus StartFileUploadEx(UploadFileArguments args, string accountName, string userName, string password);

		[OperationContract]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileUploadFault))]
		bool AppendChunkEx(string sessionToken, string uploadToken, int chunkNumber, byte[] data, long offset, string accountName, string userName, string password);

		[OperationContract]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileVerificationFault))]
		FileUploadStatus CompleteFileUploadEx(BaseArguments args, string accountName, string userName, string password);

		[OperationContract]
		[FaultContract(typeof(FileTokenFault))]
		FileUploadStatus CancelFileUpload(string uploadToken, string accountName, string userName, string password);

		[OperationContract]
		FileUploadStatus GetFileUploadStatus(string uploadToken, string accountName, string userName, string password);
	}

	[DataContract(Namespace = Ns.Enums)]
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

	[DataContract(Namespace = Ns.Entities)]
	[KnownType(typeof(UploadFileArguments))]
	[KnownType(typeof(UpdateFileArguments))]
	[KnownType(typeof(ApplyFileArguments))]
	public class BaseArguments
	{
		[DataMember] public string SessionToken { get; set; }
		[DataMember] public string UploadToken { get; set; }
		[DataMember] public Dictionary<string, string> Metadata { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class UploadFileArguments : BaseArguments
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string VirtualPath { get; set; }
		[DataMember] public string ContentType { get; set; }
		[DataMember] public long FileLength { get; set; }
		[DataMember] public int ChunksCount { get; set; }
		[DataMember] public string FileHash { get; set; }
		[DataMember] public byte[] FileThumb { get; set; }
		[DataMember] public DateTime FileLastModifiedDate { get; set; }
		[DataMember] public string ProbeData { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class UpdateFileArguments : UploadFileArguments
	{
		[DataMember] public int ContentId { get; set; }
		[DataMember] public bool OverwriteExistingFile { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class ApplyFileArguments : BaseArguments
	{
		[DataMember] public int ContentId { get; set; }
		[DataMember] public string FileName { get; set; }
		[DataMember] public long FileLength { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class ContentInfo
	{
		[DataMember] public int Id { get; set; }
		[DataMember] public string FileName { get; set; }
		[DataMember] public long FileSize { get; set; }
		[DataMember] public string Hash { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	[KnownType(typeof(FileNegotiationStatus))]
	public class FileUploadStatus
	{
		[DataMember] public string SessionToken { get; set; }
		[DataMember] public string UploadToken { get; set; }
		[DataMember] public string FileName { get; set; }
		[DataMember] public int ContentId { get; set; }
		[DataMember] public long FileLength { get; set; }
		[DataMember] public string FileHash { get; set; }
		[DataMember] public int ChunksTotal { get; set; }
		[DataMember] public UploadState State { get; set; }
		[DataMember] public DateTimeOffset StartTime { get; set; }
		[DataMember] public DateTimeOffset EndTime { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class FileNegotiationStatus : FileUploadStatus
	{
		[DataMember] public List<ContentInfo> MatchingFiles { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	[KnownType(typeof(WebPageUploadSession))]
	public class FileUploadSession
	{
		[DataMember] public string SessionToken { get; set; }
		[DataMember] public List<BaseArguments> Files { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class WebPageUploadSession : FileUploadSession
	{
		[DataMember] public string WebPageName { get; set; }
		[DataMember] public int WebPageIndex { get; set; }
	}

	[DataContract(Namespace = Ns.Entities)]
	public class FileUploadSessionStatus
	{
		[DataMember] public string SessionToken { get; set; }
		[DataMember] public List<FileUploadStatus> Files { get; set; } = new List<FileUploadStatus>();
		[DataMember] public UploadState State { get; set; }
		[DataMember] public DateTimeOffset StartTime { get; set; }
		[DataMember] public DateTimeOffset EndTime { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class FileNameFault
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class FileUploadFault
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class FileTokenFault
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string Value { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class SessionTokenFault
	{
		[DataMember] public string Value { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class FileVerificationFault
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string Value { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}

	[DataContract(Namespace = Ns.Faults)]
	public class PermissionFault
	{
		[DataMember] public string FileName { get; set; }
		[DataMember] public string Message { get; set; }
		[DataMember] public int ErrorCode { get; set; }
	}
}
