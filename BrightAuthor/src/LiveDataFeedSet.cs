using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The live data feeds of a presentation, by name.
    /// </summary>
    public class LiveDataFeedSet
    {
        private Dictionary<string, LiveDataFeed> _liveDataFeeds = new Dictionary<string, LiveDataFeed>();

        public Dictionary<string, LiveDataFeed> LiveDataFeeds
        {
            get { return _liveDataFeeds; }
        }

        /// <summary>
        /// Null when no feed has the name.
        /// </summary>
        public LiveDataFeed GetLiveDataFeed(string liveDataFeedName)
        {
            LiveDataFeed liveDataFeed = null;
            if (liveDataFeedName != null)
                _liveDataFeeds.TryGetValue(liveDataFeedName, out liveDataFeed);
            return liveDataFeed;
        }

        /// <summary>
        /// Adds or replaces the feed of that name.
        /// </summary>
        public void AddLiveDataFeed(LiveDataFeed liveDataFeed)
        {
            _liveDataFeeds[liveDataFeed.Name] = liveDataFeed;
        }

        /// <summary>
        /// Maps a name recorded before renames to the feed's current name; a name no feed had is
        /// returned as it is.
        /// </summary>
        public string UpdateLiveDataFeedName(string originalLiveDataFeedName)
        {
            foreach (LiveDataFeed liveDataFeed in _liveDataFeeds.Values)
            {
                if (liveDataFeed.OriginalName == originalLiveDataFeedName)
                    return liveDataFeed.Name;
            }
            return originalLiveDataFeedName;
        }

        public LiveDataFeedSet Clone()
        {
            LiveDataFeedSet liveDataFeedSet = new LiveDataFeedSet();
            foreach (KeyValuePair<string, LiveDataFeed> entry in _liveDataFeeds)
            {
                liveDataFeedSet._liveDataFeeds.Add(entry.Key, entry.Value.Clone());
            }
            return liveDataFeedSet;
        }

        public bool IsEqual(object obj)
        {
            LiveDataFeedSet liveDataFeedSet = obj as LiveDataFeedSet;
            if (liveDataFeedSet == null || liveDataFeedSet._liveDataFeeds.Count != _liveDataFeeds.Count)
                return false;

            foreach (KeyValuePair<string, LiveDataFeed> entry in _liveDataFeeds)
            {
                LiveDataFeed other;
                if (!liveDataFeedSet._liveDataFeeds.TryGetValue(entry.Key, out other) || !entry.Value.IsEqual(other))
                    return false;
            }
            return true;
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("liveDataFeeds");
            foreach (LiveDataFeed liveDataFeed in _liveDataFeeds.Values)
            {
                liveDataFeed.WriteToXml(writer, publish);
            }
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the liveDataFeeds start element. A name read twice keeps the last.
        /// </summary>
        public static LiveDataFeedSet ReadXml(XmlReader reader)
        {
            LiveDataFeedSet liveDataFeedSet = new LiveDataFeedSet();
            if (reader.IsEmptyElement)
                return liveDataFeedSet;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "liveDataFeed")
                    liveDataFeedSet.AddLiveDataFeed(LiveDataFeed.ReadXml(reader));
            }
            return liveDataFeedSet;
        }
    }
}
