/*
 * Holds one zone's name, position, size and type, and converts it to and from the attributes of a
 * single XML element. ReadXml reads the attributes of the reader's current element. It returns a
 * MosaicZoneTemplateItem when a MaxResolution attribute is present, and a plain ZoneTemplateItem
 * otherwise. WriteToXml is virtual, so the subclass writes its own element name and adds
 * MaxResolution after the shared attributes from WriteElements, which lets ReadXml pick the
 * subclass again.
 */
using System;

namespace BrightAuthor
{
    public class ZoneTemplateItem
    {
        public string Name { get; set; }
        public int XStart { get; set; }
        public int YStart { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public string ZoneType { get; set; }

        /// <summary>
        /// Reads only attributes and never moves the reader, so the caller must already have it
        /// positioned on the element.
        /// </summary>
        protected static void ReadElements(System.Xml.XmlReader reader, out string name, out int xStart, out int yStart, out int widthVal, out int heightVal, out string zoneType)
        {
            name = reader.GetAttribute("Name");

            string xAttStr = reader.GetAttribute("X");
            // Convert.ToInt32 turns a missing attribute (null) into 0 and throws FormatException
            // on non-numeric text; Y, Width and Height behave the same way.
            xStart = Convert.ToInt32(xAttStr);

            string yAttStr = reader.GetAttribute("Y");
            yStart = Convert.ToInt32(yAttStr);

            string widthAttStr = reader.GetAttribute("Width");
            widthVal = Convert.ToInt32(widthAttStr);

            string heightAttStr = reader.GetAttribute("Height");
            heightVal = Convert.ToInt32(heightAttStr);

            zoneType = reader.GetAttribute("ZoneType");
        }

        public static ZoneTemplateItem ReadXml(System.Xml.XmlReader reader)
        {
            ReadElements(reader, out string nameVal, out int xStart, out int yStart, out int widthVal, out int heightVal, out string zoneType);

            string resolutionStr = reader.GetAttribute("MaxResolution");
            // The element name is never checked; only the presence of MaxResolution decides which
            // type is returned.
            if (resolutionStr == null)
            {
                var item = new ZoneTemplateItem {
                    Name = nameVal,
                    XStart = xStart,
                    YStart = yStart,
                    Width = widthVal,
                    Height = heightVal,
                    ZoneType = zoneType
                };
                return item;
            }
            else
            {
                // Enum.Parse is case-sensitive here and throws ArgumentException when the text is
                // neither a member name nor a number.
                MosaicDecoder.MaxContentResolution maxResolution = (MosaicDecoder.MaxContentResolution)Enum.Parse(typeof(MosaicDecoder.MaxContentResolution), resolutionStr);
                var item = new MosaicZoneTemplateItem {
                    Name = nameVal,
                    XStart = xStart,
                    YStart = yStart,
                    Width = widthVal,
                    Height = heightVal,
                    ZoneType = zoneType,
                    MaxResolution = maxResolution
                };
                return item;
            }

        }

        /// <summary>
        /// Writes attributes only, so it must run after WriteStartElement and before any child
        /// content or WriteEndElement.
        /// </summary>
        protected void WriteElements(System.Xml.XmlTextWriter writer)
        {
            writer.WriteAttributeString("Name", this.Name);
            writer.WriteAttributeString("X", this.XStart.ToString());
            writer.WriteAttributeString("Y", this.YStart.ToString());
            writer.WriteAttributeString("Width", this.Width.ToString());
            writer.WriteAttributeString("Height", this.Height.ToString());
            writer.WriteAttributeString("ZoneType", this.ZoneType);
        }

        public virtual void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement("ZoneTemplateItem");
            WriteElements(writer);
            writer.WriteEndElement();
        }
    }

    public class MosaicZoneTemplateItem : ZoneTemplateItem
    {
        public MosaicDecoder.MaxContentResolution MaxResolution { get; set; }

        public override void WriteToXml(System.Xml.XmlTextWriter writer)
        {
            writer.WriteStartElement("MosaicZoneTemplateItem");
            WriteElements(writer);
            // Enum ToString writes the member name, which is the form ReadXml parses back.
            writer.WriteAttributeString("MaxResolution", this.MaxResolution.ToString());
            writer.WriteEndElement();
        }
    }
}
