/*
 * Parameter value item that holds literal text. It writes a "parameterValueItemText" element with
 * one "value" child, and ReadXml reads that child back. Clone copies the string and IsEqual
 * compares the text.
 */
using System.Xml;

namespace BrightAuthor
{
    public class BSParameterValueItemText : BSParameterValueItem
    {
        /// <summary>
        /// Starts empty, so an item that is never assigned writes an empty value element instead of
        /// omitting it.
        /// </summary>
        private string _value = string.Empty;
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
            }
        }

        public override object Clone()
        {
            var tv = new BSParameterValueItemText
            {
                Value = this.Value
            };

            return tv;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Matches only when the other object is exactly this type and the text is the same
            // character for character.
            return ((BSParameterValueItemText)obj).Value.ToString() == this.Value.ToString();
        }

        public override string ToString()
        {
            // Returns the raw text with no prefix.
            return Value;
        }

        public static BSParameterValueItemText ReadXml(XmlReader reader)
        {
            string value = string.Empty;

            // The same scan as the counter variable: elements and whitespace are read until
            // another node type ends the loop.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "value")
                {
                    value = reader.ReadString();
                }
            }

            return new BSParameterValueItemText
            {
                Value = value
            };
        }

        public override void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("parameterValueItemText");
            writer.WriteElementString("value", this.Value);
            writer.WriteEndElement();
        }
    }
}
