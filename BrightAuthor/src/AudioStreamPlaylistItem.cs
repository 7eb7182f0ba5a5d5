/*
 * Models an audio stream playlist item, defined by a name, a URL held as a BSParameterValue and a
 * time-on-screen value, with the common stream state kept in StreamPlaylistItem. WriteToXml writes
 * an audioStreamItem with a streamSpec element and a url element produced by the parameter's own
 * writer. ReadXml accepts the URL either as a url attribute on streamSpec or as a url child
 * element, and turns the plain attribute into a text parameter.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml;


namespace BrightAuthor
{
    public class AudioStreamPlaylistItem : StreamPlaylistItem
    {
        public AudioStreamPlaylistItem(string name, BSParameterValue url, string timeOnScreen) :
            base(name, url, timeOnScreen)
        {
            try
            {
                // FindResource throws when a key is missing, which the catch below reports and
                // logs without rethrowing.
                _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_audio");
                _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_audio");
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in StreamPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        public override object Clone()
        {
            AudioStreamPlaylistItem newItem = new AudioStreamPlaylistItem(FileName, Url, TimeOnScreen);
            return base.Copy(newItem);
        }

		/// <summary>
		/// Only the constructor arguments are carried over; base.Copy is not called here.
		/// </summary>
		public override object CloneWithNewUniqueID() 
		{
			AudioStreamPlaylistItem newItem = new AudioStreamPlaylistItem(FileName, Url, TimeOnScreen);
			Random rand = UniqueIDRandom;
			newItem._uniqueID = rand.Next();
			return newItem;
		}

		/// <summary>
		/// Beyond the runtime type check, equality rests entirely on the base comparison.
		/// </summary>
		public override bool IsEqual(object obj)
		{
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            AudioStreamPlaylistItem videoStream = (AudioStreamPlaylistItem)obj;

            return base.IsEqual(obj);
		}

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "AudioStream";
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("audioStreamItem");

            writer.WriteStartElement("streamSpec");
            writer.WriteAttributeString("name", FileName);
            // Time on screen is kept only in authoring output, so published streamSpec carries
            // just the name.
            if (!publish)
                writer.WriteAttributeString("timeOnScreen", TimeOnScreen);
            writer.WriteEndElement();

            writer.WriteStartElement("url");
            this.Url.WriteToXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement(); 
        }

        public static AudioStreamPlaylistItem ReadXml(XmlReader reader)
        {
            string name = String.Empty;
            // This default is replaced by the attribute whenever a streamSpec element is read, so
            // an absent attribute leaves it null.
            string timeOnScreen = "0";
            string url = String.Empty;
            BSParameterValue urlParam = null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "streamSpec":
                        name = reader.GetAttribute("name");
                        url = reader.GetAttribute("url");
                        timeOnScreen = reader.GetAttribute("timeOnScreen");
                        break;
                    case "url":
                        urlParam = BrightAuthorUtils.ReadBSParameterValue(reader);
                        break;
                }
            }

            // A stream without a name cannot be rebuilt, so null is returned.
            if (name == "")
                return null;

            // check for valid url
            if (String.IsNullOrEmpty(url) && urlParam == null)
            {
                return null;
            }

            // When both forms are present, the attribute text replaces the parameter parsed from
            // the url element.
            if (!String.IsNullOrEmpty(url))
            {
                // convert url to a parameter
                urlParam = new BSParameterValue();
                urlParam.SetTextValue(url);
            }

            return (new AudioStreamPlaylistItem(name, urlParam, timeOnScreen));
        }
    }
}
