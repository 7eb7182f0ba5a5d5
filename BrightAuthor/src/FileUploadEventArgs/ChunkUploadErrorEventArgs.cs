/*
 * Carries the details of a failed chunk transfer to event handlers: the session, upload and file
 * it belonged to, the chunk's number and offset, the exception and message, and whether the
 * failure ends the upload.
 */
using System;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class ChunkUploadErrorEventArgs: EventArgs
    {
        /// <summary>
        /// Stores every argument as given with no null checks, so SessionToken, FileName, Exception
        /// and the message may all be null.
        /// </summary>
        public ChunkUploadErrorEventArgs(string sessionToken, string uploadToken, string fileName, long fileLength, int chunkNumber, long chunkOffset, Exception exception, string message, bool isTerminating)
        {
            SessionToken = sessionToken;
            UploadToken = uploadToken;
            FileName = fileName;
            FileLength = fileLength;
            ChunkNumber = chunkNumber;
            ChunkOffset = chunkOffset;
            Exception = exception;
            ErrorMessage = message;
            IsTerminating = isTerminating;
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

        public Exception Exception
        {
            get; 
            private set;
        }

        public string ErrorMessage
        {
            get;
            private set;
        }

        public bool IsTerminating
        {
            get;
            private set; 
        }

        /// <summary>
        /// The only property with a public setter; it starts false and lets a handler write a
        /// cancel request back through the same instance.
        /// </summary>
        public bool CancelUpload
        {
            get;
            set;
        }
    }
}
