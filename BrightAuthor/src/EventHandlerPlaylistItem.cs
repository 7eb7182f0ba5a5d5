/*
 * Represents an event-handler state in a playlist, with the state name kept as FileName and one
 * setting, StopPlayback. Clone keeps the name and setting and runs base.Copy, while
 * CloneWithNewUniqueID keeps the same two values and draws a fresh ID. WriteToXml always writes an
 * eventHandler2Item with a stopPlayback child, which ReadParameterizedXml reads back. ReadXml does
 * not read from the reader at all and builds an item with StopPlayback false. Both readers name
 * the item with the localized "EventHandler" string.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml;
using BrightAuthor.Preview;

namespace BrightAuthor
{
    public class EventHandlerPlaylistItem : MediaPlaylistItem 
	{
        private Image _thumbnail;

        public bool StopPlayback { get; set; }

        public EventHandlerPlaylistItem (string stateName, bool stopPlayback)
        {
            this.StopPlayback = stopPlayback;

            this.FileName = stateName;

            _uniqueID = UniqueIDRandom.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_eventHandler");
            _thumbnail = (Image)Application.Current.TryFindResource("icon_mediaLarge_eventHandler");
        }

        public override object Clone() 
        {
            EventHandlerPlaylistItem newItem = new EventHandlerPlaylistItem(_fileName, this.StopPlayback);
            return base.Copy(newItem);
        }

        public override object CloneWithNewUniqueID() 
        {
            EventHandlerPlaylistItem newItem = new EventHandlerPlaylistItem(_fileName, this.StopPlayback);
            // Only the name and StopPlayback carry over; base.Copy is not called.
            newItem._uniqueID = UniqueIDRandom.Next();
            return newItem;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            EventHandlerPlaylistItem item = (EventHandlerPlaylistItem)obj;

            // Apart from the runtime type, only StopPlayback is compared before the base
            // comparison is used.
            if (item.StopPlayback != this.StopPlayback)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        public override string Description()
        {
            return "EventHandler";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new BrightAuthor.Preview.PlaybackEventHandlerPlaylistItem(this, playbackZone);
        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("eventHandler2Item");
            // Boolean.ToString gives "True" or "False", which Convert.ToBoolean in
            // ReadParameterizedXml parses back.
            writer.WriteElementString("stopPlayback", this.StopPlayback.ToString());
            writer.WriteEndElement();
        }

		public static EventHandlerPlaylistItem ReadXml(XmlReader reader)
        {
            // The state name is not taken from the XML; every item read here gets the localized
            // default name.
            EventHandlerPlaylistItem eventHandlerPlaylistItem = new EventHandlerPlaylistItem(BrightAuthorUtils.GetLocalizedString("EventHandler"), false);
            
            return eventHandlerPlaylistItem;
        }

        public static EventHandlerPlaylistItem ReadParameterizedXml(XmlReader reader)
        {
            bool stopPlayback = false;

            // Reading continues while nodes are elements or whitespace, stopping at the closing
            // tag of the item.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "stopPlayback")
                {
                    // Convert.ToBoolean throws FormatException for text other than true or false,
                    // in any letter case.
                    stopPlayback = Convert.ToBoolean(reader.ReadString());
                }
            }

            EventHandlerPlaylistItem eventHandlerPlaylistItem = new EventHandlerPlaylistItem(BrightAuthorUtils.GetLocalizedString("EventHandler"), stopPlayback);

            return eventHandlerPlaylistItem;
        }

    }
}
