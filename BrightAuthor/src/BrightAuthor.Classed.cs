/*
 * Defines several small model types: an autocomplete entry with keywords, a clock widget, editable
 * data-feed items and feeds stored as RSS 2.0 files, a download progress record that notifies
 * bound views, and a dynamic playlist. Most pair a Copy or Clone method with an IsEqual that first
 * checks the runtime type and then compares fields or items in order. DataFeed converts between
 * its items and an rss/channel/item file, numbering items from 1 on read. DynamicPlaylist hands
 * item cloning, publishing and XML to the PlaylistItem objects it holds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace BrightAuthor
{
	public class AutoCompleteEntry
	{
		private string[] keywordStrings;
		private string displayString;

		/// <summary>
		/// Falls back to a one-element array holding the display string and caches it. The
		/// constructor's params array is empty, not null, when no keywords are given, so the
		/// fallback applies only when null is passed explicitly.
		/// </summary>
		public string[] KeywordStrings
		{
			get
			{
				if (keywordStrings == null)
				{
					keywordStrings = new string[] { displayString };
				}
				return keywordStrings;
			}
		}

		public string DisplayName
		{
			get { return displayString; }
			set { displayString = value; }
		}

		public AutoCompleteEntry(string name, params string[] keywords)
		{
			displayString = name;
			keywordStrings = keywords;
		}

		public override string ToString()
		{
			return displayString;
		}
	}

	class ClockWidget : Widget, ICloneable
	{
		private bool _displayTime;

		public ClockWidget(bool displayTime, string foregroundTextColor, string backgroundTextColor, string font)
			: base(foregroundTextColor, backgroundTextColor, font)
		{
			_displayTime = displayTime;
		}

		public object Clone()
		{
			// The colours and font come from the Widget fields, so the clone matches this clock's
			// current settings.
			ClockWidget newClock = new ClockWidget(_displayTime, _foregroundTextColor, _backgroundTextColor, _font);
			return newClock;
		}

		/// <summary>
		/// Checks the display flag here and leaves the remaining fields to Widget.IsEqual.
		/// </summary>
		public override bool IsEqual(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			ClockWidget clock = (ClockWidget)obj;
			if (clock._displayTime != _displayTime)
				return false;

			return base.IsEqual(clock);
		}

		/// <summary>
		/// The display flag is not mixed in; two clocks that differ only in it share a hash, which
		/// still agrees with IsEqual.
		/// </summary>
		public override int GetHashCode()
		{
			return (base.GetHashCode());
		}

		public bool DisplayTime
		{
			get { return _displayTime; }
			set { _displayTime = value; }
		}
	}

	public class DataFeedItem : INotifyPropertyChanged
	{
		public string Title { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The field is public, and writing it directly skips the change notification that the
		/// Index setter raises.
		/// </summary>
		public int _index;
		public int Index
		{
			get
			{
				return _index;
			}
			set
			{
				_index = value;
				this.OnPropertyChanged("Index");
			}
		}
		public DataFeedItem Copy()
		{
			DataFeedItem copy = new DataFeedItem()
			{
				Title = Title,
				Description = Description,
				Index = Index
			};
			return copy;
		}

		/// <summary>
		/// Compares title, description and index; a different runtime type is unequal.
		/// </summary>
		public bool IsEqual(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			DataFeedItem item = (DataFeedItem) obj;
			return (item.Title == Title && item.Description == Description && item.Index == Index);
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propName)
		{
			if (null != this.PropertyChanged)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
	}

	public class DataFeed
	{
		private string _name = string.Empty;
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		private ObservableCollection<DataFeedItem> _items = new ObservableCollection<DataFeedItem>();
		public ObservableCollection<DataFeedItem> Items
		{
			get { return _items; }
			set { _items = value; }
		}

		/// <summary>
		/// Copies each item, so the new feed shares no items with this one.
		/// </summary>
		public DataFeed Copy()
		{
			DataFeed copy = new DataFeed()
			{
				Name = Name
			};
			foreach (DataFeedItem item in Items)
			{
				copy.Items.Add(item.Copy());
			}
			return copy;
		}

		/// <summary>
		/// Order matters: the same items in a different order are unequal.
		/// </summary>
		public bool IsEqual(Object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			DataFeed feed = (DataFeed) obj;
			if (feed.Name != this.Name)
				return false;

			if (feed.Items.Count != this.Items.Count)
				return false;

			for (int i = 0; i < this.Items.Count; i++)
			{
				if (!(this.Items[i].IsEqual(feed.Items[i])))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Writes an RSS 2.0 file whose channel title and description are both feedName, then one
		/// item per entry with its title and description. Index is not written; ReadXML numbers
		/// items from 1. If anything throws, the error is logged, the writer is closed and the
		/// method returns false.
		/// </summary>
		public bool WriteToXml(string filePath, string feedName)
		{
			XmlTextWriter xmlTextWriter = null;
			try
			{
				xmlTextWriter = new XmlTextWriter(filePath, Encoding.UTF8);
				xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

				// write xml
				xmlTextWriter.WriteStartDocument();
				xmlTextWriter.WriteStartElement("rss");
				xmlTextWriter.WriteAttributeString("version", "2.0");

				xmlTextWriter.WriteStartElement("channel");
				xmlTextWriter.WriteElementString("title", feedName);
				xmlTextWriter.WriteElementString("description", feedName);

				foreach (DataFeedItem item in Items)
				{
					xmlTextWriter.WriteStartElement("item");
					xmlTextWriter.WriteElementString("title", item.Title);
					xmlTextWriter.WriteElementString("description", item.Description);
					xmlTextWriter.WriteEndElement();
				}

				xmlTextWriter.WriteEndElement();
				xmlTextWriter.WriteEndElement();

				xmlTextWriter.WriteEndDocument();

				xmlTextWriter.Close();

				// Setting the writer to null after Close keeps the catch block from closing it a
				// second time.
				xmlTextWriter = null;
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Exception in WriteLiveDataFeedFile (" + filePath + ")");
				Trace.WriteLine(ex.ToString());

				if (xmlTextWriter != null)
					xmlTextWriter.Close();

				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null, after a trace message, when the file cannot be opened or parsed or its
		/// layout does not fit. The root must be rss, its first attribute must be named version,
		/// the document must hold exactly one channel element, and that channel needs a title child
		/// with non-empty text. The first title child becomes the feed name.
		/// </summary>
		public static DataFeed ReadXML(string xmlFileName)
		{
			DataFeed feed = new DataFeed();
			try
			{
				using (StreamReader streamReader = new StreamReader(xmlFileName))

				try
				{
					XmlDocument xmlDoc = new XmlDocument();
					xmlDoc.Load(streamReader);
					streamReader.Close();

					// Data feed XML should have this structure

					//<rss version="2.0">
					//	< channel >
					//		< title>feedName</title>
					//		<item>
					//			<title>title</title>
					//			<description> description</description>
					//		</item>
					//		<item>
					//		.. additional items here
					//	</ rss >

					XmlElement docElement = xmlDoc.DocumentElement;
					if (docElement.Name != "rss")
					{
						Trace.WriteLine("Not a valid rss feed");
						return null;
					}

					if (!docElement.HasAttributes)
					{
						Trace.WriteLine("docElement has no attributes");
						return null;
					}

					XmlAttribute attr = docElement.Attributes[0];
					if (attr.Name != "version")
					{
						Trace.WriteLine("missing version attribute");
						return null;
					}

					// get the one and only channel child
					XmlNodeList channelNodeList = xmlDoc.GetElementsByTagName("channel");
					if (channelNodeList == null || channelNodeList.Count != 1)
					{
						Trace.WriteLine("expected single channel element");
						return null;
					}

					XmlElement channelElement = channelNodeList[0] as XmlElement;
					foreach (XmlElement childElement in channelElement.ChildNodes)
					{
						if (childElement.Name == "title")
						{
							feed.Name = childElement.InnerText;
							break;
						}
					}

					if (feed.Name == string.Empty)
					{
						Trace.WriteLine("data feed name not found");
						return null;
					}

					int index = 1;
					// Items are collected from every item element in the document, not only from
					// channel children. Each gets an Index counting from 1, and a missing title or
					// description stays empty.
					XmlNodeList itemNodeList = xmlDoc.GetElementsByTagName("item");
					foreach (XmlElement itemElement in itemNodeList)
					{
						string itemTitle = string.Empty;
						string itemDescription = string.Empty;

						foreach (XmlElement childElement in itemElement.ChildNodes)
						{
							if (childElement.Name == "title")
							{
								itemTitle = childElement.InnerText;
							}
							else if (childElement.Name == "description")
							{
								itemDescription = childElement.InnerText;
							}
						}

						DataFeedItem newItem = new DataFeedItem()
						{
							Title = itemTitle,
							Description = itemDescription,
							Index = index++
						};

						feed.Items.Add(newItem);
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine("Exception in ReadDataFeedFile (" + xmlFileName + ")");
					Trace.WriteLine(ex.ToString());
					return null;
				}
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Exception in ReadDataFeedFile (" + xmlFileName + ")");
				Trace.WriteLine(ex.ToString());
				return null;
			}

			return feed;
		}
	}

	/// <summary>
	/// Only Timestamp, Progress and Status raise change notifications; the other properties change
	/// silently.
	/// </summary>
	public class DownloadProgressItem : INotifyPropertyChanged
	{
		private int deviceId;
		private string hash;
		private int accountId;
		private DateTime timestamp;
		private string fileName;
		private int progress;
		private string status;

		public DownloadProgressItem(
		    int deviceId,
		    int accountId,
		    string hash,
		    string fileName,
		    DateTime timestamp,
		    int progress,
		    string status)
		{
			this.deviceId = deviceId;
			this.accountId = accountId;
			this.hash = hash;
			this.fileName = fileName;
			this.timestamp = timestamp;
			this.progress = progress;
			this.status = status;
		}

		public int DeviceId
		{
			get { return deviceId; }
			set { deviceId = value; }
		}

		public string Hash
		{
			get { return hash; }
			set { hash = value; }
		}

		public int AccountId
		{
			get { return accountId; }
			set { accountId = value; }
		}

		public DateTime Timestamp
		{
			get { return timestamp; }
			set
			{
				timestamp = value;
				this.OnPropertyChanged("Timestamp");
			}
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		public int Progress
		{
			get { return progress; }
			set
			{
				progress = value;
				this.OnPropertyChanged("Progress");
			}
		}

		public string Status
		{
			get { return status; }
			set
			{
				status = value;
				this.OnPropertyChanged("Status");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;
		protected void OnPropertyChanged(string propName)
		{
			if (null != this.PropertyChanged)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
			}
		}
	}

	public class DynamicPlaylist : Playlist
	{
		public DynamicPlaylist(string name) : base(name) { }
		/// <summary>
		/// Clones each item and adds it through AddPlaylistItem, so the copy does not share items
		/// with this playlist.
		/// </summary>
		public DynamicPlaylist Copy()
		{
			DynamicPlaylist copy = new DynamicPlaylist(this.Name);

			foreach (PlaylistItem item in this.Items)
			{
				PlaylistItem newPlaylistItem = (PlaylistItem)item.Clone();
				copy.AddPlaylistItem(newPlaylistItem);
			}

			return copy;
		}

		/// <summary>
		/// Equal when name and item count match and the items are equal position by position.
		/// </summary>
		public override bool IsEqual(Object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
				return false;

			DynamicPlaylist playlist = (DynamicPlaylist)obj;
			if (playlist.Items.Count != this.Items.Count || playlist.Name != this.Name)
				return false;

			for (int i = 0; i < this.Items.Count; i++)
			{
				if (!(this.Items[i].IsEqual(playlist.Items[i])))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Publishes every item into publishFiles and sets supportsAudio when any item is an
		/// AudioPlaylistItem.
		/// </summary>
		public void Publish(List<PublishFile> publishFiles, out bool supportsAudio)
		{
			supportsAudio = false;

			foreach (PlaylistItem item in Items)
			{
				item.Publish(publishFiles);
				if (item is AudioPlaylistItem)
					supportsAudio = true;
			}
		}

		/// <summary>
		/// Writes only the name and the item elements; the caller supplies the enclosing element,
		/// and ReadXml expects the name to come first.
		/// </summary>
		public void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("name", this.Name);

			foreach (PlaylistItem item in _items)
			{
				item.WriteToXml(writer, false, null, null);
			}
		}

		/// <summary>
		/// The playlist is created when the name element is read, and an item element that comes
		/// before any name makes the method return null. A later name element starts a new, empty
		/// playlist. Reading stops at the first node that is neither an element nor whitespace, and
		/// the result is null if no name was seen.
		/// </summary>
		public static DynamicPlaylist ReadXml(XmlReader reader, Zone zone)
		{
			DynamicPlaylist playlist = null;

			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "name":
						playlist = new DynamicPlaylist(reader.ReadString());
						break;
					case "videoItem":
					case "imageItem":
					case "audioItem":
						if (playlist == null)
							return null;

						PlaylistItem playlistItem = PlaylistItem.ReadXml(reader, zone);
						playlist.AddPlaylistItem(playlistItem);
						break;
				}
			}

			return playlist;
		}
	}
}
