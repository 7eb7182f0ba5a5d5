/*
 * Summarizes a finished file upload for handlers by taking a snapshot of the upload status:
 * identity, content id, length, hash, final state and times, plus the success flag and elapsed
 * time the caller passes in.
 */
using System;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class FileUploadCompletedEventArgs: EventArgs
    {
        public FileUploadCompletedEventArgs(FileUploadStatus upload, bool isSuccessful, TimeSpan timeTaken)
        {
            if (upload == null)
            {
                throw new ArgumentNullException("upload");
            }

            // Values are copied once here, so a status object that changes later leaves this
            // instance unchanged.
            SessionToken = upload.SessionToken;
            UploadToken = upload.UploadToken;
            FileName = upload.FileName;
            ContentId = upload.ContentId;
            FileLength = upload.FileLength;
            FileHash = upload.FileHash;
            State = upload.State;
            // UtcDateTime yields a DateTime of kind Utc and drops the offset: a start of 10:00 at
            // +02:00 becomes 08:00 UTC.
            StartTime = upload.StartTime.UtcDateTime;
            EndTime = upload.EndTime.UtcDateTime;
            // IsSuccessful comes from the caller, not from State, so the two are not reconciled
            // here.
            IsSuccessful = isSuccessful;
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

        public int ContentId
        {
            get;
            private set;
        }

        public long FileLength
        {
            get;
            private set;
        }

        public string FileHash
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

        public DateTime EndTime
        {
            get;
            private set;
        }

        public bool IsSuccessful
        {
            get;
            private set;
        }

        public TimeSpan TimeTaken
        {
            get;
            private set;
        }
    }
}
