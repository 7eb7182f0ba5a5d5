/*
 * Adds a title, held as a BSParameterValue, to a live text data entry template item. The title is
 * wired into copy, equality and XML read and write around the LiveTextDataEntryTemplateItem base.
 * It follows the indexed variant's pattern: the title is handled first, and everything else goes
 * to the base, which covers the feed name and the text item fields.
 */
namespace BrightAuthor
{
    public class TitledLiveTextDataEntryTemplateItem : LiveTextDataEntryTemplateItem
    {
        /// <summary>
        /// Starts as an empty BSParameterValue, so an item with no title set can still be copied,
        /// compared and written.
        /// </summary>
        private BSParameterValue _title = new BSParameterValue();

        public BSParameterValue Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public override object Copy()
        {
            TitledLiveTextDataEntryTemplateItem titledLiveTextDataEntryTemplateItem = new TitledLiveTextDataEntryTemplateItem();

            // Clones the title so the copy does not share one BSParameterValue with the original.
            titledLiveTextDataEntryTemplateItem.Title = Title.Clone();

            return base.Copy(titledLiveTextDataEntryTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // The type check above guarantees the cast succeeds; title equality is then decided by
            // BSParameterValue.IsEqual.
            if (!((TitledLiveTextDataEntryTemplateItem)obj).Title.IsEqual(Title))
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("titledLiveTextDataEntryTemplateItem");

            // The title is always written as titleSpec, nested before the base fields inside this
            // item's element.
            writer.WriteStartElement("titleSpec");
            Title.WriteToXml(writer);
            writer.WriteEndElement();

            base.WriteToXml(writer, publish);

            writer.WriteEndElement();
        }

        public static TitledLiveTextDataEntryTemplateItem ReadXml(System.Xml.XmlReader reader)
        {
            TitledLiveTextDataEntryTemplateItem titledLiveTextDataEntryTemplateItem = new TitledLiveTextDataEntryTemplateItem();

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    // A plain title element is wrapped as a text value through SetTextValue,
                    // giving the same type as titleSpec.
                    case "title":
                        {
                            string titleString = reader.ReadString();

                            BSParameterValue parameterValue = new BSParameterValue();
                            parameterValue.SetTextValue(titleString);

                            titledLiveTextDataEntryTemplateItem.Title = parameterValue;
                        }
                        break;

                    case "titleSpec":
                        {
                            titledLiveTextDataEntryTemplateItem.Title = BrightAuthorUtils.ReadBSParameterValue(reader);
                        }
                        break;

                    default:
                        // Other names, such as liveDataFeedName, go to the live text base reader,
                        // which passes on what it does not handle.
                        LiveTextDataEntryTemplateItem.ReadXml(reader, titledLiveTextDataEntryTemplateItem, reader.LocalName);
                        break;
                }
            }

            return titledLiveTextDataEntryTemplateItem;
        }
    }
}
