/*
 * Models a playlist item backed by an RSS feed, identified by a URL and a title, with cloning,
 * equality, and rssItem XML save and load. The title doubles as the item's FileName. An empty URL
 * switches the icon and thumbnail to the "new RSS" images.
 */
using System;

using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;


namespace BrightAuthor
{
    class RSSPlaylistItem : RSSFeedPlaylistItem
    {
        private string _rssURL;
        private string _rssTitle;

        private Image _thumbnailImageRSS = null;
        private Image _thumbnailImageNewRSS = null;

        private Image _iconImageRSS = null;
        private Image _iconImageNewRSS = null;

        public RSSPlaylistItem(string rssURL, string rssTitle)
            : base()
        {
            _rssURL = rssURL;
            // Assigning through the property also sets FileName to the title and raises
            // PropertyChanged.
            RSSTitle = rssTitle;

            _uniqueID = UniqueIDRandom.Next();

            _iconImageRSS = (Image)Application.Current.TryFindResource("icon_mediaSmall_rss");
            _iconImageNewRSS = (Image)Application.Current.TryFindResource("icon_mediaSmall_newRSS");

            _thumbnailImageRSS = (Image)Application.Current.TryFindResource("icon_mediaLarge_rss");
            _thumbnailImageNewRSS = (Image)Application.Current.TryFindResource("icon_mediaLarge_newRSS");
        }
        public override object Clone()
        {
            RSSPlaylistItem rssPlaylistItem = new RSSPlaylistItem( _rssURL, _rssTitle);
            // The constructor sets FileName to the title, so FileName is copied again to keep any
            // value assigned after construction.
            rssPlaylistItem.FileName = FileName;

            return Copy(rssPlaylistItem);
        }
        
        /// <summary>
        /// Like Clone, but it skips the base Copy and replaces the constructor's random ID with a
        /// second draw.
        /// </summary>
        public override object CloneWithNewUniqueID()
        {
            RSSPlaylistItem rssPlaylistItem = new RSSPlaylistItem(_rssURL, _rssTitle);
            rssPlaylistItem.FileName = FileName;
            
            rssPlaylistItem._uniqueID = UniqueIDRandom.Next();

            return rssPlaylistItem;
        }



        

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) { return false; }

            RSSPlaylistItem realObj = (RSSPlaylistItem)obj;

            // URL and title must match exactly (ordinal, case-sensitive) before the base fields
            // are compared.
            bool allMatch = (realObj._rssURL == _rssURL &&
                             realObj._rssTitle == _rssTitle);

            if (allMatch == false) { return false; }
            
            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string RSSUrl {
            get { return _rssURL; }
            set { _rssURL = value; }
        }

        public string FilePath {
            get { return _rssURL; }
        }

        public string RSSTitle {
            get { return _rssTitle; }
            set { _rssTitle = value; OnPropertyChanged("RSSTitle"); FileName = value; }
        }

        public override ImageSource Thumbnail { 
            
            get
            {
                // Only an empty-string URL selects the "new" image; a null URL picks the regular
                // one.
                if (RSSUrl == "")
                {
                    return _thumbnailImageNewRSS.Source;
                }
                else
                    return _thumbnailImageRSS.Source;
            }
        }

        public override ImageSource Icon { 
            
            get
            {
                if (RSSUrl == "")
                {
                    return _iconImageNewRSS.Source;
                }
                else
                    return _iconImageRSS.Source;
            }
            // The value is ignored, because the icon always follows the URL.
            set { }
        }



        /// <summary>
        /// The publish flag is not used: both modes write the same rssSpec element with url and
        /// title attributes.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("rssItem");

            writer.WriteStartElement("rssSpec");
            writer.WriteAttributeString("url", _rssURL);
            writer.WriteAttributeString("title", _rssTitle);
            writer.WriteEndElement(); // rssSpec

            writer.WriteEndElement();  //rssItem
        }

        /// <summary>
        /// Reads rssSpec attributes until it reaches a node that is neither an element nor
        /// whitespace. Returns null when the URL or the title is an empty string.
        /// </summary>
        static public RSSPlaylistItem ReadXml(XmlReader reader)
        {
            string url     = "";
            string title   = "";

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace)
                    break;
                
                switch (reader.LocalName)
                {
                    case "rssSpec":
                        url = reader.GetAttribute("url");
                        title = reader.GetAttribute("title");
                        break;
                }
            }

            if (url == "" || title == "") return null;

            RSSPlaylistItem item = new RSSPlaylistItem(url, title);
            return item;
        }
    }
}
