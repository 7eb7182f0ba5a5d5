using System;
using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The playlist of a zone. A non-interactive one plays its items in order; an interactive
    /// one is a set of states joined by events, which the interactive files add to this class.
    /// </summary>
    public partial class ZonePlaylist : Playlist
    {
        public ZonePlaylist(string name) : base(name)
        {
        }

        public bool IsInteractive { get; set; }

        public override bool IsEmpty()
        {
            bool isEmpty = base.IsEmpty();
            IsEmptyInteractive(ref isEmpty);
            return isEmpty;
        }

        /// <summary>
        /// Makes the playlist interactive; the interactive files turn the items into states.
        /// </summary>
        public void ConvertToInteractive()
        {
            IsInteractive = true;
            ConvertItemsToStates();
        }

        /// <summary>
        /// Makes the playlist a plain list again. Its states and events are not kept, so it
        /// starts empty.
        /// </summary>
        public void ConvertToNonInteractive()
        {
            ClearStates();
            Items.Clear();
            IsInteractive = false;
        }

        /// <summary>
        /// Adds the media files the playlist plays, by file name with their paths.
        /// </summary>
        public void GetMediaFiles(Dictionary<string, string> mediaFiles)
        {
            foreach (PlaylistItem playlistItem in Items)
            {
                AddMediaFile(playlistItem, mediaFiles);
            }
            GetStateMediaFiles(mediaFiles);
        }

        protected static void AddMediaFile(PlaylistItem playlistItem, Dictionary<string, string> mediaFiles)
        {
            FilePlaylistItem filePlaylistItem = playlistItem as FilePlaylistItem;
            if (filePlaylistItem != null && !String.IsNullOrEmpty(filePlaylistItem.FileName) && !mediaFiles.ContainsKey(filePlaylistItem.FileName))
                mediaFiles.Add(filePlaylistItem.FileName, filePlaylistItem.FilePath);
        }

        /// <summary>
        /// Lets the interactive files add the media files of the states.
        /// </summary>
        partial void GetStateMediaFiles(Dictionary<string, string> mediaFiles);

        partial void IsEmptyInteractive(ref bool isEmpty);
        partial void ConvertItemsToStates();
        partial void ClearStates();

        /// <summary>
        /// A copy with clones of the items, so editing it leaves this playlist as it is.
        /// </summary>
        public ZonePlaylist Copy()
        {
            ZonePlaylist zonePlaylist = new ZonePlaylist(Name);
            zonePlaylist.IsInteractive = IsInteractive;
            foreach (PlaylistItem playlistItem in Items)
            {
                zonePlaylist.Items.Add((PlaylistItem)playlistItem.Clone());
            }
            CopyInteractive(zonePlaylist);
            return zonePlaylist;
        }

        /// <summary>
        /// Lets the interactive files copy the states and events they add.
        /// </summary>
        partial void CopyInteractive(ZonePlaylist zonePlaylist);

        /// <summary>
        /// Lets the interactive files compare the states and events they add.
        /// </summary>
        partial void IsEqualInteractive(ZonePlaylist zonePlaylist, ref bool isEqual);

        public override bool IsEqual(object obj)
        {
            if (!base.IsEqual(obj))
                return false;

            ZonePlaylist zonePlaylist = (ZonePlaylist)obj;
            if (zonePlaylist.IsInteractive != IsInteractive)
                return false;

            bool isEqual = true;
            IsEqualInteractive(zonePlaylist, ref isEqual);
            return isEqual;
        }

        #region Presentation file

        /// <summary>
        /// Writes the playlist element: name, kind and the items in order; the interactive files
        /// write the states and events of an interactive playlist.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish, Sign sign)
        {
            writer.WriteStartElement("playlist");
            writer.WriteElementString("name", Name);
            writer.WriteElementString("type", IsInteractive ? "interactive" : "non-interactive");

            writer.WriteStartElement("items");
            foreach (PlaylistItem playlistItem in Items)
            {
                WriteItemXml(writer, publish, sign, playlistItem);
            }
            writer.WriteEndElement(); // items

            WriteInteractiveXml(writer, publish, sign);

            writer.WriteEndElement(); // playlist
        }

        private static void WriteItemXml(XmlTextWriter writer, bool publish, Sign sign, PlaylistItem playlistItem)
        {
            MediaPlaylistItem mediaPlaylistItem = playlistItem as MediaPlaylistItem;
            if (mediaPlaylistItem != null)
                mediaPlaylistItem.WriteToXml(writer, publish, sign, null);
            else
                playlistItem.WriteToXml(writer, publish);
        }

        /// <summary>
        /// Lets the interactive files write the states and events of the playlist.
        /// </summary>
        partial void WriteInteractiveXml(XmlTextWriter writer, bool publish, Sign sign);

        /// <summary>
        /// Lets the interactive files read an element of the playlist that they wrote.
        /// </summary>
        partial void ReadInteractiveXml(XmlElement element, Zone zone, Sign sign);

        /// <summary>
        /// Reads a playlist element. Items of a kind that cannot be read are left out.
        /// </summary>
        public static ZonePlaylist ReadXml(XmlElement playlistElement, Zone zone, Sign sign)
        {
            XmlElement nameElement = playlistElement["name"];
            ZonePlaylist zonePlaylist = new ZonePlaylist(nameElement == null ? "" : nameElement.InnerText);

            foreach (XmlNode node in playlistElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;

                switch (element.Name)
                {
                    case "name":
                        break;
                    case "type":
                        zonePlaylist.IsInteractive = element.InnerText == "interactive";
                        break;
                    case "items":
                        foreach (XmlNode itemNode in element.ChildNodes)
                        {
                            if (!(itemNode is XmlElement))
                                continue;

                            PlaylistItem playlistItem = PlaylistItem.ReadXml(IndentedReader(itemNode), zone);
                            if (playlistItem != null)
                                zonePlaylist.Items.Add(playlistItem);
                        }
                        break;
                    default:
                        zonePlaylist.ReadInteractiveXml(element, zone, sign);
                        break;
                }
            }

            return zonePlaylist;
        }

        /// <summary>
        /// A reader on an indented copy of the node, standing on its element: the items' readers
        /// step over the white space between elements.
        /// </summary>
        private static XmlReader IndentedReader(XmlNode node)
        {
            System.IO.StringWriter sw = new System.IO.StringWriter();
            XmlTextWriter writer = new XmlTextWriter(sw) { Formatting = Formatting.Indented };
            node.WriteTo(writer);
            writer.Close();
            XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(sw.ToString()));
            reader.MoveToContent();
            return reader;
        }

        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
