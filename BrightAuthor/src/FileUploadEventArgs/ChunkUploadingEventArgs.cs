/*
 * Hands a chunk to handlers just before it is sent, with its file identity, position and bytes,
 * and lets them replace the bytes or ask to cancel.
 */
using System;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class ChunkUploadingEventArgs: EventArgs
    {
        public ChunkUploadingEventArgs(UploadFileArguments args, int chunkNumber, long chunkOffset, byte[] chunkData)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            // Both arguments are checked before any copying, so a null args or null chunkData
            // throws ArgumentNullException and no instance exists.
            if (chunkData == null)
            {
                throw new ArgumentNullException("chunkData");
            }

            SessionToken = args.SessionToken;
            UploadToken = args.UploadToken;
            FileName = args.FileName;
            FileLength = args.FileLength;
            ChunkNumber = chunkNumber;
            ChunkOffset = chunkOffset;
            ChunkData = chunkData;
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

        /// <summary>
        /// Publicly settable, so a handler may assign a different array; the constructor stores the
        /// caller's array reference, so edits made in place are shared with its owner.
        /// </summary>
        public byte[] ChunkData
        {
            get;
            set;
        }

        /// <summary>
        /// Cancel here and CancelUpload below are two separate flags, both false by default.
        /// </summary>
        public bool Cancel
        {
            get;
            set;
        }

        public bool CancelUpload
        {
            get;
            set;
        }
    }
}
