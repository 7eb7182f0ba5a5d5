/*
 * Represents one video file in a playlist and carries it through construction, editing, saving,
 * loading, publishing and preview. Both constructors go through Initialize, which sets the icon
 * and either a placeholder thumbnail for remote files or a generated one for local files. The
 * thumbnail flag _thumbCreated is shared with ThumbMgr by reference, and the Thumbnail getter
 * polls ThumbMgr until it is set. WriteToXml has two forms: the editable form keeps name, suffix
 * and path apart so ReadXml can rebuild the item, and the publish form writes only the suffixed
 * name. Volume and display-mode changes raise change notifications for the property itself and for
 * "Parameters".
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Playlist item for a video file: its volume (empty when unset), its display mode ("2D",
    /// "3DTOB", "3DSBS") and whether it loops by itself when it is the only item.
    /// </summary>
    public class VideoPlaylistItem : FilePlaylistItem
    {
        /// <summary>
        /// Empty string means no volume is set; WriteToXml then writes no volume element.
        /// </summary>
        private string _volume;
        private string _videoDisplayMode;
        /// <summary>
        /// Setting this raises no change notification, unlike Volume and VideoDisplayMode.
        /// </summary>
        private bool _automaticallyLoop;
        /// <summary>
        /// Stays null for a local item built with createThumbnail false until a thumbnail is
        /// created, read from ThumbMgr or assigned.
        /// </summary>
        private ImageSource _thumbnail;

        public VideoPlaylistItem(string fileName, string filePath, string volume, string videoDisplayMode,
            bool createThumbnail, bool automaticallyLoop)
        {
            // Shortcut for a local file with no suffix.
            Initialize(fileName, "", filePath, true, volume, videoDisplayMode, createThumbnail, automaticallyLoop);
        }

        public VideoPlaylistItem(string fileName, string fileNameSuffix, string filePath, bool fileIsLocal,
            string volume, string videoDisplayMode, bool createThumbnail, bool automaticallyLoop)
        {
            Initialize(fileName, fileNameSuffix, filePath, fileIsLocal, volume, videoDisplayMode, createThumbnail, automaticallyLoop);
        }

        private void Initialize(string fileName, string fileNameSuffix, string filePath, bool fileIsLocal,
            string volume, string videoDisplayMode, bool createThumbnail, bool automaticallyLoop)
        {
            FileName = fileName;
            FileNameSuffix = fileNameSuffix;
            _filePath = filePath;
            _fileIsLocal = fileIsLocal;
            _volume = volume;
            _videoDisplayMode = videoDisplayMode;
            _automaticallyLoop = automaticallyLoop;

            // Each new instance draws its own random ID, clones included.
            _uniqueID = UniqueIDRandom.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_video");

            // Remote videos have no file here to take a frame from, so they show the video icon.
            if (!fileIsLocal)
            {
                // Remote files get the large video icon instead of a frame taken from the file.
                _thumbnail = ((Image)Application.Current.TryFindResource("icon_mediaLarge_video")).Source;
            }
            else if (createThumbnail)
            {
                // Only local files reach this point; with createThumbnail false the item has no
                // thumbnail for now.
                CreateThumbnail();
            }
        }

        public override void CreateThumbnail()
        {
            // _thumbCreated is passed by reference so ThumbMgr can record whether the frame is
            // already done; the Thumbnail getter keeps asking while it is false.
            _thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
        }

        public override object Clone()
        {
            // createThumbnail is false so cloning starts no new thumbnail work; the existing image
            // and flag are copied over next.
            VideoPlaylistItem newItem = new VideoPlaylistItem(FileName, FileNameSuffix, _filePath, _fileIsLocal,
                _volume, _videoDisplayMode, false, _automaticallyLoop);
            // This also replaces the icon a remote clone got in Initialize, though it is the same
            // image resource.
            newItem._thumbnail = _thumbnail;
            newItem._thumbCreated = _thumbCreated;
            // Copy fills in the settings kept by the base playlist item.
            return Copy(newItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            VideoPlaylistItem video = (VideoPlaylistItem)obj;
            // The thumbnail and unique ID are left out, so two items for the same file with the
            // same settings compare equal.
            if (video.FileName != FileName ||
                video.FileNameSuffix != FileNameSuffix ||
                video._filePath != _filePath ||
                video._fileIsLocal != _fileIsLocal ||
                video._volume != _volume ||
                video._videoDisplayMode != _videoDisplayMode ||
                video._automaticallyLoop != _automaticallyLoop)
            {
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
            return "Video: " + FileName;
        }

        public override string Volume
        {
            get { return _volume; }
            set
            {
                // Notifies only on a real change; "Parameters" is raised too because the volume is
                // part of that shown value.
                if (_volume != value)
                {
                    _volume = value;
                    OnPropertyChanged("Volume");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public string VideoDisplayMode
        {
            get { return _videoDisplayMode; }
            set
            {
                if (_videoDisplayMode != value)
                {
                    _videoDisplayMode = value;
                    OnPropertyChanged("VideoDisplayMode");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        public override bool AutomaticallyLoop
        {
            get { return _automaticallyLoop; }
            set { _automaticallyLoop = value; }
        }

        /// <summary>
        /// A video's thumbnail is made in the background; until it is there the placeholder is
        /// shown, and each read asks again for the finished one.
        /// </summary>
        public override ImageSource Thumbnail
        {
            get
            {
                // Asks only for local files whose frame isn't finished and that have a path;
                // otherwise the stored image is returned as it is.
                if (_fileIsLocal && !_thumbCreated && _filePath != null)
                {
                    ImageSource thumb = ThumbMgr.VideoThumbReady(_filePath, ref _thumbCreated);
                    // A null answer means the frame isn't ready yet, so the placeholder stays.
                    if (thumb != null)
                        _thumbnail = thumb;
                }
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("videoItem");

            writer.WriteStartElement("file");
            // The editable form keeps name, suffix and path apart so ReadXml can restore each one.
            if (!publish)
            {
                writer.WriteAttributeString("name", FileName);
                writer.WriteAttributeString("suffix", FileNameSuffix);
                writer.WriteAttributeString("path", _filePath);
            }
            else
            {
                // A published item carries only the name with the suffix joined on, and no path.
                writer.WriteAttributeString("name", BrightAuthorUtils.AppendSuffixToFileName(FileName, FileNameSuffix));
            }
            writer.WriteEndElement(); // file

            writer.WriteElementString("fileIsLocal", UserPreferences.ConvertBoolToString(_fileIsLocal));
            // An empty volume is left out; ReadXml defaults it to "" again, so it round-trips.
            if (_volume != "")
                writer.WriteElementString("volume", _volume);
            writer.WriteElementString("videoDisplayMode", _videoDisplayMode);
            writer.WriteElementString("automaticallyLoop", UserPreferences.ConvertBoolToString(_automaticallyLoop));

            writer.WriteEndElement(); // videoItem
        }

        /// <summary>
        /// Returns null when the file element lacks a name or path.
        /// </summary>
        public static VideoPlaylistItem ReadXml(XmlReader reader)
        {
            // Defaults for missing elements: for example, with no videoDisplayMode element the
            // mode is "2D", and with no automaticallyLoop element the item loops.
            string fileName = "";
            string fileNameSuffix = "";
            string filePath = "";
            bool fileIsLocal = true;
            string volume = "";
            string videoDisplayMode = "2D";
            bool automaticallyLoop = true;

            // Stops at the first node that is neither an element nor whitespace, normally the
            // closing tag of videoItem.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "file":
                        fileName = reader.GetAttribute("name") ?? "";
                        fileNameSuffix = reader.GetAttribute("suffix") ?? "";
                        filePath = reader.GetAttribute("path") ?? "";
                        break;
                    case "fileIsLocal":
                        fileIsLocal = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "volume":
                        volume = reader.ReadString();
                        break;
                    case "videoDisplayMode":
                        videoDisplayMode = reader.ReadString();
                        break;
                    case "automaticallyLoop":
                        automaticallyLoop = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                }
            }

            // XML written with publish set has no path attribute, so reading it here yields null,
            // as does a file element with no name.
            if (fileName == "" || filePath == "")
                return null;

            // createThumbnail is true, so a local video starts making its frame as soon as it is
            // read.
            return new VideoPlaylistItem(fileName, fileNameSuffix, filePath, fileIsLocal, volume, videoDisplayMode, true, automaticallyLoop);
        }

        public override void EditItem(Zone zone)
        {
            EditVideoItemDlg editVideoItemDlg = new EditVideoItemDlg();
            editVideoItemDlg.Owner = Window1.GetInstance();
            // The dialog shows the current volume; the item changes only if the dialog is
            // confirmed.
            editVideoItemDlg.Volume = Volume;
            if (editVideoItemDlg.ShowDialog() == true)
            {
                Volume = editVideoItemDlg.Volume;
            }
        }

        /// <summary>
        /// The dialog opens with the volume the items share, blank when they differ; a blank
        /// result leaves every volume as it was.
        /// </summary>
        public override void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            // Starts from this item's volume; one differing item blanks it. For volumes "50", "50"
            // and "70" the dialog opens blank.
            string sharedVolume = Volume;
            foreach (PlaylistItem playlistItem in playlistItems)
            {
                if (playlistItem.Volume != sharedVolume)
                    sharedVolume = "";
            }

            EditVideoItemDlg editVideoItemDlg = new EditVideoItemDlg();
            editVideoItemDlg.Owner = Window1.GetInstance();
            editVideoItemDlg.Volume = sharedVolume;
            // A blank entry leaves every volume unchanged, so a multi-item edit can't clear
            // volumes to unset.
            if (editVideoItemDlg.ShowDialog() == true && editVideoItemDlg.Volume != "")
            {
                foreach (PlaylistItem playlistItem in playlistItems)
                {
                    playlistItem.Volume = editVideoItemDlg.Volume;
                }
            }
        }

        public override void Publish(List<PublishFile> publishFiles)
        {
            PublishFile publishFile = new PublishFile();
            // Publishing needs both the suffixed name the player uses and the plain name it was
            // built from.
            publishFile.FileName = BrightAuthorUtils.AppendSuffixToFileName(FileName, FileNameSuffix);
            publishFile.FileNameWithoutSuffix = FileName;
            publishFile.FilePath = FilePath;
            publishFile.FileIsLocal = FileIsLocal;
            publishFiles.Add(publishFile);
        }

        /// <summary>
        /// Video moves on when it ends; the shared event is cloned so edits don't alter the
        /// manager's copy.
        /// </summary>
        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            // A clone is returned so each item can edit its own event without touching the
            // instance kept by TransitionEventMgr.
            return (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }

        public override Preview.PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(Preview.PlaybackZone playbackZone)
        {
            // In preview, video is played by the shared audio/video playback item.
            return new Preview.PlaybackAudioVideoPlaylistItem(this, playbackZone);
        }
    }
}
