/*
 * Describes a failed file operation for handlers: whether it was an apply, update or upload, the
 * file, the chunks still left, the exception and message, and whether the failure is terminating.
 * It can be built from the operation's arguments, where the action is inferred from their runtime
 * type, or from a status object, where the caller names the action. Repeat is the one value a
 * handler can set.
 */
using System;
using BrightAuthor.Enums;
using BrightAuthor.FileUploadEntities;

namespace BrightAuthor.FileUploadEventArgs
{
    internal class FileUploadErrorEventArgs : EventArgs
    {
        public FileUploadErrorEventArgs(BaseArguments args, int chunksLeft, Exception exception, string message, bool isTerminating)
        {
            if (args == null)
            {
                throw new ArgumentNullException("args");
            }

            SessionToken = args.SessionToken;
            UploadToken = args.UploadToken;
            // The first matching type wins. If args is none of the three types, Action stays at
            // default(ActionType), FileName stays null and FileLength stays 0, while the tokens
            // are still copied.
            if (args is ApplyFileArguments)
            {
                ApplyFileArguments applyArgs = (ApplyFileArguments)args;
                Action = ActionType.ApplyFile;
                FileName = applyArgs.FileName;
                FileLength = applyArgs.FileLength;
            }
            else if (args is UpdateFileArguments)
            {
                UpdateFileArguments updateArgs = (UpdateFileArguments)args;
                Action = ActionType.UpdateFile;
                FileName = updateArgs.FileName;
                FileLength = updateArgs.FileLength;
            }
            else if (args is UploadFileArguments)
            {
                UploadFileArguments uploadArgs = (UploadFileArguments)args;
                Action = ActionType.UploadFile;
                FileName = uploadArgs.FileName;
                FileLength = uploadArgs.FileLength;
            }

            ChunksLeft = chunksLeft;
            Exception = exception;
            ErrorMessage = message;
            IsTerminating = isTerminating;
        }

        /// <summary>
        /// Here the action is not inferred but taken as given, and the file name and length come
        /// from the status object.
        /// </summary>
        public FileUploadErrorEventArgs(FileUploadStatus status, ActionType action, int chunksLeft, Exception exception, string message, bool isTerminating)
        {
            if (status == null)
            {
                throw new ArgumentNullException("status");
            }

            SessionToken = status.SessionToken;
            UploadToken = status.UploadToken;
            Action = action;
            FileName = status.FileName;
            FileLength = status.FileLength;
            ChunksLeft = chunksLeft;
            // Exception and message are stored without checks and may be null.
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

        public ActionType Action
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

        public int ChunksLeft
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
        /// Starts false and is the only property a handler can change.
        /// </summary>
        public bool Repeat
        {
            get;
            set;
        }
    }
}
