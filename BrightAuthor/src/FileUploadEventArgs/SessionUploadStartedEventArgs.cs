/*
 * Announces that an upload session has begun, exposing its token, file statuses, state and UTC
 * start time, and lets a handler request cancellation through CancelSession.
 */
using System;
using System.Collections.Generic;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class SessionUploadStartedEventArgs: EventArgs
    {
        public SessionUploadStartedEventArgs(FileUploadSessionStatus session)
        {
            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            this.SessionToken = session.SessionToken;
            // The session's file list is shared by reference, not copied.
            this.Files = session.Files;
            this.State = session.State;
            this.StartTime = session.StartTime.UtcDateTime;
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

        /// <summary>
        /// Starts false and is the only property a handler can set.
        /// </summary>
        public bool CancelSession
        {
            get;
            set;
        }
    }
}
