using System;
using System.Collections.Generic;
using System.ComponentModel;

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

            if (zone._playlist == null || _playlist == null)
                return zone._playlist == _playlist;

            return _playlist.IsEqual(zone._playlist);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
