/*
 * Defines three kinds of playlist item for a zone: an HTML5 item that points to an HTML site by
 * name and carries display options plus lists of stylesheet and font files, an image item that
 * wraps one media file with slide timing and transition settings, and an interactive event item
 * that wraps a BSEvent. Each item can be cloned, compared field by field before handing the
 * comparison to its base class, written to XML, and rebuilt by a static ReadXml that walks the
 * child elements. The HTML5 and image items can also be edited through a modal dialog and can list
 * their files for publishing. Shared state lives outside the items: UniqueIDRandom supplies IDs,
 * Sign.CurrentSign.HTMLSiteSet holds the sites that HTML5 items name, and Sign's image buffer pool
 * links image XML reading to writing. The two broken-link classes let a caller point an HTML5
 * item's stylesheet, or one of its fonts, at a new path.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.VisualBasic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;
using System.Web;
using System.ServiceModel;
using BrightAuthor.Preview;

namespace BrightAuthor
{
    /// <summary>
    /// Playlist entry that shows an HTML site. It refers to the site only through HTMLSiteName, a
    /// key into the sign's HTMLSiteSet. FileName holds the item's own name, which the edit dialog
    /// treats as a state name.
    /// </summary>
    public class HTML5PlaylistItem : MediaPlaylistItem
    {
        #region Properties

        public string HTMLSiteName { get; set; }
        public bool EnableExternalData { get; set; }
        public bool EnableCamera { get; set; }
        public bool EnableMouseEvents { get; set; }
        public bool DisplayCursor { get; set; }
        public bool HWZOn { get; set; }
        public bool EnableScrollBars { get; set; }
        public bool UseUserStylesheet { get; set; }
        public string UserStylesheet { get; set; }
        /// <summary>
        /// Holds full paths to font files. The setter replaces the reference, so the collection
        /// passed to the constructor, or assigned later, is the instance the item keeps and
        /// changes.
        /// </summary>
        private ObservableCollection<string> _customFonts = new ObservableCollection<string>();
        public ObservableCollection<string> CustomFonts
        {
            get { return _customFonts; }
            set { _customFonts = value; }
        }

        #endregion

        #region Constructor, Destructor

        /// <summary>
        /// Copies every argument straight onto the item, then draws a unique ID and loads the two
        /// icon images from application resources.
        /// </summary>
        public HTML5PlaylistItem(string name, string htmlSiteName,
            bool enableExternalData, bool enableCamera, bool enableMouseEvents,
            bool displayCursor, string timeOnScreen, bool hwzOn,
            bool enableScrollBars, bool useUserStylesheet, string userStyleSheet, 
            ObservableCollection<string> customFonts)
        {
            FileName = name;

            HTMLSiteName = htmlSiteName;
            EnableExternalData = enableExternalData;
            EnableCamera = enableCamera;
            EnableMouseEvents = enableMouseEvents;
            DisplayCursor = displayCursor;
            // Writes the backing field directly, so building an item raises none of the change
            // notifications that the TimeOnScreen setter would raise.
            _timeOnScreen = timeOnScreen;
            HWZOn = hwzOn;
            EnableScrollBars = enableScrollBars;
            UseUserStylesheet = useUserStylesheet;
            UserStylesheet = userStyleSheet;
            CustomFonts = customFonts;

            // One shared Random is used, so items created in quick succession get distinct values.
            _uniqueID = UniqueIDRandom.Next();

            // FindResource throws when a key is missing. The catch reports the error and logs it,
            // but construction still completes, leaving the icon and thumbnail images unset.
            try
            {
                _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_HTML5");
                _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_HTML5");
            }
            catch (Exception err)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);

                System.Diagnostics.Trace.WriteLine("Exception in HTML5PlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, err.ToString());
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the item from its current values, which also draws a fresh unique ID in the
        /// constructor. The base class Copy then finishes the copy. CustomFonts is passed by
        /// reference, so the new item is handed the same collection instance.
        /// </summary>
        override public object Clone()
        {
            HTML5PlaylistItem copy = new HTML5PlaylistItem(FileName, HTMLSiteName,
                EnableExternalData, EnableCamera, EnableMouseEvents, DisplayCursor, TimeOnScreen,
                HWZOn, EnableScrollBars, UseUserStylesheet, UserStylesheet, CustomFonts);
            return (Copy(copy));
        }

        /// <summary>
        /// Unlike Clone, skips Copy and draws a second random ID after the one the constructor
        /// already drew, so only the fields passed to the constructor carry over.
        /// </summary>
        override public object CloneWithNewUniqueID()
        {
            HTML5PlaylistItem copy = new HTML5PlaylistItem(FileName, HTMLSiteName,
                EnableExternalData, EnableCamera, EnableMouseEvents, DisplayCursor, 
                TimeOnScreen, HWZOn, EnableScrollBars, UseUserStylesheet, UserStylesheet, CustomFonts);

            copy._uniqueID = UniqueIDRandom.Next();

            return copy;
        }

        /// <summary>
        /// Requires the exact same runtime type, then compares every setting with ordinal string
        /// and bool equality. Fonts must match in count and in order, so ["a.ttf","b.ttf"] and
        /// ["b.ttf","a.ttf"] are unequal. Only when all of that matches does the base class
        /// comparison decide.
        /// </summary>
        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            HTML5PlaylistItem rhsHTML5PlaylistItem = (HTML5PlaylistItem)obj;

            if ((rhsHTML5PlaylistItem.FileName != FileName) ||
                (rhsHTML5PlaylistItem.HTMLSiteName != HTMLSiteName) ||
                (rhsHTML5PlaylistItem.EnableExternalData != EnableExternalData) ||
                (rhsHTML5PlaylistItem.EnableCamera != EnableCamera) ||
                (rhsHTML5PlaylistItem.EnableMouseEvents != EnableMouseEvents) ||
                (rhsHTML5PlaylistItem.DisplayCursor != DisplayCursor) ||
                (rhsHTML5PlaylistItem._timeOnScreen != _timeOnScreen) ||
                (rhsHTML5PlaylistItem.HWZOn != HWZOn) ||
                (rhsHTML5PlaylistItem.EnableScrollBars != EnableScrollBars) ||
                (rhsHTML5PlaylistItem.UseUserStylesheet != UseUserStylesheet) ||
                (rhsHTML5PlaylistItem.UserStylesheet != UserStylesheet))
            {
                return false;
            }

            if (rhsHTML5PlaylistItem.CustomFonts.Count != CustomFonts.Count)
            {
                return false;
            }

            for (int i = 0; i < rhsHTML5PlaylistItem.CustomFonts.Count; i++)
            {
                if (rhsHTML5PlaylistItem.CustomFonts[i] != CustomFonts[i])
                {
                    return false;
                }
            }

            return base.IsEqual(obj);
        }

        /// <summary>
        /// Returns the base hash unchanged, so none of the HTML5 fields feed into it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            string desc = "HTML5: " + HTMLSiteName;
            return desc;
        }

        #endregion

        #region Set/Get methods

        private string _timeOnScreen;
        /// <summary>
        /// Raises notifications only on a real change. Parameters and DefaultTransition are raised
        /// too, because both are derived from this value; CreateDefaultTransitionEvent, for one,
        /// reads it.
        /// </summary>
        public string TimeOnScreen
        {
            get { return _timeOnScreen; }

            set
            {
                if (_timeOnScreen != value)
                {
                    _timeOnScreen = value;
                    OnPropertyChanged("TimeOnScreen");
                    OnPropertyChanged("Parameters");
                    OnPropertyChanged("DefaultTransition");
                }
            }
        }

        /// <summary>
        /// Serves the Source of the large HTML5 icon found in the constructor. The setter ignores
        /// assignments, so the thumbnail cannot be replaced.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
            set { }
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new PlaybackHTML5PlaylistItem(this, playbackZone);
        }

        /// <summary>
        /// Fixed at Uniform. The setter ignores assignments.
        /// </summary>
        public override string ThumbnailStretchMode
        {
            get { return "Uniform"; }
            set { }
        }

        private Image _thumbnail;

        #endregion

        /// <summary>
        /// Reports the site this item uses, which is simply its stored site name.
        /// </summary>
        public override string GetHTMLSiteInUse()
        {
            return HTMLSiteName;
        }

        #region IPlaylistItem methods

        /// <summary>
        /// Writes one html5Item element. Booleans go out through bool.ToString as "True" or
        /// "False", which Convert.ToBoolean in ReadXml parses back. When publishing, file paths are
        /// cut to bare file names to match the PublishFile names that Publish lists. For example,
        /// C:\styles\a.css is written as a.css.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("html5Item");
            writer.WriteElementString("name", FileName);
            writer.WriteElementString("htmlSiteName", HTMLSiteName);
            writer.WriteElementString("enableExternalData", EnableExternalData.ToString());
            writer.WriteElementString("enableCamera", EnableCamera.ToString());
            writer.WriteElementString("enableMouseEvents", EnableMouseEvents.ToString());
            writer.WriteElementString("displayCursor", DisplayCursor.ToString());
            writer.WriteElementString("hwzOn", HWZOn.ToString());
            writer.WriteElementString("enableScrollBars", EnableScrollBars.ToString());
            writer.WriteElementString("useUserStylesheet", UseUserStylesheet.ToString());

            if (UseUserStylesheet)
            {
                if (publish)
                {
                    writer.WriteElementString("userStylesheet", Path.GetFileName(UserStylesheet));
                }
                else
                {
                    writer.WriteElementString("userStylesheet", UserStylesheet);
                }
            }
            else
            {
                // The userStylesheet element is always written, empty when no stylesheet is in
                // use, so readers always see the same set of elements.
                writer.WriteElementString("userStylesheet", string.Empty);
            }

            writer.WriteElementString("timeOnScreen", TimeOnScreen);

            // Writes one repeated customFont element per font, in list order. ReadXml appends them
            // in the same order, which keeps IsEqual's order-sensitive comparison stable across a
            // save and load.
            foreach (string customFont in CustomFonts) {

                if (publish)
                {
                    writer.WriteElementString("customFont", Path.GetFileName(customFont));
                }
                else
                {
                    writer.WriteElementString("customFont", customFont);
                }
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Starts from defaults; mouse events default to on and timeOnScreen to "0". Each element's
        /// text is then read, and names it does not know are ignored. The loop ends at the first
        /// node that is neither an element nor whitespace, such as the closing html5Item tag.
        /// ReadString leaves the reader on the element's end tag, so the next Read moves on to the
        /// following sibling.
        /// </summary>
        static public HTML5PlaylistItem ReadXml(XmlReader reader)
        {
            string name = string.Empty;
            string htmlSiteName = string.Empty;
            bool enableExternalData = false;
            bool enableCamera = false;
            bool enableMouseEvents = true;
            bool displayCursor = false;
            string timeOnScreen = "0";
            bool hwzOn = false;
            bool enableScrollBars = false;
            string userStylesheet = string.Empty;
            bool useUserStylesheet = false;
            ObservableCollection<string> customFonts = new ObservableCollection<string>();
            bool contentLocal = false;
            string localFilePath = string.Empty;
            string url = string.Empty;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        name = reader.ReadString();
                        break;
                    case "htmlSiteName":
                        htmlSiteName = reader.ReadString();
                        break;
                    case "enableExternalData":
                        // Convert.ToBoolean accepts "True" and "False" in any letter case and
                        // throws FormatException for other text, which stops the whole read.
                        enableExternalData = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "enableCamera":
                        enableCamera = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "enableMouseEvents":
                        enableMouseEvents = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "displayCursor":
                        displayCursor = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "timeOnScreen":
                        timeOnScreen = reader.ReadString();
                        break;
                    case "hwzOn":
                        hwzOn = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "enableScrollBars":
                        enableScrollBars = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "useUserStylesheet":
                        useUserStylesheet = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "userStylesheet":
                        userStylesheet = reader.ReadString();
                        break;
                    case "customFont":
                        customFonts.Add(reader.ReadString());
                        break;
                    case "contentLocal":
                        // The site name hasn't actually been defined yet. However the current db should 
                        // already contain a site with the same name as the content directory.
                        _ = Convert.ToBoolean(reader.ReadString());
                        contentLocal = true;
                        break;
                    case "filePath":
                        localFilePath = reader.ReadString();
                        break;
                    case "url":
                        url = reader.ReadString();
                        break;
                }
            }

            // For items that carry contentLocal, the htmlSiteName read from XML is dropped. The
            // site is looked up by the item's own name, using a case-sensitive key comparison.
            if (contentLocal)
            {
                htmlSiteName = string.Empty;
                HTMLSiteSet htmlSiteSet = Sign.CurrentSign.HTMLSiteSet;
                foreach (KeyValuePair<string, HTMLSite> kvp in htmlSiteSet.HTMLSites)
                {
                    string key = kvp.Key;
                    var value = kvp.Value;
                    if (key == name)
                    {
                        htmlSiteName = key;
                        break;
                    }
                }

                // When no site key equals the name, a site is created and registered under that
                // name. It is a remote site if a url was read, and otherwise a local site using
                // the filePath that was read, which is empty if that element was absent. Name is
                // set before AddHTMLSite so the site enters the set under the right name.
                if (htmlSiteName == string.Empty)
                {
                    // Didn't find a matching site. Need to add a new one.
                    HTMLSite htmlSite = null;
                    if (url != string.Empty)
                    {
                        htmlSite = new RemoteHTMLSite();
                        (htmlSite as RemoteHTMLSite).Url.SetValue(url);
                    }
                    else
                    {
                        htmlSite = new LocalHTMLSite();
                        (htmlSite as LocalHTMLSite).FilePath = localFilePath;
                    }
                    htmlSite.Name = name;
                    htmlSiteSet.AddHTMLSite(htmlSite);
                    htmlSiteName = name;
                }
            }

            // Builds the item from the values that were read or resolved. The custom font list
            // read here becomes the item's own collection.
            HTML5PlaylistItem item = new HTML5PlaylistItem(name, htmlSiteName, enableExternalData,
                enableCamera, enableMouseEvents, displayCursor, timeOnScreen,
                hwzOn, enableScrollBars, useUserStylesheet, userStylesheet, customFonts);
            return item;
        }

        /// <summary>
        /// Compares case-insensitively by lowercasing both names with the current culture, so
        /// "Promo" matches "PROMO". A null newName throws.
        /// </summary>
        public override bool NamesEqual(string newName)
        {
             return (newName.ToLower() == FileName.ToLower());
        }

        /// <summary>
        /// internalsite is true when the item and its site share one name, which is how ReadXml
        /// links contentLocal items to their sites. The dialog is loaded with every current
        /// setting. Nothing is written back unless the dialog returns true.
        /// </summary>
        private void ExecuteEditItem(Zone zone)
        {
            bool internalsite = (FileName == HTMLSiteName);
            HTML5ItemDlg widgetDlg = new HTML5ItemDlg(Sign.CurrentSign.HTMLSiteSet, true, internalsite);
            widgetDlg.Owner = Window1.GetInstance();
            widgetDlg.StateName = FileName;
            widgetDlg.InitialStateName = FileName;
            widgetDlg.HTMLSiteName = HTMLSiteName;
            widgetDlg.EnableExternalData = EnableExternalData;
            widgetDlg.EnableCamera = EnableCamera;
            widgetDlg.EnableMouseEvents = EnableMouseEvents;
            widgetDlg.DisplayCursor = DisplayCursor;
            widgetDlg.HWZOn = HWZOn;
            widgetDlg.EnableScrollBars = EnableScrollBars;
            widgetDlg.UseUserStylesheet = UseUserStylesheet;
            widgetDlg.UserStylesheet = UserStylesheet;
            widgetDlg.TimeOnScreen = TimeOnScreen;
            widgetDlg.CustomFonts = CustomFonts;

            bool? result = widgetDlg.ShowDialog();
            if (result == true)
            {
                // These properties, apart from TimeOnScreen, are plain auto-properties, so
                // updating them raises no change notifications. CustomFonts takes whatever
                // collection the dialog returns.
                FileName = widgetDlg.StateName;
                HTMLSiteName = widgetDlg.HTMLSiteName;
                EnableExternalData = widgetDlg.EnableExternalData;
                EnableCamera = widgetDlg.EnableCamera;
                EnableMouseEvents = widgetDlg.EnableMouseEvents;
                DisplayCursor = widgetDlg.DisplayCursor;
                HWZOn = widgetDlg.HWZOn;
                EnableScrollBars = widgetDlg.EnableScrollBars;
                UseUserStylesheet = widgetDlg.UseUserStylesheet;
                UserStylesheet = widgetDlg.UserStylesheet;
                TimeOnScreen = widgetDlg.TimeOnScreen;
                CustomFonts = widgetDlg.CustomFonts;

                // In a zone of type "VideoOrImages" with HWZ on, the zone's view mode is forced to
                // Stretch. The cast relies on that zone type being a VideoZone.
                if (widgetDlg.HWZOn && zone.ZoneType == "VideoOrImages")
                {
                    (zone as VideoZone).ViewMode = (int)VideoZoneViewMode.Stretch;
                }
            }
        }

        public override void EditItem(Zone zone)
        {
            ExecuteEditItem(zone);
        }

        /// <summary>
        /// Only a single selection is edited; with more than one item it returns without doing
        /// anything. An empty list throws on playlistItems[0]. The dialog edits this item, not
        /// playlistItems[0], and only opens when playlistItems[0] is an HTML5 item.
        /// </summary>
        public override void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            if (playlistItems.Count > 1) return;

            if (playlistItems[0] is HTML5PlaylistItem)
            {
                ExecuteEditItem(zone);
            }
        }

        /// <summary>
        /// Asks the site set for the current name of the referenced site, so a renamed site stays
        /// linked. Items with no site name are left as they are.
        /// </summary>
        public override void UpdateHTMLSites(HTMLSiteSet htmlSiteSet)
        {
            if (HTMLSiteName != string.Empty)
            {
                HTMLSiteName = htmlSiteSet.UpdateHTMLSiteName(HTMLSiteName);
            }
        }

        /// <summary>
        /// Adds the stylesheet, when it is in use, and every custom font to the publish list. Each
        /// entry gets its bare file name as both FileName and FileNameWithoutSuffix and its full
        /// path as the source, which matches the bare names WriteToXml writes when publishing.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            if (UseUserStylesheet)
            {
                // Add user stylesheet to list of files to copy.
                FileInfo stylesheetFile = new FileInfo(UserStylesheet);

                PublishFile publishFile = new PublishFile();
                publishFile.FileName = stylesheetFile.Name;
                publishFile.FileNameWithoutSuffix = stylesheetFile.Name;
                publishFile.FilePath = UserStylesheet;
                publishFile.FileIsLocal = true;

                publishFiles.Add(publishFile);
            }

            // Add custom fonts to list of files to copy.
            foreach (string customFont in CustomFonts)
            {
                FileInfo customFontFile = new FileInfo(customFont);

                PublishFile publishFile = new PublishFile();
                publishFile.FileName = customFontFile.Name;
                publishFile.FileNameWithoutSuffix = customFontFile.Name;
                publishFile.FilePath = customFont;
                publishFile.FileIsLocal = true;

                publishFiles.Add(publishFile);
            }
        }

        /// <summary>
        /// Checks only the files this item copies at publish time. Each missing path adds one
        /// broken-link object that keeps a reference to this item, so a new path can later be
        /// written back into it.
        /// </summary>
        public override void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            if (UseUserStylesheet && !File.Exists(UserStylesheet))
            {
                AddBrokenUserStylesheetLink(brokenLinks, UserStylesheet);
            }

            foreach (string customFont in CustomFonts)
            {
                if (!File.Exists(customFont))
                {
                    AddBrokenFontLink(brokenLinks, customFont);
                }
            }
        }

        /// <summary>
        /// Records a missing stylesheet; the object's ItemFilePath setter later writes a new path
        /// into UserStylesheet.
        /// </summary>
        private void AddBrokenUserStylesheetLink(List<object> brokenLinks, string filePath)
        {
            HTML5UserStylesheetBrokenLink brokenLink = new HTML5UserStylesheetBrokenLink();
            brokenLink.HTML5PlaylistItem = this;
            brokenLink.FilePath = filePath;

            brokenLinks.Add(brokenLink);
        }

        /// <summary>
        /// Records one missing font by its path; that path is what the object's ItemFilePath setter
        /// later removes from CustomFonts.
        /// </summary>
        private void AddBrokenFontLink(List<object> brokenLinks, string filePath)
        {
            HTML5FontBrokenLink brokenLink = new HTML5FontBrokenLink();
            brokenLink.HTML5PlaylistItem = this;
            brokenLink.FilePath = filePath;

            brokenLinks.Add(brokenLink);
        }

        /// <summary>
        /// Passes each publishable file's bare name and its full path to the shared helper,
        /// together with the shared dictionary and result list built up across items. Despite its
        /// name, fileContents holds the path, not the file data.
        /// </summary>
        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            if (UseUserStylesheet)
            {
                FileInfo fileInfo = new FileInfo(UserStylesheet);
                string fileName = fileInfo.Name;
                string fileContents = UserStylesheet;

                BrightAuthorUtils.FindDuplicateMediaFiles(fileName, fileContents, fileSpecs, duplicateFileList);
            }

            foreach (string customFont in CustomFonts)
            {
                FileInfo fileInfo = new FileInfo(customFont);
                string fileName = fileInfo.Name;
                string fileContents = customFont;

                BrightAuthorUtils.FindDuplicateMediaFiles(fileName, fileContents, fileSpecs, duplicateFileList);
            }
        }

        /// <summary>
        /// A TimeOnScreen of exactly "0" means no timeout, and null is returned. Any other string,
        /// even "00", yields a copy of the shared "timeout" event with TimeOnScreen as its
        /// parameter. The Clone call ensures that setting Parameter changes only the copy and not
        /// the object the manager returned.
        /// </summary>
        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            SimpleUserEvent defaultUserEvent = null;

            if (TimeOnScreen != "0")
            {
                defaultUserEvent = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("timeout").Clone();
                defaultUserEvent.Parameter = TimeOnScreen;
            }
            return defaultUserEvent;
        }
        #endregion

    }

    /// <summary>
    /// Connects a missing stylesheet to its HTML5 item. FilePath records the path that was missing.
    /// HTML5PlaylistItem must be set before ItemFilePath is assigned.
    /// </summary>
    public class HTML5UserStylesheetBrokenLink : IBrokenLinkFixer
    {
        private string _filePath;

        public HTML5PlaylistItem HTML5PlaylistItem { get; set; }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Reading returns the recorded missing path. Writing stores the new path in the item's
        /// UserStylesheet but leaves FilePath unchanged.
        /// </summary>
        public string ItemFilePath
        {
            get { return FilePath; }
            set { HTML5PlaylistItem.UserStylesheet = value; }
        }
    }

    /// <summary>
    /// Connects one missing font file to its HTML5 item. FilePath must equal the font's entry in
    /// CustomFonts for the replacement below to remove it.
    /// </summary>
    public class HTML5FontBrokenLink : IBrokenLinkFixer
    {
        private string _filePath;

        public HTML5PlaylistItem HTML5PlaylistItem { get; set; }

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        /// <summary>
        /// Assigning removes the first entry equal to the old path and appends the new one, so the
        /// font moves to the end of the list. For example, with [a, b, c] and FilePath b, assigning
        /// d gives [a, c, d]. If the old path is no longer listed, the new one is still added.
        /// </summary>
        public string ItemFilePath
        {
            get { return FilePath; }
            set { 
                HTML5PlaylistItem.CustomFonts.Remove(FilePath); 
                HTML5PlaylistItem.CustomFonts.Add(value);
            }
        }
    }
    /// <summary>
    /// Playlist entry for a single image file. It holds slide timing, transition settings and a
    /// thumbnail that can be generated from the file.
    /// </summary>
    public class ImagePlaylistItem : FilePlaylistItem
    {
        private string _extension;
        private string _slideDelayInterval;
        private string _slideTransition;
        private string _transitionDuration;
        private bool _videoPlayerRequired;
        private ImageSource _thumbnail;

        #region Constructors, Destructor

        /// <summary>
        /// Shortcut for a local file with no name suffix and no video player requirement.
        /// </summary>
        public ImagePlaylistItem(string fileName, string filePath, 
            string slideDelayInterval, string slideTransition, 
            string transitionDuration, bool createThumbnail)
        {
            Initialize(fileName, "", filePath, true, 
                slideDelayInterval, slideTransition, 
                transitionDuration, false, createThumbnail);
        }

        public ImagePlaylistItem(string fileName, string fileNameSuffix, string filePath,
            bool fileIsLocal, string slideDelayInterval, 
            string slideTransition, string transitionDuration,
            bool videoPlayerRequired, bool createThumbnail)
        {
            Initialize(fileName, fileNameSuffix, filePath, fileIsLocal,
                slideDelayInterval, slideTransition, transitionDuration, 
                videoPlayerRequired, createThumbnail);
        }

        /// <summary>
        /// Shared by both constructors. Stores the values, draws a unique ID and takes the
        /// extension from the path, so "C:\img\a.JPG" gives ".JPG".
        /// </summary>
        private void Initialize(string fileName, string fileNameSuffix, string filePath,
            bool fileIsLocal, string slideDelayInterval, 
            string slideTransition, string transitionDuration,
            bool videoPlayerRequired, bool createThumbnail)
        {
            FileName = fileName;
            FileNameSuffix = fileNameSuffix;
            _filePath = filePath;
            _fileIsLocal = fileIsLocal;
            _slideDelayInterval = slideDelayInterval;
            _slideTransition = slideTransition;
            _transitionDuration = transitionDuration;
            _videoPlayerRequired = videoPlayerRequired;

            _uniqueID = UniqueIDRandom.Next();
            _extension = Path.GetExtension(filePath);

            // TryFindResource returns null for a missing key rather than throwing, so a missing
            // icon leaves _iconImage null with no error.
            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_images");

            // A remote file gets a fixed bundled icon as its thumbnail. A local file's thumbnail
            // is built only when createThumbnail is true; otherwise it stays null until
            // CreateThumbnail is called.
            if (!fileIsLocal)
            {
                _thumbnail = new BitmapImage(new Uri(@"../images/icon_mediaSmall_images.png", UriKind.Relative));
            }
            else
            {
                if (createThumbnail)
                {
                    CreateThumbnail();
                }
            }
        }

        #endregion

        // In some cases, thumbnail creation throws up dialogs of its own. Let's delay it until it's known to be required.
        public override void CreateThumbnail()
        {
            // ThumbMgr sets _thumbCreated through the ref argument and returns the image to store.
            // The item itself is passed in as well.
            _thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
        }

        #region Methods

        /// <summary>
        /// Passes false for createThumbnail so cloning never regenerates a thumbnail. The base
        /// class Copy then finishes the copy.
        /// </summary>
        override public object Clone()
        {
            ImagePlaylistItem copy = new ImagePlaylistItem(_fileName, _fileNameSuffix, _filePath,
                _fileIsLocal, _slideDelayInterval, _slideTransition, _transitionDuration,
                _videoPlayerRequired, false);
            return (Copy(copy));
        }

        /// <summary>
        /// Passes true, so a local file's thumbnail is generated in the constructor and then
        /// replaced by this item's thumbnail and ThumbCreated flag. The extra random draw replaces
        /// the ID the constructor chose.
        /// </summary>
        override public object CloneWithNewUniqueID()
        {
            ImagePlaylistItem copy = new ImagePlaylistItem(_fileName, _fileNameSuffix, _filePath, 
                _fileIsLocal, _slideDelayInterval, _slideTransition, _transitionDuration,
                _videoPlayerRequired, true);

            copy._uniqueID = UniqueIDRandom.Next();
            copy.ThumbCreated = this.ThumbCreated;
            copy.Thumbnail = this.Thumbnail;

            return copy;
        }

        /// <summary>
        /// Compares the stored settings and requires the exact same runtime type, then defers to
        /// the base class. The thumbnail and the extension take no part; the extension comes from
        /// the path in any case.
        /// </summary>
        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            ImagePlaylistItem rhsImagePlaylistItem = (ImagePlaylistItem)obj;

            if ((rhsImagePlaylistItem._fileName != _fileName) ||
                (rhsImagePlaylistItem._fileNameSuffix != _fileNameSuffix) ||
                (rhsImagePlaylistItem._filePath != _filePath) ||
                (rhsImagePlaylistItem._fileIsLocal != _fileIsLocal) ||
                (rhsImagePlaylistItem._slideDelayInterval != _slideDelayInterval) ||
                (rhsImagePlaylistItem._slideTransition != _slideTransition) ||
                (rhsImagePlaylistItem._transitionDuration != _transitionDuration) ||
                (rhsImagePlaylistItem._videoPlayerRequired != _videoPlayerRequired))
            {
                return false;
            }
            else
            {
                return base.IsEqual(obj);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            string desc = "Image: " + FileName;
            return desc;
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new PlaybackImagePlaylistItem(this, playbackZone);
        }

        #endregion

        #region Set/Get methods

        /// <summary>
        /// Every assignment, even of the same value, regenerates the thumbnail through ThumbMgr,
        /// whether or not the file is local. The change is reported through the Thumbnail setter's
        /// notification, not one for FilePath.
        /// </summary>
        public override string FilePath
        {
            get { return _filePath; }

            set
            { 
                _filePath = value;
                Thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
            }
        }

        /// <summary>
        /// DefaultTransition is notified as well because CreateDefaultTransitionEvent turns this
        /// interval into the timeout parameter.
        /// </summary>
        public override string SlideDelayInterval
        {
            get { return _slideDelayInterval; }

            set
            {
                if (_slideDelayInterval != value)
                {
                    _slideDelayInterval = value;
                    OnPropertyChanged("SlideDelayInterval");
                    OnPropertyChanged("Parameters");
                    OnPropertyChanged("DefaultTransition");
                }
            }
        }

        public override string SlideTransition
        {
            get { return _slideTransition; }

            set
            {
                if (_slideTransition != value)
                {
                    _slideTransition = value;
                    OnPropertyChanged("SlideTransition");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public string TransitionDuration
        {
            get { return _transitionDuration; }

            set
            {
                if (_transitionDuration != value)
                {
                    _transitionDuration = value;
                    OnPropertyChanged("TransitionDuration");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        /// <summary>
        /// Only stored, compared, serialized and notified here; the editing dialogs never change
        /// it.
        /// </summary>
        public bool VideoPlayerRequired
        {
            get { return _videoPlayerRequired; }

            set
            {
                if (_videoPlayerRequired != value)
                {
                    _videoPlayerRequired = value;
                    OnPropertyChanged("VideoPlayerRequired");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        /// <summary>
        /// Read-only. It is set once in Initialize from the path given at construction.
        /// </summary>
        public string Extension
        {
            get { return _extension; }
        }

        public override ImageSource Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }
        #endregion

        #region IPlaylistItem methods

        /// <summary>
        /// Writes an imageItem element containing a file element. When saving, the file element
        /// carries the name, suffix and full path as attributes. When publishing it carries only
        /// the name with its suffix appended, matching the PublishFile name from Publish. Empty
        /// slide delay and transition strings are left out, so ReadXml falls back to its defaults
        /// for them.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("imageItem");

            writer.WriteStartElement("file");

            if (!publish)
            {
                writer.WriteAttributeString("name", _fileName);
                writer.WriteAttributeString("suffix", _fileNameSuffix);
                writer.WriteAttributeString("path", _filePath);
            }
            else
            {
                string fileNameWithSuffix = BrightAuthorUtils.AppendSuffixToFileName(_fileName, _fileNameSuffix);
                writer.WriteAttributeString("name", fileNameWithSuffix);
            }
           
            writer.WriteEndElement();  // file

            writer.WriteElementString("fileIsLocal", UserPreferences.ConvertBoolToString(_fileIsLocal));

            if (_slideDelayInterval != "")
            {
                writer.WriteElementString("slideDelayInterval", _slideDelayInterval);
            }

            if (_slideTransition != "")
            {
                writer.WriteElementString("slideTransition", _slideTransition);
            }

            if (_transitionDuration != string.Empty)
            {
                // Saved projects keep the duration text as entered.
                if (!publish)
                {
                    writer.WriteElementString("transitionDuration", _transitionDuration);
                }
                else
                {
                    // This is a workaround for XmlTextWriter which uses a culture-dependent ToString. The 
                    // publisher doesn't know how to parse values with comma decimal separators.
                    // That means that Russian users won't be able to publish images.

                    decimal transitionDuration;
                    try
                    {
                        // Durations are in seconds and are published as whole milliseconds. "1.5"
                        // becomes 1500 and "0.25" becomes 250. Zero, negative or unparsable text
                        // becomes 0.1 s, which is 100. The int cast truncates, so 0.0015 s becomes
                        // 1.
                        transitionDuration = decimal.Parse(_transitionDuration, System.Globalization.NumberStyles.Any);
                        if (transitionDuration <= 0)
                        {
                            transitionDuration = 0.1M;
                        }
                    }
                    catch
                    {
                        transitionDuration = 0.1M;
                    }

                    int milliseconds = (int)(transitionDuration * 1000);
                    writer.WriteElementString("transitionDuration", milliseconds.ToString());
                }
            }

            writer.WriteElementString("videoPlayerRequired", UserPreferences.ConvertBoolToString(_videoPlayerRequired));

            // Control needed to use image buffer in next image zone
            if (Sign.IsInImageBufferPool(FilePath))
            {
                writer.WriteElementString("useImageBuffer", "True");
            }

            writer.WriteEndElement();  // imageItem
        }

        /// <summary>
        /// Reads the non-publish form, in which the file element carries name, suffix and path
        /// attributes. A missing transitionDuration takes the user's preferred default, while slide
        /// delay and transition default to empty.
        /// </summary>
        static public ImagePlaylistItem ReadXml(XmlReader reader)
        {
            bool fileIsLocal = true;
            string fileName = "";
            string fileNameSuffix = "";
            string filePath = "";
            string slideDelayInterval = "";
            string slideTransition = "";
            string transitionDuration = UserPreferences.TransitionDuration;
            bool videoPlayerRequired = false;
            bool useImageBuffer = false;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "file":
                        fileName = reader.GetAttribute("name");
                        fileNameSuffix = reader.GetAttribute("suffix");
                        filePath = reader.GetAttribute("path");
                        break;
                    case "fileIsLocal":
                        fileIsLocal = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "slideDelayInterval":
                        slideDelayInterval = reader.ReadString();
                        break;
                    case "slideTransition":
                        slideTransition = reader.ReadString();
                        break;
                    case "transitionDuration":
                        transitionDuration = reader.ReadString();
                        break;
                    case "videoPlayerRequired":
                        videoPlayerRequired = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "useImageBuffer":
                        useImageBuffer = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                }
            }

            // An empty name or path yields null instead of an item. This includes XML with no file
            // element at all, since the defaults are empty strings.
            if (fileName == "" || filePath == "")
            {
                return null;
            }

            // Registers the image in the sign's buffer pool, with its size, before the item is
            // built, so the pool holds it again when the item is next written.
            if (useImageBuffer)
            {
                int imageSize = BrightAuthorUtils.GetImageFileSize(filePath);
                Sign.AddImageBufferPoolItem(filePath, fileName, imageSize);
            }

            // Passes true, so a local file's thumbnail is generated as soon as the item is loaded.
            ImagePlaylistItem item = new ImagePlaylistItem(fileName, fileNameSuffix, filePath,
                fileIsLocal, slideDelayInterval, slideTransition, transitionDuration,
                videoPlayerRequired, true);

            return item;
        }

        /// <summary>
        /// Edits only the three timing and transition settings. The setters raise their
        /// notifications only for values that actually changed.
        /// </summary>
        public override void EditItem(Zone zone)
        {
            EditImageItemDlg itemDlg = new EditImageItemDlg();
            itemDlg.Owner = Window1.GetInstance();
            itemDlg.SlideDelayInterval = SlideDelayInterval;
            itemDlg.SlideTransition = SlideTransition;
            itemDlg.TransitionDuration = TransitionDuration;

            bool? result = itemDlg.ShowDialog();
            if (result == true)
            {
                SlideDelayInterval = itemDlg.SlideDelayInterval;
                SlideTransition = itemDlg.SlideTransition;
                TransitionDuration = itemDlg.TransitionDuration;
            }
        }

        /// <summary>
        /// Starts from this item's values and blanks any field on which some listed item differs,
        /// so the dialog shows blank for mixed values. For example, delays of "5", "5" and "8" show
        /// as blank. Every list element must be an ImagePlaylistItem, or the foreach cast throws.
        /// </summary>
        public override void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            string slideDelayInterval = SlideDelayInterval;
            string slideTransition = SlideTransition;
            string transitionDuration = TransitionDuration;

            foreach (ImagePlaylistItem item in playlistItems)
            {
                if (item.SlideDelayInterval != slideDelayInterval)
                {
                    slideDelayInterval = "";
                }

                if (item.SlideTransition != slideTransition)
                {
                    slideTransition = "";
                }

                if (item.TransitionDuration != transitionDuration)
                {
                    transitionDuration = string.Empty;
                }
            }

            EditImageItemDlg itemDlg = new EditImageItemDlg();
            itemDlg.Owner = Window1.GetInstance();

            itemDlg.SlideDelayInterval = slideDelayInterval;
            // A blank transition is shown through SetNullSlideTransition rather than by assigning
            // "", so the dialog shows no selection.
            if (slideTransition == "")
            {
                itemDlg.SetNullSlideTransition();
            }
            else
            {
                itemDlg.SlideTransition = slideTransition;
            }
            itemDlg.TransitionDuration = transitionDuration;

            bool? result = itemDlg.ShowDialog();
            if (result == true)
            {
                // Only fields left non-empty in the dialog are applied to every listed item. A
                // field left blank keeps each item's own value, so this path cannot set any field
                // to empty.
                slideDelayInterval = itemDlg.SlideDelayInterval;
                bool updateSlideDelayInterval = false;
                if (slideDelayInterval != "")
                {
                    updateSlideDelayInterval = true;
                }

                slideTransition = itemDlg.SlideTransition;
                bool updateSlideTransition = false;
                if (slideTransition != "")
                {
                    updateSlideTransition = true;
                }

                transitionDuration = itemDlg.TransitionDuration;
                bool updateTransitionDuration = false;
                if (transitionDuration != string.Empty)
                {
                    updateTransitionDuration = true;
                }

                foreach (ImagePlaylistItem image in playlistItems)
                {
                    if (updateSlideDelayInterval)
                    {
                        image.SlideDelayInterval = slideDelayInterval;
                    }

                    if (updateSlideTransition)
                    {
                        image.SlideTransition = slideTransition;
                    }

                    if (updateTransitionDuration)
                    {
                        image.TransitionDuration = transitionDuration;
                    }
                }
            }
        }

        /// <summary>
        /// Lists the one image file. Its published name has the suffix appended, matching what
        /// WriteToXml writes when publishing, while FileNameWithoutSuffix keeps the bare name.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            string fileNameWithSuffix = BrightAuthorUtils.AppendSuffixToFileName(FileName, FileNameSuffix);

            PublishFile publishFile = new PublishFile();
            publishFile.FileName = fileNameWithSuffix;
            publishFile.FileNameWithoutSuffix = FileName;
            publishFile.FilePath = FilePath;
            publishFile.FileIsLocal = FileIsLocal;
            publishFiles.Add(publishFile);
        }

        /// <summary>
        /// Uses the path as the key so an image that appears several times is recorded once. The
        /// value is always null.
        /// </summary>
        public override void GetImageFiles(Dictionary<string, Object> imagePaths)
        {
            if (!imagePaths.ContainsKey(FilePath))
            {
                imagePaths.Add(FilePath, null);
            }
        }

        /// <summary>
        /// Always returns a copy of the shared "timeout" event whose parameter is the slide delay,
        /// even when the delay is empty. This differs from the HTML5 item, which returns null for
        /// "0".
        /// </summary>
        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            SimpleUserEvent defaultUserEvent = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("timeout").Clone();
            defaultUserEvent.Parameter = SlideDelayInterval;

            return defaultUserEvent;
        }

        #endregion
    }


    /// <summary>
    /// Playlist entry that wraps a BSEvent. It has a label and two icons, and its XML methods read
    /// and write nothing.
    /// </summary>
    public class InteractiveEvent : PlaylistItem
    {
        private Image _thumbnailImage;
        private Image _iconImage;

        public BSEvent BSEvent { get; set; }

        #region Constructors, Destructor

        public InteractiveEvent(BSEvent bsEvent)
        {
            BSEvent = bsEvent;
            // Prefers the localized text for the event's resource key and falls back to its raw
            // Value when the key is null or empty.
            if (bsEvent.ValueI18NResource != null && bsEvent.ValueI18NResource != string.Empty)
            {
                string localizedValue = BrightAuthorUtils.GetLocalizedString(bsEvent.ValueI18NResource);
                ItemLabel = localizedValue;
            }
            else 
            {
                ItemLabel = bsEvent.Value;
            }

            _uniqueID = UniqueIDRandom.Next();

            // Both images are looked up by the event's resource names and sized at 24 and 64
            // pixels. TryFindResource returns null for a missing key, and setting Width on null
            // throws, so both resources must exist.
            _iconImage = (Image)Application.Current.TryFindResource(BSEvent.ImageResourceName);
            _iconImage.Width = 24;
            _iconImage.Height = 24;

            _thumbnailImage = (Image)Application.Current.TryFindResource(BSEvent.ImageResourceNameLarge);
            _thumbnailImage.Width = 64;
            _thumbnailImage.Height = 64;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the copy from the same BSEvent instance, so the original and the clone share it,
        /// and lets the base class Copy finish the copy.
        /// </summary>
        override public object Clone()
        {
            InteractiveEvent copy = new InteractiveEvent(BSEvent);
            return Copy(copy);
        }

        /// <summary>
        /// Skips Copy and replaces the ID drawn in the constructor with a fresh one.
        /// </summary>
        override public object CloneWithNewUniqueID()
        {
            InteractiveEvent copy = new InteractiveEvent(BSEvent);

            copy._uniqueID = UniqueIDRandom.Next();

            return copy;
        }

        /// <summary>
        /// Requires the exact same runtime type, lets the wrapped events decide equality, then
        /// defers to the base class.
        /// </summary>
        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;

            InteractiveEvent rhsInteractiveEvent = (InteractiveEvent)obj;

            if (!BSEvent.IsEqual(rhsInteractiveEvent.BSEvent))
            {
                return false;
            }
            else
            {
                return base.IsEqual(obj);
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            string desc = "InteractiveEvent";
            return desc;
        }

        #endregion

        #region Set/Get functions

        public override string ThumbnailStretchMode
        {
            get { return "Uniform"; }
            set { }
        }

        /// <summary>
        /// Serves the 64-pixel image found in the constructor.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get { return _thumbnailImage.Source; }
        }

        /// <summary>
        /// Serves the 24-pixel image found in the constructor. The setter ignores assignments.
        /// </summary>
        public override ImageSource Icon
        {
            get { return _iconImage.Source; }
            set { }
        }
        #endregion

        #region IPlaylistItem methods

        /// <summary>
        /// Writes no XML at all for this item, not even an empty element.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
           
        }

        /// <summary>
        /// Ignores its arguments, leaves the reader where it is and always returns null.
        /// </summary>
        static public InteractiveEvent ReadXml(XmlReader reader, bool on, string gpioPort)
        {
            return null;
        }
        #endregion
    }
}
