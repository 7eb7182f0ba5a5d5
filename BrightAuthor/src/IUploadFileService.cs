/*
 * WCF service contract: each method is one remote operation, and its FaultContract attributes list
 * the typed faults a client can catch as FaultException<T> from that call.
 */
using System;
using System.ServiceModel;
using BrightAuthor.FileUploadEntities;
using BrightAuthor.FileUploadFaults;

namespace BrightAuthor
{
	/// <summary>
	/// The contract of the network's file upload service, as FileUploadService2 calls it: sessions,
	/// uploads started, appended in chunks, completed or cancelled, and their status. Each call names
	/// the account and user it acts for; the faults are the ones FileUploadService2 handles.
	/// </summary>
	[ServiceContract(Name = "UploadFileService")]
	public interface IUploadFileService
	{
		/// <summary>
		/// StartSession declares no token faults, unlike CompleteSession, which adds
		/// SessionTokenFault, FileTokenFault and FileUploadFault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(SessionUploadFault))]
		[FaultContract(typeof(FileNameFault))]
		[FaultContract(typeof(ContentOverwriteFault))]
		[FaultContract(typeof(PermissionFault))]
		FileUploadSessionStatus StartSession(FileUploadSession session, string accountName, string userName, string password);

		[OperationContract]
		[FaultContract(typeof(SessionTokenFault))]
		[FaultContract(typeof(SessionUploadFault))]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileNameFault))]
		[FaultContract(typeof(FileUploadFault))]
		[FaultContract(typeof(ContentOverwriteFault))]
		[FaultContract(typeof(PermissionFault))]
		FileUploadSessionStatus CompleteSession(FileUploadSession session, string accountName, string userName, string password);

		/// <summary>
		/// Takes only a session token, with no account or credentials, and declares no faults, so
		/// any fault it raises reaches the client as an untyped FaultException.
		/// </summary>
		[OperationContract]
		FileUploadSessionStatus GetFileUploadSessionStatus(string sessionToken);

		/// <summary>
		/// Declares the widest fault set of the contract, nine types, including FileLengthFault,
		/// which no other operation lists.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(SessionTokenFault))]
		[FaultContract(typeof(SessionUploadFault))]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileNameFault))]
		[FaultContract(typeof(FileLengthFault))]
		[FaultContract(typeof(FileUploadFault))]
		[FaultContract(typeof(InsufficientDiskSpaceFault))]
		[FaultContract(typeof(ContentOverwriteFault))]
		[FaultContract(typeof(PermissionFault))]
		FileUploadStatus StartFileUploadEx(UploadFileArguments args, string accountName, string userName, string password);

		/// <summary>
		/// Sends one chunk of file bytes as a byte array in a single message, so the chunk size
		/// bounds each message's size; returns a bool rather than a status.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(SessionTokenFault))]
		[FaultContract(typeof(SessionUploadFault))]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileUploadFault))]
		[FaultContract(typeof(InsufficientDiskSpaceFault))]
		bool AppendChunkEx(string sessionToken, string uploadToken, int chunkNumber, byte[] data, long offset, string accountName, string userName, string password);

		/// <summary>
		/// Accepts any BaseArguments, not just UploadFileArguments; it is the only operation that
		/// declares FileVerificationFault and FileTransferFault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(SessionTokenFault))]
		[FaultContract(typeof(SessionUploadFault))]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileUploadFault))]
		[FaultContract(typeof(FileVerificationFault))]
		[FaultContract(typeof(FileTransferFault))]
		[FaultContract(typeof(ContentOverwriteFault))]
		[FaultContract(typeof(PermissionFault))]
		FileUploadStatus CompleteFileUploadEx(BaseArguments args, string accountName, string userName, string password);

		/// <summary>
		/// Identified by upload token alone, without a session token.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(FileTokenFault))]
		[FaultContract(typeof(FileUploadFault))]
		FileUploadStatus CancelFileUpload(string uploadToken, string accountName, string userName, string password);

		/// <summary>
		/// Like the session status call, it declares no faults.
		/// </summary>
		[OperationContract]
		FileUploadStatus GetFileUploadStatus(string uploadToken, string accountName, string userName, string password);
	}
}
