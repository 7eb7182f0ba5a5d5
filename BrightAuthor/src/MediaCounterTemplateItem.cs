/*
 * Text template item that adds a FileName string to the widgets and geometry of its base classes.
 * Copy, IsEqual and WriteToXml handle FileName first and then go up the base chain. ReadXml claims
 * fileName and passes every other element name to TextTemplateItem.ReadXml. For preview,
 * GetPlaybackTemplateItem builds a PlaybackMediaCounterTemplateItem from this item and the zone.
 */
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class MediaCounterTemplateItem : TextTemplateItem
	{
		public string FileName { get; set; }

        public override object Copy()
        {
			MediaCounterTemplateItem mediaCounterTemplateItem = new MediaCounterTemplateItem();
			mediaCounterTemplateItem.FileName = FileName;
            // base.Copy fills in widgets and geometry on the same new instance and returns it.
            return base.Copy(mediaCounterTemplateItem);
        }

		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

            MediaCounterTemplateItem mediaCounterTemplateItem = (MediaCounterTemplateItem)obj;
			if (mediaCounterTemplateItem.FileName != FileName)
			{
				return false;
			}

            return base.IsEqual(obj);
        }

		public override PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return new PlaybackMediaCounterTemplateItem(this, playbackZone);
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
			writer.WriteStartElement("mediaCounterTemplateItem");
			writer.WriteElementString("fileName", FileName);
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
        }

		public static MediaCounterTemplateItem ReadXml(XmlReader reader)
        {
			MediaCounterTemplateItem mediaCounterTemplateItem = new MediaCounterTemplateItem();
			while (reader.Read())
			{
				// The loop ends at the first node that is neither an element nor whitespace, such
				// as the item's closing tag.
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "fileName":
						mediaCounterTemplateItem.FileName = reader.ReadString();
						break;

					default:
						TextTemplateItem.ReadXml(reader, mediaCounterTemplateItem, reader.LocalName);
						break;
				}
			}

			return mediaCounterTemplateItem;
		}
    }
}
