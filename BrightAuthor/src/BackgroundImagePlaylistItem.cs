/*
 * Models a playlist item for a background image file, whose thumbnail is generated from the image
 * itself through ThumbMgr. The thumbnail is built at construction when requested, and again
 * whenever FilePath is assigned, which also raises a Thumbnail change. XML holds only the file
 * name and, outside publishing, the path; ReadXml returns null without both and otherwise builds
 * the item with a fresh thumbnail. Publish adds the file under its plain name with no suffix
 * applied.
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
	class BackgroundImagePlaylistItem : FilePlaylistItem 
	{

        /// <summary>
        /// Stays null until a thumbnail is generated or copied in.
        /// </summary>
        private ImageSource _thumbnail=null;

        public BackgroundImagePlaylistItem (string fileName, string filePath, bool createThumbnail)
        {
            this.FileName = fileName;
            _filePath = filePath;

            Random rand = UniqueIDRandom;
            _uniqueID = rand.Next();

            _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_images");            


            if ( createThumbnail )
            {
                this.CreateThumbnail();
            }
        }


        public override void CreateThumbnail()
        {
            // _thumbCreated is passed by reference so the generator can record whether a real
            // thumbnail was made, which ThumbnailStretchMode in FilePlaylistItem reads.
            _thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
        }

		public override object Clone() 
		{
			// The constructor is told not to build a thumbnail, so the clone avoids regenerating
			// one from the file.
			BackgroundImagePlaylistItem newItem = new BackgroundImagePlaylistItem(_fileName, _filePath, false);
			return base.Copy(newItem);
		}

		public override object CloneWithNewUniqueID() 
		{
			BackgroundImagePlaylistItem newItem = new BackgroundImagePlaylistItem(_fileName, _filePath, false);
			Random rand = UniqueIDRandom;
			newItem._uniqueID = rand.Next();
			// The existing thumbnail is shared rather than regenerated from the file.
			newItem._thumbnail = this._thumbnail;
			return newItem;
		}

		public override bool IsEqual(object obj)
		{
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            BackgroundImagePlaylistItem image = (BackgroundImagePlaylistItem)obj;

            // Items are equal only with the same runtime type, name and path, and only then is the
            // base comparison used.
            if ((image._fileName == this._fileName) &&
                (image._filePath == this._filePath) )
            {
                return base.IsEqual(obj);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "BackgroundImage";
        }

        public override PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            return new PlaybackImagePlaylistItem(this, playbackZone);
        }

        /// <summary>
        /// Assigning a path regenerates the thumbnail at once, so a path swapped by
        /// ReplaceMediaFiles also refreshes the preview.
        /// </summary>
        public override string FilePath
        {
            get { return _filePath;}
            set 
            { 
                _filePath = value;
                this.Thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
            }
        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get { return _thumbnail; }
            set {_thumbnail = value; OnPropertyChanged("Thumbnail"); }
        }

        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("backgroundImageItem");

            writer.WriteStartElement("file");
            writer.WriteAttributeString("name", _fileName);
            // The local path is omitted from published output.
            if (! publish)
                writer.WriteAttributeString("path", _filePath);
            writer.WriteEndElement();

            writer.WriteEndElement(); 
        }

        public static BackgroundImagePlaylistItem ReadXml(XmlReader reader)
        {
            string fileName = "";
            string filePath = "";

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "file")
                {
                    fileName = reader.GetAttribute("name");
                    filePath = reader.GetAttribute("path");
                }
            }

            // An item missing its name or path cannot be rebuilt, so null is returned.
            if (fileName == "" || filePath == "")
                return null;

            return (new BackgroundImagePlaylistItem(fileName, filePath, true));
        }

        /// <summary>
        /// The plain FileName fills both name fields, so no suffix is applied on publish.
        /// </summary>
        public override void Publish(List<PublishFile> publishFiles)
        {
            PublishFile publishFile = new PublishFile();
            publishFile.FileName = this.FileName;
            publishFile.FileNameWithoutSuffix = this.FileName;
            publishFile.FilePath = this.FilePath;
            publishFile.FileIsLocal = this.FileIsLocal;

            publishFiles.Add(publishFile); 
        }

    }
}
