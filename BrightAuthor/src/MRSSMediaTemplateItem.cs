/*
 * Template item with no fields of its own: it only wraps the geometry its base class writes and
 * reads in an mrssMediaTemplateItem element. After the type check, Copy and IsEqual defer wholly
 * to TemplateItem. ReadXml sends every child element to TemplateItem.ReadXml. It does not override
 * GetPlaybackTemplateItem, so it gets the base result of null.
 */
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
    public class MRSSMediaTemplateItem : TemplateItem
    {
        public override object Copy()
        {
            MRSSMediaTemplateItem mrssMediaTemplateItem = new MRSSMediaTemplateItem();
            return base.Copy(mrssMediaTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("mrssMediaTemplateItem");
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
        }

        public static MRSSMediaTemplateItem ReadXml(XmlReader reader)
        {
            MRSSMediaTemplateItem mrssMediaTemplateItem = new MRSSMediaTemplateItem();
            while (reader.Read())
            {
                // Reading stops at the first node that is neither an element nor whitespace, such
                // as the item's closing tag.
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace)
                {
                    break;
                }

                switch (reader.LocalName)
                {
                    default:
                        TemplateItem.ReadXml(reader, mrssMediaTemplateItem, reader.LocalName);
                        break;
                }
            }

            return mrssMediaTemplateItem;
        }
    }
}
