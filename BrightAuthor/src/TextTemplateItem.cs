/*
 * Abstract middle layer for text items that adds a TextWidget, a Widget and a
 * BackgroundColorSpecified flag. Copy, IsEqual and WriteToXml handle these three and then call
 * TemplateItem. The static ReadXml claims their element names and passes any other name down to
 * TemplateItem.ReadXml. The publish and media-file hooks are forwarded to Widget only, not to
 * TextWidget.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
    public abstract class TextTemplateItem : TemplateItem
    {
        public TextWidget TextWidget { get; set; }
        public Widget Widget { get; set; }
        public bool BackgroundColorSpecified { get; set; }

        public override object Copy(object obj)
        {
            TextTemplateItem textTemplateItem = (TextTemplateItem)obj;

            // Each widget is set from its own Copy method. Both must be non-null here, as in
            // IsEqual, WriteToXml and the media hooks, or a NullReferenceException is thrown.
            textTemplateItem.TextWidget = (TextWidget)TextWidget.Copy();
            textTemplateItem.Widget = Widget.Copy();
            textTemplateItem.BackgroundColorSpecified = BackgroundColorSpecified;
            return base.Copy(textTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TextTemplateItem textTemplateItem = (TextTemplateItem)obj;
            // The other item's widgets receive the IsEqual calls, so their IsEqual methods decide
            // the result.
            if (!textTemplateItem.TextWidget.IsEqual(TextWidget) ||
                !textTemplateItem.Widget.IsEqual(Widget))
            {
                return false;
            }

            if (textTemplateItem.BackgroundColorSpecified != BackgroundColorSpecified)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
            TextWidget.WriteToXml(writer, publish, null);
            Widget.WriteToXml(writer, publish);
            // bool.ToString gives True or False, and Convert.ToBoolean in ReadXml parses either
            // back regardless of case.
            writer.WriteElementString("backgroundColorSpecified", BackgroundColorSpecified.ToString());
            base.WriteToXml(writer, publish);
        }

        public static void ReadXml(XmlReader reader, TextTemplateItem textTemplateItem, string localName)
        {
            switch (localName)
            {
                case "textWidget":
                    {
                        textTemplateItem.TextWidget = TextWidget.ReadFromXml(reader);
                        break;
                    }

                case "widget":
                    {
                        textTemplateItem.Widget = Widget.ReadFromXml(reader);
                        break;
                    }

                case "backgroundColorSpecified":
                    {
                        textTemplateItem.BackgroundColorSpecified = Convert.ToBoolean(reader.ReadString());
                        break;
                    }

                default:
                    {
                        // Geometry names go on to the base reader; anything else is ignored there.
                        TemplateItem.ReadXml(reader, textTemplateItem, localName);
                        break;
                    }

            }
        }

        public override void Publish(List<PublishFile> publishFiles)
        {
            // TemplateItem.Publish is empty, so only Widget adds files to the list.
            Widget.Publish(publishFiles);

            base.Publish(publishFiles);
        }

        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            Widget.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
        }

        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
            Widget.ReplaceMediaFiles(replacementFiles);
        }

        public override void FindBrokenMediaLinks(List<Object> brokenLinks)
        {
            Widget.FindBrokenMediaLinks(brokenLinks);
        }
    }    
}
