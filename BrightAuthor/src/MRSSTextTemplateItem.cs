/*
 * Text template item that adds an ElementName string to the widgets and geometry of its base
 * classes. Copy, IsEqual and WriteToXml handle ElementName and then defer to the base chain.
 * ReadXml claims the elementName element and sends any other name to TextTemplateItem.ReadXml. It
 * does not override GetPlaybackTemplateItem, so the base result of null applies.
 */
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class MRSSTextTemplateItem : TextTemplateItem
	{
		public string ElementName { get; set; }

        public override object Copy()
        {
			MRSSTextTemplateItem mrssTextTemplateItem = new MRSSTextTemplateItem();
			mrssTextTemplateItem.ElementName = ElementName;
            return base.Copy(mrssTextTemplateItem);
        }

		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

            MRSSTextTemplateItem mrssTextTemplateItem = (MRSSTextTemplateItem)obj;
			if (mrssTextTemplateItem.ElementName != ElementName)
			{
				return false;
			}

            return base.IsEqual(obj);
        }

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("mrssTextTemplateItem");
			writer.WriteElementString("elementName", ElementName);
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
		}

		public static MRSSTextTemplateItem ReadXml(XmlReader reader)
		{
			MRSSTextTemplateItem mrssTextTemplateItem = new MRSSTextTemplateItem();
			while (reader.Read())
			{
				// Ends at the first node that is neither an element nor whitespace, such as the
				// closing tag of the item.
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "elementName":
						// The element's text becomes ElementName as read, with no trimming or
						// checking.
						mrssTextTemplateItem.ElementName = reader.ReadString();
						break;

					default:
						TextTemplateItem.ReadXml(reader, mrssTextTemplateItem, reader.LocalName);
						break;
				}
			}

			return mrssTextTemplateItem;
		}
    }
}
