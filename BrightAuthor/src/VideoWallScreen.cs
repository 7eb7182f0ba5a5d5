/*
 * Describes one screen of a video wall as a named playlist with a screen ID, a row and column in
 * the wall grid, and a pixel rectangle (X, Y, Width, Height), building on the inherited _name and
 * _items. Copy and IsEqual cover all of these values plus the items in order. WriteToXml emits a
 * screen element whose items are each written by MediaPlaylistItem, and ReadXml reads the same
 * layout back, handing the items element to ReadItems. ReadXml returns null instead of a screen
 * when any required value is missing.
 */
using System;
using System.Linq;
using System.Xml;
using System.Collections.ObjectModel;

namespace BrightAuthor {
    public class VideoWallScreen : Playlist {

        private string _screenID;

        private int _rowPosition;
        private int _columnPosition;

        /// <summary>
        /// A stored value of -1 in any of these can't survive a save and reload, because ReadXml
        /// treats -1 as missing.
        /// </summary>
        private int _xStart;
        private int _yStart;
        private int _width;
        private int _height;


        public string ScreenID {
            get {
                return _screenID;
            }
        }

        public int RowPosition {
            get {
                return _rowPosition;
            }
            set {
                _rowPosition = value;
            }
        }

         public int ColumnPosition {
            get {
                return _columnPosition;
            }
            set {
                _columnPosition = value;
            }
        }


        public int X {
            get {
                return _xStart;
            }
            set {
                _xStart = value;
            }
        }


        public int Y {
            get {
                return _yStart;
            }
            set {
                _yStart = value;
            }
        }


        public int Width {
            get {
                return _width;
            }
            set {
                _width = value;
            }
        }


        public int Height {
            get {
                return _height;
            }
            set {
                _height = value;
            }
        }


        /// <summary>
        /// The setter lets ReadXml install the collection built by ReadItems through an object
        /// initializer.
        /// </summary>
        public override ObservableCollection<PlaylistItem> Items {
            get {
                return _items;
            }
            set {
                _items = value;
            }
        }


        public VideoWallScreen(string name, string screenID, int rowPosition, int columnPosition, int xStart, int yStart, int width, int height) : base(name) {
            _screenID = screenID;
            _rowPosition = rowPosition;
            _columnPosition = columnPosition;
            _xStart = xStart;
            _yStart = yStart;
            _width = width;
            _height = height;
        }


        public VideoWallScreen Copy() {
      
            VideoWallScreen videoWallScreen = new VideoWallScreen(_name, _screenID,
                _rowPosition, _columnPosition,
                _xStart, _yStart,
                _width, _height);

            // Each item is added as its Clone() result rather than as the original reference.
            foreach (PlaylistItem playlistItem in Items) {
                PlaylistItem newPlaylistItem = (PlaylistItem)(playlistItem.Clone());
                videoWallScreen.Items.Add(newPlaylistItem);  
            }

            return videoWallScreen;
        }

        /// <summary>
        /// Cheap checks come first: item count, then name, screen ID, grid position and rectangle,
        /// and only then each item pairwise in order, so reordered items compare unequal.
        /// </summary>
        public override bool IsEqual(object obj) {

            //make sure not null & of right type 
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }

            VideoWallScreen videoWallScreen = (VideoWallScreen)obj;

            if (Items.Count != videoWallScreen.Items.Count) {
                return false;
            }


            if (Name != videoWallScreen.Name) {
                return false;
            }

            if (ScreenID != videoWallScreen.ScreenID) {
                return false;
            }

            if (RowPosition != videoWallScreen.RowPosition) {
                return false;
            }

            if (ColumnPosition != videoWallScreen.ColumnPosition) {
                return false;
            }

            if (X != videoWallScreen.X) {
                return false;
            }

            if (Y != videoWallScreen.Y) {
                return false;
            }

            if (Width != videoWallScreen.Width) {
                return false;
            }

            if (Height != videoWallScreen.Height) {
                return false;
            }

            for (int i = 0; i < Items.Count; i++) {
                if (!Items[i].IsEqual(videoWallScreen.Items[i])) {
                    return false;
                }
            }

