/*
 * Serves as the base for playlist items backed by a file, holding its path, whether it is local,
 * and whether a real thumbnail was generated. ThumbnailStretchMode is derived from the thumbnail
 * flag, and the ThumbCreated setter announces both Thumbnail and ThumbnailStretchMode.
 * Broken-link, existence and duplicate checks all work from FilePath, and only local files are
 * checked on disk. ReplaceMediaFiles swaps the path through a replacement map, and ItemFilePath
 * exposes the same path to the broken-link repair code.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BrightAuthor
{
    public class FilePlaylistItem : MediaPlaylistItem, IBrokenLinkFixer
    {
		protected string _filePath;
        /// <summary>
        /// Set through the reference argument of ThumbMgr.GenerateThumb and read to choose the
        /// stretch mode.
        /// </summary>
        protected bool _thumbCreated;
		/// <summary>
		/// Items count as local unless told otherwise.
		/// </summary>
		protected bool _fileIsLocal = true;

        public FilePlaylistItem()
		{
		}

		/// <summary>
		/// Virtual so a subclass can react to a new path, as BackgroundImagePlaylistItem does by
		/// regenerating its thumbnail.
		/// </summary>
		public virtual string FilePath
		{
			get { return _filePath; }
			set { _filePath = value; }
		}

		public bool FileIsLocal
		{
			get {return _fileIsLocal;}
            set { _fileIsLocal = value;}
		}

        public override string Description()
        {
            return ( "File: " + FileName );
        }

        public override string ThumbnailStretchMode
        {
            get
            {
                // A generated thumbnail is scaled with Uniform; otherwise None is returned.
                if (_thumbCreated)
                {
                    return "Uniform";
                }
                else
                {
                    return "None";
                }
            }
            set
            {
            }
        }

        public virtual bool ThumbCreated
        {
            get
            {
                return _thumbCreated;
            }

            set
            {
                _thumbCreated = value;
                OnPropertyChanged("Thumbnail");
                OnPropertyChanged("ThumbnailStretchMode");
            }
        }

        public override void FindBrokenMediaLinks(List<Object> brokenLinks)
        {
            // Non-local files are never reported as broken.
            if (this.FileIsLocal && ! System.IO.File.Exists(this.FilePath))
            {
                brokenLinks.Add(this);
            }
        }

        public override void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            BrightAuthorUtils.FindDuplicateMediaFiles(this.FileName, this.FilePath, fileSpecs, duplicateFileList);
            return;
        }

        /// <summary>
        /// The path is handed back even when the result is false; non-local files are always
        /// reported as present.
        /// </summary>
        public override bool FileExists(out string filePath)
        {
            filePath = this.FilePath;
            if (this.FileIsLocal)
                return System.IO.File.Exists(this.FilePath);
            else
                return true;
        }

        public virtual void RegenerateThumb()
        {
            // Goes through the Thumbnail setter so subclasses that override it can store the image
            // and raise the change.
            this.Thumbnail = ThumbMgr.GenerateThumb(_filePath, false, ref _thumbCreated, this);
        }


        // this interface supports replacing missing media files
        // where no file matching the description has been located yet, provide an empty string
        // for the file path
        public string ItemFilePath  // IBrokenLinkFixer
        {
            get { return this.FilePath; }
            set { this.FilePath = value; }
        }


        public override void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            // The map is keyed by the current path, so items whose path is not a key stay
            // unchanged.
            if (replacementFiles.ContainsKey(this.FilePath))
            {
                string newFilePath = replacementFiles[this.FilePath];

                // An empty replacement means no file has been found yet, so the path and name stay
                // as they are.
                if (newFilePath != String.Empty)
                {
                    // The image buffer is updated while FilePath still holds the old path, before
                    // the path is overwritten.
                    BrightAuthorUtils.ReplaceMediaFileInImageBuffer(this.FilePath, newFilePath);

                    this.FilePath = newFilePath;

                    if (!preserveStateNames)
                    {
                        // With state names not preserved, a replacement of "C:\media\clip.mp3"
                        // renames the item to "clip.mp3".
                        this.FileName = Path.GetFileName(newFilePath);
                    }
                }

                // The suffix is assigned to every matched item, even when its replacement path is
                // empty.
                this.FileNameSuffix = fileNameSuffix;
            }
        }
    }
}
