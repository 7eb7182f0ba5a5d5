/*
 * Text template item linked to live data feeds by name. It holds an id, an element name, a display
 * time kept as a string and an ordered list of feed names. DataFeedDataUsageLegal lets the item
 * restrict how a listed feed may be used. Copy, IsEqual and WriteToXml handle these fields before
 * passing widgets and geometry up the base chain. ReadXml rebuilds them from child elements and
 * sends all other names to TextTemplateItem.ReadXml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class SimpleRSSTextTemplateItem : TextTemplateItem
	{
		public string Id { get; set; }
		public string ElementName { get; set; }
		public string DisplayTime
		{
			get { return _displayTime; }
			set { _displayTime = value; }
		}
		public List<string> RSSLiveDataFeedNames
		{
			get { return _rssLiveDataFeedNames; }
			set { _rssLiveDataFeedNames = value; }
		}
		/// <summary>
		/// The display time defaults to the string "5" and is never parsed here, so any text read
		/// from XML is kept as is.
		/// </summary>
		private string _displayTime = "5";
        private List<string> _rssLiveDataFeedNames = new List<string>();

        /// <summary>
        /// A feed missing from the list returns true; a listed feed is legal only for RSS, MRSS
        /// or MRSSWith4K usage.
        /// </summary>
        public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            // Names are matched by exact, case-sensitive equality with the feed's Name. The first
            // match decides the result.
            foreach (string liveDataFeedName in RSSLiveDataFeedNames)
            {
                if (liveDataFeedName == liveDataFeed.Name)
                {
                    return dataFeedUsage == LiveDataFeed.DataFeedUsage.RSS ||
                           dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSS ||
                           dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSSWith4K;
                }
            }

            return true;
        }

        public override object Copy()
        {
			SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = new SimpleRSSTextTemplateItem();
			simpleRSSTextTemplateItem.Id = Id;
			simpleRSSTextTemplateItem.ElementName = ElementName;
			simpleRSSTextTemplateItem.DisplayTime = DisplayTime;
			// The copy gets its own list filled with the same names, so adding to or removing from
			// one item's list leaves the other unchanged.
			simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Clear();
			foreach (string rssLiveDataFeedName in RSSLiveDataFeedNames)
			{
				simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Add(rssLiveDataFeedName);
			}
            return base.Copy(simpleRSSTextTemplateItem);
        }

		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = (SimpleRSSTextTemplateItem)obj;
			if (simpleRSSTextTemplateItem.Id != Id ||
				simpleRSSTextTemplateItem.ElementName != ElementName ||
				simpleRSSTextTemplateItem.DisplayTime != DisplayTime)
			{
				return false;
			}

			// The lists are compared by count and then position by position, so [a, b] and [b, a]
			// are unequal.
			if (simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Count != RSSLiveDataFeedNames.Count)
			{
				return false;
			}

			for (int i = 0 ; i < simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Count ; i++)
			{
				if (simpleRSSTextTemplateItem.RSSLiveDataFeedNames[i] != RSSLiveDataFeedNames[i])
				{
					return false;
				}
			}

            return base.IsEqual(obj);
        }

		public override PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return new PlaybackSimpleRSSTextTemplateItem(this, playbackZone);
		}

        public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("simpleRSSTextTemplateItem");
			writer.WriteElementString("id", Id);
			writer.WriteElementString("elementName", ElementName);
			writer.WriteElementString("displayTime", DisplayTime);
			// Each name becomes its own rssLiveDataFeedName element, and ReadXml collects every
			// such element in document order. A null list would throw here, as it would in Copy
			// and IsEqual.
			foreach (string rssLiveDataFeedName in RSSLiveDataFeedNames)
			{
				writer.WriteElementString("rssLiveDataFeedName", rssLiveDataFeedName);
			}
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
		}

		public static SimpleRSSTextTemplateItem ReadXml(XmlReader reader)
		{
			SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = new SimpleRSSTextTemplateItem();
			while (reader.Read())
			{
				// Stops at the first node that is neither an element nor whitespace, normally the
				// item's closing tag.
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "id":
						simpleRSSTextTemplateItem.Id = reader.ReadString();
						break;

					case "elementName":
						simpleRSSTextTemplateItem.ElementName = reader.ReadString();
						break;

					case "displayTime":
						simpleRSSTextTemplateItem.DisplayTime = reader.ReadString();
						break;

					case "rssLiveDataFeedName":
						// Names are appended to the list that starts empty, so duplicates in the
						// XML are kept.
						simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Add(reader.ReadString());
						break;

					default:
						TextTemplateItem.ReadXml(reader, simpleRSSTextTemplateItem, reader.LocalName);
						break;
				}
			}

			return simpleRSSTextTemplateItem;
		}
    }
}
