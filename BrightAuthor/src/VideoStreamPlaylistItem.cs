/*
 * Represents a video stream entry that takes its name, URL parameter value and time on screen from
 * StreamPlaylistItem and adds only its own icon and thumbnail resources. Both clone methods
 * rebuild the item through the constructor from FileName, Url and TimeOnScreen. WriteToXml emits a
 * videoStreamItem element containing a streamSpec element and a url element. ReadXml reverses that
 * and also accepts a URL given as a url attribute on streamSpec.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public class VideoStreamPlaylistItem : StreamPlaylistItem 
    {
        public VideoStreamPlaylistItem(string name, BSParameterValue url, string timeOnScreen)
            : base(name, url, timeOnScreen)
        {
            // A failed lookup is reported and traced, and construction still completes.
            try
            {
                _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_rtspStream");
                _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_rtspStream");
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in StreamPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        //--------------------------------------------------------------
        //
        // Clone.
        //
        //--------------------------------------------------------------
        public override object Clone()
        {
            var item = new VideoStreamPlaylistItem(FileName, Url, TimeOnScreen);
            return Copy(item);
        }

        public override object CloneWithNewUniqueID()
        {
            var item = new VideoStreamPlaylistItem(FileName, Url, TimeOnScreen);

            // The clone gets a new draw from the shared generator and skips the Copy step.
            var rand = UniqueIDRandom;
            item._uniqueID = rand.Next();

            return item;
        }

        //--------------------------------------------------------------
        //
        // IsEqual
        //
        //--------------------------------------------------------------
        public override bool IsEqual(Object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null || this.GetType() != obj.GetType()) return false;

            // No fields beyond the base are compared; the run-time type check above is what
            // separates this from other stream items.
            VideoStreamPlaylistItem item = (VideoStreamPlaylistItem)obj;

            return (base.IsEqual(obj));
        }

        //--------------------------------------------------------------
        //
        // Description.
        //
        //--------------------------------------------------------------
        public override string Description()
        {
            return ("VideoStream");
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("videoStreamItem");

            writer.WriteStartElement("streamSpec");
            writer.WriteAttributeString("name", FileName);
            // When publishing, timeOnScreen is left out; GetAttribute then returns null on
            // reading, so the "0" default is replaced by null.
            if (!publish)
                writer.WriteAttributeString("timeOnScreen", TimeOnScreen);

            writer.WriteEndElement();
                        
            writer.WriteStartElement("url");
            Url.WriteToXml(writer);
            writer.WriteEndElement();
            
            writer.WriteEndElement();
        }

        public new static VideoStreamPlaylistItem ReadXml(XmlReader reader)
        {
            string strName = string.Empty;
            // Each attribute read from streamSpec overwrites these starting values, including with
            // null when that attribute is absent.
            string strTimeOnScreen = "0";
            string altUrl = string.Empty;
            BSParameterValue strUrl = null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "streamSpec":
                        strName = reader.GetAttribute("name");
                        altUrl = reader.GetAttribute("url");
                        strTimeOnScreen = reader.GetAttribute("timeOnScreen");
                        break;
                    case "url":
                        strUrl = BrightAuthorUtils.ReadBSParameterValue(reader);
                        break;
                }
            }
            // A streamSpec with name="" yields no item.
            if (strName == "")
                return null;
            // A URL must come from either the url attribute or the url element.
            if (string.IsNullOrEmpty(altUrl) && strUrl == null)
                return null;
            // When both are present, the attribute's text, wrapped as a text-valued parameter,
            // replaces the value parsed from the element.
            if (!string.IsNullOrEmpty(altUrl))
            {
                strUrl = new BSParameterValue();
                strUrl.SetTextValue(altUrl);
            }
            return new VideoStreamPlaylistItem(strName, strUrl, strTimeOnScreen);
        }
    }
}
