using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A rectangle of the screen with its kind ("VideoOrImages", "Images", "Ticker"...) and the
    /// playlist it plays. The kinds that carry settings derive from it.
    /// </summary>
    public partial class Zone : INotifyPropertyChanged
    {
        private static readonly Dictionary<string, string> _zoneTypeLabels = new Dictionary<string, string>
        {
            { "VideoOrImages", "Video or Images" },
            { "VideoOnly", "Video Only" },
            { "Images", "Images" },
            { "AudioOnly", "Audio Only" },
            { "EnhancedAudio", "Enhanced Audio" },
            { "Ticker", "Ticker" },
            { "Clock", "Clock" },
            { "BackgroundImage", "Background Image" }
        };

        private string _name;
        private int _x;
        private int _y;
        private int _width;
        private int _height;
        private string _zoneType;
        private string _zoneID;
        private ZonePlaylist _playlist;

        public event PropertyChangedEventHandler PropertyChanged;

        public Zone()
        {
            ZoomValue = 1.0;
        }

        public Zone(string name, int x, int y, int width, int height, string zoneType, string zoneID) : this()
        {
            _name = name;
            _x = x;
            _y = y;
            _width = width;
            _height = height;
            _zoneType = zoneType;
            _zoneID = zoneID;
        }

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public int X
        {
            get { return _x; }
            set
            {
                _x = value;
                OnPropertyChanged("X");
            }
        }

        public int Y
        {
            get { return _y; }
            set
            {
                _y = value;
                OnPropertyChanged("Y");
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                OnPropertyChanged("Width");
            }
        }

        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                OnPropertyChanged("Height");
            }
        }

        public string ZoneType
        {
            get { return _zoneType; }
            set { _zoneType = value; }
        }

        public string ZoneID
        {
            get { return _zoneID; }
            set { _zoneID = value; }
        }

        /// <summary>
        /// The kind as the zone lists show it, e.g. "Video or Images".
        /// </summary>
        public string ZoneTypeLabel
        {
            get
            {
                string label;
                if (_zoneType != null && _zoneTypeLabels.TryGetValue(_zoneType, out label))
                    return label;
                return _zoneType;
            }
        }

        /// <summary>
        /// Null until the zone is first shown in the content editor or read with a playlist.
        /// </summary>
        public ZonePlaylist Playlist
        {
            get { return _playlist; }
            set { _playlist = value; }
        }

        // pan and zoom of the zone's interactive canvas
        public double ZoomValue { get; set; }
        public double HorizontalOffset { get; set; }
        public double VerticalOffset { get; set; }

        #endregion

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ZonePlaylist AddNewPlaylist(string name)
        {
            _playlist = new ZonePlaylist(name);
            return _playlist;
        }

        /// <summary>
        /// Audio decoders the zone keeps busy: one for every zone that can play sound.
        /// </summary>
        public virtual int UsedAudioDecoders()
        {
            return 0;
        }

        #region Presentation file

        /// <summary>
        /// Writes the zone as a zone element: its place, kind and id, the kind's own settings
        /// under zoneSpecificParameters, and its playlist.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish, Sign sign)
        {
            writer.WriteStartElement("zone");
            writer.WriteElementString("name", _name);
            writer.WriteElementString("x", _x.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("y", _y.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("width", _width.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("height", _height.ToString(CultureInfo.InvariantCulture));
            writer.WriteElementString("type", _zoneType);
            writer.WriteElementString("id", _zoneID);
            if (!publish)
            {
                writer.WriteElementString("zoomValue", ZoomValue.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("horizontalOffset", HorizontalOffset.ToString(CultureInfo.InvariantCulture));
                writer.WriteElementString("verticalOffset", VerticalOffset.ToString(CultureInfo.InvariantCulture));
            }

            writer.WriteStartElement("zoneSpecificParameters");
            Publishing = publish;
            WriteZoneSpecificParameters(writer);
            writer.WriteEndElement();

            if (_playlist != null)
            {
                _playlist.WriteToXml(writer, publish, sign);
            }

            writer.WriteEndElement(); // zone
        }

        /// <summary>
        /// True while the zone is written for the player.
        /// </summary>
        protected bool Publishing { get; private set; }

        /// <summary>
        /// Writes the kind's own settings, one element each, named as ReadZoneSpecificParameters
        /// reads them.
        /// </summary>
        protected virtual void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
        }

        /// <summary>
        /// Takes the kind's own settings from the elements of zoneSpecificParameters, by name.
        /// </summary>
        protected virtual void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
        }

        /// <summary>
        /// Makes the zone of the kind a zone element names and reads it.
        /// </summary>
        public static Zone ReadXml(XmlElement zoneElement, Sign sign)
        {
            string zoneType = zoneElement["type"] == null ? "" : zoneElement["type"].InnerText;

            Zone zone = CreateZone(zoneType);
            zone._zoneType = zoneType;

            foreach (XmlNode node in zoneElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;

                string value = element.InnerText;
                switch (element.Name)
                {
                    case "name": zone._name = value; break;
                    case "x": zone._x = Int32.Parse(value, CultureInfo.InvariantCulture); break;
                    case "y": zone._y = Int32.Parse(value, CultureInfo.InvariantCulture); break;
                    case "width": zone._width = Int32.Parse(value, CultureInfo.InvariantCulture); break;
                    case "height": zone._height = Int32.Parse(value, CultureInfo.InvariantCulture); break;
                    case "id": zone._zoneID = value; break;
                    case "zoomValue": zone.ZoomValue = Double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "horizontalOffset": zone.HorizontalOffset = Double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "verticalOffset": zone.VerticalOffset = Double.Parse(value, CultureInfo.InvariantCulture); break;
                    case "zoneSpecificParameters":
                        Dictionary<string, string> parameters = new Dictionary<string, string>();
                        foreach (XmlNode parameterNode in element.ChildNodes)
                        {
                            if (parameterNode is XmlElement)
                                parameters[parameterNode.Name] = parameterNode.InnerText;
                        }
                        zone.ReadZoneSpecificParameters(element, parameters);
                        break;
                    case "playlist":
                        zone._playlist = ZonePlaylist.ReadXml(element, zone, sign);
                        break;
                }
            }

            return zone;
        }

        /// <summary>
        /// The value of a zone setting as read, or the default when the file leaves it out.
        /// </summary>
        protected static string ReadString(Dictionary<string, string> parameters, string name, string defaultValue)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? value : defaultValue;
        }

        protected static int ReadInt(Dictionary<string, string> parameters, string name, int defaultValue)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? Int32.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        protected static bool ReadBool(Dictionary<string, string> parameters, string name, bool defaultValue)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? Boolean.Parse(value) : defaultValue;
        }

        /// <summary>
        /// Reads the child element of that name with read, which takes a reader on its start
        /// element; the default when there is none.
        /// </summary>
        protected static T ReadElement<T>(XmlElement parametersElement, string name, Func<XmlReader, T> read) where T : class
        {
            XmlElement element = parametersElement[name];
            if (element == null)
                return null;

            XmlNodeReader reader = new XmlNodeReader(element);
            reader.MoveToContent();
            return read(reader);
        }

        protected static object ReadEnum(Dictionary<string, string> parameters, string name, Type enumType, object defaultValue)
        {
            string value;
            return parameters.TryGetValue(name, out value) ? Enum.Parse(enumType, value) : defaultValue;
        }

        private static Zone CreateZone(string zoneType)
        {
            switch (zoneType)
            {
                case "VideoOrImages": return new VideoOrImagesZone();
                case "VideoOnly": return new VideoZone();
                case "Images": return new ImageZone();
                case "AudioOnly": return new AudioZone();
                case "EnhancedAudio": return new EnhancedAudioZone();
                case "BackgroundImage": return new BackgroundImageZone(null, 0, 0, 0, 0, zoneType, null);
                case "Ticker": return new TickerZone();
                case "Clock": return new ClockZone();
                default: return new Zone();
            }
        }

        #endregion

        #region Copy/Clone

        public virtual object Clone()
        {
            Zone zone = new Zone(_name, _x, _y, _width, _height, _zoneType, _zoneID);
            return Copy(zone);
        }

        /// <summary>
        /// Gives the new zone of a subclass's Clone the base state: its own copy of the playlist
        /// and the pan and zoom.
        /// </summary>
        protected object Copy(Zone zone)
        {
            zone._name = _name;
            zone._x = _x;
            zone._y = _y;
            zone._width = _width;
            zone._height = _height;
            zone._zoneType = _zoneType;
            zone._zoneID = _zoneID;
            zone.ZoomValue = ZoomValue;
            zone.HorizontalOffset = HorizontalOffset;
            zone.VerticalOffset = VerticalOffset;
            zone._playlist = _playlist == null ? null : _playlist.Copy();
            return zone;
        }

        #endregion

        #region Equal

        public virtual bool IsEqual(object obj)
        {
            Zone zone = obj as Zone;
            if (zone == null)
                return false;

            if (zone._name != _name || zone._x != _x || zone._y != _y || zone._width != _width ||
                zone._height != _height || zone._zoneType != _zoneType || zone._zoneID != _zoneID)
            {
                return false;
            }

            // the content editor gives a zone an empty playlist when it is first shown
            if (zone._playlist == null || _playlist == null)
                return (zone._playlist ?? _playlist) == null || (zone._playlist ?? _playlist).IsEmpty();

            return _playlist.IsEqual(zone._playlist);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
