using System;
using System.Globalization;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A feed kept on the network service (a live text or media feed), known by its id there and
    /// read by the player from Url.
    /// </summary>
    public class LiveALROVIKFeed
    {
        public LiveALROVIKFeed()
        {
            Name = string.Empty;
            Url = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }

        public virtual LiveALROVIKFeed Clone()
        {
            return (LiveALROVIKFeed)MemberwiseClone();
        }

        public virtual bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            LiveALROVIKFeed feed = (LiveALROVIKFeed)obj;
            return feed.Id == Id && feed.Name == Name && feed.Url == Url;
        }

        /// <summary>
        /// Writes the feed as an element of the given name.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            writer.WriteElementString("id", Id.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("name", Name);
            writer.WriteElementString("url", Url);
            WriteSpecificXml(writer);
            writer.WriteFullEndElement();
        }

        protected virtual void WriteSpecificXml(XmlTextWriter writer)
        {
        }

        protected virtual void ReadSpecificXml(string localName, string value)
        {
        }

        /// <summary>
        /// The reader is on the feed's start element; fills feed from its children up to its end
        /// tag and returns it.
        /// </summary>
        public static T ReadXml<T>(XmlReader reader, T feed) where T : LiveALROVIKFeed
        {
            if (reader.IsEmptyElement)
                return feed;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                string localName = reader.LocalName;
                string value = reader.ReadString();
                switch (localName)
                {
                    case "id":
                        feed.Id = Int32.Parse(value, CultureInfo.InvariantCulture);
                        break;
                    case "name":
                        feed.Name = value;
                        break;
                    case "url":
                        feed.Url = value;
                        break;
                    default:
                        feed.ReadSpecificXml(localName, value);
                        break;
                }
            }
            return feed;
        }
    }

    /// <summary>
    /// A dynamic playlist of the network service read as a media feed.
    /// </summary>
    public class LiveDynamicPlaylistFeed : LiveALROVIKFeed
    {
        public bool SupportsAudio { get; set; }

        public override bool IsEqual(object obj)
        {
            return base.IsEqual(obj) && ((LiveDynamicPlaylistFeed)obj).SupportsAudio == SupportsAudio;
        }

        protected override void WriteSpecificXml(XmlTextWriter writer)
        {
            writer.WriteElementString("supportsAudio", SupportsAudio.ToString());
        }

        protected override void ReadSpecificXml(string localName, string value)
        {
            if (localName == "supportsAudio")
                SupportsAudio = Boolean.Parse(value);
        }
    }

    /// <summary>
    /// A tagged playlist of the network service read as a media feed; TagMatching says how the
    /// media's tags must match the player's.
    /// </summary>
    public class LiveTaggedPlaylistFeed : LiveALROVIKFeed
    {
        public enum TagMatchingType
        {
            DoNotMatchTags,
            MatchAllMediaTagsToPlayerTags,
            MatchAllPlayerTagsToMediaTags,
            MatchAnyPlayerAndMediaTags
        }

        public TagMatchingType TagMatching { get; set; }

        public override bool IsEqual(object obj)
        {
            return base.IsEqual(obj) && ((LiveTaggedPlaylistFeed)obj).TagMatching == TagMatching;
        }

        protected override void WriteSpecificXml(XmlTextWriter writer)
        {
            writer.WriteElementString("tagMatching", TagMatching.ToString());
        }

        protected override void ReadSpecificXml(string localName, string value)
        {
            if (localName == "tagMatching")
                TagMatching = (TagMatchingType)Enum.Parse(typeof(TagMatchingType), value);
        }
    }
}
