/*
 * Holds one tuner input item: its channel, re-entry action, channel up/down events, volume, time
 * on screen and overscan flag. The Volume and TimeOnScreen setters raise change notices for
 * themselves and for "Parameters". The other properties are plain auto-properties. Clone copies
 * the channel and both events. IsEqual checks this type's fields before the base fields.
 * WriteToXml writes an rfInputItem element, which ReadXml reads back, using defaults for any
 * missing child. EditItem copies values into the RF input dialog and copies them back only when
 * the dialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A tuner input shown in a zone: the channel to tune, what happens to the channel when the
    /// state is entered again, the events that step channels up and down, the volume, the time on
    /// screen ("0" for no limit) and whether the picture is overscanned.
    /// </summary>
    public class RFInputPlaylistItem : MediaPlaylistItem
    {
        /// <summary>
        /// Retune and RemainOnLastTuned are the authoring choices; REENTER and DO_NOT_REENTER are
        /// the network's names for the same two.
        /// </summary>
        public enum RFStateRentryAction
        {
            /// <summary>
            /// WriteToXml writes the member name and ReadXml parses it back, so each of the four
            /// names round-trips as itself.
            /// </summary>
            Retune,
            RemainOnLastTuned,
            REENTER,
            DO_NOT_REENTER
        }

        private string _volume;
        private string _timeOnScreen;
        /// <summary>
        /// May be null when the resource is missing. Thumbnail then returns null.
        /// </summary>
        private Image _thumbnailImage;

        public RFInputPlaylistItem(string name, RFInChannel rfInChannel, RFStateRentryAction reentryAction,
            BSEvent channelUpEvent, BSEvent channelDownEvent, string volume, string timeOnScreen, bool overscan)
        {
            FileName = name;
            RFInChannel = rfInChannel;
            ReentryAction = reentryAction;
            ChannelUpEvent = channelUpEvent;
            ChannelDownEvent = channelDownEvent;
            _volume = volume;
            _timeOnScreen = timeOnScreen;
            Overscan = overscan;

            // Every construction draws a new id, including the one Clone makes.
            _uniqueID = UniqueIDRandom.Next();

            // TryFindResource gives null for a missing key, and casting null to Image leaves the
            // icon null.
            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_ATSC");
            _thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_ATSC");
        }

        public RFInChannel RFInChannel { get; set; }
        public RFStateRentryAction ReentryAction { get; set; }
        public BSEvent ChannelUpEvent { get; set; }
        public BSEvent ChannelDownEvent { get; set; }
        public bool Overscan { get; set; }

        public override string Volume
        {
            get { return _volume; }
            set
            {
                // Setting the same value raises no notice.
                if (_volume != value)
                {
                    _volume = value;
                    OnPropertyChanged("Volume");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public string TimeOnScreen
        {
            get { return _timeOnScreen; }
            set
            {
                if (_timeOnScreen != value)
                {
                    _timeOnScreen = value;
                    OnPropertyChanged("TimeOnScreen");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public override ImageSource Thumbnail
        {
            get { return _thumbnailImage == null ? null : _thumbnailImage.Source; }
            // The setter ignores the value, so the thumbnail is always the resource image.
            set { }
        }

        public override string Description()
        {
            return "RF In: " + FileName;
        }

        public override object Clone()
        {
            // RFInChannel must not be null here. Null events stay null in the copy.
            return Copy(new RFInputPlaylistItem(FileName, (RFInChannel)RFInChannel.Copy(), ReentryAction,
                ChannelUpEvent == null ? null : (BSEvent)ChannelUpEvent.Clone(),
                ChannelDownEvent == null ? null : (BSEvent)ChannelDownEvent.Clone(),
                _volume, _timeOnScreen, Overscan));
        }

        public override bool IsEqual(object obj)
        {
            // The types must match exactly, so an instance of a derived type never equals this
            // one.
            if (obj == null || GetType() != obj.GetType())
                return false;

            RFInputPlaylistItem item = (RFInputPlaylistItem)obj;
            // Dereferences item.RFInChannel, so both items need a channel. The base comparison
            // runs only once every field here matches.
            if (item.FileName != FileName || !item.RFInChannel.IsEqual(RFInChannel) ||
                item.ReentryAction != ReentryAction || !EventsEqual(item.ChannelUpEvent, ChannelUpEvent) ||
                !EventsEqual(item.ChannelDownEvent, ChannelDownEvent) || item._volume != _volume ||
                item._timeOnScreen != _timeOnScreen || item.Overscan != Overscan)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        /// <summary>
        /// The RF input dialog, filled from the item, as when it was dropped.
        /// </summary>
        public override void EditItem(Zone zone)
        {
            RFInputItemDlg dlg = new RFInputItemDlg(true, true);
            dlg.Owner = Window1.GetInstance();
            // The dialog gets the item's own channel and event objects, not copies.
            dlg.RFInChannel = RFInChannel;
            dlg.RFStateReentryAction = ReentryAction;
            dlg.ChannelUpEvent = ChannelUpEvent;
            dlg.ChannelDownEvent = ChannelDownEvent;
            dlg.Volume = Volume;
            dlg.TimeOnScreen = TimeOnScreen;
            dlg.Overscan = Overscan;
            // Nothing is written back unless the dialog returns true.
            if (dlg.ShowDialog() == true)
            {
                RFInChannel = dlg.RFInChannel;
                ReentryAction = dlg.RFStateReentryAction;
                ChannelUpEvent = dlg.ChannelUpEvent;
                ChannelDownEvent = dlg.ChannelDownEvent;
                // Going through the setters raises change notices for Volume and TimeOnScreen only
                // when the values changed.
                Volume = dlg.Volume;
                TimeOnScreen = dlg.TimeOnScreen;
                Overscan = dlg.Overscan;
            }
        }

        private static bool EventsEqual(BSEvent a, BSEvent b)
        {
            // A null first event equals only a null second one. Otherwise the result is
            // a.IsEqual(b).
            return a == null ? b == null : a.IsEqual(b);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("rfInputItem");
            writer.WriteElementString("name", FileName);
            writer.WriteStartElement("channel");
            // The channel writes its own inner element. ReadChannelXml takes the last recognised
            // one of these.
            RFInChannel.WriteToXml(writer, publish);
            writer.WriteEndElement();
            writer.WriteElementString("reentryAction", ReentryAction.ToString());
            // A null event writes no element, so ReadXml leaves that event null.
            WriteEventXml(writer, publish, "channelUpEvent", ChannelUpEvent);
            WriteEventXml(writer, publish, "channelDownEvent", ChannelDownEvent);
            writer.WriteElementString("volume", _volume);
            writer.WriteElementString("timeOnScreen", _timeOnScreen);
            writer.WriteElementString("overscan", UserPreferences.ConvertBoolToString(Overscan));
            writer.WriteEndElement();
        }

        private static void WriteEventXml(XmlTextWriter writer, bool publish, string elementName, BSEvent bsEvent)
        {
            if (bsEvent == null)
                return;

            writer.WriteStartElement(elementName);
            bsEvent.WriteToXml(writer, publish);
            writer.WriteEndElement();
        }

        public static RFInputPlaylistItem ReadXml(XmlReader reader)
        {
            // These are the values used when an element is missing: empty name, first channel,
            // RemainOnLastTuned, no events, empty volume, time on screen "0" (no limit), overscan
            // off.
            string name = "";
            RFInChannel rfInChannel = new RFInFirstChannel();
            RFStateRentryAction reentryAction = RFStateRentryAction.RemainOnLastTuned;
            BSEvent channelUpEvent = null;
            BSEvent channelDownEvent = null;
            string volume = "";
            string timeOnScreen = "0";
            bool overscan = false;

            // Reads child nodes until the first node that is neither an element nor whitespace,
            // normally the closing tag of rfInputItem. Whitespace and unknown names match no case.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        name = reader.ReadString();
                        break;
                    case "channel":
                        // With no recognised channel inside, the default first channel is kept.
                        rfInChannel = ReadChannelXml(reader) ?? rfInChannel;
                        break;
                    case "reentryAction":
                        // Enum.Parse is case-sensitive and throws ArgumentException for a name
                        // outside the enum.
                        reentryAction = (RFStateRentryAction)Enum.Parse(typeof(RFStateRentryAction), reader.ReadString());
                        break;
                    case "channelUpEvent":
                        channelUpEvent = ReadEventXml(reader);
                        break;
                    case "channelDownEvent":
                        channelDownEvent = ReadEventXml(reader);
                        break;
                    case "volume":
                        volume = reader.ReadString();
                        break;
                    case "timeOnScreen":
                        timeOnScreen = reader.ReadString();
                        break;
                    case "overscan":
                        overscan = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                }
            }

            return new RFInputPlaylistItem(name, rfInChannel, reentryAction, channelUpEvent, channelDownEvent, volume, timeOnScreen, overscan);
        }

        /// <summary>
        /// Returns the last recognised channel element, or null when there is none.
        /// </summary>
        private static RFInChannel ReadChannelXml(XmlReader reader)
        {
            RFInChannel rfInChannel = null;
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "rfInVirtualChannel":
                        rfInChannel = RFInVirtualChannel.ReadXml(reader);
                        break;
                    case "rfInChannelDescriptor":
                        rfInChannel = RFInChannelDescriptor.ReadXml(reader);
                        break;
                    case "rfInFirstChannel":
                        rfInChannel = RFInFirstChannel.ReadXml(reader);
                        break;
                    case "rfInUserVariable":
                        rfInChannel = RFInUserVariable.ReadXml(reader);
                        break;
                }
            }
            return rfInChannel;
        }

        /// <summary>
        /// Returns the last userEvent or userDefinedEvent found, or null when there is none.
        /// </summary>
        private static BSEvent ReadEventXml(XmlReader reader)
        {
            BSEvent bsEvent = null;
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "userEvent":
                        bsEvent = UserEvent.ReadXml(reader);
                        break;
                    case "userDefinedEvent":
                        bsEvent = UserDefinedEvent.MatchUserDefinedEvent(reader);
                        break;
                }
            }
            return bsEvent;
        }
    }
}
