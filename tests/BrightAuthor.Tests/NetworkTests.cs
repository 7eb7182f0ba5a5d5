using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;
using BrightAuthor;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;
using BrightAuthor.FileUploadEventArgs;
using BrightAuthor.FileUploadFaults;
using Xunit;

namespace BrightAuthor.Tests
{
	public class NetworkTests
	{
		[Fact]
		public void FileIsUploadedInChunksAndCompletedAsNewContent()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				byte[] data = Enumerable.Range(0, 300 * 1024).Select(i => (byte)(i * 7)).ToArray();
				string path = host.WriteFile("clip.mp4", data);
				var chunks = new List<int>();
				FileUploadCompletedEventArgs completed = null;
				service.ChunkUploaded += (s, e) => { lock (chunks) chunks.Add(e.ChunkNumber); };
				service.FileUploadCompleted += (s, e) => completed = e;

				FileUploadStatus status = service.Upload(new UploadFileArguments { LocalPath = path, ContentType = "Video" });

				Assert.Equal(UploadState.Completed, status.State);
				Assert.Equal(new[] { 0, 1, 2 }, chunks.OrderBy(n => n));
				Assert.True(completed.IsSuccessful);
				Assert.Equal(status.ContentId, completed.ContentId);
				Assert.Equal(data, host.Service.Contents[status.ContentId]);
			}
		}

		[Fact]
		public void WebPageSessionIsUploadedAndCompletedWithItsAsset()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				byte[] page = Encoding.UTF8.GetBytes("<html><img src=\"img/logo.png\"></html>");
				byte[] logo = new byte[150 * 1024];
				new Random(3).NextBytes(logo);
				var session = new WebPageUploadSession { WebPage = new UploadFileArguments { LocalPath = host.WriteFile("index.html", page) }, WebPageName = "Lobby" };
				session.Files.Add(new UploadFileArguments { LocalPath = host.WriteFile("logo.png", logo) });
				SessionUploadCompletedEventArgs completed = null;
				service.SessionUploadCompleted += (s, e) => completed = e;

				FileUploadSessionStatus status = service.Upload(session);

				Assert.True(completed.IsSuccessful);
				Assert.Equal(UploadState.Completed, status.State);
				Assert.Equal(page, host.Service.Contents[status.Files[session.WebPageIndex].ContentId]);
				Assert.Equal(logo, host.Service.Contents[status.Files[1].ContentId]);
			}
		}

		[Fact]
		public void RefusedFileNameIsReportedAndFailedChunkIsSentAgain()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				var errors = new List<string>();
				service.FileUploadError += (s, e) => errors.Add(e.ErrorMessage);
				string bad = host.WriteFile("bad#name.jpg", new byte[10]);

				Assert.Null(service.Upload(new UploadFileArguments { LocalPath = bad }));
				Assert.Equal(new[] { "File name 'bad#name.jpg' is not allowed." }, errors);

				host.Service.FailChunkOnce = 1;
				var chunkErrors = new List<int>();
				service.ChunkUploadError += (s, e) => chunkErrors.Add(e.ChunkNumber);
				byte[] data = new byte[200 * 1024];
				new Random(5).NextBytes(data);

				FileUploadStatus status = service.Upload(new UploadFileArguments { LocalPath = host.WriteFile("photo.jpg", data) });

				Assert.Equal(new[] { 1 }, chunkErrors);
				Assert.Equal(UploadState.Completed, status.State);
				Assert.Equal(data, host.Service.Contents[status.ContentId]);
			}
		}

		/// <summary>
		/// Hosts UploadService on this machine the way the program reaches the real one: WCF over
		/// HTTP with MTOM. Mono's MTOM client leaves the MIME header in the body, so the host reads
		/// requests with the header found there and answers in a well-formed MTOM message.
		/// </summary>
		private sealed class UploadHost : IDisposable
		{
			private readonly ServiceHost _host;
			private readonly string _folder = Path.Combine(Path.GetTempPath(), "ba-upload-" + Guid.NewGuid().ToString("N"));
			private readonly Uri _address;

			public UploadHost()
			{
				var listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				listener.Stop();

				Directory.CreateDirectory(_folder);
				_address = new Uri("http://127.0.0.1:" + port + "/UploadFileService.svc");
				_host = new ServiceHost(Service, _address);
				_host.AddServiceEndpoint(typeof(IUploadFileService), new CustomBinding(new MtomReaderBindingElement(), new HttpTransportBindingElement()), "");
				_host.Open();
			}

			public UploadService Service { get; } = new UploadService();

			public FileUploadService2 Connect()
			{
				var service = new FileUploadService2 { AccountName = "acme", UserName = "ann", Password = "pw", ChunkSize = 128 * 1024, CompleteTimeout = TimeSpan.FromMilliseconds(10) };
				service.Initialize(new[] { new EndpointAddress(_address) });
				// Mono's WCF client builds an operation's serializer on its first call without a lock,
				// so one single-chunk file goes first, before chunks are sent in parallel.
				service.Upload(new UploadFileArguments { LocalPath = WriteFile("first.txt", new byte[16]) });
				return service;
			}

			public string WriteFile(string name, byte[] data)
			{
				string path = Path.Combine(_folder, name);
				File.WriteAllBytes(path, data);
				return path;
			}

			public void Dispose()
			{
				_host.Close();
				Directory.Delete(_folder, true);
			}
		}

		[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
		private sealed class UploadService : IUploadFileService
		{
			private readonly Dictionary<string, FileUploadStatus> _uploads = new Dictionary<string, FileUploadStatus>();
			private readonly Dictionary<string, byte[]> _received = new Dictionary<string, byte[]>();
			private readonly Dictionary<string, long> _bytes = new Dictionary<string, long>();
			private readonly Dictionary<string, FileUploadSessionStatus> _sessions = new Dictionary<string, FileUploadSessionStatus>();

			public Dictionary<int, byte[]> Contents { get; } = new Dictionary<int, byte[]>();
			public int FailChunkOnce { get; set; } = -1;

			public FileUploadStatus StartFileUploadEx(UploadFileArguments args, string accountName, string userName, string password)
			{
				if (args.FileName.IndexOfAny(new[] { '#', '?', '/', '\\' }) >= 0)
					throw new FaultException<FileNameFault>(new FileNameFault { FileName = args.FileName, Message = "File name '" + args.FileName + "' is not allowed." }, "Bad file name");

				lock (_uploads)
				{
					// A file of a session already has its token from StartSession.
					string token = string.IsNullOrEmpty(args.UploadToken) ? Guid.NewGuid().ToString("N") : args.UploadToken;
					var status = new FileUploadStatus(args) { UploadToken = token, State = UploadState.Uploading };
					_uploads[token] = status;
					_received[token] = new byte[args.FileLength];
					_bytes[token] = 0;
					return status;
				}
			}

			public bool AppendChunkEx(string sessionToken, string uploadToken, int chunkNumber, byte[] data, long offset, string accountName, string userName, string password)
			{
				lock (_uploads)
				{
					if (chunkNumber == FailChunkOnce)
					{
						FailChunkOnce = -1;
						throw new FaultException<FileUploadFault>(new FileUploadFault { Message = "Chunk lost." }, "Chunk lost");
					}

					Buffer.BlockCopy(data, 0, _received[uploadToken], (int)offset, data.Length);
					_bytes[uploadToken] += data.Length;
					if (_bytes[uploadToken] == _received[uploadToken].Length)
						_uploads[uploadToken].State = UploadState.Uploaded;
					return true;
				}
			}

			public FileUploadStatus GetFileUploadStatus(string uploadToken, string accountName, string userName, string password)
			{
				lock (_uploads)
					return _uploads[uploadToken];
			}

			public FileUploadStatus CompleteFileUploadEx(BaseArguments args, string accountName, string userName, string password)
			{
				lock (_uploads)
				{
					// A session's files become content when the session completes.
					FileUploadStatus status = _uploads[args.UploadToken];
					if (string.IsNullOrEmpty(status.SessionToken))
						Store(status);
					return status;
				}
			}

			public FileUploadSessionStatus StartSession(FileUploadSession session, string accountName, string userName, string password)
			{
				lock (_uploads)
				{
					var sessionStatus = new FileUploadSessionStatus { SessionToken = Guid.NewGuid().ToString("N"), State = UploadState.Uploading };
					foreach (UploadFileArguments file in session.Files)
					{
						var status = new FileUploadStatus(file) { SessionToken = sessionStatus.SessionToken, UploadToken = Guid.NewGuid().ToString("N"), State = UploadState.Uploading };
						_uploads[status.UploadToken] = status;
						sessionStatus.Files.Add(status);
					}
					_sessions[sessionStatus.SessionToken] = sessionStatus;
					return sessionStatus;
				}
			}

			public FileUploadSessionStatus CompleteSession(FileUploadSession session, string accountName, string userName, string password)
			{
				lock (_uploads)
				{
					FileUploadSessionStatus sessionStatus = _sessions[session.SessionToken];
					sessionStatus.Files = sessionStatus.Files.Select(file => _uploads[file.UploadToken]).ToList();
					sessionStatus.Files.ForEach(Store);
					sessionStatus.State = UploadState.Completed;
					return sessionStatus;
				}
			}

			private void Store(FileUploadStatus status)
			{
				status.ContentId = Contents.Count + 1;
				status.State = UploadState.Completed;
				Contents[status.ContentId] = _received[status.UploadToken];
			}

			public FileUploadStatus CancelFileUpload(string uploadToken, string accountName, string userName, string password) => throw new NotSupportedException();
			public FileUploadSessionStatus GetFileUploadSessionStatus(string sessionToken) => throw new NotSupportedException();
		}

		private sealed class MtomReaderBindingElement : MessageEncodingBindingElement
		{
			public override MessageVersion MessageVersion { get { return MessageVersion.Soap12WSAddressing10; } set { } }
			public override MessageEncoderFactory CreateMessageEncoderFactory() => new Factory();
			public override BindingElement Clone() => new MtomReaderBindingElement();

			public override IChannelListener<TChannel> BuildChannelListener<TChannel>(BindingContext context)
			{
				context.BindingParameters.Add(this);
				return context.BuildInnerChannelListener<TChannel>();
			}

			public override bool CanBuildChannelListener<TChannel>(BindingContext context) => context.CanBuildInnerChannelListener<TChannel>();

			private sealed class Factory : MessageEncoderFactory
			{
				public override MessageEncoder Encoder { get; } = new Encoder();
				public override MessageVersion MessageVersion => MessageVersion.Soap12WSAddressing10;
			}

			private sealed class Encoder : MessageEncoder
			{
				private const string Boundary = "upload-stand-in";
				private const string Start = "http://tempuri.org/0";

				public override string ContentType => "multipart/related; type=\"application/xop+xml\"; boundary=\"" + Boundary + "\"; start=\"<" + Start + ">\"; start-info=\"application/soap+xml\"";
				public override string MediaType => "multipart/related";
				public override MessageVersion MessageVersion => MessageVersion.Soap12WSAddressing10;
				public override bool IsContentTypeSupported(string contentType) => true;

				public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
				{
					var stream = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count);
					string header = contentType != null && contentType.Contains("boundary") ? contentType : null;
					var reader = XmlDictionaryReader.CreateMtomReader(stream, new[] { Encoding.UTF8 }, header, XmlDictionaryReaderQuotas.Max);
					return Message.CreateMessage(reader, int.MaxValue, MessageVersion);
				}

				public override Message ReadMessage(Stream stream, int maxSizeOfHeaders, string contentType)
				{
					var copy = new MemoryStream();
					stream.CopyTo(copy);
					return ReadMessage(new ArraySegment<byte>(copy.ToArray()), null, contentType);
				}

				public override ArraySegment<byte> WriteMessage(Message message, int maxMessageSize, BufferManager bufferManager, int messageOffset)
				{
					var stream = new MemoryStream();
					stream.Write(new byte[messageOffset], 0, messageOffset);
					WriteMessage(message, stream);
					byte[] bytes = stream.ToArray();
					return new ArraySegment<byte>(bytes, messageOffset, bytes.Length - messageOffset);
				}

				public override void WriteMessage(Message message, Stream stream)
				{
					XmlDictionaryWriter writer = XmlDictionaryWriter.CreateMtomWriter(stream, Encoding.UTF8, int.MaxValue, "application/soap+xml", Boundary, Start, false, false);
					message.WriteMessage(writer);
					writer.Flush();
				}
			}
		}
	}
}
