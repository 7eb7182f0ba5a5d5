/*
 * Parameter value item that names a media counter by file name and stores only that name. It
 * writes a "parameterValueItemMediaCounterVariable" element holding one "fileName" child. ReadXml
 * reads that child back into a new item.
 */
using System.Xml;

namespace BrightAuthor
{
    public class BSParameterValueItemMediaCounterVariable : BSParameterValueItemVariable
    {
        public string FileName { get; set; }

        public override object Clone()
        {
            var tv = new BSParameterValueItemMediaCounterVariable
            {
                FileName = this.FileName
            };

            return tv;
        }

        public override bool IsEqual(object obj)
        {
            // Exact type match, so a subclass instance never counts as equal.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Ordinal string comparison; two null names count as equal.
            if (((BSParameterValueItemMediaCounterVariable)obj).FileName != this.FileName)
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return string.Format("Counter: {0}", this.FileName);
        }

        public override void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("parameterValueItemMediaCounterVariable");
            writer.WriteElementString("fileName", this.FileName);
            writer.WriteEndElement();
        }

        public static BSParameterValueItemMediaCounterVariable ReadXml(XmlReader reader)
        {
            string value = string.Empty;

            // The loop stops at the first node that is neither an element nor whitespace, such as
            // a closing tag, and leaves the reader there.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "fileName")
                {
                    // If several fileName elements appear, the last one wins; if none appear, the
                    // name stays empty.
                    value = reader.ReadString();
                }
            }

            return new BSParameterValueItemMediaCounterVariable
            {
                FileName = value
            };
        }
    }
}
