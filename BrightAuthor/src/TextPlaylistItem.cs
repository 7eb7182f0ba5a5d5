/*
 * Describes a text file of the library for a ticker zone: it writes and reads the file's name and
 * path as a textFileItem element. When publishing it leaves out the path and adds the file to the
 * list of files sent with the presentation. Thumbnail and icon come from the application's
 * resources.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A text file of the media library shown in a ticker zone; the file is published with the
    /// presentation.
    /// </summary>
    public class TextPlaylistItem : FilePlaylistItem
    {
        public TextPlaylistItem(string fileName, string filePath)
        {
            FileName = fileName;
            _filePath = filePath;
            _uniqueID = new System.Random().Next();
        }

        public override bool IsEqual(object obj)
        {
            TextPlaylistItem item = obj as TextPlaylistItem;
            // Equal only when both file name and local path match and the base comparison also
            // agrees.
            return item != null && item._fileName == _fileName && item._filePath == _filePath && base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "Text";
        }

        public override ImageSource Thumbnail
        {
            get { return ((Image)Application.Current.TryFindResource("icon_mediaLarge_text")).Source; }
        }

        public override ImageSource Icon
        {
            get { return ((Image)Application.Current.TryFindResource("icon_mediaSmall_text")).Source; }
            set { }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("textFileItem");
            writer.WriteStartElement("file");
            writer.WriteAttributeString("name", _fileName);
            // The local path goes only into saved projects; a published presentation names the
            // file alone.
            if (!publish)
                writer.WriteAttributeString("path", _filePath);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// The reader is on the textFileItem start element; reads up to its end tag.
        /// </summary>
        public static new TextPlaylistItem ReadXml(XmlReader reader)
        {
            TextPlaylistItem item = new TextPlaylistItem(string.Empty, string.Empty);
            // Stops at the first node that is neither an element nor whitespace, normally the end
            // tag of textFileItem.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "file")
                {
                    item.FileName = reader.GetAttribute("name");
                    // A published file has no path attribute, so the path is then null.
                    item._filePath = reader.GetAttribute("path");
                }
            }
            return item;
        }

        public override void Publish(List<PublishFile> publishFiles)
        {
            PublishFile publishFile = new PublishFile();
            // The file name fills both name fields; the path and local flag come from the base
            // item.
            publishFile.FileName = FileName;
            publishFile.FileNameWithoutSuffix = FileName;
            publishFile.FilePath = FilePath;
            publishFile.FileIsLocal = FileIsLocal;
            publishFiles.Add(publishFile);
        }
    }
}
