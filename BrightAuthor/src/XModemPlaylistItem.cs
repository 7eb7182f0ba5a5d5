/*
 * Describes a playlist item that pairs a file with serial-port and retry-count settings, all kept
 * as strings. The constructor takes small and large icons from the application resources and draws
 * a random unique ID. WriteToXml emits an xModemItem element with a file child and serialPort and
 * numberOfRetries children, which ReadXml parses back into a new item. Publish adds the file to
 * the list of files to publish.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;
using System.IO;
using System.Collections.Generic;

namespace BrightAuthor
{
	public class XModemPlaylistItem : FilePlaylistItem
	{
		public string SerialPort { get; set; }
		public string NumberOfRetries { get; set; }
		private Image _thumbnail;

        public XModemPlaylistItem(string fileName, string filePath, string serialPort, string numberOfRetries)
        {
            FileName = fileName;
            _filePath = filePath;

            SerialPort = serialPort;
            NumberOfRetries = numberOfRetries;

            _uniqueID = UniqueIDRandom.Next();

            _iconImage = (Image)System.Windows.Application.Current.FindResource("icon_mediaSmall_xmodem");
            _thumbnail = (Image)System.Windows.Application.Current.FindResource("icon_mediaLarge_xmodem");
        }
        

        public override object Clone()
        {
            // Builds a fresh item from the four settings, then returns whatever the inherited Copy
            // produces from it.
            XModemPlaylistItem playlistItem = new XModemPlaylistItem(FileName, FilePath, SerialPort, NumberOfRetries);
            return Copy(playlistItem);
        }
        
		/// <summary>
		/// Unlike Clone, this skips Copy: the new item keeps a freshly drawn unique ID and shares
		/// this item's thumbnail image.
		/// </summary>
		public override object CloneWithNewUniqueID()
		{
			XModemPlaylistItem playlistItem = new XModemPlaylistItem(FileName, FilePath, SerialPort, NumberOfRetries);

            playlistItem._uniqueID = UniqueIDRandom.Next();
			      
			playlistItem._thumbnail = _thumbnail;

			return playlistItem;
        }
        
		public override bool IsEqual(object obj)
		{
			// An exact type match is required, so an instance of a subclass never counts as equal.
			if (obj == null || GetType() != obj.GetType())
				return false;

			XModemPlaylistItem playlistItem = (XModemPlaylistItem)obj;

			// Strings are compared by value; only when all four match is the decision passed to
			// the base comparison.
			if (	(playlistItem.FileName != FileName) ||
					(playlistItem.FilePath != FilePath) ||
					(playlistItem.SerialPort != SerialPort) ||
					(playlistItem.NumberOfRetries != NumberOfRetries) )
				return false;

			return base.IsEqual(obj);
        }
        
		public override string Description()
		{
			return "XModem";
        }


        public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string FilePath
		{
			get { return _filePath; }
			set {_filePath = value;}
		}

		public override ImageSource Thumbnail
		{
			get { return _thumbnail.Source; }
			// The setter discards assigned values, so the thumbnail comes only from the resources
			// or from a clone.
			set{}
        }

		public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
		{
			writer.WriteStartElement("xModemItem");

            writer.WriteStartElement("file");

            // FileInfo is used only to take the file name without its directory.
            FileInfo fileInfo = new FileInfo(_filePath);
            writer.WriteAttributeString("name", fileInfo.Name);
            
			// Unpublished XML keeps the full local path; published XML carries a CRC16 of the
			// whole file in unpadded uppercase hex instead, so 0x0ABC is written as "ABC".
			if(!publish)
				writer.WriteAttributeString("path", _filePath);
			else
			{
                byte[] bytes = System.IO.File.ReadAllBytes(_filePath);
                UInt16 crc16 = CRC16.ComputeCRC16(bytes, (UInt32)bytes.Length);
                writer.WriteAttributeString("crc16", crc16.ToString("X"));
			}

            writer.WriteEndElement();

            writer.WriteElementString("serialPort", SerialPort);
			writer.WriteElementString("numberOfRetries", NumberOfRetries);

			writer.WriteEndElement();
		}

		public static XModemPlaylistItem ReadXml(XmlReader reader)
		{
			string fileName = "";
			string filePath = "";

			// When their elements are absent, port and retry count stay at "0".
			string serialPort = "0";
			string numberOfRetries = "0";

			while (reader.Read())
			{
				// Reading stops at the first node that is neither an element nor whitespace, such
				// as the enclosing end tag.
				if (reader.NodeType != System.Xml.XmlNodeType.Element && reader.NodeType != System.Xml.XmlNodeType.Whitespace)
					break;

				switch (reader.LocalName)
				{
                    case "file":
                        fileName = reader.GetAttribute("name");
                        filePath = reader.GetAttribute("path");
                        break;

					case "serialPort":
						serialPort = reader.ReadString();
						break;

					case "numberOfRetries":
						numberOfRetries = reader.ReadString();
						break;
				}
			}

			// Returning null on an empty name or path lets the caller drop the entry.
			if (fileName == "" || filePath == "")
				return null;

			XModemPlaylistItem playlistItem = new XModemPlaylistItem(fileName, filePath, serialPort, numberOfRetries);

			return playlistItem;
		}

		public override void Publish(List<PublishFile> publishFiles)
		{
			// Only a non-empty path is published; FileNameWithoutSuffix gets the full name,
			// extension included.
			if(_filePath != String.Empty)
			{
                FileInfo fileInfo = new FileInfo(FilePath);
                publishFiles.Add(new PublishFile{FileName = fileInfo.Name, FileNameWithoutSuffix = fileInfo.Name, FilePath = FilePath, FileIsLocal = true});
            }
		}
	}
}
