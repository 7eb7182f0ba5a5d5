/*
 * Models a playlist entry whose file name is fixed to "Triple USB" and which carries a product
 * name and a noise threshold as plain strings, with small and large images loaded from application
 * resources. The constructor sets defaults and draws a unique ID from the shared generator. Clone
 * copies the two settings onto a fresh item and hands it to the inherited Copy step, while
 * CloneWithNewUniqueID copies them and then replaces the constructor's ID with another draw.
 * WriteToXml and ReadXml round-trip a tripleUSBItem element, and IsEqual compares the two settings
 * before deferring to the base comparison.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace BrightAuthor
{
    public class TripleUSBPlaylistItem : MediaPlaylistItem
    {
        private Image _thumbnail;
        public string NorvivexProductName { get; set; }
        public string NoiseThreshold { get; set; }
        //--------------------------------------------------------------
        //
        // Constructor.
        //
        //--------------------------------------------------------------
        public TripleUSBPlaylistItem()
        {
            FileName = "Triple USB";
            NorvivexProductName = string.Empty;
            // The threshold is kept as text, and "100" is what a new or deserialized item keeps
            // when no noiseThreshold element is read.
            NoiseThreshold = "100";

            // One generator is shared by all items, so items built in quick succession draw
            // successive values rather than the same one.
            var rand = UniqueIDRandom;
            _uniqueID = rand.Next();

            // FindResource throws when a key is missing; the error is shown and traced, and
            // construction still completes.
            try
            {
                _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_tripleUSB");
                _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_tripleUSB");
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in TripleUSBPlaylistItem.cs when trying to read resources");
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
            // The new item already has the default file name, images and its own unique ID; only
            // the two settings are set here and the rest is left to Copy.
            var item = new TripleUSBPlaylistItem();
            item.NorvivexProductName = NorvivexProductName;
            item.NoiseThreshold = NoiseThreshold;

            return Copy(item);

        }

        public override object CloneWithNewUniqueID()
        {
            var item = new TripleUSBPlaylistItem();
            item.NorvivexProductName = NorvivexProductName;
            item.NoiseThreshold = NoiseThreshold;

            // The constructor already drew one ID, so this second draw replaces it; the item is
            // returned without going through Copy.
            var rand = UniqueIDRandom;
            item._uniqueID = rand.Next();

            return item;

        }

        public override bool IsEqual(Object obj)
        {
            // Check for null and compare run-time types.
            if (obj == null || this.GetType() != obj.GetType()) return false;

            TripleUSBPlaylistItem rssItem = (TripleUSBPlaylistItem)obj;

            // Comparison is exact and case-sensitive, so "100" and "0100" count as different
            // thresholds.
            if (rssItem.NorvivexProductName != NorvivexProductName)
                return false;

            if (rssItem.NoiseThreshold != NoiseThreshold)
                return false;

            return (base.IsEqual(obj));
        }

        //--------------------------------------------------------------
        //
        // Description.
        //
        //--------------------------------------------------------------
        public override string Description()
        {
            return ("TripleUSB");
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override ImageSource Thumbnail
        {
            get
            {
                // The setter below is empty, so assignments are dropped and the image always comes
                // from the resource found in the constructor.
                return _thumbnail.Source;
            }
            set
            {
            }
        }


        //--------------------------------------------------------------
        //
        // WriteToXml.
        //
        //--------------------------------------------------------------
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            // The publish, sign and mediaState arguments are not used; the output is an empty file
            // element with a name attribute, followed by the two settings as text elements.
            writer.WriteStartElement("tripleUSBItem");

            writer.WriteStartElement("file");
            writer.WriteAttributeString("name", _fileName);
            writer.WriteEndElement();

            writer.WriteElementString("norvivexProductName", NorvivexProductName);
            writer.WriteElementString("noiseThreshold", NoiseThreshold);

            writer.WriteEndElement();
        }

        //--------------------------------------------------------------
        //
        // ReadXml
        //
        //--------------------------------------------------------------
        public static TripleUSBPlaylistItem ReadXml(XmlReader reader)
        {
            var item = new TripleUSBPlaylistItem();
            // ReadString leaves the reader on the child's end tag, and the next Read moves past
            // it; the loop ends at the first node that is neither an element nor whitespace, such
            // as the closing tripleUSBItem tag.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "norvivexProductName":
                        item.NorvivexProductName = reader.ReadString();
                        break;
                    case "noiseThreshold":
                        item.NoiseThreshold = reader.ReadString();
                        break;
                    // The stored file name is not read back, so the constructor's "Triple USB"
                    // stays.
                    case "file":
                        break;
                    default:
                        break;
                }
            }
            return item;
        }
    }
}
