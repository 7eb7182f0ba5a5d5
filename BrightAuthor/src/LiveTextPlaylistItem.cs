/*
 * Models a live text playlist item made of an optional background image and an ordered list of
 * TextItem objects. It handles cloning, equality, XML save and load, and media-file bookkeeping.
 * Most operations deal with the background path and then forward the same call to each TextItem,
 * so text items report their own files, feeds and variables. WriteToXml in non-publish mode and
 * ReadXml are counterparts: a liveTextItem element holding stateName, an optional backgroundImage
 * element with name, path, width and height attributes, and textItem elements. The state name is
 * kept in FileName, and ReadXml needs it to return an item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Media;
using System.Xml;
using System.Windows;
using System.Windows.Controls;


namespace BrightAuthor
{
    public class LiveTextPlaylistItem : MediaPlaylistItem, IBrokenLinkFixer
    {
        /// <summary>
        /// Stored file name and full path of the background image. ReplaceMediaFiles keeps the name
        /// in step with the path, but the setters below change each one on its own.
        /// </summary>
        private string _backgroundImageFileName;
        private string _backgroundImageFilePath;
        /// <summary>
        /// Background size as supplied by the caller or read from XML. Publishing writes it
        /// truncated to integers.
        /// </summary>
        private Size _backgroundImageSize;

        /// <summary>
        /// Large icon resource returned as the thumbnail; the small icon goes into the base class's
        /// _iconImage.
        /// </summary>
        private Image _thumbnailImage = null;

        /// <summary>
        /// Null after the state-name-only constructor; the methods that iterate it here check for
        /// null first.
        /// </summary>
        private List<TextItem> _textItems = null;

        /// <summary>
        /// Builds an item with only a state name: the background fields keep their defaults and
        /// there are no text items.
        /// </summary>
        public LiveTextPlaylistItem(string stateName)
            : base()
        {
            FileName = stateName;

            // Each new item draws a random ID from the shared UniqueIDRandom generator.
            Random r = UniqueIDRandom;
            _uniqueID = r.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_text");
            _thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_text");
        }

        /// <summary>
        /// Keeps the given text item list itself, not a copy, so later changes to that list show up
        /// in this item.
        /// </summary>
        public LiveTextPlaylistItem(string stateName,
                                    string backgroundImageFileName, 
                                    string backgroundImageFilePath, 
                                    Size backgroundImageSize,
                                    List<TextItem> textItems)
            : base()
        {
            FileName = stateName;

            _backgroundImageFileName = backgroundImageFileName;
            _backgroundImageFilePath = backgroundImageFilePath;
            _backgroundImageSize = backgroundImageSize;

            _textItems = textItems;

            Random r = UniqueIDRandom;
            _uniqueID = r.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_text");
            _thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_text");
        }

        /// <summary>
        /// Deep-copies each text item with TextItem.Copy so the clone can be edited without
        /// touching this item, then passes the new item to the base Copy.
        /// </summary>
        public override object Clone()
        {
            List<TextItem> textItems = new List<TextItem>();

            // With no text items, the clone gets an empty list rather than null.
            if (_textItems != null)
            foreach (TextItem textItem in _textItems)
            {
                TextItem clonedTextItem = textItem.Copy();
                textItems.Add(clonedTextItem);
            }

            LiveTextPlaylistItem newStateZone = new LiveTextPlaylistItem(_fileName,
                                                                         _backgroundImageFileName, 
                                                                         _backgroundImageFilePath,
                                                                         _backgroundImageSize, 
                                                                         textItems);
            return Copy(newStateZone);
        }

        /// <summary>
        /// Unlike Clone, this passes the same text item list, so both items share it. The
        /// constructor's random ID is replaced by a second draw, and the thumbnail image is carried
        /// over.
        /// </summary>
        public override object CloneWithNewUniqueID()
        {
            LiveTextPlaylistItem newStateZone = new LiveTextPlaylistItem(_fileName, 
                                                                         _backgroundImageFileName, 
                                                                         _backgroundImageFilePath, 
                                                                         _backgroundImageSize,
                                                                         _textItems);
            Random r = UniqueIDRandom;
            newStateZone._uniqueID = r.Next();
            newStateZone._thumbnailImage = _thumbnailImage;
            return newStateZone;
        }

        public override bool IsEqual(object obj)
        {
            // The runtime types must be identical, so an instance of a derived type never equals
            // one of this type.
            if (obj == null || GetType() != obj.GetType()) { return false; }

            LiveTextPlaylistItem realObj = (LiveTextPlaylistItem)obj;

            bool attributesMatch = (realObj._fileName == _fileName &&
                                    realObj._backgroundImageFileName == _backgroundImageFileName &&
                                    realObj._backgroundImageFilePath == _backgroundImageFilePath &&
                                    realObj._backgroundImageSize == _backgroundImageSize);
            
            if (attributesMatch == false) { return false; }

            // Text items are compared pairwise by index, so the same items in a different order
            // count as unequal.
            if (realObj._textItems.Count != _textItems.Count) { return false; }

            for (int i = 0; i < realObj._textItems.Count; i++)
            {
                if (realObj._textItems[i].IsEqual(_textItems[i]) == false) return false;
            }
            
            // Base fields are checked last, only once every item-specific field has matched.
            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override ImageSource Thumbnail
        {
            get { return _thumbnailImage.Source; }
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
        /// Write-only. The size is read back only inside this class, by WriteToXml and IsEqual.
        /// </summary>
        public Size BackgroundImageSize
        {
            set
            {
                _backgroundImageSize = value;
            }
        }

        public List<TextItem> TextItems
        {
            get
            {
                return _textItems;
            }
            set
            {
                _textItems = value;
            }
        }

        /// <summary>
        /// In publish mode the background element gets the file name taken from the path and the
        /// size cast to int, so 1280.7 by 720.2 is written as width "1280" and height "720".
        /// Otherwise it writes the stored name, the full path and the size as doubles so ReadXml
        /// can restore them.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("liveTextItem");

            writer.WriteElementString("stateName", FileName);
            

            // When publishing, a null or empty path leaves out the background element; when
            // saving, only an empty string leaves it out.
            if (publish ? !string.IsNullOrEmpty(_backgroundImageFilePath) : _backgroundImageFilePath != string.Empty)
            {
                writer.WriteStartElement("backgroundImage");

                if (publish)
                {
                    FileInfo backgroundImageFileInfo = new FileInfo(_backgroundImageFilePath);
                    string backgroundImageFileName = backgroundImageFileInfo.Name;
                    writer.WriteAttributeString("name", backgroundImageFileName);

                    writer.WriteAttributeString("width", ((int)_backgroundImageSize.Width).ToString());
                    writer.WriteAttributeString("height", ((int)_backgroundImageSize.Height).ToString());
                }
                else
                {
                    writer.WriteAttributeString("name", _backgroundImageFileName);

                    writer.WriteAttributeString("path", _backgroundImageFilePath);
                    writer.WriteAttributeString("width", _backgroundImageSize.Width.ToString());
                    writer.WriteAttributeString("height", _backgroundImageSize.Height.ToString());
                }

                writer.WriteEndElement();
            }

            // Each TextItem writes its own elements inside liveTextItem, before that element is
            // closed.
            if (_textItems != null)
            foreach (TextItem textItem in _textItems)
            {
                textItem.WriteToXml(writer, publish);
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Adds the background image as a local publish file named after the last segment of its
        /// path, then lets each text item add its own files.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            if (!string.IsNullOrEmpty(_backgroundImageFilePath))
            {
                FileInfo backgroundImageFileInfo = new FileInfo(_backgroundImageFilePath);
                
                publishFiles.Add(new PublishFile() { FileName = backgroundImageFileInfo.Name, 
                                                     FilePath = _backgroundImageFilePath,
                                                     FileIsLocal = true });
            }
            
            if (_textItems != null)
            {
                foreach (TextItem textItem in _textItems)
                {
                    textItem.Publish(publishFiles);
                }
            }
        }

        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            // Hands the background's bare file name and full path to the shared duplicate finder
            // before each text item checks its own media.
            if (_backgroundImageFilePath != string.Empty)
            {
                BrightAuthorUtils.FindDuplicateMediaFiles(Path.GetFileName(_backgroundImageFilePath), 
                                                          _backgroundImageFilePath, 
                                                          fileSpecs, 
                                                          duplicateFileList);
            }
            
            if (_textItems != null)
            {
                foreach (TextItem textItem in _textItems)
                {
                    textItem.FindDuplicateMediaFiles(fileSpecs, duplicateFileList);
                }
            }
        }

        /// <summary>
        /// replacementFiles maps an old full path to a new one. For example, a background at
        /// C:\media\bg.png with an entry pointing to D:\new\bg2.png ends up with path
        /// D:\new\bg2.png and name bg2.png. Paths without an entry are left as they are.
        /// </summary>
        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles)
        {
            if (!string.IsNullOrEmpty(_backgroundImageFilePath))
            {

                if (replacementFiles.ContainsKey(_backgroundImageFilePath))
                {
                    string destinationMediaFilePath = replacementFiles[_backgroundImageFilePath];
                    // The image buffer is updated while _backgroundImageFilePath still holds the
                    // old path, which is passed in as the source.
                    BrightAuthorUtils.ReplaceMediaFileInImageBuffer(_backgroundImageFilePath, destinationMediaFilePath);

                    _backgroundImageFilePath = destinationMediaFilePath;
                    _backgroundImageFileName = Path.GetFileName(destinationMediaFilePath);
                }
            }

            if (_textItems != null)
            {
                foreach (TextItem textItem in _textItems)
                {
                    textItem.ReplaceMediaFiles(replacementFiles);
                }
            }
        }

        /// <summary>
        /// When the background file is missing on disk, the item itself is added, not its path.
        /// Text items then report their own broken links.
        /// </summary>
        public override void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            if (!string.IsNullOrEmpty(_backgroundImageFilePath))
            {
                if (!File.Exists(_backgroundImageFilePath)) brokenLinks.Add(this);
            }

            if (_textItems != null)
            {
                foreach (TextItem textItem in _textItems)
                {
                    textItem.FindBrokenMediaLinks(brokenLinks);
                }
            }
        }

        /// <summary>
        /// Second name for the background path field; setting it does not update the stored file
        /// name.
        /// </summary>
        public string ItemFilePath
        {
            get { return _backgroundImageFilePath; }
            set { _backgroundImageFilePath = value; }
        }

        /// <summary>
        /// Reads the children of a liveTextItem element. The loop stops at the first node that is
        /// neither an element nor whitespace, such as the closing tag. Element names not listed in
        /// the switch are passed over.
        /// </summary>
        static public LiveTextPlaylistItem ReadXml(XmlReader reader)
        {
            string stateName = string.Empty;
            string backgroundImageFileName = string.Empty;
            string backgroundImageFilePath = string.Empty;

            // These zeros remain when the width or height attribute is missing or does not parse
            // as a number.
            Size backgroundImageSize = new Size(0.0, 0.0);

            List<TextItem> textItems = new List<TextItem>();

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace)
                    break;
                
                switch (reader.LocalName)
                {
                    case "stateName":
                        stateName = reader.ReadElementString();
                        break;
                    case "backgroundImage":
                        backgroundImageFileName = reader.GetAttribute("name");
                        
                        backgroundImageFilePath = reader.GetAttribute("path");

                        string backgroundImageWidthString = reader.GetAttribute("width");
                        if (!string.IsNullOrEmpty(backgroundImageWidthString))
                        {
                            double widthValue;
                            bool ok = double.TryParse(backgroundImageWidthString, out widthValue);
                            if (ok) backgroundImageSize.Width = widthValue;
                        }

                        string backgroundImageHeightString = reader.GetAttribute("height");
                        if (!string.IsNullOrEmpty(backgroundImageHeightString))
                        {
                            double heightValue;
                            bool ok = double.TryParse(backgroundImageHeightString, out heightValue);
                            if (ok) backgroundImageSize.Height = heightValue;
                        }

                        break;
                    case "liveTextRSSUpdateInterval":
                        string liveTextRSSUpdateIntervalCommand = reader.ReadElementString();
                        break;
                    case "textItem":
                        TextItem textItem = TextItem.ReadXml(reader);
                        // Text items are added in document order, which IsEqual later relies on
                        // for pairwise comparison.
                        textItems.Add(textItem);
                        break;
                }
            }

            // A missing or empty stateName means no item is built and null is returned.
            if (stateName == string.Empty) return null;

            LiveTextPlaylistItem stateZone = new LiveTextPlaylistItem(stateName,
                                                                      backgroundImageFileName, 
                                                                      backgroundImageFilePath,
                                                                      backgroundImageSize,
                                                                      textItems);
            return stateZone;
        }

        /// <summary>
        /// Collects feed names from text items whose spec is a live data entry. Names are not
        /// deduplicated, so a feed used by two items appears twice.
        /// </summary>
        public override List<string> GetLiveDataFeedsInUse()
        {
            List<string> liveDataFeedNames = new List<string>();

            if (_textItems != null)
            foreach (TextItem textItem in _textItems)
            {
                if (textItem.TextItemSpec is TextItemLiveTextDataEntry)
                {
                    TextItemLiveTextDataEntry textItemLTDE = textItem.TextItemSpec as TextItemLiveTextDataEntry;
                    liveDataFeedNames.Add(textItemLTDE.LiveDataFeedName);
                }
            }

            return liveDataFeedNames;
        }

        /// <summary>
        /// Maps text items backed by user variables to the current sign's UserVariable objects by
        /// name. Names that are not defined on the sign are skipped, and a variable used by several
        /// items is listed once.
        /// </summary>
        public override List<UserVariable> GetUserVariablesInUse()
        {
            List<UserVariable> userVariables = new List<UserVariable>();
            // Looked up from Sign.CurrentSign at call time, so the result depends on which sign is
            // current.
            Dictionary<string, UserVariable> sup = Sign.CurrentSign.UserVariableSet.UserVariables;
            if (_textItems != null)
            foreach (TextItem textItem in _textItems)
            {
                if (textItem.TextItemSpec is TextItemUserVariable)
                {
                    TextItemUserVariable textItemUV = textItem.TextItemSpec as TextItemUserVariable;
                    if (sup.ContainsKey(textItemUV.Name))
                    {
                        UserVariable variable = sup[textItemUV.Name];
                        if (!userVariables.Contains(variable))
                        {
                            userVariables.Add(variable);
                        }
                    }
                }
            }
            return userVariables;
        }
    }

        
    
}
