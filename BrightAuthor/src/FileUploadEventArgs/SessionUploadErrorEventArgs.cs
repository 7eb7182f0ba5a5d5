/*
 * Reports a session-level upload error with the session token, the arguments of the files
 * involved, the exception and message, and whether it is terminating; a handler may set Repeat.
 */
using System;
using System.Collections.Generic;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class SessionUploadErrorEventArgs: EventArgs
    {
        /// <summary>
        /// No argument is checked; files is stored as the caller's list rather than a copy and may
        /// be null.
        /// </summary>
        public SessionUploadErrorEventArgs(string sessionToken, List<BaseArguments> files, Exception exception, string message, bool isTerminating)
        {
            SessionToken = sessionToken;
            Files = files;
            Exception = exception;
            ErrorMessage = message;
            IsTerminating = isTerminating;
        }

        public string SessionToken
        {
            get;
            private set;
        }

        public List<BaseArguments> Files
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

        public bool Repeat
        {
            get;
            set;
        }
    }
}
