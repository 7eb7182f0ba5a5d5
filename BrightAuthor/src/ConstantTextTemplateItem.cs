/*
 * Text template item that adds a single string, Text, to the widgets and geometry of its base
 * classes. Copy, IsEqual and WriteToXml handle Text first and then pass the rest up the base
 * chain. ReadXml fills Text itself and sends every other child element to
 * TextTemplateItem.ReadXml. GetPlaybackTemplateItem builds a PlaybackConstantTextTemplateItem from
 * this item and the given zone.
 */
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class ConstantTextTemplateItem : TextTemplateItem
	{
		public string Text { get; set; }

        public override object Copy()
        {
			ConstantTextTemplateItem constantTextTemplateItem = new ConstantTextTemplateItem();
			constantTextTemplateItem.Text = Text;
            // base.Copy fills the widgets and geometry into the new instance and returns that same
            // instance, so the result is fully populated.
            return base.Copy(constantTextTemplateItem);
        }

		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

            ConstantTextTemplateItem constantTextTemplateItem = (ConstantTextTemplateItem)obj;
			if (constantTextTemplateItem.Text != Text)
			{
				return false;
			}

            return base.IsEqual(obj);
        }

		public override PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return new PlaybackConstantTextTemplateItem(this, playbackZone);
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("constantTextTemplateItem");
			writer.WriteElementString("text", Text);
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
		}

		public static ConstantTextTemplateItem ReadXml(XmlReader reader)
		{
			ConstantTextTemplateItem constantTextTemplateItem = new ConstantTextTemplateItem();
			while (reader.Read())
			{
				// The loop stops at the first node that is neither an element nor whitespace, such
				// as the item's closing tag. Whitespace nodes have an empty LocalName, so the base
				// readers match nothing for them.
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "text":
						constantTextTemplateItem.Text = reader.ReadString();
						break;

					default:
						TextTemplateItem.ReadXml(reader, constantTextTemplateItem, reader.LocalName);
						break;
				}
			}

			return constantTextTemplateItem;
		}
	}
}
