/*
 * Adds an index, held as a BSParameterValue, to a live text data entry template item. The index is
 * wired into copy, equality and XML read and write around the LiveTextDataEntryTemplateItem base.
 * Each operation handles the index first and passes the rest to the base, which covers the feed
 * name and then the text item fields.
 */
using System;

namespace BrightAuthor
{
    public class IndexedLiveTextDataEntryTemplateItem : LiveTextDataEntryTemplateItem
    {
        /// <summary>
        /// Starts as an empty BSParameterValue rather than null, so Copy, IsEqual and WriteToXml
        /// can call into it on an item that never had an index set.
        /// </summary>
        private BSParameterValue _index = new BSParameterValue();

        public BSParameterValue Index 
        {
            get { return _index; }
            set { _index = value; }
        }

        public override object Copy()
        {
            IndexedLiveTextDataEntryTemplateItem indexedLiveTextDataEntryTemplateItem = new IndexedLiveTextDataEntryTemplateItem();

            // Clones the index so the copy and the original do not share one BSParameterValue.
            indexedLiveTextDataEntryTemplateItem.Index = Index.Clone();

            return base.Copy(indexedLiveTextDataEntryTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (!((IndexedLiveTextDataEntryTemplateItem)obj).Index.IsEqual(Index))
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("indexedLiveTextDataEntryTemplateItem");

            // The index is always written in its structured indexSpec form, nested before the base
            // fields inside this item's element.
            writer.WriteStartElement("indexSpec");
            Index.WriteToXml(writer);
            writer.WriteEndElement();

            base.WriteToXml(writer, publish);

            writer.WriteEndElement();
        }

        public static IndexedLiveTextDataEntryTemplateItem ReadXml(System.Xml.XmlReader reader)
        {
            IndexedLiveTextDataEntryTemplateItem indexedLiveTextDataEntryTemplateItem = new IndexedLiveTextDataEntryTemplateItem();

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    // Plain text in an index element is wrapped into a BSParameterValue through
                    // SetTextValue, giving the same type as the indexSpec case below.
                    case "index":
                        {
                            string index = reader.ReadString();

                            BSParameterValue parameterValue = new BSParameterValue();
                            parameterValue.SetTextValue(index);

                            indexedLiveTextDataEntryTemplateItem.Index = parameterValue;
                        }
                        break;

                    case "indexSpec":
                        {
                            indexedLiveTextDataEntryTemplateItem.Index = BrightAuthorUtils.ReadBSParameterValue(reader);
                        }
                        break;

                    default:
                        // Any other name, such as liveDataFeedName, goes to the live text base
                        // reader, which passes what it does not handle further down.
                        LiveTextDataEntryTemplateItem.ReadXml(reader, indexedLiveTextDataEntryTemplateItem, reader.LocalName);
                        break;
                }
            }

            return indexedLiveTextDataEntryTemplateItem;
        }
    }
}