            return true;
        }


        public void WriteToXml(XmlTextWriter writer) {

            writer.WriteStartElement("screen");

            writer.WriteElementString("name", _name);
            writer.WriteElementString("screenID", _screenID);

            writer.WriteElementString("rowPosition", _rowPosition.ToString());
            writer.WriteElementString("columnPosition", _columnPosition.ToString());

            writer.WriteElementString("x", _xStart.ToString());
            writer.WriteElementString("y", _yStart.ToString());
            writer.WriteElementString("width", _width.ToString());
            writer.WriteElementString("height", _height.ToString());

            writer.WriteStartElement("items");

            // The foreach casts each item to MediaPlaylistItem, so every item in the list must be
            // one; any other PlaylistItem type throws InvalidCastException here.
            foreach (MediaPlaylistItem mediaItem in _items) {
                mediaItem.WriteToXml(writer, false, null, null);
            }
            // WriteFullEndElement writes an explicit closing items tag even when the screen has no
            // items.
            writer.WriteFullEndElement();

            writer.WriteEndElement();
        }


        public static VideoWallScreen ReadXml(System.Xml.XmlReader reader) {

            ObservableCollection<PlaylistItem> playlistItems = new ObservableCollection<PlaylistItem>();
            string name = string.Empty;
            string screenID = string.Empty;

            int rowPosition = -1;
            int columnPosition = -1;

            int x = -1;
            int y = -1;
            int width = -1;
            int height = -1;



            // Reads the children of screen until the first node that is neither an element nor
            // whitespace, normally the closing screen tag. Each ReadString leaves the reader on
            // that child's end tag, so the next Read moves to the next sibling; unknown element
            // names are passed over.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace)) {

                switch (reader.LocalName) {

                    case "name":
                        name = reader.ReadString();
                        break;

                    case "screenID":
                        screenID = reader.ReadString();
                        break;

                    case "rowPosition":
                        // Convert.ToInt32 throws on text that isn't an integer, so a malformed
                        // number aborts the read instead of yielding null.
                        rowPosition = Convert.ToInt32(reader.ReadString());
                        break;

                    case "columnPosition":
                        columnPosition = Convert.ToInt32(reader.ReadString());
                        break;

                    case "x":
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

                    case "items":
                        playlistItems = ReadItems(reader);
                        break;
                }
            }
     
            // Every value is required: name and screen ID must be non-empty, and each integer must
            // have changed from its -1 default. For example, rowPosition 0 passes, but a file with
            // x set to -1, or with no x element, yields null.
            if (name == string.Empty || screenID == string.Empty) {
                return null;
            }

            if (rowPosition == -1) {
                return null;
            }

            if (columnPosition == -1) {
                return null;
            }

            if (x == -1) {
                return null;
            }

            if (y == -1) {
                return null;
            }

             if (width == -1) {
                return null;
            }

            if (height == -1) {
                return null;
            }

            // When there was no items element, the screen gets the empty collection created at the
            // top.
            return new VideoWallScreen(name, screenID, rowPosition, columnPosition, x, y, width, height) { Items = playlistItems };
        }

        private static ObservableCollection<PlaylistItem> ReadItems(XmlReader reader) {

            ObservableCollection<PlaylistItem> playlistItems = new ObservableCollection<PlaylistItem>();

            PlaylistItem mediaItem = null;
            // Only the four video-type element names become items, and any other child element is
            // skipped. The loop ends at the first node that is neither an element nor whitespace,
            // normally the closing items tag, and ReadXml's next Read then moves past it.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace)) {

                string nodeName = reader.LocalName;

                switch (nodeName) {

                    case "videoItem":
                    case "liveVideoItem":
                    case "videoStreamItem":
                    case "rfInputItem":
                    {
                        // Each recognized element is handed to PlaylistItem.ReadXml at its start
                        // tag, and whatever it returns is appended in document order.
                        mediaItem = PlaylistItem.ReadXml(reader, null);
                        playlistItems.Add(mediaItem);
                    }
                        break;

                }
            }

            return playlistItems;
        }

    }
}
