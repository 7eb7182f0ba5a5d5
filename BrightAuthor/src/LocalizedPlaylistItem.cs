/*
 * Models a playlist item that picks a playlist by device: each DevicePlaylist names a device and a
 * live data feed, and a default feed name covers the rest. The item writes itself and its device
 * entries to XML, and ReadXml rebuilds it. When the XML holds a mediaRSSSpec instead of a feed
 * name, GetLiveDataFeedName turns that spec into a feed name, adding an MRSS feed to
 * Sign.CurrentSign's LiveDataFeedSet if none matches. So reading XML can change the current sign's
 * feed set, and it needs a current sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Controls; // for Image
using System.Windows.Media; // imagesource
using System.Windows;

using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    public class LocalizedPlaylistItem : MediaPlaylistItem
    {
        #region Private Local Variables

        /// <summary>
        /// Name of a LiveDataFeed in the current sign, not a URL; an empty value means no default
        /// feed, and GetLiveDataFeedsInUse then leaves it out.
        /// </summary>
        string _defaultPlaylistDataFeedName = string.Empty;

        /// <summary>
        /// Large icon resource whose Source backs the Thumbnail property; the small one goes to the
        /// inherited _iconImage.
        /// </summary>
        Image _thumbnail;

        /// <summary>
        /// Order matters: IsEqual compares entries by index, so the same entries in another order
        /// count as unequal.
        /// </summary>
        List<DevicePlaylist> _devicePlaylists = new List<DevicePlaylist>();
        #endregion

        #region public Constructor

        /// <summary>
        /// The state name is stored as FileName, which is the value written back as stateName in
        /// XML.
        /// </summary>
        public LocalizedPlaylistItem(string stateName)
            : base()
        {
            FileName = stateName;

            this._uniqueID = UniqueIDRandom.Next();

            // FindResource throws if a key is missing, so both icon keys must exist in the
            // application's resources before any item is built.
            this._iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_localPlaylist");
            this._thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_localPlaylist");
        }
        #endregion

        #region Public Properties

        public string DefaultPlaylistDataFeedName
        {
            get { return _defaultPlaylistDataFeedName; }
            set { _defaultPlaylistDataFeedName = value; }
        }

        public List<DevicePlaylist> DevicePlaylists
        {
            get { return _devicePlaylists; }
            set { _devicePlaylists = value; }
        }
        #endregion

        #region public Methods

        /// <summary>
        /// Device entries are cloned one by one so that edits to the copy's list leave this item's
        /// list alone, then the result goes through the inherited Copy.
        /// </summary>
        public override object Clone()
        {
            LocalizedPlaylistItem newItem = new LocalizedPlaylistItem(_fileName);
            newItem.DefaultPlaylistDataFeedName = DefaultPlaylistDataFeedName;
            
            foreach (DevicePlaylist devicePlaylist in _devicePlaylists)
            {
                newItem._devicePlaylists.Add(devicePlaylist.Clone());
            }

            return Copy(newItem);
        }

        /// <summary>
        /// Unlike Clone, the result is returned directly without passing through Copy.
        /// </summary>
        public override object CloneWithNewUniqueID()
        {
            LocalizedPlaylistItem newItem = new LocalizedPlaylistItem(_fileName);
            newItem.DefaultPlaylistDataFeedName = DefaultPlaylistDataFeedName;

            foreach (DevicePlaylist devicePlaylist in _devicePlaylists)
            {
                newItem._devicePlaylists.Add(devicePlaylist.Clone());
            }

            // A single shared Random is used so instances created within the same tick get
            // different IDs.
            newItem._uniqueID = UniqueIDRandom.Next();

            return newItem;
        }

        /// <summary>
        /// Checks the type, the default feed name and each device entry by position, stopping at
        /// the first difference, and only then defers to the base comparison.
        /// </summary>
        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            LocalizedPlaylistItem item = (LocalizedPlaylistItem)obj;
            if (item.DefaultPlaylistDataFeedName != DefaultPlaylistDataFeedName)
                return false;

            if (_devicePlaylists.Count != item._devicePlaylists.Count)
                return false;

            for (int i = 0; i < _devicePlaylists.Count; i++)
            {
                if (!_devicePlaylists[i].IsEqual(item._devicePlaylists[i]))
                    return false;
            }

            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "Localized";
        }

        /// <summary>
        /// Always true, and the setter ignores the value, so looping can't be turned off for this
        /// item type.
        /// </summary>
        public override bool AutomaticallyLoop
        {
            get
            {
                return true;
            }
            set
            {
                return;
            }
        }

        public override ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
        }

        /// <summary>
        /// The sign and mediaState arguments are not used here; publish is only passed on to each
        /// device entry.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("localPlaylistItem");

            writer.WriteElementString("stateName", FileName);
            writer.WriteElementString("defaultPlaylistDataFeedName", _defaultPlaylistDataFeedName);
            foreach (DevicePlaylist devicePlaylist in _devicePlaylists)
                devicePlaylist.WriteToXml(writer, publish);

            writer.WriteEndElement();
        }

        /// <summary>
        /// The loop runs while the current node is an element or whitespace, so it stops at the
        /// first other node, such as the container's closing tag. A repeated element overwrites the
        /// earlier value, except devicePlaylist, which appends.
        /// </summary>
        public static LocalizedPlaylistItem ReadXml(XmlReader reader)
        {
            string stateName = string.Empty;
            MediaRSSSpec defaultSpec = new MediaRSSSpec() {Name = string.Empty, Url = string.Empty};
            string defaultPlaylistDataFeedName = string.Empty;
            List<DevicePlaylist> devicePlaylists = new List<DevicePlaylist>();

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch(reader.LocalName)
                {
                    case "stateName":
                        stateName = reader.ReadString();
                        break;
                    case "defaultPlaylistDataFeedName":
                        {
                            defaultPlaylistDataFeedName = reader.ReadString();
                        }
                        break;
                    case "defaultPlaylist":
                        defaultSpec = MediaRSSSpec.ReadXml(reader);
                        break;
                    case "devicePlaylist":
                        devicePlaylists.Add(DevicePlaylist.ReadXml(reader));
                        break;
                }
                
            }

            LocalizedPlaylistItem item = new LocalizedPlaylistItem(stateName);
            // An explicit feed name wins. Only when it is empty is the defaultPlaylist spec
            // resolved, which may add a feed to the current sign.
            if (defaultPlaylistDataFeedName == string.Empty)
            {
                string dataFeedName = GetLiveDataFeedName(defaultSpec);
                item.DefaultPlaylistDataFeedName = dataFeedName;
            }
            else
                item.DefaultPlaylistDataFeedName = defaultPlaylistDataFeedName;

            item._devicePlaylists = devicePlaylists;

            return item;
        }

        /// <summary>
        /// Looks the spec's name up in the current sign's feed set and returns the found feed's
        /// name. If none matches, it builds an MRSS feed wrapping a dynamic playlist with the
        /// spec's URL and Id -1, adds it to the set, and returns its name.
        /// </summary>
        public static string GetLiveDataFeedName(MediaRSSSpec spec)
        {
            string mrssName = spec.Name;

            LiveDataFeedSet set = Sign.CurrentSign.LiveDataFeedSet;
            LiveDataFeed feed = set.GetLiveDataFeed(mrssName);
            if (feed == null)
            {
                LiveDynamicPlaylistFeed dynamicPlaylist = new LiveDynamicPlaylistFeed()
                {
                    Id = -1, 
                    Name = mrssName, 
                    Url = spec.Url
                };
                feed = new LiveDataFeed()
                {
                    Name = mrssName, 
                    Url = null, 
                    LiveALROVIKDataFeed = null, 
                    LiveDynamicPlaylist = dynamicPlaylist, 
                    DataFeedUse = LiveDataFeed.DataFeedUsage.MRSS, 
                    PluginFilePath = string.Empty, 
                    ParserFunctionName = string.Empty,
                    UpdateInterval = UserPreferences.LiveTextRSSUpdateInterval
                };

                set.AddLiveDataFeed(feed);
            }

            return feed.Name;
        }

        /// <summary>
        /// The dialog is modal and owned by the main window. Fields change only when it returns
        /// true, so a cancel leaves the item as it was.
        /// </summary>
        public override void EditItem(Zone zone)
        {
            LocalizedPlaylistDlg dlg = new LocalizedPlaylistDlg(false, FileName, DefaultPlaylistDataFeedName, DevicePlaylists, zone.ZoneType);
            dlg.Owner = Window1.GetInstance();
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                FileName = dlg.PlaylistName;
                DefaultPlaylistDataFeedName = dlg.DefaultPlaylistDataFeedName;
                // The dialog's list is assigned as is, not copied.
                DevicePlaylists = dlg.DevicePlaylists;
            }
        }
        
        /// <summary>
        /// The default name comes first, then device feed names in list order without repeats;
        /// empty names are skipped. Example: default "A" with devices "A", "B", "B" gives ["A",
        /// "B"].
        /// </summary>
        public override List<string> GetLiveDataFeedsInUse()
        {
            List<string> feeds = new List<string>();

            if (!String.IsNullOrEmpty(this.DefaultPlaylistDataFeedName))
                feeds.Add(this.DefaultPlaylistDataFeedName);

            foreach(DevicePlaylist playlist in this.DevicePlaylists)
                if(!String.IsNullOrEmpty(playlist.DynamicPlaylistDataFeedName) && !feeds.Contains(playlist.DynamicPlaylistDataFeedName)) 
                    feeds.Add(playlist.DynamicPlaylistDataFeedName);

            return feeds;
        }

        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            // Returns a clone rather than the event registered under "mediaEnd" itself.
            return (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }

        #endregion
    }

    public partial class DevicePlaylist
    {
        public string DeviceName { get; set; }
        /// <summary>
        /// Not set by Clone or ReadXml, so UnitName and Description return "" for copied or loaded
        /// entries until it is set.
        /// </summary>
        public ALROVIKServices.UnitInfo BSUnitInfo { get; set; }
        public string DynamicPlaylistDataFeedName { get; set; }

        public string UnitName
        {
            get 
            {
                if (BSUnitInfo == null)
                    return "";
                else
                    return NetworkMgr.GetUnitName (BSUnitInfo.UnitName, BSUnitInfo.Label, BSUnitInfo.UnitNamingMethod);
            }
        }
        
        public string Description
        {
            get 
            { 
                if (BSUnitInfo == null) 
                    return ""; 
                else 
                    return BSUnitInfo.UnitDescription; 
            }
        }

        /// <summary>
        /// Copies only DeviceName and DynamicPlaylistDataFeedName.
        /// </summary>
        public DevicePlaylist Clone()
        {
            return new DevicePlaylist()
            {
                DeviceName = DeviceName,
                DynamicPlaylistDataFeedName = DynamicPlaylistDataFeedName
            };
        }

        /// <summary>
        /// Compares the same two fields that Clone copies, so a clone compares equal to its source.
        /// </summary>
        public bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            DevicePlaylist item = (DevicePlaylist)obj;
            if (DeviceName != item.DeviceName)
                return false;

            if (DynamicPlaylistDataFeedName != item.DynamicPlaylistDataFeedName)
                return false;

            return true;
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("devicePlaylist");
            writer.WriteElementString("deviceName", DeviceName);
            writer.WriteElementString("dynamicPlaylistDataFeedName", DynamicPlaylistDataFeedName);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Prefers an explicit dynamicPlaylistDataFeedName. If that is null or empty and a
        /// dynamicPlaylist spec was read, the spec is resolved through GetLiveDataFeedName. With
        /// neither, the feed name stays null.
        /// </summary>
        public static DevicePlaylist ReadXml(XmlReader reader)
        {
            string deviceName = string.Empty;
            string bestDynamicPlaylistName = null;
            MediaRSSSpec dynamicPlaylist = null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "deviceName":
                        deviceName = reader.ReadString();
                        break;
                    case "dynamicPlaylistDataFeedName":
                        bestDynamicPlaylistName = reader.ReadString();
                        break;
                    case "dynamicPlaylist":
                        dynamicPlaylist = MediaRSSSpec.ReadXml(reader);
                        break;
                }
            }

            if(string.IsNullOrEmpty(bestDynamicPlaylistName) && dynamicPlaylist != null)
            {
                bestDynamicPlaylistName = LocalizedPlaylistItem.GetLiveDataFeedName(dynamicPlaylist);
            }

            return new DevicePlaylist()
            {
                DeviceName = deviceName, 
                DynamicPlaylistDataFeedName = bestDynamicPlaylistName
            };
        }

    }

    public partial class MediaRSSSpec
    {
        public string Name { get; set; }
        public string Url { get; set; }

        /// <summary>
        /// Walks nodes until one is neither an element nor whitespace, reading name and url from a
        /// mediaRSSSpec element's attributes. Without that element both stay empty strings; an
        /// element lacking an attribute makes it null, since GetAttribute returns null for a
        /// missing attribute.
        /// </summary>
        public static MediaRSSSpec ReadXml(XmlReader reader)
        {
            string name = string.Empty;
            string url = string.Empty;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "mediaRSSSpec":
                        name = reader.GetAttribute("name");
                        url = reader.GetAttribute("url");
                        break;
                }
            }

            return new MediaRSSSpec() { Name = name, Url = url };
        }
    }
}
