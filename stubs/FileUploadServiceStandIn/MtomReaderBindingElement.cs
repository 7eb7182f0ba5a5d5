// Stand-in for the file upload service: the message encoding its host reads and writes. Requests
// are MTOM; Mono's WCF client leaves their MIME header at the start of the body instead of in the
// HTTP header, so the header is read from wherever it is. Replies are well-formed MTOM messages.
using System;
using System.IO;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml;

namespace FileUploadServiceStandIn
{
	public sealed class MtomReaderBindingElement : MessageEncodingBindingElement
	{
		/// <summary>
		/// Setting MessageVersion has no effect: it stays SOAP 1.2 with WS-Addressing 1.0, whereas
		/// WCF's own encoding binding elements keep the version they are given.
		/// </summary>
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
			/// <summary>
			/// Any content type is accepted, whereas WCF's MTOM encoder checks the media type
			/// first.
			/// </summary>
			public override bool IsContentTypeSupported(string contentType) => true;

			public override Message ReadMessage(ArraySegment<byte> buffer, BufferManager bufferManager, string contentType)
			{
				var stream = new MemoryStream(buffer.Array, buffer.Offset, buffer.Count);
				string header = (contentType != null && contentType.Contains("boundary")) ? contentType : null;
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
