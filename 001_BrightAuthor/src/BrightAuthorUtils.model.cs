namespace BrightAuthor
{
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// Why a presentation file could not be opened.
        /// </summary>
        public enum PresentationOpenStatus
        {
            NoError,
            FileNotFound,
            InvalidFile
        }
    }
}
