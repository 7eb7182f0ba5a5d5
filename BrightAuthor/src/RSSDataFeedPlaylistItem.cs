/*
 * Represents a playlist item that plays an RSS data feed named in the current sign's live data
 * feed set. The feed name is the item's main state. Setting it also sets the display file name,
 * and the name drives equality, icons, usage checks, XML output and feed renaming. Items are read
 * either from a rssDataFeedPlaylistItem element or from an older rssSpec form, and the older form
 * may first add a new Text feed to the sign.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
	public class RSSDataFeedPlaylistItem : RSSFeedPlaylistItem
	{
		/// <summary>
		/// Never null: the field starts empty and the setter turns null into empty, so the plain
		/// checks against string.Empty below also cover null.
		/// </summary>
		string _liveDataFeedName = string.Empty;
		/// <summary>
		/// Passing null or empty makes an unassigned RSS item whose file name is the localized
		/// default label.
		/// </summary>
		public RSSDataFeedPlaylistItem(string liveDataFeedName)
		{
			LiveDataFeedName = liveDataFeedName;

			_iconImageRSS = (Image)System.Windows.Application.Current.TryFindResource("icon_mediaSmall_rss");
			_iconImageNewRSS = (Image)System.Windows.Application.Current.TryFindResource("icon_mediaSmall_newRSS");
			_thumbnailImageRSS = (Image)System.Windows.Application.Current.TryFindResource("icon_mediaLarge_rss");
			_thumbnailImageNewRSS = (Image)System.Windows.Application.Current.TryFindResource("icon_mediaLarge_newRSS");
		}

		public override object Clone()
		{
			// The constructor sets FileName from the feed name, so the current FileName is copied
			// over it before the base Copy is applied to the new item.
			RSSDataFeedPlaylistItem rssPlaylistItem = new RSSDataFeedPlaylistItem(LiveDataFeedName);
			rssPlaylistItem.FileName = FileName;
			return Copy(rssPlaylistItem);
		}

		public override object CloneWithNewUniqueID()
		{
			// Unlike Clone, this does not go through Copy. Only the feed name and file name are
			// set here, then a fresh random ID.
			RSSDataFeedPlaylistItem item = new RSSDataFeedPlaylistItem(LiveDataFeedName);
			item.FileName = this.FileName;

			// One shared Random is used for all calls, so clones made in quick succession get
			// distinct IDs.
			Random ran = UniqueIDRandom;
			item._uniqueID = ran.Next();
			return item;
		}

		public override bool IsEqual(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			// Same-typed items that refer to different feeds are unequal before any base field is
			// compared.
			if (((RSSDataFeedPlaylistItem)obj).LiveDataFeedName != this.LiveDataFeedName)
			{
				return false;
			}

			return base.IsEqual(obj);
		}

		public override string Description()
		{
			return "RSSDataFeed";
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override Preview.PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(Preview.PlaybackZone playbackZone)
		{
			return new Preview.PlaybackRSSPlaylistItem(this, playbackZone);
		}

		Image _thumbnailImageRSS;
		Image _thumbnailImageNewRSS;

		Image _iconImageRSS;
		Image _iconImageNewRSS;

		public string LiveDataFeedName
		{
			get
			{
				return _liveDataFeedName;
			}
			set
			{
				// An empty name falls back to the localized default label; otherwise the file name
				// mirrors the feed name, so "Weather" gives FileName "Weather".
				if (string.IsNullOrEmpty(value))
				{
					_liveDataFeedName = string.Empty;
					FileName = BrightAuthorUtils.GetLocalizedString ("FileNameRSSFeed");
				}
				else
				{
					_liveDataFeedName = value;
					FileName = _liveDataFeedName;
				}

				base.OnPropertyChanged("LiveDataFeedName");
			}
		}
		
		public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, Zone zone, LiveDataFeed.DataFeedUsage dataFeedUsage)
		{
			// Uses of other feeds do not concern this item and are allowed.
			if (liveDataFeed.Name != LiveDataFeedName)
			{
			    return true;
			}

		    // For this item's own feed, Text and MRSS are allowed, and MRSSWith4K only in a
		    // "Video" or "VideoOrImages" zone; for example, MRSSWith4K in an "Images" zone returns
		    // false.
		    return (dataFeedUsage == LiveDataFeed.DataFeedUsage.Text || dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSS || ((dataFeedUsage == LiveDataFeed.DataFeedUsage.MRSSWith4K) && (zone.ZoneType == "Video" || (zone.ZoneType == "VideoOrImages"))));
		}

		public override System.Windows.Media.ImageSource Thumbnail
		{
			get
			{
				if (LiveDataFeedName == string.Empty)
				{
					return _thumbnailImageNewRSS.Source;
				}

				return _thumbnailImageRSS.Source;
			}
		}

		public override System.Windows.Media.ImageSource Icon
		{
			get
			{
				// if there's no data feed name, it's a new base RSS
				if (string.IsNullOrEmpty(LiveDataFeedName))
				{
					return _iconImageNewRSS.Source; 
				}

				return _iconImageRSS.Source; 
			}
			// Assignments are ignored; the icon always follows the feed name.
			set
			{
			}
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
		{
			writer.WriteStartElement("rssDataFeedPlaylistItem");
			writer.WriteElementString("liveDataFeedName", this.LiveDataFeedName);
			writer.WriteEndElement();
		}
		
		static public RSSDataFeedPlaylistItem ReadXml(System.Xml.XmlReader reader)
		{
			string liveDataFeedName = string.Empty;
			// Reads child elements until the first node that is neither an element nor whitespace,
			// such as the closing tag. A missing liveDataFeedName yields an unassigned item.
			while (reader.Read() && (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case ("liveDataFeedName"):
						liveDataFeedName = reader.ReadString();
						break;
				}
			}

			return new RSSDataFeedPlaylistItem(liveDataFeedName);
		}

		static public RSSDataFeedPlaylistItem ReadRSSPlaylistItemXml(System.Xml.XmlReader reader)
		{
			string rssUrl = "";
			string rssName = "";

			while (reader.Read() && (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case ("rssSpec"):
						rssUrl = reader.GetAttribute("url");
						rssName = reader.GetAttribute("title");
						break;
				}
			}

			// Both the url and title attributes of rssSpec must be non-empty, otherwise no item is
			// made.
			if (rssUrl == "" || rssName == "")
			{
				return null;
			}
			else
			{
				LiveDataFeedSet liveDataFeedSet = Sign.CurrentSign.LiveDataFeedSet;
				string name = rssName;
				// The title is used as the feed name, so an existing feed with that name is reused
				// as it is, whatever its URL.
				LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(name);
				if (liveDataFeed == null)
				{
					BSParameterValue url = new BSParameterValue ();
					url.SetTextValue (rssUrl);

					string interval = "86400"; // default is one day if there is no RSSDownloadSpec to specify otherwise
					string[] settings = Sign.CurrentSign.RSSDownloadSpec.Split('|');
					// The download spec is a '|'-separated string. Only with exactly four fields
					// is the fourth used as the interval, so "a|b|c|3600" gives "3600"; any other
					// field count keeps the default.
					if (settings.Length == 4)
					{
						interval = settings[3];
					}

					liveDataFeed = new LiveDataFeed()
					{
						Name = name,
						Url = url,
						LiveALROVIKDataFeed = null,
						DataFeedUse = LiveDataFeed.DataFeedUsage.Text,
						PluginFilePath = string.Empty,
						ParserFunctionName = string.Empty,
						UpdateInterval = interval,
						AutoGenerateUserVariables = false,
					};
					liveDataFeedSet.AddLiveDataFeed(liveDataFeed);
				}

				RSSDataFeedPlaylistItem rssDataFeed = new RSSDataFeedPlaylistItem(name);

				return rssDataFeed;
			}
		}

		#region LiveDataFeed update

		public override List<string> GetLiveDataFeedsInUse()
		{
			List<string> dataFeedNames = new List<string>();
			if (LiveDataFeedName != string.Empty)
			{
				dataFeedNames.Add(LiveDataFeedName);
			}
			return dataFeedNames;
		}

		public override void UpdateLiveDataFeeds(LiveDataFeedSet liveDataFeedSet)
		{
			if (LiveDataFeedName != string.Empty)
			{
				// The set maps the old name to its current one, and the setter then brings
				// FileName in line.
				LiveDataFeedName = liveDataFeedSet.UpdateLiveDataFeedName(LiveDataFeedName);
			}
		}

		#endregion

		public override void EditItem(Zone zone)
		{
			LiveDataFeed liveDataFeed = Sign.CurrentSign.LiveDataFeedSet.GetLiveDataFeed(this.LiveDataFeedName);
			if (liveDataFeed != null)
			{
				bool isMRSSParameter = this is MRSSDataFeedPlaylistItem;
				RSSDataFeedDlg rssDataFeedDlg = new RSSDataFeedDlg(isMRSSParameter, zone.ZoneType);

				rssDataFeedDlg.Owner = Window1.GetInstance();
				rssDataFeedDlg.LiveDataFeed = liveDataFeed;

				if (rssDataFeedDlg.ShowDialog() == true)
				{
					// The item switches to whatever feed the dialog ended on, which may differ
					// from the one it was opened with.
					this.LiveDataFeedName = rssDataFeedDlg.LiveDataFeed.Name;
					
					// We need to update this in case a new data feed was added.
					Sign.CurrentSign.LiveDataFeedSet = rssDataFeedDlg.LiveDataFeedSet;
				}
			}
		}
	}
}
