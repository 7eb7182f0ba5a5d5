/*
 * Represents one playlist state that plays an ordered collection of file items (image, video,
 * audio) along with its playback options, navigation events and transition commands. The
 * constructor picks a display name and icons from MediaType, and Copy builds a deep copy that
 * Clone and CloneWithNewUniqueID finish in different ways. IsEqual compares those same settings
 * plus each file item in order. WriteToXml and the static ReadXml form a round trip: ReadXml
 * gathers settings into locals while walking child elements, applies them once the item exists,
 * and leaves the nested lists to ReadFilesXml, ReadNavigationXml and ReadFenmeTecCmdsXml. The
 * remaining overrides walk FilePlaylistItems or the two navigation events for publishing, media
 * replacement, link checks and event and data-feed bookkeeping.
 */
namespace BrightAuthor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Xml;
    using System.Xml.Serialization;
    using BrightAuthor.Preview;

    /// <summary>
    /// Class which encapsulates state in the presentation.
    /// Essentially a collection of FilePlaylistItems
    /// </summary>
    public class MediaListPlaylistItem : MediaPlaylistItem
    {
        /// <summary>
        /// Same instance for the item's whole life: the property setter refills it rather than
        /// replacing it.
        /// </summary>
        private ObservableCollection<FilePlaylistItem> _filePlaylistItems = new ObservableCollection<FilePlaylistItem>();
        /// <summary>
        /// Large picture behind Thumbnail; assigned only when the constructor runs with
        /// createGraphics true and the resource lookup succeeds, null otherwise.
        /// </summary>
        private Image _thumbnail;
        /// <summary>
        /// Optional events that step forward and back through the list; null means none, and
        /// WriteToXml then omits the next or previous element.
        /// </summary>
        private BSEvent _nextNavigation;
        private BSEvent _previousNavigation;

        /// <summary>
        /// True by default; when false the files come from the live data feed named by
        /// _liveDataFeedName, which the data-feed overrides near the end report, rename and
        /// restrict.
        /// </summary>
        private bool _populateFromMediaLibrary = true;
        private string _liveDataFeedName = String.Empty;

        /// <summary>
        /// Written and read under fenmeTecCmdsTransitionNextItem and
        /// fenmeTecCmdsTransitionPrevItem; they start empty so WriteToXml and IsEqual can iterate
        /// them without null checks.
        /// </summary>
        private List<FenmeTecCmd> _fenmeTecCmdsTransitionNextItem = new List<FenmeTecCmd>();
        private List<FenmeTecCmd> _fenmeTecCmdsTransitionPrevItem = new List<FenmeTecCmd>();

        public bool PopulateFromMediaLibrary
        {
            get
            {
                return _populateFromMediaLibrary;
            }

            set
            {
                _populateFromMediaLibrary = value;
            }
        }

        /// <summary>
        /// Empty by default and only consulted while PopulateFromMediaLibrary is false.
        /// </summary>
        public string LiveDataFeedName
        {
            get
            {
                return _liveDataFeedName;
            }

            set
            {
                _liveDataFeedName = value;
            }
        }

        /// <summary>
        /// "video", "allMedia", "image" and "audio" each select a name and icons in the
        /// constructor; any other value takes the default branch.
        /// </summary>
        public string MediaType { get; set; }

        public bool AdvanceOnMediaEnd { get; set; }

        public bool AdvanceOnImageTimeout { get; set; }

        public bool PlayFromBeginning { get; set; }

        /// <summary>
        /// Stored and written as text with no parsing, unlike TransitionDuration when publishing.
        /// </summary>
        public string ImageTimeout { get; set; }

        public bool Support4KImages { get; set; }

        public bool Shuffle { get; set; }

        public override string SlideTransition { get; set; }

        /// <summary>
        /// Seconds as entered text; WriteToXml keeps it as is when saving but converts it to whole
        /// milliseconds when publishing.
        /// </summary>
        public string TransitionDuration { get; set; }

        public bool SendZoneMessage { get; set; }

        /// <summary>
        /// Kept as a string and defaults to "1" both here and in ReadXml.
        /// </summary>
        public string StartIndex { get; set; }

        public bool MediaListStateInactivityTimeout { get; set; }

        public string MediaListStateInactivityTime { get; set; }

        /// <summary>
        /// Settings start from fixed values and user preferences; with createGraphics false no
        /// resources are loaded, and FileName, the icon and the thumbnail stay unset.
        /// </summary>
        public MediaListPlaylistItem(string mediaType, bool createGraphics)
        {
            MediaType = mediaType;

            // Same value ReadXml uses when no slideTransition element is present.
            SlideTransition = "No effect";
            TransitionDuration = UserPreferences.TransitionDuration;
            StartIndex = "1";
            MediaListStateInactivityTimeout = UserPreferences.MediaListStateInactivityTimeout;
            MediaListStateInactivityTime = UserPreferences.MediaListStateInactivityTime;

            if (createGraphics)
            {
                try
                {
                    switch (MediaType)
                    {
                        case "video":
                            // FileName doubles as the display name and comes from a localized
                            // string for the known media types.
                            FileName = BrightAuthorUtils.GetLocalizedString("VideoList");
                            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_videoList");
                            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_videoList");
                            break;
                        case "allMedia":
                            FileName = BrightAuthorUtils.GetLocalizedString("MediaList");
                            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_mediaList");
                            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_mediaList");
                            break;
                        case "image":
                            FileName = BrightAuthorUtils.GetLocalizedString("ImageList");
                            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_imageList");
                            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_imageList");
                            break;
                        case "audio":
                            FileName = BrightAuthorUtils.GetLocalizedString("AudioList");
                            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_audioList");
                            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_audioList");
                            break;
                        default:
                            // Unknown types get an unlocalized name and the plain video icons,
                            // while Description still reports "MediaList".
                            FileName = "MediaList";
                            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_video");
                            _thumbnail = (Image)Application.Current.FindResource("icon_mediaLarge_video");
                            break;
                    }

                    // Sized after the switch so every branch ends with a 13 by 13 small icon.
                    _iconImage.Width = 13;
                    _iconImage.Height = 13;
                }
                catch (Exception err)
                {
                    // A failed lookup is shown to the user and traced, but construction continues;
                    // fields assigned before the failure keep their values and the rest stay null.
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    Trace.WriteLine("Exception in MediaListPlaylistItem.cs when trying to read resources");
                    App.myTraceListener.Assert(false, err.ToString());
                }
            }

            // The ID comes from one shared generator; uniqueness across items is not checked here.
            Random rnd = UniqueIDRandom;
            _uniqueID = rnd.Next();
        }

        public ObservableCollection<FilePlaylistItem> FilePlaylistItems
        {
            get
            {
                return _filePlaylistItems;
            }

            // Each incoming item is cloned into the existing collection, so the caller's items are
            // never shared and anything bound to the collection stays attached.
            set
            {
                _filePlaylistItems.Clear();

                foreach (FilePlaylistItem filePlaylistItem in value)
                {
                    _filePlaylistItems.Add((FilePlaylistItem)filePlaylistItem.Clone());
                }
            }
        }

        public BSEvent NextNavigation
        {
            get
            {
                return _nextNavigation;
            }

            set
            {
                _nextNavigation = value;
            }
        }

        public BSEvent PreviousNavigation
        {
            get
            {
                return _previousNavigation;
            }

            set
            {
                _previousNavigation = value;
            }
        }

        /// <summary>
        /// The setter stores the given list itself, not a copy; Copy passes it freshly cloned
        /// lists.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecCmdsTransitionNextItem
        {
            get
            {
                return _fenmeTecCmdsTransitionNextItem;
            }

            set
            {
                _fenmeTecCmdsTransitionNextItem = value;
            }
        }

        public List<FenmeTecCmd> FenmeTecCmdsTransitionPrevItem
        {
            get
            {
                return _fenmeTecCmdsTransitionPrevItem;
            }

            set
            {
                _fenmeTecCmdsTransitionPrevItem = value;
            }
        }

        /// <summary>
        /// Both navigation events go through the base helper with the current event collection,
        /// including when they are null.
        /// </summary>
        public override void UpdateUserDefinedEvents(ObservableCollection<UserDefinedEvent> userDefinedEvents)
        {
            UpdateUserDefinedEvent(_nextNavigation, userDefinedEvents);
            UpdateUserDefinedEvent(_previousNavigation, userDefinedEvents);
        }

        /// <summary>
        /// Copy method that does not include the unique ID so that it can be used to clone
        ///   both media lists and live media lists.
        /// </summary>
        private MediaListPlaylistItem Copy()
        {
            // Passing true loads icons and the thumbnail for the copy; the constructor also draws
            // its own unique ID, which CloneWithNewUniqueID replaces and Clone passes on to
            // base.Copy.
            MediaListPlaylistItem newMediaListPlaylistItem = new MediaListPlaylistItem(MediaType, true);

            // Copied after construction so a renamed list keeps its name rather than the localized
            // default.
            newMediaListPlaylistItem.FileName = FileName;
            newMediaListPlaylistItem.AdvanceOnMediaEnd = AdvanceOnMediaEnd;
            newMediaListPlaylistItem.AdvanceOnImageTimeout = AdvanceOnImageTimeout;
            newMediaListPlaylistItem.PlayFromBeginning = PlayFromBeginning;
            newMediaListPlaylistItem.ImageTimeout = ImageTimeout;
            newMediaListPlaylistItem.Support4KImages = Support4KImages;
            newMediaListPlaylistItem.Shuffle = Shuffle;
            newMediaListPlaylistItem.SlideTransition = SlideTransition;
            newMediaListPlaylistItem.TransitionDuration = TransitionDuration;
            newMediaListPlaylistItem.SendZoneMessage = SendZoneMessage;
            newMediaListPlaylistItem.StartIndex = StartIndex;
            newMediaListPlaylistItem.MediaListStateInactivityTimeout = MediaListStateInactivityTimeout;
            newMediaListPlaylistItem.MediaListStateInactivityTime = MediaListStateInactivityTime;

            // Navigation events are cloned, not shared, so editing the copy's events leaves the
            // source's alone; null stays null.
            newMediaListPlaylistItem.NextNavigation = null;
            if (NextNavigation != null)
            {
                newMediaListPlaylistItem.NextNavigation = (BSEvent)NextNavigation.Clone();
            }

            newMediaListPlaylistItem.PreviousNavigation = null;
            if (PreviousNavigation != null)
            {
                newMediaListPlaylistItem.PreviousNavigation = (BSEvent)PreviousNavigation.Clone();
            }

            // Each file item is cloned, so the two lists share no items while keeping the same
            // order.
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                newMediaListPlaylistItem.FilePlaylistItems.Add((FilePlaylistItem)filePlaylistItem.Clone());
            }

            // ConvertAll builds new lists of cloned commands, which the setters then store as
            // given.
            newMediaListPlaylistItem.FenmeTecCmdsTransitionNextItem = FenmeTecCmdsTransitionNextItem.ConvertAll(fenmeTecCmd => fenmeTecCmd.Clone());
            newMediaListPlaylistItem.FenmeTecCmdsTransitionPrevItem = FenmeTecCmdsTransitionPrevItem.ConvertAll(fenmeTecCmd => fenmeTecCmd.Clone());

            newMediaListPlaylistItem.PopulateFromMediaLibrary = PopulateFromMediaLibrary;
            newMediaListPlaylistItem.LiveDataFeedName = LiveDataFeedName;

            return newMediaListPlaylistItem;
        }

        public override Object Clone()
        {
            // Deep copy first, then base.Copy completes the base-class state on that same instance
            // and returns it.
            MediaListPlaylistItem newMediaListPlaylistItem = Copy();
            return base.Copy(newMediaListPlaylistItem);
        }

        public override Object CloneWithNewUniqueID()
        {
            MediaListPlaylistItem newMediaListPlaylistItem = Copy();

            // Replaces the ID the constructor drew; base.Copy is not called on this path, so only
            // the state Copy sets carries over.
            Random rnd = UniqueIDRandom;
            newMediaListPlaylistItem._uniqueID = rnd.Next();

            return newMediaListPlaylistItem;
        }

        /// <summary>
        /// Order of checks: settings first, then file count and each file item by position, then
        /// the two navigation events, and last the base class. Example: two lists holding the same
        /// two files in swapped order are unequal.
        /// </summary>
        public override bool IsEqual(Object obj)
        {
            // If types don't match, or null, return false
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Strings compare by value with != below, and the command lists go through
            // FenmeTecCmd.AreEqual.
            MediaListPlaylistItem compare = (MediaListPlaylistItem)obj;

            // Check all fields to see if any don't match
            if (compare._fileName != _fileName ||
                compare.MediaType != this.MediaType ||
                compare.AdvanceOnMediaEnd != this.AdvanceOnMediaEnd ||
                compare.AdvanceOnImageTimeout != this.AdvanceOnImageTimeout ||
                compare.PlayFromBeginning != this.PlayFromBeginning ||
                compare.ImageTimeout != this.ImageTimeout ||
                compare.Support4KImages != this.Support4KImages ||
                compare.Shuffle != this.Shuffle ||
                compare.PopulateFromMediaLibrary != this.PopulateFromMediaLibrary ||
                compare.SlideTransition != this.SlideTransition ||
                compare.TransitionDuration != this.TransitionDuration ||
                compare.SendZoneMessage != this.SendZoneMessage ||
                compare.StartIndex != this.StartIndex ||
                compare.LiveDataFeedName != this.LiveDataFeedName ||
                compare.MediaListStateInactivityTime != this.MediaListStateInactivityTime ||
                compare.MediaListStateInactivityTimeout != this.MediaListStateInactivityTimeout ||
                !FenmeTecCmd.AreEqual(compare.FenmeTecCmdsTransitionNextItem, FenmeTecCmdsTransitionNextItem) ||
                !FenmeTecCmd.AreEqual(compare.FenmeTecCmdsTransitionPrevItem, FenmeTecCmdsTransitionPrevItem))
            {
                return false;
            }
            else if (compare.FilePlaylistItems.Count != FilePlaylistItems.Count)
            {
                return false;
            }
            else
            {
                int index = 0;
                foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
                {
                    if (!filePlaylistItem.IsEqual(compare.FilePlaylistItems[index]))
                        {
                            return false;
                        }

                        index++;
                }
            }

            // Both set: the events are compared. Exactly one set: unequal, since the inner test
            // holds whenever that branch is reached. Both null: nothing to compare and checking
            // continues.
            if ((compare.NextNavigation != null && NextNavigation != null))
            {
                if (!compare.NextNavigation.IsEqual(NextNavigation))
                {
                    return false;
                }
            }
            else if ((compare.NextNavigation == null && NextNavigation != null) ||
                     (compare.NextNavigation != null && NextNavigation == null))
            {
                if (!(compare.NextNavigation == null && NextNavigation == null))
                {
                    return false;
                }
            }

            // Same three cases for PreviousNavigation.
            if ((compare.PreviousNavigation != null && PreviousNavigation != null))
            {
                if (!compare.PreviousNavigation.IsEqual(PreviousNavigation))
                {
                    return false;
                }
            }
            else if ((compare.PreviousNavigation == null && PreviousNavigation != null) ||
                     (compare.PreviousNavigation != null && PreviousNavigation == null))
            {
                if (!(compare.PreviousNavigation == null && PreviousNavigation == null))
                {
                    return false;
                }
            }

            // Only reached when everything here matches; the thumbnail and icon take no part in
            // equality.
            return base.IsEqual(obj);
        }

        public override int GetHashCode()
        {
            // Uses the base hash alone; none of the settings IsEqual compares feed into it.
            return base.GetHashCode();
        }

        /// <summary>
        /// Returns a key such as "VideoList", the same keys the constructor localizes; "allMedia"
        /// and unknown types both give "MediaList".
        /// </summary>
        public override string Description()
        {
            switch (MediaType)
            {
                case "video":
                    return "VideoList";
                case "audio":
                    return "AudioList";
                case "image":
                    return "ImageList";
                default:
                    return "MediaList";
            }
        }

        /// <summary>
        /// The setter discards its value, and the getter relies on _thumbnail having been set in
        /// the constructor's createGraphics branch.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
            set { return; }
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            // Playback wrapper for preview in the given zone, built around this item.
            return new PlaybackMediaListPlaylistItem(this, playbackZone);
        }

        /// <summary>
        /// Writes one mediaListItem element whose child names ReadXml matches; publish changes how
        /// transitionDuration is written and is passed on to the navigation events, files and
        /// commands.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("mediaListItem");
            writer.WriteElementString("mediaType", MediaType);
            writer.WriteElementString("advanceOnMediaEnd", AdvanceOnMediaEnd.ToString());
            writer.WriteElementString("advanceOnImageTimeout", AdvanceOnImageTimeout.ToString());
            writer.WriteElementString("playFromBeginning", PlayFromBeginning.ToString());
            writer.WriteElementString("imageTimeout", ImageTimeout);
            writer.WriteElementString("support4KImages", Support4KImages.ToString());
            writer.WriteElementString("shuffle", Shuffle.ToString());
            writer.WriteElementString("slideTransition", SlideTransition);
            writer.WriteElementString("sendZoneMessage", SendZoneMessage.ToString());
            writer.WriteElementString("startIndex", StartIndex);
            writer.WriteElementString("mediaListStateInactivityTimeout", MediaListStateInactivityTimeout.ToString());
            writer.WriteElementString("mediaListStateInactivityTime", MediaListStateInactivityTime);

            // When saving, the entered text is written unchanged.
            if (!publish)
            {
                writer.WriteElementString("transitionDuration", TransitionDuration);
            }
            else
            {
                decimal td;

                try
                {
                    // Parsed with NumberStyles.Any in the current culture; zero, negative or
                    // unparsable values fall back to 1 second.
                    td = decimal.Parse(TransitionDuration, NumberStyles.Any);
                    if (td <= 0.0M)
                    {
                        td = 1.0M;
                    }
                }
                catch
                {
                    td = 1.0M;
                }

                // Seconds to milliseconds, truncated by the cast: "2.5" gives 2500, "0.0004" gives
                // 0, and "abc" or "-3" gives 1000.
                int tdMilliseconds = (int)(td * 1000);
                writer.WriteElementString("transitionDuration", tdMilliseconds.ToString());
            }

            if (NextNavigation != null)
            {
                writer.WriteStartElement("next");
                NextNavigation.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            if (PreviousNavigation != null)
            {
                writer.WriteStartElement("previous");
                PreviousNavigation.WriteToXml(writer, publish);
                writer.WriteEndElement();
            }

            // Written in both modes, so the feed name round-trips even while the library is the
            // source.
            writer.WriteElementString("populateFromMediaLibrary", PopulateFromMediaLibrary.ToString());
            writer.WriteElementString("liveDataFeedName", LiveDataFeedName);

            // WriteFullEndElement emits a separate end tag even for an empty list; the read loops
            // stop at the first node that is neither an element nor whitespace, and that end tag
            // is what stops them.
            writer.WriteStartElement("files");
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                filePlaylistItem.WriteToXml(writer, publish, sign, mediaState);
            }
            writer.WriteFullEndElement();

            writer.WriteStartElement("fenmeTecCmdsTransitionNextItem");
            foreach (FenmeTecCmd fenmeTecCmd in FenmeTecCmdsTransitionNextItem)
            {
                fenmeTecCmd.WriteToXml(writer, publish);
            }
            writer.WriteFullEndElement();

            writer.WriteStartElement("fenmeTecCmdsTransitionPrevItem");
            foreach (FenmeTecCmd fenmeTecCmd in FenmeTecCmdsTransitionPrevItem)
            {
                fenmeTecCmd.WriteToXml(writer, publish);
            }
            writer.WriteFullEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Called with the reader inside a mediaListItem element; it consumes the children until a
        /// node other than an element or whitespace ends the loop. Settings collect in locals and
        /// are applied at the end, so their elements may come before or after mediaType. A
        /// mediaType element is required: files before it makes the method return null, and the
        /// assignments after the loop use the item it creates.
        /// </summary>
        public static MediaListPlaylistItem ReadXml(XmlReader reader)
        {
            bool advanceOnMediaEnd = false;
            bool advanceOnImageTimeout = false;
            bool playFromBeginning = false;
            string imageTimeout = String.Empty;
            bool support4KImages = false;
            bool shuffle = false;
            // A missing element leaves these defaults in place.
            string slideTransition = "No effect";
            string transitionDuration = UserPreferences.TransitionDuration;
            bool sendZoneMessage = false;
            BSEvent nextNavigation = null;
            BSEvent previousNavigation = null;
            bool populateFromMediaLibrary = true;
            string liveDataFeedName = String.Empty;
            string startIndex = "1";
            List<FenmeTecCmd> fenmeTecCmdsTransitionNextItem = new List<FenmeTecCmd>();
            List<FenmeTecCmd> fenmeTecCmdsTransitionPrevItem = new List<FenmeTecCmd>();
            bool mediaListStateInactivityTimeout = UserPreferences.MediaListStateInactivityTimeout;
            string mediaListStateInactivityTime = UserPreferences.MediaListStateInactivityTime;

            MediaListPlaylistItem mediaListPlaylistItem = null;

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace) break;

                switch (reader.LocalName)
                {
                    case "mediaType":
                        // Created with graphics, so FileName is the localized default; no file
                        // name element is read here.
                        mediaListPlaylistItem = new MediaListPlaylistItem(reader.ReadString(), true);
                        break;
                    case "advanceOnMediaEnd":
                        advanceOnMediaEnd = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "advanceOnImageTimeout":
                        advanceOnImageTimeout = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "playFromBeginning":
                        playFromBeginning = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "imageTimeout":
                        imageTimeout = reader.ReadString();
                        break;
                    case "support4KImages":
                        support4KImages = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "shuffle":
                        shuffle = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "slideTransition":
                        slideTransition = reader.ReadString();
                        break;
                    case "transitionDuration":
                        transitionDuration = reader.ReadString();
                        break;
                    case "sendZoneMessage":
                        sendZoneMessage = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    // Read and discarded; the inactivity settings come only from the
                    // mediaListState elements below or from user preferences.
                    case "inactivityTimeout":
                        reader.ReadString();
                        break;
                    case "inactivityTime":
                        reader.ReadString();
                        break;
                    case "files":
                        // Files are added straight to the item, so it has to exist already.
                        if (mediaListPlaylistItem == null)
                        {
                            return null;
                        }
                        ReadFilesXml(reader, mediaListPlaylistItem);
                        break;
                    case "next":
                        // Each call consumes the nested element; a later next element replaces an
                        // earlier one.
                        nextNavigation = ReadNavigationXml(reader);
                        break;
                    case "previous":
                        previousNavigation = ReadNavigationXml(reader);
                        break;
                    case "populateFromMediaLibrary":
                        populateFromMediaLibrary = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "liveDataFeedName":
                        liveDataFeedName = reader.ReadString();
                        break;
                    case "startIndex":
                        startIndex = reader.ReadString();
                        break;
                    case "fenmeTecCmdsTransitionNextItem":
                        fenmeTecCmdsTransitionNextItem = ReadFenmeTecCmdsXml(reader);
                        break;
                    case "fenmeTecCmdsTransitionPrevItem":
                        fenmeTecCmdsTransitionPrevItem = ReadFenmeTecCmdsXml(reader);
                        break;
                    case "mediaListStateInactivityTimeout":
                        mediaListStateInactivityTimeout = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "mediaListStateInactivityTime":
                        mediaListStateInactivityTime = reader.ReadString();
                        break;
                }
            }

            // Applies the collected values; the file items were already added during the loop.
            mediaListPlaylistItem.AdvanceOnMediaEnd = advanceOnMediaEnd;
            mediaListPlaylistItem.AdvanceOnImageTimeout = advanceOnImageTimeout;
            mediaListPlaylistItem.PlayFromBeginning = playFromBeginning;
            mediaListPlaylistItem.ImageTimeout = imageTimeout;
            mediaListPlaylistItem.Support4KImages = support4KImages;
            mediaListPlaylistItem.Shuffle = shuffle;
            mediaListPlaylistItem.SlideTransition = slideTransition;
            mediaListPlaylistItem.TransitionDuration = transitionDuration;
            mediaListPlaylistItem.SendZoneMessage = sendZoneMessage;
            mediaListPlaylistItem.NextNavigation = nextNavigation;
            mediaListPlaylistItem.PreviousNavigation = previousNavigation;
            mediaListPlaylistItem.PopulateFromMediaLibrary = populateFromMediaLibrary;
            mediaListPlaylistItem.LiveDataFeedName = liveDataFeedName;
            mediaListPlaylistItem.StartIndex = startIndex;
            mediaListPlaylistItem.FenmeTecCmdsTransitionNextItem = fenmeTecCmdsTransitionNextItem;
            mediaListPlaylistItem.FenmeTecCmdsTransitionPrevItem = fenmeTecCmdsTransitionPrevItem;
            mediaListPlaylistItem.MediaListStateInactivityTimeout = mediaListStateInactivityTimeout;
            mediaListPlaylistItem.MediaListStateInactivityTime = mediaListStateInactivityTime;

            return mediaListPlaylistItem;
        }

        /// <summary>
        /// The reader sits on the list's start element; each fenmeTecCmd child is read and appended
        /// in document order, and an empty list gives an empty result.
        /// </summary>
        public static List<FenmeTecCmd> ReadFenmeTecCmdsXml(XmlReader reader)
        {
            List<FenmeTecCmd> fenmeTecCmds = new List<FenmeTecCmd>();
            FenmeTecCmd fenmeTecCmd = null;

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace) break;

                switch (reader.LocalName)
                {
                    case "fenmeTecCmd":
                        fenmeTecCmd = FenmeTecCmd.ReadXml(reader);
                        fenmeTecCmds.Add(fenmeTecCmd);
                        break;
                }
            }

            return fenmeTecCmds;
        }

        /// <summary>
        /// Returns the event from the last userEvent or userDefinedEvent child, or null if there is
        /// none; user-defined events are resolved through MatchUserDefinedEvent rather than read
        /// field by field.
        /// </summary>
        private static BSEvent ReadNavigationXml(XmlReader reader)
        {
            BSEvent bsEvent = null;

            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace) break;

                switch (reader.LocalName)
                {
                    case "userEvent":
                        bsEvent = UserEvent.ReadXml(reader);
                        break;
                    case "userDefinedEvent":
                        bsEvent = UserDefinedEvent.MatchUserDefinedEvent(reader);
                        break;
                }
            }

            return bsEvent;
        }

        /// <summary>
        /// Adds image, video and audio items to the given item's collection in document order;
        /// other element names are not added.
        /// </summary>
        public static void ReadFilesXml(XmlReader reader, MediaListPlaylistItem mediaListPlaylistItem)
        {
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.Whitespace) break;

                switch (reader.LocalName)
                {
                    case "imageItem":
                        ImagePlaylistItem imagePlaylistItem = ImagePlaylistItem.ReadXml(reader);
                        mediaListPlaylistItem.FilePlaylistItems.Add(imagePlaylistItem);
                        break;
                    case "videoItem":
                        VideoPlaylistItem videoPlaylistItem = VideoPlaylistItem.ReadXml(reader);
                        mediaListPlaylistItem.FilePlaylistItems.Add(videoPlaylistItem);
                        break;
                    case "audioItem":
                        AudioPlaylistItem audioPlaylistItem = AudioPlaylistItem.ReadXml(reader);
                        mediaListPlaylistItem.FilePlaylistItems.Add(audioPlaylistItem);
                        break;
                }
            }
        }

        public override void Publish(List<PublishFile> publishFiles)
        {
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                // One entry per file, with duplicates kept, under the name its item's file element
                // gives it (with any suffix from Replace Media Files).
                publishFiles.Add(new PublishFile()
                {
                    FileName = BrightAuthorUtils.AppendSuffixToFileName(filePlaylistItem.FileName, filePlaylistItem.FileNameSuffix),
                    FileNameWithoutSuffix = filePlaylistItem.FileName,
                    FilePath = filePlaylistItem.FilePath,
                    FileIsLocal = filePlaylistItem.FileIsLocal
                });
            }
        }

        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                // Keys are full file paths, not file names. Items whose path is absent, or given no
                // replacement (""), stay untouched.
                if (replacementFiles.ContainsKey(filePlaylistItem.FilePath) && replacementFiles[filePlaylistItem.FilePath] != String.Empty)
                {
                    string replacementFile = replacementFiles[filePlaylistItem.FilePath];

                    // Runs before FilePath changes because it needs the old path together with the
                    // new one.
                    BrightAuthorUtils.ReplaceMediaFileInImageBuffer(filePlaylistItem.FilePath, replacementFile);
                    filePlaylistItem.FilePath = replacementFile;
                    // The name follows the new path, so a replacement of C:\media\b.jpg gives
                    // b.jpg; the suffix then makes Publish emit the suffixed name.
                    filePlaylistItem.FileName = Path.GetFileName(filePlaylistItem.FilePath);
                    filePlaylistItem.FileNameSuffix = fileNameSuffix;
                }
            }
        }

        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                // Every file's name and path go to the shared helper, with the same two
                // collections passed for all items.
                BrightAuthorUtils.FindDuplicateMediaFiles(filePlaylistItem.FileName, filePlaylistItem.FilePath, fileSpecs, duplicateFileList);
            }
        }

        public override void FindBrokenMediaLinks(List<Object> brokenLinks)
        {
            foreach (FilePlaylistItem filePlaylistItem in FilePlaylistItems)
            {
                // File.Exists is false for a missing file and also for an empty or inaccessible
                // path; the item itself, not its path, is recorded.
                if (!File.Exists(filePlaylistItem.FilePath))
                {
                    brokenLinks.Add(filePlaylistItem);
                }
            }
        }

        public override void GetUsedUserDefinedEvents(Dictionary<string, UserDefinedEvent> usedUserDefinedEvents)
        {
            // Only the two navigation events are handed to the base helpers; the file items are
            // not examined.
            AddUsedUserDefinedEvent(NextNavigation, usedUserDefinedEvents);
            AddUsedUserDefinedEvent(PreviousNavigation, usedUserDefinedEvents);
        }

        public override void GetMissingUserDefinedEvents(Dictionary<string, UserDefinedEvent> missingUserDefinedEvents)
        {
            AddInvalidUserDefinedEvent(NextNavigation, missingUserDefinedEvents);
            AddInvalidUserDefinedEvent(PreviousNavigation, missingUserDefinedEvents);
        }

        public override List<String> GetLiveDataFeedsInUse()
        {
            List<String> liveDataFeedsInUse = new List<string>();

            // Only feed mode reports a feed, and it reports the name even when empty, whereas
            // UpdateLiveDataFeeds skips an empty name.
            if (!PopulateFromMediaLibrary)
            {
                liveDataFeedsInUse.Add(LiveDataFeedName);
            }

            return liveDataFeedsInUse;
        }

        public override void UpdateLiveDataFeeds(LiveDataFeedSet liveDataFeedSet)
        {
            if (!PopulateFromMediaLibrary)
            {
                if (LiveDataFeedName != String.Empty)
                {
                    // The name is replaced by whatever the feed set returns for it.
                    LiveDataFeedName = liveDataFeedSet.UpdateLiveDataFeedName(LiveDataFeedName);
                }
            }
        }

        public override bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, Zone zone, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            // A feed bound to this list may be used only as content; any other feed, or any feed
            // while the library is the source, is allowed.
            if (!PopulateFromMediaLibrary && liveDataFeed.Name == LiveDataFeedName)
            {
                return (dataFeedUsage == LiveDataFeed.DataFeedUsage.Content);
            }
            else
            {
                return (true);
            }
        }

        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            // Returns a clone of the manager's mediaEnd event rather than that object itself.
            return (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }
    }
}
