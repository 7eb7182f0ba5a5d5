/*
 * Defines a playlist item that plays a media RSS feed identified by a live data feed name, while
 * FileName holds the state name. The constructor picks small and large icons from application
 * resources, and the item reports fixed looping and stretch settings. GetPlaybackMediaPlaylistItem
 * wraps the item in a PlaybackMRSSDataFeedPlaylistItem for preview. WriteToXml and ReadXml
 * round-trip an mrssDataFeedPlaylistItem element. ReadRSSImagePlaylistItemXml turns
 * rssSpec/urlSpec XML into this item, adding a live data feed to Sign.CurrentSign when none with
 * the derived name exists. CheckMRSSLiveDataFeed and DataFeedDataUsageLegal keep the named feed's
 * usage consistent with this item and its zone.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Diagnostics;
using System.Windows.Media;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class MRSSDataFeedPlaylistItem : RSSDataFeedPlaylistItem
    {
        private bool _usesALROVIKDynamicPlaylist;
        /// <summary>
        /// Large icon whose Source is returned by Thumbnail; it stays null when the resource lookup
        /// in the constructor throws.
        /// </summary>
        private System.Windows.Controls.Image _thumbnail;

		/// <summary>
		/// stateName becomes FileName and liveDataFeedName goes to the base class, which is where
		/// the feed name used for lookups is held.
		/// </summary>
		public MRSSDataFeedPlaylistItem(string stateName, string liveDataFeedName, bool useALROVIKDynamicPlaylist, bool videoPlayerRequired)
			: base(liveDataFeedName)
        {
            FileName = stateName;
            UsesALROVIKDynamicPlaylist = useALROVIKDynamicPlaylist;
			VideoPlayerRequired = videoPlayerRequired;

            // Every construction draws a fresh ID from the shared UniqueIDRandom, including the
            // constructor calls inside Clone and CloneWithNewUniqueID.
            _uniqueID = UniqueIDRandom.Next();
            
            try
            {
                // The dynamic-playlist flag chooses the icon only at construction; setting
                // UsesALROVIKDynamicPlaylist later leaves the icons unchanged.
                if (useALROVIKDynamicPlaylist) {
                    _iconImage = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaSmall_dynamicPlaylist");
                    _thumbnail = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaLarge_dynamicPlaylist");
                } else {
                    _iconImage = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaSmall_mediaRSS");
                    _thumbnail = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaLarge_mediaRSS");
                }
            }
            catch (Exception e)
            {
                // A missing resource shows a localized error box and logs the exception, but
                // construction still finishes with whichever icons were already assigned.
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in MRSSDataFeedPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Written to XML and compared in IsEqual; ReadRSSImagePlaylistItemXml always passes false
        /// for it.
        /// </summary>
        public bool VideoPlayerRequired { get; set; }

        public override object Clone()
        {
            // Rebuilding through the constructor re-selects the icons from the current
            // dynamic-playlist flag before Copy applies the base-class state.
            MRSSDataFeedPlaylistItem item = new MRSSDataFeedPlaylistItem(FileName, LiveDataFeedName, UsesALROVIKDynamicPlaylist, VideoPlayerRequired);
            return Copy(item);
        }

        public override object CloneWithNewUniqueID()
        {
            // Copy is not called here, so only the four constructor values carry over, and a
            // second ID is drawn over the one from the constructor.
            MRSSDataFeedPlaylistItem item = new MRSSDataFeedPlaylistItem(FileName, LiveDataFeedName, UsesALROVIKDynamicPlaylist, VideoPlayerRequired);
            item._uniqueID = UniqueIDRandom.Next();
            return item;
        }

        public override bool IsEqual(object obj)
        {
            // Requires an exact type match, so an instance of any subclass is never equal to this
            // item.
            if (obj == null || GetType() != obj.GetType())
                return false;

            MRSSDataFeedPlaylistItem item = (MRSSDataFeedPlaylistItem)obj;

            // Compares feed name and both flags here; FileName is not compared in this method and
            // is left to base.IsEqual.
            if ((item.LiveDataFeedName != LiveDataFeedName) || (item.UsesALROVIKDynamicPlaylist != UsesALROVIKDynamicPlaylist) || (item.VideoPlayerRequired != VideoPlayerRequired))
                return false;

            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            // The hash comes entirely from the base class and uses no field declared in this
            // class.
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "MRSSDataFeed";
        }

        public bool UsesALROVIKDynamicPlaylist
        {
            get
            {
                return _usesALROVIKDynamicPlaylist;
            }
            set
            {
                _usesALROVIKDynamicPlaylist = value;
            }
        }

        /// <summary>
        /// Always true; the setter discards the value, so MRSS items cannot be set to stop after
        /// one pass.
        /// </summary>
        public override bool AutomaticallyLoop
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns the resource icon chosen at construction; assigned values are ignored.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get
            {
                return _thumbnail.Source;
            }
            set
            {
            }
        }

        public override string ThumbnailStretchMode
        {
            get
            {
                return "Uniform";
            }
            set
            {
            }
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new PlaybackMRSSDataFeedPlaylistItem(this, playbackZone);
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            // Booleans are written with bool.ToString as "True" or "False", which ReadXml parses
            // back; publish, sign and mediaState do not change the output.
            writer.WriteStartElement("mrssDataFeedPlaylistItem");
            writer.WriteElementString("stateName", FileName);
            writer.WriteElementString("liveDataFeedName", LiveDataFeedName);
            writer.WriteElementString("usesALROVIKDynamicPlaylist", UsesALROVIKDynamicPlaylist.ToString());
            writer.WriteElementString("videoPlayerRequired", VideoPlayerRequired.ToString());
            writer.WriteEndElement();
        }

        public static MRSSDataFeedPlaylistItem ReadXml(XmlReader reader)
        {
            string stateName = string.Empty;
            string liveDataFeedName = string.Empty;
            bool usesALROVIKDynamicPlaylist = false;
			bool videoPlayerRequired = false;

			// Reads child nodes until one is neither an element nor whitespace, such as the
			// closing tag; unknown elements are skipped, and missing ones keep the defaults of
			// empty strings and false.
			while (reader.Read() && ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Whitespace)))
            {
                switch (reader.LocalName)
                {
                    case "stateName":
                        stateName = reader.ReadString();
                        break;

                    case "liveDataFeedName":
                        liveDataFeedName = reader.ReadString();
                        break;

                    case "usesALROVIKDynamicPlaylist":
                        // Convert.ToBoolean parses "True"/"False" case-insensitively and throws
                        // FormatException on any other text.
                        usesALROVIKDynamicPlaylist = Convert.ToBoolean(reader.ReadString());
                        break;

                    case "videoPlayerRequired":
                        videoPlayerRequired = Convert.ToBoolean(reader.ReadString());
                        break;
                }
            }
            
            return new MRSSDataFeedPlaylistItem(stateName, liveDataFeedName, usesALROVIKDynamicPlaylist, videoPlayerRequired);
        }

        /// <summary>
        /// Converts an RSS image element into an MRSS item, deriving a feed name and registering a
        /// matching live data feed when the current sign lacks one.
        /// </summary>
        public static MRSSDataFeedPlaylistItem ReadRSSImagePlaylistItemXml(XmlReader reader)
        {
            string rssUrl = string.Empty;
            string rssTitle = string.Empty;
            bool usesALROVIKDynamicPlaylist = false;
            BSParameterValue urlSpec = new BSParameterValue();
            urlSpec.SetTextValue(string.Empty);

            while (reader.Read() && ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Whitespace)))
            {
                switch (reader.LocalName)
                {
                    case "rssSpec":
                        rssUrl = reader.GetAttribute("url");
                        // A missing title becomes the empty string; a missing url stays null and
                        // is handled by the IsNullOrEmpty check below.
                        rssTitle = reader.GetAttribute("title") ?? string.Empty;
                        usesALROVIKDynamicPlaylist = UserPreferences.ConvertStringToBool(reader.GetAttribute("usesALROVIKDynamicPlaylist"));
                        break;

                    case "urlSpec":
                        urlSpec = BrightAuthorUtils.ReadBSParameterValue(reader);
                        break;
                }
            }

            bool foundTitle = true;
            string stateName = rssTitle;
            // With no title, the state name falls back to a localized default and the title is
            // marked as not found.
            if (stateName == string.Empty)
            {
                foundTitle = false;
                stateName = BrightAuthorUtils.GetLocalizedString("FileNameMediaRSS");
            }

            string url = string.Empty;
            // A url attribute takes priority over the urlSpec element, and urlSpec is overwritten
            // so the new feed stores the same address.
            if (!string.IsNullOrEmpty(rssUrl))
            {
                url = rssUrl;
                urlSpec.SetTextValue(url);
            }
            else
                url = urlSpec.GetValue();

            // A title of exactly "Media RSS Feed" counts as no title, so a non-dynamic feed with
            // that title is named after its URL.
            foundTitle = foundTitle && rssTitle != "Media RSS Feed";

			string stateNameBasedOnTitleOrURL = string.Empty;
            // Example: title "News", not dynamic, gives feed name "News"; empty title, not
            // dynamic, gives the URL; dynamic always gives the title, even when it is empty.
            if (foundTitle || usesALROVIKDynamicPlaylist)
                stateNameBasedOnTitleOrURL = rssTitle;
            else
                stateNameBasedOnTitleOrURL = url;

            LiveDataFeedSet liveDataFeedSet = Sign.CurrentSign.LiveDataFeedSet;

            // An existing feed with the derived name is reused, so importing several items that
            // point at the same feed creates it only once.
            LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(stateNameBasedOnTitleOrURL);
            if (liveDataFeed == null)
            {
                LiveDynamicPlaylistFeed liveDynamicPlaylist = null;
                if (usesALROVIKDynamicPlaylist)
                {
                    liveDynamicPlaylist = new LiveDynamicPlaylistFeed();
                    liveDynamicPlaylist.Id = -1;
                    liveDynamicPlaylist.Name = stateNameBasedOnTitleOrURL;
                    liveDynamicPlaylist.Url = url;

                    // For dynamic playlists the address lives only on the LiveDynamicPlaylistFeed,
                    // and the data feed's Url is left null.
                    urlSpec = null;
                }

				liveDataFeed = new LiveDataFeed();
                liveDataFeed.Name = stateNameBasedOnTitleOrURL;
                liveDataFeed.Url = urlSpec;
                liveDataFeed.LiveALROVIKDataFeed = null;
                liveDataFeed.LiveDynamicPlaylist = liveDynamicPlaylist;
				liveDataFeed.DataFeedUse = LiveDataFeed.DataFeedUsage.MRSS;
                liveDataFeed.PluginFilePath = string.Empty;
                liveDataFeed.ParserFunctionName = string.Empty;
                // New feeds take the user's live text RSS update interval preference.
                liveDataFeed.UpdateInterval = UserPreferences.LiveTextRSSUpdateInterval;

                liveDataFeedSet.AddLiveDataFeed(liveDataFeed);
            }

            // The state name (title or localized default) can differ from the feed name (title or
            // URL) that links the item to its feed.
            MRSSDataFeedPlaylistItem playlistItem = new MRSSDataFeedPlaylistItem(stateName, stateNameBasedOnTitleOrURL, usesALROVIKDynamicPlaylist, false);

            return playlistItem;
        }

        /// <summary>
        /// If the sign has a feed with this item's name, sets its usage to MRSS unless it is
        /// already MRSSWith4K; a missing feed is left alone.
        /// </summary>
        public void CheckMRSSLiveDataFeed(Sign sign)
        {
            Dictionary<string, LiveDataFeed> dataFeedsDictionary = sign.LiveDataFeedSet.LiveDataFeeds;
            
            if (dataFeedsDictionary.ContainsKey(LiveDataFeedName))
            {
                LiveDataFeed liveDataFeed = dataFeedsDictionary[LiveDataFeedName];
                if (liveDataFeed.DataFeedUse != LiveDataFeed.DataFeedUsage.MRSSWith4K)
                {
                    liveDataFeed.DataFeedUse = LiveDataFeed.DataFeedUsage.MRSS;
                }
            }
        }

        public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, Zone zone, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            // For this item's own feed, MRSS is always legal and MRSSWith4K is legal only in
            // "Video" or "VideoOrImages" zones; every other usage is rejected, and other feeds are
            // not restricted by this item.
            if (liveDataFeed.Name == LiveDataFeedName)
            {
                return (dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSS)
                    || (dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSSWith4K && ((zone.ZoneType == "Video") || (zone.ZoneType == "VideoOrImages")));
			}

			return true;
        }

        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
			// Returns a Clone of the shared mediaEnd event rather than the registered instance
			// itself.
			return (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }
    }
}
