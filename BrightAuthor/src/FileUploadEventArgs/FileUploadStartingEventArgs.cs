/*
 * Lets handlers inspect and edit an upload's details before it starts. The constructor copies them
 * from the upload arguments. Name, virtual path, content type, hash, thumbnail and probe data are
 * settable, and CopyTo writes exactly those six back into an arguments object, so edits take
 * effect only once CopyTo is called. Tokens, local path, length, chunk count and last-modified
 * date stay read-only.
 */
using System;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class FileUploadStartingEventArgs : System.EventArgs
    {
        public FileUploadStartingEventArgs(UploadFileArguments args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            SessionToken = args.SessionToken;
            UploadToken = args.UploadToken;
            FileName = args.FileName;
            LocalPath = args.LocalPath;
            VirtualPath = args.VirtualPath;
            ContentType = args.ContentType;
            FileLength = args.FileLength;
            ChunksCount = args.ChunksCount;
            FileHash = args.FileHash;
            FileThumb = args.FileThumb;
            FileLastModifiedDate = args.FileLastModifiedDate;
            ProbeData = args.ProbeData; 

            // Only update arguments supply a content id and an overwrite choice; for a plain
            // upload ContentId is -1 and OverwriteExistingFile keeps its default of false.
            if (args is UpdateFileArguments)
            {
                UpdateFileArguments updateArgs = (UpdateFileArguments)args;

                ContentId = updateArgs.ContentId;
                OverwriteExistingFile = updateArgs.OverwriteExistingFile;
            }
            else
            {
                ContentId = -1;
            }
        }

        public string SessionToken
        {
            get;
            private set;
        }

        public string UploadToken
        {
            get;
            private set;
        }

        public int ContentId
        {
            get;
            private set;
        }

        public string FileName
        {
            get;
            set;
        }

        public string LocalPath
        {
            get;
            private set;
        }

        public string VirtualPath
        {
            get;
            set;
        }

        public string ContentType
        {
            get;
            set;
        }

        public long FileLength
        {
            get;
            private set;
        }

        public int ChunksCount
        {
            get;
            private set;
        }

        public string FileHash
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the same array reference as args, and CopyTo passes a reference back, so changes
        /// to its bytes are seen on both sides.
        /// </summary>
        public byte[] FileThumb
        {
            get;
            set;
        }

        public DateTime FileLastModifiedDate
        {
            get;
            private set;
        }

        public string ProbeData
        {
            get;
            set;
        }

        public bool OverwriteExistingFile
        {
            get;
            private set;
        }

        public bool CancelUpload
        {
            get;
            set;
        }

        /// <summary>
        /// Throws ArgumentNullException on null. Any arguments object may be the target, not only
        /// the one this instance was built from, and read-only values such as the length or tokens
        /// are never written.
        /// </summary>
        public void CopyTo(UploadFileArguments args)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            args.FileName = this.FileName;
            args.VirtualPath = this.VirtualPath;
            args.ContentType = this.ContentType;
            args.FileHash = this.FileHash;
            args.FileThumb = this.FileThumb;
            args.ProbeData = this.ProbeData;
        }
    }
}
