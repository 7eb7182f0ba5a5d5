using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A state that plays the file of a table chosen by a key at run time (from a UDP event or a
    /// user variable): the media type ("video", "image" or "audio"), the table or the feed that
    /// gives it, and the file played when the key matches none.
    /// </summary>
    public class PlayFilePlaylistItem : MediaPlaylistItem
    {
        private Image _thumbnailImage;

        public PlayFilePlaylistItem(string mediaType, string name)
        {
            MediaType = mediaType;
            FileName = name;
            SlideTransition = "";
            FilesTable = new Dictionary<string, FileTableEntry>();
            SpecifyLocalFiles = true;
            DefaultMediaFilePath = "";
            DefaultMediaFileName = "";
            LiveDataFeedName = "";

            _uniqueID = UniqueIDRandom.Next();

            string icon = mediaType == "image" ? "images" : mediaType;
            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_" + icon);
            _thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_" + (mediaType == "image" ? "imageList" : mediaType));
        }

        public string MediaType { get; private set; }
        public override string SlideTransition { get; set; }

        /// <summary>
        /// The files by key; used when SpecifyLocalFiles, else the live data feed gives them.
        /// </summary>
        public Dictionary<string, FileTableEntry> FilesTable { get; set; }

        public bool SpecifyLocalFiles { get; set; }
        public bool UseDefaultMedia { get; set; }
        public string DefaultMediaFilePath { get; set; }
        public string DefaultMediaFileName { get; set; }
        public bool UseUserVariable { get; set; }
        public UserVariable UserVariable { get; set; }
        public string LiveDataFeedName { get; set; }

        public override ImageSource Thumbnail
        {
            get { return _thumbnailImage == null ? null : _thumbnailImage.Source; }
            set { }
        }

        public override string Description()
        {
            return "Play File: " + FileName;
        }

        public override object Clone()
        {
            PlayFilePlaylistItem item = new PlayFilePlaylistItem(MediaType, FileName);
            item.SlideTransition = SlideTransition;
            foreach (KeyValuePair<string, FileTableEntry> entry in FilesTable)
            {
                FileTableEntry fileTableEntry = entry.Value;
                item.FilesTable.Add(entry.Key, new FileTableEntry
                {
                    Key = fileTableEntry.Key,
                    FileName = fileTableEntry.FileName,
                    FilePath = fileTableEntry.FilePath,
                    FileType = fileTableEntry.FileType,
                    VideoDisplayMode = fileTableEntry.VideoDisplayMode,
                    UDPEvent = fileTableEntry.UDPEvent == null ? null : (UDPEvent)fileTableEntry.UDPEvent.Clone()
                });
            }
            item.SpecifyLocalFiles = SpecifyLocalFiles;
            item.UseDefaultMedia = UseDefaultMedia;
            item.DefaultMediaFilePath = DefaultMediaFilePath;
            item.DefaultMediaFileName = DefaultMediaFileName;
            item.UseUserVariable = UseUserVariable;
            item.UserVariable = UserVariable;
            item.LiveDataFeedName = LiveDataFeedName;
            return Copy(item);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            PlayFilePlaylistItem item = (PlayFilePlaylistItem)obj;
            if (item.MediaType != MediaType || item.FileName != FileName || item.SlideTransition != SlideTransition ||
                item.SpecifyLocalFiles != SpecifyLocalFiles || item.UseDefaultMedia != UseDefaultMedia ||
                item.DefaultMediaFilePath != DefaultMediaFilePath || item.DefaultMediaFileName != DefaultMediaFileName ||
                item.UseUserVariable != UseUserVariable || item.LiveDataFeedName != LiveDataFeedName ||
                (item.UserVariable == null ? null : item.UserVariable.Name) != (UserVariable == null ? null : UserVariable.Name) ||
                item.FilesTable.Count != FilesTable.Count)
            {
                return false;
            }

            foreach (KeyValuePair<string, FileTableEntry> entry in FilesTable)
            {
                FileTableEntry other;
                if (!item.FilesTable.TryGetValue(entry.Key, out other) || other.FilePath != entry.Value.FilePath ||
                    other.FileType != entry.Value.FileType || other.VideoDisplayMode != entry.Value.VideoDisplayMode ||
                    (other.UDPEvent == null ? entry.Value.UDPEvent != null : !other.UDPEvent.IsEqual(entry.Value.UDPEvent)))
                {
                    return false;
                }
            }

            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The table's files and the default file, as Replace Media Files lists them (from Publish).
        /// </summary>
        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            string newFilePath;
            foreach (FileTableEntry fileTableEntry in FilesTable.Values)
            {
                if (fileTableEntry.FilePath != null && replacementFiles.TryGetValue(fileTableEntry.FilePath, out newFilePath) && newFilePath != String.Empty)
                {
                    fileTableEntry.FilePath = newFilePath;
                    fileTableEntry.FileName = System.IO.Path.GetFileName(newFilePath);
                }
            }
            if (!String.IsNullOrEmpty(DefaultMediaFilePath) && replacementFiles.TryGetValue(DefaultMediaFilePath, out newFilePath) && newFilePath != String.Empty)
            {
                DefaultMediaFilePath = newFilePath;
                DefaultMediaFileName = System.IO.Path.GetFileName(newFilePath);
            }
        }

        /// <summary>
        /// The feed that names the files when they are not given here.
        /// </summary>
        public override List<string> GetLiveDataFeedsInUse()
        {
            return string.IsNullOrEmpty(LiveDataFeedName) ? new List<string>() : new List<string> { LiveDataFeedName };
        }

        /// <summary>
        /// The variable that picks the file, when one does.
        /// </summary>
        public override List<UserVariable> GetUserVariablesInUse()
        {
            return UseUserVariable && UserVariable != null ? new List<UserVariable> { UserVariable } : new List<UserVariable>();
        }

        /// <summary>
        /// The files of the table, and the default media when it is used.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            foreach (FileTableEntry fileTableEntry in FilesTable.Values)
            {
                string fileName = fileTableEntry.FileName ?? System.IO.Path.GetFileName(fileTableEntry.FilePath);
                publishFiles.Add(new PublishFile { FileName = fileName, FileNameWithoutSuffix = fileName, FilePath = fileTableEntry.FilePath, FileIsLocal = true });
            }
            if (UseDefaultMedia && !String.IsNullOrEmpty(DefaultMediaFilePath))
            {
                publishFiles.Add(new PublishFile { FileName = DefaultMediaFileName, FileNameWithoutSuffix = DefaultMediaFileName, FilePath = DefaultMediaFilePath, FileIsLocal = true });
            }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("playFileItem");
            writer.WriteElementString("name", FileName);
            writer.WriteElementString("mediaType", MediaType);
            writer.WriteElementString("slideTransition", SlideTransition);
            writer.WriteElementString("specifyLocalFiles", UserPreferences.ConvertBoolToString(SpecifyLocalFiles));
            writer.WriteElementString("useDefaultMedia", UserPreferences.ConvertBoolToString(UseDefaultMedia));
            writer.WriteElementString("defaultMediaFileName", DefaultMediaFileName);
            if (!publish)
                writer.WriteElementString("defaultMediaFilePath", DefaultMediaFilePath);
            writer.WriteElementString("useUserVariable", UserPreferences.ConvertBoolToString(UseUserVariable));
            if (UserVariable != null)
                UserVariable.WriteToXml(writer);
            writer.WriteElementString("liveDataFeedName", LiveDataFeedName);

            writer.WriteStartElement("filesTable");
            foreach (KeyValuePair<string, FileTableEntry> entry in FilesTable)
            {
                FileTableEntry fileTableEntry = entry.Value;
                writer.WriteStartElement("file");
                writer.WriteElementString("key", entry.Key);
                writer.WriteElementString("fileName", fileTableEntry.FileName ?? System.IO.Path.GetFileName(fileTableEntry.FilePath));
                if (!publish)
                    writer.WriteElementString("filePath", fileTableEntry.FilePath);
                writer.WriteElementString("fileType", fileTableEntry.FileType);
                writer.WriteElementString("videoDisplayMode", fileTableEntry.VideoDisplayMode);
                if (fileTableEntry.UDPEvent != null)
                    fileTableEntry.UDPEvent.WriteToXml(writer, publish);
                writer.WriteFullEndElement();
            }
            writer.WriteFullEndElement(); // filesTable

            writer.WriteEndElement(); // playFileItem
        }

        public static PlayFilePlaylistItem ReadXml(XmlReader reader)
        {
            string name = "";
            string mediaType = "video";
            PlayFilePlaylistItem item = new PlayFilePlaylistItem(mediaType, name);

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name": item.FileName = reader.ReadString(); break;
                    // made again for its media type, which sets its icons; only the name comes before
                    case "mediaType": item = new PlayFilePlaylistItem(reader.ReadString(), item.FileName); break;
                    case "slideTransition": item.SlideTransition = reader.ReadString(); break;
                    case "specifyLocalFiles": item.SpecifyLocalFiles = UserPreferences.ConvertStringToBool(reader.ReadString()); break;
                    case "useDefaultMedia": item.UseDefaultMedia = UserPreferences.ConvertStringToBool(reader.ReadString()); break;
                    case "defaultMediaFileName": item.DefaultMediaFileName = reader.ReadString(); break;
                    case "defaultMediaFilePath": item.DefaultMediaFilePath = reader.ReadString(); break;
                    case "useUserVariable": item.UseUserVariable = UserPreferences.ConvertStringToBool(reader.ReadString()); break;
                    case "userVariable": item.UserVariable = UserVariable.ReadXml(reader); break;
                    case "liveDataFeedName": item.LiveDataFeedName = reader.ReadString(); break;
                    case "filesTable": ReadFilesTable(reader, item.FilesTable); break;
                }
            }

            return item;
        }

        private static void ReadFilesTable(XmlReader reader, Dictionary<string, FileTableEntry> filesTable)
        {
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName != "file")
                    continue;

                FileTableEntry fileTableEntry = new FileTableEntry();
                while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
                {
                    switch (reader.LocalName)
                    {
                        case "key": fileTableEntry.Key = reader.ReadString(); break;
                        case "fileName": fileTableEntry.FileName = reader.ReadString(); break;
                        case "filePath": fileTableEntry.FilePath = reader.ReadString(); break;
                        case "fileType": fileTableEntry.FileType = reader.ReadString(); break;
                        case "videoDisplayMode": fileTableEntry.VideoDisplayMode = reader.ReadString(); break;
                        case "userEvent": fileTableEntry.UDPEvent = UserEvent.ReadXml(reader) as UDPEvent; break;
                    }
                }
                if (fileTableEntry.Key != null)
                    filesTable[fileTableEntry.Key] = fileTableEntry;
            }
        }
    }
}
