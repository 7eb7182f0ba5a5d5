using System.Xml;
using System.Xml.Serialization;

namespace BrightAuthor
{
    public class MRSSImageTemplateItem : TemplateItem
    {

        public MRSSImageTemplateItem()
            :
            base()
        {
        }

        /// <summary>
        /// Builds a new instance and passes it to base.Copy, whose result is returned.
        /// </summary>
        public override object Copy()
        {
            MRSSImageTemplateItem newItem = new MRSSImageTemplateItem();
            return base.Copy(newItem);
        }

        public override bool IsEqual(object obj)
        {
            var retVal = false;

            // Requires an exact runtime type match, so a different TemplateItem subclass never
            // compares equal; equality then rests on base.IsEqual.
            if (obj != null && this.GetType() == obj.GetType())
            {
                var itemToCompare = (MRSSImageTemplateItem)obj;
                retVal = base.IsEqual(obj);
            }

            return retVal;
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
            // The base class output is nested inside this element, so WriteEndElement must follow
            // the base write.
            writer.WriteStartElement("mrssImageTemplateItem");

            base.WriteToXml(writer, publish);

            writer.WriteEndElement();
        }

        public static MRSSImageTemplateItem ReadXml(XmlReader reader)
        {
            var htmlImageTemplateItem = new MRSSImageTemplateItem();

            // Reads while nodes are elements or whitespace; any other node, such as an end tag,
            // stops the loop, and each local name goes to TemplateItem.ReadXml to fill the item.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                var localName = reader.LocalName;

                TemplateItem.ReadXml(reader, htmlImageTemplateItem, localName);
            }

            return htmlImageTemplateItem;
        }
    }
}
