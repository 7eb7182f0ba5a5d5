/*
 * Base for template text items whose text comes from a named live data feed. It holds the feed
 * name, adds it to copy, equality and XML handling, resolves the feed's URL from a feed set, and
 * judges which uses of its feed are allowed. Subclasses create the instance in their own Copy and
 * pass it to Copy(object) here, which fills the feed name and hands on to TextTemplateItem.
 */
namespace BrightAuthor
{
    public abstract class LiveTextDataEntryTemplateItem : TextTemplateItem
    {
        public string LiveDataFeedName { get; set; }

        /// <summary>
        /// Runtime text only: it is not copied, compared or written to XML.
        /// </summary>
        private string _currentText = string.Empty;

        /// <summary>
        /// obj is the new subclass instance created by the caller's Copy(); anything that is not a
        /// LiveTextDataEntryTemplateItem makes the cast throw.
        /// </summary>
        public override object Copy( object obj )
        {
            LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem = (LiveTextDataEntryTemplateItem)obj;

            liveTextDataEntryTemplateItem.LiveDataFeedName = LiveDataFeedName;

            return base.Copy(liveTextDataEntryTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((LiveTextDataEntryTemplateItem)obj).LiveDataFeedName != LiveDataFeedName)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            // Written as a bare element with no wrapper of its own, because the subclass writer
            // has already opened the enclosing element.
            writer.WriteElementString("liveDataFeedName", LiveDataFeedName);

            base.WriteToXml(writer, publish);
        }

        /// <summary>
        /// Hides TextTemplateItem.ReadXml; it handles only liveDataFeedName and passes every other
        /// element name down to the text item reader.
        /// </summary>
        public new static void ReadXml(System.Xml.XmlReader reader, LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem, string localName)
        {
            if (localName == "liveDataFeedName")
            {
                liveTextDataEntryTemplateItem.LiveDataFeedName = reader.ReadString();
            }
            else
            {
                TextTemplateItem.ReadXml(reader, liveTextDataEntryTemplateItem, localName);
            }
        }

        public string GetLiveTextDataUrlValue(LiveDataFeedSet liveDataFeedSet)
        {
            string urlValue = string.Empty;

            // Returns an empty string when no feed in the set has this name.
            LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(LiveDataFeedName);

            if (liveDataFeed != null)
            {
                urlValue = liveDataFeed.GetUrlValue();
            }

            return urlValue;
        }

        public string CurrentText
        {
            get { return _currentText; }
            set { _currentText = value; }
        }

        public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            // Only the feed this item names is restricted, to Text, MRSS or MRSSWith4K usage; e.g.
            // asking about another usage for that feed returns false, while any other feed always
            // returns true.
            if (liveDataFeed.Name == LiveDataFeedName)
            {
                return dataFeedUsage == LiveDataFeed.DataFeedUsage.Text ||
                    dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSS ||
                    dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSSWith4K;
            }
            return true;
        }
    }
}
