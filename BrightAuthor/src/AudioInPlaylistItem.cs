/*
 * Models an audio-input playlist entry that can carry one optional image file, held as a name, a
 * suffix and a path. Both clone methods copy the three image fields onto a fresh item and then run
 * base.Copy; CloneWithNewUniqueID also draws a new ID afterwards. WriteToXml and ReadXml
 * round-trip the image fields inside an audioInItem element and restore the image buffer pool
 * entry on load. Publish, ReplaceMediaFiles and FindBrokenMediaLinks all work on the image fields,
 * and ItemFilePath exposes the image path to the broken-link repair code.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
    class AudioInPlaylistItem : MediaPlaylistItem, IBrokenLinkFixer
    {
        /// <summary>
        /// Large icon from the application resources; the Thumbnail getter returns its Source, so
        /// the item's thumbnail is always this fixed icon.
        /// </summary>
        private Image _thumbnail;
        /// <summary>
        /// An empty name means the item has no image, which Publish and ReadXml both check.
        /// </summary>
        private string _imageFileName = String.Empty;
        private string _imageFileNameSuffix = String.Empty;
        /// <summary>
        /// An empty path skips the image buffer check in WriteToXml and the existence check in
        /// FindBrokenMediaLinks.
        /// </summary>
        private string _imageFilePath = String.Empty;

        public AudioInPlaylistItem()
        {
            FileName = BrightAuthorUtils.GetLocalizedString("AudioIn");
			FileNameSuffix = "";

            // Each new item gets a random ID drawn from one shared generator.
            Random rand = UniqueIDRandom;
            _uniqueID = rand.Next();

            try
            {
                // TryFindResource returns null for a missing key, so the catch handles failures
                // such as a resource that cannot be cast to Image.
                _iconImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_audioIn");
                _thumbnail = (Image)Application.Current.TryFindResource("icon_mediaLarge_audioIn");
            }
            catch (Exception ex)
            {
                // The failure is reported and logged but not rethrown, so construction finishes
                // with the icons possibly unset.
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Exception in AudioInPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// The image fields are copied by hand because base.Copy is only given the new item and
        /// returns it for the caller.
        /// </summary>
        public override object Clone() 
        {
            AudioInPlaylistItem newItem = new AudioInPlaylistItem();
            newItem._imageFileName = this._imageFileName;
            newItem._imageFileNameSuffix = this._imageFileNameSuffix;
            newItem._imageFilePath = this._imageFilePath;
            return base.Copy(newItem);
        }

		/// <summary>
		/// Like Clone, this uses base.Copy, then assigns a new unique ID.
		/// </summary>
		public override object CloneWithNewUniqueID() 
		{
			AudioInPlaylistItem newItem = new AudioInPlaylistItem();

			newItem._imageFileName = this._imageFileName;
			newItem._imageFileNameSuffix = this._imageFileNameSuffix;
			newItem._imageFilePath = this._imageFilePath;
			// base.Copy runs before the new ID is drawn, so the freshly drawn ID is the one the
			// clone keeps.
			base.Copy(newItem);

			Random rand = UniqueIDRandom;
			newItem._uniqueID = rand.Next();
			return newItem;
		}

		/// <summary>
		/// Equality needs the same runtime type and exactly matching image name, suffix and path
		/// before the base comparison is consulted.
		/// </summary>
		public override bool IsEqual(object obj)
		{
            if (obj == null || this.GetType() != obj.GetType()) 
                return false;

            // safe because of the GetType check
            AudioInPlaylistItem it = (AudioInPlaylistItem)obj;

            if (it._imageFileName != this._imageFileName ||
                it._imageFileNameSuffix != this._imageFileNameSuffix ||
                it._imageFilePath != this._imageFilePath)
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        /// <summary>
        /// Hashing stays with the base class, so the image fields play no part in the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string Description()
        {
            return "AudioIn";
        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get { return _thumbnail.Source; }
			// Assignments are ignored, so the thumbnail always stays the resource icon.
			set {}
        }

        public string ImageFileName
        {
            get { return _imageFileName; }
            set { _imageFileName = value; }
        }

        public string ImageFileNameSuffix
        {
            get { return _imageFileNameSuffix; }
            set { _imageFileNameSuffix = value; }
        }
        
        public string ImageFilePath
        {
            get { return _imageFilePath; }
            set { _imageFilePath = value; }
        }

        /// <summary>
        /// When saving for authoring, name, suffix and path are kept apart so ReadXml can restore
        /// each one; published output carries only the combined file name from
        /// AppendSuffixToFileName.
        /// </summary>
        public override void WriteToXml(XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("audioInItem");

            writer.WriteStartElement("file");
            if (! publish)
            {
                writer.WriteAttributeString("name", _imageFileName);
                writer.WriteAttributeString("suffix", _imageFileNameSuffix);
                writer.WriteAttributeString("path", _imageFilePath);
            }
            else
            {
                string fileName = BrightAuthorUtils.AppendSuffixToFileName(_imageFileName, _imageFileNameSuffix);

                writer.WriteAttributeString("name", fileName);
            }
            writer.WriteEndElement();  // file

            // This flag is written only when the image is in the sign's image buffer pool, and
            // ReadXml uses it to put the image back into the pool.
            if (_imageFilePath != string.Empty && Sign.IsInImageBufferPool(_imageFilePath))
            {
                writer.WriteElementString("useImageBuffer", "True"); 
            }

            writer.WriteEndElement(); // audioInItem
        }

        public static AudioInPlaylistItem ReadXml(XmlReader reader)
        {
            string fileName = String.Empty;
            string fileNameSuffix = String.Empty;
            string filePath = String.Empty;
            bool useImageBuffer = false;
            // Reading continues while nodes are elements or whitespace, so it stops at the first
            // other node, such as the closing audioInItem tag.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "file":
                        fileName = reader.GetAttribute("name");
                        fileNameSuffix = reader.GetAttribute("suffix");
                        filePath = reader.GetAttribute("path");
                        break;
                    case "useImageBuffer":
                        useImageBuffer = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;

                }
            }

            AudioInPlaylistItem playlist = new AudioInPlaylistItem();

            // Without a file name the item is returned with its image fields left empty.
            if (fileName != String.Empty)
            {
                playlist.ImageFileName = fileName;
                playlist.ImageFileNameSuffix = fileNameSuffix;
                playlist.ImageFilePath = filePath;

                if (useImageBuffer)
                {
                    // The pool entry is rebuilt from the file's current size on disk, keyed by the
                    // saved path.
                    int imageSize = BrightAuthorUtils.GetImageFileSize(filePath);
                    Sign.AddImageBufferPoolItem(filePath, fileName, imageSize);
                }
            }

            return playlist;
        }


        public override void Publish(List<PublishFile> publishFiles)
        {
            // The suffixed name is what the published file is called; FileNameWithoutSuffix keeps
            // the bare name.
            string fileName = BrightAuthorUtils.AppendSuffixToFileName(this.ImageFileName, this.ImageFileNameSuffix);
            
            // An item with no image adds nothing to the publish list.
            if (_imageFileName != String.Empty)
            {
                PublishFile publishFile = new PublishFile();
                publishFile.FileName = fileName;
                publishFile.FileNameWithoutSuffix = this.ImageFileName;
                publishFile.FilePath = this.ImageFilePath;
                publishFile.FileIsLocal = true; // the image is always local

                publishFiles.Add(publishFile); 
            }
        }

        /// <summary>
        /// The replacement map is keyed by the current image path, so an item whose path is not a
        /// key stays unchanged.
        /// </summary>
        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            if (replacementFiles.ContainsKey(this.ImageFilePath))
            {
                string newFilePath = replacementFiles[this.ImageFilePath];

                // The image buffer is updated while ImageFilePath still holds the old path, before
                // the path is overwritten.
                BrightAuthorUtils.ReplaceMediaFileInImageBuffer(this.ImageFilePath, newFilePath);

                this.ImageFilePath = newFilePath;

                FileInfo fileInfo = new FileInfo(newFilePath);
                this.ImageFileName = fileInfo.Name;
                // The new name is the file name of the new path with fileNameSuffix appended into
                // ImageFileName itself; ImageFileNameSuffix is not changed here.
                this.ImageFileName = BrightAuthorUtils.AppendSuffixToFileName(this.ImageFileName, fileNameSuffix);
            }
        }

        public override void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            // An empty path means there is no image, so it can never be a broken link.
            if (! String.IsNullOrEmpty(this.ImageFilePath))
            {
                if (! System.IO.File.Exists(this.ImageFilePath))
                {
                    brokenLinks.Add(this);
                }
            }
        }


        /// <summary>
        /// Reading or setting this goes straight to ImageFilePath; the image name and suffix are
        /// untouched.
        /// </summary>
        public string ItemFilePath
        {
            get { return this.ImageFilePath; }
            set { this.ImageFilePath = value; }
        }
    }
}
