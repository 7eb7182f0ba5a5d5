/*
 * Represents one audio file in a playlist, with a volume kept as a string where an empty string
 * means no volume has been set. Both public constructors feed Initialize, which stores the file
 * data, draws a random unique ID and sets fixed resource icons. WriteToXml wraps the shared
 * WriteAudioItemParameters output in an audioItem element, and ReadXml parses that back, returning
 * null when the name or path is missing. EditItem and EditItems change only the volume through a
 * dialog and do nothing in an EnhancedAudioZone. Publish hands the file to the publish list, and
 * preview playback goes through PlaybackAudioVideoPlaylistItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml;
using BrightAuthor.Preview;

namespace BrightAuthor
{
    public class AudioPlaylistItem : FilePlaylistItem
    {
        /// <summary>
        /// Empty string means unset: it is left out of the XML and, in EditItems, stands for
        /// differing volumes.
        /// </summary>
        private string _volume;
        protected Image _thumbnailImage;

        /// <summary>
        /// This overload treats the file as local.
        /// </summary>
        public AudioPlaylistItem(string fileName, string filePath, 
            string volume, bool createThumbnail)
        {
            Initialize(fileName, filePath, true, volume, createThumbnail);
        }


        public AudioPlaylistItem(string fileName, string filePath, bool fileIsLocal,
            string volume, bool createThumbnail)
        {
            Initialize(fileName, filePath, fileIsLocal, volume, createThumbnail);
        }


        /// <summary>
        /// The thumbnail is a fixed resource icon, so CreateThumbnail runs whatever createThumbnail
        /// holds.
        /// </summary>
        private void Initialize(string fileName, string filePath, bool fileIsLocal, 
            string volume, bool createThumbnail)
        {
            FileName = fileName;
            _filePath = filePath;
            _fileIsLocal = fileIsLocal;
            _volume = volume;

            _uniqueID = UniqueIDRandom.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_audio");

            CreateThumbnail();
        }


        public override void CreateThumbnail()
        {
            _thumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_audio");
        }

        /// <summary>
        /// The clone is built from name, path, local flag and volume, and base.Copy then carries
        /// over the rest.
        /// </summary>
        public override object Clone() 
        {
            AudioPlaylistItem newItem = new AudioPlaylistItem(FileName, _filePath, _fileIsLocal, _volume, false);
            return base.Copy(newItem);
        }

		/// <summary>
		/// Keeps the original's thumbnail and file name suffix but skips base.Copy, so other
		/// base-class state is not carried over.
		/// </summary>
		public override object CloneWithNewUniqueID() 
		{
			AudioPlaylistItem newItem = new AudioPlaylistItem(FileName, _filePath, _fileIsLocal, _volume, false);
			newItem._uniqueID = UniqueIDRandom.Next();
			newItem._thumbnailImage = this._thumbnailImage;
			newItem.FileNameSuffix = FileNameSuffix;
			return newItem;
		}

		/// <summary>
		/// Items are equal only with the same runtime type and matching name, suffix, path, local
		/// flag and volume, and only then is the base comparison used.
		/// </summary>
		public override bool IsEqual(object obj)
		{
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            AudioPlaylistItem video = (AudioPlaylistItem)obj;

            if (video.FileName != this.FileName ||
                video.FileNameSuffix != this.FileNameSuffix ||
                video._filePath != this._filePath ||
                video._fileIsLocal != this._fileIsLocal ||
                video._volume != this._volume)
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
            return "Audio: " + FileName;
        }

        /// <summary>
        /// Nothing is raised when the same value is assigned; a real change announces both Volume
        /// and Parameters.
        /// </summary>
        public override string Volume
        {
            get {return _volume;}
            set 
            {
                if (_volume != value)
                {
                    _volume = value;

                    OnPropertyChanged("Volume");
                    OnPropertyChanged("Parameters");
                }
            }
        }

        // audio files always loop if repeated
        public override Boolean AutomaticallyLoop
        {
            get { return true; }
            set {}
        }

        /// <summary>
        /// Read-only here; the value is the Source of the resource icon set by CreateThumbnail.
        /// </summary>
        public override System.Windows.Media.ImageSource Thumbnail
        {
            get { return _thumbnailImage.Source; }
        }

        /// <summary>
        /// Writes the file element and the fileIsLocal and volume children into whatever element
        /// the caller has opened; WriteToXml opens audioItem around it.
        /// </summary>
        protected void WriteAudioItemParameters(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("file");
            // published under the name Publish copies it to, with any suffix from Replace Media Files
            writer.WriteAttributeString("name", publish ? BrightAuthorUtils.AppendSuffixToFileName(_fileName, FileNameSuffix) : _fileName);
            // The suffix and local path are only useful to the authoring tool, so published output omits them.
            if (! publish)
            {
                writer.WriteAttributeString("suffix", FileNameSuffix);
                writer.WriteAttributeString("path", _filePath);
            }
            writer.WriteEndElement();

            // Written in both authoring and published output.
            writer.WriteElementString("fileIsLocal", UserPreferences.ConvertBoolToString(_fileIsLocal));

            // Volume is left out whenever it is empty.
            if (_volume != "")
                writer.WriteElementString("volume", _volume);
        }


        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("audioItem");

            WriteAudioItemParameters(writer, publish);

            writer.WriteEndElement();        
        }

        /// <summary>
        /// A missing fileIsLocal element leaves the file treated as local, and a missing suffix
        /// attribute becomes an empty string through the null check.
        /// </summary>
        public static AudioPlaylistItem ReadXml(XmlReader reader)
        {
            bool fileIsLocal = true;
            string fileName = "";
            string fileNameSuffix = "";
            string filePath = "";
            string volume = "";

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "file":
                        fileName = reader.GetAttribute("name");
                        fileNameSuffix = reader.GetAttribute("suffix") ?? "";
                        filePath = reader.GetAttribute("path");
                        break;
                    case "fileIsLocal":
                        fileIsLocal = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "volume":
                        volume = reader.ReadString();
                        break;
                }
            }

            // Callers must handle a null result for an item without a name or path.
            if (fileName == "" || filePath == "")
                return null;

            // The suffix is set by the object initializer after the constructor has run.
            return (new AudioPlaylistItem(fileName, filePath, fileIsLocal, volume, true) { FileNameSuffix = fileNameSuffix });
        }

        public override void EditItem(Zone zone)
        {
            // no parameters for enhanced audio
            if (zone is EnhancedAudioZone)
                return;

            // The video item dialog is reused here, and only its Volume value is read back.
            EditVideoItemDlg editVideoItemDlg = new EditVideoItemDlg();
            editVideoItemDlg.Owner = Window1.GetInstance();
            editVideoItemDlg.Volume = this.Volume;
            // If the dialog is cancelled the volume is left as it was.
            if (editVideoItemDlg.ShowDialog() == true)
            {
                this.Volume = editVideoItemDlg.Volume;
            }
        }

        /// <summary>
        /// Each entry is cast to AudioPlaylistItem, so the list must hold only audio items.
        /// </summary>
        public override void EditItems(Zone zone, List<PlaylistItem> playlistItems)
        {
            // no parameters for enhanced audio
            if (zone is EnhancedAudioZone)
                return;

            // Starts from this item's volume and becomes empty once any item differs; for volumes
            // "50", "50" and "80" the dialog opens blank.
            string sharedVolume = this.Volume;

            foreach(PlaylistItem playlistItem in playlistItems)
            {
                if (((AudioPlaylistItem)playlistItem).Volume != sharedVolume)
                {
                    sharedVolume = "";
                }
            }

            EditVideoItemDlg editVideoItemDlg = new EditVideoItemDlg();
            editVideoItemDlg.Owner = Window1.GetInstance();
            editVideoItemDlg.Volume = sharedVolume;
            if (editVideoItemDlg.ShowDialog() == true)
            {
                sharedVolume = editVideoItemDlg.Volume;

                // An empty result from the dialog leaves every item's own volume in place.
                if (sharedVolume != "")
                {
                    foreach (PlaylistItem playlistItem in playlistItems)
                    {
                        ((AudioPlaylistItem)playlistItem).Volume = sharedVolume;
                    }
                }
            }
        }

        /// <summary>
        /// Every audio item adds its file, whether local or not, under the suffixed name.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            string fileName = BrightAuthorUtils.AppendSuffixToFileName(this.FileName, this.FileNameSuffix);

            PublishFile publishFile = new PublishFile();
            publishFile.FileName = fileName;
            publishFile.FileNameWithoutSuffix = this.FileName;
            publishFile.FilePath = this.FilePath;
            publishFile.FileIsLocal = this.FileIsLocal;

            publishFiles.Add(publishFile); 
        }

        public override SimpleUserEvent CreateDefaultTransitionEvent()
        {
            // A clone of the shared mediaEnd event is returned, so editing it does not change the
            // shared one.
            return (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new PlaybackAudioVideoPlaylistItem(this, playbackZone);
        }
    }
}
