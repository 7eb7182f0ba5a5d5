/*
 * Holds one positioned text item: its rectangle, a TextItemSpecification saying where the text
 * comes from, a TextWidget and a Widget. Copy and IsEqual go member by member and delegate to the
 * parts. XML write and read mirror each other, and the reader chooses the specification type from
 * the element name it meets. The media operations Publish, ReplaceMediaFiles, FindBrokenMediaLinks
 * and FindDuplicateMediaFiles are all forwarded to the Widget alone.
 */
using System;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class TextItem
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// Declared as the abstract type; the concrete subclass is set by ReadXml from the element
        /// it finds, or by whoever builds the item.
        /// </summary>
        public TextItemSpecification TextItemSpec { get; set; }
        public TextWidget TextWidget { get; set; }
        public Widget Widget { get; set; }
        public bool BackgroundColorSpecified { get; set; }


        /// <summary>
        /// Deep copy: the specification is cloned and both widgets are copied, so editing the copy
        /// leaves this item untouched; all three must be non-null here.
        /// </summary>
        public TextItem Copy()
        {
            return new TextItem()
            {
                X = X,
                Y = Y,
                Width = Width,
                Height = Height,
                TextItemSpec = (TextItemSpecification)TextItemSpec.Clone(),
                TextWidget = (TextWidget)TextWidget.Copy(),
                Widget = Widget.Copy(),
                BackgroundColorSpecified = BackgroundColorSpecified
            };
        }

        public bool IsEqual(TextItem textItem)
        {
            // Coordinates compare as exact doubles, so 10.0 and 10.0000001 differ.
            if (X != textItem.X || Y != textItem.Y || Width != textItem.Width || Height != textItem.Height)
            {
                return false;
            }

            // Each part decides its own equality; the specification's IsEqual first checks for the
            // same concrete type.
            if (!TextItemSpec.IsEqual(textItem.TextItemSpec))
            {
                return false;
            }
            
            if (!TextWidget.IsEqual(textItem.TextWidget))
            {
                return false;
            }

            if (!Widget.IsEqual(textItem.Widget))
            {
                return false;
            }

            if (BackgroundColorSpecified != textItem.BackgroundColorSpecified)
            {
                return false;
            }

            return true;
        }

        public void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItem");

            // The int cast truncates coordinates to whole numbers, e.g. 10.7 is written as 10, so
            // a fractional position does not survive a save and reload.
            writer.WriteElementString("x", ((int)X).ToString());
            writer.WriteElementString("y", ((int)Y).ToString());
            writer.WriteElementString("width", ((int)Width).ToString());
            writer.WriteElementString("height", ((int)Height).ToString());

            // Child elements are written in the order specification, text widget, widget; ReadXml
            // matches them by name, so the order is not needed when reading.
            TextItemSpec.WriteToXml(writer, publish);
            TextWidget.WriteToXml(writer, publish, null);
            Widget.WriteToXml(writer, publish);

            // bool.ToString writes True or False, which Convert.ToBoolean in ReadXml reads back.
            writer.WriteElementString("backgroundColorSpecified", BackgroundColorSpecified.ToString());

            writer.WriteEndElement();
        }

        public static TextItem ReadXml(System.Xml.XmlReader reader)
        {
            // Any value whose element is absent keeps its default here: 0 for the rectangle, null
            // for the specification and widgets, and false for the background flag.
            int x = 0;
            int y = 0;
            int width = 0;
            int height = 0;

            TextItemConstant textItemConstant = null;
            TextItemSystemVariable textItemSystemVariable = null;
            TextItemTitledLiveTextDataEntry textItemTitledLiveTextDataEntry = null;
            TextItemIndexedLiveTextDataEntry textItemIndexedLiveTextDataEntry = null;
            TextItemMediaCounter textItemMediaCounter = null;
            TextItemUserVariable textItemUserVariable = null;
            TextWidget textWidget = null;
            Widget widget = null;

            bool backgroundColorSpecified = false;

            // Reads child elements until a node that is neither an element nor whitespace,
            // typically the closing textItem tag; a name with no case below is passed over.
            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "x":
                        // Convert.ToInt32 throws on text that is not a whole number, so a stored
                        // value such as 10.5 fails to load.
                        x = Convert.ToInt32(reader.ReadString());
                        break;

                    case "y":
                        y = Convert.ToInt32(reader.ReadString());
                        break;

                    case "width":
                        width = Convert.ToInt32(reader.ReadString());
                        break;

                    case "height":
                        height = Convert.ToInt32(reader.ReadString());
                        break;

                    case "textItemConstant":
                        textItemConstant = TextItemConstant.ReadXml(reader);
                        break;

                    case "textItemSystemVariable":
                        textItemSystemVariable = TextItemSystemVariable.ReadXml(reader);
                        break;

                    case "textItemTitledLiveTextDataEntry":
                        textItemTitledLiveTextDataEntry = TextItemTitledLiveTextDataEntry.ReadXml(reader);
                        break;

                    case "textItemIndexedLiveTextDataEntry":
                        textItemIndexedLiveTextDataEntry = TextItemIndexedLiveTextDataEntry.ReadXml(reader);
                        break;

                    case "textItemMediaCounter":
                        textItemMediaCounter = TextItemMediaCounter.ReadXml(reader);
                        break;

                    case "textItemUserVariable":
                        textItemUserVariable = TextItemUserVariable.ReadXml(reader);
                        break;

                    case "textWidget":
                        textWidget = BrightAuthor.TextWidget.ReadFromXml(reader);
                        break;

                    case "widget":
                        widget = BrightAuthor.Widget.ReadFromXml(reader);
                        break;

                    case "backgroundColorSpecified":
                        backgroundColorSpecified = Convert.ToBoolean(reader.ReadString());
                        break;
                }
            }

            // Only one specification is kept. If several were read, the first non-null in this
            // order wins, e.g. a constant beats a user variable; with none, TextItemSpec stays
            // null.
            TextItemSpecification textItemSpec = null;

            if (textItemConstant != null)
            {
                textItemSpec = textItemConstant;
            }
            else if (textItemSystemVariable != null)
            {
                textItemSpec = textItemSystemVariable;
            }
            else if (textItemTitledLiveTextDataEntry != null)
            {
                textItemSpec = textItemTitledLiveTextDataEntry;
            }
            else if (textItemIndexedLiveTextDataEntry != null)
            {
                textItemSpec = textItemIndexedLiveTextDataEntry;
            }
            else if (textItemMediaCounter != null)
            {
                textItemSpec = textItemMediaCounter;
            }
            else if (textItemUserVariable != null)
            {
                textItemSpec = textItemUserVariable;
            }

            return new TextItem
            {
                X = x,
                Y = y,
                Width = width,
                Height = height,
                TextItemSpec = textItemSpec,
                TextWidget = textWidget,
                Widget = widget,
                BackgroundColorSpecified = backgroundColorSpecified
            };
        }

        /// <summary>
        /// Only the Widget takes part in media handling; neither the specification nor the
        /// TextWidget receives the file list.
        /// </summary>
        public void Publish(List<PublishFile> publishFiles)
        {
            Widget.Publish(publishFiles);
        }

        public void ReplaceMediaFiles(Dictionary<string,string> replacementFiles)
        {
            Widget.ReplaceMediaFiles(replacementFiles);
        }

        public void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            Widget.FindBrokenMediaLinks(brokenLinks);
        }

        public void FindDuplicateMediaFiles(Dictionary<string,string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            Widget.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
        }
    }
}
