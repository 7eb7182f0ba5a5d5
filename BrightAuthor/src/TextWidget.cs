using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// How text moves in its box: lines shown, seconds each stays (Delay), rotation in degrees,
    /// alignment and the scrolling method ("0" animated, "1" line by line, "2" static, "3"
    /// scrolling), all as the player reads them.
    /// </summary>
    public class TextWidget
    {
        public TextWidget(string numberOfLines, string delay, string rotation, string alignment, string scrollingMethod)
        {
            NumberOfLines = numberOfLines;
            Delay = delay;
            Rotation = rotation;
            Alignment = alignment;
            ScrollingMethod = scrollingMethod;
        }

        public string NumberOfLines { get; set; }
        public string Delay { get; set; }
        public string Rotation { get; set; }
        public string Alignment { get; set; }
        public string ScrollingMethod { get; set; }

        public object Copy()
        {
            return MemberwiseClone();
        }

        public bool IsEqual(object obj)
        {
            TextWidget textWidget = obj as TextWidget;
            return textWidget != null && textWidget.NumberOfLines == NumberOfLines && textWidget.Delay == Delay &&
                textWidget.Rotation == Rotation && textWidget.Alignment == Alignment && textWidget.ScrollingMethod == ScrollingMethod;
        }

        /// <summary>
        /// Writes the element elementName, textWidget when null.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish, string elementName)
        {
            writer.WriteStartElement(elementName ?? "textWidget");
            writer.WriteElementString("numberOfLines", NumberOfLines);
            writer.WriteElementString("delay", Delay);
            writer.WriteElementString("rotation", Rotation);
            writer.WriteElementString("alignment", Alignment);
            writer.WriteElementString("scrollingMethod", ScrollingMethod);
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the widget's start element; reads up to its end tag.
        /// </summary>
        public static TextWidget ReadFromXml(XmlReader reader)
        {
            TextWidget textWidget = new TextWidget("1", "5", "0", "left", "2");
            if (reader.IsEmptyElement)
                return textWidget;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "numberOfLines": textWidget.NumberOfLines = reader.ReadString(); break;
                    case "delay": textWidget.Delay = reader.ReadString(); break;
                    case "rotation": textWidget.Rotation = reader.ReadString(); break;
                    case "alignment": textWidget.Alignment = reader.ReadString(); break;
                    case "scrollingMethod": textWidget.ScrollingMethod = reader.ReadString(); break;
                }
            }
            return textWidget;
        }
    }
}
