/*
 * Represents one presentation that can be scheduled, identified by name, file name and path. It
 * moves those three strings to and from a presentationToSchedule XML element. WriteToXml emits the
 * element, and ReadXml is called with the reader on that element and rebuilds an instance from the
 * child elements it finds. IsEqual compares the same three strings; Id is part of neither the XML
 * nor the comparison.
 */
using System;
using System.Xml;

namespace BrightAuthor
{
    public class PresentationToSchedule
    {
        public PresentationToSchedule()
        {
        }

        public String Name { get; set; }

        public String FileName { get; set; }

        public String FilePath { get; set; }

        public int Id { get; set; }

        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("presentationToSchedule");

            writer.WriteElementString("name", Name);
            writer.WriteElementString("fileName", FileName);
            writer.WriteElementString("filePath", FilePath);

            writer.WriteEndElement();
        }

        public static PresentationToSchedule ReadXml(XmlReader reader)
        {
            String name = "";
            String fileName = "";
            String filePath = "";

            // Each Read advances one node, and the loop goes on only while that node is an element
            // or whitespace, so the first other node, such as a closing tag, ends it. Child
            // elements that never appear leave their value as an empty string, and unknown ones
            // are skipped.
            while (reader.Read() && ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Whitespace)))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        name = reader.ReadString();
                        break;

                    case "fileName":
                        fileName = reader.ReadString();
                        break;

                    case "filePath":
                        filePath = reader.ReadString();
                        break;

                    default:
                        //ignore everything else till we find something we can parse
                        break;
                }
            }

            PresentationToSchedule tmpPresentationToSchedule = new PresentationToSchedule();
            tmpPresentationToSchedule.Name = name;
            tmpPresentationToSchedule.FileName = fileName;
            tmpPresentationToSchedule.FilePath = filePath;

            return tmpPresentationToSchedule;
        }

        //The method that performs the comparison of the objects in question
        public bool IsEqual(object obj)
        {
            // The runtime types must match exactly, so a subclass instance never compares equal.
            // This is a separate method, not an Equals override, so collections and == still
            // compare by reference.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                PresentationToSchedule objPresentationToSchedule = (PresentationToSchedule)obj;
                return ( (objPresentationToSchedule.Name == Name) &&
                         (objPresentationToSchedule.FileName == FileName) && 
                         (objPresentationToSchedule.FilePath == FilePath) );
           }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
