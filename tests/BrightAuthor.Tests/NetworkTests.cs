/*
 * Uploads files through FileUploadService2 to an UploadService hosted in the test process, and
 * separately checks tag rule matching, tag value typing, video mode conversion and dynamic
 * playlist XML. UploadHost picks a free loopback port, hosts the given UploadService there through
 * Program.Host, writes files into its own temp folder and hands out connected clients. Disposing
 * it closes the host and deletes the folder. The client's 128 KiB ChunkSize fixes how many chunks
 * each file size gives, and LossyUploadService loses one chosen chunk once, so the client has to
 * send it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Text;
using BrightAuthor;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;
using BrightAuthor.FileUploadEventArgs;
using Program = FileUploadServiceStandIn.Program;
using UploadService = FileUploadServiceStandIn.UploadService;
using Xunit;

namespace BrightAuthor.Tests
{
	public class NetworkTests
	{
		[Fact]
		public void FileIsUploadedInChunksAndCompletedAsNewContentThenReusedWhenSentAgain()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				// At 128 KiB a chunk, 300 KiB makes chunks 0 and 1 full and leaves the last 44 KiB
				// for chunk 2; the i * 7 pattern varies inside each chunk, so a misplaced chunk
				// breaks the content comparison.
				byte[] data = Enumerable.Range(0, 300 * 1024).Select(i => (byte)(i * 7)).ToArray();
				string path = host.WriteFile("clip.mp4", data);
				var chunks = new List<int>();
				FileUploadCompletedEventArgs completed = null;
				// Chunks can be reported from several threads at once, hence the lock here and the
				// sorted comparison below.
				service.ChunkUploaded += (s, e) => { lock (chunks) chunks.Add(e.ChunkNumber); };
				service.FileUploadCompleted += (s, e) => completed = e;

				FileUploadStatus status = service.Upload(new UploadFileArguments { LocalPath = path, ContentType = "Video" });

				Assert.Equal(UploadState.Completed, status.State);
				Assert.Equal(new[] { 0, 1, 2 }, chunks.OrderBy(n => n));
				Assert.True(completed.IsSuccessful);
				Assert.Equal(status.ContentId, completed.ContentId);
				// Contents is keyed by the ContentId the client returns, so this compares the
				// stored bytes with the file on disk.
				Assert.Equal(data, host.Service.Contents[status.ContentId]);

				// Sent again with its SHA1, the file matches that content, which is applied instead.
				chunks.Clear();
				// Picks the first file the service reports as matching; the asserts show the
				// upload then ends as Cancelled, carries that content's id and sends no chunk.
				service.FileUploadStarted += (s, e) => e.MatchingFile = e.MatchingFiles.FirstOrDefault();
				FileUploadStatus again = service.Upload(new UploadFileArguments { LocalPath = path, FileHash = BrightAuthorUtils.GetSHA1Hash(path) });

				Assert.Equal(UploadState.Cancelled, again.State);
				Assert.Equal(status.ContentId, again.ContentId);
				Assert.Empty(chunks);
				Assert.True(completed.IsSuccessful);
			}
		}

		[Fact]
		public void WebPageSessionIsUploadedAndCompletedWithItsAsset()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				byte[] page = Encoding.UTF8.GetBytes("<html><img src=\"img/logo.png\"></html>");
				// 150 KiB gives two chunks, and the fixed seed makes the bytes the same on every
				// run.
				byte[] logo = new byte[150 * 1024];
				new Random(3).NextBytes(logo);
				var session = new WebPageUploadSession { WebPage = new UploadFileArguments { LocalPath = host.WriteFile("index.html", page) }, WebPageName = "Lobby" };
				session.Files.Add(new UploadFileArguments { LocalPath = host.WriteFile("logo.png", logo) });
				SessionUploadCompletedEventArgs completed = null;
				service.SessionUploadCompleted += (s, e) => completed = e;

				FileUploadSessionStatus status = service.Upload(session);

				Assert.True(completed.IsSuccessful);
				Assert.Equal(UploadState.Completed, status.State);
				// The page is found through WebPageIndex, and the logo, the session's one extra
				// file, is expected at index 1.
				Assert.Equal(page, host.Service.Contents[status.Files[session.WebPageIndex].ContentId]);
				Assert.Equal(logo, host.Service.Contents[status.Files[1].ContentId]);
			}
		}

		[Fact]
		public void RefusedFileNameIsReportedAndFailedChunkIsSentAgain()
		{
			using (var host = new UploadHost(new LossyUploadService()))
			using (var service = host.Connect())
			{
				var errors = new List<string>();
				service.FileUploadError += (s, e) => errors.Add(e.ErrorMessage);
				string bad = host.WriteFile("bad#name.jpg", new byte[10]);

				// A refused name gives a null status and exactly one FileUploadError, with the
				// message below.
				Assert.Null(service.Upload(new UploadFileArguments { LocalPath = bad }));
				Assert.Equal(new[] { "File name 'bad#name.jpg' is not allowed." }, errors);

				((LossyUploadService)host.Service).FailChunkOnce = 1;
				var chunkErrors = new List<int>();
				service.ChunkUploadError += (s, e) => chunkErrors.Add(e.ChunkNumber);
				// Chunk 1 was set to fail once above; 200 KiB makes chunks 0 and 1, so the loss
				// falls on the second chunk of this file.
				byte[] data = new byte[200 * 1024];
				new Random(5).NextBytes(data);

				FileUploadStatus status = service.Upload(new UploadFileArguments { LocalPath = host.WriteFile("photo.jpg", data) });

				// One error for chunk 1, yet a completed upload with identical bytes, shows that
				// chunk 1 was sent again.
				Assert.Equal(new[] { 1 }, chunkErrors);
				Assert.Equal(UploadState.Completed, status.State);
				Assert.Equal(data, host.Service.Contents[status.ContentId]);
			}
		}

		[Fact]
		public void MissingFileIsReportedAndNotSent()
		{
			using (var host = new UploadHost())
			using (var service = host.Connect())
			{
				var errors = new List<string>();
				service.FileUploadError += (s, e) => errors.Add(e.ErrorMessage);
				// gone.jpg is in the host's folder but is never written, so the path is well
				// formed and still missing.
				string missing = Path.Combine(Path.GetDirectoryName(host.WriteFile("other.jpg", new byte[1])), "gone.jpg");

				Assert.Null(service.Upload(new UploadFileArguments { LocalPath = missing }));
				Assert.Equal(new[] { "File '" + missing + "' was not found." }, errors);
			}
		}

		/// <summary>
		/// Runs the upload service stand-in on this machine and connects the program's client to it.
		/// </summary>
		private sealed class UploadHost : IDisposable
		{
			private readonly ServiceHost _host;
			/// <summary>
			/// A new GUID-named folder for each host, deleted with all its files in Dispose.
			/// </summary>
			private readonly string _folder = Path.Combine(Path.GetTempPath(), "ba-upload-" + Guid.NewGuid().ToString("N"));

			public UploadHost(UploadService service = null)
			{
				// Port 0 makes the system assign a free port; the listener is stopped at once so
				// that Program.Host can bind that port.
				var listener = new TcpListener(IPAddress.Loopback, 0);
				listener.Start();
				int port = ((IPEndPoint)listener.LocalEndpoint).Port;
				listener.Stop();

				Directory.CreateDirectory(_folder);
				// Passing a subclass such as LossyUploadService changes how chunks are received;
				// null gives the plain service.
				Service = service ?? new UploadService();
				_host = Program.Host(Service, port);
			}

			public UploadService Service { get; private set; }

			public FileUploadService2 Connect()
			{
				// The 128 KiB chunk size is what sets the chunk numbers asserted in the tests.
				var service = new FileUploadService2 { AccountName = "acme", UserName = "ann", Password = "pw", ChunkSize = 128 * 1024, CompleteTimeout = TimeSpan.FromMilliseconds(10) };
				// The client uses the host's first base address.
				service.Initialize(new[] { new EndpointAddress(_host.BaseAddresses[0]) });
				// Mono's WCF client builds an operation's serializer on its first call without a lock,
				// so one single-chunk file goes first, before chunks are sent in parallel.
				service.Upload(new UploadFileArguments { LocalPath = WriteFile("first.txt", new byte[16]) });
				// The first upload runs before any test subscribes to events, so it adds nothing
				// to the tests' chunk or error lists.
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
				// The service host is closed before its folder is removed.
				_host.Close();
				Directory.Delete(_folder, true);
			}
		}

		/// <summary>
		/// Loses one chunk the first time it arrives.
		/// </summary>
		private sealed class LossyUploadService : UploadService
		{
			/// <summary>
			/// -1 matches no chunk because chunk numbers start at 0, so by default no chunk is
			/// lost.
			/// </summary>
			public int FailChunkOnce { get; set; } = -1;

			public override bool AppendChunkEx(string sessionToken, string uploadToken, int chunkNumber, byte[] data, long offset, string accountName, string userName, string password)
			{
				// The trigger is cleared before throwing, so the second send of the same chunk
				// reaches the base service and is stored.
				if (chunkNumber == FailChunkOnce)
				{
					FailChunkOnce = -1;
					// A typed fault is thrown, and the client reports it through ChunkUploadError,
					// as the chunk error test shows.
					throw new FaultException<FileUploadServiceStandIn.FileUploadFault>(new FileUploadServiceStandIn.FileUploadFault { Message = "Chunk lost." }, "Chunk lost");
				}
				return base.AppendChunkEx(sessionToken, uploadToken, chunkNumber, data, offset, accountName, userName, password);
			}
		}
	}

	public class NetworkTagTests
	{
		[Fact]
		public void ParsedRuleIsMatchedToItsOperatorAndItsValuesAreTypedFromTheTagSpec()
		{
			var rules = new List<TagRule>
			{
				new TagRule { Operator = "IS", ALROVIKOperator = "is" },
				new TagRule { Operator = "CONTAINSANY", ALROVIKOperator = "containsany" },
			};
			// The parsed operator differs from the CONTAINSANY rule by letter case only, and the
			// assert below shows it still matches that rule.
			var parsed = new ClientRule { Tag = "Region", Operator = "ContainsAny", Values = new List<string> { "North" } };

			Assert.Same(rules[1], TagUtils.GetTagRuleFromClientRule(rules, parsed));
			// AllTagRules is filled by InitializeTagRules, which runs before it is read; the enum
			// name NotInTheLast, with no spaces, matches the rule written NOT IN THE LAST.
			TagRules.InitializeTagRules();
			Assert.Equal("NOT IN THE LAST", TagUtils.GetTagRuleFromClientRule(TagRules.AllTagRules,
				new ClientRule { Operator = FilterExpressionType.NotInTheLast.ToString() }).Operator);
			// A tag spec is type:<name>: the name comes from between the angle brackets, and an
			// unknown type word such as colour reads as String.
			Assert.Equal("Price", TagUtils.GetTagNameFromTagSpec("number:<Price>"));
			Assert.Equal(DataType.Number, TagUtils.GetDataTagTypeFromTagSpec("number:<Price>"));
			Assert.Equal(DataType.String, TagUtils.GetDataTagTypeFromTagSpec("colour:<Shade>"));
		}

		[Fact]
		public void TagRulesParserLeavesTheCachedContentTagNamesWithoutTheDeviceTagNames()
		{
			const BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
			// Presets BSNAPIInterface's private static tag lists and their load flags, then drops
			// the cached TagRulesParser, so GetInstance builds a new parser from these lists; this
			// static state stays set after the test.
			typeof(BSNAPIInterface).GetField("_contentTagNames", statics).SetValue(null, new List<string> { "string:<Region>" });
			typeof(BSNAPIInterface).GetField("_deviceTagNames", statics).SetValue(null, new List<string> { "string:<Floor>" });
			typeof(BSNAPIInterface).GetField("_contentTagNamesRequireLoad", statics).SetValue(null, false);
			typeof(BSNAPIInterface).GetField("_deviceTagNamesRequireLoad", statics).SetValue(null, false);
			typeof(TagRulesParser).GetField("_instance", statics).SetValue(null, null);

			TagRulesParser.GetInstance();

			// The content list must come back as it was set, without the device tag string:<Floor>
			// added to it.
			Assert.Equal(new[] { "string:<Region>" }, BSNAPIInterface.GetAllContentTagNames());
		}

		[Fact]
		public void MalformedTagValueIsRefusedByTheTypeOfTheKnownTag()
		{
			var known = new List<BATag> { new BATag { Name = "Price", TagType = DataType.Number } };

			// The checked tag has no type of its own, so its value is judged by the known Price
			// tag's Number type: "cheap" fails and "12" passes; "Open" is not known, so its value
			// is refused even though it has the Boolean type.
			Assert.False(TagUtils.IsTagValueValid(known, new BATag { Name = "Price", Value = "cheap", TagType = DataType.None }));
			Assert.True(TagUtils.IsTagValueValid(known, new BATag { Name = "Price", Value = "12", TagType = DataType.None }));
			Assert.False(TagUtils.IsTagValueValid(known, new BATag { Name = "Open", Value = "yes", TagType = DataType.Boolean }));
			// A spec without angle brackets throws instead of returning a name.
			Assert.Throws<ArgumentOutOfRangeException>(() => TagUtils.GetTagNameFromTagSpec("Price"));
		}

		[Fact]
		public void ValueOfATagKnownOnlyWithoutTypeIsAccepted()
		{
			// The known tag's type comes from a none: spec, and the value "3" is accepted for it.
			var known = new List<BATag> { new BATag { Name = "Floor", TagType = TagUtils.GetDataTagTypeFromTagSpec("none:<Floor>") } };

			Assert.True(TagUtils.IsTagValueValid(known, new BATag { Name = "Floor", Value = "3", TagType = DataType.None }));
		}
	}

	public class NetworkVideoModeTests
	{
		[Fact]
		public void WallVideoModeIsSentAsTheModeItWasReadAs()
		{
			// A round trip: the string made from the wall mode must convert back to the same mode.
			string mode = BSNAPIInterface.GetVideoModeFromALROVIKVideoMode(CalveTor.VideoMode._3840x600x60p);

			Assert.Equal(CalveTor.VideoMode._3840x600x60p, BSNAPIInterface.GetALROVIKVideoModeFromVideoMode(mode));
		}
	}

	public class NetworkDynamicPlaylistTests
	{
		[Fact]
		public void DynamicPlaylistFileIsReadBackUnderItsNameAndRefusedWhenAnItemComesBeforeTheName()
		{
			var text = new StringWriter();
			using (var writer = new System.Xml.XmlTextWriter(text))
			{
				writer.WriteStartElement("dynamicPlaylist");
				// WriteToXml writes the playlist's children into the caller's element, so the test
				// supplies the dynamicPlaylist root.
				new DynamicPlaylist("Lobby").WriteToXml(writer);
				writer.WriteEndElement();
			}

			DynamicPlaylist read = Read(text.ToString());
			Assert.Equal("Lobby", read.Name);
			Assert.Empty(read.Items);
			// An item element before name makes ReadXml return null instead of a playlist.
			Assert.Null(Read("<dynamicPlaylist><imageItem /><name>Lobby</name></dynamicPlaylist>"));
		}

		/// <summary>
		/// Reads a playlist file as Open Dynamic Playlist does.
		/// </summary>
		private static DynamicPlaylist Read(string xml)
		{
			using (var reader = new System.Xml.XmlTextReader(new StringReader(xml)))
			{
				// Moves the reader onto the root element before ReadXml reads it.
				reader.MoveToContent();
				return DynamicPlaylist.ReadXml(reader, null);
			}
		}
	}
}
