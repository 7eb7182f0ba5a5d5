/*
 * Carries a presentation-open status together with a user-data string, either thrown as an
 * exception or returned as a plain result object.
 */
using System;
using static BrightAuthor.BrightAuthorUtils;

namespace BrightAuthor
{
    public class PresentationOpenException : Exception
    {
        public PresentationOpenStatus PresentationOpenError { get; set; }
        public string PresentationOpenUserData { get; set; }
    }

    public class PresentationOpenResult
    {
        public PresentationOpenStatus PresentationOpenStatus { get; set; }
        public string PresentationOpenUserData { get; set; }
    }
}
