// Stand-in for the file upload service: keeps uploads, sessions and the content they become in
// memory. A file arrives in chunks at their offsets, is verified against its SHA1 when one was
// given, and becomes content (numbered from 1, or by NewContentId) when completed, or with its session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;

namespace FileUploadServiceStandIn
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public class UploadService : IUploadFileService
	{
		private readonly object _lock = new object();
		private readonly Dictionary<string, FileUploadStatus> _uploads = new Dictionary<string, FileUploadStatus>();
		private readonly Dictionary<string, byte[]> _received = new Dictionary<string, byte[]>();
		private readonly Dictionary<string, long> _bytes = new Dictionary<string, long>();
		private readonly Dictionary<string, FileUploadSessionStatus> _sessions = new Dictionary<string, FileUploadSessionStatus>();
		private int _lastContentId;
		private readonly Dictionary<int, FileUploadStatus> _contentStatus = new Dictionary<int, FileUploadStatus>();

		/// <summary>
		/// Gives new content its id, and is told of replaced content, when set: run with the network
		/// service's stand-in, the content is numbered and listed in that service's library.
		/// </summary>
		public Func<FileUploadStatus, int> NewContentId { get; set; }

		/// <summary>
		/// The content made so far, by content id.
		/// </summary>
		public Dictionary<int, byte[]> Contents { get; } = new Dictionary<int, byte[]>();

		public FileUploadSessionStatus StartSession(FileUploadSession session, string accountName, string userName, string password)
		{
			lock (_lock)
			{
				var sessionStatus = new FileUploadSessionStatus { SessionToken = NewToken(), State = UploadState.Uploading, StartTime = DateTimeOffset.UtcNow };
				foreach (BaseArguments file in session.Files)
				{
					var status = new FileUploadStatus { SessionToken = sessionStatus.SessionToken, UploadToken = NewToken(), FileName = (file as UploadFileArguments)?.FileName, State = UploadState.Uploading, StartTime = DateTimeOffset.UtcNow };
					_uploads[status.UploadToken] = status;
					sessionStatus.Files.Add(status);
				}
				_sessions[sessionStatus.SessionToken] = sessionStatus;
				return sessionStatus;
			}
		}

		public FileUploadSessionStatus CompleteSession(FileUploadSession session, string accountName, string userName, string password)
		{
			lock (_lock)
			{
				FileUploadSessionStatus sessionStatus;
				if (session.SessionToken == null || !_sessions.TryGetValue(session.SessionToken, out sessionStatus))
					throw new FaultException<SessionTokenFault>(new SessionTokenFault { Value = session.SessionToken, Message = "Unknown upload session." }, "Unknown upload session");

				sessionStatus.Files = sessionStatus.Files.Select(file => _uploads[file.UploadToken]).ToList();
				foreach (FileUploadStatus file in sessionStatus.Files.Where(file => file.State == UploadState.Uploaded || file.State == UploadState.Verified))
					Store(file);
				sessionStatus.State = sessionStatus.Files.All(file => file.State == UploadState.Completed) ? UploadState.Completed : UploadState.Corrupted;
				sessionStatus.EndTime = DateTimeOffset.UtcNow;
				return sessionStatus;
			}
		}

		public FileUploadSessionStatus GetFileUploadSessionStatus(string sessionToken)
		{
			lock (_lock)
				return _sessions.TryGetValue(sessionToken, out FileUploadSessionStatus sessionStatus) ? sessionStatus : null;
		}

		/// <summary>
		/// Refuses a file name with characters a path may not hold; a file of a session keeps the
		/// upload token its session gave it. A file whose SHA1 some content already has is answered
		/// with that content, for the client to use instead of sending the file.
		/// </summary>
		public virtual FileUploadStatus StartFileUploadEx(UploadFileArguments args, string accountName, string userName, string password)
		{
			if (string.IsNullOrEmpty(args.FileName) || args.FileName.IndexOfAny(new[] { '#', '?', '*', '/', '\\', ':', '<', '>', '|', '"' }) >= 0)
				throw new FaultException<FileNameFault>(new FileNameFault { FileName = args.FileName, Message = "File name '" + args.FileName + "' is not allowed." }, "File name not allowed");

			lock (_lock)
			{
				string token = string.IsNullOrEmpty(args.UploadToken) ? NewToken() : args.UploadToken;
				var status = new FileUploadStatus
				{
					SessionToken = args.SessionToken,
					UploadToken = token,
					FileName = args.FileName,
					ContentId = (args as UpdateFileArguments)?.ContentId ?? -1,
					FileLength = args.FileLength,
					FileHash = args.FileHash,
					ChunksTotal = args.ChunksCount,
					State = UploadState.Uploading,
					StartTime = DateTimeOffset.UtcNow
				};
				List<ContentInfo> matching = _contentStatus.Values
					.Where(content => !string.IsNullOrEmpty(args.FileHash) && string.Equals(content.FileHash, args.FileHash, StringComparison.OrdinalIgnoreCase))
					.Select(content => new ContentInfo { Id = content.ContentId, FileName = content.FileName, FileSize = content.FileLength, Hash = content.FileHash })
					.ToList();
				if (matching.Count > 0)
				{
					status = new FileNegotiationStatus
					{
						SessionToken = status.SessionToken, UploadToken = token, FileName = status.FileName, ContentId = status.ContentId, FileLength = status.FileLength,
						FileHash = status.FileHash, ChunksTotal = status.ChunksTotal, State = status.State, StartTime = status.StartTime, MatchingFiles = matching
					};
				}

				_uploads[token] = status;
				_received[token] = new byte[args.FileLength];
				_bytes[token] = 0;
				if (args.FileLength == 0)
					status.State = UploadState.Uploaded;
				return status;
			}
		}

		public virtual bool AppendChunkEx(string sessionToken, string uploadToken, int chunkNumber, byte[] data, long offset, string accountName, string userName, string password)
		{
			lock (_lock)
			{
				FileUploadStatus status = Find(uploadToken);
				byte[] file = _received[uploadToken];
				if (offset < 0 || offset + data.Length > file.Length)
					throw new FaultException<FileUploadFault>(new FileUploadFault { FileName = status.FileName, Message = "Chunk " + chunkNumber + " lies outside the file." }, "Chunk outside the file");

				Buffer.BlockCopy(data, 0, file, (int)offset, data.Length);
				_bytes[uploadToken] += data.Length;
				if (_bytes[uploadToken] >= file.Length)
					status.State = UploadState.Uploaded;
				return true;
			}
		}

		/// <summary>
		/// A file sent whole with a SHA1 that does not match is refused; one alone becomes content,
		/// one of a session waits, verified, for its session.
		/// </summary>
		public FileUploadStatus CompleteFileUploadEx(BaseArguments args, string accountName, string userName, string password)
		{
			lock (_lock)
			{
				FileUploadStatus status = Find(args.UploadToken);
				if (args is ApplyFileArguments apply)
				{
					status.ContentId = apply.ContentId;
					status.State = UploadState.Completed;
					return status;
				}

				if (status.State != UploadState.Uploaded)
					return status;

				if (!string.IsNullOrEmpty(status.FileHash))
				{
					if (!string.Equals(Sha1(_received[status.UploadToken]), status.FileHash, StringComparison.OrdinalIgnoreCase))
						throw new FaultException<FileVerificationFault>(new FileVerificationFault { FileName = status.FileName, Message = "File '" + status.FileName + "' does not match its hash." }, "File verification failed");
					status.State = UploadState.Verified;
				}

				if (string.IsNullOrEmpty(status.SessionToken))
					Store(status);
				return status;
			}
		}

		public FileUploadStatus CancelFileUpload(string uploadToken, string accountName, string userName, string password)
		{
			lock (_lock)
			{
				FileUploadStatus status = Find(uploadToken);
				status.State = UploadState.Cancelled;
				return status;
			}
		}

		public FileUploadStatus GetFileUploadStatus(string uploadToken, string accountName, string userName, string password)
		{
			lock (_lock)
				return Find(uploadToken);
		}

		private FileUploadStatus Find(string uploadToken)
		{
			if (uploadToken == null || !_uploads.TryGetValue(uploadToken, out FileUploadStatus status))
				throw new FaultException<FileTokenFault>(new FileTokenFault { Value = uploadToken, Message = "Unknown upload." }, "Unknown upload");
			return status;
		}

		/// <summary>
		/// New content gets the next id; an update keeps the id of the content it replaces.
		/// </summary>
		private void Store(FileUploadStatus status)
		{
			status.FileHash = Sha1(_received[status.UploadToken]);
			if (NewContentId != null)
				status.ContentId = NewContentId(status);
			else if (status.ContentId <= 0)
				status.ContentId = ++_lastContentId;
			status.State = UploadState.Completed;
			status.EndTime = DateTimeOffset.UtcNow;
			Contents[status.ContentId] = _received[status.UploadToken];
			_contentStatus[status.ContentId] = status;
		}

		private static string Sha1(byte[] data)
		{
			using (SHA1 sha1 = SHA1.Create())
				return BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", "").ToLowerInvariant();
		}

		private static string NewToken()
		{
			return Guid.NewGuid().ToString("N");
		}
	}
}
