/*
 * Reports a chunk that finished transferring, copying the file identity from the upload arguments
 * and adding the chunk's number, offset, length and the time it took.
 */
using System;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class ChunkUploadedEventArgs: EventArgs
    {
        public ChunkUploadedEventArgs(UploadFileArguments args, int chunkNumber, long chunkOffset, int chunkLength, TimeSpan timeTaken)
        {
            // Throws before any property is read, so a null args never yields a half-filled
            // instance.
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Tokens, name and length are copied at construction, so later changes to args are not
            // reflected here.
            SessionToken = args.SessionToken;
            UploadToken = args.UploadToken;
            FileName = args.FileName;
            FileLength = args.FileLength;
            ChunkNumber = chunkNumber;
            ChunkOffset = chunkOffset;
            ChunkLength = chunkLength;
            TimeTaken = timeTaken;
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

        public string FileName
        {
            get;
            private set;
        }

        public long FileLength
        {
            get;
            private set;
        }

        public int ChunkNumber
        {
            get;
            private set;
        }

        public long ChunkOffset
        {
            get;
            private set;
        }

        public int ChunkLength
        {
            get;
            private set;
        }

        public TimeSpan TimeTaken
        {
            get;
            private set;
        }

        /// <summary>
        /// Settable by a handler; it stays false unless one sets it.
        /// </summary>
        public bool CancelUpload
        {
            get;
            set;
        }
    }
}
