/*
 * Defines a playlist item for an MJPEG stream, adding a rotation string to the name, URL and time
 * on screen held by StreamPlaylistItem. The constructor loads the stream icons, and Clone,
 * CloneWithNewUniqueID and IsEqual all carry the rotation. WriteToXml emits an mjpegItem element
 * with mjpegSpec attributes and a url child. ReadXml accepts either a url attribute or a url
 * element. EditItem edits the item through StreamDlg and also stores the entered time on screen
 * and rotation as user preferences.
 */
using System;
using System.Xml;
using System.Windows;
using System.Diagnostics;

namespace BrightAuthor
{
    public class MjpegPlaylistItem : StreamPlaylistItem
    {
        /// <summary>
        /// Kept as a string and written verbatim as the rotation attribute.
        /// </summary>
        private string _rotation = "0";

        public MjpegPlaylistItem(string name, BSParameterValue url, string timeOnScreen, string rotation)
            : base(name, url, timeOnScreen)
        {
            _rotation = rotation;
            try
            {
                _iconImage = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaSmall_mjpegStream");
                _thumbnail = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaLarge_mjpegStream");
            }
            catch (Exception e)
            {
                // On a resource failure the user sees a localized error and the exception is
                // logged, but the item is still constructed.
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in MjpegPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, e.ToString());
            }
        }

        public override object Clone()
        {
            MjpegPlaylistItem item = new MjpegPlaylistItem(FileName, Url, TimeOnScreen, _rotation);
            return Copy(item);
        }

        public override object CloneWithNewUniqueID()
        {
            // Copy is not applied, so only name, URL, time on screen and rotation carry over.
            MjpegPlaylistItem item = new MjpegPlaylistItem(FileName, Url, TimeOnScreen, _rotation);
            // One shared Random is used for all clones, so clones made in quick succession
            // draw successive values.
            Random random = UniqueIDRandom;
            item._uniqueID = random.Next();
            return item;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            MjpegPlaylistItem item = (MjpegPlaylistItem)obj;

            // Compared as strings, so "90" and "090" count as different rotations.
            if (item.Rotation != Rotation)
                return false;

            return base.IsEqual(obj);
        }

        public string Rotation
        {
            get
            {
                return _rotation;
            }
            set
            {
                _rotation = value;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "Mjpeg";
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("mjpegItem");
            writer.WriteStartElement("mjpegSpec");
            writer.WriteAttributeString("name", FileName);
            // Time on screen is left out when publishing and only appears in saved project XML.
            if (!publish)
                writer.WriteAttributeString("timeOnScreen", TimeOnScreen);
            writer.WriteAttributeString("rotation", Rotation);
            writer.WriteEndElement();

            writer.WriteStartElement("url");
            Url.WriteToXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        public static StreamPlaylistItem ReadXml(XmlReader reader)
        {
            var mjpegStreamName = string.Empty;
            var mjpegTimeOnScreen = "0";
            var mjpegRotation = "0";
            var url = string.Empty;
            BSParameterValue bsUrl = null;

            while (reader.Read() &&
                   ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Whitespace)))
            {
                switch (reader.LocalName)
                {
                    case "mjpegSpec":
                        mjpegStreamName = reader.GetAttribute("name");
                        url = reader.GetAttribute("url");
                        // GetAttribute returns null for absent attributes, replacing the "0"
                        // defaults, for example when timeOnScreen was omitted at publish.
                        mjpegTimeOnScreen = reader.GetAttribute("timeOnScreen");
                        mjpegRotation = reader.GetAttribute("rotation");
                        break;

                    case "url":
                        bsUrl = BrightAuthorUtils.ReadBSParameterValue(reader);
                        break;
                }
            }

            // Returns null when no mjpegSpec element set a name, since the name then stays empty.
            if (mjpegStreamName == "")
                return null;

            // A usable item needs either a url attribute or a url element.
            if (string.IsNullOrEmpty(url) && bsUrl == null)
                return null;

            // When both are present, the url attribute replaces whatever the url element produced.
            if (!string.IsNullOrEmpty(url))
            {
                // old style - the format of the URL is a full string, deal with it here
                bsUrl = new BSParameterValue();
                bsUrl.SetTextValue(url);
            }

            return new MjpegPlaylistItem(mjpegStreamName, bsUrl, mjpegTimeOnScreen, mjpegRotation);
        }

        public override void EditItem(Zone zone)
        {
            var dlg = new StreamDlg(true, true);
            dlg.Owner = Window1.GetInstance();
            dlg.StateName = FileName;
            dlg.URL = Url.GetValue();
            dlg.Rotation = Rotation;
            dlg.TimeOnScreen = TimeOnScreen;

            var result = dlg.ShowDialog();
            // ShowDialog returns a nullable bool, so only an explicit true applies the edits;
            // cancelling leaves the item unchanged.
            if (result == true)
            {
                FileName = dlg.StateName;
                // Updates the existing Url object in place instead of assigning a new one.
                Url.SetValue(dlg.URL);
                Rotation = dlg.Rotation;
                TimeOnScreen = dlg.TimeOnScreen;
                // The last values accepted in the dialog are saved as user preferences.
                UserPreferences.MjpegStreamTimeOnScreen = TimeOnScreen;
                UserPreferences.MjpegStreamRotation = Rotation;
            }
        }
    }
}
