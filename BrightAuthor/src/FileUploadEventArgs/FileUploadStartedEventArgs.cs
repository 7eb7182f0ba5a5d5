/*
 * Announces that a file upload has begun, copying its identity, chunk count, state and start time
 * from the status. When the status is a negotiation status it also exposes that status's
 * MatchingFiles list, and a handler can pick one entry through MatchingFile or cancel the upload.
 */
using System;
using System.Collections.Generic;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class FileUploadStartedEventArgs: EventArgs
    {
        public FileUploadStartedEventArgs(FileUploadStatus status)
        {
            if (status == null)
            {
                throw new ArgumentNullException("status");
            }

            SessionToken = status.SessionToken;
            UploadToken = status.UploadToken;
            FileName = status.FileName;
            FileLength = status.FileLength;
            ChunksCount = status.ChunksTotal;
            State = status.State;
            StartTime = status.StartTime.UtcDateTime;
            // Always null on construction; only a handler assigns it.
            MatchingFile = null;
            
            if (status is FileNegotiationStatus)
            {
                // The list is shared, not copied, so adding or removing entries here changes the
                // status object's list too, and it is null if that property is null.
                MatchingFiles = ((FileNegotiationStatus)status).MatchingFiles;
            }
            else
            {
                // Other statuses get a fresh empty list, so handlers can iterate it without a null
                // check.
                MatchingFiles = new List<ContentInfo>();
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

        public int ChunksCount
        {
            get;
            private set;
        }

        public UploadState State
        {
            get;
            private set;
        }

        public DateTime StartTime
        {
            get;
            private set;
        }

        public List<ContentInfo> MatchingFiles
        {
            get;
            private set;
        }

        public ContentInfo MatchingFile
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
