/*
 * Models a playlist state that shows a set of positioned template items over an optional
 * background image, with media-RSS (MRSS) items and their feed names held separately. ReadXml and
 * ReadLiveTextXml rebuild an item from saved XML, and WriteToXml writes it back, in a fuller form
 * for saving or a reduced form when publishing. Publish, duplicate search, file replacement and
 * broken-link search all handle the background image first, then the title, description and media
 * MRSS items, then every template item. Feed and user-variable queries and renames walk the same
 * template list, and Clone and IsEqual cover every part.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class TemplatePlaylistItem : MediaPlaylistItem, IBrokenLinkFixer
	{
		/// <summary>
		/// Starts as an empty string, so the short constructor leaves a non-null suffix. It is only
		/// written to XML when not publishing, and ReplaceMediaFiles overwrites it with the suffix
		/// it is given.
		/// </summary>
		string _backgroundImageFileNameSuffix = "";
		/// <summary>
		/// Large icon looked up from application resources when the item is built. The Thumbnail
		/// property returns its Source.
		/// </summary>
		Image _thumbnailImage;

		/// <summary>
		/// Initialised to an empty list so that Clone can add copies straight into a new instance's
		/// list. ReadXml may replace it with null when the XML has no customFields element.
		/// </summary>
		List<MRSSTextTemplateItem> _mrssCustomFieldTemplateItems = new List<MRSSTextTemplateItem>();
		/// <summary>
		/// Names of the feeds the MRSS items draw from. ContainsMediaRSS and DataFeedDataUsageLegal
		/// read this list on its own, whether or not any MRSS item is set.
		/// </summary>
		public List<string> MRSSLiveDataFeedNames { get; set; }

		public MRSSTextTemplateItem MRSSTitleTemplateItem { get; set; }

		public MRSSTextTemplateItem MRSSDescriptionTemplateItem { get; set; }

		public MRSSMediaTemplateItem MRSSMediaTemplateItem { get; set; }

		public List<MRSSTextTemplateItem> MRSSCustomFieldTemplateItems
		{
			get
			{
				return _mrssCustomFieldTemplateItems;
			}
			set
			{
				_mrssCustomFieldTemplateItems = value;
			}
		}

		// Background Image
		string _backgroundImageFileName;
		/// <summary>
		/// Full path of the background image. Publish, file replacement, duplicate search and
		/// broken-link search all key on it, and an empty value means there is no background image.
		/// </summary>
		string _backgroundImageFilePath;
		/// <summary>
		/// Has no public getter. It is only read here, by IsEqual and WriteToXml, and by Clone when
		/// it passes the size on.
		/// </summary>
		Size _backgroundImageSize;

		/// <summary>
		/// Ordered list of the placed items. IsEqual compares it by position, so its order matters.
		/// </summary>
		List<TemplateItem> _templateItems = new List<TemplateItem>();

		/// <summary>
		/// Leaves the background name, path and size unset, so the path is null until a setter
		/// assigns it. Each instance draws a fresh random unique ID.
		/// </summary>
		public TemplatePlaylistItem(string stateName)
		{
			FileName = stateName;
			MRSSLiveDataFeedNames = new List<string>();
			_uniqueID = UniqueIDRandom.Next();
			_iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_text");
			_thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_text");
		}

		/// <summary>
		/// Stores the passed list reference itself, so later changes to that list show up in this
		/// item. Clone and the readers always pass in a newly built list.
		/// </summary>
		public TemplatePlaylistItem(string stateName,
			string backgroundImageFileName,
			string backgroundImageFileNameSuffix,
			string backgroundImageFilePath,
			Size backgroundImageSize,
			List<TemplateItem> templateItems)
		{
			FileName = stateName;
			_backgroundImageFileName = backgroundImageFileName;
			_backgroundImageFileNameSuffix = backgroundImageFileNameSuffix;
			_backgroundImageFilePath = backgroundImageFilePath;
			_backgroundImageSize = backgroundImageSize;
			_templateItems = templateItems;
			MRSSLiveDataFeedNames = new List<string>();
			_uniqueID = UniqueIDRandom.Next();
			_iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_text");
			_thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_text");
		}

		/// <summary>
		/// Builds a deep copy: each template item, each MRSS item and each custom field goes
		/// through its own Copy, and the feed names go into a new list. The clone therefore shares
		/// no lists with this item.
		/// </summary>
		public override object Clone()
		{
			List<TemplateItem> clonedTemplateItems = new List<TemplateItem>();

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					TemplateItem clonedTemplateItem = (TemplateItem)templateItem.Copy();
					clonedTemplateItems.Add(clonedTemplateItem);
				}
			}

			// Going through the constructor gives the clone its own random unique ID and looks up
			// its icons again, rather than taking this item's values.
			TemplatePlaylistItem clonedPlaylistItem = new TemplatePlaylistItem(_fileName,
				_backgroundImageFileName,
				_backgroundImageFileNameSuffix,
				_backgroundImageFilePath,
				_backgroundImageSize,
				clonedTemplateItems);

			foreach (string mrssLiveDataFeedName in this.MRSSLiveDataFeedNames)
			{
				clonedPlaylistItem.MRSSLiveDataFeedNames.Add(mrssLiveDataFeedName);
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				clonedPlaylistItem.MRSSTitleTemplateItem = (MRSSTextTemplateItem)(this.MRSSTitleTemplateItem.Copy());
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				clonedPlaylistItem.MRSSDescriptionTemplateItem = (MRSSTextTemplateItem)(this.MRSSDescriptionTemplateItem.Copy());
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				clonedPlaylistItem.MRSSMediaTemplateItem = (MRSSMediaTemplateItem)(this.MRSSMediaTemplateItem.Copy());
			}

			if ((this.MRSSCustomFieldTemplateItems != null) &&
				(this.MRSSCustomFieldTemplateItems.Count > 0))
			{
				// The clone's custom-field list is the empty one from the field initialiser, so
				// these copies are its only entries. When this list is null or empty, the clone
				// keeps an empty list.
				foreach (MRSSTextTemplateItem mrssTextTemplateItem in this.MRSSCustomFieldTemplateItems)
				{
					clonedPlaylistItem.MRSSCustomFieldTemplateItems.Add((MRSSTextTemplateItem)(mrssTextTemplateItem.Copy()));
				}
			}

			return Copy(clonedPlaylistItem);
		}

		/// <summary>
		/// Clone already draws a fresh ID in the constructor. This draws another one and carries
		/// over this item's thumbnail image instead of the clone's re-looked-up one.
		/// </summary>
		public override object CloneWithNewUniqueID()
		{
			TemplatePlaylistItem clonedPlaylistItem = (TemplatePlaylistItem)Clone();
			clonedPlaylistItem._uniqueID = UniqueIDRandom.Next();
			clonedPlaylistItem._thumbnailImage = _thumbnailImage;
			return clonedPlaylistItem;
		}

		/// <summary>
		/// Compares the items field by field and returns false at the first difference: basic
		/// fields, template items in order, feed names in order, each MRSS item, the custom fields,
		/// and finally the base class fields.
		/// </summary>
		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}
			TemplatePlaylistItem plRef = (TemplatePlaylistItem)obj;
			// The background file-name suffix is not part of this comparison, so two items that
			// differ only in suffix still pass this check.
			if (plRef._fileName != this._fileName ||
				plRef._backgroundImageFileName != this._backgroundImageFileName ||
				plRef._backgroundImageFilePath != this._backgroundImageFilePath ||
				plRef._backgroundImageSize != this._backgroundImageSize)
			{
				return false;
			}
			// Lists are compared position by position, so the same items in a different order
			// count as unequal.
			if (plRef._templateItems.Count != this._templateItems.Count)
			{
				return false;
			}
			for (int i = 0; i < plRef._templateItems.Count; i++)
			{
				if (!plRef._templateItems[i].IsEqual(this._templateItems[i]))
				{
					return false;
				}
			}

			if (plRef.MRSSLiveDataFeedNames.Count != this.MRSSLiveDataFeedNames.Count)
			{
				return false;
			}

			for (int i = 0; i < plRef.MRSSLiveDataFeedNames.Count; i++)
			{
				if (plRef.MRSSLiveDataFeedNames[i] != this.MRSSLiveDataFeedNames[i])
				{
					return false;
				}
			}

			// Both null counts as equal and lets the check go on. Exactly one null returns false.
			// When both are set, the item's own IsEqual decides. The same three-way test repeats
			// for description and media.
			if ((plRef.MRSSTitleTemplateItem == null) &&
				(this.MRSSTitleTemplateItem != null))
			{
				return false;
			}
			else if ((plRef.MRSSTitleTemplateItem != null) &&
				(this.MRSSTitleTemplateItem == null))
			{
				return false;
			}
			else if ((plRef.MRSSTitleTemplateItem != null) &&
				(this.MRSSTitleTemplateItem != null))
			{
				if (!plRef.MRSSTitleTemplateItem.IsEqual(this.MRSSTitleTemplateItem))
				{
					return false;
				}
			}

			if ((plRef.MRSSDescriptionTemplateItem == null) &&
				(this.MRSSDescriptionTemplateItem != null))
			{
				return false;
			}
			else if ((plRef.MRSSDescriptionTemplateItem != null) &&
				(this.MRSSDescriptionTemplateItem == null))
			{
				return false;
			}
			else if ((plRef.MRSSDescriptionTemplateItem != null) &&
				(this.MRSSDescriptionTemplateItem != null))
			{
				if (!plRef.MRSSDescriptionTemplateItem.IsEqual(this.MRSSDescriptionTemplateItem))
				{
					return false;
				}
			}

			if ((plRef.MRSSMediaTemplateItem == null) &&
				(this.MRSSMediaTemplateItem != null))
			{
				return false;
			}
			else if ((plRef.MRSSMediaTemplateItem != null) &&
				(this.MRSSMediaTemplateItem == null))
			{
				return false;
			}
			else if ((plRef.MRSSMediaTemplateItem != null) &&
				(this.MRSSMediaTemplateItem != null))
			{
				if (!plRef.MRSSMediaTemplateItem.IsEqual(this.MRSSMediaTemplateItem))
				{
					return false;
				}
			}

			// A null list and an empty list are treated alike. For example, null on one side and
			// Count 0 on the other pass, while null against one item fails.
			bool plRefMrssCustomFieldTemplateItemsNullOrEmpty =
				((plRef.MRSSCustomFieldTemplateItems == null) ||
				(plRef.MRSSCustomFieldTemplateItems.Count == 0));
			bool thisMrssCustomFieldTemplateItemsNullOrEmpty =
				((this.MRSSCustomFieldTemplateItems == null) ||
				(this.MRSSCustomFieldTemplateItems.Count == 0));

			if (plRefMrssCustomFieldTemplateItemsNullOrEmpty != thisMrssCustomFieldTemplateItemsNullOrEmpty)
			{
				return false;
			}
			else if ((!plRefMrssCustomFieldTemplateItemsNullOrEmpty) &&
				(!thisMrssCustomFieldTemplateItemsNullOrEmpty))
			{
				if (plRef.MRSSCustomFieldTemplateItems.Count != this.MRSSCustomFieldTemplateItems.Count)
				{
					return false;
				}

				for (int i = 0; i < this.MRSSCustomFieldTemplateItems.Count; i++)
				{
					if (!plRef.MRSSCustomFieldTemplateItems[i].IsEqual(this.MRSSCustomFieldTemplateItems[i]))
					{
						return false;
					}
				}
			}

			return base.IsEqual(obj);
		}

		/// <summary>
		/// Delegates to the base hash. IsEqual is a separate method, not an override of Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string Description()
		{
			return "LiveText";
		}

		public override ImageSource Thumbnail
		{
			get
			{
				return _thumbnailImage.Source;
			}
		}

		/// <summary>
		/// Wraps this item and the given zone in the playback object that the preview uses.
		/// </summary>
		public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
		{
			return new PlaybackTemplatePlaylistItem(this, playbackZone);
		}

		public string BackgroundImageFileName
		{
			get
			{
				return _backgroundImageFileName;
			}
			set
			{
				_backgroundImageFileName = value;
			}
		}

		public string BackgroundImageFileNameSuffix
		{
			get
			{
				return _backgroundImageFileNameSuffix;
			}
			set
			{
				_backgroundImageFileNameSuffix = value;
			}
		}

		public string BackgroundImageFilePath
		{
			get
			{
				return _backgroundImageFilePath;
			}
			set
			{
				_backgroundImageFilePath = value;
			}
		}

		/// <summary>
		/// Write-only from outside. Nothing outside this class can read the stored size back.
		/// </summary>
		public Size BackgroundImageSize
		{
			set
			{
				_backgroundImageSize = value;
			}
		}

		public List<TemplateItem> TemplateItems
		{
			get
			{
				return _templateItems;
			}
			set
			{
				_templateItems = value;
			}
		}


		/// <summary>
		/// Writes one templatePlaylistItem element whose children come in a fixed order: stateName,
		/// backgroundImage, feed names, title, description, media, customFields, then the template
		/// items. ReadXml matches the children by name, not by position.
		/// </summary>
		public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
		{
			writer.WriteStartElement("templatePlaylistItem");

			writer.WriteElementString("stateName", FileName);

			// An empty path, and a null one when publishing, skips this block. When
			// publishing, only the bare file name and whole-number pixel sizes are written; 800.6
			// becomes 800. Otherwise the full name, suffix, path and double sizes are written so
			// they can be read back.
			if (publish ? !string.IsNullOrEmpty(_backgroundImageFilePath) : _backgroundImageFilePath != string.Empty)
			{
				writer.WriteStartElement("backgroundImage");
				if (publish == true)
				{
					// FileInfo.Name keeps only the last path segment. For example, images\bg.png
					// is written as name bg.png.
					FileInfo fileInfo = new FileInfo(_backgroundImageFilePath);
					writer.WriteAttributeString("name", fileInfo.Name);
					writer.WriteAttributeString("width", ((int)_backgroundImageSize.Width).ToString());
					writer.WriteAttributeString("height", ((int)_backgroundImageSize.Height).ToString());
				}
				else
				{
					writer.WriteAttributeString("name", _backgroundImageFileName);
					writer.WriteAttributeString("suffix", _backgroundImageFileNameSuffix);
					writer.WriteAttributeString("path", _backgroundImageFilePath);
					writer.WriteAttributeString("width", _backgroundImageSize.Width.ToString());
					writer.WriteAttributeString("height", _backgroundImageSize.Height.ToString());
				}
				writer.WriteEndElement();
			}

			// Each feed name becomes its own mrssLiveDataFeedName element, and ReadXml collects
			// them back in document order.
			foreach (string mrssLiveDataFeedName in this.MRSSLiveDataFeedNames)
			{
				writer.WriteElementString("mrssLiveDataFeedName", mrssLiveDataFeedName);
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				this.MRSSTitleTemplateItem.WriteToXml(writer, publish);
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				this.MRSSDescriptionTemplateItem.WriteToXml(writer, publish);
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				this.MRSSMediaTemplateItem.WriteToXml(writer, publish);
			}

			// The wrapper element is only written when there is at least one custom field. An
			// empty list therefore reads back as null, which IsEqual treats the same as empty.
			if ((this.MRSSCustomFieldTemplateItems != null) &&
				(this.MRSSCustomFieldTemplateItems.Count > 0))
			{
				writer.WriteStartElement("customFields");

				foreach (MRSSTextTemplateItem mrssTextTemplateItem in this.MRSSCustomFieldTemplateItems)
				{
					mrssTextTemplateItem.WriteToXml(writer, publish);
				}

				writer.WriteEndElement();
			}

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					templateItem.WriteToXml(writer, publish);
				}
			}

			writer.WriteEndElement();
		}

		/// <summary>
		/// Adds the background image as a local file when a path is set, then lets each MRSS item
		/// and template item add its own files to the same list.
		/// </summary>
		public override void Publish(List<PublishFile> publishFiles)
		{
			if (!string.IsNullOrEmpty(_backgroundImageFilePath))
			{
				FileInfo fileInfo = new FileInfo(_backgroundImageFilePath);
				// With no suffix used, the name with and without suffix is the same bare file
				// name, which matches the name that WriteToXml writes when publishing.
				publishFiles.Add(new PublishFile {
					FileName = fileInfo.Name,
					FileNameWithoutSuffix = fileInfo.Name,
					FilePath = _backgroundImageFilePath,
					FileIsLocal = true
				});
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				this.MRSSTitleTemplateItem.Publish(publishFiles);
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				this.MRSSDescriptionTemplateItem.Publish(publishFiles);
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				this.MRSSMediaTemplateItem.Publish(publishFiles);
			}

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					templateItem.Publish(publishFiles);
				}
			}
		}

		/// <summary>
		/// The background image is registered under its bare file name with its full path, so
		/// BrightAuthorUtils can find other paths that share the same name.
		/// </summary>
		public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
		{
			if (_backgroundImageFilePath != string.Empty)
			{
				BrightAuthorUtils.FindDuplicateMediaFiles(Path.GetFileName(_backgroundImageFilePath), _backgroundImageFilePath, fileSpecs, duplicateFileList);
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				this.MRSSTitleTemplateItem.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				this.MRSSDescriptionTemplateItem.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				this.MRSSMediaTemplateItem.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
			}

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					templateItem.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
				}
			}
		}

		/// <summary>
		/// replacementFiles maps an old full path to a new full path. The background image changes
		/// only when its exact current path is a key. MRSS and template items get the same map but
		/// not the suffix.
		/// </summary>
		public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
		{
			if (!string.IsNullOrEmpty(_backgroundImageFilePath))
			{
				if (replacementFiles.ContainsKey(_backgroundImageFilePath))
				{
					string replacementFile = replacementFiles[_backgroundImageFilePath];
					// Runs before the field is overwritten because it needs both the old path and
					// the new one.
					BrightAuthorUtils.ReplaceMediaFileInImageBuffer(_backgroundImageFilePath, replacementFile);
					_backgroundImageFilePath = replacementFile;
					_backgroundImageFileName = System.IO.Path.GetFileName(replacementFile);
					// The name is taken from the replacement path. For example, a new path of
					// new\bg2.jpg sets the name to bg2.jpg and the suffix to the one passed in.
					_backgroundImageFileNameSuffix = fileNameSuffix;
				}
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				this.MRSSTitleTemplateItem.ReplaceMediaFiles(replacementFiles);
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				this.MRSSDescriptionTemplateItem.ReplaceMediaFiles(replacementFiles);
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				this.MRSSMediaTemplateItem.ReplaceMediaFiles(replacementFiles);
			}

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					templateItem.ReplaceMediaFiles(replacementFiles);
				}
			}
		}

		/// <summary>
		/// A missing background file adds this playlist item itself to the list, at most once per
		/// call. The nested items then add their own broken links.
		/// </summary>
		public override void FindBrokenMediaLinks(List<object> brokenLinks)
		{
			if (!string.IsNullOrEmpty(_backgroundImageFilePath) && !File.Exists(_backgroundImageFilePath))
			{
				brokenLinks.Add(this);
			}

			if (this.MRSSTitleTemplateItem != null)
			{
				this.MRSSTitleTemplateItem.FindBrokenMediaLinks(brokenLinks);
			}

			if (this.MRSSDescriptionTemplateItem != null)
			{
				this.MRSSDescriptionTemplateItem.FindBrokenMediaLinks(brokenLinks);
			}

			if (this.MRSSMediaTemplateItem != null)
			{
				this.MRSSMediaTemplateItem.FindBrokenMediaLinks(brokenLinks);
			}

			if (_templateItems != null)
			{
				foreach (TemplateItem templateItem in _templateItems)
				{
					templateItem.FindBrokenMediaLinks(brokenLinks);
				}
			}
		}

		/// <summary>
		/// Reads and writes the same field as BackgroundImageFilePath. Setting it does not update
		/// the file name or the suffix.
		/// </summary>
		public string ItemFilePath
		{
			get
			{
				return _backgroundImageFilePath;
			}
			set
			{
				_backgroundImageFilePath = value;
			}
		}

		/// <summary>
		/// Reads the older live-text form, in which each textItem is turned into a matching
		/// template item. An update-interval element is read and dropped, and the MRSS fields keep
		/// their constructor defaults.
		/// </summary>
		public static TemplatePlaylistItem ReadLiveTextXml(XmlReader reader)
		{
			string fileName = string.Empty;
			string backgroundImageFileName = string.Empty;
			string backgroundImageFileNameSuffix = string.Empty;
			string backgroundImageFilePath = string.Empty;
			Size backgroundImageSize = new Size(0, 0);
			List<TemplateItem> templateItems = new List<TemplateItem>();

			// Passed by ref so that each converted text item takes the next layer. Items that fail
			// to convert do not use up a number, so constant, unknown and user-variable items get
			// layers 1 and 2.
			int layer = 1;

			// Children are handled while the reader stays on elements or whitespace, and the loop
			// ends at the first other node. Element names not listed in the switch are passed
			// over.
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "stateName":
						fileName = reader.ReadElementString();
						break;
					case "backgroundImage":
						TemplatePlaylistItem.ParseBackgroundImageXML(reader, ref backgroundImageFileName, ref backgroundImageFileNameSuffix, ref backgroundImageFilePath, ref backgroundImageSize);
						break;
					case "liveTextRSSUpdateInterval":
						reader.ReadElementString();
						break;
					case "textItem":
						TextItem textItem = TextItem.ReadXml(reader);

						TextTemplateItem textTemplateItem = ConvertTextItem(textItem, ref layer);

						if (textTemplateItem != null)
						{
							templateItems.Add(textTemplateItem);
						}
						break;
				}
			}

			// An element without a stateName, or with an empty one, yields null instead of an
			// item.
			if (fileName == string.Empty)
			{
				return null;
			}
			else
			{
				return new
					TemplatePlaylistItem(
						fileName, 
						backgroundImageFileName, 
						backgroundImageFileNameSuffix, 
						backgroundImageFilePath, 
						backgroundImageSize, 
						templateItems);
			}
		}

		/// <summary>
		/// Maps a text item to a template item by the exact runtime class name of its spec. Any
		/// other name, including a subclass with a different name, returns null and leaves layer
		/// unchanged.
		/// </summary>
		private static TextTemplateItem ConvertTextItem(TextItem textItem, ref int layer)
		{
			TextTemplateItem templateItem = null;
			BSParameterValue bsp = null;

			switch (textItem.TextItemSpec.GetType().Name)
			{
				case "TextItemConstant":
					templateItem = 
						new ConstantTextTemplateItem
						{
							Text = (textItem.TextItemSpec as TextItemConstant).Text
						};
						break;
				case "TextItemSystemVariable":
					// The system-variable value is converted by its numeric value between the two
					// enum types, so matching members must share the same numbers.
					templateItem =
						new SystemVariableTextTemplateItem
						{
							SystemVariable = (SystemVariableTextTemplateItem.SystemVariableType)(textItem.TextItemSpec as TextItemSystemVariable).SystemVariable
						};
					break;
				case "TextItemIndexedLiveTextDataEntry":
					// The index, and the title below, are wrapped in a parameter value set as
					// plain text. The feed name is read through the shared live-text base spec
					// type.
					string index = (textItem.TextItemSpec as TextItemIndexedLiveTextDataEntry).Index;
					bsp = new BSParameterValue();
					bsp.SetTextValue(index);

					templateItem =
							new IndexedLiveTextDataEntryTemplateItem
							{
								LiveDataFeedName = (textItem.TextItemSpec as TextItemLiveTextDataEntry).LiveDataFeedName,
								Index = bsp
							};
					break;
				case "TextItemTitledLiveTextDataEntry":
					string title = (textItem.TextItemSpec as TextItemTitledLiveTextDataEntry).Title;
					bsp = new BSParameterValue();
					bsp.SetTextValue(title);

					templateItem =
							new TitledLiveTextDataEntryTemplateItem
							{
								LiveDataFeedName = (textItem.TextItemSpec as TextItemLiveTextDataEntry).LiveDataFeedName,
								Title = bsp
							};
					break;
				case "TextItemMediaCounter":
					templateItem =
							new MediaCounterTemplateItem
							{
								FileName = (textItem.TextItemSpec as TextItemMediaCounter).FileName
							};
					break;
				case "TextItemUserVariable":
					templateItem =
							new UserVariableTemplateItem
							{
								Name = (textItem.TextItemSpec as TextItemUserVariable).Name
							};
					break;
			}

			if (templateItem != null)
			{
				templateItem.TextWidget = textItem.TextWidget;
				templateItem.Widget = textItem.Widget;
				templateItem.BackgroundColorSpecified = textItem.BackgroundColorSpecified;
				templateItem.X = textItem.X;
				templateItem.Y = textItem.Y;
				templateItem.Width = textItem.Width;
				templateItem.Height = textItem.Height;
				// Position, size, widget settings and background flag are copied as they are. Only
				// the layer comes from the counter, which is used and then incremented.
				templateItem.Layer = layer++;
			}

			return templateItem;
		}

		/// <summary>
		/// Fills the caller's values from the attributes of the current element. Name, suffix and
		/// path are always overwritten, so a missing attribute turns the caller's empty string into
		/// null.
		/// </summary>
		private static void ParseBackgroundImageXML(XmlReader reader,
			ref string backgroundImageFileName,
			ref string backgroundImageFileNameSuffix,
			ref string backgroundImageFilePath,
			ref Size backgroundImageSize)
		{
			backgroundImageFileName = reader.GetAttribute("name");
			backgroundImageFileNameSuffix = reader.GetAttribute("suffix");
			backgroundImageFilePath = reader.GetAttribute("path");
			string width = reader.GetAttribute("width");
			// A missing or unparsable width or height leaves that part of the size as it was, so
			// "abc" keeps the width at 0.
			if (!string.IsNullOrEmpty(width))
			{
				double size;
				if (double.TryParse(width, out size))
				{
					backgroundImageSize.Width = size;
				}
			}
			string height = reader.GetAttribute("height");
			if (!string.IsNullOrEmpty(height))
			{
				double size;
				if (double.TryParse(height, out size))
				{
					backgroundImageSize.Height = size;
				}
			}
		}

		/// <summary>
		/// Reads the current XML form. Ordinary template elements are added in document order. MRSS
		/// elements are gathered separately, given layers together with the other items, and then
		/// kept in their own properties.
		/// </summary>
		public static TemplatePlaylistItem ReadXml(XmlReader reader)
		{
			string fileName = string.Empty;
			string backgroundImageFileName = string.Empty;
			string backgroundImageFileNameSuffix = string.Empty;
			string backgroundImageFilePath = string.Empty;
			Size backgroundImageSize = new Size(0, 0);
			List<TemplateItem> templateItems = new List<TemplateItem>();
			TemplateItem templateItem = null;
			List<string> mrssLiveDataFeedNames = new List<string>();
			MRSSTextTemplateItem mrssTitleTemplateItem = null;
			MRSSTextTemplateItem mrssDescriptionTemplateItem = null;
			MRSSMediaTemplateItem mrssMediaTemplateItem = null;
			List<MRSSTextTemplateItem> mrssCustomFieldsTemplateItems = null;

			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "stateName":
						fileName = reader.ReadElementString();
						break;
					case "backgroundImage":
						ParseBackgroundImageXML(reader, ref backgroundImageFileName, ref backgroundImageFileNameSuffix, ref backgroundImageFilePath, ref backgroundImageSize);
						break;
					case "mrssLiveDataFeedName":
						// Collects feed names in document order, and WriteToXml writes them in
						// that same order.
						mrssLiveDataFeedNames.Add(reader.ReadString());
						break;
					case "mrssTextTemplateItem":
						MRSSTextTemplateItem mrssTextTemplateItem = MRSSTextTemplateItem.ReadXml(reader);
						// Only the title and description element names are kept. An MRSS text item
						// with any other ElementName is read and then dropped, and a second title
						// replaces the first.
						if (mrssTextTemplateItem.ElementName == "title")
						{
							mrssTitleTemplateItem = mrssTextTemplateItem;
						}
						else if (mrssTextTemplateItem.ElementName == "description")
						{
							mrssDescriptionTemplateItem = mrssTextTemplateItem;
						}
						break;
					// Both element names produce the single media item, so if both appear the
					// later one is kept.
					case "mrssImageTemplateItem":
					case "mrssMediaTemplateItem":
						mrssMediaTemplateItem = MRSSMediaTemplateItem.ReadXml(reader);
						break;
					case "customFields":
						// Replaces any earlier custom-field list. When the element has no MRSS
						// text children this gives an empty list, not null.
						mrssCustomFieldsTemplateItems = TemplatePlaylistItem.ReadCustomFieldsXML(reader);
						break;
					case "constantTextTemplateItem":
						templateItem = ConstantTextTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "systemVariableTextTemplateItem":
						templateItem = SystemVariableTextTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "mediaCounterTemplateItem":
						templateItem = MediaCounterTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "userVariableTemplateItem":
						templateItem = UserVariableTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "indexedLiveTextDataEntryTemplateItem":
						templateItem = IndexedLiveTextDataEntryTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "titledLiveTextDataEntryTemplateItem":
						templateItem = TitledLiveTextDataEntryTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "imageTemplateItem":
						templateItem = ImageTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
					case "simpleRSSTextTemplateItem":
						templateItem = SimpleRSSTextTemplateItem.ReadXml(reader);
						templateItems.Add(templateItem);
						break;
				}
			}

			if (fileName == string.Empty)
			{
				return null;
			}
			else
			{
				// mrss items are now added as just more template items
				if (mrssTitleTemplateItem != null)
				{
					templateItems.Add(mrssTitleTemplateItem);
				}

				if (mrssDescriptionTemplateItem != null)
				{
					templateItems.Add(mrssDescriptionTemplateItem);
				}

				if (mrssMediaTemplateItem != null)
				{
					templateItems.Add(mrssMediaTemplateItem);
				}

				if (mrssCustomFieldsTemplateItems != null)
				{
					foreach (MRSSTextTemplateItem mrstTextTemplateItem in mrssCustomFieldsTemplateItems)
					{
						templateItems.Add(mrstTextTemplateItem);
					}
				}

				// Layers are renumbered across normal and MRSS items together, so both share one
				// numbering.
				RenumberLayers(templateItems);

				// Removal happens after renumbering, so the remaining items keep their new numbers
				// and may have gaps. For example, items at layers 1, 2, 3 with the MRSS title at 2
				// leave the others at 1 and 3.
				List<TemplateItem> templateItemsToDelete = new List<TemplateItem>();

				foreach (TemplateItem templateItem1 in templateItems)
                {
					if ((templateItem1 is MRSSTextTemplateItem) ||
						(templateItem1 is MRSSMediaTemplateItem))
                    {
						templateItemsToDelete.Add(templateItem1);
                    }
                }

				foreach (TemplateItem templateItem1 in templateItemsToDelete)
				{
					templateItems.Remove(templateItem1);
				}

				// The MRSS items are attached through their own properties, and this list now
				// holds no MRSS items.
				return
					new TemplatePlaylistItem(
						fileName, 
						backgroundImageFileName, 
						backgroundImageFileNameSuffix, 
						backgroundImageFilePath, 
						backgroundImageSize, 
						templateItems)
				{
					MRSSLiveDataFeedNames = mrssLiveDataFeedNames,
					MRSSTitleTemplateItem = mrssTitleTemplateItem,
					MRSSDescriptionTemplateItem = mrssDescriptionTemplateItem,
					MRSSMediaTemplateItem = mrssMediaTemplateItem,
					MRSSCustomFieldTemplateItems = mrssCustomFieldsTemplateItems
				};

			}
		}

		/// <summary>
		/// Collects only mrssTextTemplateItem children and skips other element names. Reading ends
		/// at the first node that is neither an element nor whitespace.
		/// </summary>
		public static List<MRSSTextTemplateItem> ReadCustomFieldsXML(XmlReader reader)
		{
			List<MRSSTextTemplateItem> mrssTextTemplateItems = new List<MRSSTextTemplateItem>();
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				if (reader.LocalName == "mrssTextTemplateItem")
				{
					MRSSTextTemplateItem mrssTextTemplateItem = MRSSTextTemplateItem.ReadXml(reader);
					mrssTextTemplateItems.Add(mrssTextTemplateItem);
				}
			}

			return mrssTextTemplateItems;
		}

		/// <summary>
		/// Gives the items consecutive layers starting at 1, in the order that sorting their
		/// wrappers produces. An empty list is left as it is.
		/// </summary>
		public static void RenumberLayers(List<TemplateItem> templateItems)
		{
			if (templateItems.Count == 0)
			{
				return;
			}

			List<TemplateItemByLayer> templateItemsByLayer = new List<TemplateItemByLayer>();

			foreach (TemplateItem templateItem in templateItems)
			{
				TemplateItemByLayer templateItemByLayer = new TemplateItemByLayer { Layer = templateItem.Layer, TemplateItem = templateItem };
				templateItemsByLayer.Add(templateItemByLayer);
			}

			// List.Sort uses the default comparison that TemplateItemByLayer provides. The
			// wrappers point at the real items, so the new layer numbers are written straight onto
			// them.
			templateItemsByLayer.Sort();

			int newLayer = 1;
			foreach (TemplateItemByLayer templateItemByLayer in templateItemsByLayer)
			{
				templateItemByLayer.TemplateItem.Layer = newLayer++;
			}
		}

		/// <summary>
		/// Gathers feed names from the live-text and simple-RSS items and then from the MRSS list.
		/// Duplicates are kept, so a feed used by two items appears twice.
		/// </summary>
		public override List<string> GetLiveDataFeedsInUse()
		{
			List < string> liveDataFeedsInUse = new List < string> ();

			foreach (TemplateItem templateItem in _templateItems)
			{
				if (templateItem is LiveTextDataEntryTemplateItem)
				{
					liveDataFeedsInUse.Add((templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName);
				}

				if (templateItem is SimpleRSSTextTemplateItem)
				{
					foreach (string rssLiveDataFeedName in (templateItem as SimpleRSSTextTemplateItem).RSSLiveDataFeedNames)
					{
						liveDataFeedsInUse.Add(rssLiveDataFeedName);
					}
				}
			}

			// MRSS feed names count only when the title, description or media item is set. Custom
			// fields alone do not add them.
			if ((this.MRSSTitleTemplateItem != null) ||
				(this.MRSSDescriptionTemplateItem != null) ||
				(this.MRSSMediaTemplateItem != null))
			{
				foreach (string mrssLiveDataFeedName in this.MRSSLiveDataFeedNames)
				{
					liveDataFeedsInUse.Add(mrssLiveDataFeedName);
				}
			}

			return liveDataFeedsInUse;
		}

		/// <summary>
		/// Renames feed references in place through the given set, under the same MRSS condition
		/// that GetLiveDataFeedsInUse uses.
		/// </summary>
		public override void UpdateLiveDataFeeds(LiveDataFeedSet liveDataFeedSet)
		{
			foreach (TemplateItem templateItem in _templateItems)
			{
				if (templateItem is LiveTextDataEntryTemplateItem)
				{
					(templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName = liveDataFeedSet.UpdateLiveDataFeedName((templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName);
				}

				if (templateItem is SimpleRSSTextTemplateItem)
				{
					SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = (templateItem as SimpleRSSTextTemplateItem);
					List<string> updatedRSSFeedNames = new List<string>();

					foreach (string rssLiveDataFeedName in simpleRSSTextTemplateItem.RSSLiveDataFeedNames)
					{
						updatedRSSFeedNames.Add(rssLiveDataFeedName);

					}

					// The names are first copied aside, and then the same list instance is cleared
					// and refilled. This keeps the list object and its order while each name goes
					// through UpdateLiveDataFeedName.
					simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Clear();

					foreach (string updatedRSSFeedName in updatedRSSFeedNames)
					{
						simpleRSSTextTemplateItem.RSSLiveDataFeedNames.Add(liveDataFeedSet.UpdateLiveDataFeedName(updatedRSSFeedName));
					}
				}
			}

			if ((this.MRSSTitleTemplateItem != null) ||
				(this.MRSSDescriptionTemplateItem != null) ||
				(this.MRSSMediaTemplateItem != null))
			{
				List<string> updatedMRSSFeedNames = new List<string>();

				foreach (string mrssLiveDataFeedName in this.MRSSLiveDataFeedNames)
				{
					updatedMRSSFeedNames.Add(mrssLiveDataFeedName);
				}

				this.MRSSLiveDataFeedNames.Clear();

				foreach (string updatedMRSSFeedName in updatedMRSSFeedNames)
				{
					this.MRSSLiveDataFeedNames.Add(liveDataFeedSet.UpdateLiveDataFeedName(updatedMRSSFeedName));
				}
			}
		}

		/// <summary>
		/// Looks up each user-variable item's name in the current sign's variable set. Names not
		/// found there are skipped, and a variable used twice is listed once.
		/// </summary>
		public override List<UserVariable> GetUserVariablesInUse()
		{
			List<UserVariable> userVariablesInUse = new List<UserVariable>();

			Dictionary<string, UserVariable> userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;

			foreach (TemplateItem templateItem in _templateItems)
			{
				if (templateItem is UserVariableTemplateItem)
				{
					UserVariableTemplateItem userVariableTemplateItem = (templateItem as UserVariableTemplateItem);
					if (userVariables.ContainsKey(userVariableTemplateItem.Name))
					{
						UserVariable userVariable = userVariables[userVariableTemplateItem.Name];
						if (!userVariablesInUse.Contains(userVariable))
						{
							userVariablesInUse.Add(userVariable);
						}
					}

				}
			}
			return userVariablesInUse;
		}

		/// <summary>
		/// Only user-variable template items are renamed. MRSS items and feed names are not touched
		/// here.
		/// </summary>
		public override void UpdateUserVariables(UserVariableSet userVariableSet)
		{
			foreach (TemplateItem templateItem in _templateItems)
			{
				if (templateItem is UserVariableTemplateItem)
				{
					UserVariableTemplateItem userVariableTemplateItem = (templateItem as UserVariableTemplateItem);
					userVariableTemplateItem.Name = userVariableSet.UpdateUserVariableName(userVariableTemplateItem.Name);
				}
			}
		}

		/// <summary>
		/// True as soon as any MRSS feed name is recorded, even if no MRSS item is set.
		/// </summary>
		public bool ContainsMediaRSS()
        {
			return this.MRSSLiveDataFeedNames.Count > 0;
        }

		/// <summary>
		/// Checks whether the given use of a feed is allowed here. Plain MRSS use is always
		/// allowed. MRSSWith4K is allowed only in Video or VideoOrImages zones, and any other use
		/// of a feed listed in MRSSLiveDataFeedNames is rejected.
		/// </summary>
		public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, Zone zone, LiveDataFeed.DataFeedUsage dataFeedUsage)
		{
			foreach(string mrssLiveDataFeedName in this.MRSSLiveDataFeedNames)
            {
				// Only feeds whose name matches an MRSS feed name are checked. For example,
				// MRSSWith4K in a zone of type Images returns false, while the same use in a Video
				// zone goes on to the next check.
				if ((mrssLiveDataFeedName == liveDataFeed.Name) &&
					(dataFeedUsage != LiveDataFeed.DataFeedUsage.MRSS))
                {
					if (dataFeedUsage != LiveDataFeed.DataFeedUsage.MRSSWith4K)
					{
						return false;
					}
					else if ((zone.ZoneType != "Video") &&
						(zone.ZoneType != "VideoOrImages"))
					{
						return false;
					}
                }
            }

			// Every template item must also accept the use, and the first one that refuses makes
			// the whole result false.
			foreach(TemplateItem templateItem in this.TemplateItems)
            {
				if (!templateItem.DataFeedDataUsageLegal(liveDataFeed, dataFeedUsage))
                {
					return false;
                }
            }

			return true;
		}
	}
}
