using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Base of everything a playlist holds. The defaults describe an item with no file, no
    /// parameters and nothing to publish; the item kinds override what applies to them.
    /// </summary>
    public partial class PlaylistItem : INotifyPropertyChanged, ICloneable
    {
        protected string _fileName = "";
        protected string _fileNameSuffix = "";
        protected int _uniqueID;
        private string _itemLabel = "";
        // One generator serves every item's unique ID: generators made in the same clock tick
        // share a seed and would repeat each other's values.
        internal static readonly Random UniqueIDRandom = new Random();

        // Kept as object so that the class loads where WPF is absent; _iconImage gives it its type.
        private object _icon;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The small icon the kind shows in lists.
        /// </summary>
        protected Image _iconImage
        {
            get { return (Image)_icon; }
            set { _icon = value; }
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #region Properties

        public virtual string FileName
        {
            get { return _fileName; }
            set
            {
                if (_fileName != value)
                {
                    _fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }

        /// <summary>
        /// Appended to the file name when published, so that different files of the same name
        /// stay apart.
        /// </summary>
        public string FileNameSuffix
        {
            get { return _fileNameSuffix; }
            set { _fileNameSuffix = value; }
        }

        /// <summary>
        /// Random number that tells apart items of equal content.
        /// </summary>
        public int UniqueID
        {
            get { return _uniqueID; }
            set { _uniqueID = value; }
        }

        public virtual string ItemLabel
        {
            get { return _itemLabel; }
            set
            {
                _itemLabel = value;
                OnPropertyChanged("ItemLabel");
            }
        }

        public virtual string Type
        {
            get { return GetType().Name; }
        }

        public virtual string Volume
        {
            get { return ""; }
            set { }
        }

        public virtual bool AutomaticallyLoop
        {
            get { return false; }
            set { }
        }

        public virtual string SlideDelayInterval
        {
            get { return ""; }
            set { }
        }

        public virtual string SlideTransition
        {
            get { return ""; }
            set { }
        }

        public virtual string ThumbnailStretchMode
        {
            get { return "Uniform"; }
            set { }
        }

        public virtual ImageSource Thumbnail
        {
            get { return null; }
            set { }
        }

        public virtual ImageSource Icon
        {
            get { return _icon == null ? null : _iconImage.Source; }
            set { }
        }

        #endregion

        #region Copy/Clone/Equal

        public virtual object Clone()
        {
            return Copy((PlaylistItem)MemberwiseClone());
        }

        /// <summary>
        /// A copy that counts as a different item: it gets its own unique ID.
        /// </summary>
        public virtual object CloneWithNewUniqueID()
        {
            PlaylistItem playlistItem = (PlaylistItem)Clone();
            playlistItem._uniqueID = UniqueIDRandom.Next();
            return playlistItem;
        }

        /// <summary>
        /// Gives the new item of a subclass's Clone this item's base state and returns it.
        /// </summary>
        protected object Copy(PlaylistItem playlistItem)
        {
            playlistItem._fileName = _fileName;
            playlistItem._fileNameSuffix = _fileNameSuffix;
            playlistItem._uniqueID = _uniqueID;
            playlistItem._itemLabel = _itemLabel;
            return playlistItem;
        }

        /// <summary>
        /// The base asks for the same kind and name; the kinds compare their own settings first.
        /// </summary>
        public virtual bool IsEqual(object obj)
        {
            return obj != null && GetType() == obj.GetType() && ((PlaylistItem)obj).FileName == FileName;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public virtual bool NamesEqual(string name)
        {
            return FileName == name;
        }

        #endregion

        public virtual string Description()
        {
            return FileName;
        }

        public virtual void CreateThumbnail()
        {
        }

        public virtual void EditItem(Zone zone)
        {
        }

        /// <summary>
        /// Kinds that edit several items at once override this; one item is edited as itself.
        /// </summary>
        public virtual void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            if (playlistItems.Count == 1)
                playlistItems[0].EditItem(zone);
        }

        /// <summary>
        /// Writes the item of a state; kinds that hold nothing for the state write as in a list.
        /// </summary>
        public virtual void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            WriteToXml(writer, publish);
        }

        public virtual void WriteToXml(XmlTextWriter writer, bool publish)
        {
        }

        /// <summary>
        /// Reads the item whose start element the reader is on, by the element's name; null for
        /// a kind this program does not know.
        /// </summary>
        public static PlaylistItem ReadXml(XmlReader reader, Zone zone)
        {
            switch (reader.LocalName)
            {
                case "videoItem":
                    return VideoPlaylistItem.ReadXml(reader);
                case "imageItem":
                    return ImagePlaylistItem.ReadXml(reader);
                case "audioItem":
                    return AudioPlaylistItem.ReadXml(reader);
                case "liveVideoItem":
                    return LiveVideoPlaylistItem.ReadXml(reader);
                case "videoStreamItem":
                    return VideoStreamPlaylistItem.ReadXml(reader);
                case "audioStreamItem":
                    return AudioStreamPlaylistItem.ReadXml(reader);
                case "mjpegItem":
                    return MjpegPlaylistItem.ReadXml(reader);
                case "signChannelItem":
                    return SignChannelPlaylistItem.ReadXml(reader);
                case "tripleUSBItem":
                    return TripleUSBPlaylistItem.ReadXml(reader);
                case "playFileItem":
                    return PlayFilePlaylistItem.ReadXml(reader);
                case "rfInputItem":
                    return RFInputPlaylistItem.ReadXml(reader);
                case "rfScanItem":
                    return RFScanPlaylistItem.ReadXml(reader);
                case "rssItem":
                    return RSSDataFeedPlaylistItem.ReadRSSPlaylistItemXml(reader);
                case "clockItem":
                    return ClockPlaylistItem.ReadXml(reader, zone as ClockZone);
                case "xModemItem":
                    return XModemPlaylistItem.ReadXml(reader);
                case "audioInItem":
                    return AudioInPlaylistItem.ReadXml(reader);
                case "backgroundImageItem":
                    return BackgroundImagePlaylistItem.ReadXml(reader);
                case "localPlaylistItem":
                    return LocalizedPlaylistItem.ReadXml(reader);
                case "liveTextItem":
                    return TemplatePlaylistItem.ReadLiveTextXml(reader);
                case "twitterItem":
                    return TwitterPlaylistItem.ReadXml(reader);
                case "textFileItem":
                    return TextPlaylistItem.ReadXml(reader);
                case "userVariableInTickerItem":
                    return UserVariablePlaylistItem.ReadXml(reader);
                case "rssDataFeedPlaylistItem":
                    return RSSDataFeedPlaylistItem.ReadXml(reader);
                case "mrssDataFeedPlaylistItem":
                    return MRSSDataFeedPlaylistItem.ReadXml(reader);
                case "templatePlaylistItem":
                    return TemplatePlaylistItem.ReadXml(reader);
                case "html5Item":
                    return HTML5PlaylistItem.ReadXml(reader);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Names of the live data feeds the item reads.
        /// </summary>
        public virtual List<string> GetLiveDataFeedsInUse()
        {
            return new List<string>();
        }

        /// <summary>
        /// Name of the HTML site the item shows, or null.
        /// </summary>
        public virtual string GetHTMLSiteInUse()
        {
            return null;
        }

        #region Media files

        public virtual void FindBrokenMediaLinks(List<object> brokenLinks)
        {
        }

        public virtual void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
        }

        public virtual void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
        }

        public virtual void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
            ReplaceMediaFiles(replacementFiles, false, _fileNameSuffix);
        }

        /// <summary>
        /// An item without a file has nothing missing.
        /// </summary>
        public virtual bool FileExists(out string filePath)
        {
            filePath = String.Empty;
            return true;
        }

        /// <summary>
        /// Adds the image files the item shows, by path.
        /// </summary>
        public virtual void GetImageFiles(Dictionary<string, object> imageFiles)
        {
        }

        #endregion
    }
}
