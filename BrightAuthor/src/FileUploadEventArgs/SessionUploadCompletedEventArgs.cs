/*
 * Summarizes a finished upload session: its token, per-file statuses, final state and UTC start
 * and end times, with a success flag and elapsed time supplied by the caller.
 */
using System;
using System.Collections.Generic;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class SessionUploadCompletedEventArgs: EventArgs
    {
        public SessionUploadCompletedEventArgs(FileUploadSessionStatus session, bool isSuccessful, TimeSpan timeTaken)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            SessionToken = session.SessionToken;
            // Files is the session's own list, shared by reference, so later changes to the
            // session's list appear here.
            Files = session.Files;
            State = session.State;
            // Both times pass through UtcDateTime, becoming DateTime values of kind Utc with the
            // offset dropped.
            StartTime = session.StartTime.UtcDateTime;
            EndTime = session.EndTime.UtcDateTime;
            IsSuccessful = isSuccessful;
            TimeTaken = timeTaken;
        }

        public string SessionToken
        {
            get;
            private set;
        }

        public List<FileUploadStatus> Files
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
